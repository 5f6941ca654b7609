using System;


namespace Infragistics.Web.UI.GridControls
{
	#region CellEditModeActions Enum

	/// <summary>
	/// Defines actions/events of the grid that will cause the grid to enter edit mode
	/// and start editing a cell. Unless otherwise noted, all actions require the cell
	/// and row editing properties to be switched on. The default action mode
	/// is RowSelectorMouseClick.
	/// </summary>
	public enum RowEditModeActionsProps
	{
		/// <summary>
        /// The grid will enter edit mode, if the RowEditorTemplate property is set, when the
        /// user clicks the row selector, thus showing 
        /// the entire row to edit. This is the default value of the RowEditModeActions property (ECM Scenario 3).
		/// </summary>
		RowSelectorMouseClick = 4,

        /// <summary>
        /// Gets the number of items in this enumeration.
        /// </summary>
		Count = 5
	}

	#endregion // CellEditModeActions Enum
}
