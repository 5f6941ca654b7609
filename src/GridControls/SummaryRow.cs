using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web.UI;
using System.Web.UI.Design;
using System.Xml;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.AppStyling;
using Infragistics.Web.UI.Framework.Data;
using System.Linq;

namespace Infragistics.Web.UI.GridControls
{
	#region SummaryRow class Documentation

	/// <summary>
	/// Controls the appearance and funtionality of summaries.
	/// </summary>
	/// [api.suppress_sample_vb]
	/// <remarks>
	/// <para class="body">
	/// Summary rows are always based on the visible data. That is, the functions are calculated against
	/// all records displayed on the page that are not filtered away through the SummaryRows
	/// EnableSummariesFilter property. If paging is used then only the records on the page will participate
	/// in the calculation.
	/// </para>
	/// <para>
	/// The following are the pre-defined summary functions. Those noumeric types are obviously not availalbe for datetime values and vice versa.
	/// </para>
	/// <para class="body">
	/// <ul>
	/// <li>Sum - (Numeric) The sum of all values in the column</li>
	/// <li>Average - (Numeric) The average of all values in the column</li>
	/// <li>Max - (Numeric) The maximum value in the column</li>
	/// <li>Min - (Numeric) The minimum value in the column</li>
	/// <li>Count - (Object) The number of values in the column</li>
	/// </ul>
	/// </para>
	/// </remarks>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2112:SecuredTypesShouldNotExposeFields")]
	[LocalizedDisplayName("BHVR_FooterSummaries")]
	#endregion // SummaryRow class Documentation
	[LocalizedDescription("BHVRD_FooterSummaries")]
	public class SummaryRow : GridBehavior, IInheritableBehavior, IHierarchicalBehavior, IColumnSettings
	{
		#region CalculateCustomSummary

		/// <summary>
		/// Worker event that gets fired when custom summary function is not defined for given column.
		/// </summary>
		[LocalizedDescription("LD_E_CalculateCustomSummary")]
		[Browsable(false)]
		public event CalculateCustomSummaryHandler CalculateCustomSummary
		
		{
			add
			{
				// Handlers are stored on the grid, so the event is available only once Grid is
				// set.
				this.Grid.CalculateCustomSummary += value;
			}
			remove
			{
				this.Grid.CalculateCustomSummary -= value;
			}
		}

		/// <summary>
		/// Gets if a CalculateCustomSummary event has been subscribed to.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasCalculateCustomSummaryHandled
		{
			get
			{
				return ((this.Grid.GridEvents[WebDataGrid.EventCalculateCustomSummaryID]) != null);
			}
		}


		/// <summary>
		/// Fires SummaryRow.CalculateCustomSummary event.
		/// </summary>
		/// <param name="columnSummaryInfo">ColumnSummaryInfo with ColumnKey needed for detection in event handler method.</param>
		/// <param name="summary">Instance of Summary that needs calculation.</param>
		/// <returns>Calculated value.</returns>
		protected object OnCalculateCustomSummary(ColumnSummaryInfo columnSummaryInfo, Summary summary)
		{
			// Without a subscriber, a custom summary cannot be produced, so an error naming the
			// column is raised instead of a silent empty value.
			if (HasCalculateCustomSummaryHandled)
			{
				CustomSummaryEventArgs customEvent = new CustomSummaryEventArgs(columnSummaryInfo, summary);
				return ((CalculateCustomSummaryHandler)this.Grid.GridEvents[WebDataGrid.EventCalculateCustomSummaryID])(this.Grid, customEvent);
			}
			else
			{
				//raise a hander not attached
				throw new UnhandledCustomSummaryException(SR.GetString("WDG_FS_CalculateCustomSummaryNotHandled"), columnSummaryInfo.ColumnKey);
			}
		}
		#endregion // CalculateCustomSummary

		#region CalculateSummary

		/// <summary>
		/// Worker event that gets fired when standard (non custom) summary function is calculated for given column.
		/// </summary>
		[LocalizedDescription("LD_E_CalculatemSummary")]
		[Browsable(false)]
		public event CalculateCustomSummaryHandler CalculateSummary
		{
			add
			{
				this.Grid.CalculateSummary += value;
			}
			remove
			{
				this.Grid.CalculateSummary -= value;
			}
		}

		/// <summary>
		/// Gets if a CalculateSummary event has been subscribed to.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasCalculateNormalSummaryHandled
		{
			get
			{
				return ((this.Grid.GridEvents[WebDataGrid.EventCalculateSummaryID]) != null);
			}
		}

		/// <summary>
		/// Fires SummaryRow.CalculateNormalSummary event.
		/// </summary>
		/// <param name="columnSummaryInfo">ColumnSummaryInfo with ColumnKey needed for detection in event handler method.</param>
		/// <param name="summary">Instance of Summary that needs calculation.</param>
		/// <returns>Calculated value.</returns>
		protected object OnCalculateNormalSummary(ColumnSummaryInfo columnSummaryInfo, Summary summary)
		{
			// This is reached only for standard summaries under custom binding. With no handler,
			// those values have no source, so an error is raised.
			if (HasCalculateNormalSummaryHandled)
			{
				CustomSummaryEventArgs customEvent = new CustomSummaryEventArgs(columnSummaryInfo, summary);
				return ((CalculateCustomSummaryHandler)this.Grid.GridEvents[WebDataGrid.EventCalculateSummaryID])(this.Grid, customEvent);
			}
			else
			{
				//raise a hander not attached
				throw new UnhandledCalculateSummaryException(SR.GetString("WDG_SR_CalculateNormalSummaryNotHandled"), columnSummaryInfo.ColumnKey);
			}
		}

		#endregion // CalculateSummary

		#region SummaryCalculated

		/// <summary>
		/// Event that gets fired every time a summary gets calculated, custom or not, when <see cref="WebDataGrid.CustomBinding"/> is enabled.
		/// </summary>
		[LocalizedDescription("LD_E_SummaryCalculated")][Browsable(false)]
		public event SummaryCalculatedHandler SummaryCalculated
		{
			add
			{
				this.Grid.GridEvents.AddHandler(WebDataGrid.EventSummaryCalculatedID, value);
			}
			remove
			{
				this.Grid.GridEvents.RemoveHandler(WebDataGrid.EventSummaryCalculatedID, value);
			}
		}

		/// <summary>
		/// Gets if a SummaryCalculated event has been subscribed to.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasSummaryCalculatedHandled
		{
			get
			{
				return ((this.Grid.GridEvents[WebDataGrid.EventSummaryCalculatedID]) != null);
			}
		}

		/// <summary>
		/// Fires WebDataGrid.SummaryCalculated event.
		/// </summary>
		/// <param name="columnSummaryInfo">ColumnSummaryInfo with ColumnKey needed for detection in event handler method.</param>
		/// <param name="summary">Instance of Summary that needs calculation.</param>
		/// <param name="summaryValue">Calculated summary value</param>
		protected void OnSummaryCalculated(ColumnSummaryInfo columnSummaryInfo, Summary summary, object summaryValue)
		{
			if (HasSummaryCalculatedHandled)
			{
				SummaryEventArgs customEvent = new SummaryEventArgs(columnSummaryInfo, summary, summaryValue);
				((SummaryCalculatedHandler)this.Grid.GridEvents[WebDataGrid.EventSummaryCalculatedID])(this.Grid, customEvent);
			}
		}

		#endregion // SummaryCalculated

		#region Const

		/// <remarks>This will be used to spare the need for reverse engineering the behaviors.(...)</remarks>
		internal const string BehaviorName = "SummaryRow";
		private const string _buttonImageUrl = "igg_Sum.gif";
		private const string _buttonImageUrlHovered = "igg_SumHover.gif";
		private const string _buttonImageUrlPressed = "igg_SumPressed.gif";
		private const string _emptyFooterText = "--";
		private const string ANIMATIONDURATIONMS = "P0";
		private const string ANIMATIONENABLED = "P1";
		private const string ANIMATIONTYPE = "P2";
		private const string ENABLE_INHERITANCE = "P3";
		private const string ENABLE_SUMMARIES_FILTER = "P4";
		private const string ENABLE_SHOW_SUMMARIES_BUTTON = "P5";
		private const string EMPTY_FOOTER_TEXT = "P6";
		private const string ENABLE_COMPACT_RENDERING = "P7";
		private const string SUMMARIES_CSS_CLASS = "P8";
		private const string FORMAT_STRING = "P9";
		#endregion // Const

		#region Members

		private GridBehaviorsImageButton _summaryButton;
		private SummaryRowSettings _settings;
		private bool _drawDropDown;
		private bool? _prevShowFooterInternal;


		/// <summary>
		/// This will contain the column summary infos. The difference for this
		/// from Column's Summaries and Summary is that this will keep the list
		/// for all columns and will reside in the Behavior itself, not in
		/// individual column objects.
		/// </summary>
		private ColumnSummaryInfoCollection _columnSummaries;
		#endregion // Members

		#region Event Handlers

		private GridBehaviorEvents.DataBoundHandler _dataBound = null;
		private GridBehaviorEvents.AfterGridRenderHandler _afterGridRender = null;
		private GridBehaviorEvents.PreRenderHandler _preRender = null;
		private GridBehaviorEvents.AfterFooterXslRenderHandler _afterFooterXslRender = null;
		private GridBehaviorEvents.DataBindingHandler _dataBinding = null;
		private GridBehaviorEvents.CaptionPostTextRenderedHandler _captionPostTextRenderedHandler = null;
		private GridBehaviorEvents.DataSourceAssigningHandler _dataSourceAssigningHandler = null;
		private GridBehaviorEvents.RenderingContentHandler _renderingContent = null;



		#endregion //Event Handlers

		#region CTOR

		public SummaryRow()
		{
			this._drawDropDown = false;
		}


		#endregion //CTOR

		#region Properties

        #region ClientEvents
        /// <summary>
        /// Returns SummaryRowClientEvents which are used for getting the client event properties. 
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_P_ClientEvents")]
        [NotifyParentProperty(true)]
        public SummaryRowClientEvents SummaryRowClientEvents
        {
            get
            {
                return this.ClientEvents as SummaryRowClientEvents;
            }
        }

        /// <summary>
        /// Builds the clientevents instance.
        /// </summary>
        protected override ClientEventsBase CreateClientEvents()
        {
            return new SummaryRowClientEvents(this.Grid, this, this.IsTrackingViewState);
        }
        #endregion //ClientEvents
        
		/// <summary>
		/// Gets if this behavior has inheritance enabled
		/// </summary>
		/// <remarks>This will be used to spare the need for reverse engineering the behaviors.(...)</remarks>
		[NotifyParentProperty(true)]
		[DefaultValue(false)][LocalizedDescription("LD_WHDG_HB_P_EnableInheritance")]
		public bool EnableInheritance
		{
			get
			{
				return GetValue(ENABLE_INHERITANCE, false);
			}
			set
			{
				SetValue(ENABLE_INHERITANCE, value);
			}
		}

		/// <summary>
		/// Gets/Sets a Boolean usded to indicate whether applying the built-in summaries filter on the footer
		/// summaries is default(true) or disable.
		/// </summary>
		/// <remarks>
		/// This property controls if the ActiveRecordFilter is applied when building the footer summaries
		/// row. Summaries functions are evaluated on all records on the page that are not filtered away by the
		/// ActiveRecordFilter. If you wish to use a different filter than the one defined in the ActiveRecordFilter
		/// property or if you wish to evaluate the functions on all records, set the EnableFilter
		/// property to false. You could then use a DataFilter in the grid to accomplish the desired filtering
		/// behavior above. Note that if you are using MCSP (Multiple column sorting and paging) the
		/// EnableFilter property is false by default since it may result in an extra database query to perform
		/// the summary calculations.
		/// </remarks>
		[NotifyParentProperty(true)]
		[DefaultValue(true)]
		[LocalizedDescription("LD_WHDG_HB_FS_EnableSummariesFilter")]
		public bool EnableSummariesFilter
		{
			get
			{
				return GetValue(ENABLE_SUMMARIES_FILTER, true);
			}
			set
			{
				SetValue(ENABLE_SUMMARIES_FILTER, value);
			}
		}

		/// <summary>
		/// This property represents a collection of css classes to
		/// apply to the footer summaries elements. 
		/// </summary>
		/// <remarks>
		/// The css class name for each individual summary operator on a column may be set using the
		/// <see cref="SummarySetting.CssClass"/>  property of <see cref="SummaryRow.ColumnSettings"/>.
		/// </remarks>
		[NotifyParentProperty(true)]
		[DefaultValue("")]
		[LocalizedDescription("LD_WDG_HB_FS_SummariesCssClass")]
		[LocalizedCategory("LC_Appearance")]
		public string SummariesCssClass
		{
			get
			{
				return GetValue(SUMMARIES_CSS_CLASS, string.Empty);
			}
			set
			{
				SetValue(SUMMARIES_CSS_CLASS, value);
			}
		}

		/// <summary>
		/// Determines if ColumnSummaries should be serialized into the page. Used by designer.
		/// </summary>
		protected bool ShouldSerializeColumnSummaries()
		{
			return true;
		}

		/// <summary>
		/// Contains information about which summaries should be calculated on which columns.
		/// </summary>
		[Editor("Infragistics.Web.UI.Design.ColumnSummaryItemCollectionTypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_P_ColumnSummaries")]
		public ColumnSummaryInfoCollection ColumnSummaries
		{
			get
			{
				if (_columnSummaries == null)
				{
					_columnSummaries = new ColumnSummaryInfoCollection(this.Grid);
					// A collection created after tracking has begun must start tracking too, or
					// its changes would be missing from view state.
					if (((IStateManager)this).IsTrackingViewState)
					{
						((IStateManager)_columnSummaries).TrackViewState();
					}
				}
				return _columnSummaries;
			}
		}
		/// <summary>
		/// Gets/Sets if visibility of summaries button is enabled. 
		/// </summary>
		/// <remarks>If disabled, it is also possible to enable/disable this property 
		/// on each column through ColumnSettings.</remarks>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_WDG_FS_ShowSummariesButtons")]
		[DefaultValue(true)]
		public bool ShowSummariesButtons
		{
			get
			{
				return GetValue(ENABLE_SHOW_SUMMARIES_BUTTON, true);
			}
			set
			{
				SetValue(ENABLE_SHOW_SUMMARIES_BUTTON, value);
			}
		}
		#region SummaryButton
		/// <summary>
		/// Gets/Sets image button properties used for showing summaries dropdown.
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_WDG_FS_P_FooterSummariesSummaryButton")]
		[NotifyParentProperty(true)]
		public GridBehaviorsImageButton SummaryButton
		{
			get
			{
				if (_summaryButton == null)
					InitializeSummaryButton();
				
				return _summaryButton;
			}
		}

        private void InitializeSummaryButton()
        {
            if (this.Grid == null)
            {
                this._summaryButton = new GridBehaviorsImageButton(new RunBot(this.Grid), "", SR.GetString("LD_WDG_Summaries_SumBtnToolTip"));
            }
            else
            {
                GridBehaviorsImageButton localButton = new GridBehaviorsImageButton(Grid.RunBot, "", SR.GetString("LD_WDG_Summaries_SumBtnToolTip"));
                // When the grid becomes available, the button is rebuilt with the grid's RunBot,
                // keeping the image and alt settings from the earlier button.
                if (_summaryButton != null)
                {
                    localButton.AltText = _summaryButton.AltText;
                    localButton.ImageUrl = _summaryButton.ImageUrl;
                    localButton.HoverImageUrl = _summaryButton.HoverImageUrl;
                    localButton.PressedImageUrl = _summaryButton.PressedImageUrl;
                }
                _summaryButton = localButton;
            }
            _summaryButton.SetupDefaultImages(_buttonImageUrl, _buttonImageUrlHovered, _buttonImageUrlPressed);        
        }
        #endregion // SummaryButton
		#region Settings

		#region SettingsS

		/// <summary>
		/// Gets or sets the default z-index applied to the summaries dropdown control.
		/// </summary>
		/// <remarks>
		/// When the summaries dropdown is displayed, its z-index (which controls its display order along the z axis, i.e., the shoot-through) 
		/// will be set to a value defined by this property. The default value of this property is 100100. If this value should conflict with
		/// the zIndex of other elements on the page, it may be changed by setting this property. This is most likely to be a problem when 
		/// using the grid within templated controls, e.g., a dialog.
		/// </remarks>
		[DefaultValue(100100)]
		[LocalizedDescription("LD_P_SummaryDropdownZIndex")]
		[LocalizedCategory("LC_Appearance")]
		public int SummaryDropdownZIndex
		{
			get
			{
				return this.GetValue(0, 100100);
			}
			set
			{
				this.SetValue(0, value);
			}
		}
		/// <summary>
		/// Gets/Sets a value of <see cref="AnimationEquationType"/> that will determine the type of animation to be used when the Summaries dropdown is shown.
		/// </summary>
		/// <remarks>
		/// By default, if the <see cref="AnimationDurationMs"/> property is not set to 0 (zero) a gradual animation will be used when the Summaries dropdown is shown.
		/// The <see cref="AnimationType"/> property can be used to control the animation type used. 
		/// You can select between several animations by choosing the desired value from the <see cref="AnimationEquationType"/> enumeration.
		/// </remarks>
		[DefaultValue(AnimationEquationType.EaseInOut)]
		[LocalizedDescription("LD_P_FS_AnimationType")]
		public AnimationEquationType AnimationType
		{
			get
			{
				return (AnimationEquationType)GetValue(ANIMATIONTYPE, (object)AnimationEquationType.EaseInOut);
			}
			set
			{
				SetValue(ANIMATIONTYPE, value);
			}
		}

		/// <summary>
		/// Gets/Sets a value indicating that "drop" animation should be enabled when the Summaries dropdown is shown and hidden.
		/// </summary>
		[DefaultValue(false)]
		[LocalizedDescription("LD_P_FS_AnimationEnabled")]
		public bool AnimationEnabled
		{
			get
			{
				return GetValue(ANIMATIONENABLED, false);
			}
			set
			{
				SetValue(ANIMATIONENABLED, value);
			}
		}

		/// <summary>
		/// Gets/Sets a value that determines the duration of the drop animation.
		/// </summary>
		/// <remarks>
		/// By default, if the AnimationDurationMs property is not set to 0 (zero), a gradual animation will be used when
		/// the Summaries dropdown is shown. The AnimationDurationMs property is used to control the duration of the 
		/// animation performed when the Summaries dropdown is shown. If the value of AnimationDurationMs is zero, an immediate
		/// animation will be used to show the Summaries dropdown.
		/// </remarks>
		[LocalizedDescription("LD_P_FS_AnimationDurationsMs")]
		[DefaultValue(300)]
		public int AnimationDurationMs
		{
			get
			{
				return GetValue(ANIMATIONDURATIONMS, 300);
			}
			set
			{
				SetValue(ANIMATIONDURATIONMS, value);
			}
		}

		#endregion // Animation

		#endregion // Settings



		#region ColumnSettings

		protected bool ShouldSerializeColumnSettings()
		{
			return true;
		}



		/// <summary>
		/// Gets a collection of side column settings.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Editor("Infragistics.Web.UI.Design.ColumnSettingCollectionTypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[LocalizedDescription("LD_P_FooterSummariesSettings")]
		public SummaryRowSettings ColumnSettings
		{
			get
			{
				return ((IColumnSettings)this).ColumnSettings as SummaryRowSettings;
			}
		}

		#endregion // Columsetings



		/// <summary>
		/// Behavior name
		/// </summary>
		public override string Name
		{
			get
			{
				return BehaviorName;
			}
		}

		/// <summary>
		/// Gets/Sets if this behavior will be rendered.
		/// <see cref="GridControls.Behaviors"/>
		/// </summary>
		[LocalizedDescription("LD_WDG_B_P_Enabled")]
		[DefaultValue(true)]
		[NotifyParentProperty(true)]
		[LocalizedCategory("LC_Behavior")]
		public override bool Enabled
		{
			get
			{
				return base.Enabled;
			}
			set
			{
				base.Enabled = value;
				// Enabling or disabling changes the footer output, so the grid is flagged to bind
				// again.
				if (Grid != null)
					Grid.RequireDataBinding(true);
			}
		}

		/// <summary>
		/// Gets/Sets the text displayed when there are no summary operators for a given column.
		/// </summary>
		[DefaultValue("--")]
		[LocalizedDescription("LD_WDG_B_P_EmptyFooterText")]
		[NotifyParentProperty(true)]
		[LocalizedCategory("LC_Appearance")]
		public string EmptyFooterText
		{
			get
			{
				return GetValue(EMPTY_FOOTER_TEXT, _emptyFooterText);
			}
			set
			{
				SetValue(EMPTY_FOOTER_TEXT, value);
			}
		}

		/// <summary>
		/// Gets/Sets the mode controlling compact rendering of summary rows.
		/// </summary>
		/// <remarks>
		/// The value of this property governs whether subsequent summary rows are rendered as
		/// 'compact' versions - which means that the rows are rendered with zero height and no label
		/// cells by default, and are expanded when the user clicks on the summary label. The
		/// 'compact' rows cause the footers pane to occupy less vertical space statically. If the value
		/// of CompactRendering is set to "On" subsequent summary rows will be
		/// rendered compactly, otherwise they will be rendered normally.
		/// </remarks>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_WDG_B_P_CompactRendering")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(Mode.Auto)]
		public Mode CompactRendering
		{
			get
			{
				return (Mode)GetValue(ENABLE_COMPACT_RENDERING, (object)Mode.Auto);
			}
			set
			{
				SetValue(ENABLE_COMPACT_RENDERING, value);
			}
		}
		internal bool EnableCompactRenderingResolved
		{
			get
			{
				if (this.CompactRendering == Mode.Auto)
				{
					// In Auto mode, rendering is compact only when no column has more than one
					// summary.
					return this.ColumnSummaries.GetMaxSummaryCount() <= 1;
				}
				return this.CompactRendering == Mode.On;
			}
		}
		/// <summary>
		/// Gets/Sets footer summaries format string.
		/// </summary>
		/// <remarks>
		/// This will be used when format string is not set to the column. To set up custom 
		/// format string on a column, use <see cref="ColumnSettings"/>.
		/// </remarks>
		[DefaultValue("{0} = {1}")]
		[LocalizedDescription("LD_WDG_B_P_FormatString")]
		[NotifyParentProperty(true)]
		[LocalizedCategory("LC_Appearance")]
		public string FormatString
		{
			get
			{
				return GetValue(FORMAT_STRING, "{0} = {1}");
			}
			set
			{
				SetValue(FORMAT_STRING, value);
			}
		}
		#endregion //Properties

		#region Overrides
		#region OnLoad
		/// <summary>
		/// LoadOn override, connects to grid events.
		/// </summary>
		protected override void OnLoad()
		{
			this.ColumnSummaries.Grid = this.Grid;
			if (this.Grid != null)
				this.Grid.EnableDataSummarization = true;
			this.InitializeSummaryButton();
			this.EnsureHandledEvents();
		}
		private void EnsureHandledEvents()
		{
			// Handlers are attached only once the grid is initialized, or in design mode, and only
			// while enabled. Each field guards against attaching twice on repeated loads.
			if (this.Grid != null && (this.Grid.IsInitialized || this.Grid.RunBot.DesignMode)
				&& this.Enabled)
			{
				#region DataBound
				if (_dataBound == null)
				{
					_dataBound = new GridBehaviorEvents.DataBoundHandler(BehaviorEvents_DataBound);
					this.Grid.BehaviorEvents.DataBound += _dataBound;
				}
				#endregion //DataBound

				#region AfterGridRender
				if (_afterGridRender == null)
				{
					_afterGridRender = new GridBehaviorEvents.AfterGridRenderHandler(BehaviorEvents_AfterGridRender);
					this.Grid.BehaviorEvents.AfterGridRender += _afterGridRender;
				}
				#endregion //AfterGridRender
				#region PreRender
				if (_preRender == null)
				{
					_preRender = new GridBehaviorEvents.PreRenderHandler(BehaviorEvents_PreRender);
					this.Grid.BehaviorEvents.PreRender += _preRender;
				}
				#endregion //PreRender
				#region AfterFooterXslRender
				if (_afterFooterXslRender == null)
				{
					_afterFooterXslRender = new GridBehaviorEvents.AfterFooterXslRenderHandler(BehaviorEvents_AfterFooterXslRender);
					this.Grid.BehaviorEvents.AfterFooterXslRender += _afterFooterXslRender;
				}
				#endregion //AfterFooterXslRender
				#region DataBinding
				if (_dataBinding == null)
				{
					_dataBinding = new GridBehaviorEvents.DataBindingHandler(BehaviorEvents_DataBinding);
					this.Grid.BehaviorEvents.DataBinding += _dataBinding;
				}
				#endregion //DataBinding
				#region CaptionPostTextRendered
				if (_captionPostTextRenderedHandler == null)
				{
					_captionPostTextRenderedHandler = new GridBehaviorEvents.CaptionPostTextRenderedHandler(this.BehaviorEvents_CaptionPostTextRendered);
					this.Grid.BehaviorEvents.CaptionPostTextRendered += _captionPostTextRenderedHandler;
				}
				#endregion //CaptionPostTextRendered
				#region DataSourceAssigning
				if (_dataSourceAssigningHandler == null)
				{
					_dataSourceAssigningHandler = new GridBehaviorEvents.DataSourceAssigningHandler(this.BehaviorEvents_DataSourceAssigning);
					this.Grid.BehaviorEvents.DataSourceAssigning += _dataSourceAssigningHandler;
				}
				#endregion //DataSourceAssigning
				#region RenderingContent
				if (_renderingContent == null)
				{
					_renderingContent = new GridBehaviorEvents.RenderingContentHandler(this.BehaviorEvents_RenderingContent);
					this.Grid.BehaviorEvents.RenderingContent += _renderingContent;
				}
				#endregion //RenderingContent



			}
		}
		#endregion
		#region OnUnload
		/// <summary>
		/// OnUnload override, disconnects from grid events.
		/// </summary>
		protected override void OnUnload()
		{
			this.DisconnectEvents();
		}


		/// <summary>
		/// Each handler field is set back to null after detaching, so a later EnsureHandledEvents
		/// can attach it again.
		/// </summary>
		private void DisconnectEvents()
		{
			#region DataBound
			if (_dataBound != null)
			{
				this.Grid.BehaviorEvents.DataBound -= _dataBound;
				_dataBound = null;
			}
			#endregion //DataBound

			#region AfterGridRender
			if (_afterGridRender != null)
			{
				this.Grid.BehaviorEvents.AfterGridRender -= _afterGridRender;
				_afterGridRender = null;
			}
			#endregion //AfterGridRender
			#region PreRender
			if (_preRender != null)
			{
				this.Grid.BehaviorEvents.PreRender -= _preRender;
				_preRender = null;
			}
			#endregion //PreRender
			#region AfterFooterXslRender
			if (_afterFooterXslRender != null)
			{
				this.Grid.BehaviorEvents.AfterFooterXslRender -= _afterFooterXslRender;
				_afterFooterXslRender = null;
			}
			#endregion //AfterFooterXslRender
			#region DataBinding
			if (_dataBinding != null)
			{
				this.Grid.BehaviorEvents.DataBinding -= _dataBinding;
				_dataBinding = null;
			}
			#endregion //DataBinding
			#region CaptionPostTextRendered
			if (_captionPostTextRenderedHandler != null)
			{
				this.Grid.BehaviorEvents.CaptionPostTextRendered -= _captionPostTextRenderedHandler;
				_captionPostTextRenderedHandler = null;
			}
			#endregion //CaptionPostTextRendered

			#region DataSourceAssigning
			if (_dataSourceAssigningHandler != null)
			{
				this.Grid.BehaviorEvents.DataSourceAssigning -= _dataSourceAssigningHandler;
				_dataSourceAssigningHandler = null;
			}
			#endregion //DataSourceAssigning
			#region RenderingContent
			if (_renderingContent != null)
			{
				this.Grid.BehaviorEvents.RenderingContent -= _renderingContent;
				_renderingContent = null;
			}
			#endregion //RenderingContent
		}
		#endregion

		#region OnRenderClientCallbackSuccess

		/// <summary>
		/// Requests a full asynchronous render of the grid once a callback is created.
		/// </summary>
		protected override void OnCallbackCreated(CallbackObject callbackObject)
		{
			base.OnCallbackCreated(callbackObject);
			// Any callback handled by this behavior re-renders the whole grid, because summaries
			// can change the footer and captions.
			this.Grid.RequestFullAsyncRender();
		}

		#endregion // OnRenderClientCallbackSuccess


		#region Event Handlers

		#region RenderingContent

		private void BehaviorEvents_RenderingContent(object sender)
		{
			if (!this.Grid.IsError)
			{
				// With a header layout, group headers are skipped and only leaf columns get
				// buttons.
				if (this.Grid.HasHeaderLayout)
				{
					for (int levelIndex = 0; levelIndex < this.Grid.HeaderLayout.Count; levelIndex++)
					{
						foreach (GridField column in this.Grid.HeaderLayout[levelIndex])
						{
							if (!(column is GroupField))
							{
								AddHeaderImgToCaption(column);
							}
						}
					}
				}
				else
				{
					if (this.Grid.Fields != null)
					{
						FieldCollection fields = this.Grid.Fields;
						foreach (GridField column in fields)
						{
							this.AddHeaderImgToCaption(column);
						}
					}
				}
			}
		}
		#endregion //RenderingContent


		#region DataSourceAssigning
		private void BehaviorEvents_DataSourceAssigning(object sender, DataSourceEventArgs e)
		{
			// Summaries are always requested from the data source. A sortable collection is
			// required if any column has the summary row enabled.
			e.RequireSummary = true;
			e.RequireSortableCollection = this.Grid.IsSortableCollectionRequired(this.Grid.Columns, this.RequireSortableCollectionValidator);
		}

		internal bool RequireSortableCollectionValidator(ControlDataField field)
		{
			string columnKey = field.Key;
			SummaryRowSetting setting = this.ColumnSettings[columnKey];
			// A column with no setting counts as enabled.
			if (setting == null || setting.Enabled)
			{
				// If no setting, SummaryRow is enabled for the column.
				return true;
			}
			return false;
		}
		#endregion //DataSourceAssigning


		#region CaptionPostTextRendered
		private void BehaviorEvents_CaptionPostTextRendered(object sender, RenderingXslEventArgs e)
		{
			//only when @sumButton == 'True', output a span with the button and a span for the image inside.
			e.Writer.WriteStartElement("if", "http://www.w3.org/1999/XSL/Transform");
			// The button span is emitted only for captions where AddHeaderImgToCaption set
			// sumButton to "True". The span carries the caption's sumId as an attribute so the
			// client can identify the caption when the dropdown is shown.
			e.Writer.WriteAttributeString("test", "@sumButton = 'True'");
			e.Writer.WriteRaw(string.Format("<span class=\"{0}\" >", this.ResolveCssClass(null, 1)));
			//lets output the row template reference as an attribute on the span that we can grab upon dropdown show.
			e.Writer.WriteStartElement("attribute", "http://www.w3.org/1999/XSL/Transform");
			e.Writer.WriteAttributeString("name", this.Grid.RunBot.XAttribute);
			e.Writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
			e.Writer.WriteAttributeString("select", "@sumId");
			e.Writer.WriteEndElement();
			e.Writer.WriteEndElement();
			e.Writer.WriteRaw(this.SetupButton());
			e.Writer.WriteRaw("</span>");
			e.Writer.WriteEndElement();
		}

		#endregion // CaptionPostTextRendered

		
		#region DataBinding
		private void BehaviorEvents_DataBinding(object sender, EventArgs e)
		{
			this.Grid.GetDataView().DataAdapter.EnableSummariesFilter = this.EnableSummariesFilter;
		}

		#endregion Databinding
		#region AfterFooterXslRender
		private void BehaviorEvents_AfterFooterXslRender(object sender, RenderingXslEventArgs e)
		{
			//first, dont do anything in design mode
			if (this.Grid.IsDesignMode)
			{
				return;
			}

			XmlTextWriter wrt = e.Writer;

			//number of columns is what we are looking for - we'll add that many template <td>s inside this
			//row that will be defined to use values from the respective column
			//we will have to have these values in the XML level, and we can use the same logix as MonthView
			//to iterate through the columns columns
			int countColumns = this.Grid.Fields.Count;

			//next up - find the max number of rows that we have to output
			int maxSumRows = this.ColumnSummaries.GetMaxSummaryRows();
			int midSumRowIdx = this.ColumnSummaries.GetMaxSummaryNumberVisible();
			
			//check for optional row selector addition to the colspan
			bool isRowSelectorsEnabled = this.Grid.Behaviors.RowSelectors != null && this.Grid.Behaviors.RowSelectors.Enabled;
			string rowSelectorCssClass = isRowSelectorsEnabled ? this.Grid.Behaviors.RowSelectors.FooterCssClass : "";
			string rowExpanderCss = null;
			string groupedColCss = null;
			bool showRowExpander = false;
			int noGroupedColumns = 0;

			#region render rowSelectors span, if enabled
			if (this.Grid is ContainerGrid)
			{
				ContainerGrid child = (ContainerGrid)this.Grid;
				rowExpanderCss = child.MainGrid.RunBot.StyleBot.GetStyleClassString((int)WebHierarchicalDataGridRoles.ExpansionColumnFooterCssClass, "");
				showRowExpander = child.Fields != null && child.Fields.XmlAttributes.ContainsKey("hasChildBands")
					? bool.Parse(child.Fields.XmlAttributes["hasChildBands"].ToString()) : false;
				
				if (child.Band != null && child.Band.GroupingSettings.EnableColumnGroupingResolved)
				{
					noGroupedColumns = child.Band.GroupingSettings.GroupedColumns.Count;
					groupedColCss = child.MainGrid.RunBot.StyleBot.GetStyleClassString((int)WebHierarchicalDataGridRoles.GroupIndentFooterCellCssClass, "");
				}
			}
			#endregion


			//the problem is that we need to render the rows differently in the compact mode, not
			//just change their visibility via javascript, since we rely on the native behavior of
			//the table rows to define the height of the cells (considering rowspan)		
			bool bUseCompact = this.EnableCompactRenderingResolved;
			// Role index 0 is the "Summary" entry in _roleInfos. The indexes passed to
			// ResolveCssClass elsewhere in this class follow the same order.
			string summariesCssClass = this.ResolveCssClass(this.SummariesCssClass, 0);

			for (int rowIdx = 0; rowIdx < maxSumRows; rowIdx++)
			{
				string rowStyle = "";

				// In compact mode, rows from midSumRowIdx onward start hidden so they can be
				// expanded on the client. In normal mode, only rows that ColumnSummaries marks as
				// not visible are hidden.
				if (rowIdx >= midSumRowIdx && bUseCompact != false)
				{
					rowStyle = "style='display:none;'";
				}
				else if (!bUseCompact && !this.ColumnSummaries.IsVisibleRow(rowIdx))
				{
					rowStyle = "style='display:none;'";
				}
				wrt.WriteRaw(string.Format("<tr {0} class=\"{1}\" {2}>",
						Grid.RunBot.GetXAttributeString(new string[] { "mkr", "footSumRow" + rowIdx.ToString() }),
						this.ResolveCssClass(null, 4), rowStyle));

				//check for and render the placeholder for the groupBy column
				if (noGroupedColumns > 0)
				{
					wrt.WriteRaw(string.Format("<th class=\"{0}\">", groupedColCss));
					// For IE, an empty xsl:comment is written into each placeholder cell.
					if (Grid.RunBot.UserAgent.IsIE)
					{
						wrt.WriteStartElement("xsl:comment");
						wrt.WriteEndElement();
					}
					wrt.WriteRaw("</th>");
				}

				//check for and render the placeholder for the row expander column
				if (showRowExpander)
				{
					wrt.WriteRaw(string.Format("<th class=\"{0}\">", rowExpanderCss));
					if (Grid.RunBot.UserAgent.IsIE)
					{
						wrt.WriteStartElement("xsl:comment");
						wrt.WriteEndElement();
					}
					wrt.WriteRaw("</th>");
				}
				
				//check for and render the placeholder for the row selector column
				if (isRowSelectorsEnabled)
				{
					wrt.WriteRaw(string.Format("<th class=\"{0}\">", rowSelectorCssClass));
					if (Grid.RunBot.UserAgent.IsIE)
					{
						wrt.WriteStartElement("xsl:comment");
						wrt.WriteEndElement();
					}
					wrt.WriteRaw("</th>");
				}

				// Only visible fields are enumerated, so the cell count per row follows the
				// visible columns, not Fields.Count.
				var fieldsEnum = ((IVisibleItemsEnumerable)this.Grid.Fields).GetEnumerator();

				// check if columnFixing is enabled
				bool isColumnFixingEnabled = this.Grid.Behaviors.ColumnFixing != null && this.Grid.Behaviors.ColumnFixing.Enabled;
				// passthrough the fields if needed
				int countFixedCols = isColumnFixingEnabled 
											// regular caption has one thead/row with data/hidden cols
											? this.Grid.HasHeaderLayout ? this.Grid.Behaviors.ColumnFixing.FixedColumns.LeftFixedDataCols 
											// virtual layout caption has multiple thead/rows with data/hidden cols 
											: this.Grid.Behaviors.ColumnFixing.FixedColumns.LeftFixedCount
											: this.Grid.Fields.Count;

				int countRightFixedCols = isColumnFixingEnabled
											// regular caption has one thead/row with data/hidden cols
											? this.Grid.HasHeaderLayout ? this.Grid.Behaviors.ColumnFixing.FixedColumns.RightFixedDataCols 
											// virtual layout caption has multiple thead/rows with data/hidden cols 
											: this.Grid.Behaviors.ColumnFixing.FixedColumns.RightFixedCount
											: 0;

				// With a header layout, the scrollable count is the fields left after removing the
				// left and right fixed data columns. Otherwise it is the fields left after
				// removing FixedColumns.Count. For example, 10 fields with 2 left and 1 right
				// fixed give 7.
				int countScrollableCols = isColumnFixingEnabled
											? this.Grid.Fields.Count - 
											(this.Grid.HasHeaderLayout ? countFixedCols + countRightFixedCols : this.Grid.Behaviors.ColumnFixing.FixedColumns.Count)
											: 0;

				string caption_stopperStyle = "";
				string stopperTh_css = "";
				string scr_div_marker = "";
				string scr_div_css = "";
				if (isColumnFixingEnabled)
				{
					var colFixer = this.Grid.Behaviors.ColumnFixing;
					caption_stopperStyle = colFixer.StopperStyle;
					stopperTh_css = colFixer.ThStopperCssClass;
					scr_div_marker = colFixer.ScrollDivMarker;
					scr_div_css = colFixer.ScrollDivCssClass;
				}

				int ctr = 0;  //counter of cols/fields processed - used for colFixing

				while (fieldsEnum.MoveNext())
				{
					// if fixed columns are available render the corresponding elements opening
					if (ctr == 0 && countScrollableCols > 0)
					{
						if (this.Grid.HasMultiColFooters)
						{
							//render extra th for the scroll table caption
							if (countFixedCols > 0)
							{
								wrt.WriteRaw(string.Format("<th {0} colspan=\"{1}\">",
									Grid.RunBot.GetXAttributeString(new string[] { "mkr", "fxdCapThLeft" }), this.Grid.Behaviors.ColumnFixing.FixedColumns.LeftFixedCount));
								string table_style = (this.Grid.RunBot.UserAgent.IsIE ? "" : "position: relative; ") + "table-layout: fixed; width: 100%; height: 100%;";
								wrt.WriteRaw(string.Format("<table cellspacing=\"0\" cellpadding=\"0\" border=\"0\" {0} style=\"{1}\" {2}>",
									Grid.RunBot.GetXAttributeString(new string[] { "mkr", "fxdCaptnTbl" }), table_style,
									(this.Grid.RunBot.UserAgent.IsIE7Compat ? " frame=\"box\" rules=\"all\"" : string.Empty)));
								wrt.WriteRaw(string.Format("<tr class=\"{0}\">", this.ResolveCssClass(null, 4), rowStyle));
							}
						}
					}

					// The first scrollable cell opens the scroll th, div and table. Every
					// following cell is nested in them until the closing check after ctr++.
					if (ctr == countFixedCols && countScrollableCols > 0)
					{
						if (this.Grid.HasMultiColFooters && countFixedCols > 0)
						{
							wrt.WriteRaw("</tr>");
							wrt.WriteRaw("</table>");
							wrt.WriteRaw("</th>");
						}
						string extraAttrs = "";
						if (this.Grid.HasMultiColFooters)
						{
							extraAttrs = Grid.RunBot.GetXAttributeString(new string[] { "mkr", "unfxdCapTh" });
						}
						wrt.WriteRaw(string.Format("<th colspan=\"{0}\" {1} {2} >", 
							this.Grid.Fields.Count - (this.Grid.HasHeaderLayout ? countRightFixedCols + countFixedCols : this.Grid.Behaviors.ColumnFixing.FixedColumns.Count),
							(this.Grid.RunBot.DesignMode || this.Grid.Behaviors.ColumnFixing.RederingForAppStylist) ? "style=\"" + caption_stopperStyle + "\"" : "class=\"" + stopperTh_css + "\"",
							extraAttrs));
						string div_style = (this.Grid.RunBot.UserAgent.IsIE ? (this.Grid.RunBot.UserAgent.IsIE6 ? "width: 100%; " : "") : "position: relative; ") + "overflow: hidden;";
						wrt.WriteRaw(string.Format("<div {0} style=\"{1}\">",
							Grid.RunBot.GetXAttributeString(new string[] { "mkr", scr_div_marker, "unq", "hr" }), div_style));
						string table_style = (this.Grid.RunBot.UserAgent.IsIE ? "" : "position: relative; ") + "table-layout: fixed; width: 100%; height: 100%;";
						wrt.WriteRaw(string.Format("<table cellspacing=\"0\" cellpadding=\"0\" border=\"0\" style=\"{0}\" {1}>", table_style,
							(this.Grid.RunBot.UserAgent.IsIE7Compat ? " frame=\"box\" rules=\"all\"" : string.Empty)));
						if (!Grid.RunBot.UserAgent.IsIE)
						{
							wrt.WriteStartElement("attribute", "http://www.w3.org/1999/XSL/Transform");
							wrt.WriteAttributeString("name", "class");
							wrt.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
							wrt.WriteAttributeString("select", "'" + scr_div_css + "'");
							wrt.WriteEndElement();
							wrt.WriteEndElement();
						}
						wrt.WriteRaw("<tr>");
						
					}
					ControlDataField current = (ControlDataField)fieldsEnum.Current;
					string hiddenClass = current.HiddenCssClass;
					Summary currentSummary = this.ColumnSummaries.GetSummaryByOrder(current.Key, rowIdx);

					// The hidden class comes first, then the behavior-wide class, then any
					// per-setting class, then the summary's own class. Later classes appear later
					// in the attribute.
					string cssFinal = string.Format("{0}{1}{2}",
						hiddenClass,
						(hiddenClass.Length > 0 ? " " : ""),
						summariesCssClass); // css always applied whether there's a current summary or not

					if (currentSummary != null)
					{
						SummaryRowSetting settings = this.ColumnSettings[current.Key];
						SummarySetting sumSetting = settings != null
							? (currentSummary.SummaryType == SummaryType.Custom
								? settings.SummarySettings.CustomSummaryByName(currentSummary.CustomSummaryName)
								: settings.SummarySettings[currentSummary.SummaryType])
							: null;

						// resolve the class from the individual settings before the general css one
						if (sumSetting != null && !string.IsNullOrEmpty(sumSetting.CssClass))
						{
							cssFinal = cssFinal + " " + sumSetting.CssClass;
						}
						// append the css from the summary if provided
						if (!string.IsNullOrEmpty(currentSummary.CssClass))
						{
							cssFinal = cssFinal + " " + currentSummary.CssClass;
						}

						//output header aligned, if _drawFooter == true, output value from xslt
						string summAttrib = string.Format("fs_{0}{1}", currentSummary.SummaryType.ToString(), this.ColumnSummaries[current.Key].Summaries.IndexOf(currentSummary));

						wrt.WriteRaw(string.Format("<th class=\"{0}\" {1}>", cssFinal,
							this.Grid.RunBot.GetXAttributeString(new string[] { "mkr", this.ColumnSummaries[current.Key].Summaries.IndexOf(currentSummary).ToString() })));

						wrt.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
						// XPath positions are 1-based, so visible index 0 selects Field[1]. The
						// attribute name must match the fs_{type}{index} key that PreRender wrote
						// into the field's XmlAttributes.
						wrt.WriteAttributeString("select", "../Fields/Field[" + (current.VisibleIndexResolved + 1) + "]/@" + summAttrib);
						wrt.WriteEndElement();
					}
					else
					{
						// A column with no summary at this row index shows EmptyFooterText, which
						// is written as raw markup.
						wrt.WriteRaw(string.Format("<th class=\"{0}\">", cssFinal));
						wrt.WriteRaw(this.EmptyFooterText);
					}

					wrt.WriteRaw("</th>");

					// close the scrollable, fixed and left column fields
					ctr++;
					// After the last scrollable cell, the scroll wrapper closes. If there are
					// right fixed columns, their wrapper opens, and it is closed after the loop.
					if (countScrollableCols > 0 && ctr == countFixedCols + countScrollableCols)
					{
						wrt.WriteRaw("</tr>");
						wrt.WriteRaw("</table>");
						wrt.WriteRaw("</div>");
						wrt.WriteRaw("</th>");
						if (this.Grid.HasMultiColFooters && countRightFixedCols > 0)
						{
							wrt.WriteRaw(string.Format("<td {0} colspan=\"{1}\">",
									Grid.RunBot.GetXAttributeString(new string[] { "mkr", "fxdCapThRight" }), this.Grid.Behaviors.ColumnFixing.FixedColumns.RightFixedCount));
							string table_style = (this.Grid.RunBot.UserAgent.IsIE ? "" : "position: relative; ") + "table-layout: fixed; width: 100%; height: 100%;";
							wrt.WriteRaw(string.Format("<table cellspacing=\"0\" cellpadding=\"0\" border=\"0\" {0} style=\"{1}\" {2}>",
								Grid.RunBot.GetXAttributeString(new string[] { "mkr", "fxdCaptnTbl" }), table_style,
								(this.Grid.RunBot.UserAgent.IsIE7Compat ? " frame=\"box\" rules=\"all\"" : string.Empty)));
							wrt.WriteRaw(string.Format("<tr class=\"{0}\">", this.ResolveCssClass(null, 4), rowStyle));
						}
					}
				}

				// close the table that contains the fixed caption left table and div 
				if (this.Grid.HasMultiColFooters && countRightFixedCols > 0)
				{
					wrt.WriteRaw("</tr>");
					wrt.WriteRaw("</table>");
					wrt.WriteRaw("</td>");
				}
				
				wrt.WriteRaw(string.Format("</tr>"));
			}
		}

		#endregion //AfterFooterXslRender

		#region DataBound
		private void BehaviorEvents_DataBound(object sender, EventArgs e)
		{
			// Summaries need the fields, so a binding that has produced none yet is forced to
			// complete before the loop.
			if (this.Grid != null && this.Grid.Fields.Count == 0)
			{
				this.Grid.EnsureDataBoundInternal();
			}

			//first, dont do anything in design mode
			if (this.Grid.IsDesignMode)
			{
				return;
			}


			//before beginning of summary resolution, resolve data type for given
			//field squirrelled up in the dictionary more or less all over the place...
			JsTypeResolver resolver = new JsTypeResolver();

			foreach (ColumnSummaryInfo sumInfo in this.ColumnSummaries)
			{
				SummaryRowSetting colSettings = this.ColumnSettings[sumInfo.ColumnKey];
				// if disabled don't process
				if(colSettings != null && !colSettings.Enabled)
					continue;

				GridField column = (GridField)this.Grid.Fields.FromKey(sumInfo.ColumnKey);

				#region Data view

				string columnKey = sumInfo.ColumnKey;
				if (column != null)
					columnKey = GetFieldName(column);

				this.Grid.GetDataView().DataAdapter.AddSummaryField(columnKey);

				// A summary key with no matching field has no type to resolve, so it is skipped.
				if (column == null)
					continue;
				string columnType = resolver.ResolveTypeId(column.Type);

				#endregion //Data view

				foreach (Summary sum in sumInfo.Summaries)
				{
					SummaryType type = sum.SummaryType;

					// Custom summaries are always computed by the user's handler. If no handler is
					// attached, OnCalculateCustomSummary throws.
					if (type == SummaryType.Custom)
					{
						//ok, here we need to call the worker event to obtain the summary values.

						object summaryResult = this.OnCalculateCustomSummary(sumInfo, sum);
						sum.Value = summaryResult;
					}
					else
					{
						//check sumType & field type. throw an exception itsa different type.
						CheckSumType(type, columnKey, column.Type, columnType);

						//raise a not yet specified event only on custom binding.
						if (this.Grid.CustomBinding)
						{
							sum.Value = this.OnCalculateNormalSummary(sumInfo, sum);
						}
					}
				}
			}

			// update footer visibility state
			int maxSumCount = this._columnSummaries != null ? ColumnSummaries.GetMaxSummaryCount() : 0;
			// The grid's original footer state is remembered only when this behavior forces the
			// footer on. The footer is hidden again only if it was hidden to begin with and no
			// summaries remain.
			if (maxSumCount > 0 && !this.Grid.ShowFooterInternal)
			{
				// If there is a summary and sumrow is enabled then make the footer visible
				// Memorize the original footer visibility
				this._prevShowFooterInternal = this.Grid.ShowFooterInternal;
				this.Grid.ShowFooterInternal = true;
			}
			else if (this._prevShowFooterInternal.HasValue && !this._prevShowFooterInternal.Value && maxSumCount == 0)
			{
				// If the original footer state was hidden then 
				// restore its visibility if summaryrow is disabled
				this.Grid.ShowFooterInternal = false;
			}
		}
		#endregion //DataBound

		#region AfterGridRender
		private void BehaviorEvents_AfterGridRender(object sender, RenderEventArgs e)
		{
			//check if we are in teh designmode. if yes - exit.
			if (this.Grid.RunBot.DesignMode)
			{
				return;
			}

			if (_drawDropDown)
			{
				RenderSummaryDropDown(e.Writer);
			}
		}

		#endregion //AfterGridRender
		#region PreRender
		private void BehaviorEvents_PreRender(object sender)
		{
			//in this event we write the summaries we just calced into the Columnb attribute collection
			if (this.Grid.Fields != null && !this.Grid.IsError)
			{
				FieldCollection fields = this.Grid.Fields;
				foreach (GridField field in fields)
				{
					if (!this.Grid.IsDesignMode)
					{
						SummaryRowSetting sumRowSet = this.ColumnSettings[field.Key];

						// process only enabled setting
						if (sumRowSet == null || sumRowSet.Enabled)
						{
							ColumnSummaryInfo sumInfo = this.ColumnSummaries[field.Key];
							if (sumInfo != null)
							{
								//this is where we set the column properties.
								foreach (Summary sum in sumInfo.Summaries)
								{
									// This uses the same key format as the footer template in
									// AfterFooterXslRender, so each computed value lands in the
									// attribute the template reads.
									string col_attrib = string.Format("fs_{0}{1}", sum.SummaryType.ToString(), sumInfo.Summaries.IndexOf(sum));

									// here set filtered values
									field.XmlAttributes[col_attrib] = this.GetSummaryValue(field, sum, sumInfo, sumRowSet, true);
								}
							}
						}

						// determine wether to draw summary dropdown button <span>
						if (!_drawDropDown)
						{
							// The dropdown is rendered once per grid if at least one column shows
							// a button. The flag is never reset inside this class.
							if ((this.ShowSummariesButtons && sumRowSet == null) || 
								(sumRowSet != null && sumRowSet.ShowSummaryButton))
							{
								_drawDropDown = true;
							}
						}
					}
				}
			}
		}

		#endregion //PreRender
		#endregion //Event Handlers

		/// <summary>
		/// Registers scripts needed for this behavior.
		/// </summary>
		/// <param name="scriptReferences"></param>
		protected override void RegisterScripts(List<ScriptReference> scriptReferences)
		{
			base.RegisterScripts(scriptReferences);
			scriptReferences.Add(ControlRunBot.ResolveScriptReference(
				this,
				"Infragistics.Web.UI.GridControls.WebDataGrid.js",
				"Infragistics.Web.UI.GridControls.WebDataGrid.js_obf",
				"igWebDataGridSummaryRow.js"));

			scriptReferences.Add(
				 ControlRunBot.ResolveScriptReference("Infragistics.Web.UI.SharedScripts",
					"Infragistics.Web.UI.SharedScripts_obf",
					"igAnimation.js"));

			scriptReferences.Add(
				 ControlRunBot.ResolveScriptReference("Infragistics.Web.UI.SharedScripts",
					"Infragistics.Web.UI.SharedScripts_obf",
					"igDropDown.js"));
		}
		#region AppStyling
		/// <summary>
		/// The order of this array defines the role indexes used with ResolveCssClass in this
		/// class: 0 Summary, 1 SummaryButton, 2 SummaryDropDown, 3 SummaryDropDownItem, 4
		/// SummaryRow.
		/// </summary>
		private Framework.AppStyling.RoleInfo[] _roleInfos = {			
			new Framework.AppStyling.RoleInfo("Summary", -1, null, 0),
			new Framework.AppStyling.RoleInfo("SummaryButton", -1, null, 0),
			new Framework.AppStyling.RoleInfo("SummaryDropDown", -1, null, 0),
			new Framework.AppStyling.RoleInfo("SummaryDropDownItem", -1, null, 0),
			new Framework.AppStyling.RoleInfo("SummaryRow", -1, null, 0) };
		/// <summary>
		/// Gets the number of expsed css classes.
		/// </summary>
		/// <returns>The number of css classes.</returns>
		protected override int GetRoleCount() 
        {
            return _roleInfos.Length;
        }

        /// <summary>
        /// Returns the role information of the css class identified by the index.
        /// </summary>
        /// <param name="index">The css class index.</param>
        /// <returns>The css class to use for the specific css class token index. </returns>
        protected override Infragistics.Web.UI.Framework.AppStyling.RoleInfo GetRoleInfo(int index)
        {
            if (index < 0 || index >= GetRoleCount())
            {
                return null;
            }
            return _roleInfos[index];
        }
		#endregion

        /// <summary>
        /// If set to true, innerhtml we set to the grid from server callback
        /// forces re-databind.
        /// </summary>
        protected override bool RequiresDataBinding
        {
            get
            {
                return true;
            }
        }
        #region Private

        /// <summary>
        /// The button is rendered to a string so it can be written raw into the XSL caption
        /// template.
        /// </summary>
        private string SetupButton()
		{
			StringWriter sWriter = new StringWriter();
			HtmlTextWriter wr = new HtmlTextWriter(sWriter);

			// render the summary button 
			this.SummaryButton.Render(wr);

			// return the markup contents
			return sWriter.ToString();
		}

		/// <summary>
		/// Average and Sum require a column resolved as "number". Min and Max accept "number" or
		/// "date". Count is never rejected.
		/// </summary>
		private void CheckSumType(SummaryType sumType, string fieldName, Type fieldType, string columnType)
		{
			// the check is done only if the datatype is numeric, date or undefined
			bool hasEx = false;
			switch (sumType)
			{
				case SummaryType.Average:
					if (columnType != "number")
					{
						hasEx = true;
					}
					break;
				case SummaryType.Max:
				case SummaryType.Min:
					if (columnType != "number" &&
						columnType != "date")
					{
						hasEx = true;
					}
					break;
				case SummaryType.Sum:
					if (columnType != "number")
					{
						hasEx = true;
					}
					break;
			}

			if (hasEx)
			{
				throw new InvalidOperationException(
					string.Format(SR.GetString("WDG_FS_WrongTypeForColumn"), sumType, fieldName, fieldType)
					);
			}
		}

		/// <summary>
		/// Gets the name of the fiels based on its type.
		/// </summary>
		/// <param name="field"></param>
		/// <returns></returns>
		private string GetFieldName(GridField field)
		{
			//for some unknown and unexplainable reason XSL query does not work when the field is named as the unbound fields default name.
			string columnKey = field.Key;

			if (field is BoundDataField)
				columnKey = ((BoundDataField)field).DataFieldName;
			else if (field is AutoGeneratedDataField)
				columnKey = ((AutoGeneratedDataField)field).DataFieldName;

			return columnKey;
		}

		/// <summary>
		/// Gets the calculated/set on the grid summary based on its type.
		/// </summary>
		/// <param name="field"></param>
		/// <param name="summary"></param>
		/// <param name="colSumInfo"></param>
		/// <param name="sumRowSetting"></param>
		/// <param name="raiseEvnt"></param>
		/// <returns></returns>
		internal string GetSummaryValue(GridField field, Summary summary, ColumnSummaryInfo colSumInfo, SummaryRowSetting sumRowSetting, bool raiseEvnt)
		{
			SummaryType sumType = summary.SummaryType;

			string columnKey = GetFieldName(field);
			object value = null;
			Type fieldType = field.Type;
			SummarySetting sumSetting = sumRowSetting != null 
				? sumRowSetting.SummarySettings[sumType]
				: null;
			// SummaryCalculated is raised only for adapter-computed values. Under custom binding,
			// the value already came from a handler.
			bool bRaiseEvent = raiseEvnt && !this.Grid.CustomBinding;
			bool bFormat = sumRowSetting != null ? sumRowSetting.EnableFormatting : true;
			// -1 marks "count unknown" under custom binding, so the empty-page check in
			// formattedVal never suppresses the value.
			int recordsCount = this.Grid.CustomBinding 
				? -1 
				: this.Grid.GetDataView().DataAdapter.Records.GetCount(columnKey);

			if (this.Grid.CustomBinding)
			{
				//short circuit!!!
				value = summary.Value;
				sumSetting = sumRowSetting != null 
					? sumRowSetting.SummarySettings.CustomSummaryByName(summary.CustomSummaryName)
					: null;
			}
			else
			{
				switch (sumType)
				{
					case SummaryType.Count:
						// A count is rendered as a raw integer. The column's formatter, for
						// example a date or currency format, does not apply to it.
						bFormat = false;
						value = this.Grid.GetDataView().DataAdapter.Records.GetCount(columnKey);
						break;
					case SummaryType.Max:
						if (fieldType == typeof(DateTime) ||
							fieldType == typeof(Nullable<DateTime>))
						{
							value = this.Grid.GetDataView().DataAdapter.Records.GetMax<DateTime>(columnKey);
						}
						else
						{
							value = this.ConvertToTrueNumericType(fieldType, this.Grid.GetDataView().DataAdapter.Records.GetMax<double>(columnKey));
						}
						break;

					case SummaryType.Min:
						if (fieldType == typeof(DateTime) ||
							fieldType == typeof(Nullable<DateTime>))
						{
							value = this.Grid.GetDataView().DataAdapter.Records.GetMin<DateTime>(columnKey);
						}
						else
						{
							value = this.ConvertToTrueNumericType(fieldType, this.Grid.GetDataView().DataAdapter.Records.GetMin<double>(columnKey));
						}
						break;

					case SummaryType.Average:

						{
							// Averages are formatted with the column format only for floating or
							// decimal columns. An integer column's average is fractional, so
							// formatting it as an integer would lose the fraction.
							bFormat = bFormat && this.AllowAverageSumFormatting(fieldType);
							value = this.Grid.GetDataView().DataAdapter.Records.GetAverage(columnKey);
						}
						break;

					case SummaryType.Sum:
						value = this.ConvertToTrueNumericType(fieldType, this.Grid.GetDataView().DataAdapter.Records.GetSum<double>(columnKey));
						break;

					case SummaryType.Custom:
						bRaiseEvent = false;
						value = summary.Value;
						sumSetting = sumRowSetting != null
							? sumRowSetting.SummarySettings.CustomSummaryByName(summary.CustomSummaryName)
							: null;
						break;
				}
			}

			if (bRaiseEvent)
			{
				// store current 
				summary.Value = value;
				this.OnSummaryCalculated(colSumInfo, summary, value);
			}

			// An empty page renders an empty string for every summary except Count and Custom. A
			// zero record count means there is nothing to take the max, min, sum or average of.
			// Under custom binding, recordsCount is -1, so this check always passes.
			object formattedVal = (value != null && (recordsCount != 0 || (int)sumType == (int)SummaryType.Count || sumType == SummaryType.Custom))
				? (bFormat
					? field.FormatValue(value, false)
					: value)
				: "";

			// If the field's formatter returns null, the raw value is used instead. Date values
			// are rendered with the current culture's short date pattern.
			if (formattedVal == null)
			{
				//values are ok for count average and sum and custom as well, 
				//but at the face of clear format they need to be convertible
				//to string. if not - there will never be 
				if (fieldType == typeof(DateTime) || fieldType == typeof(Nullable<DateTime>))
					formattedVal = ((DateTime)value).ToString(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);
				else
					formattedVal = value;
			}

			// The format string is chosen from the most specific level down: the per-summary
			// setting, then the column setting, then this behavior's FormatString. {0} receives
			// the summary name and {1} the value, for example "Sum = 42".
			summary.FormatString = sumSetting != null
				? sumSetting.FormatString
				: (
					sumRowSetting != null? sumRowSetting.FormatString : this.FormatString
				);
			string sumResult;

			try
			{
				sumResult = String.Format(
					summary.FormatString,
					GetCultureInvariantSummaryString(sumType, summary.CustomSummaryName),
					formattedVal);
			}
			catch (FormatException fx)
			{
				// The original exception is replaced with one that shows the value and format
				// string that failed.
				fx = new System.FormatException(string.Format(SR.GetString("WDG_FS_FormattingValue"), formattedVal, summary.FormatString));

				throw fx;
			}

			return sumResult;
		}

		private bool AllowAverageSumFormatting(Type type)
		{
			return (type == typeof(double) || type == typeof(float) || type == typeof(decimal));
		}

		/// <summary>
		/// The adapter aggregates as double. This narrows the result back to the column's CLR type
		/// so formatting matches the column, for example a sum of Int32 values 3 and 4 gives 7
		/// rather than 7.0. Integer casts truncate any fraction. Types not listed stay double.
		/// </summary>
		private object ConvertToTrueNumericType(Type dataType, double value)
		{
			switch (dataType.FullName)
			{
				case "System.SByte":
					return (sbyte)value;
				case "System.Int16":
					return (short)value;
				case "System.Int32":
					return (int)value;
				case "System.Int64":
					return (long)value;
				case "System.Byte":
					return (byte)value;
				case "System.UInt16":
					return (ushort)value;
				case "System.UInt32":
					return (uint)value;
				case "System.UInt64":
					return (ulong)value;
				case "System.Single":
					return (float)value;
				case "System.Decimal":
					return (decimal)value;
				default:
					return value;
			}
		}

		private void AddHeaderImgToCaption(GridField column)
		{
			SummaryRowSetting sumRowSet = this.ColumnSettings[column.Key];

			// When a column has a setting, that setting's Enabled and ShowSummaryButton flags
			// decide, and the global ShowSummariesButtons flag is ignored.
			if ((this.ShowSummariesButtons && sumRowSet == null) ||
				(sumRowSet != null && sumRowSet.Enabled && sumRowSet.ShowSummaryButton))
			{
				// Each button gets a generated marker ID, which CaptionPostTextRendered copies
				// onto the button span.
				column.HeaderCaption.XmlAttributes["sumButton"] = "True";

				//generate unique ID for this summary dropdown button
				column.HeaderCaption.XmlAttributes["sumId"] = ControlRunBot.GetXAttributeValue(new string[] { "mkr", "sumBtn" });
			}
		}

		#region Rest

		private void RenderSummaryDropDown(HtmlTextWriter writer)
		{
			string cssClass = this.ResolveCssClass("", 2);
			string listItemCssClass = this.ResolveCssClass("", 3);

			//here we output all of the checkbox images and labels
			//write the component on the footer - a div in which we should position stuff, and output all the checkboxes.
			ImageCheckBox img = new ImageCheckBox(this, this.Grid.RunBot, "check", "");

			writer.Write("<div id=\"" + this.Grid.ClientID + "_SummaryDropDown\" class=\"" + cssClass + "\" style=\"display:none; visibility: hidden; overflow:auto; text-align:left;\" >");
			writer.Write("<ul id=\"" + this.Grid.ClientID + "_SummaryDropDown_UL\"" +
				" style=\"margin: 0pt; padding: 0pt; margin-left:0px; list-style-type: none; list-style-image: none; list-style-position: outside; overflow:hidden; \">");



			// Every summary type except Custom gets a list item, in enum order. The same order is
			// used by SumNames for the client.
			foreach (SummaryType type in Enum.GetValues(typeof(SummaryType)))
			{
				if (type != SummaryType.Custom)
				{
					string invariantStr = GetCultureInvariantSummaryString(type, string.Empty);

					string li = string.Format("<li {0} class=\"{1}\">",
						Grid.RunBot.GetXAttributeString(new string[] {
							"mkr", 
							Enum.GetName(typeof(SummaryType), type) + "_item",
							"val", 
							((int)type).ToString(),
							"txt", 
							invariantStr
						}), listItemCssClass);

					// append the class for the item element
					writer.Write(li);

					//reflect the client side protocol for rendering the image through the url property
					img.AltText = invariantStr + " " + SR.GetString("LS_Summary_Unchecked_Alt");
					img.ToolTip = img.AltText;
					img.Render(writer);

					writer.Write(invariantStr);

					writer.Write("</li>");
				}
			}

			writer.Write("</ul>");
			// This second image is rendered in the checked state, after the list.
			img.State = CheckBoxState.Checked; img.AltText = ""; img.ToolTip = ""; img.Render(writer);
			#region SpecifyasspointerlocationsIErenderthemasinput(btn);
			string strOk = SR.GetString("LS_Summary_OkText");
			string strCancel = SR.GetString("LS_Summary_CancelText");

			writer.Write("<input type=\"button\" id=\"" + this.Grid.ClientID + "_SummaryDropDown_okBtn\" value=\"" + strOk + "\" />");
			writer.Write("<input type=\"button\" id=\"" + this.Grid.ClientID + "_SummaryDropDown_cancelBtn\" value=\"" + strCancel + "\" />");

			#endregion //SpecifyasspointerlocationsIErenderthemasinput(btn);
			writer.Write("</div>");

		}

		internal string GetCultureInvariantSummaryString(SummaryType summary, string customName)
		{
			string retVal = customName;

			// The name falls back in order: the custom name, then the localized resource, then the
			// enum name.
			if (string.IsNullOrEmpty(retVal))
				retVal = SR.GetString("LS_SummaryType_" + Enum.GetName(typeof(SummaryType), (SummaryType)summary));
			if (string.IsNullOrEmpty(retVal))
				retVal = Enum.GetName(typeof(SummaryType), (SummaryType)summary);

			return retVal;
		}
		#endregion //Rest

		#endregion

		#endregion //Overrides

		#region IClientState Members

		#region PropCount
		/// <summary>
		/// Gets the number of c# settings/properties that needs serialization. Each property 
		/// must be defined in the sister js file!
		/// </summary>
		protected override int PropCount
		{
			get
			{
				// This class sends no indexed properties. Its state goes through SaveClientObjects
				// and the client-only properties instead.
				return 1;// always 1.. well, more only if we go back to the normal properties again.
			}
		}
		#endregion //PropCount
		/// <summary>
		/// This method loads the client objects collection into the _propertyObjectList of the Framework.ControlRunBot. Must be overriden in all children classes and MUST call the base.SaveClientObjects first!!!
		/// All arrays must be added to the ArrayList in the order in which they will be read by the sister control
		/// </summary>
		/// <param name="propertyObjectList">The ArrayList that we are saving to.</param>
		/// <remarks>Every object implementing IClientState should be added straigh in the propertyObjectList container. This is the only way to engage client-server interaction of all members.</remarks>
		protected override void SaveClientObjects(ArrayList propertyObjectList)
		{

			base.SaveClientObjects(propertyObjectList);
			// This order, with summary infos first and the button last, must match the reads in
			// LoadClientObjects.
			foreach (ColumnSummaryInfo infos in this.ColumnSummaries)
			{
				propertyObjectList.Add(infos);
			}

			propertyObjectList.Add(SummaryButton);
		}
		/// <summary>
		/// Same as the 2 numbered overloads but goes only through those 
		/// implementing IClientState and call the overloaded LoadTransactionsList method.
		/// </summary>
		protected override void LoadClientObjectsTransactionList()
		{
			base.LoadClientObjectsTransactionList();

			foreach (ColumnSummaryInfo infos in this.ColumnSummaries)
			{
				((IClientState)infos).LoadTransationList(false);
			}
		}
		/// <summary>
		/// This method is called after the client state is received in order to sync this with the client.
		/// </summary>
		/// <param name="objects">A 3d array of properties. 1. For groups property sets ( base, controlbase, every level down), 2. for properties in the set and 3. for every property a set of values.</param>
		/// <returns>Returns the position index IN - IN THIS B A S E!!!.</returns>
		/// <remarks>The rrder of the sets and properties <b>MUST BE MAINTAINED IN THE SAME ORDER EVERYWHERE</b></remarks>
		protected override int LoadClientObjects(object[] objects)
		{
			int pos = base.LoadClientObjects(objects);

			for (int i = 0; i < this.ColumnSummaries.Count; i++)
			{
				((IClientState)this.ColumnSummaries[i]).LoadClientState(objects[pos + i] as object[]);
			}

			// The extra 1 skips the SummaryButton entry that SaveClientObjects appends after the
			// summary infos, so callers continue at the index just past it. The summary infos are
			// read by position, so the client must send them in the same order as ColumnSummaries.
			return pos + this.ColumnSummaries.Count + 1;
		}

		#region ViewState
		/// <summary>
		/// Called by the CLR and gets all properties that need to serialize themselves in viewstate. 
		/// </summary>
		/// <returns></returns>
		protected override object SaveViewState()
		{
			// The positions in this list are read back by index in LoadViewState and must stay in
			// this order. A null entry means the collection was never created, so the matching
			// load step is skipped.
			return new ArrayList{
				base.SaveViewState(),				
				((IStateManager)this.SummaryButton).SaveViewState(),
				this._settings == null ? null : ((IStateManager)this.ColumnSettings).SaveViewState(),
				_columnSummaries == null ? null : ((IStateManager)this.ColumnSummaries).SaveViewState(),
			};
		}
		/// <summary>
		/// Called by the CLR and gets all properties that need to deserialize themselves from viewstate. 
		/// </summary>
		/// <returns></returns>
		protected override void LoadViewState(object savedState)
		{
			ArrayList states = (ArrayList)savedState;
			base.LoadViewState(states[0]);
			if (states[1] != null)
				((IStateManager)this.SummaryButton).LoadViewState(states[1]);
			if (states[2] != null)
				((IStateManager)this.ColumnSettings).LoadViewState(states[2]);
			if (states[3] != null)
				((IStateManager)this.ColumnSummaries).LoadViewState(states[3]);
		}
		/// <summary>
		/// Called by the CLR and gets all properties that need to start track changes and serialize them to viewstate. 
		/// </summary>
		/// <returns></returns>
		protected override void TrackViewState()
		{
			base.TrackViewState();

			// Only the child objects that already exist are tracked here. Collections created
			// later start tracking in their own getters.
			if (((IStateManager)this).IsTrackingViewState)
			{
				if (this._settings != null)
					((IStateManager)this._settings).TrackViewState();				
				if (this._columnSummaries != null)
					((IStateManager)this._columnSummaries).TrackViewState();
				if (this._summaryButton != null)
					((IStateManager)this._summaryButton).TrackViewState();
			}
		}
		#endregion //ViewState

		/// <summary>
		/// Serializes all the client properties on __ig_props object
		/// </summary>
		protected override void SaveClientProperties()
		{
			//test for the first base class save first and save this objects props
			base.SaveClientProperties();

			//these are the names on client side that hold the values of src of the universal image. We send it once here.
			WriteClientOnlyProperty("srcc", "ig_checkbox_on.gif");
			WriteClientOnlyProperty("srcu", "ig_checkbox_off.gif");

			//these will be serialized as the alt/tool tip property of the universal imges
			WriteClientOnlyProperty("srct", " " + SR.GetString("LS_Summary_Checked_Alt"));
			WriteClientOnlyProperty("srut", " " + SR.GetString("LS_Summary_Unchecked_Alt"));

			//this is the css class
			WriteClientOnlyProperty("srri", this.ResolveCssClass("", 3));

			// Animation options
			this.WriteClientOnlyProperty("srae", AnimationEnabled);
			this.WriteClientOnlyProperty("srat", AnimationType);
			this.WriteClientOnlyProperty("srad", AnimationDurationMs);

			// for simpe hack initial column summary count
			WriteClientOnlyProperty("srsc", this.ColumnSummaries.Count);

			WriteClientOnlyProperty("srsb", ShowSummariesButtons);

			//write sum names.
			WriteClientOnlyProperty("srsn", SumNames);

			// For the simple problem show/hide of the caption when sumrow is enabled
			if (this.ColumnSummaries.GetMaxSummaryCount() > 0 
				&& this.Grid != null 
				&& !this.Grid.IsDesignMode
                && this.Grid.Fields != null
                && this.Grid.Fields.Count > 0
                && (this.Grid.CustomBinding || this.FirstEnabledColSumInfo() != null))
                
			{
				// The record count is taken from the first column whose summary row is enabled.
				// Without custom binding, it is written only when such a column exists.
				WriteClientOnlyProperty("srrecnum", this.Grid.CustomBinding
					? this.Grid.Rows.Count
					: this.Grid.GetDataView().DataAdapter.Records.GetCount(this.GetFieldName(this.Grid.Fields.FromKey(this.FirstEnabledColSumInfo().ColumnKey) as GridField)));
			}
			WriteClientOnlyProperty("srmaxsumc", this.ColumnSummaries.GetMaxSummaryRows());

		}
		/// <summary>
		/// Gets first enabled setting key
		/// </summary>
		/// <returns></returns>
		private ColumnSummaryInfo FirstEnabledColSumInfo()
		{
			foreach (ColumnSummaryInfo info in this.ColumnSummaries)
			{
				SummaryRowSetting setting = this.ColumnSettings[info.ColumnKey];
				if((setting == null || setting.Enabled) && this.Grid.Fields.FromKey(info.ColumnKey) != null)
					return info;
			}

			return null;
		}
		/// <summary>
		/// Serializes all the client collections on __ig_collections object
		/// </summary>
		protected override void SaveClientCollections(ArrayList collectionList)
		{
			base.SaveClientCollections(collectionList);

			collectionList.Add(this.ColumnSettings);
		}


		protected override void LoadClientCollections(object[] data)
		{
			// Settings changed on the client arrive keyed by column key. Unknown keys get a new
			// setting so the client state is not lost.
			Dictionary<string, object> settings = data[0] as Dictionary<string, object>;

			foreach (KeyValuePair<string, object> pair in settings)
			{
				SummaryRowSetting s = this.ColumnSettings[pair.Key];
				if (s == null)
				{
					s = new SummaryRowSetting();
					s.ColumnKey = pair.Key;
					this.ColumnSettings.Add(s);
				}

				if (s != null)
				{
					((IClientState)s).LoadClientProperties(pair.Value as object[]);
				}
			}
		}

		#region OnAction

		/// <summary>
		/// Processes the summary actions sent from the client.
		/// </summary>
		/// <param name="actionType">Action name/type.</param>
		/// <param name="id">First argument - property name.</param>
		/// <param name="value">Second argument - property value.</param>
		/// <param name="tag">Tag argument which can be set with the arguments.</param>
		protected override void OnAction(string actionType, object id, object value, object tag)
		{
			// Action names must match the names the client script sends. Unknown names only
			// trigger the rebind and footer checks below.
			if (actionType == "AddSum")
			{
				if (value != null)
				{
					this.AddColumnSummaries(value.ToString(), tag);
				}
			}
			else if (actionType == "RemoveSum")
			{
				if (value != null)
				{
					this.RemoveColumnSummaries(value.ToString(), tag);
				}
			}
			else if (actionType == "AddRange")
			{
				if (value != null)
				{
					this.AddColumnSummaryRange(value, tag);
				}
			}
			else if (actionType == "ClearColumnSummaries")
			{
				this.ColumnSummaries.Clear();
			}

			// After any change, a grid that has a data source is rebound so the footer reflects
			// the new summaries.
			if (this.Grid.DataSource != null)
			{
				this.Grid.RequireDataBinding(true);
			}

			// update footer visibility state
			if (this.Grid.EnableDataViewState)
			{
				int maxSumCount = this._columnSummaries != null ? ColumnSummaries.GetMaxSummaryCount() : 0;
				// With data view state, removing every summary hides the footer.
				if (maxSumCount == 0)
				{
					this.Grid.ShowFooterInternal = false;
				}
			}
		}

        private void AddColumnSummaryRange(object keys, object value)
		{
			//columndnames
			object[] columnKeys = keys as object[];

			//array of summary infos 
			object[] seq = value as object[];

			int i = 0;

			// The keys and summary arrays are parallel, so the i-th key pairs with the i-th
			// summary set.
			foreach (object colKey in columnKeys)
			{
				AddColumnSummaries(colKey.ToString(), seq[i]);
				i++;
			}


		}

		private void AddColumnSummaries(string columnKey, object value)
		{

			ColumnSummaryInfo colSumInfo = this.ColumnSummaries[columnKey];

			if (colSumInfo == null)
			{
				colSumInfo = new ColumnSummaryInfo();
				colSumInfo.ColumnKey = columnKey;

				this.ColumnSummaries.Add(colSumInfo);
			}

			object[] vals = value as object[];
			//it may come as single value also
			if (vals == null)
				vals = new object[] { value };

			foreach (object val in vals)
			{
				var dict = val as Dictionary<string, object>;
				Summary s = new Summary();
				// Each dictionary must contain "val", the numeric summary type, and "name", the
				// custom name.
				s.SummaryType = (SummaryType)dict["val"];
				s.CustomSummaryName = (string)dict["name"];

				colSumInfo.Summaries.Add(s);

				// For normal bound grid adding summary field to adapter, cusotm bound adapter does not support that
				if (this.Grid != null)
				{
					DataSourceObjectView dataView = this.Grid.GetDataView();
					if (dataView != null && dataView.DataAdapter != null)
						dataView.DataAdapter.AddSummaryField(columnKey);
				}
			}

		}

		/// <summary>
		/// Removes the summaries that the client side has.
		/// </summary>
		/// <param name="columnKey">Summary column key</param>
		/// <param name="value">Summaries object array</param>
		private void RemoveColumnSummaries(string columnKey, object value)
		{
			ColumnSummaryInfo colSumInfo = this.ColumnSummaries[columnKey];

			if (colSumInfo != null)
			{
				// set up the summaries array
				object[] vals = value as object[];

				//it may come as single value also - convert it
				if (vals == null)
					vals = new object[] { value };

				foreach (object val in vals)
				{
					var dict = val as Dictionary<string, object>;
					Summary s = null;
					SummaryType summVal = (SummaryType)dict["val"];

					// Custom summaries are matched by name, and the others by type.
					if (summVal == SummaryType.Custom)
					{
						string sumName = (string)dict["name"];
						s = colSumInfo.Summaries.CustomSummaryByName(sumName);
					}
					else
					{
						s = colSumInfo.Summaries[summVal];
					}

					if (s != null)
					{
						colSumInfo.Summaries.Remove(s);
					}
				}

				// remove the summary column if needed
				if (colSumInfo.Summaries.Count <= 0)
				{
					this.ColumnSummaries.Remove(colSumInfo);
				}

			}
		}
		#endregion //OnAction

		/// <summary>
		/// Returns a '|' delimited string containing the localized summary names.
		/// By default it follows the normal order of the enumeration values and separate each name 
		/// with '|' character.
		/// </summary>
		/// <returns>A '|' delimited names list.</returns>
		private string SumNames
		{
			get
			{

				string res = "";

				foreach (SummaryType val in Enum.GetValues(typeof(SummaryType)))
				{
					//normal UI print
					if (val != SummaryType.Custom)
					{
						res += GetCultureInvariantSummaryString(val, string.Empty) + "|";
					}
				}

				// remove the trailing '|'
				res = res.Substring(0, res.Length - 1);

				return res;
			}
		}

		#endregion //IClientState Members

		#region Cloner implementation

		ColumnSettingCollection IColumnSettings.ColumnSettings
		{
			get
			{
				if (_settings == null)
				{
					_settings = new SummaryRowSettings(this.Grid);
					if (((IStateManager)this).IsTrackingViewState)
						((IStateManager)_settings).TrackViewState();
				}

				return _settings;
			}

		}

		string IColumnSettings.ItemName
		{
			get
			{
				return SR.GetString("FooterSummariesColumnSettingName");
			}
		}

		/// <summary>
		/// Creates a copy of the object
		/// </summary>
		/// <returns></returns>
		public override object Clone()
		{
			SummaryRow obj = (SummaryRow)base.Clone();

			if (this._settings != null && this.ColumnSettings.Count > 0)
			{
				for (int i = this.ColumnSettings.Count, j = 0; j < i; j++)
				{
					((ColumnSettingCollection)obj.ColumnSettings).Add((ColumnSetting)this.ColumnSettings[j].Clone());
				}

			}

			if (this._columnSummaries != null && this._columnSummaries.Count > 0)
			{
				for (int i = this._columnSummaries.Count, j = 0; j < i; j++)
				{
					obj.ColumnSummaries.Add((ColumnSummaryInfo)this.ColumnSummaries[j].Clone());
				}
			}

			// The clone shares this button instance and does not copy it.
			obj._summaryButton = this.SummaryButton;

			return obj;
		}

		/// <summary>
		/// Copies over settings...
		/// </summary>
		/// <param name="obj">Object to copy this to</param>
		/// <param name="deep">Deep coopy - suapply new references to collections and custom objects</param>
		public override void CopyTo(ObjectBase obj, bool deep)
		{
			base.CopyTo(obj, deep);

			SummaryRow other = (SummaryRow)obj;
			if (deep)
			{
				if (this._settings != null && this.ColumnSettings.Count > 0)
				{
					for (int i = this.ColumnSettings.Count, j = 0; j < i; j++)
					{
						((ColumnSettingCollection)other.ColumnSettings).Add((ColumnSetting)this.ColumnSettings[j].Clone());
					}

				}

				if (this._columnSummaries != null && this._columnSummaries.Count > 0)
				{
					for (int i = this._columnSummaries.Count, j = 0; j < i; j++)
					{
						other.ColumnSummaries.Add((ColumnSummaryInfo)this.ColumnSummaries[j].Clone());
					}
				}
			}

			other._summaryButton = this.SummaryButton;

			if (other.Grid != null && this.Grid != null)
			{
				// Handlers are copied from this grid's event list onto the target grid.
				if (this.HasCalculateCustomSummaryHandled)
					other.Grid.GridEvents.AddHandler(WebDataGrid.EventCalculateCustomSummaryID,
						     this.Grid.GridEvents[WebDataGrid.EventCalculateCustomSummaryID]
						);
				if (this.HasSummaryCalculatedHandled)
					other.Grid.GridEvents.AddHandler(WebDataGrid.EventSummaryCalculatedID,
						     this.Grid.GridEvents[WebDataGrid.EventSummaryCalculatedID]
						);
			}
		}


		void IInheritableBehavior.CopyBandEvents(IBand band)
		{
			if (this.Grid != null)
			{
				if (band is Band)
				{
					System.ComponentModel.EventHandlerList list = (band as Band).BehaviorEvents;
					if (list[Band.EventCalculateCustomSummaryID] != null)
						this.Grid.GridEvents.AddHandler(WebDataGrid.EventCalculateCustomSummaryID, list[Band.EventCalculateCustomSummaryID]);
					// The band's CalculateSummary handlers are added under the summary
					// event ID.
					if (list[Band.EventCalculateSummaryID] != null)
						this.Grid.GridEvents.AddHandler(WebDataGrid.EventCalculateSummaryID, list[Band.EventCalculateSummaryID]);
					if (list[Band.EventSummaryCalculatedID] != null)
						this.Grid.GridEvents.AddHandler(WebDataGrid.EventSummaryCalculatedID, list[Band.EventSummaryCalculatedID]);
				}
				else if (band is WebHierarchicalDataGrid)
				{
					System.ComponentModel.EventHandlerList list = (band as WebHierarchicalDataGrid).GridView.GridEvents;
					if (list[WebDataGrid.EventCalculateCustomSummaryID] != null)
						this.Grid.GridEvents.AddHandler(WebDataGrid.EventCalculateCustomSummaryID, list[WebDataGrid.EventCalculateCustomSummaryID]);
					// The grid's CalculateSummary handlers are added under the summary
					// event ID.
					if (list[WebDataGrid.EventCalculateSummaryID] != null)
						this.Grid.GridEvents.AddHandler(WebDataGrid.EventCalculateSummaryID, list[WebDataGrid.EventCalculateSummaryID]);
					if (list[WebDataGrid.EventSummaryCalculatedID] != null)
						this.Grid.GridEvents.AddHandler(WebDataGrid.EventSummaryCalculatedID, list[WebDataGrid.EventSummaryCalculatedID]);
				}
			}
		}
		#endregion // Cloner implementation
    }
}
