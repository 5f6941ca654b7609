// Client type of the menu (WebDataMenu) control, named by its script descriptor.
// It takes the descriptor's properties through the core base type. The items are the menu's
// collection 0, keyed by address; their li elements carry the address in data-ig. A parent item's
// group is the item's child div (marker "sd") that the renderer hides: it opens on hover, or on a
// click where EnableExpandOnClick is set, and a click elsewhere closes it. A click on an item
// selects it (flags, property 0) and records the click (property 13) as collection transactions.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.WebDataMenu = function (element)
{
	Infragistics.Web.UI.WebDataMenu.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebDataMenu.prototype =
{
	_initializeControl: function ()
	{
		var element = this.get_element();
		// the renderer hides a menu that is not a context menu until its client shows it
		if (element.style.display == "none" && !this._get_value(4))
			element.style.display = "";
		this._open = [];
		this._onClickHandler = Function.createDelegate(this, this._onClick);
		this._onOverHandler = Function.createDelegate(this, this._onOver);
		this._onDocumentClickHandler = Function.createDelegate(this, this._onDocumentClick);
		$addHandler(element, "click", this._onClickHandler);
		$addHandler(element, "mouseover", this._onOverHandler);
		$addHandler(document, "click", this._onDocumentClickHandler);
	},

	dispose: function ()
	{
		if (this._onClickHandler)
		{
			var element = this.get_element();
			$removeHandler(element, "click", this._onClickHandler);
			$removeHandler(element, "mouseover", this._onOverHandler);
			$removeHandler(document, "click", this._onDocumentClickHandler);
			this._onClickHandler = null;
		}
		Infragistics.Web.UI.WebDataMenu.callBaseMethod(this, "dispose");
	},

	/* ---- items ---- */

	_address: function (li)
	{
		var data = li.getAttribute("data-ig") || "";
		var at = data.indexOf(":adr:");
		return at < 0 || data.indexOf(":mkr:sep") > 0 ? null : data.substring(at + 5);
	},

	// The item li that element is in, inside this menu.
	_itemElement: function (element)
	{
		var root = this.get_element();
		while (element && element != root)
		{
			if (element.tagName == "LI" && this._address(element) !== null)
				return element;
			element = element.parentNode;
		}
		return null;
	},

	_item: function (li)
	{
		return new Infragistics.Web.UI.DataMenuItem(this, this._address(li), li);
	},

	_itemValue: function (address, index)
	{
		return this._state.get_itemValue(0, address, index);
	},

	// The group of a parent item: its child div marked "sd".
	_group: function (li)
	{
		for (var e = li.firstChild; e; e = e.nextSibling)
			if (e.nodeType == 1 && e.tagName == "DIV" && (e.getAttribute("data-ig") || "").indexOf(":mkr:sd") > 0)
				return e;
		return null;
	},

	_raise: function (name, li)
	{
		return this._raiseClientEvent(name, { item: this._item(li) });
	},

	/* ---- groups ---- */

	_onOver: function (e)
	{
		var li = this._itemElement(e.target);
		// with expand on click, hovering moves between open groups only
		if (!li || (this._get_value(3) && this._open.length == 0))
			return;
		this._closeOthers(li);
		if (this._group(li))
			this._openGroup(li);
	},

	_onDocumentClick: function (e)
	{
		if (!this.get_element().contains(e.target))
			this._closeOthers(null);
	},

	// Closes the open groups that do not hold li (all of them for null).
	_closeOthers: function (li)
	{
		for (var i = this._open.length - 1; i >= 0; i--)
		{
			var parent = this._open[i];
			if (li && (parent == li || parent.contains(li)))
				continue;
			this._closeGroup(parent);
		}
	},

	_openGroup: function (li)
	{
		var group = this._group(li);
		if (!group || Array.contains(this._open, li))
			return;
		if (this._raise("ItemExpanding", li).get_cancel())
			return;
		// below an item of a horizontal group, beside one of a vertical group
		var horizontal = /Horizontal/.test(li.parentNode.className);
		group.style.display = "block";
		group.style.left = (horizontal ? li.offsetLeft : li.offsetLeft + li.offsetWidth) + "px";
		group.style.top = (horizontal ? li.offsetTop + li.offsetHeight : li.offsetTop) + "px";
		group.style.visibility = "visible";
		this._open.push(li);
		this._raise("ItemExpanded", li);
	},

	_closeGroup: function (li)
	{
		var group = this._group(li);
		Array.remove(this._open, li);
		if (!group)
			return;
		group.style.display = "none";
		group.style.visibility = "hidden";
		this._raise("ItemCollapsed", li);
	},

	/* ---- clicks ---- */

	// A click on an item: with expand on click a parent opens or closes its group; any other item
	// is selected and clicked, and the flags of ItemClick and ItemSelected say whether to post.
	_onClick: function (e)
	{
		var li = this._itemElement(e.target);
		if (!li)
			return;
		e.stopPropagation();
		if (this._get_value(3) && this._group(li))
		{
			if (Array.contains(this._open, li))
				this._closeGroup(li);
			else
			{
				this._closeOthers(li);
				this._openGroup(li);
			}
			return;
		}
		var address = this._address(li);
		var post = false;
		var argument = "";
		var flags = this._itemValue(address, 0) || 0;
		if (!(flags & 64))
		{
			if (this._raise("ItemSelecting", li).get_cancel())
				return;
			this._select(li);
			if (this._raise("ItemSelected", li).get_cancel())
				return;
			post = this._getPostBackFlag("ItemSelected") > 0;
		}
		if (this._raise("ItemClick", li).get_cancel())
			return;
		this._state.set_itemValue(0, address, 13, 1);
		if (this._getPostBackFlag("ItemClick") > 0)
		{
			post = true;
			argument = "ItemClick:" + address;
		}
		this._closeOthers(null);
		if (post)
		{
			this._postByFlag(argument ? this._getPostBackFlag("ItemClick") : this._getPostBackFlag("ItemSelected"), argument);
			return;
		}
		var anchor = li.getElementsByTagName("a")[0];
		var href = anchor ? anchor.getAttribute("href") : null;
		if (href && href != "#" && href.indexOf("javascript:") != 0)
		{
			if (anchor.target)
				window.open(anchor.href, anchor.target);
			else
				window.location.href = anchor.href;
		}
	},

	// Selects the item li, the one selected before no longer.
	_select: function (li)
	{
		var items = this._state.collections ? this._state.collections[0] : null;
		for (var address in items)
		{
			var flags = this._itemValue(address, 0) || 0;
			if (flags & 64)
			{
				this._state.set_itemValue(0, address, 0, flags & ~64);
				this._showSelected(this._itemByAddress(address), false);
			}
		}
		var own = this._address(li);
		this._state.set_itemValue(0, own, 0, (this._itemValue(own, 0) || 0) | 64);
		this._showSelected(li, true);
	},

	_itemByAddress: function (address)
	{
		var items = this.get_element().getElementsByTagName("li");
		for (var i = 0; i < items.length; i++)
			if (this._address(items[i]) === address)
				return items[i];
		return null;
	},

	// The selected class of the item's role: the client-only value "<role>Selected" of the role
	// whose class the item has first (miv, mih, mivRoot or mihRoot).
	_showSelected: function (li, selected)
	{
		if (!li)
			return;
		var first = li.className.split(" ")[0];
		var roles = ["miv", "mih", "mivRoot", "mihRoot"];
		for (var i = 0; i < roles.length; i++)
		{
			if (this._get_clientOnlyValue(roles[i]) != first)
				continue;
			var name = this._get_clientOnlyValue(roles[i] + "Selected");
			if (name && selected)
				Sys.UI.DomElement.addCssClass(li, name);
			else if (name)
				Sys.UI.DomElement.removeCssClass(li, name);
		}
	}
};

Infragistics.Web.UI.WebDataMenu.registerClass("Infragistics.Web.UI.WebDataMenu", Infragistics.Web.UI.ControlMain);
