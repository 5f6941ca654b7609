// Grid client script that the grid or one of its behaviors registers; the grid's client type is in igWebDataGrid.js.
// This one holds what the grid and its behaviors share: the table of behavior types, the base
// type of a behavior's client object and the reading of the markers the renderer writes.
Type.registerNamespace("Infragistics.Web.UI");

// The client types of the behaviors by the name their server object renders first; each
// behavior's script adds its own.
Infragistics.Web.UI.GridBehaviorTypes = {};

// The client object of one behavior: its name, its client state (an object of the grid's state)
// and its client events. The grid hands it the DOM events of its element (_on<type>), in the
// order of _priority; a handler that returns true ends the event's handling.
Infragistics.Web.UI.GridBehavior = function (grid, state, rendered, owner)
{
	this._grid = grid;
	this._state = state;
	this._owner = owner;
	this._name = state.get_value(0);
	this._clientEvents = Infragistics.Web.UI.ControlMain._parseClientEvents(rendered ? rendered[3] : null);
};

Infragistics.Web.UI.GridBehavior.prototype =
{
	_priority: 5,

	// Wires what the behavior shows once the grid has laid out its markup.
	_initialize: function ()
	{
	},

	// Drops what the behavior added outside the grid's markup.
	_dispose: function ()
	{
	},

	get_name: function ()
	{
		return this._name;
	},

	_get_clientOnlyValue: function (name)
	{
		return this._state.get_clientOnlyValue(name);
	},

	// An action for the server's OnAction of this behavior (or of the behavior named owner).
	_addAction: function (type, id, value, tag, owner)
	{
		this._grid._actions.push({ ownerName: owner || this._name, type: type, id: id === undefined ? null : id, value: value === undefined ? null : value, tag: tag === undefined ? null : tag });
	},

	// Calls the page's handler of a client event of this behavior with the grid as sender.
	_raiseClientEvent: function (name, values)
	{
		return Infragistics.Web.UI.ControlMain._raiseEvent(this._clientEvents, name, this._grid, values);
	},

	// Shows the behavior's drop-down list under button (moved to the body, above the grid); its
	// clicks go to the behavior's _onListClick.
	_openList: function (list, button)
	{
		var box = button.getBoundingClientRect();
		list.style.position = "absolute";
		list.style.left = (box.left + window.pageXOffset) + "px";
		list.style.top = (box.bottom + window.pageYOffset) + "px";
		list.style.zIndex = 10000;
		list.style.background = list.style.background || "white";
		list.style.border = list.style.border || "1px solid gray";
		list.style.cursor = "pointer";
		list.style.display = "block";
		list.style.visibility = "visible";
		if (list.parentNode != document.body)
			document.body.appendChild(list);
		list.addEventListener("click", this._onListClick, false);
		this._list = list;
	},

	// Raises the client event of a gesture whose actions were just added (from action number
	// first on); a cancel drops them, otherwise they go to the server as the event's
	// AutoPostBackFlag asks (by the grid's Ajax setting when the event has no flag), or stay in
	// the state for the next postback when noSend is set. Returns false when cancelled.
	_commit: function (eventName, values, first, noSend)
	{
		var args = eventName ? this._raiseClientEvent(eventName, values) : null;
		if (args && args.get_cancel())
		{
			this._grid._actions.splice(first, this._grid._actions.length - first);
			return false;
		}
		if (!noSend)
			this._sendFor(eventName);
		return true;
	},

	// Sends the grid's actions as the AutoPostBackFlag of the client event eventName asks (by the
	// grid's Ajax setting when it has none).
	_sendFor: function (eventName)
	{
		var entry = eventName ? this._clientEvents[eventName] : null;
		this._grid._send(this._owner ? this._owner._name : this._name, entry && entry.postBack ? entry.postBack : null);
	}
};

Infragistics.Web.UI.GridBehavior.registerClass("Infragistics.Web.UI.GridBehavior");

// The renderer's markers: data-ig="x:<prefix>.<n>:name:value:name:value...", read as an object.
Infragistics.Web.UI.GridBehavior._attrs = function (element)
{
	var text = element && element.getAttribute ? element.getAttribute("data-ig") : null;
	if (!text)
		return null;
	var parts = text.split(":");
	var attrs = { _prefix: parts[0] + ":" + (parts[1] || "").split(".")[0] };
	for (var i = 2; i + 1 < parts.length; i += 2)
		attrs[parts[i]] = parts[i + 1];
	return attrs;
};
