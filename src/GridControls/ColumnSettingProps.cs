namespace Infragistics.Web.UI.GridControls
{
    using Infragistics.Web.UI.Framework;

    /// <summary>
    /// ColumnSettingProps - Enumerates the default property of ColumnSetting collection .
    /// </summary>
    public enum ColumnSettingProps
    {
        /// <summary>
        /// No properties; Count is 0.
        /// </summary>
        Count = 0
    }
}
