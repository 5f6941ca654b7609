// Client type of the tree (WebDataTree) control, named by its script descriptor.
// It takes the descriptor's properties through the core base type.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.WebDataTree = function (element)
{
	Infragistics.Web.UI.WebDataTree.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebDataTree.registerClass("Infragistics.Web.UI.WebDataTree", Infragistics.Web.UI.ControlMain);
