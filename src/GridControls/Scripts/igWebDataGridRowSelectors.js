// Grid client script that the grid or one of its behaviors registers; the grid's client type is in igWebDataGrid.js.
// RowSelectors: a click on a row's selector raises RowSelectorClicking (a cancel keeps the row
// from being selected) and RowSelectorClicked; the selection itself is Selection's. The header's
// and the footers' row selectors raise HeaderRowSelectorClicking/Clicked and
// FooterRowSelectorClicking/Clicked.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.RowSelectors = function (grid, state, rendered, owner)
{
	Infragistics.Web.UI.RowSelectors.initializeBase(this, [grid, state, rendered, owner]);
};

Infragistics.Web.UI.RowSelectors.prototype =
{
	_priority: 3,

	_onclick: function (e)
	{
		var grid = this._grid;
		var margin = e.target.tagName == "TH" ? /(Header|Footer)RowSelector/.exec(e.target.className) : null;
		// the row that holds it is this grid's (not a child grid's)
		var holder = e.target.parentNode;
		while (holder && holder.getAttribute && !holder.getAttribute("data-ig"))
			holder = holder.parentNode;
		if (margin && holder && holder.getAttribute && grid._attrs(holder))
		{
			if (!this._raiseClientEvent(margin[1] + "RowSelectorClicking", {}).get_cancel())
				this._raiseClientEvent(margin[1] + "RowSelectorClicked", {});
			return true;
		}
		var row = grid._rowOf(e.target);
		if (!row || grid._cellOf(e.target))
			return false;
		if (this._raiseClientEvent("RowSelectorClicking", { row: row }).get_cancel())
			return true;
		var selector = this;
		window.setTimeout(function () { selector._raiseClientEvent("RowSelectorClicked", { row: row }); }, 0);
		return false;
	}
};

Infragistics.Web.UI.RowSelectors.registerClass("Infragistics.Web.UI.RowSelectors", Infragistics.Web.UI.GridBehavior);
Infragistics.Web.UI.GridBehaviorTypes["RowSelectors"] = Infragistics.Web.UI.RowSelectors;
