namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// GridBehaviorProps - Enumerates the default properties of Grid-Behavior collection.
    /// </summary>
    public  enum GridBehaviorProps
    {
        /// <summary>
        /// Name is 0, so Count is 1.
        /// </summary>
        Name = 0,
        Count
    }
}
