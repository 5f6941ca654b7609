using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using Infragistics.Web.UI;
using Infragistics.Web.UI.Framework;
using System.ComponentModel;
using System.Collections;

using Infragistics.Web.UI.Framework.AppStyling;
using Infragistics.Web.UI.Framework.Persistence;

namespace Infragistics.Web.UI.GridControls
{
	#region Filtering

	/// <summary>
	/// A class defining filtering behavior definition used by WebDataGrid. Use the <see cref="Infragistics.Web.UI.GridControls.WebDataGrid.Behaviors"/> collection of the grid to access this behavior and its settings.
	/// </summary>
	[LocalizedDescription("BHVRD_Filtering")]
	[Infragistics.Web.UI.Framework.LocalizedDisplayName("BHVR_Filtering")]

	public class Filtering : EditableBehaviorBase, IScrollbarIntersection, IClearBehaviorColumnInfo, IFiltering, IBehaviorInterface, IInheritableBehavior, IHierarchicalBehavior
		,ISupportPersistence
	{
		#region Constants

		/// <summary>
		/// Short keys for the string-keyed values read and written through GetValue/SetValue below.
		/// A stored value is only found again under the same key, so these keys must stay stable
		/// for previously saved state to load into the matching property.
		/// </summary>
		private const string FILTERINGCSSCLASS = "P0";
		private const string FILTERAPPLIED = "P1";
		private const string FILTERROWALIGNMENT = "P2";
		private const string EXPRESSION = "P3";
		private const string FILTERRULEDROPDOWNCSSCLASS = "P4";
		private const string FILTERRULEDROPDOWNITEMCSSCLASS = "P5";
		private const string FILTERRULEDROPDOWNSELECTEDITEMCSSCLASS = "P6";
		private const string FILTERBUTTONCSSCLASS = "P7";
		private const string FILTERRULEDROPDOWNHOVERITEMCSSCLASS = "P8";
		private const string ANIMATIONDURATIONMS = "P9";
		private const string ANIMATIONENABLED = "P10";
		private const string ANIMATIONTYPE = "P11";
		private const string FILTERROWSELECTORIMAGECSSCLASS = "P12";
		private const string FILTERROWSELECTORCSSCLASS = "P13";
		private const string OLDEXPRESSION = "P14";
		private const string CASESENSITIVE = "P15";
		private const string FILTERTYPE = "P16";
		private const string UNIQUEVALUECASING = "P17";
		private const string NULLVALUESTRING = "P18";
		private const string FILTERRULEDROPDOWNLISTCSSCLASS = "P19";

		/// <summary>
		/// Returned by the Name override. The same text is handed to the persistence manager as the
		/// control name in SaveSettings, so saved settings are tied to it.
		/// </summary>
		internal const string BehaviorName = "Filtering";

		/// <summary>
		/// Default images for the header button shown while a column has no unique-value filter;
		/// InitializeFilterHeaderButton passes them to SetupDefaultImages.
		/// </summary>
		private const string _filterButtonImageUrl = "igg_FilterBtn.gif";
		private const string _filterButtonImageUrlHovered = "igg_FilterBtnHover.gif";
		private const string _filterButtonImageUrlPressed = "igg_FilterBtnPressed.gif";

		/// <summary>
		/// Default images for the header button shown once a column carries a unique-value filter;
		/// InitializeFilteredHeaderButton passes them to SetupDefaultImages.
		/// </summary>
		private const string _filteredButtonImageUrl = "igg_FilteredBtn.gif";
		private const string _filteredButtonImageUrlHovered = "igg_FilteredBtnHover.gif";
		private const string _filteredButtonImageUrlPressed = "igg_FilteredBtnPressed.gif";

		#endregion // Constants

		#region Member Variables

		/// <summary>
		/// Backing field for ColumnFilters, created lazily by its getter. Clone, CopyTo and OnLoad
		/// test this field directly so that merely checking for filters does not create an empty
		/// collection.
		/// </summary>
		private ColumnFilters _columnFilters = null;

		// This property is used for storing of the hidden Excel-Style filters
		private ColumnFilters _uniqueValuesColumnFilters = null;

		/// <summary>
		/// The two filter-row records, created in OnLoad (and re-created on every design-mode
		/// PreRender) and tagged with rowType filterRow. Only the one matching Alignment is kept in
		/// HeaderXml (top) or FooterXml (bottom); the other is held so that a change of Alignment
		/// can swap them without creating records.
		/// </summary>
		private GridRecord _filterRowTop = null;
		private GridRecord _filterRowBottom = null;

		/// <summary>
		/// Lazily built header buttons; the getters call the matching Initialize method on first
		/// access, and SaveClientObjects sends both to the client for every filter type other than
		/// RowFilter.
		/// </summary>
		private GridBehaviorsImageButton _filterHeaderButton;
		private GridBehaviorsImageButton _filteredHeaderButton;

		
		/// <summary>
		/// Role table filled in the constructor and served by GetRoleInfo; OnLoad later rewrites
		/// the role names and selectors of the filter-row roles for the current user agent.
		/// </summary>
		private RoleInfo[] _roleInfos = null;

		/// <summary>
		/// Column keys of filters created from client data during this request. The list is sent to
		/// the client as the "ack" property only when this field is non-null, so the lazy getter is
		/// not used for that check.
		/// </summary>
		private List<string> _addedColumnFilterKeys = null;
		
		// Event Handlers

		private GridBehaviorEvents.BeforeFooterXslRenderHandler _gridBeforeFooterRender;
		/// <summary>
		/// These fields hold the exact delegate instances subscribed in OnLoad, because removing a
		/// handler with -= needs the same delegate; without them the behavior could not detach from
		/// the grid in OnLoad or OnUnload.
		/// </summary>
		private GridBehaviorEvents.AfterHeaderXslRenderHandler _gridAfterHeaderRender;

		private GridBehaviorEvents.CreateCustomTemplateHandler _gridCreateCustomTemplates;
		
		private GridBehaviorEvents.AfterGridRenderHandler _gridAfterRender;
		private GridBehaviorEvents.DataBindingHandler _gridDataBinding;
		private GridBehaviorEvents.DataBoundHandler _gridDataBound;
		private GridBehaviorEvents.DataSourceAssigningHandler _dataSourceAssigningHandler;
		private GridBehaviorEvents.CaptionPostTextRenderedHandler _captionPostTextRenderedHandler;
		private GridBehaviorEvents.RenderingContentHandler _renderingContent;
		private GridBehaviorEvents.BeforeRenderingFooterSizeRowHandler _beforeRenderingFooterSizeRow;
		private GridBehaviorEvents.ClearDataSourceHandler _clearDataSource;

		// Used for storing of the hidden Excel-Style filters
		private Dictionary<string, bool> useUniqueValueFilter = null;

		/// <summary>
		/// Set to true at the end of LoadViewState. The FilterType setter only clears filter
		/// collections on a postback once this is true, so restoring FilterType from view state
		/// does not wipe the filters restored just before it.
		/// </summary>
		private bool _viewSateLoaded = false;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Public constructor for the filtering behavior.
		/// </summary>
		public Filtering() : base() 
		{
			// GetRoleCount is the override below and returns 20, so the table has 20 slots: the
			// base behavior's roles are copied first and the 19 filtering roles are appended after
			// them, which means the base roles plus these 19 must fit in the 20 slots.
			_roleInfos = new RoleInfo[ GetRoleCount() ];
			int offset = 0;

			for ( ; offset < base.GetRoleCount(); offset++ )
			{
				// base.GetRoleInfo is called explicitly because the override GetRoleInfo reads
				// _roleInfos, which is still being filled here.
				_roleInfos[ offset ] = base.GetRoleInfo( offset );
			}

			// Appended in a fixed order: OnLoad, ResolveCssClass calls and GetRoleInfo index this
			// array with FilteringCssClasRoles values cast to byte, so inserting or reordering an
			// entry here shifts every role after it.
			_roleInfos[ offset++ ]	= new RoleInfo( "FilterRow", -1, null, 100); 
			_roleInfos[ offset++ ]	= new RoleInfo( "FilterRowTop", -1, null, 200 ); 
			_roleInfos[ offset++ ]	= new RoleInfo( "FilterRowBottom", -1, null, 200 ); 
			_roleInfos[ offset++ ]	= new RoleInfo( "FilterRuleDropDown", -1, null, 0 ); 
			_roleInfos[ offset++ ]	= new RoleInfo( "FilterRuleDropDownItem", -1, null, 100 ); 
			_roleInfos[ offset++ ]	= new RoleInfo( "FilterRuleDropDownSelectedItem", -1, null, 200 ); 
			_roleInfos[ offset++ ]	= new RoleInfo( "FilterButton", -1, null, 0 ); 
			_roleInfos[ offset++ ]	= new RoleInfo( "FilterDisabled", -1, null, 300 ); 
			_roleInfos[ offset++ ]	= new RoleInfo( "FilterRuleDropDownHoverItem", -1, null, 400 );
			_roleInfos[ offset++ ]	= new RoleInfo( "FilterScrollbarIntersection", -1, null, 300 );
			_roleInfos[ offset++ ]	= new RoleInfo( "FilterRowSelectorImage", -1, null, 100 );
			_roleInfos[ offset++ ]	= new RoleInfo( "FilterRowSelectorCssClass", -1, null, 100 );
			// The cell roles carry a CSS selector built from the style-set placeholder, matching
			// the TD children of the filter-row TR for the corresponding row role.
			_roleInfos[ offset++ ]	= new RoleInfo( "FilterRowCell", -1, string.Format("TR.{0}FilterRow>TD", "igg_" +StyleInfoCatalog.SelectorStyleSetNamePlaceHolder), 100 );
			_roleInfos[ offset++ ]	= new RoleInfo( "FilterRowTopCell", -1, string.Format("TR.{0}FilterRowTop>TD", "igg_" +StyleInfoCatalog.SelectorStyleSetNamePlaceHolder), 200 );
			_roleInfos[ offset++ ]	= new RoleInfo( "FilterRowBottomCell", -1, string.Format("TR.{0}FilterRowBottom>TD", "igg_" +StyleInfoCatalog.SelectorStyleSetNamePlaceHolder), 200 );
			_roleInfos[ offset++ ]	= new RoleInfo( "FilterRowExpansionColumnCssClass", -1, null, 100 );
			_roleInfos[ offset++ ]	= new RoleInfo( "FilterHeaderButton" , -1, null, 100 );
			_roleInfos[ offset++ ]	= new RoleInfo( "FilterCheckboxList" , -1, null, 100 );
			_roleInfos[ offset++ ]  = new RoleInfo("FilterCheckboxListItem", -1, null, 100);
		}
		#endregion // Constructor

		#region Serialization

        /// <summary>
        /// Gets or sets the Expression
        /// </summary>
		[System.Web.UI.PersistenceModeAttribute(System.Web.UI.PersistenceMode.InnerProperty)]
		[System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Content)]
		private string OldFilterExpression
		{
			get
			{
				// Expression that was last applied to the data view. BehaviorEvents_DataBinding
				// uses it to strip a stale part of the adapter's row filter, and for container
				// grids without records to decide whether the shared data view filter must be
				// reset.
				return (string)GetValue(OLDEXPRESSION, "");
			}
			set
			{
				SetValue(OLDEXPRESSION, value);
			}
		}

        /// <summary>
        /// Gets or sets the Expression
        /// </summary>
		[System.Web.UI.PersistenceModeAttribute(System.Web.UI.PersistenceMode.InnerProperty)]
		[System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Content)]
		private string FilterExpression
		{
			get
			{
				// Rebuilt from scratch by InternalApplyFilter as the AND-joined database
				// conditions of the active filters; BehaviorEvents_DataBinding copies it into the
				// data source RowFilter, and it is saved in view-state slot 2 so a postback
				// without rebuilding still filters the same way.
				return (string)GetValue(EXPRESSION, "");
			}
			set
			{
				SetValue(EXPRESSION, value);
			}
		}

		#endregion // Serialization

		#region Properties

		#region Public
		/// <summary>
		/// Controls whether the filtering row can be viewed in a grid.
		/// </summary>
		/// <seealso cref="Infragistics.Web.UI.GridControls.FilteringVisibility"/>
		[DefaultValue(FilteringVisibility.Visible), LocalizedDescription("LD_P_FilteringVisibility"), LocalizedCategory("LC_Appearance")]
		public FilteringVisibility Visibility
		{
			get
			{
				// Stored under the numeric key 1 rather than a string key. Hidden adds
				// display:none and visibility:hidden to the filter-row templates and to the
				// scrollbar-intersection rows, and the value is also kept in view-state slot 6.
				return (FilteringVisibility)GetValue(1, FilteringVisibility.Visible);
			}
			set
			{
				SetValue(1, value);
			}
		}

		/// <summary>
		/// Gets or sets the ZIndex for each filter rule dropdown.
		/// </summary>
		/// <value>An <see cref="System.Int32"/> (integer) specifying the dropdown's Z-index. The default value is 100100.</value>
		[LocalizedDescription("LD_P_FilterRuleDropdownZIndex")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(100100)]
		public int FilterRuleDropdownZIndex
		{
			get
			{
				// Stored under the numeric key 2 with a default of 100100 when nothing has been
				// set.
				return GetValue(2, 100100);
			}
			set
			{
				SetValue(2, value);
			}
		}


		/// <summary>
		/// gets/sets whether filter rows are placed below the headers or at the end of the 
		/// builtin summary row.
		/// </summary>
		[LocalizedDescription("LD_P_FilteringAlignment")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(typeof(FilteringAlignment), "Top")]
		public FilteringAlignment Alignment
		{
			get
			{
				return (FilteringAlignment)GetValue(FILTERROWALIGNMENT, FilteringAlignment.Top);
			}
			set
			{
				// Before OnLoad has created the filter rows (or without a grid) only the value is
				// stored, and OnLoad later places the rows according to it; afterwards the records
				// are moved between header and footer right away so the next render matches.
				if (Grid != null && _filterRowTop != null)
				{
					if (value == FilteringAlignment.Bottom)
					{
						// The Contains checks make each move a no-op when the row is already where
						// it belongs, so setting the same alignment twice does not add a second
						// copy of the record.
						if (!Grid.FooterXml.Contains(_filterRowBottom))
						{
							// The bottom row is inserted at index 0 so it precedes any other
							// footer rows, the same placement OnLoad and PreRender use.
							Grid.FooterXml.Insert(0, _filterRowBottom);
						}

						if (Grid.HeaderXml.Contains(_filterRowTop))
						{
							Grid.HeaderXml.Remove(_filterRowTop);
						}
					}
					else
					{
						if (!Grid.HeaderXml.Contains(_filterRowTop))
						{
							Grid.HeaderXml.Add(_filterRowTop);
						}

						if (Grid.FooterXml.Contains(_filterRowBottom))
						{
							Grid.FooterXml.Remove(_filterRowBottom);
						}
					}
				}

				// The value is stored after the rows have been moved; the getter therefore still
				// returns the old alignment while the swap above runs.
				SetValue(FILTERROWALIGNMENT, value);
			}
		}

		/// <summary>
        /// Determines if a filter is case sensitive when performing a filtering operation on a text column. The default value is false.
		/// </summary>
		[DefaultValue(false)]
        [LocalizedDescription("LD_P_CaseSensitive")]
		public bool CaseSensitive
		{
			get
			{
                // Copied onto the data source's CaseSensitive flag in BehaviorEvents_DataBinding,
                // and when false it also lets InternalApplyFilter use the " && " joiner for
                // queryable adapters.
                return (bool)this.GetValue(Filtering.CASESENSITIVE, false);
			}
			set
			{
                this.SetValue(Filtering.CASESENSITIVE, value);
			}
		}

        /// <summary>
        /// Controls how the ExcelStyleFilter will change the letters of the text column unique values that will be returned by the grid.
        /// The rest of the ExcelStyleFilter header menu will be displayed in the preferred casing.
        /// </summary>
        [DefaultValue(Infragistics.Web.UI.GridControls.UniqueValueCasing.Lower)]
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_P_UniqueValueCasing")]
        public UniqueValueCasing UniqueValueCasing
        {
            get
            {
                // Sent to the client as "fuvc"; the default is Lower when no value has been
                // stored.
                return (UniqueValueCasing)this.GetValue(Filtering.UNIQUEVALUECASING, Infragistics.Web.UI.GridControls.UniqueValueCasing.Lower);
            }
            set
            {
                this.SetValue(Filtering.UNIQUEVALUECASING, value);
            }
        }

        /// <summary>
        /// Gets/sets what string is displayed in the ExcelStyleFilter dialog for empty strings and null values.
        /// Default value is "Null".
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_P_NullValueString")]
        [DefaultValue("Null")]
        public string NullValueText
        {
            get
            {
                // Sent to the client as "fnvs"; the default text is "Null" when nothing has been
                // stored.
                return (string)this.GetValue(Filtering.NULLVALUESTRING, "Null");
            }
            set
            {
                this.SetValue(Filtering.NULLVALUESTRING, value);
            }
        }

        /// <summary>
        /// Determines the filtering type.
        /// </summary>
        [LocalizedDescription("LD_P_FilterType")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(FilteringType.RowFilter)]
        public FilteringType FilterType
        {
            get
            {
                // Defaults to RowFilter. Everything that renders the filter row checks for
                // RowFilter, while header buttons and unique-value data are produced for the other
                // types.
                return (FilteringType)GetValue(Filtering.FILTERTYPE, FilteringType.RowFilter);
            }
            set
            {
                // The previous type is read before the new one is stored so the branch below can
                // tell which collections the old mode owned.
                FilteringType prevFilterType = this.FilterType;
                this.SetValue(Filtering.FILTERTYPE, value);
                // Nothing beyond storing the value happens when the type is unchanged or no grid
                // is attached yet.
                if (prevFilterType != value && this.Grid != null)
                {
                    bool requireFilterableCollection = false;
                    // Leaving ExcelStyleFilter drops the hidden unique-value filters and the
                    // per-column flags. Any other change, for example RowFilter to
                    // ExcelStyleFilter, drops the visible ColumnFilters instead and marks that a
                    // filterable collection is needed. Either clear is skipped on a postback until
                    // view state has been loaded, so a value restored by LoadViewState keeps its
                    // filters.
                    if (prevFilterType == FilteringType.ExcelStyleFilter
                        && (!this.Grid.Page.IsPostBack 
                             || this._viewSateLoaded))
                    {
                        this.UniqueValuesColumnFilters.Clear();
                        if (this.useUniqueValueFilter != null)
                        {
                            this.useUniqueValueFilter.Clear();
                        }
                    }
                    else
                    {
                        requireFilterableCollection = true;
                        if (!this.Grid.Page.IsPostBack 
                             || this._viewSateLoaded)
                        {
                            this.ColumnFilters.Clear();
                        }
                    }

                    // Outside the designer the grid is told whether a filterable collection is
                    // required and to rebind, and FilterExpression is rebuilt immediately from the
                    // collections that remain; InternalApplyFilter reads the grid's data view, so
                    // that view must exist at this point.
                    if (this.Grid != null && !this.Grid.IsDesignMode)
                    {
                        this.Grid.RequireFilterableCollection = requireFilterableCollection;
                        this.Grid.RequireDataBinding(true);
                        this.InternalApplyFilter();
                    }
                }
            }
        }

		/// <summary>
		/// Determines whether the grid is currently in filtered state or not.
		/// </summary>
        [Browsable(false)]
		[DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[DefaultValue(false)]
		public bool Filtered
		{
			get
			{
				// Read-only view of FilteredStatus, which ApplyFilter and
				// BehaviorEvents_DataBinding set to true once filters have been applied; Clone and
				// CopyTo reset it to false on the copy.
				return this.FilteredStatus;
			}
		}

        /// <summary>
        /// Gets or sets a value indicating whether the grid is filtered
        /// </summary>
        private bool FilteredStatus
        {
            get
            {
                // Also consulted by BehaviorEvents_DataBinding: once it is true, the first-load
                // branch there no longer reapplies the filters on every bind.
                return (bool)GetValue(FILTERAPPLIED, false);
            }
            set
            {
                SetValue(FILTERAPPLIED, value);
            }
        }


		/// <summary>
		/// sets/gets what css class is applied to the filtering row.
		/// </summary>
		
		[DefaultValue("")]
		[LocalizedDescription("LD_P_FilteringCssClass")]
		[LocalizedCategory("LC_Appearance")]
		public string FilteringCssClass
		{
			get
			{
				// Passed to ResolveCssClass with the FILRW role in GetFilterRowClassString, so a
				// custom class is combined with the role's default class on the filter row.
				return (string)GetValue(FILTERINGCSSCLASS, "");
			}
			set
			{
				SetValue(FILTERINGCSSCLASS, value);
			}
		}

		/// <summary>
		/// Gets or sets the csss class applied to the filter rule
		/// dropdowns.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_P_FilterRuleDropDownCssClass")]
		[DefaultValue("")]
		public string FilterRuleDropDownCssClass
		{
			get
			{
				// Resolved with the FILRD role for the outer div of all four rule dropdowns and
				// sent to the client as "frdd".
				return (string)GetValue(FILTERRULEDROPDOWNCSSCLASS, "");
			}
			set
			{
				SetValue(FILTERRULEDROPDOWNCSSCLASS, value);
			}
		}

        /// <summary>
        /// Gets or sets the css class applied to the filter rule list in the 
        /// filter rule dropdowns. 
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_P_FilterRuleDropDownListCssClass")]
        [DefaultValue("")]
        public string FilterRuleDropDownListCssClass
        {
            get
            {
                // Only used for ExcelStyleFilter, where it is resolved with the FILRDL role and
                // sent to the client as "lstCss".
                return (string)GetValue(FILTERRULEDROPDOWNLISTCSSCLASS, "");
            }
            set
            {
                SetValue(FILTERRULEDROPDOWNLISTCSSCLASS, value);
            }
        }

		/// <summary>
		/// Gets or sets the css class applied to the filter rule items in the 
		/// filter rule dropdowns. 
		/// </summary>
		[LocalizedDescription("LD_P_FilterRuleDropDownItemCssClass")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue("")]
		public string FilterRuleDropDownItemCssClass
		{
			get
			{
				// Resolved with the FILRDI role for each dropdown list item and sent as "frddic";
				// for ExcelStyleFilter it is also resolved with the FILCLI role and sent as
				// "lstCssI".
				return (string)GetValue(FILTERRULEDROPDOWNITEMCSSCLASS, "");
			}
			set
			{
				SetValue(FILTERRULEDROPDOWNITEMCSSCLASS, value);
			}
		}


		/// <summary>
		/// Gets or sets the css class applied to the filter rule selected 
		/// item in filter rule dropdowns.
		/// </summary>
		
		[DefaultValue("")]
		[LocalizedDescription("LD_P_FilterRuleDropDownSelectedItemCssClass")]
		[LocalizedCategory("LC_Appearance")]
		public string FilterRuleDropDownSelectedItemCssClass
		{
			get
			{
				// Resolved with the FILRDS role and only sent to the client, as "frddsic"; the
				// server-rendered dropdowns do not mark a selected item.
				return (string)GetValue(FILTERRULEDROPDOWNSELECTEDITEMCSSCLASS, "");
			}
			set
			{
				SetValue(FILTERRULEDROPDOWNSELECTEDITEMCSSCLASS, value);
			}
		}

		/// <summary>
		/// gets/sets the css class applied to the dropdown items in the filter rule
		/// dropdowns. This is applied when the item is hovered by
		/// the mouse, and is applied on top of the class applied via
		/// <see cref="FilterRuleDropDownItemCssClass"/>.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_P_FilterRuleDropDownHoverItemCssClass")]
		[DefaultValue("")]
		public string FilterRuleDropDownHoverItemCssClass
		{
			get
			{
				// Resolved with the FILRDH role and sent to the client as "frddhic" for the hover
				// state.
				return (string)GetValue(FILTERRULEDROPDOWNHOVERITEMCSSCLASS, "");
			}
			set
			{
				SetValue(FILTERRULEDROPDOWNHOVERITEMCSSCLASS, value);
			}
		}

		/// <summary>
		/// gets/sets the css class applied the buttons used for filtering.
		/// </summary>
		[LocalizedDescription("LD_P_FilterButtonCssClass")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue("")]
		public string FilterButtonCssClass
		{
			get
			{
				// Resolved with the FILB role in CreateFilterItemXml and written as the class of
				// every filter-row button.
				return (string)GetValue(FILTERBUTTONCSSCLASS, "");
			}
			set
			{
				SetValue(FILTERBUTTONCSSCLASS, value);
			}
		}


		/// <summary>
		/// gets/sets the css class applied to the image inside
		/// the row selector in the filtering row.
		/// </summary>
		[DefaultValue("")]
		[LocalizedDescription("LD_P_FilterRowSelectorImageCssClass")]
		[LocalizedCategory("LC_Appearance")]
		public string FilterRowSelectorImageCssClass
		{
			get
			{
				// Resolved with the SCIMG role and sent to the client as "frsic".
				return (string)GetValue(FILTERROWSELECTORIMAGECSSCLASS, "");
			}
			set
			{
				SetValue(FILTERROWSELECTORIMAGECSSCLASS, value);
			}
		}

		/// <summary>
		/// gets/sets the css class applied to the filter rows row selector cell.
		/// </summary>
		[DefaultValue("")]
		[LocalizedDescription("LD_P_FilterRowSelectorCssClass")]
		[LocalizedCategory("LC_Appearance")]
		private string FilterRowSelectorCssClass
		{
			get
			{
				// Private; resolved with the FILRWC role and handed to
				// OnBeforeRecordItemsXslRender by both filter-row templates for the row selector
				// cell.
				return (string)GetValue(FILTERROWSELECTORCSSCLASS, "");
			}
			set
			{
				SetValue(FILTERROWSELECTORCSSCLASS, value);
			}
		}

        /// <summary>
        /// Gets a value indicating whether the <see cref="Infragistics.Web.UI.GridControls.Filtering.ColumnSettings"/> property should be initialized with empty element.
        /// </summary>

        protected bool ShouldSerializeColumnSettings()
        {
            // Always true, so the designer writes a ColumnSettings element even when the
            // collection is empty.
            return true;
        }

        /// <summary>
        /// Gets the settings for the individual column filters
        /// </summary>
        [DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [LocalizedDescription("LD_P_ColumnFilteringSettings")]
        [PersistenceMode( PersistenceMode.InnerProperty )]
        [NotifyParentProperty( true )]
        [Editor( "Infragistics.Web.UI.Design.ColumnSettingCollectionTypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof( System.Drawing.Design.UITypeEditor ) )]
        public ColumnFilteringSettings ColumnSettings
        {
            get
            {
                // Goes through the IColumnSettings implementation; because of the "as" cast the
                // result is null if that collection is of another type.
                return ( ( IColumnSettings )this ).ColumnSettings as ColumnFilteringSettings;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="Infragistics.Web.UI.GridControls.Filtering.ColumnFilters"/> property should be initialized with empty element.
        /// </summary>

        protected bool ShouldSerializeColumnFilters()
        {
            // Always true, so the designer writes a ColumnFilters element even when no filters
            // exist.
            return true;
        }

        /// <summary>
        /// A collection of Column Filters
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [Editor("Infragistics.Web.UI.Design.ColumnFilterItemCollectionTypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_P_ColumnFilters")]
        public ColumnFilters ColumnFilters
        {
            get
            {
                // Created on first access and bound to whatever Grid is at that moment; OnLoad
                // assigns the grid afterwards if it was still null. View-state tracking starts at
                // once so changes made after creation are recorded.
                if (this._columnFilters == null)
                {
                    this._columnFilters = new ColumnFilters(this.Grid);
                    ((IStateManager)this._columnFilters).TrackViewState();
                }
                return this._columnFilters;
            }
        }
        
        /// <summary>
        /// Gets a value that indicates whether the grid has ExcelStyleFilter columnFilters.
        /// </summary>
        internal bool HasUniqueValuesColumnFilters
        {
            get
            {
                // Checks the backing field rather than the property so that asking does not create
                // the collection; a null or empty collection both give false.
                if (this._uniqueValuesColumnFilters == null
                    || this._uniqueValuesColumnFilters.Count <= 0)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// A collection of Excel-Style Filters
        /// </summary>
        private ColumnFilters UniqueValuesColumnFilters
        {
            get
            {
                if (this._uniqueValuesColumnFilters == null)
                {
                    // Hidden collection of unique-value (checkbox) filters; like ColumnFilters it
                    // is created lazily and tracks view state from creation. Note that several
                    // getters here touch it, so after a render it usually exists even when empty.
                    this._uniqueValuesColumnFilters = new ColumnFilters(this.Grid, false);
                    ((IStateManager)this._uniqueValuesColumnFilters).TrackViewState();
                }
                return this._uniqueValuesColumnFilters;
            }
        }

		/// <summary>
		/// Gets/Sets the animation type to use for the ExcelStyleFilter popup.
		/// </summary>
		[LocalizedDescription("LD_P_F_AnimationType")]
		[DefaultValue(AnimationEquationType.EaseInOut)]
		public AnimationEquationType AnimationType
		{
			get
			{
				// Sent to the client as "fat"; defaults to EaseInOut.
				return (AnimationEquationType)GetValue(ANIMATIONTYPE, AnimationEquationType.EaseInOut);
			}
			set
			{
				SetValue(ANIMATIONTYPE, value);
			}
		}

		/// <summary>
		/// Gets/Sets whether animations are enabled for the ExcelStyleFilter popup.
		/// </summary>
		[LocalizedDescription("LD_P_F_AnimationEnabled")]
		[DefaultValue(false)]
		public bool AnimationEnabled
		{
			get
			{
				// Sent to the client as "fae"; animations are off unless set.
				return (bool)GetValue(ANIMATIONENABLED, false);
			}
			set
			{
				SetValue(ANIMATIONENABLED, value);
			}
		}

		/// <summary>
		/// Gets/Sets the duration of the ExcelStyleFilter dropdown animation in milliseconds if the animations are enabled.
		/// </summary>
		[LocalizedDescription("LD_P_F_AnimationDurationsMs")]
		[DefaultValue(300)]
		public int AnimationDurationMs
		{
			get
			{
				// Sent to the client as "fad"; 300 milliseconds when not set.
				return (int)GetValue(ANIMATIONDURATIONMS, 300);
			}
			set
			{
				SetValue(ANIMATIONDURATIONMS, value);
			}
		}

		#region Automation
		// This provides information to PageStore about which filters were added/removed
		// so it can store them on the client for transfer between pages.
		private List<string> AddedColumnFilterKeys
		{
			get
			{
				// Keys are appended on every add, so a column whose filter is added twice in one
				// request appears twice in the list sent to the client.
				if ( null == _addedColumnFilterKeys )
				{
					_addedColumnFilterKeys = new List<string>(); 
				}

				return _addedColumnFilterKeys;
			}
		}
		#endregion // Automation

		#endregion // Public

		#region Protected
		#endregion // Protected

		#region Private

		/// <summary>
		/// Gets/Sets the button used for filtering. 
		/// </summary>
		[LocalizedDescription("LD_WDG_FS_P_FilterHeaderButton")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[LocalizedCategory("LC_Appearance")]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[NotifyParentProperty(true)]
		public GridBehaviorsImageButton FilterHeaderButton
		{
			get
			{
				// First access builds the button with the default unfiltered images.
				if (_filterHeaderButton == null)
					InitializeFilterHeaderButton();

				return _filterHeaderButton;
			}
		}

		/// <summary>
		/// Without a grid the button is built on a fresh RunBot for a null grid. With a grid a new
		/// button is built on the grid's RunBot and, if an earlier button exists, its alt text and
		/// three image URLs are copied across, so customizations made before the grid was attached
		/// are kept.
		/// </summary>
		private void InitializeFilterHeaderButton()
		{
			if (Grid == null)
			{
				_filterHeaderButton = new GridBehaviorsImageButton(new RunBot(this.Grid), "", SR.GetString("LD_WDG_Filtering_FilterHeaderBtnToolTip"));
			}
			else
			{
				GridBehaviorsImageButton filterHeaderBtn = new GridBehaviorsImageButton(Grid.RunBot, "", SR.GetString("LD_WDG_Filtering_FilterHeaderBtnToolTip"));
				if (_filterHeaderButton != null)
				{
					filterHeaderBtn.AltText = _filterHeaderButton.AltText;
					filterHeaderBtn.ImageUrl = _filterHeaderButton.ImageUrl;
					filterHeaderBtn.HoverImageUrl = _filterHeaderButton.HoverImageUrl;
					filterHeaderBtn.PressedImageUrl = _filterHeaderButton.PressedImageUrl;
				}
				_filterHeaderButton = filterHeaderBtn;
			}

			// Applied last, to whichever button was built, so the default images are set up in
			// both branches.
			_filterHeaderButton.SetupDefaultImages(_filterButtonImageUrl, _filterButtonImageUrlHovered, _filterButtonImageUrlPressed);
		}

		/// <summary>
		/// Gets/Sets the button used for filtering. 
		/// </summary>
		[LocalizedDescription("LD_WDG_FS_P_FilteredHeaderButton")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[LocalizedCategory("LC_Appearance")]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[NotifyParentProperty(true)]
		public GridBehaviorsImageButton FilteredHeaderButton
		{
			get
			{
				if (_filteredHeaderButton == null)
					InitializeFilteredHeaderButton();

				return _filteredHeaderButton;
			}
		}

		/// <summary>
		/// Same construction as InitializeFilterHeaderButton, but the default images set up at the
		/// end are the filtered-state images.
		/// </summary>
		private void InitializeFilteredHeaderButton()
		{
			if (Grid == null)
			{
				_filteredHeaderButton = new GridBehaviorsImageButton(new RunBot(this.Grid), "", SR.GetString("LD_WDG_Filtering_FilterHeaderBtnToolTip"));
			}
			else
			{
				GridBehaviorsImageButton filteredHeaderBtn = new GridBehaviorsImageButton(Grid.RunBot, "", SR.GetString("LD_WDG_Filtering_FilterHeaderBtnToolTip"));
				if (_filteredHeaderButton != null)
				{
					filteredHeaderBtn.AltText = _filteredHeaderButton.AltText;
					filteredHeaderBtn.ImageUrl = _filteredHeaderButton.ImageUrl;
					filteredHeaderBtn.HoverImageUrl = _filteredHeaderButton.HoverImageUrl;
					filteredHeaderBtn.PressedImageUrl = _filteredHeaderButton.PressedImageUrl;
				}
				_filteredHeaderButton = filteredHeaderBtn;
			}

			_filteredHeaderButton.SetupDefaultImages(_filteredButtonImageUrl, _filteredButtonImageUrlHovered, _filteredButtonImageUrlPressed);
		}
		#endregion // Private
		#endregion // Properties

		#region Events & Overridden base class methods

		#region Events
		#region DataFiltering
        /// <summary>
        /// Handler signature for the <see cref="Infragistics.Web.UI.GridControls.Filtering.DataFiltering"/> event of the WebDataGrid control.
        /// </summary>
        /// <param name="sender">WebDataGrid that raised the event.
        /// </param>
        /// <param name="e">Event parameter information
        /// </param>
		[LocalizedDescription("LD_E_DataFiltering")]
		[Browsable(false)]
		public event DataFilteringHandler DataFiltering
		{
			add
			{
				// Subscriptions are stored in the grid's event list, not on this behavior, so Grid
				// must be set when a handler is added or removed; HasDataFilteringHandled looks in
				// that same list.
				Grid.DataFiltering += value;
			}
			remove
			{
				Grid.DataFiltering -= value;
			}
		}
	
        /// <summary>
        /// Gets a value that indicates whether the DataFiltering event is handled.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
		public bool HasDataFilteringHandled
		{
			get
			{
                // Reads the grid's event list entry for the filtering event; any handler added
                // through DataFiltering or copied by CopyTo/CopyBandEvents makes this true.
                return (Grid.GridEvents[WebDataGrid.EventDataFilteringID] != null);
			}
		}

		/// <summary>
		/// Raises the DataFiltering event.
		/// </summary>
		/// <returns>True if the Event was canceled, otherwise false.</returns>
		public bool OnDataFiltering()
		{
			// Without a handler filtering always proceeds. Otherwise the handler receives the
			// visible ColumnFilters (not the unique-value filters) and may set Cancel; ApplyFilter
			// then skips rebuilding, rebinding and DataFiltered entirely.
			if (HasDataFilteringHandled)
			{
				FilteringEventArgs args = new FilteringEventArgs(this.ColumnFilters);
				((DataFilteringHandler)(Grid.GridEvents[WebDataGrid.EventDataFilteringID]))(Grid, args);
				return args.Cancel;
			}

			return false;
		}
		#endregion // DataFiltering
		
		#region DataFiltered
		/// <summary>
        /// Handler signature for the <see cref="Infragistics.Web.UI.GridControls.Filtering.DataFiltered"/> event of the WebDataGrid control.
        /// </summary>
        /// <param name="sender">WebDataGrid that raised the event.
        /// </param>
        /// <param name="e">Event parameter information
        /// </param>
		[LocalizedDescription("LD_E_DataFiltered")]
		[Browsable(false)]
		public event DataFilteredHandler DataFiltered
		{
			add
			{
				// Like DataFiltering, the handler is stored in the grid's event list, so Grid must
				// not be null here.
				Grid.DataFiltered += value;
			}
			remove
			{
				Grid.DataFiltered -= value;
			}
		}

        /// <summary>
		/// Gets a value that indicates whether the DataFiltered event is handled.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public bool HasDataFilteredHandled
		{
			get
			{
				return (Grid.GridEvents[WebDataGrid.EventDataFilteredID] != null);
			}
		}

		/// <summary>
		/// Raises the DataFiltered event.
		/// </summary>
		public void OnDataFiltered()
		{
			// Raised by ApplyFilter after the grid has rebound; the handler cannot cancel
			// anything, it only sees the visible ColumnFilters.
			if (HasDataFilteredHandled)
			{
				FilteredEventArgs args = new FilteredEventArgs(this.ColumnFilters);

				((DataFilteredHandler)(Grid.GridEvents[WebDataGrid.EventDataFilteredID]))(Grid, args);
			}
		}
		#endregion // DataFiltered

		#region PopulateUniqueFilterValues
        /// <summary>
        /// Handler signature for the <see cref="Infragistics.Web.UI.GridControls.Filtering.PopulateUniqueFilterValues"/> event of the WebDataGrid control.
        /// </summary>
        /// <param name="sender">WebDataGrid that raised the event.
        /// </param>
        /// <param name="e">Event parameter information
        /// </param>
		[Browsable(false)]
		[LocalizedDescription("LD_E_PopulateUniqueFilterValues")]
		public event PopulateUniqueFilterValuesHandler PopulateUniqueFilterValues
		{
			add
			{
				// Handlers live in the grid's event list. SaveClientProperties uses the handler's
				// result in place of the data adapter's unique values, and with custom binding a
				// handler is required or rendering throws.
				Grid.PopulateUniqueFilterValues += value;
			}
			remove
			{
				Grid.PopulateUniqueFilterValues -= value;
			}
		}

        /// <summary>
		/// Gets a value that indicates whether the PopulateUniqueFilterValues event is handled.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasPopulateUniqueFilterValuesHandled
		{
			get
			{
				// True when any PopulateUniqueFilterValues handler is registered with the grid.
				return ( Grid.GridEvents[WebDataGrid.EventPopulateUniqueFilterValuesID] != null );
			}
		}
        #endregion //PopulateUniqueFilterValues   
        #region BeforeFilterItemApplyTemplate

        /// <summary>
        /// Fires before the BeforeFilterItemApplyTemplate
        /// </summary>
        public event GridBehaviorEvents.BeforeFilterItemApplyTemplateHandler BeforeFilterItemApplyTemplate;               

        /// <summary>
        /// Gets a value that indicates whether the BeforeFilterItemApplyTemplate event is handled by the user.
        /// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool BeforeFilterItemApplyTemplateHandled
        {
            get
            {
                // Unlike the grid-forwarded events above, this event is declared on the behavior
                // itself, so the check is a plain null test of the delegate.
                return BeforeFilterItemApplyTemplate != null;
            }
        }

        /// <summary>
        /// Raises the BeforeFilterItemApplyTemplate event.
        /// </summary>
        /// <returns>True if the Event was canceled, otherwise false.</returns>
        public bool OnBeforeFilterItemApplyTemplate(XmlTextWriter writer)
        {
            // The handler receives the same writer that builds the Items template and may write
            // its own XSL into it; setting Cancel suppresses the default apply-templates for Item
            // nodes in CreateItemsTemplates. Without a handler the default is always written.
            if (this.BeforeFilterItemApplyTemplateHandled)
            {
                XslRenderingEventArgs args = new XslRenderingEventArgs(writer);
                BeforeFilterItemApplyTemplate(this, args);
                return args.Cancel;
            }
            return false;
        }
        #endregion //BeforeFilterItemApplyTemplate 
        #region BeforeFilterItemMatchTemplate

        /// <summary>
        /// Fires before the BeforeFilterItemMatchTemplate
        /// </summary>
        public event GridBehaviorEvents.BeforeFilterItemMatchTemplateHandler BeforeFilterItemMatchTemplate;               

        /// <summary>
        /// Gets a value that indicates whether the BeforeFilterItemMatchTemplate event is handled by the user.
        /// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool BeforeFilterItemMatchTemplateHandled
        {
            get
            {
                return BeforeFilterItemMatchTemplate != null;
            }
        }

        /// <summary>
        /// Raises the BeforeFilterItemMatchTemplate event.
        /// </summary>
        /// <returns>True if the Event was canceled, otherwise false.</returns>
        public bool OnBeforeFilterItemMatchTemplate(XmlTextWriter writer, GridBehaviorEvents.RenderFilterItemXml renderFilterItemXml)
        {
            // The handler also receives CreateFilterItemXml as a delegate, so it can emit the
            // default cell markup itself; setting Cancel makes CreateCustomTemplates skip its own
            // Item template.
            if (this.BeforeFilterItemMatchTemplateHandled)
            {
                FilterItemMatchTemplateEventArgs args = new FilterItemMatchTemplateEventArgs(writer, renderFilterItemXml);
                BeforeFilterItemMatchTemplate(this, args);
                return args.Cancel;
            }
            return false;
        }
        #endregion //BeforeFilterItemMatchTemplate
        #region FilterItemXmlAttributes

        /// <summary>
        ///  Fires after the FilterItemXmlAttributes
        /// </summary>
        public event GridBehaviorEvents.FilterItemXmlAttributesHandler FilterItemXmlAttributes;

        /// <summary>
        /// Gets a value that indicates whether the FilterItemXmlAttributes event is handled by the user.
        /// </summary>
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool FilterItemXmlAttributesHandled
        {
            get
            {
                // True when at least one FilterItemXmlAttributes handler is attached to this
                // behavior.
                return this.FilterItemXmlAttributes != null;
            }
        }

        /// <summary>
        ///  Raises the FilterItemXmlAttributes event.
        /// </summary>
        public void OnFilterItemXmlAttributes(GridRecordItem item)
        {
            // Raised for each filter-row item as the last step of PreRender, after all filter
            // attributes are set, so a handler can read or overwrite them.
            if (this.FilterItemXmlAttributesHandled)
            {
                this.FilterItemXmlAttributes(this, item);
            }
        }
        #endregion //FilterItemXmlAttributes
        #endregion // Events
		#endregion // Events & Overridden base class methods

		#region Overridden methods
        #region Interfaces
		/// <summary>
		/// Gets the state of the <see cref="Infragistics.Web.UI.IScrollbarIntersection.HasTopScrollbarIntersection"/>.
		/// </summary>
		bool IScrollbarIntersection.HasTopScrollbarIntersection
		{
			get
			{
                // A top intersection exists only while the behavior is enabled and the filter row
                // sits under the headers.
                if (this.Enabled && this.Alignment == FilteringAlignment.Top)
				{
					return true;
				}

				return false;
			}
		}

		/// <summary>
		/// Gets the state of the <see cref="Infragistics.Web.UI.IScrollbarIntersection.TopScrollbarIntersectionCss"/>.
		/// </summary>
		string IScrollbarIntersection.TopScrollbarIntersectionCss
		{
			get
			{
				// Combines the filter-row role class with the scrollbar-intersection role class,
				// separated by a space.
				return ResolveCssClass(null ,(byte)FilteringCssClasRoles.FILRW ) + " " + ResolveCssClass( null ,(byte)FilteringCssClasRoles.SINTER ) ;
			}
		}

		/// <summary>
		/// Gets the state of the <see cref="Infragistics.Web.UI.IScrollbarIntersection.HasBottomScrollbarIntersection"/>.
		/// </summary>
		bool IScrollbarIntersection.HasBottomScrollbarIntersection
		{
			get
			{
				// A bottom intersection exists only while the behavior is enabled and the filter
				// row sits above the footer.
				if (this.Enabled && this.Alignment == FilteringAlignment.Bottom)
				{
					return true;
				}

				return false;
			}
		}

		/// <summary>
		/// Gets the state of the <see cref="Infragistics.Web.UI.IScrollbarIntersection.BottomScrollbarIntersectionCss"/>.
		/// </summary>
		string IScrollbarIntersection.BottomScrollbarIntersectionCss
		{
			get
			{
				return ResolveCssClass( null ,(byte)FilteringCssClasRoles.FILRW ) + " " + ResolveCssClass( null ,(byte)FilteringCssClasRoles.SINTER ) ;
			}
		}

        /// <summary>
        /// Gets the bottom intersection HTML.
        /// </summary>
        string IScrollbarIntersection.BottomIntersectionHTML
        {
            get
            {
                // One-cell placeholder row marked with the "filterInter" marker; a hidden filter
                // row gets an invisible placeholder so the scrollbar area lines up with it.
                string style = Visibility == FilteringVisibility.Hidden ? "display: none; visibility: hidden" : "";
                return string.Format("<tr {0} style=\"{1}\"><td class=\"{2}\">&nbsp;</td></tr>", 
                    Grid.RunBot.GetXAttributeString(new string[] { "mkr", "filterInter" }), style,
                    ((IScrollbarIntersection)this).BottomScrollbarIntersectionCss);
            }
        }

        /// <summary>
        /// Gets the top intersection HTML.
        /// </summary>
        string IScrollbarIntersection.TopIntersectionHTML
        {
            get
            {
                // Same markup as the bottom placeholder but with the top intersection classes;
                // Visibility Hidden again yields display:none and visibility:hidden.
                string style = Visibility == FilteringVisibility.Hidden ? "display: none; visibility: hidden" : "";
                return string.Format("<tr {0} style=\"{1}\"><td class=\"{2}\">&nbsp;</td></tr>", 
                    Grid.RunBot.GetXAttributeString(new string[] { "mkr", "filterInter" }), style,
                    ((IScrollbarIntersection)this).TopScrollbarIntersectionCss);
            }
        }

        /// <summary>
        /// Clears information about columns to this behavior
        /// </summary>
        public void ClearBehaviorColumnInfo()
        {
            // Only the visible ColumnFilters are cleared; unique-value filters and column settings
            // stay as they are.
            this.ColumnFilters.Clear();
        }
        #endregion // Interfaces

        #region Clone

        /// <summary>
        /// Does a deep copy of the object.
        /// </summary>
        /// <returns>A clone of the object.</returns>
        public override object Clone()
        {
            // The clone starts unfiltered: its expression, previous expression and filtered flag
            // are reset in its ViewState, while column settings and visible column filters are
            // cloned one by one. Unique-value filters and the per-column flags are not copied
            // here.
            Filtering filtering = (Filtering)base.Clone();
            filtering.ViewState[EXPRESSION] = "";
            filtering.ViewState[OLDEXPRESSION] = "";
            filtering.ViewState[FILTERAPPLIED] = false;
            // HasColumnSettings is checked first so that cloning does not create a settings
            // collection on this instance.
            if (this.HasColumnSettings && this.ColumnSettings.Count > 0)
            {
                int count = this.ColumnSettings.Count;
                for (int counter = 0; counter < count; counter++)
                {
                    ((ColumnFilteringSettings)filtering.ColumnSettings).Add((ColumnFilteringSetting)this.ColumnSettings[counter].Clone());
                }
            }
            // The backing field is checked so an absent filter collection is not created just to
            // find it empty.
            if( this._columnFilters != null && this._columnFilters.Count > 0 )
            {
                int count = this.ColumnFilters.Count;
                for (int counter = 0; counter < count; counter++)
                {
                    filtering.ColumnFilters.Add((ColumnFilter)this.ColumnFilters[counter].Clone());
                }
            }
            return filtering;
        }

		/// <summary>
		/// This method copies the details of the current object into the object parameter.
		/// </summary>
		/// <param name="obj">The destination object of the copy operation.</param>
		/// <param name="deep">If true, a deep copy, otherwise just the reference is copied.</param>
		public override void CopyTo(ObjectBase obj, bool deep)
		{
			// Same reset of expression, previous expression and filtered flag as Clone, but
			// settings and filters are copied only for a deep copy; a shallow copy leaves the
			// target's collections as they were.
			base.CopyTo(obj, deep);

			Filtering filtering = (Filtering)obj;

			filtering.ViewState[EXPRESSION] = "";
			filtering.ViewState[OLDEXPRESSION] = "";
			filtering.ViewState[FILTERAPPLIED] = false;

			if (deep)
			{
				if ( this.HasColumnSettings && this.ColumnSettings.Count > 0 )
				{
					int count = this.ColumnSettings.Count;
                    for (int counter = 0; counter < count; counter++)
                    {
                        filtering.ColumnSettings.Add((ColumnFilteringSetting)ColumnSettings[counter].Clone());
                    }
                }
                // Each filter is cloned before being added to the target, so the two behaviors
                // never share a ColumnFilter instance.
                if (this._columnFilters != null && this._columnFilters.Count > 0)
                {
                    int count = this.ColumnFilters.Count;

                    for (int counter = 0; counter < count; counter++)
                        filtering.ColumnFilters.Add((ColumnFilter)this.ColumnFilters[counter].Clone());
                }
			}
			
			//In case the WebGrid has already been preloaded we should move the 
			//events to the control immediately. In the normal use case that
			//should not be the case. But when we update a control in the Visual
			//Studio Designer we want to copy custom behavior settings, including 
			//the events.
			if (filtering.Grid != null && this.Grid != null)
			{
                // The handler delegates are read from this grid's event list and added to the
                // target grid's list; nothing is copied unless both behaviors already have a grid.
                if (HasDataFilteringHandled)
                    filtering.Grid.GridEvents.AddHandler(WebDataGrid.EventDataFilteringID, Grid.GridEvents[WebDataGrid.EventDataFilteringID]);
                if (HasDataFilteredHandled)
                    filtering.Grid.GridEvents.AddHandler(WebDataGrid.EventDataFilteredID, Grid.GridEvents[WebDataGrid.EventDataFilteredID]);
            }

		}

        /// <summary>
        /// Copies the band events to the grid event
        /// </summary>
		void IInheritableBehavior.CopyBandEvents(IBand band)
		{
			// We have to check the Grid for null before trying to access its GridEvents property.
			if (this.Grid != null)
			{
				// For a Band the handlers are read from its BehaviorEvents list under the band's
				// own event ids and re-registered under the grid's ids; for a hierarchical grid
				// they come from its GridView's grid events. Either way they land in this grid's
				// event list, where the Has... checks look.
				if (band is Band)
				{
					EventHandlerList events = ((Band)band).BehaviorEvents;

					if (events[Band.EventDataFilteringID] != null)
						this.Grid.GridEvents.AddHandler(WebDataGrid.EventDataFilteringID, events[Band.EventDataFilteringID]);

					if (events[Band.EventDataFilteredID] != null)
						this.Grid.GridEvents.AddHandler(WebDataGrid.EventDataFilteredID, events[Band.EventDataFilteredID]);
				}

				if (band is WebHierarchicalDataGrid)
				{
					EventHandlerList events = ((WebHierarchicalDataGrid)band).GridView.GridEvents;

					if (events[WebDataGrid.EventDataFilteringID] != null)
						this.Grid.GridEvents.AddHandler(WebDataGrid.EventDataFilteringID, events[WebDataGrid.EventDataFilteringID]);

					if (events[WebDataGrid.EventDataFilteredID] != null)
						this.Grid.GridEvents.AddHandler(WebDataGrid.EventDataFilteredID, events[WebDataGrid.EventDataFilteredID]);
				}
			}
		}
        #endregion // Clone

        #region Settings save/load

		/// <summary>
		/// Implements <see cref="Infragistics.Web.UI.Framework.Persistence.ISupportPersistence.SaveSettings()"/>
		/// </summary>
		Infragistics.Web.UI.Framework.Persistence.ControlData ISupportPersistence.SaveSettings()
		{
			// Default persistence covers the behavior's own properties; the hidden unique-value
			// data has to be added by hand as child entries.
			PersistenceManager pm = PersistenceManager.GetInstance();
			ControlData result = pm.SaveControlByDefault(this, this.Name);
			// there is data that needs to be store
			if (this.HasUniqueValuesColumnFilters)
			{
                // The child order is fixed: "UniqueValueFilters" first, then
                // "UseUniqueValueFilters". LoadSettings reads them back as the second-to-last and
                // last children, so nothing may be appended after them.
                result.ChildControls.Add(pm.SaveCollectionProperty(this._uniqueValuesColumnFilters, "UniqueValueFilters"));
                if (this.useUniqueValueFilter != null)
                {
                    // Each map entry becomes a child with three properties in the order Key,
                    // Value, ColType; LoadSettings reads them by position 0, 1 and 2.
                    Infragistics.Web.UI.Framework.Persistence.ControlData dicControlData = new ControlData();
                    dicControlData.ControlId = "UseUniqueValueFilters";
                    foreach (KeyValuePair<string, bool> item in this.useUniqueValueFilter)
                    {
                        ControlData itemControlData = new ControlData();
                        itemControlData.Properties.Add(new PropertyData() { Name = "Key", Value = item.Key });
                        itemControlData.Properties.Add(new PropertyData() { Name = "Value", Value = item.Value });
                        string columnType = "";
                        // The column type of the unique filter with the same key is saved
                        // alongside the flag, or an empty string when there is none, so loading
                        // can fill in a type a restored filter lacks.
                        if (this._uniqueValuesColumnFilters != null
                            && this._uniqueValuesColumnFilters.Contains(item.Key))
                        {
                            columnType = this._uniqueValuesColumnFilters[item.Key].ColumnType;
                        }
                        itemControlData.Properties.Add(new PropertyData() { Name = "ColType", Value = columnType });
                        dicControlData.ChildControls.Add(itemControlData);
                    }

                    result.ChildControls.Add(dicControlData);
                }
            }
			return result;
		}

		/// <summary>
		/// Implement 
		/// <see cref="Infragistics.Web.UI.Framework.Persistence.ISupportPersistence.LoadSettings(Infragistics.Web.UI.Framework.Persistence.ControlData)"/>
		/// </summary>
		void ISupportPersistence.LoadSettings(Infragistics.Web.UI.Framework.Persistence.ControlData data)
		{
			// Loading mirrors SaveSettings: the behavior's own properties first, then the two
			// trailing children, each accepted only when its ControlId matches the name
			// SaveSettings wrote.
			PersistenceManager pm = PersistenceManager.GetInstance();
			// first load all properites directly on this behavior
			pm.LoadControl(this, data);
			// there is child control data
			ControlData uniqueValuesColumnFiltersData = data.HasChildControls ? data.ChildControls[data.ChildControls.Count - 2] : null;
			// The last child is taken as the flag map; its ControlId check below protects against
			// data saved without unique-value entries.
			ControlData useUniqueValueFilterData = data.HasChildControls ? data.ChildControls[data.ChildControls.Count - 1] : null;
            Dictionary<string, string> savedColTypes = new Dictionary<string, string>();
            if (useUniqueValueFilterData != null
                && useUniqueValueFilterData.ControlId == "UseUniqueValueFilters"
                && useUniqueValueFilterData.HasChildControls)
            {
                // The map is replaced as a whole by the saved entries; Dictionary.Add throws on a
                // repeated key, which cannot occur for data written from a dictionary.
                this.useUniqueValueFilter = new Dictionary<string, bool>();
                foreach (ControlData item in useUniqueValueFilterData.ChildControls)
                {
                    this.useUniqueValueFilter.Add(item.Properties[0].Value as string, (bool)item.Properties[1].Value);
                    savedColTypes.Add(item.Properties[0].Value as string, (string)item.Properties[2].Value);
                }
            }

            // The saved flags are read before the filters so that savedColTypes is ready when each
            // filter is restored.
            if (uniqueValuesColumnFiltersData != null
				&& uniqueValuesColumnFiltersData.ControlId == "UniqueValueFilters")
			{
				foreach (ControlData item in uniqueValuesColumnFiltersData.ChildControls)
				{
					// Each saved filter is recreated on this grid and its properties loaded from
					// the child data.
					ColumnFilter filter = new ColumnFilter(this.Grid);
					pm.LoadControl(filter, item);
                    // Example: a filter saved without a ColumnType for key "Price", whose flag
                    // entry recorded ColType "number", is restored with ColumnType "number".
                    if (string.IsNullOrEmpty(filter.ColumnType)
                        && savedColTypes.ContainsKey(filter.ColumnKey))
                    {
                        filter.ColumnType = savedColTypes[filter.ColumnKey];
                    }
					// Restored filters are added to any unique-value filters already present; the
					// collection is not cleared first.
					this.UniqueValuesColumnFilters.Add(filter);
				}
			}
		}

		#endregion // Settings save/load

		#region Private Methods

		#region Event handlers

        /// <summary>
        /// Clears the behavior
        /// </summary>
        private void BehaviorEvents_ClearDataSource(object sender, EventArgs e)
        {
            // When the data source is cleared, every filter and column setting is dropped; the
            // InternalApplyFilter call then finds no filters and leaves FilterExpression empty.
            this.ColumnFilters.Clear();
			this.UniqueValuesColumnFilters.Clear();
            this.ColumnSettings.Clear();

            InternalApplyFilter();
        }

        /// <summary>
        /// Renders the filter header button after the caption text when the header menu filtering is used.
        /// </summary>
        private void BehaviorEvents_CaptionPostTextRendered(object sender, RenderingXslEventArgs e)
        {
            // Only for filter types other than RowFilter; it writes XSL that shows a filter button
            // after the header caption text whenever the caption carries filBtnId, which
            // AddHeaderImgToCaption sets for filterable columns.
            if (this.FilterType != FilteringType.RowFilter)
            {
                e.Writer.WriteStartElement("if", "http://www.w3.org/1999/XSL/Transform");
                e.Writer.WriteAttributeString("test", "@filBtnId");
                // The span opened here is closed by the raw "</span>" before the xsl:if ends, so
                // the raw tags stay balanced inside the conditional.
                e.Writer.WriteRaw(string.Format("<span class=\"{0}\" >", ResolveCssClass(null, (byte)FilteringCssClasRoles.FILHB)));

                // The button marker comes from the caption's filBtnId attribute and is written as
                // the grid's x-attribute on the span.
                e.Writer.WriteStartElement("attribute", "http://www.w3.org/1999/XSL/Transform");
                e.Writer.WriteAttributeString("name", Grid.RunBot.XAttribute);
                e.Writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
                e.Writer.WriteAttributeString("select", "@filBtnId");
                e.Writer.WriteEndElement();
                e.Writer.WriteEndElement();

                // A caption marked filBtnFiltered gets the filtered button, any other caption the
                // plain one.
                e.Writer.WriteStartElement("choose", "http://www.w3.org/1999/XSL/Transform");
                e.Writer.WriteStartElement("when", "http://www.w3.org/1999/XSL/Transform");
                e.Writer.WriteAttributeString("test", "@filBtnFiltered");
                // Both buttons are rendered to HTML once at template time and embedded raw, so
                // every column shows the same button markup and only the choice between the two
                // varies.
                e.Writer.WriteRaw(this.SetupButton(this.FilteredHeaderButton));
                e.Writer.WriteEndElement();
                e.Writer.WriteStartElement("otherwise", "http://www.w3.org/1999/XSL/Transform");
                e.Writer.WriteRaw(this.SetupButton(this.FilterHeaderButton));
                e.Writer.WriteEndElement();
                e.Writer.WriteEndElement();

                e.Writer.WriteRaw("</span>");
                e.Writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Renders the given button into an HTML string.
        /// </summary>
        private string SetupButton(GridBehaviorsImageButton button)
        {
            // Renders the button through an HtmlTextWriter over a StringWriter and returns the
            // collected HTML text.
            System.IO.StringWriter stringWriter = new System.IO.StringWriter();
            HtmlTextWriter htmlWriter = new HtmlTextWriter(stringWriter);
            button.Render(htmlWriter);
            return stringWriter.ToString();
        }

		/// <summary>
		/// Called before the grid is databound. This is where the filters are applied to 
		/// the grid.
		/// </summary>
		private void BehaviorEvents_DataBinding(object sender, EventArgs e)
		{
            // don't apply filtering on designer
            if (this.Grid.RunBot.DesignMode)
                return;

            // If a grid of type container has databinding but the grid has no records than dont apply the filter. 
            if ((this.Grid is ContainerGrid) && !((ContainerGrid)Grid).IsManualLoadOnDemand && !((ContainerGrid)Grid).DoesGridHaveRecords)
            {
                // reset the row filter if there is one, since the two grids have the same dataview 
                // as a result the filter will carry over to the child grid if it was applied.
                if (!string.IsNullOrEmpty(OldFilterExpression))
                {
                    // The child grid shares the parent's data view, so a filter applied earlier
                    // would otherwise also limit the child; clearing it and the filtered flag
                    // stops that.
                    Grid.GetDataView().OwnerDataSource.RowFilter = "";
                    FilteredStatus = false;
                }

                // bail out - don't apply filters for grids without records
                return;
            }

            // Apply row filtering in the following scenarios:

            // - there is a filter applied already and it is on first page load and there is drilldown expanded.            
            // - it is ignites first load, there is filtering behavior and the filtering type is not Excel Filtering (without pre-loaded uniquevalues).         
            if (((!Grid.Page.IsPostBack ||
                ((this.Grid is ContainerGrid) && (((ContainerGrid)Grid).IsParentRowPopulating || ((ContainerGrid)Grid).IsManualLoadOnDemand || ((ContainerGrid)Grid).DoesGridHaveRecordsChanged)))
                && !this.FilteredStatus)
                    || (this.Grid.Page.IsPostBack && this.Grid.EnableClientRendering)
                    )
            {

                // Reached on a first load or a container-grid repopulation while not yet filtered,
                // and on every postback with client rendering. Even then filters are only applied
                // when some filter exists; the applied text is remembered in OldFilterExpression
                // and FilteredStatus then blocks the first-load path on later binds.
                if (this.ColumnFilters.Count > 0 || this.HasUniqueValuesColumnFilters)
                {
                    InternalApplyFilter();
                    // Recorded after InternalApplyFilter so OldFilterExpression holds the newly
                    // built expression.
                    OldFilterExpression = FilterExpression;
                    FilteredStatus = true;
                }
            }

            // on grid data reloading the dataview row filter expression could be reset on the database side and there could be a partial row filter
            if (!string.IsNullOrEmpty(OldFilterExpression) && Grid.GetDataView().DataAdapter is Infragistics.Web.UI.Framework.Data.DataViewDataSourceAdapter)
            {
                (Grid.GetDataView().DataAdapter as Infragistics.Web.UI.Framework.Data.DataViewDataSourceAdapter).ClearPartOfRowFilter(OldFilterExpression);
            }
            
            // Runs on every non-design bind, even when the block above was skipped, so on a
            // postback without client rendering the expression restored from view state is put
            // back on the data source.
            this.Grid.GetDataView().OwnerDataSource.RowFilter = this.FilterExpression;
            // Case sensitivity is reapplied on each bind together with the row filter.
            this.Grid.GetDataView().OwnerDataSource.CaseSensitive = this.CaseSensitive;
		}

		/// <summary>
		/// Called after the grid is databound.
		/// </summary>
		private void BehaviorEvents_DataBound(object sender, EventArgs e)
		{
			// nothing to resolve in the designer
			if (this.Grid.RunBot.DesignMode)
				return;

			// The code below needs to run only on the first page load.
			if ( this.Grid.Page.IsPostBack == false )
			{
				// Fields is preferred and Columns used only when Fields is empty; with neither, no
				// filter is checked.
				FieldCollection fields = null;
				if ( this.Grid.Fields.Count > 0 )
					fields = this.Grid.Fields;
				else if ( this.Grid.Columns.Count > 0 )
					fields = this.Grid.Columns;

				if (fields != null)
				{
					foreach (ColumnFilter cf in this.ColumnFilters)
					{
						// Every visible filter's key must name an existing column on first load; a
						// filter for an unknown key makes data binding throw.
						ControlDataField field = fields.FromKey(cf.ColumnKey);

						if (field == null)
						{
							throw new Exception(SR.GetString("WDG_F_ColKeyNotFound"));
						}

						// In the design mode this property is already specified
						// Here we only have to find the types where is entered in the grid template.
						if (string.IsNullOrEmpty(cf.ColumnType))
						{
							// A filter declared in markup without a type gets the resolver's type
							// id for the column's data type, the same ids ("number", "date",
							// "boolean", "string") that PreRender and
							// UpdateColumnFilterConditionFromClientData switch on.
							JsTypeResolver tr = new JsTypeResolver();
							string typeDesc = tr.ResolveTypeId(field.Type);
							cf.ColumnType = typeDesc;
						}
					}
				}
			}
		}

		/// <summary>
		/// Called the CreateCustomTemplate delegate of the grid. This is where the filtering
		/// xsl templates are being generated.
		/// </summary>
		private void BehaviorEvents_CreateCustomTemplates(object sender, RenderingXslEventArgs e)
		{
            // Templates for the filter row are only generated for RowFilter: the Record templates
            // for both row positions, the Items template, and the Item template unless a
            // BeforeFilterItemMatchTemplate handler cancels it.
            if (this.FilterType == FilteringType.RowFilter)
            {
                this.CreateRecordTemplates(e.Writer);

                this.CreateItemsTemplates(e.Writer);
                if (!this.OnBeforeFilterItemMatchTemplate(e.Writer, this.CreateFilterItemXml))
                    this.CreateItemTemplates(e.Writer);
            }
		}

        /// <summary>
		/// Renders the bottom filtering row
		/// </summary>
		private void RenderFilterRowBottomXsl(object sender, RenderingXslEventArgs e)
		{
			// Calls the Record template in FilterBottom mode, written by
			// CreateFilterBottomRowXslTemplate, only while the row is aligned to the bottom.
			if (this.FilterType == FilteringType.RowFilter && Alignment == FilteringAlignment.Bottom)
			{
				// Apply the templates
				e.Writer.WriteStartElement("apply-templates", "http://www.w3.org/1999/XSL/Transform");
				e.Writer.WriteAttributeString("select", "Record");
				e.Writer.WriteAttributeString("mode", "FilterBottom");
				e.Writer.WriteEndElement();
			}
		}

        /// <summary>
		/// This method handles the pre-render phase and updates some of the XmlAttributes
		/// on the framework records that are used to render xslt templata data.
		/// </summary>
		protected override void BehaviorEvents_PreRender(object sender)
		{
            // Only the filter row of RowFilter gets per-item attributes; other filter types
            // decorate header captions in BehaviorEvents_RenderingContent instead.
            if (this.FilterType == FilteringType.RowFilter)
            {
                // In the designer both records are thrown away and re-created on every pre-render,
                // so the designer always shows a fresh row in the current alignment.
                if (Grid.RunBot.DesignMode)
                {
                    // There was already a rendered row and we have to remove it.
                    if (this._filterRowTop != null && Grid.HeaderXml.Contains(this._filterRowTop))
                    {
                        Grid.HeaderXml.Remove(this._filterRowTop);
                        this._filterRowTop = null;
                    }

                    // This is the common notation of how a record is created in the framework.
                    this._filterRowTop = Grid.Records.CreateRecord() as GridRecord;

                    // This property is used by the xslt to figure out at rendering what kind
                    // of row is being rendered.
                    this._filterRowTop.XmlAttributes["rowType"] = "filterRow";

                    if (Alignment == FilteringAlignment.Top)
                        Grid.HeaderXml.Add(this._filterRowTop);

                    // There was already a rendered row and we have to remove it.
                    if (this._filterRowBottom != null && Grid.FooterXml.Contains(this._filterRowBottom))
                    {
                        Grid.FooterXml.Remove(this._filterRowBottom);
                        this._filterRowBottom = null;
                    }

                    this._filterRowBottom = Grid.Records.CreateRecord() as GridRecord;

                    this._filterRowBottom.XmlAttributes["rowType"] = "filterRow";

                    if (Alignment == FilteringAlignment.Bottom)
                        Grid.FooterXml.Insert(0, this._filterRowBottom);
                }
                else
                {
                    // At run time the aligned record is only re-added if it went missing, for
                    // example after OnUnload removed it, and the bottom row again goes to index 0
                    // of the footer.
                    if (Alignment == FilteringAlignment.Top &&
                        this._filterRowTop != null &&
                        !Grid.HeaderXml.Contains(this._filterRowTop))
                        Grid.HeaderXml.Add(_filterRowTop);

                    if (Alignment == FilteringAlignment.Bottom &&
                        this._filterRowBottom != null &&
                        !Grid.FooterXml.Contains(this._filterRowBottom))
                        Grid.FooterXml.Insert(0, _filterRowBottom);
                }

                base.BehaviorEvents_PreRender(sender);

                // Creates the css class that will be used by the filtering row.
                string cssClass = GetFilterRowClassString();

                // GetFilterRowClassString builds on the class already stored on the same record,
                // so the aligned record gets its existing class plus the filter-row classes.
                if (Alignment == FilteringAlignment.Top)
                {
                    this._filterRowTop.XmlAttributes["class"] = cssClass;
                }
                else
                {
                    this._filterRowBottom.XmlAttributes["class"] = cssClass;
                }


                // Shared fallback for columns without their own filtering settings, so defaults
                // for images, alt text and Enabled come from one fresh setting object.
                ColumnFilteringSetting cdsDefault = new ColumnFilteringSetting(this.Grid);

                // Only the record matching Alignment is decorated; its items are walked one per
                // column.
                GridRecord filterRow = Alignment == FilteringAlignment.Top ? this._filterRowTop : this._filterRowBottom;

                for (int i = 0; i < filterRow.Items.Count; i++)
                {
                    string columnKey = filterRow.Items[i].Column.Key;
                    bool columnNotSupported = false;

                    // A column without its own settings falls back to the shared defaults object.
                    ColumnFilteringSetting cds = this.ColumnSettings.GetFilterSettings(columnKey);

                    if (cds == null)
                        cds = cdsDefault;

                    // Template and GroupFields cannot be filtered
                    if (filterRow.Items[i].Column is TemplateDataField || filterRow.Items[i].Column.GetDataType() == ((int)WebDataGridTypes.Group))
                        columnNotSupported = true;

                    // Only visible filters are shown in the filter row; unique-value filters never
                    // appear here.
                    ColumnFilter cf = this.ColumnFilters.GetFilter(columnKey);

                    string altText = null;

                    // Becomes true when the filter's rule is All; such a filter is treated like no
                    // filter for the icon, and its rule text does not replace the alt text.
                    bool hasCondition = false;

                    // preserve the filter value to the client
                    if (cf != null && !columnNotSupported)
                    {
                        GridField column = filterRow.Items[i].Column;

                        JsTypeResolver tr = new JsTypeResolver();

                        // The column type id selects which condition node the filter must hold; in
                        // the designer the type comes from GetDesignColumnType instead, which
                        // falls back to the condition's node type.
                        string type = tr.ResolveTypeId(column.Type);

                        if (Grid.RunBot.DesignMode)
                        {
                            type = this.GetDesignColumnType(cf);
                        }

                        string displayValue = null;

                        try
                        {
                            // Each case casts the condition to the node class for the column type;
                            // a mismatch or any other failure in the block, formatting included,
                            // is caught below and rethrown with the condition type, column key and
                            // column type.
                            switch (type)
                            {
                                case "number":
                                    object value = null;
                                    // NaN values and the IsNull/IsNotNull rules have no operand,
                                    // so the cell shows no value and the serialized value is an
                                    // empty string.
                                    if ((double.IsNaN(((RuleNumberNode)cf.Condition).Value)) || ((RuleNumberNode)cf.Condition).Rule == NumericFilterRules.IsNull || ((RuleNumberNode)cf.Condition).Rule == NumericFilterRules.IsNotNull)
                                    {
                                        value = "";
                                        filterRow.Items[i].XmlAttributes["filterValue"] = "";
                                    }
                                    else
                                    {
                                        // The operand is converted to the column's own type before
                                        // formatting when that type is known, so the value
                                        // displays as the column formats its data; an empty
                                        // formatted result falls back to the plain double text.
                                        value = ((RuleNumberNode)cf.Condition).Value;
                                        if (column.Type != null)
                                        {
                                            displayValue = column.FormatValue(Infragistics.Web.UI.Framework.Data.DataBot.ChangeType(((RuleNumberNode)cf.Condition).Value, column.Type));
                                        }
                                        else
                                        {
                                            displayValue = column.FormatValue(((RuleNumberNode)cf.Condition).Value);
                                        }
                                        filterRow.Items[i].XmlAttributes["filterValue"] = !string.IsNullOrEmpty(displayValue) ? displayValue : ((RuleNumberNode)cf.Condition).Value.ToString();
                                    }
                                    // The raw value is JSON-serialized into the item's "val"
                                    // x-attribute; for example 5.5 becomes 5.5 and the empty
                                    // operand becomes a quoted empty string.
                                    filterRow.Items[i].XmlAttributes["id"] = Grid.RunBot.GetXAttributeValue(new string[] { "val", BaseGrid.JavaScriptSerializer.Serialize(value) });
                                    // The alt text becomes the localized name of the rule, or the
                                    // bare rule name when no resource text exists.
                                    altText = GetCultureInvarianteRuleString(((RuleNumberNode)cf.Condition).Rule.GetType(), (int)((RuleNumberNode)cf.Condition).Rule);
                                    hasCondition = ((RuleNumberNode)cf.Condition).Rule == NumericFilterRules.All;
                                    break;

                                case "date":
                                    // DateTime.MinValue means no operand, and then neither
                                    // filterValue nor id is written for the cell.
                                    if (((RuleDateNode)cf.Condition).Value != DateTime.MinValue)
                                    {
                                        value = ((RuleDateNode)cf.Condition).Value;
                                        displayValue = column.FormatValue(((RuleDateNode)cf.Condition).Value);
                                        // The displayed value uses the column's formatting and
                                        // falls back to the short date pattern of the current
                                        // culture when that formatting returns nothing.
                                        filterRow.Items[i].XmlAttributes["filterValue"] = !string.IsNullOrEmpty(displayValue) ? displayValue : ((RuleDateNode)cf.Condition).Value.ToString(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);

                                        DateTime dtValue = (DateTime)value;
                                        // The client value is
                                        // year~month~day~hour~minute~second~millisecond with no
                                        // padding, so a time of 9:05 contributes the parts 9~5;
                                        // SaveClientProperties uses the same layout for fdefdate
                                        // and unique date values.
                                        value = string.Format("{0}~{1}~{2}~{3}~{4}~{5}~{6}",
                                            dtValue.Year.ToString(),
                                            dtValue.Month.ToString(),
                                            dtValue.Day.ToString(),
                                            dtValue.Hour.ToString(),
                                            dtValue.Minute.ToString(),
                                            dtValue.Second.ToString(),
                                            dtValue.Millisecond.ToString());
                                        string val = BaseGrid.JavaScriptSerializer.Serialize(value);
                                        filterRow.Items[i].XmlAttributes["id"] = Grid.RunBot.GetXAttributeValue(new string[] { "val", val });
                                    }
                                    altText = GetCultureInvarianteRuleString(((RuleDateNode)cf.Condition).Rule.GetType(), (int)((RuleDateNode)cf.Condition).Rule);
                                    hasCondition = ((RuleDateNode)cf.Condition).Rule == DateTimeFilterRules.All;
                                    break;

                                case "boolean":
                                    // The IsNull rule is shown as "Indeterminate", matching the
                                    // boolean rule dropdown; boolean filters write no filterValue
                                    // or id.
                                    if (((RuleBoolNode)cf.Condition).Rule == BooleanFilterRules.IsNull)
                                    {
                                        altText = GetCultureInvarianteRuleString("Indeterminate");
                                    }
                                    else
                                    {
                                        altText = GetCultureInvarianteRuleString(((RuleBoolNode)cf.Condition).Rule.GetType(), (int)((RuleBoolNode)cf.Condition).Rule);
                                    }

                                    // Checkbox columns use their own tooltips as the alt text, and
                                    // the rule name (or "Null") is inserted into the tooltip's
                                    // format placeholder. Rules other than True, False and IsNull
                                    // keep the rule text from above as the format string.
                                    if (column is ICheckBoxField)
                                    {
                                        ICheckBoxField checkbox = (column as ICheckBoxField);
                                        BooleanFilterRules rule = ((RuleBoolNode)cf.Condition).Rule;
                                        switch (rule)
                                        {
                                            case BooleanFilterRules.True:
                                                altText = checkbox.ToolTipChecked;
                                                break;
                                            case BooleanFilterRules.False:
                                                altText = checkbox.ToolTipUnchecked;
                                                break;
                                            case BooleanFilterRules.IsNull:
                                                altText = checkbox.ToolTipPartial;
                                                break;
                                        }
                                        altText = string.Format(altText, rule == BooleanFilterRules.IsNull ? "Null" : SR.GetString("LS_FilterRule_" + rule.ToString()));
                                    }

                                    // A boolean filter counts as no condition when its rule is
                                    // All.
                                    hasCondition = ((RuleBoolNode)cf.Condition).Rule == BooleanFilterRules.All;
                                    break;

                                case "string":
                                    // A text operand is shown through the column's formatting,
                                    // falling back to the raw text when formatting yields nothing;
                                    // text filters set no id attribute.
                                    value = ((RuleTextNode)cf.Condition).Value;
                                    displayValue = column.FormatValue(((RuleTextNode)cf.Condition).Value);
                                    filterRow.Items[i].XmlAttributes["filterValue"] = !string.IsNullOrEmpty(displayValue) ? displayValue : ((RuleTextNode)cf.Condition).Value.ToString();
                                    altText = GetCultureInvarianteRuleString(((RuleTextNode)cf.Condition).Rule.GetType(), (int)((RuleTextNode)cf.Condition).Rule);
                                    hasCondition = ((RuleTextNode)cf.Condition).Rule == TextFilterRules.All;
                                    break;
                            }
                        }
                        catch (Exception)
                        {
                            // The rethrown message names the condition's node type, the column key
                            // and the column's data type so a misconfigured filter can be traced.
                            throw new Exception(string.Format(SR.GetString("WDG_F_WrongRule"),
                                                cf.Condition.GetType().FullName,
                                                columnKey,
                                                filterRow.Items[i].Column.Type));
                        }
                    }

                    ImageObject iconHoverImg;

                    // The not-yet-filtered image and alt text are used when the grid is not
                    // filtered, the column has no visible filter, or its rule is All; otherwise
                    // the applied image is used.
                    if (this.Filtered == false || this.ColumnFilters.GetFilter(columnKey) == null || hasCondition)
                    {
                        iconHoverImg = new ImageObject(Grid.RunBot, "befapp", cds.BeforeFilterAppliedAltText);
                        iconHoverImg.ImageUrl = cds.BeforeFilterAppliedImageUrl;
                        iconHoverImg.AltText = cds.BeforeFilterAppliedAltText;
                    }
                    else
                    {
                        iconHoverImg = new ImageObject(Grid.RunBot, "aftapp", "");
                        iconHoverImg.ImageUrl = cds.AfterFilterAppliedImageUrl;
                    }

                    // A real rule's text replaces the alt text from the settings so the button
                    // tells which rule is active.
                    if (altText != null && !hasCondition)
                        iconHoverImg.AltText = altText;

                    // Written as bool.ToString(), so "True" or "False"; the XSL tests
                    // @filterEnabled!='False', which depends on that exact casing. Template and
                    // group columns are always disabled.
                    filterRow.Items[i].XmlAttributes["filterEnabled"] = (!columnNotSupported ? cds.Enabled.ToString() : false.ToString());

                    // Disabled and unsupported cells also get the resolved disabled class, which
                    // the template appends to any class the cell already has.
                    if ((cds.Enabled == false) || columnNotSupported)
                    {
                        filterRow.Items[i].XmlAttributes["filterDisabledCSS"] = ResolveCssClass(cds.DisabledCssClass, (byte)FilteringCssClasRoles.FILMA);
                    }


                    // The icon is rendered to an HTML string with a title attribute and stored in
                    // filterBtn; the template outputs it with output escaping disabled.
                    System.IO.StringWriter writerImgTag = new System.IO.StringWriter();

                    HtmlTextWriter drawerimage = new HtmlTextWriter(writerImgTag);


                    drawerimage.AddAttribute(HtmlTextWriterAttribute.Title, iconHoverImg.AltText);

                    iconHoverImg.Render(drawerimage);

                    // For user agents that report IsMozilla the alt text is also stored as
                    // filterBtnTitle, which the template copies onto the button's title.
                    if (Grid.RunBot.UserAgent.IsMozilla)
                    {
                        filterRow.Items[i].XmlAttributes["filterBtnTitle"] = iconHoverImg.AltText;
                    }

                    filterRow.Items[i].XmlAttributes["filterBtn"] = writerImgTag.ToString();

                    // In the designer the cell gets an inline width: the column's width when set,
                    // otherwise the grid's default column width.
                    if (Grid.RunBot.DesignMode && (!filterRow.Items[i].Column.Width.IsEmpty | !Grid.DefaultColumnWidth.IsEmpty))
                    {
                        filterRow.Items[i].XmlAttributes["style"] = "width: " + (filterRow.Items[i].Column.Width.IsEmpty ? Grid.DefaultColumnWidth.ToString() : filterRow.Items[i].Column.Width.ToString());
                    }

                    // Raised last so a handler sees, and can override, every attribute written
                    // above.
                    this.OnFilterItemXmlAttributes(filterRow.Items[i]);
                
                }
            }
		}

        /// <summary>
        /// Creates the CSS class to apply to the filter row.
        /// </summary>
        internal string GetFilterRowClassString()
        {
            // Combines the filter-row classes with position-specific classes. Example for a top
            // row whose record already has class "x": "x " followed by the FILRW and DFROW
            // classes, the FILRT and DFROWT classes, and the grid's item content class, all
            // separated by spaces.
            string cssClass = ResolveCssClass(FilteringCssClass, (byte)FilteringCssClasRoles.FILRW) + " " + ResolveCssClass(null, (byte)FilteringCssClasRoles.DFROW);
            string currentCss;
            
            // Reads the class already set on the aligned record; both records must exist, which
            // OnLoad ensures before PreRender runs.
            if (Alignment == FilteringAlignment.Top)
            {
                currentCss = this._filterRowTop.XmlAttributes["class"] as string;
            }
            else
            {
                currentCss = this._filterRowBottom.XmlAttributes["class"] as string;
            }
            

            if ( Alignment == FilteringAlignment.Top )
                cssClass += " " + ResolveCssClass( null, (byte)FilteringCssClasRoles.FILRT ) + " " + ResolveCssClass( null, (byte)FilteringCssClasRoles.DFROWT );
            else
                cssClass += " " + ResolveCssClass( null, (byte)FilteringCssClasRoles.FILRB ) + " " + ResolveCssClass( null, (byte)FilteringCssClasRoles.DFROWB );

            // A space is only added when there is existing text; a null currentCss is treated as
            // empty by string concatenation.
            if (currentCss != null && currentCss.Length > 0)
                currentCss += " ";

            currentCss += cssClass + " " + Grid.RunBot.StyleBot.GetStyleClassString(Infragistics.Web.UI.Framework.AppStyling.LayerInfo.Content, Grid.ItemCssClass);

            return currentCss;
        }

		/// <summary>
		/// This method handles the end grid render event of the grid and adds script elements immediately
		/// after the grid html code.
		/// </summary>
		private void BehaviorEvents_AfterGridRender(object sender, RenderEventArgs e)
		{
            // The four rule dropdowns are written as hidden markup right after the grid HTML, only
            // for RowFilter and never in the designer.
            if (this.FilterType == FilteringType.RowFilter && !Grid.RunBot.DesignMode)
            {
                this.RenderStringRuleDropDown(e.Writer);
                this.RenderDateTimeRuleDropDown(e.Writer);
                this.RenderNumericRuleDropDown(e.Writer);
                this.RenderBooleanRuleDropDown(e.Writer);
            }
		}

        /// <summary>
		/// Renders the top filtering row
		/// </summary>
		private void RenderFilterRowTopXsl(object sender, RenderingXslEventArgs e)
		{
            // Calls the Record template in FilterTop mode, written by
            // CreateFilterTopRowXslTemplate, only while the row sits under the headers.
            if (this.FilterType == FilteringType.RowFilter && this.Alignment == FilteringAlignment.Top)
            {
                // Apply the templates
                e.Writer.WriteStartElement("apply-templates", "http://www.w3.org/1999/XSL/Transform");
                e.Writer.WriteAttributeString("select", "Record");
                e.Writer.WriteAttributeString("mode", "FilterTop");
                e.Writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Handles the data source assigning event
        /// </summary>
        private void BehaviorEvents_DataSourceAssigning(object sender, DataSourceEventArgs e)
        {
            // Aggregates need filtering. Need to pass value on to the datasource.

            e.RequireSortableCollection = Grid.IsSortableCollectionRequired(Grid.Columns, RequireSortableCollectionValidator);

            // A sortable collection is requested when any column passes
            // RequireSortableCollectionValidator; ExcelStyleFilter also asks for a filterable
            // collection, the same flag the FilterType setter passes to the grid.
            if (this.FilterType == FilteringType.ExcelStyleFilter)
            {
                e.RequireFilterableCollection = true;
            }
        }

        /// <summary>
        /// Unbound checkbox columns whose header checkbox is not tri-state always count, and a
        /// column counts when it has no filtering settings or its settings are enabled; only a
        /// column whose settings are disabled returns false.
        /// </summary>
        internal bool RequireSortableCollectionValidator(ControlDataField field)
        {
            if ((field is UnboundCheckBoxField) && ((UnboundCheckBoxField)field).HeaderCheckBoxMode != CheckBoxMode.TriState)
                return true;

            string key = field.Key;

            ColumnFilteringSetting colFil = ColumnSettings[key];

            // if this column has filtering enabled, return true (if it's false, default to false as we can't know)
            if (colFil == null || colFil.Enabled == true)
                return true;

            return false;
        }

        /// <summary>
        /// Does not render the footer size row when the filter row is alligned 
        /// on the bottom.
        /// </summary>
        private void BehaviorEvents_BeforeRenderingFooterSizeRow(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // With the filter row at the bottom the footer size row is cancelled; the filter row
            // is already the first footer row.
            if (Alignment == FilteringAlignment.Bottom)
                e.Cancel = true;
        }
        #endregion // Event handlers
        #endregion // Private Methods

        #region Name

        /// <summary>
        /// Gets the name of the behavior. The name of the Filtering behavior
        /// is "Filtering". This name is used for example in the 
        /// igWebDataGrid.{0}.js wrapper for instantiating client behaviors.
        /// </summary>
        public override string Name
        {
            get
            {
                // Always "Filtering", the value of BehaviorName.
                return BehaviorName;
            }
        }

        #endregion Name

        #region GetRoleCount
        /// <summary>
        /// Returns the number of roles dependent on this behavior
        /// </summary>
        protected override int GetRoleCount()
        {
            // Total number of roles including the base behavior's, which is why the constructor
            // sizes the role table with it.
            return 20;
        }
        #endregion // GetRoleCount

        /// <summary>
        /// Creates the column filtering settings
        /// </summary>
        public override ColumnSettingCollection CreateColumnSettings()
        {
            // Creates settings bound to the current grid; ColumnSettings exposes them through the
            // IColumnSettings implementation.
            ColumnFilteringSettings settings = new ColumnFilteringSettings(this.Grid);
            return settings;
        }

        #region GetRoleInfo
        /// <summary>
        /// Returns RoleInfo at a given index
        /// </summary>
        protected override RoleInfo GetRoleInfo(int index)
        {
            // Out-of-range indexes such as -1 or 20 return null instead of throwing.
            if (index < 0 || index >= GetRoleCount())
                return null;

            return _roleInfos[index];
        }
        #endregion // GetRoleInfo

        #region PropCount
        /// <summary>
        /// Returns the number of properties used as a client state
        /// </summary>
        protected override int PropCount
        {
            get
            {
                return 3;
            }
        }
        #endregion // PropCount

        #region OnLoad
        /// <summary>
        /// Handles on load event.
        /// </summary>
        protected override void OnLoad()
        {
            // Role names and selectors of the four filter-row roles are rewritten for the current
            // user agent before anything is rendered.
            base.OnLoad();
            string ie6 = (Grid.RunBot.UserAgent.IsIE6) ? "IE6" : string.Empty;
            // The {0} slot receives the part between "FilterRow" and "TD". Without IsIE6 it gets
            // ">", ">", "Top>" and "Bottom>", giving child selectors such as TR.igg_ plus the
            // style-set placeholder plus "FilterRowTop>TD"; with IsIE6 it gets "IE6 ", "TopIE6 "
            // and "BottomIE6 ", giving descendant selectors, and the role names are suffixed with
            // "IE6".
            string style = "TR." + "igg_" + StyleInfoCatalog.SelectorStyleSetNamePlaceHolder + "FilterRow{0}TD";

            _roleInfos[(byte)FilteringCssClasRoles.DFROW].RoleName += ie6;
            _roleInfos[(byte)FilteringCssClasRoles.DFROW].Selector = string.Format(style, (Grid.RunBot.UserAgent.IsIE6) ? "IE6 " : ">");

            _roleInfos[(byte)FilteringCssClasRoles.DFROWT].RoleName += ie6;
            _roleInfos[(byte)FilteringCssClasRoles.DFROWT].Selector = string.Format(style, (Grid.RunBot.UserAgent.IsIE6) ? "TopIE6 " : "Top>");

            _roleInfos[(byte)FilteringCssClasRoles.DFROWB].RoleName += ie6;
            _roleInfos[(byte)FilteringCssClasRoles.DFROWB].Selector = string.Format(style, (Grid.RunBot.UserAgent.IsIE6) ? "BottomIE6 " : "Bottom>");

            _roleInfos[(byte)FilteringCssClasRoles.FILRW].RoleName += ie6;
            _roleInfos[(byte)FilteringCssClasRoles.FILRW].Selector = string.Format(style, (Grid.RunBot.UserAgent.IsIE6) ? "IE6 " : ">");

            // The filter collection may have been created before the grid was attached, so the
            // grid is assigned here if it was missing.
            if (this.ColumnFilters.Grid == null)
                this.ColumnFilters.Grid = Grid;

            // Handlers of this kind are only created while their field is null; OnUnload nulls
            // these fields, so every load cycle subscribes exactly once.
            if (this._gridDataBinding == null)
            {
                // Subscribe for the specific events
                this._gridDataBinding = new GridBehaviorEvents.DataBindingHandler(BehaviorEvents_DataBinding);

                Grid.BehaviorEvents.DataBinding += this._gridDataBinding;
            }

            if (this._gridDataBound == null)
            {
                this._gridDataBound = new GridBehaviorEvents.DataBoundHandler(BehaviorEvents_DataBound);

                Grid.BehaviorEvents.DataBound += this._gridDataBound;
            }

            // These handlers are always detached first and then re-created, so repeated OnLoad
            // calls still leave a single subscription from this instance.
            if (this._clearDataSource != null)
            {
                Grid.BehaviorEvents.ClearDataSource -= _clearDataSource;
            }
            Grid.BehaviorEvents.ClearDataSource += _clearDataSource = new GridBehaviorEvents.ClearDataSourceHandler(BehaviorEvents_ClearDataSource);

            if (this._gridBeforeFooterRender != null)
            {
                Grid.BehaviorEvents.BeforeFooterXslRender -= this._gridBeforeFooterRender;
            }

            Grid.BehaviorEvents.BeforeFooterXslRender += _gridBeforeFooterRender = new GridBehaviorEvents.BeforeFooterXslRenderHandler(
                RenderFilterRowBottomXsl);

            if (this._gridAfterHeaderRender != null)
            {
                Grid.BehaviorEvents.AfterHeaderXslRender -= this._gridAfterHeaderRender;
            }

            Grid.BehaviorEvents.AfterHeaderXslRender += _gridAfterHeaderRender = new GridBehaviorEvents.AfterHeaderXslRenderHandler(
                RenderFilterRowTopXsl);

            if (this._gridCreateCustomTemplates != null)
            {
                Grid.BehaviorEvents.CreateCustomTemplates -= this._gridCreateCustomTemplates;
            }

            Grid.BehaviorEvents.CreateCustomTemplates += _gridCreateCustomTemplates = new GridBehaviorEvents.
                CreateCustomTemplateHandler(BehaviorEvents_CreateCustomTemplates);

            if (this._gridAfterRender != null)
            {
                Grid.BehaviorEvents.AfterGridRender -= this._gridAfterRender;
            }

            Grid.BehaviorEvents.AfterGridRender += _gridAfterRender = new GridBehaviorEvents.
                AfterGridRenderHandler(BehaviorEvents_AfterGridRender);

            if (this._captionPostTextRenderedHandler != null)
            {
                Grid.BehaviorEvents.CaptionPostTextRendered -= this._captionPostTextRenderedHandler;
            }

            Grid.BehaviorEvents.CaptionPostTextRendered += _captionPostTextRenderedHandler = new GridBehaviorEvents.
                CaptionPostTextRenderedHandler(BehaviorEvents_CaptionPostTextRendered);

            if (this._dataSourceAssigningHandler == null)
            {
                this._dataSourceAssigningHandler = new GridBehaviorEvents.DataSourceAssigningHandler(BehaviorEvents_DataSourceAssigning);
                Grid.BehaviorEvents.DataSourceAssigning += this._dataSourceAssigningHandler;
            }

            if (this._renderingContent == null)
            {
                // Subscribe for the specific event
                this._renderingContent = new GridBehaviorEvents.RenderingContentHandler(BehaviorEvents_RenderingContent);
                Grid.BehaviorEvents.RenderingContent += this._renderingContent;
            }

            // Subscribe for event that is raised when it should be decided whether the footer section should be rendered or not.
            if (this._beforeRenderingFooterSizeRow == null)
            {
                this._beforeRenderingFooterSizeRow = new GridBehaviorEvents.BeforeRenderingFooterSizeRowHandler(
                    BehaviorEvents_BeforeRenderingFooterSizeRow);

                Grid.BehaviorEvents.BeforeRenderingFooterSizeRow += this._beforeRenderingFooterSizeRow;
            }

            // Records are created once per behavior instance; later loads reuse them, and
            // PreRender puts the aligned one back into header or footer if it is missing.
            if (this._filterRowTop == null)
            {
                this._filterRowTop = Grid.Records.CreateRecord() as GridRecord;
                this._filterRowTop.XmlAttributes["rowType"] = "filterRow";

                // Only the record matching the current alignment is placed; the Alignment setter
                // moves records later if the alignment changes.
                if (Alignment == FilteringAlignment.Top)
                    Grid.HeaderXml.Add(this._filterRowTop);
            }

            if (this._filterRowBottom == null)
            {
                this._filterRowBottom = Grid.Records.CreateRecord() as GridRecord;
                this._filterRowBottom.XmlAttributes["rowType"] = "filterRow";

                // The bottom record goes to index 0 so it comes before any other footer rows.
                if (Alignment == FilteringAlignment.Bottom)
                    Grid.FooterXml.Insert(0, _filterRowBottom);
            }

			// set a flag so the container grid forces the display of the basement for filtering
			// in an empty grid so that users can refilter - see method ForceEmptyTemplatedRowIslandDisplay
			// for more comments
			if ( Grid is ContainerGrid && Enabled && _columnFilters != null && _columnFilters.Count > 0 )
			{
				((ContainerGrid)Grid).ForceEmptyRowIslandDisplay = true;
			}
		}

        /// <summary>
        /// Handles the rendering of the content 
        /// </summary>
        private void BehaviorEvents_RenderingContent(object sender)
        {
            // Header buttons are only prepared for filter types other than RowFilter and only when
            // the grid is not in an error state.
            if (FilterType != FilteringType.RowFilter && !this.Grid.IsError)
            {
                // With a header layout every level is walked and group fields are skipped, since
                // they are not data columns; otherwise each field of the grid is decorated.
                if ( this.Grid.HasHeaderLayout )
                {
                    for ( int i = 0; i < this.Grid.HeaderLayout.Count; i++ )
                    {
                        foreach ( GridField column in this.Grid.HeaderLayout[ i ] )
                        {
                            if ( !( column is GroupField ) )
                            {
                                this.AddHeaderImgToCaption( column );
                            }
                        }
                    }
                }
                else
                {
                    if ( Grid.Fields != null )
                    {
                        FieldCollection columns = Grid.Fields;

                        foreach (GridField column in columns)
                        {
                            AddHeaderImgToCaption(column);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Marks a column's header caption so the caption XSL written in
        /// BehaviorEvents_CaptionPostTextRendered renders a filter button for it.
        /// </summary>
        private void AddHeaderImgToCaption(GridField column)
        {
            ColumnFilteringSetting cds = ColumnSettings[column.Key];
            
            // Columns without settings use a new default setting, so they are filterable unless
            // settings say otherwise.
            if (cds == null)
        	{
        		cds = new ColumnFilteringSetting();
        	}
            
            // Disabled columns and group columns get no button; their caption keeps no filBtnId,
            // so the XSL test fails for them.
            if (cds.Enabled && (column.GetDataType() != (int)WebDataGridTypes.Group))
            {
                // The marker value becomes the button span's x-attribute in the caption XSL.
                column.HeaderCaption.XmlAttributes["filBtnId"] = ControlRunBot.GetXAttributeValue(new string[] { "mkr", "filBtn" });

                // A column that has any unique-value filter is marked as filtered, which makes the
                // XSL pick the filtered button.
                if (this.UniqueValuesColumnFilters.Contains(column.Key))
                    column.HeaderCaption.XmlAttributes["filBtnFiltered"] = "true";
            }
        }
        #endregion // OnLoad

        #region OnUnload
        /// <summary>
        /// Handles Unload event.
        /// </summary>
        protected override void OnUnload()
        {
            // Every subscription made in OnLoad is removed again. The fields for the
            // always-resubscribed handlers keep their delegates, which the next OnLoad detaches
            // once more before adding new ones.
            base.OnUnload();

            if (this._gridDataBinding != null)
            {
                Grid.BehaviorEvents.DataBinding -= this._gridDataBinding;
                this._gridDataBinding = null;
            }

            if (this._gridDataBound != null)
            {
                Grid.BehaviorEvents.DataBound -= this._gridDataBound;
                this._gridDataBound = null;
            }

            if (this._clearDataSource != null)
            {
                Grid.BehaviorEvents.ClearDataSource -= this._clearDataSource;
            }

            if (this._gridBeforeFooterRender != null)
            {
                Grid.BehaviorEvents.BeforeFooterXslRender -= this._gridBeforeFooterRender;
            }

            if (this._gridAfterHeaderRender != null)
            {
                Grid.BehaviorEvents.AfterHeaderXslRender -= this._gridAfterHeaderRender;
            }

            if (this._gridCreateCustomTemplates != null)
            {
                Grid.BehaviorEvents.CreateCustomTemplates -= this._gridCreateCustomTemplates;
            }

            if (this._gridAfterRender != null)
            {
                Grid.BehaviorEvents.AfterGridRender -= this._gridAfterRender;
            }

            if (this._dataSourceAssigningHandler != null)
            {
                Grid.BehaviorEvents.DataSourceAssigning -= this._dataSourceAssigningHandler;
                this._dataSourceAssigningHandler = null;
            }

            if (this._captionPostTextRenderedHandler != null)
            {
                Grid.BehaviorEvents.CaptionPostTextRendered -= this._captionPostTextRenderedHandler;
                this._captionPostTextRenderedHandler = null;
            }

            if (this._renderingContent != null)
            {
                Grid.BehaviorEvents.RenderingContent -= this._renderingContent;
                this._renderingContent = null;
            }

            if (this._beforeRenderingFooterSizeRow != null)
            {
                Grid.BehaviorEvents.BeforeRenderingFooterSizeRow -= this._beforeRenderingFooterSizeRow;
                this._beforeRenderingFooterSizeRow = null;
            }

            // The records are only taken out of header and footer; the fields keep them, so a
            // later OnLoad does not create new ones and PreRender re-adds the aligned one.
            if (Grid != null)
            {
                Grid.HeaderXml.Remove(this._filterRowTop);
                Grid.FooterXml.Remove(this._filterRowBottom);
            }
        }
        #endregion // OnUnload

        #region OnCallbackCreated
        /// <summary>
        /// Handles on callback created event.
        /// </summary>
        protected override void OnCallbackCreated(CallbackObject callbackObject)
        {
            // Any filtering callback asks the grid for a full asynchronous render, so the whole
            // grid is sent back after a filter change.
            base.OnCallbackCreated(callbackObject);

			// Need to request a full async render.
            Grid.RequestFullAsyncRender();
        }
        #endregion // OnCallbackCreated

        #region OnAction
        /// <summary>
        /// Handles behavior action invocation.
        /// </summary>
        protected override void OnAction(string actionType, object id, object value, object tag)
        {
            // Dispatches client actions by name. Each branch changes the filter collections and
            // then calls ApplyFilter, so DataFiltering, rebinding and DataFiltered follow every
            // action; an unknown action type does nothing.
            if (actionType == "ApplyFilter")
            {
                // "ApplyFilter" may arrive without filter data, in which case the existing filters
                // are simply re-applied.
                if (null != value)
                    this.AddOneOrMoreFilters( value );

                ApplyFilter();
            }
            else if (actionType == "AddColumnFilter")
            {
                // "AddColumnFilter" always expects filter data; each entry needs a _columnKey.
                this.AddOneOrMoreFilters( value );
                ApplyFilter();
            }
            else if (actionType == "CheckBoxColFilter")
            {
                // The checkbox action carries a dictionary of exactly two entries, "add" and
                // "delete"; additions are processed before deletions, and ApplyFilter runs even
                // when the payload does not have that shape.
                Dictionary<string, object> valueObjects = value as Dictionary<string, object>;

                if (valueObjects != null && valueObjects.Count == 2)
                {
                    AddOneOrMoreCheckboxFilters(valueObjects["add"]);
                    RemoveOneOrMoreCheckboxFilters(valueObjects["delete"]);
                }

                ApplyFilter();
            }
            else if (actionType == "RemoveColumnFilter")
            {
                // The action value is the column key whose visible filter is removed.
                string columnKey = value as string;
                this.ColumnFilters.Remove(this.ColumnFilters.GetFilter(columnKey));
                ApplyFilter();
            }
            else if (actionType == "ClearColumnFilters")
            {
                // Only visible filters are cleared; unique-value filters are left in place.
                this.ColumnFilters.Clear();
                ApplyFilter();
            }
        }

        /// <summary>
        /// Parses the client data for the checkbox-filter values and calls methods to delete the respective column filter
        /// </summary>
        /// <param name="value">An object created from the client-side data. It is either an object[] or a Dictionary&lt;string, object&gt;</param>
        private void RemoveOneOrMoreCheckboxFilters(object value)
        {
            // A null value means nothing to delete.
            if (value == null)
            {
                return;
            }

            // A single dictionary is wrapped into a one-element array so one loop handles both
            // shapes the client sends.
            object[] arrayObjects = value as object[];

            if (arrayObjects == null)
            {
                arrayObjects = new object[] { value };
            }

            foreach (object obj in arrayObjects)
            {
                Dictionary<string, object> filterData = obj as Dictionary<string, object>;
                // Deletion entries use the key "columnKey", whereas additions use "_columnKey".
                string columnKey = filterData["columnKey"] as string;
                if (this.UniqueValuesColumnFilters.Contains(columnKey))
                {
                    string columnType = this.UniqueValuesColumnFilters[columnKey].ColumnType;
                    // Entries are processed when val is null, when val is non-empty, or when the
                    // column is text; so an empty val is ignored for number, date and boolean
                    // columns but treated as an empty string value for text columns.
                    if (filterData["val"] == null || !string.IsNullOrEmpty(filterData["val"].ToString()) || columnType == "string")
                    {
                        switch (columnType)
                        {
                            case "number":
                                double? doubleVal = null;
                                if (filterData["val"] != null)
                                {
                                    // The client sends unique numbers in invariant format, so
                                    // "1.5" parses to 1.5 whatever the server culture is.
                                    doubleVal = double.Parse(filterData["val"].ToString(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                                }
                                DeleteNumericColumnFilter(columnKey, doubleVal);
                                break;
                            case "date":
                                DateTime? dateTime = null;
                                // Dates are taken from "dVal" rather than "val" and converted by
                                // the grid; a missing dVal becomes null and removes an IsNotNull
                                // filter.
                                if (filterData["dVal"] != null)
                                {
                                    dateTime = this.Grid.ConvertClientStringToServerDate(filterData["dVal"].ToString());
                                }
                                DeleteDateColumnFilter(columnKey, dateTime);
                                break;
                            case "boolean":
                                // Boolean entries pass the raw text, and DeleteBoolColumnFilter
                                // maps it to the negated rule that was stored for it.
                                DeleteBoolColumnFilter(columnKey, (string)filterData["val"]);
                                break;
                            case "string":
                                DeleteTextColumnFilter(columnKey, (string)filterData["val"]);
                                break;
                        }
                    }
                }
            }
        }

        // Deletes (if found) the column filter from this.UniqueValuesColumnFilters
        private void DeleteNumericColumnFilter(string columnKey, double? value)
        {
            // A null value removes the column's IsNotNull filter; a number removes a filter with
            // exactly that value (plain double equality) whose rule is not IsNotNull.
            foreach (ColumnFilter cf in this.UniqueValuesColumnFilters)
            {
                if (cf.ColumnKey == columnKey)
                {
                    if (!value.HasValue && ((RuleNumberNode)cf.Condition).Rule == NumericFilterRules.IsNotNull
                        || value.HasValue && ((RuleNumberNode)cf.Condition).Value == value.Value && ((RuleNumberNode)cf.Condition).Rule != NumericFilterRules.IsNotNull)
                    {
                        this.UniqueValuesColumnFilters.Remove(cf);
                        // Only the first match is removed and the loop stops right after changing
                        // the collection, so one call removes at most one filter.
                        break;
                    }
                }
            }
        }

        // Deletes (if found) the column filter from this.UniqueValuesColumnFilters
        private void DeleteTextColumnFilter(string columnKey, string value)
        {
            // A null value matches an IsNotNull filter; otherwise the filter value is compared
            // with string equality, which for a null value also matches a filter holding a null
            // value. At most one filter is removed.
            foreach (ColumnFilter cf in this.UniqueValuesColumnFilters)
            {
                if (cf.ColumnKey == columnKey)
                {
                    if (value == null && ((RuleTextNode)cf.Condition).Rule == TextFilterRules.IsNotNull
                        || ((RuleTextNode)cf.Condition).Value == value)
                    {
                        this.UniqueValuesColumnFilters.Remove(cf);
                        break;
                    }
                }
            }
        }

        // Deletes (if found) the column filter from this.UniqueValuesColumnFilters
        private void DeleteDateColumnFilter(string columnKey, DateTime? value)
        {
            // A null value removes the IsNotNull filter; otherwise a filter whose date equals the
            // value exactly, down to the millisecond, is removed. At most one filter is removed.
            foreach (ColumnFilter cf in this.UniqueValuesColumnFilters)
            {
                if (cf.ColumnKey == columnKey)
                {
                    if (!value.HasValue && ((RuleDateNode)cf.Condition).Rule == DateTimeFilterRules.IsNotNull
                        || value != null && ((RuleDateNode)cf.Condition).Value == (DateTime)value)
                    {
                        this.UniqueValuesColumnFilters.Remove(cf);
                        break;
                    }
                }
            }
        }

        // Deletes (if found) the column filter from this.UniqueValuesColumnFilters
        private void DeleteBoolColumnFilter(string columnKey, string value)
        {
            // Maps the client text to the rule to look for: "true" to IsNotTrue, "false" to
            // IsNotFalse, null to IsNotNull; any other text leaves All. The first filter of the
            // column with that rule is removed.
            BooleanFilterRules upToDateRuleNum = BooleanFilterRules.All;
            if (value == "true")
            {
                upToDateRuleNum = BooleanFilterRules.IsNotTrue;
            }
            else if (value == "false")
            {
                upToDateRuleNum = BooleanFilterRules.IsNotFalse;
            }
            else if (value == null)
            {
                upToDateRuleNum = BooleanFilterRules.IsNotNull;
            }

            foreach (ColumnFilter cf in this.UniqueValuesColumnFilters)
            {
                if (cf.ColumnKey == columnKey)
                {
                    if (((RuleBoolNode)cf.Condition).Rule == upToDateRuleNum)
                    {
                        this.UniqueValuesColumnFilters.Remove(cf);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Parses the client data for the checkbox-filter values and calls  
        /// </summary>
        /// <param name="value">An object created from the client-side data. It is either an object[] or a Dictionary&lt;string, object&gt;</param>
        private void AddOneOrMoreCheckboxFilters(object value)
        {
            // A null value means nothing to add.
            if (value == null)
            {
                return;
            }

            // As in the removal path, a single dictionary is wrapped so one loop handles both
            // shapes.
            object[] arrayObjects = value as object[];

            if (arrayObjects == null)
            {
                arrayObjects = new object[] { value };
            }

            foreach (object obj in arrayObjects)
            {
                Dictionary<string, object> filterData = obj as Dictionary<string, object>;

                string columnKey = filterData["_columnKey"] as string;
                // The map is created on first use; view state, persistence and the FilterType
                // setter later keep or clear it.
                if (this.useUniqueValueFilter == null)
                {
                    this.useUniqueValueFilter = new Dictionary<string, bool>();
                }

                // apply unique value filter for this column
                if (!this.useUniqueValueFilter.ContainsKey(columnKey))
                {
                    // Flagging the column routes the new filter into UniqueValuesColumnFilters and
                    // keeps InternalApplyFilter from taking that column from the visible
                    // collection.
                    this.useUniqueValueFilter.Add(columnKey, true);
                }
                else
                {
                    this.useUniqueValueFilter[columnKey] = true;
                }
                // A new filter is created for every entry even when the column already has one, so
                // a column can hold several unique-value filters, one per checked value, all
                // joined with AND.
                int index = CreateColumnFilterFromClientData(filterData);
                AddedColumnFilterKeys.Add(columnKey);

                // The index refers to the unique-value collection because the column was flagged
                // just above.
                UpdateColumnFilterConditionFromClientData(filterData, index);
            }
        }
        

        /// <summary>
        /// Adds (if value is an array of objects) multiple column filters.
        /// </summary>
        /// <param name="value"></param>
        private void AddOneOrMoreFilters( object value )
        {
            // A single dictionary is wrapped so one loop handles both shapes the client sends.
            object[] arrayObjects = value as object[];

            if ( null == arrayObjects )
            {
                arrayObjects = new object[] { value };
            }

            foreach ( object obj in arrayObjects )
            {
                Dictionary<string, object> filterData = obj as Dictionary<string, object>;

                string columnKey = filterData["_columnKey"] as string;

                int index;
                // A column that already has a visible filter keeps it and only its condition is
                // replaced, so each column has at most one visible filter from this path.
                if ( this.ColumnFilters.Contains( columnKey ) )
                {   
                    index = this.ColumnFilters.IndexOf( this.ColumnFilters.GetFilter( columnKey ) );
                }
                else
                {
                    // A new filter goes into whichever collection UseUniqueValueFilterForColumn
                    // selects for the key, and its index in that collection is returned.
                    index = CreateColumnFilterFromClientData( filterData );
                    AddedColumnFilterKeys.Add( columnKey );
                }

                // UpdateColumnFilterConditionFromClientData uses the same column flag to pick the
                // collection, so the index is read against the collection the filter was created
                // in.
                UpdateColumnFilterConditionFromClientData( filterData, index );
            }
        }
        #endregion // OnAction

        #region SaveClientProperties

        /// <summary>
		/// Saves Client properties
		/// </summary>
		protected override void SaveClientProperties()
		{
			// Client-only properties, each under a short name the client script reads: the filter
			// count, filtered flag, alignment, unique-value casing and null text come first.
			WriteClientOnlyProperty("cfc", ColumnFilters.Count);

            WriteClientOnlyProperty("fa", Filtered);

			WriteClientOnlyProperty("fra", Alignment);

            WriteClientOnlyProperty("fuvc", UniqueValueCasing);

            WriteClientOnlyProperty("fnvs", NullValueText);

            // Only sent when filters were added during this request, as a JSON array of the keys.
            if ( null != _addedColumnFilterKeys )
            {
                WriteClientOnlyProperty( "ack", BaseGrid.JavaScriptSerializer.Serialize( AddedColumnFilterKeys ) );
            }
			
			// css classes used for filtering rule dropdowns.
			
			WriteClientOnlyProperty("frdd", ResolveCssClass( FilterRuleDropDownCssClass ,(byte)FilteringCssClasRoles.FILRD) ) ;
			// Each dropdown class is the custom class resolved against its role, so the client
			// gets the same classes the server-rendered dropdowns use.
			WriteClientOnlyProperty("frddsic", ResolveCssClass( FilterRuleDropDownSelectedItemCssClass ,(byte)FilteringCssClasRoles.FILRDS) ) ;
			WriteClientOnlyProperty("frddhic", ResolveCssClass( FilterRuleDropDownHoverItemCssClass ,(byte)FilteringCssClasRoles.FILRDH) ) ;
			WriteClientOnlyProperty("frddic", ResolveCssClass( FilterRuleDropDownItemCssClass ,(byte)FilteringCssClasRoles.FILRDI) ) ;
			WriteClientOnlyProperty("frsic", ResolveCssClass( FilterRowSelectorImageCssClass ,(byte)FilteringCssClasRoles.SCIMG));

			WriteClientOnlyProperty("fae", AnimationEnabled);
			WriteClientOnlyProperty("fat", AnimationType);
			WriteClientOnlyProperty("fad", AnimationDurationMs);

			// used to set the correct date on client
			DateTime minV = DateTime.MinValue;
			// DateTime.MinValue in the tilde layout, "1~1~1~0~0~0~0", the same layout the filter
			// row uses for date values.
			WriteClientOnlyProperty("fdefdate", BaseGrid.JavaScriptSerializer.Serialize(string.Format("{0}~{1}~{2}~{3}~{4}~{5}~{6}", new object[] {minV.Year.ToString(),
				minV.Month.ToString(),
				minV.Day.ToString(),
				minV.Hour.ToString(),
				minV.Minute.ToString(),
				minV.Second.ToString(),
				minV.Millisecond.ToString() })));

			// The row count defaults to the grid's rendered rows; a container grid outside the
			// designer reports its total row count instead.
			int gridRowCount = Grid.Rows.Count;

			// DRILLDOWN, FILTERING - if totalRowCount is not the same as the
			// grid rows, the client side rows aggregate is done incorrectly.

			int totalRowCount = gridRowCount;

			if( Grid is ContainerGrid &&
				( Grid.RunBot == null || Grid.RunBot.DesignMode == false ) )
			{
				totalRowCount = ( (ContainerGrid)Grid ).TotalRowCount;
			}

			// Aggregates - Client filtering.

			WriteClientOnlyProperty( "ftrowcnt", totalRowCount );

            this.WriteClientOnlyProperty("ftrowcnt", totalRowCount);

            // With client rendering the default before- and after-filter images and the default
            // alt text are sent, taken from a fresh setting object.
            if (this.Grid.EnableClientRendering)
            {
                ColumnFilteringSetting defaults = new ColumnFilteringSetting(this.Grid);

                this.WriteClientOnlyProperty("defAftImg", Grid.RunBot.StyleBot.ResolveImageUrl(defaults.AfterFilterAppliedImageUrl));
                this.WriteClientOnlyProperty("defBefImg", Grid.RunBot.StyleBot.ResolveImageUrl(defaults.BeforeFilterAppliedImageUrl));
                this.WriteClientOnlyProperty("defBefAlt", defaults.BeforeFilterAppliedAltText);
            }
            
            // Case sensitivity and filter type are sent for every filter type.
            WriteClientOnlyProperty("fcs", this.CaseSensitive);

            WriteClientOnlyProperty("filType", this.FilterType);

            #region ExcelStyleFilter

            // Everything below only applies to filter types other than RowFilter.
            if (this.FilterType != FilteringType.RowFilter)
            {
                this.WriteClientOnlyProperty("hicon", Grid.RunBot.StyleBot.ResolveImageUrl("igg_FilterDD.gif"));

                this.WriteClientOnlyProperty("okTxt", SR.GetString("WDG_Filtering_OkText"));
                this.WriteClientOnlyProperty("cnTxt", SR.GetString("WDG_Filtering_CancelText"));

                // For each rule enum two parallel lists are built: vals holds the numeric values
                // and curRules their display texts, both separated by ";" and in the same order. A
                // rule set with values 0 and 1 gives vals "0;1" and a curRules string with the two
                // texts in that order.
                string curRules = "";
                string vals = "";

                // Numeric filter rules text
                foreach (NumericFilterRules i in Enum.GetValues(typeof(NumericFilterRules)))
                {
                    // The separator is added before every item except the first, detected by vals
                    // still being empty.
                    if (!string.IsNullOrEmpty(vals))
                    {
                        vals += ";";
                        curRules += ";";
                    }
                    vals += ((int)i).ToString();
                    curRules += GetCultureInvarianteRuleString(typeof(NumericFilterRules), (int)i);
                }
                this.WriteClientOnlyProperty("numRulesTxt", curRules);
                this.WriteClientOnlyProperty("numRulesVals", vals);

                curRules = "";
                vals = "";
                // Text filter rules text
                foreach (TextFilterRules j in Enum.GetValues(typeof(TextFilterRules)))
                {
                    if (!string.IsNullOrEmpty(vals))
                    {
                        vals += ";";
                        curRules += ";";
                    }
                    vals += ((int)j).ToString();
                    curRules += GetCultureInvarianteRuleString(typeof(TextFilterRules), (int)j);
                }
                this.WriteClientOnlyProperty("strRulesTxt", curRules);
                this.WriteClientOnlyProperty("strRulesVals", vals);

                curRules = "";
                vals = "";
                // Date and Time filter rules text
                foreach (DateTimeFilterRules k in Enum.GetValues(typeof(DateTimeFilterRules)))
                {
                    if (!string.IsNullOrEmpty(vals))
                    {
                        vals += ";";
                        curRules += ";";
                    }
                    vals += ((int)k).ToString();
                    curRules += GetCultureInvarianteRuleString(typeof(DateTimeFilterRules), (int)k);
                }
                this.WriteClientOnlyProperty("dateRulesTxt", curRules);
                this.WriteClientOnlyProperty("dateRulesVals", vals);

                curRules = "";
                vals = "";
                // Boolean filter rules text
                foreach (BooleanFilterRules l in Enum.GetValues(typeof(BooleanFilterRules)))
                {
                    // IsNotFalse and IsNotTrue are left out of the boolean list, matching the
                    // boolean rule dropdown.
                    if (l == BooleanFilterRules.IsNotFalse || l == BooleanFilterRules.IsNotTrue)
                    {
                        continue;
                    }
                    if (!string.IsNullOrEmpty(vals))
                    {
                        vals += ";";
                        curRules += ";";
                    }
                    vals += ((int)l).ToString();
                    curRules += GetCultureInvarianteRuleString(typeof(BooleanFilterRules), (int)l);
                }
                this.WriteClientOnlyProperty("boolRulesTxt", curRules);
                this.WriteClientOnlyProperty("boolRulesVals", vals);

                // The unique-value count, checkbox images and alt texts, list classes and the
                // "all" text are only needed for ExcelStyleFilter.
                if (this.FilterType == FilteringType.ExcelStyleFilter)
                {
                    this.WriteClientOnlyProperty("uncfc", this.UniqueValuesColumnFilters.Count);

                    // Checkbox images for the checked, unchecked and partial states are resolved
                    // through a grid checkbox so the checklist looks like other grid checkboxes.
                    Infragistics.Web.UI.Framework.GridCheckBox chbx = new Infragistics.Web.UI.Framework.GridCheckBox(Grid.RunBot);
                    this.WriteClientOnlyProperty("chbxck", chbx.GetRenderImageUrl(CheckBoxState.Checked));
                    this.WriteClientOnlyProperty("chbxuk", chbx.GetRenderImageUrl(CheckBoxState.Unchecked));
                    this.WriteClientOnlyProperty("chbxpl", chbx.GetRenderImageUrl(CheckBoxState.Partial));

                    this.WriteClientOnlyProperty("chbxckAlt", SR.GetString("WDG_Filtering_Selected"));
                    this.WriteClientOnlyProperty("chbxukAlt", SR.GetString("WDG_Filtering_Unselected"));
                    this.WriteClientOnlyProperty("chbxplAlt", SR.GetString("WDG_Filtering_PartiallySelected"));

                    this.WriteClientOnlyProperty("lstCss", this.ResolveCssClass(this.FilterRuleDropDownListCssClass, (byte)FilteringCssClasRoles.FILRDL));
                    this.WriteClientOnlyProperty("lstCssI", this.ResolveCssClass(this.FilterRuleDropDownItemCssClass, (byte)FilteringCssClasRoles.FILCLI));

                    this.WriteClientOnlyProperty("allChck", SR.GetString("WDG_Filtering_AllTxt"));

                    // save unique values for each column in case the client controller is going to render some values
                    Dictionary<string, List<object>> values = null;

                    // Unique values come from the data adapter; a filterable records collection is
                    // first told to ensure its unique values, including unbound columns when the
                    // grid has them.
                    if (this.Grid.GetDataView() != null && this.Grid.GetDataView().DataAdapter != null)
                    {
                        // make sure we have unique-value bookmarks for add the unbound columns
                        if (this.Grid.GetDataView().DataAdapter.Records != null && 
                            this.Grid.GetDataView().DataAdapter.Records is Infragistics.Web.UI.Framework.Data.FilterableRecordsCollection)
                        {
                            ((Infragistics.Web.UI.Framework.Data.FilterableRecordsCollection)this.Grid.GetDataView().DataAdapter.Records).EnsureUniqueDataValues(this.Grid.HasUnboundValues);
                        }

                        values = this.Grid.GetDataView().DataAdapter.UniqueDataValues;
                    }
                    
                    // A PopulateUniqueFilterValues handler replaces the adapter's values; with
                    // custom binding and no handler there is no source for the values, so
                    // rendering throws.
                    if (HasPopulateUniqueFilterValuesHandled)
                    {
                        values = ((PopulateUniqueFilterValuesHandler)Grid.GridEvents[WebDataGrid.
                        EventPopulateUniqueFilterValuesID]).Invoke(Grid);
                    }
                    else if (this.Grid.CustomBinding)
                    {
                        throw new Exception(SR.GetString("WDG_FB_PopulateUniqueFilterValuesNotHandled"));
                    }

                    // Get unique values for the data columns
                    JsTypeResolver tr = new JsTypeResolver();
                    // Without values no per-column lists are sent.
                    if (values != null)
                    {
                        EditorProviderCollection providers;
                        // A container grid uses the editor providers of its main grid.
                        if (Grid is ContainerGrid)
                        {
                            providers = ((ContainerGrid)Grid).MainGrid.EditorProviders;
                        }
                        else
                        {
                            providers = Grid.EditorProviders;
                        }

                        // Each field's values are sent as "vals_" plus the field key; fields with
                        // byte-array data are skipped.
                        for (int i = 0; i < this.Grid.Fields.Count; i++)
                        {
                            EditorProviderBase editorProv = null;
                            ControlDataField field = this.Grid.Fields[i];

                            // For fields of byte[] it is not possible to do a fltering because we cannot create a ComparableObject from them.
                            if (field.Type.FullName.Contains("System.byte[]") || field.Type.FullName.Contains("System.Byte[]"))
                            {
                                continue;
                            }

                            string itemType = tr.ResolveTypeId(field.Type);
                            string key = field.Key;
                            string columnKey = field.Key;

                            // Fields without settings get a fresh default setting bound to the
                            // grid.
                            ColumnFilteringSetting cds = this.ColumnSettings.GetFilterSettings(key);
                            if (cds == null)
                                cds = new ColumnFilteringSetting(this.Grid);

                            // Template fields are never offered unique values.
                            if (this.Grid.Fields[i] is TemplateDataField)
                            {
                                cds.Enabled = false;
                            }

                            if (cds.Enabled)
                            {
                                //used by the client controller to get the data for the uniqu values filtering box
                                if (field.GetType() == typeof(BoundDataField))
                                {
                                    columnKey = ((BoundDataField)field).DataFieldName;
                                }
                                else if (field.GetType() == typeof(AutoGeneratedDataField))
                                {
                                    columnKey = ((AutoGeneratedDataField)field).DataFieldName;
                                }
                                else if (field.GetType() == typeof(BoundCheckBoxField))
                                {
                                    columnKey = ((BoundCheckBoxField)field).DataFieldName;
                                }

                                if (values.ContainsKey(columnKey))
                                {
                                    List<object> columnValues = values[columnKey];

                                    // The value list is sorted in place before dates are
                                    // converted, so sorting compares the original values.
                                    columnValues.Sort();
                                    // For date columns null and DBNull become empty strings and
                                    // DateTime values use the tilde layout; values of any other
                                    // type are not carried into the new list.
                                    if (itemType == "date")
                                    {
                                        List<object> dtValues = new List<object>(columnValues.Count);

                                        for (int j = 0; j < columnValues.Count; j++)
                                        {
                                            if (columnValues[j] == DBNull.Value || columnValues[j] == null)
                                            {
                                                dtValues.Add(string.Empty);
                                            }
                                            else if (columnValues[j] is DateTime)
                                            {
                                                DateTime dt = (DateTime)columnValues[j];
                                                dtValues.Add(string.Format("{0}~{1}~{2}~{3}~{4}~{5}~{6}", new object[] {dt.Year.ToString(),
                                                            dt.Month.ToString(),
                                                            dt.Day.ToString(),
                                                            dt.Hour.ToString(),
                                                            dt.Minute.ToString(),
                                                            dt.Second.ToString(),
                                                            dt.Millisecond.ToString() }));
                                            }
                                        }

                                        columnValues = dtValues;
                                    }

                                    // A column with an editor that can render its type also gets
                                    // "vals_txt_" plus the key, a list of display texts parallel
                                    // to the values.
                                    if (!string.IsNullOrEmpty(cds.EditorID))
                                    {
                                        if ((editorProv = providers[cds.EditorID]) != null)
                                        {
                                            List<string> textValues = new List<string>();
                                            ISupportEmbeddableEditors editor = editorProv as ISupportEmbeddableEditors;

                                            if (editor.CanRenderType(field.Type))
                                            {
                                                for (int k = 0; k < columnValues.Count; k++)
                                                {
                                                    textValues.Add(editor.RenderValue(columnValues[k]));
                                                }

                                                this.WriteClientOnlyProperty("vals_txt_" + key, textValues);
                                            }
                                        }
                                    }

                                    // The values are written for every enabled column that has an
                                    // entry in the value dictionary.
                                    this.WriteClientOnlyProperty("vals_" + key, columnValues);
                                }
                            }
                        }
                    }
                }
            }
            #endregion // ExcelStyleFilter

			// Base properties are written after this behavior's own properties.
			base.SaveClientProperties();
		}
		#endregion // SaveClientProperties

		#region SaveClientObjects
		/// <summary>
		/// Saves client objects
		/// </summary>
		protected override void SaveClientObjects(System.Collections.ArrayList propertyObjectList)
		{
			// Objects are appended in a fixed order: the base objects, each visible filter, then
			// for ExcelStyleFilter each unique-value filter, and for any type other than RowFilter
			// the two header buttons. LoadClientObjects walks the returned array in the same
			// order.
			base.SaveClientObjects(propertyObjectList);

            JsTypeResolver tr = new JsTypeResolver();

            foreach (ColumnFilter columnFilter in this.ColumnFilters)
            {
                // A filter without a type gets one resolved from its column before being sent; a
                // filter whose key matches no field is sent without one.
                if (string.IsNullOrEmpty(columnFilter.ColumnType))
                {
                    ControlDataField fld = Grid.Fields.FromKey(columnFilter.ColumnKey);

                    if (fld != null)
                    {
                        string colType = tr.ResolveTypeId(fld.Type);
                        columnFilter.ColumnType = colType;
                    }
                }

                propertyObjectList.Add(columnFilter);
            }

            #region ExceStyleFilter

            // The header buttons are sent for every type other than RowFilter, the unique-value
            // filters only for ExcelStyleFilter.
            if (this.FilterType != FilteringType.RowFilter)
            {
                if (this.FilterType == FilteringType.ExcelStyleFilter)
                {
                    foreach (ColumnFilter columnFilter in this.UniqueValuesColumnFilters)
                    {
                        if (string.IsNullOrEmpty(columnFilter.ColumnType))
                        {
                            ControlDataField fld = Grid.Fields.FromKey(columnFilter.ColumnKey);

                            if (fld != null)
                            {
                                string colType = tr.ResolveTypeId(fld.Type);
                                columnFilter.ColumnType = colType;
                            }
                        }

                        propertyObjectList.Add(columnFilter);
                    }
                }

                propertyObjectList.Add(this.FilterHeaderButton);
                propertyObjectList.Add(this.FilteredHeaderButton);
            }
            #endregion ExceStyleFilter
		}
		#endregion // SaveClientObjects

		#region LoadClientObjectsTransactionList
		/// <summary>
		/// Registers client transaction object participants
		/// </summary>
		protected override void LoadClientObjectsTransactionList()
		{
			// Each filter takes part in the client transaction list; unique-value filters only do
			// so for ExcelStyleFilter, mirroring what SaveClientObjects sends.
			base.LoadClientObjectsTransactionList();

			foreach ( ColumnFilter f in ColumnFilters )
				( f as IClientState ).LoadTransationList( false );

            if (this.FilterType == FilteringType.ExcelStyleFilter)
            {
                foreach (ColumnFilter f in this.UniqueValuesColumnFilters)
                    (f as IClientState).LoadTransationList(false);
            }
		}
		#endregion // LoadClientObjectsTransactionList

		#region LoadClientObjects
		/// <summary>
		/// Loads client objects
		/// </summary>
		/// <returns></returns>
		protected override int LoadClientObjects(object[] objects)
		{
			// Walks the client array in the order SaveClientObjects wrote it. Example: base
			// objects ending at index 3, two visible filters and one unique filter under
			// ExcelStyleFilter load from indexes 3, 4 and 5, skip the two buttons at 6 and 7, and
			// return 8.
			int objIndex = base.LoadClientObjects(objects);

			for (int i = 0; i < this.ColumnFilters.Count; i++)
			{
				// Entries past the end of the array are skipped, leaving that filter unchanged.
				if (objIndex + i < objects.Length)
					(ColumnFilters[i] as IClientState).LoadClientState(objects[objIndex + i] as object[]);
			}
			// The index advances by the server-side filter count, which assumes the client array
			// holds one entry per filter that exists on the server.
			objIndex += ColumnFilters.Count;
			
			if (FilterType != FilteringType.RowFilter)
			{
                if (FilterType == FilteringType.ExcelStyleFilter)
                {
                    for (int i = 0; i < this.UniqueValuesColumnFilters.Count; i++)
                    {
                        if (objIndex + i < objects.Length)
                            (this.UniqueValuesColumnFilters[i] as IClientState).LoadClientState(objects[objIndex + i] as object[]);
                    }
                    objIndex += this.UniqueValuesColumnFilters.Count;
                }

                // The two header-button entries are skipped; their client state is not loaded
                // here.
                objIndex += 2;
            }

			return objIndex;
		}
		#endregion // LoadClientObjects
 
		#region LoadClientCollections
		/// <summary>
		/// Loads client collections
		/// </summary>
		/// <param name="data"></param>
		protected override void LoadClientCollections(object[] data)
		{
			// All filters are loaded from other ways

			Dictionary<string, object> columnFiltersData = data[0] as Dictionary<string, object>;

			// The first collection is a dictionary of client setting data keyed by column key;
			// filters themselves come in through LoadClientObjects.
			foreach (KeyValuePair<string, object> item in columnFiltersData)
			{
				ColumnFilteringSetting setting = ColumnSettings[item.Key];

				// A column without a setting gets a new one with that key, added to ColumnSettings
				// before its client properties are loaded.
				if (setting == null)
				{
					setting = new ColumnFilteringSetting();
					setting.ColumnKey = item.Key;
					ColumnSettings.Add(setting);
				}

                    if (setting != null)
                        (setting as IClientState).LoadClientProperties(item.Value as object[]);
			}
		}
		#endregion // LoadClientCollections

		#region RegisterScripts
        /// <summary>
        /// Registers client scripts
        /// </summary>
		protected override void RegisterScripts(List<System.Web.UI.ScriptReference> scriptReferences)
		{
			// Adds the shared animation and dropdown scripts and the grid's filtering script after
			// the base scripts.
			base.RegisterScripts(scriptReferences);

            scriptReferences.Add(ControlRunBot.ResolveScriptReference("Infragistics.Web.UI.SharedScripts",
                                                                      "Infragistics.Web.UI.SharedScripts_obf",
                                                                      "igAnimation.js"));

			scriptReferences.Add(ControlRunBot.ResolveScriptReference("Infragistics.Web.UI.SharedScripts",
																	  "Infragistics.Web.UI.SharedScripts_obf",
																	  "igDropDown.js"));

			scriptReferences.Add(ControlRunBot.ResolveScriptReference("Infragistics.Web.UI.GridControls.WebDataGrid.js",
																	  "Infragistics.Web.UI.GridControls.WebDataGrid.js_obf",
																	  "igWebDataGridFiltering.js"));
		}
		#endregion // RegisterScripts

		#region View State

		#region SaveViewState
		/// <summary>
		/// Saves ViewState object.
		/// </summary>
		protected override object SaveViewState()
		{
			// Seven slots read back by position in LoadViewState: 0 base state, 1 visible filters,
			// 2 FilterExpression, 3 unique-value filters or null when that collection was never
			// created, 4 the useUniqueValueFilter map, 5 FilterType, 6 Visibility. Adding or
			// reordering a slot has to be mirrored there.
			return new ArrayList { base.SaveViewState(), 
				((IStateManager)ColumnFilters).SaveViewState(), 
				FilterExpression,
					(this._uniqueValuesColumnFilters == null) ? null : ((IStateManager)UniqueValuesColumnFilters).SaveViewState(),
					this.useUniqueValueFilter,
					this.FilterType,
                    this.Visibility
			};
		}
		#endregion // SaveViewState

		#region LoadViewState
		/// <summary>
		/// Loads view state object.
		/// </summary>
		/// <param name="savedState"></param>
		protected override void LoadViewState(object savedState)
		{
			ArrayList pageState = (ArrayList)savedState;

			base.LoadViewState(pageState[0]);

			// Filters are cleared before loading so those added during initialization are not kept
			// next to the restored ones.
			ColumnFilters.Clear();
			((IStateManager)ColumnFilters).LoadViewState(pageState[1]);
			// Restoring the expression lets data binding reapply the previous filter without
			// rebuilding it.
			FilterExpression = (string)pageState[2];

			// The unique-value collection is only replaced when it was saved, so an absent
			// collection stays untouched.
			if (pageState[3] != null)
			{
				UniqueValuesColumnFilters.Clear();
				((IStateManager)UniqueValuesColumnFilters).LoadViewState(pageState[3]);
			}

            // Hidden filters used for ExcelStyleFilter
            if (pageState[4] != null)
            {
                // The saved map replaces the current one; a value of another type would leave the
                // field null.
                this.useUniqueValueFilter = pageState[4] as Dictionary<string, bool>;
            }

			// restore the filter type
			if ( pageState[5] != null )
			{
				// Goes through the FilterType setter, which rebinds and rebuilds the expression if
				// the type differs from the current value; _viewSateLoaded is still false here, so
				// on a postback it does not clear the filters just restored.
				this.FilterType = (FilteringType)pageState[5];
			}

            // restore the previous visibility
            if (pageState[6] != null)
            {
                this.Visibility = (FilteringVisibility)pageState[6];
            }

            // From now on FilterType changes on postbacks clear the collections the old mode
            // owned.
            this._viewSateLoaded = true;
		}
		#endregion // LoadViewState

		#endregion // View State

		#region Methods

        #region ApplyFilter
        /// <summary>
        /// Applies the current column filters to the grid and rebinds it.
        /// </summary>
        public void ApplyFilter()
        {
            // A handler that cancels DataFiltering stops the whole operation: no rebuild, no
            // rebind, no DataFiltered.
            if (!this.OnDataFiltering())
            {
                // With data view state or templated columns the data source is invalidated so the
                // rebind fetches fresh data.
                if (this.Grid.EnableDataViewState || this.Grid.HasTemplatedColumn)
                {
                    this.Grid.InvalidateDataSource();
                }

                // Captured before the rebuild so that removing the last filter still counts as a
                // change in the visible rows.
                bool hadFilterExpression = !string.IsNullOrEmpty(this.FilterExpression);

                // Rebuilds FilterExpression before DataBind, because BehaviorEvents_DataBinding
                // copies it onto the data view during the bind.
                this.InternalApplyFilter();

                // The grid is reset and told to clear its records so the bind starts from an empty
                // record set.
                this.Grid.ResetToDefault();
                this.Grid.RequireRecordsClear = true;
                this.Grid.DataBind();

                // After binding the applied expression is remembered and the grid is marked
                // filtered.
                this.OldFilterExpression = this.FilterExpression;
                this.FilteredStatus = true;

                // Example: going from "Price > 5" to no filters gives an empty expression while
                // hadFilterExpression is true, so selection is still cleared below.
                this.OnDataFiltered();

                // the visible rows changed, so the selection is no longer valid
                if (!string.IsNullOrEmpty(this.FilterExpression) || hadFilterExpression)
                {
                    this.ClearSelection();
                }
            }
        }
        #endregion // ApplyFilter

        #region !! Synchronize row Selection styles with filtering rows
        /// <summary>
        /// Clears selected cells and rows collections in the selection behavior instances.
        /// </summary>
        protected void ClearSelection()
        {
            // Each selection behavior loses its selected cells and rows, since selections may
            // refer to rows the filter has hidden.
            foreach (IGridBehavior behavior in Grid.Behaviors)
            {
                if (behavior is ISelectionBehavior)
                {
                    ((ISelectionBehavior)behavior).SelectedCells.Clear();
                    ((ISelectionBehavior)behavior).SelectedRows.Clear();
                }
            }
        }

        #endregion !! Synchronize row Selection styles with filtering rows
        #region CreateColumnFilterFromClientData

        /// <summary>
        /// Creates column filter and puts it in one of two column filter collections. One is for the filters that are displayed 
        /// in filtering row, the other is only with filters for Excel-Style filter.
        /// </summary>
        /// <param name="filterData">Parameter created from client, represents column filter.</param>
        private int CreateColumnFilterFromClientData(Dictionary<string, object> filterData)
        {
            // Reads "_columnKey" and "_columnType" from the client data; the type decides which
            // condition node UpdateColumnFilterConditionFromClientData builds.
            string columnKey = filterData["_columnKey"] as string;
            ColumnFilter filter = new ColumnFilter(Grid, columnKey);
            filter.ColumnType = filterData["_columnType"] as string;

            // Columns flagged for unique values get the filter in the hidden collection, all
            // others in the visible one; the returned index is relative to the chosen collection.
            if (this.UseUniqueValueFilterForColumn(columnKey))
            {
                this.UniqueValuesColumnFilters.Add(filter);
                return this.UniqueValuesColumnFilters.IndexOf(filter);
            }
            else
            {
                this.ColumnFilters.Add(filter);
                return this.ColumnFilters.IndexOf(filter);
            }
        }
        #endregion //CreateColumnFilterFromClientData
        #region UseUniqueValueFilterForColumn

        /// <summary>
        /// A missing map, a missing key or a false flag all count as no unique-value filtering for
        /// the column.
        /// </summary>
        private bool UseUniqueValueFilterForColumn(string columnKey)
        {
            return this.useUniqueValueFilter != null 
                    && this.useUniqueValueFilter.ContainsKey(columnKey)
                    && this.useUniqueValueFilter[columnKey];
        }
        #endregion //UseUniqueValueFilterForColumn
        #region UpdateColumnFilterConditionFromClientData
        /// <summary>
        /// Builds a condition node from the "_condition" dictionary, with its "_rule" and "_value"
        /// entries, and stores it on the filter at the given index in the collection selected by
        /// the column's flag.
        /// </summary>
        private void UpdateColumnFilterConditionFromClientData(Dictionary<string, object> filterData, int columnFilterIndex)
        {
            // create column filter condition
            Dictionary<string, object> conditionData = filterData["_condition"] as Dictionary<string, object>;
            FilteringNode filter = null;
            bool useUniqueValueFilter = this.UseUniqueValueFilterForColumn(filterData["_columnKey"] as string);
            
            // The filter's ColumnType, set when the filter was created, picks the node class; a
            // type other than "number", "date", "boolean" or "string" leaves the condition null.
            string columnType = useUniqueValueFilter ? this.UniqueValuesColumnFilters[columnFilterIndex].ColumnType : this.ColumnFilters[columnFilterIndex].ColumnType;
            switch (columnType)
            {
                case "number":
                    filter = new RuleNumberNode();
                    ((RuleNumberNode)filter).Rule = (NumericFilterRules)conditionData["_rule"];
                    // An empty operand leaves the node's default value in place.
                    if (!string.IsNullOrEmpty(conditionData["_value"].ToString()))
                    {
                        // Row-filter input is parsed in the current culture, so "1,5" under a
                        // culture with a decimal comma gives 1.5, while unique values come in
                        // invariant format.
                        if (!useUniqueValueFilter)
                        {
                            ((RuleNumberNode)filter).Value = double.Parse(conditionData["_value"].ToString(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat);
                        }
                        else
                        {
                            // if this is a unique value filter (from Excel-Style filter) then the value is in invariant culture
                            ((RuleNumberNode)filter).Value = double.Parse(conditionData["_value"].ToString(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                        }
                    }
                    break;
                // Date operands are converted from the client's date string by the grid; an empty
                // operand leaves the node's default date.
                case "date":
                    filter = new RuleDateNode();
                    ((RuleDateNode)filter).Rule = (DateTimeFilterRules)conditionData["_rule"];
                    if (!string.IsNullOrEmpty(conditionData["_value"].ToString()))
                    {
                        ((RuleDateNode)filter).Value = this.Grid.ConvertClientStringToServerDate(conditionData["_value"].ToString());
                    }
                    break;
                // Boolean conditions carry only a rule, no operand.
                case "boolean":
                    filter = new RuleBoolNode();
                    ((RuleBoolNode)filter).Rule = (BooleanFilterRules)conditionData["_rule"];
                    break;
                // Text conditions take the rule and the operand text together.
                case "string":
                    filter = new RuleTextNode((TextFilterRules)conditionData["_rule"], (string)conditionData["_value"]);
                    break;
            }
            // The node replaces any previous condition of the filter.
            if (useUniqueValueFilter)
            {
                this.UniqueValuesColumnFilters[columnFilterIndex].Condition = filter;
            }
            else
            {
                this.ColumnFilters[columnFilterIndex].Condition = filter;
            }
        }
        #endregion // UpdateColumnFilterConditionFromClientData

        #region InternalApplyFilter

        /// <summary>
        /// Applies the current ColumnFilters set to the bound data structure.
        /// </summary>
        /// <remarks></remarks>
        private void InternalApplyFilter()
        {
            
            // Reconstruct filter expression based on filters state.
            FilterExpression = string.Empty;

            // Conditions are joined with " AND " unless the filter is case-insensitive and the
            // adapter is queryable without needing a filterable collection, in which case " && "
            // is used. Two conditions c1 and c2 therefore give "c1 AND c2" or "c1 && c2".
            string andOperand = " AND ";

            if (!this.CaseSensitive && !this.Grid.GetDataView().DataAdapter.RequireFilterableCollection &&
                this.Grid.GetDataView().DataAdapter is Infragistics.Web.UI.Framework.Data.IQueryableDataSourceAdapter)
            {
                andOperand = " && ";
            }

            // For each column filter
            for (int i = 0; i < this.ColumnFilters.Count; i++)
            {
                // Visible filters come first. Under ExcelStyleFilter a column flagged for unique
                // values is skipped here, so only its unique-value filters count.
                string columnKey = this.ColumnFilters[i].ColumnKey;

                bool useUniqueValueFilter = false;
                if (this.FilterType == FilteringType.ExcelStyleFilter)
                {
                    useUniqueValueFilter = this.UseUniqueValueFilterForColumn(columnKey);
                }

                // FindColumn may return null for an unknown key; such a filter is still applied,
                // because only template and group fields are excluded.
                ControlDataField field = Grid.FindColumn(columnKey);

                // A filter counts when its column has no settings or its settings are enabled;
                // disabled columns contribute nothing.
                if (!useUniqueValueFilter 
                    && (this.ColumnSettings.GetFilterSettings(columnKey) == null
                        || this.ColumnSettings.GetFilterSettings(columnKey) != null 
                        && this.ColumnSettings.GetFilterSettings(columnKey).Enabled))
                {
                    // Template and GroupFields cannot be filtered
                    if (!(field is TemplateDataField || field is GroupField))
                    {
                        // Get the expression of this filter
                        string cntStr = this.ColumnFilters[i].GetDatabaseCondition();

                        // Apply it if it's valid
                        if (cntStr.Length > 0)
                        {
                            // Append the separator
                            if (this.FilterExpression.Length > 0)
                            {
                                this.FilterExpression += andOperand;
                            }

                            // Apply
                            this.FilterExpression += cntStr;
                        }
                    }
                }
            }

            // Apply the unique value filters if there are any
            if (this.FilterType == FilteringType.ExcelStyleFilter)
            {
                // For each column filter
                for (int i = 0; i < this.UniqueValuesColumnFilters.Count; i++)
                {
                    // Unique-value filters are appended after the visible ones, only under
                    // ExcelStyleFilter and only for flagged columns; several filters on one column
                    // are each joined with the same operator.
                    string columnKey = this.UniqueValuesColumnFilters[i].ColumnKey;
                    bool useUniqueValueFilter = this.UseUniqueValueFilterForColumn(columnKey);
                    ControlDataField field = Grid.FindColumn(columnKey);

                    if (useUniqueValueFilter
                        && (this.ColumnSettings.GetFilterSettings(columnKey) == null
                        || this.ColumnSettings.GetFilterSettings(columnKey) != null
                        && this.ColumnSettings.GetFilterSettings(columnKey).Enabled))
                    {
                        // Template and GroupFields cannot be filtered
                        if (!(field is TemplateDataField || field is GroupField))
                        {
                            // Get the expression of this filter
                            string cntStr = this.UniqueValuesColumnFilters[i].GetDatabaseCondition();

                            // Apply it if it's valid
                            if (cntStr.Length > 0)
                            {
                                // Append the separator
                                if (this.FilterExpression.Length > 0)
                                {
                                    this.FilterExpression += andOperand;
                                }

                                // Apply
                                this.FilterExpression += cntStr;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Used in the designer, where columns may not resolve a type: the stored column type wins,
        /// otherwise the condition's node class decides.
        /// </summary>
        private string GetDesignColumnType(ColumnFilter cf)
        {
            if (!string.IsNullOrEmpty(cf.ColumnType))
                return cf.ColumnType;

            Type t = cf.Condition.GetType();

            if (t == typeof(RuleNumberNode))
                return "number";
            else if (t == typeof(RuleDateNode))
                return "date";
            else if (t == typeof(RuleBoolNode))
                return "boolean";
            else if (t == typeof(RuleTextNode))
                return "string";

            // Any other node class gives an empty type, which matches no case of the type switch
            // in PreRender.
            return "";
        }
        #endregion //InternalApplyFilter

        #endregion // Methods

        #region XSL filter render functions
		/// <summary>
		/// Writes the Fields's templates used by the filtering row. 
		/// </summary>
        private void CreateRecordTemplates(XmlTextWriter writer)
        {
			// A hidden filter row still gets its templates, with the hiding style appended after
			// the record's own style.
			string style = "";

			//when the visibility is set to hidden apply invisible and non-displayable styles to filter row
			if (this.Visibility == FilteringVisibility.Hidden) {
				style = "display: none; visibility: hidden";
			}

            // This xslt will be used if the filtering is enabled and the filtering
            // row is aligned on the top.
            this.CreateFilterTopRowXslTemplate(writer, style);

            // This xslt will be used if the filtering is enabled and the filtering
            // row is aligned on the bottom.
            this.CreateFilterBottomRowXslTemplate(writer, style);
            
        }
        /// <summary>
        /// Writes the Record template for mode FilterTop. It only outputs a row for records with
        /// rowType filterRow, emits the row selector cells through the grid hook, then applies the
        /// FilterButtonLeft Items template.
        /// </summary>
        private void CreateFilterTopRowXslTemplate(XmlTextWriter writer, string style)
        {
            writer.WriteStartElement("template", "http://www.w3.org/1999/XSL/Transform");
            writer.WriteAttributeString("match", "Record");
            writer.WriteAttributeString("mode", "FilterTop");

            // The grid hook writes its own content at the start of the template, before the row
            // test.
            Grid.BehaviorEvents.OnBeforeAuxiliaryRecordXslRender(writer);


            writer.WriteStartElement("if", "http://www.w3.org/1999/XSL/Transform");
            writer.WriteAttributeString("test", "@rowType = 'filterRow'");

            // Class and style are attribute value templates read from the record at transform
            // time, plus the hiding style when Visibility is Hidden.
            writer.WriteRaw(string.Format("<tr {0}  class=\"{1}\" style=\"{2}\" >", this.Grid.RunBot.GetXAttributeString(new string[] { "mkr", "filterRow" }), "{@class}", "{@style}" + style));

            // The grid hook writes the selector cells using the resolved selector and
            // selector-image classes.
            Grid.BehaviorEvents.OnBeforeRecordItemsXslRender(writer, ResolveCssClass(FilterRowSelectorCssClass, (byte)FilteringCssClasRoles.FILRWC), ResolveCssClass(null, (byte)FilteringCssClasRoles.FIROW));

            writer.WriteStartElement("apply-templates", "http://www.w3.org/1999/XSL/Transform");
            writer.WriteAttributeString("select", "Items");
            writer.WriteAttributeString("mode", "FilterButtonLeft");
            writer.WriteEndElement();


            writer.WriteRaw("</tr>");
            writer.WriteEndElement();

            writer.WriteEndElement();
        }

        /// <summary>
        /// Same template as the top row except for mode FilterBottom, the mode
        /// RenderFilterRowBottomXsl calls.
        /// </summary>
        private void CreateFilterBottomRowXslTemplate(XmlTextWriter writer, string style)
        {
            writer.WriteStartElement("template", "http://www.w3.org/1999/XSL/Transform");
            writer.WriteAttributeString("match", "Record");
            writer.WriteAttributeString("mode", "FilterBottom");

            Grid.BehaviorEvents.OnBeforeAuxiliaryRecordXslRender(writer);

            writer.WriteStartElement("if", "http://www.w3.org/1999/XSL/Transform");
            writer.WriteAttributeString("test", "@rowType = 'filterRow'");

            writer.WriteRaw(string.Format("<tr {0}  class=\"{1}\" style=\"{2}\" >", this.Grid.RunBot.GetXAttributeString(new string[] { "mkr", "filterRow" }), "{@class}", "{@style}" + style));

            Grid.BehaviorEvents.OnBeforeRecordItemsXslRender(writer, ResolveCssClass(FilterRowSelectorCssClass, (byte)FilteringCssClasRoles.FILRWC), ResolveCssClass(null, (byte)FilteringCssClasRoles.FIROW));

            writer.WriteStartElement("apply-templates", "http://www.w3.org/1999/XSL/Transform");
            writer.WriteAttributeString("select", "Items");
            writer.WriteAttributeString("mode", "FilterButtonLeft");
            writer.WriteEndElement();


            writer.WriteRaw("</tr>");
            writer.WriteEndElement();

            writer.WriteEndElement();
        }


        /// <summary>
        /// Xslt helper function. Creates the filter tab marker and button templates
        /// </summary>
        private void CreateItemsTemplates(XmlTextWriter writer)
        {
            // Writes the Items template for mode FilterButtonLeft; unless a handler cancels, it
            // applies the Item template in the same mode to each Item child.
            writer.WriteStartElement("template", "http://www.w3.org/1999/XSL/Transform");
            writer.WriteAttributeString("match", "Items");
            writer.WriteAttributeString("mode", "FilterButtonLeft");

            if (!this.OnBeforeFilterItemApplyTemplate(writer))
            {
                writer.WriteStartElement("apply-templates", "http://www.w3.org/1999/XSL/Transform");
                writer.WriteAttributeString("select", "Item");
                writer.WriteAttributeString("mode", "FilterButtonLeft");
                writer.WriteEndElement();

            }
            writer.WriteEndElement();
        }
        /// <summary>
        /// Xslt helper function. Creates the filter tab marker and button templates
        /// </summary>
        private void CreateItemTemplates(XmlTextWriter writer)
        {
            // Writes the Item template for mode FilterButtonLeft, whose body is the cell markup
            // from CreateFilterItemXml.
            writer.WriteStartElement("template", "http://www.w3.org/1999/XSL/Transform");
            writer.WriteAttributeString("match", "Item");
            writer.WriteAttributeString("mode", "FilterButtonLeft");
            this.CreateFilterItemXml(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Emits a cell per item. An enabled item gets a no-wrap cell holding a button with the
        /// pre-rendered icon followed by the filter value or the item's own content; a disabled
        /// item gets an empty cell with the disabled class added.
        /// </summary>
        private void CreateFilterItemXml(XmlTextWriter writer)
        {

            string cssClass = ResolveCssClass(FilterButtonCssClass, (byte)FilteringCssClasRoles.FILB);

            writer.WriteStartElement("choose", "http://www.w3.org/1999/XSL/Transform");

            writer.WriteStartElement("when", "http://www.w3.org/1999/XSL/Transform");
            // Compares against the literal "False" that PreRender writes via bool.ToString().
            writer.WriteAttributeString("test", "@filterEnabled!='False'");

            // we don't want the header of this column to wrap!
            writer.WriteRaw(string.Format("<td style=\"overflow:hidden; white-space: nowrap; \" >"));

            // Copy the style attribute because of IE is scaling the filter icon in case of multiple headings
            writer.WriteStartElement("if", "http://www.w3.org/1999/XSL/Transform");
            // The item's class, style and id are copied onto the cell when present; the id is
            // written as the grid's x-attribute name, carrying the "val" data PreRender stored.
            writer.WriteAttributeString("test", "@class");
            writer.WriteStartElement("attribute", "http://www.w3.org/1999/XSL/Transform");
            writer.WriteAttributeString("name", "class");
            writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
            writer.WriteAttributeString("select", "@class");
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteStartElement("if", "http://www.w3.org/1999/XSL/Transform");
            writer.WriteAttributeString("test", "@style");
            writer.WriteStartElement("attribute", "http://www.w3.org/1999/XSL/Transform");
            writer.WriteAttributeString("name", "style");
            writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
            writer.WriteAttributeString("select", "@style");
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteStartElement("if", "http://www.w3.org/1999/XSL/Transform");
            writer.WriteAttributeString("test", "@id");
            writer.WriteStartElement("attribute", "http://www.w3.org/1999/XSL/Transform");
            writer.WriteAttributeString("name", Grid.RunBot.XAttribute);
            writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
            writer.WriteAttributeString("select", "@id");
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();

            // The button's class comes from FilterButtonCssClass resolved with the FILB role;
            // title and icon are added from the item's attributes.
            writer.WriteRaw(string.Format("<button type=\"button\" class=\"{0}\" >", cssClass));

            writer.WriteStartElement("if", "http://www.w3.org/1999/XSL/Transform");
            writer.WriteAttributeString("test", "@filterBtnTitle");
            writer.WriteStartElement("attribute", "http://www.w3.org/1999/XSL/Transform");
            writer.WriteAttributeString("name", "title");
            writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
            writer.WriteAttributeString("select", "@filterBtnTitle");
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();

            // filterBtn holds ready-made HTML, so it is output with escaping disabled.
            writer.WriteStartElement("if", "http://www.w3.org/1999/XSL/Transform");
            writer.WriteAttributeString("test", "@filterBtn");
            writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
            writer.WriteAttributeString("select", "@filterBtn");
            writer.WriteAttributeString("disable-output-escaping", "yes");
            writer.WriteEndElement();
            writer.WriteEndElement();



            writer.WriteRaw(string.Format("</button>"));

            //Render the submenu in a new span element to make it work in all browsers.
            writer.WriteRaw(string.Format("<span style=\"DISPLAY: inline; WHITE-SPACE: nowrap\">"));

            // For user agents reporting IsIE an xsl:choose shows either the filter value or the
            // item content; for others an xsl:if shows the value, and the item content is written
            // after it in every case.
            if (!ControlRunBot.UserAgent.IsIE)
            {
                writer.WriteStartElement("if", "http://www.w3.org/1999/XSL/Transform");
            }
            else
            {
                writer.WriteStartElement("choose", "http://www.w3.org/1999/XSL/Transform");
                writer.WriteStartElement("when", "http://www.w3.org/1999/XSL/Transform");
            }

            writer.WriteAttributeString("test", "@filterValue");
            writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
            writer.WriteAttributeString("select", "@filterValue");
            writer.WriteEndElement();

            // Closes the xsl:if, or the xsl:when on the IsIE path.
            writer.WriteEndElement();
            if (ControlRunBot.UserAgent.IsIE)
            {
                writer.WriteStartElement("otherwise", "http://www.w3.org/1999/XSL/Transform");
            }

            // On the IsIE path this sits inside xsl:otherwise; on the others it always runs.
            this.CreateRegularGirdItem(writer);

            // Closes the xsl:otherwise and the xsl:choose opened on the IsIE path.
            if (ControlRunBot.UserAgent.IsIE)
            {
                writer.WriteEndElement();
                writer.WriteEndElement();
            }

            writer.WriteRaw(string.Format("</span>"));

            // we don't want the header of this column to wrap!
            writer.WriteRaw("</td>");

            writer.WriteEndElement();
            writer.WriteStartElement("otherwise", "http://www.w3.org/1999/XSL/Transform");

            // The disabled cell only carries its class and no content.
            writer.WriteRaw("<td>");
            //apply the fitering column disabled css class on the device.

            //Conditions.
            writer.WriteStartElement("if", "http://www.w3.org/1999/XSL/Transform");
            // The disabled class is appended to an existing class with a space, or used alone when
            // the item has none.
            writer.WriteAttributeString("test", "@filterDisabledCSS");
            writer.WriteStartElement("attribute", "http://www.w3.org/1999/XSL/Transform");
            writer.WriteAttributeString("name", "class");
            writer.WriteStartElement("choose", "http://www.w3.org/1999/XSL/Transform");
            writer.WriteStartElement("when", "http://www.w3.org/1999/XSL/Transform");
            writer.WriteAttributeString("test", "@class");
            writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
            writer.WriteAttributeString("select", "concat(@class, ' ', @filterDisabledCSS)");
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteStartElement("otherwise", "http://www.w3.org/1999/XSL/Transform");
            writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");
            writer.WriteAttributeString("select", "@filterDisabledCSS");
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteEndElement();
            writer.WriteRaw("</td>");
            writer.WriteEndElement();

            writer.WriteEndElement();
        }
        /// <summary>
        /// Creates the default Grid HTML layout
        /// </summary>
        private void CreateRegularGirdItem(XmlTextWriter writer)
        {
            // Outputs the item's text value with escaping disabled, so HTML stored as cell content
            // is rendered as markup.
            writer.WriteStartElement("value-of", "http://www.w3.org/1999/XSL/Transform");

            writer.WriteAttributeString("select", ".");
            writer.WriteAttributeString("disable-output-escaping", "yes");

            writer.WriteEndElement();
        }
        #endregion // XSL filter render functions

        #region Helper function

        /// <summary>
        /// Looks up "LS_FilterRule_" plus the enum member name and falls back to the bare name when
        /// the resource is empty or missing.
        /// </summary>
        private string GetCultureInvarianteRuleString(Type type, int rule)
        {
            string txt = SR.GetString("LS_FilterRule_" + Enum.GetName(type, rule));
            if (string.IsNullOrEmpty(txt))
            {
                txt = Enum.GetName(type, rule);
            }
            return txt;
        }
        /// <summary>
        /// Same lookup for a name given directly, used for the "Indeterminate" text of the boolean
        /// IsNull rule.
        /// </summary>
        private string GetCultureInvarianteRuleString(string name)
        {
            string txt = SR.GetString("LS_FilterRule_" + name);
            if (string.IsNullOrEmpty(txt))
            {
                txt = name;
            }
            return txt;
        }

        #region RenderNumericRuleDropDown
        /// <summary>
        /// Renders the drop down chooser for numeric condition type.
        /// </summary>
        private void RenderNumericRuleDropDown(HtmlTextWriter writer)
        {
            // write the template for numeric rule dropdown
            string ddBoxCss = ResolveCssClass(FilterRuleDropDownCssClass, (byte)FilteringCssClasRoles.FILRD);
            // Writes a hidden div with an id built from the grid's client id and a list with one
            // item per rule; each item carries an x-attribute marker of the rule name plus "_item"
            // and its numeric value, so a rule with value 3 gets val "3".
            string ddItemCss = ResolveCssClass(FilterRuleDropDownItemCssClass, (byte)FilteringCssClasRoles.FILRDI);

            // The dropdown starts with display:none and visibility:hidden.
            writer.Write("<div id=\"" + this.Grid.ClientID + "_NumericRuleDropDown\" class=\"" + ddBoxCss + "\" style=\"display:none; visibility: hidden; overflow:auto;\" >");
            writer.Write("<ul id=\"" + this.Grid.ClientID + "_NumericRuleDropDown_UL\" style=\"margin: 0pt; padding: 0pt; margin-left:0px; list-style-type: none; list-style-image: none; list-style-position: outside; overflow:hidden; \">");

            foreach (NumericFilterRules i in Enum.GetValues(typeof(NumericFilterRules)))
            {
                string itemXAtt =
                    this.Grid.RunBot.GetXAttributeString(new string[] { "mkr", Enum.GetName(typeof(NumericFilterRules), i) + "_item", "val", ((int)i).ToString() });

                writer.Write("<li " + itemXAtt + " class=\"" + ddItemCss + "\" > ");

                writer.Write(GetCultureInvarianteRuleString(typeof(NumericFilterRules), (int)i));

                writer.Write("</li>");
            }

            writer.Write("</ul>");
            writer.Write("</div>");
        }
        #endregion // RenderNumericRuleDropDown

        #region RenderStringRuleDropDown
        /// <summary>
        /// Renders the drop down chooser for string condition type.
        /// </summary>
        private void RenderStringRuleDropDown(HtmlTextWriter writer)
        {
            // write the template for string rule dropdown
            string ddBoxCss = ResolveCssClass(FilterRuleDropDownCssClass, (byte)FilteringCssClasRoles.FILRD);
            // Same structure as the numeric dropdown, for every text rule, under the
            // "_TextRuleDropDown" ids.
            string ddItemCss = ResolveCssClass(FilterRuleDropDownItemCssClass, (byte)FilteringCssClasRoles.FILRDI);

            writer.Write("<div id=\"" + this.Grid.ClientID + "_TextRuleDropDown\" class=\"" + ddBoxCss + "\" style=\"display:none; visibility: hidden; overflow:auto;\" >");
            writer.Write("<ul id=\"" + this.Grid.ClientID + "_TextRuleDropDown_UL\" style=\"margin: 0pt; padding: 0pt; margin-left:0px; list-style-type: none; list-style-image: none; list-style-position: outside; overflow:hidden; \">");

            foreach (TextFilterRules i in Enum.GetValues(typeof(TextFilterRules)))
            {
                string itemXAtt =
                    this.Grid.RunBot.GetXAttributeString(new string[] { "mkr", Enum.GetName(typeof(TextFilterRules), i) + "_item", "val", ((int)i).ToString() });

                writer.Write("<li " + itemXAtt + " class=\"" + ddItemCss + "\" > ");

                writer.Write(GetCultureInvarianteRuleString(typeof(TextFilterRules), (int)i));

                writer.Write("</li>");
            }

            writer.Write("</ul>");
            writer.Write("</div>");
        }
        #endregion // RenderStringRuleDropDown

        #region RenderDateTimeRuleDropDown
        /// <summary>
        /// Renders the drop down chooser for datetime condition type.
        /// </summary>
        private void RenderDateTimeRuleDropDown(HtmlTextWriter writer)
        {
            // write the template for datetime rule dropdown
            string ddBoxCss = ResolveCssClass(FilterRuleDropDownCssClass, (byte)FilteringCssClasRoles.FILRD);
            // Same structure for date rules under the "_DateTimeRuleDropDown" ids, with
            // DoesNotEqual left out.
            string ddItemCss = ResolveCssClass(FilterRuleDropDownItemCssClass, (byte)FilteringCssClasRoles.FILRDI);

            writer.Write("<div id=\"" + this.Grid.ClientID + "_DateTimeRuleDropDown\" class=\"" + ddBoxCss + "\" style=\"display:none; visibility: hidden; overflow:auto;\" >");
            writer.Write("<ul id=\"" + this.Grid.ClientID + "_DateTimeRuleDropDown_UL\" style=\"margin: 0pt; padding: 0pt; margin-left:0px; list-style-type: none; list-style-image: none; list-style-position: outside; overflow:hidden; \">");

            foreach (DateTimeFilterRules i in Enum.GetValues(typeof(DateTimeFilterRules)))
            {
                if (i == DateTimeFilterRules.DoesNotEqual)
                {
                    // We cant use DoesNotEqual operand for datetime, cause we need to know 
                    // if the Does Not Equals is on date or time part.
                    continue;
                }
                string itemXAtt =
                    this.Grid.RunBot.GetXAttributeString(new string[] { "mkr", Enum.GetName(typeof(DateTimeFilterRules), i) + "_item", "val", ((int)i).ToString() });

                writer.Write("<li " + itemXAtt + " class=\"" + ddItemCss + "\" > ");
                writer.Write(GetCultureInvarianteRuleString(typeof(DateTimeFilterRules), (int)i));
                writer.Write("</li>");
            }

            writer.Write("</ul>");
            writer.Write("</div>");
        }
        #endregion // RenderDateTimeRuleDropDown

        #region RenderBooleanRuleDropDown
        /// <summary>
        /// Renders the drop down chooser for boolean condition type.
        /// </summary>
        private void RenderBooleanRuleDropDown(HtmlTextWriter writer)
        {
            // write the template for boolean rule dropdown
            string ddBoxCss = ResolveCssClass(FilterRuleDropDownCssClass, (byte)FilteringCssClasRoles.FILRD);
            // Same structure for boolean rules under the "_BooleanRuleDropDown" ids, leaving out
            // IsNotTrue and IsNotFalse, as the client rule list in SaveClientProperties does.
            string ddItemCss = ResolveCssClass(FilterRuleDropDownItemCssClass, (byte)FilteringCssClasRoles.FILRDI);

            writer.Write("<div id=\"" + this.Grid.ClientID + "_BooleanRuleDropDown\" class=\"" + ddBoxCss + "\" style=\"display:none; visibility: hidden; overflow:auto;\" >");
            writer.Write("<ul id=\"" + this.Grid.ClientID + "_BooleanRuleDropDown_UL\" style=\"margin: 0pt; padding: 0pt; margin-left:0px; list-style-type: none; list-style-image: none; list-style-position: outside; overflow:hidden; \">");

            foreach (BooleanFilterRules i in Enum.GetValues(typeof(BooleanFilterRules)))
            {
                if (i == BooleanFilterRules.IsNotTrue || i == BooleanFilterRules.IsNotFalse)
                {
                    continue;
                }
                string itemXAtt =
                    this.Grid.RunBot.GetXAttributeString(new string[] { "mkr", Enum.GetName(typeof(BooleanFilterRules), i) + "_item", "val", ((int)i).ToString() });

                writer.Write("<li " + itemXAtt + " class=\"" + ddItemCss + "\" > ");

                // IsNull is labelled "Indeterminate", as in the filter-row alt text built in
                // PreRender.
                if (i == BooleanFilterRules.IsNull)
                {
                    writer.Write(GetCultureInvarianteRuleString("Indeterminate"));
                }
                else
                {
                    writer.Write(GetCultureInvarianteRuleString(typeof(BooleanFilterRules), (int)i));
                }

                writer.Write("</li>");
            }

            writer.Write("</ul>");
            writer.Write("</div>");
        }
        #endregion // RenderBooleanRuleDropDown
        #endregion // Helper function

		#region ClientEvents

		/// <summary>
		/// ClientEvents collection property that allows the developer to set JavaScript handler names for client events defined on this obejct.
		/// </summary>
		[NotifyParentProperty(true)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[LocalizedDescription("LD_P_ClientEvents")]
		[LocalizedCategory("LC_Behavior")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		[PersistenceMode( PersistenceMode.InnerProperty )]
		public FilteringClientEvents FilteringClientEvents
		{
			get
			{
				// Exposes the base ClientEvents object; because of the "as" cast it is null if
				// that object is of another type.
				return this.ClientEvents as FilteringClientEvents;
			}

		}

		/// <summary>
		/// Used to create the Client events object
		/// </summary>
		/// <returns> ClientEventBase </returns>
		protected override ClientEventsBase CreateClientEvents()
		{
			// Creates the filtering-specific client events bound to the grid and this behavior,
			// which FilteringClientEvents then returns.
			return new FilteringClientEvents( this.Grid, this, true );
		}
		#endregion // ClientEvents
        #endregion // Events, Properties and methods
    }
    #endregion // Filtering class
}
