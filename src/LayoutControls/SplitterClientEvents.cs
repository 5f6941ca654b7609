namespace Infragistics.Web.UI.LayoutControls
{
	#region using

	using System;
	using System.ComponentModel;
	using System.Web;
	using System.Web.UI;
	using Infragistics.Web.UI.Framework;

	#endregion

	/// <summary>
	/// A class keeping string values of all allowed client side events for WebSplitter. 
	/// </summary>
	[IncludeFrameworkIDinTypeConverter(TypeConverterIncludeFlag.WhenParentIdIsSet)]
	public class SplitterClientEvents : ClientEventsBase
	{
		#region Private consts
		/// <summary>
		/// IDs 3 to 16 continue after the slots used by the base class, and each ID minus 3 is the
		/// position of its name in _namesLocal, so an ID and its name must move together.
		/// </summary>
		private const int SplitterBarMouseDownID = 3;
		private const int SplitterBarMouseUpID = 4;
		private const int SplitterBarMouseOverID = 5;
		private const int SplitterBarMouseOutID = 6;
		private const int SplitterBarMovingID = 7;
		private const int SplitterBarPositionChangingID = 8;
		private const int SplitterBarPositionChangedID = 9;
		private const int CollapseButtonMouseOverID = 10;
		private const int CollapseButtonMouseOutID = 11;
		private const int CollapsingID = 12;
		private const int CollapsedID = 13;
		private const int ExpandingID = 14;
		private const int ExpandedID = 15;
		private const int LoadedID = 16;
		#endregion

		#region Constants
		
		/// <summary>
		/// Must equal the length of _namesLocal and the count of local IDs; adding an event means
		/// raising this, adding an ID and appending a name in the same position.
		/// </summary>
		private const int NumberOfPropertiesLocal = 14;
		/// <summary>
		/// The number of properties kept in the client event property bag
		/// of the SplitterClientEvents class.
		/// </summary>
		protected const int NumberOfProperties = ClientEventsBase.NumberOfProperties + NumberOfPropertiesLocal;

		/// <summary>
		/// Order matters: "SplitterBarMouseDown" sits at index 0 and pairs with ID 3, "Loaded" at
		/// index 13 pairs with ID 16.
		/// </summary>
		private static string[] _namesLocal = new string[NumberOfPropertiesLocal] 
		{ "SplitterBarMouseDown", "SplitterBarMouseUp",
		  "SplitterBarMouseOver", "SplitterBarMouseOut", "SplitterBarMoving",  
		  "SplitterBarPositionChanging", "SplitterBarPositionChanged", 
		  "CollapseButtonMouseOver", "CollapseButtonMouseOut",
		  "Collapsing", "Collapsed", "Expanding", "Expanded", "Loaded" };
		
		#endregion

		/// <summary>
		/// Filled lazily from the owning WebSplitter the first time AutoPostBackFlags is read, then
		/// reused.
		/// </summary>
		private SplitterAutoPostBackFlags _autoPostBack; 

		#region Constructor

		/// <summary>
		/// Constructs a new <see cref="SplitterClientEvents"/> instance.
		/// </summary>
		protected internal SplitterClientEvents(WebSplitter owner, bool trackViewState)
			: base(owner, trackViewState)
		{
			// Appends the local names after the base names so that the property bag indexes line
			// up with the IDs above.
			AddNames(_namesLocal);
		}

		#endregion
		 
		#region Properties
		/// <summary>
		/// Gets / sets the name of the JavaScript function that will be called when
		/// a mouse-down occurs on a WebSplitter splitter bar.
		/// </summary>
		[
		DefaultValue(""),
		NotifyParentProperty(true),
		LocalizedDescription("LD_SplitterClientEvents_P_SplitterBarMouseDown"),
		Editor("Infragistics.Web.UI.Design.ClientSideEventEditor," + AssemblyRef.IgDesign, typeof(System.Drawing.Design.UITypeEditor)),
		ClientSideEventArguments(new String[]{"sender", "Infragistics.Web.UI.WebSplitter", 
												    "eventArgs", "Infragistics.Web.UI.EventArgs"}),
		SwitchToDesignView(true)
		]
		public string SplitterBarMouseDown
		{
			// An unset handler reads back as the default empty string, which the designer treats
			// as no handler.
			get { return GetProperty(SplitterBarMouseDownID); }
			set { SetProperty(SplitterBarMouseDownID, value); }
		}

		/// <summary>
		/// Gets / sets the name of the JavaScript function that will be called when
		/// a mouse-up (pressed then un-pressed) occurs on a WebSplitter splitter bar.
		/// </summary>
		[
		DefaultValue(""),
		NotifyParentProperty(true),
		LocalizedDescription("LD_SplitterClientEvents_P_SplitterBarMouseUp"),
		Editor("Infragistics.Web.UI.Design.ClientSideEventEditor," + AssemblyRef.IgDesign, typeof(System.Drawing.Design.UITypeEditor)),
		ClientSideEventArguments(new String[]{"sender", "Infragistics.Web.UI.WebSplitter", 
												    "eventArgs", "Infragistics.Web.UI.EventArgs"}),
		SwitchToDesignView(true)
		]
		public string SplitterBarMouseUp
		{
			get { return GetProperty(SplitterBarMouseUpID); }
			set { SetProperty(SplitterBarMouseUpID, value); }
		}
		/// <summary>
		/// Gets / sets the name of the JavaScript function that will be called when a
		/// mouse cursor enters the area of a WebSplitter splitter bar.
		/// </summary>
		[
		DefaultValue(""),
		NotifyParentProperty(true),
		LocalizedDescription("LD_SplitterClientEvents_P_SplitterBarMouseOver"),
		Editor("Infragistics.Web.UI.Design.ClientSideEventEditor," + AssemblyRef.IgDesign, typeof(System.Drawing.Design.UITypeEditor)),
		ClientSideEventArguments(new String[]{"sender", "Infragistics.Web.UI.WebSplitter", 
												    "eventArgs", "Infragistics.Web.UI.EventArgs"}),
		SwitchToDesignView(true)
		]
		public string SplitterBarMouseOver
		{
			get { return GetProperty(SplitterBarMouseOverID); }
			set { SetProperty(SplitterBarMouseOverID, value); }
		}
		/// <summary>
		/// Gets / sets the name of the JavaScript function that will be called when
		/// a mouse cursor leaves the area of a WebSplitter splitter bar.
		/// </summary>
		[
		DefaultValue(""),
		NotifyParentProperty(true),
		LocalizedDescription("LD_SplitterClientEvents_P_SplitterBarMouseOut"),
		Editor("Infragistics.Web.UI.Design.ClientSideEventEditor," + AssemblyRef.IgDesign, typeof(System.Drawing.Design.UITypeEditor)),
		ClientSideEventArguments(new String[]{"sender", "Infragistics.Web.UI.WebSplitter", 
												    "eventArgs", "Infragistics.Web.UI.EventArgs"}),
		SwitchToDesignView(true)
		]
		public string SplitterBarMouseOut
		{
			get { return GetProperty(SplitterBarMouseOutID); }
			set { SetProperty(SplitterBarMouseOutID, value); }
		}
		/// <summary>
		/// Gets / sets the name of the JavaScript function that will be called when
		/// a splitter bar is being dragged.
		/// </summary>
		[
		DefaultValue(""),
		NotifyParentProperty(true),
		LocalizedDescription("LD_SplitterClientEvents_P_SplitterBarMoving"),
		Editor("Infragistics.Web.UI.Design.ClientSideEventEditor," + AssemblyRef.IgDesign, typeof(System.Drawing.Design.UITypeEditor)),
		ClientSideEventArguments(new String[]{"sender", "Infragistics.Web.UI.WebSplitter", 
												    "eventArgs", "Infragistics.Web.UI.SplitterBarPositionCancelEventArgs"}),
		SwitchToDesignView(true)
		]
		public string SplitterBarMoving
		{
			get { return GetProperty(SplitterBarMovingID); }
			set { SetProperty(SplitterBarMovingID, value); }
		}
		/// <summary>
		/// Gets / sets the name of the JavaScript function that will be called when
		/// a splitter bar was moved or is to be moved by a programmatic action.
		/// </summary>
		[
		DefaultValue(""),
		NotifyParentProperty(true),
		LocalizedDescription("LD_SplitterClientEvents_P_SplitterBarPositionChanging"),
		Editor("Infragistics.Web.UI.Design.ClientSideEventEditor," + AssemblyRef.IgDesign, typeof(System.Drawing.Design.UITypeEditor)),
		ClientSideEventArguments(new String[]{"sender", "Infragistics.Web.UI.WebSplitter", 
												    "eventArgs", "Infragistics.Web.UI.SplitterBarPositionCancelEventArgs"}),
		SwitchToDesignView(true)
		]
		public string SplitterBarPositionChanging
		{
			get { return GetProperty(SplitterBarPositionChangingID); }
			set { SetProperty(SplitterBarPositionChangingID, value); }
		}

		/// <summary>
		/// Gets / sets the name of the JavaScript function that will be called after a
		/// splitter bar was moved or programmatically set.
		/// </summary>
		[
		DefaultValue(""),
		NotifyParentProperty(true),
		LocalizedDescription("LD_SplitterClientEvents_P_SplitterBarPositionChanged"),
		Editor("Infragistics.Web.UI.Design.ClientSideEventEditor," + AssemblyRef.IgDesign, typeof(System.Drawing.Design.UITypeEditor)),
		ClientSideEventArguments(new String[]{"sender", "Infragistics.Web.UI.WebSplitter", 
												    "eventArgs", "Infragistics.Web.UI.SplitterBarPositionEventArgs"}),
		SwitchToDesignView(true)
		]
		public string SplitterBarPositionChanged
		{
			get { return GetProperty(SplitterBarPositionChangedID); }
			set { SetProperty(SplitterBarPositionChangedID, value); }
		}

		
		/// <summary>
		/// Gets / sets the name of the JavaScript function that will be called when a
		/// mouse cursor enters the area of the collapse button.
		/// </summary>
		[
		DefaultValue(""),
		NotifyParentProperty(true),
		LocalizedDescription("LD_SplitterClientEvents_P_CollapseButtonMouseOver"),
		Editor("Infragistics.Web.UI.Design.ClientSideEventEditor," + AssemblyRef.IgDesign, typeof(System.Drawing.Design.UITypeEditor)),
		ClientSideEventArguments(new String[]{"sender", "Infragistics.Web.UI.WebSplitter", 
												    "eventArgs", "Infragistics.Web.UI.EventArgs"}),
		SwitchToDesignView(true)
		]
		public string CollapseButtonMouseOver
		{
		get { return GetProperty(CollapseButtonMouseOverID); }
		set { SetProperty(CollapseButtonMouseOverID, value); }
		}
		/// <summary>
		/// Gets / sets the name of the JavaScript function that will be called when a
		/// mouse cursor leaves the area of the collapse button.
		/// </summary>
		[
		DefaultValue(""),
		NotifyParentProperty(true),
		LocalizedDescription("LD_SplitterClientEvents_P_CollapseButtonMouseOut"),
		Editor("Infragistics.Web.UI.Design.ClientSideEventEditor," + AssemblyRef.IgDesign, typeof(System.Drawing.Design.UITypeEditor)),
		ClientSideEventArguments(new String[]{"sender", "Infragistics.Web.UI.WebSplitter", 
												    "eventArgs", "Infragistics.Web.UI.EventArgs"}),
		SwitchToDesignView(true)
		]
		public string CollapseButtonMouseOut
		{
		get { return GetProperty(CollapseButtonMouseOutID); }
		set { SetProperty(CollapseButtonMouseOutID, value); }
		}

		/// <summary>
		/// Gets / sets the name of the JavaScript function that will be called before
		/// WebSplitter changes its appearance to the collapsed mode 
		/// </summary>
		[
		DefaultValue(""),
		NotifyParentProperty(true),
		LocalizedDescription("LD_SplitterClientEvents_P_Collapsing"),
		Editor("Infragistics.Web.UI.Design.ClientSideEventEditor," + AssemblyRef.IgDesign, typeof(System.Drawing.Design.UITypeEditor)),
		ClientSideEventArguments(new String[]{"sender", "Infragistics.Web.UI.WebSplitter", 
												    "eventArgs", "Infragistics.Web.UI.SplitterCollapsedStateCancelEventArgs"}),
		SwitchToDesignView(true)
		]
		public string Collapsing
		{
		get { return GetProperty(CollapsingID); }
		set { SetProperty(CollapsingID, value); }
		}
		/// <summary>
		/// Gets / sets the name of the JavaScript function that will be called after
		/// WebSplitter changes its appearance to the collapsed mode
		/// </summary>
		[
		DefaultValue(""),
		NotifyParentProperty(true),
		LocalizedDescription("LD_SplitterClientEvents_P_Collapsed"),
		Editor("Infragistics.Web.UI.Design.ClientSideEventEditor," + AssemblyRef.IgDesign, typeof(System.Drawing.Design.UITypeEditor)),
		ClientSideEventArguments(new String[]{"sender", "Infragistics.Web.UI.WebSplitter", 
												    "eventArgs", "Infragistics.Web.UI.SplitterCollapsedStateEventArgs"}),
		SwitchToDesignView(true)
		]
		public string Collapsed
		{
		get { return GetProperty(CollapsedID); }
		set { SetProperty(CollapsedID, value); }
		}
		/// <summary>
		/// Gets / sets the name of the JavaScript function that will be called before
		/// WebSplitter changes its appearance to its original mode
		/// </summary>
		[
		DefaultValue(""),
		NotifyParentProperty(true),
		LocalizedDescription("LD_SplitterClientEvents_P_Expanding"),
		Editor("Infragistics.Web.UI.Design.ClientSideEventEditor," + AssemblyRef.IgDesign, typeof(System.Drawing.Design.UITypeEditor)),
		ClientSideEventArguments(new String[]{"sender", "Infragistics.Web.UI.WebSplitter", 
												    "eventArgs", "Infragistics.Web.UI.SplitterCollapsedStateCancelEventArgs"}),
		SwitchToDesignView(true)
		]
		public string Expanding
		{
		get { return GetProperty(ExpandingID); }
		set { SetProperty(ExpandingID, value); }
		}
		/// <summary>
		/// Gets / sets the name of the JavaScript function that will be called after
		/// WebSplitter changes its appearance to its original mode
		/// </summary>
		[
		DefaultValue(""),
		NotifyParentProperty(true),
		LocalizedDescription("LD_SplitterClientEvents_P_Expanded"),
		Editor("Infragistics.Web.UI.Design.ClientSideEventEditor," + AssemblyRef.IgDesign, typeof(System.Drawing.Design.UITypeEditor)),
		ClientSideEventArguments(new String[]{"sender", "Infragistics.Web.UI.WebSplitter", 
												    "eventArgs", "Infragistics.Web.UI.SplitterCollapsedStateEventArgs"}),
		SwitchToDesignView(true)
		]
		public string Expanded
		{
		get { return GetProperty(ExpandedID); }
		set { SetProperty(ExpandedID, value); }
		}

		/// <summary>
		/// Gets / sets the name of the JavaScript function that will be called when 
		/// the WebSplitter has been loaded on the client and fully created.
		/// </summary>
		[
		DefaultValue(""),
		NotifyParentProperty(true),
		LocalizedDescription("LD_SplitterClientEvents_P_Loaded"),
		Editor("Infragistics.Web.UI.Design.ClientSideEventEditor," + AssemblyRef.IgDesign, typeof(System.Drawing.Design.UITypeEditor)),
		ClientSideEventArguments(new String[]{"sender", "Infragistics.Web.UI.WebSplitter", 
												    "eventArgs", "Infragistics.Web.UI.EventArgs"}),
		SwitchToDesignView(true)
		]
		public string Loaded
		{
		get { return GetProperty(LoadedID); }
		set { SetProperty(LoadedID, value); }
		}
		#endregion
		/// <summary>
		/// Gets (internal)the auto post-back flags.
		/// </summary>
		private SplitterAutoPostBackFlags AutoPostBackFlags
		{
			get
			{
				// The owner is read only on first access, so a WebSplitter must already be the
				// owner by the time postback flags are asked for; a non-WebSplitter owner fails
				// the cast here.
				if (_autoPostBack == null)
					_autoPostBack = ((WebSplitter)this.Owner).AutoPostBackFlags;

				// Later reads return the cached flags object rather than asking the owner again.
				return _autoPostBack;
			}
		}
		#region Methods
		/// <summary>
		/// Gets a flag representing the set to post back.
		/// </summary>
		/// <param name="indexOfClientEventName">The index of the client event.</param>
		protected override AutoPostBackFlag PostBackAction(int indexOfClientEventName)
		{
			// Only Collapsed, Expanded and SplitterBarPositionChanged can post back; every other
			// splitter event stays on the client.
			switch (indexOfClientEventName)
			{
				// The switch works on IDs, so it relies on the same numbering as the property
				// getters and setters.
				case CollapsedID:
					return AutoPostBackFlags.Collapsed;

				case ExpandedID:
					return AutoPostBackFlags.Expanded;

				case SplitterBarPositionChangedID:
					return AutoPostBackFlags.SplitterBarPositionChanged;

				// Mouse, drag, the cancelable "-ing" events and Loaded always map to Off here.
				default:
					return AutoPostBackFlag.Off;
			}
		}
		#endregion Methods

	}

	

}
