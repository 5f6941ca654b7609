// Client type of WebHierarchicalDataGrid, named by its script descriptor.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.WebHierarchicalDataGrid = function (element)
{
	Infragistics.Web.UI.WebHierarchicalDataGrid.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebHierarchicalDataGrid.registerClass("Infragistics.Web.UI.WebHierarchicalDataGrid", Infragistics.Web.UI.ControlMain);

// Client type of the child grids (row islands) of WebHierarchicalDataGrid, named by ContainerGridBot's descriptor.
Infragistics.Web.UI.ContainerGrid = function (element)
{
	Infragistics.Web.UI.ContainerGrid.initializeBase(this, [element]);
};

Infragistics.Web.UI.ContainerGrid.registerClass("Infragistics.Web.UI.ContainerGrid", Infragistics.Web.UI.WebDataGrid);
