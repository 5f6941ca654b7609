// Client type of the menu (WebDataMenu) control, named by its script descriptor.
// It takes the descriptor's properties through the core base type. The items are the menu's
// collection 0, keyed by address; their li elements carry the address in data-ig; the group
// settings are collection 1, keyed by the address of the item whose group they set ("-1" the top
// level). A parent item's group is the item's child div (marker "sd", with scrolling) or ul that
// the renderer hides: it opens on hover, or on a click where EnableExpandOnClick is set, and a
// click elsewhere closes it. A click on an item selects it (flags, property 0) and records the
// click (property 13) as collection transactions. The menu's keys move its active item; its
// client object adds and removes items by callback.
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
		// the menu takes the focus for its keys at the server's TabIndex
		element.tabIndex = parseInt(this._get_clientOnlyValue("tabIndex"), 10) || 0;
		this._open = [];
		this._onClickHandler = Function.createDelegate(this, this._onClick);
		this._onOverHandler = Function.createDelegate(this, this._onOver);
		this._onOutHandler = Function.createDelegate(this, this._onOut);
		this._onKeyDownHandler = Function.createDelegate(this, this._onKeyDown);
		this._onFocusHandler = Function.createDelegate(this, this._onFocus);
		this._onDocumentClickHandler = Function.createDelegate(this, this._onDocumentClick);
		$addHandler(element, "click", this._onClickHandler);
		$addHandler(element, "mouseover", this._onOverHandler);
		$addHandler(element, "mouseout", this._onOutHandler);
		$addHandler(element, "keydown", this._onKeyDownHandler);
		$addHandler(element, "focusin", this._onFocusHandler);
		$addHandler(element, "focusout", this._onFocusHandler);
		$addHandler(document, "mousedown", this._onDocumentClickHandler);
		// the top level scrolls where the menu's size clips it
		var root = this._group(element);
		if (root)
			this._fitGroup(root);
	},

	dispose: function ()
	{
		if (this._onClickHandler)
		{
			var element = this.get_element();
			$removeHandler(element, "click", this._onClickHandler);
			$removeHandler(element, "mouseover", this._onOverHandler);
			$removeHandler(element, "mouseout", this._onOutHandler);
			$removeHandler(element, "keydown", this._onKeyDownHandler);
			$removeHandler(element, "focusin", this._onFocusHandler);
			$removeHandler(element, "focusout", this._onFocusHandler);
			$removeHandler(document, "mousedown", this._onDocumentClickHandler);
			this._onClickHandler = null;
		}
		this._stopScroll();
		window.clearTimeout(this._timer);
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

	// A disabled menu ("enabled") or item (flag 8) takes no gesture.
	_enabled: function (li)
	{
		return this._get_clientOnlyValue("enabled") !== false && !((this._itemValue(this._address(li), 0) || 0) & 8);
	},

	// The group of a parent item (or of the menu: the top level): its child div marked "sd" with
	// scrolling, else its child ul.
	_group: function (li)
	{
		for (var e = li.firstChild; e; e = e.nextSibling)
			if (e.nodeType == 1 && ((e.tagName == "DIV" && (e.getAttribute("data-ig") || "").indexOf(":mkr:sd") > 0) || e.tagName == "UL"))
				return e;
		return null;
	},

	// The items of a group, in their order.
	_items: function (group)
	{
		var ul = group.tagName == "UL" ? group : group.getElementsByTagName("ul")[0];
		var items = [];
		for (var e = ul ? ul.firstChild : null; e; e = e.nextSibling)
			if (e.nodeType == 1 && this._address(e) !== null && e.style.display != "none")
				items.push(e);
		return items;
	},

	_raise: function (name, li)
	{
		return this._raiseClientEvent(name, { item: this._item(li) });
	},

	/* ---- groups ---- */

	// The item under the mouse shows its hover class; its group opens (after SubMenuOpeningDelay),
	// the other groups close (after SubMenuClosingDelay). With expand on click, or with
	// ActivateOnHover off, hovering moves between open groups only. On a scroll button the group
	// scrolls.
	_onOver: function (e)
	{
		var button = this._scrollButton(e.target);
		if (button)
		{
			this._startScroll(button);
			return;
		}
		this._stopScroll();
		var li = this._itemElement(e.target);
		if (li && !this._enabled(li))
			li = null;
		this._hover(li);
		if (!li || li == this._over || ((this._get_value(3) || this._get_clientOnlyValue("aoh") === false) && this._open.length == 0))
			return;
		this._over = li;
		window.clearTimeout(this._timer);
		var opens = this._group(li) && !Array.contains(this._open, li);
		var delay = this._get_clientOnlyValue(opens ? "subMenuOpeningDelay" : "subMenuClosingDelay") || 0;
		var menu = this;
		var act = function ()
		{
			menu._closeOthers(li);
			if (menu._group(li))
				menu._openGroup(li);
		};
		if (delay > 0)
			this._timer = window.setTimeout(act, delay);
		else
			act();
	},

	_onOut: function (e)
	{
		var to = e.rawEvent.relatedTarget;
		if (!to || !this.get_element().contains(to))
		{
			this._stopScroll();
			this._hover(null);
			this._over = null;
		}
	},

	// ItemHovered for the item under the mouse (its hover class on), ItemUnhovered for the one it
	// leaves.
	_hover: function (li)
	{
		var old = this._hovered;
		if (li == old)
			return;
		this._hovered = li;
		if (old)
		{
			this._showRole(old, "Hover", false);
			this._raise("ItemUnhovered", old);
		}
		if (li)
		{
			this._showRole(li, "Hover", true);
			this._raise("ItemHovered", li);
		}
	},

	// A press outside the menu closes its groups (and hides a context menu).
	_onDocumentClick: function (e)
	{
		if (this.get_element().contains(e.target))
			return;
		this._closeOthers(null);
		if (this._get_value(4))
			this.hide();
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
		group.style.display = "block";
		group.style.visibility = "visible";
		this._place(li, group);
		this._fitGroup(group);
		this._open.push(li);
		this._raise("ItemExpanded", li);
	},

	// Where a group opens, in the item li that holds it: in its ExpandDirection (group settings
	// 19: 1 up, 2 down, 3 left, 4 right; by default below an item of a horizontal group, beside
	// one of a vertical group), moved by its OffsetX and OffsetY (14, 15).
	_place: function (li, group)
	{
		var address = this._address(li);
		var direction = this._state.get_itemValue(1, address, 19) || (/Horizontal/.test(li.parentNode.className) ? 2 : 4);
		var x = direction == 3 ? -group.offsetWidth : (direction == 4 ? li.offsetWidth : 0);
		var y = direction == 1 ? -group.offsetHeight : (direction == 2 ? li.offsetHeight : 0);
		group.style.left = (x + (this._state.get_itemValue(1, address, 14) || 0)) + "px";
		group.style.top = (y + (this._state.get_itemValue(1, address, 15) || 0)) + "px";
	},

	// Closes the group of li unless an ItemCollapsing handler cancels.
	_closeGroup: function (li)
	{
		var group = this._group(li);
		if (group && this._raise("ItemCollapsing", li).get_cancel())
			return;
		Array.remove(this._open, li);
		if (!group)
			return;
		this._stopScroll();
		group.style.display = "none";
		group.style.visibility = "hidden";
		this._raise("ItemCollapsed", li);
	},

	/* ---- scrolling ---- */

	// EnableScrolling: a group (its scroll container) longer than its clip (the group's Height or
	// Width) or than the window keeps that size and shows its scroll buttons (marker "sb": the
	// first scrolls back, the second on), each while there is more to show that way.
	_fitGroup: function (group)
	{
		if (!this._get_clientOnlyValue("enableScrolling") || group.tagName != "DIV")
			return;
		var ul = group.getElementsByTagName("ul")[0];
		var horizontal = /Horizontal/.test(ul.className);
		var size = horizontal ? ul.scrollWidth : ul.offsetHeight;
		var box = group.getBoundingClientRect();
		var frame = horizontal ? group.offsetWidth - group.clientWidth : group.offsetHeight - group.clientHeight;
		var limit = group.parentNode == this.get_element() ? size : (horizontal ? window.innerWidth - box.left : window.innerHeight - box.top) - frame;
		if (horizontal ? group.style.width : group.style.height)
			limit = Math.min(limit, horizontal ? group.clientWidth : group.clientHeight);
		group._igScroll = { ul: ul, horizontal: horizontal, max: Math.max(0, size - limit), at: 0 };
		if (size > limit)
		{
			group.style[horizontal ? "width" : "height"] = limit + "px";
			group.style.overflow = "hidden";
		}
		this._scrollGroup(group, 0);
	},

	// Moves the list of a group by step pixels, within its ends.
	_scrollGroup: function (group, step)
	{
		var scroll = group._igScroll;
		scroll.at = Math.max(0, Math.min(scroll.max, scroll.at + step));
		scroll.ul.style[scroll.horizontal ? "left" : "top"] = -scroll.at + "px";
		var buttons = [];
		for (var e = group.firstChild; e; e = e.nextSibling)
			if (e.nodeType == 1 && this._isScrollButton(e))
				buttons.push(e);
		buttons[0].style.display = scroll.at > 0 ? "block" : "none";
		buttons[1].style.display = scroll.at < scroll.max ? "block" : "none";
		if (step != 0 && (scroll.at == 0 || scroll.at == scroll.max))
			this._stopScroll();
	},

	_isScrollButton: function (element)
	{
		return (element.getAttribute("data-ig") || "").indexOf(":mkr:sb") > 0;
	},

	// The scroll button that element is in, or null.
	_scrollButton: function (element)
	{
		for (; element && element != this.get_element(); element = element.parentNode)
			if (element.nodeType == 1 && this._isScrollButton(element))
				return element;
		return null;
	},

	// While the mouse is on a scroll button its group scrolls at ScrollingSpeed (property 5:
	// 0 very slow to 4 very fast).
	_startScroll: function (button)
	{
		if (this._scrolling == button)
			return;
		this._stopScroll();
		var group = button.parentNode;
		var speed = this._get_value(5);
		var step = (button == group.firstElementChild ? -2 : 2) << (speed === null ? 2 : speed);
		var menu = this;
		this._scrolling = button;
		this._scrollTimer = window.setInterval(function () { menu._scrollGroup(group, step); }, 30);
	},

	_stopScroll: function ()
	{
		window.clearInterval(this._scrollTimer);
		this._scrolling = null;
	},

	/* ---- clicks ---- */

	// A click on an item (not on a scroll button).
	_onClick: function (e)
	{
		var li = this._itemElement(e.target);
		if (!li || this._scrollButton(e.target))
			return;
		e.stopPropagation();
		if (this._enabled(li))
			this._click(li);
	},

	// With expand on click a parent opens or closes its group; any other item is selected and
	// clicked, and the flags of ItemClick and ItemSelected say whether to post; else the item's
	// link is followed (unless a CancelBrowserEventOverride handler cancels). With CloseMenuOnClick
	// the menu closes its groups (and a context menu hides).
	_click: function (li)
	{
		if ((this._get_value(3) || this._get_clientOnlyValue("aoh") === false) && this._group(li))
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
		if (this._get_clientOnlyValue("cmonc") !== false)
		{
			this._closeOthers(null);
			if (this._get_value(4))
				this.hide();
		}
		if (post)
		{
			this._postByFlag(argument ? this._getPostBackFlag("ItemClick") : this._getPostBackFlag("ItemSelected"), argument);
			return;
		}
		var anchor = li.getElementsByTagName("a")[0];
		var href = anchor ? anchor.getAttribute("href") : null;
		if (href && href != "#" && href.indexOf("javascript:") != 0 && !this._raise("CancelBrowserEventOverride", li).get_cancel())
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
				this._showRole(this._itemByAddress(address), "Selected", false);
			}
		}
		var own = this._address(li);
		this._state.set_itemValue(0, own, 0, (this._itemValue(own, 0) || 0) | 64);
		this._showRole(li, "Selected", true);
	},

	_itemByAddress: function (address)
	{
		var items = this.get_element().getElementsByTagName("li");
		for (var i = 0; i < items.length; i++)
			if (this._address(items[i]) === address)
				return items[i];
		return null;
	},

	// The class of a state (Selected, Hover, Active) of the item's role: the client-only value
	// "<role><state>" of the role whose class the item has first (miv, mih, mivRoot or mihRoot),
	// with the item settings' class of that state (31 selected, 27 hover).
	_showRole: function (li, state, on)
	{
		if (!li)
			return;
		var first = li.className.split(" ")[0];
		var roles = ["miv", "mih", "mivRoot", "mihRoot"];
		var settings = this._state.objects[0];
		var names = [settings ? settings.get_value({ Selected: 31, Hover: 27 }[state]) : null];
		for (var i = 0; i < roles.length; i++)
			if (this._get_clientOnlyValue(roles[i]) == first)
				names.push(this._get_clientOnlyValue(roles[i] + state));
		for (var n = 0; n < names.length; n++)
		{
			if (names[n] && on)
				Sys.UI.DomElement.addCssClass(li, names[n]);
			else if (names[n])
				Sys.UI.DomElement.removeCssClass(li, names[n]);
		}
	},

	/* ---- keys ---- */

	// The menu shows its active class ("mhActive", "mvActive") while it has the focus.
	_onFocus: function (e)
	{
		var name = this._get_clientOnlyValue(this.get_element().className.indexOf("Horizontal") >= 0 ? "mhActive" : "mvActive");
		if (!name)
			return;
		if (e.type == "focusin")
			Sys.UI.DomElement.addCssClass(this.get_element(), name);
		else
			Sys.UI.DomElement.removeCssClass(this.get_element(), name);
	},

	// KeyDown reaches the page first. The arrows along a group move the active item, the arrow
	// across it (Down in a horizontal group, Right in a vertical one) opens the active item's
	// group, Escape (Left in a vertical group) closes the group and goes back to its parent item,
	// Enter clicks the active item.
	_onKeyDown: function (e)
	{
		var li = this._active;
		if (this._raiseClientEvent("KeyDown", { browserEvent: e, item: li ? this._item(li) : null }).get_cancel())
			return;
		var key = e.keyCode;
		if (!li)
		{
			var first = this._items(this._group(this.get_element()))[0];
			if (key < 37 || key > 40 || !first)
				return;
			this._activate(first);
		}
		else
		{
			var horizontal = /Horizontal/.test(li.parentNode.className);
			var parent = this._itemElement(li.parentNode);
			var items = this._items(li.parentNode);
			var at = Array.indexOf(items, li);
			if (key == (horizontal ? 37 : 38) || key == (horizontal ? 39 : 40))
				this._activate(items[at + (key == (horizontal ? 39 : 40) ? 1 : -1)] || li);
			else if (key == (horizontal ? 40 : 39) && this._group(li) && this._enabled(li))
			{
				this._closeOthers(li);
				this._openGroup(li);
				this._activate(this._items(this._group(li))[0] || li);
			}
			else if ((key == 27 || (key == 37 && !horizontal)) && parent)
			{
				this._closeGroup(parent);
				this._activate(parent);
			}
			else if (key == 13 && this._enabled(li))
				this._click(li);
			else
				return;
		}
		e.preventDefault();
	},

	// The active item shows the active class of its role.
	_activate: function (li)
	{
		this._showRole(this._active, "Active", false);
		this._active = li;
		this._showRole(li, "Active", true);
	},

	/* ---- the client object ---- */

	// The item at address (a DataMenuItem), or null.
	getItem: function (address)
	{
		var li = this._itemByAddress(address);
		return li ? this._item(li) : null;
	},

	// Adds an item with text under parent (a DataMenuItem; null for the top level) by the "add"
	// callback; the server answers with the menu's state and the markup of the parent's branch
	// (of the new item at the top level).
	addItem: function (text, parent)
	{
		var li = parent ? parent.get_element() : null;
		this._callback({ type: "add", text: text, address: parent ? parent.get_address() : "" }, function (answer)
		{
			this._onItemsAnswer(answer.returnList || [], li);
		});
	},

	// Removes the item (a DataMenuItem) by the "remove" callback, with the addresses of the
	// active and the selected item; the server answers with the menu's state and the markup of
	// the parent's branch (of the whole top level for a top item).
	removeItem: function (item)
	{
		var context = { type: "remove", address: item.get_address() };
		if (this._active)
			context.activeItemAddress = this._address(this._active);
		if (this._get_clientOnlyValue("selectedItemAdr"))
			context.selectedItemAddress = this._get_clientOnlyValue("selectedItemAdr");
		var parent = this._itemElement(item.get_element().parentNode);
		this._callback(context, function (answer)
		{
			this._onItemsAnswer(answer.returnList || [], parent);
		});
	},

	// The answer of "add" and "remove" (after the page's style block): the menu's state, and the
	// markup that takes the place of the parent item li (the server writes its branch, but not the
	// float of a horizontal item, which it keeps), or of the top level.
	_onItemsAnswer: function (list, li)
	{
		this._closeOthers(null);
		this._activate(null);
		this._hovered = this._over = null;
		this._state = new Infragistics.Web.UI.ClientStateObject(eval("(" + list[1] + ")"));
		var holder = document.createElement("div");
		holder.innerHTML = list[2] || "";
		var markup = holder.firstElementChild;
		var root = this._group(this.get_element());
		if (li && markup)
		{
			markup.style.cssFloat = li.style.cssFloat;
			li.parentNode.replaceChild(markup, li);
		}
		else if (markup && markup.tagName == "LI")
		{
			var ul = root.tagName == "UL" ? root : root.getElementsByTagName("ul")[0];
			markup.style.cssFloat = ul.firstElementChild ? ul.firstElementChild.style.cssFloat : "";
			ul.appendChild(markup);
		}
		else if (markup)
			this.get_element().replaceChild(markup, root);
	},

	// A context menu (IsContextMenu, property 4) waits hidden until the page shows it at a point
	// of the page.
	showAt: function (x, y)
	{
		var element = this.get_element();
		element.style.left = x + "px";
		element.style.top = y + "px";
		element.style.visibility = "visible";
	},

	hide: function ()
	{
		this._closeOthers(null);
		this.get_element().style.visibility = "hidden";
	}
};

Infragistics.Web.UI.WebDataMenu.registerClass("Infragistics.Web.UI.WebDataMenu", Infragistics.Web.UI.ControlMain);
