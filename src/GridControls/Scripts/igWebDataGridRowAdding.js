// Grid client script that the grid or one of its behaviors registers; the grid's client type is in igWebDataGrid.js.
// RowAdding: a click on a cell of the add row opens its editor; the values typed stay in the add
// row (a text that the server can't read for the column is not taken), and Enter adds the row
// ("AddRow"). The add row starts with the columns' default values (their settings' "radv", shown
// as "radt"). In batch mode the add row holding values not added yet has the class the server
// names for it ("aric").
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.RowAdding = function (grid, state, rendered, owner)
{
	Infragistics.Web.UI.RowAdding.initializeBase(this, [grid, state, rendered, owner]);
	this._values = {};
};

Infragistics.Web.UI.RowAdding.prototype =
{
	_priority: 3,

	_initialize: function ()
	{
		this._reset();
	},

	// Gives the add row the columns' default values (and empties the cells of the values typed).
	_reset: function ()
	{
		var grid = this._grid;
		var row = grid._find("addNewRow");
		var typed = this._values;
		this._values = {};
		if (!row)
			return;
		var cells = grid._cells(row);
		var headers = grid._headers();
		for (var i = 0; i < cells.length && i < headers.length; i++)
		{
			var key = headers[i].key;
			var setting = this._state.get_item(0, key);
			var c = setting && setting[1] && setting[1].c ? setting[1].c : {};
			var value = typeof c.radv == "string" ? Sys.Serialization.JavaScriptSerializer.deserialize(c.radv) : null;
			if (value !== null && value !== undefined)
				this._values[key] = String(value);
			else if (typed[key] === undefined)
				continue;
			if (cells[i].getElementsByTagName("IMG").length)
				grid._showValue(cells[i], key, this._values[key] || "");
			else
				cells[i].textContent = this._values[key] !== undefined ? (c.radt || this._values[key]) : "";
		}
		this._showAdding(row, false);
	},

	_onclick: function (e)
	{
		var grid = this._grid;
		var row = grid._find("addNewRow");
		if (!row || !row.contains(e.target))
			return false;
		var cells = grid._cells(row);
		var headers = grid._headers();
		for (var i = 0; i < cells.length; i++)
		{
			if (!cells[i].contains(e.target) || !headers[i])
				continue;
			var key = headers[i].key;
			var setting = this._state.get_item(0, key);
			var provider = setting && setting[1] && setting[1].c ? setting[1].c.eid : null;
			var adding = this;
			var cell = cells[i];
			var core = this._owner;
			if (this._raiseClientEvent("EnteringEditMode", { cell: cell }).get_cancel())
				return true;
			core._editor._editCss = this._get_clientOnlyValue("ecc");
			core._editor.open(cell, this._values[key] || "", provider, function (text, byEnter)
			{
				adding._raiseClientEvent("ExitedEditMode", { cell: cell });
				if (grid._validText(key, text))
				{
					adding._values[key] = text;
					grid._showValue(cell, key, text);
					adding._showAdding(row, true);
				}
				if (byEnter)
					adding._add();
			});
			this._raiseClientEvent("EnteredEditMode", { cell: cell });
			return true;
		}
		return true;
	},

	_add: function ()
	{
		var values = {};
		var any = false;
		for (var key in this._values)
		{
			if (this._values[key] !== "")
			{
				values[key] = this._values[key];
				any = true;
			}
		}
		// the add row gets the default values again for the next one
		if (any && this._owner._addRow(values))
			this._reset();
	},

	_showAdding: function (row, on)
	{
		var css = this._owner && this._owner._get_clientOnlyValue("bu") ? this._owner._get_clientOnlyValue("aric") : null;
		if (css && on)
			Sys.UI.DomElement.addCssClass(row, css);
		else if (css)
			Sys.UI.DomElement.removeCssClass(row, css);
	}
};

Infragistics.Web.UI.RowAdding.registerClass("Infragistics.Web.UI.RowAdding", Infragistics.Web.UI.GridBehavior);
Infragistics.Web.UI.GridBehaviorTypes["RowAdding"] = Infragistics.Web.UI.RowAdding;
