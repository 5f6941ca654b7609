// Client type of the dialog window control (WebDialogWindow), named by its script descriptor.
// The header's close, minimize, maximize and restore buttons change the window state; dragging the
// header moves the window, dragging its right or bottom edge resizes it where the Resizer is
// enabled; a modal window covers the page while it shows. Moves and sizes go to the server as
// positional properties 2 to 5 (left, top, width, height); a changed state as the additional
// state "new,old,left,top,x,x,1".
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.WebDialogWindow = function (element)
{
	Infragistics.Web.UI.WebDialogWindow.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebDialogWindow.prototype =
{
	_initializeControl: function ()
	{
		var element = this.get_element(), LayoutPane = Infragistics.Web.UI.LayoutPane;
		this._objects = LayoutPane.parts(element, "obj");
		this._parts = LayoutPane.parts(element, "mkr");
		this._renderedState = this.get_windowState();
		if (this._objects.header)
			$addHandler(this._objects.header, "mousedown", Function.createDelegate(this, this._onHeaderDown));
		var buttons = { Close: this._onClose, Minimize: this._onMinimize, Maximize: this._onMaximize };
		for (var name in buttons)
		{
			if (!this._parts[name])
				continue;
			$addHandler(this._parts[name], "click", Function.createDelegate(this, buttons[name]));
			$addHandler(this._parts[name], "mousedown", function (evt) { evt.stopPropagation(); });
		}
		// "rp": the resizer's settings as "id|value" pairs; 3 to 6 are min width, min height,
		// max width and max height
		var rp = this._get_clientOnlyValue("rp");
		if (rp)
		{
			var pairs = rp.split("|"), limits = {}, keys = { 3: "minWidth", 4: "minHeight", 5: "maxWidth", 6: "maxHeight" };
			for (var i = 0; i + 1 < pairs.length; i += 2)
				if (keys[pairs[i]])
					limits[keys[pairs[i]]] = parseInt(pairs[i + 1], 10);
			this._resizer = new Infragistics.Web.UI.ResizeBehavior(element, limits, this);
		}
		if (this._get_value(9))
		{
			var cover = this._cover = document.createElement("div");
			cover.className = this._get_clientOnlyValue("mbc") || "";
			var z = parseInt(window.getComputedStyle(element).zIndex, 10);
			if (isNaN(z))
				element.style.zIndex = z = 10001;
			cover.style.cssText = "position:fixed;left:0px;top:0px;width:100%;height:100%;z-index:" + (z - 1);
			element.parentNode.insertBefore(cover, element);
		}
		this._applyState();
	},

	_clearTransactions: function ()
	{
		Infragistics.Web.UI.WebDialogWindow.callBaseMethod(this, "_clearTransactions");
		this._renderedState = this.get_windowState();
	},

	// 0 normal, 1 minimized, 2 maximized, 3 hidden.
	get_windowState: function ()
	{
		var state = this._get_value(1);
		return state === null ? 0 : state;
	},

	// Changes the window state: WindowStateChanging (a handler may cancel), the window laid out,
	// then WindowStateChanged and a postback where its flag asks.
	set_windowState: function (state)
	{
		var old = this.get_windowState();
		if (state == old)
			return;
		var values = { newWindowState: state, oldWindowState: old };
		if (this._raiseClientEvent("WindowStateChanging", values).get_cancel())
			return;
		// the server takes the state from the additional state, not from a transaction
		this._state.positional[1] = state;
		this._applyState();
		this._raiseEventAndPost("WindowStateChanged", values);
	},

	_onClose: function ()
	{
		this.set_windowState(3);
	},

	_onMinimize: function ()
	{
		this.set_windowState(this.get_windowState() == 1 ? 0 : 1);
	},

	_onMaximize: function ()
	{
		this.set_windowState(this.get_windowState() == 2 ? 0 : 2);
	},

	// Shows the window as its state asks; a minimized or maximized window's button shows the
	// restore image.
	_applyState: function ()
	{
		var element = this.get_element(), style = element.style, state = this.get_windowState();
		var body = this._objects.body, header = this._state.objects[0];
		style.display = state == 3 ? "none" : "";
		if (this._cover)
			this._cover.style.display = state == 3 ? "none" : "";
		if (body)
		{
			body.style.display = state == 1 ? "none" : "";
			body.style.visibility = state == 1 ? "hidden" : "";
		}
		style.left = state == 2 ? "0px" : this._get_value(2) || style.left;
		style.top = state == 2 ? "0px" : this._get_value(3) || style.top;
		if (state == 2)
		{
			style.width = document.documentElement.clientWidth + "px";
			style.height = document.documentElement.clientHeight + "px";
		}
		else if (state == 1)
		{
			style.width = ((header && header.get_value(3)) || 100) + "px";
			style.height = "auto";
		}
		else
		{
			style.width = this._get_value(4) || "";
			style.height = this._get_value(5) || "";
		}
		var buttons = header ? header.objects : [];
		this._showButton(this._parts.Maximize, buttons[1], state == 2);
		this._showButton(this._parts.Minimize, buttons[2], state == 1);
	},

	_showButton: function (image, button, restore)
	{
		if (!image || !button)
			return;
		var values = button.clientOnly;
		if (values[restore ? "r" : "i"])
			image.src = values[restore ? "r" : "i"];
		if (values[restore ? "ra" : "a"])
			image.alt = values[restore ? "ra" : "a"];
	},

	// Dragging the header moves a window that is movable and not maximized: Moving at each step
	// (a handler may cancel it), Moved at the end.
	_onHeaderDown: function (evt)
	{
		var state = this.get_windowState();
		if (evt.button != 0 || !Infragistics.Web.UI.LayoutPane.flag(this._get_value(7), true) || state == 2 || this._resizer && this._resizer._edgesAt(evt))
			return;
		var me = this, style = this.get_element().style, px = Infragistics.Web.UI.LayoutPane.pixels;
		var left = px(style.left) || this.get_element().offsetLeft, top = px(style.top) || this.get_element().offsetTop;
		var x = left, y = top;
		Infragistics.Web.UI.LayoutPane.drag(evt, function (dx, dy)
		{
			if (me._raiseClientEvent("Moving", { left: left + dx, top: top + dy }).get_cancel())
				return;
			x = left + dx;
			y = top + dy;
			style.left = x + "px";
			style.top = y + "px";
		}, function ()
		{
			if (x == left && y == top)
				return;
			me._set_value(2, x + "px");
			me._set_value(3, y + "px");
			me._raiseEventAndPost("Moved", { left: x, top: y, oldLeft: left, oldTop: top });
		});
	},

	// The resizer's questions (see ResizeBehavior): only a window in its normal state resizes.
	canResize: function ()
	{
		return this.get_windowState() == 0;
	},

	onResizing: function (width, height)
	{
		return !this._raiseClientEvent("Resizing", { width: width, height: height }).get_cancel();
	},

	onResized: function (width, height)
	{
		this._set_value(4, width + "px");
		this._set_value(5, height + "px");
		this._raiseEventAndPost("Resized", { width: width, height: height });
	},

	// A state changed since the page was rendered goes to the server as
	// "new,old,left,top,x,x,1"; an unchanged one not at all.
	_getAdditionalState: function ()
	{
		var state = this.get_windowState();
		if (state == this._renderedState)
			return null;
		return [state, this._renderedState, this._get_value(2) || "", this._get_value(3) || "", "x", "x", 1].join(",");
	}
};

Infragistics.Web.UI.WebDialogWindow.registerClass("Infragistics.Web.UI.WebDialogWindow", Infragistics.Web.UI.ControlMain);
