/*
 * Fixes chosen grid columns to the left or right while the other columns scroll horizontally
 * inside a wrapper between them. OnLoad subscribes handlers to the grid's rendering events. At
 * PreRender every field is stamped with a fixedDir attribute ("Left", "Right" or "None") and a
 * width class. The rendering handlers then cancel the default XSLT output and emit templates that
 * split header, footer, filter, record and add-new rows into three colspan blocks by testing that
 * attribute. OnAction changes FixedColumns from client requests and raises FixedStateChanged,
 * while view state and client properties carry the fixed list and registered CSS class names
 * between requests.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Drawing.Design;
using Infragistics.Web.UI.Framework;
using System.IO;
using System.Xml;

using System.Data;
using Infragistics.Web.UI.GridControls;
using System.ComponentModel.Design;


namespace Infragistics.Web.UI.GridControls
{
	#region Column Fixing Behavior
	
	/// <summary>
	/// ColumnFixing adds support in <tt>WebDataGrid</tt> for fixed column functionality which allows the end users to fix a column while scrolling horizontally.
	/// </summary>
	[LocalizedDescription("BHVRD_ColumnFixing")]
	[Infragistics.Web.UI.Framework.LocalizedDisplayName("BHVR_ColumnFixing")]
	public class ColumnFixing : GridBehavior, IColumnFixing, IBehaviorInterface, IColumnSettings, Infragistics.Web.UI.Framework.Persistence.ISupportPersistence
	{
		#region Properties

		#region Constants
		/// <summary>
		/// Keys under which the public appearance properties store their values through GetValue
		/// and SetValue; each of these nine keys backs exactly one property, so reusing a key would
		/// make two properties share one stored value.
		/// </summary>
		private const string SHOWLEFTSEPARATOR = "P0";
		private const string SHOWRIGHTSEPARATOR = "P1";

		private const string SHOWFIXBUTTONS = "P2";

		private const string HEADERCSSCLASS = "P3";
		private const string CELLCSSCLASS = "P4";
		private const string FOOTERCSSCLASS = "P5";
		private const string SEPARATORCSSCLASS = "P6";

		private const string AUTOADJUSTCELLS = "P7";
		private const string FIXBUTTONALIGNMENT = "P8";

		/// <summary>
		/// Integer slots in the behavior's positional value storage. FIXEDCOLUMNSINFO holds the
		/// fixed column list as an array of [column key, location] pairs, written by
		/// SaveClientProperties and read back by LoadClientPropsTransactionList; FIXLOCATION backs
		/// the FixLocation property.
		/// </summary>
		private const int FIXEDCOLUMNSINFO = 1;
		private const int FIXLOCATION = 2;

		/// <summary>
		/// Indexes into _roleInfos handed to ResolveCssClass; the first five must stay 0 to 4 to
		/// match the order of that array and the count returned by GetRoleCount. SCROLLDIVSTYLE is
		/// 5, beyond that array, and is passed only to StyleBot.GetStyleClassString when building
		/// the client row template.
		/// </summary>
		private const int HEADERROLE = 0;
		private const int CELLROLE = 1;
		private const int FOOTERROLE = 2;
		private const int SEPARATORROLE = 3;
		private const int PINBUTTONROLE = 4;
		private const int SCROLLDIVSTYLE = 5;

		/// <summary>
		/// Marker value that tags the overflow-hidden div wrapping the unfixed cells; the same
		/// value is used for header, footer and data rows and is also exposed through
		/// ScrollDivMarker.
		/// </summary>
		private const string _scrollDivMarker = "unfixedDiv";
        /// <summary>
        /// Default image file names. InitializePinButton gives PinButton the three Unfix images and
        /// InitializeUnpinButton gives UnpinButton the three Fix images; SetupButton renders
        /// PinButton for columns that are not fixed and UnpinButton for fixed ones.
        /// </summary>
        private const string _buttonImageUrl = "igg_Unfix.gif";
        private const string _buttonImageUrlHovered = "igg_UnfixHover.gif";
        private const string _buttonImageUrlPressed = "igg_UnfixPressed.gif";
        private const string _buttonImagePinedUrl = "igg_Fix.gif";
        private const string _buttonImagePinedUrlHovered = "igg_FixHover.gif";
        private const string _buttonImagePinedUrlPressed = "igg_FixPressed.gif";
        #endregion

        #region Member Variables

        /// <summary>
        /// Created on first read of IColumnSettings.ColumnSettings; SaveViewState stores null in
        /// its slot while this is still null.
        /// </summary>
        private ColumnFixingSettings _settings;
		/// <summary>
		/// Created on first read of FixedColumns, with the grid reference current at that moment.
		/// </summary>
		private FixedColumnInfoCollection _fixedColumns;

		/// <summary>
		/// Inline rule that strips borders, padding, margins and background from the wrapper cells
		/// around each region. In design mode or app-stylist rendering it is written directly as a
		/// style attribute; otherwise CreateCssClassVariables registers copies of it as CSS
		/// classes. The design-time scrollbar swaps its " top;" for " bottom;", so that text must
		/// stay present for the swap to work.
		/// </summary>
		private string _stopperStyle = "border-width: 0px !important; background-color: Transparent; padding: 0px 0px 0px 0px !important; margin: 0px 0px 0px 0px; background-image: none; vertical-align: top; text-align: left;";
		/// <summary>
		/// Class names returned by the CSS registry in CreateCssClassVariables. The td variants are
		/// registered with the table-cell selector pattern and the th variants with an empty
		/// selector; all four go into view state so callbacks keep the names the client already
		/// holds.
		/// </summary>
		private string _tdStopperCssClass = "";
		private string _thStopperCssClass = "";
		private string _thFixedCapStopperCssClass = "";
		private string _tdFixedStopperCssClass = "";

		/// <summary>
		/// Maps each top-level field key to the registered class name carrying its width rule.
		/// AddAttributesToField fills it, unfixed fields reference it through the colWidthCss
		/// attribute, and SaveClientProperties sends each entry to the client as a full selector
		/// under "&lt;key&gt;_cw".
		/// </summary>
		private System.Collections.Hashtable _columnWidthCssClasses;
		/// <summary>
		/// Selector patterns whose {0} is replaced with a registered class name. The IE6 form uses
		/// descendant combinators in place of the child combinator "&gt;", so "TBODY &gt; TR &gt;
		/// TD.c5" becomes "TBODY TR TD.c5".
		/// </summary>
		private string _tdCssSelector = "TBODY > TR > TD.{0}";
		private string _tdCssSelectorIE6 = "TBODY TR TD.{0}";

		/// <summary>
		/// Registered only for non-IE user agents, as a "left: 0px;" rule; under IE it stays the
		/// empty string and the branches that would apply it are skipped.
		/// </summary>
		private string _scrollDivCssClass = "";
		/// <summary>
		/// Backing fields for the header buttons; the Initialize methods rebuild them on every load
		/// so they use the grid's RunBot.
		/// </summary>
		private GridBehaviorsImageButton _pinButton;
        private GridBehaviorsImageButton _unpinButton;

		/// <summary>
		/// State from the last "FixColumn" action: whether a change happened, the first affected
		/// column, whether any column was newly fixed, and whether the request carried a tag.
		/// SaveClientProperties sends these to the client as fscFixed, fscKey, fscDir and fByKey.
		/// </summary>
		private bool _isFixedStateChanged;
		private FixedColumnInfo _eventColumnInfo;
		private bool _IsFixed;
		private bool _fixedByKeyboard;
		/// <summary>
		/// Entries merged into FixedColumns at PreRender, skipping keys that are already fixed.
		/// </summary>
		private System.Collections.Generic.List<FixedColumnInfo> _pendingFixedColumns;

        //event handlers
        private GridBehaviorEvents.CreateCustomTemplateHandler _gridCreateCustomTemplates;
		/// <summary>
		/// Each delegate is kept so OnLoad subscribes it only once through its null check and
		/// OnUnload can remove the very same instance before clearing the field.
		/// </summary>
		private GridBehaviorEvents.RecordItemsXslRenderingHandler _gridRecordItemsXslRendering;
		private GridBehaviorEvents.CaptionXslRenderingHandler _gridCaptionXslRenderingHandler;
		private GridBehaviorEvents.CalculatingProjectedInnerTableWidthHandler _gridCalculatingProjectedInnerTableWidthHandler;
		private GridBehaviorEvents.PreRenderHandler _gridPreRenderHandler;
		private GridBehaviorEvents.BeforeOuterTableRenderHandler _gridBeforeOuterTableRenderHandler;
		private GridBehaviorEvents.BeforeFilterItemApplyTemplateHandler _beforeFilterItemApplyTemplateHandler;
		private GridBehaviorEvents.BeforeFilterItemMatchTemplateHandler _beforeFilterItemMatchTemplateHandler;
		private GridBehaviorEvents.FilterItemXmlAttributesHandler _filterItemXmlAttributesHandler;
		private GridBehaviorEvents.RecordsXslRenderingHandler _recordsXslRenderingHandler;
		private GridBehaviorEvents.DesignTimeHorizontalScrollbarRenderingHandler _designTimeHorizontalScrollbarRenderingHandler;
		private GridBehaviorEvents.ClientRecordTemplateRenderingEventHandler _clientRecordTemplateRenderingEvent;
		private GridBehaviorEvents.AddCellCssClassEventHandler _addCellCssClassEventHandler;
		private GridBehaviorEvents.HeaderXslRenderingHandler _headerXslRenderingHandler;
		private GridBehaviorEvents.HeaderSizeRowXslRenderingHandler _headerSizeRowXslRenderingHandler;
		private GridBehaviorEvents.GeneratingFooterAttributesHandler _generatingFooterAttributesHandler;
		private GridBehaviorEvents.BeforeRenderingFooterSizeRowHandler _beforeRenderingFooterSizeRow;
		private GridBehaviorEvents.FooterXslRenderHandler _footerXslRenderHandler;
		private GridBehaviorEvents.ClearDataSourceHandler _clearDataSource;

        /// <summary>
        /// Per header-level region flags built lazily by HeaderLevelFixedColNum; stays null for
        /// grids without a header layout.
        /// </summary>
        private Dictionary<int, List<bool>> _headerLevelFixedColNum = null;

        /// <summary>
        /// One entry per styling role, in the order HEADERROLE through PINBUTTONROLE. The cell
        /// entry's selector is rebuilt in OnLoad for the current user agent, so the initializer
        /// value applies only until the first load.
        /// </summary>
        private Framework.AppStyling.RoleInfo[] _roleInfos = new Framework.AppStyling.RoleInfo[]
        {
            new Framework.AppStyling.RoleInfo("FixedColumnHeaderCssClass", -1, null, 50),
            new Framework.AppStyling.RoleInfo("FixedColumnCellCssClass", -1, string.Format("TBODY.{0}FixedColumnCellCssClass>TR>TD", "igg_" + Framework.AppStyling.StyleInfoCatalog.SelectorStyleSetNamePlaceHolder), 120),
            new Framework.AppStyling.RoleInfo("FixedColumnFooterCssClass", -1, null, 150),
            new Framework.AppStyling.RoleInfo("FixedColumnSeparatorCssClass", -1, null, 0),
            new Framework.AppStyling.RoleInfo("FixedColumnPinButtonCssClass", -1, null, 0)
        };

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnFixing" /> class.
        /// </summary>
        public ColumnFixing()
            : base() { }

        #endregion

        #region Base Members

        #region XAttr
        /// <summary>
        /// Attribute name used when the generated XSLT sets the marker attribute on unfixed scroll
        /// divs and copies it onto data cells.
        /// </summary>
        internal string XAttr { get { return "data-ig"; } }        
        #endregion

        #region Name
        /// <summary>
		/// Gets the name of the behavior. This is a unique Key that allows instantiation of the behavior from the Behaviors
		/// collection.
		/// </summary>
		/// <value></value>
		public override string Name
		{
			get
			{
				// Behaviors collection key; SaveSettings passes the same string when storing
				// persistence data.
				return "ColumnFixing";
			}
		}
		#endregion

        #region PinButton

        /// <summary>
        /// Gets the PinButton
        /// </summary>
        [LocalizedDescription("LD_P_ColumnFixingFixButton")]
        [NotifyParentProperty(true)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedCategory("LC_Appearance")]
        public GridBehaviorsImageButton PinButton
        {
            get
            {
                // Lazily built when read before load; once OnLoad has run, InitializePinButton has
                // already replaced any earlier instance.
                if (this._pinButton == null)
                {
                    this.InitializePinButton();
                }
                return this._pinButton;
            }
        }

        /// <summary>
        /// Builds the pin button and applies default images. Without a grid, the button is bound to
        /// a RunBot created around a null grid. With a grid, a new button bound to the grid's
        /// RunBot replaces the old one, carrying over only AltText and the three image URLs.
        /// Because OnLoad calls this on every load, values set on those four properties before load
        /// survive; any other state of the old instance is not copied.
        /// </summary>
        private void InitializePinButton()
        {
            if (this.Grid == null)
            {
                this._pinButton = new GridBehaviorsImageButton(new RunBot(this.Grid), "", SR.GetString("LD_WDG_ColFix_PinBtnToolTip"));
            }
            else
            {
                GridBehaviorsImageButton btn = new GridBehaviorsImageButton(this.Grid.RunBot, "", SR.GetString("LD_WDG_ColFix_PinBtnToolTip"));
                if (this._pinButton != null)
                {
                    btn.AltText = this._pinButton.AltText;
                    btn.ImageUrl = this._pinButton.ImageUrl;
                    btn.HoverImageUrl = this._pinButton.HoverImageUrl;
                    btn.PressedImageUrl = this._pinButton.PressedImageUrl;
                }
                this._pinButton = btn;
            }
            this._pinButton.SetupDefaultImages(_buttonImageUrl, _buttonImageUrlHovered, _buttonImageUrlPressed);
        }
        #endregion

        #region UnpinButton

        /// <summary>
        /// Gets the UnpinButton
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [NotifyParentProperty(true)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_P_ColumnFixingFixButtonPinned")]
        public GridBehaviorsImageButton UnpinButton
        {
            get
            {
                if (this._unpinButton == null)
                {
                    this.InitializeUnpinButton();
                }
                return this._unpinButton;
            }

        }

        /// <summary>
        /// Same pattern as InitializePinButton for the button shown on fixed columns: only AltText
        /// and the three image URLs move to the new instance, and the Fix image set is applied as
        /// the default.
        /// </summary>
        private void InitializeUnpinButton()
        {
            if (this.Grid == null)
            {
                this._unpinButton = new GridBehaviorsImageButton(new RunBot(this.Grid), "", SR.GetString("LD_WDG_ColFix_UnpinBtnToolTip"));
            }
            else
            {
                GridBehaviorsImageButton btn = new GridBehaviorsImageButton(this.Grid.RunBot, "", SR.GetString("LD_WDG_ColFix_UnpinBtnToolTip"));
                if (this._unpinButton != null)
                {
                    btn.AltText = this._unpinButton.AltText;
                    btn.ImageUrl = this._unpinButton.ImageUrl;
                    btn.HoverImageUrl = this._unpinButton.HoverImageUrl;
                    btn.PressedImageUrl = this._unpinButton.PressedImageUrl;
                }
                this._unpinButton = btn;
            }
            this._unpinButton.SetupDefaultImages(_buttonImagePinedUrl, _buttonImagePinedUrlHovered, _buttonImagePinedUrlPressed);
        }
        #endregion

        /// <summary>
        /// Gets or sets the flag indicating to show fix column separator at the left or top of the spined left fixed column if grid has fined left fixed column. By default show separator as visible.
        /// </summary>
        [LocalizedDescription("LD_P_ColumnFixingShowLeftFixedColumnSeparator")]
        [DefaultValue(true)]
        [LocalizedCategory("LC_Appearance")]
        [NotifyParentProperty(true)]
        public bool ShowLeftSeparator
        {
            get
            {
                // Defaults to true. BeforeOuterTableRender writes the left separator div only when
                // this is true and at least one column is fixed to the left.
                return (this.GetValue<bool>(ColumnFixing.SHOWLEFTSEPARATOR, true));
            }
            set
            {
                this.SetValue(ColumnFixing.SHOWLEFTSEPARATOR, value);
            }
        }

        /// <summary>
        /// Gets or sets the flag indicating to show fix column separator at the right or bottom of the spined right fixed column if grid has fined right fixed column. By default show separator as visible.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(true)]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_P_ColumnFixingShowRightFixedColumnSeparator")]
        public bool ShowRightSeparator
        {
            get
            {
                // Defaults to true; the right separator div is written only when this is true and
                // at least one column is fixed to the right.
                return (this.GetValue<bool>(ColumnFixing.SHOWRIGHTSEPARATOR, true));
            }
            set
            {
                this.SetValue(ColumnFixing.SHOWRIGHTSEPARATOR, value);
            }
        }

        #region ColumnSettings
        /// <summary>
        /// Determines if this column setting collection should be serialized or not.
        /// </summary>
        protected bool ShouldSerializeColumnSettings()
        {
            // Always true, so the designer serializes the column settings collection regardless of
            // its contents.
            return true;
        }

        /// <summary>
        /// Gets a collection of column settings objects for this grid behavior.
        /// </summary>
		[LocalizedDescription("LD_P_ColumnFixingSettings")]
        [NotifyParentProperty(true)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor("Infragistics.Web.UI.Design.ColumnSettingCollectionTypeEditor," + AssemblyRef.DesignAssembly, typeof(UITypeEditor))]
        public ColumnFixingSettings ColumnSettings
        {
            get
            {
                // Goes through the explicit interface property so the lazy creation and view-state
                // tracking there apply to this accessor too.
                return ((IColumnSettings)this).ColumnSettings as ColumnFixingSettings;
            }
        }

        #endregion

        #region FixedColumns

		/// <summary>
		/// Gets the collection of <tt>FixedColumnInfo</tt> objects for the WebDataGrid.
		/// </summary>
		[Infragistics.Web.UI.Framework.Persistence.PersistenceIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable( false )]
		[LocalizedDescription("LD_P_FixedColumnInfoCollection")]
		public FixedColumnInfoCollection FixedColumns
		{
			get
			{
				// The collection receives this.Grid at creation; if first read before the behavior
				// is attached to a grid, it is created with a null grid and kept.
				if (_fixedColumns == null)
				{
					_fixedColumns = new FixedColumnInfoCollection(this.Grid);					
				}
				return _fixedColumns;
			}

		}

		#endregion

        /// <summary>
		/// Gets or sets a value indicating the alignment of the fix column. By default it is the left.
		/// </summary>
		/// <value>The fix location of column.</value>
        [NotifyParentProperty(true)]
        [DefaultValue(FixLocation.Left)]
        [LocalizedDescription("LD_P_ColumnFixingDefaultFixLocation")]
		public Infragistics.Web.UI.GridControls.FixLocation FixLocation
		{
			get
			{
                // Defaults to Left when no value has been stored under FIXLOCATION.
                return (Infragistics.Web.UI.GridControls.FixLocation)GetValue(ColumnFixing.FIXLOCATION, Infragistics.Web.UI.GridControls.FixLocation.Left);
			}
			set
			{
                SetValue(ColumnFixing.FIXLOCATION, value);
			}
		}

        /// <summary>
        /// Gets or sets the flag indicating to show fix buttons in column headers. By default show fix buttons as visible.
        /// </summary>
        [DefaultValue(true)]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_P_ColumnFixingShowFixButtons")]
        public bool ShowFixButtons
        {
            get
            {
                // Default for every column without its own ColumnFixingSetting;
                // AddAttributesToField uses a column's ShowFixButton setting instead when one
                // exists.
                return (this.GetValue<bool>(ColumnFixing.SHOWFIXBUTTONS, true));
            }
            set
            {
                this.SetValue(ColumnFixing.SHOWFIXBUTTONS, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether cell items adjust their height so that there's no horizontal scrollbar. By default it is not adjust.
        /// </summary>
        [DefaultValue(false)]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_P_ColumnFixingAutoAdjust")]
		public bool AutoAdjustCells
		{
			get
			{
                // Sent to the client as "cfach"; this class only forwards the value.
                return (this.GetValue<bool>(ColumnFixing.AUTOADJUSTCELLS, false));
			}
			set
			{
                this.SetValue(ColumnFixing.AUTOADJUSTCELLS, value);
			}
			
		}

        /// <summary>
		/// Gets or sets the alignment option of fix buttons in header
		/// </summary>
        [NotifyParentProperty(true)]
        [DefaultValue(HeaderButtonAlignment.Right)]
        [LocalizedDescription("LD_P_CFixS_ButtonAlignment")]
		public HeaderButtonAlignment FixButtonAlignment
		{
			get
			{
                // Default alignment for columns without a ColumnFixingSetting: Right puts the
                // button flag in the caption's rightButton attribute, any other value in
                // leftButton. Also sent to the client as "cfbtna".
                return (HeaderButtonAlignment)GetValue(ColumnFixing.FIXBUTTONALIGNMENT, HeaderButtonAlignment.Right);
			}
			set
			{
                SetValue(ColumnFixing.FIXBUTTONALIGNMENT, value); 
			}
		}

        /// <summary>
		/// Gets or sets a cascading style sheet (CSS) class that defines the appearance of the fixed column separator in WebDataGrid control in client side.
		/// </summary>
		/// <value>A <b>string</b> identifying a CSS class that defines the appearance of the fixed column separator in <tt>WebDataGrid</tt> control in client side.</value>
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_P_ColumnFixingSeparatorCssClass")]
        [DefaultValue("")]
        [LocalizedCategory("LC_Appearance")]
		public string SeparatorCssClass
		{
			get
			{
                // Resolved against SEPARATORROLE and applied to both separator divs written in
                // BeforeOuterTableRender.
                return this.GetValue<string>(ColumnFixing.SEPARATORCSSCLASS, "");
			}
			set
			{
                this.SetValue(ColumnFixing.SEPARATORCSSCLASS, value);
            }
		}

        /// <summary>
		/// Gets or sets a cascading style sheet (CSS) class that defines the appearance of fixed column header cells in the WebDataGrid.
		/// </summary>
		/// <value>A <b>string</b> identifying a CSS class that defines the appearance of the fixed column header cells in the WebDataGrid.</value>
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_P_ColumnFixingHeaderCssClass")]
		public string HeaderCssClass
		{
			get
			{
                // Resolved against HEADERROLE and appended to fixed caption classes when the XSLT
                // $location parameter is 'top'.
                return this.GetValue<string>(ColumnFixing.HEADERCSSCLASS, "");
			}
			set
			{
                this.SetValue(ColumnFixing.HEADERCSSCLASS, value);
			}
		}

        /// <summary>
		/// Gets or sets a cascading style sheet (CSS) class that defines the appearance of fixed column footer cells in the WebDataGrid.
		/// </summary>
		/// <value>A <b>string</b> identifying a CSS class that defines the appearance of the fixed column footer cells in the WebDataGrid.</value>
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_P_ColumnFixingFooterCssClass")]
        [DefaultValue("")]
        [LocalizedCategory("LC_Appearance")]
		public string FooterCssClass
		{
			get
			{
                // Resolved against FOOTERROLE and appended to fixed caption classes when $location
                // is 'bottom'.
                return this.GetValue<string>(ColumnFixing.FOOTERCSSCLASS, "");
			}
			set
			{
                this.SetValue(ColumnFixing.FOOTERCSSCLASS, value);
            }
		}

        /// <summary>
		/// Gets or sets a cascading style sheet (CSS) class that defines the appearance of fixed column cells in the WebDataGrid.
		/// </summary>
		/// <value>A <b>string</b> identifying a CSS class that defines the appearance of fixed column cells in the WebDataGrid.</value>
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_P_ColumnFixingCellCssClass")]
        [DefaultValue("")]
        [LocalizedCategory("LC_Appearance")]
		public String CellCssClass
		{
			get
			{
                // Resolved against CELLROLE; appended to cell class lists in AddCellCssClass,
                // added to the records tbody class, and sent to the client as "fcss".
                return this.GetValue<string>(ColumnFixing.CELLCSSCLASS, "");
			}
			set
			{
                this.SetValue(ColumnFixing.CELLCSSCLASS, value);
			}
		}
        #endregion

        #region RederingForAppStylist
        // Used to identify whether the control is rendering in app stylist.
        internal bool RederingForAppStylist
        {
            // When true, as in design mode, wrapper cells get the inline stopper style and unfixed
            // fields get an inline width in colWidthCss instead of registered class names.
            get;
            set;
        }
        #endregion

        #region IColumnSettings Members

        /// <summary>
        /// Explicit implementation behind the public ColumnSettings property.
        /// </summary>
        Infragistics.Web.UI.GridControls.ColumnSettingCollection IColumnSettings.ColumnSettings
		{
			get
			{
				if (_settings == null)
				{
					_settings = new ColumnFixingSettings(this.Grid);
					// If view-state tracking has already started, the new collection starts
					// tracking too, so changes made after this lazy creation are saved;
					// TrackViewState only reaches settings that already exist at that time.
					if (((IStateManager)this).IsTrackingViewState)
					{
						((IStateManager)_settings).TrackViewState();
					}
				}
				return _settings;
			}
		}
		#endregion

		#region IColumnSettings Members
		string IColumnSettings.ItemName
		{
			get
			{
				// Display name for one settings item, looked up from resources.
				return SR.GetString("ColumnFixingColumnSettingName");
			}
		}
		#endregion

        #region ColumnFixingClientEvents
        /// <summary>
        /// Gets reference to ColumnFixingClientEvents instance providing all client-side events for 
        /// the ColumnFixing behavior.
        /// </summary>
        /// <value>ColumnFixingClientEvents instance providing all client-side events for the ColumnFixing.</value>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [LocalizedCategory("LC_Behavior")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [LocalizedDescription("LD_P_ClientEvents")]
        [NotifyParentProperty(true)]
        public ColumnFixingClientEvents ColumnFixingClientEvents
        {
            get
            {
                // Returns null if the client events object is of another type; CreateClientEvents
                // is what makes it a ColumnFixingClientEvents.
                return this.ClientEvents as ColumnFixingClientEvents;
            }
        }

        /// <summary>
        /// Instantiates the client-side events object for this behavior
        /// </summary>
        /// <returns>ClientEventsBase instance.</returns>
        protected override Infragistics.Web.UI.Framework.ClientEventsBase CreateClientEvents()
        {
            return new ColumnFixingClientEvents(this.Grid, this, true);
        }
        #endregion

        #region RegisterScripts
		/// <summary>
		/// Registers peer Grid behavior scripts used by control on client.
		/// </summary>
		/// <param name="scriptReferences"></param>
		protected override void RegisterScripts(List<ScriptReference> scriptReferences) 
		{
			// The column fixing client script reference is added after the base references.
			base.RegisterScripts(scriptReferences);
            scriptReferences.Add(ControlRunBot.ResolveScriptReference("Infragistics.Web.UI.GridControls.WebDataGrid.js", "Infragistics.Web.UI.GridControls.WebDataGrid.js_obf", "igWebDataGridColumnFixing.js"));
        }
	#endregion

        #region OnLoad
        /// <summary>
        /// This worked on load so we can implement any necessary setup.
        /// </summary>
        protected override void OnLoad()
        {
            // On every load this sets up the cell role selector, the two buttons, the CSS classes
            // when needed and all grid event subscriptions; OnUnload reverses the subscriptions.
            base.OnLoad();

            // IE6 gets descendant combinators and an "IE6" suffix on the class. Tracing the format
            // with placeholder S: other agents get "TBODY.igg_SFixedColumnCellCssClass>TR>TD", the
            // same as the initializer, while IE6 gets "TBODY.igg_SFixedColumnCellCssClassIE6 TR
            // TD".
            string engineFilter = this.Grid.RunBot.UserAgent.IsIE6 ? "IE6" : string.Empty;
            string childFilter = this.Grid.RunBot.UserAgent.IsIE6 ? " " : ">";

            string selector = "TBODY.{0}FixedColumnCellCssClass{1}{2}TR{2}TD";
            this._roleInfos[CELLROLE].Selector = string.Format(selector, "igg_" + Framework.AppStyling.StyleInfoCatalog.SelectorStyleSetNamePlaceHolder, engineFilter, childFilter);

            // Rebuilt on every load so both buttons are bound to this grid's RunBot even if they
            // were created before the grid was set.
            this.InitializePinButton();
            this.InitializeUnpinButton();
            // Full requests always register fresh classes. On callbacks the classes restored by
            // LoadViewState are reused, and new ones are registered only when no width map was
            // restored.
            if (!this.Grid.RunBot.IsCallback || this._columnWidthCssClasses == null)
            {
                this.CreateCssClassVariables();
            }

            // Each handler is attached only while its field is still null, so a second OnLoad
            // without an OnUnload between them does not subscribe twice.
            if (this._gridPreRenderHandler == null)
            {
                this._gridPreRenderHandler = new GridBehaviorEvents.PreRenderHandler(this.BehaviorEvents_PreRender);
                this.Grid.BehaviorEvents.PreRender += this._gridPreRenderHandler;
            }

            if (this._gridRecordItemsXslRendering == null)
            {
                this._gridRecordItemsXslRendering = new GridBehaviorEvents.RecordItemsXslRenderingHandler(this.BehaviorEvents_RecordItemsXslRendering);
                this.Grid.BehaviorEvents.RecordItemsXslRendering += this._gridRecordItemsXslRendering;
            }

            if (this._gridCreateCustomTemplates == null)
            {
                this._gridCreateCustomTemplates = new GridBehaviorEvents.CreateCustomTemplateHandler(this.BehaviorEvents_CreateCustomTemplates);
                this.Grid.BehaviorEvents.CreateCustomTemplates += this._gridCreateCustomTemplates;
            }

            if (this._gridCaptionXslRenderingHandler == null)
            {
                this._gridCaptionXslRenderingHandler = new GridBehaviorEvents.CaptionXslRenderingHandler(this.BehaviorEvents_CaptionXslRendering);
                this.Grid.BehaviorEvents.CaptionXslRendering += this._gridCaptionXslRenderingHandler;
            }

            if (this._gridCalculatingProjectedInnerTableWidthHandler == null)
            {
                this._gridCalculatingProjectedInnerTableWidthHandler = new GridBehaviorEvents.CalculatingProjectedInnerTableWidthHandler(this.BehaviorEvents_CalculatingProjectedInnerTableWidth);
                this.Grid.BehaviorEvents.CalculatingProjectedInnerTableWidth += this._gridCalculatingProjectedInnerTableWidthHandler;
            }

            if (this._gridBeforeOuterTableRenderHandler == null)
            {
                this._gridBeforeOuterTableRenderHandler = new GridBehaviorEvents.BeforeOuterTableRenderHandler(this.BehaviorEvents_BeforeOuterTableRender);
                this.Grid.BehaviorEvents.BeforeOuterTableRender += this._gridBeforeOuterTableRenderHandler;
            }

            if (this._recordsXslRenderingHandler == null)
            {
                this._recordsXslRenderingHandler = new GridBehaviorEvents.RecordsXslRenderingHandler(this.BehaviorEvents_RecordsXslRendering);
                this.Grid.BehaviorEvents.RecordsXslRendering += this._recordsXslRenderingHandler;
            }

            if (this._designTimeHorizontalScrollbarRenderingHandler == null)
            {
                this._designTimeHorizontalScrollbarRenderingHandler = new GridBehaviorEvents.DesignTimeHorizontalScrollbarRenderingHandler(this.BehaviorEvents_DesignTimeHorizontalScrollbarRendering);
                this.Grid.BehaviorEvents.DesignTimeHorizontalScrollbarRendering += this._designTimeHorizontalScrollbarRenderingHandler;
            }

            if (this._clientRecordTemplateRenderingEvent == null)
            {
                this._clientRecordTemplateRenderingEvent = new GridBehaviorEvents.ClientRecordTemplateRenderingEventHandler(this.BehaviorEvents_ClientRecordTemplateRendering);
                this.Grid.BehaviorEvents.ClientRecordTemplateRendering += this._clientRecordTemplateRenderingEvent;
            }

            if (this._addCellCssClassEventHandler == null)
            {
                this._addCellCssClassEventHandler = new GridBehaviorEvents.AddCellCssClassEventHandler(this.BehaviorEvents_AddCellCssClass);
                this.Grid.BehaviorEvents.AddCellCssClass += this._addCellCssClassEventHandler;
            }

            if (this._headerXslRenderingHandler == null)
            {
                this._headerXslRenderingHandler = new GridBehaviorEvents.HeaderXslRenderingHandler(this.BehaviorEvents_HeaderXslRendering);
                this.Grid.BehaviorEvents.HeaderXslRendering += this._headerXslRenderingHandler;
            }

            if (this._headerSizeRowXslRenderingHandler == null)
            {
                this._headerSizeRowXslRenderingHandler = new GridBehaviorEvents.HeaderSizeRowXslRenderingHandler(this.BehaviorEvents_HeaderSizeRowXslRendering);
                this.Grid.BehaviorEvents.HeaderSizeRowXslRendering += this._headerSizeRowXslRenderingHandler;
            }

            if (this._generatingFooterAttributesHandler == null)
            {
                this._generatingFooterAttributesHandler = new GridBehaviorEvents.GeneratingFooterAttributesHandler(this.BehaviorEvents_GeneratingFooterAttributes);
                this.Grid.BehaviorEvents.GeneratingFooterAttributes += this._generatingFooterAttributesHandler;
            }

            if (this._beforeRenderingFooterSizeRow == null)
            {
                this._beforeRenderingFooterSizeRow = new GridBehaviorEvents.BeforeRenderingFooterSizeRowHandler(this.BehaviorEvents_BeforeRenderingFooterSizeRow);
                this.Grid.BehaviorEvents.BeforeRenderingFooterSizeRow += this._beforeRenderingFooterSizeRow;
            }

            if (this._footerXslRenderHandler == null)
            {
                this._footerXslRenderHandler = new GridBehaviorEvents.FooterXslRenderHandler(this.BehaviorEvents_FooterXslRendering);
                this.Grid.BehaviorEvents.FooterXslRender += this._footerXslRenderHandler;
            }
            // Unlike the others, this handler is removed when present and replaced with a new
            // delegate on every load; OnUnload removes it without clearing the field, so this
            // removal runs again on the next load.
            if (_clearDataSource != null)
                Grid.BehaviorEvents.ClearDataSource -= _clearDataSource;
            this.Grid.BehaviorEvents.ClearDataSource += this._clearDataSource = new GridBehaviorEvents.ClearDataSourceHandler(this.BehaviorEvents_ClearDataSource);
            // Subscribes to the filter-row rendering events of filtering behaviors, including
            // those nested inside behavior containers.
            AttachFilteringEventHandler(this.Grid.Behaviors);
        }

        /// <summary>
        /// The default header size row is suppressed; the header templates emitted here render a
        /// size row inside each region's own nested table.
        /// </summary>
        private void BehaviorEvents_HeaderSizeRowXslRendering(object sender, XslRenderingEventArgs e)
        {
            e.Cancel = true;
        }

        /// <summary>
        /// Replaces the default header row with up to three th cells. The left block holds a nested
        /// table with the SizeRowLeft and Left header templates, the middle block wraps unfixed
        /// captions in the scroll div, and the right block mirrors the left.
        /// FireBeforeHeaderCaptionsRenderEvent is raised before any cell is written.
        /// </summary>
        private void BehaviorEvents_HeaderXslRendering(Object sender, XslCapRenderingEventArgs e)
        {
            e.Cancel = true;
            XmlTextWriter writer = e.Writer;
            ((GridRenderer)this.Grid.Renderer).FireBeforeHeaderCaptionsRenderEvent();
            if (this.FixedColumns.LeftFixedCount > 0)
            {
                // The colspan equals the number of left fixed columns, so the nested table spans
                // exactly those outer columns; the stopper style or class removes the outer cell's
                // padding and borders, and the "fxdCapThLeft" marker labels the cell.
                writer.WriteRaw(string.Format("<th {2} colspan=\"{0}\" {1} >", this.FixedColumns.LeftFixedCount, (this.Grid.RunBot.DesignMode || RederingForAppStylist)? "style=\"" + this._stopperStyle + "\"" : "class=\"" + this._thFixedCapStopperCssClass + "\"", this.Grid.RunBot.GetXAttributeString("mkr", "fxdCapThLeft")));
                writer.WriteRaw(this.GenerateUnfixedCellsTableHTML("fxdCaptnTbl"));
                writer.WriteStartElement("apply-templates", "http://www.w3.org/1999/XSL/Transform");
                writer.WriteAttributeString("select", "../Header");
                writer.WriteAttributeString("mode", "SizeRowLeft");
                writer.WriteEndElement();
                writer.WriteStartElement("apply-templates", "http://www.w3.org/1999/XSL/Transform");
                writer.WriteAttributeString("select", "Header");
                writer.WriteAttributeString("mode", "Left");
                writer.WriteEndElement();
                writer.WriteRaw("</table>");
                writer.WriteRaw("</th>");
            }
            if (this.Grid.Fields.Count > this.FixedColumns.RightFixedCount + this.FixedColumns.LeftFixedCount)
            {
                int unfixedCount = 0;
                // In a header layout a fixed group is a single FixedColumns entry while its leaf
                // columns are counted in LeftFixedDataCols and RightFixedDataCols, so those leaf
                // totals are subtracted instead. Example: 6 fields with 2 left and 1 right leaf
                // gives 3; without a header layout, 2 fixed entries out of 6 fields gives 4.
                unfixedCount = this.Grid.Fields.Count - (this.Grid.HasHeaderLayout 
                    ? this.FixedColumns.LeftFixedDataCols + this.FixedColumns.RightFixedDataCols 
                    : this.FixedColumns.Count);
                if(unfixedCount > 0)
                {
                    // renderTR is false because the SizeRowUnfixed and Unfixed header templates
                    // write their own rows into the nested table.
                    this.ApplyUnfixedCaptionStart(writer, false, unfixedCount, false, "unfxdCapTh");
                    writer.WriteStartElement("apply-templates", "http://www.w3.org/1999/XSL/Transform");
                    writer.WriteAttributeString("select", "../Header");
                    writer.WriteAttributeString("mode", "SizeRowUnfixed");
                    writer.WriteEndElement();
                    writer.WriteStartElement("apply-templates", "http://www.w3.org/1999/XSL/Transform");
                    writer.WriteAttributeString("select", "Header");
                    writer.WriteAttributeString("mode", "Unfixed");
                    writer.WriteEndElement();
                    this.ApplyUnfixedCaptionEnd(writer, false, false);
                }
            }
            // Mirror of the left block, using the right fixed count, the "fxdCapThRight" marker
            // and the SizeRowRight and Right templates.
            if (this.FixedColumns.RightFixedCount > 0)
            {
                writer.WriteRaw(string.Format("<th {2} colspan=\"{0}\" {1} >", this.FixedColumns.RightFixedCount, (this.Grid.RunBot.DesignMode || RederingForAppStylist) ? "style=\"" + this._stopperStyle +  "\"" : "class=\"" + this._thFixedCapStopperCssClass + "\"", this.Grid.RunBot.GetXAttributeString("mkr", "fxdCapThRight")));
                writer.WriteRaw(this.GenerateUnfixedCellsTableHTML("fxdCaptnTbl"));
                writer.WriteStartElement("apply-templates", "http://www.w3.org/1999/XSL/Transform");
                writer.WriteAttributeString("select", "../Header");
                writer.WriteAttributeString("mode", "SizeRowRight");
                writer.WriteEndElement();
                writer.WriteStartElement("apply-templates", "http://www.w3.org/1999/XSL/Transform");
                writer.WriteAttributeString("select", "Header");
                writer.WriteAttributeString("mode", "Right");
                writer.WriteEndElement();
                writer.WriteRaw("</table>");
                writer.WriteRaw("</th>");
            }
        }

        /// <summary>
        /// Adds the fixed cell class to the class list being built, with a separating space only
        /// when the list already has content. Example: "igCell" becomes "igCell fx", an empty list
        /// becomes "fx", and an empty resolved class leaves the list unchanged.
        /// </summary>
        private void BehaviorEvents_AddCellCssClass(Object sender, StringBuilderEventArgs e)
        {
            string resolvedStyle =  this.ResolveCssClass(this.CellCssClass , CELLROLE);
            if (!string.IsNullOrEmpty(resolvedStyle))
            {
                if (!string.IsNullOrEmpty(e.StrBuilder.ToString()))
                {
                    e.StrBuilder.Append(" ");
                }
                e.StrBuilder.Append(resolvedStyle);
            }
        }

        /// <summary>
        /// Builds the row template for client-side row rendering and cancels the default. Cells are
        /// collected into three buffers and appended as left, unfixed, right, so a fixed column
        /// moves to its region whatever its position among the fields. Unfixed cells sit inside one
        /// colspan cell holding the scroll div, an inner table and a single row.
        /// </summary>
        private void BehaviorEvents_ClientRecordTemplateRendering(object sender, ClientRecordTemplateRenderingEventArgs e)
        {
            e.Cancel = true;
            StringBuilder leftFixedHtml = new StringBuilder();
            StringBuilder rightFixedHtml = new StringBuilder();
            StringBuilder unFixedHtml = new StringBuilder();
            int unfixedCount = 0;
            // Same count as in the header rendering; when it is zero or less the wrapper cell is
            // neither opened here nor closed at the end.
            unfixedCount = this.Grid.Fields.Count - (this.Grid.HasHeaderLayout
                ? this.FixedColumns.LeftFixedDataCols + this.FixedColumns.RightFixedDataCols
                : this.FixedColumns.Count);
            if (unfixedCount > 0)
            {
                unFixedHtml.Append(string.Format("<td colspan=\"{0}\" {1}>", unfixedCount,
                (this.Grid.RunBot.DesignMode || this.RederingForAppStylist) ? "style=\"" + this._stopperStyle + "\"" : "class=\"" + this._tdStopperCssClass + "\""));
                // Passing true adds the scroll div marker; the inner table gets the scroll class
                // only for non-IE agents.
                unFixedHtml.Append(this.GenerateUnfixedCellsDivHTML(true));
                unFixedHtml.Append(this.GenerateUnfixedCellsTableHTML("", !this.Grid.RunBot.UserAgent.IsIE));
                // SCROLLDIVSTYLE selects the tbody style class from StyleBot.
                string tbodyClass = this.Grid.RunBot.StyleBot.GetStyleClassString(SCROLLDIVSTYLE);
                unFixedHtml.Append(String.Format("<tbody class='{0}' ><tr>", tbodyClass));
            }
            VisibleItemsEnumerator columnsEnum = ((IVisibleItemsEnumerable)Grid.Fields).GetEnumerator();
            while(columnsEnum.MoveNext())
            {
                GridField fld = (GridField)columnsEnum.Current;
                FixedColumnInfo fci = this.FixedColumns[fld.Key];
                // Without a header layout a field is unfixed when it has no FixedColumns entry.
                // With one, the fixedDir attribute written in PreRender decides, because leaf
                // columns under a fixed group have no entry of their own but carry the group's
                // direction.
                if ((!Grid.HasHeaderLayout && fci == null) || (Grid.HasHeaderLayout && (fld.XmlAttributes["fixedDir"].ToString() == "None")))
                {
                    // Unfixed cells use the width class or inline width stored in colWidthCss by
                    // AddAttributesToField.
                    unFixedHtml.Append((Grid.Renderer as GridClientRenderer).GenerateCellTemplate(fld, fld.XmlAttributes["colWidthCss"].ToString(), null));
                } 
                else
                {
                    string widthAttr = String.Empty;
                    // A fixed cell's width comes from the column when positive, else from the grid
                    // default when positive, else no width is set. Example: an empty column width
                    // with an 80px default gives "style='width: 80px;' ".
                    GridField fixedColumn = fci != null ? fci.Column : (GridField)this.Grid.FindInternalColumn(fld.Key);
                    if (fixedColumn != null && fixedColumn.Width.Value > 0)
                    {
                        widthAttr = fixedColumn.Width.ToString();
                    }
                    else if (Grid.DefaultColumnWidth.Value > 0)
                    {
                        widthAttr = this.Grid.DefaultColumnWidth.ToString();
                    }
                    if (widthAttr != String.Empty)
                    {
                        widthAttr = String.Format("style='width: {0};' ", widthAttr);
                    }
                    string fieldHtml = (Grid.Renderer as GridClientRenderer).GenerateCellTemplate(fld, null, widthAttr);
                    // The location is compared as text; any location other than Left goes to the
                    // right buffer.
                    var gridFixLocation = fci != null ? fci.FixLocation.ToString() : fld.XmlAttributes["fixedDir"].ToString();
                    if (gridFixLocation == Infragistics.Web.UI.GridControls.FixLocation.Left.ToString())
                    {
                        leftFixedHtml.Append(fieldHtml);
                        continue;
                    }
                    rightFixedHtml.Append(fieldHtml);
                }
            }
            // Closes the row, tbody, table, div and cell opened for the unfixed block, in reverse
            // order.
            if (unfixedCount > 0)
            {
                unFixedHtml.Append("</tr></tbody></table></div></td>");
            }
            e.RowTemplateBuilder.Append(leftFixedHtml);
            e.RowTemplateBuilder.Append(unFixedHtml);
            e.RowTemplateBuilder.Append(rightFixedHtml);
        }

        #endregion

        #region OnUnload
        /// <summary>
		/// Called when the behavior is unloaded from the memory
		/// </summary>
		protected override void OnUnload()
		{
			// Removes every grid event subscription made in OnLoad and clears the fields so a
			// later OnLoad subscribes again; with no grid there is nothing to detach.
			base.OnUnload();
            if (this.Grid == null)
            {
                return;
            }
            if (this._gridPreRenderHandler != null)
            {
                this.Grid.BehaviorEvents.PreRender -= this._gridPreRenderHandler;
                this._gridPreRenderHandler = null;
            }

            if (this._gridRecordItemsXslRendering != null)
            {
                this.Grid.BehaviorEvents.RecordItemsXslRendering -= this._gridRecordItemsXslRendering;
                this._gridRecordItemsXslRendering = null;
            }

            if (this._gridCreateCustomTemplates != null)
            {
                this.Grid.BehaviorEvents.CreateCustomTemplates -= this._gridCreateCustomTemplates;
                this._gridCreateCustomTemplates = null;
            }

            if (this._gridCaptionXslRenderingHandler != null)
            {
                this.Grid.BehaviorEvents.CaptionXslRendering -= this._gridCaptionXslRenderingHandler;
                this._gridCaptionXslRenderingHandler = null;
            }

            if (this._gridCalculatingProjectedInnerTableWidthHandler != null)
            {
                this.Grid.BehaviorEvents.CalculatingProjectedInnerTableWidth -= this._gridCalculatingProjectedInnerTableWidthHandler;
                this._gridCalculatingProjectedInnerTableWidthHandler = null;
            }

            if (this._gridBeforeOuterTableRenderHandler != null)
            {
                this.Grid.BehaviorEvents.BeforeOuterTableRender -= this._gridBeforeOuterTableRenderHandler;
                this._gridBeforeOuterTableRenderHandler = null;
            }

            if (this._recordsXslRenderingHandler != null)
            {
                this.Grid.BehaviorEvents.RecordsXslRendering -= this._recordsXslRenderingHandler;
                this._recordsXslRenderingHandler = null;
            }

            if (this._designTimeHorizontalScrollbarRenderingHandler != null)
            {
                this.Grid.BehaviorEvents.DesignTimeHorizontalScrollbarRendering -= this._designTimeHorizontalScrollbarRenderingHandler;
                this._designTimeHorizontalScrollbarRenderingHandler = null;
            }

            if (this._clientRecordTemplateRenderingEvent != null)
            {
                this.Grid.BehaviorEvents.ClientRecordTemplateRendering -= this._clientRecordTemplateRenderingEvent;
                this._clientRecordTemplateRenderingEvent = null;
            }

            if (this._addCellCssClassEventHandler != null)
            {
                this.Grid.BehaviorEvents.AddCellCssClass -= this._addCellCssClassEventHandler;
                this._addCellCssClassEventHandler = null;
            }

            if (this._headerXslRenderingHandler != null)
            {
                this.Grid.BehaviorEvents.HeaderXslRendering -= this._headerXslRenderingHandler;
                this._headerXslRenderingHandler = null;
            }

            if (this._headerSizeRowXslRenderingHandler != null)
            {
                this.Grid.BehaviorEvents.HeaderSizeRowXslRendering -= this._headerSizeRowXslRenderingHandler;
                this._headerSizeRowXslRenderingHandler = null;
            }

            if (this._generatingFooterAttributesHandler != null)
            {
                this.Grid.BehaviorEvents.GeneratingFooterAttributes -= this._generatingFooterAttributesHandler;
                this._generatingFooterAttributesHandler = null;
            }

            if (this._beforeRenderingFooterSizeRow != null)
            {
                this.Grid.BehaviorEvents.BeforeRenderingFooterSizeRow -= this._beforeRenderingFooterSizeRow;
                this._beforeRenderingFooterSizeRow = null;
            }

            if (this._footerXslRenderHandler != null)
            {
                this.Grid.BehaviorEvents.FooterXslRender -= this._footerXslRenderHandler;
                this._footerXslRenderHandler = null;
            }
            if (_clearDataSource != null)
                Grid.BehaviorEvents.ClearDataSource -= _clearDataSource;
            // The filtering delegate fields are cleared after detaching so
            // AttachFilteringEventHandler creates new ones on the next load.
            this.DisattachFilteringEventHandler(this.Grid.Behaviors);
            this._beforeFilterItemApplyTemplateHandler = null;
            this._beforeFilterItemMatchTemplateHandler = null;
            this._filterItemXmlAttributesHandler = null;
        }
        /// <summary>
        /// When the grid's data source is cleared, both the fixed column list and all per-column
        /// settings are emptied.
        /// </summary>
        private void BehaviorEvents_ClearDataSource(object sender, EventArgs e)
        {
            this.FixedColumns.Clear();
            this.ColumnSettings.Clear();
        }
		#endregion

		#region Event Handelers

		/// <summary>
		/// renders scroll bar for design surface.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BehaviorEvents_DesignTimeHorizontalScrollbarRendering(object sender, XslRenderingEventArgs e)
		{
			// Writes a design-surface horizontal scrollbar: an overflow:auto div as wide as the
			// grid (100% for percentage widths) containing a table as wide as all columns
			// together, so the div scrolls when the columns are wider. Example: widths 100px,
			// empty and 150px with an 80px default give a 330px inner table.
			XmlTextWriter writer = e.Writer;
			double totalColumnWidths = 0.0;

			// Grid.Columns is tested for null on every pass; a null collection yields a total of
			// 0.
			for (int i = 0; this.Grid.Columns != null && i < this.Grid.Columns.Count; i++)
			{
				totalColumnWidths += this.Grid.Columns[i].Width.IsEmpty
					? this.Grid.DefaultColumnWidth.Value
					: this.Grid.Columns[i].Width.Value;
			}
			// The stopper style's vertical alignment is flipped to bottom for this cell by
			// replacing " top;" with " bottom;".
			writer.WriteRaw(String.Format(
				"<tr><td style=\"{0}\" ><div style=\"overflow:auto; width: {1}\"><table cellspacing=\"0\" cellpadding=\"0\" border=\"0\" style=\"width: {2}px;\" >",
				this._stopperStyle.Replace(" top;", " bottom;"), /* change stopper style alignment... */
				this.Grid.Width.Type == System.Web.UI.WebControls.UnitType.Percentage ? "100%" : this.Grid.Width.ToString(),
				totalColumnWidths));
			// A 17px-high empty row is the only content of the scrolling table.
			writer.WriteRaw("<tr style=\"height:17px;\"><td></td></tr></table></div></td></tr>");

			// The default rendering is cancelled after the replacement markup is written.
			e.Cancel = true;
		}

		private void BehaviorEvents_RecordItemsXslRendering(Object sender, RecordItemsRenderingEventArgs e)
		{
            e.Cancel = true;
            XmlTextWriter writer = e.Writer;
            if (this.FixedColumns.LeftFixedCount > 0)
            {
                // Reads as: add-new row AND ((header layout AND rows added at top) OR
                // (multi-column footers AND rows added at bottom)); the same test guards the
                // closing tags so every opened cell, table and row is closed.
                if (e.RenderingForAddNewRow && ((this.Grid.HasHeaderLayout && this.Grid.Behaviors.EditingCore.Behaviors.RowAdding.Alignment == AddNewRowAlignment.Top)
                        || this.Grid.HasMultiColFooters && this.Grid.Behaviors.EditingCore.Behaviors.RowAdding.Alignment == AddNewRowAlignment.Bottom))
                {
                    e.Writer.WriteRaw(string.Format("<td {2} colspan=\"{0}\" {1} >", this.FixedColumns.LeftFixedCount, (this.Grid.RunBot.DesignMode || RederingForAppStylist) ? "style=\"" + this._stopperStyle +  "\"" : "class=\"" + this._tdFixedStopperCssClass + "\"", this.Grid.RunBot.GetXAttributeString("mkr", "fxdCapThLeft")));
                    e.Writer.WriteRaw(this.GenerateUnfixedCellsTableHTML("fxdCaptnTbl"));
                    e.Writer.WriteRaw(string.Format("<tr {1} class=\"{0}\">", "{@class}", this.Grid.RunBot.GetXAttributeString("mkr", "addNewRowLeft")));
                }
                writer.WriteStartElement("apply-templates", "http://www.w3.org/1999/XSL/Transform");
                writer.WriteAttributeString("select", "Items");
                writer.WriteAttributeString("mode", "Left");
                writer.WriteEndElement();

                if (e.RenderingForAddNewRow && ((this.Grid.HasHeaderLayout && this.Grid.Behaviors.EditingCore.Behaviors.RowAdding.Alignment == AddNewRowAlignment.Top)
                        || this.Grid.HasMultiColFooters && this.Grid.Behaviors.EditingCore.Behaviors.RowAdding.Alignment == AddNewRowAlignment.Bottom))
                {
                    e.Writer.WriteRaw("</tr>");
                    e.Writer.WriteRaw("</table>");
                    e.Writer.WriteRaw("</td>");
                }
            }

            // Uses the plain FixedColumns count; the Unfixed Items template applies its own
            // leaf-count check before writing the wrapper.
            if (this.Grid.Fields.Count > this.FixedColumns.Count)
            {
                writer.WriteStartElement("apply-templates", "http://www.w3.org/1999/XSL/Transform");
                writer.WriteAttributeString("select", "Items");
                writer.WriteAttributeString("mode", "Unfixed");
                writer.WriteEndElement();
            }

            // Mirror of the left block with the right count and the "addNewRowRight" marker.
            if (this.FixedColumns.RightFixedCount > 0)
            {
                if (e.RenderingForAddNewRow && ((this.Grid.HasHeaderLayout && this.Grid.Behaviors.EditingCore.Behaviors.RowAdding.Alignment == AddNewRowAlignment.Top)
                        || this.Grid.HasMultiColFooters && this.Grid.Behaviors.EditingCore.Behaviors.RowAdding.Alignment == AddNewRowAlignment.Bottom))
                {
                    e.Writer.WriteRaw(string.Format("<td {2} colspan=\"{0}\" {1} >", this.FixedColumns.RightFixedCount, (this.Grid.RunBot.DesignMode || RederingForAppStylist) ? "style=\"" + this._stopperStyle + "\"" : "class=\"" + this._tdFixedStopperCssClass + "\"", this.Grid.RunBot.GetXAttributeString("mkr", "fxdCapThRight")));
                    e.Writer.WriteRaw(this.GenerateUnfixedCellsTableHTML("fxdCaptnTbl"));
                    e.Writer.WriteRaw(string.Format("<tr {1} class=\"{0}\">", "{@class}", this.Grid.RunBot.GetXAttributeString("mkr", "addNewRowRight")));
                }

                writer.WriteStartElement("apply-templates", "http://www.w3.org/1999/XSL/Transform");
                writer.WriteAttributeString("select", "Items");
                writer.WriteAttributeString("mode", "Right");
                writer.WriteEndElement();

                if(e.RenderingForAddNewRow && ((this.Grid.HasHeaderLayout && this.Grid.Behaviors.EditingCore.Behaviors.RowAdding.Alignment == AddNewRowAlignment.Top) 
                        || this.Grid.HasMultiColFooters && this.Grid.Behaviors.EditingCore.Behaviors.RowAdding.Alignment == AddNewRowAlignment.Bottom))
                {
                    e.Writer.WriteRaw("</tr>");
                    e.Writer.WriteRaw("</table>");
                    e.Writer.WriteRaw("</td>");
                }
            }
		}

		/// <summary>
		/// Replaces the filter row's cells with the same three-block layout as records, using the
		/// filter modes produced by ColumnFixing_BeforeFilterItemMatchTemplate. Fixed blocks get a
		/// wrapping cell only for filter rows at the top of a header layout or at the bottom with
		/// multi-column footers, and that row uses the filtering behavior's row class.
		/// </summary>
		private void ColumnFixing_BeforeFilterItemApplyTemplate(object sender, XslRenderingEventArgs e)
		{
			e.Cancel = true;
			if (this.FixedColumns.LeftFixedCount > 0)
			{
				// && binds tighter than ||, so this reads (header layout and top) or (multi-column
				// footers and bottom).
				if ( this.Grid.HasHeaderLayout && this.Grid.Behaviors.Filtering.Alignment == FilteringAlignment.Top
					|| this.Grid.HasMultiColFooters && this.Grid.Behaviors.Filtering.Alignment == FilteringAlignment.Bottom)
				{
					e.Writer.WriteRaw(string.Format("<td {2} colspan=\"{0}\" {1} >", this.FixedColumns.LeftFixedCount, (this.Grid.RunBot.DesignMode || RederingForAppStylist) ? "style=\"" + this._stopperStyle + "\"" : "class=\"" + this._tdFixedStopperCssClass + "\"", this.Grid.RunBot.GetXAttributeString("mkr", "fxdCapThLeft")));
					e.Writer.WriteRaw(this.GenerateUnfixedCellsTableHTML("fxdCaptnTbl"));
					e.Writer.WriteRaw(string.Format("<tr {1} class=\"{0}\">", this.Grid.Behaviors.Filtering.GetFilterRowClassString(), this.Grid.RunBot.GetXAttributeString("mkr", "filterRowLeft")));
				}
				e.Writer.WriteStartElement("apply-templates", "http://www.w3.org/1999/XSL/Transform");
				e.Writer.WriteAttributeString("select", "Item");
				e.Writer.WriteAttributeString("mode", "LeftFilterButtonLeft");
				e.Writer.WriteEndElement();
				if (this.Grid.HasHeaderLayout && this.Grid.Behaviors.Filtering.Alignment == FilteringAlignment.Top
					|| this.Grid.HasMultiColFooters && this.Grid.Behaviors.Filtering.Alignment == FilteringAlignment.Bottom)
				{
					e.Writer.WriteRaw("</tr>");
					e.Writer.WriteRaw("</table>");
					e.Writer.WriteRaw("</td>");
				}
			}

            int unfixedCount = 0;
            unfixedCount = this.Grid.Fields.Count - (this.Grid.HasHeaderLayout
                ? this.FixedColumns.LeftFixedDataCols + this.FixedColumns.RightFixedDataCols
                : this.FixedColumns.Count);
            if (unfixedCount > 0)
			{
                // Unfixed filter cells get the same cell, scroll div, table and row wrapper as
                // data rows; Pre and Post are called together under this one check.
                this.CreatePreUnfixedItemTemplateXml(e.Writer);
				e.Writer.WriteStartElement("apply-templates", "http://www.w3.org/1999/XSL/Transform");
				e.Writer.WriteAttributeString("select", "Item");
				e.Writer.WriteAttributeString("mode", "UnfixedFilterButtonLeft");
				e.Writer.WriteEndElement();
                this.CreatePostUnfixedItemTemplateXml(e.Writer);

			}

			if (this.FixedColumns.RightFixedCount > 0)
			{
				if (this.Grid.HasHeaderLayout && this.Grid.Behaviors.Filtering.Alignment == FilteringAlignment.Top
					|| this.Grid.HasMultiColFooters && this.Grid.Behaviors.Filtering.Alignment == FilteringAlignment.Bottom)
				{
					e.Writer.WriteRaw(string.Format("<td {2} colspan=\"{0}\" {1} >", this.FixedColumns.RightFixedCount, (this.Grid.RunBot.DesignMode || RederingForAppStylist) ? "style=\"" + this._stopperStyle + "\"" : "class=\"" + this._tdFixedStopperCssClass + "\"", this.Grid.RunBot.GetXAttributeString("mkr", "fxdCapThRight")));
					e.Writer.WriteRaw(this.GenerateUnfixedCellsTableHTML("fxdCaptnTbl"));
					e.Writer.WriteRaw(string.Format("<tr {1} class=\"{0}\">", this.Grid.Behaviors.Filtering.GetFilterRowClassString(), this.Grid.RunBot.GetXAttributeString("mkr", "filterRowRight")));
				}
				e.Writer.WriteStartElement("apply-templates", "http://www.w3.org/1999/XSL/Transform");
				e.Writer.WriteAttributeString("select", "Item");
				e.Writer.WriteAttributeString("mode", "RightFilterButtonLeft");
				e.Writer.WriteEndElement();
				if (this.Grid.HasHeaderLayout && this.Grid.Behaviors.Filtering.Alignment == FilteringAlignment.Top
					|| this.Grid.HasMultiColFooters && this.Grid.Behaviors.Filtering.Alignment == FilteringAlignment.Bottom)
				{
					e.Writer.WriteRaw("</tr>");
					e.Writer.WriteRaw("</table>");
					e.Writer.WriteRaw("</td>");
				}
			}
		}

		/// <summary>
		/// Writes Item templates for the three filter modes, each wrapping the filtering behavior's
		/// own cell renderer in a fixedDir test; these mode names must match the ones applied in
		/// ColumnFixing_BeforeFilterItemApplyTemplate.
		/// </summary>
		private void ColumnFixing_BeforeFilterItemMatchTemplate(object sender, FilterItemMatchTemplateEventArgs e)
		{
			if (this.FixedColumns.LeftFixedCount > 0)
			{
				this.CreateLeftFixItemTemplate(e.Writer, "LeftFilterButtonLeft", e.RenderFilterItemXml);
			}

			if (this.Grid.Fields.Count > this.FixedColumns.Count)
			{
				this.CreateUnfixedItemTemplate(e.Writer, "UnfixedFilterButtonLeft", e.RenderFilterItemXml);
			}

			if (this.FixedColumns.RightFixedCount > 0)
			{
				this.CreateRightFixItemTemplate(e.Writer, "RightFilterButtonLeft", e.RenderFilterItemXml);
			}
		}

		/// <summary>
		/// Design mode only: appends the column width, or the grid default when empty, to a filter
		/// item's style, inserting ";" if needed. Examples: "color:red" becomes "color:red;width:
		/// 100px;", "a;" becomes "a;width: 100px;", and no style becomes "width: 100px;".
		/// </summary>
		protected void ColumnFixing_FilterItemXmlAttributes(Object sender, Infragistics.Web.UI.GridControls.GridRecordItem item)
		{
			string style = item.XmlAttributes["style"] as string;
			string width = "width: " + (item.Column.Width.IsEmpty ?	this.Grid.DefaultColumnWidth.ToString() : item.Column.Width.ToString()) + ";";
			if (!String.IsNullOrEmpty(style))
			{
				style = style + (style.EndsWith(";") ? String.Empty : ";") + width.ToString();
			}
			else
			{
				style = width.ToString();
			}
			item.XmlAttributes["style"] = style;
		}

		/// <summary>
		/// Writes the separator divs ahead of the outer table: absolutely positioned, zero height,
		/// z-index 1, marked "lftSeparator" or "rhtSeparator", and sharing one resolved class. Each
		/// is written only if its Show flag is true and that side has fixed columns.
		/// </summary>
		private void BehaviorEvents_BeforeOuterTableRender(object sender, BeforeOuterTableRenderEventArgs e)
		{
			string position  = "position:absolute; height: 0px; z-index: 1;";
            string separatorStyle = this.ResolveCssClass(this.SeparatorCssClass, SEPARATORROLE);
			if (this.ShowLeftSeparator && this.FixedColumns.LeftFixedCount > 0)
			{
				e.Writer.Write(string.Format(
					"<div {0} class=\"{1}\" style=\"{2}\" >",
					this.Grid.RunBot.GetXAttributeString( "mkr", "lftSeparator" ),
					separatorStyle,
					position));
				e.Writer.Write("&nbsp;</div>");
			}
			if (this.ShowRightSeparator && this.FixedColumns.RightFixedCount > 0)
			{
				e.Writer.Write(string.Format(
					"<div {0} class=\"{1}\" style=\"{2}\" >",
					this.Grid.RunBot.GetXAttributeString( "mkr", "rhtSeparator" ),
					separatorStyle,
					position));
			
				e.Writer.Write("&nbsp;</div>");
			}
		}

		/// <summary>
		/// Prepares every field for the XSLT templates. Pending entries are merged first so they
		/// count as fixed. Top-level fields get width classes and fixedDir without counting; then,
		/// with a header layout, the first header layout collection is walked with counting on so
		/// LeftFixedDataCols and RightFixedDataCols hold the leaf totals read by later rendering.
		/// </summary>
		private void BehaviorEvents_PreRender(Object sender)
		{
			if (this._pendingFixedColumns != null && this._pendingFixedColumns.Count > 0)
			{
				foreach (FixedColumnInfo info in this._pendingFixedColumns)
				{
					if (!this.FixedColumns.Contains(info.ColumnKey))
					{
						this.FixedColumns.Add(info);
					}
				}
			}

			//set up our attributes
			if (this.Grid.Fields != null) 
			{
				foreach (GridField field in this.Grid.Fields)
				{
					this.AddAttributesToField(field, false);
				}

				if (this.Grid.HasHeaderLayout)
				{
					foreach(GridField field in this.Grid.HeaderLayout[0])
					{
						this.AddAttributesToField(field, true);
					}
				}
			}
		}

        /// <summary>
        /// Lazily builds keys 0 to HeaderLevels + 1, each holding three flags [left, unfixed,
        /// right] that record whether that header level has captions in the region. Example:
        /// HeaderLevels 2 gives keys 0 to 3. Returns null for grids without a header layout.
        /// </summary>
        private Dictionary<int, List<bool>> HeaderLevelFixedColNum
        {
            get
            {
                if (this.Grid.HasHeaderLayout && _headerLevelFixedColNum == null)
                {
                    _headerLevelFixedColNum = new Dictionary<int, List<bool>>();
                    for (int i = 0; i < this.Grid.HeaderLevels + 2; i++)
                    {
                        _headerLevelFixedColNum.Add(i, new List<bool>() { false, false, false });
                    }
                }
                return _headerLevelFixedColNum;
            }
        }

        /// <summary>
        /// Stamps one field for rendering. In the non-counting pass a width class is registered.
        /// fixedDir comes from FixedColumns ("None" when absent); groups pass the direction to
        /// their descendants, leaves add to the data-column counters only in the counting pass, and
        /// header captions receive the direction, level flags and button flags.
        /// </summary>
        private void AddAttributesToField(GridField field, bool countFixedFields)
		{
            string columnWidthCssClasse = string.Empty;
            // On a full request every field gets a freshly registered class; on a callback only
            // keys missing from the restored map are registered.
            if (!this.Grid.RunBot.IsCallback || !this._columnWidthCssClasses.ContainsKey(field.Key))
            {
                if (!countFixedFields)
                {
                    columnWidthCssClasse = this.Grid.RunBot.StyleBot.AppStylingManager.CssRegistry.Add(
                            "width: " + (field.Width.IsEmpty ? this.Grid.DefaultColumnWidth.ToString() : field.Width.ToString()) + ";" + GetUniqueStyleComment(),
                            this.Grid.RunBot.UserAgent.IsIE6 ? this._tdCssSelectorIE6 : this._tdCssSelector);
                    this._columnWidthCssClasses[field.Key] = columnWidthCssClasse;
                }
            }

			FixedColumnInfo fixedInfo = this.FixedColumns[field.Key];
			if (fixedInfo != null)
			{
				// Footer captions get the same direction only when the header layout is on and the
				// footer is shown.
				field.XmlAttributes["fixedDir"] = fixedInfo.FixLocation.ToString();
				if (this.Grid.HasHeaderLayout && this.Grid.ShowFooter)
				{
					field.FooterCaption.XmlAttributes["fixedDir"] = fixedInfo.FixLocation.ToString();
				}
				
			} else {
				field.XmlAttributes["fixedDir"] = "None";
				if (this.Grid.HasHeaderLayout && this.Grid.ShowFooter)
				{
					field.FooterCaption.XmlAttributes["fixedDir"] = "None";
				}
                // colWidthCss is set only for unfixed fields. Design mode and app stylist store
                // the inline width rule while normal rendering stores the registered class name,
                // and RegularItem treats $widthCssClass as a style or a class to match.
                if (this.Grid.RunBot.DesignMode || RederingForAppStylist)
				{	
					field.XmlAttributes["colWidthCss"] = "width: " + (field.Width.IsEmpty ? this.Grid.DefaultColumnWidth.ToString() : field.Width.ToString()) + ";";
				} else {
					field.XmlAttributes["colWidthCss"] = this._columnWidthCssClasses[field.Key];
				}
			}


			// A group passes its direction to its header caption and all descendants; a leaf in
			// the counting pass adds one to the matching side's counter, and "None" adds nothing.
			if (field is GroupField)
			{
				if (field.HasHeader)
				{
					field.HeaderCaption.XmlAttributes["fixedDir"] = field.XmlAttributes["fixedDir"].ToString();
				}
				SetFixDirOnChildren((GroupField) field, field.XmlAttributes["fixedDir"].ToString());
			} else if(countFixedFields) {
				if(field.XmlAttributes["fixedDir"].ToString() == "Right") {
					this.FixedColumns.RightFixedDataCols++;
				} else if(field.XmlAttributes["fixedDir"].ToString() == "Left") {
					this.FixedColumns.LeftFixedDataCols++;
				}
			}

			if (field.HasHeader)
			{
                // A column's own setting decides whether a button shows, otherwise ShowFixButtons
                // does. The flag is "True" when the column is fixed and "False" otherwise;
                // CreateRegularCaption renders UnpinButton for "True" and PinButton for "False". A
                // setting with EnableFixing false gets no flag and so no button.
                ColumnFixingSetting setting = ColumnSettings[field.Key];
                bool showButton = setting == null ? this.ShowFixButtons : setting.ShowFixButton;
                if(this.Grid.HasHeaderLayout) {
                    // In a header layout the caption held by the layout also gets the direction,
                    // and the flag for that caption's level and region is set.
                    FieldCaptionColIndex metadata = Grid.HeaderLayout.GetHeaderCaptionAndColIndex(field.Key);
                    metadata.Caption.XmlAttributes["fixedDir"] = field.XmlAttributes["fixedDir"];
                    switch (field.XmlAttributes["fixedDir"].ToString())
                    {
                        case "Left":
                            this.HeaderLevelFixedColNum[metadata.CollectionIndex][0] = true;
                            break;
                        case "None":
                            this.HeaderLevelFixedColNum[metadata.CollectionIndex][1] = true;
                            break;
                        case "Right":
                            this.HeaderLevelFixedColNum[metadata.CollectionIndex][2] = true;
                            break;
                    }
                }
                if (showButton)
                {
                    if (setting == null)
                    {
                        if (this.FixButtonAlignment == HeaderButtonAlignment.Right)
                        {
                            field.HeaderCaption.XmlAttributes["rightButton"] = (fixedInfo != null).ToString();
                        }
                        else
                        {
                            field.HeaderCaption.XmlAttributes["leftButton"] = (fixedInfo != null).ToString();
                        }
                    }
                    else if (setting.EnableFixing)
                    {
                        if (setting.FixButtonAlignment == HeaderButtonAlignment.Right)
                        {
                            field.HeaderCaption.XmlAttributes["rightButton"] = (fixedInfo != null).ToString();
                        }
                        else
                        {
                            field.HeaderCaption.XmlAttributes["leftButton"] = (fixedInfo != null).ToString();
                        }
                    }
                }
			}
		}
		

		/// <summary>
		/// Recursively applies a fixed group's direction to every descendant: their header and
		/// footer captions in the layout, the level flags, and for leaves the data-column counters
		/// and the matching grid field's attributes. Example: a left group with two leaves and a
		/// nested group of one leaf adds 3 to LeftFixedDataCols.
		/// </summary>
		private void SetFixDirOnChildren(GroupField field, string direction) 
		{
			if (field.HasColumns)
			{
				for (int i = 0; i < field.Columns.Count; i++)
				{
					GridField childField = field.Columns[i];
                    FieldCaptionColIndex metadata = Grid.HeaderLayout.GetHeaderCaptionAndColIndex(childField.Key);
					metadata.Caption.XmlAttributes["fixedDir"] = direction;
                    FieldCaptionColIndex footerMetadata = Grid.HeaderLayout.GetFooterCaptionAndColIndex(childField.Key);
                    footerMetadata.Caption.XmlAttributes["fixedDir"] = direction;
                    switch (direction)
                    {
                        case "Left":
                            this.HeaderLevelFixedColNum[metadata.CollectionIndex][0] = true;
                            break;
                        case "None":
                            this.HeaderLevelFixedColNum[metadata.CollectionIndex][1] = true;
                            break;
                        case "Right":
                            this.HeaderLevelFixedColNum[metadata.CollectionIndex][2] = true;
                            break;
                    }
                    if (childField is GroupField)
					{
						SetFixDirOnChildren((GroupField) childField, direction);
					} else {
                        if (direction == "Right")
                        {
							this.FixedColumns.RightFixedDataCols++;
						} else if (direction == "Left") {
							this.FixedColumns.LeftFixedDataCols++;
						}

                        // Leaves are looked up in the grid's field list by key; when no field is
                        // found its attributes are left untouched.
                        GridField gridChildField = this.Grid.Fields.FromKey(childField.Key) as GridField;
                        if (gridChildField != null)
                        {
                            gridChildField.XmlAttributes["fixedDir"] = direction;
                            gridChildField.FooterCaption.XmlAttributes["fixedDir"] = direction;
                        }
					}
				}
			} 
	}

		#endregion

		#region CreateCssClassVariables
		/// <summary>
		/// Starts a new width-class map and registers the four stopper classes, each with the
		/// grid's unique comment so different grids register distinct rule text. td classes use the
		/// cell selector pattern, th classes an empty selector, and non-IE agents also get the
		/// scroll div class.
		/// </summary>
		private void CreateCssClassVariables()
		{
			this._columnWidthCssClasses = new System.Collections.Hashtable();
			this._tdStopperCssClass = this.Grid.RunBot.StyleBot.AppStylingManager.CssRegistry.Add(this._stopperStyle + GetUniqueStyleComment(), this.Grid.RunBot.UserAgent.IsIE6 ? this._tdCssSelectorIE6 : this._tdCssSelector);
			this._thStopperCssClass = this.Grid.RunBot.StyleBot.AppStylingManager.CssRegistry.Add(this._stopperStyle + GetUniqueStyleComment(), "");
			this._thFixedCapStopperCssClass = this.Grid.RunBot.StyleBot.AppStylingManager.CssRegistry.Add(this._stopperStyle + GetUniqueStyleComment(), "");
			this._tdFixedStopperCssClass = this.Grid.RunBot.StyleBot.AppStylingManager.CssRegistry.Add(this._stopperStyle + GetUniqueStyleComment(), this.Grid.RunBot.UserAgent.IsIE6 ? this._tdCssSelectorIE6 : this._tdCssSelector);

			if (!this.Grid.RunBot.UserAgent.IsIE)
			{
				this._scrollDivCssClass = this.Grid.RunBot.StyleBot.AppStylingManager.CssRegistry.Add("left: 0px;" + GetUniqueStyleComment(), "");
			}
		}
		#endregion

		#region BehaviorEvents_CalculatingProjectedInnerTableWidth
		private void BehaviorEvents_CalculatingProjectedInnerTableWidth(CalculatingProjectedInnerTableWidthEventArgs e)
		{
			// The projected inner table width is forced to 100% whatever the column widths.
			e.Width = new Unit("100%");
		}
		#endregion
		
		#region BehaviorEvents_CaptionXslRendering
		/// <summary>
		/// Replaces the default caption cells with calls to the region caption templates: Left,
		/// then unfixed, then Right. In a header layout, caption rows that are not the top one use
		/// the footer modes. The location parameter is passed through so the templates can choose
		/// between header and footer classes.
		/// </summary>
		private void BehaviorEvents_CaptionXslRendering(Object sender, XslCapRenderingEventArgs e)
		{
			e.Cancel = true;
			XmlTextWriter writer = e.Writer;

			if (this.FixedColumns.LeftFixedCount > 0)
			{
				writer.WriteStartElement("apply-templates", "http://www.w3.org/1999/XSL/Transform");
				writer.WriteAttributeString("select", "Caption");
                // Footer mode only when a header layout is present and the row is not the top one;
                // otherwise Left serves both.
                if ((this.Grid.HasHeaderLayout && !e.IsTop))
				{
					writer.WriteAttributeString("mode", "LeftFooter");
				} else {
					writer.WriteAttributeString("mode", "Left");
				}
				writer.WriteStartElement("with-param", "http://www.w3.org/1999/XSL/Transform");
				writer.WriteAttributeString("name", "location");
				writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
				writer.WriteAttributeString("select", "$location");
				writer.WriteEndElement();
				writer.WriteEndElement();
				writer.WriteEndElement();
			}

            if (this.Grid.Fields.Count > this.FixedColumns.RightFixedCount + this.FixedColumns.LeftFixedCount)
            {
                // For top rows in a header layout the unfixed captions are applied directly
                // without the scroll wrapper; every other case goes through ApplyUnfixedCaption,
                // which adds it.
                if (!this.Grid.HasHeaderLayout || !e.IsTop) { 
                    this.ApplyUnfixedCaption(writer, e.IsSizeRow, !e.IsTop);
                }
                else { 
                    writer.WriteStartElement("apply-templates", "http://www.w3.org/1999/XSL/Transform");
				    writer.WriteAttributeString("select", "Caption");
                    writer.WriteAttributeString("mode", "Unfixed");
				    writer.WriteEndElement();
                }
			}

			if (this.FixedColumns.RightFixedCount > 0)
			{
				writer.WriteStartElement("apply-templates", "http://www.w3.org/1999/XSL/Transform");
				writer.WriteAttributeString("select", "Caption");
                if ((this.Grid.HasHeaderLayout && !e.IsTop))
				{
					writer.WriteAttributeString("mode", "RightFooter");
				} else {
					writer.WriteAttributeString("mode", "Right");
				}
				writer.WriteStartElement("with-param", "http://www.w3.org/1999/XSL/Transform");
				writer.WriteAttributeString("name", "location");
				writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
				writer.WriteAttributeString("select", "$location");
				writer.WriteEndElement();
				writer.WriteEndElement();
				writer.WriteEndElement();
			}
		}
		#endregion

		#region BehaviorEvents_GeneratingFooterAttributes
		/// <summary>
		/// Returns whether a footer and its sibling lie in the same region. In a header layout, a
		/// key not found among the top-level columns is replaced by its topmost group's key before
		/// the FixedColumns lookup. Two unfixed columns give true; a fixed and an unfixed column
		/// give false.
		/// </summary>
		private bool BehaviorEvents_GeneratingFooterAttributes(object sender, GeneratingFooterAttributesEventArgs e)
		{
			FixedColumnInfo footerFixedInfo;
			FixedColumnInfo siblingFixedInfo;
			if (this.Grid.HasHeaderLayout)
			{
				if (this.Grid.Columns[e.Footer.FieldKey] == null) {
					GridField footerField = this.Grid.FindColumn(e.Footer.FieldKey) as GridField;
					GroupField topmostFooterGroup = footerField.OwnerCollection.GroupField;
					// Climbs until the owning collection has no group, so a leaf in group G1
					// inside group G0 resolves to G0.
					while (topmostFooterGroup.OwnerCollection.GroupField != null) {
						topmostFooterGroup = topmostFooterGroup.OwnerCollection.GroupField;
					}
					footerFixedInfo = this.FixedColumns[topmostFooterGroup.Key];
				} else {
					footerFixedInfo = this.FixedColumns[e.Footer.FieldKey];
				}

				if (this.Grid.Columns[e.Sibling.FieldKey] == null) {
					GridField footerField = this.Grid.FindColumn(e.Sibling.FieldKey) as GridField;
					GroupField topmostFooterGroup = footerField.OwnerCollection.GroupField;
					while (topmostFooterGroup.OwnerCollection.GroupField != null) {
						topmostFooterGroup = topmostFooterGroup.OwnerCollection.GroupField;
					}
					siblingFixedInfo = this.FixedColumns[topmostFooterGroup.Key];
				} else {
					siblingFixedInfo = this.FixedColumns[e.Sibling.FieldKey];
				}
			} else {
				footerFixedInfo = this.FixedColumns[e.Footer.FieldKey];
				siblingFixedInfo = this.FixedColumns[e.Sibling.FieldKey];
			}

			// When both are fixed they must be on the same side: Left and Left give true, Left and
			// Right give false.
			if (footerFixedInfo != null && siblingFixedInfo != null)
			{
				return footerFixedInfo.FixLocation == siblingFixedInfo.FixLocation;
			}
			return (footerFixedInfo == null && siblingFixedInfo == null);
		}
		#endregion

		#region BehaviorEvents_BeforeRenderingFooterSizeRow
		/// <summary>
		/// The default footer size row is suppressed; the footer region tables written in
		/// BehaviorEvents_FooterXslRendering carry their own size rows.
		/// </summary>
		private void BehaviorEvents_BeforeRenderingFooterSizeRow(object sender, System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel = true;
		}
		#endregion

		#region BehaviorEvents_FooterXslRendering
		/// <summary>
		/// Acts only for multi-column footers; otherwise the default footer rendering runs. The
		/// structure mirrors BehaviorEvents_HeaderXslRendering with the Footer templates.
		/// </summary>
		private void BehaviorEvents_FooterXslRendering(Object sender, CancelRenderingXslEventArgs e){
			if (!this.Grid.HasMultiColFooters)
			{
				return;
			}
			e.Cancel = true;
			XmlTextWriter writer = e.Writer;
			((GridRenderer)this.Grid.Renderer).FireBeforeFooterCaptionsRenderEvent();
			if (this.FixedColumns.LeftFixedCount > 0)
			{
				writer.WriteRaw( String.Format( 
					"<th {2} colspan=\"{0}\" {1} >", this.FixedColumns.LeftFixedCount, (this.Grid.RunBot.DesignMode || RederingForAppStylist) ? "style=\"" + this._stopperStyle + "\"" : "class=\"" + this._thFixedCapStopperCssClass + "\"", this.Grid.RunBot.GetXAttributeString( "mkr", "fxdCapThLeft" ) ) );
				writer.WriteRaw( this.GenerateUnfixedCellsTableHTML( "fxdCaptnTbl" ) );

				writer.WriteStartElement("apply-templates", "http://www.w3.org/1999/XSL/Transform");
				writer.WriteAttributeString("select", "Footer");
				writer.WriteAttributeString("mode", "SizeRowLeft");
				writer.WriteEndElement();

				writer.WriteStartElement("apply-templates", "http://www.w3.org/1999/XSL/Transform");
				writer.WriteAttributeString("select", "Footer");
				writer.WriteAttributeString("mode", "Left");
				writer.WriteEndElement();

				writer.WriteRaw( "</table>" );
				writer.WriteRaw("</th>");
			}

			// The outer test uses the FixedColumns counts; the inner one uses leaf counts in a
			// header layout, and only the inner one opens the wrapper.
			if (this.Grid.Fields.Count > this.FixedColumns.RightFixedCount + this.FixedColumns.LeftFixedCount)
			{
                int unfixedCount = 0;
                unfixedCount = this.Grid.Fields.Count - (this.Grid.HasHeaderLayout
                    ? this.FixedColumns.LeftFixedDataCols + this.FixedColumns.RightFixedDataCols
                    : this.FixedColumns.Count);
                if (unfixedCount > 0)
                {
                    this.ApplyUnfixedCaptionStart(writer, false, unfixedCount, false, "unfxdCapTh");
					writer.WriteStartElement("apply-templates", "http://www.w3.org/1999/XSL/Transform");
					writer.WriteAttributeString("select", "Footer");
					writer.WriteAttributeString("mode", "SizeRowUnfixed");
					writer.WriteEndElement();

					writer.WriteStartElement("apply-templates", "http://www.w3.org/1999/XSL/Transform");
					writer.WriteAttributeString("select", "Footer");
					writer.WriteAttributeString("mode", "Unfixed");
					writer.WriteEndElement();

					this.ApplyUnfixedCaptionEnd(writer, false, false);
				} 
			}

			if (this.FixedColumns.RightFixedCount > 0)
			{
				writer.WriteRaw( String.Format( 
					"<th {2} colspan=\"{0}\" {1} >", this.FixedColumns.RightFixedCount, (this.Grid.RunBot.DesignMode || RederingForAppStylist) ? "style=\"" + this._stopperStyle + "\"" : "class=\"" + this._thFixedCapStopperCssClass + "\"", this.Grid.RunBot.GetXAttributeString( "mkr", "fxdCapThRight" ) ) );
				writer.WriteRaw( this.GenerateUnfixedCellsTableHTML( "fxdCaptnTbl" ) );
				
				writer.WriteStartElement("apply-templates", "http://www.w3.org/1999/XSL/Transform");
				writer.WriteAttributeString("select", "Footer");
				writer.WriteAttributeString("mode", "SizeRowRight");
				writer.WriteEndElement();

				writer.WriteStartElement("apply-templates", "http://www.w3.org/1999/XSL/Transform");
				writer.WriteAttributeString("select", "Footer");
				writer.WriteAttributeString("mode", "Right");
				writer.WriteEndElement();

				writer.WriteRaw("</table>");
				writer.WriteRaw("</th>");
			}
		}
		#endregion

		#region OnAction
		/// <summary>
		/// This method handles client side actions and reenables events handled on the client.
		/// </summary>
		protected override void OnAction( string actionType, object id, object value, object tag )
		{
			// Virtual scrolling is kept only when enabled; each fix change below then resets
			// ScrollTop to 0.
			VirtualScrolling virtualScrolling = null;
			if (this.Grid != null) 
			{
				virtualScrolling = this.Grid.Behaviors.GetBehavior<VirtualScrolling>();
				if (virtualScrolling != null && !virtualScrolling.Enabled) 
				{
					virtualScrolling = null;
				}
			}
			// Toggles each listed column: a fixed one is removed and an unfixed one is added at
			// the requested location; isFixed becomes true if at least one was added. Example: [A
			// fixed, B not fixed] removes A, adds B and reports both with isFixed true. The first
			// entry and isFixed are kept for SaveClientProperties.
			if (actionType == "FixColumn")
			{
				if (value != null)
				{
					List<FixedColumnInfo> processedCollection = this.ParseFixedColumns(value);
					bool isFixed = false;
					foreach (FixedColumnInfo info in processedCollection)
					{
						if (this.FixedColumns.Contains(info.ColumnKey))
						{
							this.FixedColumns.Remove(this.FixedColumns[info.ColumnKey]);
						} else {
							this.FixedColumns.Add(info);
							isFixed = true;
						}
					}
					OnFixedStateChanged(processedCollection, isFixed);
					this._eventColumnInfo = processedCollection.Count > 0 ? processedCollection[0] : null;
					this._IsFixed = isFixed;
					this._isFixedStateChanged = true;
					if (virtualScrolling != null) 
					{
						this.Grid.ScrollTop = 0;
					}
				}
				// Any tag, even without a value, marks the action as keyboard-driven; the flag is
				// sent to the client as "fByKey".
				if (tag != null)
				{
					this._fixedByKeyboard = true;
				}
			}
			else if (actionType == "FixColumnManual")
			{
				if (value != null)
				{
					// Fixes or moves each listed column: a new key is added, one at another
					// location is removed and re-added, and one already at the requested location
					// is left alone but still reported. The event always reports isFixed true.
					List<FixedColumnInfo> processedCollection = this.ParseFixedColumns(value);
					foreach (FixedColumnInfo info in processedCollection)
					{
						FixedColumnInfo fixedInfo = this.FixedColumns[info.ColumnKey];
						if (fixedInfo == null || fixedInfo.FixLocation != info.FixLocation)
						{
							if (fixedInfo != null)
							{
								this.FixedColumns.Remove(fixedInfo);
							}
							this.FixedColumns.Add(info);
						}
					}
					OnFixedStateChanged(processedCollection, true);
					if (virtualScrolling != null) 
					{
						this.Grid.ScrollTop = 0;
					}
				}
			} else if (actionType == "UnfixColumnManual")
			{
				// The value is one key or an array of keys; keys that are not fixed are skipped,
				// and the event lists only the removed entries with isFixed false, even when that
				// list is empty.
				if (value != null) 
				{
					object[] values = value as object[];
					if (values == null) {
						values = new object[] { value };
					}
					List<FixedColumnInfo> removedColumns = new List<FixedColumnInfo>();
					foreach (object sKey in values)
					{
						FixedColumnInfo fixedInfo = this.FixedColumns[sKey as string];
						if (fixedInfo != null) {
							removedColumns.Add(fixedInfo);
							this.FixedColumns.Remove(fixedInfo);
						}
					}
					OnFixedStateChanged(removedColumns, false);
					if (virtualScrolling != null) 
					{
						this.Grid.ScrollTop = 0;
					}
				}
			}
		}
		#endregion

		#region OnCallbackCreated
		/// <summary>
		/// Called after the asynchroneous request has been recieved and the instance has been created
		/// </summary>
		/// <param name="callbackObject"></param>
		protected override void OnCallbackCreated(CallbackObject callbackObject)
		{
			// After a callback request the grid asks for a full async render.
			base.OnCallbackCreated (callbackObject);
			this.Grid.RequestFullAsyncRender();
		}
		#endregion

		#region DisattachFilteringEventHandler
		/// <summary>
		/// Walks the behaviors depth-first into every GridBehaviorContainer and removes the
		/// filtering handlers; the item-attributes handler is removed only in design mode, matching
		/// when it is added.
		/// </summary>
		private void DisattachFilteringEventHandler(GridBehaviorCollection behaviors)
		{
			foreach(GridBehavior behavior in behaviors)
			{
				if (typeof(IFiltering).IsAssignableFrom(behavior.GetType()))
				{
					if (_beforeFilterItemApplyTemplateHandler != null)
						((IFiltering)behavior).BeforeFilterItemApplyTemplate -= _beforeFilterItemApplyTemplateHandler;

					if (_beforeFilterItemMatchTemplateHandler != null)
						((IFiltering)behavior).BeforeFilterItemMatchTemplate -= _beforeFilterItemMatchTemplateHandler;

					if (this.Grid != null && this.Grid.RunBot.DesignMode && this._filterItemXmlAttributesHandler != null)
						((IFiltering)behavior).FilterItemXmlAttributes -= this._filterItemXmlAttributesHandler;
				}

				if (behavior.GetType().IsSubclassOf(typeof(GridBehaviorContainer)))
					DisattachFilteringEventHandler(((IGridBehaviorContainer)behavior).Behaviors);
			}	
		}
		#endregion

		#region AttachFilteringEventHandler
		/// <summary>
		/// Depth-first walk that subscribes to the filtering events. Each delegate field is set on
		/// the first filtering behavior reached, so later filtering behaviors in the walk are not
		/// subscribed. The item-attributes handler is added only in design mode.
		/// </summary>
		private void AttachFilteringEventHandler(GridBehaviorCollection behaviors)
		{
			foreach(GridBehavior behavior in behaviors)
			{
				if (typeof(IFiltering).IsAssignableFrom(behavior.GetType()))
				{
                    if (_beforeFilterItemApplyTemplateHandler == null)
                    {
                        this._beforeFilterItemApplyTemplateHandler = new GridBehaviorEvents.BeforeFilterItemApplyTemplateHandler(this.ColumnFixing_BeforeFilterItemApplyTemplate);
                        ((IFiltering)behavior).BeforeFilterItemApplyTemplate += this._beforeFilterItemApplyTemplateHandler;
                    }
                    if (_beforeFilterItemMatchTemplateHandler == null)
                    {
                        this._beforeFilterItemMatchTemplateHandler = new GridBehaviorEvents.BeforeFilterItemMatchTemplateHandler(this.ColumnFixing_BeforeFilterItemMatchTemplate);
                        ((IFiltering)behavior).BeforeFilterItemMatchTemplate += this._beforeFilterItemMatchTemplateHandler;
                    }
					if (this.Grid.RunBot.DesignMode && this._filterItemXmlAttributesHandler == null)
					{
						this._filterItemXmlAttributesHandler = new GridBehaviorEvents.FilterItemXmlAttributesHandler(this.ColumnFixing_FilterItemXmlAttributes);
						((IFiltering)behavior).FilterItemXmlAttributes += this._filterItemXmlAttributesHandler;
					}
				}

				if (behavior.GetType().IsSubclassOf(typeof(GridBehaviorContainer)))
					AttachFilteringEventHandler(((IGridBehaviorContainer)behavior).Behaviors);
			}	
		}
		#endregion

		#region SetupButton
		/// <summary>
		/// Renders a header button to HTML text for embedding in the XSLT. Attributes added to an
		/// HtmlTextWriter apply to the next tag begun, so the "fixBtn" marker and pin button role
		/// class land on the first tag the button writes. pined true selects UnpinButton.
		/// </summary>
		private string SetupButton(bool pined)
		{
			StringWriter writer = new StringWriter();
			HtmlTextWriter output = new HtmlTextWriter(writer);

			output.AddAttribute("mkr", "fixBtn");
			output.AddAttribute("class", this.ResolveCssClass(null, PINBUTTONROLE));
			if(pined)
			{
				this.UnpinButton.Render(output);
			} else {
				this.PinButton.Render(output);
			}
			return writer.ToString();
		}
		#endregion

		#region CalculateFixedColumnWidth
		/// <summary>
		/// Sums the widths of all fixed columns, using the grid default for empty widths. Example:
		/// 100px plus an empty width with an 80px default gives 180.
		/// </summary>
		private double CalculateFixedColumnWidth()
		{
			double totalWidth = 0.0;
			for (int i = 0; i < this.FixedColumns.Count; i++)
			{
				totalWidth += this.FixedColumns[i].Column.Width.IsEmpty ? this.Grid.DefaultColumnWidth.Value : this.FixedColumns[i].Column.Width.Value;
			}

			return totalWidth;
		}
		#endregion

		#region ParseFixedColumns
		/// <summary>
		/// Accepts one dictionary or an array of them, each with a "columnKey" string and a
		/// "fixLocation" value whose text parses as the integer of a FixLocation. Example: one
		/// dictionary with columnKey "Price" yields a list holding one FixedColumnInfo for "Price".
		/// </summary>
		private List<FixedColumnInfo> ParseFixedColumns(object value)
		{
			object[] values = value as object[];
			if (values == null) {
				values = new object[] { value };
			}
			List<FixedColumnInfo> columnInfoCollection = new List<FixedColumnInfo>();
			foreach (object obj in values)
			{
				Dictionary<string, object> oData = obj as Dictionary<string, object>;
				string columnKey = oData["columnKey"] as string;
				FixLocation fixLocation = (FixLocation)int.Parse(oData["fixLocation"].ToString());
				columnInfoCollection.Add(new FixedColumnInfo(columnKey, fixLocation));
			}
			return columnInfoCollection;
		}
		#endregion

		#region GetUniqueStyleComment
		private string GetUniqueStyleComment()
		{
			// Wraps the hash of the grid's UniqueID in a CSS comment so it can be appended to a
			// rule without changing the rule's meaning.
			return string.Format("/*{0}*/", this.Grid.UniqueID.GetHashCode());
		}
		#endregion

		#region ApplyUnfixedCaptions

		#region ApplyUnfixedCaptionStart
		/// <summary>
		/// Opens the unfixed caption wrapper: a th spanning colspan columns, an overflow-hidden div
		/// marked as the scroll div, an inner fixed-layout table, and optionally a row.
		/// ApplyUnfixedCaptionEnd closes these tags and must receive the same renderTR.
		/// </summary>
		private void ApplyUnfixedCaptionStart(XmlTextWriter writer, bool isSizeRow, int colspan, bool renderTR, String thMarker)
		{
			writer.WriteRaw( string.Format(
				"<th colspan=\"{0}\" {1} {2}>", colspan, (this.Grid.RunBot.DesignMode || RederingForAppStylist) ? "style=\"" + this._stopperStyle + "\"" : "class=\"" + this._thStopperCssClass + "\"", string.IsNullOrEmpty(thMarker) ? "" : this.Grid.RunBot.GetXAttributeString( "mkr", thMarker ) ) );
			
			// IE6 gets width 100%, other IE versions nothing extra, and other agents position
			// relative, all with overflow hidden.
			string _divStyle = (this.Grid.RunBot.UserAgent.IsIE ? (this.Grid.RunBot.UserAgent.IsIE6 ? "width: 100%; " : "") : "position: relative; ") + "overflow: hidden;";
			writer.WriteRaw( 
				String.Format( "<div {0} style=\"{1}\">", this.Grid.RunBot.GetXAttributeString( "mkr", _scrollDivMarker, "unq", "hr" ), _divStyle ) );
			writer.WriteRaw(this.GenerateUnfixedCellsTableHTML(""));
			
			// The class is added as an xsl:attribute directly after the table start tag, before
			// any child content, as XSLT requires for attributes.
			if (!this.Grid.RunBot.UserAgent.IsIE)
			{
				writer.WriteStartElement("attribute", "http://www.w3.org/1999/XSL/Transform");
				writer.WriteAttributeString("name", "class");
				writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
				writer.WriteAttributeString("select", "'" + this._scrollDivCssClass + "'");
				writer.WriteEndElement();
				writer.WriteEndElement();
			}

			if (renderTR)
			{
				writer.WriteRaw("<tr>");
			}
		}
		#endregion

		#region ApplyUnfixedCaption
		/// <summary>
		/// Wraps the unfixed caption cells of a caption or size row in the scroll structure. Size
		/// rows select SizeRowCaption; footer rows in a header layout use the UnfixedFooter mode.
		/// Nothing is written when no column is unfixed.
		/// </summary>
		private void ApplyUnfixedCaption(XmlTextWriter writer, bool isSizeRow, bool isFooter)
		{
            int unfixedCount = 0;
            unfixedCount = this.Grid.Fields.Count - (this.Grid.HasHeaderLayout
                ? this.FixedColumns.LeftFixedDataCols + this.FixedColumns.RightFixedDataCols
                : this.FixedColumns.Count);
            if (unfixedCount > 0)
            {
                this.ApplyUnfixedCaptionStart(writer, isSizeRow, unfixedCount, true, null);

				//apply the inner cell
				writer.WriteStartElement("apply-templates", "http://www.w3.org/1999/XSL/Transform");
				if (isSizeRow)
				{
					writer.WriteAttributeString("select", "SizeRowCaption");
				} else {
					writer.WriteAttributeString("select", "Caption");
				}
				if (isFooter && !isSizeRow && this.Grid.HasHeaderLayout){
					writer.WriteAttributeString("mode", "UnfixedFooter");
				} else {
					writer.WriteAttributeString("mode", "Unfixed");
				}
				writer.WriteEndElement();

                this.ApplyUnfixedCaptionEnd(writer, isSizeRow, true);			}
		}
		#endregion

		#region ApplyUnfixedCaptionEnd
		/// <summary>
		/// Closes what ApplyUnfixedCaptionStart opened, in reverse order; renderTR must match the
		/// value given there or the markup nests wrongly.
		/// </summary>
		private void ApplyUnfixedCaptionEnd(XmlTextWriter writer, bool isSizeRow, bool renderTR)
		{
			if (renderTR)
			{
				writer.WriteRaw("</tr>");
			}
			writer.WriteRaw("</table>");
			writer.WriteRaw("</div>");
			writer.WriteRaw("</th>");
		}
		#endregion

		#endregion

		#region CreateSizeRowUnfixedMatch
		/// <summary>
		/// Emits a template for a Header or Footer node in SizeRowUnfixed mode: a $location
		/// variable ('top' for Header, 'bottom' otherwise), the before-header-row hook for headers
		/// only, and a 1px-high row marked "sizeHeaderRow" holding the size captions.
		/// </summary>
		private void CreateSizeRowUnfixedMatch(XmlTextWriter o, string type)
		{
			o.WriteStartElement("template", "http://www.w3.org/1999/XSL/Transform");
			o.WriteAttributeString("match", type);
			o.WriteAttributeString("mode", "SizeRowUnfixed");
			o.WriteStartElement("variable", "http://www.w3.org/1999/XSL/Transform");
			o.WriteAttributeString("name", "location");
			
			if (type == "Header")
			{
				o.WriteAttributeString("select", "'top'");
			} else {
				o.WriteAttributeString("select", "'bottom'");
			}
			o.WriteEndElement();

			if (type == "Header")
			{
				this.Grid.BehaviorEvents.OnBeforeHeaderRowXslRender(o);
			}

			o.WriteRaw(
				String.Format("<tr {0} style=\"height: 1px;\">", this.Grid.RunBot.GetXAttributeString("mkr", "sizeHeaderRow")));

			o.WriteStartElement("apply-templates", "http://www.w3.org/1999/XSL/Transform");
			o.WriteAttributeString("select", "Caption");
			o.WriteAttributeString("mode", "SizeRowUnfixed");
			o.WriteEndElement();

			o.WriteRaw("</tr>");
			o.WriteEndElement();
		}
		#endregion

		#region CreateSizeRowRightMatch
		/// <summary>
		/// Same shape as CreateSizeRowUnfixedMatch, for the right region and the SizeRowRight mode.
		/// </summary>
		private void CreateSizeRowRightMatch(XmlTextWriter o, string type)
		{
			o.WriteStartElement("template", "http://www.w3.org/1999/XSL/Transform");
			o.WriteAttributeString("match", type);
			o.WriteAttributeString("mode", "SizeRowRight");
			o.WriteStartElement("variable", "http://www.w3.org/1999/XSL/Transform");
			o.WriteAttributeString("name", "location");
			if (type == "Header")
			{
				o.WriteAttributeString("select", "'top'");
			} else {
				o.WriteAttributeString("select", "'bottom'");
			}

			o.WriteEndElement();
			
			if (type == "Header")
			{
				this.Grid.BehaviorEvents.OnBeforeHeaderRowXslRender(o);
			}

			o.WriteRaw(
				String.Format("<tr {0} style=\"height: 1px;\">", this.Grid.RunBot.GetXAttributeString("mkr", "sizeHeaderRow")));
			o.WriteStartElement("apply-templates", "http://www.w3.org/1999/XSL/Transform");
			o.WriteAttributeString("select", "Caption");
			o.WriteAttributeString("mode", "SizeRowRight");
			o.WriteEndElement();
			o.WriteRaw("</tr>");
			o.WriteEndElement();
		}
		#endregion

		#region CreateSizeRowLeftMatch
		/// <summary>
		/// Same shape as CreateSizeRowUnfixedMatch, for the left region and the SizeRowLeft mode.
		/// </summary>
		private void CreateSizeRowLeftMatch(XmlTextWriter o, string type)
		{
			o.WriteStartElement("template", "http://www.w3.org/1999/XSL/Transform");
			o.WriteAttributeString("match", type);
			o.WriteAttributeString("mode", "SizeRowLeft");
			o.WriteStartElement("variable", "http://www.w3.org/1999/XSL/Transform");
			o.WriteAttributeString("name", "location");
			if (type == "Header")
			{
				o.WriteAttributeString("select", "'top'");
			} else {
				o.WriteAttributeString("select", "'bottom'");
			}
			o.WriteEndElement();
			
			if (type == "Header")
			{
				this.Grid.BehaviorEvents.OnBeforeHeaderRowXslRender(o);
			}

			o.WriteRaw(
				String.Format("<tr {0} style=\"height: 1px;\">", this.Grid.RunBot.GetXAttributeString("mkr", "sizeHeaderRow")));

			o.WriteStartElement("apply-templates", "http://www.w3.org/1999/XSL/Transform");
			o.WriteAttributeString("select", "Caption");
			o.WriteAttributeString("mode", "SizeRowLeft");
			o.WriteEndElement();
			o.WriteRaw("</tr>");

			o.WriteEndElement();
		}
		#endregion

		#region CreateCaptionRowLeftMatch
		/// <summary>
		/// Emits the left caption row template for a Header or Footer. Header rows in a header
		/// layout add an "rlvl" marker filled from the node's rowLevel attribute, and $location is
		/// passed to the Left caption template so it can pick header or footer classes. The before
		/// and after header hooks fire while this XSLT is being written.
		/// </summary>
		private void CreateCaptionRowLeftMatch(XmlTextWriter o, string type)
		{
			o.WriteStartElement("template", "http://www.w3.org/1999/XSL/Transform");
			o.WriteAttributeString("match", type);
			o.WriteAttributeString("mode", "Left");
			o.WriteStartElement("variable", "http://www.w3.org/1999/XSL/Transform");
			o.WriteAttributeString("name", "location");
			if (type == "Header")
			{
				o.WriteAttributeString("select", "'top'");
			} else {
				o.WriteAttributeString("select", "'bottom'");
			}
			o.WriteEndElement();
			
			if (type == "Header")
			{
				this.Grid.BehaviorEvents.OnBeforeHeaderRowXslRender(o);
			}

			List<String> markers = new List<String>( new String[]{"mkr", "columnHeaderRow"});
			if (this.Grid.HasHeaderLayout && type == "Header")
			{
				markers.AddRange(new String[]{ "rlvl", "{@rowLevel}" });
			}

			o.WriteRaw(
				String.Format("<tr {0} >", this.Grid.RunBot.GetXAttributeString(markers.ToArray())));
			o.WriteStartElement("apply-templates", "http://www.w3.org/1999/XSL/Transform");
			o.WriteAttributeString("select", "Caption");
			o.WriteAttributeString("mode", "Left");
			o.WriteStartElement("with-param", "http://www.w3.org/1999/XSL/Transform");
			o.WriteAttributeString("name", "location");
			o.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
			o.WriteAttributeString("select", "$location");
			o.WriteEndElement();
			o.WriteEndElement();
			o.WriteEndElement();
			if (type == "Header")
			{
				((GridRenderer)this.Grid.Renderer).FireAfterHeaderCaptionsRenderEvent();
			}
			o.WriteRaw("</tr>");
			o.WriteEndElement();
		}
		#endregion

		#region CreateCaptionRowRightMatch
		/// <summary>
		/// Right counterpart of CreateCaptionRowLeftMatch, with the same markers, location
		/// parameter and header hooks.
		/// </summary>
		private void CreateCaptionRowRightMatch(XmlTextWriter o, string type)
		{
			o.WriteStartElement("template", "http://www.w3.org/1999/XSL/Transform");
			o.WriteAttributeString("match", type);
			o.WriteAttributeString("mode", "Right");
			o.WriteStartElement("variable", "http://www.w3.org/1999/XSL/Transform");
			o.WriteAttributeString("name", "location");
			if (type == "Header")
			{
				o.WriteAttributeString("select", "'top'");
			} else {
				o.WriteAttributeString("select", "'bottom'");
			}
			o.WriteEndElement();
			
			if (type == "Header")
			{
				this.Grid.BehaviorEvents.OnBeforeHeaderRowXslRender(o);
			}

			List<String> markers = new List<String>( new String[]{"mkr", "columnHeaderRow"});
			if (this.Grid.HasHeaderLayout && type == "Header")
			{
				markers.AddRange(new String[]{ "rlvl", "{@rowLevel}" });
			}

			o.WriteRaw(
				String.Format("<tr {0} >", this.Grid.RunBot.GetXAttributeString(markers.ToArray())));
			o.WriteStartElement("apply-templates", "http://www.w3.org/1999/XSL/Transform");
			o.WriteAttributeString("select", "Caption");
			o.WriteAttributeString("mode", "Right");
			o.WriteStartElement("with-param", "http://www.w3.org/1999/XSL/Transform");
			o.WriteAttributeString("name", "location");
			o.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
			o.WriteAttributeString("select", "$location");
			o.WriteEndElement();
			o.WriteEndElement();
			o.WriteEndElement();

			if (type == "Header")
			{
				((GridRenderer)this.Grid.Renderer).FireAfterHeaderCaptionsRenderEvent();
			}

			o.WriteRaw("</tr>");
			o.WriteEndElement();
		}
		#endregion

		#region CreateCaptionRowUnfixedMatch
		/// <summary>
		/// Unfixed counterpart; unlike the left and right versions it adds the "rlvl" marker
		/// whenever a header layout exists, Footer rows included. Being virtual, a subclass may
		/// replace the row shape.
		/// </summary>
		protected virtual void CreateCaptionRowUnfixedMatch(XmlTextWriter o, string type)
		{
			o.WriteStartElement("template", "http://www.w3.org/1999/XSL/Transform");
			o.WriteAttributeString("match", type);
			o.WriteAttributeString("mode", "Unfixed");
			o.WriteStartElement("variable", "http://www.w3.org/1999/XSL/Transform");
			o.WriteAttributeString("name", "location");
			if (type == "Header")
			{
				o.WriteAttributeString("select", "'top'");
			} else {
				o.WriteAttributeString("select", "'bottom'");
			}
			o.WriteEndElement();
			
			if (type == "Header")
			{
				this.Grid.BehaviorEvents.OnBeforeHeaderRowXslRender(o);
			}

			List<String> markers = new List<String>( new String[]{"mkr", "columnHeaderRow"});
			if (this.Grid.HasHeaderLayout)
			{
				markers.AddRange(new String[]{ "rlvl", "{@rowLevel}" });
			}

			o.WriteRaw(
				String.Format("<tr {0} >", this.Grid.RunBot.GetXAttributeString(markers.ToArray())));
			o.WriteStartElement("apply-templates", "http://www.w3.org/1999/XSL/Transform");
			o.WriteAttributeString("select", "Caption");
			o.WriteAttributeString("mode", "Unfixed");
			o.WriteStartElement("with-param", "http://www.w3.org/1999/XSL/Transform");
			o.WriteAttributeString("name", "location");
			o.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
			o.WriteAttributeString("select", "$location");
			o.WriteEndElement();
			o.WriteEndElement();
			o.WriteEndElement();

			if (type == "Header")
			{
				((GridRenderer)this.Grid.Renderer).FireAfterHeaderCaptionsRenderEvent();
			}

			o.WriteRaw("</tr>");
			o.WriteEndElement();
		}
		#endregion

		#region GenerateUnfixedCellsTableHTML
		private string GenerateUnfixedCellsTableHTML(string id)
		{
			// Overload without the scroll class.
			return this.GenerateUnfixedCellsTableHTML(id, false);
		}

		/// <summary>
		/// Builds the nested table start tag: fixed layout with 100% width and height, position
		/// relative outside IE, frame and rules attributes under IE7 compatibility, the scroll
		/// class on request, and a marker when id is not empty.
		/// </summary>
		private string GenerateUnfixedCellsTableHTML(string id, bool addScrollClass)
		{
			string tableStyle = (this.Grid.RunBot.UserAgent.IsIE ? "" : "position: relative; ") + "table-layout: fixed; width: 100%; height: 100%;";
			return string.Format(
				"<table {3} cellspacing=\"0\" cellpadding=\"0\" border=\"0\" style=\"{0}\" {1} {2}>", 
				tableStyle, 
				this.Grid.RunBot.UserAgent.IsIE7Compat ? " frame=\"box\" rules=\"all\"" : string.Empty,
				addScrollClass ? "class=\"" + this._scrollDivCssClass + "\"" : "",
				string.IsNullOrEmpty(id) ? "" : this.Grid.RunBot.GetXAttributeString("mkr", id) );
		}
		#endregion

		#region GenerateUnfixedCellsTdHTML
		/// <summary>
		/// Opening cell spanning the unfixed columns; 7 fields with 2 fixed give colspan 5.
		/// </summary>
		private string GenerateUnfixedCellsTdHTML()
		{
			return string.Format( "<td colspan=\"{0}\" {1}>", 
				this.Grid.Fields.Count - this.FixedColumns.Count,
				(this.Grid.RunBot.DesignMode || RederingForAppStylist) 
					? "style=\"" + this._stopperStyle + "\""
					: "class=\"" + this._tdStopperCssClass + "\"");
		}
		#endregion

		#region GenerateUnfixedCellsDivHTML
		/// <summary>
		/// Scroll div start tag with the same per-agent style as ApplyUnfixedCaptionStart;
		/// generateId adds the scroll div marker with "nw" and an empty value.
		/// </summary>
		private string GenerateUnfixedCellsDivHTML(bool generateId)
		{
			string _divStyle = (this.Grid.RunBot.UserAgent.IsIE 
				? (this.Grid.RunBot.UserAgent.IsIE6 ? "width: 100%; " : "") 
				: "position: relative; ") + "overflow: hidden;";
			string additionalMarkerData = String.Empty;
			if (generateId)
			{
				additionalMarkerData = this.Grid.RunBot.GetXAttributeString("mkr", _scrollDivMarker, "nw", "");
			}
			return string.Format("<div {1} style=\"{0}\">", _divStyle, additionalMarkerData);
		}
		#endregion

		#region BehaviorEvents_CreateCustomTemplates
		/// <summary>
		/// Emits the XSLT templates the rendering handlers apply, one set per non-empty region.
		/// Header layouts and multi-column footers add row match templates plus size-row and footer
		/// caption variants; each non-empty region gets its plain caption, Items and Item templates
		/// with RegularItem writing the cells. Mode names here must match the apply-templates calls
		/// in the handlers.
		/// </summary>
		private void BehaviorEvents_CreateCustomTemplates(object sender, RenderingXslEventArgs e)
		{
			if (this.FixedColumns.LeftFixedCount > 0)
			{
                if (this.Grid.HasHeaderLayout || this.Grid.HasMultiColFooters) { 
				    if (this.Grid.HasHeaderLayout){
					    this.CreateSizeRowLeftMatch(e.Writer, "Header");
					    this.CreateCaptionRowLeftMatch(e.Writer, "Header");					
				    }
				    if (this.Grid.HasMultiColFooters)
                    {
					    this.CreateSizeRowLeftMatch(e.Writer, "Footer");
					    this.CreateCaptionRowLeftMatch(e.Writer, "Footer");
				    }
					this.CreateLeftCaptionTemplate(e.Writer, true, false);
					this.CreateLeftCaptionTemplate(e.Writer, false, true);
                }
				this.CreateLeftCaptionTemplate(e.Writer, false, false);
				this.CreateLeftItemsTemplate(e.Writer);
				this.CreateLeftFixItemTemplate(e.Writer, "Left", new GridBehaviorEvents.RenderFilterItemXml(this.RegularItem));
			}
			
			if (this.FixedColumns.RightFixedCount > 0)
			{
                if (this.Grid.HasHeaderLayout || this.Grid.HasMultiColFooters) { 
				    if (this.Grid.HasHeaderLayout)
                    {
					    this.CreateSizeRowRightMatch(e.Writer, "Header");
					    this.CreateCaptionRowRightMatch(e.Writer, "Header");					
				    }
				    if (this.Grid.HasMultiColFooters)
                    {
					    this.CreateSizeRowRightMatch(e.Writer, "Footer");
					    this.CreateCaptionRowRightMatch(e.Writer, "Footer");
				    }
                    this.CreateRightCaptionTemplate(e.Writer, true, false);
                    this.CreateRightCaptionTemplate(e.Writer, false, true);
                }
				this.CreateRightCaptionTemplate(e.Writer, false, false);
				this.CreateRightItemsTemplate(e.Writer);
				this.CreateRightFixItemTemplate(e.Writer, "Right", new GridBehaviorEvents.RenderFilterItemXml(this.RegularItem));
			}
			

			// Plain count check; leaf counts matter only inside CreateUnfixedItemsTemplate.
			if (this.Grid.Fields.Count > this.FixedColumns.Count)
			{
                if (this.Grid.HasHeaderLayout || this.Grid.HasMultiColFooters) { 
                    if (this.Grid.HasHeaderLayout) {
                        this.CreateSizeRowUnfixedMatch(e.Writer, "Header");
                        this.CreateCaptionRowUnfixedMatch(e.Writer, "Header");
				    }
				    if (this.Grid.HasMultiColFooters)
                    {
					    this.CreateSizeRowUnfixedMatch(e.Writer, "Footer");
					    this.CreateCaptionRowUnfixedMatch(e.Writer, "Footer");
				    }
                    this.CreateUnfixedCaptionTemplate(e.Writer, true, false);
                    this.CreateUnfixedCaptionTemplate(e.Writer, false, true);
                }
				this.CreateUnfixedCaptionTemplate(e.Writer, false, false);
				this.CreateUnfixedItemsTemplate(e.Writer);
				this.CreateUnfixedItemTemplate(e.Writer, "Unfixed", new GridBehaviorEvents.RenderFilterItemXml(this.RegularItem));
			}
		}
		#endregion

		#region BehaviorEvents_RecordsXslRendering
		/// <summary>
		/// Replaces the Records template with a tbody holding all Record nodes. Agents other than
		/// IE and Safari get an extra "nw" "1" pair in the marker; the class joins the node's class
		/// attribute with the resolved fixed cell class.
		/// </summary>
		private void BehaviorEvents_RecordsXslRendering(Object sender, XslRenderingEventArgs e)
		{
			e.Cancel = true;

			XmlTextWriter writer = e.Writer;

			writer.WriteStartElement("template", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("match", "Records");

            string dataRowTag = !this.Grid.RunBot.UserAgent.IsIE && !this.Grid.RunBot.UserAgent.IsSafari ? this.Grid.RunBot.GetXAttributeString("mkr", "rows", "nw", "1") : this.Grid.RunBot.GetXAttributeString("mkr", "rows");
            writer.WriteRaw(String.Format("<tbody {0} class=\"{1}\">", dataRowTag, "{@class} " + this.ResolveCssClass(this.CellCssClass, CELLROLE)));
			writer.WriteStartElement("apply-templates", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("select", "Record");
			writer.WriteEndElement();
			writer.WriteRaw("</tbody>");
			writer.WriteEndElement();
		}
		#endregion

		#region CreateUnfixedCaptionTemplate
		/// <summary>
		/// Emits a Caption template that outputs only captions whose $fixedDir is 'None'; $cssClass
		/// is the caption's own class with no header or footer additions. Size rows use the
		/// renderer's size cell output, others CreateRegularCaption.
		/// </summary>
		private void CreateUnfixedCaptionTemplate(XmlTextWriter writer, bool isSizeRow, bool isFooter)
		{
			writer.WriteStartElement("template", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("match", "Caption");
			if (isSizeRow)
			{
				writer.WriteAttributeString("mode", "SizeRowUnfixed");
			} else if(isFooter) {
				writer.WriteAttributeString("mode", "UnfixedFooter");
			} else {
				writer.WriteAttributeString("mode", "Unfixed");
			}

			writer.WriteStartElement("variable", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("name", "cssClass");
			writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("select", "@class");
			writer.WriteEndElement();
			writer.WriteEndElement();

			// forCaptions is true only for the plain mode; there, in a header layout, the
			// caption's own fixedDir is read instead of looking up the field by position.
			this.DeclareFixedDirVariable(writer, (!isSizeRow && !isFooter));
			writer.WriteStartElement("if", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("test", "$fixedDir = 'None' ");

			if (isSizeRow)
			{
				((GridRenderer)this.Grid.Renderer).CaptionSizeCellXsl();
			} else {
				this.CreateRegularCaption(writer);
			}

			writer.WriteEndElement();

			writer.WriteEndElement();
		}
		#endregion

		#region CreateLeftCaptionTemplate
		/// <summary>
		/// Emits a Caption template for left-fixed captions. $cssClass appends the header class
		/// when $location is 'top' and the footer class when 'bottom'; class "igHdr" with header
		/// class "fxH" gives "igHdr fxH". For any other location the variable is empty.
		/// </summary>
		private void CreateLeftCaptionTemplate(XmlTextWriter writer, bool isSizeRow, bool isFooter)
		{
			writer.WriteStartElement("template", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("match", "Caption");
			if (isSizeRow)
			{
				writer.WriteAttributeString("mode", "SizeRowLeft");
			} else if (isFooter) {
				writer.WriteAttributeString("mode", "LeftFooter");
			} else {
				writer.WriteAttributeString("mode", "Left");
			}

			writer.WriteStartElement("param", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("name", "location");
			writer.WriteEndElement();
			
			this.DeclareFixedDirVariable(writer, (!isSizeRow && !isFooter));
			writer.WriteStartElement("if", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("test", "$fixedDir = 'Left' ");
			
			string cssLeftHeaderClass = this.ResolveCssClass(this.HeaderCssClass, HEADERROLE);
			string cssLeftFooterClass = this.ResolveCssClass(this.FooterCssClass, FOOTERROLE);
				writer.WriteStartElement("variable", "http://www.w3.org/1999/XSL/Transform");
				writer.WriteAttributeString("name", "cssClass");
				writer.WriteStartElement("choose", "http://www.w3.org/1999/XSL/Transform");
			
				writer.WriteStartElement("when", "http://www.w3.org/1999/XSL/Transform");
				writer.WriteAttributeString("test", "$location =\'top\'");
				writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("select", String.Format("concat(@class, \' {0}\')", cssLeftHeaderClass));
				writer.WriteEndElement();
				writer.WriteEndElement();
			
				writer.WriteStartElement("when", "http://www.w3.org/1999/XSL/Transform");
				writer.WriteAttributeString("test", "$location = \'bottom\'");
				writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("select", String.Format("concat(@class, \' {0}\')", cssLeftFooterClass));
				writer.WriteEndElement();
				writer.WriteEndElement();

				writer.WriteEndElement();
				writer.WriteEndElement();
			
			if (isSizeRow)
			{
				((GridRenderer)this.Grid.Renderer).CaptionSizeCellXsl();
			} else {
				this.CreateRegularCaption(writer);
			}

			writer.WriteEndElement();
			writer.WriteEndElement();
		}
		#endregion

		#region CreateRightCaptionTemplate
		/// <summary>
		/// Right counterpart of CreateLeftCaptionTemplate, testing $fixedDir = 'Right' and building
		/// $cssClass the same way.
		/// </summary>
		private void CreateRightCaptionTemplate(XmlTextWriter writer, bool isSizeRow, bool isFooter)
		{
			writer.WriteStartElement("template", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("match", "Caption");
			if (isSizeRow)
			{
				writer.WriteAttributeString("mode", "SizeRowRight");
			} else if (isFooter) {
				writer.WriteAttributeString("mode", "RightFooter");
			} else {
				writer.WriteAttributeString("mode", "Right");
			}

			writer.WriteStartElement("param", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("name", "location");
			writer.WriteEndElement();
			
			this.DeclareFixedDirVariable(writer, (!isSizeRow && !isFooter));

			writer.WriteStartElement("if", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("test", "$fixedDir = 'Right' ");
			
			string cssRightHeaderClass = this.ResolveCssClass(this.HeaderCssClass, HEADERROLE);
			string cssRightFooterClass = this.ResolveCssClass(this.FooterCssClass, FOOTERROLE);
			
			writer.WriteStartElement("variable", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("name", "cssClass");
			writer.WriteStartElement("choose", "http://www.w3.org/1999/XSL/Transform");
			
			writer.WriteStartElement("when", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("test", "$location =\'top\'");
			writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("select", String.Format("concat(@class, \' {0}\')", cssRightHeaderClass));
			writer.WriteEndElement();
			writer.WriteEndElement();
			
			writer.WriteStartElement("when", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("test", "$location = \'bottom\'");
			writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("select", String.Format("concat(@class, \' {0}\')", cssRightFooterClass));
			writer.WriteEndElement();
			writer.WriteEndElement();

			writer.WriteEndElement();
			writer.WriteEndElement();

			if (isSizeRow)
			{
				((GridRenderer)this.Grid.Renderer).CaptionSizeCellXsl();
			} else {
				this.CreateRegularCaption(writer);
			}

			writer.WriteEndElement();

			writer.WriteEndElement();
		}
		#endregion

		#region CreateRegularCaption
		/// <summary>
		/// Writes the caption cell. The th start tag is written raw with attribute value templates,
		/// then xsl:attribute instructions add colSpan, rowSpan, title and class; these must
		/// precede any content, so buttons, pre text, the check image, the caption text and post
		/// text follow them. The left or right button flags decide where the fix button appears.
		/// </summary>
		private void CreateRegularCaption(XmlTextWriter writer)
		{
            // Markers copy address, index, key and header flag from the caption node; header
            // layouts add region, visible column index and group field.
            List<String> markers = new List<String>(new String[] { "adr", "{@adr}", "idx", "{@index}", "key", "{@key}", "hdr", "{@IsHeader}" });
            if (this.Grid.HasHeaderLayout)
            {
                markers.AddRange(new String[] { "rgn", "{@region}", "colVsblIdx", "{@colVsblIdx}", "grpFld", "{@grpFld}" });
            }
			writer.WriteRaw( String.Format(
				"<th {0} style=\"{1}\" title=\"{2}\" >", this.Grid.RunBot.GetXAttributeString( markers.ToArray() ), "{@style}", "{@title}" ) );
			writer.WriteStartElement("if", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("test", "@colSpan");
			writer.WriteStartElement("attribute", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("name", "colSpan");
			writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("select", "@colSpan");
			writer.WriteEndElement();
			writer.WriteEndElement();
			writer.WriteEndElement();
			writer.WriteStartElement("if", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("test", "@rowSpan");
			writer.WriteStartElement("attribute", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("name", "rowSpan");
			writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("select", "@rowSpan");
			writer.WriteEndElement();
			writer.WriteEndElement();
			writer.WriteEndElement();

			writer.WriteStartElement("if", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("test", "@title");
			writer.WriteStartElement("attribute", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("name", "title");
			writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("select", "@title");
			writer.WriteEndElement();
			writer.WriteEndElement();
			writer.WriteEndElement();

			writer.WriteStartElement("attribute", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("name", "class");
			writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("select", "$cssClass");
			writer.WriteEndElement();
			writer.WriteEndElement();


            // When skipCaption is '2', the style attribute is replaced by the node's style with
            // "display:none;" appended, hiding the cell; a later xsl:attribute of the same name
            // overrides the earlier value.
            writer.WriteStartElement("if", "http://www.w3.org/1999/XSL/Transform");
            writer.WriteAttributeString("test", "@skipCaption = '2' ");
            writer.WriteStartElement("attribute", "http://www.w3.org/1999/XSL/Transform");
 	        writer.WriteAttributeString("name", "style");
            writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
            writer.WriteAttributeString("select", "concat(@style, 'display:none;')");
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();

			// 'False' means the column is not fixed and shows the pin button, 'True' shows the
			// unpin button; without the attribute no button is written.
			writer.WriteStartElement("if", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("test", "@leftButton = 'False'");
			writer.WriteRaw(this.SetupButton(false));
			writer.WriteEndElement();

			writer.WriteStartElement("if", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("test", "@leftButton = 'True'");
			writer.WriteRaw(this.SetupButton(true));
			writer.WriteEndElement();
				
			// Pre text, caption text and post text are emitted with output escaping disabled, so
			// markup in them passes through unchanged.
			writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("disable-output-escaping", "yes");
			writer.WriteAttributeString("select", "@preText");
			writer.WriteEndElement();

			// When the caption has a check image URL, an img with the marker attribute, source,
			// alt and title is written before the caption text.
			writer.WriteStartElement("if", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("test", "@checkUrl");
			writer.WriteStartElement("img");
			
			writer.WriteStartElement("attribute", "http://www.w3.org/1999/XSL/Transform");
            writer.WriteAttributeString("name", this.Grid.RunBot.XAttribute);
            writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
            writer.WriteAttributeString("disable-output-escaping", "yes");
            writer.WriteAttributeString("select", "@checkId");
            writer.WriteEndElement();
            writer.WriteEndElement();
            

			writer.WriteStartElement("attribute", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("name", "src");
			writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("disable-output-escaping", "yes");
			writer.WriteAttributeString("select", "@checkUrl");
			writer.WriteEndElement();
			writer.WriteEndElement();

			writer.WriteStartElement("attribute", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("name", "alt");
			writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("disable-output-escaping", "yes");
			writer.WriteAttributeString("select", "@checkAlt");
			writer.WriteEndElement();
			writer.WriteEndElement();

			writer.WriteStartElement("attribute", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("name", "title");
			writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("disable-output-escaping", "yes");
			writer.WriteAttributeString("select", "@checkAlt");
			writer.WriteEndElement();
			writer.WriteEndElement();

			writer.WriteEndElement();
			writer.WriteEndElement();

			writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("disable-output-escaping", "yes");
			writer.WriteAttributeString("select", ".");
			writer.WriteEndElement();

			writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("disable-output-escaping", "yes");
			writer.WriteAttributeString("select", "@postText");
			writer.WriteEndElement();

			// Raised after the post text and before the right-side buttons.
			this.Grid.BehaviorEvents.OnCaptionPostTextRendered(writer);

			writer.WriteStartElement("if", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("test", "@rightButton = 'False'");
			writer.WriteRaw(this.SetupButton(false));
			writer.WriteEndElement();

			writer.WriteStartElement("if", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("test", "@rightButton = 'True'");
			writer.WriteRaw(this.SetupButton(true));
			writer.WriteEndElement();

			writer.WriteRaw("</th>");
		}
		#endregion

		#region CreateLeftItemsTemplate
		/// <summary>
		/// Items in Left mode apply every Item in Left mode; the Item template keeps only
		/// left-fixed cells.
		/// </summary>
		private void CreateLeftItemsTemplate(XmlTextWriter writer)
		{
			writer.WriteStartElement("template", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("match", "Items");
			writer.WriteAttributeString("mode", "Left");
			writer.WriteStartElement("apply-templates", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("select", "Item");
			writer.WriteAttributeString("mode", "Left");
			writer.WriteEndElement();

			writer.WriteEndElement();
		}
		#endregion

		#region CreateRightItemsTemplate
		/// <summary>
		/// Right counterpart of CreateLeftItemsTemplate.
		/// </summary>
		private void CreateRightItemsTemplate(XmlTextWriter writer)
		{
			writer.WriteStartElement("template", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("match", "Items");
			writer.WriteAttributeString("mode", "Right");
			writer.WriteStartElement("apply-templates", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("select", "Item");
			writer.WriteAttributeString("mode", "Right");
			writer.WriteEndElement();

			writer.WriteEndElement();
		}
        #endregion

        #region CreateUnfixedItemsTemplate
		/// <summary>
		/// Opens the unfixed block of a data or filter row: a cell spanning the unfixed columns,
		/// the scroll div, inner table, tbody and row. Writes nothing when no column is unfixed, so
		/// CreatePostUnfixedItemTemplateXml must be called only under the same check.
		/// </summary>
		private void CreatePreUnfixedItemTemplateXml(XmlTextWriter writer)
		{
            int unfixedCount = 0;
            unfixedCount = this.Grid.Fields.Count - (this.Grid.HasHeaderLayout
                ? this.FixedColumns.LeftFixedDataCols + this.FixedColumns.RightFixedDataCols
                : this.FixedColumns.Count);
            if (unfixedCount > 0)
            {
				writer.WriteRaw(string.Format("<td colspan=\"{0}\" {1}>", unfixedCount,
                    (this.Grid.RunBot.DesignMode || this.RederingForAppStylist) ? "style=\"" + this._stopperStyle + "\"" : "class=\"" + this._tdStopperCssClass + "\""));
                writer.WriteRaw(this.GenerateUnfixedCellsDivHTML(false));
                // The bare marker value is taken by stripping the attribute name, '=' and quotes
                // from the marker string; data-ig="X" becomes X when the attribute name is
                // data-ig.
                String tbodyClassKey = this.Grid.RunBot.GetXAttributeString("mkr", _scrollDivMarker);
				String dataIgDivScrollClass = tbodyClassKey.Replace(string.Format("{0}=\"", this.Grid.RunBot.XAttribute), "").Replace("\"", "");
                // Add-new and filter rows get the bare marker; other rows get the marker plus
                // ":nw:" plus the parent row's adr attribute, giving each row's scroll div its own
                // value.
                writer.WriteStartElement("variable", "http://www.w3.org/1999/XSL/Transform");
                writer.WriteAttributeString("name", "parentRowAdr");
                writer.WriteAttributeString("select", "../@adr");
                writer.WriteEndElement();
                writer.WriteStartElement("choose", "http://www.w3.org/1999/XSL/Transform");                
                writer.WriteStartElement("when", "http://www.w3.org/1999/XSL/Transform");                
                writer.WriteAttributeString("test", "../@rowType='addNewRow' or ../@rowType='filterRow'");
                writer.WriteStartElement("attribute", "http://www.w3.org/1999/XSL/Transform");
                writer.WriteAttributeString("name", XAttr);
                writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
                writer.WriteAttributeString("select", "'" + dataIgDivScrollClass + "'");
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteStartElement("otherwise", "http://www.w3.org/1999/XSL/Transform");                
                writer.WriteStartElement("attribute", "http://www.w3.org/1999/XSL/Transform");
                writer.WriteAttributeString("name", XAttr);
                writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
                writer.WriteAttributeString("select", "concat('" + dataIgDivScrollClass + "', ':nw:', $parentRowAdr)");
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();                
                writer.WriteEndElement();
				writer.WriteRaw(this.GenerateUnfixedCellsTableHTML(""));
				if (!this.Grid.RunBot.UserAgent.IsIE)
				{
					writer.WriteStartElement("attribute", "http://www.w3.org/1999/XSL/Transform");
					writer.WriteAttributeString("name", "class");
					writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
					writer.WriteAttributeString("select", "'" + this._scrollDivCssClass + "'");
					writer.WriteEndElement();
					writer.WriteEndElement();
				}

				writer.WriteRaw("<tbody>");

				// The tbody takes the grandparent node's class, except in add-new and filter rows.
				writer.WriteStartElement("if", "http://www.w3.org/1999/XSL/Transform");
				writer.WriteAttributeString("test", "../../@class and not(../@rowType=\'addNewRow\') " +
					"and not(../@rowType=\'filterRow\')");
				writer.WriteStartElement("attribute", "http://www.w3.org/1999/XSL/Transform");
				writer.WriteAttributeString("name", "class");
				writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
				writer.WriteAttributeString("select", "../../@class");
				writer.WriteEndElement();
				writer.WriteEndElement();
				writer.WriteEndElement();

				writer.WriteRaw("<tr>");

				// The row takes the parent node's class when it has one.
				writer.WriteStartElement("if", "http://www.w3.org/1999/XSL/Transform");
				writer.WriteAttributeString("test", "../@class");
				writer.WriteStartElement("attribute", "http://www.w3.org/1999/XSL/Transform");
				writer.WriteAttributeString("name", "class");
				writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
				writer.WriteAttributeString("select", "../@class");
				writer.WriteEndElement();
				writer.WriteEndElement();
				writer.WriteEndElement();
			}
		}

        /// <summary>
        /// Closes row, tbody, table, div and cell in reverse of the opening order.
        /// </summary>
        private void CreatePostUnfixedItemTemplateXml(XmlTextWriter writer)
        {
            writer.WriteRaw("</tr>");
			writer.WriteRaw("</tbody>");
            writer.WriteRaw("</table>");
            writer.WriteRaw("</div>");
            writer.WriteRaw("</td>");
        }
        
        /// <summary>
        /// Emits the Items template for Unfixed mode; its body is empty when no column is unfixed.
        /// </summary>
        private void CreateUnfixedItemsTemplate(XmlTextWriter writer)
		{
			writer.WriteStartElement("template", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("match", "Items");
			writer.WriteAttributeString("mode", "Unfixed");

			int unfixedCount = 0;
			unfixedCount = this.Grid.Fields.Count - (this.Grid.HasHeaderLayout
				? this.FixedColumns.LeftFixedDataCols + this.FixedColumns.RightFixedDataCols
				: this.FixedColumns.Count);
			if (unfixedCount > 0)
			{
				this.CreatePreUnfixedItemTemplateXml(writer);

				//apply cell templates
				writer.WriteStartElement("apply-templates", "http://www.w3.org/1999/XSL/Transform");
				writer.WriteAttributeString("select", "Item");
				writer.WriteAttributeString("mode", "Unfixed");
				writer.WriteEndElement();

                this.CreatePostUnfixedItemTemplateXml(writer);
            }

			writer.WriteEndElement();
		}
		#endregion

		#region RegularItem
		/// <summary>
		/// Writes the XSLT for one data cell. Normally the class joins the cell class and the width
		/// class ("c1" and "w7" give "c1 w7"), falling back to either alone, and width classes are
		/// skipped for add-new and filter rows. In design mode or app stylist, $widthCssClass holds
		/// an inline rule: a style lacking "width" is prefixed with it ("color:red" becomes "width:
		/// 100px; color:red"), and a missing style uses it alone.
		/// </summary>
		private void RegularItem(XmlTextWriter writer)
		{
			writer.WriteRaw("<td >");
			if (!this.Grid.RunBot.DesignMode && !RederingForAppStylist)
			{
				writer.WriteStartElement("choose", "http://www.w3.org/1999/XSL/Transform");

				writer.WriteStartElement("when", "http://www.w3.org/1999/XSL/Transform");
				writer.WriteAttributeString("test", "@class and $widthCssClass and not(../../@rowType=\'addNewRow\') " +
					"and not(../../@rowType=\'filterRow\')");
				writer.WriteStartElement("attribute", "http://www.w3.org/1999/XSL/Transform");
				writer.WriteAttributeString("name", "class");
				writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
				writer.WriteAttributeString("select", "concat(@class, \' \', $widthCssClass)");
				writer.WriteEndElement();
				writer.WriteEndElement();
				writer.WriteEndElement();
				
				writer.WriteStartElement("when", "http://www.w3.org/1999/XSL/Transform");
			} else {
				writer.WriteStartElement("if", "http://www.w3.org/1999/XSL/Transform");
			}
			writer.WriteAttributeString("test", "@class");
			writer.WriteStartElement("attribute", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("name", "class");
			writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("select", "@class");
			writer.WriteEndElement();
			writer.WriteEndElement();
			writer.WriteEndElement();

			if (!this.Grid.RunBot.DesignMode && !RederingForAppStylist)
			{
				writer.WriteStartElement("when", "http://www.w3.org/1999/XSL/Transform");
				writer.WriteAttributeString("test", "$widthCssClass  and not(../../@rowType=\'addNewRow\') " +
					"and not(../../@rowType=\'filterRow\')");
				writer.WriteStartElement("attribute", "http://www.w3.org/1999/XSL/Transform");
				writer.WriteAttributeString("name", "class");
				writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
				writer.WriteAttributeString("select", "$widthCssClass");
				writer.WriteEndElement();
				writer.WriteEndElement();
				writer.WriteEndElement();

				writer.WriteEndElement();
				writer.WriteStartElement("if", "http://www.w3.org/1999/XSL/Transform");
			} else {
				writer.WriteStartElement("choose", "http://www.w3.org/1999/XSL/Transform");
				writer.WriteStartElement("when", "http://www.w3.org/1999/XSL/Transform");
			}
			writer.WriteAttributeString("test", "@style");
			writer.WriteStartElement("attribute", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("name", "style");
			if (!this.Grid.RunBot.DesignMode && !RederingForAppStylist)
			{
				writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
				writer.WriteAttributeString("select", "@style");
				writer.WriteEndElement();
			} else {
				writer.WriteStartElement("choose", "http://www.w3.org/1999/XSL/Transform");
				writer.WriteStartElement("when", "http://www.w3.org/1999/XSL/Transform");
				writer.WriteAttributeString("test", "contains(@style, 'width')");
				writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
				writer.WriteAttributeString("select", "@style");
				writer.WriteEndElement();
				writer.WriteEndElement();

				writer.WriteStartElement("otherwise", "http://www.w3.org/1999/XSL/Transform");
				writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
				writer.WriteAttributeString("select", "concat($widthCssClass, \' \', @style)");
				writer.WriteEndElement();
				writer.WriteEndElement();
				writer.WriteEndElement();  
			}
			
			writer.WriteEndElement();
			writer.WriteEndElement();

			if (this.Grid.RunBot.DesignMode || RederingForAppStylist)
			{
				writer.WriteStartElement("otherwise", "http://www.w3.org/1999/XSL/Transform");
				writer.WriteStartElement("attribute", "http://www.w3.org/1999/XSL/Transform");
				writer.WriteAttributeString("name", "style");
				writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
				writer.WriteAttributeString("select", "$widthCssClass");
				writer.WriteEndElement();
				writer.WriteEndElement();
				writer.WriteEndElement();

				writer.WriteEndElement();
			}


			// Copies the node's marker attribute onto the cell when present.
			writer.WriteStartElement("if", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("test", "@" + XAttr);
			writer.WriteStartElement("attribute", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("name", XAttr);
			writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("select", "@" + XAttr);
			writer.WriteEndElement();
			writer.WriteEndElement();
			writer.WriteEndElement();

			writer.WriteStartElement("if", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("test", "@title");
			writer.WriteStartElement("attribute", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("name", "title");
			writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("select", "@title");
			writer.WriteEndElement();
			writer.WriteEndElement();
			writer.WriteEndElement();

			// A cell with a check image URL shows the image and its check text; any other cell
			// shows its text with escaping disabled.
			writer.WriteStartElement("choose", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteStartElement("when", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("test", "@checkUrl");
			writer.WriteStartElement("img");
			
			writer.WriteStartElement("attribute", "http://www.w3.org/1999/XSL/Transform");
            writer.WriteAttributeString("name", this.Grid.RunBot.XAttribute);
            writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("select", "@checkId");
            writer.WriteEndElement();
            writer.WriteEndElement();
            
			writer.WriteStartElement("attribute", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("name", "src");
			writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("select", "@checkUrl");
			writer.WriteEndElement();
			writer.WriteEndElement();

			writer.WriteStartElement("attribute", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("name", "alt");
			writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("select", "@checkAlt");
			writer.WriteEndElement();
			writer.WriteEndElement();

			writer.WriteStartElement("attribute", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("name", "title");
			writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("select", "@checkAlt");
			writer.WriteEndElement();
			writer.WriteEndElement();
			writer.WriteEndElement();
			writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("select", "@checkText");
			writer.WriteEndElement();
			writer.WriteEndElement();
			writer.WriteStartElement("otherwise", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("select", ".");
			writer.WriteAttributeString("disable-output-escaping", "yes");
			writer.WriteEndElement();
			writer.WriteEndElement();
			writer.WriteEndElement();

			writer.WriteRaw("</td>");
		}
		#endregion
		
		#region DeclareFixedDirVariable
		/// <summary>
		/// Declares three XSLT variables for the current node. $elemIndex is the node's 1-based
		/// position from xsl:number, and the Fields lookups rely on items and captions appearing in
		/// the same order as Field elements; the third Item reads Field[3] for both fixedDir and
		/// colWidthCss. Plain captions in a header layout read their own fixedDir.
		/// </summary>
		private void DeclareFixedDirVariable(XmlTextWriter writer, bool forCaptions)
		{
			writer.WriteStartElement("variable", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("name", "elemIndex");
			writer.WriteStartElement("number", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteEndElement();
			writer.WriteEndElement();
			
			writer.WriteStartElement("variable", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("name", "fixedDir");
            if (forCaptions && this.Grid.HasHeaderLayout)
            {
                writer.WriteAttributeString("select", "@fixedDir");
            }
            else
            {
                writer.WriteAttributeString("select", "//WebDataGrid/Fields/Field[number($elemIndex)]/@fixedDir");
            }
			writer.WriteEndElement();

			writer.WriteStartElement("variable", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("name", "widthCssClass");
			writer.WriteAttributeString("select", "//WebDataGrid/Fields/Field[number($elemIndex)]/@colWidthCss");
			writer.WriteEndElement();
		}
		#endregion

		#region CreateLeftFixItemTemplate
		/// <summary>
		/// Emits an Item template for the given mode that outputs a cell only when the field is
		/// fixed left; the delegate writes the cell, RegularItem for data rows or the filtering
		/// behavior's renderer for filter rows.
		/// </summary>
		private void CreateLeftFixItemTemplate(XmlTextWriter writer, string mode, GridBehaviorEvents.RenderFilterItemXml regularItem)
		{
			writer.WriteStartElement("template", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("match", "Item");
			writer.WriteAttributeString("mode", mode);

			this.DeclareFixedDirVariable(writer, false);
			writer.WriteStartElement("if", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("test", "$fixedDir = 'Left' ");
			regularItem(writer);

			writer.WriteEndElement();
			writer.WriteEndElement();
		}
		#endregion
		
		#region CreateUnfixedItemTemplate
		/// <summary>
		/// Same as CreateLeftFixItemTemplate, but outputs only cells whose $fixedDir is 'None'.
		/// </summary>
		private void CreateUnfixedItemTemplate(XmlTextWriter writer, string mode, GridBehaviorEvents.RenderFilterItemXml regularItem)
		{
			writer.WriteStartElement("template", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("match", "Item");
			writer.WriteAttributeString("mode", mode);

			this.DeclareFixedDirVariable(writer, false);
			writer.WriteStartElement("if", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("test", "$fixedDir = 'None' ");
			regularItem(writer);
			writer.WriteEndElement();
			writer.WriteEndElement();
		}
		#endregion

		#region CreateRightFixItemTemplate
		/// <summary>
		/// Same as CreateLeftFixItemTemplate, but outputs only cells whose $fixedDir is 'Right'.
		/// </summary>
		private void CreateRightFixItemTemplate(XmlTextWriter writer, string mode, GridBehaviorEvents.RenderFilterItemXml regularItem)
		{
			writer.WriteStartElement("template", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("match", "Item");
			writer.WriteAttributeString("mode", mode);

			this.DeclareFixedDirVariable(writer, false);
			writer.WriteStartElement("if", "http://www.w3.org/1999/XSL/Transform");
			writer.WriteAttributeString("test", "$fixedDir = 'Right' ");
			regularItem(writer);
			writer.WriteEndElement();
			writer.WriteEndElement();
		}
		#endregion

		#region IClientState Overrides

		#region SaveClientCollections
		/// <summary>
		/// Called when collection has to be saved so they can be sent to the client.
		/// </summary>
		/// <param name="collectionList"></param>
		protected override void SaveClientCollections(ArrayList collectionList)
		{
			// The column settings are appended after any collections the base adds.
			base.SaveClientCollections(collectionList);
			collectionList.Add(ColumnSettings);
		}
		#endregion

		#region LoadClientCollections
		/// <summary>
		/// Called when collection has to be loaded from the client.
		/// </summary>
		/// <param name="data"></param>
		protected override void LoadClientCollections(Object[] data)
		{
			// Reads only data[0], a dictionary from column key to that setting's client property
			// values; settings missing on the server are created and added before their values
			// load.
			if (data == null || data.Length == 0)
				return;

			Dictionary<string, object> cSetting = data[0] as Dictionary<string, object>;
			foreach(KeyValuePair<string, object> kvp in cSetting)
			{
				ColumnFixingSetting setting = ColumnSettings[kvp.Key];
				if (setting == null)
				{
					setting = new ColumnFixingSetting();
					setting.ColumnKey = kvp.Key;
					ColumnSettings.Add(setting);
				}

				if (setting != null)
				{
					((IClientState)setting).LoadClientProperties(kvp.Value as object[]);
				}
			}
		}
		#endregion

		#region LoadClientCollectionsTransactionList
		/// <summary>
		/// Called to load transactions in the transaction list.
		/// </summary>
		/// <param name="collections"></param>
		protected override void LoadClientCollectionsTransactionList(Object[] collections)
		{
			// Each entry is [column key, property index, value]; a missing setting is created,
			// then the single property is set by position.
			if (collections == null || collections.Length == 0)
				return;

			base.LoadClientCollectionsTransactionList(collections);

			Dictionary<string, object> cSetting = collections[0] as Dictionary<string, object>;
			if (cSetting != null && cSetting.Count > 0)
			{
				foreach(KeyValuePair<string, object> kvp in cSetting)
				{
					object[] data = (object[])kvp.Value;
					ColumnFixingSetting setting = this.ColumnSettings[(string)data[0]];
					if (setting == null)
					{
						setting = new ColumnFixingSetting();
						setting.ColumnKey = (string)data[0];
						ColumnSettings.Add(setting);
					}

					if (setting != null)
					{
						((IClientState)setting).LoadPositionalProperty((int)data[1], data[2]);
					}
				}
			}
		}
		#endregion

		#region LoadClientPropsTransactionList
		/// <summary>
		/// Called to load a client properity transaction.
		/// </summary>
		/// <param name="list"></param>
		protected override void LoadClientPropsTransactionList(Dictionary<string, object> list)
		{
			// After the base transactions, a FIXEDCOLUMNSINFO array of [key, location] pairs
			// replaces the whole FixedColumns list through ReAdd; with no array the list stays as
			// it is.
			base.LoadClientPropsTransactionList(list);
			Object oObject = null;
			object[] fixedInfo = GetValue(ColumnFixing.FIXEDCOLUMNSINFO, oObject) as object[];
			if (fixedInfo != null) {
				this.FixedColumns.Clear();
				foreach(object[] info in fixedInfo)
				{
					this.FixedColumns.ReAdd(new FixedColumnInfo(info[0].ToString(), (Infragistics.Web.UI.GridControls.FixLocation)info[1]));
				}
			}
		}
		
		#endregion

		#region IStateManager Member

		#region TrackViewState
		/// <summary>
		/// Called when object needs to start tracking view state.
		/// </summary>
		protected override void TrackViewState()
		{
			// Only children already created start tracking here; settings created later start
			// tracking in the ColumnSettings getter.
			base.TrackViewState();
			if(((IStateManager)this).IsTrackingViewState)
			{
				if (this._settings != null)
				{
					((IStateManager)this._settings).TrackViewState();
				}
				if (this._pinButton != null) {
					((IStateManager)this._pinButton).TrackViewState();
				}
				if (this._unpinButton != null) {
					((IStateManager)this._unpinButton).TrackViewState();
				}
			}
		}
		
		#endregion
		
		#region SaveClientProperties

		/// <summary>
		/// Called when client properties needs to be serialized.
		/// </summary>
		protected override void SaveClientProperties()
		{
			// Sends each width class as a ready selector; key "Price" with class "c12" becomes
			// Price_cw = "TBODY > TR > TD.c12".
			foreach(string key in this._columnWidthCssClasses.Keys)
			{
				base.WriteClientOnlyProperty(key + "_cw", string.Format(
                    this.Grid.RunBot.UserAgent.IsIE6  ? this._tdCssSelectorIE6 : this._tdCssSelector,
                    this._columnWidthCssClasses[key]));
			}

			if (!this.Grid.RunBot.UserAgent.IsIE)
			{
				base.WriteClientOnlyProperty("sdcc", this._scrollDivCssClass);
			}

			base.WriteClientOnlyProperty("cfach", this.AutoAdjustCells);
			base.WriteClientOnlyProperty("cfbtna", this.FixButtonAlignment);

			// The client receives both the entry counts and the leaf counts computed in PreRender.
			base.WriteClientOnlyProperty("leftC", this.FixedColumns.LeftFixedCount);
			base.WriteClientOnlyProperty("rightC", this.FixedColumns.RightFixedCount);
			base.WriteClientOnlyProperty("leftDC", this.FixedColumns.LeftFixedDataCols);
			base.WriteClientOnlyProperty("rightDC", this.FixedColumns.RightFixedDataCols);
			base.WriteClientOnlyProperty("fcscc", string.Format(this.Grid.RunBot.UserAgent.IsIE6  ? this._tdCssSelectorIE6 : this._tdCssSelector, this._tdStopperCssClass));
			base.WriteClientOnlyProperty("fcthscc", this._thStopperCssClass);

			// The change details are sent only when a "FixColumn" action ran in this request.
			if (this._isFixedStateChanged) {
				base.WriteClientOnlyProperty("fscFixed", this._IsFixed);
				base.WriteClientOnlyProperty("fscKey", this._eventColumnInfo.ColumnKey);
				base.WriteClientOnlyProperty("fscDir", this._eventColumnInfo.FixLocation);
			}

			base.WriteClientOnlyProperty("fByKey", this._fixedByKeyboard);
			// Flag sent when the grid has no rows and has an empty rows template.
			if (this.Grid.Rows.Count < 1 && this.Grid.HasEmptyRowsTemplate)
			{
				base.WriteClientOnlyProperty("hasEmptyRT", true);
			}

            // The fixed list goes into its slot as [key, integer location] pairs, or null when
            // nothing is fixed, before the base call at the end; LoadClientPropsTransactionList
            // reads the same shape.
            object[] info = null;
			if (this.FixedColumns.Count > 0) {
				int fCount = this.FixedColumns.Count;
				info = new object[fCount];
				for(int i = 0; i < fCount; i++)
				{
					FixedColumnInfo fInfo = this.FixedColumns[i];
					info[i] = new object[] { fInfo.ColumnKey, (int)fInfo.FixLocation };
				}
			}
			SetValue(ColumnFixing.FIXEDCOLUMNSINFO, (object)info);
			WriteClientOnlyProperty("fcss", this.ResolveCssClass(this.CellCssClass, CELLROLE));

			// The header level count is sent only for header layouts.
			if (this.Grid.HasHeaderLayout)
			{
				base.WriteClientOnlyProperty("hlvl", this.Grid.HeaderLevels);
			}

			base.SaveClientProperties();
		}
		#endregion

		#region SaveClientObjects
		/// <summary>
		/// Called when objects needs to be serialized.
		/// </summary>
		/// <param name="propertyObjectList"></param>
		protected override void SaveClientObjects(ArrayList propertyObjectList)
		{
			// Objects are added pin button first, then unpin button.
			propertyObjectList.Add(this.PinButton);
            propertyObjectList.Add(this.UnpinButton);
			
			base.SaveClientObjects(propertyObjectList);
		}

		#endregion

		#region SaveViewState
		/// <summary>
		/// Saves view state of the instance.
		/// </summary>
		/// <returns></returns>
		protected override object SaveViewState()
		{
			// Keeps the registered class names in view state so a callback can reuse them; the
			// scroll div class is saved only when there is no grid or the agent is not IE.
			this.ViewState["columnWidthCssClasses"] = this._columnWidthCssClasses;
			this.ViewState["tdStopperCssClass"] = this._tdStopperCssClass;
			this.ViewState["thStopperCssClass"] = this._thStopperCssClass;
			this.ViewState["_thFixedCapStopperCssClass"] = this._thFixedCapStopperCssClass;
			this.ViewState["_tdFixedStopperCssClass"] = this._tdFixedStopperCssClass;

			if (this.Grid == null || !this.Grid.RunBot.UserAgent.IsIE)
			{
				this.ViewState["scrollDivCssClass"] = this._scrollDivCssClass;
			}

			// Slot order: base state, pin button, unpin button, column settings (null when never
			// created); LoadViewState reads the same positions.
			return new ArrayList(new object[] {
				base.SaveViewState(),
				((IStateManager)this.PinButton).SaveViewState(),
                ((IStateManager)this.UnpinButton).SaveViewState(),
				this._settings == null ?  (object) null : ((IStateManager)this.ColumnSettings).SaveViewState()
				});
		}
		#endregion

		#region LoadViewState
		/// <summary>
		/// Loads view state of the instance.
		/// </summary>
		/// <param name="savedState"></param>
		protected override void LoadViewState(Object savedState)
		{
			ArrayList states = (ArrayList)savedState;

			// The base state is loaded first so the ViewState entries read next are available.
			base.LoadViewState(states[0]);

			this._columnWidthCssClasses = this.ViewState["columnWidthCssClasses"] as System.Collections.Hashtable;
			this._tdStopperCssClass = this.ViewState["tdStopperCssClass"] as string;
			this._thStopperCssClass = this.ViewState["thStopperCssClass"] as string;
			this._thFixedCapStopperCssClass = this.ViewState["_thFixedCapStopperCssClass"] as string;
			this._tdFixedStopperCssClass = this.ViewState["_tdFixedStopperCssClass"] as string;

			if (this.Grid == null || !this.Grid.RunBot.UserAgent.IsIE)
			{
				this._scrollDivCssClass = this.ViewState["scrollDivCssClass"] as string;
			}

			// With no saved width map, every class is registered again.
			if(this._columnWidthCssClasses == null)
			{
				this.CreateCssClassVariables();
			}

			if (null != states[1])
			{
				((IStateManager)this.PinButton).LoadViewState(states[1]);
			}

            if (null != states[2])
            {
                ((IStateManager)this.UnpinButton).LoadViewState(states[2]);
            }

			if (null != states[3])
			{
				((IStateManager)this.ColumnSettings).LoadViewState(states[3]);
			}
		}
		#endregion

		#endregion

		#endregion
        
		#region PropCount
		/// <summary>
		/// Gets the property count for the behavior.
		/// </summary>
		protected override int PropCount
		{
			get
			{
				return 3;
			}
		}
		#endregion
        
		#region Events
		#region FixedStateChanged
		/// <summary>
		/// Raised when the fixed state of any columns changes.
		///
		/// NOTE : We don't expose the delegate and handler directly because of
		/// problems with the deisgner generating the events
		/// </summary>
		[LocalizedDescription("LD_WDG_ColFixing_E_FixedStateChanged")]
		[Browsable(false)]
		public event FixedStateChangedHandler FixedStateChanged
		{
			// Handlers are stored on the grid, so the behavior must be attached to a grid before
			// subscribing or removing.
			add
			{
				this.Grid.FixedStateChanged += value;
			}
			remove
			{
				this.Grid.FixedStateChanged -= value;
			}
		}
		#endregion
	
		#region HasFixedStateChangedHandled
		/// <summary>
		/// Gets a value indicating if the FixedStateChanged event has been handled. 
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasFixedStateChangedHandled
		{
			get
			{
				// True when the grid holds a handler under the fixed-state-changed event id.
				return this.Grid.GridEvents[WebDataGrid.EventFixedStateChangedID] != null;
			}
		}
		#endregion
	
		#region OnFixedStateChanged
		/// <summary>
		/// Raises the <tt>FixedStateChangedEvent</tt> event.
		/// </summary>
		/// <param name="affectedColumns">The columns whose fix state has changed</param>
		/// <param name="isFixed">Whether the columns have been fixed</param>
		public void OnFixedStateChanged(
			List<FixedColumnInfo> affectedColumns,
			bool isFixed)
		{
			// Invokes the grid-stored handler with the grid as sender; without a handler nothing
			// happens and no argument object is built.
			if (this.HasFixedStateChangedHandled)
			{
				FixedStateChangedEventArgs args = new FixedStateChangedEventArgs(
					affectedColumns, isFixed);
				((Infragistics.Web.UI.GridControls.FixedStateChangedHandler) this.Grid.GridEvents[WebDataGrid.EventFixedStateChangedID])( this.Grid, args);
			}
		}
		#endregion
		#endregion

        #region ILazyWidget Members
        /// <summary>
        /// Database of roles used by the behavior for appearence configuration on row level in the client
        /// side when the <b>RowLazyConfigurationEnabled</b> option is enabled in the VirtualScrolling behavior.
        /// </summary>
        protected override Framework.AppStyling.RoleInfo GetRoleInfo(int index)
        {
            // Indexes outside 0 to GetRoleCount() - 1 return null.
            if (index < 0 || index >= this.GetRoleCount())
            {
                return null;
            }

            return this._roleInfos[index];
        }

        /// <summary>
        /// Gets a value identifying the roles count used with the behavior.
        /// </summary>
        protected override int GetRoleCount()
        {
            // Matches the five entries in _roleInfos.
            return 5;
        }
        #endregion

        #region Internal Accessors
        internal string StopperStyle
        {
            get
            {
                return this._stopperStyle;
            }
        }

        internal string ThStopperCssClass
        {
            get
            {
                return this._thStopperCssClass;
            }
        }

        internal string ScrollDivMarker
        {
            get
            {
                return _scrollDivMarker;
            }
        }

        internal string ScrollDivCssClass
        {
            get
            {
                return this._scrollDivCssClass;
            }
        }
        #endregion

        #region ISupportPersistence Members
        /// <summary>
        /// Saves the settings of the behavior, including the fixed columns.
        /// </summary>
        public Infragistics.Web.UI.Framework.Persistence.ControlData SaveSettings()
        {
            // Saves the default persistent properties, then adds a "FixedColumns" property holding
            // [key, location] pairs, as FixedColumns itself carries PersistenceIgnore. Returns
            // null when the manager saves nothing.
            Infragistics.Web.UI.Framework.Persistence.PersistenceManager manager = Infragistics.Web.UI.Framework.Persistence.PersistenceManager.GetInstance();
            Infragistics.Web.UI.Framework.Persistence.ControlData data = manager.SaveControlByDefault(this, "ColumnFixing");
            if (data != null)
            {
                ArrayList fixedColumns = new ArrayList();
                foreach (FixedColumnInfo info in this.FixedColumns)
                {
                    fixedColumns.Add(new object[] { info.ColumnKey, info.FixLocation });
                }
                Infragistics.Web.UI.Framework.Persistence.PropertyData propData = new Infragistics.Web.UI.Framework.Persistence.PropertyData();
                propData.Name = "FixedColumns";
                propData.Value = fixedColumns.ToArray();
                data.Properties.Add(propData);
                return data;
            }
            return null;
        }

        /// <summary>
        /// Loads previously saved settings of the behavior, including the fixed columns.
        /// </summary>
        /// <param name="data"></param>
        public void LoadSettings(Infragistics.Web.UI.Framework.Persistence.ControlData data)
        {
            // Loads the default properties, then, if a "FixedColumns" entry exists, replaces the
            // fixed list with its pairs; pairs with an empty key are skipped, and an empty array
            // leaves no column fixed.
            if (data == null)
            {
                return;
            }
            Infragistics.Web.UI.Framework.Persistence.PersistenceManager manager = Infragistics.Web.UI.Framework.Persistence.PersistenceManager.GetInstance();
            manager.LoadControl(this, data);
            Infragistics.Web.UI.Framework.Persistence.PropertyData fixedData = data.Properties.Find(propData => propData.Name == "FixedColumns");
            if (fixedData != null)
            {
                this.FixedColumns.Clear();
                object[] values = (object[])fixedData.Value;
                if (values != null && values.Length > 0)
                {
                    foreach (object value in values)
                    {
                        object[] pair = value as object[];
                        if (pair != null && pair.Length != 0)
                        {
                            string columnKey = pair[0] as string;
                            FixLocation fixLocation = (FixLocation)pair[1];
                            if (!string.IsNullOrEmpty(columnKey))
                            {
                                this.FixedColumns.Add(columnKey, fixLocation);
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
	#endregion
}
