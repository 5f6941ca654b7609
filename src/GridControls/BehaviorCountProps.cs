namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// BehaviorCountProps - Enumerates the default properties of Grid-Behavior collection.
    /// </summary>
    internal enum BehaviorCountProps
    {
        /// <summary>
        /// BehaviorCount is 0, so Count is 1.
        /// </summary>
        BehaviorCount = 0,
        Count
    }
}
