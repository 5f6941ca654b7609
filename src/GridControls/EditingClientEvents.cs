/*
 * Holds the client-side handler settings for the grid's editing events and decides which of those
 * events force a postback. Each event property reads and writes one numbered slot through
 * GetProperty and SetProperty, using IDs 3 to 12. The constructor registers the matching event
 * names with the base class. PostBackAction is asked about one event at a time. The three
 * data-changing "before" events post back whenever the grid's editing behavior is not in batch
 * mode, and every other case falls through to the base class's rule.
 */
using System;
using System.ComponentModel;

using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Client object that exposes the client events of the Editing behavior.
	/// </summary>
	public class EditingClientEvents : BehaviorClientEventsBase
	{
		#region Class dependent member variables

		/// <summary>
		/// Local slot IDs start at 3, above three lower slots. That is why NumberOfPropertiesLocal
		/// is 10 while NumberOfProperties is 13.
		/// </summary>
		private const int RowUpdatingID = 3;
		private const int RowUpdatedID = 4;
		private const int RowsDeletingID = 5;
		private const int RowDeletedID = 6;
		private const int RowAddingID = 7;
		private const int RowAddedID = 8;
		private const int CellValueChangingID = 9;
		private const int CellValueChangedID = 10;
		private const int BatchUpdateUndoingID = 11;
		private const int BatchUpdateUndoneID = 12;
		private const int NumberOfPropertiesLocal = 10;
		/// <summary>
		/// 13 counts slots 0 through 12, so it has to move in step with the highest ID above if an
		/// event is added.
		/// </summary>
		protected const int NumberOfProperties = 13;

		/// <summary>
		/// Listed in the same order as IDs 3 to 12: the first name goes with RowUpdatingID (3) and
		/// the last with BatchUpdateUndoneID (12). Keep both lists in that order when adding an
		/// event.
		/// </summary>
		private static string[] _namesLocal = new string[]
		{
			"RowUpdating"
			, "RowUpdated"
			, "RowsDeleting"
			, "RowsDeleted"
			, "RowAdding"
			, "RowAdded"
			, "CellValueChanging"
			, "CellValueChanged"
			, "BatchUpdateUndoing"
			, "BatchUpdateUndone"
		};
		#endregion // Class dependent member variables

		#region Constructor
		/// <summary>
		/// The base constructor runs first with the owner and view-state flag, then the ten local
		/// names are added to the base's name list.
		/// </summary>
		public EditingClientEvents(WebDataGrid owner, bool trackViewState)
			: base(owner, trackViewState)
		{
			AddNames(_namesLocal);
		}
		#endregion // Constructor

		/// <summary>
		/// Typed view of Owner. The getter yields null when the owner is not a WebDataGrid, because
		/// of the soft cast. The setter replaces the owner outright.
		/// </summary>
		internal WebDataGrid Grid
		{
			get
			{
				return Owner as WebDataGrid;
			}
			set
			{
				Owner = value;
			}
		}

		/// <summary>
		/// Finds the grid behavior that implements IEditingBehavior. It returns null only when
		/// there is no owner. Otherwise it casts Owner directly to WebDataGrid, unlike the soft
		/// cast in Grid.
		/// </summary>
		private IEditingBehavior Editing
		{
			get
			{
				if (Owner == null)
					return null;

				return ((WebDataGrid)Owner).Behaviors.GetBehaviorByInterface<IEditingBehavior>();
			}
		}

		#region Event properties

		/// <summary>
		/// The RowUpdating client event.
		/// </summary>
		[ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.CancelUpdateRowEventArgs" })]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[SwitchToDesignView(true)]
		[LocalizedDescription("LD_CV_RowUpdating")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string RowUpdating
		{
			// Reads the handler text stored in slot 3. The empty string is the declared default,
			// meaning no handler is set.
			get
			{
				return this.GetProperty(RowUpdatingID);
			}
			set
			{
				this.SetProperty(RowUpdatingID, value);
			}
		}

		/// <summary>
		/// The RowUpdated client event.
		/// </summary>
		[ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.RowUpdatedEventArgs" })]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[SwitchToDesignView(true)]
		[LocalizedDescription("LD_CV_RowUpdated")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string RowUpdated
		{
			get
			{
				return this.GetProperty(RowUpdatedID);
			}
			set
			{
				this.SetProperty(RowUpdatedID, value);
			}
		}

		/// <summary>
		/// The RowsDeleting client event.
		/// </summary>
		[ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.CancelRowsDeletingEventArgs" })]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[SwitchToDesignView(true)]
		[LocalizedDescription("LD_CV_RowsDeleting")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string RowsDeleting
		{
			get
			{
				// Slot 5, one of the three events that PostBackAction treats as a data change.
				return this.GetProperty(RowsDeletingID);
			}
			set
			{
				this.SetProperty(RowsDeletingID, value);
			}
		}

		/// <summary>
		/// The RowDeleted client event.
		/// </summary>
		[ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.RowsDeletedEventArgs" })]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[SwitchToDesignView(true)]
		[LocalizedDescription("LD_CV_RowDeleted")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string RowDeleted
		{
			// Slot 6 goes with the "RowsDeleted" entry of _namesLocal, though this property is
			// named RowDeleted.
			get
			{
				return this.GetProperty(RowDeletedID);
			}
			set
			{
				this.SetProperty(RowDeletedID, value);
			}
		}

		/// <summary>
		/// The RowAdding client event.
		/// </summary>
		[ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.CancelAddRowEventArgs" })]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[SwitchToDesignView(true)]
		[LocalizedDescription("LD_CV_RowAdding")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string RowAdding
		{
			get
			{
				// Slot 7, the third event that PostBackAction treats as a data change.
				return this.GetProperty(RowAddingID);
			}
			set
			{
				this.SetProperty(RowAddingID, value);
			}
		}

		/// <summary>
		/// The RowAdded client event.
		/// </summary>
		[ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.RowAddedEventArgs" })]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[SwitchToDesignView(true)]
		[LocalizedDescription("LD_CV_RowAdded")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string RowAdded
		{
			get
			{
				return this.GetProperty(RowAddedID);
			}
			set
			{
				this.SetProperty(RowAddedID, value);
			}
		}

		/// <summary>
		/// The CellValueChanging client event.
		/// </summary>
		[ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.CancelCellValueChangeEventArgs" })]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[SwitchToDesignView(true)]
		[LocalizedDescription("LD_CV_CellValueChanging")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string CellValueChanging
		{
			get
			{
				// Slot 9 is not among PostBackAction's data-change events, so whether it posts
				// back is left to the base class.
				return this.GetProperty(CellValueChangingID);
			}
			set
			{
				this.SetProperty(CellValueChangingID, value);
			}
		}

		/// <summary>
		/// The CellValueChanged client event.
		/// </summary>
		[ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.CellValueChangedEventArgs" })]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[SwitchToDesignView(true)]
		[LocalizedDescription("LD_CV_CellValueChanged")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string CellValueChanged
		{
			get
			{
				return this.GetProperty(CellValueChangedID);
			}
			set
			{
				this.SetProperty(CellValueChangedID, value);
			}
		}

		/// <summary>
		/// The BatchUpdateUndoing client event.
		/// </summary>
		[ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.BatchUpdateUndoingEventArgsEventArgs" })]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[SwitchToDesignView(true)]
		[LocalizedDescription("LD_CV_BatchUpdateUndoing")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string BatchUpdateUndoing
		{
			get
			{
				// Slot 11. Like the other batch-undo and "after" events, its postback behavior
				// comes from the base class.
				return this.GetProperty(BatchUpdateUndoingID);
			}
			set
			{
				this.SetProperty(BatchUpdateUndoingID, value);
			}
		}

		/// <summary>
		/// The BatchUpdateUndone client event.
		/// </summary>
		[ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.BatchUpdateUndoneEventArgs" })]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[SwitchToDesignView(true)]
		[LocalizedDescription("LD_CV_BatchUpdateUndone")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string BatchUpdateUndone
		{
			get
			{
				return this.GetProperty(BatchUpdateUndoneID);
			}
			set
			{
				this.SetProperty(BatchUpdateUndoneID, value);
			}
		}
		#endregion // Event properties

		/// <summary>
		/// The argument is compared against the slot ID constants. Example: for RowAdding (7) with
		/// BatchUpdating false, the result is Async when EnableAjax is true and On when it is
		/// false. With BatchUpdating true, or for CellValueChanged (10), the base class decides.
		/// </summary>
		protected override AutoPostBackFlag PostBackAction(int indexOfClientEventName)
		{
			// Only RowUpdating, RowsDeleting and RowAdding count. Their "after" partners and the
			// cell and batch-undo events do not.
			bool isDataChange = indexOfClientEventName == RowUpdatingID
				|| indexOfClientEventName == RowsDeletingID
				|| indexOfClientEventName == RowAddingID;

			// BatchUpdating true skips the forced postback so the base rule applies.
			// Grid.EnableAjax picks Async over On.
			if (isDataChange && !Editing.BatchUpdating)
				return Grid.EnableAjax ? AutoPostBackFlag.Async : AutoPostBackFlag.On;

			return base.PostBackAction(indexOfClientEventName);
		}
	}
}
