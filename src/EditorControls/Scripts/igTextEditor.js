// Client types of the text editors (WebTextEditor and the editors derived from it), named by
// their script descriptors. They take the descriptor's properties through the core base type.
Type.registerNamespace("Infragistics.Web.UI");

Infragistics.Web.UI.WebTextEditor = function (element)
{
	Infragistics.Web.UI.WebTextEditor.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebTextEditor.registerClass("Infragistics.Web.UI.WebTextEditor", Infragistics.Web.UI.ControlMain);

Infragistics.Web.UI.WebMaskEditor = function (element)
{
	Infragistics.Web.UI.WebMaskEditor.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebMaskEditor.registerClass("Infragistics.Web.UI.WebMaskEditor", Infragistics.Web.UI.WebTextEditor);

Infragistics.Web.UI.WebDateTimeEditor = function (element)
{
	Infragistics.Web.UI.WebDateTimeEditor.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebDateTimeEditor.registerClass("Infragistics.Web.UI.WebDateTimeEditor", Infragistics.Web.UI.WebTextEditor);

Infragistics.Web.UI.WebDatePicker = function (element)
{
	Infragistics.Web.UI.WebDatePicker.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebDatePicker.registerClass("Infragistics.Web.UI.WebDatePicker", Infragistics.Web.UI.WebDateTimeEditor);

Infragistics.Web.UI.WebNumericEditor = function (element)
{
	Infragistics.Web.UI.WebNumericEditor.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebNumericEditor.registerClass("Infragistics.Web.UI.WebNumericEditor", Infragistics.Web.UI.WebTextEditor);

Infragistics.Web.UI.WebCurrencyEditor = function (element)
{
	Infragistics.Web.UI.WebCurrencyEditor.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebCurrencyEditor.registerClass("Infragistics.Web.UI.WebCurrencyEditor", Infragistics.Web.UI.WebNumericEditor);

Infragistics.Web.UI.WebPercentEditor = function (element)
{
	Infragistics.Web.UI.WebPercentEditor.initializeBase(this, [element]);
};

Infragistics.Web.UI.WebPercentEditor.registerClass("Infragistics.Web.UI.WebPercentEditor", Infragistics.Web.UI.WebNumericEditor);
