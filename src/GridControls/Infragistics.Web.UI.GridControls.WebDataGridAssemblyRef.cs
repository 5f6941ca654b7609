/*
 * Registers the grid's client script files, which are embedded in this assembly, as ASP.NET web
 * resources through assembly-level WebResource attributes, and keeps the names in one internal
 * class. Each registered name is the folder constant, a dot and a file constant, with MIME type
 * text/javascript. The attributes and the class are tied together only through these constants, so
 * changing either constant changes the registered name. A script that is embedded but not listed
 * cannot be requested as a web resource.
 */
using Infragistics.Web.UI;
using Infragistics.Web.UI.Framework;

[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridScriptFolder + "." + Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridScript, "text/javascript")]
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridScriptFolder + "." + Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridBaseScript, "text/javascript")]
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridScriptFolder + "." + Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridEditorProvidersScript, "text/javascript")]
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridScriptFolder + "." + Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridClientBindingScript, "text/javascript")]
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridScriptFolder + "." + Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridActivationScript, "text/javascript")]
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridScriptFolder + "." + Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridClipboardScript, "text/javascript")]
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridScriptFolder + "." + Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataColumnFixingScript, "text/javascript")]
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridScriptFolder + "." + Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridColumnMovingScript, "text/javascript")]
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridScriptFolder + "." + Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridColumnResizingScript, "text/javascript")]
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridScriptFolder + "." + Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridEditBaseScript, "text/javascript")]
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridScriptFolder + "." + Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridRowAddingScript, "text/javascript")]
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridScriptFolder + "." + Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridDeletingScript, "text/javascript")]
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridScriptFolder + "." + Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridRowEditingTemplateScript, "text/javascript")]
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridScriptFolder + "." + Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridEditingScript, "text/javascript")]
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridScriptFolder + "." + Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridSummaryRowScript, "text/javascript")]
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridScriptFolder + "." + Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridVirtualScrollingScript, "text/javascript")]
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridScriptFolder + "." + Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataCellEditingScript, "text/javascript")]
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridScriptFolder + "." + Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridFilteringScript, "text/javascript")]
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridScriptFolder + "." + Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridPagingScript, "text/javascript")]
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridScriptFolder + "." + Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridRowSelectorsScript, "text/javascript")]
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridScriptFolder + "." + Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridSelectionScript, "text/javascript")]
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridScriptFolder + "." + Infragistics.Web.UI.GridControls.WebDataGridAssemblyRef.WebDataGridSortingScript, "text/javascript")]

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Holds only const strings, because attribute arguments must be compile-time constants; a
	/// static readonly field could not be used in the WebResource attributes above.
	/// </summary>
	internal class WebDataGridAssemblyRef
	{
		/// <summary>
		/// The full type name of the grid control, kept as a string; none of the WebResource
		/// attributes above refers to it.
		/// </summary>
		internal const string WebDataGridTypeName = "Infragistics.Web.UI.WebDataGrid";
		/// <summary>
		/// Prefix of every registered script name. Web resource names are matched exactly and are
		/// case-sensitive, so this must equal the prefix of the embedded resource names character
		/// for character. Otherwise requests for each script fail even though the attribute
		/// compiles.
		/// </summary>
		internal const string WebDataGridScriptFolder = "Infragistics.Web.UI.GridControls.WebDataGrid.js";
		internal const string WebDataGridScriptFolder_release = "Infragistics.Web.UI.GridControls.WebDataGrid.js_obf";
		/// <summary>
		/// Joined with the folder, this registers
		/// Infragistics.Web.UI.GridControls.WebDataGrid.js.igWebDataGrid.js.
		/// </summary>
		internal const string WebDataGridScript = "igWebDataGrid.js";
		/// <summary>
		/// Registered the same way, as the folder, a dot and igWebDataGridBase.js.
		/// </summary>
		internal const string WebDataGridBaseScript = "igWebDataGridBase.js";
		/// <summary>
		/// Each file constant from here down appears in exactly one WebResource attribute. Adding a
		/// script takes both a new constant and a matching attribute line, and removing a constant
		/// breaks the attribute that names it.
		/// </summary>
		internal const string WebDataGridEditorProvidersScript = "igWebDataGridEditorProviders.js";
		internal const string WebDataGridClientBindingScript = "igWebDataGridClientBinding.js";
		internal const string WebDataGridActivationScript = "igWebDataGridActivation.js";
		internal const string WebDataGridClipboardScript = "igWebDataGridClipboard.js";
		/// <summary>
		/// The constant name lacks the Grid part that its file name carries. References use the
		/// name as declared, so renaming it means editing its attribute as well.
		/// </summary>
		internal const string WebDataColumnFixingScript = "igWebDataGridColumnFixing.js";
		internal const string WebDataGridColumnMovingScript = "igWebDataGridColumnMoving.js";
		internal const string WebDataGridColumnResizingScript = "igWebDataGridColumnResizing.js";
		/// <summary>
		/// Registered on its own like the other files; the attributes list every file separately,
		/// so no name here pulls in another file.
		/// </summary>
		internal const string WebDataGridEditBaseScript = "igWebDataGridEditBase.js";
		internal const string WebDataGridRowAddingScript = "igWebDataGridRowAdding.js";
		internal const string WebDataGridDeletingScript = "igWebDataGridDeleting.js";
		internal const string WebDataGridRowEditingTemplateScript = "igWebDataGridRowEditingTemplate.js";
		internal const string WebDataGridEditingScript = "igWebDataGridEditing.js";
		internal const string WebDataGridSummaryRowScript = "igWebDataGridSummaryRow.js";
		internal const string WebDataGridVirtualScrollingScript = "igWebDataGridVirtualScrolling.js";
		/// <summary>
		/// As with the column fixing constant, the name lacks the Grid part of the file name it
		/// holds, and the attribute refers to it by this name.
		/// </summary>
		internal const string WebDataCellEditingScript = "igWebDataGridCellEditing.js";
		internal const string WebDataGridFilteringScript = "igWebDataGridFiltering.js";
		internal const string WebDataGridPagingScript = "igWebDataGridPaging.js";
		internal const string WebDataGridRowSelectorsScript = "igWebDataGridRowSelectors.js";
		internal const string WebDataGridSelectionScript = "igWebDataGridSelection.js";
		/// <summary>
		/// Last of the 22 file constants; there are exactly as many WebResource attributes, one for
		/// each file.
		/// </summary>
		internal const string WebDataGridSortingScript = "igWebDataGridSorting.js";
	}
}
