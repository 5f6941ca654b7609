// Grid client script that the grid or one of its behaviors registers; the grid's client type is in igWebDataGrid.js.
// Filtering: in the filter row, each column's button opens the list of rules of its type and its
// input takes the value; a rule with its value is applied ("ApplyFilter"), the rule "All" clears
// the column's filter ("RemoveColumnFilter"). Once the server has filtered, ColumnFilterAdded
// tells of each column filter it added ("ack") and DataFiltered follows.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.Filtering = function (grid, state, rendered, owner)
{
	Infragistics.Web.UI.Filtering.initializeBase(this, [grid, state, rendered, owner]);
	this._rules = {};
};

Infragistics.Web.UI.Filtering.prototype =
{
	_priority: 2,

	// The rule lists by column type, and the rules that take no value.
	_lists: { number: "NumericRuleDropDown", string: "TextRuleDropDown", date: "DateTimeRuleDropDown", boolean: "BooleanRuleDropDown" },
	_noValue: { number: [7, 8], string: [7, 8], date: [4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21], boolean: [1, 2, 3, 4] },

	_initialize: function ()
	{
		var grid = this._grid;
		var added = this._get_clientOnlyValue("ack");
		added = typeof added == "string" ? Sys.Serialization.JavaScriptSerializer.deserialize(added) : null;
		for (var a = 0; added && a < added.length; a++)
			this._raiseClientEvent("ColumnFilterAdded", { columnKey: added[a] });
		// after a full postback (a callback's answer raises it once answered)
		if (added && !grid._answering)
			this._raiseClientEvent("DataFiltered", {});
		var row = grid._find("filterRow");
		if (!row)
			return;
		var headers = grid._headers();
		var cells = grid._cells(row);
		this._cells = {};
		for (var i = 0; i < cells.length && i < headers.length; i++)
		{
			var column = headers[i].column;
			var button = cells[i].getElementsByTagName("BUTTON")[0];
			if (!column || !button)
				continue;
			this._cells[column.key] = cells[i];
			var img = button.getElementsByTagName("IMG")[0];
			this._rules[column.key] = this._ruleOfText(column.type, img ? img.alt : "");
			if (column.type == "boolean")
				continue;
			var span = cells[i].getElementsByTagName("SPAN")[0];
			var input = document.createElement("input");
			input.type = "text";
			input.style.width = "60%";
			// the value of the column's filter, as the server wrote it for the client
			var attrs = Infragistics.Web.UI.GridBehavior._attrs(cells[i]);
			var value = attrs && attrs.val !== undefined ? attrs.val.replace(/^"|"$/g, "") : "";
			if (column.type == "date" && /^\d+~\d+~\d+/.test(value))
			{
				var parts = value.split("~");
				value = new Date(parts[0], parts[1] - 1, parts[2]).toLocaleDateString();
			}
			input.value = value;
			input.setAttribute("data-column", column.key);
			if (span)
				span.parentNode.replaceChild(input, span);
			else
				cells[i].appendChild(input);
		}
		this._onListClick = Function.createDelegate(this, this._listClick);
		this._onDocumentDown = Function.createDelegate(this, this._hideList);
		document.addEventListener("mousedown", this._onDocumentDown, false);
	},

	_onAnswered: function ()
	{
		this._raiseClientEvent("DataFiltered", {});
	},

	_dispose: function ()
	{
		this._hideList();
		if (this._onDocumentDown)
			document.removeEventListener("mousedown", this._onDocumentDown, false);
	},

	// The rule whose text the filter button shows (its rule list's item of the same text), else 1.
	_ruleOfText: function (type, text)
	{
		var list = $get(this._grid._id + "_" + this._lists[type]);
		var items = list ? list.getElementsByTagName("LI") : [];
		for (var i = 0; i < items.length; i++)
			if (text && items[i].textContent.replace(/^\s+|\s+$/g, "") == text)
				return parseInt(Infragistics.Web.UI.GridBehavior._attrs(items[i]).val, 10);
		return 1;
	},

	// Whether the column has a filter: its button shows the "applied" image.
	_applied: function (key)
	{
		var img = this._cells[key].getElementsByTagName("IMG")[0];
		var attrs = Infragistics.Web.UI.GridBehavior._attrs(img);
		return !!attrs && attrs.mkr == "aftapp";
	},

	_keyOf: function (element)
	{
		for (var key in this._cells)
			if (this._cells[key] == element || this._cells[key].contains(element))
				return key;
		return null;
	},

	_onclick: function (e)
	{
		if (!this._cells)
			return false;
		var key = this._keyOf(e.target);
		if (!key)
			return false;
		var button = e.target.closest ? e.target.closest("button") : null;
		if (button)
			this._showList(key, button);
		return true;
	},

	_onkeydown: function (e)
	{
		var key = e.target.getAttribute ? e.target.getAttribute("data-column") : null;
		if (!key || !this._cells || this._cells[key] != e.target.parentNode)
			return false;
		if (e.keyCode == 13)
		{
			e.preventDefault();
			this._apply(key, this._rules[key] || 1, e.target.value);
		}
		return true;
	},

	_showList: function (key, button)
	{
		this._hideList();
		var column = this._grid._columnsByKey[key];
		var list = $get(this._grid._id + "_" + this._lists[column.type]);
		if (!list || this._raiseClientEvent("FilterDropdownDisplaying", { columnKey: key }).get_cancel())
			return;
		this._openList(list, button);
		this._listKey = key;
		// the column's rule is the list's selected item, the item under the mouse its hover item
		var items = list.getElementsByTagName("LI");
		var selected = this._get_clientOnlyValue("frddsic");
		var hover = this._get_clientOnlyValue("frddhic");
		var current = this._applied(key) ? this._rules[key] : 0;
		for (var i = 0; i < items.length && selected; i++)
		{
			if (parseInt(Infragistics.Web.UI.GridBehavior._attrs(items[i]).val, 10) == current)
				Sys.UI.DomElement.addCssClass(items[i], selected);
			else
				Sys.UI.DomElement.removeCssClass(items[i], selected);
		}
		list.onmouseover = list.onmouseout = function (e)
		{
			var item = e.target.closest ? e.target.closest("li") : null;
			if (item && hover)
				Sys.UI.DomElement[e.type == "mouseover" ? "addCssClass" : "removeCssClass"](item, hover);
		};
		this._raiseClientEvent("FilterDropdownDisplayed", { columnKey: key });
	},

	_hideList: function (e)
	{
		if (!this._list || (e && this._list.contains(e.target)))
			return;
		this._raiseClientEvent("FilterDropdownHiding", { columnKey: this._listKey });
		this._list.style.display = "none";
		this._list.style.visibility = "hidden";
		this._list.removeEventListener("click", this._onListClick, false);
		this._list = null;
		this._raiseClientEvent("FilterDropdownHidden", { columnKey: this._listKey });
	},

	_listClick: function (e)
	{
		var item = e.target.closest ? e.target.closest("li") : null;
		var attrs = Infragistics.Web.UI.GridBehavior._attrs(item);
		if (!attrs)
			return;
		var key = this._listKey;
		var rule = parseInt(attrs.val, 10);
		this._hideList();
		this._rules[key] = rule;
		var column = this._grid._columnsByKey[key];
		var input = this._cells[key].getElementsByTagName("INPUT")[0];
		if (rule == 0 && !this._applied(key))
		{
			if (input)
				input.value = "";
		}
		else if (rule == 0 || Array.indexOf(this._noValue[column.type], rule) >= 0 || (input && input.value !== ""))
			this._apply(key, rule, input ? input.value : "");
		else if (input)
			input.focus();
	},

	// A rule with its value for a column; rule 0 ("All") clears the column's filter.
	_apply: function (key, rule, text)
	{
		var column = this._grid._columnsByKey[key];
		// a value the server can't read for the column is not sent: its input stays open for it
		if (rule != 0 && Array.indexOf(this._noValue[column.type], rule) < 0 && !this._grid._validText(key, text))
		{
			var input = this._cells[key].getElementsByTagName("INPUT")[0];
			if (input)
			{
				input.focus();
				input.select();
			}
			return;
		}
		var first = this._grid._actions.length;
		if (rule == 0)
			this._addAction("RemoveColumnFilter", null, key);
		else
		{
			var value = text || "";
			if (column.type == "date" && value)
			{
				var d = new Date(value);
				if (!isNaN(d.getTime()))
					value = [d.getFullYear(), d.getMonth() + 1, d.getDate(), 0, 0, 0, 0].join("~");
			}
			if (Array.indexOf(this._noValue[column.type], rule) >= 0)
				value = "";
			this._addAction("ApplyFilter", null, [{ _columnKey: key, _columnType: column.type, _condition: { _rule: rule, _value: value } }]);
		}
		this._commit("DataFiltering", { columnKey: key, rule: rule, value: text }, first);
	}
};

Infragistics.Web.UI.Filtering.registerClass("Infragistics.Web.UI.Filtering", Infragistics.Web.UI.GridBehavior);
Infragistics.Web.UI.GridBehaviorTypes["Filtering"] = Infragistics.Web.UI.Filtering;
