// Client type of the drop-down control (WebDropDown), named by its script descriptor.
// The button (or a click on the input where the drop-down opens on click) opens and closes the
// list; a click on an item selects it and shows its text in the input (Ctrl+click adds to a
// multiple selection); typing filters the list, on the client or by callback, or asks the
// server for items where it loads them on demand; the selection and the value are posted as
// the server's DropDownBot reads them.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.WebDropDown = function (element)
{
	Infragistics.Web.UI.WebDropDown.initializeBase(this, [element]);
};

// Positional properties of the control (DropDownProps) and of its items (DropDownItemProps).
Infragistics.Web.UI.WebDropDown.Props =
{
	DisplayMode: 1, SelectedItemIndex: 7, MultiSelectValueDelimiter: 9,
	EnableMultipleSelection: 11, CloseDropDownOnSelect: 12, EnableAutoFiltering: 14,
	AutoFilterQueryType: 15, EnableLoadOnDemand: 19, EnableCaseSensitivity: 22, CurrentValue: 23,
	LoadItemsText: 28, EnableClosingDropDownOnBlur: 29, AutoFilterTimeoutMs: 30,
	MultipleSelectionType: 32, ShouldFireMultipleSelect: 38, EnableDropDownOpenOnClick: 40,
	EnableCustomValues: 43, Enabled: 48,
	ItemText: 5, ItemSelected: 7, ItemDisabled: 8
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
		var control = this;
		this._dropDown = new Infragistics.Web.UI.DropDownBehavior(m.Target, m.DropDown, function ()
		{
			if (control._prop("EnableClosingDropDownOnBlur", true))
				control.closeDropDown();
		});
		this._handlers = [];
		if (m.Button)
			this._on(m.Button, "click", this._onButtonClick);
		this._on(this._input, "click", this._onInputClick);
		this._on(this._input, "input", this._onInput);
		this._on(this._input, "change", this._onInputChange);
		this._on(this._list, "click", this._onListClick);
		if (m.DropDownContents)
			this._on(m.DropDownContents, "scroll", this._onContentsScroll);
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
		return !!li && this._hasClass(li, this._get_clientOnlyValue("dropDownItemSelected"));
	},

	_selectedAddresses: function ()
	{
		var selected = [];
		var items = this._itemElements();
		for (var i = 0; i < items.length; i++)
			if (this._hasClass(items[i], this._get_clientOnlyValue("dropDownItemSelected")))
				selected.push(this._address(items[i]));
		return selected;
	},

	_hasClass: function (element, name)
	{
		return !!name && (" " + element.className + " ").indexOf(" " + name + " ") >= 0;
	},

	_setClass: function (element, name, on)
	{
		if (!element || !name)
			return;
		var has = this._hasClass(element, name);
		if (on && !has)
			element.className += " " + name;
		else if (!on && has)
			element.className = (" " + element.className + " ").replace(" " + name + " ", " ").replace(/^\s+|\s+$/g, "");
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
		this._raiseClientEvent("DropDownOpened", {});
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
		var li = e.target;
		while (li && li != this._list && li.tagName != "LI")
			li = li.parentNode;
		var address = li && li != this._list ? this._address(li) : null;
		// The read-only display modes (ReadOnly 2, ReadOnlyList 3) show the list without selecting.
		if (address === null || !this._isEnabled() || this._itemValue(address, "ItemDisabled") || this._prop("DisplayMode", 1) >= 2)
			return;
		var multiple = this._prop("EnableMultipleSelection", false);
		// Check box selection toggles each item; keyboard selection adds only with Ctrl.
		if (multiple && (e.ctrlKey || this._prop("MultipleSelectionType", 0) == 0))
			this._toggleItem(address);
		else if (this.selectItem(address) && !multiple && this._prop("CloseDropDownOnSelect", true))
			this.closeDropDown();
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
			if (this._setCurrentValue(text))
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
		this._setClass(li, this._get_clientOnlyValue("dropDownItemSelected"), on);
		var box = li ? li.getElementsByTagName("input")[0] : null;
		if (box && box.type == "checkbox")
			box.checked = on;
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
	// of the server where it filters or loads items on demand.
	_onInput: function (e)
	{
		var P = Infragistics.Web.UI.WebDropDown.Props;
		var text = this._input.value;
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
			this._filterTimer = setTimeout(function () { control._requestItems(text); }, this._prop("AutoFilterTimeoutMs", 200));
		}
	},

	// Leaving the input after typing: an item whose text was typed is selected; other text stays
	// the value where custom values are allowed, otherwise the input shows the value it had.
	_onInputChange: function (e)
	{
		var text = this._input.value;
		var caseSensitive = this._prop("EnableCaseSensitivity", false);
		var items = this._itemElements();
		for (var i = 0; i < items.length; i++)
		{
			var address = this._address(items[i]);
			var itemText = this._itemText(address);
			if (itemText == text || (!caseSensitive && itemText.toLowerCase() == text.toLowerCase()))
			{
				this.selectItem(address);
				return;
			}
		}
		if (this._prop("EnableCustomValues", true))
		{
			if (!this._setCurrentValue(text))
				return;
			// A value of its own: no item stays selected.
			var selected = this._prop("EnableMultipleSelection", false) ? [] : this._selectedAddresses();
			for (var s = 0; s < selected.length; s++)
				this._markSelected(selected[s], false, true);
			if (selected.length > 0)
				this._set_value(Infragistics.Web.UI.WebDropDown.Props.SelectedItemIndex, -1);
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

	// Shows the items whose text matches as AutoFilterQueryType says, hides the others.
	_filterOnClient: function (text)
	{
		if (this._raiseClientEvent("AutoFilterStarting", { value: text }).get_cancel())
			return;
		var caseSensitive = this._prop("EnableCaseSensitivity", false);
		var query = this._prop("AutoFilterQueryType", 0);
		var typed = caseSensitive ? text : text.toLowerCase();
		var items = this._itemElements();
		for (var i = 0; i < items.length; i++)
		{
			var itemText = this._itemText(this._address(items[i]));
			if (!caseSensitive)
				itemText = itemText.toLowerCase();
			var at = itemText.indexOf(typed);
			var match = [at == 0, typed.length <= itemText.length && itemText.lastIndexOf(typed) == itemText.length - typed.length,
				at >= 0, at < 0, itemText == typed, itemText != typed][query];
			items[i].style.display = match || typed.length == 0 ? "" : "none";
		}
		this._raiseClientEvent("AutoFilterStarted", { value: text });
	},

	// Asks the server for the items that match text (its ItemsRequested event or its own filter).
	_requestItems: function (text)
	{
		if (this._raiseClientEvent("AutoFilterStarting", { value: text }).get_cancel())
			return;
		var props = Sys.Serialization.JavaScriptSerializer.serialize({ a: [Infragistics.Web.UI.WebDropDown.Props.LoadItemsText, text] });
		this._callback({ type: "itemsRequested", props: props }, this._onItemsAnswer);
		this._raiseClientEvent("AutoFilterStarted", { value: text });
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
		if (this._markers.DropDownContents)
			this._markers.DropDownContents.scrollTop = 0;
	},

	// The answer with the items asked for: the list shows them.
	_onItemsAnswer: function (answer)
	{
		this._onListAnswer(answer);
		this.openDropDown();
		this._raiseClientEvent("ItemsRequested", {});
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
		if (!this._prop("EnableLoadOnDemand", false) || this._loading || contents.scrollTop + contents.clientHeight < contents.scrollHeight - 2)
			return;
		if (this._page + 1 >= (this._get_clientOnlyValue("pageCount") || 0))
			return;
		this._loading = true;
		this._callback({ type: "pagerMoreResults" }, this._onMoreAnswer);
	},

	_onMoreAnswer: function (answer)
	{
		var list = answer.returnList || [];
		this._loading = false;
		this._takeState(list[1]);
		this._page++;
		if (list[2])
			this._list.insertAdjacentHTML("beforeend", list[2]);
		else
			this._page = this._get_clientOnlyValue("pageCount") || this._page;
		this._raiseClientEvent("ItemsRequested", {});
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
		this._callback(context, this._onItemsAnswer);
	}
};

Infragistics.Web.UI.WebDropDown.registerClass("Infragistics.Web.UI.WebDropDown", Infragistics.Web.UI.ControlMain);
