// Client type of the slider control (WebSlider), named by its script descriptor.
// It takes the descriptor's properties through the core base type.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.WebSlider = function (element)
{
	Infragistics.Web.UI.WebSlider.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebSlider.registerClass("Infragistics.Web.UI.WebSlider", Infragistics.Web.UI.ControlMain);
