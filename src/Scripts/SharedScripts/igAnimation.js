// Shared client script that several controls register before their own.
Type.registerNamespace("Infragistics.Web.UI");
