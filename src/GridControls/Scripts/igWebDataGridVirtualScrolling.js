// Grid client script that the grid or one of its behaviors registers; the grid's client type is in igWebDataGrid.js.
// VirtualScrolling: the scroll bar spans all the rows; scrolled near the end of the rows shown,
// the grid asks for the next ones by callback ("MoreRows" from the first row not shown) and adds
// them below. While it scrolls, a tooltip beside the scroll bar ("vsTip", its class) tells the
// number of the first row shown, as FormatToolTip may word it.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.VirtualScrolling = function (grid, state, rendered, owner)
{
	Infragistics.Web.UI.VirtualScrolling.initializeBase(this, [grid, state, rendered, owner]);
};

Infragistics.Web.UI.VirtualScrolling.prototype =
{
	_initialize: function ()
	{
		this._start = this._get_clientOnlyValue("vsStart") || 0;
		this._total = this._get_clientOnlyValue("vsRecCount") || 0;
		this._shown = this._grid._rows().length;
		this._pending = false;
	},

	// All the rows at the height of those shown.
	_contentHeight: function (table)
	{
		return this._shown ? Math.round(table.offsetHeight / this._shown * (this._total - this._start)) : 0;
	},

	_dispose: function ()
	{
		if (this._tip && this._tip.parentNode)
			this._tip.parentNode.removeChild(this._tip);
	},

	// The tooltip of the first row shown, by the scroll bar's thumb; it goes once the scrolling
	// stops.
	_showTip: function (table)
	{
		var bar = this._grid._find("vScrBar");
		if (!bar || !this._shown)
			return;
		var first = this._start + Math.floor(bar.scrollTop / (table.offsetHeight / this._shown)) + 1;
		var args = this._raiseClientEvent("FormatToolTip", { rowNumber: first, text: String(first) });
		if (!this._tip)
		{
			this._tip = document.createElement("div");
			this._tip.className = this._get_clientOnlyValue("vsTip") || "";
			this._tip.style.position = "absolute";
			this._tip.style.zIndex = 10000;
			document.body.appendChild(this._tip);
		}
		this._tip.textContent = args.get_text();
		this._tip.style.display = "";
		var box = bar.getBoundingClientRect();
		this._tip.style.left = (box.left + window.pageXOffset - this._tip.offsetWidth - 2) + "px";
		this._tip.style.top = (box.top + window.pageYOffset + bar.scrollTop / Math.max(bar.scrollHeight, 1) * box.height) + "px";
		var tip = this._tip;
		window.clearTimeout(this._tipTimer);
		this._tipTimer = window.setTimeout(function () { tip.style.display = "none"; }, 500);
	},

	_onScrolled: function (container, table)
	{
		this._showTip(table);
		var next = this._start + this._shown;
		if (this._pending || next >= this._total || !this._shown)
			return;
		var rowHeight = table.offsetHeight / this._shown;
		if (container.scrollTop + container.clientHeight < table.offsetHeight - rowHeight)
			return;
		var first = this._grid._actions.length;
		this._addAction("MoreRows", null, next);
		if (!this._commit("MoreRowsRequesting", { startIndex: next }, first, true))
			return;
		this._pending = true;
		this._grid._send(this._name, 2);
	},

	// A failed callback for more rows: the next scroll may ask again.
	_onCallbackFailed: function ()
	{
		this._pending = false;
	},

	// The answer's markup holds the grid with the rows asked for: they go below the rows shown.
	_onCallback: function (response, stateText, html)
	{
		if (response.vsStart === undefined)
			return false;
		this._pending = false;
		var grid = this._grid;
		var holder = document.createElement("div");
		holder.innerHTML = html || "";
		var rows = holder.getElementsByTagName("TR");
		var found = [];
		for (var i = 0; i < rows.length; i++)
		{
			var attrs = Infragistics.Web.UI.GridBehavior._attrs(rows[i]);
			if (attrs && attrs._prefix == grid._prefix && attrs.adr !== undefined && attrs.tag !== undefined)
				found.push(rows[i]);
		}
		var shown = grid._rows();
		var body = shown.length ? shown[shown.length - 1].parentNode : null;
		for (var r = 0; body && r < found.length; r++)
		{
			var comment = found[r].nextSibling;
			body.appendChild(found[r]);
			if (comment && comment.nodeType == 8)
				body.appendChild(comment);
		}
		this._shown += found.length;
		grid._layout();
		// the rows follow the scroll bar where it stands (and ask for more if still at the end)
		var bar = grid._find("vScrBar");
		if (bar && bar.onscroll)
			bar.onscroll();
		this._raiseClientEvent("MoreRowsReceived", { startIndex: response.vsStart, count: response.vsCount });
		return true;
	}
};

Infragistics.Web.UI.VirtualScrolling.registerClass("Infragistics.Web.UI.VirtualScrolling", Infragistics.Web.UI.GridBehavior);
Infragistics.Web.UI.GridBehaviorTypes["VirtualScrolling"] = Infragistics.Web.UI.VirtualScrolling;
