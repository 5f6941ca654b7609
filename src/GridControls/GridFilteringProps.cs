namespace Infragistics.Web.UI.GridControls
{
    using Infragistics.Web.UI.Framework;

    /// <summary>
    /// GridFilteringProps - Enumerates the default property of Grid-Behavior collection.
    /// </summary>
    public enum GridFilteringProps
    {
        /// <summary>
        /// Visibility is 1 and RuleDropdownZIndex is 2, so Count is 3.
        /// </summary>
        Visibility = 1,
        RuleDropdownZIndex,
        Count
    }
}
