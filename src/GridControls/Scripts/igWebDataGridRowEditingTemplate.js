// Grid client script that the grid or one of its behaviors registers; the grid's client type is in igWebDataGrid.js.
// RowEditingTemplate: the click its EditModeActions name (double by default) on a row opens the
// template below it with the row's values in its bound controls; its OK button updates the row
// with the values that changed ("UpdateRow"), its Cancel button closes it.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.RowEditingTemplate = function (grid, state, rendered, owner)
{
	Infragistics.Web.UI.RowEditingTemplate.initializeBase(this, [grid, state, rendered, owner]);
};

Infragistics.Web.UI.RowEditingTemplate.prototype =
{
	_priority: 5,

	_initialize: function ()
	{
		this._template = $get(this._get_clientOnlyValue("tid"));
		this._onOk = Function.createDelegate(this, this._ok);
		this._onCancel = Function.createDelegate(this, this._close);
		this._buttons = [[$get(this._get_clientOnlyValue("okbtn")), this._onOk], [$get(this._get_clientOnlyValue("cbtn")), this._onCancel]];
		for (var i = 0; i < this._buttons.length; i++)
			if (this._buttons[i][0])
				this._buttons[i][0].addEventListener("click", this._buttons[i][1], false);
	},

	_dispose: function ()
	{
		this._close();
		for (var i = 0; i < this._buttons.length; i++)
			if (this._buttons[i][0])
				this._buttons[i][0].removeEventListener("click", this._buttons[i][1], false);
	},

	// 0 none, 1 single click, 2 double click.
	_mouseClick: function ()
	{
		var actions = this._state.objects[0];
		var value = actions ? actions.get_value(0) : null;
		return value === null || value === undefined ? 2 : value;
	},

	_onclick: function (e)
	{
		return this._mouseClick() == 1 && this._edit(e);
	},

	_ondblclick: function (e)
	{
		return this._mouseClick() == 2 && this._edit(e);
	},

	_edit: function (e)
	{
		var row = this._grid._rowOf(e.target);
		if (!row || !this._template)
			return false;
		this._open(row);
		return true;
	},

	// The bindings: [{key, element, get, set}] from the client bindings collection.
	_bindings: function ()
	{
		var list = [];
		var items = this._state.collections ? this._state.collections[0] : null;
		for (var key in items)
		{
			var pos = items[key][0] || [];
			var c = (items[key][1] && items[key][1].c) || {};
			list.push({ key: pos[0] || key, id: c.cid, get: pos[2], set: pos[3] });
		}
		return list;
	},

	_getValue: function (binding)
	{
		if (binding.get)
			return eval(binding.get.replace(/\{ClientID\}/g, "'" + binding.id + "'"));
		var element = $get(binding.id);
		return element ? (element.type == "checkbox" ? element.checked : element.value) : null;
	},

	_setValue: function (binding, value)
	{
		if (binding.set)
		{
			eval(binding.set.replace(/\{ClientID\}/g, "'" + binding.id + "'").replace(/\{value\}/g, Sys.Serialization.JavaScriptSerializer.serialize(value)));
			return;
		}
		var element = $get(binding.id);
		if (element && element.type == "checkbox")
			element.checked = /^(true|checked)$/i.test(value);
		else if (element)
			element.value = value;
	},

	_open: function (row)
	{
		var grid = this._grid;
		this._close();
		if (this._raiseClientEvent("TemplateOpening", { row: row }).get_cancel())
			return true;
		this._row = row;
		this._old = {};
		var bindings = this._bindings();
		for (var i = 0; i < bindings.length; i++)
		{
			var cell = grid._cell(row, bindings[i].key);
			this._old[bindings[i].key] = cell ? grid._cellText(cell) : "";
			this._setValue(bindings[i], this._old[bindings[i].key]);
		}
		var box = row.getBoundingClientRect();
		var template = this._template;
		this._place = [template.parentNode, template.nextSibling];
		document.body.appendChild(template);
		template.style.position = "absolute";
		template.style.left = (box.left + window.pageXOffset) + "px";
		template.style.top = (box.bottom + window.pageYOffset) + "px";
		template.style.zIndex = this._get_clientOnlyValue("ddzi") || 10000;
		template.style.display = "block";
		template.style.background = template.style.background || "white";
		this._raiseClientEvent("TemplateOpened", { row: row });
		return true;
	},

	_ok: function (e)
	{
		if (e)
			e.preventDefault();
		var row = this._row;
		if (!row)
			return;
		var changes = [];
		var bindings = this._bindings();
		for (var i = 0; i < bindings.length; i++)
		{
			var value = this._getValue(bindings[i]);
			if (value !== null && String(value) != this._old[bindings[i].key])
				changes.push({ key: bindings[i].key, value: String(value) });
		}
		this._close();
		if (changes.length)
			this._owner._updateRow(row, changes);
	},

	_close: function (e)
	{
		if (e && e.preventDefault)
			e.preventDefault();
		if (!this._row)
			return;
		var row = this._row;
		this._raiseClientEvent("TemplateClosing", { row: row });
		this._row = null;
		this._template.style.display = "none";
		if (this._place && this._place[0])
			this._place[0].insertBefore(this._template, this._place[1]);
		this._raiseClientEvent("TemplateClosed", { row: row });
	}
};

Infragistics.Web.UI.RowEditingTemplate.registerClass("Infragistics.Web.UI.RowEditingTemplate", Infragistics.Web.UI.GridBehavior);
Infragistics.Web.UI.GridBehaviorTypes["RowEditingTemplate"] = Infragistics.Web.UI.RowEditingTemplate;
