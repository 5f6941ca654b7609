namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// GridColumnFixingProps - Enumerates the default property of Grid-Behavior collection.
    /// </summary>
    public enum GridColumnFixingProps
    {
        /// <summary>
        /// FixedColumns is 1 and FixLocation is 2, so Count is 3.
        /// </summary>
        FixedColumns = 1,
        FixLocation,
        Count
    }
}
