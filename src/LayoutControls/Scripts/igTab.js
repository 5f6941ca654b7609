// Client type of the tabs control (WebTab), named by its script descriptor.
// A click on a tab's header selects it and shows its content pane; the close button hides the tab.
// The selected index goes to the server as positional property 3 (and in the "<id>.i" field as
// "new:old:loaded...", which tells the server which panes to load on demand); a closed tab as
// property 9 of its item in the tabs collection, a moved tab as property 10 (its visible index),
// an added tab as a new entry past the last one in the collection, with its text as property 6.
// A pane loaded on demand with Ajax comes by the tab's callback.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.WebTab = function (element)
{
	Infragistics.Web.UI.WebTab.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebTab.prototype =
{
	_initializeControl: function ()
	{
		var LayoutPane = Infragistics.Web.UI.LayoutPane;
		this._parts = LayoutPane.parts(this.get_element(), "mkr");
		// the classes of a tab's spans in groups of six (tab, tail, center, text, mirror, mirror
		// center): normal, hover (6), selected (12), active (18) and disabled (24)
		this._tabCss = (this._get_clientOnlyValue("tc") || "").split("|");
		// "tic": a tab's own classes ("index,group+span|class") and images ("index,50+state|url":
		// 0 normal, 1 hover, 2 selected, 3 active, 4 disabled); index -1 is the add-new tab
		this._itemCss = {};
		var tic = (this._get_clientOnlyValue("tic") || "").split("|");
		for (var t = 0; t + 1 < tic.length; t += 2)
		{
			var key = tic[t].split(",");
			(this._itemCss[key[0]] = this._itemCss[key[0]] || {})[key[1]] = tic[t + 1];
		}
		this._overlapCss = this._get_clientOnlyValue("to") || "";
		// "tm": the class of a tab while it moves and of the mark where it will go
		this._moveCss = this._get_clientOnlyValue("tm") ? this._get_clientOnlyValue("tm").split("|") : null;
		// "p": 0 display mode, 1 location, 3 enabled (2 disabled, 1 activation), 4 reloading on
		// click, 5 reloading when selected, 6 load on demand (2 with Ajax), 8 scroll buttons
		// hidden while there is nothing to scroll, 10 editing the added tab's text, 11 editing on
		// double-click, 12 selecting the added tab, 16 and 17 the close and add images on hover
		var options = this._options = (this._get_clientOnlyValue("p") || "").split("|");
		this._loadOnDemand = !!options[6];
		this._headerAcross = !(parseInt(options[1], 10) >= 4);
		this._enabled = options[3] != "2";
		this._activation = options[3] == "1";
		// "cp": the content pane's min and max width and height and whether it sizes to its content
		this._paneSize = (this._get_clientOnlyValue("cp") || "").split("|");
		this._input = document.getElementById(this._id + ".i");
		// the panes that the server rendered with their content: the indexes in the "<id>.i" field
		this._loaded = {};
		var rendered = this._input ? this._input.value.split(":") : [];
		for (var r = 0; r < rendered.length; r++)
			this._loaded[rendered[r]] = true;
		this._count = 0;
		for (var i = 0; this._parts["ti" + i]; i++)
		{
			this._count++;
			if (!this._loadOnDemand || this._parts["c" + i] && this._parts["c" + i].getElementsByTagName("iframe")[0])
				this._loaded[i] = true;
			this._initTab(i);
		}
		this._images = {};
		for (var m = 0; m < this._count; m++)
			this._initImage(m);
		var add = this._parts.ads;
		if (add)
		{
			$addHandler(add, "click", Function.createDelegate(this, this._onAddClick));
			this._hover(add, -1);
			if (this._parts.adi && options[17])
				this._swapImage(this._parts.adi, options[17]);
		}
		if (this._input)
		{
			$addHandler(this._input, "focus", Function.createDelegate(this, function () { this._raiseClientEvent("Focus"); }));
			$addHandler(this._input, "blur", Function.createDelegate(this, function () { this._raiseClientEvent("Blur"); }));
			$addHandler(this._input, "keydown", Function.createDelegate(this, this._onKeyDown));
		}
		this._initScroll();
		this._loadUrl(this.get_selectedIndex());
		this._layout();
		this._overlap();
	},

	// Wires the header of the tab at index: selecting, the mouse events and hover classes, moving,
	// editing its text, its close button and the frame of its ContentUrl.
	_initTab: function (index)
	{
		var header = this._parts["ti" + index];
		$addHandler(header, "click", Function.createDelegate(this, this._onTabClick));
		$addHandler(header, "mousedown", Function.createDelegate(this, this._onTabDown));
		$addHandler(header, "dblclick", Function.createDelegate(this, this._onTabDoubleClick));
		$addHandler(header, "mouseenter", Function.createDelegate(this, this._onTabOver));
		$addHandler(header, "mouseleave", Function.createDelegate(this, this._onTabOut));
		this._hover(header, index);
		var close = this._parts["cb" + index];
		if (close)
		{
			$addHandler(close, "click", Function.createDelegate(this, this._onCloseClick));
			if (this._options[16])
				this._swapImage(close, this._options[16]);
		}
		var frame = this._parts["c" + index] && this._parts["c" + index].getElementsByTagName("iframe")[0];
		if (frame)
			$addHandler(frame, "load", Function.createDelegate(this, function ()
			{
				if (!/^javascript:/.test(frame.getAttribute("src") || ""))
					this._raiseClientEvent("UrlLoaded", { tabIndex: index });
			}));
	},

	// A tab of a fixed height: its content panes take the height that the tab headers leave. A
	// content pane that sizes to its content takes the size of the selected pane's content within
	// its min and max sizes, and the tab tells the server its new size.
	_layout: function ()
	{
		var element = this.get_element(), holder = this._parts.cph, head = this._parts.head;
		var selected = this._parts["c" + this.get_selectedIndex()], size = this._paneSize;
		var auto = this._itemValue(this.get_selectedIndex(), 7);
		if (holder && selected && (auto == 1 || size[4] == "1" && auto != 2))
		{
			var clamp = function (value, min, max)
			{
				return Math.max(Math.min(value, parseInt(max, 10) || Infinity), parseInt(min, 10) || 0);
			};
			element.style.display = "inline-block";
			element.style.width = element.style.height = "auto";
			selected.style.height = "";
			holder.style.width = holder.style.height = "";
			// the min and max widths bound the tab, the holder's borders with it
			var edges = holder.offsetWidth - holder.clientWidth;
			holder.style.width = clamp(selected.scrollWidth + edges, size[0], size[1]) - edges + "px";
			holder.style.height = clamp(selected.scrollHeight, size[2], size[3]) + "px";
			selected.style.height = "100%";
			selected.style.boxSizing = "border-box";
			this._set_value("size", element.offsetWidth + "px," + element.offsetHeight + "px");
			return;
		}
		if (!holder || !/px$/.test(element.style.height) || !element.clientHeight)
			return;
		var height = element.clientHeight - (holder.offsetHeight - holder.clientHeight);
		if (head && this._headerAcross)
			height -= head.offsetHeight;
		holder.style.height = Math.max(height, 0) + "px";
		// on a rounded background ("cp" 5 and 6: the paddings left and right, top and bottom) the
		// panes take the holder's size less the paddings
		var across = parseInt(size[5], 10), down = parseInt(size[6], 10);
		for (var i = 0; this._parts["c" + i]; i++)
		{
			var pane = this._parts["c" + i];
			pane.style.height = isNaN(down) ? "100%" : Math.max(height - down, 0) + "px";
			if (!isNaN(across))
				pane.style.width = Math.max(holder.clientWidth - across, 0) + "px";
			pane.style.boxSizing = "border-box";
		}
	},

	get_selectedIndex: function ()
	{
		var index = this._get_value(3);
		return index === null ? 0 : index;
	},

	// The index of the tab whose header holds element.
	_indexOf: function (element)
	{
		for (var i = 0; this._parts["ti" + i]; i++)
			if (this._parts["ti" + i].contains(element))
				return i;
		return -1;
	},

	// The positional property p of the tab item at index (null when the server left it out).
	_itemValue: function (index, p)
	{
		return this._state.get_itemValue(0, "" + index, p);
	},

	// Whether the tab at index can be selected: the control and the tab are enabled.
	_canSelect: function (index)
	{
		return this._enabled && Infragistics.Web.UI.LayoutPane.flag(this._itemValue(index, 8), true);
	},

	_onTabClick: function (evt)
	{
		var index = this._indexOf(evt.target);
		if (this._moved || index < 0 || !this._canSelect(index))
			return;
		if (this._input)
			this._input.focus();
		// with EnableReloadingOnTabClick a click loads the tab again, even the selected one
		this._clicked = true;
		if (index == this.get_selectedIndex())
		{
			if (this._options[4] && this._reload(index))
				this._postBack();
		}
		else if (!this._validates())
			this._clicked = false;
		else
			this.set_selectedIndex(index);
		this._clicked = false;
	},

	// With EnableValidation the page's validators must pass before another tab is selected.
	_validates: function ()
	{
		if (!Infragistics.Web.UI.LayoutPane.flag(this._get_value(5), true) || typeof Page_ClientValidate != "function")
			return true;
		var valid = Page_ClientValidate();
		// this was no submit: the refusal that the validation script keeps for the next submit
		// (Page_BlockSubmit; validation_result in Mono's script) is dropped
		window.Page_BlockSubmit = false;
		window.validation_result = true;
		return valid;
	},

	// Selects the tab at index: SelectedIndexChanging (a handler may cancel), the header and the
	// content pane shown, then SelectedIndexChanged and a postback where the flag asks or where the
	// pane is loaded on demand and still empty. A pane with Ajax loads by callback instead.
	set_selectedIndex: function (index)
	{
		var old = this.get_selectedIndex();
		if (index == old || !this._parts["ti" + index])
			return;
		var values = { tabIndex: index, oldTabIndex: old };
		if (this._raiseClientEvent("SelectedIndexChanging", values).get_cancel())
			return;
		this._showTab(old, false);
		var pane = this._showTab(index, true);
		this._set_value(3, index);
		if (this._input)
			this._input.value = index + ":" + old + this._loadedList();
		// a pane to load (again), unless the selection posts back anyway
		var reload = pane && (this._options[5] || this._clicked && this._options[4]);
		var fetch = !!pane && !this._getPostBackFlag("SelectedIndexChanged") && (reload || !this._loaded[index]) && this._reload(index);
		this._overlap();
		this._layout();
		this._raiseClientEvent("SelectedIndexChanged", values);
		if (fetch || this._getPostBackFlag("SelectedIndexChanged") > 0)
			this._postByFlag(fetch ? 1 : this._getPostBackFlag("SelectedIndexChanged"));
	},

	// The panes loaded so far, as ":i:j..." after the new and old index in the "<id>.i" field.
	_loadedList: function ()
	{
		var list = "";
		for (var i in this._loaded)
			if (/^\d+$/.test(i))
				list += ":" + i;
		return list;
	},

	// Loads the content of the tab at index again: a frame reloads its ContentUrl, a pane with an
	// update panel (Ajax) comes by callback; returns true where a postback must load it.
	_reload: function (index)
	{
		var pane = this._parts["c" + index];
		if (pane && pane.getElementsByTagName("iframe")[0])
		{
			this._loadUrl(index, true);
			return false;
		}
		if (this._options[6] == "2" || document.getElementById(this._id + ":ajax." + index))
		{
			this._ajaxLoad(index);
			return false;
		}
		return true;
	},

	// Loads the pane of the tab at index by the tab's callback: AjaxSubmitting (a handler may
	// cancel), AjaxSubmitted once it is sent, AjaxLoaded once the answer's pane is in place.
	_ajaxLoad: function (index)
	{
		var values = { tabIndex: index };
		if (this._raiseClientEvent("AjaxSubmitting", values).get_cancel())
			return;
		this._callback({ tabIndex: index }, function (answer)
		{
			var list = answer.returnList || [], box = document.createElement("div");
			box.innerHTML = list[list.length - 1] || "";
			// the answer's markup is the tab's element with its content
			var root = box.firstElementChild && box.firstElementChild.id == this._id ? box.firstElementChild : box;
			var loaded = Infragistics.Web.UI.LayoutPane.parts(root, "mkr")["c" + index], pane = this._parts["c" + index];
			if (loaded && pane)
			{
				pane.innerHTML = loaded.innerHTML;
				this._loaded[index] = true;
				// the client objects of the controls that the pane holds
				var scripts = [];
				for (var s = 0; answer.scripts && s < answer.scripts.length; s++)
					if (pane.contains(document.getElementById(answer.scripts[s][0])))
						scripts.push(answer.scripts[s]);
				Infragistics.Web.UI.CallbackManager.runScripts(scripts);
			}
			this._raiseClientEvent("AjaxLoaded", values);
		});
		this._raiseClientEvent("AjaxSubmitted", values);
	},

	// Shows or hides the header state and the content pane of the tab at index; returns the pane.
	_showTab: function (index, show)
	{
		this._paint(index, "selected", show);
		var pane = this._parts["c" + index];
		if (!pane)
			return null;
		pane.style.display = show ? "" : "none";
		pane.style.visibility = show ? "" : "hidden";
		if (show)
		{
			this._loadUrl(index);
			Infragistics.Web.UI.LayoutPane.showChildren(pane);
		}
		return pane;
	},

	// The states of the headers (hover, selected, active) and the classes of each, by group.
	_groups: { hover: 6, selected: 12, active: 18 },

	// Adds or removes the classes of a state ("hover", "selected", "active") on the header of the
	// tab at index (-1: the add-new tab), the control's and the tab's own, and shows its image.
	_paint: function (index, state, on)
	{
		var header = index < 0 ? this._parts.ads : this._parts["ti" + index];
		if (!header)
			return;
		header["_" + state] = on;
		var group = this._groups[state], own = this._itemCss[index] || {};
		var spans = [header].concat(Array.prototype.slice.call(header.getElementsByTagName("span")));
		for (var s = 0; s < spans.length; s++)
			for (var k = 0; k < 6; k++)
				if (this._tabCss[k] && Sys.UI.DomElement.containsCssClass(spans[s], this._tabCss[k]))
				{
					var names = [this._tabCss[group + k], own[group + k]];
					for (var n = 0; n < 2; n++)
						if (names[n])
							Sys.UI.DomElement[on ? "addCssClass" : "removeCssClass"](spans[s], names[n]);
				}
		var image = this._images && this._images[index];
		if (image)
		{
			var disabled = !Infragistics.Web.UI.LayoutPane.flag(this._itemValue(index, 8), true);
			image.element.src = disabled && image[54] || header._hover && image[51] || header._active && image[53] ||
				header._selected && image[52] || image[50];
		}
	},

	// The image of the tab at index and its images by state; the one rendered is that of the
	// tab's state at render time.
	_initImage: function (index)
	{
		var own = this._itemCss[index], header = this._parts["ti" + index];
		var element = header.querySelector("img:not([data-ig])");
		if (!element || !own)
			return;
		var image = this._images[index] = { element: element };
		for (var s = 50; s < 55; s++)
			if (own[s])
				image[s] = own[s];
		var selected = index == this.get_selectedIndex();
		header._selected = selected;
		if (!image[50])
			image[50] = element.src;
		else if (!Infragistics.Web.UI.LayoutPane.flag(this._itemValue(index, 8), true))
			image[54] = image[54] || element.src;
		else if (selected)
			image[52] = element.src;
	},

	// The hover classes of a header (and a hover image) while the mouse is over it.
	_hover: function (header, index)
	{
		var me = this;
		$addHandler(header, "mouseenter", function ()
		{
			if (me._enabled && (index < 0 || Infragistics.Web.UI.LayoutPane.flag(me._itemValue(index, 8), true)))
				me._paint(index, "hover", true);
		});
		$addHandler(header, "mouseleave", function () { me._paint(index, "hover", false); });
	},

	// An image that shows the url while the mouse is over it.
	_swapImage: function (image, url)
	{
		var normal = image.src;
		$addHandler(image, "mouseenter", function () { image.src = url; });
		$addHandler(image, "mouseleave", function () { image.src = normal; });
	},

	// MouseOver over a header; with EnableActivation the tab under the mouse becomes the active
	// one (ActiveTabChange, a handler may cancel) and is selected.
	_onTabOver: function (evt)
	{
		var index = this._indexOf(evt.target);
		this._raiseClientEvent("MouseOver", { tabIndex: index, browserEvent: evt });
		if (!this._activation || index == this._active || !this._canSelect(index))
			return;
		if (this._raiseClientEvent("ActiveTabChange", { tabIndex: index, oldTabIndex: this._active }).get_cancel())
			return;
		if (this._active !== undefined)
			this._paint(this._active, "active", false);
		this._active = index;
		this._paint(index, "active", true);
		this.set_selectedIndex(index);
	},

	_onTabOut: function (evt)
	{
		this._raiseClientEvent("MouseOut", { tabIndex: this._indexOf(evt.target), browserEvent: evt });
	},

	// MouseDown on a header; where TabMoving is enabled, dragging the header moves the tab.
	_onTabDown: function (evt)
	{
		var index = this._indexOf(evt.target);
		this._moved = false;
		this._raiseClientEvent("MouseDown", { tabIndex: index, browserEvent: evt });
		if (!this._moveCss || !this._enabled || evt.button != 0 || evt.target.tagName == "INPUT" || evt.target == this._parts["cb" + index])
			return;
		var me = this, header = this._parts["ti" + index], mark = null, started = false, target = -1;
		var values = { tabIndex: index };
		var headers = this._headers(), from = headers.indexOf(header);
		Infragistics.Web.UI.LayoutPane.drag(evt, function (dx, dy)
		{
			if (!started)
			{
				if (Math.abs(dx) + Math.abs(dy) < 5 || me._raiseClientEvent("TabMovingStart", values).get_cancel())
					return;
				started = me._moved = true;
				Sys.UI.DomElement.addCssClass(header, me._moveCss[0]);
				mark = document.createElement("span");
				mark.className = me._moveCss[1];
				header.parentNode.appendChild(mark);
			}
			// the place the tab goes to: before the first header whose middle is past the mouse
			var x = evt.clientX + dx, y = evt.clientY + dy, place = headers.length;
			for (var h = 0; h < headers.length; h++)
			{
				var box = headers[h].getBoundingClientRect();
				if (headers[h].offsetWidth && (me._headerAcross ? x < box.left + box.width / 2 : y < box.top + box.height / 2))
				{
					place = h;
					break;
				}
			}
			if (me._raiseClientEvent("TabMoving", { tabIndex: index, newIndex: place > from ? place - 1 : place }).get_cancel())
				return;
			target = place;
			// the mark: at the near edge of the header that the tab goes before (the far edge of
			// the last one)
			var at = headers[Math.min(place, headers.length - 1)], end = place < headers.length ? 0 : 1;
			mark.style.left = (at.offsetLeft + (me._headerAcross ? end * at.offsetWidth : 0)) + "px";
			mark.style.top = (at.offsetTop + (me._headerAcross ? 0 : end * at.offsetHeight)) + "px";
			mark.style[me._headerAcross ? "height" : "width"] = (me._headerAcross ? at.offsetHeight : at.offsetWidth) + "px";
		}, function ()
		{
			if (!started)
				return;
			Sys.UI.DomElement.removeCssClass(header, me._moveCss[0]);
			mark.parentNode.removeChild(mark);
			if (target >= 0 && target != from && target != from + 1)
			{
				header.parentNode.insertBefore(header, headers[target] || headers[headers.length - 1].nextSibling);
				// each tab's visible index is its new place
				headers = me._headers();
				for (var h = 0; h < headers.length; h++)
					me._state.set_itemValue(0, "" + me._indexOf(headers[h]), 10, h);
				me._overlap();
				me._raiseClientEvent("TabMoved", { tabIndex: index, oldIndex: from, newIndex: headers.indexOf(header) });
				me._raiseClientEvent("TabMovingEnd", values);
				me._raiseEventAndPost("TabMovedEnd", values);
			}
			else
				me._raiseClientEvent("TabMovingEnd", values);
		});
	},

	// The headers of the tabs in the order they show.
	_headers: function ()
	{
		var headers = [];
		for (var i = 0; this._parts["ti" + i]; i++)
			headers.push(this._parts["ti" + i]);
		return headers.sort(function (a, b)
		{
			return a.compareDocumentPosition(b) & Node.DOCUMENT_POSITION_FOLLOWING ? -1 : 1;
		});
	},

	// Overlapping tabs: each header after the first shown one overlaps the one before; the
	// selected one is on top of the others.
	_overlap: function ()
	{
		if (!this._overlapCss)
			return;
		var headers = this._headers(), shown = false, selected = this._parts["ti" + this.get_selectedIndex()];
		for (var h = 0; h < headers.length; h++)
		{
			Sys.UI.DomElement[shown ? "addCssClass" : "removeCssClass"](headers[h], this._overlapCss);
			headers[h].style.zIndex = headers[h] == selected ? 999 : 500 - h;
			shown = shown || headers[h].style.display != "none";
		}
	},

	// A ContentUrl loaded on demand: its frame was rendered empty, to be loaded once shown
	// (UrlLoadRequest, UrlSubmitting, which a handler may cancel, then UrlSubmitted; UrlLoaded
	// once the page is in). again: load it even where it is loaded.
	_loadUrl: function (index, again)
	{
		var frame = this._parts["c" + index] && this._parts["c" + index].getElementsByTagName("iframe")[0];
		var url = this._itemValue(index, 4);
		if (!frame || !url || !again && !/^javascript:/.test(frame.getAttribute("src") || ""))
			return;
		var values = { tabIndex: index };
		this._raiseClientEvent("UrlLoadRequest", values);
		if (this._raiseClientEvent("UrlSubmitting", values).get_cancel())
			return;
		frame.src = url;
		this._raiseClientEvent("UrlSubmitted", values);
	},

	// The close button hides its tab (TabClosing may cancel); a selected tab hands the selection
	// to the next visible one. TabClosed posts back where its flag asks.
	_onCloseClick: function (evt)
	{
		evt.stopPropagation();
		var index = this._indexOf(evt.target);
		var values = { tabIndex: index };
		if (index < 0 || !this._enabled || this._raiseClientEvent("TabClosing", values).get_cancel())
			return;
		this._parts["ti" + index].style.display = "none";
		this._state.set_itemValue(0, "" + index, 9, true);
		if (index == this.get_selectedIndex())
		{
			var next = -1;
			for (var i = 0; this._parts["ti" + i]; i++)
				if (i != index && !this._itemValue(i, 9) && Infragistics.Web.UI.LayoutPane.flag(this._itemValue(i, 8), true) && (next < 0 || next < index))
					next = i;
			if (next >= 0)
				this.set_selectedIndex(next);
			else
				this._showTab(index, false);
		}
		this._overlap();
		this._raiseEventAndPost("TabClosed", values);
	},

	// The add-new tab adds a tab past the last one (TabAdding may cancel): a copy of the hidden
	// "new tab" header and pane that the server rendered, and a new entry in the tabs collection
	// that the server adds as a tab. TabAdded, then TabAddAnimationEnded (at once); the new tab is
	// selected and its text opened for editing as the add-new settings ask.
	_onAddClick: function ()
	{
		var index = this._count, values = { tabIndex: index };
		var template = this._parts.nts, paneTemplate = this._parts.ntc;
		if (!this._enabled || !template || this._raiseClientEvent("TabAdding", values).get_cancel())
			return;
		var header = template.cloneNode(true), pane = paneTemplate ? paneTemplate.cloneNode(true) : null;
		header.removeAttribute("data-ig");
		header.style.display = header.style.visibility = "";
		template.parentNode.insertBefore(header, this._parts.ads || null);
		this._parts["ti" + index] = header;
		if (pane)
		{
			pane.removeAttribute("data-ig");
			paneTemplate.parentNode.insertBefore(pane, paneTemplate);
			this._parts["c" + index] = pane;
		}
		// the "new tab" header's only image is its close button
		var close = header.getElementsByTagName("img")[0];
		if (close)
			this._parts["cb" + index] = close;
		this._count++;
		this._loaded[index] = true;
		this._addItem(index);
		this._state.set_itemValue(0, "" + index, 6, this._text(index).textContent);
		this._initTab(index);
		this._overlap();
		if (this._scrollImages)
			this._scrollTo(this._scrollEnd());
		this._raiseEventAndPost("TabAdded", values);
		this._raiseClientEvent("TabAddAnimationEnded", values);
		if (this._options[12])
			this.set_selectedIndex(index);
		if (this._options[10])
			this._startEditing(index);
	},

	// A new entry in the tabs collection: the server reads it in the posted state as a tab to add.
	_addItem: function (index)
	{
		var state = this._state;
		if (!state.collections)
			state.collections = [{}];
		state.collections[0]["" + index] = [[], {}];
		if (!state._posted.collections)
			state._posted.collections = [{}];
		state._posted.collections[0]["" + index] = [[], {}];
	},

	// The element that holds the text of the tab at index.
	_text: function (index)
	{
		var spans = this._parts["ti" + index].getElementsByTagName("span");
		for (var s = spans.length - 1; s >= 0; s--)
			if (Sys.UI.DomElement.containsCssClass(spans[s], this._tabCss[3]))
				return spans[s];
		return spans[spans.length - 1];
	},

	_onTabDoubleClick: function (evt)
	{
		var index = this._indexOf(evt.target);
		if (this._options[11] && index >= 0 && this._enabled)
			this._startEditing(index);
	},

	// Opens the text of the tab at index for editing (StartEditing may cancel): Enter or leaving
	// the box ends it (EndEditing may cancel or change the text), Escape keeps the old text. The
	// text goes to the server as the tab's property 6.
	_startEditing: function (index)
	{
		var values = { tabIndex: index };
		var text = this._text(index), old = text.textContent;
		if (text.getElementsByTagName("input")[0] || this._raiseClientEvent("StartEditing", values).get_cancel())
			return;
		var box = document.createElement("input"), me = this, done = false;
		box.value = old;
		box.style.width = Math.max(text.offsetWidth, 40) + "px";
		text.innerHTML = "";
		text.appendChild(box);
		var end = function (keep)
		{
			if (done)
				return;
			done = true;
			var args = me._raiseClientEvent("EndEditing", { tabIndex: index, text: box.value, oldText: old });
			var value = keep || args.get_cancel() ? old : args.get_text();
			text.textContent = value;
			if (value != old)
				me._state.set_itemValue(0, "" + index, 6, value.replace(/</g, "%3C"));
		};
		$addHandler(box, "keydown", function (evt)
		{
			evt.stopPropagation();
			if (evt.keyCode == 13 || evt.keyCode == 27)
			{
				evt.preventDefault();
				end(evt.keyCode == 27);
			}
		});
		$addHandler(box, "blur", function () { end(false); });
		$addHandler(box, "click", function (evt) { evt.stopPropagation(); });
		box.focus();
		box.select();
	},

	// KeyDown in the tab's focus field (a handler may cancel): the arrow keys select the tab
	// before or after the selected one.
	_onKeyDown: function (evt)
	{
		var index = this.get_selectedIndex();
		if (this._raiseClientEvent("KeyDown", { tabIndex: index, browserEvent: evt }).get_cancel() || !this._enabled)
			return;
		var step = evt.keyCode == 37 || evt.keyCode == 38 ? -1 : evt.keyCode == 39 || evt.keyCode == 40 ? 1 : 0;
		if (!step)
			return;
		evt.preventDefault();
		var headers = this._headers();
		for (var h = headers.indexOf(this._parts["ti" + index]) + step; h >= 0 && h < headers.length; h += step)
		{
			var next = this._indexOf(headers[h]);
			if (headers[h].style.display != "none" && this._canSelect(next))
			{
				if (this._validates())
					this.set_selectedIndex(next);
				return;
			}
		}
	},

	// Scrollable tabs ("sb": each button's speeds and hover, pressed and disabled images): the
	// buttons scroll the strip by a tab (Scrolling may cancel, then Scrolled); the position, the
	// number of tabs scrolled past, is the tab's positional property 6.
	_initScroll: function ()
	{
		var sb = this._get_clientOnlyValue("sb"), strip = this._parts.scroll;
		if (!sb || !strip || !this._parts.sb1)
			return;
		sb = sb.split("|");
		var me = this, buttons = [this._parts.sb1, this._parts.sb2];
		this._scrollImages = [[buttons[0].src, sb[1], sb[2], sb[3]], [buttons[1].src, sb[5], sb[6], sb[7]]];
		strip.style.position = "relative";
		strip.parentNode.style.overflow = "hidden";
		for (var b = 0; b < 2; b++)
			(function (button, step, images)
			{
				var show = function (state)
				{
					button.src = button._disabled ? images[3] || images[0] : images[state] || images[0];
				};
				$addHandler(button, "mouseenter", function () { show(1); });
				$addHandler(button, "mouseleave", function () { show(0); });
				$addHandler(button, "mousedown", function (evt) { evt.preventDefault(); show(2); });
				$addHandler(button, "mouseup", function () { show(1); });
				$addHandler(button, "click", function () { me.set_scrollPosition(me._scrollPosition + step); show(1); });
				button._show = show;
			})(buttons[b], b == 0 ? -1 : 1, this._scrollImages[b]);
		this._scrollPosition = 0;
		this._scrollTo(this._get_value(6) || 0);
	},

	get_scrollPosition: function ()
	{
		return this._scrollPosition || 0;
	},

	// Scrolls the strip so that the tab at position (among those shown) comes first.
	set_scrollPosition: function (position)
	{
		var old = this._scrollPosition;
		position = Math.max(0, Math.min(position, this._scrollEnd()));
		if (position == old)
			return;
		var values = { scrollPosition: position, oldScrollPosition: old };
		if (this._raiseClientEvent("Scrolling", values).get_cancel())
			return;
		this._scrollTo(position);
		this._set_value(6, position);
		this._raiseClientEvent("Scrolled", values);
	},

	// The headers shown, in their order.
	_shownHeaders: function ()
	{
		var headers = this._headers().concat(this._parts.ads ? [this._parts.ads] : []), shown = [];
		for (var h = 0; h < headers.length; h++)
			if (headers[h].style.display != "none")
				shown.push(headers[h]);
		return shown;
	},

	// The last position to scroll to: the first from which the rest of the headers fit.
	_scrollEnd: function ()
	{
		var shown = this._shownHeaders(), across = this._headerAcross, strip = this._parts.scroll.parentNode;
		var room = across ? strip.clientWidth : strip.clientHeight;
		var last = shown[shown.length - 1];
		for (var p = 0; p < shown.length; p++)
		{
			var from = across ? shown[p].offsetLeft : shown[p].offsetTop;
			var to = across ? last.offsetLeft + last.offsetWidth : last.offsetTop + last.offsetHeight;
			if (to - from <= room)
				return p;
		}
		return 0;
	},

	// Moves the strip to position; shows the buttons where there is something to scroll (or
	// always, without auto-hide), disabled at either end.
	_scrollTo: function (position)
	{
		var shown = this._shownHeaders(), strip = this._parts.scroll, across = this._headerAcross;
		var block = this._parts.sb1.parentNode;
		strip.parentNode.scrollLeft = strip.parentNode.scrollTop = 0;
		if (across)
			strip.parentNode.style.marginRight = "";
		var end = this._scrollEnd();
		if (this._options[8])
			block.style.visibility = end > 0 ? "" : "hidden";
		// the buttons take their room at the strip's end
		if (across && block.style.visibility != "hidden")
		{
			strip.parentNode.style.marginRight = block.offsetWidth + "px";
			end = this._scrollEnd();
		}
		position = Math.max(0, Math.min(position, end));
		this._scrollPosition = position;
		// the distance, to the fraction, from the first header to the one at position
		var side = across ? "left" : "top";
		if (shown[position])
			strip.style[side] = (shown[0].getBoundingClientRect()[side] - shown[position].getBoundingClientRect()[side]) + "px";
		this._parts.sb1._disabled = position == 0;
		this._parts.sb2._disabled = position >= end;
		this._parts.sb1._show(0);
		this._parts.sb2._show(0);
	}
};

Infragistics.Web.UI.WebTab.registerClass("Infragistics.Web.UI.WebTab", Infragistics.Web.UI.ControlMain);
