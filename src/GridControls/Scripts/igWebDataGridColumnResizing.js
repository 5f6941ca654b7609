// Grid client script that the grid or one of its behaviors registers; the grid's client type is in igWebDataGrid.js.
// ColumnResizing: the right edge of a header dragged sideways resizes its column: the column's
// width (property 5 of the grid's column) and "ColumnResized" with the width it had;
// ColumnResizeDragging tells of each move.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.ColumnResizing = function (grid, state, rendered, owner)
{
	Infragistics.Web.UI.ColumnResizing.initializeBase(this, [grid, state, rendered, owner]);
};

Infragistics.Web.UI.ColumnResizing.prototype =
{
	_priority: 3,

	_edge: function (e)
	{
		var header = this._grid._headerOf(e.target);
		if (!header)
			return null;
		var box = header.element.getBoundingClientRect();
		return box.right - e.clientX <= 5 ? header : null;
	},

	_onmousemove: function (e)
	{
		if (this._grid._dragging)
			return false;
		var header = this._grid._headerOf(e.target);
		if (header)
			header.element.style.cursor = this._edge(e) ? "col-resize" : "";
		return false;
	},

	_onmousedown: function (e)
	{
		var grid = this._grid;
		var header = e.button == 0 ? this._edge(e) : null;
		if (!header || grid._dragging)
			return false;
		if (this._raiseClientEvent("ColumnResizing", { column: header.column }).get_cancel())
			return true;
		e.preventDefault();
		grid._dragging = true;
		var headers = grid._headers();
		var position = 0;
		while (position < headers.length && headers[position].key != header.key)
			position++;
		// the width that style.width sets: the header's content box (its padding and border come on top)
		var original = Math.round(parseFloat(getComputedStyle(header.element).width));
		var startX = e.clientX;
		var width = original;
		var resizing = this;
		var move = function (m)
		{
			width = Math.max(original + m.clientX - startX, 10);
			grid._setColumnWidth(position, width + "px");
			resizing._raiseClientEvent("ColumnResizeDragging", { column: header.column, width: width + "px" });
			m.preventDefault();
		};
		var end = function ()
		{
			document.removeEventListener("mousemove", move, true);
			document.removeEventListener("mouseup", end, true);
			grid._dragging = false;
			// the click that ends the drag is no click on the header
			grid._noClick = true;
			window.setTimeout(function () { grid._noClick = false; }, 0);
			if (width == original)
				return;
			grid._state.set_itemValue(0, header.column.address, 5, width + "px");
			var first = grid._actions.length;
			resizing._addAction("ColumnResized", null, Sys.Serialization.JavaScriptSerializer.serialize({ SourceColumn: header.key, ResizedColumns: [header.key], OriginalWidths: [original + "px"] }));
			resizing._commit("ColumnResized", { column: header.column, width: width + "px" }, first);
		};
		document.addEventListener("mousemove", move, true);
		document.addEventListener("mouseup", end, true);
		return true;
	}
};

Infragistics.Web.UI.ColumnResizing.registerClass("Infragistics.Web.UI.ColumnResizing", Infragistics.Web.UI.GridBehavior);
Infragistics.Web.UI.GridBehaviorTypes["ColumnResizing"] = Infragistics.Web.UI.ColumnResizing;
