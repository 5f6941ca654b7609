namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	///		CellClickAction is defined as an enumeration of the actions taken when a cell is clicked.
	/// </summary>
	public enum CellClickAction
	{
		/// <summary>
		///     Specifies that click action will select the clicked cell.
		/// </summary>
		Cell,

		/// <summary>
		///     Specifies that click action will select the entire row.
		/// </summary>
		Row
	}
}
