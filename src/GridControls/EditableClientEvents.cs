using System;
using System.ComponentModel;

namespace Infragistics.Web.UI.GridControls
{
	#region EditableClientEvents
	/// <summary>
	/// A helper object for the client-side events that are available for an editable <see cref="GridBehavior"/>.
	/// </summary>
	/// <seealso cref="BehaviorClientEventsBase"/>
	/// <seealso cref="GridClientEvents"/>
	public class EditableClientEvents : BehaviorClientEventsBase
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="EditableClientEvents"/> class.
		/// </summary>
		/// <param name="owner">The parent object of the grid behavior client events.</param>
		/// <param name="trackViewState">Whether to track the changes made to this object.</param>
		public EditableClientEvents(Infragistics.Web.UI.GridControls.WebDataGrid owner, bool trackViewState) : base(owner, trackViewState)
		{
			// Adds the four edit mode names after the base event names.
			base.AddNames(_namesLocal);
		}
		#endregion Constructor

		// constant defining positions of item names in ClientEvents
		private const int EnteringEditModeID = 3;
		private const int EnteredEditModeID = 4;
		private const int ExitingEditModeID = 5;
		private const int ExitedEditModeID = 6;

		private static string[] _namesLocal = new string[] {
		"EnteringEditMode",
		"EnteredEditMode",
		"ExitingEditMode",
		"ExitedEditMode"
		};

		/// <summary>
		/// Defines the count of the local client side event names (not including these of the parent types).
		/// </summary>
		private const int NumberOfPropertiesLocal = 4;

		/// <summary>
		/// Contains the count of the client side event names (including these of the parent types).
		/// </summary>
		protected const int NumberOfProperties = 7;

		#region EnteringEditMode
		/// <summary>
		/// A string of JavaScript functions that are called when the grid is about to enter the edit mode for a cell.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Inside this event you can cancel the event, execute custom commands or check why EnteringEditMode event has been fired.
		/// This event is fired at the begining of the event bubbling, when grid is about to enter the edit mode for a cell.
		/// </p>
		/// </remarks>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments(new string[] {
        "sender", "Infragistics.Web.UI.WebDataGrid",
        "eventArgs", "Infragistics.Web.UI.CancelEditModeEventArgs"
        })]
		[LocalizedDescription("LD_CV_EnteringEditMode")]
		[NotifyParentProperty( true )]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.DefaultValue("")]
		public string EnteringEditMode
		{
			get
			{
                return this.GetProperty(EnteringEditModeID);
			}
			set
			{
				this.SetProperty(EnteringEditModeID, value);
			}
		}
		#endregion //EnteringEditMode	
    
		#region EnteredEditMode

		/// <summary>
		/// A string of JavaScript function names.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Occurs after the grid enters the edit mode for a cell.
		/// Inside this event you can execute custom commands or check why EnteredEditMode event has been fired.
		/// This event is fired at the end of the event bubbling, when grid has entered the edit mode for a cell.
		/// </p>
		/// </remarks>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments(new string[] {
        "sender", "Infragistics.Web.UI.WebDataGrid",
        "eventArgs", "Infragistics.Web.UI.EditModeEventArgs"
        })]
		[NotifyParentProperty( true )]
		[LocalizedDescription("LD_CV_EnteredEditMode")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.DefaultValue("")]
		public string EnteredEditMode
		{
			get
			{
                return this.GetProperty(EnteredEditModeID);
			}
			set
			{
				this.SetProperty(EnteredEditModeID, value);
			}
		}
		#endregion //EnteredEditMode	
    
		#region ExitingEditMode

		/// <summary>
		/// A string of JavaScript functions that are called when the grid is about to exit the edit mode for a cell that is in edit mode.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Inside this event you can cancel the event, execute custom commands or check why ExitingEditMode event has been fired.
		/// This event is fired at the begining of the event bubbling, when grid is about to exit the edit mode for a cell.
		/// </p>
		/// </remarks>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments(new string[] {
        "sender", "Infragistics.Web.UI.WebDataGrid",
        "eventArgs", "Infragistics.Web.UI.CancelEditModeEventArgs"
        })]
		[LocalizedDescription("LD_CV_ExitingEditMode")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[NotifyParentProperty( true )]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.DefaultValue("")]
		public string ExitingEditMode
		{
			get
			{
                return this.GetProperty(ExitingEditModeID);
			}
			set
			{
				this.SetProperty(ExitingEditModeID, value);
			}
		}
		#endregion //ExitingEditMode	
    
		#region ExitedEditMode

		/// <summary>
		/// A string of JavaScript function names.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Occurs after the grid exits the edit mode for a cell.
		/// Inside this event you can execute custom commands or check why ExitedEditMode event has been fired.
		/// This event is fired at the end of the event bubbling, when grid has exited the edit mode for a cell.
		/// </p>
		/// </remarks>
		[Infragistics.Web.UI.Framework.ClientSideEventArguments(new string[] {
        "sender", "Infragistics.Web.UI.WebDataGrid",
        "eventArgs", "Infragistics.Web.UI.EditModeEventArgs"
        })]
		[NotifyParentProperty( true )]
		[LocalizedDescription("LD_CV_ExitedEditMode")]
		[Infragistics.Web.UI.Framework.SwitchToDesignView(true)]
		[System.ComponentModel.Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.DefaultValue("")]
		public string ExitedEditMode
		{
			get
			{
                return this.GetProperty(ExitedEditModeID);
			}
			set
			{
				this.SetProperty(ExitedEditModeID, value);
			}
		}
		#endregion //ExitedEditMode	
    
		#region PostBackAction

		/// <summary>
		/// Overriden. Gets the <see cref="AutoPostBackFlag"/> that specifies whether calling the client side event with the specified <paramref name="indexOfClientEventName"/> causes a post-back.
		/// </summary>
		/// <param name="indexOfClientEventName">The index of the name of the property get the action for. If it is not performed in the client, the post-back occurs on any case.</param>
		/// <returns>If no post-back should occur returns false, otherwise returns true.</returns>
		protected override AutoPostBackFlag PostBackAction(int indexOfClientEventName)
		{
			// Keeps the base post-back behavior for every event, edit mode events included.
			return base.PostBackAction(indexOfClientEventName);
		}
		#endregion //PostBackAction
	}
	#endregion EditableClientEvents

}
