namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// ColumnResizeSettingProps - Enumerates the default property of ColumnResizeSetting collection .
    /// </summary>
    public enum ColumnResizeSettingProps
    {
        /// <summary>
        /// Resize settings run from 0 to 2, with minimum and maximum width kept per column, so
        /// Count is 3.
        /// </summary>
        EnableResize = 0,
        MinimumWidth,
        MaximumWidth,
        Count
    }
}
