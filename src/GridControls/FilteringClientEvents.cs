/*
 * Declares the seven client-side event handler settings of the grid's filtering behavior as string
 * properties, each stored through the base class's GetProperty and SetProperty under a numeric ID
 * from 7 to 13. The constructor registers the event names with the base, then keeps the filtering
 * object, which PostBackAction reads to choose between an asynchronous and a full postback for the
 * DataFiltering event. Two small argument classes carry the ColumnFilters of a filtering
 * operation, and FilteringEventArgs adds a writable Cancel flag that FilteredEventArgs lacks.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Client-side events of the grid's filtering behavior.
	/// </summary>
	public class FilteringClientEvents : EditableClientEvents
	{
		

		#region Members

		/// <summary>
		/// The local event IDs run without gaps from 7 through 13, and each property below passes
		/// exactly one of them to GetProperty and SetProperty, so two events must never share an
		/// ID.
		/// </summary>
		private const int DataFilteringID = 7;
		private const int DataFilteredID = 8;
		private const int ColumnFilterAddedID = 9;
		private const int FilterDropdownDisplayingID = 10;
		private const int FilterDropdownDisplayedID = 11;
		private const int FilterDropdownHidingID = 12;
		private const int FilterDropdownHiddenID = 13;
		/// <summary>
		/// Seven is the count of local IDs (13 - 7 + 1) and also the length of _namesLocal.
		/// </summary>
		private const int NumberOfPropertiesLocal = 7;

		/// <summary>
		/// Hides the base constant with the new modifier; 14 is one past the highest local ID, 13,
		/// so any added event would need ID 14 and this value raised to 15.
		/// </summary>
		protected new const int NumberOfProperties = 14;

		/// <summary>
		/// The names are listed in the same order as the ID constants, DataFiltering for 7 through
		/// FilterDropdownHidden for 13; keep both in step when adding or reordering an event. The
		/// array is static and shared by every instance.
		/// </summary>
		private static string[] _namesLocal = new string[] { "DataFiltering", "DataFiltered", "ColumnFilterAdded", "FilterDropdownDisplaying", "FilterDropdownDisplayed", "FilterDropdownHiding", "FilterDropdownHidden" };
		/// <summary>
		/// Set only in the constructor and read only through the Filtering property by
		/// PostBackAction.
		/// </summary>
		private Filtering _gridFiltering;

		#endregion

		#region Properties

		/// <summary>
		/// Private accessor used to reach the owning grid's EnableAjax setting.
		/// </summary>
		private Filtering Filtering
		{
			get { return _gridFiltering; }
		}

		#endregion

		#region Construction
		/// <summary>
		/// Constructor
		/// </summary>
		public FilteringClientEvents(WebDataGrid owner, Filtering gridFiltering, bool trackViewState) : base(owner, trackViewState)
		{
			// Runs after the base constructor has finished, so the base is already set up to
			// receive the local names.
			AddNames(_namesLocal);
			// If null is passed here, PostBackAction throws a NullReferenceException when it is
			// asked about the DataFiltering ID, because it dereferences Filtering.Grid; the other
			// IDs never touch this field.
			_gridFiltering = gridFiltering;
			
		}

		#endregion

		#region Public properties


		/// <summary>
		/// Gets or sets the event to be called before the data filtering occurs, thus enabling the developer to override the  
		/// default filtering behavior and provide a custom mechanism for filtering.
		/// </summary>
		[
		ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.CancelApplyFiltersEventArgs"),
		NotifyParentProperty(true),
		SwitchToDesignView(true),
		DefaultValue(""),
		Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor)),
		LocalizedDescription("LD_CV_DataFiltering")]
		public string DataFiltering
		{
			// Like every event property here, it is a thin wrapper whose value lives in the base
			// class's store under its ID rather than in a field of this class; the DefaultValue
			// attribute of "" tells the designer what counts as unset.
			get
			{
				return GetProperty(DataFilteringID);
			}
			set
			{
				SetProperty(DataFilteringID, value);
			}
		}

		/// <summary>
		/// Gets or sets the event to be called after the grid is filtered.
		/// </summary>
		[
		ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.DataFilteredArgs"),
		NotifyParentProperty(true),
		SwitchToDesignView(true),
		DefaultValue(""),
		Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor)),
		LocalizedDescription("LD_CV_DataFiltered")]
		public string DataFiltered
		{
			get
			{
				return GetProperty(DataFilteredID);
			}
			set
			{
				SetProperty(DataFilteredID, value);
			}
		}

		/// <summary>
		/// Gets or sets the event to be fired when a column is added to the filter.
		/// </summary>
		[
		ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.ColumnFilterAddedArgs"),
		NotifyParentProperty(true),
		SwitchToDesignView(true),
		DefaultValue(""),
		Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor)),
		LocalizedDescription("LD_CV_ColumnFilterAdded")]
		public string ColumnFilterAdded
		{
			get
			{
				return GetProperty(ColumnFilterAddedID);
			}
			set
			{
				SetProperty(ColumnFilterAddedID, value);
			}
		}

		/// <summary>
		/// Gets or sets the filter dropdown is displaying.
		/// </summary>
		/// <remarks>This event can be canceled.</remarks>
		[
		ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.CancelDropDownEventArgs"),
		NotifyParentProperty(true),
		SwitchToDesignView(true),
		DefaultValue(""),
		Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor)),
		LocalizedDescription("LD_CV_FilterDropdownDisplaying")]
		public string FilterDropdownDisplaying
		{
			get
			{
				return GetProperty(FilterDropdownDisplayingID);
			}
			set
			{
				SetProperty(FilterDropdownDisplayingID, value);
			}
		}

		/// <summary>
		/// Gets or sets the filter dropdown is displayed.
		/// </summary>
		[
		ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.DropDownEventArgs"),
		NotifyParentProperty(true),
		SwitchToDesignView(true),
		DefaultValue(""),
		Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor)),
		LocalizedDescription("LD_CV_FilterDropdownDisplayed")]
		public string FilterDropdownDisplayed
		{
			get
			{
				return GetProperty(FilterDropdownDisplayedID);
			}
			set
			{
				SetProperty(FilterDropdownDisplayedID, value);
			}
		}

		/// <summary>
		/// Gets or sets the filter dropdown is hiding.
		/// </summary>
		/// <remarks>This event can be canceled.</remarks>
		[
		ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.CancelDropDownEventArgs"),
		NotifyParentProperty(true),
		SwitchToDesignView(true),
		DefaultValue(""),
		Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor)),
		LocalizedDescription("LD_CV_FilterDropdownHiding")]
		public string FilterDropdownHiding
		{
			get
			{
				return GetProperty(FilterDropdownHidingID);
			}
			set
			{
				SetProperty(FilterDropdownHidingID, value);
			}
		}

		/// <summary>
		/// Gets or sets the filter dropdown is hidden.
		/// </summary>
		[
		ClientSideEventArguments("sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.DropDownEventArgs"),
		NotifyParentProperty(true),
		SwitchToDesignView(true),
		DefaultValue(""),
		Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor)),
		LocalizedDescription("LD_CV_FilterDropdownHidden")]
		public string FilterDropdownHidden
		{
			get
			{
				return GetProperty(FilterDropdownHiddenID);
			}
			set
			{
				SetProperty(FilterDropdownHiddenID, value);
			}
		}

		#endregion

		#region Protected methods

		/// <summary>
		/// Overrides the postback choice for DataFiltering only; every other index, local or
		/// inherited, is answered by the base class.
		/// </summary>
		protected override AutoPostBackFlag PostBackAction(int indexOfClientEventName)
		{
			if (indexOfClientEventName == DataFilteringID)
			{
				// The grid's EnableAjax is read on each call, not cached, so a change to it
				// affects the next answer: with EnableAjax true, DataFiltering gets
				// AutoPostBackFlag.Async, and with false it gets AutoPostBackFlag.On.
				return (Filtering.Grid.EnableAjax
						? AutoPostBackFlag.Async
						: AutoPostBackFlag.On);
			}
			else
				return base.PostBackAction(indexOfClientEventName);
		}

		#endregion
	}

	/// <summary>
	/// Carries the column filters to a server-side handler and lets that handler set Cancel.
	/// </summary>
	public class FilteringEventArgs : EventArgs
	{
		#region Members

		private ColumnFilters _columnFilters;
		/// <summary>
		/// Starts as false, the default for bool, and changes only when a handler assigns Cancel.
		/// </summary>
		private bool _cancel;

		#endregion

		#region Construction

		/// <summary>
		/// The constructor keeps the reference it is given as-is, and the ColumnFilters getter
		/// returns that same reference.
		/// </summary>
		public FilteringEventArgs(ColumnFilters columnFilters)
		{
			_columnFilters = columnFilters;
		}

		#endregion

		#region Properties

		public ColumnFilters ColumnFilters
		{
			get { return _columnFilters; }
		}

		public bool Cancel
		{
			get { return _cancel; }
			set { _cancel = value; }
		}

		#endregion
	}

	/// <summary>
	/// Unlike FilteringEventArgs it has no Cancel flag, so a handler can read the filters but
	/// cannot veto anything through this object.
	/// </summary>
	public class FilteredEventArgs : EventArgs
	{
		#region Members

		private ColumnFilters _columnFilters;

		#endregion

		#region Construction

		public FilteredEventArgs(ColumnFilters columnFilters)
		{
			_columnFilters = columnFilters;
		}

		#endregion

		#region Properties

		public ColumnFilters ColumnFilters
		{
			get { return _columnFilters; }
		}

		#endregion
	}
}
