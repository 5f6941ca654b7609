namespace Infragistics.Web.UI.DisplayControls
{
    /// <summary>
    /// Specifies the format of a progress label.
    /// </summary>
    public enum LabelFormat
    {
        /// <summary>
        /// Member names stand as written. Renaming one breaks any markup or code that names it.
        /// </summary>
        ProgressValue,
        PrecentProgress,
        RemainingProgress,
        PercentageRemaining,
        Minimum,
        Maxium
    }

    /// <summary>
    /// Specifies the fill direction of the progress bar.
    /// </summary>
    public enum ProgressBarFillDirection
    {
        FromLeftOrTop,
        FromRightOrBottom
    }

    /// <summary>
    /// Specifies the fill mode of the progress bar.
    /// </summary>
    public enum ProgressBarFillMode
    {
        Expose,
        Advance
    }

    /// <summary>
    /// Specifies the alignment of the progress bar label.
    /// </summary>
    public enum ProgressBarLabelAlignment
    {
        None,
        LeftOrTop,
        Center,
        RightOrBottom,
        Running
    }

    /// <summary>
    /// Specifies the style roles of the progress bar.
    /// </summary>
    public enum ProgressBarRoles
    {
        Control,
        Container,
        InnerDiv,
        BaseLabel,
        ForegroundLabel,
        BackgroundLabel,
        Fill_Horiz,
        Fill_Vert,
        Background_Horiz,
        Background_Vert
    }

    /// <summary>
    /// Identifies the client properties of the progress bar.
    /// </summary>
    public enum WebProgressBarProps
    {
        /// <summary>
        /// Numbering starts at 1, so no member is 0. TokenizedTooltipFormatString is 15 and Count
        /// is 16, one past the last property. New members must go before Count to keep that
        /// relation.
        /// </summary>
        Orientation = 1,
        FillDirection,
        LabelFormatString,
        TokenizedLabelFormatString,
        LabelAlignment,
        Value,
        Minimum,
        Maximum,
        SnapInterval,
        FillMode,
        AnimationThreshold,
        AnimationType,
        AnimationDuration,
        Tooltip,
        TokenizedTooltipFormatString,
        Count
    }
}
