using Infragistics.Web.UI;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.GridControls
{
	internal class WebDataGridAssemblyRef
	{
		/// <summary>
		/// These names must match the script type and the embedded resource names exactly, or the
		/// grid scripts are not found at run time.
		/// </summary>
		internal const string WebDataGridTypeName = "Infragistics.Web.UI.WebDataGrid";
		/// <summary>
		/// Resource folder the grid scripts are loaded from.
		/// </summary>
		internal const string WebDataGridScriptFolder = "Infragistics.Web.UI.GridControls.WebDataGrid.js";
		/// <summary>
		/// Second script folder name kept next to the first.
		/// </summary>
		internal const string WebDataGridScriptFolder_release = "Infragistics.Web.UI.GridControls.WebDataGrid.js_obf";
		/// <summary>
		/// Each file name below is joined with a script folder to form a resource name, so renaming
		/// one means renaming the embedded file too.
		/// </summary>
		internal const string WebDataGridScript = "igWebDataGrid.js";
		internal const string WebDataGridBaseScript = "igWebDataGridBase.js";
		internal const string WebDataGridEditorProvidersScript = "igWebDataGridEditorProviders.js";
		internal const string WebDataGridClientBindingScript = "igWebDataGridClientBinding.js";
		internal const string WebDataGridActivationScript = "igWebDataGridActivation.js";
		internal const string WebDataGridClipboardScript = "igWebDataGridClipboard.js";
		internal const string WebDataColumnFixingScript = "igWebDataGridColumnFixing.js";
		internal const string WebDataGridColumnMovingScript = "igWebDataGridColumnMoving.js";
		internal const string WebDataGridColumnResizingScript = "igWebDataGridColumnResizing.js";
		internal const string WebDataGridEditBaseScript = "igWebDataGridEditBase.js";
		internal const string WebDataGridRowAddingScript = "igWebDataGridRowAdding.js";
		internal const string WebDataGridDeletingScript = "igWebDataGridDeleting.js";
		internal const string WebDataGridRowEditingTemplateScript = "igWebDataGridRowEditingTemplate.js";
		internal const string WebDataGridEditingScript = "igWebDataGridEditing.js";
		internal const string WebDataGridSummaryRowScript = "igWebDataGridSummaryRow.js";
		internal const string WebDataGridVirtualScrollingScript = "igWebDataGridVirtualScrolling.js";
		internal const string WebDataCellEditingScript = "igWebDataGridCellEditing.js";
		internal const string WebDataGridFilteringScript = "igWebDataGridFiltering.js";
		internal const string WebDataGridPagingScript = "igWebDataGridPaging.js";
		internal const string WebDataGridRowSelectorsScript = "igWebDataGridRowSelectors.js";
		internal const string WebDataGridSelectionScript = "igWebDataGridSelection.js";
		internal const string WebDataGridSortingScript = "igWebDataGridSorting.js";
	}
}
