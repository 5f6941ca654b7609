// Client type of the image viewer control (WebImageViewer), named by its script descriptor.
// It takes the descriptor's properties through the core base type.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.WebImageViewer = function (element)
{
	Infragistics.Web.UI.WebImageViewer.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebImageViewer.registerClass("Infragistics.Web.UI.WebImageViewer", Infragistics.Web.UI.ControlMain);
