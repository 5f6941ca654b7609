namespace Infragistics.Web.UI.GridControls
{
    using Infragistics.Web.UI.Framework;

    /// <summary>
    /// CellEditingProps - Enumerates the properties of the cell editing behavior.
    /// </summary>
    public enum CellEditingProps
    {
        /// <summary>
        /// No properties of its own; Count is fixed at 1.
        /// </summary>
        Count = 1
    }
}
