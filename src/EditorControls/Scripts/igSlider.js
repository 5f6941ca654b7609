// Client type of the slider control (WebSlider), named by its script descriptor.
// The server writes the settings in the client-only "prop" string (SliderRunBot.SaveClientProperties):
// flags|value percent|secondary percent|min|max|small change|large change|focus|enabled flags|
// alignment|snap|range fill|value format|value label format|date minimum. The client posts its
// values back as the additional state "value|secondary value|enabled|thumb enabled|secondary thumb
// enabled|focus", which SliderRunBot.LoadAdditionalClientState reads; an empty value is left alone.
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
		var me = this;
		this._onMouseDown = function (e) { me._mouseDown(e); };
		this._onMouseMove = function (e) { me._mouseMove(e); };
		this._onMouseUp = function (e) { me._mouseUp(e); };
		this.get_element().addEventListener("mousedown", this._onMouseDown, false);
		// the images are the slider's own: the browser must not drag them away
		this.get_element().addEventListener("dragstart", function (e) { e.preventDefault(); }, false);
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
		return this._posted[0] + "|" + this._posted[1] + "|" + f.charAt(2) + "|" + f.charAt(0) + "|" + f.charAt(1) + "|0";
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
		var part = this._partOf(e.target);
		if (part == "2" || part == "3")
		{
			var thumb = part == "3" ? 1 : 0;
			if (this._enabledFlags.charAt(thumb) != "1")
				return;
			e.preventDefault();
			this._active = thumb;
			this._drag = { thumb: thumb, old: this._values[thumb] };
			document.addEventListener("mousemove", this._onMouseMove, true);
			document.addEventListener("mouseup", this._onMouseUp, true);
		}
		else if (part == "0" || part == "1")
		{
			e.preventDefault();
			var step = part == "0" ? -this._small : this._small;
			this._commit(this._active, this._values[this._active] + step);
		}
		else if ((part == "4" || part == "5" || part == "6") && this._trackClick == "2")
		{
			var value = this._valueAt(e);
			var near = this._two && Math.abs(value - this._values[1]) < Math.abs(value - this._values[0]) ? 1 : 0;
			if (this._enabledFlags.charAt(near) != "1")
				return;
			this._active = near;
			this._commit(near, value);
		}
	},

	_mouseMove: function (e)
	{
		if (this._drag)
			this._change(this._drag.thumb, this._valueAt(e));
	},

	_mouseUp: function ()
	{
		document.removeEventListener("mousemove", this._onMouseMove, true);
		document.removeEventListener("mouseup", this._onMouseUp, true);
		var drag = this._drag;
		this._drag = null;
		if (drag && drag.old != this._values[drag.thumb])
			this._changed(drag.thumb, drag.old);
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
			label2.innerHTML = this._labelFormat.replace("{0}", this._formatValue(this._values[1]));
			label2.style[side] = (this._vertical ? 100 - p[1] : p[1]) + "%";
		}
		if (label)
		{
			var at = p[0];
			if (this._two && !label2)
				at = (p[0] + p[1]) / 2;
			label.innerHTML = this._labelFormat.replace("{0}", text).replace("{1}", this._two ? this._formatValue(this._values[1]) : "");
			if (this._floatLabel)
				label.style[side] = (this._vertical ? 100 - at : at) + "%";
		}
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
