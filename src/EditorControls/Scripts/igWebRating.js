// Client type of the rating control (WebRating), named by its script descriptor.
// A click on the items sets the value with the rating's precision; the selected layer that
// RatingRenderer draws ("selectedDiv") is sized for it the way the renderer sizes it, and the vote
// is posted as the additional state "vote|true" that RatingBot.LoadAdditionalClientState reads.
// Hovering shows the value under the mouse in the hovered layer ("hoveredDiv") in place of the
// selected one, and a tooltip: the custom item's, else the rating's own, else the rating image's
// format ("{0} of {1}": the value and the maximum). The rating takes the focus as its TabIndex
// ("wrti") and EnableFocusOnClick ("wrfc") say, with the focus class ("wre").
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.WebRating = function (element)
{
	Infragistics.Web.UI.WebRating.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebRating.prototype =
{
	_initializeControl: function ()
	{
		var c = this._state.clientOnly;
		this._min = c.wrmv || 0;
		this._count = c.wrni;
		this._hor = !c.wro;
		this._reverse = c.wrfd == 1;
		this._width = c.wriw;
		this._height = c.wrih;
		this._crit = this._hor ? this._width : this._height;
		this._custom = [];
		var values = c.wriv ? String(c.wriv).split("|") : [];
		for (var i = 0; i < values.length; i++)
			this._custom.push(parseFloat(values[i]));
		this._value = this._get_value(1) || 0;
		// HTML5 rendering leaves the items to the client (igWebRatingEx.js)
		if (c.wrh5 && this._buildLayers)
			this._buildLayers();
		var element = this.get_element();
		this._layers = {};
		var marked = element.getElementsByTagName("div");
		for (var d = 0; d < marked.length; d++)
		{
			var m = /:mkr:(\w+)$/.exec(marked[d].getAttribute("data-ig") || "");
			if (m)
				this._layers[m[1]] = marked[d];
		}
		this._selected = this._layers.selectedDiv;
		this._hovered = this._layers.hoveredDiv;
		if (c.wrh5)
			this._show();
		var me = this;
		element.addEventListener("click", function (e) { me._click(e); }, false);
		element.addEventListener("mouseenter", function (e) { me._mouse(e, "MouseOver"); }, false);
		element.addEventListener("mousemove", function (e) { me._mouse(e, "MouseMove"); }, false);
		element.addEventListener("mouseleave", function (e) { me._mouse(e, "MouseOut"); }, false);
		if (c.wree !== false)
		{
			if (c.wrti >= 0)
				element.tabIndex = c.wrti;
			// without EnableFocusOnClick a click leaves the focus where it is
			element.addEventListener("mousedown", function (e) { if (!c.wrfc) e.preventDefault(); }, false);
			element.addEventListener("focus", function () { me._focusChanged(true); }, false);
			element.addEventListener("blur", function () { me._focusChanged(false); }, false);
			element.addEventListener("keydown", function (e) { me._raiseClientEvent("KeyDown", { keyCode: e.keyCode, browserEvent: e }); }, false);
		}
	},

	_focusChanged: function (focused)
	{
		var css = this._state.clientOnly.wre;
		if (css)
		{
			if (focused)
				Sys.UI.DomElement.addCssClass(this.get_element(), css);
			else
				Sys.UI.DomElement.removeCssClass(this.get_element(), css);
		}
		this._raiseClientEvent(focused ? "Focus" : "Blur", {});
	},

	// The mouse over the rating: MouseOver, MouseMove and MouseOut, and the value under the mouse in
	// the hovered layer (when the rating can be rated and EnableShowSelectionOnHover is on).
	_mouse: function (e, name)
	{
		var c = this._state.clientOnly;
		if (c.wree === false)
			return;
		this._raiseClientEvent(name, { browserEvent: e });
		var over = name != "MouseOut", items = this._itemsAt(e), value = this._valueFor(items);
		if (over)
		{
			var tips = c.writ ? String(c.writ).split("|") : [];
			var max = this._valueFor(this._count);
			this.get_element().title = tips[Math.max(0, Math.ceil(items) - 1)] || c.wrt ||
				String(c.wrtf || "").replace("{0}", value).replace("{1}", max);
		}
		var hovered = this._hovered, selected = this._selected;
		if (!hovered || !selected)
			return;
		// a rating made read-only (by an async vote's answer) goes back to its selected layer
		over = over && !this._get_value(2) && this._get_value(7) != 0;
		selected.style.visibility = over ? "hidden" : "";
		hovered.style.display = "none";
		if (over)
			this._place(hovered, value, -selected.offsetHeight);
	},

	// The length in items at the mouse, with the rating's precision.
	_itemsAt: function (e)
	{
		var r = this.get_element().getBoundingClientRect();
		var at = this._hor ? e.clientX - r.left : e.clientY - r.top;
		var items = Math.max(0, Math.min(this._count, at / this._crit));
		if (this._reverse)
			items = this._count - items;
		var precision = this._get_value(5) || 0;
		if (precision == 0)
			items = Math.floor(items) + 1;
		else if (precision == 1)
			items = (Math.floor(items * 2) + 1) / 2;
		else
			items = Math.round(items * 100) / 100;
		return Math.min(this._count, items);
	},

	// Positional properties (RatingBot): 1 value, 2 read only, 5 precision, 6 continuous selection.
	_click: function (e)
	{
		if (this._get_value(2) || this._state.clientOnly.wree === false)
			return;
		var value = this._valueFor(this._itemsAt(e)), old = this._value;
		var args = this._raiseClientEvent("Rating", { oldValue: old, newValue: value });
		if (args.get_cancel())
			return;
		// the vote is posted as additional state; the value is the state posted once it reached the server
		this._value = this._state.positional[1] = value;
		this._state.additional = String(value) + "|true";
		this._show();
		this._raiseEventAndPost("Rated", { oldValue: old, newValue: value });
	},

	// The vote reached the server (a callback took its view state): not sent again.
	_clearTransactions: function ()
	{
		Infragistics.Web.UI.WebRating.callBaseMethod(this, "_clearTransactions");
		this._state.additional = null;
	},

	// The value of a length in items: past the minimum, or within the custom items' values.
	_valueFor: function (items)
	{
		if (!this._custom.length)
			return this._min + items;
		var i = Math.max(0, Math.ceil(items) - 1);
		var low = i == 0 ? this._min : this._custom[i - 1];
		return low + (items - i) * (this._custom[i] - low);
	},

	// The length in items of a value (WebRating.ValueForLength).
	_lengthFor: function (value)
	{
		var length = this._custom.length ? 0 : value - this._min;
		for (var i = 0; i < this._custom.length; i++)
		{
			var low = i == 0 ? this._min : this._custom[i - 1], high = this._custom[i];
			if (value >= low && value <= high)
			{
				length = i + (value - low) / (high - low);
				break;
			}
		}
		return Math.max(0, Math.min(this._count, length));
	},

	// The answer of an asynchronous postback (WebRating.CallbackRender), after the page's styles:
	// the value, the rating image's empty, selected and hovered classes, the average, the vote count
	// and read-only.
	_onCallbackAnswer: function (answer)
	{
		var list = answer.returnList || [];
		var p = this._state.positional;
		this._value = p[1] = list[1];
		p[3] = list[5];
		p[4] = list[6];
		p[2] = list[7];
		// the state as the server has it now
		this._state.clearTransactions();
		var layers = [this._layers.emptyDiv, this._selected, this._hovered];
		for (var l = 0; l < layers.length; l++)
		{
			var spans = layers[l] && list[2 + l] && !this._custom.length ? layers[l].getElementsByTagName("span") : [];
			for (var s = 0; s < spans.length; s++)
				spans[s].className = spans[s].className.split(" ")[0] + " " + list[2 + l];
		}
		this._show();
	},

	_show: function ()
	{
		this._place(this._selected, this._value, 0);
	},

	// Sizes and places a layer for a value as RatingRenderer.RenderImages does the selected one
	// (shift: the height of the layers between it and the empty one, beyond the selected one).
	_place: function (div, value, shift)
	{
		if (!div)
			return;
		var n = this._count, crit = this._crit, h = this._height;
		var continuous = this._get_value(6) != 0;
		var v = this._lengthFor(value);
		var under = v > 0 && v % 1 == 0 ? v - 1 : Math.floor(v);
		var length = Math.round(v * crit);
		if (!continuous)
			length -= under * crit;
		var left = 0, top = -h;
		if (this._hor)
		{
			if (this._reverse)
				left = Math.round((n - v) * this._width);
			else if (!continuous)
				left = under * this._width;
		}
		else if (this._reverse)
			top = Math.round(-v * h);
		else
			top = continuous ? -h * n : Math.round(-h * (n - under));
		div.style[this._hor ? "width" : "height"] = length + "px";
		div.style.left = left ? left + "px" : "";
		div.style.top = top + shift + "px";
		div.style.display = !this._hor && length == 0 ? "none" : "";
		// in reverse fill (or, for custom items, past the whole items) the spans are pulled back
		var spans = div.getElementsByTagName("span");
		var margin = this._hor ? "marginLeft" : "marginTop";
		var offset = 0;
		if (this._custom.length)
			offset = this._reverse ? Math.round(-(n - v) * crit) : continuous ? 0 : Math.round(-crit * under);
		else if (this._reverse && length % crit > 0)
			offset = length % crit - crit;
		for (var i = 0; i < spans.length; i++)
		{
			spans[i].style[margin] = "";
			if (this._custom.length && offset < 0)
			{
				spans[i].style[margin] = Math.max(offset, -crit) + "px";
				offset += crit;
			}
			else if (!this._custom.length && i == 0 && offset)
				spans[i].style[margin] = offset + "px";
		}
	}
};

Infragistics.Web.UI.WebRating.registerClass("Infragistics.Web.UI.WebRating", Infragistics.Web.UI.ControlMain);
