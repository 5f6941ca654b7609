/*
 * Holds the client-side script handler text for the month calendar's events, one string property
 * per event, each stored under a fixed integer ID through the base class's GetProperty and
 * SetProperty. The constructor registers sixteen event names with the base through AddNames. Their
 * order matches IDs 3 through 18, so the names array and the ID constants have to be kept in step.
 * PostBackAction ties two of these events, SelectionChanged and VisibleMonthChanged, to the owning
 * calendar's AutoPostBackFlags and reports Off for every other ID.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.EditorControls
{
    /// <summary>
    /// WebMonthCalendar ClientEvents collection.
    /// </summary>
    public class CalendarClientEvents : ClientEventsBase
    {
        #region Identifier

        /// <summary>
        /// Count of events declared here. It equals both the length of _namesLocal and the span of
        /// IDs 3 through 18 (18 - 3 + 1 = 16).
        /// </summary>
        private const int NumberOfPropertiesLocal = 16;
        /// <summary>
        /// IDs run without gaps from 3 to 18, and this class assigns none of 0 to 2. That matches
        /// the total of 3 + 16 = 19 given by NumberOfProperties below.
        /// </summary>
        private const int VisibleMonthChangingID = 3;
        private const int VisibleMonthChangedID = 4;
        private const int SelectionChangingID = 5;
        private const int SelectionChangedID = 6;
        private const int RenderDayID = 7;
        private const int MouseDownID = 8;
        private const int MouseOverID = 9;
        private const int MouseOutID = 10;
        private const int KeyDownID = 11;
        private const int FocusID = 12;
        private const int BlurID = 13;
        private const int ListOpeningID = 14;
        private const int ListOpenedID = 15;
        private const int ListClosingID = 16;
        private const int ListClosedID = 17;
        private const int ListAnimationStoppedID = 18;
		/// <summary>
		/// Event names in ID order: position 0 is VisibleMonthChanging (ID 3) and position 15 is
		/// ListAnimationStopped (ID 18). When an event is added, put its name here at the same
		/// position as its new ID constant.
		/// </summary>
		private static string[] _namesLocal = new string[] { "VisibleMonthChanging", "VisibleMonthChanged", "SelectionChanging", "SelectionChanged", "RenderDay", "MouseDown", "MouseOver", "MouseOut", "KeyDown", "Focus", "Blur", "ListOpening", "ListOpened", "ListClosing", "ListClosed", "ListAnimationStopped" };

        /// <summary>
        /// Number of Client Events.
        /// </summary>
        protected const int NumberOfProperties = 19;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
		protected internal CalendarClientEvents( WebMonthCalendar owner, bool trackViewState )
			: base( owner, trackViewState )
        {
            // Registers this class's sixteen names with the base collection during construction,
            // before any property on this instance can be read or written through GetProperty or
            // SetProperty.
            AddNames(_namesLocal );

        }

        #endregion //Constructor

        #region Public Properties
        /// <summary>
        /// Handler for the month-changing step. The getter and setter only forward to base storage
        /// under VisibleMonthChangingID (3). The empty-string default tells the designer that an
        /// empty value is the unset state and need not be serialized.
        /// </summary>
        [SwitchToDesignView(true)]
        [DefaultValue("")]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, " + AssemblyRef.DesignAssemblyRef, typeof(System.Drawing.Design.UITypeEditor))]
		[NotifyParentProperty( true )]
		[LocalizedDescription( "LD_CalendarClientEvents_VisibleMonthChanging" )]
		[ClientSideEventArguments( "sender", "Infragistics.Web.UI.WebMonthCalendar", "eventArgs", "Infragistics.Web.UI.VisibleMonthChangingEventArgs" )]
        public string VisibleMonthChanging
        {
            get
            {
                return GetProperty(VisibleMonthChangingID);
            }

            set
            {
                SetProperty(VisibleMonthChangingID, value);
            }
        }

        /// <summary>
        /// Handler after the visible month has changed, stored under ID 4. It is one of the two
        /// events whose postback setting PostBackAction reads from the calendar's
        /// AutoPostBackFlags.
        /// </summary>
        [DefaultValue("")]
        [SwitchToDesignView(true)]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, " + AssemblyRef.DesignAssemblyRef, typeof(System.Drawing.Design.UITypeEditor))]
		[NotifyParentProperty( true )]
		[LocalizedDescription( "LD_CalendarClientEvents_VisibleMonthChanged" )]
		[ClientSideEventArguments( "sender", "Infragistics.Web.UI.WebMonthCalendar", "eventArgs", "Infragistics.Web.UI.VisibleMonthChangedEventArgs" )]
        public string VisibleMonthChanged
        {
            get
            {
                return GetProperty(VisibleMonthChangedID);
            }

            set
            {
                SetProperty(VisibleMonthChangedID, value);
            }
        }

        /// <summary>
        /// Handler for the selection-changing step, stored under ID 5. Unlike SelectionChanged it
        /// has no postback mapping, so PostBackAction returns Off for it.
        /// </summary>
        [DefaultValue("")]
        [SwitchToDesignView(true)]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, " + AssemblyRef.DesignAssemblyRef, typeof(System.Drawing.Design.UITypeEditor))]
		[NotifyParentProperty( true )]
		[LocalizedDescription("LD_CalendarClientEvents_SelectionChanging")]
		[ClientSideEventArguments( "sender", "Infragistics.Web.UI.WebMonthCalendar", "eventArgs", "Infragistics.Web.UI.CalendarSelectionChangingEventArgs" )]
        public string SelectionChanging
        {
            get
            {
                return GetProperty(SelectionChangingID);
            }

            set
            {
                SetProperty(SelectionChangingID, value);
            }
        }

        /// <summary>
        /// Handler after the selection has changed, stored under ID 6. PostBackAction maps this ID
        /// to AutoPostBackFlags.SelectionChanged.
        /// </summary>
        [DefaultValue("")]
        [SwitchToDesignView(true)]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, " + AssemblyRef.DesignAssemblyRef, typeof(System.Drawing.Design.UITypeEditor))]
		[NotifyParentProperty( true )]
		[LocalizedDescription( "LD_CalendarClientEvents_SelectionChanged" )]
		[ClientSideEventArguments( "sender", "Infragistics.Web.UI.WebMonthCalendar", "eventArgs", "Infragistics.Web.UI.CalendarSelectionChangedEventArgs" )]
        public string SelectionChanged
        {
            get
            {
                return GetProperty(SelectionChangedID);
            }

            set
            {
                SetProperty(SelectionChangedID, value);
            }
        }

        /// <summary>
        /// The ClientSideEventArguments attribute gives this handler's script signature as a
        /// WebMonthCalendar sender and CalendarRenderDayEventArgs. The designer's
        /// ClientSideEventEditor can use that pair when building a handler.
        /// </summary>
        [DefaultValue("")]
        [SwitchToDesignView(true)]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, " + AssemblyRef.DesignAssemblyRef, typeof(System.Drawing.Design.UITypeEditor))]
		[NotifyParentProperty( true )]
		[LocalizedDescription( "LD_CalendarClientEvents_RenderDay" )]
		[ClientSideEventArguments( "sender", "Infragistics.Web.UI.WebMonthCalendar", "eventArgs", "Infragistics.Web.UI.CalendarRenderDayEventArgs" )]
        public string RenderDay
        {
            get
            {
                return GetProperty(RenderDayID);
            }

            set
            {
                SetProperty(RenderDayID, value);
            }
        }

        /// <summary>
        /// Focus and Blur declare the plain Infragistics.Web.UI.EventArgs type in their signature,
        /// while KeyDown and MouseDown below declare CancelEventArgs.
        /// </summary>
        [DefaultValue("")]
        [SwitchToDesignView(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, " + AssemblyRef.DesignAssemblyRef, typeof(System.Drawing.Design.UITypeEditor))]
		[NotifyParentProperty( true )]
		[LocalizedDescription( "LD_CalendarClientEvents_Focus" )]
		[ClientSideEventArguments( "sender", "Infragistics.Web.UI.WebMonthCalendar", "eventArgs", "Infragistics.Web.UI.EventArgs" )]
        public string Focus
        {
            get
            {
                return GetProperty(FocusID);
            }

            set
            {
                SetProperty(FocusID, value);
            }
        }

        /// <summary>
        /// Stored under BlurID (13); the property holds only the handler text that is kept in base
        /// storage.
        /// </summary>
        [DefaultValue("")]
        [SwitchToDesignView(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, " + AssemblyRef.DesignAssemblyRef, typeof(System.Drawing.Design.UITypeEditor))]
		[NotifyParentProperty( true )]
		[LocalizedDescription( "LD_CalendarClientEvents_Blur" )]
		[ClientSideEventArguments( "sender", "Infragistics.Web.UI.WebMonthCalendar", "eventArgs", "Infragistics.Web.UI.EventArgs" )]
        public string Blur
        {
            get
            {
                return GetProperty(BlurID);
            }

            set
            {
                SetProperty(BlurID, value);
            }
        }

        /// <summary>
        /// KeyDown and MouseDown are the only two events in this class whose declared script
        /// arguments are CancelEventArgs.
        /// </summary>
        [DefaultValue("")]
        [SwitchToDesignView(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, " + AssemblyRef.DesignAssemblyRef, typeof(System.Drawing.Design.UITypeEditor))]
		[NotifyParentProperty( true )]
		[LocalizedDescription( "LD_CalendarClientEvents_KeyDown" )]
		[ClientSideEventArguments( "sender", "Infragistics.Web.UI.WebMonthCalendar", "eventArgs", "Infragistics.Web.UI.CancelEventArgs" )]
        public string KeyDown
        {
            get
            {
                return GetProperty(KeyDownID);
            }

            set
            {
                SetProperty(KeyDownID, value);
            }
        }

        /// <summary>
        /// Property order in this region differs from ID order; for example, MouseDown is ID 8 but
        /// follows KeyDown, which is ID 11. Only the ID passed to GetProperty and SetProperty
        /// decides which slot a property uses.
        /// </summary>
        [DefaultValue("")]
        [SwitchToDesignView(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, " + AssemblyRef.DesignAssemblyRef, typeof(System.Drawing.Design.UITypeEditor))]
		[NotifyParentProperty( true )]
		[LocalizedDescription( "LD_CalendarClientEvents_MouseDown" )]
		[ClientSideEventArguments( "sender", "Infragistics.Web.UI.WebMonthCalendar", "eventArgs", "Infragistics.Web.UI.CancelEventArgs" )]
        public string MouseDown
        {
            get
            {
                return GetProperty(MouseDownID);
            }

            set
            {
                SetProperty(MouseDownID, value);
            }
        }

        /// <summary>
        /// Stored under MouseOverID (9) with plain EventArgs, like MouseOut below.
        /// </summary>
        [DefaultValue("")]
        [SwitchToDesignView(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, " + AssemblyRef.DesignAssemblyRef, typeof(System.Drawing.Design.UITypeEditor))]
		[NotifyParentProperty( true )]
		[LocalizedDescription( "LD_CalendarClientEvents_MouseOver" )]
		[ClientSideEventArguments( "sender", "Infragistics.Web.UI.WebMonthCalendar", "eventArgs", "Infragistics.Web.UI.EventArgs" )]
        public string MouseOver
        {
            get
            {
                return GetProperty(MouseOverID);
            }

            set
            {
                SetProperty(MouseOverID, value);
            }
        }

        [DefaultValue("")]
        [SwitchToDesignView(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, " + AssemblyRef.DesignAssemblyRef, typeof(System.Drawing.Design.UITypeEditor))]
		[NotifyParentProperty( true )]
		[LocalizedDescription( "LD_CalendarClientEvents_MouseOut" )]
		[ClientSideEventArguments( "sender", "Infragistics.Web.UI.WebMonthCalendar", "eventArgs", "Infragistics.Web.UI.EventArgs" )]
        public string MouseOut
        {
            get
            {
                return GetProperty(MouseOutID);
            }

            set
            {
                SetProperty(MouseOutID, value);
            }
        }

		/// <summary>
		/// The List events use IDs 14 to 18. Each declares its own argument type, except
		/// ListClosing and ListClosed, which share CalendarListCloseEventArgs.
		/// </summary>
		[DefaultValue("")]
		[SwitchToDesignView(true)]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, " + AssemblyRef.DesignAssemblyRef, typeof(System.Drawing.Design.UITypeEditor))]
		[NotifyParentProperty( true )]
		[LocalizedDescription( "LD_CalendarClientEvents_ListOpening" )]
		[ClientSideEventArguments( "sender", "Infragistics.Web.UI.WebMonthCalendar", "eventArgs", "Infragistics.Web.UI.CalendarListOpeningEventArgs" )]
		public string ListOpening
		{
			get
			{
				return GetProperty( ListOpeningID );
			}

			set
			{
				SetProperty( ListOpeningID, value );
			}
		}

		[DefaultValue("")]
		[SwitchToDesignView(true)]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, " + AssemblyRef.DesignAssemblyRef, typeof(System.Drawing.Design.UITypeEditor))]
		[NotifyParentProperty( true )]
		[LocalizedDescription( "LD_CalendarClientEvents_ListOpened" )]
		[ClientSideEventArguments( "sender", "Infragistics.Web.UI.WebMonthCalendar", "eventArgs", "Infragistics.Web.UI.CalendarListOpenedEventArgs" )]
		public string ListOpened
		{
			get
			{
				return GetProperty( ListOpenedID );
			}

			set
			{
				SetProperty( ListOpenedID, value );
			}
		}

		[DefaultValue("")]
		[SwitchToDesignView(true)]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, " + AssemblyRef.DesignAssemblyRef, typeof(System.Drawing.Design.UITypeEditor))]
		[NotifyParentProperty( true )]
		[LocalizedDescription( "LD_CalendarClientEvents_ListClosing" )]
		[ClientSideEventArguments( "sender", "Infragistics.Web.UI.WebMonthCalendar", "eventArgs", "Infragistics.Web.UI.CalendarListCloseEventArgs" )]
		public string ListClosing
		{
			get
			{
				return GetProperty( ListClosingID );
			}

			set
			{
				SetProperty( ListClosingID, value );
			}
		}

		[DefaultValue("")]
		[SwitchToDesignView(true)]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, " + AssemblyRef.DesignAssemblyRef, typeof(System.Drawing.Design.UITypeEditor))]
		[NotifyParentProperty( true )]
		[LocalizedDescription( "LD_CalendarClientEvents_ListClosed" )]
		[ClientSideEventArguments( "sender", "Infragistics.Web.UI.WebMonthCalendar", "eventArgs", "Infragistics.Web.UI.CalendarListCloseEventArgs" )]
		public string ListClosed
		{
			get
			{
				return GetProperty( ListClosedID );
			}

			set
			{
				SetProperty( ListClosedID, value );
			}
		}

		/// <summary>
		/// ListAnimationStopped takes the highest ID, 18, and is the last entry in _namesLocal.
		/// </summary>
		[DefaultValue("")]
		[SwitchToDesignView(true)]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, " + AssemblyRef.DesignAssemblyRef, typeof(System.Drawing.Design.UITypeEditor))]
		[NotifyParentProperty( true )]
		[LocalizedDescription( "LD_CalendarClientEvents_ListAnimationStopped" )]
		[ClientSideEventArguments( "sender", "Infragistics.Web.UI.WebMonthCalendar", "eventArgs", "Infragistics.Web.UI.CalendarListAnimationStoppedEventArgs" )]
		public string ListAnimationStopped
		{
			get
			{
				return GetProperty( ListAnimationStoppedID );
			}

			set
			{
				SetProperty( ListAnimationStoppedID, value );
			}
		}

        #endregion //Public Properties

        #region Private Methods

        /// <summary>
        /// Maps an event ID to its postback setting. The value is read from the owning calendar's
        /// AutoPostBackFlags on every call, so later changes to those flags are picked up without
        /// touching this collection. For example, 6 returns AutoPostBackFlags.SelectionChanged, 4
        /// returns AutoPostBackFlags.VisibleMonthChanged, and 5 (SelectionChanging) or any other
        /// value returns Off.
        /// </summary>
        protected override AutoPostBackFlag PostBackAction(int indexOfClientEventName)
        {
            if (indexOfClientEventName == SelectionChangedID)
            {
                // Casts Owner to WebMonthCalendar, the owner type this class's constructor
                // accepts.
                return ((WebMonthCalendar)Owner).AutoPostBackFlags.SelectionChanged;
            }
            if (indexOfClientEventName == VisibleMonthChangedID)
            {
                return ((WebMonthCalendar)Owner).AutoPostBackFlags.VisibleMonthChanged;
            }
            // Every ID without a mapping gets AutoPostBackFlag.Off, including the Changing
            // counterparts of the two mapped events.
            return AutoPostBackFlag.Off;
        }
        #endregion
    }
}
