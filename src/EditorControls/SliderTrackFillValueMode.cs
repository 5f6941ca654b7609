namespace Infragistics.Web.UI.EditorControls
{
    /// <summary>
    /// Specifies that the slider should fill either the space between the slider handle and a given value or between.
    /// </summary>
    public enum SliderTrackFillValueMode
    {
        /// <summary>
        /// No fill.
        /// </summary>
        None,
        
        /// <summary>
        /// This is useful for sliders which selects only one value. e.g. volume slider. In this case, the filled space would be between the slider handle and the minumum of the slider.
        /// </summary>
        MainValue,

        /// <summary>
        /// This is useful for sliders which selects range of values e.g. Range Slider. 
        /// In this case, the filled space would be between the two handles of the range slider.
        /// </summary>
        Range,

        /// <summary>
        /// This would fill the space between all handles of the slider. In case of a range slider, the selected range would be filled.
        /// </summary>
        All,
    }
}
