// Grid client script that the grid or one of its behaviors registers; the grid's client type is in igWebDataGrid.js.
// SummaryRow: the summary button of a header lists the summaries that the column's type takes (as
// the server's type rules say, and of those the ones its column setting shows), those of its
// column checked; a click on one adds it to the column or removes it ("AddSum" / "RemoveSum").
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.SummaryRow = function (grid, state, rendered, owner)
{
	Infragistics.Web.UI.SummaryRow.initializeBase(this, [grid, state, rendered, owner]);
};

Infragistics.Web.UI.SummaryRow.prototype =
{
	_priority: 1,

	_initialize: function ()
	{
		this._onListClick = Function.createDelegate(this, this._listClick);
		this._onDocumentDown = Function.createDelegate(this, this._hide);
		document.addEventListener("mousedown", this._onDocumentDown, false);
	},

	_dispose: function ()
	{
		this._hide();
		document.removeEventListener("mousedown", this._onDocumentDown, false);
	},

	// The summary types (SummaryType values) the column has.
	_summaries: function (key)
	{
		var types = [];
		for (var i = 0; i < this._state.objects.length; i++)
		{
			var info = this._state.objects[i];
			if (info.get_value(0) != key || !info.collections)
				continue;
			var list = info.collections[0] || {};
			for (var adr in list)
				if (list[adr] && list[adr][1] && list[adr][1].c)
					types.push(list[adr][1].c.type);
		}
		return types;
	},

	// Whether the column takes the summary type: Count any column, Minimum and Maximum a number
	// or date column, Average and Sum a number column; where the column's setting lists
	// summaries ("srsv", "|"-joined, with "srss" telling which show), one of those shown; none
	// where its setting turns EnableColumnSummaryOptions ("srsecso") off (its list shows only the
	// summaries the column has).
	_allowed: function (key, type)
	{
		var column = this._grid._columnsByKey[key];
		var columnType = column ? column.type : "";
		if ((type == 1 || type == 2) && columnType != "number" && columnType != "date")
			return false;
		if ((type == 3 || type == 4) && columnType != "number")
			return false;
		var setting = this._state.get_item(0, key);
		var c = setting && setting[1] && setting[1].c ? setting[1].c : null;
		if (c && c.srsecso === false)
			return false;
		if (!c || !c.srcc)
			return true;
		var types = String(c.srsv).split("|");
		var shown = String(c.srss).split("|");
		for (var i = 0; i < types.length; i++)
			if (parseInt(types[i], 10) == type && shown[i] == "1")
				return true;
		return false;
	},

	_onclick: function (e)
	{
		var grid = this._grid;
		var button = grid._closest(e.target, function (a) { return a.mkr == "sumBtn"; });
		if (!button)
			return false;
		var header = grid._headerOf(button);
		if (header)
			this._show(header.key, button);
		return true;
	},

	_show: function (key, button)
	{
		this._hide();
		var list = $get(this._grid._id + "_SummaryDropDown");
		if (!list || this._raiseClientEvent("SummaryDropdownDisplaying", { columnKey: key }).get_cancel())
			return;
		var types = this._summaries(key);
		var items = list.getElementsByTagName("LI");
		for (var i = 0; i < items.length; i++)
		{
			var img = items[i].getElementsByTagName("IMG")[0];
			var type = parseInt(Infragistics.Web.UI.GridBehavior._attrs(items[i]).val, 10);
			var on = Array.indexOf(types, type) >= 0;
			items[i].style.display = on || this._allowed(key, type) ? "" : "none";
			if (img)
			{
				img.src = img.src.replace(/[^\/]*$/, this._get_clientOnlyValue(on ? "srcc" : "srcu") || img.src.replace(/.*\//, ""));
				img.alt = img.title = items[i].textContent.replace(/^\s+|\s+$/g, "") + (this._get_clientOnlyValue(on ? "srct" : "srut") || "");
			}
		}
		this._openList(list, button);
		this._key = key;
		this._raiseClientEvent("SummaryDropdownDisplayed", { columnKey: key });
	},

	_hide: function (e)
	{
		if (!this._list || (e && e.type == "mousedown" && this._list.contains(e.target)))
			return;
		this._raiseClientEvent("SummaryDropdownHiding", { columnKey: this._key });
		this._list.style.display = "none";
		this._list.style.visibility = "hidden";
		this._list.removeEventListener("click", this._onListClick, false);
		this._list = null;
		this._raiseClientEvent("SummaryDropdownHidden", { columnKey: this._key });
	},

	_listClick: function (e)
	{
		var item = e.target.closest ? e.target.closest("li") : null;
		var attrs = Infragistics.Web.UI.GridBehavior._attrs(item);
		var key = this._key;
		this._hide();
		if (!attrs)
			return;
		var type = parseInt(attrs.val, 10);
		var on = Array.indexOf(this._summaries(key), type) >= 0;
		var first = this._grid._actions.length;
		this._addAction(on ? "RemoveSum" : "AddSum", null, key, { val: type, name: "" });
		this._commit(null, null, first);
	}
};

Infragistics.Web.UI.SummaryRow.registerClass("Infragistics.Web.UI.SummaryRow", Infragistics.Web.UI.GridBehavior);
Infragistics.Web.UI.GridBehaviorTypes["SummaryRow"] = Infragistics.Web.UI.SummaryRow;
