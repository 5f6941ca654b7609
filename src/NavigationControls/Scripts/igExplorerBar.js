// Client type of the explorer bar (WebExplorerBar) control, named by its script descriptor.
// It takes the descriptor's properties through the core base type. The groups and items are the
// nodes of the bar's internal tree (client-only value "dtID"), whose client keeps their state
// ("<bar>_tree_clientState"): a group header expands or collapses its group node, an item click
// selects its node and raises ItemClick, as the tree's client does for its nodes (the tree also
// raises the hover and populate events under the bar's names).
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.WebExplorerBar = function (element)
{
	Infragistics.Web.UI.WebExplorerBar.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebExplorerBar.prototype =
{
	_initializeControl: function ()
	{
		this._tree = $find(this._get_clientOnlyValue("dtID"));
		if (!this._tree)
			return;
		this._tree._bar = this;
		var element = this._tree.get_element();
		this._onClickHandler = Function.createDelegate(this, this._onClick);
		this._onButtonHandler = Function.createDelegate(this, this._onButton);
		$addHandler(element, "click", this._onClickHandler);
		// the expand button shows its hover image under the mouse
		$addHandler(element, "mouseover", this._onButtonHandler);
		$addHandler(element, "mouseout", this._onButtonHandler);
		// MaxGroupHeight: a longer group scrolls
		var groups = this._groups();
		for (var i = 0; this._get_value(5) > 0 && i < groups.length; i++)
		{
			var ul = this._tree._child(groups[i], "UL");
			if (ul)
			{
				ul.style.maxHeight = this._get_value(5) + "px";
				ul.style.overflowY = "auto";
			}
		}
		// SingleExpanded: the server asks for the first group to open where none is
		if (this._get_clientOnlyValue("exp1stGrpInSE") && groups.length > 0 && !this._tree._nodeValue(this._tree._address(groups[0]), 9))
			this._tree.setExpanded(groups[0], true);
		// GroupExpandAction 2: the header expands its group on hover
		if (this._get_value(3) == 2)
		{
			this._onOverHandler = Function.createDelegate(this, this._onOver);
			$addHandler(element, "mouseover", this._onOverHandler);
		}
	},

	dispose: function ()
	{
		if (this._onClickHandler && this._tree)
		{
			$removeHandler(this._tree.get_element(), "click", this._onClickHandler);
			$removeHandler(this._tree.get_element(), "mouseover", this._onButtonHandler);
			$removeHandler(this._tree.get_element(), "mouseout", this._onButtonHandler);
			if (this._onOverHandler)
				$removeHandler(this._tree.get_element(), "mouseover", this._onOverHandler);
		}
		this._onClickHandler = null;
		Infragistics.Web.UI.WebExplorerBar.callBaseMethod(this, "dispose");
	},

	// The group header (div igeb_Group) or the item (div igeb_Item) that element is in.
	_part: function (element)
	{
		var tree = this._tree;
		var li = tree._nodeElement(element);
		var content = li ? tree._content(li) : null;
		if (!content || !content.contains(element))
			return null;
		return { li: li, content: content, group: tree._level(tree._address(li)) == 0 };
	},

	// The group nodes (the tree's top level).
	_groups: function ()
	{
		var groups = [];
		var items = this._tree.get_element().getElementsByTagName("li");
		for (var i = 0; i < items.length; i++)
			if (this._tree._address(items[i]) !== null && this._tree._level(this._tree._address(items[i])) == 0)
				groups.push(items[i]);
		return groups;
	},

	// The expand button of a group: its hover image (expandHoverImg, collapseHoverImg) under the
	// mouse, its normal image again when the mouse leaves.
	_onButton: function (e)
	{
		var image = e.target;
		if (image.tagName != "IMG" || !Sys.UI.DomElement.containsCssClass(image, "igeb_GroupExpanderImage"))
			return;
		this._buttonHovered = e.type == "mouseover" ? image : null;
		var li = this._tree._nodeElement(image);
		var ul = li ? this._tree._child(li, "UL") : null;
		var expanded = ul && ul.style.display != "none";
		var url = this._get_clientOnlyValue((expanded ? "collapse" : "expand") + (e.type == "mouseover" ? "HoverImg" : "Img"));
		if (url)
			image.src = url;
	},

	_onClick: function (e)
	{
		var part = this._part(e.target);
		if (!part || !this._tree._enabled(part.li))
			return;
		var anchor = e.target.closest ? e.target.closest("a") : null;
		if (!anchor || anchor.getAttribute("href") == "#")
			e.preventDefault();
		if (part.group)
		{
			var button = e.target.tagName == "IMG" && Sys.UI.DomElement.containsCssClass(e.target, "igeb_GroupExpanderImage");
			// GroupExpandAction 0: only the expander button expands
			var action = this._get_value(3);
			if (action === 0 ? button : action != 2 || button)
				this._toggle(part.li);
			if (button)
				return;
		}
		this._tree._click(part.li, false);
	},

	_onOver: function (e)
	{
		var part = this._part(e.target);
		var li = part && part.group ? part.li : null;
		if (li == this._hovered)
			return;
		this._hovered = li;
		var ul = li ? this._tree._child(li, "UL") : null;
		if (ul && ul.style.display == "none")
			this._tree.setExpanded(li, true);
	},

	// GroupExpandBehavior 2 (all expanded) keeps every group open.
	_toggle: function (li)
	{
		var ul = this._tree._child(li, "UL");
		if (this._get_value(2) == 2 && ul && ul.style.display != "none")
			return;
		this._tree.toggle(li);
	},

	// The tree calls this when a group opens or closes: its button shows collapse or expand.
	_showExpanded: function (li, expanded)
	{
		var content = this._tree._content(li);
		var images = content ? content.getElementsByTagName("img") : [];
		for (var i = 0; i < images.length; i++)
		{
			if (!Sys.UI.DomElement.containsCssClass(images[i], "igeb_GroupExpanderImage"))
				continue;
			var url = this._get_clientOnlyValue((expanded ? "collapse" : "expand") + (images[i] == this._buttonHovered ? "HoverImg" : "Img"));
			var alt = this._get_clientOnlyValue(expanded ? "clpImgAlt" : "expImgAlt");
			var tip = this._get_clientOnlyValue(expanded ? "clpToolTip" : "expToolTip");
			if (url)
				images[i].src = url;
			images[i].alt = alt || "";
			images[i].title = tip || "";
		}
	}
};

Infragistics.Web.UI.WebExplorerBar.registerClass("Infragistics.Web.UI.WebExplorerBar", Infragistics.Web.UI.ControlMain);
