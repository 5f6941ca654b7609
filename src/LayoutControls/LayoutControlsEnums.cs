using System;

namespace Infragistics.Web.UI.LayoutControls
{
	#region Delegates

	/// <summary>
	/// Represents the delegate that will be used when the dialog window has been moved.
	/// </summary>
	public delegate void DialogWindowMovedEventHandler(object sender, DialogWindowMovedEventArgs e);

	/// <summary>
	/// Represents the delegate that will be used when the dialog window has been resized.
	/// </summary>
	public delegate void DialogWindowResizedEventHandler(object sender, DialogWindowResizedEventArgs e);

	/// <summary>
	/// Represents the delegate that will be used when the state of the dialog window has changed.
	/// </summary>
	public delegate void DialogWindowStateChangedEventHandler(object sender, DialogWindowStateChangedEventArgs e);

	/// <summary>
	/// Represents the delegate that will be used when the position of a splitter bar has changed.
	/// </summary>
	public delegate void SplitterBarPositionChangedEventHandler(object sender, SplitterBarPositionChangedEventArgs e);

	/// <summary>
	/// Represents the delegate that will be used when a splitter pane has been collapsed.
	/// </summary>
	public delegate void SplitterPaneCollapsedEventHandler(object sender, SplitterPaneCollapsedEventArgs e);

	/// <summary>
	/// Represents the delegate that will be used when a splitter pane has been expanded.
	/// </summary>
	public delegate void SplitterPaneExpandedEventHandler(object sender, SplitterPaneExpandedEventArgs e);

	/// <summary>
	/// Represents the delegate that will be used when the size of a splitter pane has changed.
	/// </summary>
	public delegate void SplitterPaneSizeChangedEventHandler(object sender, SplitterPaneSizeChangedEventArgs e);

	/// <summary>
	/// Represents the delegate that will be used when a tab has been added.
	/// </summary>
	public delegate void TabItemAddedEventHandler(object sender, TabItemEventArgs e);

	/// <summary>
	/// Represents the delegate that will be used when a tab has been closed.
	/// </summary>
	public delegate void TabItemClosedEventHandler(object sender, TabItemEventArgs e);

	/// <summary>
	/// Represents the delegate that will be used when tabs have been moved.
	/// </summary>
	public delegate void TabItemsMovedEventHandler(object sender, EventArgs e);

	/// <summary>
	/// Represents the delegate that will be used when the selected tab has changed.
	/// </summary>
	public delegate void TabSelectedIndexChangedEventHandler(object sender, TabSelectedIndexChangedEventArgs e);

	#endregion //Delegates

	/// <summary>
	/// Specifies which pane is collapsed by the splitter bar.
	/// </summary>
	public enum CollapseDirection
	{
		/// <summary>
		/// Neither neighbouring pane can be collapsed from the splitter bar.
		/// </summary>
		None = 0,
		/// <summary>
		/// The pane after the splitter bar is collapsed.
		/// </summary>
		NextPane = 1,
		/// <summary>
		/// The pane before the splitter bar is collapsed.
		/// </summary>
		PreviousPane = 2
	}

	/// <summary>
	/// Specifies how the dialog window is positioned.
	/// </summary>
	public enum DialogWindowPosition
	{
		/// <summary>
		/// The window stays where it is placed instead of being centered.
		/// </summary>
		Manual = 0,
		Centered = 1
	}

	/// <summary>
	/// Specifies the ui roles for the dialog window.
	/// </summary>
	public enum DialogWindowRoles
	{
		/// <summary>
		/// This role set has no Count member; its size is the highest value plus one, which is 21.
		/// </summary>
		Control = 0,
		HeaderArea = 1,
		BodyContent = 2,
		HeaderButton = 3,
		HeaderButtonArea = 4,
		HeaderImage = 5,
		HeaderCaption = 6,
		ModalBackground = 7,
		ResizingHandle = 8,
		HeaderCornerLeft = 9,
		HeaderContent = 10,
		HeaderCornerRight = 11,
		BodyEdgeLeft = 12,
		BodyEdgeRight = 13,
		BodyCornerBottomLeft = 14,
		BodyContentArea = 15,
		BodyCornerBottomRight = 16,
		BodyEdgeBottom = 17,
		BodyCornerTopLeft = 18,
		BodyEdgeTop = 19,
		BodyCornerTopRight = 20
	}

	/// <summary>
	/// Specifies which parts of the dialog window have rounded corners.
	/// </summary>
	public enum DialogWindowRoundedCornersMode
	{
		/// <summary>
		/// The values act as two bits: Header is 1, ContentPane is 2, and HeaderAndContentPane is
		/// 3, the two combined.
		/// </summary>
		None = 0,
		Header = 1,
		ContentPane = 2,
		/// <summary>
		/// Equals Header combined with ContentPane, 1 + 2 = 3.
		/// </summary>
		HeaderAndContentPane = 3
	}

	/// <summary>
	/// Specifies the state of the dialog window.
	/// </summary>
	public enum DialogWindowState
	{
		Normal = 0,
		Minimized = 1,
		Maximized = 2,
		/// <summary>
		/// The window is not shown at all, as distinct from Minimized.
		/// </summary>
		Hidden = 3
	}

	/// <summary>
	/// Specifies the ui roles for the splitter.
	/// </summary>
	public enum SplitterRoles
	{
		/// <summary>
		/// No Count member; the set runs from 0 to 14, which is 15 roles.
		/// </summary>
		Control = 0,
		Pane = 1,
		VSplitBar = 2,
		VSplitBarHover = 3,
		VSplitBarPressed = 4,
		HSplitBar = 5,
		HSplitBarHover = 6,
		HSplitBarPressed = 7,
		VSplitBarShadow = 8,
		VSplitBarShadowLimit = 9,
		HSplitBarShadow = 10,
		HSplitBarShadowLimit = 11,
		CollapseSplitBarButton = 12,
		/// <summary>
		/// VSplitBarWidth and HSplitBarHeight are listed as roles though they name a size, not a
		/// state.
		/// </summary>
		VSplitBarWidth = 13,
		HSplitBarHeight = 14
	}

	/// <summary>
	/// Specifies how the tabs are displayed.
	/// </summary>
	public enum TabDisplayMode
	{
		/// <summary>
		/// Tabs are kept in one row.
		/// </summary>
		SingleRow = 0,
		Scrollable = 1,
		MultiRow = 2,
		/// <summary>
		/// Several rows of tabs, with the row layout chosen automatically.
		/// </summary>
		MultiRowAuto = 3
	}

	/// <summary>
	/// Specifies where the image of a tab is aligned.
	/// </summary>
	public enum TabImageAlignment
	{
		/// <summary>
		/// The image sits before the text.
		/// </summary>
		Leading = 0,
		Trailing = 1
	}

	/// <summary>
	/// Specifies where the tabs are located.
	/// </summary>
	public enum TabLocation
	{
		/// <summary>
		/// The first word is the edge the tabs are on, the second is where they gather along it.
		/// </summary>
		TopLeft = 0,
		TopRight = 1,
		BottomLeft = 2,
		BottomRight = 3,
		LeftTop = 4,
		LeftBottom = 5,
		RightTop = 6,
		RightBottom = 7
	}

	/// <summary>
	/// Specifies the ui roles for the tabs.
	/// </summary>
	public enum TabRoles
	{
		/// <summary>
		/// No Count member; the set runs from 0 to 54, which is 55 roles.
		/// </summary>
		Control = 0,
		Content = 1,
		ContentHolder = 2,
		Tab = 3,
		TabCenter = 4,
		TabTail = 5,
		TabText = 6,
		TabMirror = 7,
		TabMirrorCenter = 8,
		TabOverlap = 9,
		TabImage = 10,
		CloseButton = 11,
		/// <summary>
		/// CloseButtonSize is kept as a role though it names a size.
		/// </summary>
		CloseButtonSize = 12,
		Holder = 13,
		HolderNoScroll = 14,
		HolderScroll = 15,
		HolderScrollInner = 16,
		ScrollButton = 17,
		ScrollButtons = 18,
		TabHover = 19,
		TabCenterHover = 20,
		TabTailHover = 21,
		TabTextHover = 22,
		TabMirrorHover = 23,
		TabMirrorCenterHover = 24,
		TabSelected = 25,
		TabCenterSelected = 26,
		TabTailSelected = 27,
		TabTextSelected = 28,
		TabMirrorSelected = 29,
		TabMirrorCenterSelected = 30,
		TabDisabled = 31,
		TabCenterDisabled = 32,
		TabTailDisabled = 33,
		TabTextDisabled = 34,
		TabMirrorDisabled = 35,
		TabMirrorCenterDisabled = 36,
		TabActive = 37,
		TabCenterActive = 38,
		TabTailActive = 39,
		TabTextActive = 40,
		TabMirrorActive = 41,
		TabMirrorCenterActive = 42,
		RoundedTopBottom = 43,
		RoundedLeftRight = 44,
		RoundedCorners = 45,
		RoundedFill = 46,
		HolderOfScrollButtonsRounded = 47,
		HolderOfTabsRounded = 48,
		HolderOfScrollableTabsRounded = 49,
		HolderInnerOfTabsRounded = 50,
		HolderInnerOfScrollableTabsRounded = 51,
		ContentHolderInner = 52,
		TabMoving = 53,
		TabMovingMarkUp = 54
	}

	/// <summary>
	/// Specifies how text that does not fit into a tab is shown.
	/// </summary>
	public enum TabTextOverflow
	{
		Clip = 0,
		Ellipsis = 1
	}

	/// <summary>
	/// Specifies how the text of vertical tabs is rendered.
	/// </summary>
	public enum TabVerticalTextMode
	{
		LineBreaks = 0,
		/// <summary>
		/// Vertical text is rendered with a transform instead of line breaks.
		/// </summary>
		IETransformation = 1
	}

	/// <summary>
	/// Specifies what happens when the tabs do not fit.
	/// </summary>
	public enum TabsOverflow
	{
		/// <summary>
		/// Tabs keep their size even when they do not fit.
		/// </summary>
		KeepSize = 0,
		Reduce = 1
	}

	/// <summary>
	/// The states of a tab scroll button; each state other than Normal has its own image.
	/// </summary>
	internal enum TabsScrollButtonState
	{
		Normal = 0,
		Hover = 1,
		Pressed = 2,
		Disabled = 3
	}
}
