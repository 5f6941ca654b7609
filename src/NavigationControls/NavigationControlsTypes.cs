/*
 * Declares enumerations and event-handler delegate types for the tree, menu and explorer-bar
 * navigation controls in this namespace. The file holds only types: some enums hold property or
 * role indexes and end in a Count member, and others hold option values. Each delegate follows the
 * usual sender-and-event-args shape, and each differs from the others only in its event-args type.
 */
using System.Security.Permissions;
using System;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Util;
using System.Web.UI.Design;
namespace Infragistics.Web.UI.NavigationControls
{
    /// <summary>
    /// Values run without gaps from 0 to 20, so Count (21) is both one past the largest index and
    /// the number of settings, and an array sized by Count has one slot per setting.
    /// </summary>
    public enum DataTreeNodeSettingsProps : int
    {
        CssClass = 0,
        DisabledCssClass = 1,
        ActiveCssClass = 2,
        HoverCssClass = 3,
        ImageUrl = 4,
        LeafNodeImageUrl = 5,
        Target = 6,
        NavigateUrl = 7,
        ParentNodeImageUrl = 8,
        SelectedCssClass = 9,
        SelectedImageUrl = 10,
        SelectedLeafNodeImageUrl = 11,
        SelectedParentNodeImageUrl = 12,
        ImageCssClass = 13,
        AnchorCssClass = 14,
        HolderCssClass = 15,
        GroupCssClass = 16,
        ImageToolTip = 17,
        LeafNodeImageToolTip = 18,
        ParentNodeImageToolTip = 19,
        NodeParentCssClass = 20,
        Count = 21,
    }
    public delegate void DataTreeSelectionEventHandler(object sender, DataTreeSelectionEventArgs e);
    /// <summary>
    /// No member has the value 0, so default(DragDropMode), and any field of this type that is
    /// never assigned, holds 0, which matches none of Move, Copy or Default.
    /// </summary>
    public enum DragDropMode : int
    {
        Move = 1,
        Copy = 2,
        Default = 3,
    }
    /// <summary>
    /// Auto is 0, so it is the value an unassigned ExpandDirection field takes.
    /// </summary>
    public enum ExpandDirection : int
    {
        Auto = 0,
        Up = 1,
        Down = 2,
        Left = 3,
        Right = 4,
    }
    public delegate void ExplorerBarGroupEventHandler(object sender, ExplorerBarGroupEventArgs e);
    public delegate void ExplorerBarItemClickEventHandler(object sender, ExplorerBarItemClickEventArgs e);
    public delegate void ExplorerBarItemEventHandler(object sender, ExplorerBarItemEventArgs e);
    public delegate void ExplorerBarItemSelectedEventHandler(object sender, ExplorerBarItemSelectedEventArgs e);
    public enum ExplorerBarItemType : int
    {
        ExplorerBarGroup = 0,
        ExplorerBarItem = 1,
        Unknown = 2,
    }
    /// <summary>
    /// Unlike the property and role enums that end in Count, this one has no Count member, though
    /// its values still run without gaps from 0 to 19.
    /// </summary>
    public enum ExplorerBarRoles : int
    {
        Control = 0,
        Group = 1,
        GroupSelected = 2,
        GroupActive = 3,
        GroupHover = 4,
        Item = 5,
        ItemImage = 6,
        ItemSelected = 7,
        ItemActive = 8,
        ItemHover = 9,
        ItemDisabled = 10,
        GroupContents = 11,
        GroupLabel = 12,
        GroupDisabled = 13,
        GroupExpanderImage = 14,
        ItemLabel = 15,
        Holder = 16,
        GroupLink = 17,
        ItemLink = 18,
        ItemParent = 19,
    }
    public enum GroupExpandAction : int
    {
        ButtonClick = 0,
        HeaderClick = 1,
        HeaderHover = 2,
    }
    public enum GroupExpandBehavior : int
    {
        SingleExpanded = 0,
        AnyExpandable = 1,
        AllExpanded = 2,
    }
    public enum NodeMultipleSelectionType : int
    {
        Keyboard = 0,
        Checkbox = 1,
        TriStateCheckbox = 2,
    }
    public enum NodeSelectionTypes : int
    {
        None = 0,
        Single = 1,
        Multiple = 2,
    }
    public enum Orientation : int
    {
        Horizontal = 0,
        Vertical = 1,
    }
    public enum ScrollingSpeed : int
    {
        VerySlow = 0,
        Slow = 1,
        Normal = 2,
        Fast = 3,
        VeryFast = 4,
    }
    public delegate void WebDataMenuCommandEventHandler(object sender, WebDataMenuCommandEventArgs e);
    /// <summary>
    /// Numbering starts at 2, so 0 and 1 have no name here; Count (6) is one past the last member,
    /// not the number of members, which is four.
    /// </summary>
    public enum WebDataMenuProps : int
    {
        Enabled = 2,
        EnableExpandOnClick = 3,
        IsContextMenu = 4,
        ScrollingSpeed = 5,
        Count = 6,
    }
    /// <summary>
    /// Numbering starts at 1, so Count (25) is one past IsClientStateDirty (24), while 24
    /// properties are actually named.
    /// </summary>
    public enum WebDataTreeProps : int
    {
        CollapsedIndicatorImageUrl = 1,
        DataLoadingMessage = 2,
        EnableAjax = 3,
        EnableConnectorLines = 4,
        Enabled = 5,
        EnableExpandImages = 6,
        EnableExpandOnClick = 7,
        ExpandedIndicatorImageUrl = 8,
        NodeDataMessage = 9,
        EnableDropInsertion = 10,
        DragDropMode = 11,
        NodeSelectionType = 12,
        EnableWordWrapping = 13,
        ActiveNodeAddress = 14,
        DataLoadingMessageCssClass = 15,
        EnableHotTracking = 16,
        AnimationEquationType = 17,
        AnimationDuration = 18,
        ControlFocused = 19,
        EnableAutoChecking = 20,
        EnableClientRendering = 21,
        EnableSingleBranchExpand = 22,
        SingleBranchExpandLevel = 23,
        IsClientStateDirty = 24,
        Count = 25,
    }
    /// <summary>
    /// Values run without gaps from 0 to 21, so Count (22) equals the number of roles as well as
    /// being one past the last.
    /// </summary>
    public enum WebDataTreeRoles : int
    {
        Control = 0,
        ControlActive = 1,
        ControlDisabled = 2,
        DataLoadingContainer = 3,
        DataLoadingMessage = 4,
        NodeGroup = 5,
        NodeHolder = 6,
        NodeImage = 7,
        Node = 8,
        NodeRoot = 9,
        NodeParent = 10,
        NodeSelected = 11,
        NodeActive = 12,
        NodeHover = 13,
        NodeDisabled = 14,
        InternalNodeEditor = 15,
        DragMarkup = 16,
        DropIndicator = 17,
        DropTarget = 18,
        DropInsertLine = 19,
        NodeGroupDragDrop = 20,
        NodeHolderDragDrop = 21,
        Count = 22,
    }
    /// <summary>
    /// Unlike the other types here, this enum is internal, so it is visible only inside its own
    /// assembly. Numbering starts at 2, so Count (7) is one past SingleExpandExpanded, while five
    /// properties are named.
    /// </summary>
    internal enum WebExplorerBarProps : int
    {
        GroupExpandBehavior = 2,
        GroupExpandAction = 3,
        EnableExpandButtons = 4,
        MaxGroupHeight = 5,
        SingleExpandExpanded = 6,
        Count = 7,
    }
}
