// Grid client script that the grid or one of its behaviors registers; the grid's client type is in igWebDataGrid.js.
// Client rendering (EnableClientRendering): the server renders an empty body and hands the row
// template ("tmpl", with ${...} and {{html}}, {{if}}/{{else}} placeholders), the empty rows
// template ("ertmpl"), the data (the state's fifth entry) and its ClientBindingDataContext. The
// grid renders its rows from the template and the data, or, where the data context names a
// service (ServiceUri and OperationName), from the data that the service answers, raising
// DataBinding (which can cancel), RowRendering, RowRendered and DataBound; a column shows the
// value of its client binding where it has one.
Type.registerNamespace("Infragistics.Web.UI");

// The row template as a function of $item ({grid, data, rowIndex}); ${expr} is written encoded,
// {{html expr}} as it is, {{if expr}}, {{else expr}}, {{else}} and {{/if}} choose parts. The
// expressions see the data's fields by name, $item, and $item as this.
Infragistics.Web.UI.GridTemplate = function (text)
{
	var code = ["var $out = [];\nwith ($data) {\n"];
	var parts = text.split(/(\$\{[\s\S]*?\}|\{\{[\s\S]*?\}\})/);
	for (var i = 0; i < parts.length; i++)
	{
		var part = parts[i];
		var m;
		if (!part)
			continue;
		if ((m = /^\$\{([\s\S]*)\}$/.exec(part)))
			code.push("$out.push($enc(" + m[1] + "));\n");
		else if ((m = /^\{\{html\s+([\s\S]*)\}\}$/.exec(part)))
			code.push("$out.push($str(" + m[1] + "));\n");
		else if ((m = /^\{\{if\s+([\s\S]*)\}\}$/.exec(part)))
			code.push("if (" + m[1] + ") {\n");
		else if ((m = /^\{\{else\s+([\s\S]+)\}\}$/.exec(part)))
			code.push("} else if (" + m[1] + ") {\n");
		else if (/^\{\{else\s*\}\}$/.test(part))
			code.push("} else {\n");
		else if (/^\{\{\/if\s*\}\}$/.test(part))
			code.push("}\n");
		else
			code.push("$out.push(" + Sys.Serialization.JavaScriptSerializer.serialize(part) + ");\n");
	}
	code.push("}\nreturn $out.join('');");
	this._render = new Function("$item", "$data", "$enc", "$str", code.join(""));
};

Infragistics.Web.UI.GridTemplate.prototype =
{
	render: function (item)
	{
		var str = Infragistics.Web.UI.GridTemplate._str;
		return this._render.call(item, item, item.data, function (value) { return str(value).replace(/&/g, "&amp;").replace(/</g, "&lt;").replace(/>/g, "&gt;").replace(/"/g, "&quot;"); }, str);
	}
};

Infragistics.Web.UI.GridTemplate._str = function (value)
{
	return value === null || value === undefined ? "" : String(value);
};

Infragistics.Web.UI.GridTemplate.registerClass("Infragistics.Web.UI.GridTemplate");

// A date as the server writes it for the client: "year~month~day~hour~minute~second~ms".
Infragistics.Web.UI.GridTemplate._date = function (value)
{
	if (typeof value != "string" || !/^\d+~\d+~\d+~/.test(value))
		return value;
	var p = value.split("~");
	return new Date(p[0], p[1] - 1, p[2], p[3] || 0, p[4] || 0, p[5] || 0, p[6] || 0);
};

(function (grid)
{
	// What the row template calls: the columns (by index) that format a value by their
	// DataFormatString ("cf"), ...
	grid.get_columns = function ()
	{
		var columns = this._columns;
		return {
			get_column: function (index)
			{
				var column = null;
				for (var i = 0; i < columns.length; i++)
					if (columns[i].index == index)
						column = columns[i];
				return {
					_formatValue: function (value)
					{
						value = Infragistics.Web.UI.GridTemplate._date(value);
						if (value === null || value === undefined)
							return "";
						var format = column && column.c.cf;
						if (format)
							return String.localeFormat(format, value);
						return value instanceof Date ? value.localeFormat("G") : String(value);
					}
				};
			}
		};
	};

	// ... the text of a cell, encoded where the column says (and its lines kept where it is
	// multiline) ...
	grid._renderFormatedValue = function (item, text, htmlEncode, multiline)
	{
		text = Infragistics.Web.UI.GridTemplate._str(text);
		if (htmlEncode)
			text = text.replace(/&/g, "&amp;").replace(/</g, "&lt;").replace(/>/g, "&gt;");
		return multiline ? text.replace(/\r?\n/g, "<br/>") : text;
	};

	// ... and a date data key in the server's form.
	grid._gridUtil =
	{
		_convertClientDateToServerString: function (value)
		{
			var d = Infragistics.Web.UI.GridTemplate._date(value);
			return d instanceof Date ? [d.getFullYear(), d.getMonth() + 1, d.getDate(), d.getHours(), d.getMinutes(), d.getSeconds(), d.getMilliseconds()].join("~") : value;
		}
	};

	// Renders the rows where the server left the body empty for the client: from the data that
	// the state holds, or, where the data context names a service to fetch from, from its answer.
	grid._renderRows = function ()
	{
		if (!this._get_clientOnlyValue("ecr"))
			return;
		var context = this._dataContext();
		var uri = context ? context.get_value(1) : null;
		if (uri && context.get_value(3) !== false)
		{
			this._fetch(uri + (context.get_value(2) ? "/" + context.get_value(2) : ""), context.get_value(4));
			return;
		}
		this._bindRows((this._props || this._clientbindingprops || [])[4] || []);
	};

	// The ClientBindingDataContext: the object after the behaviors in the grid's state.
	grid._dataContext = function ()
	{
		var objects = this._state.objects;
		var start = 1 + (objects[0] ? (objects[0].get_value(0) || 0) : 0);
		var count = objects[start] ? (objects[start].get_value(0) || 0) : 0;
		return objects[start + count + 1] || null;
	};

	// The columns' client bindings (ClientBindingSettings, one a column in the columns' order,
	// after the data context in the state): FieldName names the data's field that the column
	// shows, ConverterFunction a function of the page that turns its value into the one shown,
	// ExpressionString an expression that gives the value shown (it sees the data's fields by
	// name, $item, and the value as value).
	grid._clientBindings = function ()
	{
		var objects = this._state.objects;
		var at = objects.indexOf(this._dataContext());
		var bindings = [];
		for (var i = 0; at >= 0 && i < (this._get_clientOnlyValue("cbc") || 0); i++)
		{
			var binding = objects[at + 1 + i];
			var column = null;
			for (var c = 0; c < this._columns.length; c++)
				if (this._columns[c].index == i)
					column = this._columns[c];
			if (!binding || !column || !(binding.get_value(5) || binding.get_value(7) || binding.get_value(8)))
				continue;
			var expression = binding.get_value(8);
			bindings.push({ name: column.dataField || column.key, field: binding.get_value(5) || column.dataField || column.key, converter: binding.get_value(7),
				expression: expression ? new Function("$item", "$data", "value", "with ($data) { return (" + expression + "); }") : null });
		}
		return bindings;
	};

	// The data of a row as its template reads it: each bound column's field holds its binding's value.
	grid._boundData = function (item, bindings)
	{
		if (!bindings.length)
			return item.data;
		var data = {};
		for (var name in item.data)
			data[name] = item.data[name];
		for (var i = 0; i < bindings.length; i++)
		{
			var value = item.data[bindings[i].field];
			if (bindings[i].converter)
				value = window[bindings[i].converter](value);
			if (bindings[i].expression)
				value = bindings[i].expression.call(item, item, item.data, value);
			data[bindings[i].name] = value;
		}
		return data;
	};

	// Asks the service for the data (its FetchParameters as the JSON posted) and renders it; a
	// service of ASP.NET answers {d: data}.
	grid._fetch = function (url, parameters)
	{
		var request = new XMLHttpRequest();
		var grid = this;
		request.open("POST", url, true);
		request.setRequestHeader("Content-Type", "application/json; charset=utf-8");
		request.onreadystatechange = function ()
		{
			if (request.readyState != 4)
				return;
			if (request.status != 200)
				throw new Error("The data service of " + grid._id + " failed: " + request.status);
			var answer = Sys.Serialization.JavaScriptSerializer.deserialize(request.responseText);
			grid._bindRows(answer && answer.d !== undefined ? answer.d : answer);
			grid._layout();
		};
		request.send(parameters || "{}");
	};

	grid._bindRows = function (data)
	{
		var body = this._find("rows");
		if (!body || this._raiseClientEvent("DataBinding", { dataSource: data }).get_cancel())
			return;
		var rows = this._rows();
		for (var r = 0; r < rows.length; r++)
		{
			if (rows[r].nextSibling && rows[r].nextSibling.nodeType == 8)
				body.removeChild(rows[r].nextSibling);
			body.removeChild(rows[r]);
		}
		var template = new Infragistics.Web.UI.GridTemplate(this._get_clientOnlyValue("tmpl") || "");
		var alt = this._get_clientOnlyValue("rac");
		var bindings = this._clientBindings();
		var holder = document.createElement("tbody");
		for (var i = 0; i < data.length; i++)
		{
			var item = { grid: this, data: data[i], rowIndex: i };
			item.data = this._boundData(item, bindings);
			this._raiseClientEvent("RowRendering", { dataItem: data[i], rowIndex: i });
			holder.innerHTML = template.render(item);
			var row = holder.getElementsByTagName("TR")[0];
			if (!row)
				continue;
			// the row carries the marker of a data row, its address the data's index
			row.setAttribute("data-ig", this._prefix + ".0:adr:" + i + ":tag:");
			if (i % 2 && alt)
				Sys.UI.DomElement.addCssClass(row, alt);
			while (holder.firstChild)
				body.appendChild(holder.firstChild);
			this._raiseClientEvent("RowRendered", { row: row, dataItem: data[i], rowIndex: i });
		}
		var empty = this._get_clientOnlyValue("ertmpl");
		if (!data.length && empty)
		{
			holder.innerHTML = empty;
			while (holder.firstChild)
				body.appendChild(holder.firstChild);
		}
		this._raiseClientEvent("DataBound", {});
	};
})(Infragistics.Web.UI.WebDataGrid.prototype);
