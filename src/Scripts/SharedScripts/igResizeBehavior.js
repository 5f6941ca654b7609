// Shared client script that several controls register with their own: resizing an element by
// dragging its right edge, its bottom edge or the corner between them.
Type.registerNamespace("Infragistics.Web.UI");

// Lets element be resized within limits {minWidth, minHeight, maxWidth, maxHeight} (pixels).
// owner.canResize() says whether resizing is allowed now; owner.onResizing(width, height)
// returns false to refuse a size; owner.onSized() runs at each new size and
// owner.onResized(width, height) once the mouse is let go; owner.onResizerHover(over) as the
// mouse comes over the edges (or handle, the corner's grip) and leaves them.
Infragistics.Web.UI.ResizeBehavior = function (element, limits, owner, handle)
{
	this._element = element;
	this._limits = limits;
	this._owner = owner;
	this._handle = handle || null;
	this._over = false;
	$addHandler(element, "mousemove", Function.createDelegate(this, this._onMove));
	$addHandler(element, "mousedown", Function.createDelegate(this, this._onDown));
	$addHandler(element, "mouseleave", Function.createDelegate(this, function () { this._hover(false); }));
};

Infragistics.Web.UI.ResizeBehavior.prototype =
{
	// How close to an edge (pixels) the mouse must be to grab it.
	_edge: 6,

	// Which edges the mouse is on: "e" (right), "s" (bottom), "se" (corner) or "".
	_edgesAt: function (evt)
	{
		var box = this._element.getBoundingClientRect(), edges = "";
		if (this._handle && this._handle.contains(evt.target))
			return this._owner.canResize() ? "se" : "";
		if (evt.clientY >= box.bottom - this._edge)
			edges += "s";
		if (evt.clientX >= box.right - this._edge)
			edges += "e";
		return this._owner.canResize() ? edges : "";
	},

	_onMove: function (evt)
	{
		if (this._dragging)
			return;
		var edges = this._edgesAt(evt);
		this._element.style.cursor = edges ? edges + "-resize" : "";
		this._hover(!!edges);
	},

	_hover: function (over)
	{
		if (over != this._over && !this._dragging)
		{
			this._over = over;
			this._owner.onResizerHover(over);
		}
	},

	_onDown: function (evt)
	{
		var edges = this._edgesAt(evt);
		if (!edges || evt.button != 0)
			return;
		var element = this._element, limits = this._limits, owner = this._owner, me = this;
		var px = Infragistics.Web.UI.LayoutPane.pixels;
		var width = px(element.style.width) || element.offsetWidth, height = px(element.style.height) || element.offsetHeight;
		var w = width, h = height;
		var clamp = function (value, min, max)
		{
			return Math.min(Math.max(value, min || 1), max || Infinity);
		};
		this._dragging = true;
		Infragistics.Web.UI.LayoutPane.drag(evt, function (dx, dy)
		{
			var nw = edges.indexOf("e") >= 0 ? clamp(width + dx, limits.minWidth, limits.maxWidth) : w;
			var nh = edges.indexOf("s") >= 0 ? clamp(height + dy, limits.minHeight, limits.maxHeight) : h;
			if (owner.onResizing(nw, nh) === false)
				return;
			w = nw;
			h = nh;
			element.style.width = w + "px";
			element.style.height = h + "px";
			owner.onSized();
		}, function ()
		{
			me._dragging = false;
			if (w != width || h != height)
				owner.onResized(w, h);
		});
		evt.stopPropagation();
	}
};

Infragistics.Web.UI.ResizeBehavior.registerClass("Infragistics.Web.UI.ResizeBehavior");
