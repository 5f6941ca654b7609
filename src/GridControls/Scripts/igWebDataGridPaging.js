// Grid client script that the grid or one of its behaviors registers; the grid's client type is in igWebDataGrid.js.
// Paging: a click on a link of the pager (a page number or first, previous, next, last: each
// carries its target page) changes the page ("PageChange" action); PageIndexChanged follows once
// the server has changed it ("pic").
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.Paging = function (grid, state, rendered, owner)
{
	Infragistics.Web.UI.Paging.initializeBase(this, [grid, state, rendered, owner]);
};

Infragistics.Web.UI.Paging.prototype =
{
	_initialize: function ()
	{
		if (this._get_clientOnlyValue("pic"))
			this._raiseClientEvent("PageIndexChanged", {});
	},

	_onclick: function (e)
	{
		var grid = this._grid;
		var link = grid._closest(e.target, function (a) { return a.idx !== undefined && a.adr === undefined; });
		if (!link || !grid._closest(link, function (a) { return a.mkr == "pager_top" || a.mkr == "pager_bottom"; }))
			return false;
		var index = parseInt(grid._attrs(link).idx, 10);
		var current = this._get_clientOnlyValue("pi");
		if (index == current || isNaN(index))
			return true;
		var first = grid._actions.length;
		this._addAction("PageChange", null, index);
		this._commit("PageIndexChanging", { oldPageIndex: current, newPageIndex: index }, first);
		return true;
	}
};

Infragistics.Web.UI.Paging.registerClass("Infragistics.Web.UI.Paging", Infragistics.Web.UI.GridBehavior);
Infragistics.Web.UI.GridBehaviorTypes["Paging"] = Infragistics.Web.UI.Paging;
