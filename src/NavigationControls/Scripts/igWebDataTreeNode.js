// Node script of the tree (WebDataTree). The nodes reach the client as the tree's collection
// state, which the tree's client type receives; no script descriptor names a node type.
Type.registerNamespace("Infragistics.Web.UI");
