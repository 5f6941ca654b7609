namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// ColumnFilterProps - Enumerates the default property of ColumnFilter collection .
    /// </summary>
    public enum ColumnFilterProps
    {
        /// <summary>
        /// ColumnKey is 0 and ColumnType is 1, so Count is 2.
        /// </summary>
        ColumnKey,
        ColumnType,
        Count
    }
}
