// Item script of the menu (WebDataMenu). The items reach the client as the menu's collection
// state, which the menu's client type receives; no script descriptor names an item type.
Type.registerNamespace("Infragistics.Web.UI");
