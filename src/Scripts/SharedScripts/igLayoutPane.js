// Shared client script that several controls register with their own.
Type.registerNamespace("Infragistics.Web.UI");
