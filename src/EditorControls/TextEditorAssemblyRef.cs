/*
 * Collects the client-side type names and script resource names that the text editor classes refer
 * to. The assembly-level WebResource attribute joins TextEditorFolder and TextEditorBehavior with
 * a dot and registers the result as text/javascript, so renaming either constant changes the
 * resource name.
 */
using System.Web;
using System.Web.UI;
using System.Windows.Forms;
using Infragistics;
using Infragistics.Documents.Excel;

[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.EditorControls.TextEditorAssemblyRef.TextEditorFolder + "." + Infragistics.Web.UI.EditorControls.TextEditorAssemblyRef.TextEditorBehavior, "text/javascript")]

namespace Infragistics.Web.UI.EditorControls
{
	internal class TextEditorAssemblyRef
	{
		/// <summary>
		/// These strings name the client-side sender types given in the ClientSideEventArguments
		/// attributes, for example DatePickerTypeName on the calendar events.
		/// </summary>
		internal const string TextEditorTypeName = "Infragistics.Web.UI.WebTextEditor";
		internal const string MaskEditorTypeName = "Infragistics.Web.UI.WebMaskEditor";
		internal const string DateTimeEditorTypeName = "Infragistics.Web.UI.WebDateTimeEditor";
		internal const string NumericEditorTypeName = "Infragistics.Web.UI.WebNumericEditor";
		internal const string CurrencyEditorTypeName = "Infragistics.Web.UI.WebCurrencyEditor";
		internal const string PercentEditorTypeName = "Infragistics.Web.UI.WebPercentEditor";
		internal const string DatePickerTypeName = "Infragistics.Web.UI.WebDatePicker";

		internal const string TextEditorBehavior = "igTextEditor.js";
		internal const string TextEditorFolder = "Infragistics.Web.UI.EditorControls.WebTextEditor.js";
		internal const string TextEditorFolder_release = "Infragistics.Web.UI.EditorControls.WebTextEditor.js_obf";
	}
}
