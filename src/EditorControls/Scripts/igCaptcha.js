// Client type of the captcha control (WebCaptcha), named by its script descriptor.
// It takes the descriptor's properties through the core base type.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.WebCaptcha = function (element)
{
	Infragistics.Web.UI.WebCaptcha.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebCaptcha.registerClass("Infragistics.Web.UI.WebCaptcha", Infragistics.Web.UI.ControlMain);
