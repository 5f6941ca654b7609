// Client type of WebHierarchicalDataGrid, named by its script descriptor.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.WebHierarchicalDataGrid = function (element)
{
	Infragistics.Web.UI.WebHierarchicalDataGrid.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebHierarchicalDataGrid.registerClass("Infragistics.Web.UI.WebHierarchicalDataGrid", Infragistics.Web.UI.ControlMain);
