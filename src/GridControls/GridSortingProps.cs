namespace Infragistics.Web.UI.GridControls
{
    using Infragistics.Web.UI.Framework;

    /// <summary>
    /// GridSortingProps - Enumerates the default property of Grid-Behavior collection.
    /// </summary>
    public enum GridSortingProps
    {
        /// <summary>
        /// SortedColumns is 1, so Count is 2.
        /// </summary>
        SortedColumns = 1,
        Count
    }
}
