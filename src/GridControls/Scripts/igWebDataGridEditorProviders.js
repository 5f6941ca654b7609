// Grid client script that the grid or one of its behaviors registers; the grid's client type is in igWebDataGrid.js.
Type.registerNamespace("Infragistics.Web.UI");
