// Grid client script that the grid or one of its behaviors registers; the grid's client type is in igWebDataGrid.js.
// ColumnMoving: a header dragged onto another place among the headers moves its column
// ("HeaderDropped" with the drop slot counted with the dragged column still in place). The
// dragged header shows with the drag markup's class ("dmc"), the drop slot with the top, middle
// and bottom drop indicators ("tdic", "mdic", "bdic"); HeaderMove tells of each move.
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
				ghost.className = moving._get_clientOnlyValue("dmc") || header.element.className;
				ghost.style.cssText = "position:absolute;z-index:10000;opacity:0.7;pointer-events:none;border:1px solid gray;background:white;padding:2px;";
				document.body.appendChild(ghost);
			}
			ghost.style.left = (m.clientX + window.pageXOffset + 4) + "px";
			ghost.style.top = (m.clientY + window.pageYOffset + 4) + "px";
			var slot = moving._slot(m);
			moving._indicate(slot);
			moving._raiseClientEvent("HeaderMove", { column: header.column, targetIndex: slot });
			m.preventDefault();
		};
		var end = function (u)
		{
			document.removeEventListener("mousemove", move, true);
			document.removeEventListener("mouseup", end, true);
			if (!ghost)
				return;
			ghost.parentNode.removeChild(ghost);
			moving._indicate(null);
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

	// Shows the drop indicators at the slot's edge (above, along and below the headers), or takes
	// them away (null).
	_indicate: function (slot)
	{
		var list = this._indicators || [];
		if (slot === null)
		{
			for (var r = 0; r < list.length; r++)
				list[r].parentNode.removeChild(list[r]);
			this._indicators = null;
			return;
		}
		if (!this._indicators)
		{
			var names = ["tdic", "mdic", "bdic"];
			for (var n = 0; n < names.length; n++)
			{
				var div = document.createElement("div");
				div.className = this._get_clientOnlyValue(names[n]) || "";
				div.style.cssText = "position:absolute;z-index:10000;pointer-events:none;";
				document.body.appendChild(div);
				list.push(div);
			}
			this._indicators = list;
		}
		var headers = this._grid._headers();
		for (var i = 0; i < list.length; i++)
			list[i].style.display = slot < 0 ? "none" : "";
		if (slot < 0)
			return;
		var box = headers[Math.min(slot, headers.length - 1)].element.getBoundingClientRect();
		var x = (slot < headers.length ? box.left : box.right) + window.pageXOffset;
		var top = box.top + window.pageYOffset;
		list[1].style.height = box.height + "px";
		list[0].style.top = (top - list[0].offsetHeight) + "px";
		list[1].style.top = top + "px";
		list[2].style.top = (top + box.height) + "px";
		for (var k = 0; k < list.length; k++)
			list[k].style.left = (x - list[k].offsetWidth / 2) + "px";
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
