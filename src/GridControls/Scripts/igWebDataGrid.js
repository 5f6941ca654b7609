// Client type of WebDataGrid (and of the child grids of WebHierarchicalDataGrid), named by its script descriptor.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.WebDataGrid = function (element)
{
	Infragistics.Web.UI.WebDataGrid.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebDataGrid.registerClass("Infragistics.Web.UI.WebDataGrid", Infragistics.Web.UI.ControlMain);
