using System.Collections.Generic;

namespace Infragistics.Web.UI.GridControls
{
	#region Delegates

	/// <summary>
	/// Represents the delegate that will be used for the <b>InitializeDefaultEditors</b> event.
	/// </summary>
	public delegate void InitializeDefaultEditorsEventHandler(object sender, DefaultEditorsEventArgs e);

	/// <summary>
	/// Represents the delegate that will be used when a key has changed.
	/// </summary>
	public delegate void KeyChangedEventHandler(object sender, KeyChangedEventArgs e);

	/// <summary>
	/// Represents the delegate that will be used for the <b>PageIndexChanged</b> event.
	/// </summary>
	public delegate void PageIndexChangedHandler(object sender, PagingEventArgs e);

	/// <summary>
	/// Represents the delegate that will be used for the <b>PageIndexChanging</b> event.
	/// </summary>
	public delegate void PageIndexChangingHandler(object sender, PagingEventArgs e);

	/// <summary>
	/// Represents the delegate that returns the unique filter values for each column key.
	/// </summary>
	public delegate Dictionary<string, List<object>> PopulateUniqueFilterValuesHandler(object sender);

	/// <summary>
	/// Represents the delegate that will be used for the <b>RowAdded</b> event.
	/// </summary>
	public delegate void RowAddedHandler(object sender, RowAddedEventArgs e);

	/// <summary>
	/// Represents the delegate that will be used for the <b>RowAdding</b> event.
	/// </summary>
	public delegate void RowAddingHandler(object sender, RowAddingEventArgs e);

	/// <summary>
	/// Represents the delegate that will be used for the <b>RowDeleted</b> event.
	/// </summary>
	public delegate void RowDeletedHandler(object sender, RowDeletedEventArgs e);

	/// <summary>
	/// Represents the delegate that will be used for the <b>RowDeleting</b> event.
	/// </summary>
	public delegate void RowDeletingHandler(object sender, RowDeletingEventArgs e);

	/// <summary>
	/// Represents the delegate that will be used for the row island events.
	/// </summary>
	public delegate void RowIslandEventHandler(object sender, RowIslandEventArgs e);

	/// <summary>
	/// Represents the delegate that will be used for the <b>RowUpdated</b> event.
	/// </summary>
	public delegate void RowUpdatedHandler(object sender, RowUpdatedEventArgs e);

	/// <summary>
	/// Represents the delegate that will be used for the <b>RowUpdating</b> event.
	/// </summary>
	public delegate void RowUpdatingHandler(object sender, RowUpdatingEventArgs e);

	/// <summary>
	/// Represents the delegate that will be used for the <b>RowsRequested</b> event.
	/// </summary>
	public delegate void RowsRequestedHandler(object sender, VirtualScrollingEventArgs e);

	/// <summary>
	/// Represents the delegate that will be used for the column selection events.
	/// </summary>
	public delegate void SelectedColumnEventHandler(object sender, SelectedColumnEventArgs e);

	/// <summary>
	/// Represents the delegate that will be used for the row selection events.
	/// </summary>
	public delegate void SelectedRowEventHandler(object sender, SelectedRowEventArgs e);

	/// <summary>
	/// Represents the delegate that will be used for the <b>SummaryCalculated</b> event.
	/// </summary>
	public delegate void SummaryCalculatedHandler(object sender, SummaryEventArgs e);

	/// <summary>
	/// Represents the delegate that will be used when a summary cell has been exported.
	/// </summary>
	public delegate void SummaryCellExportedEventHandler(object sender, SummaryCellExportedEventArgs e);

	/// <summary>
	/// Represents the delegate that will be used when a summary cell is being exported.
	/// </summary>
	public delegate void SummaryCellExportingEventHandler(object sender, SummaryCellExportingEventArgs e);

	#endregion //Delegates
}
