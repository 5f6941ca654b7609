namespace Infragistics.Web.UI.Framework
{
    /// <summary>
    /// ControlObjectProps - Enumerates the various flags representing client-states.
    /// </summary>
    public enum ControlObjectProps
    {
        /// <summary>
        /// Flags continues numbering from ObjectBaseProps.Count, which is 0, so Flags is 0 and
        /// Count is 1.
        /// </summary>
        Flags = ObjectBaseProps.Count,
        Count
    }
}
