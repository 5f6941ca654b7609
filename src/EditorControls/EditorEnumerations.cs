using System;

namespace Infragistics.Web.UI.EditorControls
{
    /// <summary>
    /// Specifies where the button is displayed.
    /// </summary>
    public enum ButtonDisplay
    {
        None,
        OnRight,
        OnLeft
    }

    /// <summary>
    /// Specifies a day of the week in the calendar.
    /// </summary>
    public enum CalendarDayOfWeek
    {
        /// <summary>
        /// Sunday through Saturday are 0 to 6, the same numbers as System.DayOfWeek, so those seven
        /// convert by cast. None is 7 and has no DayOfWeek counterpart.
        /// </summary>
        Sunday,
        Monday,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday,
        None
    }

    /// <summary>
    /// Specifies the style roles of the calendar.
    /// </summary>
    public enum CalendarRoles
    {
        Control,
        Header,
        Footer,
        HoverFooter,
        PressedFooter,
        DOW,
        NextPrev,
        HoverNextPrev,
        PressedNextPrev,
        MonthYear,
        HoverMonthYear,
        PressedMonthYear,
        Day,
        WeekNumber,
        WeekendDay,
        OtherMonthDay,
        TodayDay,
        HoverDay,
        SelectedDay,
        FocusDay,
        DisabledDay,
        DropDownList,
        ListItem,
        HoverListItem,
        SelectedListItem
    }

    /// <summary>
    /// Handles a change of the selected date in the calendar.
    /// </summary>
    public delegate void CalendarSelectedDateChangedEventHandler(object sender, CalendarSelectedDateChangedEventArgs e);

    /// <summary>
    /// Specifies the selection type of the calendar.
    /// </summary>
    public enum CalendarSelectionType
    {
        /// <summary>
        /// default(CalendarSelectionType) is Single.
        /// </summary>
        Single,
        Week,
        Multi
    }

    /// <summary>
    /// Specifies the format of the calendar title.
    /// </summary>
    public enum CalendarTitleFormat
    {
        Month,
        MonthYear,
        MonthAndYear
    }

    /// <summary>
    /// Handles a change of the visible month in the calendar.
    /// </summary>
    public delegate void CalendarVisibleMonthChangedEventHandler(object sender, CalendarVisibleMonthChangedEventArgs e);

    /// <summary>
    /// Specifies the dictionary mode of the captcha.
    /// </summary>
    public enum CaptchaDictionaryMode
    {
        Off,
        Words,
        LogicalQuestionAnswer
    }

    /// <summary>
    /// Identifies the client properties of the captcha.
    /// </summary>
    public enum CaptchaProps
    {
        /// <summary>
        /// Numbering starts at 1, so Count is 2 with only one property.
        /// </summary>
        CurrentFormSubmissionTimeoutSeconds = 1,
        Count
    }

    /// <summary>
    /// Specifies the data mode of a date editor.
    /// </summary>
    public enum DateDataMode
    {
        /// <summary>
        /// Values are explicit: 0, 1, 2, 4, 8. The numbers in between (3, 5 to 7) name no member.
        /// </summary>
        Date = 0,
        EditModeText = 1,
        Text = 2,
        DateOrNull = 4,
        DateOrDBNull = 8
    }

    /// <summary>
    /// Specifies the edit mode of the date picker.
    /// </summary>
    public enum DatePickerEditMode
    {
        KeyboardAndCalendar,
        CalendarOnly
    }

    /// <summary>
    /// Handles an invalid date.
    /// </summary>
    public delegate void InvalidDateHandler(object sender, InvalidDateEventArgs e);

    /// <summary>
    /// Handles an invalid number.
    /// </summary>
    public delegate void InvalidNumberHandler(object sender, InvalidNumberEventArgs e);

    /// <summary>
    /// Handles an invalid value.
    /// </summary>
    public delegate void InvalidValueHandler(object sender, EventArgs e);

    /// <summary>
    /// Specifies why a value is invalid.
    /// </summary>
    public enum InvalidValueType
    {
        /// <summary>
        /// Invalid is 0 and so is the default value.
        /// </summary>
        Invalid,
        MinMaxLimit,
        Null
    }

    /// <summary>
    /// Specifies the data mode of a mask editor.
    /// </summary>
    public enum MaskDataMode
    {
        RawText,
        RawTextWithRequiredPrompts,
        RawTextWithAllPrompts,
        RawTextWithLiterals,
        RawTextWithRequiredPromptsAndLiterals,
        AllText
    }

    /// <summary>
    /// Specifies the display mode of a mask editor.
    /// </summary>
    public enum MaskDisplayMode
    {
        Mask,
        BlankWhenEmpty
    }

    /// <summary>
    /// Specifies the noise level.
    /// </summary>
    public enum NoiseLevel
    {
        None,
        VeryLow,
        Low,
        Medium,
        High,
        VeryHigh
    }

    /// <summary>
    /// Specifies the data mode of a numeric editor.
    /// </summary>
    public enum NumericDataMode
    {
        /// <summary>
        /// Implicit numbering from Text = 0 to Byte = 11. Reordering changes every stored number
        /// after the moved member.
        /// </summary>
        Text,
        Double,
        Float,
        Decimal,
        Long,
        Ulong,
        Int,
        Uint,
        Short,
        Ushort,
        Sbyte,
        Byte
    }

    /// <summary>
    /// Specifies the protection mode.
    /// </summary>
    public enum ProtectionMode
    {
        Captcha,
        FormSubmissionTimeout,
        InvisibleInputField
    }

    /// <summary>
    /// Identifies the image properties of the rating.
    /// </summary>
    public enum RatingBaseImageProps
    {
        /// <summary>
        /// Numbering starts at 0, so Count equals the number of image properties, here 5.
        /// </summary>
        ImageCss,
        SelectedCss,
        HoveredCss,
        DisabledImageCss,
        DisabledSelectedCss,
        Count
    }

    /// <summary>
    /// Specifies the fill direction of the rating.
    /// </summary>
    public enum RatingFillDirection
    {
        FromLeftOrTop,
        FromRightOrBottom
    }

    /// <summary>
    /// Specifies the precision of the rating.
    /// </summary>
    public enum RatingPrecision
    {
        Whole,
        Half,
        Exact
    }

    /// <summary>
    /// Handles a rating.
    /// </summary>
    public delegate void RatingRatedEventHandler(object sender, RatingRatedEventArgs e);

    /// <summary>
    /// Specifies the selection when an editor gets focus.
    /// </summary>
    public enum SelectionOnFocus
    {
        /// <summary>
        /// NotSet is last, so default(SelectionOnFocus) is SelectAll, not NotSet.
        /// </summary>
        SelectAll,
        CaretToBeginning,
        CaretToEnd,
        NotSet
    }

    /// <summary>
    /// Specifies the alignment of slider content.
    /// </summary>
    public enum SliderContentAlignment
    {
        /// <summary>
        /// Values are explicit (0, 1, 2, 4), so TopOrLeft and BottomOrRight keep their numbers even
        /// if members are reordered.
        /// </summary>
        Center = 0,
        TrackCenter = 1,
        TopOrLeft = 2,
        BottomOrRight = 4
    }

    /// <summary>
    /// Handles the formatting of a slider tickmark label.
    /// </summary>
    public delegate void SliderFormatTickmarkLabelEventHandler(object sender, SliderFormatTickmarkLabelEventArgs e);

    /// <summary>
    /// Specifies the action on a click in the slider margin.
    /// </summary>
    public enum SliderMarginClickAction
    {
        None,
        LargeChange,
        MoveToEnd
    }

    /// <summary>
    /// Specifies the style roles of the slider.
    /// </summary>
    public enum SliderRoles
    {
        /// <summary>
        /// Implicit indexes from Control = 0 to TrackValueEdgeBottomCss = 55. Inserting a role
        /// shifts every role after it.
        /// </summary>
        Control,
        TrackHorz,
        TrackValueHorz,
        TrackValue2Horz,
        TrackVert,
        TrackValueVert,
        TrackValue2Vert,
        MarginHoriz,
        LabelsHolderHoriz,
        LabelTop,
        LabelBottom,
        LabelEdgeHoriz,
        TicksHolderTop,
        TickMajorTop,
        TickMinorTop,
        TickLastTop,
        TicksHolderBottom,
        TickMajorBottom,
        TickMinorBottom,
        TickLastBottom,
        MarginVert,
        LabelsHolderVert,
        LabelLeft,
        LabelRight,
        LabelEdgeVert,
        TicksHolderLeft,
        TickMajorLeft,
        TickMinorLeft,
        TickLastLeft,
        TicksHolderRight,
        TickMajorRight,
        TickMinorRight,
        TickLastRight,
        Button,
        ValueLabel,
        ValueLabelFloatHover,
        ThumbsHolderHoriz,
        ThumbHoriz,
        ValueLabelFloatTop,
        ValueLabelFloatBottom,
        ThumbsHolderVert,
        ThumbVert,
        ValueLabelFloatLeft,
        ValueLabelFloatRight,
        FocusCss,
        HoverCss,
        DisabledCss,
        TrackFocusCss,
        TrackHoverCss,
        TrackDisabledCss,
        TrackEdgeLeftCss,
        TrackEdgeRightCss,
        TrackEdgeTopCss,
        TrackEdgeBottomCss,
        TrackValueEdgeLeftCss,
        TrackValueEdgeBottomCss
    }

    /// <summary>
    /// Specifies how the slider thumbs interact.
    /// </summary>
    public enum SliderThumbsInteractionMode
    {
        /// <summary>
        /// default(SliderThumbsInteractionMode) is Lock.
        /// </summary>
        Lock,
        Push,
        Free
    }

    /// <summary>
    /// Specifies the action on a click on a slider tickmark.
    /// </summary>
    public enum SliderTickmarkClickAction
    {
        None,
        MoveToTick,
        MoveToPoint
    }

    /// <summary>
    /// Specifies the action on a click on a slider tickmark label.
    /// </summary>
    public enum SliderTickmarkLabelClickAction
    {
        None,
        MoveToLabel
    }

    /// <summary>
    /// Specifies the location of the slider tickmark labels.
    /// </summary>
    public enum SliderTickmarkLabelLocation
    {
        /// <summary>
        /// None is 0, so an unset location shows no labels. Both is 3.
        /// </summary>
        None,
        BottomOrRight,
        TopOrLeft,
        Both,
        TwoLabelsInMargins
    }
}
