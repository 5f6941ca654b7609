// Grid client script that the grid or one of its behaviors registers; the grid's client type is in igWebDataGrid.js.
// EditingCore: holds the editing behaviors (cell editing, row adding, row deleting) and turns
// their edits into its actions: "UpdateRow", "AddRow", "DeleteRow". Its client events
// RowUpdating, RowAdding and RowsDeleting can cancel them.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.EditingCore = function (grid, state, rendered, owner)
{
	Infragistics.Web.UI.EditingCore.initializeBase(this, [grid, state, rendered, owner]);
	var children = rendered && rendered[1] ? rendered[1] : [];
	for (var i = 0; i < state.objects.length; i++)
		grid._createBehavior(state.objects[i], children[i], this);
	// the cell editor's script comes with the behaviors that edit in cells
	this._editor = Infragistics.Web.UI.GridCellEditor ? new Infragistics.Web.UI.GridCellEditor(grid) : null;
};

Infragistics.Web.UI.EditingCore.prototype =
{
	_dispose: function ()
	{
		if (this._editor)
			this._editor.close();
	},

	// Changes of one row: [{key, value}] with values typed as the columns' types.
	_updateRow: function (row, changes)
	{
		return this._updateRows([{ row: row, changes: changes }]);
	},

	// Changes of several rows, [{row, changes}], sent together.
	_updateRows: function (updates)
	{
		var grid = this._grid;
		var first = grid._actions.length;
		for (var u = 0; u < updates.length; u++)
		{
			var values = [];
			var changes = updates[u].changes;
			for (var i = 0; i < changes.length; i++)
				values.push({ colIdPair: grid._columnIdPair(changes[i].key), value: grid._typedValue(changes[i].key, changes[i].value) });
			this._addAction("UpdateRow", grid._rowIdPair(updates[u].row), values);
		}
		if (!this._commit("RowUpdating", { rows: updates }, first, this._get_clientOnlyValue("bu")))
			return false;
		// the cells show the new text until the server's answer
		for (var r = 0; r < updates.length; r++)
		{
			for (var c = 0; c < updates[r].changes.length; c++)
			{
				var cell = grid._cell(updates[r].row, updates[r].changes[c].key);
				if (cell && !cell.getElementsByTagName("IMG").length)
					cell.textContent = updates[r].changes[c].value;
			}
		}
		return true;
	},

	// A new row: {key: text}.
	_addRow: function (values)
	{
		var grid = this._grid;
		var cells = [];
		for (var key in values)
		{
			var column = grid._columnsByKey[key];
			if (column && column.type == "date")
			{
				var d = new Date(values[key]);
				cells.push({ DataKeyField: key, Value: isNaN(d.getTime()) ? "" : [d.getFullYear(), d.getMonth() + 1, d.getDate(), d.getHours(), d.getMinutes(), d.getSeconds(), 0].join("~"), IsDate: true });
			}
			else
				cells.push({ DataKeyField: key, Value: grid._typedValue(key, values[key]) });
		}
		var first = grid._actions.length;
		this._addAction("AddRow", null, cells);
		return this._commit("RowAdding", { values: values }, first, this._get_clientOnlyValue("bu"));
	},

	// Rows by their ID pairs.
	_deleteRows: function (idPairs)
	{
		var first = this._grid._actions.length;
		this._addAction("DeleteRow", null, idPairs);
		return this._commit("RowsDeleting", { rows: idPairs }, first, this._get_clientOnlyValue("bu"));
	},

	// An update answered by callback gives the row's values as the server formats them.
	_onCallback: function (response)
	{
		var grid = this._grid;
		if (!response.updatedRowIdPair || !response.updatedRowValues)
			return false;
		var row = grid._rowByIdPair(response.updatedRowIdPair);
		for (var key in response.updatedRowValues)
		{
			var cell = row ? grid._cell(row, key) : null;
			if (cell && !cell.getElementsByTagName("IMG").length)
				cell.textContent = response.updatedRowValues[key][1];
		}
		return false;
	}
};

Infragistics.Web.UI.EditingCore.registerClass("Infragistics.Web.UI.EditingCore", Infragistics.Web.UI.GridBehavior);
Infragistics.Web.UI.GridBehaviorTypes["EditingCore"] = Infragistics.Web.UI.EditingCore;
