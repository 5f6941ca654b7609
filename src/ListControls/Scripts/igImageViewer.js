// Client type of the image viewer control (WebImageViewer), named by its script descriptor.
// The next and previous buttons scroll the strip of images one image on (FirstItem and
// ScrollPosition are kept in the control's state, so a postback keeps the place), and so does
// dragging the strip with the mouse where EnableDragScrolling is on; a click on an image selects
// it, as the server's ImageViewerBot reads it (the item's flags with Selected). The client
// object's addItem, addRange, insertItem, removeItem, removeRange and set_orientation send the
// callbacks that the server's WebImageViewer handles and show its answer.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.WebImageViewer = function (element)
{
	Infragistics.Web.UI.WebImageViewer.initializeBase(this, [element]);
};

// Positional properties of the control (ImageViewerProps).
Infragistics.Web.UI.WebImageViewer.Props = { Orientation: 1, FirstItem: 2, ScrollPosition: 3, EnableDragScrolling: 4, WrapAround: 5 };

// Positional properties of an image item (ImageItem): its flags are its property 0; the names
// are those that addItem, addRange and insertItem take.
Infragistics.Web.UI.WebImageViewer.ItemProps =
{
	flags: 0, navigateUrl: 2, target: 3, toolTip: 4, imageUrl: 5, altText: 6, hoverImageUrl: 7,
	cssClass: 8, selectedCssClass: 9, hoverCssClass: 10, disabledCssClass: 11
};

// The flags' Selected bit, and the bit that says Enabled is false.
Infragistics.Web.UI.WebImageViewer.Selected = 64;
Infragistics.Web.UI.WebImageViewer.Disabled = 8;

Infragistics.Web.UI.WebImageViewer.prototype =
{
	_initializeControl: function ()
	{
		Infragistics.Web.UI.WebImageViewer.callBaseMethod(this, "_initializeControl");
		this._uniqueId = this._get_clientOnlyValue("uid") || this._id;
		var element = this.get_element();
		var tabIndex = this._get_clientOnlyValue("ti");
		if (tabIndex !== null)
			element.tabIndex = parseInt(tabIndex, 10);
		// The handlers sit on the control's element, so that the markup that a callback renders
		// again keeps them.
		this._handlers = [];
		this._on(element, "click", this._onClick);
		this._on(element, "mouseover", this._onMouseOver);
		this._on(element, "mouseout", this._onMouseOut);
		this._on(element, "mousedown", this._onMouseDown);
		this._on(element, "mouseup", this._onMouseUp);
		this._layout();
	},

	// Finds the parts that the renderer marked and shows the state on them: the images' classes,
	// the place the strip was scrolled to, the drag cursor and the buttons' images.
	_layout: function ()
	{
		var P = Infragistics.Web.UI.WebImageViewer.Props;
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
		// The renderer leaves the images' classes to the client: each item's own, and the
		// selected and disabled classes.
		var items = this._itemElements();
		for (var j = 0; j < items.length; j++)
		{
			var adr = this._address(items[j]);
			var item = this._state.get_item(0, adr);
			var css = item && item[1] && item[1].c ? item[1].c.fullCssClass : null;
			if (css)
				$IG.ControlMain._css(items[j], css, true);
			$IG.ControlMain._css(items[j], this._itemClass(adr, "imgS", "selectedCssClass"), this._isSelected(adr));
			$IG.ControlMain._css(items[j], this._itemClass(adr, "imgD", "disabledCssClass"), this._isDisabled(adr));
		}
		// Dragging the strip scrolls it: the open hand shows where it can be dragged.
		if (this._area && this._dragScrolling())
			this._area.style.cursor = "url(" + this._get_clientOnlyValue("ohc") + "), move";
		// A postback keeps the place the strip was scrolled to.
		var position = this._get_value(P.ScrollPosition);
		if (position !== null && this._area)
			this._setScroll(position);
		this._showButtons();
	},

	dispose: function ()
	{
		for (var i = 0; this._handlers && i < this._handlers.length; i++)
			this._handlers[i][0].removeEventListener(this._handlers[i][1], this._handlers[i][2]);
		this._handlers = null;
		this._endDrag();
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
		var parts = (element.getAttribute ? element.getAttribute("data-ig") || "" : "").split(":");
		return parts[2] == "adr" ? parts[3] : null;
	},

	// The image anchor that holds node, or null.
	_itemElementOf: function (node)
	{
		while (node && node != this._area && node.nodeType == 1 && this._address(node) === null)
			node = node.parentNode;
		return node && node != this._area && node.nodeType == 1 ? node : null;
	},

	_flags: function (address)
	{
		return this._state.get_itemValue(0, address, 0) || 0;
	},

	_isSelected: function (address)
	{
		return (this._flags(address) & Infragistics.Web.UI.WebImageViewer.Selected) != 0;
	},

	_isDisabled: function (address)
	{
		return (this._flags(address) & Infragistics.Web.UI.WebImageViewer.Disabled) != 0;
	},

	// The class of a state of the item: its own (the item's property name) where it has one,
	// otherwise the viewer's (the client-only value name).
	_itemClass: function (address, viewerName, itemName)
	{
		var own = this._state.get_itemValue(0, address, Infragistics.Web.UI.WebImageViewer.ItemProps[itemName]);
		return own || this._get_clientOnlyValue(viewerName);
	},

	// A URL of the server's ("~/" is the application's root, which the server writes as "res").
	_resolveUrl: function (url)
	{
		return url && url.indexOf("~/") == 0 ? (this._get_clientOnlyValue("res") || "./") + url.substr(2) : url;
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

	// The control's positional booleans come as 1 or 0; an unset one is true (the server's default).
	_isOn: function (index)
	{
		var value = this._get_value(index);
		return value === null || !!value;
	},

	_wrapAround: function ()
	{
		return this._isOn(Infragistics.Web.UI.WebImageViewer.Props.WrapAround);
	},

	_dragScrolling: function ()
	{
		return this._isOn(Infragistics.Web.UI.WebImageViewer.Props.EnableDragScrolling);
	},

	// The control's own flags: Enabled false disables the viewer.
	_isEnabled: function ()
	{
		return (this._get_value(0) & Infragistics.Web.UI.WebImageViewer.Disabled) == 0;
	},

	// The next and previous buttons' state ("c" of their objects: i normal, h hover, p pressed,
	// d disabled): disabled where the viewer is, or at the end of a strip that doesn't wrap round.
	_showButtons: function ()
	{
		var count = this._itemElements().length, first = this.get_firstItem();
		this._showButton(this._markers.next, 3, !this._isEnabled() || (!this._wrapAround() && first >= count - 1) ? "d" : "i");
		this._showButton(this._markers.prev, 4, !this._isEnabled() || (!this._wrapAround() && first <= 0) ? "d" : "i");
	},

	_showButton: function (img, objectIndex, state)
	{
		var button = this._state.objects[objectIndex];
		var url = button ? button.get_clientOnlyValue(state) || button.get_clientOnlyValue("i") : null;
		if (img && url)
		{
			img.src = url;
			img.setAttribute("data-state", state);
		}
	},

	_buttonOf: function (node)
	{
		if (node && node == this._markers.next)
			return [node, 3];
		if (node && node == this._markers.prev)
			return [node, 4];
		return null;
	},

	_onClick: function (e)
	{
		if (this._dragged)
		{
			// The click that ends a drag selects nothing, nor follows a link.
			this._dragged = false;
			e.preventDefault();
			return;
		}
		if (e.target == this._markers.next)
			this._onNext(e);
		else if (e.target == this._markers.prev)
			this._onPrev(e);
		else if (this._area && this._area.contains(e.target))
			this._onAreaClick(e);
	},

	_onNext: function (e)
	{
		if (!this._isEnabled())
			return;
		if (!this._raiseClientEvent("NextButtonClicked", { firstItem: this.get_firstItem() }).get_cancel())
			this._scrollBy(1);
	},

	_onPrev: function (e)
	{
		if (!this._isEnabled())
			return;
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
		var wrap = this._wrapAround();
		if (target >= items.length)
			target = wrap ? 0 : items.length - 1;
		else if (target < 0)
			target = wrap ? items.length - 1 : 0;
		this.scrollTo(target);
	},

	// Brings the image at index to the start of the strip (as far as the strip scrolls).
	scrollTo: function (index)
	{
		var items = this._itemElements();
		if (index < 0 || index >= items.length)
			return;
		this._setScroll(this._offset(items[index], items[0]));
		this._keepPlace(index);
	},

	// The position of an image in the strip, from the first.
	_offset: function (item, first)
	{
		return this._vertical ? item.offsetTop - first.offsetTop : item.offsetLeft - first.offsetLeft;
	},

	// Keeps the first image and the scroll position in the state, for the server and a postback.
	_keepPlace: function (index)
	{
		var P = Infragistics.Web.UI.WebImageViewer.Props;
		this._set_value(P.FirstItem, index);
		this._set_value(P.ScrollPosition, this._vertical ? this._area.scrollTop : this._area.scrollLeft);
		this._showButtons();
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
		var anchor = this._itemElementOf(e.target);
		if (!anchor)
			return;
		var items = this._itemElements();
		var index = items.indexOf(anchor);
		if (this._raiseClientEvent("ImageClick", { index: index }).get_cancel())
			return;
		if (this._isEnabled() && !this._isDisabled(this._address(anchor)))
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
		$IG.ControlMain._css(anchor, this._itemClass(address, "imgS", "selectedCssClass"), on);
	},

	// The mouse over an image: it shows its hover class and hover image, the other images the
	// other-image hover class; over a button, the button's hover image.
	_onMouseOver: function (e)
	{
		var button = this._buttonOf(e.target);
		if (button && button[0].getAttribute("data-state") != "d")
			this._showButton(button[0], button[1], "h");
		var anchor = this._area && this._area.contains(e.target) ? this._itemElementOf(e.target) : null;
		if (!anchor || anchor == this._hovered || (e.relatedTarget && anchor.contains(e.relatedTarget)))
			return;
		this._hover(anchor, true);
		this._raiseClientEvent("ImageMouseOver", { index: this._itemElements().indexOf(anchor) });
	},

	_onMouseOut: function (e)
	{
		var button = this._buttonOf(e.target);
		if (button && button[0].getAttribute("data-state") != "d")
			this._showButton(button[0], button[1], "i");
		var anchor = this._area && this._area.contains(e.target) ? this._itemElementOf(e.target) : null;
		if (!anchor || anchor != this._hovered || (e.relatedTarget && anchor.contains(e.relatedTarget)))
			return;
		this._hover(anchor, false);
		this._raiseClientEvent("ImageMouseOut", { index: this._itemElements().indexOf(anchor) });
	},

	_hover: function (anchor, on)
	{
		var address = this._address(anchor);
		this._hovered = on ? anchor : null;
		var items = this._itemElements();
		for (var i = 0; i < items.length; i++)
			if (items[i] != anchor)
				$IG.ControlMain._css(items[i], this._get_clientOnlyValue("imgOH"), on);
		$IG.ControlMain._css(anchor, this._itemClass(address, "imgH", "hoverCssClass"), on);
		var hoverUrl = this._state.get_itemValue(0, address, Infragistics.Web.UI.WebImageViewer.ItemProps.hoverImageUrl);
		var img = anchor.getElementsByTagName("img")[0];
		if (hoverUrl && img)
		{
			if (on)
				anchor._src = img.src;
			img.src = on ? this._resolveUrl(hoverUrl) : anchor._src;
		}
	},

	// The left button pressed: a button shows its pressed image; on the strip a drag begins.
	_onMouseDown: function (e)
	{
		if (e.button != 0)
			return;
		var button = this._buttonOf(e.target);
		if (button && button[0].getAttribute("data-state") != "d")
			this._showButton(button[0], button[1], "p");
		if (!this._area || !this._area.contains(e.target) || !this._dragScrolling() || !this._isEnabled())
			return;
		// No native drag of the image: the strip follows the mouse instead.
		e.preventDefault();
		this._drag = { x: e.clientX, y: e.clientY, scroll: this._vertical ? this._area.scrollTop : this._area.scrollLeft };
		this._dragged = false;
		this._area.style.cursor = "url(" + this._get_clientOnlyValue("chc") + "), move";
		this._dragMove = Function.createDelegate(this, this._onDragMove);
		this._dragEnd = Function.createDelegate(this, this._onDragEnd);
		document.addEventListener("mousemove", this._dragMove, true);
		document.addEventListener("mouseup", this._dragEnd, true);
	},

	_onMouseUp: function (e)
	{
		var button = this._buttonOf(e.target);
		if (button && button[0].getAttribute("data-state") != "d")
			this._showButton(button[0], button[1], "h");
	},

	_onDragMove: function (e)
	{
		var moved = this._vertical ? e.clientY - this._drag.y : e.clientX - this._drag.x;
		if (Math.abs(moved) > 3)
			this._dragged = true;
		this._setScroll(this._drag.scroll - moved);
	},

	// The drag ends: the image nearest the start of the strip is the first image now.
	_onDragEnd: function (e)
	{
		this._endDrag();
		this._area.style.cursor = "url(" + this._get_clientOnlyValue("ohc") + "), move";
		if (!this._dragged)
			return;
		var items = this._itemElements();
		var position = this._vertical ? this._area.scrollTop : this._area.scrollLeft;
		var nearest = 0;
		for (var i = 1; i < items.length; i++)
			if (Math.abs(this._offset(items[i], items[0]) - position) < Math.abs(this._offset(items[nearest], items[0]) - position))
				nearest = i;
		this._keepPlace(nearest);
	},

	_endDrag: function ()
	{
		if (!this._dragMove)
			return;
		document.removeEventListener("mousemove", this._dragMove, true);
		document.removeEventListener("mouseup", this._dragEnd, true);
		this._dragMove = this._dragEnd = null;
	},

	// Adds an image at the end ({ imageUrl: ..., altText: ... }, names as in ItemProps).
	addItem: function (item)
	{
		this._send({ type: "add", props: $IG.ClientStateObject.itemProps($IG.WebImageViewer.ItemProps, item) }, "ImageItemAdded");
	},

	// Adds several images at the end.
	addRange: function (items)
	{
		var list = [];
		for (var i = 0; i < items.length; i++)
			list.push(Sys.Serialization.JavaScriptSerializer.deserialize($IG.ClientStateObject.itemProps($IG.WebImageViewer.ItemProps, items[i])));
		this._send({ type: "addRange", props: Sys.Serialization.JavaScriptSerializer.serialize(list) }, "ImageItemAdded");
	},

	// Inserts an image at index.
	insertItem: function (index, item)
	{
		this._send({ type: "insert", index: index, props: $IG.ClientStateObject.itemProps($IG.WebImageViewer.ItemProps, item) }, "ImageItemInserted");
	},

	removeItem: function (index)
	{
		this._send({ type: "remove", index: index }, "ImageItemRemoved", [index]);
	},

	// Removes the images at the indexes (as they are before any goes).
	removeRange: function (indexes)
	{
		this._send({ type: "removeRange", props: Sys.Serialization.JavaScriptSerializer.serialize(indexes) }, "ImageItemRemoved", indexes);
	},

	// Lays the strip out horizontally (0) or vertically (1).
	set_orientation: function (value)
	{
		this._send({ type: "orientation", value: value }, null);
	},

	// Sends a callback that changes the items; its answer ([styles, client state, markup, new
	// items' addresses]) takes the place of the viewer, and the event is raised for each item that
	// came or went.
	_send: function (context, eventName, removed)
	{
		this._callback(context, function (answer)
		{
			var list = answer.returnList || [];
			this._state = new Infragistics.Web.UI.ClientStateObject(eval("(" + list[1] + ")"));
			var holder = document.createElement("div");
			holder.innerHTML = list[2] || "";
			var rendered = holder.querySelector("#" + this._id) || holder.firstElementChild;
			var element = this.get_element();
			element.className = rendered.className;
			element.innerHTML = rendered.innerHTML;
			this._hovered = null;
			this._layout();
			var indexes = removed || [];
			for (var i = 0; !removed && list[3] && i < list[3].length; i++)
				indexes.push(parseInt(list[3][i], 10));
			for (var j = 0; eventName && j < indexes.length; j++)
				this._raiseEventAndPost(eventName, { index: indexes[j] });
		});
	}
};

Infragistics.Web.UI.WebImageViewer.registerClass("Infragistics.Web.UI.WebImageViewer", Infragistics.Web.UI.ControlMain);
