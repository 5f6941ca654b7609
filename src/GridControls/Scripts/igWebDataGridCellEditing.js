// Grid client script that the grid or one of its behaviors registers; the grid's client type is in igWebDataGrid.js.
// CellEditing: the click that its EditModeActions name (double by default) opens the cell's
// editor; Enter or leaving the cell updates the row, Escape cancels. (Where a row editing
// template is set, it takes the gesture first.) A click on the check box of a check box column's
// cell checks or unchecks it.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.CellEditing = function (grid, state, rendered, owner)
{
	Infragistics.Web.UI.CellEditing.initializeBase(this, [grid, state, rendered, owner]);
};

Infragistics.Web.UI.CellEditing.prototype =
{
	_priority: 6,

	// 0 none, 1 single click, 2 double click.
	_mouseClick: function ()
	{
		var actions = this._state.objects[0];
		var value = actions ? actions.get_value(0) : null;
		return value === null || value === undefined ? 2 : value;
	},

	// The column's setting: [positional (0: read-only), {c: {eid: editor provider}}].
	_setting: function (key)
	{
		return this._state.get_item(0, key);
	},

	_readOnly: function (key)
	{
		var setting = this._setting(key);
		return !!(setting && ((setting[0] && setting[0][0]) || (setting[1] && setting[1].c && setting[1].c.ro)));
	},

	_onclick: function (e)
	{
		return this._toggle(e) || (this._mouseClick() == 1 && this._edit(e));
	},

	_toggle: function (e)
	{
		var grid = this._grid;
		var at = e.target.tagName == "IMG" ? grid._cellOf(e.target) : null;
		if (!at || !at.column || !at.column.c.chk || this._readOnly(at.key))
			return false;
		if (this._owner._updateRow(at.row, [{ key: at.key, value: grid._checkState(at.cell) == 1 ? "false" : "true" }]))
			grid._syncHeaderCheck(at.key);
		return true;
	},

	_ondblclick: function (e)
	{
		return this._mouseClick() == 2 && this._edit(e);
	},

	_edit: function (e)
	{
		var grid = this._grid;
		var at = grid._cellOf(e.target);
		if (!at || !at.key || this._readOnly(at.key))
			return false;
		var core = this._owner;
		var setting = this._setting(at.key);
		var provider = setting && setting[1] && setting[1].c ? setting[1].c.eid : null;
		var old = grid._cellText(at.cell);
		var editing = this;
		if (this._raiseClientEvent("EnteringEditMode", { cell: at.cell }).get_cancel())
			return true;
		core._editor._editCss = this._get_clientOnlyValue("ecc");
		core._editor.open(at.cell, old, provider, function (text)
		{
			if (editing._raiseClientEvent("ExitingEditMode", { cell: at.cell, value: text }).get_cancel())
				text = old;
			editing._raiseClientEvent("ExitedEditMode", { cell: at.cell });
			if (text != old)
				core._updateRow(at.row, [{ key: at.key, value: text }]);
		}, function ()
		{
			editing._raiseClientEvent("ExitedEditMode", { cell: at.cell });
		});
		this._raiseClientEvent("EnteredEditMode", { cell: at.cell });
		return true;
	}
};

Infragistics.Web.UI.CellEditing.registerClass("Infragistics.Web.UI.CellEditing", Infragistics.Web.UI.GridBehavior);
Infragistics.Web.UI.GridBehaviorTypes["CellEditing"] = Infragistics.Web.UI.CellEditing;
