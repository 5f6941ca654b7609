// Client type of the menu (WebDataMenu) control, named by its script descriptor.
// It takes the descriptor's properties through the core base type.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.WebDataMenu = function (element)
{
	Infragistics.Web.UI.WebDataMenu.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebDataMenu.registerClass("Infragistics.Web.UI.WebDataMenu", Infragistics.Web.UI.ControlMain);
