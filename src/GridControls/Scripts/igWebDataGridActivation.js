// Grid client script that the grid or one of its behaviors registers; the grid's client type is in igWebDataGrid.js.
// Activation: a click on a cell makes it the active cell (property 1: its row's and column's ID
// pairs), shown with the active cell's class.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.Activation = function (grid, state, rendered, owner)
{
	Infragistics.Web.UI.Activation.initializeBase(this, [grid, state, rendered, owner]);
};

Infragistics.Web.UI.Activation.prototype =
{
	_priority: 3,

	_onclick: function (e)
	{
		var grid = this._grid;
		var at = grid._cellOf(e.target);
		if (!at || !at.key)
			return false;
		var value = { rowIDPair: grid._rowIdPair(at.row), columnIDPair: grid._columnIdPair(at.key) };
		if (this._raiseClientEvent("ActiveCellChanging", { cell: at.cell }).get_cancel())
			return false;
		var css = this._get_clientOnlyValue("acc") || "igg_ActiveCell";
		var old = grid.get_element().querySelectorAll("." + css.split(" ")[0]);
		for (var i = 0; i < old.length; i++)
			Sys.UI.DomElement.removeCssClass(old[i], css);
		Sys.UI.DomElement.addCssClass(at.cell, css);
		this._state.set_value(1, value);
		this._raiseClientEvent("ActiveCellChanged", { cell: at.cell });
		var entry = this._clientEvents["ActiveCellChanged"];
		if (entry && entry.postBack)
			grid._send(this._name, entry.postBack);
		return false;
	}
};

Infragistics.Web.UI.Activation.registerClass("Infragistics.Web.UI.Activation", Infragistics.Web.UI.GridBehavior);
Infragistics.Web.UI.GridBehaviorTypes["Activation"] = Infragistics.Web.UI.Activation;
