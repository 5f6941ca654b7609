// Client type of the slider control (WebSlider), named by its script descriptor.
// The server writes the settings in the client-only "prop" string (SliderRunBot.SaveClientProperties):
// flags|value percent|secondary percent|min|max|small change|large change|focus|enabled flags|
// alignment|snap|range fill|value format|value label format|date minimum. The client posts its
// values back as the additional state "value|secondary value|enabled|thumb enabled|secondary thumb
// enabled|focus", which SliderRunBot.LoadAdditionalClientState reads; an empty value is left alone.
// The client-only "css" holds the floating value label's hover class, then pairs of a state number
// and its class (1 focus, 2 hover, 4 disabled of the control; 6, 7, 9 the same of the track); "img"
// holds the hover, focus, pressed and disabled images of the minus button, the plus button, the
// thumb and the secondary thumb, from slots 1, 6, 11 and 16. The focusable button "<id>_i" takes
// the keys.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.WebSlider = function (element)
{
	Infragistics.Web.UI.WebSlider.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebSlider.prototype =
{
	_initializeControl: function ()
	{
		var prop = (this._get_clientOnlyValue("prop") || "").split("|");
		var flags = prop[0] || "";
		this._trackClick = flags.charAt(1);
		this._floatLabel = flags.charAt(9) == "1";
		this._vertical = flags.charAt(10) == "1";
		this._mode = flags.charAt(0);
		this._min = parseFloat(prop[3]);
		this._max = parseFloat(prop[4]);
		this._small = parseFloat(prop[5]);
		this._large = parseFloat(prop[6]);
		// 0 not focusable, 1 focusable, 2 focused again after the postback
		this._focus = prop[7] || "0";
		this._enabledFlags = prop[8] || "111";
		this._snap = (parseInt(prop[10], 10) & 1) == 1;
		this._format = prop[12] || "12.";
		// the default small change (a fiftieth of the range) may be below one step of an integer
		if (this._format.charAt(0) == "2")
			this._small = Math.max(1, Math.round(this._small));
		this._labelFormat = prop[13] || "{0}";
		if (prop[14])
		{
			var d = prop[14].split("-");
			this._dateMin = new Date(d[0], d[1], d[2], d[3], d[4], d[5], d[6]);
		}
		var range = this._max - this._min;
		this._values = [this._min + parseFloat(prop[1]) * range / 100, this._min + parseFloat(prop[2]) * range / 100];
		// what is posted: nothing for a value the user did not change
		this._posted = ["", ""];
		this._parts = {};
		var marked = this.get_element().getElementsByTagName("*");
		for (var i = 0; i < marked.length; i++)
		{
			var x = marked[i].getAttribute("data-ig");
			var m = x ? /:mkr:(\d+)$/.exec(x) : null;
			if (m)
				this._parts[m[1]] = marked[i];
		}
		this._two = !!this._parts["3"];
		this._active = 0;
		this._flags = flags;
		var css = (this._get_clientOnlyValue("css") || "").split("|");
		this._floatHover = css[0];
		this._css = {};
		for (var c = 1; c + 1 < css.length; c += 2)
			this._css[css[c]] = css[c + 1];
		this._images = (this._get_clientOnlyValue("img") || "").split("|");
		// the images of the buttons and thumbs as rendered, shown when no state asks for another
		this._src = {};
		for (var b = 0; b < 4; b++)
			if (this._parts[b] && this._parts[b].tagName == "IMG")
				this._src[b] = this._parts[b].getAttribute("src");
		var me = this;
		this._onMouseDown = function (e) { me._mouseDown(e); };
		this._onMouseMove = function (e) { me._mouseMove(e); };
		this._onMouseUp = function (e) { me._mouseUp(e); };
		var element = this.get_element();
		element.addEventListener("mousedown", this._onMouseDown, false);
		element.addEventListener("dblclick", function (e) { me._clickArea(e, true); }, false);
		element.addEventListener("mouseover", function (e) { me._mouseOver(e); }, false);
		element.addEventListener("mouseout", function (e) { me._mouseOut(e); }, false);
		// the images are the slider's own: the browser must not drag them away
		element.addEventListener("dragstart", function (e) { e.preventDefault(); }, false);
		this._input = $get(this._id + "_i");
		if (this._input)
		{
			this._input.addEventListener("keydown", function (e) { me._keyDown(e); }, false);
			this._input.addEventListener("focus", function () { me._focusChanged(true); }, false);
			this._input.addEventListener("blur", function () { me._focusChanged(false); }, false);
		}
		this._look();
		// the labels as a FormatValueLabel handler writes them
		if (this._clientEvents.FormatValueLabel)
			this._show();
		if (this._focus == "2" && this._input)
			this._input.focus();
	},

	dispose: function ()
	{
		this._mouseUp();
		Infragistics.Web.UI.WebSlider.callBaseMethod(this, "dispose");
	},

	// The state that SliderRunBot.LoadAdditionalClientState reads.
	_getAdditionalState: function ()
	{
		var f = this._enabledFlags;
		return this._posted[0] + "|" + this._posted[1] + "|" + f.charAt(2) + "|" + f.charAt(0) + "|" + f.charAt(1) + "|" + (this._focused ? "1" : "0");
	},

	// The posted values reached the server (a callback took its view state): not sent again.
	_clearTransactions: function ()
	{
		Infragistics.Web.UI.WebSlider.callBaseMethod(this, "_clearTransactions");
		this._posted = ["", ""];
	},

	// The marker number of the slider part that holds node, or null.
	_partOf: function (node)
	{
		var element = this.get_element();
		for (; node && node != element; node = node.parentNode)
			for (var k in this._parts)
				if (this._parts[k] == node)
					return k;
		return null;
	},

	_mouseDown: function (e)
	{
		if (e.button != 0 || this._enabledFlags.charAt(2) != "1")
			return;
		// a click on the slider focuses it (and selects no text); one that takes no focus takes it away
		e.preventDefault();
		if (this._input && this._focus != "0")
			this._input.focus();
		else if (document.activeElement)
			document.activeElement.blur();
		var part = this._partOf(e.target);
		// a double-click is on the part of its first click (which may have brought a thumb there)
		if (e.detail < 2)
			this._firstPart = part;
		if (part == "2" || part == "3")
		{
			var thumb = part == "3" ? 1 : 0;
			if (this._enabledFlags.charAt(thumb) != "1" || this._raiseClientEvent("ThumbMouseDown", { isSecondaryThumb: thumb == 1, browserEvent: e }).get_cancel())
				return;
			this._active = thumb;
			// thumbs that met: the drag's direction tells which one goes (-1 until it moves)
			this._drag = { thumb: this._two && this._values[0] == this._values[1] ? -1 : thumb, old: this._values[thumb] };
			this._press(part);
		}
		else if (part == "0" || part == "1")
		{
			if (this._raiseClientEvent("ButtonMouseDown", { isPlusButton: part == "1", browserEvent: e }).get_cancel())
				return;
			this._press(part);
			var step = part == "0" ? -this._small : this._small;
			this._commit(this._active, this._values[this._active] + step);
		}
		else
			this._clickArea(e, false);
	},

	// A click (or a double-click) on the track, a margin, a tickmark or a tickmark label: raises its
	// client event, then does the action that the slider's flags give it there.
	_clickArea: function (e, twice)
	{
		if (this._enabledFlags.charAt(2) != "1")
			return;
		var part = twice ? this._firstPart : this._partOf(e.target), flags = this._flags, name, action, value = null, thumb = null, values = { browserEvent: e };
		if (part == "4" || part == "5" || part == "6" || part == "13" || part == "14")
		{
			name = "Track";
			// MoveToPoint (2)
			if (flags.charAt(twice ? 5 : 1) == "2")
				value = this._valueAt(e);
		}
		else if (part == "7" || part == "8")
		{
			name = "Margin";
			// LargeChange (1) moves the active thumb, MoveToEnd (2) the nearer one
			action = flags.charAt(twice ? 8 : 4);
			if (action == "1")
			{
				thumb = this._active;
				value = this._values[thumb] + (part == "7" ? -this._large : this._large);
			}
			else if (action == "2")
				value = part == "7" ? this._min : this._max;
		}
		else
		{
			var tick = this._tickAt(e.target);
			if (!tick)
				return;
			name = tick.label ? "TickmarkLabel" : "Tickmark";
			values.value = tick.value;
			// MoveToTick and MoveToLabel (1) go to its value, MoveToPoint (2) to the mouse
			action = flags.charAt(tick.label ? (twice ? 7 : 3) : (twice ? 6 : 2));
			value = action == "1" ? tick.value : action == "2" ? this._valueAt(e) : null;
		}
		if (this._raiseClientEvent(name + (twice ? "DoubleClick" : "MouseDown"), values).get_cancel() || value === null)
			return;
		if (thumb === null)
			thumb = this._nearest(value);
		if (this._enabledFlags.charAt(thumb) != "1")
			return;
		this._active = thumb;
		this._commit(thumb, value);
	},

	// The tickmark or tickmark label at node, with its value: the renderer places them along the track
	// by a percentage in their holder, and closes a labels holder with a &nbsp;.
	_tickAt: function (node)
	{
		var side = this._vertical ? "top" : "left";
		if (!node || node.tagName != "DIV" || !node.style[side] || this._partOf(node) != "9")
			return null;
		var label = false;
		for (var n = node.parentNode.firstChild; n; n = n.nextSibling)
			if (n.nodeType == 3 && n.nodeValue.indexOf("\u00a0") >= 0)
				label = true;
		var p = parseFloat(node.style[side]);
		return { label: label, value: this._min + (this._vertical ? 100 - p : p) / 100 * (this._max - this._min) };
	},

	// The thumb that a click at value moves: the nearer one; at equal distance the one that can go
	// there (Lock holds the first at the second), the second to the right of both, else the first.
	_nearest: function (value)
	{
		if (!this._two)
			return 0;
		var d0 = Math.abs(value - this._values[0]), d1 = Math.abs(value - this._values[1]);
		return d1 < d0 || (d1 == d0 && value > this._values[1]) ? 1 : 0;
	},

	// A button or a thumb held down: its pressed image until the mouse is released.
	_press: function (part)
	{
		this._pressed = part;
		this._look();
		document.addEventListener("mousemove", this._onMouseMove, true);
		document.addEventListener("mouseup", this._onMouseUp, true);
	},

	_mouseMove: function (e)
	{
		var drag = this._drag;
		if (!drag)
			return;
		var value = this._valueAt(e);
		if (drag.thumb < 0)
		{
			if (value == this._values[0])
				return;
			drag.thumb = this._active = this._nearest(value);
			this._pressed = drag.thumb == 1 ? "3" : "2";
			this._look();
		}
		this._change(drag.thumb, value);
	},

	_mouseUp: function ()
	{
		document.removeEventListener("mousemove", this._onMouseMove, true);
		document.removeEventListener("mouseup", this._onMouseUp, true);
		var drag = this._drag;
		this._drag = null;
		if (this._pressed)
		{
			this._pressed = null;
			this._look();
		}
		if (drag && drag.thumb >= 0 && drag.old != this._values[drag.thumb])
			this._changed(drag.thumb, drag.old);
	},

	_mouseOver: function (e)
	{
		if (this._enabledFlags.charAt(2) != "1")
			return;
		this._hover = true;
		this._overPart(this._partOf(e.target), e);
	},

	_mouseOut: function (e)
	{
		if (this._hover && !this.get_element().contains(e.relatedTarget))
		{
			this._hover = false;
			this._overPart(null, e);
		}
	},

	// The mouse goes from one part to another: the buttons' and thumbs' MouseOut and MouseOver, and
	// the hover look.
	_overPart: function (part, e)
	{
		var old = this._over;
		this._over = part;
		if (part != old)
		{
			this._partEvent(old, "MouseOut", e);
			this._partEvent(part, "MouseOver", e);
		}
		this._look();
	},

	_partEvent: function (part, name, e)
	{
		if (part == "0" || part == "1")
			this._raiseClientEvent("Button" + name, { isPlusButton: part == "1", browserEvent: e });
		else if (part == "2" || part == "3")
			this._raiseClientEvent("Thumb" + name, { isSecondaryThumb: part == "3", browserEvent: e });
	},

	// Keys on the focused slider, after KeyDown (which may cancel them): the arrows step the active
	// thumb by the small change, PageUp and PageDown by the large change, Home and End go to the ends.
	_keyDown: function (e)
	{
		if (this._enabledFlags.charAt(2) != "1" || this._raiseClientEvent("KeyDown", { keyCode: e.keyCode, browserEvent: e }).get_cancel())
			return;
		var thumb = this._active, value = this._values[thumb];
		switch (e.keyCode)
		{
			case 37: case 40: value -= this._small; break;
			case 38: case 39: value += this._small; break;
			case 33: value += this._large; break;
			case 34: value -= this._large; break;
			case 36: value = this._min; break;
			case 35: value = this._max; break;
			default: return;
		}
		e.preventDefault();
		if (this._enabledFlags.charAt(thumb) == "1")
			this._commit(thumb, value);
	},

	_focusChanged: function (focused)
	{
		this._focused = focused;
		this._raiseClientEvent(focused ? "Focus" : "Blur", {});
		this._look();
	},

	// Shows the slider's state: the hover, focus and disabled classes of the control and the track,
	// the floating label's hover class, and the disabled, pressed, hover or focus image of each button
	// and thumb (the focus image on the buttons and the thumb that the keys move).
	_look: function ()
	{
		var on = this._enabledFlags.charAt(2) == "1", over = this._over, css = this._css;
		var element = this.get_element(), track = this._parts["4"];
		$IG.ControlMain._css(element, css["2"], on && this._hover);
		$IG.ControlMain._css(element, css["1"], on && this._focused);
		$IG.ControlMain._css(element, css["4"], !on);
		$IG.ControlMain._css(track, css["7"], on && (over == "4" || over == "5" || over == "6" || over == "13" || over == "14"));
		$IG.ControlMain._css(track, css["6"], on && this._focused);
		$IG.ControlMain._css(track, css["9"], !on);
		$IG.ControlMain._css(this._parts["11"], this._floatHover, over == "11");
		$IG.ControlMain._css(this._parts["12"], this._floatHover, over == "12");
		for (var p in this._src)
		{
			var usable = on && (p < 2 || this._enabledFlags.charAt(p - 2) == "1");
			var state = !usable ? 3 : this._pressed == p ? 2 : over == p ? 0 : this._focused && (p < 2 || p - 2 == this._active) ? 1 : -1;
			var url = (state < 0 ? "" : this._images[1 + 5 * p + state]) || this._src[p];
			if (this._parts[p].getAttribute("src") != url)
				this._parts[p].setAttribute("src", url);
		}
	},

	// The value under the mouse, from its place along the track.
	_valueAt: function (e)
	{
		var r = this._parts["4"].getBoundingClientRect();
		var p = this._vertical ? (r.bottom - e.clientY) / r.height : (e.clientX - r.left) / r.width;
		return this._min + p * (this._max - this._min);
	},

	// A value as the settings allow it: snapped to the small change, rounded as it is shown,
	// within min and max, and on its side of the other thumb unless the thumbs are free.
	_fit: function (thumb, value)
	{
		if (this._snap && this._small > 0)
			value = this._min + Math.round((value - this._min) / this._small) * this._small;
		// whole for integer, date and time types; numbers to the digits that the label shows
		var digits = this._format.charAt(0) == "1" ? parseInt(this._format.charAt(1), 10) || 0 : 0;
		value = parseFloat(value.toFixed(digits));
		value = Math.max(this._min, Math.min(this._max, value));
		// Lock (0) stops a thumb at the other one; Push (1) moves the other one along
		if (this._two && this._mode == "0")
			value = thumb == 0 ? Math.min(value, this._values[1]) : Math.max(value, this._values[0]);
		return value;
	},

	// Moves a thumb while the user acts (raises ValueChanging, which may cancel it).
	_change: function (thumb, value)
	{
		value = this._fit(thumb, value);
		var old = this._values[thumb];
		if (value == old)
			return false;
		var args = this._raiseClientEvent("ValueChanging", { oldValue: old, newValue: value, isSecondaryThumb: thumb == 1 });
		if (args.get_cancel())
			return false;
		this._values[thumb] = value;
		this._posted[thumb] = String(value);
		if (this._two && this._mode == "1")
		{
			var other = 1 - thumb;
			if (thumb == 0 ? this._values[1] < value : this._values[0] > value)
			{
				this._values[other] = value;
				this._posted[other] = String(value);
			}
		}
		this._show();
		return true;
	},

	// A change that is done at once (a button or a click on the track).
	_commit: function (thumb, value)
	{
		var old = this._values[thumb];
		if (this._change(thumb, value))
			this._changed(thumb, old);
	},

	// Raises ValueChanged and posts back when the slider's AutoPostBackFlags ask for it.
	_changed: function (thumb, old)
	{
		this._raiseEventAndPost("ValueChanged", { oldValue: old, newValue: this._values[thumb], isSecondaryThumb: thumb == 1 });
	},

	// Places the thumbs, the track's fill and the value label for the current values.
	_show: function ()
	{
		var p = [this._percent(this._values[0]), this._percent(this._values[1])];
		var side = this._vertical ? "top" : "left";
		var size = this._vertical ? "height" : "width";
		for (var i = 0; i < 2; i++)
		{
			var thumb = this._parts[i == 0 ? "2" : "3"];
			if (thumb)
				thumb.style[side] = (this._vertical ? 100 - p[i] : p[i]) + "%";
			var fill = this._parts[i == 0 ? "5" : "6"];
			if (fill)
			{
				fill.style[size] = p[i] + "%";
				if (this._vertical)
					fill.style.top = (100 - p[i]) + "%";
			}
		}
		var label = this._parts["11"], label2 = this._parts["12"];
		var text = this._formatValue(this._values[0]);
		if (label2)
		{
			label2.innerHTML = this._labelText(1, this._labelFormat.replace("{0}", this._formatValue(this._values[1])));
			label2.style[side] = (this._vertical ? 100 - p[1] : p[1]) + "%";
		}
		if (label)
		{
			var at = p[0];
			if (this._two && !label2)
				at = (p[0] + p[1]) / 2;
			label.innerHTML = this._labelText(0, this._labelFormat.replace("{0}", text).replace("{1}", this._two ? this._formatValue(this._values[1]) : ""));
			if (this._floatLabel)
				label.style[side] = (this._vertical ? 100 - at : at) + "%";
		}
	},

	// The text of a value label, as a FormatValueLabel handler sets it.
	_labelText: function (thumb, text)
	{
		return this._raiseClientEvent("FormatValueLabel", { value: this._values[thumb], label: text, isSecondaryThumb: thumb == 1 }).get_label();
	},

	_percent: function (value)
	{
		return (value - this._min) / (this._max - this._min) * 100;
	},

	// A value as the server's renderer writes it (SliderRenderer.FormatValue).
	_formatValue: function (value)
	{
		var f = this._format;
		var two = function (n) { return (n < 10 ? "0" : "") + n; };
		if (f.charAt(0) == "2")
			return String(Math.round(value));
		if (f.charAt(0) == "3" && this._dateMin)
		{
			var d = new Date(this._dateMin.getTime() + (value - this._min));
			var ms = d.getMilliseconds();
			return f.substring(1).replace("yy", d.getFullYear()).replace("y", two(d.getFullYear() % 100))
				.replace("M", d.getMonth() + 1).replace("d", d.getDate()).replace("h", d.getHours())
				.replace("m", two(d.getMinutes())).replace("s", two(d.getSeconds()))
				.replace("f", (ms < 10 ? "00" : ms < 100 ? "0" : "") + ms);
		}
		if (f.charAt(0) == "4")
		{
			var t = Math.floor(value), sep = f.charAt(2);
			var h = Math.floor(t / 3600000), mi = Math.floor(t / 60000) % 60, s = Math.floor(t / 1000) % 60, msec = t % 1000;
			switch (f.charAt(1))
			{
				case "1": return String(msec);
				case "2": return s + sep + msec;
				case "3": return mi + sep + s;
				case "4": return h % 24 + sep + mi + sep + s;
			}
			return h % 24 + sep + mi;
		}
		var digits = parseInt(f.charAt(1), 10);
		return String(parseFloat(value.toFixed(isNaN(digits) ? 2 : digits))).replace(".", f.charAt(2) || ".");
	}
};

Infragistics.Web.UI.WebSlider.registerClass("Infragistics.Web.UI.WebSlider", Infragistics.Web.UI.ControlMain);
