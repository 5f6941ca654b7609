// Core client script: a control's callback. It posts the form's fields, with every control's
// client state written and __IGCallback_<ClientID> set to {"id": UniqueID, "context": ...} as
// RunBot reads it, and hands the JSON answer (id, returnList, children, viewState,
// eventValidation, scripts) to the control.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.CallbackManager =
{
	// The form's fields as a browser would post them, url-encoded.
	_formBody: function (form)
	{
		var parts = [];
		for (var i = 0; i < form.elements.length; i++)
		{
			var e = form.elements[i];
			var type = (e.type || "").toLowerCase();
			if (!e.name || e.disabled || type == "submit" || type == "button" || type == "image" || type == "reset" || type == "file")
				continue;
			if ((type == "checkbox" || type == "radio") && !e.checked)
				continue;
			if (e.tagName == "SELECT")
			{
				for (var o = 0; o < e.options.length; o++)
					if (e.options[o].selected)
						parts.push(encodeURIComponent(e.name) + "=" + encodeURIComponent(e.options[o].value));
				continue;
			}
			parts.push(encodeURIComponent(e.name) + "=" + encodeURIComponent(e.value));
		}
		return parts;
	},

	// Posts the callback of control with context; onAnswer(answer) runs with the control as this.
	// postBack, [event target, argument], makes it an asynchronous postback (see _postByFlag).
	send: function (control, context, onAnswer, postBack)
	{
		var form = window.theForm || document.forms[0];
		Infragistics.Web.UI.ClientStateManager.saveAll();
		var parts = this._formBody(form);
		for (var i = parts.length - 1; i >= 0; i--)
			if (parts[i].indexOf("__EVENTTARGET=") == 0 || parts[i].indexOf("__EVENTARGUMENT=") == 0)
				parts.splice(i, 1);
		if (postBack)
			parts.push("__EVENTTARGET=" + encodeURIComponent(postBack[0]), "__EVENTARGUMENT=" + encodeURIComponent(postBack[1]));
		var info = { id: control._uniqueId, context: context || {} };
		parts.push(encodeURIComponent("__IGCallback_" + control._id) + "=" + encodeURIComponent(Sys.Serialization.JavaScriptSerializer.serialize(info)));
		var shown = this._showIndicator(control);
		var request = new XMLHttpRequest();
		request.open("POST", form.action || window.location.href, true);
		request.setRequestHeader("Content-Type", "application/x-www-form-urlencoded; charset=UTF-8");
		request.onreadystatechange = function ()
		{
			if (request.readyState != 4)
				return;
			var manager = Infragistics.Web.UI.CallbackManager;
			if (shown)
				manager._hideIndicator(control);
			// the whole form was posted: every control's changes have reached the server, or, where
			// it failed on them, are not sent again
			var controls = Infragistics.Web.UI.ClientStateManager._controls;
			for (var i = 0; i < controls.length; i++)
				controls[i]._clearTransactions();
			if (request.status != 200)
			{
				control._raiseClientEvent("AJAXResponseError", { status: request.status });
				control._onCallbackFailed();
				return;
			}
			var answer = Sys.Serialization.JavaScriptSerializer.deserialize(request.responseText);
			manager._takeFormState(form, answer);
			onAnswer.call(control, answer);
			// the object that the answer put in place of the control, if it made one anew
			var current = $find(control._id) || control;
			current._raiseClientEvent("AJAXResponse", { customResponse: manager._customResponse(answer) });
		};
		request.send(parts.join("&"));
	},

	// What the server set in the control's CustomAJAXResponse (Message, Tag,
	// AdditionalProperties), sent as "{customResponse:...}" in the return list; null if nothing.
	_customResponse: function (answer)
	{
		var list = answer.returnList || [];
		for (var i = 0; i < list.length; i++)
			if (typeof list[i] == "string" && list[i].indexOf("{customResponse:") == 0)
				return Sys.Serialization.JavaScriptSerializer.deserialize(list[i]).customResponse;
		return null;
	},

	// The AJAX indicator's settings for control: each slot of its own ("pi") where set, else of
	// the page's shared one ("_pi", which the first control with an indicator carries): [image,
	// text, location, class, relative to the control (1 yes, 2 no), enabled (1 yes, 2 no), left
	// and top offsets, block area (1 none, 2 the control, 3 the page), block class, fade in,
	// its equation, fade out, its equation, alt text]. null where the control has no indicator.
	_indicatorSettings: function (control)
	{
		var own = control._get_clientOnlyValue("pi");
		if (own === null)
			return null;
		var shared = [];
		var controls = Infragistics.Web.UI.ClientStateManager._controls;
		for (var c = 0; c < controls.length; c++)
			if (controls[c]._get_clientOnlyValue("_pi"))
				shared = Sys.Serialization.JavaScriptSerializer.deserialize(controls[c]._get_clientOnlyValue("_pi"));
		own = Sys.Serialization.JavaScriptSerializer.deserialize(own);
		var settings = [];
		for (var i = 0; i < 15; i++)
			settings[i] = own[i] != null ? own[i] : shared[i];
		return settings;
	},

	// Shows control's indicator while its callback is out, where it is enabled and an
	// IndicatorShow handler doesn't cancel; returns whether it showed. The fades end at once.
	_showIndicator: function (control)
	{
		var s = this._indicatorSettings(control);
		if (!s || s[5] != 1 || control._indicator || control._raiseClientEvent("IndicatorShow").get_cancel())
			return false;
		var element = control.get_element();
		var box = element.getBoundingClientRect();
		if (s[4] == 2)
			box = { left: 0, top: 0, right: window.innerWidth, bottom: window.innerHeight };
		var x = window.pageXOffset, y = window.pageYOffset;
		control._indicator = [];
		// the block area: a layer over the control or the page that takes the gestures meanwhile
		if (s[8] == 2 || s[8] == 3)
		{
			var block = document.createElement("div");
			block.className = s[9] || "";
			block.style.position = s[8] == 3 ? "fixed" : "absolute";
			block.style.left = (s[8] == 3 ? 0 : box.left + x) + "px";
			block.style.top = (s[8] == 3 ? 0 : box.top + y) + "px";
			block.style.width = s[8] == 3 ? "100%" : (box.right - box.left) + "px";
			block.style.height = s[8] == 3 ? "100%" : (box.bottom - box.top) + "px";
			document.body.appendChild(block);
			control._indicator.push(block);
		}
		// the image and text: "{0}" in the text stands for the image, which goes before a text without it
		var indicator = document.createElement("div");
		indicator.className = s[3] || "";
		indicator.style.position = "absolute";
		var image = s[0] ? "<img src=\"" + s[0] + "\" alt=\"" + (s[14] || "") + "\" />" : "";
		var text = s[1] || "{0}";
		indicator.innerHTML = (text.indexOf("{0}") < 0 ? "{0}" + text : text).replace("{0}", image);
		document.body.appendChild(indicator);
		control._indicator.push(indicator);
		// the location: the row in the high bits (0 top, 1 middle, 2 bottom, 4 above, 8 below), the
		// column in the low three (0 left, 1 center, 2 right, 3 in front, 4 behind); middle center
		// where it is not set
		var location = s[2] != null ? s[2] : 9;
		var row = location >> 3, column = location & 7;
		var width = indicator.offsetWidth, height = indicator.offsetHeight;
		var left = [box.left, (box.left + box.right - width) / 2, box.right - width, box.left - width, box.right][column];
		var top = { 0: box.top, 1: (box.top + box.bottom - height) / 2, 2: box.bottom - height, 4: box.top - height, 8: box.bottom }[row];
		indicator.style.left = (left + x + (s[6] || 0)) + "px";
		indicator.style.top = (top + y + (s[7] || 0)) + "px";
		return true;
	},

	_hideIndicator: function (control)
	{
		var parts = control._indicator || [];
		for (var i = 0; i < parts.length; i++)
			parts[i].parentNode.removeChild(parts[i]);
		control._indicator = null;
		control._raiseClientEvent("IndicatorHide");
	},

	// The page's view state and event validation, where the answer carries them.
	_takeFormState: function (form, answer)
	{
		var names = { __VIEWSTATE: answer.viewState, __EVENTVALIDATION: answer.eventValidation };
		for (var name in names)
		{
			if (names[name] && form.elements[name])
				form.elements[name].value = names[name];
		}
	},

	// Creates the client objects of the controls that an answer's markup holds, as [ClientID,
	// script] pairs; an object already created under that id is disposed first.
	runScripts: function (scripts)
	{
		for (var i = 0; scripts && i < scripts.length; i++)
		{
			var old = $find(scripts[i][0]);
			if (old)
				old.dispose();
			eval(scripts[i][1]);
		}
	}
};

// A callback of this control; the answer is handed to onAnswer (by default _onCallbackAnswer).
Infragistics.Web.UI.ControlMain.prototype._callback = function (context, onAnswer)
{
	Infragistics.Web.UI.CallbackManager.send(this, context, onAnswer || this._onCallbackAnswer);
};

// What a control undoes when its callback failed (what it set while the callback was out).
Infragistics.Web.UI.ControlMain.prototype._onCallbackFailed = function ()
{
};

// Disposes the client objects of the controls inside this control's element, whose markup an
// answer replaces.
Infragistics.Web.UI.ControlMain.prototype._disposeInner = function ()
{
	var element = this.get_element();
	var components = Sys.Application.getComponents();
	for (var c = 0; c < components.length; c++)
	{
		var other = components[c].get_element ? components[c].get_element() : null;
		if (components[c] != this && other && element.contains(other))
			components[c].dispose();
	}
};

// What a control does with its callback's answer, where it doesn't do it itself (an asynchronous
// postback): an answer with the control's client state and then its markup ([style rules, ...,
// state, markup]: what the server's CallbackRender of most controls sends) puts the markup in
// place of the control's element (and of the elements beside it that the markup holds), makes
// the control's object anew on it with that state, and the objects of the controls within.
Infragistics.Web.UI.ControlMain.prototype._onCallbackAnswer = function (answer)
{
	var list = answer.returnList || [];
	var i = list.length - 1;
	while (i > 0 && !(typeof list[i] == "string" && /^\s*</.test(list[i]) && typeof list[i - 1] == "string" && list[i - 1].charAt(0) == "["))
		i--;
	if (i <= 0)
		return;
	var holder = document.createElement("div");
	holder.innerHTML = list[i];
	var fresh = null;
	for (var node = holder.firstChild; node; node = node.nextSibling)
		if (node.nodeType == 1 && node.id == this._id)
			fresh = node;
	if (!fresh)
		return;
	this._disposeInner();
	var type = Object.getType(this), id = this._id, name = this.get_name();
	this.dispose();
	while (holder.firstChild)
	{
		var part = holder.firstChild;
		var old = part.nodeType == 1 && part.id ? document.getElementById(part.id) : null;
		if (old)
			old.parentNode.replaceChild(part, old);
		else
			holder.removeChild(part);
	}
	if (list[0])
		this.__appendStyles(list[0]);
	$create(type, { id: id, name: name, props: Sys.Serialization.JavaScriptSerializer.deserialize(list[i - 1]) }, null, null, fresh);
	Infragistics.Web.UI.CallbackManager.runScripts(answer.scripts);
};
