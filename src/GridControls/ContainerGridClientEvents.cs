using System;
using System.ComponentModel;

using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
    /// Names of the client-side functions that handle the events of the ContainerGrid.
    /// </summary>
	public class ContainerGridClientEvents: GridClientEvents
	{
        /// <summary>
        /// The IDs follow the indexes used by GridClientEvents. They must stay sequential and in
        /// the same order as _namesLocal.
        /// </summary>
        private const int PopulatingID = 20;
        private const int PopulatedID = 21;
        private const int RowExpandingID = 22;
        private const int RowExpandedID = 23;
        private const int RowCollapsingID = 24;
        private const int RowCollapsedID = 25;
        private const int GroupedRowExpandingID = 26;
        private const int GroupedRowExpandedID = 27;
        private const int GroupedRowCollapsingID = 28;
        private const int GroupedRowCollapsedID = 29;
        private const int GroupedColumnsChangingID = 30;
        private const int GroupedColumnsChangedID = 31;
		
		// local number of events, does not include the
		// events registered in parent class
		private const int NumberOfPropertiesLocal = 12;
		/// <summary>
		/// the number of properties (events) in this class
		/// </summary>
		protected new const int NumberOfProperties = GridClientEvents.NumberOfProperties + NumberOfPropertiesLocal;

		
		/// <summary>
		/// Creates the client events of a ContainerGrid.
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="trackViewState"></param>
		public ContainerGridClientEvents(ContainerGrid owner, bool trackViewState)
			: base(owner, trackViewState) 
		{
			// The local names are added after the parent's names, so their positions match the IDs
			// above.
			AddNames(_namesLocal);
		}

        /// <summary>
        /// Gets/Sets the name of the client-side function to be invoked
        /// when the Populating event occurs on the client.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The signature of the function is
        /// <b>function gridname_Populating( sender, eventArgs )</b> where <i>sender</i> 
        /// is a reference to the ContainerGrid object and the <i>eventArgs</i> 
        /// parameter is a reference to the 
        /// <see cref="CancelContainerGridRowEventArgs"/> object.
        /// </para>
        /// </remarks>
        [LocalizedDescription("LD_CV_WHDGEventsPopulating")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[SwitchToDesignView(true)]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.ContainerGrid", 
                                    "eventArgs", "Infragistics.Web.UI.CancelContainerGridRowEventArgs")]
		public string Populating
		{
			get
			{
				// The stored value is a client function name. An empty string means no handler.
				return GetProperty(PopulatingID);
			}
			set
			{
				SetProperty(PopulatingID, value);
			}
		}

        /// <summary>
        /// Gets/Sets the name of the client-side function to be invoked
        /// when the Populated event occurs on the client.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The signature of the function is
        /// <b>function gridname_Populated( sender, row )</b> where <i>sender</i> 
        /// is a reference to the ContainerGrid object and the <i>row</i> 
        /// parameter is a reference to the 
        /// <see cref="ContainerGridRow"/> object that represents the row that has been
        /// populated.
        /// </para>
        /// </remarks>
        [LocalizedDescription("LD_CV_WHDGEventsPopulated")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[SwitchToDesignView(true)]
		[ClientSideEventArguments("sender", "Infragistics.Web.UI.ContainerGrid",
									"row", "Infragistics.Web.UI.ContainerGridRow")]
		public string Populated
		{
			get
			{
				return GetProperty(PopulatedID);
			}
			set
			{
				SetProperty(PopulatedID, value);
			}
		}

        /// <summary>
        /// Gets/Sets the name of the client-side function to be invoked
        /// when the RowExpanding event occurs on the client.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The signature of the function is
        /// <b>function grid_RowExpanding( sender, eventArgs )</b> where <i>sender</i> 
        /// is a reference to the ContainerGrid object and the <i>eventArgs</i> 
        /// parameter is a reference to the 
        /// <see cref="CancelContainerGridRowEventArgs"/> object.
        /// </para>
        /// </remarks>
        [LocalizedDescription("LD_CV_WHDGEventsRowExpanding")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[SwitchToDesignView(true)]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.ContainerGrid", 
                                    "eventArgs", "Infragistics.Web.UI.CancelContainerGridRowEventArgs")]
		public string RowExpanding
		{
			get
			{
				return GetProperty(RowExpandingID);
			}
			set
			{
				SetProperty(RowExpandingID, value);
			}
		}

        /// <summary>
        /// Gets/Sets the name of the client-side function to be invoked
        /// when the RowExpanded event occurs on the client.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The signature of the function is
        /// <b>function grid_RowExpanded( sender, eventArgs )</b> where <i>sender</i> 
        /// is a reference to the ContainerGrid object and the <i>eventArgs</i> 
        /// parameter is a reference to the 
        /// <see cref="ContainerGridRowEventArgs"/> object.
        /// </para>
        /// </remarks>
        [LocalizedDescription("LD_CV_WHDGEventsRowExpanded")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[SwitchToDesignView(true)]
		[ClientSideEventArguments("sender", "Infragistics.Web.UI.ContainerGrid",
									"eventArgs", "Infragistics.Web.UI.ContainerGridRowEventArgs")]
		public string RowExpanded
		{
			get
			{
				return GetProperty(RowExpandedID);
			}
			set
			{
				SetProperty(RowExpandedID, value);
			}
		}

        /// <summary>
        /// Gets/Sets the name of the client-side function to be invoked
        /// when the RowCollapsing event occurs on the client.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The signature of the function is
        /// <b>function grid_RowCollapsing( sender, eventArgs )</b> where <i>sender</i> 
        /// is a reference to the ContainerGrid object and the <i>eventArgs</i> 
        /// parameter is a reference to the 
        /// <see cref="CancelContainerGridRowEventArgs"/> object.
        /// </para>
        /// </remarks>
        [LocalizedDescription("LD_CV_WHDGEventsRowCollapsing")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[SwitchToDesignView(true)]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.ContainerGrid", 
                                    "eventArgs", "Infragistics.Web.UI.CancelContainerGridRowEventArgs")]
		public string RowCollapsing
		{
			get
			{
				return GetProperty(RowCollapsingID);
			}
			set
			{
				SetProperty(RowCollapsingID, value);
			}
		}

        /// <summary>
        /// Gets/Sets the name of the client-side function to be invoked
        /// when the RowCollapsed event occurs on the client.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The signature of the function is
        /// <b>function gridname_RowCollapsed( sender, eventArgs )</b> where <i>sender</i> 
        /// is a reference to the ContainerGrid object and the <i>eventArgs</i> 
        /// parameter is a reference to the 
        /// <see cref="ContainerGridRowEventArgs"/> object.
        /// </para>
        /// </remarks>
        [LocalizedDescription("LD_CV_WHDGEventsRowCollapsed")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[SwitchToDesignView(true)]
		[ClientSideEventArguments("sender", "Infragistics.Web.UI.ContainerGrid",
									"eventArgs", "Infragistics.Web.UI.ContainerGridRowEventArgs")]
		public string RowCollapsed
		{
			get
			{
				return GetProperty(RowCollapsedID);
			}
			set
			{
				SetProperty(RowCollapsedID, value);
			}
		}

        /// <summary>
        /// Gets/Sets the name of the client-side function to be invoked
        /// when the GroupedRowExpanding event occurs on the client.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The signature of the function is
        /// <b>function gridname_GroupedRowExpanding( sender, eventArgs )</b> where <i>sender</i> 
        /// is a reference to the ContainerGrid object and the <i>eventArgs</i> 
        /// parameter is a reference to the 
        /// <see cref="CancelGroupedRowEventArgs"/> object.
        /// </para>
        /// </remarks>
        [LocalizedDescription("LD_CV_WHDGEventsGroupedRowExpanding")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[SwitchToDesignView(true)]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.ContainerGrid", 
                                    "eventArgs", "Infragistics.Web.UI.CancelGroupedRowEventArgs")]
		public string GroupedRowExpanding
		{
			get
			{
				return GetProperty(GroupedRowExpandingID);
			}
			set
			{
				SetProperty(GroupedRowExpandingID, value);
			}
		}

        
        /// <summary>
        /// Gets/Sets the name of the client-side function to be invoked
        /// when the GroupedRowExpanded event occurs on the client.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The signature of the function is
        /// <b>function grid_GroupedRowExpanded( sender, eventArgs )</b> where <i>sender</i> 
        /// is a reference to the ContainerGrid object and the <i>eventArgs</i> 
        /// parameter is a reference to the 
        /// <see cref="GroupedRowEventArgs"/> object.
        /// </para>
        /// </remarks>
        [LocalizedDescription("LD_CV_WHDGEventsGroupedRowExpanded")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[SwitchToDesignView(true)]
		[ClientSideEventArguments("sender", "Infragistics.Web.UI.ContainerGrid",
									"eventArgs", "Infragistics.Web.UI.GroupedRowEventArgs")]
		public string GroupedRowExpanded
		{
			get
			{
				return GetProperty(GroupedRowExpandedID);
			}
			set
			{
				SetProperty(GroupedRowExpandedID, value);
			}
		}

        /// <summary>
        /// Gets/Sets the name of the client-side function to be invoked
        /// when the GroupedRowCollapsing event occurs on the client.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The signature of the function is
        /// <b>function gridname_GroupedRowCollapsing( sender, eventArgs )</b> where <i>sender</i> 
        /// is a reference to the ContainerGrid object and the <i>eventArgs</i> 
        /// parameter is a reference to the 
        /// <see cref="CancelGroupedRowEventArgs"/> object.
        /// </para>
        /// </remarks>
        [LocalizedDescription("LD_CV_WHDGEventsGroupedRowCollapsing")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[SwitchToDesignView(true)]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.ContainerGrid", 
                                    "eventArgs", "Infragistics.Web.UI.CancelGroupedRowEventArgs")]
		public string GroupedRowCollapsing
		{
			get
			{
				return GetProperty(GroupedRowCollapsingID);
			}
			set
			{
				SetProperty(GroupedRowCollapsingID, value);
			}
		}

        
		/// <summary>
        /// Gets/Sets the name of the client-side function to be invoked
        /// when the GroupedRowCollapsed event occurs on the client.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The signature of the function is
        /// <b>function gridname_GroupedRowCollapsed( sender, eventArgs )</b> where <i>sender</i> 
        /// is a reference to the ContainerGrid object and the <i>eventArgs</i> 
        /// parameter is a reference to the 
        /// <see cref="GroupedRowEventArgs"/> object.
        /// </para>
        /// </remarks>
        [LocalizedDescription("LD_CV_WHDGEventsGroupedRowCollapsed")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[SwitchToDesignView(true)]
		[ClientSideEventArguments("sender", "Infragistics.Web.UI.ContainerGrid",
									"eventArgs", "Infragistics.Web.UI.GroupedRowEventArgs")]
		public string GroupedRowCollapsed
		{
			get
			{
				return GetProperty(GroupedRowCollapsedID);
			}
			set
			{
				SetProperty(GroupedRowCollapsedID, value);
			}
		}

        /// <summary>
        /// Gets/Sets the name of the client-side function to be invoked
        /// when the GroupedColumnsChanging event occurs on the client.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The signature of the function is
        /// <b>function gridname_GroupedColumnsChanging( sender, eventArgs )</b> where <i>sender</i> 
        /// is a reference to the ContainerGrid object and the <i>eventArgs</i> 
        /// parameter is a reference to the 
        /// <see cref="CancelGroupedColumnsEventArgs"/> object.
        /// </para>
        /// </remarks>
        [LocalizedDescription("LD_CV_WHDGEventsGroupedColumnsChanging")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[SwitchToDesignView(true)]
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.ContainerGrid", 
                                    "eventArgs", "Infragistics.Web.UI.CancelGroupedColumnsEventArgs")]
		public string GroupedColumnsChanging
		{
			get
			{
				return GetProperty(GroupedColumnsChangingID);
			}
			set
			{
				SetProperty(GroupedColumnsChangingID, value);
			}
		}

        /// <summary>
        /// Gets/Sets the name of the client-side function to be invoked
        /// when the GroupedColumnsChanged event occurs on the client.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The signature of the function is
        /// <b>function grid_GroupedColumnsChanged( sender, eventArgs )</b> where <i>sender</i> 
        /// is a reference to the ContainerGrid object and the <i>eventArgs</i> 
        /// parameter is a reference to the 
        /// <see cref="GroupedColumnsEventArgs"/> object.
        /// </para>
        /// </remarks>
        [LocalizedDescription("LD_CV_WHDGEventsGroupedColumnsChanged")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[SwitchToDesignView(true)]
		[ClientSideEventArguments("sender", "Infragistics.Web.UI.ContainerGrid",
									"eventArgs", "Infragistics.Web.UI.GroupedColumnsEventArgs")]
		public string GroupedColumnsChanged
		{
			get
			{
				return GetProperty(GroupedColumnsChangedID);
			}
			set
			{
				SetProperty(GroupedColumnsChangedID, value);
			}
		}

		/// <summary>
        /// Specifies whether an event should cause page to posted-back (submitted).
        /// </summary>
        /// <param name="indexOfClientEventName">The index of the client event name 
        /// property in question. All properties including those in parent classes 
        /// are indexed at the same level and increased sequentially. Therefore 
        /// only indexes from this class will be less than the NumberOfProperties 
        /// defined in the parent class.</param>
        protected override AutoPostBackFlag PostBackAction(int indexOfClientEventName)
        {
            // Populating triggers a postback only when the main grid has InitialDataBindDepth >=
            // 0. A depth of -1 leaves the decision to the base class.
            WebHierarchicalDataGrid grid = ((ContainerGrid)Owner).MainGrid;
            
            if(indexOfClientEventName == PopulatingID &&
                grid != null && grid.InitialDataBindDepth >= 0)
            {
                // With AJAX the postback is asynchronous. Otherwise the whole page posts back.
                if(grid.EnableAjax)
                    return AutoPostBackFlag.Async;

                return AutoPostBackFlag.On;
            }

            return base.PostBackAction(indexOfClientEventName);
		}

		/// <summary>
		/// Each position here matches an ID from 20 to 31 in order. Inserting a name without
		/// shifting the IDs would misalign the events.
		/// </summary>
		private static string[] _namesLocal = new string[] { 
            "Populating", "Populated",
            "RowExpanding", "RowExpanded", 
            "RowCollapsing", "RowCollapsed", 
            "GroupedRowExpanding", "GroupedRowExpanded", 
            "GroupedRowCollapsing", "GroupedRowCollapsed", 
            "GroupedColumnsChanging", "GroupedColumnsChanged"
            
        };
    }
}
