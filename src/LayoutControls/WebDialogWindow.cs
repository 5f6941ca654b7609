using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.LayoutControls
{
	/// <summary>
	/// Represents a render-only positionable container that emulates many of the features of a desktop window.
	/// </summary>
	[ParseChildren(true)]
    [Designer("Infragistics.Web.UI.Design.DialogWindowDesigner,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
	[ToolboxData("<{0}:WebDialogWindow runat=\"server\" Width=\"400px\" Height=\"300px\" ></{0}:WebDialogWindow>")]
	[PersistChildren(false)]
	[ToolboxBitmap(typeof(WebDialogWindow), "WebDialogWindow.png")]
    [UltraLicense("WebDialogWindow")]
    [LicenseProvider(typeof(UltraLicenseProvider))]
	public class WebDialogWindow : LayoutControl
	{
		/// <summary>
		/// String and integer keys share one RunBot store, so each key must stay unique across both
		/// groups. The strings cover values only the server uses, and the numbered keys cover
		/// values that also travel in client state.
		/// </summary>
		private const string CssClassID = "CC";
		private const string ModalTabIndicesID = "M";
		private const string UseBodyAsParentID = "UB";
		private const string ModalBackgroundCssClassID = "CM";
		private const string UpdateChildControlsByAsyncPostBackID = "U";

		/// <summary>
		/// These numbers act as positions in the client state that the browser script also reads,
		/// so renumbering them breaks the round trip with the client.
		/// </summary>
		private const int ClientID_State = 1;
		private const int ClientID_Left = 2;
		private const int ClientID_Top = 3;
		private const int ClientID_Width = 4;
		private const int ClientID_Height = 5;
		private const int InitialLocationID = 6;
		private const int ClientID_Movable = 7;
		private const int ClientID_MaintainLocationOnScroll = 8;
		private const int ClientID_Modal = 9;
		private const int ClientID_UpdateChildControlsByAsyncPostBack = 10;
		private const int ClientID_LastState = 11;

		/// <summary>
		/// These names are used both as keys into the Events list and as the event names sent by
		/// the client, so add, remove and raise must all use the same constant.
		/// </summary>
		internal const string ServerEvent_Moved = "Move";
		internal const string ServerEvent_Resized = "Resize";
		internal const string ServerEvent_StateChanged = "State";
        internal const string ServerEvent_PinnedChanged = "Pinned";

		private DialogWindowContentPane _contentPane;
		private DialogWindowHeader _header;

		private Resizer _resizer;
		private DialogWindowRoundedCorners _roundedCorners;
		private DialogWindowAutoPostBackFlags _autoPostBackFlags;

        /// <summary>
        /// This field is not persisted through RunBot, so it does not survive a postback on its
        /// own.
        /// </summary>
        internal string[] MinMaxClientSize;

		/// <summary>
		/// Initializes a new instance of <see cref="WebDialogWindow"/> class.
		/// </summary>
		public WebDialogWindow()
			: base()
		{
		}

		/// <summary>
		/// Gets or sets a value whether the <see cref="WebDialogWindow"/> should be modal.
		/// </summary>
        /// <remarks>
        /// <para>
        /// There are issues with drop down behavior when using the modal dialog nested inside of an 
        /// <see cref="UpdatePanel"/> that the <see cref="ScriptManager"/>'s <see cref="ScriptManager.SupportsPartialRendering"/> property is set to true and the 
        /// <see cref="WebDialogWindow"/>'s <see cref="Modal"/> property is set to true, as well as using Internet Explorer 6 or 7 when the <see cref="WebDialogWindow"/>'s 
        /// <see cref="UpdateChildControlsByAsyncPostBack"/> property is set to false.  It is recommended that one not set the <see cref="WebDialogWindow"/>'s <see cref="Modal"/> property to true in these scenarios.
        /// </para>
        /// </remarks>
		[DefaultValue(false)]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_WebDialogWindow_P_Modal")]
		public bool Modal
		{
			get
			{
				return (bool)this.RunBot.GetValue(ClientID_Modal, false);
			}
			set
			{
				this.RunBot.SetValue(ClientID_Modal, value);
			}
		}

		/// <summary>
		/// Gets or sets a value that indicates whether the tabbing is limited to controls inside modal <see cref="WebDialogWindow"/>.
		/// </summary>
		[DefaultValue(true)]
		[LocalizedDescription("LD_WebDialogWindow_P_ModalTabIndices")]
		[LocalizedCategory("LC_Behavior")]
		public bool ModalTabIndices
		{
			get
			{
				return (bool)this.RunBot.GetValue(ModalTabIndicesID, true);
			}
			set
			{
				this.RunBot.SetValue(ModalTabIndicesID, value);
			}
		}

		/// <summary>
		/// Gets or sets the cascading style sheet (CSS) class that will apply to the modal background. The class name must be defined in an external or embedded style sheet
		/// that will exist in the page after the .css file has been downloaded completely.
		/// Note: The CSS must be defined so that the position is set to fixed and the width is set to 100% and the height is set to 100%.
		/// </summary>
		[DefaultValue("")]
		[LocalizedDescription("LD_WebDialogWindow_P_ModalBackgroundCssClass")]
		[LocalizedCategory("LC_Appearance")]
		public string ModalBackgroundCssClass
		{
			get
			{
				return (string)this.RunBot.GetValue(ModalBackgroundCssClassID, string.Empty);
			}
			set
			{
				this.RunBot.SetValue(ModalBackgroundCssClassID, value);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to update the child controls with an async postback when the parent updates.
		/// </summary>
        /// <value>A value indicating whether to update the child controls with an async postback when the parent updates.</value>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(true)]
		public bool UpdateChildControlsByAsyncPostBack
		{
			get
			{
                return (bool)RunBot.GetValue(ClientID_UpdateChildControlsByAsyncPostBack, true);
			}
			set
			{
                RunBot.SetValue(ClientID_UpdateChildControlsByAsyncPostBack, value);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to use the HTML body element as the <see cref="WebDialogWindow"/> parent, resulting in the window being rendered at the end of the page above the form.
        /// </summary>
		[DefaultValue(false)]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_WebDialogWindow_P_UseBodyAsParent")]
		public bool UseBodyAsParent
		{
			get
			{
				return (bool)this.RunBot.GetValue(UseBodyAsParentID, false);
			}
			set
			{
				this.RunBot.SetValue(UseBodyAsParentID, value);
			}
		}

		/// <summary>
		/// Gets or sets the x-axis location of the upper-left corner of the specified <see cref="WebDialogWindow"/> measured in pixels.
		/// </summary>
		[LocalizedCategory("LC_Layout")]
		[DefaultValue(typeof(Unit), "")]
		[LocalizedDescription("LD_WebDialogWindow_P_Left")]
		public Unit Left
		{
			get
			{
				// Left is stored as an invariant-culture string and parsed back, so a comma
				// decimal culture cannot corrupt it. An empty string round-trips to Unit.Empty.
				return ControlObject.ConvertToUnit((string)this.RunBot.GetValue(ClientID_Left, string.Empty), Unit.Empty, true);
			}
			set
			{
				// Setting Unit.Empty stores an empty string rather than removing the entry, which
				// reads back as Empty.
				this.RunBot.SetValue(ClientID_Left, value.IsEmpty ? string.Empty : value.ToString(CultureInfo.InvariantCulture));
			}
		}

		/// <summary>
		/// Gets or sets the y-axis location of the upper-left corner of the specified <see cref="WebDialogWindow"/> measured in pixels.
		/// </summary>
		[LocalizedDescription("LD_WebDialogWindow_P_Top")]
		[DefaultValue(typeof(Unit), "")]
		[LocalizedCategory("LC_Layout")]
		public Unit Top
		{
			get
			{
				return ControlObject.ConvertToUnit((string)this.RunBot.GetValue(ClientID_Top, string.Empty), Unit.Empty, true);
			}
			set
			{
				this.RunBot.SetValue(ClientID_Top, value.IsEmpty ? string.Empty : value.ToString(CultureInfo.InvariantCulture));
			}
		}

		/// <summary>
		/// Gets or sets the initial location of the dialog window when it is displayed.
		/// </summary>
        /// <remarks>
        /// When set to BrowserDefault and in Internet Explorer 6 and Internet Explorer 7 quirks mode, 
        /// <see cref="WebDialogWindow"/> will be located at top left because if we center <see cref="WebDialogWindow"/> dynamically in client during scroll, the vertical scroll bar will not fit with the screen until a user resizes the window.
        /// </remarks>
		[LocalizedDescription("LD_WebDialogWindow_P_InitialLocation")]
		[LocalizedCategory("LC_Layout")]
		[DefaultValue(DialogWindowPosition.Manual)]
		public DialogWindowPosition InitialLocation
		{
			get
			{
				// The enum is stored as an int, and the default 0 must match
				// DialogWindowPosition.Manual, which the DefaultValue attribute declares.
				return (DialogWindowPosition)this.RunBot.GetValue(InitialLocationID, 0);
			}
			set
			{
				this.RunBot.SetValue(InitialLocationID, (int)value);
			}
		}

		/// <summary>
		/// Gets or sets the height of the specified container measured in pixels.
		/// </summary>
		public override Unit Height
		{
			get
			{
				// At design time the designer's own Height is used, because the runtime value
				// lives in client state that is not populated in the designer.
				if (this.DesignMode)
				{
					return base.Height;
				}

				return (Unit)this.RunBot.GetValue(ClientID_Height, Unit.Empty, true);
			}
			set
			{
				// base.Height is also set so that WebControl style rendering and design-time
				// values stay in step with the client-state copy.
				base.Height = value;
				// The inline CSS height is written only while fixWidthHeight is on. OnPreRender
				// switches it off so that the fallback size it fills in does not become a hard
				// style.
				if (fixWidthHeight && !value.IsEmpty)
				{
					Attributes.CssStyle["height"] = value.ToString(CultureInfo.InvariantCulture);
				}
				this.RunBot.SetValue(ClientID_Height, value);
			}
		}

		/// <summary>
		/// Gets or sets the width of the specified container measured in pixels.
		/// </summary>
		public override Unit Width
		{
			get
			{
				if (this.DesignMode)
				{
					return base.Width;
				}

				return (Unit)this.RunBot.GetValue(ClientID_Width, Unit.Empty, true);
			}
			set
			{
				// This mirrors Height: the base value, an optional inline style and the
				// client-state copy are all updated together.
				base.Width = value;
				if (fixWidthHeight && !value.IsEmpty)
				{
					Attributes.CssStyle["width"] = value.ToString(CultureInfo.InvariantCulture);
				}
				this.RunBot.SetValue(ClientID_Width, value);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the <see cref="WebDialogWindow"/> can be moved by dragging its header.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(true)]
		[LocalizedDescription("LD_WebDialogWindow_P_Movable")]
		public bool Moveable
		{
			get
			{
				return (bool)this.RunBot.GetValue(ClientID_Movable, true);
			}
			set
			{
				this.RunBot.SetValue(ClientID_Movable, value);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the <see cref="WebDialogWindow"/> will maintain its absolute location on the page when the page is scrolled.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_WebDialogWindow_P_MaintainLocationOnScroll")]
		[DefaultValue(false)]
		public bool MaintainLocationOnScroll
		{
			get
			{
				return (bool)this.RunBot.GetValue(ClientID_MaintainLocationOnScroll, false);
			}
			set
			{
				this.RunBot.SetValue(ClientID_MaintainLocationOnScroll, value);
			}
		}

		/// <summary>
		/// Gets or sets the access key; hidden from the designer.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override string AccessKey
		{
			get { return base.AccessKey; }
			set { base.AccessKey = value; }
		}

        /// <summary>
        /// Gets or sets the cascading style sheet (CSS) class assigned to a <see cref="WebDialogWindow"/>.
        /// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_P_CssClass")]
		[DefaultValue("")]
		public string CssClass
		{
			get { return (string)RunBot.GetValue(CssClassID, string.Empty); }
			set { RunBot.SetValue(CssClassID, value); }
		}

		/// <summary>
		/// Gets or sets the current state of the <see cref="WebDialogWindow"/>.
		/// </summary>
		[LocalizedDescription("LD_WebDialogWindow_P_WindowState")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(DialogWindowState.Normal)]
		public DialogWindowState WindowState
		{
			get
			{
                return (DialogWindowState)this.RunBot.GetValue(ClientID_State, DialogWindowState.Normal);
			}
			set
			{
				//keep last state
				LastWindowState = WindowState;
				this.RunBot.SetValue(ClientID_State, value);
			}
		}

		/// <summary>
		/// This holds the state before the most recent assignment, defaulting to Normal, and is
		/// kept in client state under its own key.
		/// </summary>
		private DialogWindowState LastWindowState
		{
			get { return (DialogWindowState)this.RunBot.GetValue(ClientID_LastState, DialogWindowState.Normal); }
			set { this.RunBot.SetValue(ClientID_LastState, value); }
		}

		/// <summary>
		/// Gets the <see cref="DialogWindowContentPane"/> of the <see cref="WebDialogWindow"/>.
		/// </summary>
		[LocalizedDescription("LD_WebDialogWindow_P_ContentPane")]
		[LocalizedCategory("LC_Layout")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public DialogWindowContentPane ContentPane
		{
			get
			{
                // The pane is created lazily by EnsureChildControls, so reading ContentPane before
                // the controls exist builds them on demand.
                if (this._contentPane == null)
                    this.EnsureChildControls();

                return this._contentPane;
			}
		}

        /// <summary>
        /// Gets the <see cref="DialogWindowHeader"/> of the <see cref="WebDialogWindow"/>.
        /// </summary>
		[LocalizedDescription("LD_WebDialogWindow_P_Header")]
		[LocalizedCategory("LC_Behavior")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public DialogWindowHeader Header
		{
			get
			{
				if (this._header == null)
                    this.EnsureChildControls();
				
				return this._header;
			}
		}

        /// <summary>
        /// Creates <see cref="WebDialogWindow"/> child controls.
        /// </summary>
        protected override void CreateChildControls()
        {			
			// The content pane is added before the header, so the header's position in Controls
			// comes after the content pane.
			this._contentPane = this.CreateContentPane();
			this.Controls.Add(this._contentPane);

			this._header = this.CreateHeader();
			this.Controls.Add(this._header);

            // The base call runs last so that anything it does can already find the content pane
            // and header.
            base.CreateChildControls();
		}

        #region ClientEvents

        /// <summary>
        /// Gets the <see cref="DialogWindowClientEvents"/> of the <see cref="WebDialogWindow"/>.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [LocalizedDescription("LD_P_ClientEvents")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedCategory("LC_Behavior")]
        public new DialogWindowClientEvents ClientEvents
        {
            get
            {
                return (DialogWindowClientEvents)base.GetClientEventsObject();
            }
        }

        /// <summary>
        /// Create <see cref="ClientEventsBase"/> for the <see cref="WebDialogWindow"/> control.
        /// </summary>
        /// <seealso cref="ClientEventsBase"/>
        /// <seealso cref="Framework.UltraWebControlBase.ClientEvents"/>
        protected override ClientEventsBase CreateClientEvents()
        {
            return new DialogWindowClientEvents(this, this.IsTrackingViewState);
        }

        #endregion //ClientEvents

        #region Resizer
        /// <summary>
        /// Gets the <see cref="Resizer"/> of a <see cref="WebDialogWindow"/>.
        /// </summary>
        /// <value>The resizer of an <see cref="WebDialogWindow"/>.</value>		
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [LocalizedDescription("LD_WebDialogWindow_P_Resizer")]
        [LocalizedCategory("LC_Behavior")]
        public Resizer Resizer
        {
            get
            {
                // The resizer is created on first access and tracks view state only if tracking
                // has already begun. TrackViewState also starts tracking later.
                if (this._resizer == null)
                    this._resizer = new Resizer(IsTrackingViewState);
                return this._resizer;
            }            
        }

        /// <summary>
        /// Returns <b>true</b> if the control has set values. Control uses value of this property at design time
        /// to remove corresponding attribute from the control's attribute collection.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeResizer()
        {
            // A resizer that was never created or is still empty is not persisted, which keeps
            // markup free of default values.
            return this._resizer != null && !this._resizer.IsEmpty;
        }

        /// <summary>
        /// This one is used by the designer if the control's Resizer property has been set.
        /// It empties the corresponding property info.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetResizer()
        {
            // Reset is skipped when the resizer has no data, so calling this does not create the
            // object.
            if (ShouldSerializeResizer())
                this.Resizer.Reset();
        }
        #endregion //Resizer

        #region RoundedCorners
        /// <summary>
        /// Gets the <see cref="DialogWindowRoundedCorners"/> of the <see cref="WebDialogWindow"/>.
        /// </summary>
        /// <value>The roundedCorners of an <see cref="WebDialogWindow"/>.</value>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [LocalizedDescription("LD_WebDialogWindow_P_RoundedCorners")]
        [LocalizedCategory("LC_Appearance")]
        public DialogWindowRoundedCorners RoundedCorners
        {
            get
            {
                // This uses the same lazy pattern as Resizer, so the object exists only after it
                // is first read.
                if (this._roundedCorners == null)
                    this._roundedCorners = new DialogWindowRoundedCorners(IsTrackingViewState);
                return this._roundedCorners;
            }
        }

        /// <summary>
        /// Returns <b>true</b> if the control has set values. Control uses value of this property at design time
        /// to remove corresponding attribute from the control's attribute collection.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeRoundedCorners()
        {
            return this._roundedCorners != null && !this._roundedCorners.IsEmpty;
        }

        /// <summary>
        /// This one is used by the designer if the control's RoundedCorners property has been set.
        /// It empties the corresponding property info.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetRoundedCorners()
        {
            if (ShouldSerializeRoundedCorners())
                this.RoundedCorners.Reset();
        }
        #endregion //RoundedCorners

        #region AutoPostBackFlags
        /// <summary>
        /// Gets the <see cref="AutoPostBackFlags"/> of the <see cref="WebDialogWindow"/>.
        /// </summary>
        /// <value>The flags of an <see cref="WebDialogWindow"/>.</value>		
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [LocalizedDescription("LD_WebDialogWindow_P_AutoPostBackFlags")]
        [LocalizedCategory("LC_Behavior")]
        public DialogWindowAutoPostBackFlags AutoPostBackFlags
        {
            get
            {
                // Created lazily; view state tracking follows the current state of the control.
                if (null == this._autoPostBackFlags)
                    this._autoPostBackFlags = new DialogWindowAutoPostBackFlags(this.IsTrackingViewState);
                return this._autoPostBackFlags;
            }
        }

        /// <summary>
        /// Returns <b>true</b> if the control has set values. Control uses value of this property at design time
        /// to remove corresponding attribute from the control's attribute collection.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeAutoPostBackFlags()
        {
            return null != this._autoPostBackFlags && !this._autoPostBackFlags.IsEmpty;
        }

        /// <summary>
        /// This one is used by the designer if the control's AutoPostBackFlags property has been set.
        /// It empties the corresponding property info.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetAutoPostBackFlags()
        {
            if (ShouldSerializeAutoPostBackFlags())
                this.AutoPostBackFlags.Reset();
        }
        #endregion //AutoPostBackFlags

		/// <summary>
		/// This is a design-surface flag held only in a field, so it is not kept in view state or
		/// client state.
		/// </summary>
		private bool _minimize;
		/// <summary>
		/// Specifies whether the dialog window is minimized in the designer for visual experience only.
		/// </summary>
		[LocalizedDescription("LD_WebDialogWindow_P_DesignTimeMinimize")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DefaultValue(false)]
		public bool DesignTimeMinimize
		{
			get
			{
				return this._minimize;
			}
			set
			{
				this._minimize = value;
			}
		}

		/// <summary>
		/// When this is true, the Width and Height setters also write inline CSS. OnPreRender turns
		/// it off temporarily.
		/// </summary>
		internal bool fixWidthHeight;

        /// <summary>
        /// Creates the <see cref="DialogWindowContentPane"/> instance.
        /// </summary>
        /// <returns>An instance of <see cref="DialogWindowContentPane"/>.</returns>
		protected virtual DialogWindowContentPane CreateContentPane()
		{
			// ControlMain links the pane back to this window. Overrides that return their own pane
			// should set it too.
			return new DialogWindowContentPane() { ControlMain = this };
		}

		/// <summary>
		/// Creates the <see cref="DialogWindowHeader"/> instance.
		/// </summary>
		/// <returns>An instance of <see cref="DialogWindowHeader"/>.</returns>
		protected virtual DialogWindowHeader CreateHeader()
		{
			return new DialogWindowHeader() { ControlMain = this };
		}

        /// <summary>
        /// Creates the <see cref="DialogWindowBot"/> instance.
        /// </summary>
        /// <returns>An instance of <see cref="DialogWindowBot"/>.</returns>
		protected override RunBot CreateRunBot()
		{
			return new DialogWindowBot(this);
		}

        /// <summary>
        /// Creates the dialog window renderer instance.
        /// </summary>
        /// <returns>An instance of <see cref="DialogWindowRenderer"/>.</returns>
		protected override RendererBase CreateRenderer()
		{
			return new DialogWindowRenderer();
		}

        /// <summary>
        /// Instantiates templates.
        /// </summary>
		public override void EnsureTemplates()
		{
            // Instantiating only when the pane has no controls keeps repeated calls from adding
            // the template content twice.
            if (this.ContentPane.Template != null && !this.ContentPane.HasControls())
                RunBot.InstantiateTemplate(this.ContentPane, this.ContentPane.Template);
        }

        /// <summary>
        /// Saves the user-set values of properties and childrens for tracking.
        /// </summary>
        /// <returns>An <see cref="Object"/> containing ViewState changes.</returns>
		protected override object SaveAdditionalViewState()
		{
            // Each child's state is saved only if that child was ever created. Untouched children
            // add nothing.
            object resizerState = null;
			object roundedCornersState = null;
			object flagsState = null;

			if (this._resizer != null)
                resizerState = ((IStateManager)this._resizer).SaveViewState();

			if (this._roundedCorners != null)
                roundedCornersState = ((IStateManager)this._roundedCorners).SaveViewState();

			if (this._autoPostBackFlags != null)
                flagsState = ((IStateManager)this._autoPostBackFlags).SaveViewState();

			// When only the resizer has state, it is returned bare rather than as an array.
			// LoadAdditionalViewState depends on this exact shape: either a bare object or a
			// three-element array ordered resizer, rounded corners, flags. The two methods must
			// change together.
			if (null == roundedCornersState && null == flagsState)
				return resizerState;
			else
				return new object[] { resizerState, roundedCornersState, flagsState };
		}

		/// <summary>
		/// Restores the user-set values of properties and childrens from tracking.
		/// </summary>
        /// <param name="savedState">Object containing property values saved in the ViewState.</param>
        protected override void LoadAdditionalViewState(object savedState)
		{
			// A value that is not an array is treated as the resizer state alone, matching the
			// compact form written by SaveAdditionalViewState.
			Object resizerState = savedState;
			Object roundedCornersState = null;
			Object flagsState = null;
            var loadState = savedState as object[];

			// The array is read by position, so the order must stay resizer, rounded corners,
			// flags.
			if (loadState != null)
			{
				resizerState = loadState[0];
				roundedCornersState = loadState[1];
				flagsState = loadState[2];
			}

			// Loading goes through the property getters, which create each child if it is missing
			// before state is applied.
			if (null != resizerState)
				((IStateManager)this.Resizer).LoadViewState(resizerState);

			if (null != roundedCornersState)
				((IStateManager)RoundedCorners).LoadViewState(roundedCornersState);

			if (null != flagsState)
				((IStateManager)AutoPostBackFlags).LoadViewState(flagsState);
		}

		/// <summary>
		/// Tracks views state.
		/// </summary>
		protected override void TrackViewState()
		{
			// Touching each getter here forces the children into existence, so all three track
			// changes made after this point.
			base.TrackViewState();
			((IStateManager)this.Resizer).TrackViewState();
			((IStateManager)RoundedCorners).TrackViewState();
			((IStateManager)AutoPostBackFlags).TrackViewState();
		}

        #region Server Events

        /// <summary>
        /// Occurs after the <see cref="WebDialogWindow"/> has been moved.
        /// </summary>
        [LocalizedDescription("LD_WebDialogWindow_E_Moved")]
		public event DialogWindowMovedEventHandler Moved
		{
			add
			{
				this.Events.AddHandler(ServerEvent_Moved, value);
			}
			remove
			{
				this.Events.RemoveHandler(ServerEvent_Moved, value);
			}
		}

		/// <summary>
        /// Occurs after the <see cref="WebDialogWindow"/> has been resized.
		/// </summary>
		[LocalizedDescription("LD_WebDialogWindow_E_Resized")]
		public event DialogWindowResizedEventHandler Resized
		{
			add
			{
				this.Events.AddHandler(ServerEvent_Resized, value);
			}
			remove
			{
				this.Events.RemoveHandler(ServerEvent_Resized, value);
			}
		}

		/// <summary>
        /// Occurs when the <see cref="WindowState"/> of the <see cref="WebDialogWindow"/> has changed.
		/// </summary>
		[LocalizedDescription("LD_WebDialogWindow_E_StateChanged")]
		public event DialogWindowStateChangedEventHandler StateChanged
		{
			add
			{
				this.Events.AddHandler(ServerEvent_StateChanged, value);
			}
			remove
			{
				this.Events.RemoveHandler(ServerEvent_StateChanged, value);
			}
		}

		/// <summary>
		/// Raises the <see cref="WebDialogWindow.Moved"/> event.
		/// </summary>
		/// <param name="e">The <see cref="DialogWindowMovedEventArgs"/> instance.</param>
		protected internal virtual void OnMoved(DialogWindowMovedEventArgs e)
		{
			// If no handler is attached, the as cast gives null and nothing is raised.
			DialogWindowMovedEventHandler handler = this.Events[ServerEvent_Moved] as DialogWindowMovedEventHandler;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="WebDialogWindow.Resized"/> event.
		/// </summary>
		/// <param name="e">The <see cref="DialogWindowResizedEventArgs"/> instance.</param>
		protected internal virtual void OnResized(DialogWindowResizedEventArgs e)
		{
			DialogWindowResizedEventHandler handler = this.Events[ServerEvent_Resized] as DialogWindowResizedEventHandler;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="WebDialogWindow.StateChanged"/> event.
		/// </summary>
		/// <param name="e">The <see cref="DialogWindowStateChangedEventArgs"/> instance.</param> 
		protected internal virtual void OnStateChanged(DialogWindowStateChangedEventArgs e)
		{
			DialogWindowStateChangedEventHandler handler = this.Events[ServerEvent_StateChanged] as DialogWindowStateChangedEventHandler;
			if (handler != null)
			{
				handler(this, e);
			}
		}
		#endregion Server Events

		/// <summary>
		/// This is true only after an async callback render with UpdateChildControlsByAsyncPostBack
		/// off. It is never reset within this class.
		/// </summary>
		internal bool IsAsyncMode
		{
			get
			{
				return _async;
			}
		}
		private bool _async;
        /// <summary>
        /// Callback render method.
        /// </summary> 
        /// <param name="callbackObject">An instance of a <see cref="CallbackObject"/>.</param>
		protected override void CallbackRender(CallbackObject callbackObject)
		{
            // The flag is set before rendering so that renderers checking IsAsyncMode during
            // RenderContents below see it.
            if (!this.UpdateChildControlsByAsyncPostBack)
                this._async = true;

			// The reply holds two entries in a fixed order, first the client state and then the
			// rendered inner HTML. The client depends on this order.
			StringBuilder state = new StringBuilder();
            ((IClientState)this.RunBot).WriteClientState(state);

            callbackObject.ReturnList.Add(state.ToString());
			StringWriter sw = new StringWriter();
			HtmlTextWriter htw = new HtmlTextWriter(sw);
			RenderContents(htw);
            callbackObject.ReturnList.Add(sw.ToString());
		}

        /// <summary>
        /// Handles the <see cref="WebDialogWindow"/> OnPreRender event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected override void OnPreRender(EventArgs e)
		{
			// Auto-size is turned off here so that the fallback sizes assigned below update values
			// but write no inline CSS. The previous setting is restored afterwards.
			var b = fixWidthHeight;
			fixWidthHeight = false;

			Unit u;
			// An empty Width is filled from WidthOfControl. If that is also empty, Width stays
			// Empty.
			if (Width.IsEmpty)
			{
				u = WidthOfControl;
				if (!u.IsEmpty)
				{
					Width = u;
				}
			}
			if (Height.IsEmpty)
			{
				u = HeightOfControl;
				if (!u.IsEmpty)
				{
					Height = u;
				}
			}

			// The setting is restored before base.OnPreRender, so the base rendering sees the
			// caller's choice.
			fixWidthHeight = b;

			base.OnPreRender(e);
		}
	}
}
