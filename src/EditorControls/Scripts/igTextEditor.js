// Client types of the text editors (WebTextEditor and the editors derived from it), named by
// their script descriptors. The renderer writes the input readonly; the client takes it over:
// what the user types, spins or picks becomes the editor's value, which goes back to the server
// as the additional client state "<event><flags><value>" (TextEditorRunBot.LoadAdditionalClientState).
// Each kind reads its settings from the "prop1" client-only value that its RenderProps wrote.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.WebTextEditor = function (element)
{
	Infragistics.Web.UI.WebTextEditor.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebTextEditor.prototype =
{
	_initializeControl: function ()
	{
		var element = this.get_element();
		var input = element;
		if (element.tagName != "INPUT" && element.tagName != "TEXTAREA")
			input = $IG.ControlMain._marker(element, 3);
		this._input = input;
		// "prop": the positional settings that TextEditorRunBot.SaveClientProperties wrote
		var prop = (this._get_clientOnlyValue("prop") || "").split(",");
		this._nullable = prop[0] == "1";
		this._flags = parseInt(prop[1], 10) || 0;
		this._validationGroup = prop[2] || "";
		this._maxLength = parseInt(prop[3], 10) || 0;
		this._spinDelta = parseFloat(prop[4]) || 1;
		this._spinOnArrows = prop[5] == "1";
		this._spinOneField = prop[6] == "1";
		this._hideEnterKey = prop[7] == "1";
		this._selectionOnFocus = parseInt(prop[8], 10);
		this._altPlusDigits = prop[9] == "1";
		this._readOnly = prop[11] == "1";
		this._spinWrap = prop[12] == "1";
		// SpeedUpRate (sent with 3 added) and SpinDelay: a spin button held repeats its spin
		this._speedUp = (parseInt(prop[13], 10) || 0) - 3;
		this._spinOnReadOnly = prop[14] == "1";
		this._spinDelay = parseInt(prop[15], 10) || 200;
		this._ensureFocus = prop[16] == "1";
		// CustomButtonHotKeys: key codes with 1000 for Shift, 2000 for Ctrl and 4000 for Alt
		this._hotKeys = (prop[17] || "").split(":");
		this._focusCss = prop[18] || "";
		this._hoverCss = prop[19] || "";
		this._nullCss = prop[20] || "";
		this._innerFocusCss = prop[21] || "";
		this._innerHoverCss = prop[22] || "";
		this._nullText = this._get_clientOnlyValue("nt") || "";
		// ListOfValues: "V1|V2|V3" ("&pipe;" for a "|"), dropped down by the custom button
		this._values = this._get_clientOnlyValue("list");
		this._toolTip = element.getAttribute("title");
		this._event = 0;
		this._invalid = null;
		this._loadProps(this._get_clientOnlyValue("prop1") || "");
		if (!input)
			return;
		if (!this._readOnly && !input.disabled)
			input.readOnly = false;
		$addHandlers(input, {
			focus: this._onFocus, blur: this._onBlur, keydown: this._onKeyDown,
			keypress: this._onKeyPress, keyup: this._onKeyUp, mouseup: this._onMouseUp
		}, this);
		// the mouse over the whole editor (the input, or the table around it and its buttons)
		this._mouse = Function.createDelegate(this, this._onMouse);
		$addHandlers(element, { mousedown: this._mouse, mouseup: this._mouse, mousemove: this._mouse, mouseover: this._mouse, mouseout: this._mouse });
		// the spin buttons and the custom (drop-down) button; "buts": the buttons' hover, pressed,
		// disabled and focus classes, then the hover, pressed and disabled images of each button shown
		this._buttons = [$IG.ControlMain._marker(element, 0), $IG.ControlMain._marker(element, 1), $IG.ControlMain._marker(element, 2)];
		var buts = (this._get_clientOnlyValue("buts") || "").split(","), at = 4;
		this._buttonCss = buts.slice(0, 4);
		for (var b = 0; b < 3; b++)
		{
			if (!this._buttons[b])
				continue;
			this._buttonState(this._buttons[b], buts.slice(at, at + 3), input.disabled);
			at += 3;
		}
		this._spinStop = Function.createDelegate(this, this._stopSpin);
		if (this._buttons[0])
			$addHandler(this._buttons[0], "mousedown", Function.createDelegate(this, function (e) { this._startSpin(e, 1); }));
		if (this._buttons[1])
			$addHandler(this._buttons[1], "mousedown", Function.createDelegate(this, function (e) { this._startSpin(e, -1); }));
		if (this._buttons[2])
			$addHandler(this._buttons[2], "click", Function.createDelegate(this, this._onButtonClick));
		this._showText();
		if (prop[10] == "1")
			input.focus();
	},

	dispose: function ()
	{
		this._stopSpin();
		if (this._list)
			this._toggleList();
		if (this._input)
			$clearHandlers(this._input);
		if (this._mouse)
			$clearHandlers(this.get_element());
		for (var i = 0; this._buttons && i < 3; i++)
			if (this._buttons[i])
				$clearHandlers(this._buttons[i]);
		Infragistics.Web.UI.WebTextEditor.callBaseMethod(this, "dispose");
	},

	// A button's hover and pressed classes and images (the normal image is the one rendered);
	// a disabled editor's buttons show their disabled class and image.
	_buttonState: function (button, images, disabled)
	{
		var img = button.getElementsByTagName("img")[0], normal = img ? img.getAttribute("src") : null, css = this._buttonCss;
		var show = function (state)
		{
			$IG.ControlMain._css(button, css[0], state == 1);
			$IG.ControlMain._css(button, css[1], state == 2);
			if (img && (state == 0 || images[state - 1]))
				img.setAttribute("src", state ? images[state - 1] : normal);
		};
		if (disabled)
		{
			$IG.ControlMain._css(button, css[2], true);
			show(3);
			return;
		}
		$addHandlers(button, {
			mouseover: function () { show(1); },
			mouseout: function (e) { if (!button.contains(e.rawEvent.relatedTarget)) show(0); },
			mousedown: function (e) { if (e.button == 0) show(2); },
			mouseup: function () { show(1); }
		});
	},

	// ---- what each kind overrides ----

	// Reads the editor's value from what RenderProps wrote.
	_loadProps: function (prop1)
	{
		this._value = prop1;
	},

	// The text of a value: while the editor has focus (edit) or without it (display).
	_format: function (value, edit)
	{
		return value == null ? "" : value;
	},

	// The value of a text the user typed (no longer than MaxLength); sets this._invalid where it
	// had to be changed.
	_parse: function (text)
	{
		return this._maxLength > 0 ? text.substr(0, this._maxLength) : text;
	},

	// The value as the server's SetPostValue reads it.
	_postValue: function ()
	{
		return this._value == null ? "" : this._value;
	},

	// Whether a typed character may go into the text; kinds with a mask put it in themselves
	// and return false.
	_acceptChar: function (ch)
	{
		return true;
	},

	// The value a spin of dir (1 up, -1 down) gives, or undefined where the kind does not spin.
	_spinValue: function (value, dir)
	{
		return undefined;
	},

	_isEmpty: function ()
	{
		return this._value == null || this._value === "";
	},

	_same: function (a, b)
	{
		return a === b || (a instanceof Date && b instanceof Date && a.getTime() == b.getTime());
	},

	// ---- value and text ----

	get_value: function ()
	{
		return this._value;
	},

	set_value: function (value)
	{
		this._setValue(value);
		this._showText();
	},

	get_text: function ()
	{
		return this._input ? this._input.value : "";
	},

	// Changes the value as a user gesture does: ValueChanging (a handler may cancel),
	// ValueChanged and TextChanged, and a postback where AutoPostBackFlags.ValueChanged asks.
	_setValue: function (value)
	{
		var old = this._value;
		if (this._same(old, value))
			return false;
		var args = this._raiseClientEvent("ValueChanging", { value: value, oldValue: old });
		if (args.get_cancel())
			return false;
		this._value = args.get_value();
		this._changed = true;
		if (this._invalid)
			this._raiseClientEvent("InvalidValue", { value: this._value, text: this._invalid.text, type: this._invalid.type });
		this._raiseClientEvent("ValueChanged", { value: this._value, oldValue: old });
		this._raiseClientEvent("TextChanged", { text: this._format(this._value, false) });
		if (this._getPostBackFlag("ValueChanged") > 0 || (this._flags & 3) > 0)
			this._post(0);
		return true;
	},

	// Takes what the input holds as the value.
	_commit: function ()
	{
		// a text left as the focus showed it keeps the value (and what its mask does not show)
		if (!this._focused || !this._input || this._input.value == this._focusText)
			return;
		this._invalid = null;
		var value = this._parse(this._input.value);
		// InvalidValue comes with the change, or alone where the value stays
		if (value !== undefined && !this._setValue(value) && this._invalid)
			this._raiseClientEvent("InvalidValue", { value: this._value, text: this._invalid.text, type: this._invalid.type });
	},

	// Shows the value in the input: the edit text with focus, else the display text or NullText.
	_showText: function ()
	{
		var input = this._input;
		if (!input)
			return;
		var text = this._format(this._focused && this._edit ? this._edit : this._value, this._focused);
		var isNull = !this._focused && this._isEmpty() && this._nullText.length > 0;
		if (input.value != (isNull ? this._nullText : text))
			input.value = isNull ? this._nullText : text;
		$IG.ControlMain._css(input, this._nullCss, isNull);
		if (this._toolTip)
		{
			var tip = this._toolTip.replace("{0}", isNull ? "" : text);
			if (tip.length > 0)
				this.get_element().setAttribute("title", tip);
			else
				this.get_element().removeAttribute("title");
		}
	},

	// ---- gestures ----

	_onFocus: function (e)
	{
		this._focused = true;
		this._clicked = true;
		this._focusClasses(true);
		this._showText();
		this._focusText = this._input.value;
		this._select();
		this._raiseClientEvent("Focus", {});
	},

	// FocusCssClass on the editor, InnerFocusCssClass on the cell of the input and
	// ButtonFocusCssClass on the buttons while the editor has focus.
	_focusClasses: function (on)
	{
		var element = this.get_element();
		$IG.ControlMain._css(element, this._focusCss, on);
		if (element != this._input)
			$IG.ControlMain._css(this._input.parentNode, this._innerFocusCss, on);
		for (var i = 0; i < 3; i++)
			$IG.ControlMain._css(this._buttons[i], this._buttonCss[3], on);
	},

	_select: function ()
	{
		var input = this._input, end = input.value.length;
		switch (this._selectionOnFocus)
		{
			case 0: input.setSelectionRange(0, end); break;
			case 1: input.setSelectionRange(0, 0); break;
			case 2: input.setSelectionRange(end, end); break;
		}
	},

	// The mouse over the editor: MouseDown (a handler may cancel), MouseUp, MouseMove and MouseOut
	// as the mouse leaves the editor; HoverCssClass (and InnerHoverCssClass on the cell of the
	// input) while it is over it.
	_onMouse: function (e)
	{
		var element = this.get_element(), inner = element != this._input ? this._input.parentNode : null;
		var name = { mousedown: "MouseDown", mouseup: "MouseUp", mousemove: "MouseMove" }[e.type];
		if (e.type == "mouseover" || e.type == "mouseout")
		{
			var related = e.rawEvent.relatedTarget;
			if (related && element.contains(related))
				return;
			var over = e.type == "mouseover";
			$IG.ControlMain._css(element, this._hoverCss, over);
			$IG.ControlMain._css(inner, this._innerHoverCss, over);
			if (over)
				return;
			name = "MouseOut";
		}
		var args = this._raiseClientEvent(name, { browserEvent: e, button: e.button });
		if (args.get_cancel())
			e.preventDefault();
	},

	// A click that focused the editor keeps the selection that the focus made.
	_onMouseUp: function (e)
	{
		if (this._clicked && this._selectionOnFocus < 3)
			e.preventDefault();
		this._clicked = false;
	},

	_onBlur: function (e)
	{
		this._commit();
		this._focused = this._clicked = false;
		this._focusClasses(false);
		this._showText();
		this._raiseClientEvent("Blur", {});
	},

	_onKeyDown: function (e)
	{
		this._clicked = false;
		var key = e.keyCode;
		// EnableAltPlusDigits off: the character that Alt and the keypad's digits type is refused
		if (!this._altPlusDigits && key != 18)
			this._altDigits = e.altKey && key >= 96 && key <= 105;
		if (this._raiseClientEvent("KeyDown", { keyCode: key }).get_cancel())
		{
			e.preventDefault();
			return;
		}
		// CustomButtonHotKeys do what the custom button does
		var code = key + (e.shiftKey ? 1000 : 0) + (e.ctrlKey ? 2000 : 0) + (e.altKey ? 4000 : 0);
		if (this._buttons[2] && this._hotKeys.indexOf(String(code)) >= 0)
		{
			e.preventDefault();
			this._onButtonClick(e);
			return;
		}
		if (key == 13)
		{
			// AutoPostBackFlags.EnterKeyDown: the postback tells the server of the key, also
			// where the value's own postback goes first
			var enter = ((this._flags >> 2) & 3) > 0;
			if (enter)
				this._event = 1;
			this._commit();
			if (enter)
				this._post(1);
			if (!this._posted)
				this._event = 0;
			if (this._hideEnterKey || this._posted)
				e.preventDefault();
		}
		else if ((key == 38 || key == 40) && this._spinOnArrows && !e.altKey)
		{
			if (this._spin(key == 38 ? 1 : -1))
				e.preventDefault();
		}
		else if (key == 8 || key == 46)
		{
			if (this._deleteKey && !this._readOnly)
			{
				e.preventDefault();
				this._deleteKey(key == 8);
			}
		}
	},

	_onKeyUp: function (e)
	{
		this._raiseClientEvent("KeyUp", { keyCode: e.keyCode });
	},

	_onKeyPress: function (e)
	{
		var raw = e.rawEvent, ch = raw.key;
		if (!ch || ch.length != 1 || raw.ctrlKey || raw.metaKey || this._readOnly)
			return;
		if (this._altDigits)
		{
			this._altDigits = false;
			e.preventDefault();
			return;
		}
		if (this._raiseClientEvent("KeyPress", { keyCode: ch.charCodeAt(0) }).get_cancel() || !this._acceptChar(ch))
			e.preventDefault();
	},

	// Steps the value by the spin delta (up 1, down -1); returns whether the kind spins.
	_spin: function (dir)
	{
		if (this._readOnly && !this._spinOnReadOnly)
			return false;
		this._commit();
		this._invalid = null;
		var value = this._spinValue(this._value, dir);
		if (value === undefined)
			return false;
		if (this._raiseClientEvent("Spin", { delta: dir * this._spinDelta, value: value }).get_cancel())
			return true;
		this._setValue(value);
		this._showText();
		if (this._focused)
		{
			this._focusText = this._input.value;
			this._select();
		}
		return true;
	},

	// A spin button pressed spins at once, and again after SpinDelay while it is held, each
	// repeat sooner (later for a negative SpeedUpRate); EnsureFocus keeps the focus in the input.
	_startSpin: function (e, dir)
	{
		if (e.button != 0)
			return;
		if (this._ensureFocus)
		{
			e.preventDefault();
			this._input.focus();
		}
		this._stopSpin();
		if (!this._spin(dir))
			return;
		var delay = this._spinDelay, repeat = Function.createDelegate(this, function ()
		{
			if (this._posted || !this._spin(dir))
				return;
			delay = Math.max(delay * 10 / (10 + this._speedUp), 10);
			this._spinTimer = window.setTimeout(repeat, delay);
		});
		this._spinTimer = window.setTimeout(repeat, delay);
		this._spinButton = this._buttons[dir > 0 ? 0 : 1];
		$addHandler(document, "mouseup", this._spinStop);
		$addHandler(this._spinButton, "mouseout", this._spinStop);
	},

	// The button released, or left by the mouse.
	_stopSpin: function (e)
	{
		if (!this._spinButton || (e && e.type == "mouseout" && this._spinButton.contains(e.rawEvent.relatedTarget)))
			return;
		window.clearTimeout(this._spinTimer);
		$removeHandler(document, "mouseup", this._spinStop);
		$removeHandler(this._spinButton, "mouseout", this._spinStop);
		this._spinButton = null;
	},

	_onButtonClick: function (e)
	{
		if (this._raiseClientEvent("CustomButtonClick", {}).get_cancel())
			return;
		if (this._values)
			this._toggleList();
		if (this._getPostBackFlag("CustomButtonClick") > 0 || ((this._flags >> 4) & 3) > 0)
		{
			this._commit();
			this._post(2);
		}
	},

	// The list of values under the editor: a click on a value makes it the editor's value, a
	// click elsewhere closes the list.
	_toggleList: function ()
	{
		var list = this._list;
		if (list)
		{
			$removeHandler(document, "mousedown", this._listOutside);
			$clearHandlers(list);
			list.parentNode.removeChild(list);
			this._list = null;
			return;
		}
		var box = this.get_element().getBoundingClientRect(), values = this._values.split("|");
		list = this._list = document.createElement("div");
		list.style.cssText = "position:absolute;z-index:10000;background:#fff;border:1px solid #999;cursor:pointer";
		list.style.left = box.left + window.pageXOffset + "px";
		list.style.top = box.bottom + window.pageYOffset + "px";
		list.style.minWidth = box.width + "px";
		for (var i = 0; i < values.length; i++)
		{
			var item = document.createElement("div");
			item.appendChild(document.createTextNode(values[i].replace(/&pipe;/g, "|")));
			list.appendChild(item);
		}
		document.body.appendChild(list);
		$addHandler(list, "mousedown", Function.createDelegate(this, function (e)
		{
			var text = e.target != list ? e.target.textContent : null;
			e.preventDefault();
			this._toggleList();
			if (text == null)
				return;
			this._invalid = null;
			var value = this._parse(text);
			if (value !== undefined)
				this._setValue(value);
			this._showText();
			if (this._focused)
				this._focusText = this._input.value;
		}));
		this._listOutside = this._listOutside || Function.createDelegate(this, function (e)
		{
			if (this._list && !this._list.contains(e.target) && !this._buttons[2].contains(e.target))
				this._toggleList();
		});
		$addHandler(document, "mousedown", this._listOutside);
	},

	// A postback for the server's event: 0 value changed, 1 Enter key, 2 custom button.
	_post: function (event)
	{
		if (this._posted || ((this._flags & 64) && typeof Page_ClientValidate == "function" && !Page_ClientValidate(this._validationGroup)))
			return;
		if (event)
			this._event = event;
		// one postback per gesture
		this._posted = true;
		window.setTimeout(Function.createDelegate(this, function () { this._posted = false; this._event = 0; }), 0);
		this._postByFlag(Math.max(this._getPostBackFlag(["ValueChanged", "", "CustomButtonClick"][this._event]), (this._flags >> (2 * this._event)) & 3) || 1);
	},

	// "<event><flags><value>": event 1 Enter key, 2 custom button; flag 4 the editor had focus.
	// An editor that the user did not change posts nothing: the server keeps its value.
	_getAdditionalState: function ()
	{
		if (this._focused && this._input.value != this._focusText)
		{
			var value = this._parse(this._input.value);
			if (value !== undefined && !this._same(value, this._value))
			{
				this._value = value;
				this._changed = true;
			}
		}
		if (!this._changed && !this._event && !this._invalid && !this._focused)
			return null;
		return "" + this._event + (this._focused ? 4 : 0) + this._postValue();
	}
};

Infragistics.Web.UI.WebTextEditor.registerClass("Infragistics.Web.UI.WebTextEditor", Infragistics.Web.UI.ControlMain);

// ---- mask editor ----

Infragistics.Web.UI.WebMaskEditor = function (element)
{
	Infragistics.Web.UI.WebMaskEditor.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebMaskEditor.prototype =
{
	// prop1: [raw text with "~^+=" for an empty position, InputMask, prompt char + pad char +
	// empty char + data mode + (1 - DisplayMode) + ShowMaskOnFocus flag (4 = off) + "0"].
	_loadProps: function (prop1)
	{
		var props = JSON.parse(prop1);
		var chars = props[2] || "_  1000";
		this._prompt = chars.charAt(0);
		this._pad = chars.charAt(1);
		this._blankWhenEmpty = chars.charAt(4) == "0";
		// ShowMaskOnFocus off: an empty editor shows no mask while it has focus
		this._maskOnFocus = chars.charAt(5) != "4";
		this._parseMask(props[1] || "");
		var raw = (props[0] || "").split("~^+=").join("\u0001");
		var value = [];
		for (var i = 0, j = 0; i < this._mask.length; i++)
		{
			var flag = this._mask[i];
			value.push(typeof flag == "number" ? (j < raw.length && raw.charAt(j) != "\u0001" ? raw.charAt(j) : null) : flag);
			if (typeof flag == "number")
				j++;
		}
		this._value = value;
	},

	// The mask as positions: a number is an editable position's flag (as the server's
	// WebMaskEditor.Flag gives it), a string a literal.
	_parseMask: function (mask)
	{
		var codes = { "&": 1, "C": 2, "A": 7, "a": 8, "L": 13, "?": 14, "0": 19, "9": 20, "#": 21 };
		var positions = [], upLow = 0;
		for (var i = 0; i < mask.length; i++)
		{
			var c = mask.charAt(i);
			if (c == ">" || c == "<")
			{
				var mode = c == ">" ? 1 : 2;
				upLow = upLow == mode ? 0 : mode;
			}
			else if (codes[c])
				positions.push(codes[c] < 19 ? codes[c] + upLow * 2 : codes[c]);
			else if (c == "\\" && i + 1 < mask.length && (codes[mask.charAt(i + 1)] || mask.charAt(i + 1) == ">" || mask.charAt(i + 1) == "<"))
				positions.push(mask.charAt(++i));
			else
				positions.push(c);
		}
		this._mask = positions;
	},

	// The character that a position with flag takes for ch, or null (WebMaskEditor.FilterChar).
	_filter: function (flag, ch)
	{
		var group = Math.floor((flag - 1) / 6);
		var letter = ch.toLowerCase() != ch.toUpperCase(), digit = ch >= "0" && ch <= "9";
		if (group == 1 && !letter)
			return digit ? ch : null;
		if (group == 2 && !letter)
			return null;
		if (group >= 3)
			return digit || (flag == 21 && (ch == "-" || ch == "+")) ? ch : null;
		switch (Math.floor((flag - 1) / 2) % 3)
		{
			case 1: return ch.toUpperCase();
			case 2: return ch.toLowerCase();
		}
		return ch;
	},

	_format: function (value, edit)
	{
		var text = "", any = false;
		for (var i = 0; i < value.length; i++)
		{
			var isSlot = typeof this._mask[i] == "number";
			if (isSlot && value[i] != null)
				any = true;
			text += value[i] != null ? value[i] : (edit ? this._prompt : this._pad);
		}
		return !any && (edit ? !this._maskOnFocus : this._blankWhenEmpty) ? "" : text;
	},

	_isEmpty: function ()
	{
		for (var i = 0; i < this._value.length; i++)
			if (typeof this._mask[i] == "number" && this._value[i] != null)
				return false;
		return true;
	},

	_same: function (a, b)
	{
		return a.join("\u0002") == b.join("\u0002");
	},

	// While focused, the typed positions are kept in this._edit; they become the value when the
	// editor loses focus.
	_onFocus: function (e)
	{
		this._edit = this._value.slice(0);
		Infragistics.Web.UI.WebTextEditor.prototype._onFocus.call(this, e);
	},

	// The positions typed; a required position (an odd flag but '#') left empty makes it invalid,
	// as WebMaskEditor.IsRequiredMaskFilled finds it.
	_parse: function (text)
	{
		var value = this._edit ? this._edit.slice(0) : this._value;
		for (var i = 0; i < value.length; i++)
			if (value[i] == null && this._mask[i] % 2 == 1 && this._mask[i] != 21)
			{
				this._invalid = { text: text, type: 0 };
				break;
			}
		return value;
	},

	_onBlur: function (e)
	{
		Infragistics.Web.UI.WebTextEditor.prototype._onBlur.call(this, e);
		this._edit = null;
	},

	// The whole text with its literals, an empty position as a character below the mask's flags,
	// as WebMaskEditor.SetTxt reads it.
	_postValue: function ()
	{
		var text = "";
		for (var i = 0; i < this._value.length; i++)
			text += this._value[i] != null ? this._value[i] : "\u0001";
		return text;
	},

	// A typed character goes into the next position that takes it.
	_acceptChar: function (ch)
	{
		var input = this._input, start = input.selectionStart, end = input.selectionEnd;
		var value = this._edit.slice(0), mask = this._mask;
		for (var i = start; i < end && i < mask.length; i++)
			if (typeof mask[i] == "number")
				value[i] = null;
		var pos = start;
		while (pos < mask.length)
		{
			if (typeof mask[pos] == "number")
			{
				var taken = this._filter(mask[pos], ch);
				if (taken != null)
				{
					value[pos++] = taken;
					break;
				}
				return false;
			}
			if (mask[pos] == ch)
			{
				pos++;
				break;
			}
			pos++;
		}
		if (pos > mask.length)
			return false;
		this._edit = value;
		this._showText();
		while (pos < mask.length && typeof mask[pos] != "number")
			pos++;
		input.setSelectionRange(pos, pos);
		return false;
	},

	// Backspace (back) or Delete empties the positions selected, or the one before / after the caret.
	_deleteKey: function (back)
	{
		var input = this._input, start = input.selectionStart, end = input.selectionEnd;
		var value = this._edit.slice(0), mask = this._mask;
		if (start == end)
		{
			if (back)
			{
				while (start > 0 && typeof mask[start - 1] != "number")
					start--;
				if (start == 0)
					return;
				start--;
			}
			else
				while (start < mask.length && typeof mask[start] != "number")
					start++;
			end = start + 1;
		}
		for (var i = start; i < end && i < mask.length; i++)
			if (typeof mask[i] == "number")
				value[i] = null;
		this._edit = value;
		this._showText();
		input.setSelectionRange(start, start);
	},

	_select: function ()
	{
		var pos = 0;
		while (pos < this._mask.length && (typeof this._mask[pos] != "number" || this._edit[pos] != null))
			pos++;
		if (pos == this._mask.length || this._selectionOnFocus == 0)
			Infragistics.Web.UI.WebTextEditor.prototype._select.call(this);
		else
			this._input.setSelectionRange(pos, pos);
	}
};

Infragistics.Web.UI.WebMaskEditor.registerClass("Infragistics.Web.UI.WebMaskEditor", Infragistics.Web.UI.WebTextEditor);

// ---- numeric, currency and percent editors ----

Infragistics.Web.UI.WebNumericEditor = function (element)
{
	Infragistics.Web.UI.WebNumericEditor.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebNumericEditor.prototype =
{
	// prop1 (WebNumericEditor.RenderProps): [text, decimal separators, group separator, minus,
	// symbol, positive pattern, negative pattern, data mode, max decimals, min decimals, display
	// factor, min (1,value or 0), max (1,value or 0), NaN value (1,value or 0), negative css,
	// group sizes...]. The value is the number on the display scale (ValueText).
	_loadProps: function (prop1)
	{
		var p = JSON.parse(prop1), i = 11;
		this._decimal = p[1].charAt(0);
		this._decimal2 = p[1].charAt(1) || this._decimal;
		this._group = p[2];
		this._minus = p[3] || "-";
		this._symbol = p[4];
		this._positive = p[5];
		this._negative = p[6];
		this._maxDecimals = p[8];
		this._minDecimals = p[9];
		this._min = this._max = null;
		if (p[i++] == 1)
			this._min = p[i++];
		if (p[i++] == 1)
			this._max = p[i++];
		if (p[i++] == 1)
			i++;
		this._negativeCss = p[i++] || "";
		this._groups = p.slice(i);
		this._invalid = null;
		// a value that the server shows with more decimals than the client may type keeps them
		var shown = p[0].split(this._decimal)[1] || "";
		this._digits = Math.max(this._maxDecimals, shown.replace(/[^0-9]/g, "").length);
		this._value = this._toNumber(p[0]);
	},

	// The number in a text, or null where it has no digits.
	_toNumber: function (text)
	{
		text = (text || "").split(this._symbol || "\u0000").join("");
		var negative = text.indexOf(this._minus) >= 0 || (text.indexOf("(") >= 0 && text.indexOf(")") >= 0);
		var digits = "", dot = false;
		for (var i = 0; i < text.length; i++)
		{
			var ch = text.charAt(i);
			if (ch >= "0" && ch <= "9")
				digits += ch;
			else if (ch != this._decimal && ch == this._group)
				continue;
			else if (!dot && (ch == this._decimal || ch == this._decimal2))
			{
				digits += ".";
				dot = true;
			}
		}
		if (!/[0-9]/.test(digits))
			return null;
		var value = parseFloat(digits);
		return negative ? -value : value;
	},

	_round: function (value)
	{
		var f = Math.pow(10, this._digits);
		return Math.round(value * f) / f;
	},

	_format: function (value, edit)
	{
		if (value == null)
			return "";
		var fixed = Math.abs(this._round(value)).toFixed(this._digits);
		var parts = fixed.split("."), fraction = parts[1] || "";
		while (fraction.length > this._minDecimals && fraction.charAt(fraction.length - 1) == "0")
			fraction = fraction.substr(0, fraction.length - 1);
		var whole = parts[0];
		if (edit)
			return (value < 0 ? this._minus : "") + whole + (fraction ? this._decimal + fraction : "");
		// group the whole part from the right by the culture's group sizes
		var grouped = "", g = 0, size = this._groups[0] || 0;
		while (size > 0 && whole.length > size)
		{
			grouped = this._group + whole.substr(whole.length - size) + grouped;
			whole = whole.substr(0, whole.length - size);
			if (g + 1 < this._groups.length && this._groups[g + 1] > 0)
				size = this._groups[++g];
		}
		var number = whole + grouped + (fraction ? this._decimal + fraction : "");
		var pattern = value < 0 ? this._negative : this._positive;
		return pattern.replace("n", "\u0000").replace("$", this._symbol).replace("\u0000", number);
	},

	_showText: function ()
	{
		Infragistics.Web.UI.WebTextEditor.prototype._showText.call(this);
		$IG.ControlMain._css(this._input, this._negativeCss, this._value != null && this._value < 0);
	},

	// The number typed, kept within MinValue and MaxValue (a MinMaxLimit refusal is reported).
	_parse: function (text)
	{
		var value = this._toNumber(text);
		if (value == null)
			return this._nullable || text.length == 0 ? null : this._value;
		return this._limit(this._round(value), text);
	},

	_limit: function (value, text)
	{
		var limit = value;
		if (this._min != null && value < this._min)
			limit = this._min;
		if (this._max != null && value > this._max)
			limit = this._max;
		if (limit != value)
			this._invalid = { text: text, type: 1 };
		return limit;
	},

	_spinValue: function (value, dir)
	{
		var start = value == null ? (this._min != null && this._min > 0 ? this._min : 0) : value;
		var next = this._round(start + dir * this._spinDelta);
		if (this._spinWrap && this._min != null && this._max != null)
		{
			if (next > this._max)
				return this._min;
			if (next < this._min)
				return this._max;
		}
		if (this._min != null && next < this._min)
			next = this._min;
		if (this._max != null && next > this._max)
			next = this._max;
		return next;
	},

	// Digits, one decimal separator where decimals are allowed, and the minus where the range
	// has negative numbers.
	_acceptChar: function (ch)
	{
		if (ch >= "0" && ch <= "9")
			return true;
		var input = this._input, text = input.value;
		var rest = text.substr(0, input.selectionStart) + text.substr(input.selectionEnd);
		if ((ch == this._decimal || ch == this._decimal2) && this._maxDecimals > 0 && rest.indexOf(this._decimal) < 0)
		{
			// the thread culture's separator is typed as the editor's own
			if (ch == this._decimal)
				return true;
			var caret = input.selectionStart + 1;
			input.value = text.substr(0, input.selectionStart) + this._decimal + text.substr(input.selectionEnd);
			input.setSelectionRange(caret, caret);
		}
		if (ch == this._minus || ch == "-")
		{
			// the minus starts a number typed over the selection, else turns the sign over
			if (this._min == null || this._min < 0)
			{
				if (input.selectionStart == 0 && rest.indexOf(this._minus) < 0 && (input.selectionEnd > 0 || text.length == 0))
					return true;
				var negative = text.indexOf(this._minus) < 0;
				input.value = negative ? this._minus + text : text.split(this._minus).join("");
				input.setSelectionRange(input.value.length, input.value.length);
			}
		}
		return false;
	},

	// ValueText, and "<value>\u001E<text typed>\u001E<InvalidValueType>" after a refusal.
	_postValue: function ()
	{
		var text = this._value == null ? "" : String(this._value);
		if (this._invalid)
			text += "\u001E" + this._invalid.text + "\u001E" + this._invalid.type;
		return text;
	}
};

Infragistics.Web.UI.WebNumericEditor.registerClass("Infragistics.Web.UI.WebNumericEditor", Infragistics.Web.UI.WebTextEditor);

Infragistics.Web.UI.WebCurrencyEditor = function (element)
{
	Infragistics.Web.UI.WebCurrencyEditor.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebCurrencyEditor.registerClass("Infragistics.Web.UI.WebCurrencyEditor", Infragistics.Web.UI.WebNumericEditor);

Infragistics.Web.UI.WebPercentEditor = function (element)
{
	Infragistics.Web.UI.WebPercentEditor.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebPercentEditor.registerClass("Infragistics.Web.UI.WebPercentEditor", Infragistics.Web.UI.WebNumericEditor);

// ---- date-time editor ----

Infragistics.Web.UI.WebDateTimeEditor = function (element)
{
	Infragistics.Web.UI.WebDateTimeEditor.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebDateTimeEditor.prototype =
{
	// prop1 (WebDateTimeEditor.RenderProps): ["date,min,max" as y-m-d-h-m-s-ms with 0-based
	// months, edit mask, prompt + "  " + data mode + min fields + behavior + calendar flags,
	// display mask, century threshold, year offset, calendar ID, "am,pm,12 months,7 days"].
	// A mask holds field codes as two digits and literals as characters ("\" escapes one).
	_loadProps: function (prop1)
	{
		var p = JSON.parse(prop1);
		var dates = (p[0] || "").split(",");
		this._value = $IG.WebDateTimeEditor._date(dates[0]);
		this._minDate = $IG.WebDateTimeEditor._date(dates[1]);
		this._maxDate = $IG.WebDateTimeEditor._date(dates[2]);
		this._editMask = this._decodeMask(p[1] || "");
		var flags = p[2] || "";
		this._prompt = flags.charAt(0);
		this._dataMode = parseInt(flags.charAt(3), 10) || 0;
		// MinimumNumberOfValidFields, 0 sent as 9
		this._minFields = parseInt(flags.charAt(4), 10) % 9 || 0;
		this._useLastGood = (parseInt(flags.charAt(5), 10) & 1) == 1;
		this._reduceDay = (parseInt(flags.charAt(5), 10) & 2) == 2;
		this._showPattern = (parseInt(flags.charAt(5), 10) & 4) == 0;
		this._calendarFlags = parseInt(flags.charAt(6), 10) || 0;
		this._displayMask = this._decodeMask(p[3] || "");
		this._century = typeof p[4] == "number" ? p[4] : 29;
		this._yearOffset = p[5] || 0;
		this._calendarId = p[6] || "";
		var names = p[7] ? p[7].split(",") : [];
		this._am = names[0] || "";
		this._pm = names[1] || "";
		this._months = names.slice(2, 14);
		this._days = names.slice(14, 21);
	},

	_decodeMask: function (text)
	{
		var mask = [];
		for (var i = 0; i < text.length; i++)
		{
			var ch = text.charAt(i);
			if (ch == "\\" && i + 1 < text.length)
				mask.push(text.charAt(++i));
			else if (ch >= "0" && ch <= "9")
			{
				mask.push(parseInt(text.substr(i, 2), 10));
				i++;
			}
			else
				mask.push(ch);
		}
		return mask;
	},

	// The text of a date by the edit or display mask (WebDateTimeEditor.GetTxt); no date shows
	// in edit mode as the pattern, a prompt for each letter of a field, where ShowPatternOnFocus says so.
	_format: function (date, edit)
	{
		if (!date)
		{
			var pattern = "";
			for (var f = 0; edit && this._showPattern && f < this._editMask.length; f++)
			{
				var field = this._editMask[f], letters = field > 21 ? field - 21 : +"0124123412121212121234".charAt(field);
				pattern += typeof field == "string" ? field : new Array(letters + 1).join(this._prompt);
			}
			return pattern;
		}
		var mask = edit ? this._editMask : this._displayMask, text = "";
		var pad = function (n, width) { n = String(n); while (n.length < width) n = "0" + n; return n; };
		for (var i = 0; i < mask.length; i++)
		{
			var code = mask[i];
			if (typeof code == "string")
				text += code;
			else if (code < 4)
			{
				var year = date.getFullYear() + this._yearOffset;
				text += code < 3 ? (code == 2 ? pad(year % 100, 2) : year % 100) : (year < 1000 ? "0" : "") + (year < 100 ? "0" : "") + year;
			}
			else if (code < 8)
				text += code > 5 ? (this._months[date.getMonth()] || date.getMonth() + 1) : (code == 5 ? pad(date.getMonth() + 1, 2) : date.getMonth() + 1);
			else if (code < 10)
				text += code == 9 ? pad(date.getDate(), 2) : date.getDate();
			else if (code < 14)
			{
				var hour = date.getHours();
				if (code < 12)
					hour = hour % 12 || 12;
				text += code == 11 || code == 13 ? pad(hour, 2) : hour;
			}
			else if (code < 16)
			{
				var ampm = date.getHours() < 12 ? this._am : this._pm;
				text += code == 14 ? ampm.charAt(0) : ampm;
			}
			else if (code < 18)
				text += code == 17 ? pad(date.getMinutes(), 2) : date.getMinutes();
			else if (code < 20)
				text += code == 19 ? pad(date.getSeconds(), 2) : date.getSeconds();
			else if (code < 22)
				text += this._days[date.getDay()] || "";
			else
			{
				var digits = code - 21, ms = pad(date.getMilliseconds(), 3);
				text += (ms + "000").substr(0, digits);
			}
		}
		return text;
	},

	// The date in a text typed by the edit mask (WebDateTimeEditor.ToDate), null for an empty
	// text; a text that gives no date keeps the last good date where UseLastGoodDate says so.
	_parse: function (text)
	{
		if (!/[0-9]/.test(text))
			return text.length == 0 || !this._useLastGood ? null : this._value;
		var mask = this._editMask, lower = text.toLowerCase(), pos = 0;
		var year = -2, month = -2, day = -2, hour = -2, minute = -2, second = -2, ms = -2, pm = -1;
		var readInt = function ()
		{
			while (pos < lower.length && !(lower.charAt(pos) >= "0" && lower.charAt(pos) <= "9"))
				pos++;
			if (pos >= lower.length)
				return -1;
			var start = pos;
			while (pos < lower.length && lower.charAt(pos) >= "0" && lower.charAt(pos) <= "9")
				pos++;
			return parseInt(lower.substring(start, pos), 10);
		};
		for (var i = 0; i < mask.length; i++)
		{
			var code = mask[i];
			if (typeof code == "string")
				continue;
			if (code < 4)
			{
				year = readInt();
				if (year >= 0 && year < 100 && code < 3)
					year += year <= this._century ? 2000 : 1900;
				else if (year >= 0)
					year -= this._yearOffset;
			}
			else if (code < 8)
				month = readInt();
			else if (code < 10)
				day = readInt();
			else if (code < 14)
				hour = readInt();
			else if (code < 16)
			{
				var p = this._pm.toLowerCase().charAt(0);
				pm = p && lower.substr(pos, 3).indexOf(p) >= 0 ? 1 : 0;
			}
			else if (code < 18)
				minute = readInt();
			else if (code < 20)
				second = readInt();
			else if (code > 21)
			{
				ms = readInt();
				for (var k = code; k > 24; k--)
					ms = Math.floor(ms / 10);
				for (var m = code; m < 24; m++)
					ms *= 10;
			}
		}
		if (pm == 1 && hour < 12 && hour >= 0)
			hour += 12;
		if (pm == 0 && hour == 12)
			hour = 0;
		// MinimumNumberOfValidFields (at most the mask's fields): a text with fewer keeps the last
		// good date where UseLastGoodDate says so, else gives today; a field left out of a text
		// with enough takes that date's
		var today = new Date(), good = this._useLastGood && this._value ? this._value : new Date(today.getFullYear(), today.getMonth(), today.getDate());
		var read = [year, month, day, hour, minute, second], valid = 0, fields = 0;
		var have = [good.getFullYear(), good.getMonth() + 1, good.getDate(), good.getHours(), good.getMinutes(), good.getSeconds()];
		for (var r = 0; r < read.length; r++)
		{
			fields += read[r] == -2 ? 0 : 1;
			valid += read[r] >= 0 ? 1 : 0;
			read[r] = read[r] == -1 ? have[r] : read[r];
		}
		if (valid < Math.min(this._minFields, fields))
			return this._useLastGood ? this._value : this._limit(good, text);
		year = read[0];
		month = read[1];
		day = read[2];
		hour = read[3];
		minute = read[4];
		second = read[5];
		if (year == -1 || year > 9998 || month == -1 || month == 0 || month > 12 || day == -1 || day == 0 || day > 31)
		{
			this._invalid = { text: text, type: 0 };
			return this._useLastGood ? this._value : null;
		}
		if (year == -2)
			year = today.getFullYear();
		if (month == -2)
			month = today.getMonth() + 1;
		if (day == -2)
			day = Math.min(today.getDate(), new Date(year, month, 0).getDate());
		// a day past the month's end: the month's last day where ReduceDayOnInvalidDate says so
		if (day > new Date(year, month, 0).getDate())
		{
			if (!this._reduceDay)
			{
				this._invalid = { text: text, type: 0 };
				return this._useLastGood ? this._value : null;
			}
			day = new Date(year, month, 0).getDate();
		}
		var date = new Date(year, month - 1, day, hour < 0 || hour > 23 ? 0 : hour, minute < 0 || minute > 59 ? 0 : minute,
			second < 0 || second > 59 ? 0 : second, ms < 0 ? 0 : ms % 1000);
		date.setFullYear(year);
		return this._limit(date, text);
	},

	_limit: function (date, text)
	{
		var limit = date;
		if (this._minDate && date < this._minDate)
			limit = new Date(this._minDate.getTime());
		if (this._maxDate && date > this._maxDate)
			limit = new Date(this._maxDate.getTime());
		if (limit != date)
			this._invalid = { text: text, type: 1, date: date };
		return limit;
	},

	// A spin steps the day; SpinOnlyOneField steps the field at the caret (the last one, or the
	// day, without focus or with all the text selected) alone, within its range.
	_spinValue: function (date, dir)
	{
		var next = date ? new Date(date.getTime()) : new Date(new Date().setHours(0, 0, 0, 0)), delta = dir * this._spinDelta;
		if (!this._spinOneField)
		{
			next.setDate(next.getDate() + delta);
			return this._limit(next, "");
		}
		var mask = this._editMask, text = this._input.value, at = this._input.selectionStart, pos = 0;
		var whole = at == 0 && this._input.selectionEnd == text.length;
		for (var i = 0; this._focused && !whole && i < mask.length; i++)
		{
			if (typeof mask[i] == "string")
			{
				pos++;
				continue;
			}
			var stop = typeof mask[i + 1] == "string" ? text.indexOf(mask[i + 1], pos) : -1;
			pos = stop < 0 ? text.length : stop;
			this._spinCode = mask[i];
			if (at <= pos)
				break;
		}
		var code = this._spinCode || 9, y = next.getFullYear(), m = next.getMonth(), d = next.getDate(), h = next.getHours();
		var wrap = function (v, n) { return ((v % n) + n) % n; };
		if (code < 4)
			y += delta;
		else if (code < 8)
			m = wrap(m + delta, 12);
		else if (code < 10 || code == 20 || code == 21)
			d = wrap(d - 1 + delta, new Date(y, m + 1, 0).getDate()) + 1;
		else if (code < 12)
			next.setHours(h - h % 12 + wrap(h % 12 + delta, 12));
		else if (code < 16)
			next.setHours(wrap(h + (code < 14 ? 1 : 12) * delta, 24));
		else if (code < 18)
			next.setMinutes(wrap(next.getMinutes() + delta, 60));
		else if (code < 20)
			next.setSeconds(wrap(next.getSeconds() + delta, 60));
		else
			next.setMilliseconds(wrap(next.getMilliseconds() + delta, 1000));
		next.setFullYear(y, m, Math.min(d, new Date(y, m + 1, 0).getDate()));
		return this._limit(next, "");
	},

	// Digits and the mask's separators; letters only where the mask has names or AM/PM.
	_acceptChar: function (ch)
	{
		if (ch.toLowerCase() == ch.toUpperCase())
			return true;
		var mask = this._editMask;
		for (var i = 0; i < mask.length; i++)
			if (typeof mask[i] == "number" && ((mask[i] >= 14 && mask[i] < 16) || (mask[i] >= 6 && mask[i] < 8)))
				return true;
		return false;
	},

	// Fields as "y-M-d-h-m-s-ms" (1-based month), with ":<the date typed>,1" after a MinMaxLimit
	// refusal (WebDateTimeEditor.SetPostValue).
	_postValue: function ()
	{
		var text = $IG.WebDateTimeEditor._fields(this._value, 1, "-");
		if (this._invalid && this._invalid.date)
			text += ":" + $IG.WebDateTimeEditor._fields(this._invalid.date, 1, ",") + "," + this._invalid.type;
		return text;
	},

	// DataMode EditModeText (1) or Text (2): the value is the date's edit or display text, as the
	// server's Value gives it, and a text set is read as a typed one.
	get_value: function ()
	{
		if (!this._dataMode)
			return this._value;
		return this._value ? this._format(this._value, this._dataMode == 1) : (this._dataMode == 1 ? "" : this._nullText);
	},

	set_value: function (value)
	{
		this._invalid = null;
		Infragistics.Web.UI.WebTextEditor.prototype.set_value.call(this, typeof value == "string" ? this._parse(value) : value);
	},

	get_date: function ()
	{
		return this._value;
	},

	set_date: function (date)
	{
		this.set_value(date);
	}
};

// A date from "y-m-d-h-m-s-ms" with a 0-based month, or null.
Infragistics.Web.UI.WebDateTimeEditor._date = function (text)
{
	if (!text)
		return null;
	var f = text.split("-");
	for (var i = 0; i < 7; i++)
		f[i] = parseInt(f[i], 10) || 0;
	var date = new Date(f[0], f[1], f[2], f[3], f[4], f[5], f[6]);
	date.setFullYear(f[0]);
	return date;
};

Infragistics.Web.UI.WebDateTimeEditor._fields = function (date, monthBase, separator)
{
	if (!date)
		return "";
	return [date.getFullYear(), date.getMonth() + monthBase, date.getDate(), date.getHours(), date.getMinutes(),
		date.getSeconds(), date.getMilliseconds()].join(separator);
};

Infragistics.Web.UI.WebDateTimeEditor.registerClass("Infragistics.Web.UI.WebDateTimeEditor", Infragistics.Web.UI.WebTextEditor);

// ---- date picker ----

Infragistics.Web.UI.WebDatePicker = function (element)
{
	Infragistics.Web.UI.WebDatePicker.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebDatePicker.prototype =
{
	// The drop-down calendar (DropDownCalendarID) stays hidden until the button opens it.
	_initializeControl: function ()
	{
		Infragistics.Web.UI.WebDatePicker.callBaseMethod(this, "_initializeControl");
		var calendar = $get(this._calendarId);
		if (calendar)
			calendar.style.display = "none";
		// EditMode CalendarOnly: the date is picked, not typed
		if (this._calendarFlags & 4)
			this._input.readOnly = true;
		this._outside = Function.createDelegate(this, function (e)
		{
			var calendar = $get(this._calendarId), target = e.target;
			if (calendar && !calendar.contains(target) && !this.get_element().contains(target))
				this._closeCalendar();
		});
	},

	// AlwaysInEditMode: the edit-mode text also while the calendar is open.
	_showText: function ()
	{
		var focused = this._focused;
		this._focused = focused || (this._open && (this._calendarFlags & 2) == 2);
		Infragistics.Web.UI.WebDatePicker.callBaseMethod(this, "_showText");
		this._focused = focused;
	},

	_onFocus: function (e)
	{
		Infragistics.Web.UI.WebDatePicker.callBaseMethod(this, "_onFocus", [e]);
		if (this._calendarFlags & 1)
			this._openCalendar();
	},

	_onButtonClick: function (e)
	{
		if (this._raiseClientEvent("CustomButtonClick", {}).get_cancel())
			return;
		if (this._open)
			this._closeCalendar();
		else
			this._openCalendar();
	},

	// Shows the calendar under the input, on the month of the date.
	_openCalendar: function ()
	{
		var calendar = $find(this._calendarId);
		if (!calendar || this._open)
			return;
		this._commit();
		if (this._raiseClientEvent("CalendarOpening", { calendar: calendar }).get_cancel())
			return;
		var element = calendar.get_element(), box = this.get_element().getBoundingClientRect();
		calendar._dropDownOwner = this;
		calendar._show(this._value);
		element.style.position = "absolute";
		element.style.zIndex = 10000;
		element.style.display = "";
		// under the input, in the coordinates of the calendar's positioned ancestor (or the page)
		var parent = element.offsetParent, left = box.left + window.pageXOffset, top = box.bottom + window.pageYOffset;
		if (parent && (parent != document.body || getComputedStyle(parent).position != "static"))
		{
			var area = parent.getBoundingClientRect();
			left = box.left - area.left - parent.clientLeft + parent.scrollLeft;
			top = box.bottom - area.top - parent.clientTop + parent.scrollTop;
		}
		element.style.left = left + "px";
		element.style.top = top + "px";
		this._open = true;
		this._showText();
		$addHandler(document, "mousedown", this._outside);
		this._raiseClientEvent("CalendarOpened", { calendar: calendar });
		// the drop-down shows at once: its animation has stopped
		this._raiseClientEvent("CalendarAnimationStopped", { calendar: calendar, open: true });
	},

	_closeCalendar: function ()
	{
		if (!this._open)
			return;
		this._open = false;
		this._showText();
		$removeHandler(document, "mousedown", this._outside);
		var calendar = $get(this._calendarId);
		if (calendar)
			calendar.style.display = "none";
		this._raiseClientEvent("CalendarClosed", {});
		this._raiseClientEvent("CalendarAnimationStopped", { open: false });
	},

	// The calendar's day clicked: the date takes it (keeping its time) and the calendar closes.
	_calendarPicked: function (day)
	{
		var date = new Date(day.getTime()), old = this._value;
		if (old)
			date.setHours(old.getHours(), old.getMinutes(), old.getSeconds(), old.getMilliseconds());
		this._invalid = null;
		this._closeCalendar();
		this._setValue(this._limit(date, ""));
		this._showText();
	},

	dispose: function ()
	{
		if (this._open)
			$removeHandler(document, "mousedown", this._outside);
		Infragistics.Web.UI.WebDatePicker.callBaseMethod(this, "dispose");
	}
};

Infragistics.Web.UI.WebDatePicker.registerClass("Infragistics.Web.UI.WebDatePicker", Infragistics.Web.UI.WebDateTimeEditor);
