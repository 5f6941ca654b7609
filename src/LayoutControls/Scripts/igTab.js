// Client type of the tabs control (WebTab), named by its script descriptor.
// It takes the descriptor's properties through the core base type.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.WebTab = function (element)
{
	Infragistics.Web.UI.WebTab.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebTab.registerClass("Infragistics.Web.UI.WebTab", Infragistics.Web.UI.ControlMain);
