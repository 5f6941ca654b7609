using System;

namespace Infragistics.Web.UI.ListControls
{
	#region Delegates

	/// <summary>
	/// Represents the delegate that will be used for the <b>DataBinding</b> event.
	/// </summary>
	public delegate void DataBindingHandler(object sender, EventArgs e);

	/// <summary>
	/// Represents the delegate that will be used for the <b>DataBound</b> event.
	/// </summary>
	public delegate void DataBoundHandler(object sender, EventArgs e);

	/// <summary>
	/// Represents the delegate that will be used when auto completion starts.
	/// </summary>
	public delegate void DropDownAutoCompleteStartEventHandler(object sender, DropDownAutoCompleteStartEventArgs e);

	/// <summary>
	/// Represents the delegate that will be used when an item has been added.
	/// </summary>
	public delegate void DropDownItemAddedEventHandler(object sender, DropDownItemAddedEventArgs e);

	/// <summary>
	/// Represents the delegate that will be used when an item has been bound.
	/// </summary>
	public delegate void DropDownItemBoundEventHandler(object sender, DropDownItemBoundEventArgs e);

	/// <summary>
	/// Represents the delegate that will be used when an item has been inserted.
	/// </summary>
	public delegate void DropDownItemInsertedEventHandler(object sender, DropDownItemInsertedEventArgs e);

	/// <summary>
	/// Represents the delegate that will be used when an item has been removed.
	/// </summary>
	public delegate void DropDownItemRemovedEventHandler(object sender, DropDownItemRemovedEventArgs e);

	/// <summary>
	/// Represents the delegate that will be used when the items have been bound.
	/// </summary>
	public delegate void DropDownItemsBoundEventHandler(object sender, DropDownItemsBoundEventArgs e);

	/// <summary>
	/// Represents the delegate that will be used when the selection has changed.
	/// </summary>
	public delegate void DropDownSelectionChangedEventHandler(object sender, DropDownSelectionChangedEventArgs e);

	/// <summary>
	/// Represents the delegate that will be used when the value has changed.
	/// </summary>
	public delegate void DropDownValueChangedEventHandler(object sender, DropDownValueChangedEventArgs e);

	/// <summary>
	/// Represents the delegate that will be used when the entered value does not exist.
	/// </summary>
	public delegate void DropDownValueDoesNotExistEventHandler(object sender, DropDownValueDoesNotExistEventArgs e);

	/// <summary>
	/// Represents the delegate that will be used for image item events.
	/// </summary>
	public delegate void ImageItemEventHandler(object sender, ImageItemEventArgs e);

	#endregion //Delegates

	/// <summary>
	/// Defines the properties available for an animation.
	/// </summary>
	public enum AnimationObjectProps
	{
		/// <summary>
		/// Count is one past the highest slot.
		/// </summary>
		Duration = 0,
		EquationType = 1,
		Count = 2
	}

	/// <summary>
	/// Specifies how the typed text is matched when filtering.
	/// </summary>
	public enum AutoFilterQueryTypes
	{
		/// <summary>
		/// The same matches as the grid text filter, though here the values start at zero and run
		/// in a different order, so values cannot be passed between the two.
		/// </summary>
		StartsWith = 0,
		EndsWith = 1,
		Contains = 2,
		DoesNotContain = 3,
		Equals = 4,
		DoesNotEqual = 5
	}

	/// <summary>
	/// Specifies where filtering is done.
	/// </summary>
	public enum AutoFiltering
	{
		/// <summary>
		/// Off is 2, so the zero default of this enum means filtering on the server, not filtering
		/// turned off.
		/// </summary>
		Server = 0,
		Client = 1,
		Off = 2
	}

	/// <summary>
	/// Defines the properties available for continuous animation.
	/// </summary>
	public enum ContinuousAnimationProps
	{
		/// <summary>
		/// Starts at 2, leaving slots 0 and 1 to other entries; Count is one past MaxSpeed.
		/// </summary>
		MaxSpeed = 2,
		Count = 3
	}

	/// <summary>
	/// Specifies the type of the drop down animation.
	/// </summary>
	public enum DropDownAnimationTypes
	{
		/// <summary>
		/// Unlike AnimationEquationTypes, there is no None here, so zero means Linear.
		/// </summary>
		Linear = 0,
		EaseIn = 1,
		EaseOut = 2,
		EaseInOut = 3,
		Bounce = 4
	}

	/// <summary>
	/// Specifies the sort order of filtered items.
	/// </summary>
	public enum DropDownAutoFilterSortOrder
	{
		None = 0,
		Ascending = 1,
		Descending = 2
	}

	/// <summary>
	/// Specifies how the drop down is displayed.
	/// </summary>
	public enum DropDownDisplayMode
	{
		/// <summary>
		/// Zero, the default, is the list-only mode.
		/// </summary>
		DropDownList = 0,
		DropDown = 1,
		ReadOnly = 2,
		ReadOnlyList = 3
	}

	/// <summary>
	/// Defines the properties available for a drop down item.
	/// </summary>
	public enum DropDownItemProps
	{
		/// <summary>
		/// Starts at 5, so slots 0 to 4 are left to other entries; Count is one past IsCustom.
		/// </summary>
		Text = 5,
		Value = 6,
		Selected = 7,
		Disabled = 8,
		Activated = 9,
		IsCustom = 10,
		Count = 11
	}

	/// <summary>
	/// Specifies how multiple items are selected.
	/// </summary>
	public enum DropDownMultipleSelectionType
	{
		Checkbox = 0,
		Keyboard = 1
	}

	/// <summary>
	/// Specifies where the drop down container opens.
	/// </summary>
	public enum DropDownOrientation
	{
		Default = 0,
		Center = 1,
		Left = 2,
		Right = 3,
		TopLeft = 4,
		TopRight = 5,
		BottomLeft = 6,
		BottomRight = 7
	}

	/// <summary>
	/// Defines the properties available for the drop down.
	/// </summary>
	public enum DropDownProps
	{
		/// <summary>
		/// Slot 0 is left to other entries; Count is 51, one past the last slot, and a new slot
		/// goes before it and raises it.
		/// </summary>
		DisplayMode = 1,
		ValueListMaxHeight = 2,
		OffsetX = 3,
		OffsetY = 4,
		EnablePaging = 5,
		PageSize = 6,
		SelectedItemIndex = 7,
		/// <summary>
		/// Holds several selected indexes, used next to SelectedItemIndex when multiple selection
		/// is on.
		/// </summary>
		SelectedItemIndices = 8,
		MultiSelectValueDelimiter = 9,
		EnableCustomValueSelection = 10,
		EnableMultipleSelection = 11,
		CloseDropDownOnSelect = 12,
		PersistCustomValues = 13,
		EnableAutoFiltering = 14,
		AutoFilterQueryType = 15,
		AutoFilterResultSize = 16,
		AutoFilterSortOrder = 17,
		EnableAutoCompleteFirstMatch = 18,
		EnableLoadOnDemand = 19,
		DropDownContainerWidth = 20,
		DropDownContainerHeight = 21,
		EnableCaseSensitivity = 22,
		CurrentValue = 23,
		ShowDropDownButton = 24,
		DropDownValueDisplayType = 25,
		DropDownAnimationDuration = 26,
		DropDownOrientation = 27,
		LoadItemsText = 28,
		EnableClosingDropDownOnBlur = 29,
		/// <summary>
		/// The value is in milliseconds, as the name says.
		/// </summary>
		AutoFilterTimeoutMs = 30,
		EnableCachingOnClient = 31,
		MultipleSelectionType = 32,
		EditorID = 33,
		DropDownAnimationType = 34,
		LoadingItemsMessageText = 35,
		PagerMode = 36,
		LastPageIndex = 37,
		ShouldFireMultipleSelect = 38,
		EnableAnimations = 39,
		EnableDropDownOpenOnClick = 40,
		ActiveItemIndex = 41,
		DropDownIsChild = 42,
		EnableCustomValues = 43,
		EnableMarkingMatchedText = 44,
		EnableDropDownAutoWidth = 45,
		AutoSelectOnMatch = 46,
		KeepFocusOnSelection = 47,
		Enabled = 48,
		NullText = 49,
		EnableClientRendering = 50,
		Count = 51
	}

	/// <summary>
	/// Specifies the ui roles for the drop down.
	/// </summary>
	public enum DropDownRoles
	{
		/// <summary>
		/// No Count member; the set runs from 0 to 26, which is 27 roles.
		/// </summary>
		Control = 0,
		ControlDisabled = 1,
		ControlHover = 2,
		ControlFocus = 3,
		ControlArea = 4,
		ValueDisplay = 5,
		ValueDisplayHover = 6,
		ValueDisplayFocus = 7,
		ValueDisplayDisabled = 8,
		ValueDisplayReadOnly = 9,
		DropDownList = 10,
		DropDownListHover = 11,
		DropDownListReadOnly = 12,
		DropDownListContainer = 13,
		DropDownListContainerHover = 14,
		DropDownButton = 15,
		DropDownButtonHover = 16,
		ListItem = 17,
		ListItemActive = 18,
		ListItemHover = 19,
		ListItemSelected = 20,
		ListItemDisabled = 21,
		Pager = 22,
		LoadingItemsMessage = 23,
		PageCurrent = 24,
		PageLink = 25,
		NullText = 26
	}

	/// <summary>
	/// Specifies how the value of the drop down is displayed.
	/// </summary>
	public enum DropDownValueDisplayType
	{
		Simple = 0,
		WebTextEditor = 1
	}

	/// <summary>
	/// Specifies which items are shown when the filter text is empty.
	/// </summary>
	public enum EmptyFilterBehavior
	{
		/// <summary>
		/// With empty filter text, zero, the default, shows no items.
		/// </summary>
		EmptyItemsList = 0,
		CompleteItemsList = 1,
		/// <summary>
		/// Shows at most AutoFilterResultSize items.
		/// </summary>
		LimitToAutoFilterResultSize = 2
	}

	/// <summary>
	/// Defines the properties available for an image item.
	/// </summary>
	public enum ImageItemProps
	{
		/// <summary>
		/// Starts at 5, like DropDownItemProps, so slots 0 to 4 are left to other entries; Count is
		/// one past DisabledCssClass.
		/// </summary>
		ImagePath = 5,
		AltText = 6,
		HoverImageUrl = 7,
		CssClass = 8,
		SelectedCssClass = 9,
		HoverCssClass = 10,
		DisabledCssClass = 11,
		Count = 12
	}

	/// <summary>
	/// Defines the properties available for the image viewer.
	/// </summary>
	public enum ImageViewerProps
	{
		/// <summary>
		/// Starts at 1, leaving slot 0 to other entries; Count is one past the last slot.
		/// </summary>
		Orientation = 1,
		FirstItem = 2,
		ScrollPosition = 3,
		DragScrollEnabled = 4,
		WrapAround = 5,
		EnableInitialFadeAnimation = 6,
		Count = 7
	}

	/// <summary>
	/// Specifies the ui roles for the image viewer.
	/// </summary>
	public enum ImageViewerRoles
	{
		/// <summary>
		/// The first half runs from 0 to 31; the vertical copies from 32 to 63 are each the
		/// matching role plus 32, as in Control 0 and Control_Vert 32.
		/// </summary>
		Control = 0,
		HeaderPadding = 1,
		HeaderContentArea = 2,
		HeaderContentLeft = 3,
		HeaderContent = 4,
		HeaderContentRight = 5,
		HeaderArea = 6,
		FooterPadding = 7,
		FooterContentArea = 8,
		FooterContentLeft = 9,
		FooterContent = 10,
		FooterContentRight = 11,
		FooterArea = 12,
		EdgeTop = 13,
		EdgeLeft = 14,
		EdgeBottom = 15,
		EdgeRight = 16,
		CornerTopLeft = 17,
		CornerTopRight = 18,
		CornerBottomLeft = 19,
		CornerBottomRight = 20,
		PrevButtonArea = 21,
		PrevButton = 22,
		NextButtonArea = 23,
		NextButton = 24,
		ImageAreaContainer = 25,
		ImageArea = 26,
		Image = 27,
		ImageSelected = 28,
		ImageHover = 29,
		OtherImageHover = 30,
		ImageDisabled = 31,
		/// <summary>
		/// Each role from here on is the same role 32 entries above, in the vertical layout.
		/// </summary>
		Control_Vert = 32,
		HeaderPadding_Vert = 33,
		HeaderContentArea_Vert = 34,
		HeaderContentLeft_Vert = 35,
		HeaderContent_Vert = 36,
		HeaderContentRight_Vert = 37,
		HeaderArea_Vert = 38,
		FooterPadding_Vert = 39,
		FooterContentArea_Vert = 40,
		FooterContentLeft_Vert = 41,
		FooterContent_Vert = 42,
		FooterContentRight_Vert = 43,
		FooterArea_Vert = 44,
		EdgeTop_Vert = 45,
		EdgeLeft_Vert = 46,
		EdgeBottom_Vert = 47,
		EdgeRight_Vert = 48,
		CornerTopLeft_Vert = 49,
		CornerTopRight_Vert = 50,
		CornerBottomLeft_Vert = 51,
		CornerBottomRight_Vert = 52,
		PrevButtonArea_Vert = 53,
		PrevButton_Vert = 54,
		NextButtonArea_Vert = 55,
		NextButton_Vert = 56,
		ImageAreaContainer_Vert = 57,
		ImageArea_Vert = 58,
		Image_Vert = 59,
		ImageSelected_Vert = 60,
		ImageHover_Vert = 61,
		OtherImageHover_Vert = 62,
		ImageDisabled_Vert = 63,
		HeaderDivider = 64,
		FooterDivider = 65,
		HeaderDivider_Vert = 66,
		FooterDivider_Vert = 67
	}

	/// <summary>
	/// Specifies where the next item is aligned after scrolling.
	/// </summary>
	public enum NextItemAlignment
	{
		Near = 0,
		Center = 1,
		Far = 2
	}

	/// <summary>
	/// Defines the properties available for the next item animation.
	/// </summary>
	public enum NextItemAnimationProps
	{
		/// <summary>
		/// Starts at 2, leaving slots 0 and 1 to other entries; Count is one past Alignment.
		/// </summary>
		Alignment = 2,
		Count = 3
	}

	/// <summary>
	/// Defines the properties available for the page animation.
	/// </summary>
	public enum PageAnimationProps
	{
		/// <summary>
		/// No members are listed here, yet Count is 2, so slots 0 and 1 are left to other entries.
		/// </summary>
		Count = 2
	}

	/// <summary>
	/// Specifies the way the pager displays its links.
	/// </summary>
	public enum PagerMode
	{
		/// <summary>
		/// Same names and values as the grid pager mode, but a separate type in another namespace.
		/// </summary>
		Numeric = 0,
		NextPrevious = 1,
		NextPreviousFirstLast = 2,
		NumericFirstLast = 3
	}

	/// <summary>
	/// Specifies the type of the scroll animation.
	/// </summary>
	public enum ScrollAnimation
	{
		Continuous = 0,
		NextItem = 1,
		Page = 2
	}

	/// <summary>
	/// Defines the properties available for the scroll animations.
	/// </summary>
	public enum ScrollAnimationsProps
	{
		/// <summary>
		/// Count is one past Type.
		/// </summary>
		Type = 0,
		Count = 1
	}
}
