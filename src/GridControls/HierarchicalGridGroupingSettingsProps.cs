namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// HierarchicalGridGroupingSettingsProps - Enumerates the default property of the hierarchical grid grouping settings.
    /// </summary>
    public enum HierarchicalGridGroupingSettingsProps
    {
        /// <summary>
        /// Visibility is 0 and EmptyText is 1, so Count is 2.
        /// </summary>
        Visibility = 0,
        EmptyText,
        Count,
    }
}
