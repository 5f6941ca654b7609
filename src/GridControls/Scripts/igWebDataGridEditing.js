// Grid client script that the grid or one of its behaviors registers; the grid's client type is in igWebDataGrid.js.
// EditingCore: holds the editing behaviors (cell editing, row adding, row deleting) and turns
// their edits into its actions: "UpdateRow", "AddRow", "DeleteRow". Its client events
// RowUpdating, RowAdding, RowsDeleting and CellValueChanging can cancel them. In batch mode
// (BatchUpdating, "bu") the edits, added and deleted rows stay on the client, marked with the
// classes the server gives, until the next postback or callback sends them together; the undo
// button shows over a changed row and undoes its changes.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.EditingCore = function (grid, state, rendered, owner)
{
	Infragistics.Web.UI.EditingCore.initializeBase(this, [grid, state, rendered, owner]);
	var children = rendered && rendered[1] ? rendered[1] : [];
	for (var i = 0; i < state.objects.length; i++)
		grid._createBehavior(state.objects[i], children[i], this);
	// the cell editor's script comes with the behaviors that edit in cells
	this._editor = Infragistics.Web.UI.GridCellEditor ? new Infragistics.Web.UI.GridCellEditor(grid) : null;
	// the rows changed in batch mode: {row, actions, cells (a copy of each changed cell as it
	// was), classes, add (the AddRow action of a row added)}
	this._changed = [];
	this._added = 0;
};

Infragistics.Web.UI.EditingCore.prototype =
{
	// The server's client-only values that it writes as JSON text.
	_json: function (name)
	{
		var value = this._get_clientOnlyValue(name);
		return typeof value == "string" ? Sys.Serialization.JavaScriptSerializer.deserialize(value) : value;
	},

	_initialize: function ()
	{
		var grid = this._grid;
		// what the server did with the edits of the last postback, as its state tells
		var updated = this._json("urp") || [];
		for (var i = 0; i < updated.length; i++)
			this._raiseClientEvent("RowUpdated", { rowId: updated[i], row: grid._rowByIdPair(updated[i]) });
		if (this._json("fcde"))
			this._raiseClientEvent("RowsDeleted", {});
		if (this._json("wri"))
		{
			var added = this._json("rai");
			this._raiseClientEvent("RowAdded", { rowId: added, row: added ? grid._rowByIdPair(added) : null });
		}
		if (this._get_clientOnlyValue("foc"))
			grid.get_element().focus();
		// the undo button of batch mode, moved to the page's body to be laid over a row
		this._undoBox = this._get_clientOnlyValue("bu") ? $get(grid._id + "_undoBtnDiv") : null;
		if (!this._undoBox)
			return;
		document.body.appendChild(this._undoBox);
		this._undoButton = this._undoBox.getElementsByTagName("INPUT")[0];
		this._onUndoEvent = Function.createDelegate(this, this._undoEvent);
		var types = ["mouseover", "mouseout", "mousedown", "mouseup", "click"];
		for (var t = 0; t < types.length; t++)
			this._undoButton.addEventListener(types[t], this._onUndoEvent, false);
	},

	_dispose: function ()
	{
		if (this._editor)
			this._editor.close();
		if (this._undoBox)
			this._undoBox.style.display = "none";
	},

	// Changes of one row: [{key, value}] with values typed as the columns' types.
	_updateRow: function (row, changes)
	{
		return this._updateRows([{ row: row, changes: changes }]);
	},

	// Changes of several rows, [{row, changes}], sent together. A text that the server can't read
	// for its column, or a change that CellValueChanging cancels, is dropped: its cell keeps its
	// text.
	_updateRows: function (updates)
	{
		var grid = this._grid;
		var batch = this._get_clientOnlyValue("bu");
		var kept = [];
		for (var u = 0; u < updates.length; u++)
		{
			var changes = [];
			for (var i = 0; i < updates[u].changes.length; i++)
			{
				var change = updates[u].changes[i];
				var cell = grid._cell(updates[u].row, change.key);
				if (!grid._validText(change.key, change.value) ||
					this._raiseClientEvent("CellValueChanging", { cell: cell, oldValue: cell ? grid._cellText(cell) : null, newValue: change.value }).get_cancel())
					continue;
				changes.push(change);
			}
			if (changes.length)
				kept.push({ row: updates[u].row, changes: changes });
		}
		if (!kept.length)
			return false;
		var first = grid._actions.length;
		var actions = [];
		for (var k = 0; k < kept.length; k++)
		{
			// a row added in this batch takes the values into its AddRow action
			var entry = batch ? this._entry(kept[k].row) : null;
			if (entry && entry.add)
			{
				actions.push(null);
				continue;
			}
			var values = [];
			for (var c = 0; c < kept[k].changes.length; c++)
				values.push({ colIdPair: grid._columnIdPair(kept[k].changes[c].key), value: grid._typedValue(kept[k].changes[c].key, kept[k].changes[c].value) });
			this._addAction("UpdateRow", grid._rowIdPair(kept[k].row), values);
			actions.push(grid._actions[grid._actions.length - 1]);
		}
		if (!this._commit("RowUpdating", { rows: kept }, first, true))
			return false;
		// the cells show the new values (until the server's answer)
		for (var r = 0; r < kept.length; r++)
		{
			var changed = batch ? this._entry(kept[r].row, true) : null;
			for (var n = 0; n < kept[r].changes.length; n++)
			{
				var key = kept[r].changes[n].key;
				var text = kept[r].changes[n].value;
				var target = grid._cell(kept[r].row, key);
				if (changed && target && !changed.cells[key])
					changed.cells[key] = target.cloneNode(true);
				if (changed && changed.add)
					this._setAddValue(changed.add, key, text);
				grid._showValue(target, key, text);
				this._raiseClientEvent("CellValueChanged", { cell: target, value: text });
			}
			if (changed && !changed.add)
			{
				changed.actions.push(actions[r]);
				this._mark(changed, "urc");
			}
		}
		if (!batch)
			this._sendFor("RowUpdating");
		return true;
	},

	// A cell of an "AddRow" action: the column's key and its value as the server reads it.
	_addCell: function (key, text)
	{
		var column = this._grid._columnsByKey[key];
		// a date in the server's form (a column's default value) goes as it is
		if (column && column.type == "date" && /^\d+~\d+~\d+/.test(text))
			return { DataKeyField: key, Value: text, IsDate: true };
		if (column && column.type == "date")
		{
			var d = new Date(text);
			return { DataKeyField: key, Value: isNaN(d.getTime()) ? "" : [d.getFullYear(), d.getMonth() + 1, d.getDate(), d.getHours(), d.getMinutes(), d.getSeconds(), 0].join("~"), IsDate: true };
		}
		return { DataKeyField: key, Value: this._grid._typedValue(key, text) };
	},

	_setAddValue: function (action, key, text)
	{
		for (var i = 0; i < action.value.length; i++)
		{
			if (action.value[i].DataKeyField == key)
			{
				action.value[i] = this._addCell(key, text);
				return;
			}
		}
		action.value.push(this._addCell(key, text));
	},

	// A new row: {key: text}.
	_addRow: function (values)
	{
		var grid = this._grid;
		var cells = [];
		for (var key in values)
			cells.push(this._addCell(key, values[key]));
		var first = grid._actions.length;
		this._addAction("AddRow", null, cells);
		if (!this._commit("RowAdding", { values: values }, first, true))
			return false;
		if (!this._get_clientOnlyValue("bu"))
		{
			this._sendFor("RowAdding");
			return true;
		}
		var entry = this._entry(this._newRow(values), true);
		entry.add = grid._actions[grid._actions.length - 1];
		entry.actions.push(entry.add);
		this._mark(entry, "arc");
		return true;
	},

	// Rows by their ID pairs.
	_deleteRows: function (idPairs)
	{
		var grid = this._grid;
		var first = grid._actions.length;
		if (!this._get_clientOnlyValue("bu"))
		{
			this._addAction("DeleteRow", null, idPairs);
			return this._commit("RowsDeleting", { rows: idPairs }, first);
		}
		// in batch mode each row has an action of its own, to be undone alone; a row deleted
		// already is left, a row added in this batch goes away with its AddRow action
		var rows = [];
		for (var i = 0; i < idPairs.length; i++)
		{
			var row = grid._rowByIdPair(idPairs[i]);
			var entry = row ? this._entry(row) : null;
			if (!row || (entry && entry.deleted))
				continue;
			rows.push(row);
			if (!entry || !entry.add)
				this._addAction("DeleteRow", null, [idPairs[i]]);
		}
		if (!rows.length || !this._commit("RowsDeleting", { rows: idPairs }, first, true))
			return false;
		var action = first;
		for (var r = 0; r < rows.length; r++)
		{
			var changed = this._entry(rows[r], true);
			if (changed.add)
			{
				this._drop(changed);
				continue;
			}
			changed.deleted = true;
			changed.actions.push(grid._actions[action++]);
			this._mark(changed, "drc");
		}
		return true;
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
		this._raiseClientEvent("RowUpdated", { rowId: response.updatedRowIdPair, row: row });
		return false;
	},

	// ---- batch mode ------------------------------------------------------------------------------

	// The changes of a row in this batch (made with create where it has none yet).
	_entry: function (row, create)
	{
		for (var i = 0; i < this._changed.length; i++)
			if (this._changed[i].row == row)
				return this._changed[i];
		if (!create)
			return null;
		var entry = { row: row, actions: [], cells: {}, classes: [] };
		this._changed.push(entry);
		return entry;
	},

	// Gives the row the class that the server names for a change (its client-only value name).
	_mark: function (entry, name)
	{
		var css = this._get_clientOnlyValue(name);
		if (!css || Array.indexOf(entry.classes, css) >= 0)
			return;
		entry.classes.push(css);
		Sys.UI.DomElement.addCssClass(entry.row, css);
	},

	// A row for a row added in batch mode: a copy of the add row (or of the first row) with the
	// values, after the rows; its data key is the server's placeholder for a key not known yet.
	_newRow: function (values)
	{
		var grid = this._grid;
		var rows = grid._rows();
		var model = grid._find("addNewRow") || rows[0];
		var body = rows.length ? rows[rows.length - 1].parentNode : grid._find("rows");
		var row = model.cloneNode(true);
		row.className = rows.length % 2 ? (this._get_clientOnlyValue("rac") || grid._get_clientOnlyValue("rac") || "") : "";
		row.setAttribute("data-ig", grid._prefix + ".0:adr:" + rows.length + ":tag:");
		var selector = row.getElementsByTagName("TH")[0];
		var rowSelector = rows.length ? rows[0].getElementsByTagName("TH")[0] : null;
		if (selector)
			selector.className = rowSelector ? rowSelector.className : selector.className;
		// a grid with cells of its own ahead of the data (a hierarchical grid's grid view) makes them
		if (grid._newRowLeadingCells)
			grid._newRowLeadingCells(row, this);
		var cells = grid._cells(row);
		var headers = grid._headers();
		for (var i = 0; i < cells.length && i < headers.length; i++)
		{
			cells[i].className = "";
			grid._showValue(cells[i], headers[i].key, values[headers[i].key] === undefined ? "" : values[headers[i].key]);
		}
		body.appendChild(row);
		body.appendChild(document.createComment(Sys.Serialization.JavaScriptSerializer.serialize([this._get_clientOnlyValue("adk") + (++this._added)])));
		return row;
	},

	// A callback (of any control: it posts the whole form) carried the batch to the server, which
	// saved it: the rows keep what they show but lose their marks and undo, a deleted row goes.
	// Paged, the server holds the rows added after the page's own: an added row past the page's
	// size, or on a page before the last, goes as a deleted row does.
	_saved: function ()
	{
		var paging = this._grid._behavior("Paging"), room = Infinity;
		if (paging)
			room = paging._get_clientOnlyValue("pi") < paging._get_clientOnlyValue("pc") - 1 ? -Infinity : paging._get_clientOnlyValue("ps") - this._grid._rows().length;
		for (var d = 0; d < this._changed.length; d++)
			if (this._changed[d].add || this._changed[d].deleted)
				room++;
		for (var i = 0; i < this._changed.length; i++)
		{
			var entry = this._changed[i];
			if (entry.add && room-- <= 0)
				entry.deleted = true;
			for (var c = 0; c < entry.classes.length; c++)
				Sys.UI.DomElement.removeCssClass(entry.row, entry.classes[c]);
			// a row added carries its real key from now on: the added values of the data key fields
			if (entry.add)
			{
				var fields = this._get_clientOnlyValue("dkf").split(","), key = [];
				for (var f = 0; f < fields.length; f++)
					for (var v = 0; v < entry.add.value.length; v++)
						if (entry.add.value[v].DataKeyField == fields[f].trim())
							key.push(entry.add.value[v].Value);
				entry.row.nextSibling.data = Sys.Serialization.JavaScriptSerializer.serialize(key);
			}
			if (!entry.deleted || !entry.row.parentNode)
				continue;
			var island = this._grid._islandOf ? this._grid._islandOf(entry.row) : null;
			if (island)
				island.parentNode.removeChild(island);
			var comment = entry.row.nextSibling;
			if (comment && comment.nodeType == 8)
				comment.parentNode.removeChild(comment);
			entry.row.parentNode.removeChild(entry.row);
		}
		this._changed = [];
		this._showUndo(null);
	},

	// Takes back the changes of a row: its actions leave the grid's, its cells are put back as they
	// were, a row added goes away.
	_drop: function (entry)
	{
		var actions = this._grid._actions;
		for (var a = 0; a < entry.actions.length; a++)
		{
			var at = Array.indexOf(actions, entry.actions[a]);
			if (at >= 0)
				actions.splice(at, 1);
		}
		if (entry.add)
		{
			var comment = entry.row.nextSibling;
			if (comment && comment.nodeType == 8)
				comment.parentNode.removeChild(comment);
			entry.row.parentNode.removeChild(entry.row);
		}
		else
		{
			for (var key in entry.cells)
			{
				var cell = this._grid._cell(entry.row, key);
				if (cell)
					cell.parentNode.replaceChild(entry.cells[key], cell);
			}
			for (var c = 0; c < entry.classes.length; c++)
				Sys.UI.DomElement.removeCssClass(entry.row, entry.classes[c]);
		}
		Array.remove(this._changed, entry);
		this._showUndo(null);
	},

	// The undo button over the right end of a changed row (or hidden, for null).
	_showUndo: function (entry)
	{
		if (!this._undoBox)
			return;
		this._undoEntry = entry;
		if (!entry)
		{
			this._undoBox.style.display = "none";
			return;
		}
		var box = entry.row.getBoundingClientRect();
		this._undoBox.style.display = "";
		this._undoBox.style.zIndex = 10000;
		this._undoBox.style.left = (box.right + window.pageXOffset - this._undoBox.offsetWidth) + "px";
		this._undoBox.style.top = (box.top + window.pageYOffset + (box.height - this._undoBox.offsetHeight) / 2) + "px";
	},

	_onmouseover: function (e)
	{
		if (!this._undoBox)
			return false;
		var row = this._grid._rowOf(e.target);
		if (row)
			this._showUndo(this._entry(row));
		return false;
	},

	_onmouseout: function (e)
	{
		var to = e.relatedTarget;
		if (this._undoBox && to && !this._grid.get_element().contains(to) && !this._undoBox.contains(to))
			this._showUndo(null);
		return false;
	},

	// The undo button: hover and pressed classes; a click undoes the row's changes, unless
	// BatchUpdateUndoing cancels.
	_undoEvent: function (e)
	{
		var button = this._undoButton;
		var hover = this._get_clientOnlyValue("ubh");
		var pressed = this._get_clientOnlyValue("ubp");
		if (e.type == "mouseover" && hover)
			Sys.UI.DomElement.addCssClass(button, hover);
		else if (e.type == "mouseout")
		{
			if (hover)
				Sys.UI.DomElement.removeCssClass(button, hover);
			if (pressed)
				Sys.UI.DomElement.removeCssClass(button, pressed);
			if (e.relatedTarget && !this._grid.get_element().contains(e.relatedTarget))
				this._showUndo(null);
		}
		else if (e.type == "mousedown" && pressed)
			Sys.UI.DomElement.addCssClass(button, pressed);
		else if (e.type == "mouseup" && pressed)
			Sys.UI.DomElement.removeCssClass(button, pressed);
		else if (e.type == "click" && this._undoEntry)
		{
			var entry = this._undoEntry;
			if (this._raiseClientEvent("BatchUpdateUndoing", { row: entry.row }).get_cancel())
				return;
			this._drop(entry);
			this._raiseClientEvent("BatchUpdateUndone", { row: entry.row });
		}
	}
};

Infragistics.Web.UI.EditingCore.registerClass("Infragistics.Web.UI.EditingCore", Infragistics.Web.UI.GridBehavior);
Infragistics.Web.UI.GridBehaviorTypes["EditingCore"] = Infragistics.Web.UI.EditingCore;
