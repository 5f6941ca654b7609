namespace Infragistics.Web.UI.Framework
{
    /// <summary>
    /// <p class="body">ContentPaneProps - Enumerates the properties for the {@Link: ContentPane}</p>
    /// </summary>
    public enum ContentPaneProps
    {
        /// <summary>
        /// ContentUrl starts at 4, so Count is 5; DockablePaneProps continues numbering from this
        /// Count.
        /// </summary>
        ContentUrl = 4,
        Count
    }
}
