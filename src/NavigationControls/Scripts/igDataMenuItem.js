// Item script of the menu (WebDataMenu). The items reach the client as the menu's collection
// state, which the menu's client type receives; no script descriptor names an item type.
// A DataMenuItem is what the menu hands to the page's client event handlers (eventArgs.get_item()).
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.DataMenuItem = function (menu, address, element)
{
	this._menu = menu;
	this._address = address;
	this._element = element;
};

Infragistics.Web.UI.DataMenuItem.prototype =
{
	get_address: function ()
	{
		return this._address;
	},

	// The li element that holds the item.
	get_element: function ()
	{
		return this._element;
	},

	get_text: function ()
	{
		return this._menu._itemValue(this._address, 4) || "";
	},

	get_value: function ()
	{
		return this._menu._itemValue(this._address, 5);
	},

	get_selected: function ()
	{
		return (this._menu._itemValue(this._address, 0) & 64) != 0;
	}
};

Infragistics.Web.UI.DataMenuItem.registerClass("Infragistics.Web.UI.DataMenuItem");
