using System;

namespace Infragistics.Web.UI
{
    /// <summary>
    /// Specifies the equation used by an animation.
    /// </summary>
    public enum AnimationEquationType
    {
        /// <summary>
        /// Values are implicit and follow declaration order from 0. Inserting or reordering members
        /// changes the numbers of those after them.
        /// </summary>
        Linear,
        EaseIn,
        EaseOut,
        EaseInOut,
        Bounce
    }

    /// <summary>
    /// Specifies the automatic postback setting.
    /// </summary>
    public enum AutoPostBackFlag
    {
        /// <summary>
        /// default(AutoPostBackFlag) is Off, the first member.
        /// </summary>
        Off,
        On,
        Async
    }

    /// <summary>
    /// Specifies the direction of a binding.
    /// </summary>
    public enum BindingType
    {
        OneWay,
        TwoWay
    }

    /// <summary>
    /// Specifies the check box mode.
    /// </summary>
    public enum CheckBoxMode
    {
        Off,
        BiState,
        TriState
    }

    /// <summary>
    /// Specifies the state of a check box.
    /// </summary>
    public enum CheckBoxState
    {
        Unchecked,
        Checked,
        Partial
    }

    /// <summary>
    /// Specifies the type of a client UI flag.
    /// </summary>
    public enum ClientUIFlagType
    {
        Boolean,
        DefaultableBoolean
    }

    /// <summary>
    /// Specifies the client UI flags.
    /// </summary>
    public enum ClientUIFlags
    {
        /// <summary>
        /// Each value is a distinct power of two, from Visible = 2 (1 &lt;&lt; 1) to KBNavigable =
        /// 1048576 (1 &lt;&lt; 20), so values can be combined with |. For example, Visible |
        /// Enabled = 10. There is no [Flags] attribute, so ToString on a combination prints the
        /// number.
        /// </summary>
        Visible = 2,
        Enabled = 8,
        Selectable = 32,
        Selected = 64,
        Hoverable = 256,
        Hovered = 512,
        Editable = 2048,
        Focusable = 8192,
        Focused = 16384,
        Draggable = 65536,
        Droppable = 262144,
        KBNavigable = 1048576
    }

    /// <summary>
    /// Specifies how content overflow is handled.
    /// </summary>
    public enum ContentOverflow
    {
        Visible,
        Auto,
        Scroll,
        Hidden
    }

    /// <summary>
    /// A boolean value that can also be left not set.
    /// </summary>
    public enum DefaultableBoolean
    {
        /// <summary>
        /// NotSet is 0, so an unassigned field of this type reads as NotSet, not False.
        /// </summary>
        NotSet,
        True,
        False
    }

    /// <summary>
    /// Specifies the effect of a drag and drop operation.
    /// </summary>
    public enum DragDropEffect
    {
        None,
        Move,
        Copy
    }

    /// <summary>
    /// Specifies where an item is dropped relative to the target.
    /// </summary>
    public enum DragDropPoint
    {
        On,
        Before,
        After
    }

    /// <summary>
    /// Internal, so only code in this assembly can use these names.
    /// </summary>
    internal enum HeaderDefaultCssClass
    {
        Button,
        Caption,
        Header,
        Image,
        ButtonArea,
        HeaderInactive,
        HeaderHover,
        HeaderMouseDown
    }

    /// <summary>
    /// Specifies an on, off or automatic mode.
    /// </summary>
    public enum Mode
    {
        Off,
        On,
        Auto
    }

    /// <summary>
    /// Specifies the mouse states.
    /// </summary>
    public enum MouseStates
    {
        None,
        Hover,
        Down,
        HoverAndDown
    }

    /// <summary>
    /// Specifies a location relative to another element.
    /// </summary>
    public enum RelativeLocation
    {
        /// <summary>
        /// The row is in the high bits (Top 0, Middle 8, Bottom 16, Above 32, Below 64) and the
        /// column is in the low three bits (Left 0 to Behind 4). For example, BelowRight = 64 + 2 =
        /// 66. NotSet is -1 and lies outside this scheme.
        /// </summary>
        NotSet = -1,
        TopLeft = 0,
        TopCenter = 1,
        TopRight = 2,
        TopInfront = 3,
        TopBehind = 4,
        MiddleLeft = 8,
        MiddleCenter = 9,
        MiddleRight = 10,
        MiddleInfront = 11,
        MiddleBehind = 12,
        BottomLeft = 16,
        BottomCenter = 17,
        BottomRight = 18,
        BottomInfront = 19,
        BottomBehind = 20,
        AboveLeft = 32,
        AboveCenter = 33,
        AboveRight = 34,
        AboveInfront = 35,
        AboveBehind = 36,
        BelowLeft = 64,
        BelowCenter = 65,
        BelowRight = 66,
        BelowInfront = 67,
        BelowBehind = 68
    }

    /// <summary>
    /// Identifies the images of rounded corners.
    /// </summary>
    public enum RoundedCornersImageID
    {
        Corner,
        LeftRight,
        TopBottom,
        Center
    }

    /// <summary>
    /// Specifies the type of rounded corners.
    /// </summary>
    public enum RoundedCornersType
    {
        Horizontal,
        Vertical,
        Full
    }

    /// <summary>
    /// Specifies the slide direction.
    /// </summary>
    public enum SlideDirection
    {
        Auto,
        Vertical,
        Horizontal,
        Both
    }
}
