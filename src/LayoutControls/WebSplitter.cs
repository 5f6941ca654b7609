using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.Web.UI;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.Persistence;

namespace Infragistics.Web.UI.LayoutControls
{
	/// <summary>
	/// <see cref="WebSplitter"/> is a layout control that contains two or more panes that can be resized by the user using the splitter bars.
	/// </summary>
	[ToolboxBitmap(typeof(WebSplitter), "WebSplitter.png")]
	[ToolboxData("<{0}:WebSplitter runat=server Width=\"300px\" Height=\"200px\"><Panes><{0}:SplitterPane runat=\"server\"></{0}:SplitterPane><{0}:SplitterPane runat=\"server\"></{0}:SplitterPane></Panes></{0}:WebSplitter>")]
	[Designer("Infragistics.Web.UI.Design.SplitterDesigner,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
	[LicenseProvider(typeof(UltraLicenseProvider))]
	[UltraLicense("WebSplitter")]
	[ParseChildren(true)]
	[PersistChildren(false)]
	public class WebSplitter : LayoutControl
	{
		#region Constants
        /// <summary>
        /// Short keys identify each property in the control's persisted and client state; changing
        /// one breaks state written under the old key.
        /// </summary>
        const string OrientationID = "O";
        const string ResizeWithBrowserID = "W";
		const string UpdateChildControlsByAsyncPostBackID = "U";
		const string CssClassID = "CC";
        const string PaneCssClassID = "CP";
		const string SplitBarCssClassID = "CB";
		const string SplitBarHoverCssClassID = "CBH";
		const string SplitBarPressedCssClassID = "CBP";
		const string SplitBarShadowCssClassID = "CBS";
		const string SplitBarShadowLimitCssClassID = "CBL";
		const string CollapseSplitBarButtonCssClassID = "CBC";
		const string SplitBarThicknessCssClassID = "CBT";

		/// <summary>
		/// These names are the keys into the control's Events list for the server events, so an
		/// add, remove and raise must all use the same constant.
		/// </summary>
		internal const string ServerEvent_Collapsed = "Collapsed";
		internal const string ServerEvent_Expanded = "Expanded";
		internal const string ServerEvent_SplitterPaneSizeChanged = "SizeChanged";
		internal const string ServerEvent_SplitterBarPositionChanged = "BarPosition";
		#endregion Constants

		#region Member Fields

		/// <summary>
		/// Created lazily by the Panes getter, which also places a placeholder child control ahead
		/// of the panes.
		/// </summary>
		private SplitterPaneCollection _panes;

		private SplitterBar _splitterBar;
		private SplitterAutoPostBackFlags _autoPostBackFlags;

		/// <summary>
		/// Set during an asynchronous callback render when child controls are not refreshed by
		/// async postback; exposed through IsAsyncMode.
		/// </summary>
		private bool _async;
		internal bool _appStylist;
		#endregion Member Fields

        #region Properties

        /// <summary>
        /// Gets or sets orientation of the splitter. 
        /// </summary>
        /// <remarks>Panes are vertically stacked when orientation is set to <b>Horizontal</b> and panes are horizontally stacked when orientation is set to <b>Vertical.</b></remarks>
		[DefaultValue(System.Web.UI.WebControls.Orientation.Vertical)]	
		[LocalizedDescription("LD_WebSplitter_P_Orientation")]
		[LocalizedCategory("LC_Appearance")]
		public System.Web.UI.WebControls.Orientation Orientation
		{
			get
			{
				// Stored as an int, so the default passed here is the int form of Vertical to
				// match the DefaultValue attribute.
				return (System.Web.UI.WebControls.Orientation)this.RunBot.GetValue( OrientationID, (int)System.Web.UI.WebControls.Orientation.Vertical);
			}
			set
			{
				this.RunBot.SetValue( OrientationID, (int)value);
			}
		}

        /// <summary>
        /// Get or set whether child panes are resized with the browser window by the client-side code.
        /// </summary>
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(true)]	
		[LocalizedDescription("LD_WebSplitter_P_ResizeWithBrowser")]
		public bool ResizeWithBrowser
		{
			get
			{
				return this.RunBot.GetValue(ResizeWithBrowserID, true);
			}
			set
			{
				this.RunBot.SetValue( ResizeWithBrowserID, value);
			}
		}


		///<summary>
		///	Gets or sets whether the child control with templates are loaded asynchronously into the splitter pane.
		///</summary>
		///<remarks>
		///	<p class="body">By default child controls of the splitter pane are loaded in the background using asynchronous page postback. Any user defined control with template is instantiated as child controls inside the splitter pane at design time before user event, thus no need for a postback to be generated to instantiate the controls. Setting this property to false disables loading of the child controls asynchronously.</p>
		///</remarks>
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(true)]	
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public bool UpdateChildControlsByAsyncPostBack
		{
			get
			{
				return this.RunBot.GetValue(UpdateChildControlsByAsyncPostBackID, true);
			}
			set
			{
				this.RunBot.SetValue( UpdateChildControlsByAsyncPostBackID, value);
			}
		}

        /// <summary>
        /// Gets or set the CSS class of panes.
        /// </summary>
        /// <remarks>
        /// <p class="body">Multiple CSS classes can be specified in the property. Class names are space separated.</p>
        /// <p class="body">Assigning <see cref="PaneCssClass"/> sets the <see cref="Infragistics.Web.UI.LayoutControls.SplitterPane.CssClass"/> value of each pane in the WebSplitter instance.</p>
        /// <p class="body">The rendering of the panes is handled by the WebSplitter instance. This means that assigning <see cref="Infragistics.Web.UI.LayoutControls.SplitterPane.CssClass"/> to each pane manually will produce the same output to the browser as this property.</p>
        /// </remarks>
		[LocalizedDescription("LD_WebSplitter_P_PaneCssClass")]
		[DefaultValue("")]
		[LocalizedCategory("LC_Appearance")]
		public string PaneCssClass
		{
			get
			{
                return this.RunBot.GetValue(PaneCssClassID, string.Empty);
			}
			set
			{
				this.RunBot.SetValue( PaneCssClassID, value);
			}
		}

        /// <summary>
        /// Gets or sets whether the pane size changed event is fired while the pane is being resized or after the pane resizing has finished.
        /// </summary>
		[DefaultValue(false)]	
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_WebSplitter_P_DynamicResize")]
		public bool DynamicResize
		{
			get
			{
				// This property is stored under a numeric key rather than a string key like the
				// others; the default false must stay in line with the DefaultValue attribute.
				return this.RunBot.GetValue(1, false);
			}
			set
			{
				this.RunBot.SetValue(1, value);
			}
		}

		/// <summary>
		/// The accesskey property is not supported for the control. 
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override string AccessKey
		{
			get
			{
				return base.AccessKey;
			}
			set
			{
				base.AccessKey = value;
			}
		}

        /// <summary>
        /// Gets or set the CSS class of the control.
        /// </summary>
        /// <remarks>
        /// <p class="body">Multiple CSS classes can be specified in the property. Class names are space separated.</p>
        /// <p class="body">This property sets the class value of the HTML element which represents the widget container.</p>
        /// </remarks>
        /// <seealso cref="PaneCssClass"/>
        /// <seealso cref="SplitterBar.CssClass"/>
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue("")]
		[LocalizedDescription("LD_P_CssClass")]
		public string CssClass
		{
			get
			{
                return this.RunBot.GetValue(CssClassID, string.Empty);
			}
			set
			{
				this.RunBot.SetValue( CssClassID, value);
			}
		}

		/// <summary>
		/// Exposes client events for the WebSplitter.
		/// </summary>
		[LocalizedDescription("LD_P_ClientEvents")]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), LocalizedCategory("LC_Behavior")]
		public SplitterClientEvents ClientEvents
		{
			get
			{
				return (SplitterClientEvents)this.GetClientEventsObject();
			}
		}

		/// <summary>
		/// Exposes the customized creation for the ClientEvents object.
		/// </summary>
		/// <remarks>
		///		<p class="note">
		///			<b>Note:</b> This method is intended for framework level use, its signature may change in the future. 
		///		</p>
		/// </remarks>
		/// <returns>ClientEvents instance.</returns>
		protected override ClientEventsBase CreateClientEvents()
		{
			// Passing the current tracking state lets the events object begin recording changes at
			// once when it is created after view state tracking has started.
			return new SplitterClientEvents(this, this.IsTrackingViewState);
		}

        /// <summary>
        /// Allows to access properties of the splitter bar.
        /// </summary>
        [LocalizedDescription("LD_WebSplitter_P_SplitterBar")]
		[LocalizedCategory("LC_Appearance")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[NotifyParentProperty(true)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
        public SplitterBar SplitterBar
		{
			get
			{
				if (this._splitterBar == null)
				{
					// Created on first access with the current tracking state, so changes made
					// after TrackViewState are recorded in view state.
					this._splitterBar = new SplitterBar( this.IsTrackingViewState );
				}

				return this._splitterBar;
			}
		}

		/// <summary>
		/// Determines whether the <see cref="SplitterBar"/> property with all the subproperties is to be persisted during serialization.
		/// </summary>
		/// <returns>True if the SplitterBar differs from the default, otherwise false.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeSplitterBar()
		{
			// A bar that was never touched stays null and is treated as empty, so reading it here
			// does not create it.
			return this._splitterBar != null && !this._splitterBar.IsEmpty;
		}

		/// <summary>
		/// Resets the change splitterbar back to the default state.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetSplitterBar()
		{
			if ( this.ShouldSerializeSplitterBar() )
			{
				SplitterBar.Reset();
			}
		}

        /// <summary>
        /// Gets or sets which of the pane events are causing automatic postback.
        /// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[LocalizedDescription("LD_WebSplitter_P_AutoPostBackFlags")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[LocalizedCategory("LC_Behavior")]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		public SplitterAutoPostBackFlags AutoPostBackFlags
		{
			get
			{
				if (this._autoPostBackFlags == null)
				{
					// Same lazy creation as SplitterBar, so a flags object made late still tracks
					// changes when tracking is already on.
					this._autoPostBackFlags = new SplitterAutoPostBackFlags( this.IsTrackingViewState );
				}

				return this._autoPostBackFlags;
			}
		}


		/// <summary>
		/// Determines whether the the AutoPostBackFlags need to be serialized or not.
		/// </summary>
		/// <returns>True if the AutoPostBackFlags are not empty; otherwise false.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeAutoPostBackFlags()
		{
			return this._autoPostBackFlags != null && !this._autoPostBackFlags.IsEmpty;
		}

		/// <summary>
		/// Resets the AutoPostBackFlags.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetAutoPostBackFlags()
		{
			if (this.ShouldSerializeAutoPostBackFlags())
			{
				this.AutoPostBackFlags.Reset();
			}
		}

        /// <summary>
        /// A collection of child panes contained within the <see cref="WebSplitter"/>
        /// </summary>
		[LocalizedDescription("LD_WebSplitter_P_Panes")]
		[LocalizedCategory("LC_Behavior")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[Editor("Infragistics.Web.UI.Design.ItemCollectionTypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[PersistenceIgnore]
		public SplitterPaneCollection Panes
		{
			get
			{
				if (this._panes == null)
				{
					// A placeholder control is added to Controls before the collection is made and
					// handed to it as a reference, so the collection can position pane controls
					// relative to it.
					Control dummy = new Control();
					Controls.Add(dummy);
					// Goes through the virtual factory so a derived splitter can supply its own
					// collection type.
					this._panes = this.CreateLayoutPaneCollection();
					this._panes.InitializeReferences(this, dummy);
				}

				return this._panes;
			}
        }




		/// <summary>
		/// Determines whether the Panes need to be serialized or not.
		/// </summary>
		/// <returns>True if the Panes are populated; otherwise false.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializePanes()
		{
			// Reads the field rather than Panes so the check never creates the collection or adds
			// the placeholder control.
			return this._panes != null && this._panes.Count > 0;
		}

		/// <summary>
		/// Resets the Panes.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetPanes()
		{
			if (this.ShouldSerializePanes())
			{
				this.Panes.Clear();
			}
		}
        #endregion

        #region Base Class Overrides

        #region CreateLayoutPane

        /// <summary>
        /// Creates a new <see cref="LayoutPane"/> child object.
        /// </summary>
		protected internal override LayoutPane CreateLayoutPane()
		{
			return new SplitterPane();
		}

		#endregion //CreateLayoutPane

		#region CreateLayoutPaneCollection

		/// <summary>
		/// Create a new SplitterPaneCollection. This method is intended for the internal use.
		/// </summary>
		protected virtual SplitterPaneCollection CreateLayoutPaneCollection()
		{
			return new SplitterPaneCollection();
		}

		#endregion //CreateLayoutPaneCollection
        
        #region CreateRenderer

        /// <summary>
        /// Creates a new instance of the Renderer for the control. 
        /// </summary>
		protected override RendererBase CreateRenderer()
        {
			return new SplitterRenderer();
        }

        #endregion // CreateRenderer

        #region CreateRunBot
        /// <summary>
        /// Creates an instance of the bot objectfor the control. Used when generating the handlers for the properties.
        /// </summary>
		protected override RunBot CreateRunBot()
		{
            // The stylist flag is only honoured outside design mode and only when the attribute
            // has exactly that value.
            if ( !DesignMode && Attributes["_ig_stylist"] == "xx" )
                _appStylist = true;

            return new SplitterBot( this );
		}
        #endregion //CreateRunBot

		#region EnsureTemplates

		/// <summary>
		/// Causes the templates to be instantiated.
		/// </summary>
		public override void EnsureTemplates()
		{
			foreach (SplitterPane pane in this.Panes)
			{
				// A template is only instantiated once per pane; panes that already have one, or
				// have no template, are skipped.
				if (!pane.HasTemplate && pane.Template != null)
				{
					this.RunBot.InstantiateTemplate(pane, pane.Template);
				}
			}
		}

		#endregion //EnsureTemplates

        #region SaveAdditionalViewState
        /// <summary>
        /// When overriden in derived classes, it saves the added view state to an object.
        /// </summary>
        /// <returns>Object containing the additional view state information.</returns>
        protected override object SaveAdditionalViewState()
        {
			// Each part is saved only if it was ever created; parts never accessed stay null and
			// add no state.
			object panes = null;
			object splitterBar = null;
			object autopostbackflags = null;

			if (this._panes != null)
				panes = ((IStateManager)this._panes).SaveViewState();

			if (this._splitterBar != null)
				splitterBar = ((IStateManager)this._splitterBar).SaveViewState();

			if (this._autoPostBackFlags != null)
				autopostbackflags = ((IStateManager)this._autoPostBackFlags).SaveViewState();

			// Null is returned when nothing was saved, so an untouched control adds nothing to
			// view state.
			if (panes != null || splitterBar != null || autopostbackflags != null)

				return new object[] { panes, splitterBar, autopostbackflags };

			return null;
		}
        #endregion

        #region LoadAdditionalViewState

        /// <summary>
        /// When overriden in a derived class, it reloads any additional view state information.
        /// </summary>
        /// <param name="savedState">Object containing the additional view state information.</param>
        protected override void LoadAdditionalViewState(object savedState)
        {
			object[] states = savedState as object[];

			// State that is not a three-element array is ignored rather than failing the postback.
			if (states == null || states.Length < 3)
				return;

			if (states[0] != null)
				((IStateManager)this.Panes).LoadViewState(states[0]);

			if (states[1] != null)
				((IStateManager)this.SplitterBar).LoadViewState(states[1]);

			if (states[2] != null)
				((IStateManager)this.AutoPostBackFlags).LoadViewState(states[2]);
		}
        #endregion

        #region TrackViewState

        /// <summary>
        /// Sets the System.Web.UI.StateManager object to track changes.
        /// </summary>
        protected override void TrackViewState()
        {
            // The base tracking runs first, then each child part; the getters create any part not
            // yet made so later changes to it are tracked.
            base.TrackViewState();
            ((IStateManager)this.Panes).TrackViewState();
			((IStateManager)this.SplitterBar).TrackViewState();
			((IStateManager)this.AutoPostBackFlags).TrackViewState();
        }

        #endregion

        #endregion

		#region Events

		/// <summary>
		/// Fires when one of the WebSplitter panes is collapsed.
		/// </summary>
		[LocalizedDescription("LD_WebSplitter_E_Collapsed")]
        public event SplitterPaneCollapsedEventHandler Collapsed
		{
			add { base.Events.AddHandler(WebSplitter.ServerEvent_Collapsed, value); }
			remove { base.Events.RemoveHandler(WebSplitter.ServerEvent_Collapsed, value); }
		}

        /// <summary>
        /// Fires when one of the WebSplitter panes is expanded.
        /// </summary>
        [LocalizedDescription("LD_WebSplitter_E_Expanded")]
		public event SplitterPaneExpandedEventHandler Expanded
		{
			add { base.Events.AddHandler(WebSplitter.ServerEvent_Expanded, value); }
			remove { base.Events.RemoveHandler(WebSplitter.ServerEvent_Expanded, value); }
		}

        /// <summary>
        /// Fires when size of a pane is changed.
        /// </summary>
        [LocalizedDescription("LD_WebSplitter_E_SplitterPaneSizeChanged")]
		public event SplitterPaneSizeChangedEventHandler SplitterPaneSizeChanged
		{
			add { base.Events.AddHandler(WebSplitter.ServerEvent_SplitterPaneSizeChanged, value); }
			remove { base.Events.RemoveHandler(WebSplitter.ServerEvent_SplitterPaneSizeChanged, value); }
		}

        /// <summary>
        /// Fires when a position of a splitter bar is changed.
        /// </summary>
        [LocalizedDescription("LD_WebSplitter_E_SplitterBarPositionChanged")]
		public event SplitterBarPositionChangedEventHandler SplitterBarPositionChanged
		{
			add { base.Events.AddHandler(WebSplitter.ServerEvent_SplitterBarPositionChanged, value); }
			remove { base.Events.RemoveHandler(WebSplitter.ServerEvent_SplitterBarPositionChanged, value); }
		}

        #endregion

        #region Methods

        #region OnEvent

        /// <summary>
        /// <see cref="Collapsed"/>
        /// </summary>
        /// <param name="e"><see cref="SplitterPaneCollapsedEventArgs"/> object containing information about the event.</param>
        protected internal virtual void OnCollapsed(SplitterPaneCollapsedEventArgs e)
		{
			// The as cast yields null when no handler was added, so raising an event with no
			// subscribers does nothing.
			SplitterPaneCollapsedEventHandler handler = this.Events[WebSplitter.ServerEvent_Collapsed] as SplitterPaneCollapsedEventHandler;

			if (null != handler)
			{
				handler(this, e);
			}
		}

        /// <summary>
        /// <see cref="Expanded"/>
        /// </summary>
        /// <param name="e"><see cref="SplitterPaneExpandedEventArgs"/> object containing information about the event.</param>
        protected internal virtual void OnExpanded(SplitterPaneExpandedEventArgs e)
		{
			SplitterPaneExpandedEventHandler handler = this.Events[WebSplitter.ServerEvent_Expanded] as SplitterPaneExpandedEventHandler;

			if (null != handler)
			{
				handler(this, e);
			}
        }

        /// <summary>
        /// <see cref="SplitterPaneSizeChanged"/>
        /// </summary>
        /// <param name="e"><see cref="SplitterPaneSizeChangedEventArgs"/> object containing information about the event.</param>
        protected internal virtual void OnSplitterPaneSizeChanged(SplitterPaneSizeChangedEventArgs e)
		{
			SplitterPaneSizeChangedEventHandler handler = this.Events[WebSplitter.ServerEvent_SplitterPaneSizeChanged] as SplitterPaneSizeChangedEventHandler;

			if (null != handler)
			{
				handler(this, e);
			}
        }

        /// <summary>
        /// <see cref="SplitterBarPositionChanged"/>
        /// </summary>
        /// <param name="e"><see cref="SplitterBarPositionChangedEventArgs"/> object containing information about the event.</param>
        protected internal virtual void OnSplitterBarPositionChanged(SplitterBarPositionChangedEventArgs e)
        {
			SplitterBarPositionChangedEventHandler handler = this.Events[WebSplitter.ServerEvent_SplitterBarPositionChanged] as SplitterBarPositionChangedEventHandler;

			if (null != handler)
			{
				handler(this, e);
			}
        }

        #endregion

        #region Callbacks

        #region IsAsyncMode Property

        /// <summary>
        /// Returns whether the asynchronous postback is active.
        /// </summary>
        internal bool IsAsyncMode
        {
			get { return this._async; }
        }

        #endregion //IsAsyncMode Property

        #region CallbackRender
        /// <summary>
        /// Called when an asynchronous postback is received to update the control with data based on the parameter passed.
        /// </summary>
        protected override void CallbackRender(CallbackObject callbackObject)
        {
			// When child controls are not refreshed asynchronously, the flag marks this render as
			// asynchronous for code reading IsAsyncMode.
			if (!this.UpdateChildControlsByAsyncPostBack)
				this._async = true;

            StringBuilder sb = new StringBuilder();

            // render clientstate

            ((IClientState)this.RunBot).WriteClientState(sb);

            // The client state goes first in the return list and the rendered HTML second; the
            // receiving side depends on that order.
            callbackObject.ReturnList.Add(sb.ToString());

            StringWriter strWriter = new StringWriter();
            HtmlTextWriter writer = new HtmlTextWriter(strWriter);
            // Only the contents are rendered, without the outer element, so the callback response
            // replaces what is inside the control.
            this.RenderContents(writer);

            callbackObject.ReturnList.Add(strWriter.ToString());
        }
        #endregion //CallbackRender
        #endregion	// Callbacks
        #endregion
	}
}
