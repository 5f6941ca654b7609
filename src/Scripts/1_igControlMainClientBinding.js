// Core client script, part of the set that every control registers; the base type is in
// 0_igControlMain.js.
Type.registerNamespace("Infragistics.Web.UI");
