// Grid client script that the grid or one of its behaviors registers; the grid's client type is in igWebDataGrid.js.
// RowDeleting: Delete with rows selected deletes them, all in one "DeleteRow" action.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.RowDeleting = function (grid, state, rendered, owner)
{
	Infragistics.Web.UI.RowDeleting.initializeBase(this, [grid, state, rendered, owner]);
};

Infragistics.Web.UI.RowDeleting.prototype =
{
	_onkeydown: function (e)
	{
		if (e.keyCode != 46 || e.target != this._grid.get_element())
			return false;
		var selection = this._grid._behavior("Selection");
		var rows = selection ? selection._state.get_value(6) : null;
		if (!rows || !rows.length)
			return false;
		e.preventDefault();
		this._owner._deleteRows(rows.slice(0));
		return true;
	}
};

Infragistics.Web.UI.RowDeleting.registerClass("Infragistics.Web.UI.RowDeleting", Infragistics.Web.UI.GridBehavior);
Infragistics.Web.UI.GridBehaviorTypes["RowDeleting"] = Infragistics.Web.UI.RowDeleting;
