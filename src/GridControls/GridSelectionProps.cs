namespace Infragistics.Web.UI.GridControls
{
    using Infragistics.Web.UI.Framework;

    /// <summary>
    /// GridSelectionProps - Enumerates the default properties of grid behavior collection.
    /// </summary>
    public enum GridSelectionProps
    {
        /// <summary>
        /// Selection properties run from 1 for CellClickAction to 7 for SelectedColumns, so Count
        /// is 8; each selected kind is kept separately.
        /// </summary>
        CellClickAction = 1,
        CellSelectType,
        RowSelectType,
		ColumnSelectType,
        SelectedCells,
        SelectedRows,
        SelectedColumns,
		Count
    }
}
