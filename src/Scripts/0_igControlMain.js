// Core client script: the base type of every control's client object. The server's script
// descriptor creates the control's type on its element and hands it the control's client state:
// "props" (or "clientbindingprops" for client rendering), the array that RunBot writes:
// [[positional props, occasional props], objects, collections, client events, ...].
Type.registerNamespace("Infragistics.Web.UI");
var $IG = Infragistics.Web.UI;

$IG.ControlMain = function (element)
{
	$IG.ControlMain.initializeBase(this, [element]);
	this._props = null;
	this._clientbindingprops = null;
};

$IG.ControlMain.prototype =
{
	get_props: function ()
	{
		return this._props;
	},

	set_props: function (value)
	{
		this._props = value;
	},

	get_clientbindingprops: function ()
	{
		return this._clientbindingprops;
	},

	set_clientbindingprops: function (value)
	{
		this._clientbindingprops = value;
	},

	initialize: function ()
	{
		$IG.ControlMain.callBaseMethod(this, "initialize");
		var element = this.get_element();
		this._id = element.id;
		var props = this._props || this._clientbindingprops || [];
		// the control's own state: what a postback or callback writes back into <id>_clientState
		this._state = new $IG.ClientStateObject(props);
		// the server hands the control's UniqueID (the postback target and callback id) as "uid"
		this._uniqueId = this._uniqueId || this._get_clientOnlyValue("uid") || this._id;
		this._clientEvents = $IG.ControlMain._parseClientEvents(props[3]);
		$IG.ClientStateManager.register(this);
		this._initializeControl();
		// the renderer hides the control until its client has laid it out
		if (element.style.visibility == "hidden")
			element.style.visibility = "";
		// the object is made and the control laid out: Initialize (every control) and Loaded (the
		// controls whose ClientEvents declare it; a name with no handler calls nothing)
		this._raiseClientEvent("Initialize");
		this._raiseClientEvent("Loaded");
	},

	// Hook for the controls' own types: wire the gestures once the state is loaded.
	_initializeControl: function ()
	{
	},

	dispose: function ()
	{
		$IG.ClientStateManager.unregister(this);
		$IG.ControlMain.callBaseMethod(this, "dispose");
	},

	// A positional property of the control (its slot in the server's property list).
	_get_value: function (index)
	{
		return this._state.get_value(index);
	},

	// Sets a positional property and records it as a transaction, as the server's
	// LoadClientPropsTransactionList reads it.
	_set_value: function (index, value)
	{
		this._state.set_value(index, value);
	},

	// A value that the server wrote for the client only (the "c" entries).
	_get_clientOnlyValue: function (name)
	{
		return this._state.get_clientOnlyValue(name);
	},

	// The state that the control posts after its properties and transactions (oData[2] on the
	// server); controls with actions or other state override it.
	_getAdditionalState: function ()
	{
		return this._state.additional;
	},

	// Writes the control's client state into its hidden field.
	_saveClientState: function ()
	{
		var field = document.getElementById(this._id + "_clientState");
		if (field)
			field.value = Sys.Serialization.JavaScriptSerializer.serialize(this._state.serialize(this._getAdditionalState()));
	},

	// The control's client-side changes have reached the server: they are not sent again.
	_clearTransactions: function ()
	{
		this._state.clearTransactions();
	},

	// Calls the handler that the page named for a client event (with the event's arguments as
	// get_ accessors); returns the arguments, whose get_cancel() tells whether it cancelled.
	_raiseClientEvent: function (name, values)
	{
		return $IG.ControlMain._raiseEvent(this._clientEvents, name, this, values);
	},

	// The AutoPostBackFlag the page set for a client event: 0 off, 1 on, 2 async.
	_getPostBackFlag: function (name)
	{
		var entry = this._clientEvents[name];
		return entry ? entry.postBack : 0;
	},

	// Raises the client event and, unless it is cancelled, posts back as its flag asks; returns
	// false when a handler cancelled the action.
	_raiseEventAndPost: function (name, values, postBackArgument)
	{
		var args = this._raiseClientEvent(name, values);
		if (args.get_cancel())
			return false;
		this._postByFlag(this._getPostBackFlag(name), postBackArgument);
		return true;
	},

	// Posts as an AutoPostBackFlag says: 1 a full postback, 2 an asynchronous one (the control's
	// callback, which posts the same form and event target, so that the server raises the same
	// events; its answer goes to _onCallbackAnswer), 0 nothing. target is the event target where
	// the server reads another than the UniqueID.
	_postByFlag: function (flag, argument, target)
	{
		if (flag == 1 && !target)
			this._postBack(argument);
		else if (flag == 1)
			__doPostBack(target, argument || "");
		else if (flag == 2)
			Infragistics.Web.UI.CallbackManager.send(this, { type: "autopostback" }, this._onCallbackAnswer, [target || this._uniqueId, argument || ""]);
	},

	// A full postback with this control as the event target.
	_postBack: function (argument)
	{
		__doPostBack(this._uniqueId, argument || "");
	},

	// The server sends the styles it generates during an asynchronous postback through this.
	__appendStyles: function (css)
	{
		var style = document.createElement("style");
		style.type = "text/css";
		if (style.styleSheet)
			style.styleSheet.cssText = css;
		else
			style.appendChild(document.createTextNode(css));
		document.getElementsByTagName("head")[0].appendChild(style);
	}
};

// "Name:handler:postBack" entries, as ClientEventsBase.Render writes them.
$IG.ControlMain._parseClientEvents = function (list)
{
	var events = {};
	for (var i = 0; list && i < list.length; i++)
	{
		if (typeof list[i] != "string")
			continue;
		var parts = list[i].split(":");
		events[parts[0]] = { handler: parts[1], postBack: parts.length > 2 ? parseInt(parts[2], 10) : 0 };
	}
	return events;
};

// Adds (on) or removes each of the space-separated classes css on element.
$IG.ControlMain._css = function (element, css, on)
{
	if (!css || !element)
		return;
	var names = css.split(" ");
	for (var i = 0; i < names.length; i++)
		if (names[i])
			element.classList.toggle(names[i], !!on);
};

// The element inside root that the renderer marked with data-ig="...:mkr:<marker>".
$IG.ControlMain._marker = function (root, marker)
{
	var all = root.getElementsByTagName("*"), end = ":mkr:" + marker;
	for (var i = 0; i < all.length; i++)
	{
		var mark = all[i].getAttribute("data-ig");
		if (mark && mark.length >= end.length && mark.substr(mark.length - end.length) == end)
			return all[i];
	}
	return null;
};

// Calls the handler that events (as _parseClientEvents reads them) names for the client event
// name, with sender and the event's arguments; returns the arguments.
$IG.ControlMain._raiseEvent = function (events, name, sender, values)
{
	var args = new $IG.CancelEventArgs(values);
	var entry = events[name];
	if (entry && entry.handler)
	{
		var handler = window[entry.handler];
		if (typeof handler != "function")
			handler = new Function("sender", "eventArgs", entry.handler);
		handler(sender, args);
	}
	return args;
};

$IG.ControlMain.registerClass("Infragistics.Web.UI.ControlMain", Sys.UI.Behavior);

// The arguments of a client event: each value handed in is read by get_<name>(), set_<name>()
// changes it; set_cancel(true) stops the action.
$IG.CancelEventArgs = function (values)
{
	$IG.CancelEventArgs.initializeBase(this);
	this._values = values || {};
	for (var name in this._values)
		$IG.CancelEventArgs._accessors(this, name);
};

$IG.CancelEventArgs._accessors = function (args, name)
{
	args["get_" + name] = function () { return args._values[name]; };
	args["set_" + name] = function (value) { args._values[name] = value; };
};

$IG.CancelEventArgs.registerClass("Infragistics.Web.UI.CancelEventArgs", Sys.CancelEventArgs);
