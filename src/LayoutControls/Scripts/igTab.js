// Client type of the tabs control (WebTab), named by its script descriptor.
// A click on a tab's header selects it and shows its content pane; the close button hides the tab.
// The selected index goes to the server as positional property 3 (and in the "<id>.i" field as
// "new:old", which tells the server which pane to load on demand); a closed tab as property 9
// of its item in the tabs collection.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.WebTab = function (element)
{
	Infragistics.Web.UI.WebTab.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebTab.prototype =
{
	_initializeControl: function ()
	{
		this._parts = Infragistics.Web.UI.LayoutPane.parts(this.get_element(), "mkr");
		// the classes of a tab's four spans (tab, tail, center, text), then those added when selected
		var classes = (this._get_clientOnlyValue("tc") || "").split("|");
		this._tabCss = classes.slice(0, 4);
		this._selectedCss = classes.slice(12, 16);
		// "p": the options; 6 is load on demand, 7 loading a ContentUrl only once its tab is shown
		var options = (this._get_clientOnlyValue("p") || "").split("|");
		this._loadOnDemand = !!options[6];
		this._headerAcross = !(parseInt(options[1], 10) >= 4);
		this._input = document.getElementById(this._id + ".i");
		for (var i = 0; this._parts["ti" + i]; i++)
		{
			$addHandler(this._parts["ti" + i], "click", Function.createDelegate(this, this._onTabClick));
			var close = this._parts["cb" + i];
			if (close)
				$addHandler(close, "click", Function.createDelegate(this, this._onCloseClick));
		}
		this._loadUrl(this.get_selectedIndex());
		this._layout();
	},

	// A tab of a fixed height: its content panes take the height that the tab headers leave.
	_layout: function ()
	{
		var element = this.get_element(), holder = this._parts.cph, head = this._parts.head;
		if (!holder || !/px$/.test(element.style.height) || !element.clientHeight)
			return;
		var height = element.clientHeight - (holder.offsetHeight - holder.clientHeight);
		if (head && this._headerAcross)
			height -= head.offsetHeight;
		holder.style.height = Math.max(height, 0) + "px";
		for (var i = 0; this._parts["c" + i]; i++)
		{
			this._parts["c" + i].style.height = "100%";
			this._parts["c" + i].style.boxSizing = "border-box";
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

	_onTabClick: function (evt)
	{
		var index = this._indexOf(evt.target);
		if (index >= 0 && Infragistics.Web.UI.LayoutPane.flag(this._itemValue(index, 8), true))
			this.set_selectedIndex(index);
	},

	// Selects the tab at index: SelectedIndexChanging (a handler may cancel), the header and the
	// content pane shown, then SelectedIndexChanged and a postback where the flag asks or where the
	// pane is loaded on demand and still empty.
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
			this._input.value = index + ":" + old;
		var fetch = this._loadOnDemand && pane && !/\S/.test(pane.innerHTML);
		this._raiseClientEvent("SelectedIndexChanged", values);
		if (fetch || this._getPostBackFlag("SelectedIndexChanged") > 0)
			this._postByFlag(fetch ? 1 : this._getPostBackFlag("SelectedIndexChanged"));
	},

	// Shows or hides the header state and the content pane of the tab at index; returns the pane.
	_showTab: function (index, show)
	{
		var header = this._parts["ti" + index];
		if (header)
		{
			var spans = [header].concat(Array.prototype.slice.call(header.getElementsByTagName("span")));
			for (var s = 0; s < spans.length; s++)
				for (var k = 0; k < 4; k++)
					if (this._tabCss[k] && this._selectedCss[k] && Sys.UI.DomElement.containsCssClass(spans[s], this._tabCss[k]))
						Sys.UI.DomElement[show ? "addCssClass" : "removeCssClass"](spans[s], this._selectedCss[k]);
		}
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

	// A ContentUrl loaded on demand: its frame was rendered empty, to be loaded once shown.
	_loadUrl: function (index)
	{
		var frame = this._parts["c" + index] && this._parts["c" + index].getElementsByTagName("iframe")[0];
		var url = this._itemValue(index, 4);
		if (frame && url && /^javascript:/.test(frame.getAttribute("src") || ""))
			frame.src = url;
	},

	// The close button hides its tab (TabClosing may cancel); a selected tab hands the selection
	// to the next visible one. TabClosed posts back where its flag asks.
	_onCloseClick: function (evt)
	{
		evt.stopPropagation();
		var index = this._indexOf(evt.target);
		var values = { tabIndex: index };
		if (index < 0 || this._raiseClientEvent("TabClosing", values).get_cancel())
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
		this._raiseEventAndPost("TabClosed", values);
	}
};

Infragistics.Web.UI.WebTab.registerClass("Infragistics.Web.UI.WebTab", Infragistics.Web.UI.ControlMain);
