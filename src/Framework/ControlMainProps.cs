namespace Infragistics.Web.UI.Framework
{
    /// <summary>
    /// ControlMainProps - Enumerates the properties of the main control.
    /// </summary>
    public enum ControlMainProps
    {
        /// <summary>
        /// No properties of its own; Count is fixed at 1.
        /// </summary>
        Count = 1
    }
}
