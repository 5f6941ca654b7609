// Core client script: the base type of every control's client object. The server's script
// descriptor creates the control's type on its element and hands it the control's client state:
// "props" (or "clientbindingprops" for client rendering), the array that RunBot writes.
Type.registerNamespace("Infragistics.Web.UI");
var $IG = Infragistics.Web.UI;

$IG.ControlMain = function (element)
{
	$IG.ControlMain.initializeBase(this, [element]);
	this._props = null;
	this._clientbindingprops = null;
};

$IG.ControlMain.prototype =
{
	get_props: function ()
	{
		return this._props;
	},

	set_props: function (value)
	{
		this._props = value;
	},

	get_clientbindingprops: function ()
	{
		return this._clientbindingprops;
	},

	set_clientbindingprops: function (value)
	{
		this._clientbindingprops = value;
	},

	// The server sends the styles it generates during an asynchronous postback through this.
	__appendStyles: function (css)
	{
		var style = document.createElement("style");
		style.type = "text/css";
		if (style.styleSheet)
			style.styleSheet.cssText = css;
		else
			style.appendChild(document.createTextNode(css));
		document.getElementsByTagName("head")[0].appendChild(style);
	}
};

$IG.ControlMain.registerClass("Infragistics.Web.UI.ControlMain", Sys.UI.Behavior);
