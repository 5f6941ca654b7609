// Node script of the tree (WebDataTree). The nodes reach the client as the tree's collection
// state, which the tree's client type receives; no script descriptor names a node type.
// A DataTreeNode is what the tree hands to the page's client event handlers (eventArgs.get_node()):
// the node's address, element and rendered state.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.DataTreeNode = function (tree, address, element)
{
	this._tree = tree;
	this._address = address;
	this._element = element;
};

Infragistics.Web.UI.DataTreeNode.prototype =
{
	get_address: function ()
	{
		return this._address;
	},

	// The li element that holds the node.
	get_element: function ()
	{
		return this._element;
	},

	get_text: function ()
	{
		return this._tree._nodeValue(this._address, 4) || "";
	},

	get_value: function ()
	{
		return this._tree._nodeValue(this._address, 5);
	},

	get_expanded: function ()
	{
		var value = this._tree._nodeValue(this._address, 9);
		return value === true || value === 1;
	},

	get_selected: function ()
	{
		return (this._tree._nodeValue(this._address, 0) & 64) != 0;
	},

	// 0 unchecked, 1 checked, 2 partial.
	get_checkState: function ()
	{
		return this._tree._nodeValue(this._address, 18) || 0;
	}
};

Infragistics.Web.UI.DataTreeNode.registerClass("Infragistics.Web.UI.DataTreeNode");
