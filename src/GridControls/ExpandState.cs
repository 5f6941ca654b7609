namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Indicates the expansion state of records in a hierarchical grid.
	/// </summary>
	/// <seealso cref="WebHierarchicalDataGrid"/>
	public enum ExpandState
	{
		/// <summary>
		/// Indicates that the records that are children of this record are currently displayed. 
		/// </summary>
		Expanded,

		/// <summary>
		/// Indicates that the records that are children of this record are not currently displayed.
		/// </summary>
		Collapsed
	}
}
