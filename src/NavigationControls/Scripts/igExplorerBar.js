// Client type of the explorer bar (WebExplorerBar) control, named by its script descriptor.
// It takes the descriptor's properties through the core base type.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.WebExplorerBar = function (element)
{
	Infragistics.Web.UI.WebExplorerBar.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebExplorerBar.registerClass("Infragistics.Web.UI.WebExplorerBar", Infragistics.Web.UI.ControlMain);
