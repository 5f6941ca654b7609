// Client type of WebProgressBar, named by its script descriptor.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.WebProgressBar = function (element)
{
	Infragistics.Web.UI.WebProgressBar.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebProgressBar.registerClass("Infragistics.Web.UI.WebProgressBar", Infragistics.Web.UI.ControlMain);
