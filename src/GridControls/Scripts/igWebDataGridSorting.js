// Grid client script that the grid or one of its behaviors registers; the grid's client type is in igWebDataGrid.js.
// Sorting: a click on a sortable header sorts by its column, a second click reverses the order
// ("Sort" action with the sorted columns as the server reads them); ColumnSorted follows once the
// server has sorted ("ics", the column "lsck").
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.Sorting = function (grid, state, rendered, owner)
{
	Infragistics.Web.UI.Sorting.initializeBase(this, [grid, state, rendered, owner]);
};

Infragistics.Web.UI.Sorting.prototype =
{
	_priority: 8,

	_initialize: function ()
	{
		if (this._get_clientOnlyValue("ics"))
			this._raiseClientEvent("ColumnSorted", { columnKey: this._get_clientOnlyValue("lsck") });
	},

	// The sorted columns that the server gave: [[key, direction]], 1 ascending, 2 descending.
	_sorted: function ()
	{
		return this._state.get_value(1) || [];
	},

	_sortable: function (key)
	{
		var setting = this._state.get_item(0, key);
		return !(setting && setting[0] && setting[0][0] === false);
	},

	_onclick: function (e)
	{
		var header = this._grid._headerOf(e.target);
		if (!header || !this._sortable(header.key))
			return false;
		var sorted = this._sorted();
		var direction = 1;
		var list = [];
		for (var i = 0; i < sorted.length; i++)
		{
			if (sorted[i][0] == header.key)
				direction = sorted[i][1] == 1 ? 2 : 1;
			// in multi-column mode the other sorted columns stay
			else if (this._get_clientOnlyValue("sm") == 1)
				list.push({ id: this._grid._columnIdPair(sorted[i][0]), sortDirection: sorted[i][1] });
		}
		var columnId = this._grid._columnIdPair(header.key);
		list.push({ id: columnId, sortDirection: direction });
		var first = this._grid._actions.length;
		this._addAction("Sort", null, list, columnId);
		this._commit("ColumnSorting", { column: header.column, sortDirection: direction }, first);
		return true;
	}
};

Infragistics.Web.UI.Sorting.registerClass("Infragistics.Web.UI.Sorting", Infragistics.Web.UI.GridBehavior);
Infragistics.Web.UI.GridBehaviorTypes["Sorting"] = Infragistics.Web.UI.Sorting;
