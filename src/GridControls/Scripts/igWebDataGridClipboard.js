// Grid client script that the grid or one of its behaviors registers; the grid's client type is in igWebDataGrid.js.
// Clipboard: Ctrl+C copies the texts of the selected cells (rows by lines, cells by tabs, the
// column captions first where set); Ctrl+X copies them and empties them (EnableCut, "ctm");
// Ctrl+V pastes into the cells from the first selected one on, through the editing behavior's
// "UpdateRow", where the settings allow it. Hidden columns are left out where IgnoreHidden ("ih")
// is on; where CopyFormatted ("cf") is off, a cell's value is copied instead of its shown text.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.Clipboard = function (grid, state, rendered, owner)
{
	Infragistics.Web.UI.Clipboard.initializeBase(this, [grid, state, rendered, owner]);
};

Infragistics.Web.UI.Clipboard.prototype =
{
	// The selected cells as [{row, positions}] in shown order, and all positions they use.
	_selected: function ()
	{
		var grid = this._grid;
		var selection = grid._behavior("Selection");
		if (!selection)
			return null;
		var cells = selection._state.get_value(5) || [];
		var rows = selection._state.get_value(6) || [];
		var columns = selection._state.get_value(7) || [];
		var headers = grid._headers();
		var same = selection._same;
		var result = [];
		var used = {};
		var all = grid._rows();
		for (var r = 0; r < all.length; r++)
		{
			var pair = grid._rowIdPair(all[r]);
			var whole = false;
			for (var s = 0; s < rows.length; s++)
				whole = whole || same(rows[s].key, pair.key);
			var positions = [];
			for (var p = 0; p < headers.length; p++)
			{
				if (this._ignored(headers[p]))
					continue;
				var on = whole;
				for (var k = 0; !on && k < cells.length; k++)
					on = same(cells[k][0].key, pair.key) && cells[k][2] == headers[p].key;
				for (var l = 0; !on && l < columns.length; l++)
					on = headers[p].column && headers[p].column.index == columns[l];
				if (on)
				{
					positions.push(p);
					used[p] = true;
				}
			}
			if (positions.length)
				result.push({ row: all[r], positions: positions });
		}
		var list = [];
		for (var u in used)
			list.push(parseInt(u, 10));
		list.sort(function (a, b) { return a - b; });
		return { rows: result, positions: list };
	},

	// Whether the clipboard leaves out the column of a header: a hidden one, where IgnoreHidden is on.
	_ignored: function (header)
	{
		var columns = this._grid._state.collections[0];
		return this._get_clientOnlyValue("ih") !== false && !!header.column && columns[header.column.address][0][0] == 1;
	},

	// The text copied of a cell: the text it shows or, where CopyFormatted is off, the value that
	// the server wrote for it (a date in the general format, as an unformatted column shows it).
	_cellText: function (cell)
	{
		var value = this._get_clientOnlyValue("cf") === false ? this._grid._markValue(cell, "val") : null;
		if (value === null || value === undefined)
			return this._grid._cellText(cell);
		value = Sys.Serialization.JavaScriptSerializer.deserialize(value.replace(/%3A/g, ":"));
		if (typeof value == "string" && /^\d+~\d+~\d+~/.test(value))
		{
			var p = value.split("~");
			value = new Date(p[0], p[1] - 1, p[2], p[3], p[4], p[5], p[6]).localeFormat("G");
		}
		return value === null ? "" : String(value);
	},

	_oncopy: function (e)
	{
		var selected = this._get_clientOnlyValue("cm") === false ? null : this._selected();
		// the copy of the grid's cells, the grid having the focus (not an editor)
		if (!selected || !selected.rows.length || document.activeElement != this._grid.get_element())
			return false;
		var text = this._text(selected);
		if (this._raiseClientEvent("Copying", { text: text }).get_cancel())
			return true;
		e.clipboardData.setData("text/plain", text);
		e.preventDefault();
		this._raiseClientEvent("Copied", { text: text });
		return true;
	},

	// The cut: the copy of the selected cells, which the editing behavior then empties.
	_oncut: function (e)
	{
		var grid = this._grid;
		var core = grid._behavior("EditingCore");
		var editing = grid._behavior("CellEditing");
		var selected = !this._get_clientOnlyValue("ctm") || !core ? null : this._selected();
		if (!selected || !selected.rows.length || document.activeElement != grid.get_element())
			return false;
		var text = this._text(selected);
		if (this._raiseClientEvent("Cutting", { text: text }).get_cancel())
			return true;
		e.clipboardData.setData("text/plain", text);
		e.preventDefault();
		var headers = grid._headers();
		var updates = [];
		for (var r = 0; r < selected.rows.length; r++)
		{
			var changes = [];
			for (var p = 0; p < selected.rows[r].positions.length; p++)
			{
				var key = headers[selected.rows[r].positions[p]].key;
				if (!editing || !editing._readOnly(key))
					changes.push({ key: key, value: "" });
			}
			if (changes.length)
				updates.push({ row: selected.rows[r].row, changes: changes });
		}
		if (updates.length)
			core._updateRows(updates);
		this._raiseClientEvent("Cut", { text: text });
		return true;
	},

	// The texts of the selected cells: rows by lines, cells by tabs.
	_text: function (selected)
	{
		var grid = this._grid;
		var headers = grid._headers();
		var lines = [];
		if (this._get_clientOnlyValue("csh"))
		{
			var captions = [];
			for (var h = 0; h < selected.positions.length; h++)
				captions.push(grid._cellText(headers[selected.positions[h]].element));
			lines.push(captions.join("\t"));
		}
		for (var r = 0; r < selected.rows.length; r++)
		{
			var cells = grid._cells(selected.rows[r].row);
			var texts = [];
			for (var p = 0; p < selected.positions.length; p++)
			{
				var position = selected.positions[p];
				texts.push(Array.indexOf(selected.rows[r].positions, position) >= 0 && cells[position] ? this._cellText(cells[position]) : "");
			}
			lines.push(texts.join("\t"));
		}
		return lines.join("\r\n");
	},

	_onpaste: function (e)
	{
		var grid = this._grid;
		var core = grid._behavior("EditingCore");
		var editing = grid._behavior("CellEditing");
		var selected = this._get_clientOnlyValue("pm") === false || !core ? null : this._selected();
		// the paste goes to the cell under the selection, the grid having the focus (not an editor)
		if (!selected || !selected.rows.length || document.activeElement != grid.get_element())
			return false;
		e.preventDefault();
		var text = e.clipboardData.getData("text/plain").replace(/(\r?\n)+$/, "");
		if (this._raiseClientEvent("Pasting", { text: text }).get_cancel())
			return true;
		var rows = grid._rows();
		var headers = grid._headers();
		var top = Array.indexOf(rows, selected.rows[0].row);
		var left = selected.rows[0].positions[0];
		var lines = text.split(/\r?\n/);
		var targets = [];
		for (var h = left; h < headers.length; h++)
			if (!this._ignored(headers[h]))
				targets.push(headers[h]);
		var updates = [];
		for (var i = 0; i < lines.length && top + i < rows.length; i++)
		{
			var values = lines[i].split("\t");
			var changes = [];
			for (var j = 0; j < values.length && j < targets.length; j++)
			{
				var key = targets[j].key;
				if (!editing || !editing._readOnly(key))
					changes.push({ key: key, value: values[j] });
			}
			if (changes.length)
				updates.push({ row: rows[top + i], changes: changes });
		}
		if (updates.length && core._updateRows(updates))
			this._raiseClientEvent("Pasted", { text: text });
		return true;
	}
};

Infragistics.Web.UI.Clipboard.registerClass("Infragistics.Web.UI.Clipboard", Infragistics.Web.UI.GridBehavior);
Infragistics.Web.UI.GridBehaviorTypes["Clipboard"] = Infragistics.Web.UI.Clipboard;
