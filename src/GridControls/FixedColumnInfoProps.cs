namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// FixedColumnInfoProps - Enumerates the various options of FixedColumnInfo object.
    /// </summary>
    public enum FixedColumnInfoProps
    {
        /// <summary>
        /// ColumnKey is 0 and FixLocation is 1, so Count is 2.
        /// </summary>
        ColumnKey = 0,
        FixLocation,
        Count
    }
}
