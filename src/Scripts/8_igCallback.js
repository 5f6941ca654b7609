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
	send: function (control, context, onAnswer)
	{
		var form = window.theForm || document.forms[0];
		Infragistics.Web.UI.ClientStateManager.saveAll();
		var parts = this._formBody(form);
		for (var i = parts.length - 1; i >= 0; i--)
			if (parts[i].indexOf("__EVENTTARGET=") == 0 || parts[i].indexOf("__EVENTARGUMENT=") == 0)
				parts.splice(i, 1);
		var info = { id: control._uniqueId, context: context || {} };
		parts.push(encodeURIComponent("__IGCallback_" + control._id) + "=" + encodeURIComponent(Sys.Serialization.JavaScriptSerializer.serialize(info)));
		var request = new XMLHttpRequest();
		request.open("POST", form.action || window.location.href, true);
		request.setRequestHeader("Content-Type", "application/x-www-form-urlencoded; charset=UTF-8");
		request.onreadystatechange = function ()
		{
			if (request.readyState != 4)
				return;
			if (request.status != 200)
				throw new Error("Callback of " + control._id + " failed: " + request.status);
			var answer = Sys.Serialization.JavaScriptSerializer.deserialize(request.responseText);
			Infragistics.Web.UI.CallbackManager._takeFormState(form, answer);
			// the whole form was posted: every control's changes have reached the server
			var controls = Infragistics.Web.UI.ClientStateManager._controls;
			for (var i = 0; i < controls.length; i++)
				controls[i]._clearTransactions();
			onAnswer.call(control, answer);
		};
		request.send(parts.join("&"));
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

// What a control does with its callback's answer: each control that calls back overrides it.
Infragistics.Web.UI.ControlMain.prototype._onCallbackAnswer = function (answer)
{
};
