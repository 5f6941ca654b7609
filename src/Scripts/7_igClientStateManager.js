// Core client script: the client state of a control and of its objects, and the manager that
// writes every control's state into its <id>_clientState field before the form posts back.
Type.registerNamespace("Infragistics.Web.UI");

// The state of one server object, made from what its WriteClientState rendered,
// [[positional, occasional], objects, collections, ...], and posted back in the form that
// ObjectBase.LoadClientState reads: [[[positional, occasional], objects, collections],
// [property transactions, collection transactions], additional state].
Infragistics.Web.UI.ClientStateObject = function (rendered)
{
	rendered = rendered || [];
	var props = rendered[0] || [];
	this.positional = (props[0] || []).slice(0);
	this.occasional = {};
	this.clientOnly = {};
	var occasional = props[1] || {};
	for (var name in occasional)
	{
		if (name == "c")
			this.clientOnly = occasional.c || {};
		else
			this.occasional[name] = occasional[name];
	}
	this.objects = [];
	var objects = rendered[1] || [];
	for (var i = 0; i < objects.length; i++)
		this.objects.push(new Infragistics.Web.UI.ClientStateObject(objects[i]));
	this.collections = rendered[2] || null;
	this.additional = null;
	this.clearTransactions();
};

// A copy of JSON data; the collection items' client-only values ("c") are left out, as they are
// the server's to the client alone.
Infragistics.Web.UI.ClientStateObject._copy = function (value, dropClientOnly)
{
	var copy = value == null ? null : Sys.Serialization.JavaScriptSerializer.deserialize(Sys.Serialization.JavaScriptSerializer.serialize(value));
	for (var c = 0; dropClientOnly && copy && c < copy.length; c++)
		for (var address in copy[c])
			if (copy[c][address] && copy[c][address][1])
				delete copy[c][address][1].c;
	return copy;
};

Infragistics.Web.UI.ClientStateObject.prototype =
{
	get_value: function (index)
	{
		var value = this.positional[index];
		return value === undefined ? null : value;
	},

	set_value: function (index, value)
	{
		this.positional[index] = value;
		this.propTransactions[index] = [index, value];
	},

	get_clientOnlyValue: function (name)
	{
		var value = this.clientOnly[name];
		return value === undefined ? null : value;
	},

	// The positional properties of the item at address in collection index ([positional,
	// occasional], as rendered), or null.
	get_item: function (collection, address)
	{
		var items = this.collections && this.collections[collection];
		return items && items[address] ? items[address] : null;
	},

	// A positional property of the item at address in collection (null where the server left it
	// out or there is no such item).
	get_itemValue: function (collection, address, index)
	{
		var item = this.get_item(collection, address);
		var value = item && item[0] ? item[0][index] : null;
		return value === undefined ? null : value;
	},

	// Changes a property of a collection item: the item's rendered state follows, and the change
	// goes into that collection's transaction list as [address, index, value].
	set_itemValue: function (collection, address, index, value)
	{
		var item = this.get_item(collection, address);
		if (item)
		{
			if (!item[0])
				item[0] = [];
			item[0][index] = value;
		}
		if (!this.collectionTransactions)
			this.collectionTransactions = [];
		var list = this.collectionTransactions[collection];
		if (!list)
			list = this.collectionTransactions[collection] = {};
		var count = 0;
		for (var key in list)
		{
			if (list[key][0] == address && list[key][1] == index)
			{
				list[key][2] = value;
				return;
			}
			count++;
		}
		list[count] = [address, index, value];
	},

	// The server tells a change by comparing the state posted with what a transaction sets: the
	// state posted stays as rendered (or as last posted), the changes go in the transactions only.
	// Once they have reached the server, the changed state is the one posted.
	clearTransactions: function ()
	{
		this.propTransactions = {};
		this.collectionTransactions = null;
		this._posted = {
			positional: Infragistics.Web.UI.ClientStateObject._copy(this.positional),
			collections: Infragistics.Web.UI.ClientStateObject._copy(this.collections, true)
		};
		for (var i = 0; i < this.objects.length; i++)
			this.objects[i].clearTransactions();
	},

	serialize: function (additional)
	{
		var objects = null;
		if (this.objects.length > 0)
		{
			objects = [];
			for (var i = 0; i < this.objects.length; i++)
				objects.push(this.objects[i].serialize(this.objects[i].additional));
		}
		var collectionTransactions = null;
		if (this.collectionTransactions)
		{
			collectionTransactions = [];
			for (var c = 0; c < this.collectionTransactions.length; c++)
				collectionTransactions.push(this.collectionTransactions[c] || {});
		}
		var posted = this._posted;
		var state = [[[posted.positional, this.occasional], objects, posted.collections], [this.propTransactions, collectionTransactions]];
		if (additional !== null && additional !== undefined)
			state.push(additional);
		return state;
	}
};

Infragistics.Web.UI.ClientStateObject.registerClass("Infragistics.Web.UI.ClientStateObject");

// A new item's properties as the server's LoadClientPropsTransactionList reads them: a JSON
// object of [index, value] pairs, each index the one that indexes gives the property's name.
Infragistics.Web.UI.ClientStateObject.itemProps = function (indexes, item)
{
	var props = {}, count = 0;
	for (var name in item)
		props[count++] = [indexes[name], item[name]];
	return Sys.Serialization.JavaScriptSerializer.serialize(props);
};

// Keeps the controls on the page and writes their client state before every postback or callback:
// a submit of the form, __doPostBack, or form.submit().
Infragistics.Web.UI.ClientStateManager =
{
	_controls: [],
	_hooked: null,

	register: function (control)
	{
		this.unregister(control);
		this._controls.push(control);
		this._hook();
	},

	unregister: function (control)
	{
		for (var i = this._controls.length - 1; i >= 0; i--)
			if (this._controls[i] == control)
				this._controls.splice(i, 1);
	},

	saveAll: function ()
	{
		for (var i = 0; i < this._controls.length; i++)
			this._controls[i]._saveClientState();
	},

	_hook: function ()
	{
		var form = window.theForm || document.forms[0];
		if (!form || this._hooked == form)
			return;
		this._hooked = form;
		var manager = this;
		form.addEventListener("submit", function () { manager.saveAll(); }, true);
		var submit = form.submit;
		form.submit = function ()
		{
			manager.saveAll();
			submit.call(form);
		};
		if (typeof window.__doPostBack == "function")
		{
			var doPostBack = window.__doPostBack;
			window.__doPostBack = function (target, argument)
			{
				manager.saveAll();
				doPostBack(target, argument);
			};
		}
	}
};
