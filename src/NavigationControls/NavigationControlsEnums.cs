namespace Infragistics.Web.UI.NavigationControls
{
	#region Delegates

	/// <summary>
	/// Represents the delegate that will be used for menu item events.
	/// </summary>
	public delegate void DataMenuItemEventHandler(object sender, DataMenuItemEventArgs e);

	/// <summary>
	/// Represents the delegate that will be used when check box selection has changed.
	/// </summary>
	public delegate void DataTreeCheckBoxSelectionEventHandler(object sender, DataTreeCheckBoxSelectionEventArgs e);

	/// <summary>
	/// Represents the delegate that will be used when nodes have been added.
	/// </summary>
	public delegate void DataTreeNodeAddedEventHandler(object sender, DataTreeNodeRangeEventArgs e);

	/// <summary>
	/// Represents the delegate that will be used when a node has been clicked.
	/// </summary>
	public delegate void DataTreeNodeClickEventHandler(object sender, DataTreeNodeClickEventArgs e);

	/// <summary>
	/// Represents the delegate that will be used when a node has been dropped.
	/// </summary>
	public delegate void DataTreeNodeDroppedEventHandler(object sender, DataTreeNodeDroppedEventArgs e);

	/// <summary>
	/// Represents the delegate that will be used for node events.
	/// </summary>
	public delegate void DataTreeNodeEventHandler(object sender, DataTreeNodeEventArgs e);

	/// <summary>
	/// Represents the delegate that will be used when nodes have been removed.
	/// </summary>
	public delegate void DataTreeNodeRemovedEventHandler(object sender, DataTreeNodeRangeEventArgs e);

	#endregion //Delegates

	/// <summary>
	/// Specifies the equation used by an animation.
	/// </summary>
	public enum AnimationEquationTypes
	{
		/// <summary>
		/// Zero means no equation, unlike DropDownAnimationTypes, where zero is Linear; the values
		/// are shifted by one between the two.
		/// </summary>
		None = 0,
		Linear = 1,
		EaseIn = 2,
		EaseOut = 3,
		EaseInOut = 4,
		Bounce = 5
	}

	/// <summary>
	/// Specifies the type of an animation.
	/// </summary>
	public enum AnimationType
	{
		OpacityAnimation = 0,
		ExpandAnimation = 1
	}

	/// <summary>
	/// Defines the properties available for the group settings of a menu.
	/// </summary>
	public enum DataMenuGroupSettingsProps
	{
		/// <summary>
		/// Starts at 14, so slots 0 to 13 are left to other entries; Count is 25, one past the last
		/// slot.
		/// </summary>
		OffsetX = 14,
		OffsetY = 15,
		Height = 16,
		Width = 17,
		Orientation = 18,
		ExpandDirection = 19,
		EnableAnimation = 20,
		AnimationType = 21,
		AnimationDuration = 22,
		AnimationEquationType = 23,
		ItemsFullAddress = 24,
		Count = 25
	}

	/// <summary>
	/// Defines the properties available for a menu item.
	/// </summary>
	public enum DataMenuItemProps
	{
		/// <summary>
		/// Slot 0, the item's client state flags.
		/// </summary>
		ciState0 = 0,
		/// <summary>
		/// Starts at 9, leaving slots 1 to 8 to other entries; Count is one past Clicked.
		/// </summary>
		Expanded = 9,
		ClientLevel = 10,
		HoverCssClass = 11,
		IsSeparator = 12,
		Clicked = 13,
		Count = 14
	}

	/// <summary>
	/// Defines the properties available for the item settings of a menu.
	/// </summary>
	public enum DataMenuItemSettingsProps
	{
		/// <summary>
		/// Starts at 25, so slots 0 to 24 are left to other entries; Count is 33, one past
		/// ImageToolTip.
		/// </summary>
		CssClass = 25,
		DisabledCssClass = 26,
		HoverCssClass = 27,
		ImageUrl = 28,
		Target = 29,
		NavigateUrl = 30,
		SelectedCssClass = 31,
		ImageToolTip = 32,
		Count = 33
	}

	/// <summary>
	/// Specifies the ui roles for the menu.
	/// </summary>
	public enum DataMenuRoles
	{
		/// <summary>
		/// Horizontal roles start at 26 and repeat the vertical ones in the same order; Count is
		/// one past the last role.
		/// </summary>
		ControlVertical = 0,
		ControlVerticalActive = 1,
		ControlVerticalDisabled = 2,
		MenuGroupVerticalRoot = 3,
		MenuItemVerticalRoot = 4,
		MenuItemVerticalIcon = 5,
		MenuItemVerticalRootLink = 6,
		MenuItemVerticalRootSelected = 7,
		MenuItemVerticalRootActive = 8,
		MenuItemVerticalRootHover = 9,
		MenuItemVerticalRootDisabled = 10,
		MenuGroupVertical = 11,
		MenuItemVertical = 12,
		MenuItemVerticalLink = 13,
		MenuItemVerticalParent = 14,
		MenuItemVerticalParentLink = 15,
		MenuItemVerticalSelected = 16,
		MenuItemVerticalActive = 17,
		MenuItemVerticalHover = 18,
		MenuItemVerticalDisabled = 19,
		MenuItemVerticalSeparator = 20,
		MenuScrollContainerVertical = 21,
		MenuScrollerRootTop = 22,
		MenuScrollerRootBottom = 23,
		MenuScrollerTop = 24,
		MenuScrollerBottom = 25,
		/// <summary>
		/// The horizontal roles start here, matching the vertical list from zero.
		/// </summary>
		ControlHorizontal = 26,
		ControlHorizontalActive = 27,
		ControlHorizontalDisabled = 28,
		MenuGroupHorizontalRoot = 29,
		MenuItemHorizontalRoot = 30,
		MenuItemHorizontalIcon = 31,
		MenuItemHorizontalRootLink = 32,
		MenuItemHorizontalRootSelected = 33,
		MenuItemHorizontalRootActive = 34,
		MenuItemHorizontalRootHover = 35,
		MenuItemHorizontalRootDisabled = 36,
		MenuGroupHorizontal = 37,
		MenuItemHorizontal = 38,
		MenuItemHorizontalLink = 39,
		MenuItemHorizontalParent = 40,
		MenuItemHorizontalParentLink = 41,
		MenuItemHorizontalSelected = 42,
		MenuItemHorizontalActive = 43,
		MenuItemHorizontalHover = 44,
		MenuItemHorizontalDisabled = 45,
		MenuItemHorizontalSeparator = 46,
		MenuScrollContainerHorizontal = 47,
		MenuScrollerRootLeft = 48,
		MenuScrollerRootRight = 49,
		MenuScrollerLeft = 50,
		MenuScrollerRight = 51,
		MenuScrollButton = 52,
		MenuScrollIcon = 53,
		MenuScrollIconTop = 54,
		MenuScrollIconBottom = 55,
		MenuScrollIconLeft = 56,
		MenuScrollIconRight = 57,
		MenuScrollContainer = 58,
		MenuScrollContainerRootVertical = 59,
		MenuScrollContainerRootHorizontal = 60,
		MenuGroupScrollingVertical = 61,
		MenuGroupScrollingHorizontal = 62,
		Count = 63
	}

	/// <summary>
	/// Specifies whether a tree node can be edited.
	/// </summary>
	public enum DataTreeNodeEditableProps
	{
		/// <summary>
		/// Zero, the default, leaves the choice to Auto.
		/// </summary>
		Auto = 0,
		Off = 1,
		On = 2
	}

	/// <summary>
	/// Defines the properties available for node editing.
	/// </summary>
	public enum DataTreeNodeEditingProps
	{
		Enabled = 0,
		EnableOnF2 = 1,
		EnableOnDoubleClick = 2,
		InternalEditorCssClass = 3,
		EnableOnSingleClickWhenActive = 4,
		Count = 5
	}

	/// <summary>
	/// Defines the properties available for a tree node.
	/// </summary>
	public enum DataTreeNodeProps
	{
		/// <summary>
		/// Starts at 9, leaving slots 0 to 8 to other entries; Count is 20, one past Clicked.
		/// </summary>
		Expanded = 9,
		NodeEdited = 10,
		Selected = 11,
		Editable = 12,
		CssClass = 13,
		SelectedCssClass = 14,
		ActiveCssClass = 15,
		HoverCssClass = 16,
		DisabledCssClass = 17,
		CheckState = 18,
		Clicked = 19,
		Count = 20
	}
}
