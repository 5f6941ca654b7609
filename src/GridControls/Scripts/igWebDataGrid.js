// Client type of WebDataGrid (and of the child grids of WebHierarchicalDataGrid), named by its script descriptor.
// It shows what the renderer hid, makes the client objects of the enabled behaviors (their types
// are in the igWebDataGrid<Behavior>.js scripts), hands them the DOM events of its element, keeps
// their actions for the server and sends them by postback or callback. Everything it looks up is
// inside its own element and carries its own marker prefix, so a grid inside a grid is left alone.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.WebDataGrid = function (element)
{
	Infragistics.Web.UI.WebDataGrid.initializeBase(this, [element]);
	this._actions = [];
	this._behaviors = [];
	this._behaviorsByName = {};
};

Infragistics.Web.UI.WebDataGrid.prototype =
{
	_initializeControl: function ()
	{
		Infragistics.Web.UI.WebDataGrid.callBaseMethod(this, "_initializeControl");
		var element = this.get_element();
		this._uniqueId = this._get_clientOnlyValue("uid") || this._uniqueId;
		if (!this._onEventDelegate)
		{
			this._onEventDelegate = Function.createDelegate(this, this._onEvent);
			var types = ["click", "dblclick", "mousedown", "mousemove", "mouseup", "mouseover", "mouseout", "contextmenu", "keydown", "keypress", "keyup", "copy", "cut", "paste"];
			for (var i = 0; i < types.length; i++)
				element.addEventListener(types[i], this._onEventDelegate, false);
			// the keys and the clipboard reach the grid once a click has focused it
			if (element.tabIndex < 0)
				element.tabIndex = this._get_clientOnlyValue("ti") || 0;
			element.style.outline = "none";
		}
		this._setUp();
	},

	dispose: function ()
	{
		for (var i = 0; i < this._behaviors.length; i++)
			this._behaviors[i]._dispose();
		Infragistics.Web.UI.WebDataGrid.callBaseMethod(this, "dispose");
	},

	// Reads the columns and makes the behaviors out of the grid's state; lays out the markup.
	_setUp: function ()
	{
		var element = this.get_element();
		var first = element.querySelector("[data-ig]");
		this._prefix = first ? Infragistics.Web.UI.GridBehavior._attrs(first)._prefix : "x:" + this._id;
		var hidden = this._findAll(function (a) { return a.mkr && /\.hdn$/.test(a.mkr); });
		for (var h = 0; h < hidden.length; h++)
			hidden[h].style.visibility = "";

		this._columns = [];
		this._columnsByKey = {};
		var columns = this._state.collections ? this._state.collections[0] : null;
		for (var address in columns)
		{
			var c = (columns[address] && columns[address][1] && columns[address][1].c) || {};
			var column = { address: address, index: parseInt(address, 10), key: c.key, type: c.type, dataField: c.dfn, c: c };
			this._columns.push(column);
			this._columnsByKey[column.key] = column;
		}
		// client rendering (igWebDataGridClientBinding.js) renders the rows first
		if (this._renderRows)
			this._renderRows();

		this._behaviors = [];
		this._behaviorsByName = {};
		var objects = this._state.objects;
		var rendered = (this._props || this._clientbindingprops || [])[1] || [];
		var start = 1 + (objects[0] ? (objects[0].get_value(0) || 0) : 0);
		var count = objects[start] ? (objects[start].get_value(0) || 0) : 0;
		for (var i = 1; i <= count && start + i < objects.length; i++)
			this._createBehavior(objects[start + i], rendered[start + i], null);
		this._behaviors.sort(function (a, b) { return a._priority - b._priority; });
		for (var j = 0; j < this._behaviors.length; j++)
			this._behaviors[j]._initialize();
		this._layout();
	},

	_createBehavior: function (state, rendered, owner)
	{
		var type = Infragistics.Web.UI.GridBehaviorTypes[state.get_value(0)] || Infragistics.Web.UI.GridBehavior;
		var behavior = new type(this, state, rendered, owner);
		this._behaviors.push(behavior);
		this._behaviorsByName[behavior._name] = behavior;
		return behavior;
	},

	// The client object of the behavior with that name, or null.
	_behavior: function (name)
	{
		return this._behaviorsByName[name] || null;
	},

	// Shows the vertical scroll bar that the renderer placed when the rows are higher than
	// their container, and scrolls the rows with it.
	_layout: function ()
	{
		var container = this._find("container");
		var table = this._find("dataTbl.hdn") || this._find("dataTbl");
		var bar = this._find("vScrBar");
		if (!container || !table || !bar)
			return;
		// the rows get the height that the headers, footers and pager leave in the element
		var outer = this._find("outerTbl.hdn") || this._find("outerTbl");
		var element = this.get_element();
		if (outer && element.style.height)
		{
			var rest = outer.offsetHeight - container.offsetHeight;
			container.style.height = Math.max(element.clientHeight - rest, 20) + "px";
		}
		// a behavior that shows the rows in parts (virtual scrolling) tells the height of all
		var height = table.offsetHeight;
		for (var b = 0; b < this._behaviors.length; b++)
			if (this._behaviors[b]._contentHeight)
				height = Math.max(height, this._behaviors[b]._contentHeight(table));
		var over = height > container.clientHeight;
		var cells = this._findAll(function (a) { return a.mkr == "vsb"; });
		for (var i = 0; i < cells.length; i++)
			cells[i].style.display = over ? "" : "none";
		if (!over)
			return;
		bar.firstChild.style.height = height + "px";
		bar.style.height = container.clientHeight + "px";
		var behaviors = this._behaviors;
		bar.onscroll = function ()
		{
			container.scrollTop = bar.scrollTop;
			for (var i = 0; i < behaviors.length; i++)
				if (behaviors[i]._onScrolled)
					behaviors[i]._onScrolled(container, table);
		};
		container.onwheel = function (e)
		{
			bar.scrollTop += e.deltaY;
			e.preventDefault();
		};
	},

	// ---- the markup: everything found carries this grid's marker prefix ----------------------

	_attrs: function (element)
	{
		var attrs = Infragistics.Web.UI.GridBehavior._attrs(element);
		return attrs && attrs._prefix == this._prefix ? attrs : null;
	},

	_findAll: function (test)
	{
		var found = [];
		var all = this.get_element().querySelectorAll("[data-ig]");
		for (var i = 0; i < all.length; i++)
		{
			var attrs = this._attrs(all[i]);
			if (attrs && test(attrs, all[i]))
				found.push(all[i]);
		}
		return found;
	},

	// The element that carries marker mkr.
	_find: function (mkr)
	{
		return this._findAll(function (a) { return a.mkr == mkr; })[0] || null;
	},

	// The innermost element from element up to the grid's, that test(attrs, element) accepts.
	_closest: function (element, test)
	{
		var top = this.get_element();
		for (var e = element; e && e != top; e = e.parentNode)
		{
			var attrs = e.nodeType == 1 ? this._attrs(e) : null;
			if (attrs && test(attrs, e))
				return e;
		}
		return null;
	},

	// The column headers in their shown order: {element, key, column}.
	_headers: function ()
	{
		var found = this._findAll(function (a, e) { return a.hdr == "1" && e.tagName == "TH"; });
		var headers = [];
		for (var i = 0; i < found.length; i++)
		{
			var key = this._attrs(found[i]).key;
			headers.push({ element: found[i], key: key, column: this._columnsByKey[key] });
		}
		return headers;
	},

	_header: function (key)
	{
		var headers = this._headers();
		for (var i = 0; i < headers.length; i++)
			if (headers[i].key == key)
				return headers[i];
		return null;
	},

	_headerOf: function (target)
	{
		var th = this._closest(target, function (a, e) { return a.hdr == "1" && e.tagName == "TH"; });
		return th ? this._header(this._attrs(th).key) : null;
	},

	// The data rows (tr with an address and a tag), in their shown order.
	_rows: function ()
	{
		return this._findAll(function (a, e) { return e.tagName == "TR" && a.adr !== undefined && a.tag !== undefined; });
	},

	_rowOf: function (target)
	{
		return this._closest(target, function (a, e) { return e.tagName == "TR" && a.adr !== undefined && a.tag !== undefined; });
	},

	// The cells of a data row: its td that hold no table of their own, one per shown column.
	_cells: function (row)
	{
		var all = row.getElementsByTagName("TD");
		var cells = [];
		for (var i = 0; i < all.length; i++)
			if (!all[i].getElementsByTagName("TABLE").length)
				cells.push(all[i]);
		return cells;
	},

	// {cell, row, key, column, position} of the data cell at target, or null.
	_cellOf: function (target)
	{
		var row = this._rowOf(target);
		if (!row)
			return null;
		var cells = this._cells(row);
		for (var e = target; e && e != row; e = e.parentNode)
		{
			for (var i = 0; i < cells.length; i++)
			{
				if (cells[i] == e)
				{
					var header = this._headers()[i];
					return { cell: e, row: row, key: header ? header.key : null, column: header ? header.column : null, position: i };
				}
			}
		}
		return null;
	},

	_cell: function (row, key)
	{
		var headers = this._headers();
		for (var i = 0; i < headers.length; i++)
			if (headers[i].key == key)
				return this._cells(row)[i] || null;
		return null;
	},

	// The row's ID pair as the server reads it: its data key (the comment after the row) and index.
	_rowIdPair: function (row)
	{
		var key = null;
		for (var n = row.nextSibling; n; n = n.nextSibling)
		{
			if (n.nodeType == 8)
			{
				key = eval("(" + n.data + ")");
				break;
			}
			if (n.nodeType == 1)
				break;
		}
		return { key: key, index: parseInt(this._attrs(row).adr, 10) };
	},

	_rowByIdPair: function (idPair)
	{
		var rows = this._rows();
		var text = Sys.Serialization.JavaScriptSerializer.serialize(idPair.key);
		for (var i = 0; i < rows.length; i++)
			if (Sys.Serialization.JavaScriptSerializer.serialize(this._rowIdPair(rows[i]).key) == text)
				return rows[i];
		return null;
	},

	_columnIdPair: function (key)
	{
		var column = this._columnsByKey[key];
		return { key: [key], index: column ? column.index : -1 };
	},

	// Gives the column shown at position a width, in each table of the grid (headers, rows,
	// footers) whose rows have a cell for every column.
	_setColumnWidth: function (position, width)
	{
		var count = this._headers().length;
		var rows = this.get_element().getElementsByTagName("TR");
		for (var i = 0; i < rows.length; i++)
		{
			var cells = [];
			for (var c = rows[i].firstChild; c; c = c.nextSibling)
				if ((c.tagName == "TD" || c.tagName == "TH") && !/RowSelector/.test(c.className))
					cells.push(c);
			if (cells.length == count)
				cells[position].style.width = width;
		}
	},

	// The text a cell shows.
	_cellText: function (cell)
	{
		var img = cell.getElementsByTagName("IMG")[0];
		var value = img ? this._markValue(cell, "val") : null;
		if (img && !(cell.textContent || "").replace(/\s/g, ""))
			return value !== null && value !== undefined ? value : img.alt;
		return (cell.textContent || "").replace(/^\s+|\s+$/g, "");
	},

	// Whether the server can read a text typed for the column: in a number column, a number or
	// nothing (the server parses numbers only and answers anything else with an error).
	_validText: function (key, text)
	{
		var column = this._columnsByKey[key];
		var value = String(text === null || text === undefined ? "" : text).replace(/^\s+|\s+$/g, "");
		return !column || column.type != "number" || value === "" || /^[-+]?(\d+\.?\d*|\.\d+)(e[-+]?\d+)?$/i.test(value);
	},

	// A value typed as text, in the form the server reads for the column's type.
	_typedValue: function (key, text)
	{
		var column = this._columnsByKey[key];
		var type = column ? column.type : "string";
		if (type == "number")
			return text === "" ? "" : (isNaN(parseFloat(text)) ? text : parseFloat(text));
		if (type == "boolean")
			return text === "" || text === null || text == "null" ? null : /^(true|1|checked|yes)$/i.test(text);
		return text;
	},

	// Shows a value typed as text in a cell of the column: a check box's state, or the text.
	_showValue: function (cell, key, text)
	{
		var column = this._columnsByKey[key];
		if (!cell)
			return;
		if (column && column.c.chk && cell.getElementsByTagName("IMG").length)
			this._showCheck(cell, column, this._typedValue(key, text));
		else if (!cell.getElementsByTagName("IMG").length)
			cell.textContent = text;
	},

	// ---- check boxes --------------------------------------------------------------------------

	// A marker's value: in the renderer's data-ig, or an attribute of its own (the row template).
	_markValue: function (element, name)
	{
		var attrs = Infragistics.Web.UI.GridBehavior._attrs(element);
		return attrs && attrs[name] !== undefined ? attrs[name] : element.getAttribute(name);
	},

	_setMarkValue: function (element, name, value)
	{
		var text = element.getAttribute("data-ig");
		if (text && new RegExp(":" + name + ":").test(text))
			element.setAttribute("data-ig", text.replace(new RegExp("(:" + name + ":)[^:]*"), "$1" + value));
		else if (element.getAttribute(name) !== null)
			element.setAttribute(name, value);
	},

	// The check box image inside element: the image that the renderer marks with its state (a
	// header's sort arrow, pin or summary button is none), or null.
	_checkImage: function (element)
	{
		var imgs = element.getElementsByTagName("IMG");
		for (var i = 0; i < imgs.length; i++)
			if (this._markValue(imgs[i], "chkState") != null)
				return imgs[i];
		return null;
	},

	// The state of the check box image inside element: 0 unchecked, 1 checked, 2 partial.
	_checkState: function (element)
	{
		var img = this._checkImage(element);
		var state = img ? parseInt(this._markValue(img, "chkState"), 10) : NaN;
		return isNaN(state) ? 0 : state;
	},

	// Shows the check box inside element (a cell or a header) in the state of value (true, false
	// or null), with the column's images and texts.
	_showCheck: function (element, column, value)
	{
		var state = value === true ? 1 : (value === false ? 0 : 2);
		var name = ["u", "c", "p"][state];
		var img = this._checkImage(element);
		if (img)
		{
			img.src = column.c["chk" + name + "u"] || img.src;
			img.alt = img.title = column.c["chk" + name + "a"] || "";
			this._setMarkValue(img, "chkState", state);
		}
		if (element.tagName == "TD")
			this._setMarkValue(element, "val", value === null ? "null" : String(value));
	},

	// A click on the check box of a column's header (HeaderCheckBoxMode): HeaderCheckBoxClicking
	// can cancel it; the rows' check boxes of the column follow, and the grid's "Check" action
	// tells the server, sent as HeaderCheckBoxClicked's AutoPostBackFlag asks (else with the
	// next postback).
	_headerCheckClick: function (e)
	{
		var header = e.target.tagName == "IMG" ? this._headerOf(e.target) : null;
		if (!header || !header.column || !header.column.c.chk || e.target != this._checkImage(header.element) || e.target.parentNode != header.element)
			return false;
		var state = this._checkState(header.element);
		var check = state != 1;
		var values = { column: header.column, checked: check, previousState: state };
		if (this._raiseClientEvent("HeaderCheckBoxClicking", values).get_cancel())
			return true;
		this._showCheck(header.element, header.column, check);
		var rows = this._rows();
		for (var i = 0; i < rows.length; i++)
		{
			var cell = this._cell(rows[i], header.key);
			if (cell)
				this._showCheck(cell, header.column, check);
		}
		this._actions.push({ ownerName: "grid", type: "Check", id: null, value: header.key, tag: { checked: check ? "1" : "0", prevCheckState: state } });
		this._raiseClientEvent("HeaderCheckBoxClicked", values);
		var flag = this._getPostBackFlag("HeaderCheckBoxClicked");
		if (flag)
			this._send("grid", flag);
		return true;
	},

	// The header's check box of a column follows its rows': checked when all are, unchecked when
	// none is, else partial (unchecked where the column's header has two states only).
	_syncHeaderCheck: function (key)
	{
		var header = this._header(key);
		if (!header || !header.column || !this._checkImage(header.element))
			return;
		var rows = this._rows();
		var count = 0;
		for (var i = 0; i < rows.length; i++)
		{
			var cell = this._cell(rows[i], key);
			if (cell && this._checkState(cell) == 1)
				count++;
		}
		var value = count == rows.length && count ? true : (count == 0 || !header.column.c.tri ? false : null);
		this._showCheck(header.element, header.column, value);
	},

	// ---- gestures and their sending -----------------------------------------------------------

	// The grid's own client events of the DOM events it listens to.
	_eventNames: { keydown: "KeyDown", keypress: "KeyPress", keyup: "KeyUp", mouseover: "MouseOver", mouseout: "MouseOut", mousemove: "MouseMove",
		mousedown: "MouseDown", mouseup: "MouseUp", click: "Click", contextmenu: "ContextMenu", dblclick: "DoubleClick" },

	// The part of the grid at target that a mouse event names: a cell, a header or a row.
	_itemOf: function (target)
	{
		var at = target ? this._cellOf(target) : null;
		if (at)
			return { type: "cell", item: at.cell };
		var header = target ? this._headerOf(target) : null;
		if (header)
			return { type: "header", item: header.element };
		var row = target ? this._rowOf(target) : null;
		return { type: row ? "row" : "grid", item: row };
	},

	// Raises the grid's client event of a DOM event: a key event with the browser's event, a mouse
	// event with the item under the mouse too (the mouse over and out events once per item
	// entered or left).
	_raiseDomEvent: function (e)
	{
		var name = this._eventNames[e.type];
		if (!name || !this._clientEvents[name])
			return;
		if (e.type.indexOf("key") == 0)
		{
			this._raiseEventAndPost(name, { browserEvent: e });
			return;
		}
		var at = this._itemOf(e.target);
		if ((e.type == "mouseover" || e.type == "mouseout") && at.item == this._itemOf(e.relatedTarget).item && this.get_element().contains(e.relatedTarget))
			return;
		this._raiseEventAndPost(name, { browserEvent: e, type: at.type, item: at.item });
	},

	_onEvent: function (e)
	{
		// a grid that is not enabled takes no gesture
		if (this._get_clientOnlyValue("en") == "false")
			return;
		if (e.type == "click" && this._noClick)
		{
			this._noClick = false;
			return;
		}
		this._raiseDomEvent(e);
		if (e.type == "click" && this._headerCheckClick(e))
			return;
		var name = "_on" + e.type;
		var behaviors = this._behaviors.slice(0);
		for (var i = 0; i < behaviors.length; i++)
			if (behaviors[i][name] && behaviors[i][name](e))
				return;
	},

	// The actions go to the server: by callback (flag 2) or full postback (1); without a flag,
	// as the grid's Ajax setting says.
	_send: function (behaviorName, flag)
	{
		if (!flag)
			flag = this._get_clientOnlyValue("ea") == "false" ? 1 : 2;
		if (flag == 2)
			this._callback({ behavior: behaviorName }, function (answer)
			{
				this._onCallbackAnswer(answer);
				// the behavior whose gesture was answered tells of it (its client events after the
				// server's answer)
				var behavior = this._behavior(behaviorName);
				if (behavior && behavior._onAnswered)
					behavior._onAnswered();
			});
		else
			this._postBack();
	},

	// The server reads the grid's collection transactions as a list, empty or not.
	_saveClientState: function ()
	{
		if (!this._state.collectionTransactions)
			this._state.collectionTransactions = [{}];
		Infragistics.Web.UI.WebDataGrid.callBaseMethod(this, "_saveClientState");
	},

	_getAdditionalState: function ()
	{
		return this._actions;
	},

	_clearTransactions: function ()
	{
		Infragistics.Web.UI.WebDataGrid.callBaseMethod(this, "_clearTransactions");
		this._actions = [];
		// every callback posts the whole form: it carried this grid's batch changes too
		var core = this._behavior("EditingCore");
		if (core)
			core._saved();
	},

	// A failed callback: the behaviors undo what they set while it was out.
	_onCallbackFailed: function ()
	{
		for (var b = 0; b < this._behaviors.length; b++)
			if (this._behaviors[b]._onCallbackFailed)
				this._behaviors[b]._onCallbackFailed();
	},

	// The answer of a callback: [.., "({fullRender, cssClasses, behavior's values})", client
	// state, markup]; a full render replaces the grid's markup and state.
	_onCallbackAnswer: function (answer)
	{
		var list = answer.returnList || [];
		var i = 0;
		while (i < list.length && !(typeof list[i] == "string" && list[i].indexOf("({") == 0))
			i++;
		if (i == list.length)
			return;
		var response = eval(list[i]);
		this._answering = true;
		if (response.cssClasses)
			this.__appendStyles(response.cssClasses);
		var handled = false;
		for (var b = 0; b < this._behaviors.length; b++)
			if (this._behaviors[b]._onCallback && this._behaviors[b]._onCallback(response, list[i + 1], list[i + 2]))
				handled = true;
		if (response.fullRender && !handled && list.length > i + 2)
			this._render(list[i + 1], list[i + 2]);
		this._answering = false;
		Infragistics.Web.UI.CallbackManager.runScripts(answer.scripts);
	},

	_render: function (stateText, html)
	{
		for (var i = 0; i < this._behaviors.length; i++)
			this._behaviors[i]._dispose();
		// the markup is the grid's element and what it renders beside it (its drop-downs): the
		// element keeps its place and takes the new content; the others replace their namesakes
		var element = this.get_element();
		var holder = document.createElement("div");
		holder.innerHTML = html;
		var nodes = [];
		for (var n = holder.firstChild; n; n = n.nextSibling)
			nodes.push(n);
		for (var k = 0; k < nodes.length; k++)
		{
			var node = nodes[k];
			if (node.nodeType != 1 || !node.id)
				continue;
			if (node.id == this._id)
			{
				element.innerHTML = "";
				while (node.firstChild)
					element.appendChild(node.firstChild);
				element.className = node.className;
			}
			else
			{
				var old = document.getElementById(node.id);
				if (old && old != node)
					old.parentNode.replaceChild(node, old);
				else if (!old)
					element.parentNode.insertBefore(node, element.nextSibling);
			}
		}
		var props = eval("(" + stateText + ")");
		if (this._clientbindingprops && !this._props)
			this._clientbindingprops = props;
		else
			this._props = props;
		this._state = new Infragistics.Web.UI.ClientStateObject(props);
		this._clientEvents = Infragistics.Web.UI.ControlMain._parseClientEvents(props[3]);
		this._actions = [];
		this._setUp();
	}
};

Infragistics.Web.UI.WebDataGrid.registerClass("Infragistics.Web.UI.WebDataGrid", Infragistics.Web.UI.ControlMain);
