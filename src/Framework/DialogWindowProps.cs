namespace Infragistics.Web.UI.Framework
{
    /// <summary>
    /// DialogWindowProps - Enumerates the various properties of DialogWindow.
    /// </summary>
    public enum DialogWindowProps
    {
        /// <summary>
        /// Dialog window properties run from 1 for WindowState to 11 for LastWindowState, so Count
        /// is 12.
        /// </summary>
        WindowState = 1,
        Left,
        Top,
        Width,
        Height,
        InitialLocation,
        Moveable,
        MaintainLocationOnScroll,
        Modal,
        AsyncUpdate,
        LastWindowState,
        Count
    }
}
