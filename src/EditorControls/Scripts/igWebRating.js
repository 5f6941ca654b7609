// Client type of the rating control (WebRating), named by its script descriptor.
// It takes the descriptor's properties through the core base type.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.WebRating = function (element)
{
	Infragistics.Web.UI.WebRating.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebRating.registerClass("Infragistics.Web.UI.WebRating", Infragistics.Web.UI.ControlMain);
