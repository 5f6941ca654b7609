// Grid client script that the grid or one of its behaviors registers; the grid's client type is in igWebDataGrid.js.
// Activation: a click on a cell makes it the active cell (property 1: its row's and column's ID
// pairs), shown with the active cell's class, its row's, its row selector's and its column
// header's ("acc", "arc", "arsc", "ahc").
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
		var header = grid._header(at.key);
		var selector = at.row.getElementsByTagName("TH")[0];
		var marks = [["acc", at.cell], ["arc", at.row], ["arsc", selector], ["ahc", header ? header.element : null]];
		for (var m = 0; m < marks.length; m++)
		{
			var css = this._get_clientOnlyValue(marks[m][0]);
			if (!css)
				continue;
			var old = grid.get_element().querySelectorAll("." + css.split(" ")[0]);
			for (var i = 0; i < old.length; i++)
				Sys.UI.DomElement.removeCssClass(old[i], css);
			if (marks[m][1])
				Sys.UI.DomElement.addCssClass(marks[m][1], css);
		}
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
