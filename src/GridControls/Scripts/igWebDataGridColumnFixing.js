// Grid client script that the grid or one of its behaviors registers; the grid's client type is in igWebDataGrid.js.
// ColumnFixing: the pin button of a header fixes its column, or unfixes a fixed one ("FixColumn";
// the server tells which from the fixed columns it gave, property 1); FixedStateChanged follows
// once the server has changed it ("fscKey", "fscFixed").
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.ColumnFixing = function (grid, state, rendered, owner)
{
	Infragistics.Web.UI.ColumnFixing.initializeBase(this, [grid, state, rendered, owner]);
};

Infragistics.Web.UI.ColumnFixing.prototype =
{
	_priority: 1,

	_initialize: function ()
	{
		var key = this._get_clientOnlyValue("fscKey");
		if (key !== null)
			this._raiseClientEvent("FixedStateChanged", { columnKey: key, fixed: this._get_clientOnlyValue("fscFixed") });
	},

	_onclick: function (e)
	{
		if (!e.target.getAttribute || e.target.getAttribute("mkr") != "fixBtn")
			return false;
		var header = this._grid._headerOf(e.target);
		if (!header)
			return false;
		var fixed = this._state.get_value(1) || [];
		var isFixed = false;
		for (var i = 0; i < fixed.length; i++)
			if (fixed[i][0] == header.key)
				isFixed = true;
		var first = this._grid._actions.length;
		this._addAction("FixColumn", null, [{ columnKey: header.key, fixLocation: 0 }]);
		this._commit("FixedStateChanging", { column: header.column, fixed: !isFixed }, first);
		return true;
	}
};

Infragistics.Web.UI.ColumnFixing.registerClass("Infragistics.Web.UI.ColumnFixing", Infragistics.Web.UI.GridBehavior);
Infragistics.Web.UI.GridBehaviorTypes["ColumnFixing"] = Infragistics.Web.UI.ColumnFixing;
