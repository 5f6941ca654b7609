namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Represents an enumeration of values that indicate the location of column headers.
	/// </summary>
	public enum HeaderLocation
	{
		/// <summary>
		///     Column headers are displayed on top of all rows.
		/// </summary>
		OnTop,
		
		/// <summary>
		///     Column headers are displayed first row of each displayed record.
		/// </summary>
		WithRows
	}
}
