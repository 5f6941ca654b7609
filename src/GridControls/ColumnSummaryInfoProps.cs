namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// ColumnSummaryInfoProps - Enumerates the default property of ColumnSummaryInfo collection .
    /// </summary>
    internal enum ColumnSummaryInfoProps
    {
        /// <summary>
        /// ColumnKey is 0, so Count is 1.
        /// </summary>
        ColumnKey = 0,
        Count
    }
}
