// Client type of the dialog window control (WebDialogWindow), named by its script descriptor.
// It takes the descriptor's properties through the core base type.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.WebDialogWindow = function (element)
{
	Infragistics.Web.UI.WebDialogWindow.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebDialogWindow.registerClass("Infragistics.Web.UI.WebDialogWindow", Infragistics.Web.UI.ControlMain);
