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
		// "ub": the window is a child of the page's body (not inside an update panel)
		if (this._get_clientOnlyValue("ub"))
			document.body.appendChild(element);
		var header = this._objects.header;
		if (header)
		{
			$addHandler(header, "mousedown", Function.createDelegate(this, this._onHeaderDown));
			this._headerEvents(header);
		}
		// a disabled window (the Enabled flag of positional property 0 set off) neither moves nor
		// changes its state by its buttons
		this._enabled = !(this._get_value(0) & 8);
		var buttons = { Close: this._onClose, Minimize: this._onMinimize, Maximize: this._onMaximize };
		for (var name in buttons)
		{
			if (!this._parts[name] || !this._enabled)
				continue;
			$addHandler(this._parts[name], "click", Function.createDelegate(this, buttons[name]));
			$addHandler(this._parts[name], "mousedown", function (evt) { evt.stopPropagation(); });
		}
		// the header's buttons in the order of the header's objects: close, maximize, minimize
		var objects = this._state.objects[0] ? this._state.objects[0].objects : [];
		this._buttonImages(this._parts.Close, objects[0]);
		this._buttonImages(this._parts.Maximize, objects[1]);
		this._buttonImages(this._parts.Minimize, objects[2]);
		// "rp": the resizer's settings as "id|value" pairs: 0 its class, 1 its image, 3 to 6 min
		// width, min height, max width and max height, 12 its tooltip
		var rp = this._get_clientOnlyValue("rp");
		if (rp)
		{
			var pairs = rp.split("|"), limits = {}, settings = {}, keys = { 3: "minWidth", 4: "minHeight", 5: "maxWidth", 6: "maxHeight" };
			for (var i = 0; i + 1 < pairs.length; i += 2)
			{
				settings[pairs[i]] = pairs[i + 1].replace(/&pipe;/g, "|");
				if (keys[pairs[i]])
					limits[keys[pairs[i]]] = parseInt(pairs[i + 1], 10);
			}
			// the resizing handle in the window's corner
			var handle = null;
			if (settings[0] || settings[1])
			{
				handle = this._handle = document.createElement(settings[1] ? "img" : "div");
				handle.className = settings[0] || "";
				if (settings[1])
					handle.src = settings[1];
				if (settings[12])
					handle.title = handle.alt = settings[12];
				element.appendChild(handle);
			}
			this._resizer = new Infragistics.Web.UI.ResizeBehavior(element, limits, this, handle);
		}
		if (this._get_value(9))
		{
			var cover = this._cover = document.createElement("div");
			// "buts" names the modal background's class too, after the marker "7"
			var buts = this._get_clientOnlyValue("buts") || "";
			cover.className = this._get_clientOnlyValue("mbc") || (buts.charAt(0) == "7" ? buts.substr(1).replace(/&nbsp;/g, " ") : "");
			var z = parseInt(window.getComputedStyle(element).zIndex, 10);
			if (isNaN(z))
				element.style.zIndex = z = 10001;
			cover.style.cssText = "position:fixed;left:0px;top:0px;width:100%;height:100%;z-index:" + (z - 1);
			element.parentNode.insertBefore(cover, element);
			// without "mh" the tab key stays among the controls of a modal window
			if (!this._get_clientOnlyValue("mh"))
			{
				document.addEventListener("focus", Function.createDelegate(this, this._onPageFocus), true);
				// focus that moves into a frame raises no focus event in the page, only its blur;
				// the frame is focused once the blur is over
				window.addEventListener("blur", Function.createDelegate(this, function ()
				{
					window.setTimeout(Function.createDelegate(this, function () { this._onPageFocus({ target: document.activeElement }); }), 0);
				}));
				// so does focus that leaves the window's own frame (watched at each page of the
				// page's origin that it loads) for another frame, while the page still names the
				// own frame as its active element
				var frame = element.getElementsByTagName("iframe")[0], frameBlur = Function.createDelegate(this, function ()
				{
					window.setTimeout(Function.createDelegate(this, function ()
					{
						if (!frame.contentDocument.hasFocus())
							this._onPageFocus({ target: document.activeElement == frame ? document.body : document.activeElement });
					}), 0);
				});
				var watch = function () { if (frame.contentDocument) frame.contentWindow.addEventListener("blur", frameBlur); };
				if (frame)
				{
					watch();
					frame.addEventListener("load", watch);
				}
			}
		}
		this._zIndex = element.style.zIndex;
		// MaintainLocationOnScroll: the window keeps its place in the view while the page scrolls
		this._position = this._get_value(8) ? "fixed" : element.style.position;
		this._applyState();
		// a centered window (InitialLocation) shows in the middle of the view
		if (this._get_value(6) == 1)
			this._center();
	},

	// Moves the window to the middle of the view.
	_center: function ()
	{
		var element = this.get_element(), fixed = this._position == "fixed";
		element.style.left = Math.max(0, (document.documentElement.clientWidth - element.offsetWidth) / 2 + (fixed ? 0 : window.pageXOffset)) + "px";
		element.style.top = Math.max(0, (document.documentElement.clientHeight - element.offsetHeight) / 2 + (fixed ? 0 : window.pageYOffset)) + "px";
	},

	// The header's mouse events: HeaderMouseOver, HeaderMouseOut, HeaderMouseDown and
	// HeaderMouseUp (at the end of a press that began on the header, wherever it ends).
	_headerEvents: function (header)
	{
		var me = this;
		$addHandler(header, "mouseenter", function () { me._raiseClientEvent("HeaderMouseOver"); });
		$addHandler(header, "mouseleave", function () { me._raiseClientEvent("HeaderMouseOut"); });
		$addHandler(header, "mousedown", function ()
		{
			me._raiseClientEvent("HeaderMouseDown");
			var up = function ()
			{
				document.removeEventListener("mouseup", up, true);
				me._raiseClientEvent("HeaderMouseUp");
			};
			document.addEventListener("mouseup", up, true);
		});
	},

	// A header button's hover and pressed images ("h" and "p"; "rh" and "rp" where it shows the
	// restore image).
	_buttonImages: function (image, button)
	{
		if (!image || !button)
			return;
		var values = button.clientOnly;
		var show = function (state)
		{
			var normal = image._restore ? "r" : "i";
			image.src = values[(image._restore ? "r" : "") + state || normal] || values[normal] || image.src;
		};
		$addHandler(image, "mouseenter", function () { show("h"); });
		$addHandler(image, "mouseleave", function () { show(""); });
		$addHandler(image, "mousedown", function () { show("p"); });
		$addHandler(image, "mouseup", function () { show("h"); });
	},

	// A modal window keeps the focus: a control of the page outside it that takes the focus hands
	// it to the window's first control or its frame.
	_onPageFocus: function (evt)
	{
		var element = this.get_element();
		if (this.get_windowState() == 3 || element.contains(evt.target) || evt.target == window || evt.target == document)
			return;
		var first = element.querySelector("input:not([type=hidden]), select, textarea, button, a[href], [tabindex], iframe");
		// a frame takes the focus by its window: focus() does nothing where the page still names it
		// as its active element
		if (first)
			(first.contentWindow || first).focus();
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
		// the server takes the state from the additional state, not from a transaction; the last
		// state (LastState) by a transaction
		this._state.positional[1] = state;
		this._set_value(11, old);
		this._applyState();
		if (old == 3 && this._get_value(6) == 1)
			this._center();
		this._raiseEventAndPost("WindowStateChanged", values);
	},

	_onClose: function ()
	{
		this.set_windowState(3);
	},

	// A minimized window comes back to the state it had before (LastState: maximized or normal).
	_onMinimize: function ()
	{
		this.set_windowState(this.get_windowState() == 1 ? (this._get_value(11) == 2 ? 2 : 0) : 1);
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
		// maximized: the window fills the view, borders included, on top of the other windows
		style.position = state == 2 ? "fixed" : this._position;
		style.zIndex = state == 2 ? this._topZIndex() : this._zIndex;
		if (state == 2)
		{
			style.width = document.documentElement.clientWidth - (element.offsetWidth - element.clientWidth) + "px";
			style.height = document.documentElement.clientHeight - (element.offsetHeight - element.clientHeight) + "px";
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
		if (this._handle)
			this._handle.style.display = state == 0 ? "" : "none";
		this._fitBody();
	},

	// One more than the highest z-index of the page's other windows.
	_topZIndex: function ()
	{
		var controls = Infragistics.Web.UI.ClientStateManager._controls, top = parseInt(this._zIndex, 10) || 0;
		for (var i = 0; i < controls.length; i++)
			if (controls[i] != this && controls[i] instanceof Infragistics.Web.UI.WebDialogWindow)
				top = Math.max(top, parseInt(window.getComputedStyle(controls[i].get_element()).zIndex, 10) || 0);
		return top + 1;
	},

	// The body takes the height that the header leaves, and its content the height that the
	// body's edges leave.
	_fitBody: function ()
	{
		var element = this.get_element(), header = this._objects.header, body = this._objects.body;
		var content = this._parts["16"], area = this._parts["11"], state = this.get_windowState();
		if (!body || !content || !area || state == 1 || state == 3)
			return;
		var table = area.parentNode;
		while (table.tagName != "TABLE")
			table = table.parentNode;
		var others = table.offsetHeight - area.parentNode.offsetHeight;
		var height = element.clientHeight - (header ? header.offsetHeight : 0);
		body.style.height = Math.max(height, 0) + "px";
		content.style.height = Math.max(height - others, 0) + "px";
	},

	_showButton: function (image, button, restore)
	{
		if (!image || !button)
			return;
		image._restore = restore;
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
		if (evt.button != 0 || !this._enabled || !Infragistics.Web.UI.LayoutPane.flag(this._get_value(7), true) || state == 2 || this._resizer && this._resizer._edgesAt(evt))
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

	// The window took a new size while it is resized.
	onSized: function ()
	{
		this._fitBody();
	},

	// ResizerMouseOver and ResizerMouseOut: the mouse comes over the resizer (the resizing edges
	// or handle) or leaves it.
	onResizerHover: function (over)
	{
		this._raiseClientEvent(over ? "ResizerMouseOver" : "ResizerMouseOut");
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
