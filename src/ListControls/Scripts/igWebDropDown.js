// Client type of the drop-down control (WebDropDown), named by its script descriptor.
// The button (or a click on the input where the drop-down opens on click) opens and closes the
// list; a click on an item selects it and shows its text in the input (Ctrl+click adds to a
// multiple selection); Up and Down open the list and move the active item, Enter selects it and
// Escape closes the list; typing filters the list, on the client or by callback, or asks the
// server for items where it loads them on demand, and completes the input with the first item
// that matches; the selection and the value are posted as the server's DropDownBot reads them.
// The client object's addItem, insertItem and removeItem send the callbacks that the server's
// WebDropDown handles; with client rendering the items are rendered here from the template.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.WebDropDown = function (element)
{
	Infragistics.Web.UI.WebDropDown.initializeBase(this, [element]);
};

// Positional properties of the control (DropDownProps) and of its items (DropDownItemProps).
Infragistics.Web.UI.WebDropDown.Props =
{
	DisplayMode: 1, ValueListMaxHeight: 2, OffsetX: 3, OffsetY: 4, SelectedItemIndex: 7,
	MultiSelectValueDelimiter: 9, EnableCustomValueSelection: 10, EnableMultipleSelection: 11,
	CloseDropDownOnSelect: 12, EnableAutoFiltering: 14, AutoFilterQueryType: 15,
	AutoFilterResultSize: 16, EnableAutoCompleteFirstMatch: 18, EnableLoadOnDemand: 19,
	EnableCaseSensitivity: 22, CurrentValue: 23, DropDownOrientation: 27, LoadItemsText: 28,
	EnableClosingDropDownOnBlur: 29, AutoFilterTimeoutMs: 30, EnableCachingOnClient: 31,
	MultipleSelectionType: 32, ShouldFireMultipleSelect: 38, EnableDropDownOpenOnClick: 40,
	ActiveItemIndex: 41, DropDownIsChild: 42, EnableCustomValues: 43, EnableMarkingMatchedText: 44,
	AutoSelectOnMatch: 46, KeepFocusOnSelection: 47, Enabled: 48, NullText: 49,
	ItemText: 5, ItemSelected: 7, ItemDisabled: 8
};

// The positional properties of an item that addItem and insertItem take, by name
// (DropDownItemProps).
Infragistics.Web.UI.WebDropDown.ItemProps =
{
	navigateUrl: 2, target: 3, toolTip: 4, text: 5, value: 6, selected: 7, disabled: 8, isCustom: 10
};

Infragistics.Web.UI.WebDropDown.prototype =
{
	_initializeControl: function ()
	{
		Infragistics.Web.UI.WebDropDown.callBaseMethod(this, "_initializeControl");
		this._uniqueId = this._get_clientOnlyValue("uid") || this._id;
		var m = this._markers = this._findMarkers();
		this._input = m.Input;
		this._list = m.List;
		this._page = 0;
		this._active = null;
		this._cache = {};
		if (this._clientbindingprops)
			this._renderOnClient();
		var control = this;
		this._dropDown = new Infragistics.Web.UI.DropDownBehavior(m.Target, m.DropDown, function ()
		{
			if (control._prop("EnableClosingDropDownOnBlur", true))
				control.closeDropDown();
		});
		this._handlers = [];
		if (m.Button)
			this._on(m.Button, "click", this._onButtonClick);
		if (m.ButtonImage)
		{
			this._on(m.ButtonImage, "mouseover", this._onButtonImage);
			this._on(m.ButtonImage, "mouseout", this._onButtonImage);
			this._on(m.ButtonImage, "mousedown", this._onButtonImage);
			this._on(m.ButtonImage, "mouseup", this._onButtonImage);
		}
		this._on(this._input, "click", this._onInputClick);
		this._on(this._input, "input", this._onInput);
		this._on(this._input, "change", this._onInputChange);
		this._on(this._input, "keydown", this._onKeyDown);
		this._on(this._input, "keyup", this._onKeyUp);
		this._on(this._input, "focus", this._onFocus);
		this._on(this._input, "blur", this._onBlur);
		this._on(this._input, "mousedown", this._onInputMouse);
		this._on(this._input, "mouseover", this._onInputMouse);
		this._on(this._input, "mouseout", this._onInputMouse);
		this._on(this._list, "click", this._onListClick);
		this._on(this._list, "mousedown", this._onListMouseDown);
		this._on(this._list, "mouseover", this._onListMouseOverOut);
		this._on(this._list, "mouseout", this._onListMouseOverOut);
		if (m.DropDownContents)
		{
			this._on(m.DropDownContents, "scroll", this._onContentsScroll);
			var maxHeight = this._prop("ValueListMaxHeight", 0);
			if (maxHeight > 0)
				m.DropDownContents.style.maxHeight = maxHeight + "px";
		}
		if (m.PagerArea)
			this._on(m.PagerArea, "click", this._onPagerClick);
	},

	dispose: function ()
	{
		for (var i = 0; this._handlers && i < this._handlers.length; i++)
			this._handlers[i][0].removeEventListener(this._handlers[i][1], this._handlers[i][2]);
		this._handlers = null;
		if (this._dropDown)
			this._dropDown.dispose();
		clearTimeout(this._filterTimer);
		Infragistics.Web.UI.WebDropDown.callBaseMethod(this, "dispose");
	},

	// The server's DropDownBot raises ValueChanged and SelectionChanged while it reads the
	// collection transactions, so the (empty) list of the items' transactions is always posted.
	_saveClientState: function ()
	{
		if (!this._state.collectionTransactions)
			this._state.collectionTransactions = [{}];
		Infragistics.Web.UI.WebDropDown.callBaseMethod(this, "_saveClientState");
	},

	_on: function (element, name, method)
	{
		var handler = Function.createDelegate(this, method);
		element.addEventListener(name, handler);
		this._handlers.push([element, name, handler]);
	},

	// The elements the renderer marked for the client (data-ig="x:<id>.<n>:mkr:<name>"), by name.
	_findMarkers: function ()
	{
		var markers = {};
		var prefix = "x:" + this._id + ".";
		var nodes = this.get_element().querySelectorAll("[data-ig]");
		for (var i = 0; i < nodes.length; i++)
		{
			var parts = nodes[i].getAttribute("data-ig").split(":");
			if (("x:" + parts[1]).indexOf(prefix) == 0 && parts[2] == "mkr")
				markers[parts[3]] = nodes[i];
		}
		return markers;
	},

	// A positional property, or its default where the server left it unset.
	_prop: function (name, defaultValue)
	{
		var value = this._get_value(Infragistics.Web.UI.WebDropDown.Props[name]);
		return value === null ? defaultValue : value;
	},

	_isEnabled: function ()
	{
		return this._prop("Enabled", true) && !this._input.disabled;
	},

	// The list items (li elements with an address) in order.
	_itemElements: function ()
	{
		var items = [];
		var nodes = this._list.getElementsByTagName("li");
		for (var i = 0; i < nodes.length; i++)
			if (this._address(nodes[i]) !== null)
				items.push(nodes[i]);
		return items;
	},

	// The address of an item element (data-ig="x:<id>.<n>:adr:<address>"), or null.
	_address: function (li)
	{
		var parts = (li.getAttribute("data-ig") || "").split(":");
		return parts[2] == "adr" ? parts[3] : null;
	},

	_itemElement: function (address)
	{
		var items = this._itemElements();
		for (var i = 0; i < items.length; i++)
			if (this._address(items[i]) == address)
				return items[i];
		return null;
	},

	_itemValue: function (address, name)
	{
		return this._state.get_itemValue(0, address, Infragistics.Web.UI.WebDropDown.Props[name]);
	},

	_itemText: function (address)
	{
		var text = this._itemValue(address, "ItemText");
		if (text === null)
		{
			var li = this._itemElement(address);
			text = li ? (li.textContent || "") : "";
		}
		return text;
	},

	_isSelected: function (address)
	{
		var li = this._itemElement(address);
		return !!li && this._hasClass(li, this._itemClass(address, "selectedCssClass", "dropDownItemSelected"));
	},

	_selectedAddresses: function ()
	{
		var selected = [];
		var items = this._itemElements();
		for (var i = 0; i < items.length; i++)
			if (this._isSelected(this._address(items[i])))
				selected.push(this._address(items[i]));
		return selected;
	},

	// The class of a state of the item: its own (the item's client-only value) where it has one,
	// otherwise the control's.
	_itemClass: function (address, itemName, controlName)
	{
		var item = address === null ? null : this._state.get_item(0, address);
		var own = item && item[1] && item[1].c ? item[1].c[itemName] : null;
		return own || this._get_clientOnlyValue(controlName);
	},

	// The list item element that holds node, or null.
	_itemOf: function (node)
	{
		while (node && node != this._list && node.tagName != "LI")
			node = node.parentNode;
		return node && node != this._list && this._address(node) !== null ? node : null;
	},

	// The index of the item at address (its address is its index), or -1.
	_index: function (address)
	{
		return address === null ? -1 : parseInt(address, 10);
	},

	_hasClass: function (element, name)
	{
		return !!name && (" " + element.className + " ").indexOf(" " + name + " ") >= 0;
	},

	get_dropDownOpen: function ()
	{
		return this._dropDown.get_visible();
	},

	openDropDown: function ()
	{
		if (this._dropDown.get_visible())
			return;
		if (this._raiseClientEvent("DropDownOpening", {}).get_cancel())
			return;
		this._dropDown.show();
		this._place();
		this._raiseClientEvent("DropDownOpened", {});
		this._fillBox();
	},

	// Puts the open list where DropDownOrientation (below on the left by default), the offsets and
	// DropDownIsChild say: a list that isn't the control's child is laid over the page from the
	// form, at the control's place.
	_place: function ()
	{
		var container = this._markers.DropDown, target = this._markers.Target;
		if (!this._prop("DropDownIsChild", true))
		{
			var form = window.theForm || document.forms[0];
			if (container.parentNode != form)
				form.appendChild(container);
			var box = target.getBoundingClientRect();
			container.style.left = (box.left + window.pageXOffset) + "px";
			container.style.top = (box.bottom + window.pageYOffset) + "px";
		}
		var orientation = this._prop("DropDownOrientation", 6);
		var x = this._prop("OffsetX", 0), y = this._prop("OffsetY", 0);
		// Center 1, Right 3, TopRight 5, BottomRight 7; TopLeft 4 and TopRight 5 open upwards.
		if (orientation == 3 || orientation == 5 || orientation == 7)
			x += target.offsetWidth - container.offsetWidth;
		else if (orientation == 1)
			x += Math.round((target.offsetWidth - container.offsetWidth) / 2);
		if (orientation == 4 || orientation == 5)
			y -= target.offsetHeight + container.offsetHeight;
		container.style.marginLeft = x + "px";
		container.style.marginTop = y + "px";
	},

	closeDropDown: function ()
	{
		if (!this._dropDown.get_visible())
			return;
		if (this._raiseClientEvent("DropDownClosing", {}).get_cancel())
			return;
		this._dropDown.hide();
		this._raiseClientEvent("DropDownClosed", {});
	},

	_toggleDropDown: function ()
	{
		if (!this._isEnabled())
			return;
		if (this._dropDown.get_visible())
			this.closeDropDown();
		else
			this.openDropDown();
	},

	_onButtonClick: function (e)
	{
		this._toggleDropDown();
	},

	// The input opens the list where the drop-down opens on click or shows a list only (its
	// input is read-only).
	_onInputClick: function (e)
	{
		if (this._prop("EnableDropDownOpenOnClick", false) || this._prop("DisplayMode", 1) == 0)
			this._toggleDropDown();
	},

	_onListClick: function (e)
	{
		var li = this._itemOf(e.target);
		if (li)
			this._choose(this._address(li), e.ctrlKey);
	},

	// Chooses the item at address, by a click or by Enter; the input keeps the focus where
	// KeepFocusOnSelection (on by default) says so.
	_choose: function (address, ctrlKey)
	{
		// The read-only display modes (ReadOnly 2, ReadOnlyList 3) show the list without selecting.
		if (!this._isEnabled() || this._itemValue(address, "ItemDisabled") || this._prop("DisplayMode", 1) >= 2)
			return;
		var multiple = this._prop("EnableMultipleSelection", false);
		// Check box selection toggles each item; keyboard selection adds only with Ctrl.
		if (multiple && (ctrlKey || this._prop("MultipleSelectionType", 0) == 0))
			this._toggleItem(address);
		else if (this.selectItem(address) && !multiple && this._prop("CloseDropDownOnSelect", true))
			this.closeDropDown();
		if (this._prop("KeepFocusOnSelection", true) && document.activeElement != this._input)
			this._input.focus();
	},

	// A press on the list keeps the focus in the input (so that typed text isn't taken as a
	// value before the item is chosen) and raises ItemMouseDown.
	_onListMouseDown: function (e)
	{
		var li = this._itemOf(e.target);
		if (!li)
			return;
		if (e.target.tagName != "INPUT")
			e.preventDefault();
		this._raiseClientEvent("ItemMouseDown", { index: this._index(this._address(li)), browserEvent: e });
	},

	// The mouse over or out of an item: its hover class (the item's own or the control's) on or
	// off, ItemMouseOver or ItemMouseOut.
	_onListMouseOverOut: function (e)
	{
		var li = this._itemOf(e.target);
		if (!li || (e.relatedTarget && li.contains(e.relatedTarget)))
			return;
		var address = this._address(li), over = e.type == "mouseover";
		$IG.ControlMain._css(li, this._itemClass(address, "hoverCssClass", "dropDownItemHover"), over);
		this._raiseClientEvent(over ? "ItemMouseOver" : "ItemMouseOut", { index: this._index(address), browserEvent: e });
	},

	// The mouse on the input: InputMouseDown, and InputMouseOver and InputMouseOut with the
	// hover classes of the input and of the control.
	_onInputMouse: function (e)
	{
		var names = { mousedown: "InputMouseDown", mouseover: "InputMouseOver", mouseout: "InputMouseOut" };
		if (e.type != "mousedown")
		{
			$IG.ControlMain._css(this._input, this._get_clientOnlyValue("dropDownInputHoverClass"), e.type == "mouseover");
			$IG.ControlMain._css(this.get_element(), this._get_clientOnlyValue("controlAreaHoverClass"), e.type == "mouseover");
		}
		this._raiseClientEvent(names[e.type], { browserEvent: e });
	},

	// The focus in the input: the focus classes, the null text out of the way, Focus; leaving it:
	// the null text where the input is empty, Blur.
	_onFocus: function (e)
	{
		$IG.ControlMain._css(this._input, this._get_clientOnlyValue("dropDownInputFocusClass"), true);
		$IG.ControlMain._css(this.get_element(), this._get_clientOnlyValue("controlAreaFocusClass"), true);
		if (this._hasClass(this._input, this._get_clientOnlyValue("nullTextCssClass")))
		{
			$IG.ControlMain._css(this._input, this._get_clientOnlyValue("nullTextCssClass"), false);
			this._input.value = "";
		}
		this._raiseClientEvent("Focus", { browserEvent: e });
	},

	_onBlur: function (e)
	{
		$IG.ControlMain._css(this._input, this._get_clientOnlyValue("dropDownInputFocusClass"), false);
		$IG.ControlMain._css(this.get_element(), this._get_clientOnlyValue("controlAreaFocusClass"), false);
		var nullText = this._prop("NullText", "");
		if (nullText && this._input.value == "")
		{
			this._input.value = nullText;
			$IG.ControlMain._css(this._input, this._get_clientOnlyValue("nullTextCssClass"), true);
		}
		this._raiseClientEvent("Blur", { browserEvent: e });
	},

	// The button's image: hover, pressed and normal (the disabled control keeps its image).
	_onButtonImage: function (e)
	{
		if (!this._isEnabled())
			return;
		var names = { mouseover: "Hover", mouseup: "Hover", mousedown: "Pressed", mouseout: "Normal" };
		var url = this._get_clientOnlyValue("dropDownButton" + names[e.type] + "ImageUrl");
		if (url)
			this._markers.ButtonImage.src = url;
	},

	// The keys of the input: Up and Down open the list and move the active item, Enter selects
	// it, Escape closes the list and so does Tab where the list closes on blur; InputKeyDown comes
	// first and may cancel.
	_onKeyDown: function (e)
	{
		if (this._raiseClientEvent("InputKeyDown", { keyCode: e.keyCode, browserEvent: e }).get_cancel() || !this._isEnabled())
			return;
		var key = e.keyCode;
		if (key == 38 || key == 40)
		{
			e.preventDefault();
			this.openDropDown();
			this._moveActive(key == 40 ? 1 : -1);
		}
		else if (key == 13 && this.get_dropDownOpen())
		{
			// Without an active item Enter takes the typed text, as the browser commits it.
			if (this._active !== null && this._itemElement(this._active))
			{
				e.preventDefault();
				this._choose(this._active, e.ctrlKey);
			}
			else
				this.closeDropDown();
		}
		else if (key == 27)
			this.closeDropDown();
		else if (key == 9 && this._prop("EnableClosingDropDownOnBlur", true))
			this.closeDropDown();
	},

	_onKeyUp: function (e)
	{
		this._raiseClientEvent("InputKeyUp", { keyCode: e.keyCode, browserEvent: e });
	},

	// Moves the active item among the items shown and enabled, from the active or selected one.
	_moveActive: function (step)
	{
		var items = [];
		var all = this._itemElements();
		for (var i = 0; i < all.length; i++)
			if (all[i].style.display != "none" && !this._itemValue(this._address(all[i]), "ItemDisabled"))
				items.push(all[i]);
		if (items.length == 0)
			return;
		var from = this._active !== null ? this._itemElement(this._active) : null;
		if (!from)
			from = this._itemElement(this._selectedAddresses()[0]);
		var at = from ? items.indexOf(from) : -1;
		var next = at < 0 ? (step > 0 ? 0 : items.length - 1) : Math.min(Math.max(at + step, 0), items.length - 1);
		this.set_activeItem(this._address(items[next]));
	},

	// Makes the item at address the active one (its active class, ActiveItemIndex), raising
	// ActivationChanging (which may cancel) and ActivationChanged.
	set_activeItem: function (address)
	{
		var old = this._active !== null && this._itemElement(this._active) ? this._active : null;
		if (old == address)
			return;
		var values = { oldIndex: this._index(old), newIndex: this._index(address) };
		if (this._raiseClientEvent("ActivationChanging", values).get_cancel())
			return;
		$IG.ControlMain._css(this._itemElement(old), this._itemClass(old, "activeCssClass", "dropDownItemActiveClass"), false);
		var li = this._itemElement(address);
		$IG.ControlMain._css(li, this._itemClass(address, "activeCssClass", "dropDownItemActiveClass"), true);
		if (li && li.scrollIntoView)
			li.scrollIntoView({ block: "nearest" });
		this._active = address;
		this._set_value(Infragistics.Web.UI.WebDropDown.Props.ActiveItemIndex, this._index(address));
		this._raiseClientEvent("ActivationChanged", values);
	},

	// Selects the item at address alone, shows its text and posts as the flags ask; false when a
	// handler cancelled.
	selectItem: function (address)
	{
		var P = Infragistics.Web.UI.WebDropDown.Props;
		var old = this._selectedAddresses();
		var text = this._itemText(address);
		if (old.length == 1 && old[0] == address)
		{
			// Selected already (as the server's filter may leave it): only its text is shown.
			var changed = this._committedValue() != text;
			if (this._setCurrentValue(text) && changed)
				this._postIfAsked(["ValueChanged"]);
			return true;
		}
		var index = parseInt(address, 10);
		var args = this._raiseClientEvent("SelectionChanging", { oldSelection: this._get_value(P.SelectedItemIndex), newSelection: index });
		if (args.get_cancel())
			return false;
		var multiple = this._prop("EnableMultipleSelection", false);
		for (var i = 0; i < old.length; i++)
			this._markSelected(old[i], false, multiple);
		this._markSelected(address, true, multiple);
		if (multiple)
			this._set_value(P.ShouldFireMultipleSelect, true);
		else
			this._set_value(P.SelectedItemIndex, index);
		this._selectionChanged(text);
		return true;
	},

	// Adds the item at address to the multiple selection or takes it out.
	_toggleItem: function (address)
	{
		var P = Infragistics.Web.UI.WebDropDown.Props;
		var on = !this._isSelected(address);
		var args = this._raiseClientEvent("SelectionChanging", { item: address, selected: on });
		if (args.get_cancel())
			return;
		this._markSelected(address, on, true);
		this._set_value(P.ShouldFireMultipleSelect, true);
		var texts = [];
		var selected = this._selectedAddresses();
		for (var i = 0; i < selected.length; i++)
			texts.push(this._itemText(selected[i]));
		this._selectionChanged(texts.join(this._prop("MultiSelectValueDelimiter", ",")));
	},

	// Shows the selection on the item element; in a multiple selection the item's own Selected
	// property goes to the server as a collection transaction.
	_markSelected: function (address, on, transaction)
	{
		var li = this._itemElement(address);
		$IG.ControlMain._css(li, this._itemClass(address, "selectedCssClass", "dropDownItemSelected"), on);
		var box = li ? li.getElementsByTagName("input")[0] : null;
		if (box && box.type == "checkbox")
		{
			box.checked = on;
			box.title = box.alt = this._get_clientOnlyValue(on ? "chkAT" : "unchkAT") || box.title;
		}
		if (transaction)
			this._state.set_itemValue(0, address, Infragistics.Web.UI.WebDropDown.Props.ItemSelected, on);
	},

	_selectionChanged: function (text)
	{
		this._setCurrentValue(text);
		this._raiseClientEvent("SelectionChanged", {});
		this._postIfAsked(["SelectionChanged", "ValueChanged"]);
	},

	// Shows text in the input and makes it the control's current value (URI-escaped, as the
	// server writes and reads it), raising ValueChanging (which may cancel) and ValueChanged.
	_setCurrentValue: function (text)
	{
		var P = Infragistics.Web.UI.WebDropDown.Props;
		var old = this._committedValue();
		if (old == text)
		{
			this._input.value = text;
			if (this._get_value(P.CurrentValue) != encodeURIComponent(text))
				this._set_value(P.CurrentValue, encodeURIComponent(text));
			return true;
		}
		if (this._raiseClientEvent("ValueChanging", { oldValue: old, newValue: text }).get_cancel())
		{
			this._input.value = old;
			this._set_value(P.CurrentValue, encodeURIComponent(old));
			return false;
		}
		this._input.value = text;
		this._set_value(P.CurrentValue, encodeURIComponent(text));
		this._committed = text;
		this._raiseClientEvent("ValueChanged", { oldValue: old, newValue: text });
		return true;
	},

	// The value last shown or chosen (before the typing that is going on).
	_committedValue: function ()
	{
		if (this._committed === undefined)
			this._committed = decodeURIComponent(this._get_value(Infragistics.Web.UI.WebDropDown.Props.CurrentValue) || "");
		return this._committed;
	},

	// Posts back once, fully or by callback, when any of the events' AutoPostBackFlags ask it.
	_postIfAsked: function (events)
	{
		var flag = 0;
		for (var i = 0; i < events.length; i++)
			flag = Math.max(flag, this._getPostBackFlag(events[i]));
		if (flag == 1)
			this._postBack();
		else if (flag == 2)
			this._callback({}, this._onListAnswer);
	},

	// Typing: the text is the current value at once; the list is filtered on the client, or asked
	// of the server where it filters or loads items on demand; the input is completed with the
	// first item that starts with the text (not while deleting), and the matched text marked.
	_onInput: function (e)
	{
		var P = Infragistics.Web.UI.WebDropDown.Props;
		var text = this._input.value;
		var complete = this._prop("EnableAutoCompleteFirstMatch", true) && !(e && e.inputType && e.inputType.indexOf("delete") == 0);
		this._committedValue();
		this._set_value(P.CurrentValue, encodeURIComponent(text));
		var filtering = this._prop("EnableAutoFiltering", 2);
		if (filtering == 1)
		{
			this._filterOnClient(text);
			this.openDropDown();
		}
		else if (filtering == 0 || this._prop("EnableLoadOnDemand", false))
		{
			clearTimeout(this._filterTimer);
			var control = this;
			this._filterTimer = setTimeout(function () { control._requestItems(text, complete); }, this._prop("AutoFilterTimeoutMs", 200));
			return;
		}
		this._markMatches(text);
		if (complete)
			this._complete(text);
	},

	// Shows the first item shown whose text starts with text in the input, the added part
	// selected, as the value.
	_complete: function (text)
	{
		if (!text || this._input.value != text)
			return;
		var caseSensitive = this._prop("EnableCaseSensitivity", false);
		var items = this._itemElements();
		for (var i = 0; i < items.length; i++)
		{
			var itemText = this._itemText(this._address(items[i]));
			var start = itemText.substr(0, text.length);
			if (items[i].style.display != "none" && itemText.length > text.length && (caseSensitive ? start == text : start.toLowerCase() == text.toLowerCase()))
			{
				this._input.value = itemText;
				this._input.setSelectionRange(text.length, itemText.length);
				this._set_value(Infragistics.Web.UI.WebDropDown.Props.CurrentValue, encodeURIComponent(itemText));
				return;
			}
		}
	},

	// Marks the typed text in the items' text (EnableMarkingMatchedText): an em around the match.
	_markMatches: function (text)
	{
		if (!this._prop("EnableMarkingMatchedText", false))
			return;
		var caseSensitive = this._prop("EnableCaseSensitivity", false);
		var items = this._itemElements();
		for (var i = 0; i < items.length; i++)
		{
			// The text is the anchor's where the items have anchors; a template's items are left.
			var holder = items[i].getElementsByTagName("a")[0] || items[i];
			var marks = holder.getElementsByTagName("em").length;
			if (holder.getElementsByTagName("*").length != marks)
				continue;
			var itemText = holder.textContent;
			var at = text ? (caseSensitive ? itemText.indexOf(text) : itemText.toLowerCase().indexOf(text.toLowerCase())) : -1;
			holder.innerHTML = at < 0 ? this._html(itemText) : this._html(itemText.substr(0, at)) + "<em>" +
				this._html(itemText.substr(at, text.length)) + "</em>" + this._html(itemText.substr(at + text.length));
		}
	},

	_html: function (text)
	{
		return String(text).replace(/&/g, "&amp;").replace(/</g, "&lt;").replace(/>/g, "&gt;").replace(/"/g, "&quot;");
	},

	// Leaving the input after typing: an item whose text was typed is selected (AutoSelectOnMatch,
	// on by default); other text stays the value where custom values are allowed, otherwise the
	// input shows the value it had.
	_onInputChange: function (e)
	{
		var text = this._input.value;
		var caseSensitive = this._prop("EnableCaseSensitivity", false);
		var items = this._itemElements();
		for (var i = 0; this._prop("AutoSelectOnMatch", true) && i < items.length; i++)
		{
			var address = this._address(items[i]);
			var itemText = this._itemText(address);
			if (itemText == text || (!caseSensitive && itemText.toLowerCase() == text.toLowerCase()))
			{
				this.selectItem(address);
				return;
			}
		}
		if (this._prop("EnableCustomValues", true) && this._prop("EnableCustomValueSelection", true))
		{
			var changed = this._committedValue() != text;
			if (!this._setCurrentValue(text))
				return;
			// A value of its own: no item stays selected.
			var selected = this._prop("EnableMultipleSelection", false) ? [] : this._selectedAddresses();
			for (var s = 0; s < selected.length; s++)
				this._markSelected(selected[s], false, true);
			if (selected.length > 0)
				this._set_value(Infragistics.Web.UI.WebDropDown.Props.SelectedItemIndex, -1);
			if (changed || selected.length > 0)
				this._postIfAsked(selected.length > 0 ? ["ValueChanged", "SelectionChanged"] : ["ValueChanged"]);
		}
		else
		{
			this._input.value = this._committedValue();
			this._set_value(Infragistics.Web.UI.WebDropDown.Props.CurrentValue, encodeURIComponent(this._input.value));
			for (var j = 0; j < items.length; j++)
				items[j].style.display = "";
		}
	},

	// Shows the items whose text matches as AutoFilterQueryType says (at most AutoFilterResultSize
	// where it is set), hides the others.
	_filterOnClient: function (text)
	{
		if (this._raiseClientEvent("AutoFilterStarting", { value: text }).get_cancel())
			return;
		var caseSensitive = this._prop("EnableCaseSensitivity", false);
		var query = this._prop("AutoFilterQueryType", 0);
		var size = this._prop("AutoFilterResultSize", 0);
		var typed = caseSensitive ? text : text.toLowerCase();
		var items = this._itemElements();
		var shown = 0;
		for (var i = 0; i < items.length; i++)
		{
			var itemText = this._itemText(this._address(items[i]));
			if (!caseSensitive)
				itemText = itemText.toLowerCase();
			var at = itemText.indexOf(typed);
			var match = [at == 0, typed.length <= itemText.length && itemText.lastIndexOf(typed) == itemText.length - typed.length,
				at >= 0, at < 0, itemText == typed, itemText != typed][query];
			match = (match || typed.length == 0) && (size <= 0 || shown < size);
			items[i].style.display = match ? "" : "none";
			if (match)
				shown++;
		}
		this._raiseClientEvent("AutoFilterStarted", { value: text });
	},

	// Asks the server for the items that match text (its ItemsRequested event or its own filter);
	// with EnableCachingOnClient an answer is kept for its text and put in place again without a
	// callback, the page's view state with it, as the server rendered the items of that answer;
	// the kept answers are dropped once another callback has changed the view state since.
	_requestItems: function (text, complete)
	{
		if (this._raiseClientEvent("AutoFilterStarting", { value: text }).get_cancel())
			return;
		this._typed = { text: text, complete: complete };
		var form = window.theForm || document.forms[0];
		if ((form.elements.__VIEWSTATE || {}).value != this._viewState)
			this._cache = {};
		var cached = this._prop("EnableCachingOnClient", false) ? this._cache[text] : null;
		if (cached)
		{
			Infragistics.Web.UI.CallbackManager._takeFormState(form, cached);
			this._onItemsAnswer(cached);
		}
		else
		{
			var props = Sys.Serialization.JavaScriptSerializer.serialize({ a: [Infragistics.Web.UI.WebDropDown.Props.LoadItemsText, text] });
			this._showLoading(true);
			this._callback({ type: "itemsRequested", props: props }, this._onItemsAnswer);
		}
		this._raiseClientEvent("AutoFilterStarted", { value: text });
	},

	// The loading message (LoadingItemsMessageText or its template) while items are asked for.
	_showLoading: function (on)
	{
		var message = this._markers.LoadingMessage;
		if (message)
		{
			message.style.display = on ? "" : "none";
			message.style.visibility = on ? "visible" : "hidden";
		}
	},

	// The answer of a callback that renders the whole list again: [styles, client state, items,
	// pager (where paging is on), ...].
	_onListAnswer: function (answer)
	{
		var list = answer.returnList || [];
		this._takeState(list[1]);
		this._list.innerHTML = list[2] || "";
		if (this._markers.PagerArea && typeof list[3] == "string")
			this._markers.PagerArea.innerHTML = list[3];
		this._page = 0;
		this._active = null;
		if (this._markers.DropDownContents)
			this._markers.DropDownContents.scrollTop = 0;
	},

	// The answer with the items asked for: the list shows them, the typed text is completed and
	// marked, and a list that doesn't fill its box asks for more.
	_onItemsAnswer: function (answer)
	{
		this._showLoading(false);
		this._onListAnswer(answer);
		var typed = this._typed;
		if (typed && this._prop("EnableCachingOnClient", false))
			this._cache[typed.text] = answer;
		this._viewState = ((window.theForm || document.forms[0]).elements.__VIEWSTATE || {}).value;
		this.openDropDown();
		this._raiseClientEvent("ItemsRequested", {});
		if (typed)
		{
			this._markMatches(typed.text);
			if (typed.complete)
				this._complete(typed.text);
		}
		this._fillBox();
	},

	// The client state that a callback's answer rendered (a script literal, as in $create).
	_takeState: function (text)
	{
		if (!text)
			return;
		var rendered = eval("(" + text + ")");
		this._state = new Infragistics.Web.UI.ClientStateObject(rendered);
	},

	// Load on demand: scrolling to the end of the list asks the server for the next page of items.
	_onContentsScroll: function (e)
	{
		var contents = this._markers.DropDownContents;
		if (contents.scrollTop + contents.clientHeight >= contents.scrollHeight - 2)
			this._loadMore();
	},

	// Load on demand: an open list that doesn't fill its box (so it can't be scrolled) asks for
	// more items while the server has more.
	_fillBox: function ()
	{
		var contents = this._markers.DropDownContents;
		if (contents && this.get_dropDownOpen() && contents.scrollHeight <= contents.clientHeight)
			this._loadMore();
	},

	_loadMore: function ()
	{
		if (!this._prop("EnableLoadOnDemand", false) || this._loading)
			return;
		if (this._page + 1 >= (this._get_clientOnlyValue("pageCount") || 0))
			return;
		this._loading = true;
		this._showLoading(true);
		this._callback({ type: "pagerMoreResults" }, this._onMoreAnswer);
	},

	// A failed callback for more items: the next one may be asked.
	_onCallbackFailed: function ()
	{
		this._loading = false;
		this._showLoading(false);
	},

	_onMoreAnswer: function (answer)
	{
		var list = answer.returnList || [];
		this._loading = false;
		this._showLoading(false);
		this._takeState(list[1]);
		this._page++;
		if (list[2])
			this._list.insertAdjacentHTML("beforeend", list[2]);
		else
			this._page = this._get_clientOnlyValue("pageCount") || this._page;
		this._raiseClientEvent("ItemsRequested", {});
		this._fillBox();
	},

	// The pager's links ask the server for another page of the list.
	_onPagerClick: function (e)
	{
		var link = e.target;
		while (link && link.tagName != "A" && link != this._markers.PagerArea)
			link = link.parentNode;
		if (!link || link.tagName != "A")
			return;
		var parts = (link.getAttribute("data-ig") || "").split(":");
		var types = { PagerPrevLink: "prevPage", PagerNextLink: "nextPage", PagerFirstLink: "firstPage", PagerLastLink: "lastPage" };
		var context = types[parts[3]] ? { type: types[parts[3]] } : { type: "gotoPage", value: link.textContent };
		if (parts[3] == "PagerQPPrevLink" || parts[3] == "PagerQPNextLink")
			return;
		this._typed = null;
		this._callback(context, this._onItemsAnswer);
	},

	// Adds an item at the end of the list ({ text: ..., value: ... }, names as in ItemProps).
	addItem: function (item)
	{
		this._sendItems({ type: "add", props: $IG.ClientStateObject.itemProps($IG.WebDropDown.ItemProps, item) }, "ItemAdded");
	},

	// Inserts an item at index.
	insertItem: function (index, item)
	{
		this._sendItems({ type: "insert", index: index, props: $IG.ClientStateObject.itemProps($IG.WebDropDown.ItemProps, item) }, "ItemInserted");
	},

	removeItem: function (index)
	{
		this._sendItems({ type: "remove", index: index }, "ItemRemoved", index);
	},

	// Sends a callback that changes the items; its answer renders the list again, with the new
	// item's address after the pager, and the event is raised for the item (none where the server
	// added none).
	_sendItems: function (context, eventName, removed)
	{
		this._callback(context, function (answer)
		{
			this._onListAnswer(answer);
			var list = answer.returnList || [];
			var added = list[this._markers.PagerArea ? 4 : 3];
			var index = removed !== undefined ? removed : (added && added.length ? parseInt(added[0], 10) : -1);
			if (index >= 0)
				this._raiseEventAndPost(eventName, { index: index });
		});
	},

	// Client rendering: the server rendered the item template in the list ("${Field}" for each
	// data field) and wrote the items' data after the client events; each item is rendered from
	// the template, raising DataBinding, ItemRendering (which may leave an item out),
	// ItemRendered and DataBound.
	_renderOnClient: function ()
	{
		var data = this._clientbindingprops[4] || [];
		var template = this._list.innerHTML;
		if (this._raiseClientEvent("DataBinding", { dataSource: data }).get_cancel())
			return;
		this._list.innerHTML = "";
		var holder = document.createElement("ul");
		var control = this;
		for (var i = 0; i < data.length; i++)
		{
			var item = data[i];
			if (this._raiseClientEvent("ItemRendering", { dataItem: item, index: i }).get_cancel())
				continue;
			holder.innerHTML = template.replace(/\$\{(\w+)\}/g, function (all, name)
			{
				return control._html(item[name] === undefined || item[name] === null ? "" : item[name]);
			});
			var li = holder.firstElementChild;
			if (!li)
				continue;
			if (li.tagName != "LI")
			{
				li = document.createElement("li");
				li.innerHTML = holder.innerHTML;
			}
			var address = item.FullAddress;
			li.setAttribute("data-ig", "x:" + this._id + "." + i + ":adr:" + address);
			li.className = [this._get_clientOnlyValue("dropDownItemClass"), item.cssClass || "",
				item.Selected ? this._itemClass(address, "selectedCssClass", "dropDownItemSelected") : "",
				item.Disabled ? this._itemClass(address, "disabledCssClass", "dropDownItemDisabled") : "",
				item.Active ? this._itemClass(address, "activeCssClass", "dropDownItemActiveClass") : ""].join(" ").replace(/\s+/g, " ").replace(/^\s+|\s+$/g, "");
			if (item.Visible == "false")
				li.style.display = "none";
			if (item.Tooltip)
				li.title = item.Tooltip;
			this._list.appendChild(li);
			this._raiseClientEvent("ItemRendered", { dataItem: item, index: i, element: li });
		}
		this._raiseClientEvent("DataBound", { dataSource: data });
	}
};

Infragistics.Web.UI.WebDropDown.registerClass("Infragistics.Web.UI.WebDropDown", Infragistics.Web.UI.ControlMain);
