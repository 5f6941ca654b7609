// Client types of WebHierarchicalDataGrid and of its grid views (ContainerGrid): row expanders and
// child rows loaded on demand, the group-by area, grouping and group rows.
Type.registerNamespace("Infragistics.Web.UI");

// Client type of WebHierarchicalDataGrid, named by its script descriptor. It keeps the grouping
// actions (addGrpCol, removeGrpCol, chngGrpColSortDir) that its bot reads from the additional state.
Infragistics.Web.UI.WebHierarchicalDataGrid = function (element)
{
	Infragistics.Web.UI.WebHierarchicalDataGrid.initializeBase(this, [element]);
	this._actions = [];
};

Infragistics.Web.UI.WebHierarchicalDataGrid.prototype =
{
	// The top grid view: the ContainerGrid of the grid's own rows.
	get_gridView: function ()
	{
		return $find(this._get_clientOnlyValue("gvId"));
	},

	_getAdditionalState: function ()
	{
		return this._actions.length ? this._actions : null;
	},

	_clearTransactions: function ()
	{
		Infragistics.Web.UI.WebHierarchicalDataGrid.callBaseMethod(this, "_clearTransactions");
		this._actions = [];
	},

	// The grouping settings of the band at bandAdr ("0" the grid's own, "0_1" its second band...)
	// as rendered: the grid's are its first object, a band's the band's first; the bands follow the
	// columns ([settings, column count, columns..., band count, bands...]). The settings' first
	// object is the remove button of the band's grouped columns.
	_groupingSettings: function (bandAdr)
	{
		var band = this._state;
		var path = bandAdr.split("_");
		for (var i = 1; i < path.length && band; i++)
		{
			var columns = band.objects[1] ? band.objects[1].get_value(0) || 0 : 0;
			band = band.objects[3 + columns + parseInt(path[i], 10)];
		}
		return band ? band.objects[0] : null;
	},

	// A column's item ([positional, occasional]) in a band's grouped columns (collection 0, the
	// key first) or in its column settings (collection 1: groupable first; "ck" the key, "sortDir"
	// the default sort direction, "shRmBtn" whether its label shows the remove button), or null.
	_groupingItem: function (bandAdr, collection, key)
	{
		var settings = this._groupingSettings(bandAdr);
		var items = settings && settings.collections ? settings.collections[collection] : null;
		for (var adr in items || {})
		{
			var item = items[adr];
			var c = item && item[1] && item[1].c ? item[1].c : {};
			if ((collection == 0 ? item && item[0] && item[0][0] : c.ck) == key)
				return item;
		}
		return null;
	},

	// A client-only value of a band's column setting, or null.
	_columnSetting: function (bandAdr, key, name)
	{
		var item = this._groupingItem(bandAdr, 1, key);
		return item && item[1] && item[1].c && item[1].c[name] !== undefined ? item[1].c[name] : null;
	},

	// The sort direction (0 ascending, 1 descending) of a band's grouped column.
	_groupedColumnSortDirection: function (bandAdr, key)
	{
		var item = this._groupingItem(bandAdr, 0, key);
		return item && item[1] && item[1].c ? item[1].c.sortDir : 0;
	},

	// A grouping change of the band at value.bandAdr, as GroupingSettings.ProcessCallBack reads it;
	// a GroupedColumnsChanging handler that cancels stops it. The server groups the rows anew.
	// Both grouped-columns events give the action as the server's GroupByChangeAction (cbAct):
	// 0 group, 1 ungroup, 2 move, 3 change of sort direction.
	_changeGrouping: function (type, value)
	{
		var view = this.get_gridView();
		var action = { addGrpCol: 0, insertGrpCol: 0, removeGrpCol: 1, moveGrpCol: 2, chngGrpColSortDir: 3 }[type];
		var args = view._raiseClientEvent("GroupedColumnsChanging", { action: action, bandAddress: value.bandAdr, columnKey: value.colKey });
		if (args.get_cancel())
			return;
		value.fireEvnt = true;
		this._actions.push({ type: type, value: value });
		if (view._get_clientOnlyValue("ea") == "false")
			this._postBack();
		else
			this._callback({});
	},

	// The answer of a grouping callback ends with the grid's client state, its markup and its
	// style rules: the grid takes them and its grid views are made anew by the answer's scripts.
	_onCallbackAnswer: function (answer)
	{
		var list = answer.returnList || [];
		if (list.length < 3)
			return;
		var element = this.get_element();
		this._disposeInner();
		var holder = document.createElement("div");
		holder.innerHTML = list[list.length - 2];
		var fresh = holder.querySelector("#" + this._id);
		element.innerHTML = "";
		while (fresh && fresh.firstChild)
			element.appendChild(fresh.firstChild);
		this._props = Sys.Serialization.JavaScriptSerializer.deserialize(list[list.length - 3]);
		this._state = new Infragistics.Web.UI.ClientStateObject(this._props);
		var css = Sys.Serialization.JavaScriptSerializer.deserialize(list[list.length - 1]);
		if (css)
			this.__appendStyles(css);
		Infragistics.Web.UI.CallbackManager.runScripts(answer.scripts);
	}
};

Infragistics.Web.UI.WebHierarchicalDataGrid.registerClass("Infragistics.Web.UI.WebHierarchicalDataGrid", Infragistics.Web.UI.ControlMain);

// Client type of the grid views of WebHierarchicalDataGrid (its top rows and each row island),
// named by ContainerGridBot's descriptor. Its additional state is what ContainerGridBot reads:
// [row expansion states, resizing infos, group row states, the data grid's own state].
Infragistics.Web.UI.ContainerGrid = function (element)
{
	Infragistics.Web.UI.ContainerGrid.initializeBase(this, [element]);
	this._rowStates = {};
	this._groupRowStates = {};
};

Infragistics.Web.UI.ContainerGrid.prototype =
{
	_initializeControl: function ()
	{
		// the data grid's own initialization sets the markup up (_setUp) where it has one
		Infragistics.Web.UI.ContainerGrid.callBaseMethod(this, "_initializeControl");
		if (!Infragistics.Web.UI.WebDataGrid.prototype._setUp)
			this._setUp();
		this._onClick = Function.createDelegate(this, this._click);
		$addHandler(this.get_element(), "click", this._onClick);
		this._onButtonMouse = Function.createDelegate(this, this._buttonMouse);
		var types = ["mouseover", "mouseout", "mousedown", "mouseup"];
		for (var i = 0; i < types.length; i++)
			this.get_element().addEventListener(types[i], this._onButtonMouse, false);
		// the server tells which grouping change it made
		var main = this.get_mainGrid();
		if (this._get_clientOnlyValue("lvl") === 0 && main && main._get_clientOnlyValue("cbAct") !== null)
			this._raiseClientEvent("GroupedColumnsChanged", { action: main._get_clientOnlyValue("cbAct"), bandAddress: main._get_clientOnlyValue("cbBnd") });
	},

	// Sets the markup up, at first and whenever the data grid renders it anew: shows what the
	// renderer hid, sizes grouped rows, makes the child grids and wires the group-by area.
	_setUp: function ()
	{
		var base = Infragistics.Web.UI.WebDataGrid.prototype._setUp;
		if (base)
			base.call(this);
		this._hash = String(this._get_clientOnlyValue("cgxah"));
		var hidden = this.get_element().querySelectorAll("[data-ig$='.hdn']");
		for (var i = 0; i < hidden.length; i++)
		{
			if (this._owns(hidden[i]))
				hidden[i].style.visibility = "";
		}
		if (this._get_clientOnlyValue("grpRowCnt"))
			this._addSizeRow();
		// the child grids' descriptors close the objects: they are the client's alone (the server
		// skips their slots) and each child grid posts its own state, so they leave the state
		var count = this._get_clientOnlyValue("descCnt") || 0;
		var objects = this._state.objects;
		this._createChildGrids(objects.splice(objects.length - count, count));
		if (this._get_clientOnlyValue("lvl") === 0)
			this._initializeGroupArea();
	},

	// The data grid's behaviors see a band's own cells: the group indent and expander cells ahead
	// of the data are none of theirs.
	_cells: function (row)
	{
		return Infragistics.Web.UI.ContainerGrid.callBaseMethod(this, "_cells", [row]).slice(this._get_clientOnlyValue("inccio") || 0);
	},

	_rowIdPair: function (row)
	{
		return this._idPair(row);
	},

	// A row added in batch mode is a copy of the add row (or of the first row, with its expander):
	// its cells ahead of the data are made empty, with the classes that the editing (core) gives
	// them: the expansion cell ("ecc", where the band has child bands) last, the group indent cell
	// ("gic") before it when grouped.
	_newRowLeadingCells: function (row, core)
	{
		var leading = this._get_clientOnlyValue("inccio") || 0;
		var expansion = core._get_clientOnlyValue("ecc");
		for (var i = 0; i < leading; i++)
		{
			var cell = document.createElement("td");
			cell.className = (expansion !== null && i == leading - 1 ? expansion : core._get_clientOnlyValue("gic")) || "";
			row.replaceChild(cell, row.cells[i]);
		}
	},

	// A column's width in the header row and in the rows of this grid view (not its islands).
	_setColumnWidth: function (position, width)
	{
		var leading = this._get_clientOnlyValue("inccio") || 0;
		var count = this._headers().length;
		var rows = [];
		var all = this.get_element().querySelectorAll("[data-ig]");
		for (var i = 0; i < all.length; i++)
		{
			var x = Infragistics.Web.UI.ContainerGrid._x(all[i]);
			if (x.hash == this._hash && x.mkr == "columnHeaderRow")
				rows.push(all[i]);
			if (x.hash == this._hash && x.mkr == "rows")
				rows = rows.concat(Array.prototype.slice.call(all[i].rows));
		}
		for (var r = 0; r < rows.length; r++)
		{
			var cells = rows[r].cells;
			if (cells.length == leading + count)
				cells[leading + position].style.width = width;
		}
	},

	// A column moved or resized in a grid view whose columns are its band's (the behavior's "agc"
	// false) is moved or resized in the band: the main grid sends it as moveCol or resizeCol (as
	// WebHierarchicalDataGrid.ProcessCallBack reads them) and renders every grid view anew.
	_send: function (behaviorName, flag)
	{
		var behavior = this._behavior(behaviorName);
		var kind = { ColumnMoving: ["HeaderDropped", "moveCol", "moveInfo"], ColumnResizing: ["ColumnResized", "resizeCol", "resizeInfo"] }[behaviorName];
		if (!kind || !behavior || behavior._get_clientOnlyValue("agc") !== false)
		{
			Infragistics.Web.UI.ContainerGrid.callBaseMethod(this, "_send", [behaviorName, flag]);
			return;
		}
		var main = this.get_mainGrid();
		for (var i = 0; i < this._actions.length; i++)
		{
			var action = this._actions[i];
			if (action.ownerName != behaviorName || action.type != kind[0])
				continue;
			var value = { bandAdr: this._get_clientOnlyValue("bandAdr") };
			value[kind[2]] = Sys.Serialization.JavaScriptSerializer.deserialize(action.value);
			// the width that the resizing gave the column (its property 5)
			var column = this._columnsByKey[value[kind[2]].SourceColumn];
			if (kind[1] == "resizeCol")
				value.newSize = parseInt(this._state.get_itemValue(0, column ? column.address : null, 5), 10);
			main._actions.push({ type: kind[1], value: value });
			this._actions.splice(i--, 1);
		}
		if (flag == 2 || (!flag && this._get_clientOnlyValue("ea") != "false"))
			main._callback({});
		else
			main._postBack();
	},

	dispose: function ()
	{
		if (this._onClick)
			$removeHandler(this.get_element(), "click", this._onClick);
		this._onClick = null;
		var types = ["mouseover", "mouseout", "mousedown", "mouseup"];
		for (var i = 0; this._onButtonMouse && i < types.length; i++)
			this.get_element().removeEventListener(types[i], this._onButtonMouse, false);
		if (this._onMouseDown)
		{
			$removeHandler(document, "mousedown", this._onMouseDown);
			this._onMouseDown = null;
		}
		Infragistics.Web.UI.ContainerGrid.callBaseMethod(this, "dispose");
	},

	// Grouped, the first row is a group row: a row of the size row class ahead of it gives the
	// cells before the data the widths of their headers, the group indent the width its rows ask.
	_addSizeRow: function ()
	{
		var headers = null, rows = null;
		var all = this.get_element().querySelectorAll("[data-ig]");
		for (var i = 0; i < all.length; i++)
		{
			var x = Infragistics.Web.UI.ContainerGrid._x(all[i]);
			if (x.hash == this._hash && x.mkr == "columnHeaderRow")
				headers = all[i];
			if (x.hash == this._hash && x.mkr == "rows")
				rows = all[i];
		}
		if (!headers || !rows)
			return;
		var leading = this._get_clientOnlyValue("inccio") || 0;
		var indent = rows.rows.length && rows.rows[0].cells.length ? rows.rows[0].cells[0].style.width : "";
		var row = document.createElement("tr");
		row.className = this._get_clientOnlyValue("szTRCl") || "";
		for (var c = 0; c < headers.cells.length; c++)
		{
			var cell = row.appendChild(document.createElement("td"));
			cell.style.boxSizing = "border-box";
			cell.style.width = headers.cells[c].style.width;
			if (c < leading)
			{
				cell.style.width = (c == 0 && indent) || headers.cells[c].offsetWidth + "px";
				headers.cells[c].style.boxSizing = "border-box";
				headers.cells[c].style.width = cell.style.width;
			}
		}
		rows.insertBefore(row, rows.firstChild);
	},

	// The main grid (WebHierarchicalDataGrid) of this grid view.
	get_mainGrid: function ()
	{
		return $find(this._get_clientOnlyValue("mgId"));
	},

	// Whether element's data-ig attribute was written by this grid (and not by a child grid).
	_owns: function (element)
	{
		var x = Infragistics.Web.UI.ContainerGrid._x(element);
		return x != null && x.hash == this._hash;
	},

	// Creates the client objects of the child grids that the server described ([key, type, name,
	// id, props] objects), whose markup is on the page.
	_createChildGrids: function (descriptors)
	{
		for (var i = 0; i < descriptors.length; i++)
		{
			var id = descriptors[i].get_value(3);
			var element = $get(id);
			var old = $find(id);
			if (old && old.get_element() != element)
				old.dispose();
			else if (old)
				continue;
			if (!element)
				continue;
			var props = Sys.Serialization.JavaScriptSerializer.deserialize(descriptors[i].get_value(4));
			$create(Infragistics.Web.UI.ContainerGrid, { id: id, name: descriptors[i].get_value(2), props: props }, null, null, element);
		}
	},

	_getAdditionalState: function ()
	{
		var rows = [], groupRows = [];
		for (var adr in this._rowStates)
			rows.push(this._rowStates[adr]);
		for (var index in this._groupRowStates)
			groupRows.push(this._groupRowStates[index]);
		var base = Infragistics.Web.UI.ContainerGrid.callBaseMethod(this, "_getAdditionalState");
		if (base && !base.length)
			base = null;
		if (!rows.length && !groupRows.length && !base)
			return null;
		var state = [rows, null, groupRows];
		if (base)
			state.push(base);
		return state;
	},

	_click: function (e)
	{
		var target = e.target;
		var x = Infragistics.Web.UI.ContainerGrid._x(target);
		var row = Infragistics.Web.UI.ContainerGrid._row(target);
		if (x && x.hash == this._hash && x.mkr == "expColBtn")
			this._toggleRow(row);
		else if (x && x.hash == this._hash && x.mkr == "grpExpColBtn")
			this._toggleGroupRow(row, target);
		else if (row && this._groupLevel(row) >= 0)
			this._activateGroupRow(row);
	},

	// A click on a group row makes it the active grouped row of the grid's activation (its
	// property 2: the group row's indices as _groupPath gives them; the active cell, property 1,
	// is none then), shown with the active cell's class on its text.
	_activateGroupRow: function (groupRow)
	{
		var activation = this._behavior ? this._behavior("Activation") : null;
		if (!activation)
			return;
		var css = activation._get_clientOnlyValue("acc");
		if (css)
		{
			var old = this.get_element().querySelectorAll("." + css.split(" ")[0]);
			for (var i = 0; i < old.length; i++)
			{
				if (this._owns(Infragistics.Web.UI.ContainerGrid._row(old[i])))
					Sys.UI.DomElement.removeCssClass(old[i], css);
			}
			Sys.UI.DomElement.addCssClass(groupRow.cells[groupRow.cells.length - 1], css);
		}
		activation._state.set_value(1, null);
		activation._state.set_value(2, { key: this._groupPath(groupRow) });
	},

	// The expand and collapse buttons of this grid's rows and group rows, and the remove buttons of
	// the group-by area, show their hover image ("h") under the mouse and their pressed image ("p")
	// while pressed.
	_buttonMouse: function (e)
	{
		var target = e.target;
		var x = Infragistics.Web.UI.ContainerGrid._x(target);
		if (!x || x.hash != this._hash)
			return;
		var button = null;
		if (x.mkr == "expColBtn")
			button = this._button(this._isExpanded(Infragistics.Web.UI.ContainerGrid._row(target)));
		else if (x.mkr == "grpExpColBtn")
			button = this._button(this._groupExpanded(Infragistics.Web.UI.ContainerGrid._row(target)));
		else if (x.mkr == "rmvGrpColBtn" && this._groupedColumnOf(target))
			button = this.get_mainGrid()._groupingSettings(this._groupedColumnOf(target).bandAdr).objects[0];
		// an expander that its click turns keeps the hover image of its new state
		target._hover = e.type != "mouseout";
		var url = button ? button.get_clientOnlyValue({ mouseover: "h", mouseup: "h", mousedown: "p", mouseout: "i" }[e.type]) : null;
		if (url)
			target.src = url;
	},

	// The expand and collapse buttons' images (the last objects, after the behaviors).
	_button: function (expanded)
	{
		var objects = this._state.objects;
		return objects[objects.length - (expanded ? 1 : 2)];
	},

	_setButton: function (image, expanded)
	{
		var button = this._button(expanded);
		if (!image || !button)
			return;
		var url = button.get_clientOnlyValue(image._hover && button.get_clientOnlyValue("h") ? "h" : "i");
		if (url)
			image.src = url;
		image.alt = image.title = button.get_clientOnlyValue("altTxt") || "";
	},

	// The row island (the row holding the child grids) of a data row, or null.
	_islandOf: function (row)
	{
		var next = row.nextSibling;
		while (next && next.nodeType != 1)
			next = next.nextSibling;
		var x = Infragistics.Web.UI.ContainerGrid._x(next);
		return x && x.hash == this._hash && x.mkr == "rowIsland" ? next : null;
	},

	// The row's id as the server finds it: {key: data key, index: address}.
	_idPair: function (row)
	{
		var adr = parseInt(Infragistics.Web.UI.ContainerGrid._x(row).adr, 10);
		var key = [];
		// the data key follows the row (and its island) as a comment
		for (var node = row.nextSibling; node; node = node.nextSibling)
		{
			if (node.nodeType == 8)
			{
				key = Sys.Serialization.JavaScriptSerializer.deserialize(node.nodeValue.replace(/~\$~/g, ":"));
				break;
			}
			if (node.nodeType == 1 && !this._islandOf(row))
				break;
		}
		return { key: key, index: adr };
	},

	_isExpanded: function (row)
	{
		var adr = Infragistics.Web.UI.ContainerGrid._x(row).adr;
		var state = this._rowStates[adr];
		return state ? state.expanded : Infragistics.Web.UI.ContainerGrid._x(row).exp == "True";
	},

	_setRowState: function (row, expanded)
	{
		var adr = Infragistics.Web.UI.ContainerGrid._x(row).adr;
		this._rowStates[adr] = { idPair: this._idPair(row), expanded: expanded };
		this._setButton(this._expander(row), expanded);
		this._markMergedCells(row, expanded);
	},

	// Merged cells (of grouped columns whose cells merge) of an expanded row and of the row after
	// it take the merged-expanded class (the grouping settings' "mcc" and "mce"), as the server
	// gives them; collapsed, the row's lose it, the next row's unless that row is expanded.
	_markMergedCells: function (row, expanded)
	{
		var settings = this.get_mainGrid()._groupingSettings("0");
		var merged = settings ? settings.get_clientOnlyValue("mcc") : null;
		var css = settings ? settings.get_clientOnlyValue("mce") : null;
		if (!merged || !css)
			return;
		// the next data row, past the row's island and any group rows
		var next = (this._islandOf(row) || row).nextSibling;
		while (next && (next.nodeType != 1 || this._groupLevel(next) >= 0))
			next = next.nextSibling;
		var x = Infragistics.Web.UI.ContainerGrid._x(next);
		var rows = [row];
		if (x && x.hash == this._hash && x.adr !== undefined && (expanded || !this._isExpanded(next)))
			rows.push(next);
		for (var r = 0; r < rows.length; r++)
		{
			for (var c = 0; c < rows[r].cells.length; c++)
			{
				var cell = rows[r].cells[c];
				if (!Sys.UI.DomElement.containsCssClass(cell, merged))
					continue;
				if (expanded)
					Sys.UI.DomElement.addCssClass(cell, css);
				else
					Sys.UI.DomElement.removeCssClass(cell, css);
			}
		}
	},

	_expander: function (row)
	{
		var images = row.getElementsByTagName("img");
		for (var i = 0; i < images.length; i++)
		{
			var x = Infragistics.Web.UI.ContainerGrid._x(images[i]);
			if (x && x.mkr == "expColBtn" && x.hash == this._hash)
				return images[i];
		}
		return null;
	},

	// A click on a row's expander: shows or hides its row island; a row whose children are not
	// loaded yet asks for them.
	_toggleRow: function (row)
	{
		var island = this._islandOf(row);
		var values = { row: row, index: parseInt(Infragistics.Web.UI.ContainerGrid._x(row).adr, 10) };
		if (this._isExpanded(row))
		{
			if (this._raiseClientEvent("RowCollapsing", values).get_cancel())
				return;
			if (island)
				island.style.display = "none";
			this._setRowState(row, false);
			this._raiseEventAndPost("RowCollapsed", values);
			return;
		}
		if (this._raiseClientEvent("RowExpanding", values).get_cancel())
			return;
		if (island)
		{
			island.style.display = "";
			this._setRowState(row, true);
			this._raiseEventAndPost("RowExpanded", values);
			return;
		}
		if (this._raiseClientEvent("Populating", values).get_cancel())
			return;
		if (this._getPostBackFlag("Populating") == 1)
		{
			// the server populates and expands the row that the state posts
			this._setRowState(row, true);
			this._postBack();
			return;
		}
		this._callback({ type: "loadOnDemand", parent: this._idPair(row) }, function (answer)
		{
			this._onPopulated(row, values, answer);
		});
	},

	// The answer of a load on demand: after the data grid's own entry come the island's start and
	// end markup, the markup of each child grid, their descriptors and the style rules.
	_onPopulated: function (row, values, answer)
	{
		var list = answer.returnList || [];
		var start = -1;
		for (var i = 0; i < list.length; i++)
		{
			if (list[i] == "canceled")
				return;
			if (start < 0 && typeof list[i] == "string" && list[i].indexOf("<tr") == 0)
				start = i;
		}
		if (start < 0)
			return;
		if (list[list.length - 1])
			this.__appendStyles(list[list.length - 1]);
		var html = list[start] + list.slice(start + 2, list.length - 2).join("") + list[start + 1];
		var holder = document.createElement("div");
		holder.innerHTML = "<table><tbody>" + html + "</tbody></table>";
		var island = holder.getElementsByTagName("tr")[0];
		island.style.display = "";
		row.parentNode.insertBefore(island, row.nextSibling);
		var descriptors = Sys.Serialization.JavaScriptSerializer.deserialize(list[list.length - 2]) || [];
		var objects = [];
		for (var d = 0; d < descriptors.length; d++)
			objects.push(new Infragistics.Web.UI.ClientStateObject(descriptors[d]));
		this._createChildGrids(objects);
		this._setRowState(row, true);
		this._raiseClientEvent("Populated", values);
		this._raiseEventAndPost("RowExpanded", values);
	},

	// A click on a group row's expander: hides or shows the rows under it.
	_toggleGroupRow: function (groupRow, image)
	{
		var x = Infragistics.Web.UI.ContainerGrid._x(groupRow);
		var state = this._groupRowStates[this._groupPath(groupRow).join("_")];
		var expanded = state ? state.expanded : x.exp == "1";
		var values = { row: groupRow, columnKey: x.key };
		if (this._raiseClientEvent(expanded ? "GroupedRowCollapsing" : "GroupedRowExpanding", values).get_cancel())
			return;
		var path = this._groupPath(groupRow);
		this._groupRowStates[path.join("_")] = { indecies: path, expanded: !expanded };
		this._setButton(image, !expanded);
		this._showGroupContent(groupRow, !expanded);
		this._raiseEventAndPost(expanded ? "GroupedRowCollapsed" : "GroupedRowExpanded", values);
	},

	_groupLevel: function (row)
	{
		var x = Infragistics.Web.UI.ContainerGrid._x(row);
		return x && x.hash == this._hash && x.mkr == "grpRow" ? parseInt(x.lvl, 10) : -1;
	},

	// The group row's index and those of the group rows above it, innermost first, as the server
	// walks them.
	_groupPath: function (groupRow)
	{
		var level = this._groupLevel(groupRow);
		var path = [parseInt(Infragistics.Web.UI.ContainerGrid._x(groupRow).grpAdr, 10)];
		for (var row = groupRow.previousSibling; row && level > 0; row = row.previousSibling)
		{
			if (row.nodeType == 1 && this._groupLevel(row) >= 0 && this._groupLevel(row) < level)
			{
				level = this._groupLevel(row);
				path.push(parseInt(Infragistics.Web.UI.ContainerGrid._x(row).grpAdr, 10));
			}
		}
		return path;
	},

	_groupExpanded: function (groupRow)
	{
		var state = this._groupRowStates[this._groupPath(groupRow).join("_")];
		return state ? state.expanded : Infragistics.Web.UI.ContainerGrid._x(groupRow).exp == "1";
	},

	// Shows or hides the rows under a group row up to the next group row of its level or above;
	// shown, the rows of collapsed inner groups and of collapsed rows' islands stay hidden.
	_showGroupContent: function (groupRow, show)
	{
		var level = this._groupLevel(groupRow);
		var hiddenBelow = -1, dataRow = null;
		for (var row = groupRow.nextSibling; row; row = row.nextSibling)
		{
			if (row.nodeType != 1)
				continue;
			var rowLevel = this._groupLevel(row);
			if (rowLevel >= 0 && rowLevel <= level)
				break;
			var display = show ? "" : "none";
			if (rowLevel >= 0)
			{
				if (hiddenBelow >= 0 && rowLevel <= hiddenBelow)
					hiddenBelow = -1;
				if (hiddenBelow >= 0)
					display = "none";
				else if (!this._groupExpanded(row))
					hiddenBelow = rowLevel;
			}
			else if (hiddenBelow >= 0)
				display = "none";
			else if (dataRow && this._islandOf(dataRow) == row)
				display = show && this._isExpanded(dataRow) ? "" : "none";
			else
				dataRow = row;
			row.style.display = display;
		}
	},

	// Dragging a header of a band whose grouping is on into the group-by area groups by that
	// column (before the band's grouped column where it is dropped among them); dragging a grouped
	// column's label among its band's labels moves it; a grouped column's sort indicator reverses
	// its order and its remove button ungroups.
	_initializeGroupArea: function ()
	{
		this._groupArea = null;
		var divs = this.get_element().getElementsByTagName("div");
		for (var i = 0; i < divs.length; i++)
		{
			var x = Infragistics.Web.UI.ContainerGrid._x(divs[i]);
			if (x && x.hash == this._hash && x.mkr == "grpArea")
				this._groupArea = divs[i];
		}
		if (!this._groupArea)
			return;
		if (!this._onMouseDown)
		{
			this._onMouseDown = Function.createDelegate(this, this._mouseDown);
			$addHandler(document, "mousedown", this._onMouseDown);
		}
		this._onAreaClick = Function.createDelegate(this, this._areaClick);
		$addHandler(this._groupArea, "click", this._onAreaClick);
		this._onAreaOver = Function.createDelegate(this, this._areaOver);
		$addHandler(this._groupArea, "mouseover", this._onAreaOver);
	},

	// The grid view (this one or a child grid of this main grid) that wrote a header cell.
	_gridOfHeader: function (cell)
	{
		var x = Infragistics.Web.UI.ContainerGrid._x(cell);
		if (!x || !x.key || x.hdr === undefined || cell.tagName != "TH")
			return null;
		for (var node = cell.parentNode; node; node = node.parentNode)
		{
			var grid = node.id ? $find(node.id) : null;
			if (grid && grid._hash)
				return grid._hash == x.hash && grid._get_clientOnlyValue("mgId") == this._get_clientOnlyValue("mgId") ? grid : null;
		}
		return null;
	},

	// What a mousedown at target drags to the group-by area: a header of a column that its band
	// lets group by ({bandAdr, key, element, moving: the band's column moving}) or a grouped
	// column's label ({bandAdr, key, element, from: its index}); null for anything else.
	_dragSource: function (target)
	{
		var found = this._groupArea && this._groupArea.contains(target) ? this._groupedColumnOf(target) : null;
		if (found)
		{
			if (!found.label || found.sortImage || found.removeButton)
				return null;
			var x = Infragistics.Web.UI.ContainerGrid._x(found.label);
			return { bandAdr: found.bandAdr, key: x.key, element: found.label, from: parseInt(x.idx, 10) };
		}
		var cell = target;
		while (cell && cell.tagName != "TH")
			cell = cell.parentNode;
		var grid = cell ? this._gridOfHeader(cell) : null;
		if (!grid || !grid._get_clientOnlyValue("grpingEnbl"))
			return null;
		var bandAdr = grid._get_clientOnlyValue("bandAdr");
		var key = Infragistics.Web.UI.ContainerGrid._x(cell).key;
		var setting = this.get_mainGrid()._groupingItem(bandAdr, 1, key);
		if (setting && setting[0] && setting[0][0] != null && !setting[0][0])
			return null;
		return { bandAdr: bandAdr, key: key, element: cell, moving: grid._behavior ? grid._behavior("ColumnMoving") : null };
	},

	// Where a drop at the mouse goes among the labels of its band's grouped columns: {index: the
	// label it goes before (count: after the last), count, x, top, bottom}; null when the mouse is
	// not over the band's line of the group-by area.
	_dropPlace: function (bandAdr, ev)
	{
		var labels = [];
		var all = this._groupArea.querySelectorAll("span[data-ig]");
		for (var i = 0; i < all.length; i++)
		{
			var found = Infragistics.Web.UI.ContainerGrid._x(all[i]).mkr == "grpCol" ? this._groupedColumnOf(all[i]) : null;
			if (found && found.bandAdr == bandAdr)
				labels.push(all[i].getBoundingClientRect());
		}
		if (!labels.length || ev.clientY < labels[0].top || ev.clientY > labels[0].bottom)
			return null;
		var index = 0;
		while (index < labels.length && ev.clientX > labels[index].left + labels[index].width / 2)
			index++;
		var x = index < labels.length ? labels[index].left : labels[labels.length - 1].right;
		return { index: index, count: labels.length, x: x, top: labels[0].top, bottom: labels[0].bottom };
	},

	// Shows the drop indicator (the band's top, middle and bottom drag indicator classes) at a
	// drop place, or hides it (place null).
	_showDropIndicator: function (drag, place)
	{
		if (!drag.indicator)
		{
			var settings = this.get_mainGrid()._groupingSettings(drag.bandAdr);
			drag.indicator = [];
			var names = ["gsTopDrgCss", "gsMddlDrgCss", "gsBtmDrgCss"];
			for (var i = 0; i < names.length; i++)
			{
				var part = document.body.appendChild(document.createElement("div"));
				part.className = (settings && settings.get_clientOnlyValue(names[i])) || "";
				part.style.cssText = "position:absolute;z-index:10001;pointer-events:none;display:none;";
				drag.indicator.push(part);
			}
		}
		for (var p = 0; p < 3; p++)
		{
			var part = drag.indicator[p];
			part.style.display = place ? "" : "none";
			if (!place)
				continue;
			part.style.left = (place.x + window.pageXOffset - part.offsetWidth / 2) + "px";
			if (p == 0)
				part.style.top = (place.top + window.pageYOffset - part.offsetHeight) + "px";
			else if (p == 1)
			{
				part.style.top = (place.top + window.pageYOffset) + "px";
				part.style.height = (place.bottom - place.top) + "px";
			}
			else
				part.style.top = (place.bottom + window.pageYOffset) + "px";
		}
	},

	_mouseDown: function (e)
	{
		if (e.button != 0)
			return;
		var drag = this._dragSource(e.target);
		if (!drag)
			return;
		// the drag selects no text of the page (a selection would be dragged by the browser
		// itself at the next mousedown)
		e.preventDefault();
		drag.x = e.clientX;
		drag.y = e.clientY;
		drag.moved = false;
		var self = this;
		var inArea = function (ev)
		{
			var area = self._groupArea.getBoundingClientRect();
			return ev.clientX >= area.left && ev.clientX <= area.right && ev.clientY >= area.top && ev.clientY <= area.bottom;
		};
		var move = function (ev)
		{
			if (!drag.moved && Math.abs(ev.clientX - drag.x) + Math.abs(ev.clientY - drag.y) > 4)
			{
				drag.moved = true;
				// where the band moves its columns, the data grid's column moving shows the
				// dragged header and keeps the drop from clicking it
				if (!drag.moving)
				{
					var markup = self.get_mainGrid()._groupingSettings(drag.bandAdr);
					markup = markup ? markup.get_clientOnlyValue("gsDrgMarkCss") : null;
					drag.proxy = document.createElement("div");
					drag.proxy.className = drag.element.className + (markup ? " " + markup : "");
					drag.proxy.style.cssText = "position:absolute;z-index:10000;opacity:0.7;pointer-events:none;";
					drag.proxy.innerHTML = drag.element.innerHTML;
					document.body.appendChild(drag.proxy);
				}
			}
			if (!drag.moved)
				return;
			self._showDropIndicator(drag, inArea(ev) ? self._dropPlace(drag.bandAdr, ev) : null);
			if (drag.proxy)
			{
				drag.proxy.style.left = (ev.pageX + 8) + "px";
				drag.proxy.style.top = (ev.pageY + 8) + "px";
				ev.preventDefault();
			}
		};
		var up = function (ev)
		{
			document.removeEventListener("mousemove", move, true);
			document.removeEventListener("mouseup", up, true);
			if (!drag.moved)
				return;
			for (var i = 0; drag.indicator && i < drag.indicator.length; i++)
				document.body.removeChild(drag.indicator[i]);
			if (drag.proxy)
			{
				document.body.removeChild(drag.proxy);
				// the drop is no click on the header (which would sort) or the label
				var swallow = function (c) { c.stopPropagation(); c.preventDefault(); document.removeEventListener("click", swallow, true); };
				document.addEventListener("click", swallow, true);
				setTimeout(function () { document.removeEventListener("click", swallow, true); }, 0);
			}
			if (!inArea(ev))
				return;
			var main = self.get_mainGrid();
			var place = self._dropPlace(drag.bandAdr, ev);
			var value = { bandAdr: drag.bandAdr, colKey: drag.key };
			if (drag.from !== undefined)
			{
				if (!place || place.index == drag.from || place.index == drag.from + 1)
					return;
				value.colIdx = place.index;
				main._changeGrouping("moveGrpCol", value);
				return;
			}
			value.sortDir = main._columnSetting(drag.bandAdr, drag.key, "sortDir");
			if (place && place.index < place.count)
			{
				value.colIdx = place.index;
				main._changeGrouping("insertGrpCol", value);
			}
			else
				main._changeGrouping("addGrpCol", value);
		};
		document.addEventListener("mousemove", move, true);
		document.addEventListener("mouseup", up, true);
	},

	// The grouped column label (and its band's address) that an element of the group area is in.
	_groupedColumnOf: function (element)
	{
		var found = {};
		for (var node = element; node && node != this._groupArea; node = node.parentNode)
		{
			var x = Infragistics.Web.UI.ContainerGrid._x(node);
			if (!x)
				continue;
			if (x.mkr == "grpCol" && !found.label)
				found.label = node;
			if (x.mkr == "sortImg")
				found.sortImage = node;
			if (x.mkr == "rmvGrpColBtn")
				found.removeButton = node;
			if (x.mkr == "bandDiv")
			{
				found.bandDiv = node;
				found.bandAdr = x.ind;
			}
		}
		return found.bandDiv ? found : null;
	},

	// The remove button of a band's grouped columns shows beside the label under the mouse, where
	// the column's setting (else the band's grouping settings) shows it.
	_areaOver: function (e)
	{
		var found = this._groupedColumnOf(e.target);
		if (!found || !found.label)
			return;
		var main = this.get_mainGrid();
		var key = Infragistics.Web.UI.ContainerGrid._x(found.label).key;
		var shown = main._columnSetting(found.bandAdr, key, "shRmBtn");
		if (shown === null)
			shown = main._groupingSettings(found.bandAdr).get_clientOnlyValue("gsShowRemvBtn");
		var images = found.bandDiv.getElementsByTagName("img");
		for (var i = 0; i < images.length; i++)
		{
			var x = Infragistics.Web.UI.ContainerGrid._x(images[i]);
			if (x && x.mkr == "rmvGrpColBtn")
			{
				images[i].style.display = "none";
				if (!shown)
					continue;
				// just after the label, measured from the button's own containing block
				var label = found.label.getBoundingClientRect();
				images[i].style.display = "";
				images[i].style.left = images[i].style.top = "0px";
				var origin = images[i].getBoundingClientRect();
				images[i].style.left = (label.right - origin.left) + "px";
				images[i].style.top = (label.top - origin.top) + "px";
				images[i]._columnKey = key;
			}
		}
	},

	_areaClick: function (e)
	{
		var found = this._groupedColumnOf(e.target);
		if (!found)
			return;
		var main = this.get_mainGrid();
		if (found.removeButton && found.removeButton._columnKey)
			main._changeGrouping("removeGrpCol", { bandAdr: found.bandAdr, colKey: found.removeButton._columnKey });
		else if (found.sortImage && found.label)
		{
			var x = Infragistics.Web.UI.ContainerGrid._x(found.label);
			var direction = main._groupedColumnSortDirection(found.bandAdr, x.key);
			main._changeGrouping("chngGrpColSortDir", { bandAdr: found.bandAdr, colKey: x.key, sortDir: direction == 1 ? 0 : 1 });
		}
	}
};

Infragistics.Web.UI.ContainerGrid.registerClass("Infragistics.Web.UI.ContainerGrid", Infragistics.Web.UI.WebDataGrid);

// The values of an element's data-ig attribute ("x:<hash>.<n>:name:value:..."): hash and the
// name/value pairs; null when it has none.
Infragistics.Web.UI.ContainerGrid._x = function (element)
{
	var value = element && element.nodeType == 1 ? element.getAttribute("data-ig") : null;
	if (!value)
		return null;
	var parts = value.split(":");
	var x = { hash: (parts[1] || "").split(".")[0] };
	for (var i = 2; i + 1 < parts.length; i += 2)
		x[parts[i]] = parts[i + 1];
	return x;
};

// The table row that an element is in.
Infragistics.Web.UI.ContainerGrid._row = function (element)
{
	while (element && element.tagName != "TR")
		element = element.parentNode;
	return element;
};
