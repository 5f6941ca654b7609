// Shared client script that several controls register with their own: a drop-down container
// that opens under the element it belongs to and closes again, and a mousedown outside both
// that the owner may take as a request to close it.
Type.registerNamespace("Infragistics.Web.UI");

// target: the element the container opens under; container: the element the renderer hid
// (display:none; visibility:hidden); onOutside(): called on a mousedown outside both while open.
Infragistics.Web.UI.DropDownBehavior = function (target, container, onOutside)
{
	this._target = target;
	this._container = container;
	this._onOutside = onOutside;
	this._visible = false;
	var behavior = this;
	this._mouseDown = function (e)
	{
		if (behavior._visible && behavior._onOutside && !behavior._contains(e.target))
			behavior._onOutside();
	};
	document.addEventListener("mousedown", this._mouseDown, true);
};

Infragistics.Web.UI.DropDownBehavior.prototype =
{
	get_visible: function ()
	{
		return this._visible;
	},

	// Shows the container at its place in the flow, just under the target, above what follows.
	show: function ()
	{
		var style = this._container.style;
		style.position = "absolute";
		style.zIndex = 10000;
		style.display = "block";
		style.visibility = "visible";
		this._visible = true;
	},

	hide: function ()
	{
		this._container.style.display = "none";
		this._container.style.visibility = "hidden";
		this._visible = false;
	},

	_contains: function (node)
	{
		return !!node && (this._target.contains(node) || this._container.contains(node));
	},

	dispose: function ()
	{
		document.removeEventListener("mousedown", this._mouseDown, true);
	}
};

Infragistics.Web.UI.DropDownBehavior.registerClass("Infragistics.Web.UI.DropDownBehavior");
