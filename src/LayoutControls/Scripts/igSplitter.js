// Client type of the splitter control (WebSplitter), named by its script descriptor.
// It takes the descriptor's properties through the core base type.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.WebSplitter = function (element)
{
	Infragistics.Web.UI.WebSplitter.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebSplitter.registerClass("Infragistics.Web.UI.WebSplitter", Infragistics.Web.UI.ControlMain);
