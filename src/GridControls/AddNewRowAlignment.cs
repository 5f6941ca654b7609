namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	///		AddNewRowAlignment is defined as an enumeration of the positions of the add new row.
	/// </summary>
	public enum AddNewRowAlignment
	{
		/// <summary>
		///     Add new row displayed on top of the grid.
		/// </summary>
		Top,

		/// <summary>
		///     Add new row displayed at the bottom of the grid.
		/// </summary>
		Bottom
	}
}
