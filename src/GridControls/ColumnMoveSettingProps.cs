namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// ColumnMoveSettingProps - Enumerates the default property of ColumnMoveSetting collection .
    /// </summary>
    public enum ColumnMoveSettingProps
    {
        /// <summary>
        /// EnableMove is 0, so Count is 1.
        /// </summary>
        EnableMove = 0,
        Count
    }
}
