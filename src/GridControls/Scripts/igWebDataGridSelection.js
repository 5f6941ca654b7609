// Grid client script that the grid or one of its behaviors registers; the grid's client type is in igWebDataGrid.js.
// Selection: a click on a cell selects the cell, or its row (CellClickAction Row, or a click on
// the row selector), or a click on a header its column, as the select types allow; Ctrl+click
// adds to a multiple selection. The selected cells, rows and columns are its properties 5, 6, 7.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.Selection = function (grid, state, rendered, owner)
{
	Infragistics.Web.UI.Selection.initializeBase(this, [grid, state, rendered, owner]);
};

Infragistics.Web.UI.Selection.prototype =
{
	_priority: 4,

	// 0 none, 1 single, 2 multiple.
	_type: function (index, byDefault)
	{
		var value = this._state.get_value(index);
		return value === null || value === undefined ? byDefault : value;
	},

	_onclick: function (e)
	{
		var grid = this._grid;
		var add = e.ctrlKey || e.metaKey;
		var at = grid._cellOf(e.target);
		var row = grid._rowOf(e.target);
		if (row && !at)
		{
			// the row selector
			if (this._type(3, 0) == 0)
				return false;
			this._select(6, grid._rowIdPair(row), add && this._type(3, 0) == 2, "RowSelection");
			return false;
		}
		if (at)
		{
			// a click on a cell selects its row where CellClickAction says Row or cells take none
			if ((this._type(1, 0) == 1 || this._type(2, 1) == 0) && this._type(3, 0) != 0)
				this._select(6, grid._rowIdPair(at.row), add && this._type(3, 0) == 2, "RowSelection");
			else if (this._type(2, 1) != 0)
				this._select(5, [grid._rowIdPair(at.row), at.column ? at.column.index : at.position, at.key], add && this._type(2, 1) == 2, "CellSelection");
			return false;
		}
		var header = grid._headerOf(e.target);
		if (header && header.column && this._type(4, 0) != 0)
			this._select(7, header.column.index, add && this._type(4, 0) == 2, "ColumnSelection");
		return false;
	},

	_same: function (a, b)
	{
		return Sys.Serialization.JavaScriptSerializer.serialize(a) == Sys.Serialization.JavaScriptSerializer.serialize(b);
	},

	// Selects item in the list of property index (added to it or toggled with add, else alone);
	// the other lists are emptied unless added to.
	_select: function (index, item, add, eventName)
	{
		var list = add ? (this._state.get_value(index) || []).slice(0) : [];
		var found = -1;
		for (var i = 0; i < list.length; i++)
			if (this._same(index == 5 ? list[i].slice(0, 2) : list[i], index == 5 ? item.slice(0, 2) : item))
				found = i;
		if (found >= 0)
			list.splice(found, 1);
		else
			list.push(item);
		if (this._raiseClientEvent(eventName + "Changing", { selection: list }).get_cancel())
			return;
		for (var p = 5; p <= 7; p++)
		{
			if (p == index)
				this._state.set_value(p, list);
			else if (!add && this._state.get_value(p) && this._state.get_value(p).length)
				this._state.set_value(p, []);
		}
		this._show();
		this._raiseClientEvent(eventName + "Changed", { selection: list });
		var entry = this._clientEvents[eventName + "Changed"];
		if (entry && entry.postBack)
			this._grid._send(this._name, entry.postBack);
	},

	// The selected cells, rows and columns get the classes the server gives them.
	_show: function ()
	{
		var grid = this._grid;
		var css = this._get_clientOnlyValue("sc") || "igg_SelectedCell";
		var marked = grid.get_element().querySelectorAll("." + css.split(" ")[0]);
		for (var m = 0; m < marked.length; m++)
			Sys.UI.DomElement.removeCssClass(marked[m], css);
		var headers = grid._headers();
		var rowsCss = this._get_clientOnlyValue("sr");
		var headCss = this._get_clientOnlyValue("sh");
		for (var h = 0; h < headers.length; h++)
			if (headCss)
				Sys.UI.DomElement.removeCssClass(headers[h].element, headCss);
		var rows = grid._rows();
		var cells = this._state.get_value(5) || [];
		var selectedRows = this._state.get_value(6) || [];
		var columns = this._state.get_value(7) || [];
		for (var r = 0; r < rows.length; r++)
		{
			var pair = grid._rowIdPair(rows[r]);
			var rowCells = grid._cells(rows[r]);
			var whole = false;
			for (var s = 0; s < selectedRows.length; s++)
				if (this._same(selectedRows[s].key, pair.key))
					whole = true;
			var selector = rows[r].getElementsByTagName("TH")[0];
			if (selector && rowsCss && whole)
				Sys.UI.DomElement.addCssClass(selector, rowsCss);
			else if (selector && rowsCss)
				Sys.UI.DomElement.removeCssClass(selector, rowsCss);
			for (var c = 0; c < rowCells.length; c++)
			{
				var header = headers[c];
				var on = whole;
				for (var k = 0; !on && k < cells.length; k++)
					on = this._same(cells[k][0].key, pair.key) && header && cells[k][2] == header.key;
				for (var l = 0; !on && l < columns.length; l++)
					on = header && header.column && header.column.index == columns[l];
				if (on)
					Sys.UI.DomElement.addCssClass(rowCells[c], css);
			}
		}
		for (var j = 0; j < columns.length && headCss; j++)
			for (var hh = 0; hh < headers.length; hh++)
				if (headers[hh].column && headers[hh].column.index == columns[j])
					Sys.UI.DomElement.addCssClass(headers[hh].element, headCss);
	}
};

Infragistics.Web.UI.Selection.registerClass("Infragistics.Web.UI.Selection", Infragistics.Web.UI.GridBehavior);
Infragistics.Web.UI.GridBehaviorTypes["Selection"] = Infragistics.Web.UI.Selection;
