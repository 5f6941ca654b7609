/*
 * Holds the group-by configuration for one band of a hierarchical grid, or for the grid itself,
 * and carries out group-by requests sent from the client. Scalar settings live in view state under
 * short keys, and each has an internal Resolved getter. For a child band that never set a value,
 * that getter walks up through the owning bands to the grid and takes the first value it finds.
 * The grouped-column list, per-column settings and remove button are created on first access and
 * join view-state tracking then; they are saved and restored in fixed slot orders that the paired
 * save and load methods must keep in step. ProcessCallBack maps an action name and argument
 * dictionary to a band, lets the grid veto the change, edits that band's grouped columns and flags
 * the affected grid views to rebind.
 */
namespace Infragistics.Web.UI.GridControls
{
    #region Using Directives
    using System;
    using System.ComponentModel;
    using System.Web.UI;
    using Infragistics.Web.UI.Framework;
    using Infragistics.Web.UI.Framework.AppStyling;
    using System.Collections.Generic;
    using System.Collections;
    using System.Text;
    #endregion
    /// <summary>
    /// Works for either kind of owner: when _band is the grid, settings are read as they are; for
    /// any other band, values never set are inherited from the owning band reached through
    /// OwnerCollection.Owner.
    /// </summary>
    public class GroupingSettings : ObjectBase, IColumnSettings
    {
        #region CONSTANTS
        /// <summary>
        /// View-state keys for the scalar properties. Each Resolved getter tests ViewState under
        /// the same key to tell an explicit value from an inherited one, so changing or sharing a
        /// key alters both what is stored and what is inherited.
        /// </summary>
        private const string ENABLE_COLUMN_GROUPING = "P0";
        private const string ENABLE_INHERITANCE     = "P1";
        private const string GROUPED_ROW_CSS_CLASS  = "P2";
        private const string GROUPED_COLUMN_CSS_CLASS = "P3";
        private const string GROUPED_BAND_CSS_CLASS = "P4";
        private const string SHOW_REMOVE_BUTTON     = "P5";
        private const string GROUPED_ROW_TEXT_MASK  = "P6";
        private const string TOP_DRAG_INDICATOR_CSS_CLASS = "P7";
        private const string MIDDLE_DRAG_INDICATOR_CSS_CLASS = "P8";
        private const string BOTTOM_DRAG_INDICATOR_CSS_CLASS = "P9";
        private const string DRAG_MARKUP_CSS_CLASS = "P10";
        private const string INDENTATION_FACTOR = "P11";
        private const string ASCENDING_IMAGE_URL_PROP = "P12";
        private const string DESCENDING_IMAGE_URL_PROP = "P13";
        private const string ASCENDING_IMAGE_ALT_PROP = "P14";
        private const string DESCENDING_IMAGE_ALT_PROP = "P15";
        private const string INITIAL_EXPAND_STATE = "P16";
        private const string SHOW_BAND_IN_GROUP_BY_AREA = "P17";
        private const string ENABLE_CELL_MERGING = "P18";

        /// <summary>
        /// Fallback for IndentationFactor and also the value named in its DefaultValue attribute;
        /// the two must stay equal for the designer to treat an unchanged value as default and skip
        /// persisting it.
        /// </summary>
        internal const int DefaultIndentFactor = 20;

        /// <summary>
        /// Default image file names that InitializeRemoveButton hands to SetupDefaultImages for the
        /// normal, hover and pressed states.
        /// </summary>
        public const string RemoveBtnImageUrl = "ighg_Remove.gif";
        public const string RemoveBtnImageUrlHovered = "ighg_RemoveHover.gif";
        public const string RemoveBtnImageUrlPressed = "ighg_RemovePressed.gif";
        
        #endregion //CONSTANTS

        #region MEMBERS
        /// <summary>
        /// Stays null until GroupedColumns is first read, so SaveViewState and TrackViewState can
        /// skip a collection that was never created.
        /// </summary>
        private GroupedColumns _groupedColumns;
        /// <summary>
        /// Replaced with a new instance on each InitializeRemoveButton call; HasRemoveButton
        /// reports whether it exists yet.
        /// </summary>
        private GridBehaviorsImageButton _removeButton;
        /// <summary>
        /// Backing store behind both the public ColumnSettings and the explicit
        /// IColumnSettings.ColumnSettings; created by the explicit getter.
        /// </summary>
        private ColumnGroupingSettings _settings;
        /// <summary>
        /// Either the WebHierarchicalDataGrid itself or a child Band; the Resolved getters and
        /// ResolveCssClass cast it to Band whenever it is not the grid.
        /// </summary>
        private IBand _band;
        /// <summary>
        /// A single comparer instance shared by every GroupingSettings object, returned by
        /// ResolveGroupComparer when a column has no comparer of its own.
        /// </summary>
        private static DefaultGroupComparer _defaultGroupComparer = new DefaultGroupComparer();
        #endregion //MEMBERS
        
        #region CTOR
        public GroupingSettings(IBand band)
        {
            // Only the owner is stored; the collections and remove button are built later on first
            // access.
            _band = band;
        }
        #endregion //CTOR

        #region ENABLECOLOUMNGROUPING PROPERTY

        /// <summary>
        /// This property specifies whether users of specific band are allowed to use grouping on its columns. Accepts and returns  the following values  (from DefaultableBoolean enum): NotSet, False - disables the grouping, True - enables the grouping.
        /// </summary>
        [DefaultValue(DefaultableBoolean.NotSet), NotifyParentProperty(true), LocalizedDescription("LD_GS_P_EnableColumnGrouping")]
        public virtual DefaultableBoolean EnableColumnGrouping
        {
            // NotSet means the value comes from the owning band; EnableColumnGroupingResolved
            // turns the three states into a bool.
            get { return this.GetValue(ENABLE_COLUMN_GROUPING, DefaultableBoolean.NotSet); }
            set { this.SetValue(ENABLE_COLUMN_GROUPING, value); }
        }
        #endregion //ENABLECOLOUMNGROUPING

        #region INITIALROWEXPANDSTATE
        /// <summary>
        ///  Indicates whether the Group-By grouping will be initially expanded or collapsed. Note: Works on initial binding only. Set EnableClientRendering to true to use collapse and expand feature and this property with Group-by.
        /// </summary>
        [NotifyParentProperty(true), DefaultValue(ExpandState.Expanded), LocalizedDescription("LD_GS_P_InitialRowExpandState")]
        public ExpandState InitialRowExpandState
        {
            get { return (ExpandState)this.GetValue(INITIAL_EXPAND_STATE, ExpandState.Expanded); }
            set { this.SetValue(INITIAL_EXPAND_STATE, value); }
        }
        /// <summary>
        /// Inheritance rule shared by all Resolved getters here: a missing ViewState entry means
        /// this band never set the value, so the request passes to the owning band, repeating up
        /// the chain until a band that set it or the grid. Example: grid set to Collapsed, child
        /// and grandchild unset; the grandchild resolves to Collapsed after two hops.
        /// </summary>
        internal ExpandState InitialRowExpandStateResolved
        {
            get
            {
                // The grid ends the walk even when it has no value, returning
                // InitialRowExpandState with its Expanded fallback.
                if (_band != null && !(_band is WebHierarchicalDataGrid) && this.ViewState[INITIAL_EXPAND_STATE] == null)
                {

                    //if it's inherited
                    return ((IBand)((Band)_band).OwnerCollection.Owner).GroupingSettings.InitialRowExpandStateResolved;
                }
                return InitialRowExpandState;
            }
        }
        #endregion //INITIALROWEXPANDSTATE

        #region SHOWBANDINGROUPBYAREA
         /// <summary>
        ///  Indicates whether a Band's label will be displayed in a Band's grouping area row.
        /// </summary>
        [NotifyParentProperty(true), DefaultValue(true), LocalizedDescription("LD_GS_P_ShowBandInGroupByArea")]
        public bool ShowBandInGroupByArea
        {
            get { return this.GetValue(SHOW_BAND_IN_GROUP_BY_AREA, true); }
            set { this.SetValue(SHOW_BAND_IN_GROUP_BY_AREA, value); }
        }
        /// <summary>
        /// Same walk as InitialRowExpandStateResolved; when no band up to the grid sets it, the
        /// result is the fallback true.
        /// </summary>
        internal bool ShowBandInGroupByAreaResolved
        {
            get
            {
                if (_band != null && !(_band is WebHierarchicalDataGrid) && this.ViewState[SHOW_BAND_IN_GROUP_BY_AREA] == null)
                {

                    //if it's inherited
                    return ((IBand)((Band)_band).OwnerCollection.Owner).GroupingSettings.ShowBandInGroupByAreaResolved;
                }
                return ShowBandInGroupByArea;
            }
        }
        #endregion //SHOWBANDINGROUPBYAREA

        #region COLUMNSETTINGS
        /// <summary>
        /// If you have specific things you want to do with the column comparer in the data you can setup each column individually.
        /// </summary>
        [PersistenceMode(System.Web.UI.PersistenceMode.InnerProperty), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocalizedDescription("LD_GS_P_ColumnSettings")]
        [System.ComponentModel.Editor("Infragistics.Web.UI.Design.GroupedColumnSettingCollectionTypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        public ColumnGroupingSettings ColumnSettings
        {
            // Returns the same lazily created instance as the explicit
            // IColumnSettings.ColumnSettings, cast to its concrete type.
            get { return ((IColumnSettings)this).ColumnSettings as ColumnGroupingSettings; }
        }
        /// <summary>
        /// Always true, so the designer persists the column settings even when the collection is
        /// empty.
        /// </summary>
        protected bool ShouldSerializeColumnSettings()
        {
            return true;
        }
        #endregion //COLUMNSETTINGS

        #region GROUPEDCOLUMNS
        /// <summary>
        /// The collection of grouped columns. 
        /// </summary>
        [NotifyParentProperty(true)]
        [PersistenceMode(System.Web.UI.PersistenceMode.InnerProperty)]
        [LocalizedDescription("LD_GS_P_GroupedColumns")]
        [System.ComponentModel.Editor("Infragistics.Web.UI.Design.GroupedColumnsItemCollectionTypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public GroupedColumns GroupedColumns
        {
            get
            {
                // Lazy creation with this settings object passed as the collection's owner.
                if (_groupedColumns == null)
                {
                    _groupedColumns = new GroupedColumns(this);


                    // If this object already tracks view state, the new collection must start
                    // tracking too, or changes made to it in this request would not be saved;
                    // TrackViewState handles collections that existed before tracking began.
                    if ((this as System.Web.UI.IStateManager).IsTrackingViewState)
                        (_groupedColumns as System.Web.UI.IStateManager).TrackViewState();
                }
                return _groupedColumns;
            }
        }
        /// <summary>
        /// Always true, so the grouped columns are always persisted by the designer.
        /// </summary>
        protected bool ShouldSerializeGroupedColumns()
        {
            return true;
        }
        #endregion //GROUPEDCOLUMNS

        #region GROUPEDROWCSSCLASS
        /// <summary>
        /// Specifies the CSS class applied to the Grouped rows in the WebHierarchicalDataGrid.
        /// </summary>
        [DefaultValue("")]
        [LocalizedDescription("LD_GS_P_GroupedRowCssClass")]
        [NotifyParentProperty(true)]
        public string GroupedRowCssClass
        {
            get { return this.GetValue(GROUPED_ROW_CSS_CLASS, string.Empty); }
            set { this.SetValue(GROUPED_ROW_CSS_CLASS, value); }
        }
        /// <summary>
        /// A band's own class is never merged with its parent's: the first band up the chain that
        /// set one wins, and the empty-string fallback applies only when the grid has none either.
        /// </summary>
        internal string GroupedRowCssClassResolved
        {
            get
            {
                if (_band != null && !(_band is WebHierarchicalDataGrid) && this.ViewState[GROUPED_ROW_CSS_CLASS] == null)
                {

                    //if it's inherited
                    return ((IBand)((Band)_band).OwnerCollection.Owner).GroupingSettings.GroupedRowCssClassResolved;
                }
                return GroupedRowCssClass;
            }
        }
        #endregion //GROUPEDROWCSSCLASS

        #region GROUPEDCOLUMNCSSCLASS
        /// <summary>
        /// Specifies the CSS class applied to the Grouped Columns in the WebHierarchicalDataGrid.
        /// </summary>
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_GS_P_GroupedColumnLabelCssClass")]
        [DefaultValue("")]
        public string GroupedColumnLabelCssClass
        {
            get { return this.GetValue(GROUPED_COLUMN_CSS_CLASS, string.Empty); }
            set { this.SetValue(GROUPED_COLUMN_CSS_CLASS, value); }
        }
        /// <summary>
        /// Feeds the three grouped column label entries written in SaveClientProperties, each
        /// joined with a different style role.
        /// </summary>
        internal string GroupedColumnLabelCssClassResolved
        {
            get
            {
                if (_band != null && !(_band is WebHierarchicalDataGrid) && this.ViewState[GROUPED_COLUMN_CSS_CLASS] == null)
                {

                    //if it's inherited
                    return ((IBand)((Band)_band).OwnerCollection.Owner).GroupingSettings.GroupedColumnLabelCssClassResolved;
                }
                return GroupedColumnLabelCssClass;
            }
        }
        #endregion //GROUPEDCOLUMNCSSCLASS

        #region GROUPEDBANDCSSCLASS
        /// <summary>
        /// Specifies the CSS class applied to the Grouped bands in the WebHierarchicalDataGrid.
        /// </summary>
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_GS_P_GroupedBandCssClass")]
        public string GroupedBandCssClass
        {
            get { return this.GetValue(GROUPED_BAND_CSS_CLASS, string.Empty); }
            set { this.SetValue(GROUPED_BAND_CSS_CLASS, value); }
        }
        /// <summary>
        /// Resolved by the same owner-chain walk as the other CSS settings.
        /// </summary>
        internal string GroupedBandCssClassResolved
        {
            get
            {
                if (_band != null && !(_band is WebHierarchicalDataGrid) && this.ViewState[GROUPED_BAND_CSS_CLASS] == null)
                {
                    //if it's inherited
                    return ((IBand)((Band)_band).OwnerCollection.Owner).GroupingSettings.GroupedBandCssClassResolved;
                }
                return GroupedBandCssClass;
            }
        }
        #endregion //GROUPEDBANDCSSCLASS

        #region SHOWREMOVEBUTTON
        /// <summary>
        /// When used, this property allows the display of the 'x' button in the grouped area representing ungrouping.
        /// </summary>
        [DefaultValue(true)]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_GS_P_ShowRemoveButton")]
        public bool ShowRemoveButton
        {
            get { return this.GetValue(SHOW_REMOVE_BUTTON, true); }
            set { this.SetValue(SHOW_REMOVE_BUTTON, value); }
        }
        /// <summary>
        /// Decides the client's gsShowRemvBtn value; the RemoveButton object itself is sent in
        /// SaveClientObjects whatever this resolves to.
        /// </summary>
        internal bool ShowRemoveButtonResolved
        {
            get
            {
                if (_band != null && !(_band is WebHierarchicalDataGrid) && this.ViewState[SHOW_REMOVE_BUTTON] == null)
                {

                    //if it's inherited
                    return ((IBand)((Band)_band).OwnerCollection.Owner).GroupingSettings.ShowRemoveButtonResolved;
                }
                return ShowRemoveButton;
            }
        }
        #endregion //SHOWREMOVEBUTTON

        #region REMOVEBUTTON

        ///<summary>
        ///Gets the object that represents the image that will be displayed inside the grouped column.
        ///</summary>
        /// <remarks>
        /// The image is displayed only if the <see cref="ShowRemoveButton"/> property is set to true.
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(System.Web.UI.PersistenceMode.InnerProperty)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [LocalizedCategory("LC_Appearance")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_GS_P_RemoveButton")]
        public GridBehaviorsImageButton RemoveButton
        {
            get
            {
                // InitializeRemoveButton assigns _removeButton itself, so its return value is not
                // needed here.
                if (_removeButton == null)
                    InitializeRemoveButton();

                return _removeButton;
            }
        }

        /// <summary>
        /// Builds a fresh button bound to the grid's RunBot and carries over alt text and the three
        /// image URLs. They come from this object's previous button if one exists, otherwise from
        /// the grid-level button if that has been created, otherwise nothing is copied. Default
        /// image names are then applied; when no grid can be found, the button gets a RunBot built
        /// with null.
        /// </summary>
        internal GridBehaviorsImageButton InitializeRemoveButton()
        {
            WebHierarchicalDataGrid whdg = null;
            // The owning grid is the band itself at the top level, otherwise the Band's Owner.
            if (_band != null)
                if (_band is WebHierarchicalDataGrid)
                    whdg = (WebHierarchicalDataGrid)_band;
                else
                    whdg = ((Band)_band).Owner;

            if (whdg == null)
            {
                _removeButton = new GridBehaviorsImageButton(new RunBot(null), "", SR.GetString("LD_WHDG_RemoveBtnToolTip"));
            }
            else
            {
                GridBehaviorsImageButton rb = new GridBehaviorsImageButton(whdg.RunBot, "", SR.GetString("LD_WHDG_RemoveBtnToolTip"));
                // The old instance is still in _removeButton here because the field is only
                // replaced after the copy, so its values survive the rebuild.
                if (this.HasRemoveButton)
                {
                    rb.AltText = _removeButton.AltText;
                    rb.ImageUrl = _removeButton.ImageUrl;
                    rb.HoverImageUrl = _removeButton.HoverImageUrl;
                    rb.PressedImageUrl = _removeButton.PressedImageUrl;
                }
                else
                {
                    // Guarded by HasRemoveButton so the grid's own button is not created just to
                    // copy empty values from it.
                    if (whdg.GroupingSettings.HasRemoveButton)
                    {
                        rb.AltText = whdg.GroupingSettings.RemoveButton.AltText;
                        rb.ImageUrl = whdg.GroupingSettings.RemoveButton.ImageUrl;
                        rb.HoverImageUrl = whdg.GroupingSettings.RemoveButton.HoverImageUrl;
                        rb.PressedImageUrl = whdg.GroupingSettings.RemoveButton.PressedImageUrl;
                    }
                }
                _removeButton = rb;
            }

            // Runs on both paths, after any copied URLs are set.
            _removeButton.SetupDefaultImages(GroupingSettings.RemoveBtnImageUrl, GroupingSettings.RemoveBtnImageUrlHovered, GroupingSettings.RemoveBtnImageUrlPressed);
            return _removeButton;
        }

        /// <summary>
        /// Gets if the <see cref="RemoveButton"/> property is set.
        /// </summary>
        internal bool HasRemoveButton
        {
            // Checks the field only and never calls the RemoveButton getter, so it never creates
            // the button.
            get { return _removeButton != null; }
        }
        #endregion //REMOVEBUTTON

        #region GROUPEDROWTEXTMASK
        /// <summary>
        /// Specifies a string template that is used for formatting the caption for the Grouped row in the WebHierarchicalDataGrid.
        /// The string can be a combination of string literal and 3 default place holders which are arguments to the String's Format method.
        /// {0} represents the column title
        /// {1} represents the column value
        /// {2} represents the number of rows under the Grouped row
        /// </summary>
        [DefaultValue("{0}: {1} ({2})")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_GS_P_GroupedRowTextMask")]
        public string GroupedRowTextMask
        {
            // The fallback is a String.Format pattern over title, value and row count; for title
            // City, value Paris and 3 rows it gives City: Paris (3).
            get { return this.GetValue(GROUPED_ROW_TEXT_MASK, "{0}: {1} ({2})"); }
            set { this.SetValue(GROUPED_ROW_TEXT_MASK, value); }
        }
        internal string GroupedRowTextMaskResolved
        {
            get
            {
                if (_band != null && !(_band is WebHierarchicalDataGrid) && this.ViewState[GROUPED_ROW_TEXT_MASK] == null)
                {

                    //if it's inherited
                    return ((IBand)((Band)_band).OwnerCollection.Owner).GroupingSettings.GroupedRowTextMaskResolved;
                }
                return GroupedRowTextMask;
            }
        }
        #endregion //GROUPEDROWTEXTMASK

        #region INDENTATIONFACTOR
        /// <summary>
        /// Allows controlling the indentation for grouping hierarchy levels.
        /// </summary>
        [DefaultValue(DefaultIndentFactor)]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_GS_P_IndentationFactor")]
        public int IndentationFactor
        {
            get { return this.GetValue(INDENTATION_FACTOR, DefaultIndentFactor); }
            set { this.SetValue(INDENTATION_FACTOR, value); }
        }

        /// <summary>
        /// Resolved up the band chain like the string settings; if nothing is set anywhere, it ends
        /// at DefaultIndentFactor, 20.
        /// </summary>
        internal int IndentationFactorResolved
        {
            get
            {
                if (_band != null && !(_band is WebHierarchicalDataGrid) && this.ViewState[INDENTATION_FACTOR] == null)
                {
                    return ((IBand)((Band)_band).OwnerCollection.Owner).GroupingSettings.IndentationFactorResolved;
                }
                return IndentationFactor;
            }
        }
        #endregion //INDENTATIONFACTOR

        #region DRAGINDICATORSCSSCLASSES
        /// <summary>
        /// Specifies the drag-drop behavior indicator appearance for the left edge of grouping header cells.
        /// </summary>
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        [LocalizedDescription("LD_P_TopDragIndicatorCssClass")]
        public string TopDragIndicatorCssClass
        {
            get { return this.GetValue(TOP_DRAG_INDICATOR_CSS_CLASS, string.Empty); }
            set { this.SetValue(TOP_DRAG_INDICATOR_CSS_CLASS, value); }
        }

        /// <summary>
        /// Sent to the client joined with style role 17 in SaveClientProperties.
        /// </summary>
        internal string TopDragIndicatorCssClassResolved
        {
            get
            {
                if (_band != null && !(_band is WebHierarchicalDataGrid) && this.ViewState[TOP_DRAG_INDICATOR_CSS_CLASS] == null)
                {
                    //if it's inherited
                    return ((IBand)((Band)_band).OwnerCollection.Owner).GroupingSettings.TopDragIndicatorCssClassResolved;
                }
                return TopDragIndicatorCssClass;
            }
        }

        /// <summary>
        /// Specifies the drag-drop behavior indicator appearance for the body of the grouping header cells.
        /// </summary>
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        [LocalizedDescription("LD_P_MiddleDragIndicatorCssClass")]
        public string MiddleDragIndicatorCssClass
        {
            get { return this.GetValue(MIDDLE_DRAG_INDICATOR_CSS_CLASS, string.Empty); }
            set { this.SetValue(MIDDLE_DRAG_INDICATOR_CSS_CLASS, value); }
        }

        /// <summary>
        /// Sent to the client joined with style role 18.
        /// </summary>
        internal string MiddleDragIndicatorCssClassResolved
        {
            get
            {
                if (_band != null && !(_band is WebHierarchicalDataGrid) && this.ViewState[MIDDLE_DRAG_INDICATOR_CSS_CLASS] == null)
                {
                    //if it's inherited
                    return ((IBand)((Band)_band).OwnerCollection.Owner).GroupingSettings.MiddleDragIndicatorCssClassResolved;
                }
                return MiddleDragIndicatorCssClass;
            }
        }

        /// <summary>
        /// Specifies the drag-drop behavior indicator appearance for the right edge of grouping header cells.
        /// </summary>
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        [LocalizedDescription("LD_P_BottomDragIndicatorCssClass")]
        public string BottomDragIndicatorCssClass
        {
            get { return this.GetValue(BOTTOM_DRAG_INDICATOR_CSS_CLASS, string.Empty); }
            set { this.SetValue(BOTTOM_DRAG_INDICATOR_CSS_CLASS, value); }
        }

        /// <summary>
        /// Sent to the client joined with style role 19.
        /// </summary>
        internal string BottomDragIndicatorCssClassResolved
        {
            get
            {
                if (_band != null && !(_band is WebHierarchicalDataGrid) && this.ViewState[BOTTOM_DRAG_INDICATOR_CSS_CLASS] == null)
                {
                    //if it's inherited
                    return ((IBand)((Band)_band).OwnerCollection.Owner).GroupingSettings.BottomDragIndicatorCssClassResolved;
                }
                return BottomDragIndicatorCssClass;
            }
        }
        #endregion //DRAGINDICATORSCSSCLASSES

        #region DRAGMARKUPCSSCLASS
        /// <summary>
        /// Specifies the appearance for grouping header cells when being dragged from their original location.
        /// </summary>
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        [LocalizedDescription("LD_P_DragMarkupCssClass")]
        public string DragMarkupCssClass
        {
            get { return this.GetValue(DRAG_MARKUP_CSS_CLASS, string.Empty); }
            set { this.SetValue(DRAG_MARKUP_CSS_CLASS, value); }
        }
        /// <summary>
        /// Sent to the client as resolved, without a style role prefix.
        /// </summary>
        internal string DragMarkupCssClassResolved
        {
            get
            {
                if (_band != null && !(_band is WebHierarchicalDataGrid) && this.ViewState[DRAG_MARKUP_CSS_CLASS] == null)
                {
                    //if it's inherited
                    return ((IBand)((Band)_band).OwnerCollection.Owner).GroupingSettings.DragMarkupCssClassResolved;
                }
                return DragMarkupCssClass;
            }
        }
        #endregion //DRAGMARKUPCSSCLASS

        #region ASCENDINGIMAGEURL
        /// <summary>
        /// Specifies the URL of the ascending icon.
        /// </summary>
        [NotifyParentProperty(true), DefaultValue(""), UrlProperty, LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_GS_P_AscendingImageUrl"), 
        System.ComponentModel.Editor("Infragistics.Web.UI.Design.GridBehaviorImageBtnUrlEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        public string AscendingImageUrl
        {
            get { return this.GetValue(ASCENDING_IMAGE_URL_PROP, string.Empty); }
            set { this.SetValue(ASCENDING_IMAGE_URL_PROP, value); }
        }
        /// <summary>
        /// Resolved through the owning bands like the other appearance settings.
        /// </summary>
        internal string AscendingImageUrlResolved
        {
            get
            {
                if (_band != null && !(_band is WebHierarchicalDataGrid) && this.ViewState[ASCENDING_IMAGE_URL_PROP] == null)
                {
                    //if it's inherited
                    return ((IBand)((Band)_band).OwnerCollection.Owner).GroupingSettings.AscendingImageUrlResolved;
                }
                return AscendingImageUrl;
            }
        }
        #endregion //ASCENDINGIMAGEURL

        #region DESCENDINGIMAGEURL
        /// <summary>
        /// Specifies the URL of the descending icon.
        /// </summary>
        [NotifyParentProperty(true), DefaultValue(""), UrlProperty, LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_GS_P_DescendingImageUrl"), 
        System.ComponentModel.Editor("Infragistics.Web.UI.Design.GridBehaviorImageBtnUrlEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        public string DescendingImageUrl
        {
            get { return this.GetValue(DESCENDING_IMAGE_URL_PROP, string.Empty); }
            set { this.SetValue(DESCENDING_IMAGE_URL_PROP, value); }
        }
        internal string DescendingImageUrlResolved
        {
            get
            {
                if (_band != null && !(_band is WebHierarchicalDataGrid) && this.ViewState[DESCENDING_IMAGE_URL_PROP] == null)
                {

                    //if it's inherited
                    return ((IBand)((Band)_band).OwnerCollection.Owner).GroupingSettings.DescendingImageUrlResolved;
                }
                return DescendingImageUrl;
            }
        }
        #endregion //DESCENDINGIMAGEURL

        #region ASCENDINGIMAGEALTTEXT
        /// <summary>
        /// Gets or sets the alt text for an image button element in the 'Ascending' state.
        /// </summary>
        [LocalizedDescription("LD_WDG_S_P_AscendingImageAltText"), NotifyParentProperty(true), DefaultValue("Ascending"), LocalizedCategory("LC_Appearance")]
        public string AscendingImageAltText
        {
            // The fallback is read from the localized string resources on each get, not from a
            // constant.
            get { return this.GetValue(ASCENDING_IMAGE_ALT_PROP, SR.GetString("LD_WDG_S_P_AscendingImageToolTip")); }
            set { this.SetValue(ASCENDING_IMAGE_ALT_PROP, value); }
        }
        internal string AscendingImageAltTextResolved
        {
            get
            {
                if (_band != null && !(_band is WebHierarchicalDataGrid) && this.ViewState[ASCENDING_IMAGE_ALT_PROP] == null)
                {
                    //if it's inherited
                    return ((IBand)((Band)_band).OwnerCollection.Owner).GroupingSettings.AscendingImageAltTextResolved;
                }
                return AscendingImageAltText;
            }
        }
        #endregion //ASCENDINGIMAGEALTTEXT

        #region DESCENDINGIMAGEALT
        /// <summary>
        /// Gets or sets the alt text for an image button element in the 'Descending' state.
        /// </summary>
        [NotifyParentProperty(true), LocalizedCategory("LC_Appearance"), DefaultValue("Descending"), LocalizedDescription("LD_WDG_S_P_DescendingImageAltText")]
        public string DescendingImageAltText
        {
            get { return this.GetValue(DESCENDING_IMAGE_ALT_PROP, SR.GetString("LD_WDG_S_P_DescendingImageToolTip")); }
            set { this.SetValue(DESCENDING_IMAGE_ALT_PROP, value); }
        }
        internal string DescendingImageAltTextResolved
        {
            get
            {
                if (_band != null && !(_band is WebHierarchicalDataGrid) && this.ViewState[DESCENDING_IMAGE_ALT_PROP] == null)
                {

                    //if it's inherited
                    return ((IBand)((Band)_band).OwnerCollection.Owner).GroupingSettings.DescendingImageAltTextResolved;
                }
                return DescendingImageAltText;

            }
        }
        #endregion //DESCENDINGIMAGEALT

        #region ENABLECELLMERGING
        /// <summary>
        /// Enables or disables the cell merging in the WebHierarchicalDataGrid.
        /// </summary>
        /// <remarks>By default, LWHDG renders an entire new row whenever a grouped column's group changes.  Setting this property to True will cause all cells in a row to be individually rendered if their column group has changed.  This allows rows to have a vertically aligned jagged appearance.</remarks>
        [LocalizedDescription("LD_GS_P_EnableCellMerging")]
        [DefaultValue(false)]
        [NotifyParentProperty(true)]
        public virtual bool EnableCellMerging
        {
            // Has no Resolved form: SaveClientProperties sends this object's own value, with no
            // inheritance from the owning band.
            get { return this.GetValue(ENABLE_CELL_MERGING, false); }
            set { this.SetValue(ENABLE_CELL_MERGING, value); }
        }
        #endregion // EnableCellMerging

        #region RESOLVEGROUPCOMPARER METHOD
        /// <summary>
        /// Gets the <see cref="IGroupEqualityComparer"/> for the column associated with the specified key.
        /// </summary>
        /// <param name="columnKey">The key of the column whose comparer to resolve.</param>
        /// <returns>Returns the <see cref="IGroupEqualityComparer"/> used for the specified column.</returns>
        public IGroupEqualityComparer ResolveGroupComparer(string columnKey)
        {
            // Looks up the per-column setting by key; its comparer is used only when the setting
            // exists and has one.
            ColumnGroupingSetting cs = this.ColumnSettings[columnKey];
            if (cs != null && cs.GroupComparer != null)
                return cs.GroupComparer;

            // Any column without its own comparer, including an unknown key, gets the shared
            // static default.
            return _defaultGroupComparer;
        }
        #endregion

        #region IColumnSettings.COLUMNSETTINGS
        ColumnSettingCollection IColumnSettings.ColumnSettings
        {
            get
            {
                // Lazy creation, joining view-state tracking if tracking has already begun, the
                // same way GroupedColumns does.
                if (_settings == null)
                {
                    _settings = new ColumnGroupingSettings();

                    //check for ViewState tracking
                    if ((this as IStateManager).IsTrackingViewState)
                        (_settings as IStateManager).TrackViewState();
                }
                return _settings;
            }
        }
        #endregion //IColumnSettings.COLUMNSETTINGS

        #region IColumnSettings.ITEMNAME
        string IColumnSettings.ItemName
        {
            // Display name taken from the localized string resources.
            get { return SR.GetString("ColumnGroupingSettingName"); }
        }
        #endregion //IColumnSettings.ITEMNAME

        #region Client Events Notification

        #region SaveClientProperties
        /// <summary>
        /// Method called in the SaveState to aid in serializing all the properties to client
        /// </summary>
        protected override void SaveClientProperties()
        {
            // Values come from the Resolved getters, so the client receives each band's settings
            // with inheritance already applied; ecm is the exception and uses this band's own
            // EnableCellMerging.
            this.WriteClientOnlyProperty("csEnbl", this.EnableColumnGroupingResolved);
            // ResolveCssClass puts the style class for the given role number first and appends the
            // configured class.
            this.WriteClientOnlyProperty("gsTopDrgCss", this.ResolveCssClass(this.TopDragIndicatorCssClassResolved, 17));
            this.WriteClientOnlyProperty("gsMddlDrgCss", this.ResolveCssClass(this.MiddleDragIndicatorCssClassResolved, 18));
            this.WriteClientOnlyProperty("gsBtmDrgCss", this.ResolveCssClass(this.BottomDragIndicatorCssClassResolved, 19));
            this.WriteClientOnlyProperty("gsDrgMarkCss", this.DragMarkupCssClassResolved);
            this.WriteClientOnlyProperty("gsShowRemvBtn", this.ShowRemoveButtonResolved);
            // The same grouped column label class is sent three times, each joined with a
            // different style role.
            this.WriteClientOnlyProperty("rghtEdgeCss", this.ResolveCssClass(this.GroupedColumnLabelCssClassResolved, 14));
            this.WriteClientOnlyProperty("midCss", this.ResolveCssClass(this.GroupedColumnLabelCssClassResolved, 12));
            this.WriteClientOnlyProperty("lftEdgeCss", this.ResolveCssClass(this.GroupedColumnLabelCssClassResolved, 20));
            this.WriteClientOnlyProperty("ecm", this.EnableCellMerging);
            // With an empty property class, these two entries carry only the role's style class.
            this.WriteClientOnlyProperty("mcc", this.ResolveCssClass(string.Empty, 21));
            this.WriteClientOnlyProperty("mce", this.ResolveCssClass(string.Empty, 24));

            // Base properties are written after this class's own entries.
            base.SaveClientProperties();
        }
        #endregion //SaveClientProperties
        #endregion //Client Events Notification

        #region View State Methods

        #region SaveViewState
        /// <summary>
        /// Method that saves the state of the Settings into a view state object.
        /// </summary>
        protected override object SaveViewState()
        {
            // Four slots in fixed order: base state, grouped columns, remove button, column
            // settings; LoadViewState reads them by these positions.
            ArrayList state = new ArrayList();
            state.Add(base.SaveViewState());
            // The fields, not the properties, decide whether to save, so an object never created
            // is not built just to save empty state; its slot holds null.
            state.Add(_groupedColumns != null
                    ? (this.GroupedColumns as IStateManager).SaveViewState()
                    : null);
            state.Add(_removeButton != null
                    ? (this.RemoveButton as IStateManager).SaveViewState()
                    : null);
            state.Add(_settings != null
                    ? (this.ColumnSettings as IStateManager).SaveViewState()
                    : null);

            return state;
        }
        #endregion //SaveViewState

        #region LoadViewState
        /// <summary>
        /// Method used to load the View State info.
        /// </summary>
        protected override void LoadViewState(object state)
        {
            // Restores by the slot positions written in SaveViewState. A non-null slot goes
            // through the property getter, which creates the child object first if it does not
            // exist yet.
            ArrayList aState = (ArrayList)state;
            if (aState[1] != null)
                (this.GroupedColumns as IStateManager).LoadViewState(aState[1]);

            if (aState[3] != null)
                (this.ColumnSettings as IStateManager).LoadViewState(aState[3]);

            // Base state from slot 0 is applied after the two collections and before the remove
            // button.
            base.LoadViewState(aState[0]);

            // The RemoveButton getter may first build the button through InitializeRemoveButton,
            // which reads the owning grid, and only then are its saved values applied.
            if (aState[2] != null)
                (this.RemoveButton as IStateManager).LoadViewState(aState[2]);
        }
        #endregion //LoadViewState

        #region TrackViewState
        /// <summary>
        /// When overridden in a derived class, causes the control to track changes to its view state so that they can be 
        /// stored in the object's <see cref="P:System.Web.UI.Control.ViewState"></see> property.
        /// </summary>
        protected override void TrackViewState()
        {
            // Only children that already exist are switched to tracking here; any created later
            // start tracking in their own lazy getters.
            base.TrackViewState();
            if ((this as IStateManager).IsTrackingViewState)
            {
                if (_groupedColumns != null)
                    (_groupedColumns as IStateManager).TrackViewState();

                if (_removeButton != null)
                    (_removeButton as IStateManager).TrackViewState();

                if (_settings != null)
                    (_settings as IStateManager).TrackViewState();
            }
        }
        #endregion //TrackViewState

        #endregion //View State Methods

        #region Client State Methods

        #region SaveClientCollections
        /// <summary>
        /// Method called in the SaveState to aid in serializing all the collections of state
        /// </summary>
        /// <param name="collectionList">The list of  <see cref="ClientStateDictionary"/> ,which derive from <see cref="IClientState"/>, that will be saved</param>
        protected override void SaveClientCollections(ArrayList collectionList)
        {
            // Grouped columns go before column settings; LoadClientCollections reads them at
            // positions 0 and 1 in that order.
            base.SaveClientCollections(collectionList);
            collectionList.Add(this.GroupedColumns);
            collectionList.Add(this.ColumnSettings);
        }
        #endregion //SaveClientCollections

        #region SaveClientObjects
        /// <summary>
        /// Method called in the SaveState to aid in serializing all the objects of state
        /// </summary>
        /// <param name="propertyObjectList">The list of <see cref="IClientState"/> objects, that will be saved</param>
        protected override void SaveClientObjects(ArrayList propertyObjectList)
        {
            base.SaveClientObjects(propertyObjectList);
            // The remove button is always sent, and is created if needed; LoadClientObjects
            // consumes exactly one slot for it at the same position.
            propertyObjectList.Add(this.RemoveButton);
        }
        #endregion //SaveClientObjects

        #region LoadClientObjects
        /// <summary>
        /// Method called to load each object of state from the appropriate index in the propertyObjects
        /// </summary>
        /// <param name="objects">The object array, as serialized</param>
        protected override int LoadClientObjects(object[] objects)
        {
            // The base returns the next unread index; the button takes that slot and the advanced
            // index is returned for anything after it.
            int index = base.LoadClientObjects(objects);
            ((IClientState)this.RemoveButton).LoadClientState(objects[index++] as object[]);
            return index;
        }
        #endregion //LoadClientObjects

        #region LoadClientCollections
        /// <summary>
        /// Method called to load client collections
        /// </summary>
        /// <param name="collections">The object array, as serialized</param>
        protected override void LoadClientCollections(object[] collections)
        {
            // An empty array loads nothing.
            if (collections.Length > 0)
            {
                // Grouped columns arrive keyed by list position as a string. A key that parses and
                // falls inside the current list updates that column; any other number appends a
                // new column, so with two columns a key of 5 adds a third at index 2, not 5. Keys
                // that do not parse are skipped.
                Dictionary<string, object> groupedCols = collections[0] as Dictionary<string, object>;
                int index;
                GroupedColumn col;
                foreach (KeyValuePair<string, object> pair in groupedCols)
                {
                    if (int.TryParse(pair.Key, out index))
                    {
                        col = (index > -1 && index < this.GroupedColumns.Count)
                            ? this.GroupedColumns[index]
                            : null;
                        if (col == null)
                        {
                            col = new GroupedColumn();
                            this.GroupedColumns.Add(col);
                        }
                        if (col != null)
                            ((IClientState)col).LoadClientProperties(pair.Value as object[]);
                    }
                }

                // Column settings are keyed by column key; a key with no setting yet gets a new
                // ColumnGroupingSetting carrying that key before its properties load.
                Dictionary<string, object> colSetting = collections[1] as Dictionary<string, object>;
                ColumnGroupingSetting setting;
                foreach (KeyValuePair<string, object> pair in colSetting)
                {

                    setting = this.ColumnSettings[pair.Key] as ColumnGroupingSetting;
                    if (setting == null)
                    {
                        setting = new ColumnGroupingSetting();
                        setting.ColumnKey = pair.Key;
                        ColumnSettings.Add(setting);
                    }
                    if (setting != null)
                        ((IClientState)setting).LoadClientProperties(pair.Value as object[]);
                }
            }
        }
        #endregion //LoadClientCollections

        #region LoadClientCollectionsTransactionList
        /// <summary>
        /// Method called to load client collections from a transaction list
        /// </summary>
        /// <param name="collections">The object array, as serialized</param>
        protected override void LoadClientCollectionsTransactionList(object[] collections)
        {
            base.LoadClientCollectionsTransactionList(collections);
            // Each entry's value is an object array whose element 0 is the column key.
            Dictionary<string, object> groupedCols = collections[0] as Dictionary<string, object>;
            object[] state;
            GroupedColumn col;
            if (groupedCols != null && groupedCols.Count > 0)
            {
                // For grouped columns, this path only makes sure each key is grouped: a key not
                // already present is appended, and no other properties are read from the entry.
                foreach (KeyValuePair<string, object> pair in groupedCols)
                {
                    state = (object[])pair.Value;
                     
                    col = this.GroupedColumns[(string)state[0]] as GroupedColumn;
                    if (col == null)
                    {
                        col = new GroupedColumn((string)state[0]);
                        this.GroupedColumns.Add(col);
                    }
                }
            }
            Dictionary<string, object> colSetting = collections[1] as Dictionary<string, object>;
            ColumnGroupingSetting setting;
            if (colSetting != null && colSetting.Count > 0)
            {
                foreach (KeyValuePair<string, object> pair in colSetting)
                {
                    // For settings, element 1 is a property position and element 2 its value, both
                    // passed to LoadPositionalProperty once the setting is found or created.
                    state = (object[])pair.Value;
                    setting = ColumnSettings[(string)state[0]] as ColumnGroupingSetting;
                    if (setting == null)
                    {
                        setting = new ColumnGroupingSetting();
                        setting.ColumnKey = (string)state[0];
                        ColumnSettings.Add(setting);
                    }
                    if (setting != null)
                        ((IClientState)setting).LoadPositionalProperty((int)state[1], state[2]);
                }
            }
        }
        #endregion //LoadClientCollectionsTransactionList

        #endregion //Client State Methods

        #region Methods

        /// <summary>
        /// Builds the class string for a style role: the StyleBot's class for that role, followed
        /// by a space and the property class when it is not empty. Example: role class a and
        /// property b give "a b"; an empty property gives just "a". The grid is found as the band
        /// itself or the Band's Owner.
        /// </summary>
        private string ResolveCssClass(string propertyClass, int role)
        {
            WebHierarchicalDataGrid whdg = null;
            if (_band is WebHierarchicalDataGrid)
                whdg = (WebHierarchicalDataGrid)_band;
            else
                whdg = ((Band)_band).Owner;

            StyleBot bot = whdg.RunBot.StyleBot;

            string css = bot.GetStyleClassString(role);
            if (propertyClass != null && propertyClass.Length > 0)
                css += " " + propertyClass;
            return css;
        }

        #region Band

        /// <summary>
        /// Exposes the owner passed to the constructor.
        /// </summary>
        internal IBand Band
        {
            get { return _band; }
        }
        #endregion //Band

        #region EnableColumnGroupingResolved

        /// <summary>
        /// True and False are returned as they are. NotSet inherits: with no band, or at the grid,
        /// it becomes true; otherwise the owning band's resolved value is used. Example: grid
        /// NotSet, child False, grandchild NotSet; the grandchild resolves to false and the grid to
        /// true.
        /// </summary>
        internal bool EnableColumnGroupingResolved
        {
            get
            {
                if (DefaultableBoolean.NotSet == this.EnableColumnGrouping)
                {
                    // Get the grouping settings from the owner of the band.
                    return _band == null || _band is WebHierarchicalDataGrid
                            || ((IBand)((Band)_band).OwnerCollection.Owner).GroupingSettings.EnableColumnGroupingResolved;
                }
                else
                {
                    if (DefaultableBoolean.True == this.EnableColumnGrouping)
                        return true;

                    return false;
                }
            }
        }
        #endregion //EnableColumnGroupingResolved

        #region GetBandFromStringAddress
        /// <summary>
        /// Walks a band address of underscore-separated indexes. The first segment always stands
        /// for the grid and its value is never read; each later segment indexes the current band's
        /// Bands. Example: "0_2_1" gives whdg.Bands[2].Bands[1], and a single segment gives the
        /// grid.
        /// </summary>
        private IBand GetBandFromStringAddress(WebHierarchicalDataGrid whdg, string bandAdr)
        {
            string[] adr = bandAdr.Split('_');
            IBand band = null;
            for (int i = 0; i < adr.Length; i++)
            {
                if (i == 0)
                {
                    band = whdg;
                }
                else
                {
                    band = band.Bands[int.Parse(adr[i])];
                }
            }
            return band;
        }
        #endregion //GetBandFromStringAddress

        #region ResetGridViewForGrouping
        /// <summary>
        /// Flags whatever views must rebind after a change to the given band's grouping.
        /// </summary>
        private void ResetGridViewForGrouping(WebHierarchicalDataGrid whdg, IBand band)
        {
            // A child band's grouping rebinds only the islands of that band, so the rows that
            // hold them stay expanded.
            if (band != whdg)
            {
                this.ResetIslandsForGrouping(whdg.GridView, band);
                return;
            }
            // When the grid's own grouping changed, the whole top-level view is reset and flagged
            // to clear its records and bind again.
            whdg.GridView.PartialResetToDefault( );

            whdg.GridView.RequireRecordsClear = true;
            whdg.GridView.RequireDataBinding(true);
        }

        /// <summary>
        /// Searches the controls of a container grid recursively. An island whose Band matches is
        /// flagged to clear and rebind, and its children are not searched further; any other island
        /// is searched for deeper matches.
        /// </summary>
        private void ResetIslandsForGrouping(ContainerGrid grid, IBand band)
        {
            foreach (Control control in grid.Controls)
            {
                ContainerGrid island = control as ContainerGrid;
                if (island != null && island.Band == band)
                {
                    island.RequireRecordsClear = true;
                    island.RequireDataBinding(true);
                }
                else if (island != null)
                    this.ResetIslandsForGrouping(island, band);
            }
        }
        #endregion //ResetGridViewForGrouping

        #region ToString
        public override string ToString()
        {
            // An empty string is returned instead of the type name.
            return string.Empty;
        }
        #endregion //ToString

        #region ProcessCallBack
        /// <summary>
        /// Dispatches a client group-by request by action name. Each branch finds the band from
        /// bandAdr and asks OnGroupedColumnsChanging, going on only when it returns false. It then
        /// edits that band's GroupedColumns, resets the affected views and raises
        /// OnGroupedColumnsChanged. Null comes back for an unknown name, a refused change, a
        /// missing column, or a branch that builds no action.
        /// </summary>
        internal WHDG_CallBackAction ProcessCallBack(WebHierarchicalDataGrid whdg, string type, Dictionary<string, object> actionInfo)
        {
            // Ungroup one column; nothing happens when the key is not grouped in that band.
            if (type == "removeGrpCol")
            {
                IBand b = this.GetBandFromStringAddress(whdg, actionInfo["bandAdr"] as string);
                if (b != null)
                {
                    string colKey = actionInfo["colKey"] as string;
                    GroupedColumn gc = b.GroupingSettings.GroupedColumns[colKey];
                    if (gc != null)
                    {
                        if (!whdg.OnGroupedColumnsChanging(b, GroupByChangeAction.Ungroup, new GroupedColumn[] { gc }))
                        {
                            b.GroupingSettings.GroupedColumns.Remove(gc);

                            this.ResetGridViewForGrouping(whdg, b);
                            whdg.OnGroupedColumnsChanged(b, GroupByChangeAction.Ungroup);

                            // fireEvnt must be present as a boolean; when it is false the change
                            // is still made but null is returned.
                            bool fireEvent = (bool)actionInfo["fireEvnt"];
                            if (fireEvent)
                                return new WHDG_CallBackAction(1, b.BandIndexAddress);
                        }
                    }
                }
            }
            else if (type == "removeGrpColRng")
            {
                // Ungroup several columns under a single veto check and a single reset; this
                // branch always ends by returning null.
                IBand b = GetBandFromStringAddress(whdg, actionInfo["bandAdr"] as string);
                object[] keys = actionInfo["colKeys"] as object[];
                if (b != null && keys != null)
                {
                    // Entries keep the order of colKeys, and a key that is not grouped leaves its
                    // entry null.
                    GroupedColumn[] gcs = new GroupedColumn[keys.Length];
                    for (int i = 0; i < keys.Length; i++)
                    {
                        string colKey = (string)keys[i];
                        gcs[i] = b.GroupingSettings.GroupedColumns[colKey];
                    }
                    if (gcs != null && !whdg.OnGroupedColumnsChanging(b, GroupByChangeAction.Ungroup, gcs))
                    {
                        for (int i = 0; i < gcs.Length; i++)
                        {
                            b.GroupingSettings.GroupedColumns.Remove(gcs[i]);
                        }
                        this.ResetGridViewForGrouping(whdg, b);
                        whdg.OnGroupedColumnsChanged(b, GroupByChangeAction.Ungroup);
                    }
                }
            }
            else if (type == "addGrpCol")
            {
                // Group by one column, appended at the end of the band's grouped columns.
                IBand b = GetBandFromStringAddress(whdg, actionInfo["bandAdr"] as string);
                if (b != null)
                {
                    string colKey = actionInfo["colKey"] as string;
                    GroupedColumn gc = new GroupedColumn(colKey);
                    // sortDir is optional here: it is applied only when present and not null,
                    // otherwise the new column keeps its initial direction.
                    if (actionInfo.ContainsKey("sortDir") && actionInfo["sortDir"] != null)
                        gc.SortDirection = (GroupingSortDirection)actionInfo["sortDir"];
                    if (!whdg.OnGroupedColumnsChanging(b, GroupByChangeAction.Group, new GroupedColumn[] { gc }))
                    {
                        b.GroupingSettings.GroupedColumns.Add(gc);

                        this.ResetGridViewForGrouping(whdg, b);
                        whdg.OnGroupedColumnsChanged(b, GroupByChangeAction.Group);

                        bool fireEvent = (bool)actionInfo["fireEvnt"];
                        if (fireEvent)
                            return new WHDG_CallBackAction(0, b.BandIndexAddress);
                    }
                }
            }
            else if (type == "insertGrpCol")
            {
                // Insert a grouped column at colIdx, or append when colIdx is at or past the end.
                IBand b = GetBandFromStringAddress(whdg, actionInfo["bandAdr"] as string);
                if (b != null)
                {
                    string colKey = actionInfo["colKey"] as string;
                    GroupedColumn gc = new GroupedColumn(colKey);
                    if (actionInfo.ContainsKey("sortDir") && actionInfo["sortDir"] != null)
                        gc.SortDirection = (GroupingSortDirection)actionInfo["sortDir"];
                    int colIdx = (int)actionInfo["colIdx"];
                    if (!whdg.OnGroupedColumnsChanging(b, GroupByChangeAction.Group, new GroupedColumn[] { gc }))
                    {
                        if (colIdx >= b.GroupingSettings.GroupedColumns.Count)
                            b.GroupingSettings.GroupedColumns.Add(gc);
                        else
                            b.GroupingSettings.GroupedColumns.Insert(colIdx, gc);

                        this.ResetGridViewForGrouping(whdg, b);
                        whdg.OnGroupedColumnsChanged(b, GroupByChangeAction.Group);

                        // Unlike addGrpCol, a successful insert always returns an action and never
                        // reads fireEvnt.
                        return new WHDG_CallBackAction(0, b.BandIndexAddress);
                    }
                }
            }
            else if (type == "moveGrpCol")
            {
                // Move a column that is already grouped to a new position; a successful move
                // always returns an action.
                IBand b = this.GetBandFromStringAddress(whdg, actionInfo["bandAdr"] as string);
                if (b != null)
                {
                    string colKey = actionInfo["colKey"] as string;
                    GroupedColumn gc = b.GroupingSettings.GroupedColumns[colKey];
                    int colIdx = (int)actionInfo["colIdx"];
                    if (!whdg.OnGroupedColumnsChanging(b, GroupByChangeAction.Move, new GroupedColumn[] { gc }, colIdx))
                    {
                        // An index at or past the end moves the column to the last place.
                        if (colIdx >= b.GroupingSettings.GroupedColumns.Count)
                        {
                            b.GroupingSettings.GroupedColumns.Remove(gc);
                            b.GroupingSettings.GroupedColumns.Add(gc);
                        }
                        else
                        {
                            // Otherwise the column lands just before whatever sat at colIdx before
                            // the move. Example: A,B,C,D with A moved to 2: refGc is C, removing A
                            // gives B,C,D, C is found at 1, and inserting there gives B,A,C,D.
                            // Moving D to 1 gives A,D,B,C.
                            GroupedColumn refGc = b.GroupingSettings.GroupedColumns[colIdx];
                            b.GroupingSettings.GroupedColumns.Remove(gc);
                            // The index is found again because removing gc shifts every later
                            // entry down by one.
                            colIdx = b.GroupingSettings.GroupedColumns.IndexOf(refGc);
                            b.GroupingSettings.GroupedColumns.Insert(colIdx, gc);
                        }

                        this.ResetGridViewForGrouping(whdg, b);
                        whdg.OnGroupedColumnsChanged(b, GroupByChangeAction.Move);

                        return new WHDG_CallBackAction(2, b.BandIndexAddress);
                    }
                }
            }
            else if (type == "addGrpColRng")
            {
                // Group by several columns from a list of dictionaries, each with colKey and an
                // optional sortDir. All are appended in list order after one veto check and one
                // reset, and null is returned.
                IBand b = GetBandFromStringAddress(whdg, actionInfo["bandAdr"] as string);
                object[] colInfo = actionInfo["colInfo"] as object[];
                if (b != null && colInfo != null)
                {
                    GroupedColumn[] gcs = new GroupedColumn[colInfo.Length];
                    for (int i = 0; i < colInfo.Length; i++)
                    {
                        Dictionary<string, object> col = colInfo[i] as Dictionary<string, object>;
                        string colKey = col["colKey"] as string;
                        GroupedColumn gc = new GroupedColumn(colKey);
                        if (col.ContainsKey("sortDir") && col["sortDir"] != null)
                            gc.SortDirection = (GroupingSortDirection)col["sortDir"];
                        gcs[i] = gc;
                    }
                    if (!whdg.OnGroupedColumnsChanging(b, GroupByChangeAction.Group, gcs))
                    {
                        for (int i = 0; i < gcs.Length; i++)
                        {
                            b.GroupingSettings.GroupedColumns.Add(gcs[i]);
                        }
                        this.ResetGridViewForGrouping(whdg, b);
                        whdg.OnGroupedColumnsChanged(b, GroupByChangeAction.Group);
                    }
                }
            }
            else if (type == "chngGrpColSortDir")
            {
                // Change the sort direction of a grouped column; sortDir is required here, and
                // nothing changes when the key is not grouped.
                IBand b = this.GetBandFromStringAddress(whdg, actionInfo["bandAdr"] as string);
                if (b != null)
                {
                    string colKey = actionInfo["colKey"] as string;
                    GroupingSortDirection sortDir = (GroupingSortDirection)actionInfo["sortDir"];
                    GroupedColumn gc = b.GroupingSettings.GroupedColumns[colKey];
                    if (gc != null)
                    {
                        if (!whdg.OnGroupedColumnsChanging(b, GroupByChangeAction.ChangeSortDirection, new GroupedColumn[] { gc }))
                        {
                            gc.SortDirection = sortDir;

                            this.ResetGridViewForGrouping(whdg, b);
                            whdg.OnGroupedColumnsChanged(b, GroupByChangeAction.ChangeSortDirection);

                            return new WHDG_CallBackAction(3, b.BandIndexAddress);
                        }
                    }
                }
            }
            // Reached by unknown action names and by every path above that did not return an
            // action.
            return null;
        }
        #endregion //ProcessCallBack


        #endregion //Methods
    }
}
