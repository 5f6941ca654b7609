using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Represents the <b>Band</b> object which models the smallest unit in defining layout 
	/// and the <strong>hierarchy</strong> of the displayed items.The union of the different 
	/// <strong>Bands</strong> defines the grids' layout.
	/// <b>Band</b> object creates a hierarchical relationship between other <strong>bands</strong>, 
	/// which are called <strong>child bands</strong>
	///  </summary>
	///  <remarks> The property <b>Band.Bands</b> controls the child bands creation. 
	///  In each level of the hierarchy only one child band is supported. 
	///  The bands hierarchy reminds of a <b>Master-Detail</b> data relationship, where each child 
	///  band can be considered as a detail.
	///  </remarks>
	public class Band : ObjectBase, IBand, ICollectionObject
	{
		/// <summary>
		/// These keys name the band's entries in view state. Changing one breaks the restoring of
		/// state saved under the old key.
		/// </summary>
		private const string KEY_KEY = "B0";
		private const string ALT_ITEM_CSS_KEY = "B1";
		private const string FOOTER_CAPTION_CSS_KEY = "B2";
		private const string HEADER_CAPTION_CSS_KEY = "B3";
		private const string ITEM_CSS_KEY = "B4";
		private const string CELL_SPACING_KEY = "B5";
		private const string SHOW_FOOTER_KEY = "B6";
		private const string SHOW_HEADER_KEY = "B7";
		private const string DATA_MEMBER_KEY = "B8";
		private const string EXPANDABLE_AREA_CSS_KEY = "B9";
		private const string WIDTH_KEY = "B10";
		private const string EXPANSION_COLUMN_CSS_KEY = "B11";
		private const string DEFAULT_COLUMN_WIDTH_KEY = "B12";
		private const string DATA_KEY_FIELDS_KEY = "B13";
		private const string HEIGHT_KEY = "B14";
		private const string AUTOGENERATECOLUMNS_KEY = "B15";

		/// <summary>
		/// Each object is a unique key for one event in BehaviorEvents. Only its identity matters.
		/// </summary>
		internal static readonly object EventColumnMovedID = new object();
		internal static readonly object EventColumnResizedID = new object();
		internal static readonly object EventRowUpdatingID = new object();
		internal static readonly object EventRowUpdatedID = new object();
		internal static readonly object EventRowDeletingID = new object();
		internal static readonly object EventRowDeletedID = new object();
		internal static readonly object EventRowAddingID = new object();
		internal static readonly object EventRowAddedID = new object();
		internal static readonly object EventCalculateCustomSummaryID = new object();
		internal static readonly object EventCalculateSummaryID = new object();
		internal static readonly object EventSummaryCalculatedID = new object();
		internal static readonly object EventDataFilteringID = new object();
		internal static readonly object EventDataFilteredID = new object();
		internal static readonly object EventPopulateUniqueFilterValuesID = new object();
		internal static readonly object EventPageChangedID = new object();
		internal static readonly object EventColumnSortedID = new object();

		private BandCollection _ownerCollection;
		private BandCollection _bands;
		
		#region Events


		/// <summary>
		/// Occurs when <b>ColumnMoving.EndDrop</b> completes a column move operation.
		/// </summary>
		[ LocalizedCategory("LC_Behavior")]
		[ GridBehaviorAttribute(typeof(ColumnMoving))]
		[ LocalizedDescription("LD_WDG_E_ColumnMoved")]
        [DisplayName("ColumnMoving.ColumnMoved")]
		public event ColumnMovedEventHandler ColumnMoved
		{
			add
			{
				BehaviorEvents.AddHandler(EventColumnMovedID, value);
			}
			remove
			{
				BehaviorEvents.RemoveHandler(EventColumnMovedID, value);
			}
		}

		/// <summary>
		/// Occurs when <b>ColumnResizing.ResizeColumns</b> completes a column resizing operation.
		/// </summary>
		[ LocalizedCategory("LC_Behavior")]
		[ GridBehaviorAttribute(typeof(ColumnResizing))]
		[ LocalizedDescription("LD_WDG_E_ColumnResized")]
        [DisplayName("ColumnResizing.ColumnResized")]
		public event ColumnResizedEventHandler ColumnResized
		{
			add
			{
				BehaviorEvents.AddHandler( EventColumnResizedID, value);
			}
			remove
			{
				BehaviorEvents.RemoveHandler(EventColumnResizedID, value);
			}
		}

		/// <summary>
		/// Called after an update to a record has passed validation and immediately before the updated row is bound to the row editor.
		/// </summary>
		[ LocalizedCategory("LC_Behavior")]
		[ GridBehaviorAttribute(typeof(EditingCore))]
		[ LocalizedDescription("LD_WDG_Updating_E_RowUpdating")]
        [DisplayName("EditingCore.RowUpdating")]
		public event RowUpdatingHandler RowUpdating
		{
			add
			{
				BehaviorEvents.AddHandler(EventRowUpdatingID, value);
			}
			remove
			{
				BehaviorEvents.RemoveHandler(EventRowUpdatingID, value);
			}
		}

		/// <summary>
		/// Called after an update to a record has completed unless the underlying datasource controller cancelled the update operation.
		/// </summary>
		[ LocalizedCategory("LC_Behavior")]
		[ GridBehaviorAttribute(typeof(EditingCore))]
		[ LocalizedDescription("LD_WDG_Updating_E_RowUpdated")]
        [DisplayName("EditingCore.RowUpdated")]
		public event RowUpdatedHandler RowUpdated
		{
			add
			{
				BehaviorEvents.AddHandler(EventRowUpdatedID, value);
			}
			remove
			{
				BehaviorEvents.RemoveHandler(EventRowUpdatedID, value);
			}
		}

		/// <summary>
		/// Called before data row deletion or its reference to its underlying datasource (primary key) are deleted.
		/// </summary>
		[ LocalizedCategory("LC_Behavior")]
		[ GridBehaviorAttribute(typeof(EditingCore))]
		[ LocalizedDescription("LD_WDG_Deleting_E_RowDeleting")]
        [DisplayName("EditingCore.RowsDeleting")]
		public event RowDeletingHandler RowsDeleting
		{
			add
			{
				BehaviorEvents.AddHandler(EventRowDeletingID, value);
			}
			remove
			{
				BehaviorEvents.RemoveHandler(EventRowDeletingID, value);
			}
		}

		/// <summary>
		/// Called after data row deletion or its reference to its underlying datasource (primary key) are deleted.
		/// </summary>
		[ LocalizedCategory("LC_Behavior")]
		[ GridBehaviorAttribute(typeof(EditingCore))]
		[ LocalizedDescription("LD_WDG_Deleting_E_RowDeleted")]
        [DisplayName("EditingCore.RowDeleted")]
		public event RowDeletedHandler RowDeleted
		{
			add
			{
				BehaviorEvents.AddHandler(EventRowDeletedID, value);
			}
			remove
			{
				BehaviorEvents.RemoveHandler(EventRowDeletedID, value);
			}
		}

		/// <summary>
		/// Called before the data grid adds a blank record to the bound dataset.
		/// </summary>
		[ LocalizedCategory("LC_Behavior")]
		[ GridBehaviorAttribute(typeof(EditingCore))]
		[ LocalizedDescription("LD_WDG_AddNewRow_E_RowAdding")]
        [DisplayName("EditingCore.RowAdding")]
		public event RowAddingHandler RowAdding
		{
			add
			{
				BehaviorEvents.AddHandler(EventRowAddingID, value);
			}
			remove
			{
				BehaviorEvents.RemoveHandler(EventRowAddingID, value);
			}
		}

		/// <summary>
		/// Called after the data grid adds a blank record to the bound dataset.
		/// </summary>
		[ LocalizedCategory("LC_Behavior")]
		[ GridBehaviorAttribute(typeof(EditingCore))]
		[ LocalizedDescription("LD_WDG_AddNewRow_E_RowAdded")]
        [DisplayName("EditingCore.RowAdded")]
		public event RowAddedHandler RowAdded
		{
			add
			{
				BehaviorEvents.AddHandler(EventRowAddedID, value);
			}
			remove
			{
				BehaviorEvents.RemoveHandler(EventRowAddedID, value);
			}
		}

		/// <summary>
		/// Called to calculate a custom summary when <see cref="OperationCalculator">SummaryRow.Operands.OperationCalculator</see> is set to <b>Infragistics.Web.UI.GridControls.Operations.Custom</b>.
		/// </summary>
		[ LocalizedCategory("LC_Behavior")]
		[ GridBehaviorAttribute(typeof(SummaryRow))]
		[ LocalizedDescription("LD_E_CalculateCustomSummary")]
        [DisplayName("SummaryRow.CalculateCustomSummary")]
		public event CalculateCustomSummaryHandler CalculateCustomSummary
		{
			add
			{
				BehaviorEvents.AddHandler(EventCalculateCustomSummaryID, value);
			}
			remove
			{
				BehaviorEvents.RemoveHandler(EventCalculateCustomSummaryID, value);
			}
		}

		/// <summary>
		/// Called so that developers can override calculation of the summary based on the operation, operator, and operands.
		/// </summary>
		[ LocalizedCategory("LC_Behavior")]
		[ GridBehaviorAttribute(typeof(SummaryRow))]
		[ LocalizedDescription("LD_E_CalculateSummary")]
        [DisplayName("SummaryRow.CalculateSummary")]
		public event CalculateCustomSummaryHandler CalculateSummary
		{
			add
			{
				BehaviorEvents.AddHandler(EventCalculateSummaryID, value);
			}
			remove
			{
				BehaviorEvents.RemoveHandler(EventCalculateSummaryID, value);
			}
		}

		/// <summary>
		/// Called after the summary has been calculated.
		/// </summary>
		[ LocalizedCategory("LC_Behavior")]
		[ GridBehaviorAttribute(typeof(SummaryRow))]
		[ LocalizedDescription("LD_E_SummaryCalculated")]
        [DisplayName("SummaryRow.SummaryCalculated")]
		public event SummaryCalculatedHandler SummaryCalculated
		{
			add
			{
				BehaviorEvents.AddHandler(EventSummaryCalculatedID, value);
			}
			remove
			{
				BehaviorEvents.RemoveHandler(EventSummaryCalculatedID, value);
			}
		}

		/// <summary>
		/// Called before the data grid filters the bound data.
		/// </summary>
		[ LocalizedCategory("LC_Behavior")]
		[ GridBehaviorAttribute(typeof(Filtering))]
		[ LocalizedDescription("LD_E_DataFiltering")]
        [DisplayName("Filtering.DataFiltering")]
		public event DataFilteringHandler DataFiltering
		{
			add
			{
				BehaviorEvents.AddHandler(EventDataFilteringID, value);
			}
			remove
			{
				BehaviorEvents.RemoveHandler(EventDataFilteringID, value);
			}
		}

		/// <summary>
		/// Called after the data grid filters the bound data.
		/// </summary>
		[ LocalizedCategory("LC_Behavior")]
		[ GridBehaviorAttribute(typeof(Filtering))]
		[ LocalizedDescription("LD_E_DataFiltered")]
        [DisplayName("Filtering.DataFiltered")]
		public event DataFilteredHandler DataFiltered
		{
			add
			{
				BehaviorEvents.AddHandler(EventDataFilteredID, value);
			}
			remove
			{
				BehaviorEvents.RemoveHandler(EventDataFilteredID, value);
			}
		}

		/// <summary>
		/// Called when unique filter values are needed.
		/// </summary>
		[ LocalizedCategory("LC_Behavior")]
		[ GridBehaviorAttribute(typeof(Filtering))]
		[ LocalizedDescription("LD_E_PopulateUniqueFilterValues")]
        [DisplayName("Filtering.PopulateUniqueFilterValues")]
		public event PopulateUniqueFilterValuesHandler PopulateUniqueFilterValues
		{
			add
			{
				BehaviorEvents.AddHandler(EventPopulateUniqueFilterValuesID, value);
			}
			remove
			{
				BehaviorEvents.RemoveHandler(EventPopulateUniqueFilterValuesID, value);
			}
		}

		/// <summary>
		/// Occurs when <b>Paging.GotoPage</b> completes a page cnange operation.
		/// </summary>
		[ LocalizedCategory("LC_Behavior")]
		[ GridBehaviorAttribute(typeof(Paging))]
		[ LocalizedDescription("LD_WDG_E_PageIndexChanged")]
        [DisplayName("Paging.PageIndexChanged")]
		public event PageIndexChangedHandler PageIndexChanged
		{
			add
			{
				BehaviorEvents.AddHandler(EventPageChangedID, value);
			}
			remove
			{
				BehaviorEvents.RemoveHandler(EventPageChangedID, value);
			}
		}

		/// <summary>
		/// Occurs when <b>Sorting.Sort</b> completes a column sort operation.
		/// </summary>
		[ LocalizedCategory("LC_Behavior")]
		[ GridBehaviorAttribute(typeof(Sorting))]
		[ LocalizedDescription("LD_WDG_E_ColumnSorted")]
        [DisplayName("Sorting.ColumnSorted")]
		public event ColumnSortedHandler ColumnSorted
		{
			add
			{
				BehaviorEvents.AddHandler(EventColumnSortedID, value);
			}
			remove
			{
				BehaviorEvents.RemoveHandler(EventColumnSortedID, value);
			}
		}

		#endregion //Events

		private WebHierarchicalDataGrid _owner;
		private GridBehaviorsImageButton _expandButton;
		private GridBehaviorsImageButton _collapseButton;
        private bool _isSelfReference;

        private GridFieldCollection _columnsCollection;

        private BandBehaviors _behaviors;

        private GroupingSettings _groupingSettings;

        private DataGridAutoPostBackFlags _autoPostBackFlags;

        private EventHandlerList _events;

        private GridBehaviorEvents.RegisterScriptsHandler _registerScripts;

		internal WebHierarchicalDataGrid Owner
		{
			get { return OwnerInternal; }
		}

		private WebHierarchicalDataGrid OwnerInternal
		{
			get
			{
				// The owner is resolved lazily from the collection's ControlMain and cached. It
				// stays null while the band is not in a collection.
				if (_owner == null && _ownerCollection != null)
				{
					_owner = _ownerCollection.ControlMain as WebHierarchicalDataGrid;
				}
				return _owner;
			}
			set
			{
				// The buttons are rebuilt only on the first transition from no owner to an owner.
				// Assigning a second owner, or assigning null, leaves them as they are.
				bool setupButtons = false;
				//Needed to determine the case when we didn't previous have an owner.
				if(_owner == null && value != null)
				{
					setupButtons = true;
				}

				_owner = value;

				// If the owner has been set for the first time, then the images will have been initilaized before the 
				// button has an owner. When the Images are initialized, if the owner isn't set the default button images will 
				// be used - however the image will not be found because relative image urls aren't supported when the 
				// image source isn't initialially set.
				if (setupButtons)
				{
					// A child collection created before the band had an owner was initialized with
					// a null grid, so it is pointed at the grid now. The _bands check avoids
					// creating the collection just to fix it.
					if (_bands != null && this.Bands.ControlMain == null)
						this.Bands.ControlMain = this.Owner;

					this.ReInitializeBehaviorButtons();
				}
			}
		}

		// A method used to initialize the behavior buttons based on the current state of the band,
		// and the grid.
		internal void ReInitializeBehaviorButtons()
		{
			if (_expandButton != null)
				this.InitializeExpandButton();

			if (_collapseButton != null)
				this.InitializeCollapseButton();

			// A remove button is rebuilt only if the grouping settings report that one exists.
			// Reading GroupingSettings here creates them if they are missing.
			if (this.GroupingSettings.HasRemoveButton)
				this.GroupingSettings.InitializeRemoveButton();
		}

		/// <summary>
		/// The value that is used as a Band key.
		/// </summary>
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("LD_WHDG_P_Key")]
		[DefaultValue("")]
		public string Key
		{
			get
			{
				return this.GetValue(KEY_KEY, string.Empty);
			}
			set
			{
				this.SetValue(KEY_KEY, value);
			}
		}

		/// <summary>
		/// A string value to identify the intance of the <b>DataBoundControl</b> to bind or to identify a particular DataTable in a DataSet.
		/// </summary>
		/// <remarks>
		/// The same string could be used for other data bound controls.
		/// </remarks>
		[LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_HDBCM_P_DataMember")]
        [DefaultValue("")]
        public string DataMember
        {
            get
            {
                return this.GetValue(DATA_MEMBER_KEY, string.Empty);
            }
            set
            {
                this.SetValue(DATA_MEMBER_KEY, value);
            }
        }

        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_WDG_P_DataKeyFields")]
        [DefaultValue("")]
        [Editor("Infragistics.Web.UI.Design.BandSchemaDropDownUITypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        public virtual string DataKeyFields
        {
            get
            {
                return this.GetValue(DATA_KEY_FIELDS_KEY, string.Empty);
            }
            set
            {
                this.SetValue(DATA_KEY_FIELDS_KEY, value);
            }
        }

        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_WHDG_P_IsSelfReference")]
        [DefaultValue(false)]
        public virtual bool IsSelfReference
        {
            get
            {
                return _isSelfReference;
            }
            set
            {
                _isSelfReference = value;
            }
        }

        [NotifyParentProperty(true)]
        [DefaultValue(true)]
        [LocalizedDescription("LD_WDG_P_AutoGenerateColumns")]
        [LocalizedCategory("LC_Data")]
        public virtual bool AutoGenerateColumns
        {
            get
            {
                return this.GetValue(AUTOGENERATECOLUMNS_KEY, true);
            }
            set
            {
                this.SetValue(AUTOGENERATECOLUMNS_KEY, value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public BandCollection OwnerCollection
		{ 
			get
			{
				return _ownerCollection;
			}
		}

		/// <summary>
		/// An array of child <b>Bands</b> of the current <b>Band</b>.
		///  </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[Browsable(false)]
		public BandCollection Bands
		{
			get
			{
				if (_bands == null)
				{
                    _bands = new BandCollection();
					// The owner may still be null here. In that case, the owner setter later
					// points the collection's ControlMain at the grid.
					_bands.InitializeReferences(this.Owner, this);

					// A collection created after tracking has started must begin tracking at once,
					// or changes made to it now would not be saved.
					if (this.IsTrackingViewState)
						((IStateManager)_bands).TrackViewState();
				}

				return _bands;
			}
		}


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasBands
        {
            get
            {
                // This reports whether the child collection exists without creating it, unlike
                // Bands.
                return (_bands != null);
            }
        }

		[PersistenceMode(PersistenceMode.InnerProperty)]
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_WHDG_P_ExpandButton")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[NotifyParentProperty(true)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public GridBehaviorsImageButton ExpandButton
		{
			get
			{
				if (_expandButton == null)
				{
					this.InitializeExpandButton();
				}

				return _expandButton;
			}
		}

		private void InitializeExpandButton()
		{
			if (this.Owner == null)
			{
				// Without an owner, the button is built against a RunBot with no grid. It is
				// rebuilt with the grid's RunBot once an owner is assigned, through
				// ReInitializeBehaviorButtons.
				_expandButton = new GridBehaviorsImageButton(new RunBot(this.Owner), string.Empty, SR.GetString("LD_WHDG_ExpandBtnToolTip")); 
			}
			else
			{
				GridBehaviorsImageButton expandButton = new GridBehaviorsImageButton(this.Owner.RunBot, string.Empty, SR.GetString("LD_WHDG_ExpandBtnToolTip")); 

				// If a Band's ExpandButton has already been created, then we still need to use the values
				// from the original Band's button because we can't overwrite values during lazy intialization.
				if ( _expandButton != null )
				{
					expandButton.AltText = _expandButton.AltText;
					expandButton.ImageUrl = _expandButton.ImageUrl;
					expandButton.HoverImageUrl = _expandButton.HoverImageUrl;
					expandButton.PressedImageUrl = _expandButton.PressedImageUrl;
				}
				else if (this.Owner.HasExpandButton)
				{
					expandButton.AltText = this.Owner.ExpandButton.AltText;
					expandButton.ImageUrl = this.Owner.ExpandButton.ImageUrl;
					expandButton.HoverImageUrl = this.Owner.ExpandButton.HoverImageUrl;
					expandButton.PressedImageUrl = this.Owner.ExpandButton.PressedImageUrl;
				}
			
				_expandButton = expandButton;
			}
			
			// This call runs on every initialization, with or without an owner. Per the comment on
			// the owner setter, image resolution depends on the owner being set when this runs.
			_expandButton.SetupDefaultImages( "ighg_Expand.gif", "ighg_ExpandHover.gif","ighg_ExpandPressed.gif");
		}

		[PersistenceMode(PersistenceMode.InnerProperty)]
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_WHDG_P_CollapseButton")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[NotifyParentProperty(true)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public GridBehaviorsImageButton CollapseButton
		{
			get
			{
				if (_collapseButton == null)
				{
					this.InitializeCollapseButton();
				}

				return _collapseButton;
			}
		}

		private void InitializeCollapseButton()
		{
			if (this.Owner == null)
			{
				_collapseButton = new GridBehaviorsImageButton(new RunBot(this.Owner), string.Empty, SR.GetString("LD_WHDG_CollapseBtnToolTip")); 
			}
			else
			{	
				GridBehaviorsImageButton collapseButton = new GridBehaviorsImageButton(this.Owner.RunBot, string.Empty, SR.GetString("LD_WHDG_CollapseBtnToolTip")); 

				// If a Band's CollapseButton has already been created, then we still need to use the values
				// from the original Band's button because we can't overwrite values during lazy intialization.
				if ( _collapseButton != null )
				{
					collapseButton.AltText = _collapseButton.AltText;
					collapseButton.ImageUrl = _collapseButton.ImageUrl;
					collapseButton.HoverImageUrl = _collapseButton.HoverImageUrl;
					collapseButton.PressedImageUrl = _collapseButton.PressedImageUrl;
				}
				else if (this.Owner.HasCollapseButton)
				{
					collapseButton.AltText = this.Owner.CollapseButton.AltText;
					collapseButton.ImageUrl = this.Owner.CollapseButton.ImageUrl;
					collapseButton.HoverImageUrl = this.Owner.CollapseButton.HoverImageUrl;
					collapseButton.PressedImageUrl = this.Owner.CollapseButton.PressedImageUrl;
				}
			
				_collapseButton = collapseButton;
			}
			
			_collapseButton.SetupDefaultImages( "ighg_Collapse.gif", "ighg_CollapseHover.gif","ighg_CollapsePressed.gif");
		}

		/// <summary>
		/// Specifies the display of grouping row.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[NotifyParentProperty(true)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
 		[PersistenceMode(PersistenceMode.InnerProperty)]
		public GroupingSettings GroupingSettings
        {
            get
            {
                if (_groupingSettings == null)
                {
                    _groupingSettings = new GroupingSettings(this);

	        		// Grouping settings created late must begin tracking at once, for the same
	        		// reason.
	        		if (this.IsTrackingViewState)
		        		((IStateManager)_groupingSettings).TrackViewState();
                }

                return _groupingSettings;
            }
        }

		/// <summary>
		/// [Optional] Specifies the cascading style sheet (CSS) class that is applied to the alternative (even) band's rows.
		/// </summary>
		[LocalizedDescription("LD_WDG_P_AltItemCssClass")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue("")]
		public string AltItemCssClass
        {
            get
            {
                // In the following statement we fall back to the grid's property for all not set grid band properties. By doing so
                // we need to invalidate the band (currently under lazy initialization) and to render it again after the grid's
                // property change. We also need to serialize all band properties as needed.
                if (!HasValue(ALT_ITEM_CSS_KEY) && this.Owner != null)
                    return this.Owner.AltItemCssClass;

                return this.GetValue(ALT_ITEM_CSS_KEY, string.Empty);
            }
            set
            {
                this.SetValue(ALT_ITEM_CSS_KEY, value);
            }
        }
		

		/// <summary>
		/// [Optional] Specifies the cascading style sheet (CSS) class that is applied to the footer caption of the Band. Overrides the corresponding grid's property.
		/// </summary>
		[LocalizedDescription("LD_WDG_P_FooterCssClass")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue("")]
		public string FooterCaptionCssClass
        {
            get
            {
                 // In the following statement we fall back to the grid's property for all not set grid band properties. By doing so
                // we need to invalidate the band (currently under lazy initialization) and to render it again after the grid's
                // property change. We also need to serialize all band properties as needed.
                if (!HasValue(FOOTER_CAPTION_CSS_KEY) && this.Owner != null)
                    return this.Owner.FooterCaptionCssClass;

               return this.GetValue(FOOTER_CAPTION_CSS_KEY, string.Empty);
            }
            set
            {
                this.SetValue(FOOTER_CAPTION_CSS_KEY, value);
            }
        }

		/// <summary>
		/// [Optional] Specifies the cascading style sheet (CSS) class that is applied to the header caption of the Band. Overrides the corresponding grid's property.
		/// </summary>
		[LocalizedDescription("LD_WDG_P_HeaderCssClass")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue("")]
		public string HeaderCaptionCssClass
        {
            get
            {
                // In the following statement we fall back to the grid's property for all not set grid band properties. By doing so
                // we need to invalidate the band (currently under lazy initialization) and to render it again after the grid's
                // property change. We also need to serialize all band properties as needed.
                if (!HasValue(HEADER_CAPTION_CSS_KEY) && this.Owner != null)
                    return this.Owner.HeaderCaptionCssClass;

				return this.GetValue(HEADER_CAPTION_CSS_KEY, string.Empty);
            }
            set
            {
                this.SetValue(HEADER_CAPTION_CSS_KEY, value);
            }
        }

		/// <summary>
		/// [Optional] Specifies the cascading style sheet (CSS) class of the band items.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_WDG_P_ItemCssClass")]
        [DefaultValue("")]
		public string ItemCssClass
        {
            get
            {
                // In the following statement we fall back to the grid's property for all not set grid band properties. By doing so
                // we need to invalidate the band (currently under lazy initialization) and to render it again after the grid's
                // property change. We also need to serialize all band properties as needed.
                if (!HasValue(ITEM_CSS_KEY) && this.Owner != null)
                    return this.Owner.ItemCssClass;

                return this.GetValue(ITEM_CSS_KEY, string.Empty);
            }
            set
            {
                this.SetValue(ITEM_CSS_KEY, value);
            }
        }
		

		/// <summary>
		/// [Optional] Specifies the cascading style sheet (CSS) class of the child grids expandable cell.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_WHDG_P_ExpandableAreaCssClass")]
        [DefaultValue("")]
		public string ExpandableAreaCssClass
        {
            get
            {
                // In the following statement we fall back to the grid's property for all not set grid band properties. By doing so
                // we need to invalidate the band (currently under lazy initialization) and to render it again after the grid's
                // property change. We also need to serialize all band properties as needed.
                if (!HasValue(EXPANDABLE_AREA_CSS_KEY) && this.Owner != null)
                    return this.Owner.ExpandableAreaCssClass;

                return this.GetValue(EXPANDABLE_AREA_CSS_KEY, string.Empty);
            }
            set
            {
                this.SetValue(EXPANDABLE_AREA_CSS_KEY, value);
            }
        }

		/// <summary>
		/// [Optional] Specifies the cascading style sheet (CSS) class that is applied to the expansion column of a numeric Band. Overrides the corresponding grid's property.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_WHDG_P_ExpansionColumnCss")]
        [DefaultValue("")]
        public string ExpansionColumnCss
        {
            get
            {
                // In the following statement we fall back to the grid's property for all not set grid band properties. By doing so
                // we need to invalidate the band (currently under lazy initialization) and to render it again after the grid's
                // property change. We also need to serialize all band properties as needed.
                if (!HasValue(EXPANSION_COLUMN_CSS_KEY) && this.Owner != null)
                    return this.Owner.ExpansionColumnCss;

				return this.GetValue(EXPANSION_COLUMN_CSS_KEY, string.Empty);
            }
            set
            {
				this.SetValue(EXPANSION_COLUMN_CSS_KEY, value);
            }
        }

		/// <summary>
		/// Sets the spacing between the cells.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_WDG_P_CellSpacing")]
        [DefaultValue(0)]
        public int CellSpacing
        {
            get
            {
                // In the following statement we fall back to the grid's property for all not set grid band properties. By doing so
                // we need to invalidate the band (currently under lazy initialization) and to render it again after the grid's
                // property change. We also need to serialize all band properties as needed.
                if (!HasValue(CELL_SPACING_KEY) && this.Owner != null)
                    return this.Owner.CellSpacing;

                return this.GetValue(CELL_SPACING_KEY, 0);
            }
            set
            {
                this.SetValue(CELL_SPACING_KEY, value);
            }
        }

		/// <summary>
		/// Specifies the visibility of the corresponding grid's footer row.
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedCategory("LC_Layout")]
        [LocalizedDescription("LD_Band_P_ShowFooter")]
        [DefaultValue(false)]
        public bool ShowFooter
        {
            get
            {
                // In the following statement we fall back to the grid's property for all not set grid band properties. By doing so
                // we need to invalidate the band (currently under lazy initialization) and to render it again after the grid's
                // property change. We also need to serialize all band properties as needed.
                if (!HasValue(SHOW_FOOTER_KEY) && this.Owner != null)
                    return this.Owner.ShowFooter;

                return this.GetValue(SHOW_FOOTER_KEY, false);
            }
            set
            {
                this.SetValue(SHOW_FOOTER_KEY, value);

				// The grid's behaviors are notified so they can react to the footer change. This
				// is skipped when the band has no owner yet.
				if ( this.Owner != null )
				{
					this.Owner.BehaviorEvents.OnShowFooterChanged( this );
				}
            }
        }

		/// <summary>
		/// Specifies the visibility of the corresponding grid's header row.
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedCategory("LC_Layout")]
        [LocalizedDescription("LD_Band_P_ShowHeader")]
        [DefaultValue(true)]
        public bool ShowHeader
        {
            get
            {
                // In the following statement we fall back to the grid's property for all not set grid band properties. By doing so
                // we need to invalidate the band (currently under lazy initialization) and to render it again after the grid's
                // property change. We also need to serialize all band properties as needed.
                if (!HasValue(SHOW_HEADER_KEY) && this.Owner != null)
                    return this.Owner.ShowHeader;

                return this.GetValue(SHOW_HEADER_KEY, true);
            }
            set
            {
                this.SetValue(SHOW_HEADER_KEY, value);

				// The grid's behaviors are notified so they can react to the header change. This
				// is skipped when the band has no owner yet.
				if ( this.Owner != null )
				{
					this.Owner.BehaviorEvents.OnShowHeaderChanged( this );
				}
            }
        }

		/// <summary>
		/// Specifies the height of the corresponding HTMTable.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_Band_P_Height")]
		[DefaultValue(typeof(Unit), "")]
        public Unit Height
        {
            get
            {
				return this.GetValue(HEIGHT_KEY, Unit.Empty);
            }
            set
            {
				this.SetValue(HEIGHT_KEY, value);
            }
        }

		/// <summary>
		/// Specifies the width of the corresponding HTMTable.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_Band_P_Width")]
        [DefaultValue(typeof(Unit), "")]
        public Unit Width
        {
            get
            {
                return this.GetValue(WIDTH_KEY, Unit.Empty);
            }
            set
            {
                this.SetValue(WIDTH_KEY, value);
            }
        }

		/// <summary>
		/// Indicates the default column width for columns in this band.
		/// </summary>
		[NotifyParentProperty(true)]
        [LocalizedDescription("LD_WDG_P_DefaultColumnWidth")]
        [DefaultValue(typeof(Unit), "")]
        public Unit DefaultColumnWidth
        {
            get
            {
                Unit val = this.GetValue(DEFAULT_COLUMN_WIDTH_KEY, Unit.Empty);
                return val;
            }
            set
            {
                // Negative widths are rejected. Unit.Empty has a value of 0, so it passes and
                // clears the setting.
                if (value.Value < 0)
                {
                    throw new Exception(SR.GetString("WDG_DefaultColumnWidth_Exception"));
                }
                this.SetValue(DEFAULT_COLUMN_WIDTH_KEY, value);
            }
        }

		/// <summary>
		/// A collection of the <b>GridField</b>s corresponding to a particular <b>Band</b>.
		/// </summary>
		/// <remarks>
		/// Can be set at design time/runtime.
		/// </remarks>
		/// <seealso cref="GridFieldCollection">GridFieldCollection Class</seealso>
		/// <seealso cref="GridField">GridField</seealso> 
		[LocalizedDescription("LD_WDG_P_Columns")]
		[LocalizedCategory("LC_Layout")]
        [Editor("Infragistics.Web.UI.Design.BandColumnsTypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[MergableProperty(false)]
		public GridFieldCollection Columns
        {
            get
            {
                if (_columnsCollection == null)
                {
                    _columnsCollection = new GridFieldCollection();
					_columnsCollection.Band = this;

					// Columns created late must begin tracking at once, or changes made to them
					// now would not be saved.
					if (this.IsTrackingViewState)
						((IStateManager)_columnsCollection).TrackViewState();
                }

                return _columnsCollection;
            }
        }

		protected bool ShouldSerializeColumns()
		{
			// Columns are always serialized, even when the collection is empty.
			return true;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasColumns
		{
			get
			{
				// This reports whether the column collection exists without creating it, unlike
				// Columns.
				return (_columnsCollection != null);
			}		
		}

        /// <summary>
        /// Gets a <see cref="Behaviors"/> collection that holds all behaviors supported by the <b>WebHierarchicalDataGrid.</b> 
        /// </summary>
        [LocalizedDescription("LD_P_Behaviors")]
        [LocalizedCategory("LC_Behavior")]
        [Editor("Infragistics.Web.UI.Design.BandBehaviorsTypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [TypeConverter("Infragistics.Web.UI.Design.ExpandableCollectionConverter,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [NotifyParentProperty(true)]
        [MergableProperty(false)]
        [DefaultValue(null)]
        public Behaviors Behaviors
        {
            get
            {
                if (_behaviors == null)
                {
                    _behaviors = new BandBehaviors();
                    _behaviors.Owner = this;

					// Behaviors created late must begin tracking at once, or changes made to them
					// now would not be saved.
					if (this.IsTrackingViewState)
						((IStateManager)_behaviors).TrackViewState();
                }

                return _behaviors;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool BandHasBehaviors
        {
            get
            {
                // This reports whether behaviors exist without creating them, unlike Behaviors.
                return (_behaviors != null);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeAutoPostBackFlags()
        {
            // The flags are serialized only when they exist and hold some setting.
            return _autoPostBackFlags != null && !_autoPostBackFlags.IsEmpty;
        }	

        [LocalizedDescription("LD_P_ColumnResizingAutoPostBackFlags")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [NotifyParentProperty(true)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public DataGridAutoPostBackFlags AutoPostBackFlags
        {
            get
            {
                if (_autoPostBackFlags == null)
                {
                    // The current tracking state is passed in at construction, because
                    // TrackViewState on the band does not reach this object.
                    _autoPostBackFlags = new DataGridAutoPostBackFlags(IsTrackingViewState);
                }

                return _autoPostBackFlags;
            }
        }

        #region IBand Members

        internal EventHandlerList BehaviorEvents
        {
            get
            {
                // Handler lists are created on first use. The static objects above serve as the
                // keys, one per event, by object identity.
                if ( _events == null )
                    _events = new EventHandlerList();

                return _events;
            }
        }
        #endregion // IBand Members

        #region IBand Implementation


		// A hidden property that indicates whether the band has had empty island behavior enabled - it is 
		// separate from the band property _enableEmptyRowIslands to allow for lazy initialization to 
		// check the owning grid, should no specific band setting be made.
		internal bool EnableEmptyRowIslandsInternal
		{
			// The raw fields are read here without resolving them from the grid, so an unresolved
			// setting counts as false. Childless row population being on is enough to count as
			// enabled.
			get
			{
				// If childless populate is enabled then we consider this enabled as well.
				return (_enableEmptyRowIslands == true || _enableChildlessRowsPopulation == true);
			}
		}

        System.Collections.IList IBand.OwnerCollection
        {
            get 
            {
                return _ownerCollection;
            }
        }

        #region BandIndexAddress
        /// <summary>
        /// The address is the parent's address, an underscore, and this band's index. For example,
        /// if the parent's address is "0" and this band is at index 1, the result is "0_1". The
        /// band must be in a collection whose Owner implements IBand.
        /// </summary>
        string IBand.BandIndexAddress
        {
            get
            {
                return ((IBand)OwnerCollection.Owner).BandIndexAddress + "_" + this.Index;
            }
        }
        #endregion //BandIndexAddress

		#region EnableEmptyRowIslands
		private Nullable<bool> _enableEmptyRowIslands = null;
		private Nullable<bool> _enableChildlessRowsPopulation = null;

		bool IBand.EnableEmptyRowIslands
		{
			get
			{
				// We need to initialize the banded empty row load behavior 
				// here since we don't want to force it if its not used
				if (this._enableEmptyRowIslands == null)
					this.Owner.ResolveEnableEmptyRowIslands(this);

				// A null value that is still unresolved after the call yields false.
				return this._enableEmptyRowIslands == true && this._enableEmptyRowIslands.HasValue;
			}
			set
			{
				this._enableEmptyRowIslands = value;
			}
		}

		bool IBand.EnableChildlessRowsPopulation
		{
			get
			{
				// We need to initialize the banded empty row load behavior 
				// here since we don't want to force it if its not used
				if (this._enableChildlessRowsPopulation == null)
					this.Owner.ResolveEnableEmptyRowIslands(this);

				return (this._enableChildlessRowsPopulation == true) && this._enableChildlessRowsPopulation.HasValue;
			}
			set
			{
				this._enableChildlessRowsPopulation = value;
			}
		}

		bool IBand.HasEmptyRowIslandBands
		{
			get
			{
				// Enumerating Bands creates an empty child collection if there was none. Any one
				// child with either setting on is enough.
				foreach (IBand band in this.Bands)
				{
					if (band.EnableEmptyRowIslands == true || band.EnableChildlessRowsPopulation == true)
						return true;
				}
				
				// A self-referencing band acts as its own child, so its own settings are also
				// checked.
				if (this.IsSelfReference)
				{
					if (((IBand)this).EnableEmptyRowIslands || ((IBand)this).EnableChildlessRowsPopulation)
						return true;
				}

				return false;
			}
		}
	
		#endregion //EnableEmptyRowIslands

		void IBand.OnLoad()
		{
			this.OnLoad();
		}

		void IBand.OnUnLoad()
		{
			this.OnUnload();
		}

		#endregion // IBand Implementation

		public string GetObjectType()
		{
			return this.GetType().Name;
		}

		#region ObjectBase

		/// <summary>
		/// Called after the band has been attached to the collection, the colleciton has been attached yto the grid and the grid is attached to the page
		/// </summary>
		protected internal virtual void OnLoad()
		{
			// The handler is subscribed at most once. The cached delegate stops repeated loads
			// from adding duplicate subscriptions, and it is kept so that OnUnload can remove the
			// same instance.
			if (this.Owner != null && this.Owner.InitialDataBindDepth >= 0 && this._registerScripts == null)
			{
				this._registerScripts = new Infragistics.Web.UI.GridControls.GridBehaviorEvents.RegisterScriptsHandler(this.BehaviorEvents_RegisterScripts);
				this.Owner.GridView.BehaviorEvents.RegisterScripts += this._registerScripts;
			}
		}

		private void BehaviorEvents_RegisterScripts(object sender, RegisterScriptsEventArgs e)
		{
			// Scripts are registered for every behavior on this band whenever the grid view raises
			// RegisterScripts.
			foreach (IGridBehavior behavior in this.Behaviors)
			{
				behavior.RegisterScripts(e.ScriptReferences);
			}
		}

		/// <summary>
		/// Called just after the band has been removed from the collection
		/// </summary>
		protected internal virtual void OnUnload()
		{
			// The handler is removed only when OnLoad actually subscribed it. Clearing the field
			// allows a later OnLoad to subscribe again.
			if (this._registerScripts != null)
			{
				this.Owner.GridView.BehaviorEvents.RegisterScripts -= this._registerScripts;
				this._registerScripts = null;
			}

			// Reading Behaviors creates an empty behavior collection if there is none, so this
			// call always runs.
			this.Behaviors.UnloadBehaviors();
		}

		#endregion //ObjectBase

        #region Index
        /// <summary>
        /// Gets the zero-based index of the current band from the collection in which is added.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Index
        {
            get
            {
                // -1 is returned for a band that is not in any collection.
                if (this.OwnerCollection == null)
                    return -1;

                return this.OwnerCollection.IndexOf(this);
            }
        }
        #endregion // Index

        #region ICollectionObject Members

        void ICollectionObject.OnRemovedFromCollection(ObjectCollection owner)
        {
            // Only the collection link is cleared. The cached _owner is kept.
            _ownerCollection = null;            
        }

		void ICollectionObject.OnAddedToCollection(ObjectCollection owner)
        {
            // The collection must be set before OwnerInternal, because the owner setter may read
            // Bands and rebuild the buttons.
            _ownerCollection = owner as BandCollection;
			this.OwnerInternal = _ownerCollection.ControlMain as WebHierarchicalDataGrid;            
        }

        void ICollectionObject.SetDirty()
        {
            // Every existing key is marked dirty so that the whole band state is written to view
            // state, not just the values changed since tracking began.
            System.Collections.ICollection tsc = this.ViewState.Keys;
            foreach (string key in tsc)
            {
                ViewState.SetItemDirty(key, true);
            }
        }

        #endregion

		#region ViewState

		/// <summary>
		/// Implementation of the IStateManager interface
		/// Saves the state of the band and its nested objects
		/// </summary>
		protected override Object SaveViewState()
		{
			// Every nested object takes one fixed slot, null when it has not been created, so that
			// LoadViewState can restore by position. Adding a slot means adding a matching read at
			// the same position in LoadViewState. The null checks keep saving from creating
			// objects through the lazy getters.
			ArrayList NestedStates = new ArrayList();

			NestedStates.Add(base.SaveViewState());

            NestedStates.Add(
                _columnsCollection == null ? null :
                ((IStateManager)this.Columns).SaveViewState());

            NestedStates.Add(
                _expandButton == null ? null :
                ((IStateManager)this.ExpandButton).SaveViewState());

			NestedStates.Add(
                _collapseButton == null ? null : 
                ((IStateManager)this.CollapseButton).SaveViewState());

			NestedStates.Add(
                _bands == null ? null :
                ((IStateManager)this.Bands).SaveViewState());

            NestedStates.Add(
                _behaviors == null ? null :
                ((IStateManager)this.Behaviors).SaveViewState());

            NestedStates.Add(
                _groupingSettings == null ? null :
                ((IStateManager)this.GroupingSettings).SaveViewState());

            NestedStates.Add(
                _autoPostBackFlags == null ? null :
                ((IStateManager)this.AutoPostBackFlags).SaveViewState());

			return NestedStates;
		}


		/// <summary>
		/// Implementation of the IStaeManager interface
		/// Sets the values of all dirty properties and objects from the persisted state back to the active control
		/// </summary>
		protected override void LoadViewState(Object savedState)
		{
			// The slot order here must match SaveViewState exactly: base, columns, expand button,
			// collapse button, child bands, behaviors, grouping settings, then postback flags. A
			// null slot means that nested object had not been created when the state was saved, so
			// it is skipped rather than created.
			ArrayList NestedStates = (ArrayList)savedState;
			int i = 0;

			base.LoadViewState(NestedStates[i++]);

			if (NestedStates[i] != null)
				((IStateManager)this.Columns).LoadViewState(NestedStates[i]);

			i++;

			if (NestedStates[i] != null)
				((IStateManager)this.ExpandButton).LoadViewState(NestedStates[i]);

			i++;

			if (NestedStates[i] != null)
				((IStateManager)this.CollapseButton).LoadViewState(NestedStates[i]);

			i++;

			if (NestedStates[i] != null)
				((IStateManager)this.Bands).LoadViewState(NestedStates[i]);

			i++;

			if (NestedStates[i] != null)
				((IStateManager)this.Behaviors).LoadViewState(NestedStates[i]);

			i++;

			if (NestedStates[i] != null)
				((IStateManager)this.GroupingSettings).LoadViewState(NestedStates[i]);

			i++;
                    
			// Only this last slot is checked against Count, so a saved list with seven entries and
			// no postback flags slot still loads without an index error.
			if (NestedStates.Count > i && NestedStates[i] != null)
				((IStateManager)this.AutoPostBackFlags).LoadViewState(NestedStates[i]);
        }


		/// <summary>
		/// Implementation of the IStateManager interface
		/// Starts tracking the state of the control for any change to any
		/// property defined by the ViewState approach
		/// </summary>
		protected override void TrackViewState()
		{
			base.TrackViewState();

			// Only nested objects that already exist are told to track here. Objects created later
			// start tracking in their own lazy getters, which check IsTrackingViewState. The
			// postback flags take the tracking flag when they are constructed.
			if (((IStateManager)this).IsTrackingViewState)
			{
                if (this._columnsCollection != null)
                    ((IStateManager)this._columnsCollection).TrackViewState();
                
                if (this._expandButton != null)
                    ((IStateManager)this._expandButton).TrackViewState();
                
                if (this._collapseButton != null)
                    ((IStateManager)this._collapseButton).TrackViewState();
                
                if (this._bands != null)
                    ((IStateManager)this._bands).TrackViewState();
                
                if (this._behaviors != null)
                    ((IStateManager)this._behaviors).TrackViewState();

                if (this._groupingSettings != null)
                    ((IStateManager)this._groupingSettings).TrackViewState();
			}
		}
		#endregion // ViewState

        #region SaveClientProperties
        /// <summary>
        /// Collects and updates the client only properties
        /// </summary>
        protected override void SaveClientProperties()
		{
			this.WriteClientOnlyProperty("dataMem", this.DataMember);
            this.WriteClientOnlyProperty("key", this.Key);
            this.WriteClientOnlyProperty("idxAdr", ((IBand)this).BandIndexAddress);
            // A band without a column collection reports 0 columns, so no collection is created
            // just to count it.
            this.WriteClientOnlyProperty("colNum", this.HasColumns ? this.Columns.Count : 0);
            
            base.SaveClientProperties();
        }
        #endregion //SaveClientProperties

        #region SaveClientObjects
        /// <summary>
        /// Collects all client behave objects
        /// </summary>
        protected override void SaveClientObjects(ArrayList propertyObjectList)
        {
            base.SaveClientObjects(propertyObjectList);
            // The order written here is read back by position in LoadClientObjects, so both
            // methods must change together.
            propertyObjectList.Add(this.GroupingSettings);

            // The counter tells the client, and later LoadClientObjects, how many column entries
            // follow it.
            BehaviorCount behaviorCounter = new BehaviorCount(this.HasColumns ? this.Columns.Count : 0);
            propertyObjectList.Add(behaviorCounter);

            if (this.HasColumns)
            {
                foreach (GridField column in this.Columns)
                {
                    propertyObjectList.Add(column);
                }
            }

            foreach (Band band in this.Bands)
            {
                propertyObjectList.Add(band);
            }
        }
        #endregion //SaveClientObjects

        #region LoadClientObjects
        /// <summary>
        /// Dispatches the client behave objects to the right server side objects
        /// </summary>
        protected override int LoadClientObjects(object[] objects)
        {
            // The layout read here must match SaveClientObjects: base objects, grouping settings,
            // the behavior counter, one entry per column, then one entry per child band. Column
            // entries are stepped over by the count from the client, not read. For example, if the
            // base returns 2, the counter reports 3 and there are 2 bands, grouping is read at 2
            // and the counter at 3. Columns occupy 4 to 6, bands are read at 7 and 8, and 9 is
            // returned.
            int index = base.LoadClientObjects(objects);

            ((IClientState)this.GroupingSettings).LoadClientState(objects[index] as object[]);
            index ++;

            BehaviorCount behaviorCounter = new BehaviorCount(0);
            ((IClientState)behaviorCounter).LoadClientState(objects[index] as object[]);
            index ++;

            // The column count comes from the client payload, not from this.Columns, so the offset
            // stays aligned with what was actually sent.
            index += behaviorCounter.Count;

            // Each band is matched by position, so the server's band count and order must match
            // what SaveClientObjects wrote on the previous render.
            for (int i = 0; i < this.Bands.Count; i++)
            {
                ((IClientState)this.Bands[i]).LoadClientState(objects[index + i] as object[]);
            }

            return index + this.Bands.Count;
        }
        #endregion //LoadClientObjects

	}
}
