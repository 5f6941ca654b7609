namespace Infragistics.Web.UI.GridControls
{
    using Infragistics.Web.UI.Framework;

    /// <summary>
    /// GridActivationProps - Enumerates the default properties of grid behavior collection.
    /// </summary>
    public enum GridActivationProps
    {
        /// <summary>
        /// ActiveCell is 1 and ActiveGroupedRow is 2, so Count is 3.
        /// </summary>
        ActiveCell = 1,
        ActiveGroupedRow,
        Count
    }
}
