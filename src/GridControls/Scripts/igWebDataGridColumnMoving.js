// Grid client script that the grid or one of its behaviors registers; the grid's client type is in igWebDataGrid.js.
// ColumnMoving: a header dragged onto another place among the headers moves its column
// ("HeaderDropped" with the drop slot counted with the dragged column still in place).
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.ColumnMoving = function (grid, state, rendered, owner)
{
	Infragistics.Web.UI.ColumnMoving.initializeBase(this, [grid, state, rendered, owner]);
};

Infragistics.Web.UI.ColumnMoving.prototype =
{
	_priority: 4,

	_onmousedown: function (e)
	{
		var grid = this._grid;
		var header = grid._headerOf(e.target);
		// the pin and summary buttons of a header are no handles
		if (!header || e.button != 0 || grid._dragging || e.target.getAttribute("mkr") == "fixBtn" || grid._closest(e.target, function (a) { return a.mkr == "sumBtn"; }))
			return false;
		var headers = grid._headers();
		var from = 0;
		while (from < headers.length && headers[from].key != header.key)
			from++;
		var moving = this;
		var startX = e.clientX, startY = e.clientY;
		var ghost = null;
		var move = function (m)
		{
			if (!ghost)
			{
				if (Math.abs(m.clientX - startX) + Math.abs(m.clientY - startY) < 6)
					return;
				if (moving._raiseClientEvent("HeaderDragStart", { column: header.column }).get_cancel())
				{
					end(null);
					return;
				}
				grid._dragging = true;
				ghost = document.createElement("div");
				ghost.textContent = header.element.textContent;
				ghost.className = header.element.className;
				ghost.style.cssText = "position:absolute;z-index:10000;opacity:0.7;pointer-events:none;border:1px solid gray;background:white;padding:2px;";
				document.body.appendChild(ghost);
			}
			ghost.style.left = (m.clientX + window.pageXOffset + 4) + "px";
			ghost.style.top = (m.clientY + window.pageYOffset + 4) + "px";
			m.preventDefault();
		};
		var end = function (u)
		{
			document.removeEventListener("mousemove", move, true);
			document.removeEventListener("mouseup", end, true);
			if (!ghost)
				return;
			ghost.parentNode.removeChild(ghost);
			grid._dragging = false;
			// the click that ends the drag is no click on the header
			grid._noClick = true;
			window.setTimeout(function () { grid._noClick = false; }, 0);
			moving._raiseClientEvent("HeaderDragEnd", { column: header.column });
			var slot = u ? moving._slot(u) : -1;
			if (slot < 0 || slot == from || slot == from + 1)
				return;
			var first = grid._actions.length;
			moving._addAction("HeaderDropped", null, Sys.Serialization.JavaScriptSerializer.serialize({ SourceColumn: header.key, TargetIndex: slot, OriginalIndex: from }));
			moving._commit("HeaderDropped", { column: header.column, targetIndex: slot }, first);
		};
		document.addEventListener("mousemove", move, true);
		document.addEventListener("mouseup", end, true);
		return true;
	},

	// The slot among the headers under the mouse: before the header (left half) or after it.
	_slot: function (e)
	{
		var headers = this._grid._headers();
		for (var i = 0; i < headers.length; i++)
		{
			var box = headers[i].element.getBoundingClientRect();
			if (e.clientX >= box.left && e.clientX <= box.right && e.clientY >= box.top - 20 && e.clientY <= box.bottom + 20)
				return e.clientX < box.left + box.width / 2 ? i : i + 1;
		}
		return -1;
	}
};

Infragistics.Web.UI.ColumnMoving.registerClass("Infragistics.Web.UI.ColumnMoving", Infragistics.Web.UI.GridBehavior);
Infragistics.Web.UI.GridBehaviorTypes["ColumnMoving"] = Infragistics.Web.UI.ColumnMoving;
