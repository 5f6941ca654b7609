using System;

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Specifies where the pager is displayed.
	/// </summary>
	public enum PagerAppearance
	{
		/// <summary>
		/// Pager shown above the rows only.
		/// </summary>
		Top = 0,
		Bottom = 1,
		/// <summary>
		/// Pager shown both above and below the rows.
		/// </summary>
		Both = 2
	}

	/// <summary>
	/// Specifies the way the pager displays its links.
	/// </summary>
	public enum PagerMode
	{
		/// <summary>
		/// Page numbers are rendered as links.
		/// </summary>
		Numeric = 0,
		NextPrevious = 1,
		NextPreviousFirstLast = 2,
		/// <summary>
		/// Page numbers plus links to the first and last page.
		/// </summary>
		NumericFirstLast = 3
	}

	/// <summary>
	/// Defines the properties available for the rating editor provider.
	/// </summary>
	public enum RatingEditorProviderProps
	{
		/// <summary>
		/// Starts at 2, so slots 0 and 1 of this set are left to other entries; Count is one past
		/// the highest slot.
		/// </summary>
		CommitValueOnTab = 2,
		Count = 3
	}

	/// <summary>
	/// Defines the properties available for row adding.
	/// </summary>
	public enum RowAddingProps
	{
		/// <summary>
		/// Starts at 1, leaving slot 0 to other entries; Count stays one past the last slot.
		/// </summary>
		Alignment = 1,
		Count = 2
	}

	/// <summary>
	/// Defines the properties available for the sorting settings of a column.
	/// </summary>
	public enum SortingColumnSettingProps
	{
		Sortable = 0,
		/// <summary>
		/// Whether cells of a sorted column with equal values are merged.
		/// </summary>
		MergeCells = 1,
		Count = 2
	}

	/// <summary>
	/// Specifies whether one or several columns can be sorted at a time.
	/// </summary>
	public enum SortingMode
	{
		Single = 0,
		Multi = 1
	}

	/// <summary>
	/// Specifies the type of a summary.
	/// </summary>
	public enum SummaryType
	{
		/// <summary>
		/// Count here is a summary kind, not the number of members.
		/// </summary>
		Count = 0,
		Min = 1,
		Max = 2,
		Average = 3,
		Sum = 4,
		/// <summary>
		/// A summary whose value is supplied outside the built-in kinds.
		/// </summary>
		Custom = 5
	}

	/// <summary>
	/// Defines the properties available for the text editor provider.
	/// </summary>
	public enum TextEditorProviderProps
	{
		/// <summary>
		/// Starts at 1, leaving slot 0 to other entries; Count is one past the highest slot.
		/// </summary>
		ExitEditModeOnEnter = 1,
		Count = 2
	}

	/// <summary>
	/// Specifies the ui roles for activation.
	/// </summary>
	public enum WebDataGridActivationRoles
	{
		ActiveCell = 0,
		ActiveRow = 1,
		ActiveColumn = 2,
		ActiveRowSelectorImage = 3,
		ActiveRowSelector = 4,
		Count = 5
	}

	/// <summary>
	/// Specifies the ui roles for the clipboard.
	/// </summary>
	public enum WebDataGridClipboardRoles
	{
		/// <summary>
		/// No roles are defined, so the role set is empty.
		/// </summary>
		Count = 0
	}

	/// <summary>
	/// Specifies the ui roles for column fixing.
	/// </summary>
	public enum WebDataGridColumnFixingRoles
	{
		HeaderCssClass = 0,
		CellCssClass = 1,
		FooterCssClass = 2,
		SeparatorCssClass = 3,
		PinButtonCssClass = 4,
		Count = 5
	}

	/// <summary>
	/// Specifies the ui roles for column moving.
	/// </summary>
	public enum WebDataGridColumnMovingRoles
	{
		TopDragIndicator = 0,
		MiddleDragIndicator = 1,
		BottomDragIndicator = 2,
		DragMarkup = 3,
		Count = 4
	}

	/// <summary>
	/// Specifies the ui roles for column resizing.
	/// </summary>
	public enum WebDataGridColumnResizingRoles
	{
		ResizeIndicator = 0,
		Count = 1
	}

	/// <summary>
	/// Specifies the ui roles for cell editing.
	/// </summary>
	public enum WebDataGridEditBaseRoles
	{
		EditCell = 0,
		Count = 1
	}

	/// <summary>
	/// Specifies the ui roles for the pager.
	/// </summary>
	public enum WebDataGridPagerRoles
	{
		Pager = 0,
		PageCurrent = 1,
		PageLink = 2,
		Count = 3
	}

	/// <summary>
	/// Defines the properties of the data grid.
	/// </summary>
	public enum WebDataGridProps
	{
		/// <summary>
		/// Starts at 1, leaving slot 0 to other entries; Count is one past ScrollLeft.
		/// </summary>
		RowCount = 1,
		ScrollTop = 2,
		ScrollLeft = 3,
		Count = 4
	}

	/// <summary>
	/// Specifies the ui roles for the data grid.
	/// </summary>
	public enum WebDataGridRoles
	{
		Control = 0,
		Header = 1,
		HeaderCaption = 2,
		Footer = 3,
		FooterCaption = 4,
		Item = 5,
		AltItem = 6,
		ScrollbarIntersection = 7,
		HeaderScrollbarIntersection = 8,
		FooterScrollbarIntersection = 9,
		GroupFieldHeaderCaption = 10,
		Count = 11
	}

	/// <summary>
	/// Specifies the ui roles for the row selectors.
	/// </summary>
	public enum WebDataGridRowSelectorRoles
	{
		RowSelector = 0,
		HeaderRowSelector = 1,
		FooterRowSelector = 2,
		Count = 3
	}

	/// <summary>
	/// Specifies the ui roles for selection.
	/// </summary>
	public enum WebDataGridSelectionRoles
	{
		SelectedCell = 0,
		SelectedRowSelector = 1,
		SelectedRowSelectorImage = 2,
		SelectedHeader = 3,
		Count = 4
	}

	/// <summary>
	/// Specifies the ui roles for sorting.
	/// </summary>
	public enum WebDataGridSortingRoles
	{
		/// <summary>
		/// The values skip odd numbers, so Count is not the number of members here: four roles, yet
		/// Count is 7, one past the highest value 6.
		/// </summary>
		MergedCell = 0,
		/// <summary>
		/// Values 1, 3 and 5 are unused; any added role must not reuse a value already taken.
		/// </summary>
		MergedCellTop = 2,
		MergedCellBottom = 4,
		MergedCellVisible = 6,
		Count = 7
	}

	/// <summary>
	/// Specifies the ui roles for the summary row.
	/// </summary>
	public enum WebDataGridSummaryRowRoles
	{
		Summary = 0,
		SummaryButton = 1,
		SummaryDropDown = 2,
		SummaryDropDownItem = 3,
		SummaryRow = 4,
		Count = 5
	}

	/// <summary>
	/// Specifies the ui roles for virtual scrolling.
	/// </summary>
	public enum WebDataGridVirtualScrollingRoles
	{
		Tooltip = 0,
		Count = 1
	}

	/// <summary>
	/// Specifies the ui roles for the hierarchical data grid.
	/// </summary>
	public enum WebHierarchicalDataGridRoles
	{
		/// <summary>
		/// Count is 25, one past the highest role; a new role goes before Count and raises it.
		/// </summary>
		Control = 0,
		ExpandButtonCssClass = 1,
		ExpandableAreaCssClass = 2,
		ExpansionColumnHeaderCssClass = 3,
		ExpansionColumnCssClass = 4,
		ExpansionColumnFooterCssClass = 5,
		GroupAreaCssClass = 6,
		GroupIndentHeaderCellCssClass = 7,
		GroupIndentFooterCellCssClass = 8,
		GroupIndentAddNewRowCellCssClass = 9,
		GroupIndentCellCssClass = 10,
		GroupedRowCssClass = 11,
		GroupedColumnCssClass = 12,
		GroupedColumnRightEdgeCssClass = 13,
		GroupedColumnRightEdgeEndCssClass = 14,
		GroupedBandCssClass = 15,
		GroupedBandRightEdgeCssClass = 16,
		ColumnGroupingTopDragIndicator = 17,
		ColumnGroupingMiddleDragIndicatorCssClass = 18,
		ColumnGroupingBottomDragIndicatorCssClass = 19,
		GroupedColumnLeftEdgeCssClass = 20,
		/// <summary>
		/// These merged cell roles use their own values, separate from the sorting role set.
		/// </summary>
		MergedCell = 21,
		MergedCellTop = 22,
		MergedCellBottom = 23,
		MergedCellExpanded = 24,
		Count = 25
	}

	/// <summary>
	/// The style roles of the hierarchical grid under the names that its renderer uses.
	/// </summary>
	internal static class StyleKeys
	{
		internal const int GridContainer = (int)WebHierarchicalDataGridRoles.Control;
		internal const int ExpansionButton = (int)WebHierarchicalDataGridRoles.ExpandButtonCssClass;
		internal const int ExpansionHeaderAndFooter = (int)WebHierarchicalDataGridRoles.ExpansionColumnHeaderCssClass;
		internal const int ExpansionArea = (int)WebHierarchicalDataGridRoles.ExpansionColumnCssClass;
		internal const int ExpansionFooter = (int)WebHierarchicalDataGridRoles.ExpansionColumnFooterCssClass;
		internal const int GroupedColumnsGroupedByArea = (int)WebHierarchicalDataGridRoles.GroupAreaCssClass;
		internal const int CellHeader = (int)WebHierarchicalDataGridRoles.GroupIndentHeaderCellCssClass;
		internal const int CellAlternate = (int)WebHierarchicalDataGridRoles.GroupIndentFooterCellCssClass;
		internal const int GroupedColumnsAddRow = (int)WebHierarchicalDataGridRoles.GroupIndentAddNewRowCellCssClass;
		internal const int GroupedColumnsGroupedByColumnStart = (int)WebHierarchicalDataGridRoles.GroupIndentCellCssClass;
		internal const int GroupedColumnsGroupedRow = (int)WebHierarchicalDataGridRoles.GroupedRowCssClass;
		internal const int GroupedColumnsGroupedByLabelColumn = (int)WebHierarchicalDataGridRoles.GroupedColumnCssClass;
		internal const int GroupedColumnsGroupedByEndColumn = (int)WebHierarchicalDataGridRoles.GroupedColumnRightEdgeCssClass;
		internal const int GroupedColumnsGroupedByLastLabelColumn = (int)WebHierarchicalDataGridRoles.GroupedColumnRightEdgeEndCssClass;
		internal const int GroupedColumnsGroupedByLabelBand = (int)WebHierarchicalDataGridRoles.GroupedBandCssClass;
		internal const int GroupedColumnsGroupedByEndBand = (int)WebHierarchicalDataGridRoles.GroupedBandRightEdgeCssClass;
	}
}
