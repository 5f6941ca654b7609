namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// ColumnGroupingSettingProps - Enumerates the default property of ColumnGroupingSetting collection .
    /// </summary>
    public enum ColumnGroupingSettingProps
    {
        /// <summary>
        /// Groupable is 0, so Count is 1.
        /// </summary>
        Groupable = 0,
        Count
    }
}
