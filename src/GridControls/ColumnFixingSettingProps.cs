namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// ColumnFixingSettingProps - Enumerates the default property of ColumnFixingSetting collection .
    /// </summary>
    public enum ColumnFixingSettingProps
    {
        /// <summary>
        /// FixLocation is 0, so Count is 1.
        /// </summary>
        FixLocation = 0,
        Count
    }
}
