// Client type of the drop-down control (WebDropDown), named by its script descriptor.
// It takes the descriptor's properties through the core base type.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.WebDropDown = function (element)
{
	Infragistics.Web.UI.WebDropDown.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebDropDown.registerClass("Infragistics.Web.UI.WebDropDown", Infragistics.Web.UI.ControlMain);
