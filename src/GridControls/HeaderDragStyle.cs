namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    ///      Defines the behavior for repositioning of columns on the client.
    /// </summary>
    public enum HeaderDragStyle
    {
        /// <summary>
        /// Slide is 0, so it is the default value; Follow is 1.
        /// </summary>
        Slide,
        Follow
    }
}
