// Client type of WebProgressBar, named by its script descriptor. The bar raises the mouse events
// of its ClientEvents (Click, DoubleClick, MouseOver, MouseOut); Initialize is the base's.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.WebProgressBar = function (element)
{
	Infragistics.Web.UI.WebProgressBar.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebProgressBar.prototype =
{
	_initializeControl: function ()
	{
		var me = this, element = this.get_element();
		var events = { click: "Click", dblclick: "DoubleClick", mouseenter: "MouseOver", mouseleave: "MouseOut" };
		for (var type in events)
			element.addEventListener(type, (function (name) { return function () { me._raiseClientEvent(name); }; })(events[type]), false);
	}
};

Infragistics.Web.UI.WebProgressBar.registerClass("Infragistics.Web.UI.WebProgressBar", Infragistics.Web.UI.ControlMain);
