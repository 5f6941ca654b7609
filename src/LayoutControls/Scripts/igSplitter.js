// Client type of the splitter control (WebSplitter), named by its script descriptor.
// Dragging a bar resizes the panes on its two sides within their min and max sizes; a bar's
// collapse buttons collapse or expand a pane. The panes' changes go to the server in the panes
// collection (property 5 collapsed, 10 size), the moved bar as positional property 2
// ("before:after"), and a collapse or expand as the postback argument "Collapse:i" / "Expand:i".
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.WebSplitter = function (element)
{
	Infragistics.Web.UI.WebSplitter.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebSplitter.prototype =
{
	initialize: function ()
	{
		Infragistics.Web.UI.WebSplitter.callBaseMethod(this, "initialize");
		if (this._hidden)
			this.get_element().style.visibility = "hidden";
	},

	_initializeControl: function ()
	{
		var parts = this._parts = Infragistics.Web.UI.LayoutPane.parts(this.get_element(), "mkr");
		// "ow": orientation (0 horizontal: panes stacked), resize with browser, enabled, ...
		var ow = (this._get_clientOnlyValue("ow") || "11").split("|");
		this._vertical = ow[0].charAt(0) != "0";
		this._enabled = ow[0].charAt(2) != "0";
		// a splitter that the page hid by its style stays hidden
		this._hidden = ow[0].charAt(4) == "0";
		this._hoverCss = ow[1] || "";
		this._pressedCss = ow[2] || "";
		// the bar while it is dragged, and at a pane's limit
		this._shadowCss = [ow[3] || "", ow[4] || ""];
		// "imgs": the collapse, collapse hover, expand and expand hover images of the button that
		// collapses the pane before a bar, then of the one that collapses the pane after it
		this._images = (this._get_clientOnlyValue("imgs") || "").split("|");
		this._panes = [];
		for (var i = 0; this._state.get_item(0, "" + i); i++)
			if (parts["p" + i])
				this._panes.push(i);
		for (var b = 1; b < this._panes.length; b++)
		{
			var index = this._panes[b], bar = parts["b" + index];
			$addHandler(bar, "mousedown", Function.createDelegate(this, this._onBarDown));
			this._barEvents(bar, index);
			var buttons = [parts["cp" + index], parts["cn" + index]];
			for (var k = 0; k < 2; k++)
				if (buttons[k])
				{
					$addHandler(buttons[k], "mousedown", Function.createDelegate(this, this._onButtonDown));
					this._buttonEvents(buttons[k], k, k == 0 ? this._panes[b - 1] : index);
				}
		}
		this._layout();
		if (ow[0].charAt(1) == "1")
			$addHandler(window, "resize", Function.createDelegate(this, this._layout));
	},

	// The bar's mouse events (SplitterBarMouseOver, MouseOut, MouseDown, MouseUp) and its hover
	// class.
	_barEvents: function (bar, index)
	{
		var me = this, values = function () { return { barIndex: index }; };
		$addHandler(bar, "mouseenter", function ()
		{
			if (me._hoverCss && me._enabled)
				Sys.UI.DomElement.addCssClass(bar, me._hoverCss);
			me._raiseClientEvent("SplitterBarMouseOver", values());
		});
		$addHandler(bar, "mouseleave", function ()
		{
			if (me._hoverCss)
				Sys.UI.DomElement.removeCssClass(bar, me._hoverCss);
			me._raiseClientEvent("SplitterBarMouseOut", values());
		});
		// MouseUp ends a press that began on the bar, wherever the mouse is let go
		$addHandler(bar, "mousedown", function ()
		{
			me._raiseClientEvent("SplitterBarMouseDown", values());
			var up = function ()
			{
				document.removeEventListener("mouseup", up, true);
				me._raiseClientEvent("SplitterBarMouseUp", values());
			};
			document.addEventListener("mouseup", up, true);
		});
	},

	// A collapse button's mouse events (CollapseButtonMouseOver, MouseOut) and its hover image;
	// which: 0 the button of the pane before the bar, 1 of the one after.
	_buttonEvents: function (button, which, pane)
	{
		var me = this;
		button._which = which;
		$addHandler(button, "mouseenter", function ()
		{
			me._showButton(button, pane, true);
			me._raiseClientEvent("CollapseButtonMouseOver", { paneIndex: pane });
		});
		$addHandler(button, "mouseleave", function ()
		{
			me._showButton(button, pane, false);
			me._raiseClientEvent("CollapseButtonMouseOut", { paneIndex: pane });
		});
	},

	// Shows the button's image for its pane's state: collapse or expand, hovered or not.
	_showButton: function (button, pane, hover)
	{
		var image = button.getElementsByTagName("img")[0];
		var url = this._images[button._which * 4 + (this._paneValue(pane, 5) ? 2 : 0) + (hover ? 1 : 0)];
		if (image && (url || hover))
			image.src = url || this._images[button._which * 4 + (this._paneValue(pane, 5) ? 2 : 0)] || image.src;
	},

	_sizeName: function ()
	{
		return this._vertical ? "width" : "height";
	},

	// The pane's property p as rendered or changed (null where the server left it out).
	_paneValue: function (index, p)
	{
		return this._state.get_itemValue(0, "" + index, p);
	},

	// The extent of a pane or bar on the splitter's axis, in pixels: its size in pixels where it
	// has one, else what it measures.
	_extent: function (element)
	{
		var px = Infragistics.Web.UI.LayoutPane.pixels(element.style[this._sizeName()]);
		// measured to the fraction: a pane in percent is rarely a whole number of pixels
		return isNaN(px) ? element.getBoundingClientRect()[this._sizeName()] : px;
	},

	// The pane without a size takes what the others leave (the last such one when several have
	// none). A bar or button that no style sheet gives a size gets a small one, to be grabbed.
	_layout: function ()
	{
		var element = this.get_element(), total = this._vertical ? element.clientWidth : element.clientHeight;
		if (!total)
			return;
		var fill = -1, used = 0;
		for (var i = 0; i < this._panes.length; i++)
		{
			var index = this._panes[i], pane = this._parts["p" + index], bar = this._parts["b" + index];
			if (bar)
			{
				if (!this._extent(bar))
					bar.style[this._sizeName()] = "6px";
				used += this._extent(bar);
				for (var k = 0, buttons = [this._parts["cp" + index], this._parts["cn" + index]]; k < 2; k++)
					if (buttons[k] && !buttons[k].offsetHeight)
					{
						buttons[k].style.cssText += ";width:6px;height:20px;margin:4px 0;cursor:pointer;background:#888";
						if (!this._vertical)
							buttons[k].style.cssText += ";width:20px;height:6px;margin:0 4px;float:left";
					}
			}
			if (this._paneValue(index, 5))
				continue;
			if (!this._paneValue(index, 10))
				fill = index;
			else
				used += this._extent(pane);
		}
		if (fill >= 0)
		{
			var rest = total - used;
			for (var j = 0; j < this._panes.length; j++)
			{
				var other = this._panes[j];
				if (other != fill && !this._paneValue(other, 5) && !this._paneValue(other, 10))
					rest -= this._extent(this._parts["p" + other]);
			}
			this._parts["p" + fill].style[this._sizeName()] = Math.max(Math.floor(rest), 0) + "px";
		}
	},

	// The visible panes on the two sides of the bar in element (a bar or one of its buttons).
	_sides: function (element)
	{
		for (var b = 1; b < this._panes.length; b++)
		{
			var bar = this._parts["b" + this._panes[b]];
			if (bar.contains(element))
				return [this._panes[b - 1], this._panes[b], bar];
		}
		return null;
	},

	// The pane's limits in pixels ([min, max]), from its min and max sizes in pixels or percent.
	_limits: function (index)
	{
		var total = this._vertical ? this.get_element().clientWidth : this.get_element().clientHeight;
		var limit = function (value, otherwise)
		{
			if (!value)
				return otherwise;
			var px = Infragistics.Web.UI.LayoutPane.pixels(value);
			return isNaN(px) ? parseFloat(value) * total / 100 : px;
		};
		return [limit(this._paneValue(index, 9), 10), limit(this._paneValue(index, 8), Infinity)];
	},

	_onBarDown: function (evt)
	{
		var sides = this._sides(evt.target);
		if (!sides || !this._enabled || evt.button != 0 || evt.target != sides[2])
			return;
		var first = sides[0], second = sides[1], bar = sides[2];
		if (this._paneValue(first, 5) || this._paneValue(second, 5) || this._paneValue(first, 7) || this._paneValue(second, 7))
			return;
		var values = { firstPaneIndex: first, secondPaneIndex: second };
		if (this._raiseClientEvent("SplitterBarPositionChanging", values).get_cancel())
			return;
		var panes = [this._parts["p" + first], this._parts["p" + second]];
		// sizes in whole pixels, as the server parses them
		var start = [Math.round(this._extent(panes[0])), Math.round(this._extent(panes[1]))];
		var limits = [this._limits(first), this._limits(second)];
		// the bar moves by delta where both panes stay within their limits
		var clamp = function (delta)
		{
			delta = Math.max(delta, limits[0][0] - start[0], start[1] - limits[1][1]);
			return Math.min(delta, limits[0][1] - start[0], start[1] - limits[1][0]);
		};
		var me = this, name = this._sizeName(), moved = 0, css = this._shadowCss;
		var mark = function (on, limit)
		{
			var names = [me._pressedCss, css[0], css[1]];
			for (var n = 0; n < 3; n++)
				if (names[n])
					Sys.UI.DomElement[on && (n < 2 || limit) ? "addCssClass" : "removeCssClass"](bar, names[n]);
		};
		mark(true, false);
		Infragistics.Web.UI.LayoutPane.drag(evt, function (dx, dy)
		{
			var delta = me._vertical ? dx : dy, step = Math.round(clamp(delta));
			// SplitterBarMoving at each step; a handler may cancel the step
			if (me._raiseClientEvent("SplitterBarMoving", { firstPaneIndex: first, secondPaneIndex: second, delta: step }).get_cancel())
				return;
			moved = step;
			mark(true, step != delta);
			panes[0].style[name] = (start[0] + moved) + "px";
			panes[1].style[name] = (start[1] - moved) + "px";
		}, function ()
		{
			mark(false, false);
			if (!moved)
				return;
			// the panes that have a size keep their new one; one without keeps filling
			var sides = [first, second];
			for (var k = 0; k < 2; k++)
				if (me._paneValue(sides[k], 10) || k == 0 && !me._paneValue(second, 10))
					me._state.set_itemValue(0, "" + sides[k], 10, (start[k] + (k == 0 ? moved : -moved)) + "px");
			me._set_value(2, first + ":" + second);
			me._layout();
			me._raiseEventAndPost("SplitterBarPositionChanged", values);
		});
	},

	// A collapse button collapses its pane (cp: the pane before the bar, cn: the one after), or
	// expands it where it is collapsed.
	_onButtonDown: function (evt)
	{
		evt.stopPropagation();
		evt.preventDefault();
		var sides = this._sides(evt.target);
		if (!sides || !this._enabled)
			return;
		var button = evt.target;
		while (button.parentNode != sides[2])
			button = button.parentNode;
		var index = button == this._parts["cp" + sides[1]] ? sides[0] : sides[1];
		this.setCollapsed(index, !this._paneValue(index, 5));
	},

	// Collapses or expands the pane at index: Collapsing / Expanding (a handler may cancel), then
	// Collapsed / Expanded, and a postback naming the action where the flag asks.
	setCollapsed: function (index, collapse)
	{
		var values = { paneIndex: index };
		if (this._raiseClientEvent(collapse ? "Collapsing" : "Expanding", values).get_cancel())
			return;
		var pane = this._parts["p" + index];
		this._state.set_itemValue(0, "" + index, 5, collapse);
		pane.style.display = collapse ? "none" : "";
		pane.style[this._sizeName()] = collapse ? "0px" : (this._paneValue(index, 10) || "");
		this._layout();
		// the buttons of the pane show its new state
		for (var b = 1; b < this._panes.length; b++)
		{
			var buttons = [this._parts["cp" + this._panes[b]], this._parts["cn" + this._panes[b]]];
			var sides = [this._panes[b - 1], this._panes[b]];
			for (var k = 0; k < 2; k++)
				if (buttons[k] && sides[k] == index)
					this._showButton(buttons[k], index, buttons[k].matches(":hover"));
		}
		var done = collapse ? "Collapsed" : "Expanded";
		this._raiseClientEvent(done, values);
		// the server reads the action where the splitter's client id is the event target
		if (this._getPostBackFlag(done) > 0)
			this._postByFlag(this._getPostBackFlag(done), (collapse ? "Collapse:" : "Expand:") + index, this._id);
	}
};

Infragistics.Web.UI.WebSplitter.registerClass("Infragistics.Web.UI.WebSplitter", Infragistics.Web.UI.ControlMain);
