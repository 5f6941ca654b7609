namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	///		FilteringVisibility is defined as an enumeration of the visibility states of the row filters.
	/// </summary>
	public enum FilteringVisibility
	{
		/// <summary>
		///     The row filters would be visible by default.
		/// </summary>
		Visible,

		/// <summary>
		///     The row filters would not be visible.
		/// </summary>
		Hidden
	}
}
