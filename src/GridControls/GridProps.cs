namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Specifies the way data is scrolling vertically.
	/// </summary>
	/// <see cref="GridControls.Grid.VerticalScrollingMode"/>
	public enum ScrollingMode
	{
		/// <summary>
		/// Data will be scrolled in view after it has been obtained.
		/// </summary>
		Virtual = 0,
		/// <summary>
		/// Data will be obtained at the time it is scrolled in the view.
		/// </summary>
		Deferred = 1
	}

    /// <summary>
	/// Defines how the un-bound <see cref="CheckBoxField"/> will behave
	/// </summary>
	public enum UnboundCheckBoxFieldProps
	{
		/// <summary>
		/// Property indicating the state (Checked, Unchecked, Mixed) of heade check box if the Column's <see cref="Column.HeaderCheckBoxVisible"/> value is set to true.
		/// </summary>
		HeaderCheckBoxState = 6,
		/// <summary>
		/// Property indicating if the header check box is checked if the Column's <see cref="Column.HeaderCheckBoxVisible"/> value is set to true.
		/// </summary>
		HeaderChecked = 7,
		/// <summary>
		/// Property indicating how many un-bound CheckBoxField cells are checked
		/// </summary>
		CheckedCount = 8,
		/// <summary>
		/// Property indicating how many un-bound CheckBoxField cells are in a Mixed state
		/// </summary>
		PartialCount = 9,
		/// <summary>
		/// Property indicating how many unbound CheckBoxFields properties are defined.
		/// </summary>
		Count = 10
	}

	/// <summary>
	/// Represents the delegate that will be used for the <b>ItemCommand</b> event.
	/// </summary>
	[System.Web.AspNetHostingPermission(System.Security.Permissions.SecurityAction.Demand, Level = System.Web.AspNetHostingPermissionLevel.Minimal)]
	public delegate void ItemCommandEventHandler(object sender, HandleCommandEventArgs e);

	/// <summary>
	/// TextCasing used in SpecialValueList for UniqueValues.
	/// </summary>
	public enum UniqueValueCasing
	{
        /// <summary>
        /// All lowecase. Makes the whole value lowercase.
        /// </summary>
		Lower = 0,
        /// <summary>
        /// All upper. Makes the whole value UPPERCASE.
        /// </summary>
		Upper = 1,
        /// <summary>
        /// Camel casing will make the first letter in the string uppercase and all the rest of the letters in the string - lowercase.
        /// </summary>
		Camel = 2
	}

	// SummaryRow properties enum
	internal enum SummaryRowProps
	{
		/// <summary>
		/// Slot index for the z-index of the summary drop-down; the slots of this set start at
		/// zero.
		/// </summary>
		SummaryDropdownZIndex = 0,
		/// <summary>
		/// Number of slots in this set, one more than the highest index; a new slot goes before it
		/// and raises it.
		/// </summary>
		Count = 1
	}

    /// <summary>
    /// Visibility types for the tooltip of the DisplayCell with virtual scrolling.
    /// </summary>
    public enum Visibility
    {
        /// <summary>
        /// Tooltip will be visible when the mouse is hovered above the display cell.
        /// </summary>
        Visible = 0,
        /// <summary>
        /// Tooltip will not be visible when the mouse is hovered above the display cell.
        /// </summary>
        Hidden = 1
    }

    /// <summary>
    /// The data type codes of the grid's fields, as the client reads them: the numeric types are
    /// 1 to 11 and the date is 12.
    /// </summary>
    public enum WebDataGridTypes
    {
        String = 0,
        Int16 = 1,
        Int32 = 2,
        Int64 = 3,
        Byte = 4,
        SByte = 5,
        UInt16 = 6,
        UInt32 = 7,
        UInt64 = 8,
        Float = 9,
        Double = 10,
        Decimal = 11,
        DateTime = 12,
        Bool = 13,
        Char = 14,
        VariantBinary = 15,
        Group = 16
    }
}
