using System;
namespace Infragistics.Web.UI.ListControls 
{
    /// <summary>
    /// Delegate. This delegate is used for events that involve an item.
    /// </summary>
    public delegate void DropDownItemEventHandler(object sender, DropDownItemEventArgs e);

    /// <summary>
    /// Represents the method that will handle the<seealso cref="Infragistics.Web.UI.ListControls.WebDropDown.ValueChanged" /> event.
    /// </summary>
    public delegate void DropDownValueChangedEventHandler(object sender, DropDownValueChangedEventArgs e);

    /// <summary>
    /// Represents the method that will handle the <seealso cref="Infragistics.Web.UI.ListControls.WebDropDown.SelectionChanged" /> event.
    /// </summary>
    public delegate void DropDownSelectionChangedEventHandler(object sender, DropDownSelectionChangedEventArgs e);

    /// <summary>
    /// Represents the method that will handle the <seealso cref="Infragistics.Web.UI.ListControls.WebDropDown.ValueDoesNotExist" /> event.
    /// </summary>
    public delegate void DropDownValueDoesNotExistEventHandler( object sender, DropDownValueDoesNotExistEventArgs e );

    /// <summary>
    /// Represents the method that will handle the <seealso cref="Infragistics.Web.UI.ListControls.WebDropDown.AutoCompleteStart" /> event.
    /// </summary>
    public delegate void DropDownAutoCompleteStartEventHandler( object sender, DropDownAutoCompleteStartEventArgs e );

    /// <summary>
    /// Represents the method that will handle the <seealso cref="Infragistics.Web.UI.ListControls.WebDropDown.ItemsRequested" /> event.
    /// </summary>
    public delegate void DropDownItemsRequestedEventHandler( object sender, DropDownItemsRequestedEventArgs e );

	/// <summary>
	///  Represents the method that will handle the <seealso cref="Infragistics.Web.UI.ListControls.WebDropDown.ItemAdded" /> event.
	/// </summary>
	public delegate void DropDownItemAddedEventHandler( object sender, DropDownItemAddedEventArgs e );

	/// <summary>
	///  Represents the method that will handle the <seealso cref="Infragistics.Web.UI.ListControls.WebDropDown.ItemRemoved" /> event.
	/// </summary>
	public delegate void DropDownItemRemovedEventHandler( object sender, DropDownItemRemovedEventArgs e );

	/// <summary>
	///  Represents the method that will handle the <seealso cref="Infragistics.Web.UI.ListControls.WebDropDown.ItemInserted" /> event.
	/// </summary>
	public delegate void DropDownItemInsertedEventHandler( object sender, DropDownItemInsertedEventArgs e );

	/// <summary>
	///  Represents the method that will handle the <seealso cref="Infragistics.Web.UI.ListControls.WebDropDown.ItemDataBound" /> event.
	/// </summary>
	public delegate void DropDownItemBoundEventHandler( object sender, DropDownItemBoundEventArgs e );

	/// <summary>
	///  Represents the method that will handle the <seealso cref="Infragistics.Web.UI.ListControls.WebDropDown.DataBound" /> event.
	/// </summary>
	public delegate void DropDownItemsBoundEventHandler( object sender, DropDownItemsBoundEventArgs e );
}
