namespace Infragistics.Web.UI.EditorControls
{
    /// <summary>
    /// Specifies the action that should happen when the slider track is clicked.
    /// </summary>
    public enum SliderTrackClickAction
    {
        None,

        /// <summary>
        /// MoveToPoint is pinned to 2, so value 1 is unused; a member added without an explicit
        /// value after None would take 1.
        /// </summary>
        MoveToPoint = 2
    }
}
