// Client type of the image viewer control (WebImageViewer), named by its script descriptor.
// The next and previous buttons scroll the strip of images one image on (FirstItem and
// ScrollPosition are kept in the control's state, so a postback keeps the place); a click on an
// image selects it, as the server's ImageViewerBot reads it (the item's flags with Selected).
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.WebImageViewer = function (element)
{
	Infragistics.Web.UI.WebImageViewer.initializeBase(this, [element]);
};

// Positional properties of the control (ImageViewerProps); an item's flags are its property 0.
Infragistics.Web.UI.WebImageViewer.Props = { Orientation: 1, FirstItem: 2, ScrollPosition: 3, WrapAround: 5 };
Infragistics.Web.UI.WebImageViewer.Selected = 64;

Infragistics.Web.UI.WebImageViewer.prototype =
{
	_initializeControl: function ()
	{
		Infragistics.Web.UI.WebImageViewer.callBaseMethod(this, "_initializeControl");
		var P = Infragistics.Web.UI.WebImageViewer.Props;
		this._uniqueId = this._get_clientOnlyValue("uid") || this._id;
		this._vertical = this._get_value(P.Orientation) == 1;
		var m = this._markers = {};
		var nodes = this.get_element().querySelectorAll("[data-ig]");
		var prefix = "x:" + this._id + ".";
		for (var i = 0; i < nodes.length; i++)
		{
			var parts = nodes[i].getAttribute("data-ig").split(":");
			if (("x:" + parts[1]).indexOf(prefix) == 0 && parts[2] == "mkr")
				m[parts[3]] = nodes[i];
		}
		this._area = m.imageArea;
		this._handlers = [];
		if (m.next)
			this._on(m.next, "click", this._onNext);
		if (m.prev)
			this._on(m.prev, "click", this._onPrev);
		if (this._area)
			this._on(this._area, "click", this._onAreaClick);
		// The renderer leaves the images' classes to the client: each item's own, and the
		// selected class on a selected item.
		var items = this._itemElements();
		for (var j = 0; j < items.length; j++)
		{
			var adr = this._address(items[j]);
			var item = this._state.get_item(0, adr);
			var css = item && item[1] && item[1].c ? item[1].c.fullCssClass : null;
			if (css)
				this._setClass(items[j], css, true);
			this._setClass(items[j], this._get_clientOnlyValue("imgS"), this._isSelected(adr));
		}
		// A postback keeps the place the strip was scrolled to.
		var position = this._get_value(P.ScrollPosition);
		if (position !== null && this._area)
			this._setScroll(position);
	},

	dispose: function ()
	{
		for (var i = 0; this._handlers && i < this._handlers.length; i++)
			this._handlers[i][0].removeEventListener(this._handlers[i][1], this._handlers[i][2]);
		this._handlers = null;
		Infragistics.Web.UI.WebImageViewer.callBaseMethod(this, "dispose");
	},

	_on: function (element, name, method)
	{
		var handler = Function.createDelegate(this, method);
		element.addEventListener(name, handler);
		this._handlers.push([element, name, handler]);
	},

	// The image anchors (data-ig="x:<id>.<n>:adr:<address>") in order.
	_itemElements: function ()
	{
		var items = [];
		var nodes = this._area ? this._area.getElementsByTagName("a") : [];
		for (var i = 0; i < nodes.length; i++)
			if (this._address(nodes[i]) !== null)
				items.push(nodes[i]);
		return items;
	},

	_address: function (element)
	{
		var parts = (element.getAttribute("data-ig") || "").split(":");
		return parts[2] == "adr" ? parts[3] : null;
	},

	_flags: function (address)
	{
		return this._state.get_itemValue(0, address, 0) || 0;
	},

	_isSelected: function (address)
	{
		return (this._flags(address) & Infragistics.Web.UI.WebImageViewer.Selected) != 0;
	},

	_setClass: function (element, name, on)
	{
		if (!element || !name)
			return;
		var has = (" " + element.className + " ").indexOf(" " + name + " ") >= 0;
		if (on && !has)
			element.className = (element.className ? element.className + " " : "") + name;
		else if (!on && has)
			element.className = (" " + element.className + " ").replace(" " + name + " ", " ").replace(/^\s+|\s+$/g, "");
	},

	// The index of the selected image, or -1.
	get_selectedIndex: function ()
	{
		var items = this._itemElements();
		for (var i = 0; i < items.length; i++)
			if (this._isSelected(this._address(items[i])))
				return i;
		return -1;
	},

	// The index of the image the strip was last scrolled to.
	get_firstItem: function ()
	{
		return this._get_value(Infragistics.Web.UI.WebImageViewer.Props.FirstItem) || 0;
	},

	_onNext: function (e)
	{
		if (!this._raiseClientEvent("NextButtonClicked", { firstItem: this.get_firstItem() }).get_cancel())
			this._scrollBy(1);
	},

	_onPrev: function (e)
	{
		if (!this._raiseClientEvent("PrevButtonClicked", { firstItem: this.get_firstItem() }).get_cancel())
			this._scrollBy(-1);
	},

	// Scrolls the strip one image on or back; past either end it wraps round where WrapAround
	// (on by default) says so, otherwise it stays at the end.
	_scrollBy: function (step)
	{
		var items = this._itemElements();
		if (items.length == 0)
			return;
		var target = this.get_firstItem() + step;
		var wrap = this._get_value(Infragistics.Web.UI.WebImageViewer.Props.WrapAround) !== false;
		if (target >= items.length)
			target = wrap ? 0 : items.length - 1;
		else if (target < 0)
			target = wrap ? items.length - 1 : 0;
		this.scrollTo(target);
	},

	// Brings the image at index to the start of the strip (as far as the strip scrolls).
	scrollTo: function (index)
	{
		var P = Infragistics.Web.UI.WebImageViewer.Props;
		var items = this._itemElements();
		if (index < 0 || index >= items.length)
			return;
		var offset = this._vertical ? items[index].offsetTop - items[0].offsetTop : items[index].offsetLeft - items[0].offsetLeft;
		this._setScroll(offset);
		this._set_value(P.FirstItem, index);
		this._set_value(P.ScrollPosition, this._vertical ? this._area.scrollTop : this._area.scrollLeft);
	},

	_setScroll: function (position)
	{
		if (this._vertical)
			this._area.scrollTop = position;
		else
			this._area.scrollLeft = position;
	},

	_onAreaClick: function (e)
	{
		var anchor = e.target;
		while (anchor && anchor != this._area && this._address(anchor) === null)
			anchor = anchor.parentNode;
		if (!anchor || anchor == this._area)
			return;
		var items = this._itemElements();
		var index = items.indexOf(anchor);
		if (this._raiseClientEvent("ImageClick", { index: index }).get_cancel())
			return;
		this.set_selectedIndex(index);
	},

	// Selects the image at index alone: the item flags with Selected go to the server as
	// collection transactions ([address, 0, flags]); ImageSelected is raised and posts back
	// where its flag asks.
	set_selectedIndex: function (index)
	{
		var items = this._itemElements();
		var old = this.get_selectedIndex();
		if (index == old || index < 0 || index >= items.length)
			return;
		if (old >= 0)
			this._select(items[old], false);
		this._select(items[index], true);
		this._raiseEventAndPost("ImageSelected", { index: index, oldIndex: old });
	},

	_select: function (anchor, on)
	{
		var address = this._address(anchor);
		var S = Infragistics.Web.UI.WebImageViewer.Selected;
		var flags = this._flags(address);
		this._state.set_itemValue(0, address, 0, on ? flags | S : flags & ~S);
		this._setClass(anchor, this._get_clientOnlyValue("imgS"), on);
	}
};

Infragistics.Web.UI.WebImageViewer.registerClass("Infragistics.Web.UI.WebImageViewer", Infragistics.Web.UI.ControlMain);
