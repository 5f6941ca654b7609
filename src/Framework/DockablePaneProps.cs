namespace Infragistics.Web.UI.Framework
{
    /// <summary>
    /// <p class="body">DockablePaneProps - Enumerates the various options for DockablePane</p>
    /// </summary>
    public enum DockablePaneProps
    {
        /// <summary>
        /// Movable takes ContentPaneProps.Count, which is 5, so Dock is 6 and Count is 7; changing
        /// ContentPaneProps shifts all of these.
        /// </summary>
        Movable = ContentPaneProps.Count,
        Dock,
        Count
    }
}
