namespace Infragistics.Web.UI.GridControls
{
    using Infragistics.Web.UI.Framework;

    /// <summary>
    /// GridDeletingProps - Enumerates the default property of Grid-Behavior collection.
    /// </summary>
    public enum GridDeletingProps
    {
        /// <summary>
        /// ExemptedRows is 1, so Count is 2.
        /// </summary>
        ExemptedRows = 1,
        Count
    }
}
