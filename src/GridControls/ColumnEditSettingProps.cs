namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// ColumnEditSettingProps - Enumerates the default property of ColumnEditSetting collection .
    /// </summary>
    public enum ColumnEditSettingProps
    {
        /// <summary>
        /// ReadOnly is 0, so Count is 1.
        /// </summary>
        ReadOnly = 0,
        Count
    }
}
