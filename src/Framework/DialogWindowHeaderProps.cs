namespace Infragistics.Web.UI.Framework
{
    /// <summary>
    /// DialogWindowHeaderProps - Enumerates the various properties of DialogWindowHeader collection.
    /// </summary>
    public enum DialogWindowHeaderProps
    {
        /// <summary>
        /// MinimizedWidth starts at 3, so Count is 4.
        /// </summary>
        MinimizedWidth = 3,
        Count
    }
}
