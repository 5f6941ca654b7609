// Client type of the tree (WebDataTree) control, named by its script descriptor.
// It takes the descriptor's properties through the core base type. The nodes are the tree's
// collection 0, keyed by address ({"0.1": [positional]}); their rendered li elements carry the
// same address in data-ig ("x:<id>.<n>:adr:<address>"). A gesture changes a node's positional
// properties as collection transactions: 0 flags (64 selected, 8 disabled), 4 text, 9 expanded,
// 18 check state; a drag and drop goes as the additional state [sources, destination, effect,
// point]; the active node (the one the keys act on) goes as the tree's property 14.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.WebDataTree = function (element)
{
	Infragistics.Web.UI.WebDataTree.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebDataTree.prototype =
{
	_initializeControl: function ()
	{
		var element = this.get_element();
		// the expander images, by the index that each expander's class names
		this._images = [];
		var holder = document.getElementById(this._id + "_Images");
		var images = holder ? holder.getElementsByTagName("img") : [];
		for (var i = 0; i < images.length; i++)
			this._images.push(images[i].getAttribute("src"));
		this._onClickHandler = Function.createDelegate(this, this._onClick);
		this._onDblClickHandler = Function.createDelegate(this, this._onDblClick);
		this._onKeyDownHandler = Function.createDelegate(this, this._onKeyDown);
		this._onMouseDownHandler = Function.createDelegate(this, this._onMouseDown);
		this._onKeyHandler = Function.createDelegate(this, this._onKey);
		this._onOverHandler = Function.createDelegate(this, this._onMouseOver);
		this._onOutHandler = Function.createDelegate(this, this._onMouseOut);
		$addHandler(element, "click", this._onClickHandler);
		$addHandler(element, "dblclick", this._onDblClickHandler);
		$addHandler(element, "keydown", this._onKeyDownHandler);
		$addHandler(element, "mousedown", this._onMouseDownHandler);
		$addHandler(element, "keypress", this._onKeyHandler);
		$addHandler(element, "keyup", this._onKeyHandler);
		$addHandler(element, "mouseover", this._onOverHandler);
		$addHandler(element, "mouseout", this._onOutHandler);
		// client rendering: the server wrote the nodes as state only
		if (this._get_value(21))
			this._renderTree();
		// the active node that the server keeps ("<address>" or "<address>,...")
		var active = this._get_value(14);
		var li = active ? this._nodeByAddress(active.split(",")[0]) : null;
		if (li)
		{
			this._activeAddress = this._address(li);
			this._showActive(li, true);
		}
	},

	dispose: function ()
	{
		var element = this.get_element();
		if (this._onClickHandler)
		{
			$removeHandler(element, "click", this._onClickHandler);
			$removeHandler(element, "dblclick", this._onDblClickHandler);
			$removeHandler(element, "keydown", this._onKeyDownHandler);
			$removeHandler(element, "mousedown", this._onMouseDownHandler);
			$removeHandler(element, "keypress", this._onKeyHandler);
			$removeHandler(element, "keyup", this._onKeyHandler);
			$removeHandler(element, "mouseover", this._onOverHandler);
			$removeHandler(element, "mouseout", this._onOutHandler);
			this._onClickHandler = null;
		}
		this._endDrag();
		Infragistics.Web.UI.WebDataTree.callBaseMethod(this, "dispose");
	},

	/* ---- nodes ---- */

	// The node li that element is in (or is), inside this tree; null outside the nodes.
	_nodeElement: function (element)
	{
		var root = this.get_element();
		while (element && element != root)
		{
			if (element.tagName == "LI" && this._address(element) !== null)
				return element;
			element = element.parentNode;
		}
		return null;
	},

	_address: function (li)
	{
		var data = li.getAttribute("data-ig") || "";
		var at = data.indexOf(":adr:");
		return at < 0 ? null : data.substring(at + 5);
	},

	_nodeByAddress: function (address)
	{
		var items = this.get_element().getElementsByTagName("li");
		for (var i = 0; i < items.length; i++)
			if (this._address(items[i]) === address)
				return items[i];
		return null;
	},

	_node: function (li)
	{
		return new Infragistics.Web.UI.DataTreeNode(this, this._address(li), li);
	},

	_nodeValue: function (address, index)
	{
		return this._state.get_itemValue(0, address, index);
	},

	_setNodeValue: function (address, index, value)
	{
		this._state.set_itemValue(0, address, index, value);
	},

	// The child element of li with the given tag (the group ul, the check box img...).
	_child: function (li, tag, marker)
	{
		for (var e = li.firstChild; e; e = e.nextSibling)
		{
			if (e.nodeType != 1 || e.tagName != tag)
				continue;
			if (!marker || (e.getAttribute("data-ig") || "").indexOf(":mkr:" + marker) > 0)
				return e;
		}
		return null;
	},

	// The element that shows the node: its anchor, or the first element of a templated node.
	_content: function (li)
	{
		var anchor = this._child(li, "A", "dtnContent");
		if (anchor)
			return anchor;
		for (var e = li.firstChild; e; e = e.nextSibling)
			if (e.nodeType == 1 && (e.tagName == "DIV" || e.tagName == "TABLE"))
				return e;
		return null;
	},

	_level: function (address)
	{
		return address.split(".").length - 1;
	},

	// The events the explorer bar raises for its items under its own names.
	_raise: function (name, li)
	{
		var owner = this._bar || this;
		if (this._bar)
			name = Infragistics.Web.UI.WebDataTree._barEvents[name] || name;
		var values = this._bar ? { item: this._node(li) } : { node: this._node(li) };
		return owner._raiseClientEvent(name, values);
	},

	_ajax: function ()
	{
		return this._get_value(3) !== false;
	},

	// A disabled node (flag 8) takes no gesture.
	_enabled: function (li)
	{
		return !((this._nodeValue(this._address(li), 0) || 0) & 8);
	},

	// Adds or removes the classes of a state of the node (selected, active, hover) on its content:
	// the tree's role class (not in the explorer bar, whose classes are the node's) and the node's
	// own class of that state (property nodeIndex), else the node settings' (settingsIndex).
	_showState: function (li, role, nodeIndex, settingsIndex, on)
	{
		var content = li ? this._content(li) : null;
		if (!content)
			return;
		var settings = this._state.objects[0];
		var names = [this._bar ? null : role, this._nodeValue(this._address(li), nodeIndex) || (settings ? settings.get_value(settingsIndex) : null)];
		for (var i = 0; i < names.length; i++)
		{
			if (!names[i])
				continue;
			if (on)
				Sys.UI.DomElement.addCssClass(content, names[i]);
			else
				Sys.UI.DomElement.removeCssClass(content, names[i]);
		}
	},

	/* ---- gestures ---- */

	_onClick: function (e)
	{
		if (this._editor || this._dropped)
			return;
		var target = e.target;
		var li = this._nodeElement(target);
		if (!li || !this._enabled(li))
			return;
		if (target.tagName == "IMG" && /^\d+$/.test(target.className))
		{
			if (target.className != "0" && this._isExpander(li, target))
				this.toggle(li);
			return;
		}
		if (target.tagName == "IMG" && (target.getAttribute("data-ig") || "").indexOf(":mkr:check") > 0)
		{
			this._check(li, target);
			return;
		}
		var content = this._content(li);
		if (this._bar || !content || !(content == target || content.contains(target)))
			return;
		if (content.tagName == "A")
		{
			var href = content.getAttribute("href");
			if (!href || href == "#")
				e.preventDefault();
		}
		var address = this._address(li);
		if (this._activeAddress === address && !e.ctrlKey && this._editing(address, 4))
		{
			e.preventDefault();
			this._beginEdit(li);
			return;
		}
		// the node takes the focus, so that its keys (F2) reach the tree
		content.focus();
		if (this._get_value(7))
			this.toggle(li);
		this._click(li, e.ctrlKey);
	},

	// The expander of a node: its last numbered image (the ones before it draw the lines).
	_isExpander: function (li, image)
	{
		var last = null;
		for (var e = li.firstChild; e; e = e.nextSibling)
			if (e.nodeType == 1 && e.tagName == "IMG" && /^\d+$/.test(e.className))
				last = e;
		return last == image;
	},

	// A click on a node: it becomes active and selected (Ctrl adds to a multiple selection), the
	// click event is raised, and the flags of the click and the selection say whether to post.
	_click: function (li, ctrl)
	{
		var address = this._address(li);
		this._activate(li);
		var post = this._select(li, ctrl);
		if (post === null)
			return;
		if (this._raise("NodeClick", li).get_cancel())
			return;
		var clickFlag = this._getPostBackFlag("NodeClick");
		if (clickFlag == 1 || post)
			this._postBack(clickFlag == 1 ? "NodeClick:" + address + ":0" : "");
		else if (clickFlag == 2)
			this._callback({ eventName: "NodeClick", props1: address, props2: "0" });
	},

	// Selects the node li (with ctrl, in multiple selection, adds it to the selection or takes it
	// out), raising SelectionChanging and SelectionChanged; returns null when a handler cancelled,
	// else whether SelectionChanged's flag asks for a postback.
	_select: function (li, ctrl)
	{
		var type = this._get_value(12) || 0;
		var changes = type > 0 ? this._selectionChanges(this._address(li), ctrl && type == 2) : [];
		if (changes.length == 0)
			return false;
		if (this._raise("SelectionChanging", li).get_cancel())
			return null;
		for (var i = 0; i < changes.length; i++)
			this._setSelected(changes[i][0], changes[i][1]);
		if (this._raise("SelectionChanged", li).get_cancel())
			return null;
		return this._getPostBackFlag("SelectionChanged") == 1;
	},

	_isSelected: function (address)
	{
		return (this._nodeValue(address, 0) & 64) != 0;
	},

	// [address, selected] pairs that a click on address makes: with add, address toggles;
	// otherwise address alone is selected.
	_selectionChanges: function (address, add)
	{
		var changes = [];
		if (add)
		{
			changes.push([address, !this._isSelected(address)]);
			return changes;
		}
		var nodes = this._state.collections ? this._state.collections[0] : null;
		for (var other in nodes)
			if (other != address && this._isSelected(other))
				changes.push([other, false]);
		if (!this._isSelected(address))
			changes.push([address, true]);
		return changes;
	},

	_setSelected: function (address, selected)
	{
		var flags = this._nodeValue(address, 0) || 0;
		this._setNodeValue(address, 0, selected ? (flags | 64) : (flags & ~64));
		var li = this._nodeByAddress(address);
		this._showState(li, "igdt_NodeSelected", 14, 9, selected);
		this._showSelectedImage(li, selected);
	},

	// The node settings' selected images (10 any node, 11 a leaf, 12 a parent) stand in for the
	// node's icon while it is selected.
	_showSelectedImage: function (li, selected)
	{
		var icon = li ? this._child(li, "IMG", "dtnIcon") : null;
		var settings = this._state.objects[0];
		if (!icon || !settings)
			return;
		var url = settings.get_value(this._child(li, "UL") || this._nodeValue(this._address(li), 3) == 1 ? 12 : 11) || settings.get_value(10);
		if (!url)
			return;
		if (!icon._igSrc)
			icon._igSrc = icon.getAttribute("src");
		icon.src = selected ? url : icon._igSrc;
	},

	/* ---- the active node and the keys ---- */

	// Makes the node li the active one, raising ActivationChanging and ActivationChanged; the
	// server reads its address as ActiveNodeAddress (property 14). Returns false when cancelled.
	_activate: function (li)
	{
		var address = this._address(li);
		if (address === this._activeAddress)
			return true;
		var old = this._activeAddress == null ? null : this._nodeByAddress(this._activeAddress);
		var values = { oldActiveNode: old ? this._node(old) : null, newActiveNode: this._node(li) };
		if (this._raiseClientEvent("ActivationChanging", values).get_cancel())
			return false;
		this._showActive(old, false);
		this._activeAddress = address;
		this._set_value(14, address);
		this._showActive(li, true);
		this._raiseClientEvent("ActivationChanged", values);
		return true;
	},

	_showActive: function (li, active)
	{
		this._showState(li, "igdt_NodeActive", 15, 2, active);
	},

	// The visible node step places after li (before it for a negative step); the first visible
	// node for no li.
	_nextVisible: function (li, step)
	{
		var items = this.get_element().getElementsByTagName("li");
		var visible = [];
		for (var i = 0; i < items.length; i++)
			if (this._address(items[i]) !== null && items[i].offsetParent !== null)
				visible.push(items[i]);
		return (li ? visible[Array.indexOf(visible, li) + step] : visible[0]) || null;
	},

	_keyValues: function (e)
	{
		var li = this._activeAddress == null ? null : this._nodeByAddress(this._activeAddress);
		return { browserEvent: e, node: li ? this._node(li) : null };
	},

	// KeyDown reaches the page first; then Up and Down move the active node, Left collapses it,
	// Right expands it, Space checks it, Enter selects it and F2 edits it.
	_onKeyDown: function (e)
	{
		if (this._editor || this._raiseClientEvent("KeyDown", this._keyValues(e)).get_cancel())
			return;
		var key = e.keyCode;
		var li = this._activeAddress == null ? null : this._nodeByAddress(this._activeAddress);
		if (key == 38 || key == 40)
		{
			var next = this._nextVisible(li, key == 40 ? 1 : -1);
			if (next && this._activate(next))
				this._content(next).focus();
		}
		else if (!li || !this._enabled(li))
			return;
		else if (key == 37 || key == 39)
			this.setExpanded(li, key == 39);
		else if (key == 32 && this._child(li, "IMG", "check"))
			this._check(li, this._child(li, "IMG", "check"));
		else if (key == 13)
		{
			if (this._select(li, false))
				this._postBack("");
		}
		else if (key == 113 && this._editing(this._activeAddress, 1))
			this._beginEdit(li);
		else
			return;
		e.preventDefault();
	},

	_onKey: function (e)
	{
		if (!this._editor)
			this._raiseClientEvent(e.type == "keyup" ? "KeyUp" : "KeyPress", this._keyValues(e));
	},

	/* ---- hot tracking ---- */

	// The node under the mouse raises NodeHovered (the explorer bar's ItemHovered) and, with
	// EnableHotTracking (property 16), shows its hover class; the node it leaves NodeUnhovered.
	_onMouseOver: function (e)
	{
		var li = this._nodeElement(e.target);
		var content = li ? this._content(li) : null;
		this._hover(content && content.contains(e.target) ? li : null);
	},

	_onMouseOut: function (e)
	{
		var to = e.rawEvent.relatedTarget;
		if (!to || !this.get_element().contains(to))
			this._hover(null);
	},

	_hover: function (li)
	{
		var old = this._hovered;
		if (li == old)
			return;
		this._hovered = li;
		var hot = this._get_value(16);
		if (old)
		{
			if (hot)
				this._showState(old, "igdt_NodeHover", 16, 3, false);
			this._raise("NodeUnhovered", old);
		}
		if (li)
		{
			if (hot)
				this._showState(li, "igdt_NodeHover", 16, 3, true);
			this._raise("NodeHovered", li);
		}
	},

	/* ---- expanding ---- */

	// Expands a collapsed node or collapses an expanded one.
	toggle: function (li)
	{
		var ul = this._child(li, "UL");
		var expanded = ul ? ul.style.display != "none" : false;
		this.setExpanded(li, !expanded);
	},

	// Shows or hides the children of the node li, and records the change. A node whose children
	// are loaded on demand asks for them by the populate callback and shows them in its answer.
	setExpanded: function (li, expanded)
	{
		var ul = this._child(li, "UL");
		var address = this._address(li);
		var populate = expanded && !ul && this._nodeValue(address, 3) == 1;
		if (!ul && !populate)
			return;
		if (this._raise(expanded ? "NodeExpanding" : "NodeCollapsing", li).get_cancel())
			return;
		if (populate && this._raise("NodePopulating", li).get_cancel())
			return;
		if (expanded && this._get_value(22))
			this._collapseSiblings(li);
		this._setNodeValue(address, 9, expanded);
		if (populate)
		{
			this._populate(li, address);
			return;
		}
		ul.style.display = expanded ? "" : "none";
		this._showExpanded(li, expanded);
		this._raiseEventAndPostNode(expanded ? "NodeExpanded" : "NodeCollapsed", li);
	},

	// Single branch expand: the expanded siblings of a node that expands collapse, at the levels
	// up to SingleBranchExpandLevel (all levels when it is -1).
	_collapseSiblings: function (li)
	{
		var level = this._get_value(23);
		if (level !== null && level >= 0 && this._level(this._address(li)) > level)
			return;
		for (var sibling = li.parentNode.firstChild; sibling; sibling = sibling.nextSibling)
		{
			if (sibling == li || sibling.nodeType != 1 || sibling.tagName != "LI")
				continue;
			var ul = this._child(sibling, "UL");
			if (ul && ul.style.display != "none")
			{
				ul.style.display = "none";
				this._setNodeValue(this._address(sibling), 9, false);
				this._showExpanded(sibling, false);
			}
		}
	},

	// The expander shows minus for an expanded node and plus for a collapsed one.
	_showExpanded: function (li, expanded)
	{
		var image = null;
		for (var e = li.firstChild; e; e = e.nextSibling)
			if (e.nodeType == 1 && e.tagName == "IMG" && /^\d+$/.test(e.className))
				image = e;
		if (image)
		{
			var index = parseInt(image.className, 10);
			// without lines: 0 leaf, 1 plus, 2 minus; with lines each plus is followed by its minus
			var plus = this._images.length > 3 ? [3, 6, 9, 14] : [1];
			var isPlus = Array.indexOf(plus, index) >= 0;
			var isMinus = Array.indexOf(plus, index - 1) >= 0;
			if (expanded && isPlus)
				index++;
			else if (!expanded && isMinus)
				index--;
			if (this._images[index])
			{
				image.src = this._images[index];
				image.className = "" + index;
			}
		}
		if (this._bar)
			this._bar._showExpanded(li, expanded);
	},

	_raiseEventAndPostNode: function (name, li)
	{
		if (this._raise(name, li).get_cancel())
			return false;
		var flag = this._getPostBackFlag(name);
		if (flag == 1)
			this._postBack("");
		else if (flag == 2)
			this._callback({});
		return true;
	},

	// The path of a node as the connector lines draw it: for the node and each ancestor, whether
	// a sibling follows it ("1") or not ("0").
	_displayChain: function (li)
	{
		var chain = "";
		for (var node = li; node; node = this._nodeElement(node.parentNode))
		{
			var next = node.nextSibling;
			while (next && (next.nodeType != 1 || next.style.display == "none"))
				next = next.nextSibling;
			chain += next ? "1" : "0";
		}
		return chain;
	},

	_populate: function (li, address)
	{
		if (this._populating)
			return;
		this._populating = li;
		// the data loading message (DataLoadingMessage or its template) shows under the node
		var loading = Infragistics.Web.UI.ControlMain._marker(this.get_element(), "DataLoadingMessage");
		if (loading)
		{
			loading.style.left = li.offsetLeft + "px";
			loading.style.top = (li.offsetTop + li.offsetHeight) + "px";
			loading.style.display = "";
			loading.style.visibility = "visible";
		}
		var context = { type: "populate", parent: address, dataPath: this._nodeValue(address, 1) || "", displayChain: this._images.length > 3 ? this._displayChain(li) : "" };
		this._callback(context, function (answer)
		{
			this._endPopulate();
			this._onPopulated(li, address, answer.returnList || []);
		});
	},

	// The populate callback is back: the loading message hides and another node may populate.
	_endPopulate: function ()
	{
		this._populating = null;
		var loading = Infragistics.Web.UI.ControlMain._marker(this.get_element(), "DataLoadingMessage");
		if (loading)
		{
			loading.style.display = "none";
			loading.style.visibility = "hidden";
		}
	},

	// A failed populate callback: the node stays collapsed, and may populate again.
	_onCallbackFailed: function ()
	{
		var li = this._populating;
		if (!li)
			return;
		this._endPopulate();
		this._setNodeValue(this._address(li), 9, false);
	},

	// The populate answer: the children's markup (a ul), and ['address', [positional]] for each
	// child; with client rendering, the children as JSON, which the client writes.
	_onPopulated: function (li, address, list)
	{
		var nodes = this._state.collections[0];
		for (var i = 0; i < list.length; i++)
		{
			var entry = list[i] || "";
			if (entry.charAt(0) == "<")
			{
				var holder = document.createElement("div");
				holder.innerHTML = entry;
				var ul = holder.getElementsByTagName("ul")[0];
				if (ul)
				{
					ul.style.display = "";
					li.appendChild(ul);
				}
			}
			else if (entry.charAt(0) == "[" && this._get_value(21))
				this._renderData(li, eval("(" + entry + ")"));
			else if (entry.charAt(0) == "[" && nodes)
			{
				entry = eval("(" + entry + ")");
				nodes[entry[0]] = entry[1];
			}
		}
		var item = this._state.get_item(0, address);
		if (item && item[0])
		{
			item[0][3] = 0;
			item[0][9] = true;
		}
		this._showExpanded(li, true);
		this._raise("NodePopulated", li);
		this._raise("NodeExpanded", li);
	},

	/* ---- client rendering ---- */

	// EnableClientRendering (property 21): the server writes the nodes as state only, with a
	// template (a ul holding one li whose anchor reads "${Text}"); the client writes the nodes from
	// the state, and the children that a populate answer brings as JSON, in that form.
	_renderTree: function ()
	{
		var group = this._child(this.get_element(), "UL");
		var model = group ? this._child(group, "LI") : null;
		if (!model)
			return;
		this._template = { group: group.className, holder: model.className, text: model.textContent };
		group.removeChild(model);
		// the addresses by their parent's address, each list in the order of the last index
		var nodes = this._state.collections ? this._state.collections[0] : null;
		var children = {};
		for (var address in nodes)
		{
			var parent = address.lastIndexOf(".") < 0 ? "" : address.substring(0, address.lastIndexOf("."));
			(children[parent] = children[parent] || []).push(address);
		}
		var tree = this;
		var data = function (list)
		{
			list = (list || []).sort(function (a, b) { return parseInt(a.substring(a.lastIndexOf(".") + 1), 10) - parseInt(b.substring(b.lastIndexOf(".") + 1), 10); });
			var result = [];
			for (var i = 0; i < list.length; i++)
			{
				var v = function (index) { return tree._nodeValue(list[i], index); };
				result.push({ adr: list[i], text: v(4) || "", value: v(5), key: v(6), navigateUrl: v(7), target: v(8), expanded: !!v(9),
					selected: !!(v(0) & 64), enabled: !(v(0) & 8), checkState: v(18) || 0, populate: v(3) == 1, nodes: data(children[list[i]]) });
			}
			return result;
		};
		this._renderData(null, data(children[""]), group);
	},

	// Writes the nodes of list (in the form of the populate answer: adr, text, expanded, nodes...)
	// under parent (the node li, or null for the top level), raising DataBinding and DataBound.
	_renderData: function (parent, list, group)
	{
		var values = { nodes: list };
		if (this._raiseClientEvent("DataBinding", values).get_cancel())
			return;
		if (!group)
		{
			group = document.createElement("ul");
			group.className = this._template.group;
			group.style.paddingLeft = "20px";
			parent.appendChild(group);
		}
		this._renderNodes(group, list);
		this._raiseClientEvent("DataBound", values);
	},

	// Writes the nodes of list into the ul group, raising NodeCollectionRendering and
	// NodeCollectionRendered around them and NodeRendering and NodeRendered around each node
	// (a cancelled NodeRendering leaves the node out).
	_renderNodes: function (group, list)
	{
		var values = { nodes: list };
		if (this._raiseClientEvent("NodeCollectionRendering", values).get_cancel())
			return;
		var nodes = this._state.collections[0];
		for (var i = 0; i < list.length; i++)
		{
			var data = list[i];
			var parent = data.nodes && data.nodes.length > 0;
			if (!nodes[data.adr])
				nodes[data.adr] = [[(data.selected ? 64 : 0) | (data.enabled === false ? 8 : 0), null, null, data.populate ? 1 : 0, data.text, data.value, data.key, data.navigateUrl, data.target, data.expanded, null, null, null, null, null, null, null, null, data.checkState]];
			var li = document.createElement("li");
			li.className = this._template.holder;
			li.setAttribute("data-ig", "x:" + this._id + ".c:adr:" + data.adr);
			var node = this._node(li);
			if (this._raiseClientEvent("NodeRendering", { node: node, data: data }).get_cancel())
				continue;
			// the expander: 0 leaf, 1 plus, 2 minus
			var index = parent || data.populate ? (data.expanded && parent ? 2 : 1) : 0;
			if (this._get_value(6) !== false && this._images[index])
			{
				var expander = document.createElement("img");
				expander.src = this._images[index];
				expander.alt = "";
				expander.className = "" + index;
				li.appendChild(expander);
			}
			// the check box (CheckBoxMode, chkMode): its image of the node's check state, from the
			// folder of the expander images
			if (this._get_clientOnlyValue("chkMode"))
			{
				var box = document.createElement("img");
				box.src = this._images[0].replace(/[^\/]*$/, "ig_checkbox_" + ["off", "on", "partial"][data.checkState || 0] + ".gif");
				box.alt = "";
				box.setAttribute("data-ig", "x:" + this._id + ".c:mkr:check");
				li.appendChild(box);
			}
			if (data.imageUrl)
			{
				var icon = document.createElement("img");
				icon.src = data.imageUrl;
				icon.alt = data.toolTip || "";
				icon.className = "igdt_NodeImage";
				icon.setAttribute("data-ig", "x:" + this._id + ".c:mkr:dtnIcon");
				li.appendChild(icon);
			}
			var anchor = document.createElement("a");
			anchor.className = "igdt_Node" + (data.adr.indexOf(".") < 0 ? " igdt_NodeRoot" : "") + (parent || data.populate ? " igdt_NodeParent" : "") +
				(data.selected ? " igdt_NodeSelected" : "") + (data.enabled === false ? " igdt_NodeDisabled" : "");
			anchor.href = data.navigateUrl || "#";
			if (data.target)
				anchor.target = data.target;
			if (data.toolTip)
				anchor.title = data.toolTip;
			anchor.tabIndex = -1;
			anchor.setAttribute("data-ig", "x:" + this._id + ".c:mkr:dtnContent");
			anchor.appendChild(document.createTextNode(this._template.text.split("${Text}").join(data.text)));
			li.appendChild(anchor);
			if (parent)
			{
				var ul = document.createElement("ul");
				ul.className = this._template.group;
				ul.style.paddingLeft = "20px";
				ul.style.display = data.expanded ? "" : "none";
				li.appendChild(ul);
				this._renderNodes(ul, data.nodes);
			}
			group.appendChild(li);
			this._raiseClientEvent("NodeRendered", { node: node, data: data });
		}
		this._raiseClientEvent("NodeCollectionRendered", values);
	},

	/* ---- check boxes ---- */

	// A click on a check box: checked and partial go to unchecked, unchecked to checked. With auto
	// checking the children follow; in tri-state mode the parents show whether all, some or none
	// of their children are checked.
	_check: function (li, image)
	{
		if (this._raise("NodeChecking", li).get_cancel())
			return;
		var address = this._address(li);
		var state = this._nodeValue(address, 18) == 1 ? 0 : 1;
		this._setCheckState(li, state);
		if (this._get_value(20) !== false)
		{
			var boxes = li.getElementsByTagName("img");
			for (var i = 0; i < boxes.length; i++)
			{
				var child = this._nodeElement(boxes[i]);
				if (child != li && (boxes[i].getAttribute("data-ig") || "").indexOf(":mkr:check") > 0)
					this._setCheckState(child, state);
			}
			if (this._get_clientOnlyValue("chkMode") == 2)
			{
				for (var parent = this._nodeElement(li.parentNode); parent; parent = this._nodeElement(parent.parentNode))
					this._setCheckState(parent, this._childrenState(parent));
			}
		}
		this._raiseEventAndPostNode("CheckBoxSelectionChanged", li);
	},

	// 1 when all children of li are checked, 0 when none is, else 2.
	_childrenState: function (li)
	{
		var ul = this._child(li, "UL");
		var all = true, none = true;
		for (var child = ul ? ul.firstChild : null; child; child = child.nextSibling)
		{
			if (child.nodeType != 1 || child.tagName != "LI")
				continue;
			var state = this._nodeValue(this._address(child), 18) || 0;
			all = all && state == 1;
			none = none && state == 0;
		}
		return all ? 1 : (none ? 0 : 2);
	},

	_setCheckState: function (li, state)
	{
		var address = this._address(li);
		if ((this._nodeValue(address, 18) || 0) != state)
			this._setNodeValue(address, 18, state);
		var box = this._child(li, "IMG", "check");
		if (box)
			box.src = box.getAttribute("src").replace(/ig_checkbox_(off|on|partial)/, "ig_checkbox_" + ["off", "on", "partial"][state]);
	},

	/* ---- editing ---- */

	// Whether the gesture (NodeEditing's property index: 1 F2, 2 double click, 4 a click on the
	// active node) edits the node: node Editable 0 follows NodeEditing.Enabled, 1 never, 2 always.
	_editing: function (address, gesture)
	{
		var editing = this._state.objects[1];
		var editable = this._nodeValue(address, 12) || 0;
		if (!editing || editable == 1 || this._bar)
			return false;
		if (editable == 0 && !editing.get_value(0))
			return false;
		return !!editing.get_value(gesture);
	},

	_onDblClick: function (e)
	{
		var li = this._nodeElement(e.target);
		var content = li ? this._content(li) : null;
		if (!content || content.tagName != "A" || !content.contains(e.target) || this._editor || !this._enabled(li))
			return;
		if (this._editing(this._address(li), 2))
			this._beginEdit(li);
	},

	// Opens an input on the node's text; Enter or leaving the input ends the edit.
	_beginEdit: function (li)
	{
		var anchor = this._content(li);
		if (!anchor || anchor.tagName != "A")
			return;
		if (this._raise("NodeEditingEntering", li).get_cancel())
			return;
		var input = document.createElement("input");
		input.type = "text";
		input.value = this._node(li).get_text();
		input.className = "igdt_InternalNodeEditor " + (this._state.objects[1].get_value(3) || "");
		anchor.style.display = "none";
		anchor.parentNode.insertBefore(input, anchor.nextSibling);
		this._editor = { input: input, li: li, anchor: anchor };
		var tree = this;
		$addHandler(input, "keydown", function (e)
		{
			if (e.keyCode == 13)
			{
				e.preventDefault();
				tree._endEdit();
			}
		});
		$addHandler(input, "blur", function () { tree._endEdit(); });
		input.focus();
		input.select();
		this._raise("NodeEditingEntered", li);
	},

	// Ends the edit (unless a NodeEditingExiting handler cancels): a changed text goes into the
	// node (property 4) and reaches the server by the nodeEdited callback, or by a postback where
	// NodeEditingTextChanged's flag asks.
	_endEdit: function ()
	{
		var editor = this._editor;
		if (!editor || this._raise("NodeEditingExiting", editor.li).get_cancel())
			return;
		this._editor = null;
		var text = editor.input.value;
		var li = editor.li;
		var address = this._address(li);
		$clearHandlers(editor.input);
		editor.input.parentNode.removeChild(editor.input);
		editor.anchor.style.display = "";
		this._raise("NodeEditingExited", li);
		if (text == this._node(li).get_text())
			return;
		if (this._raise("NodeEditingTextChanging", li).get_cancel())
			return;
		editor.anchor.innerHTML = "";
		editor.anchor.appendChild(document.createTextNode(text));
		this._setNodeValue(address, 4, text);
		if (this._raise("NodeEditingTextChanged", li).get_cancel())
			return;
		if (this._getPostBackFlag("NodeEditingTextChanged") == 1)
			this._postBack("");
		else if (this._ajax())
			this._callback({ type: "nodeEdited", adr: address });
	},

	/* ---- drag and drop ---- */

	_dragEnabled: function ()
	{
		return !!this._get_clientOnlyValue("dd");
	},

	_dropEnabled: function ()
	{
		return !!this._get_clientOnlyValue("dd") || !!this._get_clientOnlyValue("drop");
	},

	_onMouseDown: function (e)
	{
		if (e.button != 0 || this._editor || !this._dragEnabled())
			return;
		var li = this._nodeElement(e.target);
		var content = li ? this._content(li) : null;
		if (!content || !content.contains(e.target) || (this._nodeValue(this._address(li), 0) & 65536) || !this._enabled(li))
			return;
		e.preventDefault();
		this._drag = { li: li, x: e.clientX, y: e.clientY, markup: null, target: null, over: null, point: 0 };
		this._onMoveHandler = Function.createDelegate(this, this._onDragMove);
		this._onUpHandler = Function.createDelegate(this, this._onDragEnd);
		$addHandler(document, "mousemove", this._onMoveHandler);
		$addHandler(document, "mouseup", this._onUpHandler);
	},

	_onDragMove: function (e)
	{
		var drag = this._drag;
		if (!drag)
			return;
		if (!drag.markup)
		{
			if (Math.abs(e.clientX - drag.x) + Math.abs(e.clientY - drag.y) < 5)
				return;
			if (this._raise("DragStart", drag.li).get_cancel())
			{
				this._endDrag();
				return;
			}
			drag.markup = document.createElement("div");
			drag.markup.className = "igdt_DragMarkup";
			drag.markup.style.position = "fixed";
			drag.markup.style.pointerEvents = "none";
			drag.markup.style.zIndex = "12000";
			drag.markup.appendChild(document.createTextNode(this._node(drag.li).get_text()));
			document.body.appendChild(drag.markup);
		}
		drag.markup.style.left = (e.clientX + 12) + "px";
		drag.markup.style.top = (e.clientY + 8) + "px";
		this._showDropTarget(null);
		var li = this._nodeElement(e.target);
		var content = li ? this._content(li) : null;
		if (!content || li == drag.li || drag.li.contains(li) || (this._nodeValue(this._address(li), 0) & 262144))
			li = null;
		// DragLeave for the node the drag leaves, DragEnter for the one it enters, DragMove at each
		// move (cancelled: no drop here)
		if (li != drag.over)
		{
			if (drag.over)
				this._raiseDrag("DragLeave", drag, drag.over);
			drag.over = li;
			if (li)
				this._raiseDrag("DragEnter", drag, li);
		}
		if (this._raiseDrag("DragMove", drag, li).get_cancel() || !li)
			return;
		// on the upper or lower quarter of a node: before or after it, where insertion is enabled
		var box = content.getBoundingClientRect();
		var point = 0;
		if (this._get_value(10) !== false)
		{
			if (e.clientY < box.top + box.height / 4)
				point = 1;
			else if (e.clientY > box.bottom - box.height / 4)
				point = 2;
		}
		drag.point = point;
		this._showDropTarget(li);
	},

	_showDropTarget: function (li)
	{
		var drag = this._drag;
		if (drag.target)
			Sys.UI.DomElement.removeCssClass(this._content(drag.target), "igdt_DropTarget");
		drag.target = li;
		if (li)
			Sys.UI.DomElement.addCssClass(this._content(li), "igdt_DropTarget");
	},

	// The drop: DragEnd, then (unless there is no drop target or NodeDropping cancels, which
	// raise DragCancel) the additional state names the dragged node, the destination, the effect
	// (1 move, 2 copy: DragDropMode, or Ctrl in its Default mode) and the point (0 on, 1 before,
	// 2 after); the page posts back so that the server moves the nodes and renders them there.
	_onDragEnd: function (e)
	{
		var drag = this._drag;
		if (!drag)
			return;
		var target = drag.target;
		if (target)
			this._showDropTarget(null);
		this._endDrag();
		if (!drag.markup)
			return;
		// the click that follows the mouseup of a drag is not a click on a node
		this._dropped = true;
		var tree = this;
		window.setTimeout(function () { tree._dropped = false; }, 0);
		this._raiseDrag("DragEnd", drag, target);
		if (!target || !this._dropEnabled() || this._raise("NodeDropping", target).get_cancel())
		{
			this._raiseDrag("DragCancel", drag, target);
			return;
		}
		var mode = this._get_value(11) || 3;
		var effect = mode == 3 ? (e.ctrlKey ? 2 : 1) : mode;
		this._state.additional = [[this._address(drag.li)], this._address(target), effect, drag.point];
		this._raise("NodeDropped", target);
		this._postBack("");
	},

	// A drag event with the dragged node and the node under the drag (null outside the nodes).
	_raiseDrag: function (name, drag, li)
	{
		return this._raiseClientEvent(name, { sourceNodes: [this._node(drag.li)], destNode: li ? this._node(li) : null });
	},

	_endDrag: function ()
	{
		var drag = this._drag;
		if (!drag)
			return;
		this._drag = null;
		$removeHandler(document, "mousemove", this._onMoveHandler);
		$removeHandler(document, "mouseup", this._onUpHandler);
		if (drag.markup && drag.markup.parentNode)
			drag.markup.parentNode.removeChild(drag.markup);
	}
};

// The explorer bar's names of the tree's events.
Infragistics.Web.UI.WebDataTree._barEvents =
{
	NodeClick: "ItemClick",
	SelectionChanging: "ItemSelecting",
	SelectionChanged: "ItemSelected",
	NodeExpanding: "ItemExpanding",
	NodeExpanded: "ItemExpanded",
	NodeCollapsing: "ItemCollapsing",
	NodeCollapsed: "ItemCollapsed",
	NodePopulating: "ItemPopulating",
	NodePopulated: "ItemPopulated",
	NodeHovered: "ItemHovered",
	NodeUnhovered: "ItemUnhovered"
};

Infragistics.Web.UI.WebDataTree.registerClass("Infragistics.Web.UI.WebDataTree", Infragistics.Web.UI.ControlMain);
