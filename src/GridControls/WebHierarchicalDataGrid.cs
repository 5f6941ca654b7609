using System;
using System.ComponentModel;
using System.Web.UI;
using System.Drawing;
using System.Web.UI.WebControls;
using Infragistics.Web.UI.Framework.Data;
using Infragistics.Web.UI.Framework;
using System.Reflection;
using System.Collections;
using System.Drawing.Design;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using Infragistics.Web.UI.Framework.Persistence;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// This control will render a hierarchical grid with the ability to view data that is hierarchical in nature in a tree like structure.
    /// </summary>
    [ValidationProperty("ValidationProperty")]
    [ToolboxData("<{0}:WebHierarchicalDataGrid runat=server Width=\"400px\" Height=\"350px\" />")]
    [ToolboxBitmap(typeof(WebHierarchicalDataGrid), "WebHierarchicalDataGrid.png")]
    [UltraLicense("WebHierarchicalDataGrid")]
    [LicenseProvider(typeof(UltraLicenseProvider))]
    // Must override builtin Designer attribute.
    [Designer("Infragistics.Web.UI.Design.WebHierarchicalDataGridDesigner" + AssemblyRef.Design)]
    public class WebHierarchicalDataGrid : HierarchicalDataBoundControlMain, IBand, IPostBackDataHandler, ITemplateCollection
    {

        #region Images constants

        /// <summary>
        /// Expand button's default image URL.
        /// </summary>
        public const string ExpandBtnImageUrl = "ighg_Expand.gif";

        /// <summary>
        /// Expand button's default hovered state's image URL.
        /// </summary>
        public const string ExpandBtnImageUrlHovered = "ighg_ExpandHover.gif";

        /// <summary>
        /// Expand button's default pressed state's image URL.
        /// </summary>
        public const string ExpandBtnImageUrlPressed = "ighg_ExpandPressed.gif";

        /// <summary>
        /// Collapse button's default image URL.
        /// </summary>
        public const string CollapseBtnImageUrl = "ighg_Collapse.gif";

        /// <summary>
        /// Collapse button's default hovered state's image URL.
        /// </summary>
        public const string CollapseBtnImageUrlHovered = "ighg_CollapseHover.gif";

        /// <summary>
        /// Collapse button's default pressed state's image URL.
        /// </summary>
        public const string CollapseBtnImageUrlPressed = "ighg_CollapsePressed.gif";

        #endregion

        #region Constants
        // PROPERTY KEYS:
        // Keeping order as it is in property GRID.

        private const string ENABLEAJAX = "HG0";
        /// <summary>
        /// These string constants are the keys under which the property getters and setters store
        /// values through RunBot.GetValue and RunBot.SetValue. Each key must stay unique: two
        /// properties sharing one would read and overwrite the same stored value.
        /// </summary>
        private const string AUTOGENERATECOLUMNS = "HG1";
        private const string ALTITEMCSS = "HG2";
        private const string FOOTERCAPTIONCSSCLASS = "HG3";
        private const string HEADERCAPTIONCSSCLASS = "HG4";
        private const string ITEMCSSCLASS = "HG5";
        private const string CELLSPACING = "HG6";
        private const string SHOWFOOTER = "HG7";
        private const string SHOWHEADER = "HG8";

        // Hierarchy part:
        private const string AUTOGENERATEBANDS = "HG9";
        /// <summary>
        /// Keys for the hierarchy-level settings: MaxDataBindDepth, the expandable-area CSS class
        /// and the band Key, all read and written through RunBot like the keys above.
        /// </summary>
        private const string EXPANDABLEAREACSSCLASS = "HG10";
        private const string MAXDATABINDDEPTH = "HG11";
        private const string KEY = "HG12";

        // WHDG part:
        private const string ENABLERELATIVELAYOUT = "HG13";
        /// <summary>
        /// Keys for layout and depth settings. INITIALDATABINDDEPTH and INITIALEXPANDDEPTH back the
        /// two properties that DataBind cross-checks before binding.
        /// </summary>
        private const string EXPANSIONCOLUMNCSS = "HG14";
        private const string DEFAULTCOLUMNWIDTH = "HG15";
        private const string INITIALDATABINDDEPTH = "HG16";
        private const string DATAKEYFIELDS = "HG17";
        private const string INITIALEXPANDDEPTH = "HG18";

        // Griduse - like WDG
        private const string ISSELFREFERENCE = "HG19";
        /// <summary>
        /// Key for DeferLoadPostDataProcessing, which defaults to true when nothing is stored.
        /// </summary>
        private const string DEFERLOADPOSTDATAPROCESSING = "HG20";

        // Event keys
        internal static readonly object EventColumnMovedID = new object();
        /// <summary>
        /// Each event key is a separate object compared by reference in the control's Events list,
        /// so handlers of different events never mix. The column moved and resized keys are
        /// internal, unlike the rest, and their events are registered both here and in the
        /// container grid's GridEvents.
        /// </summary>
        internal static readonly object EventColumnResizedID = new object();
        private static readonly object EventGroupedColumnsChanging = new object();
        private static readonly object EventGroupedColumnsChanged = new object();
        private static readonly object EventRowIslandCreated = new object();
        private static readonly object EventRowIslandDataBinding = new object();
        private static readonly object EventRowIslandDataBound = new object();
        private static readonly object EventRowIslandsPopulating = new object();
        private static readonly object EventRowIslandsPopulated = new object();
        private static readonly object EventInitializeBand = new object();
        private static readonly object EventInitializeRow = new object();
        private static readonly object EventItemCommand = new object();
        private static readonly object EventHeaderCheckBoxClicked = new object();
        private static readonly object EventBandViewStateLoaded = new object();
        private static readonly object EventRecreateBandTemplates = new object();
        private static readonly object EventContainerGridDataBinding = new object();
        private static readonly object EventRowExpanded = new object();
        private static readonly object EventRowCollapsed = new object();
        private static readonly object EventGroupedRowInitialized = new object();

        #endregion

        #region Member variables

        /// <summary>
        /// Re-entrancy guard for DataBind: while it is true, a nested DataBind call returns
        /// immediately.
        /// </summary>
        private bool _dataBinding;

        /// <summary>
        /// Top-level container grid. It is created by CreateGridView on first access of GridView or
        /// in EnsureChildControls and is held for the life of the control.
        /// </summary>
        private ContainerGrid _gridView;
        /// <summary>
        /// Root's child band collection, created on first access of Bands; HasBands reports whether
        /// it exists yet.
        /// </summary>
        private BandCollection _bands;
        /// <summary>
        /// Set once DataBind completes. On a request that is not a postback, later DataBind calls
        /// then return early.
        /// </summary>
        private bool _isDataBound;
        /// <summary>
        /// Set by DataBind after it notifies bands of load, so OnPreRender sends that notification
        /// only when no bind has done it.
        /// </summary>
        private bool _bandsLoaded;
        private string _dataKeyFields = string.Empty;
        /// <summary>
        /// Created on first access of Behaviors; BandHasBehaviors tests this field so checks can
        /// avoid creating the collection.
        /// </summary>
        private BandBehaviors _behaviors;
        /// <summary>
        /// Root band's columns, created on first access of Columns; HasColumns and the view-state
        /// methods test it directly.
        /// </summary>
        private GridFieldCollection _columnsCollection;
        /// <summary>
        /// Expand and collapse buttons are built on first access, with the default image names from
        /// the constants above.
        /// </summary>
        private GridBehaviorsImageButton _expandButton;
        private GridBehaviorsImageButton _collapseButton;
        private SlideFadeAnimation _expandCollapseAnimation;
        private HierarchicalGridGroupingSettings _groupingSettings;
        /// <summary>
        /// Created on first access of AutoPostBackFlags; SaveViewState writes a null slot while it
        /// is still null.
        /// </summary>
        private DataGridAutoPostBackFlags _autoPostBackFlags;
        /// <summary>
        /// Null means not yet resolved. The IBand getters call ResolveEnableEmptyRowIslands on
        /// first read, which assigns both flags through the IBand setters, so one read resolves
        /// both.
        /// </summary>
        private bool? _enableEmptyRowIslands;
        private bool? _enableChildlessRowsPopulation;

        /// <summary>
        /// LoadPostData and RaisePostDataChangedEvent compare these counters with Controls.Count.
        /// postDataKeyInternal and postCollectionInternal hold the arguments of a LoadPostData call
        /// made before the counter matched.
        /// </summary>
        internal int loadPostDataChildCounter;
        internal string postDataKeyInternal;
        internal NameValueCollection postCollectionInternal;
        internal int raisePostDataChangedEventChildCounter;

        /// <summary>
        /// Set in OnInit after the base initialization has run.
        /// </summary>
        internal bool _initialized;
        /// <summary>
        /// True only while SaveViewState runs, and cleared before it returns.
        /// </summary>
        internal bool savingViewState;

        #endregion

        /// <summary>
        /// Creates a new hierarchical data grid.
        /// </summary>
        public WebHierarchicalDataGrid()
        {
        }

        #region Events

        #region Framework Events

        #region Activation


        /// <summary>
        /// Occurs when the active cell is changed.
        /// </summary>
        [LocalizedCategory("LC_Behavior"),
        LocalizedDescription("LD_E_ActiveCellChanged"),
        GridBehavior(typeof(Activation)),
        DisplayName("Activation.ActiveCellChanged")]
        
        public event ActiveCellChangedEventHandler ActiveCellChanged
        {
            add
            {
                // Framework behavior events are not stored on this control. The handler goes into
                // the container grid's GridEvents under the WebDataGrid key, so the container grid
                // raises it. Reaching GridView here creates the container grid if it does not
                // exist yet, which also fires RowIslandCreated.
                GridView.GridEvents.AddHandler(WebDataGrid.EventActiveCellChangedID, value);
            }
            remove
            {
                // Removal must use the same list and key as the add accessor, or the handler would
                // stay registered on the container grid.
                GridView.GridEvents.RemoveHandler(WebDataGrid.EventActiveCellChangedID, value);
            }
        }


        /// <summary>
        /// Occurs when the active grouped row is changed.
        /// </summary>
        [LocalizedCategory("LC_Behavior"),
        LocalizedDescription("LD_E_ActiveGroupedRowChanged"),
        GridBehavior(typeof(Activation)),
        DisplayName("Activation.ActiveGroupedRowChanged")]        
        public event ActiveGroupedRowChangedEventHandler ActiveGroupedRowChanged
        {
            add
            {
                // Unlike most events here, this one is keyed by ContainerGrid's own event id
                // rather than a WebDataGrid id.
                GridView.GridEvents.AddHandler(ContainerGrid.EventActiveGroupedRowChangedID, value);
            }
            remove
            {
                GridView.GridEvents.RemoveHandler(ContainerGrid.EventActiveGroupedRowChangedID, value);
            }
        }

        #endregion


        #region ColumnMoving


        /// <summary>
        /// Occurs after a column is moved using drag and drop in the grid.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_WDG_E_ColumnMoved")]
        [GridBehavior(typeof(Infragistics.Web.UI.GridControls.ColumnMoving))]
        [DisplayName("ColumnMoving.ColumnMoved")]        
        public event ColumnMovedEventHandler ColumnMoved
        {
            add
            {
                // Registered in two lists: the container grid raises it for its own columns, and
                // OnColumnMoved reads this control's copy when ProcessCallBack moves a column of a
                // band.
                GridView.GridEvents.AddHandler(WebDataGrid.EventColumnMovedID, value);
                Events.AddHandler(EventColumnMovedID, value);
            }
            remove
            {
                // Removes from both lists, matching the add accessor, so no copy of the handler is
                // left in either list.
                GridView.GridEvents.RemoveHandler(WebDataGrid.EventColumnMovedID, value);
                Events.RemoveHandler(EventColumnMovedID, value);
            }
        }


        #endregion


        #region ColumnResizing


        /// <summary>
        /// Occurs after a column is resized by dragging.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_WDG_E_ColumnResized")]
        [GridBehavior(typeof(Infragistics.Web.UI.GridControls.ColumnResizing))]
        [DisplayName("ColumnResizing.ColumnResized")]
        
        public event ColumnResizedEventHandler ColumnResized
        {
            add
            {
                // Same dual registration as ColumnMoved: the container grid's list serves its own
                // resizes, and this control's list serves OnColumnResized for band resizes handled
                // in ProcessCallBack.
                GridView.GridEvents.AddHandler(WebDataGrid.EventColumnResizedID, value);
                Events.AddHandler(EventColumnResizedID, value);
            }
            remove
            {
                GridView.GridEvents.RemoveHandler(WebDataGrid.EventColumnResizedID, value);
                Events.RemoveHandler(EventColumnResizedID, value);
            }
        }

        #endregion


        #region EditingCore


        /// <summary>
        /// Occurs when a row is updating
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_WDG_Updating_E_RowUpdating")]
        [GridBehavior(typeof(EditingCore))]
        [DisplayName("EditingCore.RowUpdating")]        
        public event RowUpdatingHandler RowUpdating
        {
            add
            {
                // The editing events below follow the same pattern: the handler is stored in the
                // container grid's GridEvents under the matching WebDataGrid key.
                GridView.GridEvents.AddHandler(WebDataGrid.EventRowUpdatingID, value);
            }
            remove
            {
                GridView.GridEvents.RemoveHandler(WebDataGrid.EventRowUpdatingID, value);
            }
        }


        /// <summary>
        /// Occurs when a row is updated
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_WDG_Updating_E_RowUpdated")]
        [GridBehavior(typeof(EditingCore))]
        [DisplayName("EditingCore.RowUpdated")]        
        public event RowUpdatedHandler RowUpdated
        {
            add
            {
                GridView.GridEvents.AddHandler(WebDataGrid.EventRowUpdatedID, value);
            }
            remove
            {
                GridView.GridEvents.RemoveHandler(WebDataGrid.EventRowUpdatedID, value);
            }
        }


        /// <summary>
        /// Occurs when a row(s) is deleting
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_WDG_Deleting_E_RowDeleting")]
        [GridBehavior(typeof(EditingCore))]
        [DisplayName("EditingCore.RowsDeleting")]        
        public event RowDeletingHandler RowsDeleting
        {
            add
            {
                // The public event name is plural but the key is WebDataGrid.EventRowDeletingID;
                // handlers are stored and raised under that key.
                GridView.GridEvents.AddHandler(WebDataGrid.EventRowDeletingID, value);
            }
            remove
            {
                GridView.GridEvents.RemoveHandler(WebDataGrid.EventRowDeletingID, value);
            }
        }


        /// <summary>
        /// Occurs when a row(s) is deleted
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_WDG_Deleting_E_RowDeleted")]
        [GridBehavior(typeof(EditingCore))]
        [DisplayName("EditingCore.RowDeleted")]        
        public event RowDeletedHandler RowDeleted
        {
            add
            {
                GridView.GridEvents.AddHandler(WebDataGrid.EventRowDeletedID, value);
            }
            remove
            {
                GridView.GridEvents.RemoveHandler(WebDataGrid.EventRowDeletedID, value);
            }
        }


        /// <summary>
        /// Occurs when a row is being added
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_WDG_AddNewRow_E_RowAdding")]
        [GridBehavior(typeof(EditingCore))]
        [DisplayName("EditingCore.RowAdding")]        
        public event RowAddingHandler RowAdding
        {
            add
            {
                GridView.GridEvents.AddHandler(WebDataGrid.EventRowAddingID, value);
            }
            remove
            {
                GridView.GridEvents.RemoveHandler(WebDataGrid.EventRowAddingID, value);
            }
        }


        /// <summary>
        /// Occurs after a row is added
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_WDG_AddNewRow_E_RowAdded")]
        [GridBehavior(typeof(EditingCore))]
        [DisplayName("EditingCore.RowAdded")]        
        public event RowAddedHandler RowAdded
        {
            add
            {
                GridView.GridEvents.AddHandler(WebDataGrid.EventRowAddedID, value);
            }
            remove
            {
                GridView.GridEvents.RemoveHandler(WebDataGrid.EventRowAddedID, value);
            }
        }

        #endregion


        #region SummaryRow


        /// <summary>
        /// Occurs when the total value should be calculated.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_E_CalculateCustomSummary")]
        [GridBehavior(typeof(SummaryRow))]
        [DisplayName("SummaryRow.CalculateCustomSummary")]        
        public event CalculateCustomSummaryHandler CalculateCustomSummary
        {
            add
            {
                // CalculateCustomSummary and CalculateSummary share the
                // CalculateCustomSummaryHandler type but use separate keys, so a handler attached
                // to one is not raised for the other.
                GridView.GridEvents.AddHandler(WebDataGrid.EventCalculateCustomSummaryID, value);
            }
            remove
            {
                GridView.GridEvents.RemoveHandler(WebDataGrid.EventCalculateCustomSummaryID, value);
            }
        }


        /// <summary>
        /// Occurs when the total value should be calculated.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_E_CalculateSummary")]
        [GridBehavior(typeof(SummaryRow))]
        [DisplayName("SummaryRow.CalculateSummary")]        
        public event CalculateCustomSummaryHandler CalculateSummary
        {
            add
            {
                // Same handler type as CalculateCustomSummary, stored under
                // EventCalculateSummaryID.
                GridView.GridEvents.AddHandler(WebDataGrid.EventCalculateSummaryID, value);
            }
            remove
            {
                GridView.GridEvents.RemoveHandler(WebDataGrid.EventCalculateSummaryID, value);
            }
        }


        /// <summary>
        /// Occurs when the total value has been calculated.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_E_SummaryCalculated")]
        [GridBehavior(typeof(SummaryRow))]
        [DisplayName("SummaryRow.SummaryCalculated")]
        public event SummaryCalculatedHandler SummaryCalculated
        {
            add
            {
                GridView.GridEvents.AddHandler(WebDataGrid.EventSummaryCalculatedID, value);
            }
            remove
            {
                GridView.GridEvents.RemoveHandler(WebDataGrid.EventSummaryCalculatedID, value);
            }
        }

        #endregion


        #region Filtering


        /// <summary>
        /// Occurs when filtering is being applied to the data in the grid.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_E_DataFiltering")]
        [GridBehavior(typeof(Filtering))]
        [DisplayName("Filtering.DataFiltering")]        
        public event DataFilteringHandler DataFiltering
        {
            add
            {
                // Filtering handlers are stored on the container grid, so they are raised wherever
                // that grid applies filtering.
                GridView.GridEvents.AddHandler(WebDataGrid.EventDataFilteringID, value);
            }
            remove
            {
                GridView.GridEvents.RemoveHandler(WebDataGrid.EventDataFilteringID, value);
            }
        }


        /// <summary>
        /// Occurs after data in the grid has been filtered
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_E_DataFiltered")]
        [GridBehavior(typeof(Filtering))]
        [DisplayName("Filtering.DataFiltered")]        
        public event DataFilteredHandler DataFiltered
        {
            add
            {
                GridView.GridEvents.AddHandler(WebDataGrid.EventDataFilteredID, value);
            }
            remove
            {
                GridView.GridEvents.RemoveHandler(WebDataGrid.EventDataFilteredID, value);
            }
        }


        /// <summary>
        /// Occurs when the unique values are being populated for the Excel filter dropdown.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_E_PopulateUniqueFilterValues")]
        [GridBehavior(typeof(Filtering))]
        [DisplayName("Filtering.PopulateUniqueFilterValues")]        
        public event PopulateUniqueFilterValuesHandler PopulateUniqueFilterValues
        {
            add
            {
                GridView.GridEvents.AddHandler(WebDataGrid.EventPopulateUniqueFilterValuesID, value);
            }
            remove
            {
                GridView.GridEvents.RemoveHandler(WebDataGrid.EventPopulateUniqueFilterValuesID, value);
            }
        }


        #endregion


        #region Paging


        /// <summary>
        /// Happens when the current page of a grid paged changes.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_WDG_E_PageIndexChanged")]
        [GridBehavior(typeof(Paging))]
        [DisplayName("Paging.PageIndexChanged")]
        public event PageIndexChangedHandler PageIndexChanged
        {
            add
            {
                // The PageIndexChanged handler is stored under WebDataGrid.EventPageChangedID in
                // the container grid's list.
                GridView.GridEvents.AddHandler(WebDataGrid.EventPageChangedID, value);
            }
            remove
            {
                GridView.GridEvents.RemoveHandler(WebDataGrid.EventPageChangedID, value);
            }
        }


        #endregion


        #region Selection


        /// <summary>
        /// Occurs after a row is selected.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_E_CellSelectionChanged")]
        [GridBehavior(typeof(Selection))]
        [DisplayName("Selection.CellSelectionChanged")]        
        public event SelectedCellEventHandler CellSelectionChanged
        {
            add
            {
                // Selection handlers for cells, rows and columns each use their own WebDataGrid
                // key in the container grid's GridEvents.
                GridView.GridEvents.AddHandler(WebDataGrid.EventCellSelectionChangedID, value);
            }
            remove
            {
                GridView.GridEvents.RemoveHandler(WebDataGrid.EventCellSelectionChangedID, value);
            }
        }


        /// <summary>
        /// Occurs once a row's selection is changed.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_E_RowSelectionChanged")]
        [GridBehavior(typeof(Selection))]
        [DisplayName("Selection.RowSelectionChanged")]
        public event SelectedRowEventHandler RowSelectionChanged
        {
            add
            {
                GridView.GridEvents.AddHandler(WebDataGrid.EventRowSelectionChangedID, value);
            }
            remove
            {
                GridView.GridEvents.RemoveHandler(WebDataGrid.EventRowSelectionChangedID, value);
            }
        }


        /// <summary>
        /// Fires when the column's selected state is changed either by the user or via the API.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_E_ColumnSelectionChanged")]
        [GridBehavior(typeof(Selection))]
        [DisplayName("Selection.ColumnSelectionChanged")]
        public event SelectedColumnEventHandler ColumnSelectionChanged
        {
            add
            {
                GridView.GridEvents.AddHandler(WebDataGrid.EventColumnSelectionChangedID, value);
            }
            remove
            {
                GridView.GridEvents.RemoveHandler(WebDataGrid.EventColumnSelectionChangedID, value);
            }
        }


        #endregion


        #region Sorting


        /// <summary>
        /// Occurs when sorting has completed.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_WDG_E_ColumnSorted")]
        [GridBehavior(typeof(Sorting))]
        [DisplayName("Sorting.ColumnSorted")]        
        public event ColumnSortedHandler ColumnSorted
        {
            add
            {
                // The sorting handler is stored under WebDataGrid.EventColumnSortedID in the
                // container grid's list.
                GridView.GridEvents.AddHandler(WebDataGrid.EventColumnSortedID, value);
            }
            remove
            {
                GridView.GridEvents.RemoveHandler(WebDataGrid.EventColumnSortedID, value);
            }
        }


        #endregion

        #endregion

        #region WHDG events

        #region General events

        /// <summary>
        /// Occurs when a row collapses into the WHDG
        /// </summary>
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_WHDG_E_RowCollapsed")]
        public event ContainerRowEventHandler RowCollapsed
        {
            add
            {
                // Hierarchical-grid events from here on are stored in this control's own Events
                // list under the private keys declared above, not in the container grid.
                Events.AddHandler(EventRowCollapsed, value);
            }
            remove
            {
                Events.RemoveHandler(EventRowCollapsed, value);
            }
        }

        /// <summary>
        /// Fires the RowCollapsed event
        /// </summary>
        /// <param name="row">The collapsed row</param>
        protected internal virtual void OnEventRowCollapsed(ContainerGridRecord row)
        {
            // With no handler attached, nothing is done. The handler's sender is row.OwnerControl,
            // the container grid holding the row, not this control; so row must be non-null.
            if (Events[EventRowCollapsed] != null)
            {
                ContainerRowEventHandler click = (ContainerRowEventHandler)(Events[EventRowCollapsed]);
                ContainerRowEventArgs args = new ContainerRowEventArgs(row);
                click(row.OwnerControl, args);
            }
        }

        /// <summary>
        /// Occurs when a row expands into the WHDG
        /// </summary>
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_WHDG_E_RowExpanded")]
        public event ContainerRowEventHandler RowExpanded
        {
            add
            {
                Events.AddHandler(EventRowExpanded, value);
            }
            remove
            {
                Events.RemoveHandler(EventRowExpanded, value);
            }
        }

        /// <summary>
        /// Fires the RowExpanded event
        /// </summary>
        /// <param name="row">The expanded row</param>
        protected internal virtual void OnEventRowExpanded(ContainerGridRecord row)
        {
            // Mirrors OnEventRowCollapsed: the sender is the owning container grid of the expanded
            // row, and the args wrap the same row.
            if (Events[EventRowExpanded] != null)
            {
                ContainerRowEventHandler click = (ContainerRowEventHandler)(Events[EventRowExpanded]);
                ContainerRowEventArgs args = new ContainerRowEventArgs(row);
                click(row.OwnerControl, args);
            }
        }

        /// <summary>
        /// Occurs when a grouped row is initialized.
        /// </summary>
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_WHDG_E_GroupedRowInitialized")]
        public event GroupedRowInitializedEventHandler GroupedRowInitialized
        {
            add
            {
                Events.AddHandler(EventGroupedRowInitialized, value);
            }
            remove
            {
                Events.RemoveHandler(EventGroupedRowInitialized, value);
            }
        }

        /// <summary>
        /// Fires the GroupedRowInitialized event
        /// </summary>
        /// <param name="grid">The container grid that owns the grouped row</param>
        /// <param name="row">The initialized grouped row</param>
        protected internal virtual void OnEventGroupedRowInitialized(ContainerGrid grid, GroupedRecord row)
        {
            // The sender is the container grid passed in, so handlers can tell which island the
            // grouped row belongs to.
            if (Events[EventGroupedRowInitialized] != null)
            {
                GroupedRowInitializedEventHandler groupedRowInitialized = (GroupedRowInitializedEventHandler)(Events[EventGroupedRowInitialized]);
                groupedRowInitialized(grid, new GroupedRowEventArgs(row));
            }
        }

        /// <summary>
        /// Occurs when a container grid is about to bind to the data
        /// </summary>
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_WDG_E_ContainerGridDataBinding")]
        public event DataBindingEventHandler ContainerGridDataBinding
        {
            add
            {
                Events.AddHandler(EventContainerGridDataBinding, value);
            }
            remove
            {
                Events.RemoveHandler(EventContainerGridDataBinding, value);
            }
        }

        /// <summary>
        /// Fires the DataBinding event
        /// </summary>
        /// <param name="grid">The container grid that is about to bind to it's data</param>
        /// <param name="e">The DataBindingEventArgs of the event</param>
        protected internal virtual void OnContainerGridDataBinding(ContainerGrid grid, DataBindingEventArgs e)
        {
            // Checks for a handler through HasDataBindingHandled and then invokes it with the
            // container grid as sender; with no handler the call does nothing.
            if (HasDataBindingHandled)
            {
                DataBindingEventHandler dataBinding = (DataBindingEventHandler)(Events[EventContainerGridDataBinding]);
                dataBinding(grid, e);
            }
        }

        /// <summary>
        /// True when at least one handler is attached to ContainerGridDataBinding.
        /// </summary>
        private bool HasDataBindingHandled
        {
            get
            {
                return (Events[EventContainerGridDataBinding] != null);
            }
        }        

        #endregion
        
        #region WHDG band events

        /// <summary>
        /// Occurs during WHDG initialization, when each band is initialized.
        /// </summary>
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_WHDG_E_InitializeBand")]
        public event InitializeBandEventHandler InitializeBand
        {
            add
            {
                Events.AddHandler(EventInitializeBand, value);
            }
            remove
            {
                Events.RemoveHandler(EventInitializeBand, value);
            }
        }

        /// <summary>
        /// Fires the InitializeBand event
        /// </summary>
        /// <param name="e">The BandEventArgs of the event</param>
        protected internal virtual void OnInitializeBand(BandEventArgs e)
        {
            // The sender is this control; the band being initialized travels in the args.
            if (Events[EventInitializeBand] != null)
            {
                InitializeBandEventHandler initializeBand = (InitializeBandEventHandler)(Events[EventInitializeBand]);
                initializeBand(this, e);
            }
        }

        /// <summary>
        /// Occurs after a band is created and after the ViewState of a band is loaded.
        /// </summary>
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_WDG_E_BandViewStateLoaded")]
        public event BandViewStateLoadedEventHandler BandViewStateLoaded
        {
            add
            {
                Events.AddHandler(EventBandViewStateLoaded, value);
            }
            remove
            {
                Events.RemoveHandler(EventBandViewStateLoaded, value);
            }
        }

        /// <summary>
        /// Fires the BandViewStateLoaded event
        /// </summary>
        /// <param name="band">The band whose ViewState has been loaded</param>
        protected internal virtual void OnBandViewStateLoaded(IBand band)
        {
            // Builds a new BandEventArgs for the band on each call, and only when a handler
            // exists.
            if (HasBandViewStateLoadedHandled)
            {
                BandViewStateLoadedEventHandler bandViewStateLoaded = (BandViewStateLoadedEventHandler)(Events[EventBandViewStateLoaded]);
                bandViewStateLoaded(this, new BandEventArgs(band));
            }
        }

        /// <summary>
        /// Pre-order walk over the band tree: a band is raised before its children, and children in
        /// collection order. LoadViewState starts it at this control once the bands' state is
        /// loaded.
        /// </summary>
        private void RaiseBandViewStateLoaded(IBand band)
        {
            OnBandViewStateLoaded(band);

            // Children are visited only when HasBands is true. For this control that means the
            // Bands collection already exists, so the walk does not create one.
            if (band.HasBands)
            {
                foreach (IBand childBand in band.Bands)
                {
                    RaiseBandViewStateLoaded(childBand);
                }
            }
        }

        /// <summary>
        /// True when at least one BandViewStateLoaded handler is attached.
        /// </summary>
        private bool HasBandViewStateLoadedHandled
        {
            get
            {
                return Events[EventBandViewStateLoaded] != null;
            }
        }

        /// <summary>
        /// Occurs after a band is created and sent for template generation, after every post back.
        /// </summary>
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_WDG_E_RecreateBandTemplates")]
        public event RecreateBandTemplatesEventHandler RecreateBandTemplates
        {
            add
            {
                Events.AddHandler(EventRecreateBandTemplates, value);
            }
            remove
            {
                Events.RemoveHandler(EventRecreateBandTemplates, value);
            }
        }

        /// <summary>
        /// Fires the RecreateBandTemplates event
        /// </summary>
        /// <param name="band">The band whose templates have to be recreated</param>
        protected internal virtual void OnRecreateBandTemplates(IBand band)
        {
            // The sender is this control, and the band whose templates are to be rebuilt travels
            // in the args.
            if (HasRecreateBandTemplatesHandled)
            {
                RecreateBandTemplatesEventHandler recreateBandTemplates = (RecreateBandTemplatesEventHandler)(Events[EventRecreateBandTemplates]);
                recreateBandTemplates(this, new BandEventArgs(band));
            }
        }

        /// <summary>
        /// Same pre-order walk as RaiseBandViewStateLoaded. OnLoad starts it at this control on
        /// every postback outside design mode.
        /// </summary>
        private void RaiseRecreateBandTemplates(IBand band)
        {
            OnRecreateBandTemplates(band);

            if (band.HasBands)
            {
                foreach (IBand childBand in band.Bands)
                {
                    RaiseRecreateBandTemplates(childBand);
                }
            }
        }

        /// <summary>
        /// True when at least one RecreateBandTemplates handler is attached.
        /// </summary>
        private bool HasRecreateBandTemplatesHandled
        {
            get
            {
                return (Events[EventRecreateBandTemplates] != null);
            }
        }

        #endregion

        #region RowIslands events

        /// <summary>
        /// Occurs when the first ContainerGrid per RowIsland is created.
        /// </summary>
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_WHDG_E_RowIslandCreated")]
        public event RowIslandEventHandler RowIslandCreated
        {
            add
            {
                Events.AddHandler(EventRowIslandCreated, value);
            }
            remove
            {
                Events.RemoveHandler(EventRowIslandCreated, value);
            }
        }

        /// <summary>
        /// Fires the RowIslandCreated event
        /// </summary>
        /// <param name="e">The RowIslandEventArgs of the event</param>
        protected internal virtual void OnRowIslandCreated(RowIslandEventArgs e)
        {
            // Raised by CreateGridView when the top-level container grid is created, with that
            // grid in the args.
            if (Events[EventRowIslandCreated] != null)
            {
                RowIslandEventHandler rowIslandCreated = (RowIslandEventHandler)(Events[EventRowIslandCreated]);
                rowIslandCreated(this, e);
            }
        }

        /// <summary>
        /// Occurs before all the ContainterGrids in a RowIsland are conditioned for DataBinding.
        /// </summary>
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_WHDG_E_RowIslandDataBinding")]
        public event RowIslandEventHandler RowIslandDataBinding
        {
            add
            {
                Events.AddHandler(EventRowIslandDataBinding, value);
            }
            remove
            {
                Events.RemoveHandler(EventRowIslandDataBinding, value);
            }
        }

        /// <summary>
        /// Fires the RowIslandDataBinding event
        /// </summary>
        /// <param name="e">The RowIslandEventArgs of the event</param>
        protected internal virtual void OnRowIslandDataBinding(RowIslandEventArgs e)
        {
            // Raised with this control as sender; the row island travels in the args.
            if (Events[EventRowIslandDataBinding] != null)
            {
                RowIslandEventHandler rowIslandDataBinding = (RowIslandEventHandler)(Events[EventRowIslandDataBinding]);
                rowIslandDataBinding(this, e);
            }
        }

        /// <summary>
        /// Occurs after all the ContainterGrids in a RowIsland are conditioned for DataBinding.
        /// </summary>
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_WHDG_E_RowIslandDataBound")]
        public event RowIslandEventHandler RowIslandDataBound
        {
            add
            {
                Events.AddHandler(EventRowIslandDataBound, value);
            }
            remove
            {
                Events.RemoveHandler(EventRowIslandDataBound, value);
            }
        }

        /// <summary>
        /// Fires the RowIslandDataBound event
        /// </summary>
        /// <param name="e">The RowIslandEventArgs of the event</param>
        protected internal virtual void OnRowIslandDataBound(RowIslandEventArgs e)
        {
            // The sender is this control, matching RowIslandDataBinding.
            if (Events[EventRowIslandDataBound] != null)
            {
                RowIslandEventHandler rowIslandDataBound = (RowIslandEventHandler)(Events[EventRowIslandDataBound]);
                rowIslandDataBound(this, e);
            }
        }

        /// <summary>
        /// Occurs prior to a row's RowIslands being populated.
        /// </summary>
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_WHDG_E_RowIslandsPopulating")]
        public event ContainerRowCancelEventHandler RowIslandsPopulating
        {
            add
            {
                Events.AddHandler(EventRowIslandsPopulating, value);
            }
            remove
            {
                Events.RemoveHandler(EventRowIslandsPopulating, value);
            }
        }

        /// <summary>
        /// Fires the RowIslandsPopulating event
        /// </summary>
        /// <param name="e">The ContainerGridRowCancelEventArgs of the event</param>
        /// <returns>True to cancel the event</returns>
        protected internal virtual bool OnEventRowIslandsPopulating(ContainerRowCancelEventArgs e)
        {
            // Returns the handlers' Cancel value once they have run, and false when none are
            // attached. If one handler sets e.Cancel to true and a later one sets it back to
            // false, the result is false.
            if (Events[EventRowIslandsPopulating] != null)
            {
                ContainerRowCancelEventHandler eventHandler = (ContainerRowCancelEventHandler)(Events[EventRowIslandsPopulating]);
                eventHandler(this, e);
                return e.Cancel;
            }
            return false;
        }

        /// <summary>
        /// Occurs after a row's RowIslands have been populated.
        /// </summary>
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_WHDG_E_RowIslandsPopulated")]
        public event ContainerRowEventHandler RowIslandsPopulated
        {
            add
            {
                Events.AddHandler(EventRowIslandsPopulated, value);
            }
            remove
            {
                Events.RemoveHandler(EventRowIslandsPopulated, value);
            }
        }

        /// <summary>
        /// Fires the RowIslandsPopulated event
        /// </summary>
        /// <param name="e">The ContainerGridRowEventArgs of the event</param>
        protected internal virtual void OnEventRowIslandsPopulated(ContainerRowEventArgs e)
        {
            // The sender is this control, unlike RowExpanded and RowCollapsed, which pass the
            // row's owning grid.
            if (Events[EventRowIslandsPopulated] != null)
            {
                ContainerRowEventHandler eventHandler = (ContainerRowEventHandler)(Events[EventRowIslandsPopulated]);
                eventHandler(this, e);
            }
        }

        #endregion

        #region LayoutEvents

        /// <summary>
        /// Occurs before the grid is rendered, when a row is initialized.
        /// </summary>
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_WHDG_E_InitializeRow")]
        public event InitializeRowEventHandler InitializeRow
        {
            add
            {
                Events.AddHandler(EventInitializeRow, value);
            }
            remove
            {
                Events.RemoveHandler(EventInitializeRow, value);
            }
        }

        /// <summary>
        /// Fires the InitializeRow event
        /// </summary>
        /// <param name="e">The RowEventArgs of the event</param>
        protected internal virtual void OnInitializeRow(RowEventArgs e)
        {
            // Checks HandlesInitializeRow before invoking; the check is internal so callers can
            // skip building RowEventArgs when nobody listens.
            if (HandlesInitializeRow)
            {
                InitializeRowEventHandler initializeRow = (InitializeRowEventHandler)(Events[EventInitializeRow]);
                initializeRow(this, e);
            }
        }

        /// <summary>
        /// True when an InitializeRow handler is attached.
        /// </summary>
        internal bool HandlesInitializeRow
        {
            get
            {
                return Events[EventInitializeRow] != null;
            }
        }

        #endregion

        #region Custom events
        
        /// <summary>
        /// Occurs when a command is invoked on an item.
        /// Commands support bi-direction scenarios where the client invokes on the server and 
        /// the server can invoke on the client
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_WDG_E_ItemCommand")]
        public event ItemCommandEventHandler ItemCommand
        {
            add
            {

                // Stored in this control's Events list and raised through OnItemCommand.
                Events.AddHandler(EventItemCommand, value);
            }
            remove
            {

                Events.RemoveHandler(EventItemCommand, value);
            }
        }


        /// <summary>
        /// Fires the ItemCommand event
        /// </summary>
        /// <param name="e">The HandleCommandEventArgs of the event</param>
        /// <returns>True if the event is handled</returns>
        protected internal virtual bool OnItemCommand(HandleCommandEventArgs e)
        {
            // Returns e.Handled after the handlers run. With no handler the result is false, so
            // the caller treats the command as unhandled.
            if (HandlesItemCommand)
            {
                ItemCommandEventHandler itemCommand = (ItemCommandEventHandler)(Events[EventItemCommand]);
                itemCommand(this, e);
                return e.Handled;
            }
            return false;
        }


        /// <summary>
        /// True when an ItemCommand handler is attached; lets callers test before building
        /// HandleCommandEventArgs.
        /// </summary>
        internal bool HandlesItemCommand
        {
            get
            {
                return (Events[EventItemCommand] != null);
            }
        }


        /// <summary>
        /// Occurs when the header checkbox is clicked. Indicates that an update to the client cache has to be made if necessary.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_WDG_E_HeaderCheckBoxClicked")]
        public event HeaderCheckBoxClickedEventHandler HeaderCheckBoxClicked
        {
            add
            {

                Events.AddHandler(EventHeaderCheckBoxClicked, value);
            }
            remove
            {

                Events.RemoveHandler(EventHeaderCheckBoxClicked, value);
            }
        }


        /// <summary>
        /// Fires the HeaderCheckBoxClicked event
        /// </summary>
        /// <param name="e">The HeaderCheckBoxEventArgs of the event</param>
        protected internal virtual void OnHeaderCheckBoxClicked(HeaderCheckBoxEventArgs e)
        {
            // Invoked only when HandlesHeaderCheckBoxClicked reports a handler; the sender is this
            // control.
            if (HandlesHeaderCheckBoxClicked)
            {
                HeaderCheckBoxClickedEventHandler headerCheckBoxClicked = (HeaderCheckBoxClickedEventHandler)(Events[EventHeaderCheckBoxClicked]);
                headerCheckBoxClicked(this, e);
            }
        }

        internal bool HandlesHeaderCheckBoxClicked
        {
            get
            {
                return (Events[EventHeaderCheckBoxClicked] != null);
            }
        }


        /// <summary>
        /// Occurs on grouped columns changing
        /// </summary>
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_WHDG_E_GroupedColumnsChanging")]
        public event GroupedColumnsChangingEventHandler GroupedColumnsChanging
        {
            add
            {

                // The grouped-columns events are stored here and raised through the
                // OnGroupedColumnsChanging and OnGroupedColumnsChanged methods below.
                Events.AddHandler(EventGroupedColumnsChanging, value);
            }
            remove
            {

                Events.RemoveHandler(EventGroupedColumnsChanging, value);
            }
        }


        /// <summary>
        /// Occurs on grouped columns changed
        /// </summary>
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_WHDG_E_GroupedColumnsChanged")]
        public event GroupedColumnsChangedEventHandler GroupedColumnsChanged
        {
            add
            {

                Events.AddHandler(EventGroupedColumnsChanged, value);
            }
            remove
            {

                Events.RemoveHandler(EventGroupedColumnsChanged, value);
            }
        }


        /// <summary>
        /// Occurs prior to groupby event.
        /// </summary>
        protected internal virtual bool OnGroupedColumnsChanging(IBand band, GroupByChangeAction action, GroupedColumn[] effectedColumns)
        {
            // Overload without a target index; it passes -1 as newIndex.
            return this.OnGroupedColumnsChanging(band, action, effectedColumns, -1);
        }


        /// <summary>
        /// Occurs prior to groupby event.
        /// </summary>
        protected internal virtual bool OnGroupedColumnsChanging(IBand band, GroupByChangeAction action, GroupedColumn[] effectedColumns, int newIndex)
        {
            // Returns args.Cancel after the handlers run, so a handler can stop the grouping
            // change. With no handler the result is false and the change proceeds.
            if (this.Events[EventGroupedColumnsChanging] != null)
            {
                GroupedColumnsChangingEventArgs args = new GroupedColumnsChangingEventArgs(band, action, effectedColumns, newIndex);
                ((GroupedColumnsChangingEventHandler)this.Events[EventGroupedColumnsChanging])(this, args);
                return args.Cancel;
            }
            
            return false;
        }


        /// <summary>
        /// Occurs on group-by event on the server side.
        /// </summary>
        protected internal virtual void OnGroupedColumnsChanged(IBand band, GroupByChangeAction action)
        {
            // Args are built only when a handler is attached; the sender is this control.
            if (this.Events[EventGroupedColumnsChanged] != null)
            {
                GroupedColumnsChangedEventArgs args = new GroupedColumnsChangedEventArgs(band, action);
                ((GroupedColumnsChangedEventHandler)this.Events[EventGroupedColumnsChanged])(this, args);
            }
        }

        /// <summary>
        /// Raised from ProcessCallBack after a band column has been moved. The sender is the band,
        /// not this control, and the handler comes from this control's copy of ColumnMoved.
        /// </summary>
        protected internal virtual void OnColumnMoved(IBand band, ColumnMovingEventArgs e)
        {
            if (this.Events[EventColumnMovedID] != null)
            {
                ((ColumnMovedEventHandler)this.Events[EventColumnMovedID])(band, e);
            }
        }


        /// <summary>
        /// Raised from ProcessCallBack after band column widths are changed, with the band as
        /// sender and this control's copy of the ColumnResized handlers.
        /// </summary>
        protected internal virtual void OnColumnResized(IBand band, ColumnResizingEventArgs e)
        {
            if (this.Events[EventColumnResizedID] != null)
            {
                ((ColumnResizedEventHandler)this.Events[EventColumnResizedID])(band, e);
            }
        }

        #endregion

        #endregion

        #endregion

        #region Interface members

        /// <summary>
        /// Processes the post data of the grid.
        /// </summary>
        public bool LoadPostData(string postDataKey, System.Collections.Specialized.NameValueCollection postCollection)
        {
            // Ensure GridView.LoadPostData is executed first.
            if (loadPostDataChildCounter == this.Controls.Count)
            {
                // Runs only once loadPostDataChildCounter equals the number of child controls.
                // RunBot then processes the post data, and its result tells the page whether
                // RaisePostDataChangedEvent must follow.
                return RunBot.HandleLoadPostData(postDataKey, postCollection);
            }
            else
            {
                // Not ready yet: the arguments are kept in postDataKeyInternal and
                // postCollectionInternal, and true is returned, so the page still calls
                // RaisePostDataChangedEvent for this control.
                postDataKeyInternal = postDataKey;
                postCollectionInternal = postCollection;
                return true;
            }
        }

        /// <summary>
        /// Set after the first successful pass through the interface method, so repeated calls on
        /// the same control instance do nothing.
        /// </summary>
        private bool _raisePostDataChangedProcessed;
        void IPostBackDataHandler.RaisePostDataChangedEvent()
        {
            // This is important: Making sure this is executed only once,
            // (whether initiated by the whole grid or by this DataGrid).
            if (raisePostDataChangedEventChildCounter == this.Controls.Count && !_raisePostDataChangedProcessed)
            {
                // Calls the protected override below, which may rebind and then lets RunBot handle
                // the post-data change.
                RaisePostDataChangedEvent();
                _raisePostDataChangedProcessed = true;
            }
        }

        /// <summary>
        /// The root band needs no work on load or unload. NotifyBandLoad and NotifyBandUnload still
        /// call these hooks on every band, this control included.
        /// </summary>
        void IBand.OnLoad()
        {
        }

        void IBand.OnUnLoad()
        {
        }


        /// <summary>
        /// ITemplateCollection implementation
        /// </summary>
        [Browsable(false)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [LocalizedDescription("LD_P_Templates")]
        public ControlCollection Templates
        {
            get
            {
                // Templates live on the container grid; this control only exposes its collection.
                return GridView.Templates;
            }
        }


        /// <summary>
        /// Control which will be rendered when the grid contains no records.
        /// </summary>
        [Browsable(false)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ITemplate EmptyRowsTemplate
        {
            get
            {
                // Stored on the container grid, which renders it when there are no records;
                // reading or writing creates the container grid if needed.
                return GridView.EmptyRowsTemplate;
            }
            set
            {
                GridView.EmptyRowsTemplate = value;
            }
        }


        /// <summary>
        /// Template that to be displayed in the case of error while binding.
        /// </summary>
        [Browsable(false)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ITemplate ErrorTemplate
        {
            get
            {
                // Also stored on the container grid. DataBind's catch block asks that grid,
                // through InitErrorTemplate, to show the error instead of rethrowing.
                return GridView.ErrorTemplate;
            }
            set
            {
                GridView.ErrorTemplate = value;
            }
        }

        #endregion

        #region Bands

        /// <summary>
        /// Determines whether the bands should be serialized.
        /// </summary>
        /// <returns>Always true.</returns>
        protected bool ShouldSerializeBands()
        {
            // Bands are always serialized, even when the collection is empty.
            return true;
        }

        /// <summary>
        /// The child bands of the grid.
        /// </summary>
        [Editor("Infragistics.Web.UI.Design.BandTypeEditor" + AssemblyRef.Design, typeof(UITypeEditor)),
        BandEditorBrowsable(false),
        PersistenceMode(PersistenceMode.InnerProperty),
        LocalizedDescription("LD_WHDG_P_Bands")]
        public BandCollection Bands
        {
            get
            {
                // Created on first access with this control as both reference arguments. If view
                // state is already being tracked, the new collection starts tracking at once so
                // changes made after creation are saved.
                if (_bands == null)
                {
                    _bands = new BandCollection();
                    _bands.InitializeReferences(this, this);
                    if (this.IsTrackingViewState)
                    {
                        ((IStateManager)_bands).TrackViewState();
                    }
                }
                return _bands;
            }
        }

        /// <summary>
        /// Returns true if the bands collection has been created.
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasBands
        {
            get
            {
                // True only once the Bands collection exists, whether or not it has any items;
                // callers use it to avoid creating the collection.
                return _bands != null;
            }
        }

        internal bool EnableEmptyRowIslandsInternal
        {
            get
            {
                // Reads the raw fields without resolving them. A flag that was never resolved
                // counts as false, so this is true only if either flag was already set to true.
                return _enableEmptyRowIslands == true || _enableChildlessRowsPopulation == true;
            }
        }

        bool IBand.EnableEmptyRowIslands
        {
            get
            {
                // The first read resolves both flags from the behaviors. The resolution writes
                // both fields through the IBand setters, so later reads skip it.
                if (!_enableEmptyRowIslands.HasValue)
                {
                    ResolveEnableEmptyRowIslands(this);
                }
                return _enableEmptyRowIslands == true;
            }
            set
            {
                // A value set here is kept; the getter resolves only while the field is still
                // null.
                _enableEmptyRowIslands = value;
            }
        }

        bool IBand.EnableChildlessRowsPopulation
        {
            get
            {
                if (!_enableChildlessRowsPopulation.HasValue)
                {
                    ResolveEnableEmptyRowIslands(this);
                }
                // Shares the resolution with EnableEmptyRowIslands, so reading either flag first
                // sets both.
                return _enableChildlessRowsPopulation == true;
            }
            set
            {
                _enableChildlessRowsPopulation = value;
            }
        }

        internal void ResolveEnableEmptyRowIslands(IBand band)
        {
            bool emptyRowIslands = false;
            bool childlessPopulation = false;

            // An empty-rows behavior on this control takes priority. The band's own behaviors are
            // searched only when the top level has none. Reading this.Behaviors creates the
            // collection if it does not exist.
            IEmptyRowIslands emptyRowsBehavior = FindEmptyRowsBehavior(this.Behaviors);
            if (emptyRowsBehavior == null)
            {
                emptyRowsBehavior = FindEmptyRowsBehavior(band.Behaviors);
            }

            // With no such behavior anywhere, both flags stay false and are written as false to
            // the band below.
            if (emptyRowsBehavior != null)
            {
                emptyRowIslands = emptyRowsBehavior.EnablesEmptyRowIslands;
                childlessPopulation = emptyRowsBehavior.EnableChildlessRowsPopulation;

                IInheritableBehavior inheritable = emptyRowsBehavior as IInheritableBehavior;
                // Values are pushed down the tree only when the behavior is inheritable, has
                // inheritance on and the band has child bands.
                if (inheritable != null && inheritable.EnableInheritance && band.HasBands)
                {
                    SetBandsEmptyRowIslands(band.Bands, emptyRowIslands, childlessPopulation);
                }
            }

            // The band always receives a resolved value for both flags, even false, so its
            // nullable fields are set afterwards.
            band.EnableEmptyRowIslands = emptyRowIslands;
            band.EnableChildlessRowsPopulation = childlessPopulation;
        }

        /// <summary>
        /// Returns the first behavior in collection order that implements IEmptyRowIslands, or null
        /// when none does.
        /// </summary>
        private IEmptyRowIslands FindEmptyRowsBehavior(Behaviors behaviors)
        {
            foreach (GridBehavior behavior in behaviors)
            {
                IEmptyRowIslands emptyRowsBehavior = behavior as IEmptyRowIslands;
                if (emptyRowsBehavior != null)
                {
                    return emptyRowsBehavior;
                }
            }
            return null;
        }

        /// <summary>
        /// Walks the child bands recursively and assigns each one its empty-row-island flags,
        /// starting from the values passed down by the parent.
        /// </summary>
        private void SetBandsEmptyRowIslands(BandCollection bands, bool emptyRowIslands, bool childlessPopulation)
        {
            // A null or empty collection ends that branch of the recursion.
            if (bands == null || bands.Count == 0)
            {
                return;
            }

            foreach (IBand childBand in bands)
            {
                IEmptyRowIslands emptyRowsBehavior = null;
                bool enableEmptyRowIslands = false;
                // Childless population starts from the parent's value, while the empty-row-islands
                // flag starts false and is set only by the branches below.
                bool childlessRowsPopulation = childlessPopulation;
                bool inherit = false;

                // A band with no behaviors takes the parent's empty-row-islands value, and
                // descends further only when that value is true. Example: parent passes (false,
                // true); the child gets false and true, and its own children are not visited.
                if (!childBand.BandHasBehaviors)
                {
                    inherit = enableEmptyRowIslands = emptyRowIslands;
                }
                else
                {
                    // A band with behaviors but no empty-rows behavior keeps false for empty
                    // islands and the parent's childless value, and its children are not visited.
                    emptyRowsBehavior = FindEmptyRowsBehavior(childBand.Behaviors);
                    if (emptyRowsBehavior != null)
                    {
                        enableEmptyRowIslands = emptyRowsBehavior.EnablesEmptyRowIslands;
                        childlessRowsPopulation = emptyRowsBehavior.EnableChildlessRowsPopulation;
                        IInheritableBehavior inheritable = emptyRowsBehavior as IInheritableBehavior;
                        inherit = inheritable != null && inheritable.EnableInheritance;
                    }
                }

                childBand.EnableEmptyRowIslands = enableEmptyRowIslands;
                childBand.EnableChildlessRowsPopulation = childlessRowsPopulation;

                // Recursion continues with the values this band ended up with, not the parent's.
                if (childBand.HasBands && inherit)
                {
                    SetBandsEmptyRowIslands(childBand.Bands, enableEmptyRowIslands, childlessRowsPopulation);
                }
            }
        }

        bool IBand.HasEmptyRowIslandBands
        {
            get
            {
                // Checks only the direct child bands of the root. Enumerating Bands creates the
                // collection if needed, and each child's IBand getter may resolve its flags.
                foreach (IBand childBand in Bands)
                {
                    if (childBand.EnableEmptyRowIslands || childBand.EnableChildlessRowsPopulation)
                    {
                        return true;
                    }
                }

                // A self-referencing root counts its own flags too, since its rows can contain
                // rows of the same band.
                if (IsSelfReference)
                {
                    if (((IBand)this).EnableEmptyRowIslands || ((IBand)this).EnableChildlessRowsPopulation)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Override OnInit
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            // _initialized is set after the base OnInit has run. Copying the client events to
            // RunBot goes through GridView, so the container grid exists from this point.
            base.OnInit(e);
            _initialized = true;
            GridView.CopyClientEventsToRunBot();
        }

        /// <summary>
        /// Override OnLoad
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!DesignMode)
            {
                // Outside design mode only: default shared editors are ensured on every load, and
                // band templates are recreated on postbacks so handlers can rebuild them for the
                // whole tree.
                SharedGridEditorsLoader.EnsureDefaultEditors(this);
                if (this.Page != null && this.Page.IsPostBack)
                {
                    RaiseRecreateBandTemplates(this);
                }
            }
        }

        /// <summary>
        /// Override OnPreRender
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // When DataBind did not run on this request, bands get their load notification here
            // instead, so each band is notified once on either path.
            if (!_bandsLoaded)
            {
                NotifyBandLoad(this);
            }
        }

        /// <summary>
        /// Override OnUnload
        /// </summary>
        protected override void OnUnload(EventArgs e)
        {
            // Bands are notified before the base unload runs, in the same pre-order as the load
            // notification.
            NotifyBandUnload(this);
            base.OnUnload(e);
        }

        /// <summary>
        /// Raises InitializeBand for a band before its children, then resets the band's column
        /// visible indices. DataBind calls it at the root before filling bands.
        /// </summary>
        private void InitBand(IBand band)
        {
            BandEventArgs args = new BandEventArgs(band);
            OnInitializeBand(args);

            // Children are initialized before this band's columns are touched, so handlers on
            // child bands run before the parent's visible indices are reset.
            foreach (IBand childBand in band.Bands)
            {
                InitBand(childBand);
            }

            if (band.HasColumns)
            {
                // Each column's current VisibleIndex is captured, every column is cleared to -1
                // through IVisibleItem, and the captured values are assigned back in column order.
                // Example: indices 2, 0, 1 are read, all set to -1, then set to 2, 0, 1 again, so
                // no column still holds an old index while another is assigned.
                int[] visibleIndices = new int[band.Columns.Count];
                for (int i = 0; i < band.Columns.Count; i++)
                {
                    visibleIndices[i] = band.Columns[i].VisibleIndex;
                    ((IVisibleItem)band.Columns[i]).VisibleIndex = -1;
                }
                for (int i = 0; i < band.Columns.Count; i++)
                {
                    band.Columns[i].VisibleIndex = visibleIndices[i];
                }
            }
        }

        /// <summary>
        /// Reloads the behaviors of the grid and requires a new data binding.
        /// </summary>
        public void RefreshBehaviors()
        {
            // Uses the _gridView field directly, so the container grid must already exist. The
            // behaviors are deleted and loaded again, and the grid is marked for a fresh bind with
            // its records cleared.
            _gridView.DeleteBehaviors();
            _gridView.Behaviors.LoadBehaviors();
            _gridView.RequireDataBinding(true);
            _gridView.RequireRecordsClear = true;
        }

        /// <summary>
        /// Override DataBind
        /// </summary>
        public override void DataBind()
        {
            try
            {

                #region Validation & Exceptions
                
                // Unless InitialDataBindDepth is -1, InitialExpandDepth may neither exceed it nor
                // be -1. Example: bind depth 1 with expand depth 2 throws; the defaults 0 and 0
                // pass. The throw is inside the try, so the catch below may turn it into the error
                // template.
                if (InitialDataBindDepth != -1 &&
                    (InitialExpandDepth > InitialDataBindDepth ||
                    InitialExpandDepth == -1))
                {
                    throw new Exception(SR.GetString("LD_WHDG_InitExapndDepthException"));
                }
                
                #endregion


                // A DataBind call made while a bind is already running, such as one reached
                // through a handler, returns without doing anything.
                if (_dataBinding)
                {
                    return;
                }

                _dataBinding = true;

                // On a request that is not a postback, a grid that has already been bound is not
                // bound again. On postbacks the bind continues.
                if (_isDataBound && Page != null && !Page.IsPostBack)
                {
                    _dataBinding = false;
                    return;
                }

                // Bands are initialized before the data-source checks, so InitializeBand fires
                // even when no data source is found.
                InitBand(this);
                
                // Setting both DataSourceID and DataSource is rejected. The guard flag is cleared
                // first so a later DataBind call is not blocked by it.
                if (!string.IsNullOrEmpty(DataSourceID) && DataSource != null)
                {
                    _dataBinding = false;
                    throw new InvalidOperationException(SR.GetString("DataBot_MultipleDataSources", this.ID));
                }

                object dataSource = this.GetDataSource();
                if (dataSource == null)
                {
                    _dataBinding = false;
                    RequiresDataBinding = false; // no data source, dont going to re-check this after each invoke of EnsureDataBound()
                    return;
                }


                // If InitialDataBindDepth is set,
                // make sure the SharedGridEditorsLoader's mode is set to loading on demand.
                if (this.InitialDataBindDepth > -1 &&
                    !AppSettings.IsAjaxPostBack)
                {
                    // On a request that is not an Ajax postback and when a load-on-demand depth is
                    // set, an existing loader is switched to load on demand once and pointed at
                    // the container grid. A loader that is already in that mode is left as it is.
                    SharedGridEditorsLoader loader =
                        SharedGridEditorsLoader.GetSharedGridEditorsLoader(this.GridView, false);

                    if (loader != null && loader.Flag != SharedGridEditorsLoader.SharedGridEditorsLoaderFlag.LoadOnDemand)
                    {
                        loader.Flag = SharedGridEditorsLoader.SharedGridEditorsLoaderFlag.LoadOnDemand;
                        loader.SetGrid(this.GridView);
                    }
                }


                // Fill runs before the load notification, so bands created from the schema also
                // get OnLoad.
                FillBands(dataSource);

                this.NotifyBandLoad(this);
                this._bandsLoaded = true;

                // DataBinding is raised after the bands are complete but before validation, so
                // handlers can still set DataKeyFields that ValidateBands checks.
                OnDataBinding(EventArgs.Empty);

                ValidateBands();

                // Only now does the container grid bind its rows, with the band tree filled and
                // validated.
                GridView.DataBind();

                // The bind is marked complete before DataBound is raised, so handlers see
                // RequiresDataBinding as false.
                this.RequiresDataBinding = false;
                MarkAsDataBound();

                this._isDataBound = true;
                OnDataBound(EventArgs.Empty);

                _dataBinding = false;
            }
            catch (Exception e)
            {
                // The outer message is shown together with the inner exception's stack trace when
                // there is one. If the container grid does not take the error template, the
                // exception propagates to the caller.
                string stack = e.StackTrace;
                if (e.InnerException != null)
                {
                    stack = e.InnerException.StackTrace;
                }

                if (!GridView.InitErrorTemplate(e.Message, stack))
                {
                    throw e;
                }
            }
        }


        private void ValidateBands()
        {
            ValidateBand(this);
        }

        /// <summary>
        /// Recursive check over the whole band tree. While a load-on-demand depth is set (the
        /// default 0 counts), any band with at least one child band must name DataKeyFields.
        /// Example: a root with two child bands and empty DataKeyFields throws.
        /// </summary>
        private void ValidateBand(IBand band)
        {
            if (InitialDataBindDepth > -1 &&
                string.IsNullOrEmpty(band.DataKeyFields) &&
                band.HasBands &&
                band.Bands.Count > 0)
            {
                throw new Exception(SR.GetString("WHDG_LoadOnDemandKeysException"));
            }

            foreach (IBand childBand in band.Bands)
            {
                ValidateBand(childBand);
            }
        }

        /// <summary>
        /// Wraps GetDataSourceObject and asks the result for the view named by the data member.
        /// Returns null when the object is not a DataSourceObject or the view is not a
        /// DataSourceObjectView.
        /// </summary>
        internal virtual DataSourceObjectView GetDataView(string dataMember, ContainerGrid grid, bool searchChildren)
        {
            DataSourceObject dynamicDataSourceObject = GetDataSourceObject(dataMember, grid, searchChildren) as DataSourceObject;
            if (dynamicDataSourceObject != null)
            {
                return dynamicDataSourceObject.GetView(dataMember) as DataSourceObjectView;
            }
            return null;
        }

        internal virtual IDataSource GetDataSourceObject(string dataMember, ContainerGrid grid, bool searchChildren)
        {
            IDataSource dsObject = null;
            // Only when the DataSource property is null does it fall back to what GetDataSource
            // returns, and only if that implements IDataSource.
            if (DataSource == null)
            {
                dsObject = GetDataSource() as IDataSource;
            }
            // With neither source, no DataSourceObject is created and null is returned.
            if (dsObject == null && DataSource == null)
            {
                return null;
            }

            // Created through the virtual factory, so a derived control can return its own
            // DataSourceObject subtype; it is used in every branch below.
            DataSourceObject doo = CreateDataSourceObject(dataMember);
            if (dsObject == null)
            {
                // Only an enumerable DataSource bound to a child grid (one with a parent row, when
                // searchChildren is true) is narrowed down to the child collection. Every other
                // case uses DataSource as it is.
                if (DataBot.AnalyzeDataSource(this.DataSource) == DataSourceType.IEnumerable &&
                    (grid.ParentRow != null &&
                    searchChildren != false))
                {
                    // Preparation. Searching up all the parents, making dataMembers string array.
                    string parentDataMembers = grid.DataMember + ",";
                    // Maps each ancestor grid's DataMember to its DataKeyFields. parentDataMembers
                    // lists the grid's own member, then every ancestor with a non-empty member,
                    // each followed by a comma. Example: child Details under Orders under a root
                    // with empty member gives "Details,Orders,", which splits into Details, Orders
                    // and an empty entry.
                    Hashtable namesToKeys = new Hashtable();
                    ContainerGridRecord ParentRow = grid.ParentRow;
                    while (ParentRow != null)
                    {
                        ContainerGrid gridToAdd = (ContainerGrid)ParentRow.OwnerControl;
                        if (!string.IsNullOrEmpty(gridToAdd.DataMember))
                        {
                            parentDataMembers = parentDataMembers + gridToAdd.DataMember + ",";
                        }

                        bool isGridToAddSelfreferenceBand = gridToAdd.IsSelfReference;
                        // A self-referencing grid is mapped only the first time its data member is
                        // seen, which keeps the nearest ancestor's keys, because the same member
                        // recurs up the chain.
                        if (!isGridToAddSelfreferenceBand || 
                            !namesToKeys.ContainsKey(gridToAdd.DataMember))
                        {
                            namesToKeys.Add(gridToAdd.DataMember, gridToAdd.DataKeyFields);
                        }
                        // Moves up one level: the owner grid of the current parent row supplies
                        // the next parent row, until the top grid, whose ParentRow is null.
                        ParentRow = ((ContainerGrid)ParentRow.OwnerControl).ParentRow;
                    }

                    // Split parentDataMember here into array.
                    string[] parentDataMemberArray = parentDataMembers.Split(new char[] { ',' });

                    PropertyInfo pinfo;
                    object ds = DataSource;
                    object prop = null;
                    Type ptype = null;

                    // Create array of data keys of the parents.

                    string[] dataKeys = grid.ParentRow.DataPath.Split(new char[] { '/' });
                    // j is the offset of the current level's first key in the DataPath segments,
                    // and k counts keys within a level. Keys start at segment 1, and after each
                    // level j advances by that level's key count plus one. With one key per level,
                    // segments 1 and 3 are compared.
                    int j = 0;
                    int k = 0;
                    // Walks from the top-level member, at the end of the array, down to index 1.
                    // Each pass finds the matching item in ds and replaces ds with the item's
                    // collection property named by the member one step lower. Index 0, the grid's
                    // own member, is only used as the last property name.
                    for (int i = parentDataMemberArray.Length - 1; i >= 1; i--)
                    {
                        // The level's DataKeyFields are comma-separated, matching the format
                        // FillBand writes.
                        string[] dataKeyArray = (namesToKeys[parentDataMemberArray[i]] as string).Split(new char[] { ',' });

                        // Do ITypedList prearations.
                        bool isTyped = false;
                        PropertyDescriptorCollection pdc = null;
                        // Typed lists are read through property descriptors; other items are read
                        // by reflection on the item's runtime type.
                        if (ds is ITypedList)
                        {
                            isTyped = true;
                            pdc = ((ITypedList)ds).GetItemProperties(null);
                        }

                        foreach (object item in (ds as IEnumerable))
                        {
                            bool isItemForPropSelected = true;
                            prop = null;
                            ptype = item.GetType();

                            k = 0;
                            foreach (string dataKey in dataKeyArray)
                            {
                                if (isTyped)
                                {
                                    PropertyDescriptor pd = pdc[dataKey];
                                    object propToCompare = pd != null ? pd.GetValue(item) : null;
                                    // In the typed branch, a key with no descriptor or a null
                                    // value does not rule the item out; only a non-null value that
                                    // compares unequal does.
                                    if (propToCompare != null && DataBot.Compare(propToCompare, dataKeys[1 + j + k]) != 0)
                                    {
                                        isItemForPropSelected = false;
                                        break;
                                    }
                                }
                                else
                                {
                                    // In the reflection branch every key value is compared, so the
                                    // property named by each key must exist on the item type.
                                    if (DataBot.Compare(ptype.GetProperty(dataKey).GetValue(item, null), dataKeys[1 + j + k]) != 0)
                                    {
                                        isItemForPropSelected = false;
                                        break;
                                    }
                                }

                                k++;
                            }

                            // The first item whose keys all match is taken, and j moves past this
                            // level's keys.
                            if (isItemForPropSelected)
                            {
                                j = j + dataKeyArray.Length;
                                prop = item;
                                break;
                            }
                        }

                        // The next collection is read by reflection from the matched item. If the
                        // item type has no property with that name, ds stays the same collection
                        // for the next level.
                        if (prop != null)
                        {
                            pinfo = ptype.GetProperty(parentDataMemberArray[i - 1]);
                            if (pinfo != null)
                            {
                                ds = pinfo.GetValue(prop, null);
                            }
                        }
                        else
                        {
                            // No item matching the parent row's keys was found at this level.
                            throw new Exception(SR.GetString("DA_EX_ItemNotFound"));
                        }

                        // The extra step skips one DataPath segment between levels.
                        j++;
                    }
                    doo.DataSource = ds;
                }
                else
                {
                    doo.DataSource = DataSource;
                }
            }
            else
            {
                // A data source control found through GetDataSource is used directly, without any
                // parent-row walk.
                doo.DataSource = dsObject;
            }

            return doo;
        }


        /// <summary>
        /// Creates a <see cref="DataSourceObject"/> with the provided <paramref name="dataMember"/> initialized.
        /// </summary>
        /// <param name="dataMember">A <see cref="string"/> containing the data member of the data source.</param>
        /// <remarks>The created DataSourceObject has only its DataMember property initialized. The override of this method should 
        /// set DataSource property or the properties on the new <see cref="DataSourceObject"/> created based on the 
        /// implementation of the extending control.
        /// </remarks>
        protected virtual DataSourceObject CreateDataSourceObject(string dataMember)
        {
            // Only DataMember is set here; the callers above assign DataSource.
            return new DataSourceObject(null, null) { DataMember = dataMember };
        }


        protected override void RaisePostDataChangedEvent()
        {
            if (this.Page != null && this.Page.IsPostBack)
            {
                // Rebinds on postbacks that are not Ajax, and on Ajax postbacks where either this
                // control's RunBot or the container grid's RunBot is in a callback. Even then it
                // rebinds only when a bind is pending.
                if (!AppSettings.IsAjaxPostBack ||
                    (AppSettings.IsAjaxPostBack && (RunBot.IsCallback || GridView.RunBot.IsCallback))
                    )
                {
                    if (this.RequiresDataBinding)
                    {
                        this.DataBind();
                    }
                }
            }

            // Runs on every call, postback or not, after any rebind, so RunBot handles the
            // post-data change against freshly bound data.
            RunBot.HandleRaisePostDataChangedEvent();
        }


        /// <summary>
        /// Override EnsureChildContrls
        /// </summary>
        protected override void EnsureChildControls()
        {
            base.EnsureChildControls();
            if (_gridView == null)
            {
                // Makes sure the container grid exists once child controls are ensured, in case
                // nothing has accessed GridView yet.
                CreateGridView();
            }
        }


        /// <summary>
        /// Override EnsureDataBound
        /// </summary>
        protected override void EnsureDataBound()
        {
            // With a pending bind and a DataSource object set, this control's DataBind runs
            // directly; every other case goes to the base implementation.
            if (this.RequiresDataBinding && this.DataSource != null)
            {
                this.DataBind();
            }
            else
            {
                base.EnsureDataBound();
            }
        }


        /// <summary>
        /// Fills the underlying data for a band.
        /// </summary>
        protected internal virtual void FillBands(object dataSource)
        {
            // Nothing is generated when AutoGenerateBands is off or when a null source is given
            // outside design mode. In design mode a null source passes here, but
            // GetHierarchicalSchemaProvider returns null for it, so nothing is filled either way.
            if (!AutoGenerateBands ||
                (!DesignMode && dataSource == null))
            {
                return;
            }

            // Only sources that provide a hierarchical schema themselves, or DataSets, are
            // supported; other sources leave the bands as declared.
            IHierarchicalSchemaProvider hsp = this.GetHierarchicalSchemaProvider(dataSource);

            if (hsp == null)
            {
                return;
            }

            // The schema depth is limited by MaxDataBindDepth, whose default is -1.
            List<IHierarchicalSchemaView> dataSchema =
                hsp.GetHierarchicalSchema(MaxDataBindDepth);

            if (dataSchema.Count == 0)
            {
                return;
            }

            IHierarchicalSchemaView topView;
            
            // A set DataMember must exactly match a schema view's member, or an exception is
            // thrown. With no DataMember, the first view returned is used.
            if (!string.IsNullOrEmpty(this.DataMember))
            {
                topView = dataSchema.Find(schemaView => DataMember.Equals(schemaView.DataMember));
                if (topView == null)
                {
                    throw new Exception(string.Format("Invalid data member: {0}", DataMember));
                }
            }

            else
            {
                // assign the view as the top locally-scoped view.  that is, a view
                // for none of the views below is applicable to this.  then we iterate
                // over this view's ChildViews...
                topView = dataSchema[0];
            }

            // The root band is filled from the chosen view, and recursion covers its child views.
            FillBand(this, topView);
        }


        protected void FillBand(IBand band, IHierarchicalSchemaView schemaView)
        {

            // Fills only settings that are still empty, so values declared in markup win. The
            // root's DataMember is never overwritten here.
            if (string.IsNullOrEmpty(band.DataMember) && band != this)
            {
                band.DataMember = schemaView.DataMember;
            }

            if (string.IsNullOrEmpty(band.Key))
            {
                band.Key = schemaView.DataMember;
            }

            DataField[] fs = schemaView.PrimaryKey;
            // Primary key names are joined with commas when the band has no DataKeyFields.
            // Example: OrderID and ProductID become "OrderID,ProductID".
            if (string.IsNullOrEmpty(band.DataKeyFields) && fs != null && fs.Length > 0)
            {
                string[] pks = new string[fs.Length];
                for (int j = 0; j < pks.Length; j++)
                {
                    pks[j] = fs[j].Name;
                }
                band.DataKeyFields = string.Join(",", pks);
            }

            // Unlike the fields above, IsSelfReference is overwritten from the schema on every
            // fill.
            band.IsSelfReference = schemaView.IsSelfReference;

            // iterate over the child bands of this schemaView...
            foreach (IHierarchicalSchemaView childView in schemaView.ChildViews)
            {
                // A declared band with the same DataMember is reused and refilled; a child view
                // without one gets a new band.
                IBand child = band.Bands.FindByDataMember(childView.DataMember);
                if (child != null)
                {
                    FillBand(child, childView);
                }
                else
                {
                    child = new Band();
                    // The new band is added before filling, with the collection's ControlMain set
                    // to this control if it has none, so the band is attached to the tree while it
                    // is filled.
                    band.Bands.Add((Band)child);

                    if (band.Bands.ControlMain == null)
                    {
                        band.Bands.ControlMain = this;
                    }

                    FillBand(child, childView);

                    BandEventArgs args = new BandEventArgs(child);
                    // InitBand ran before FillBands, so only newly created bands get
                    // InitializeBand here, after they are filled.
                    OnInitializeBand(args);
                }
            }
        }


        /// <summary>
        /// Pre-order: each band's OnLoad runs before its children's. Reading Bands on the root
        /// creates that collection if needed.
        /// </summary>
        void NotifyBandLoad(IBand band)
        {
            band.OnLoad();
            foreach (IBand child in band.Bands)
            {
                NotifyBandLoad(child);
            }
        }

        /// <summary>
        /// Same pre-order walk as the load notification, calling OnUnLoad.
        /// </summary>
        void NotifyBandUnload(IBand band)
        {
            band.OnUnLoad();
            foreach (IBand child in band.Bands)
            {
                NotifyBandUnload(child);
            }
        }


        protected internal IHierarchicalSchemaProvider GetHierarchicalSchemaProvider(object dataSource)
        {
            // A source that provides its own schema is used as it is; a DataSet is wrapped;
            // anything else, including null, gives null.
            if (dataSource is IHierarchicalSchemaProvider)
            {
                return (IHierarchicalSchemaProvider)dataSource;
            }

            if (dataSource is System.Data.DataSet)
            {
                return new DataSetHierarchicalSchemaProvider((System.Data.DataSet)dataSource);
            }

            return null;
        }

        /// <summary>
        /// Clears the layout of the grid - columns, possibly column settings within the behaviors, and bands.
        /// </summary>
        protected internal virtual void ClearLayout()
        {
            // Columns, the column settings kept by behaviors and the bands are cleared in that
            // order. Reading Columns, Behaviors and Bands creates any of them that does not exist
            // yet.
            this.Columns.Clear();
            this.ClearColumnSettings(this.Behaviors);
            this.Bands.Clear();
        }

        /// <summary>
        /// Recurses into behaviors that contain behaviors. The three interface checks are
        /// independent, so one behavior can be cleared in several ways.
        /// </summary>
        private void ClearColumnSettings(GridBehaviorCollection behaviors)
        {
            IColumnSettings colSetts;
            IGridBehaviorContainer container;
            IClearBehaviorColumnInfo clear;
            
            foreach (GridBehavior behavior in behaviors)
            {
                colSetts = behavior as IColumnSettings;
                if (colSetts != null)
                    colSetts.ColumnSettings.Clear();
                
                container = behavior as IGridBehaviorContainer;
                if (container != null)
                    this.ClearColumnSettings(container.Behaviors);

                clear = behavior as IClearBehaviorColumnInfo;
                if (clear != null)
                    clear.ClearBehaviorColumnInfo();
            }
        }

        /// <summary>
        /// Override this method and return an instance of a derived <see cref="DataBindingManager"/> to use it instead of the default DataBindingManager.
        /// </summary>
        protected override DataBindingManager CreateDataBindingManager(WebControl control)
        {
            // The DataBindingManager property casts the result to HierarchicalGridBindingManager,
            // so an override must return that type or a subtype.
            DataBindingManager dm = new HierarchicalGridBindingManager(control);
            return dm;
        }

        /// <summary>
        /// Override this method and return an instance of a derived <see cref="RunBot"/> to use it instead of the default HierarchicalGridBot.
        /// </summary>
        protected override RunBot CreateRunBot()
        {
            // LoadViewState casts RunBot to HierarchicalGridBot, so an override must return that
            // type or a subtype.
            return new HierarchicalGridBot(this);
        }

        /// <summary>
        /// Override this method and return an instance of a derived <see cref="RendererBase"/> to use it instead of the default HierarchicalGridRenderer.
        /// </summary>
        protected override RendererBase CreateRenderer()
        {
            // Renderer reads the result with an as-cast, so a renderer of another type makes
            // Renderer return null.
            return new HierarchicalGridRenderer();
        }

        /// <summary>
        /// Starts tracking view state changes of the grid and its collections.
        /// </summary>
        protected override void TrackViewState()
        {
            // Only collections that already exist start tracking here; ones created later start
            // tracking in their own getters, which check IsTrackingViewState.
            base.TrackViewState();
            if (_columnsCollection != null)
            {
                ((IStateManager)Columns).TrackViewState();
            }
            if (HasBands)
            {
                ((IStateManager)Bands).TrackViewState();
            }
            if (BandHasBehaviors)
            {
                ((IStateManager)this.Behaviors).TrackViewState();
            }
            if (_groupingSettings != null)
            {
                ((IStateManager)this.GroupingSettings).TrackViewState();
            }
        }

        /// <summary>
        /// Loads the view state of the grid and its collections.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            // Slots must match SaveViewState: 0 base, 1 columns, 2 behaviors, 3 bands, 4 container
            // grid, 5 post-back flags, 6 data source flag.
            ArrayList state = (ArrayList)savedState;
            // Slot 0 is always the base state; each later slot is null when that part was not
            // saved.
            base.LoadViewState(state[0]);

            // Reading Columns, Behaviors or Bands here creates the collection so its saved state
            // can be applied.
            if (state[1] != null)
            {
                ((IStateManager)Columns).LoadViewState(state[1]);
            }
            if (state[2] != null)
            {
                ((IStateManager)this.Behaviors).LoadViewState(state[2]);
            }
            if (state[3] != null)
            {
                ((IStateManager)Bands).LoadViewState(state[3]);
                // BandViewStateLoaded is raised over the whole tree only when band state was
                // restored, and after it has been applied.
                RaiseBandViewStateLoaded(this);
            }
            // Reading GridView creates the container grid if it does not exist, before its state
            // is loaded.
            if (state[4] != null)
            {
                ((IStateManager)GridView).LoadViewState(state[4]);
            }
            if (state[5] != null)
            {
                ((IStateManager)AutoPostBackFlags).LoadViewState(state[5]);
            }

            // A missing slot resets the flag to false. After this method sets the flag, the bot
            // loads the client state of the bands.
            if (state[6] != null)
            {
                SourceIsDSOrWHDS = (bool)state[6];
            }
            else
            {
                SourceIsDSOrWHDS = false;
            }

            ((HierarchicalGridBot)RunBot).LoadClientStateForBands();
        }

        /// <summary>
        /// Saves the view state of the grid and its collections.
        /// </summary>
        protected override object SaveViewState()
        {
            // Raised for the duration of the save and cleared just before returning.
            savingViewState = true;

            ArrayList state = new ArrayList();
            state.Add(base.SaveViewState());
            // A null goes in for each part that was never created, keeping the slot positions that
            // LoadViewState reads and avoiding creating empty collections.
            state.Add(_columnsCollection != null ? ((IStateManager)Columns).SaveViewState() : null);
            state.Add(BandHasBehaviors ? ((IStateManager)this.Behaviors).SaveViewState() : null);
            state.Add(HasBands ? ((IStateManager)Bands).SaveViewState() : null);
            state.Add(_gridView != null ? ((IStateManager)GridView).SaveViewState() : null);
            state.Add(_autoPostBackFlags != null ? ((IStateManager)AutoPostBackFlags).SaveViewState() : null);

            // Only the exact DataSet type and the exact WebHierarchicalDataSource type count; a
            // subclass of either compares unequal.
            Type dataSourceType = GetDataSource() != null ? GetDataSource().GetType() : null;
            bool sourceIsDSOrWHDS = dataSourceType == typeof(System.Data.DataSet) ||
                dataSourceType == typeof(Infragistics.Web.UI.DataSourceControls.WebHierarchicalDataSource);

            // On a request that is not a postback, with EnableDataViewState on, the flag is
            // computed from the current source. Otherwise the value loaded earlier is saved again.
            // Page must be set, since it is read here.
            if (EnableDataViewState && !this.Page.IsPostBack)
            {
                state.Add(sourceIsDSOrWHDS);
            }
            else
            {
                state.Add(SourceIsDSOrWHDS);
            }

            savingViewState = false;
            return state;
        }

        /// <summary>
        /// Slot 6 of the view state: whether the source was a DataSet or WebHierarchicalDataSource
        /// on the request that computed it.
        /// </summary>
        internal bool SourceIsDSOrWHDS
        {
            get;
            set;
        }

        /// <summary>
        /// Generates the CSS classes for the hidden state of the columns of a band and its child bands.
        /// </summary>
        /// <param name="band">The band whose columns are processed</param>
        protected virtual void GenerateHiddenCssClasses(IBand band)
        {
            foreach (ControlDataField column in band.Columns)
            {
                // On requests that are not Ajax postbacks every column is processed. On Ajax
                // postbacks only callbacks process columns, and only those without a hidden class
                // yet.
                if (!AppSettings.IsAjaxPostBack || (RunBot.IsCallback && string.IsNullOrEmpty(column.HiddenCssClass)))
                {
                    // A column whose hidden state is NotSet gets no class. True registers a
                    // display:none rule and False registers an empty style, and the returned class
                    // name is stored on the column.
                    if (column.HiddenInternal != DefaultableBoolean.NotSet)
                    {
                        column.HiddenCssClass = AppSettings.AppStylingManager.CssRegistry.Add(
                            string.Format("{0}", column.HiddenInternal == DefaultableBoolean.True ? "display:none;" : string.Empty),
                            (string)null);
                    }
                }
            }

            // Recurses through every child band so hidden classes exist for the whole tree.
            foreach (IBand childBand in band.Bands)
            {
                GenerateHiddenCssClasses(childBand);
            }
        }

        /// <summary>
        /// Renders the grid's response to a callback.
        /// </summary>
        protected override void CallbackRender(CallbackObject callbackObject)
        {
            // Script descriptors for child grids are registered only when the container grid
            // exists, before the base callback rendering runs.
            if (_gridView != null)
            {
                GridView.RegisterScriptDescriptorsForChildGrids();
            }

            base.CallbackRender(callbackObject);

            // After whatever the base adds, the return list gets client state, then the rendered
            // markup, then the serialized style block, in that order.
            StringBuilder clientState = new StringBuilder();
            ((IClientState)RunBot).WriteClientState(clientState);
            callbackObject.ReturnList.Add(clientState.ToString());

            // Hidden column classes are registered before the markup is rendered and before the
            // style block is read, so both include them.
            GenerateHiddenCssClasses(this);

            // Markup is rendered into a string, so it can travel in the callback's return list.
            StringWriter stringWriter = new StringWriter();
            HtmlTextWriter writer = new HtmlTextWriter(stringWriter);
            RunBot.HandleRenderContents(writer, Renderer);
            callbackObject.ReturnList.Add(stringWriter.ToString());
            // Read with false as the second argument after the hidden classes were registered, so
            // the block includes them.
            callbackObject.ReturnList.Add(BaseGrid.JavaScriptSerializer.Serialize(AppSettings.AppStylingManager.CssRegistry.GetStyleBlock(this.Page, false)));
        }

        /// <summary>
        /// Handles "moveCol" and "resizeCol" actions; any other type is ignored. Values are unboxed
        /// with casts, so numeric entries must arrive as int and key lists as object arrays.
        /// </summary>
        internal void ProcessCallBack(string type, Dictionary<string, object> actionInfo)
        {
            if (type == "moveCol")
            {
                // The band is located by its index path, and the action applies only when that
                // band has columns.
                IBand band = GetBandFromStringAddress(actionInfo["bandAdr"] as string);
                if (band != null && band.Columns.Count > 0)
                {
                    Dictionary<string, object> moveInfo = actionInfo["moveInfo"] as Dictionary<string, object>;
                    ControlDataField column = GridView.FindInternalColumn(band.Columns, (string)moveInfo["SourceColumn"]);
                    int targetIndex = (int)moveInfo["TargetIndex"];
                    int originalIndex = (int)moveInfo["OriginalIndex"];
                    // The args carry the original index and are built before VisibleIndex changes.
                    ColumnMovingEventArgs args = new ColumnMovingEventArgs(column, originalIndex);

                    // When the column moves right, the target index counts the column's own old
                    // slot, so it is lowered by one. Example: OriginalIndex 1 and TargetIndex 4
                    // give VisibleIndex 3; moving from 4 to 1 keeps 1.
                    if (targetIndex > originalIndex)
                    {
                        targetIndex--;
                    }

                    column.VisibleIndex = targetIndex;
                    OnColumnMoved(band, args);
                }
            }
            else if (type == "resizeCol")
            {
                IBand band = GetBandFromStringAddress(actionInfo["bandAdr"] as string);
                if (band != null && band.Columns.Count > 0)
                {
                    Dictionary<string, object> resizeInfo = actionInfo["resizeInfo"] as Dictionary<string, object>;
                    GridField sourceColumn = (GridField)GridView.FindInternalColumn(band.Columns, (string)resizeInfo["SourceColumn"]);
                    // The new width comes from actionInfo itself, not from resizeInfo, and is
                    // always taken in pixels.
                    Unit newSize = Unit.Pixel((int)actionInfo["newSize"]);

                    object[] resizedColumnKeys = (object[])resizeInfo["ResizedColumns"];
                    GridField[] resizedColumns = new GridField[resizedColumnKeys.Length];
                    for (int i = 0; i < resizedColumnKeys.Length; i++)
                    {
                        // Each key is looked up in the band's columns; a key with no match leaves
                        // a null entry.
                        resizedColumns[i] = (GridField)GridView.FindInternalColumn(band.Columns, (string)resizedColumnKeys[i]);
                    }

                    object[] originalWidthValues = (object[])resizeInfo["OriginalWidths"];
                    Unit[] originalWidths = new Unit[originalWidthValues.Length];
                    for (int i = 0; i < originalWidthValues.Length; i++)
                    {
                        // Original widths arrive as strings and are parsed with Unit.Parse, one
                        // per entry.
                        originalWidths[i] = Unit.Parse((string)originalWidthValues[i]);
                    }

                    // The args are built before any width changes, so they hold the widths from
                    // before the resize.
                    ColumnResizingEventArgs args = new ColumnResizingEventArgs(sourceColumn, resizedColumns, originalWidths);

                    // Every resized column that was found gets the same new width; null entries
                    // are skipped.
                    for (int i = 0; i < resizedColumns.Length; i++)
                    {
                        if (resizedColumns[i] != null)
                        {
                            resizedColumns[i].Width = newSize;
                        }
                    }

                    OnColumnResized(band, args);
                }
            }
        }

        /// <summary>
        /// Turns an underscore-separated index path into a band. The first segment stands for this
        /// control, matching its BandIndexAddress "0", and each later segment indexes the current
        /// band's Bands. Example: "0_2_1" gives this.Bands[2].Bands[1]; a single segment gives this
        /// control.
        /// </summary>
        private IBand GetBandFromStringAddress(string bandAdr)
        {
            string[] indices = bandAdr.Split(new char[] { '_' });
            IBand band = null;
            for (int i = 0; i < indices.Length; i++)
            {
                if (i == 0)
                {
                    band = this;
                }
                else
                {
                    // Indices are parsed as integers and used directly; each one must be within
                    // the current band's collection.
                    band = band.Bands[int.Parse(indices[i])];
                }
            }
            return band;
        }

        /// <summary>
        /// Expands all top level rows of the hierarchical data grid.
        /// </summary>
        public void ExpandAll()
        {
            // Only the top-level rows are expanded; each row's ExpandChildren decides what opens
            // below it.
            foreach (ContainerGridRecord parentRow in GridView.Rows)
            {
                parentRow.ExpandChildren();
            }
        }

        /// <summary>
        /// Collapses all top level rows of the hierarchical data grid.
        /// </summary>
        public void CollapseAll()
        {
            // Like ExpandAll, this touches only the top-level rows of the container grid.
            foreach (ContainerGridRecord parentRow in GridView.Rows)
            {
                parentRow.CollapseChildren();
            }
        }
        
        #endregion

        #region Properties

        /// <summary>
        /// Indicates whether the control is in design mode.
        /// </summary>
        protected internal new bool DesignMode
        {
            get
            {
                // Exposes the base DesignMode to the assembly and derived classes; FillBands and
                // OnLoad read it.
                return base.DesignMode;
            }
        }

        /// <summary>
        /// Determines whether the top level grid should be serialized.
        /// </summary>
        /// <returns>Always true.</returns>
        protected bool ShouldSerializeGridView()
        {
            return true;
        }

        /// <summary>
        /// The top level container grid.
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ContainerGrid GridView
        {
            get
            {
                // Lazy creation here means that any read of GridView, including adding an event
                // handler, creates the container grid, adds it to Controls and raises
                // RowIslandCreated.
                if (_gridView == null)
                {
                    CreateGridView();
                }
                return _gridView;
            }
        }

        /// <summary>
        /// The root data member of the data source.
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        EditorBrowsable(EditorBrowsableState.Never)]
        public override string RootDataMember
        {
            get
            {
                return base.RootDataMember;
            }
            set
            {
                base.RootDataMember = value;
            }
        }

        /// <summary>
        /// The binding manager of the grid.
        /// </summary>
        protected internal new HierarchicalGridBindingManager DataBindingManager
        {
            get
            {
                // Hard cast: it relies on CreateDataBindingManager returning a
                // HierarchicalGridBindingManager.
                return (HierarchicalGridBindingManager)base.DataBindingManager;
            }
        }

        /// <summary>
        /// The renderer of the grid.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)]
        public new HierarchicalGridRenderer Renderer
        {
            get
            {
                // Returns null if the base renderer is not a HierarchicalGridRenderer.
                return base.Renderer as HierarchicalGridRenderer;
            }
            set
            {
                base.Renderer = value;
            }
        }

        /// <summary>
        /// Indicates that the optimized collections state is supported.
        /// </summary>
        protected internal override bool IsOptimizeCollectionsStateSupported
        {
            get
            {
                return true;
            }
        }


        /// <summary>
        /// Determines whether the client-side component should be initialized (through JS).
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(true)]
        [LocalizedDescription("LD_WDG_P_EnableAjax")]
        [BandEditorBrowsable(false)]
        public bool EnableAjax
        {
            get
            {
                // Returns true when nothing is stored under its key; the other RunBot-backed
                // properties below also return their stated default when unset.
                return RunBot.GetValue(ENABLEAJAX, true);
            }
            set
            {
                RunBot.SetValue(ENABLEAJAX, value);
            }
        }



        /// <summary>
        /// Determines if the grid will automatically generate the columns based 
        /// on its DataSource's data schema. 
        /// </summary>
        [NotifyParentProperty(true),
        DefaultValue(true),
        LocalizedCategory("LC_Data"),
        LocalizedDescription("LD_WDG_P_AutoGenerateColumns")]
        public virtual bool AutoGenerateColumns
        {
            get
            {
                // Defaults to true when never set.
                return RunBot.GetValue(AUTOGENERATECOLUMNS, true);
            }
            set
            {
                RunBot.SetValue(AUTOGENERATECOLUMNS, value);
            }
        }


        /// <summary>
        /// Determines if the grid will automatically generate bands, resp. columns within bands, or not.
        /// </summary>
        [NotifyParentProperty(true),
        DefaultValue(true),
        LocalizedCategory("LC_Data"),
        BandEditorBrowsable(false),
        LocalizedDescription("LD_WHDG_P_AutoGenerateBands")]
        public virtual bool AutoGenerateBands
        {
            get
            {
                // FillBands returns at once when this is false, so bands are then only the
                // declared ones.
                return RunBot.GetValue(AUTOGENERATEBANDS, true);
            }
            set
            {
                RunBot.SetValue(AUTOGENERATEBANDS, value);
            }
        }


        /// <summary>
        /// Determines the levels of data which will be parsed and sent to the client.
        /// </summary>
        [LocalizedCategory("LC_Data"),
        DefaultValue(-1),
        BandEditorBrowsable(false),
        LocalizedDescription("LD_WHDG_P_MaxDataBindDepth")]
        public int MaxDataBindDepth
        {
            get
            {
                // Passed to the schema provider in FillBands; the default is -1.
                return RunBot.GetValue(MAXDATABINDDEPTH, -1);
            }
            set
            {
                RunBot.SetValue(MAXDATABINDDEPTH, value);
            }
        }       


        /// <summary>
        /// 0 leads to no preloaded data
        /// 1 leads to first level preloaded data (deprecated - see initialExpandDepth)
        /// any integer leads to preloaded data up to that level
        /// -1 leads to complete client-server roundtrip for any level.
        /// </summary>
        [LocalizedCategory("LC_Data"),
        DefaultValue(0),
        BandEditorBrowsable(false),
        LocalizedDescription("LD_WHDG_P_InitialDataBindDepth")]
        public int InitialDataBindDepth
        {
            get
            {
                // Defaults to 0. DataBind compares it with InitialExpandDepth, and any value above
                // -1 makes ValidateBand require DataKeyFields on bands with children and switches
                // the shared editors loader to load on demand.
                return RunBot.GetValue(INITIALDATABINDDEPTH, 0); 
            }
            set
            {
                RunBot.SetValue(INITIALDATABINDDEPTH, value);
            }
        }
        

        /// <summary>
        /// 0 leads to no preloaded data
        /// any integer leads to preloaded data up to that level
        /// -1 means all first-level data preloaded
        /// -2 leads to all loaded  
        /// </summary>
        [LocalizedCategory("LC_Data"),
        DefaultValue(0),
        BandEditorBrowsable(false),
        LocalizedDescription("LD_WHDG_P_InitialExpandDepth")]
        public int InitialExpandDepth
        {
            get
            {
                // Defaults to 0. DataBind rejects -1, or a value above InitialDataBindDepth,
                // unless InitialDataBindDepth is -1.
                return RunBot.GetValue(INITIALEXPANDDEPTH, 0); 
            }
            set
            {
                RunBot.SetValue(INITIALEXPANDDEPTH, value);
            }
        }


        /// <summary>
        /// Determines whether the client events should be serialized.
        /// </summary>
        /// <returns>Always true.</returns>
        protected bool ShouldSerializeClientEvents()
        {
            return true;
        }

        /// <summary>
        /// Determines whether to attach the client side event handlers.
        /// </summary>
        [
        BandEditorBrowsable(false),
        LocalizedCategory("LC_Behavior"),
        LocalizedDescription("LD_P_ClientEvents"),
        PersistenceMode(PersistenceMode.InnerProperty),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        TypeConverter(typeof(ExpandableObjectConverter))
        ]
        public ContainerGridClientEvents ClientEvents
        {
            get
            {
                // The client events belong to the container grid; this control exposes them
                // without a setter.
                return this.GridView.ClientEvents;
            }
        }

        /// <summary>
        /// Specifies how the DataGrid should perform its initial processing of the post-data it receives from the browser.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [NotifyParentProperty(true)]
        [DefaultValue(true)]
        [LocalizedDescription("LD_WDG_P_DeferLoadPostDataProcessing")]
        public bool DeferLoadPostDataProcessing
        {
            get
            {
                return RunBot.GetValue(DEFERLOADPOSTDATAPROCESSING, true);
            }
            set
            {
                RunBot.SetValue(DEFERLOADPOSTDATAPROCESSING, value);
            }
        }


        /// <summary>
        /// Determines whether the auto post back flags should be serialized or not.
        /// </summary>
        /// <returns>If the auto post back flags should be serialized.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeAutoPostBackFlags()
        {
            // Serialized only once the flags object exists and holds something.
            return _autoPostBackFlags != null && !_autoPostBackFlags.IsEmpty;
        }


        /// <summary>
        /// Determines the set of actions wich will cause changes on the server.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        TypeConverter(typeof(ExpandableObjectConverter)),
        LocalizedDescription("LD_P_ColumnResizingAutoPostBackFlags"),
        NotifyParentProperty(true)]
        public DataGridAutoPostBackFlags AutoPostBackFlags
        {
            get
            {
                // Created on first access and told whether view state is already being tracked at
                // that moment.
                if (_autoPostBackFlags == null)
                    _autoPostBackFlags = new DataGridAutoPostBackFlags(IsTrackingViewState);
                return _autoPostBackFlags;
            }
        }



        /// <summary>
        /// Gets the button for grid rows' expand action.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        PersistenceMode(PersistenceMode.InnerProperty),
        LocalizedCategory("LC_Appearance"),
        LocalizedDescription("LD_WHDG_P_ExpandButton"),
        NotifyParentProperty(true),
        TypeConverter(typeof(ExpandableObjectConverter))]
        public GridBehaviorsImageButton ExpandButton
        {
            get
            {
                if (_expandButton == null)
                {
                    // Built on first access; HasExpandButton lets callers test for it without
                    // creating it.
                    this.InitializeExpandButton();
                }
                return _expandButton;
            }
        }
        internal bool HasExpandButton
        {
            get
            {
                return _expandButton != null;
            }
        }
        private void InitializeExpandButton()
        {
            // Built with RunBot, an empty first argument and the localized expand tooltip.
            GridBehaviorsImageButton button = new GridBehaviorsImageButton(RunBot, string.Empty, SR.GetString("LD_WHDG_ExpandBtnToolTip"));
            if (_expandButton != null)
            {
                button.AltText = _expandButton.AltText;
                button.ImageUrl = _expandButton.ImageUrl;
                button.HoverImageUrl = _expandButton.HoverImageUrl;
                button.PressedImageUrl = _expandButton.PressedImageUrl;
            }
            this._expandButton = button;

            // The default image names from the constants at the top are applied after the button
            // is stored.
            this._expandButton.SetupDefaultImages(ExpandBtnImageUrl, ExpandBtnImageUrlHovered, ExpandBtnImageUrlPressed);
        }


        /// <summary>
        /// Gets the button for grid rows' collapse action.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        PersistenceMode(PersistenceMode.InnerProperty),
        LocalizedCategory("LC_Appearance"),
        LocalizedDescription("LD_WHDG_P_CollapseButton"),
        NotifyParentProperty(true),
        TypeConverter(typeof(ExpandableObjectConverter))]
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
        internal bool HasCollapseButton
        {
            get
            {
                return _collapseButton != null;
            }
        }
        private void InitializeCollapseButton()
        {
            // Same construction as the expand button, with the localized collapse tooltip and the
            // collapse image constants.
            GridBehaviorsImageButton button = new GridBehaviorsImageButton(RunBot, string.Empty, SR.GetString("LD_WHDG_CollapseBtnToolTip"));
            if (_collapseButton != null)
            {
                button.AltText = _collapseButton.AltText;
                button.ImageUrl = _collapseButton.ImageUrl;
                button.HoverImageUrl = _collapseButton.HoverImageUrl;
                button.PressedImageUrl = _collapseButton.PressedImageUrl;
            }
            this._collapseButton = button;

            this._collapseButton.SetupDefaultImages(CollapseBtnImageUrl, CollapseBtnImageUrlHovered, CollapseBtnImageUrlPressed);
        }


        /// <summary>
        /// Contains the settings for grid grouping.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        PersistenceMode(PersistenceMode.InnerProperty),
        LocalizedDescription("LD_WHDG_P_GroupingSettings"),
        NotifyParentProperty(true),
        TypeConverter(typeof(ExpandableObjectConverter))]
        public HierarchicalGridGroupingSettings GroupingSettings
        {
            get
            {
                // Goes through the explicit IBand getter, so the public and interface views share
                // one lazily created instance.
                return ((IBand)this).GroupingSettings as HierarchicalGridGroupingSettings;
            }
        }

        GroupingSettings IBand.GroupingSettings
        {
            get
            {
                // Created on first access with this control as owner, and starts tracking at once
                // if view state is already tracked.
                if (_groupingSettings == null)
                {
                    _groupingSettings = new HierarchicalGridGroupingSettings(this);
                    if(this.IsTrackingViewState)
                    {
                        ((IStateManager)_groupingSettings).TrackViewState();
                    }
                }
                return _groupingSettings;
            }
        }

        GridHierarchicalBehaviorEvents _functionalEvents;
        /// <summary>
        /// Object for behavior events tunneled to client
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GridHierarchicalBehaviorEvents BehaviorEvents
        {
            get
            {
                // Created on first access; ShowFooter and ShowHeader setters notify through it.
                if (_functionalEvents == null)
                {
                    _functionalEvents = new GridHierarchicalBehaviorEvents(this);
                }
                return _functionalEvents;
            }
        }


        /// <summary>
        /// Determines the editor providers collection.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        PersistenceMode(PersistenceMode.InnerProperty),
        DefaultValue(null),
        MergableProperty(false),
        LocalizedCategory("LC_Behavior"),
        LocalizedDescription("LD_P_EditorProviders"),
        Editor("Infragistics.Web.UI.Design.EditorProvidersUITypeEditor" + AssemblyRef.Design, typeof(UITypeEditor)),
        TypeConverter("Infragistics.Web.UI.Design.ExpandableCollectionConverter" + AssemblyRef.Design),
        BandEditorBrowsable(false),
        NotifyParentProperty(true)]
        public EditorProviderCollection EditorProviders
        {
            get
            {
                // Editor providers live on the container grid and are exposed here without a
                // setter.
                return GridView.EditorProviders;
            }
        }

        [Browsable(false), 
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool HasEditorProviders
        {
            get
            {
                // Asks the container grid, so reading it creates that grid if needed.
                return GridView.HasEditorProviders;
            }
        }


        /// <summary>
        /// Defines how to animate the grid on expanding and collapsing
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        PersistenceMode(PersistenceMode.InnerProperty),
        LocalizedDescription("LD_WHDG_P_ExpandCollapseAnimation"),
        NotifyParentProperty(true),
        TypeConverter(typeof(ExpandableObjectConverter)),
        LocalizedCategory("LC_Behavior"),
        BandEditorBrowsable(false)]
        public SlideFadeAnimation ExpandCollapseAnimation
        {
            get
            {
                if (_expandCollapseAnimation == null)
                {
                    // Created on first access, bound to RunBot under the name
                    // "ExpandCollapseAnimation".
                    _expandCollapseAnimation = new SlideFadeAnimation(RunBot, "ExpandCollapseAnimation", 0, 0, 0, 0);
                }
                return _expandCollapseAnimation;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeExpandCollapseAnimation()
        {
            // Serialized only when the animation exists and holds non-default settings.
            return _expandCollapseAnimation != null && !_expandCollapseAnimation.IsEmpty;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetExpandCollapseAnimation()
        {
            // Resets only when there is something to reset, so an untouched animation is not
            // created just to be cleared.
            if (ShouldSerializeExpandCollapseAnimation())
            {
                ExpandCollapseAnimation.Reset();
            }
        }


        /// <summary>
        /// CSS class that is applied to alternating rows of the grid.
        /// </summary>
        [LocalizedCategory("LC_Appearance"),
        DefaultValue(""),
        LocalizedDescription("LD_WDG_P_AltItemCssClass")]
        public string AltItemCssClass
        {
            get
            {
                // Each CSS class property returns an empty string until set, and the value is
                // stored through RunBot.
                return RunBot.GetValue(ALTITEMCSS, string.Empty);
            }
            set
            {
                RunBot.SetValue(ALTITEMCSS, value);
            }
        }


        /// <summary>
        /// CSS class that is applied to the footer row of the grid.
        /// </summary>
        [LocalizedCategory("LC_Appearance"),
        DefaultValue(""),
        LocalizedDescription("LD_WDG_P_FooterCssClass")]
        public string FooterCaptionCssClass
        {
            get
            {
                return RunBot.GetValue(FOOTERCAPTIONCSSCLASS, string.Empty);
            }
            set
            {
                RunBot.SetValue(FOOTERCAPTIONCSSCLASS, value);
            }

        }


        /// <summary>
        /// CSS class that is applied to the header row of the grid.
        /// </summary>
        [LocalizedCategory("LC_Appearance"),
        DefaultValue(""),
        LocalizedDescription("LD_WDG_P_HeaderCssClass")]
        public string HeaderCaptionCssClass
        {
            get
            {
                return RunBot.GetValue(HEADERCAPTIONCSSCLASS, string.Empty);
            }
            set
            {
                RunBot.SetValue(HEADERCAPTIONCSSCLASS, value);
            }

        }


        /// <summary>
        /// CSS class that is applied to all the rows of the grid.
        /// </summary>
        [LocalizedCategory("LC_Appearance"),
        DefaultValue(""),
        LocalizedDescription("LD_WDG_P_ItemCssClass")]
        public string ItemCssClass
        {
            get
            {
                return RunBot.GetValue(ITEMCSSCLASS, string.Empty);
            }
            set
            {
                RunBot.SetValue(ITEMCSSCLASS, value);
            }

        }


        /// <summary>
        /// CSS class that is applied to the expandable area of the grid.
        /// </summary>
        [LocalizedCategory("LC_Appearance"),
        DefaultValue(""),
        LocalizedDescription("LD_WHDG_P_ExpandableAreaCssClass")]
        public string ExpandableAreaCssClass
        {
            get
            {
                return RunBot.GetValue(EXPANDABLEAREACSSCLASS, string.Empty);
            }
            set
            {
                RunBot.SetValue(EXPANDABLEAREACSSCLASS, value);
            }
        }


        /// <summary>
        /// CSS class that is applied to the expansion column of the grid.
        /// </summary>
        [LocalizedCategory("LC_Appearance"),
        DefaultValue(""),
        LocalizedDescription("LD_WHDG_P_ExpansionColumnCss")]
        public string ExpansionColumnCss
        {
            get
            {
                return RunBot.GetValue(EXPANSIONCOLUMNCSS, string.Empty);
            }
            set
            {
                RunBot.SetValue(EXPANSIONCOLUMNCSS, value);
            }

        }


        /// <summary>
        /// Sets the default width for every column in the grid.
        /// </summary>
        [NotifyParentProperty(true),
        DefaultValue(typeof(Unit), ""),
        LocalizedDescription("LD_WDG_P_DefaultColumnWidth")]
        public Unit DefaultColumnWidth
        {
            get
            {
                return RunBot.GetValue(DEFAULTCOLUMNWIDTH, Unit.Empty);
            }
            set
            {
                // Negative widths are rejected; Unit.Empty, whose Value is 0, is accepted.
                // Example: -5px throws before anything is stored.
                if (value.Value < 0)
                {
                    throw new Exception(SR.GetString("WDG_DefaultColumnWidth_Exception"));
                }

                RunBot.SetValue(DEFAULTCOLUMNWIDTH, value);
            }
        }


        /// <summary>
        /// This is equivalent to the CellSpacing attribute for an html table.
        /// </summary>
        [LocalizedCategory("LC_Appearance"),
        DefaultValue(0),
        LocalizedDescription("LD_WDG_P_CellSpacing")]
        public int CellSpacing
        {
            get
            {
                return RunBot.GetValue(CELLSPACING, 0);
            }
            set
            {
                RunBot.SetValue(CELLSPACING, value);
            }
        }


        /// <summary>
        /// Determines whether the grid footer row should be visible.
        /// </summary>
        [LocalizedCategory("LC_Layout"),
        DefaultValue(false),
        LocalizedDescription("LD_Band_P_ShowFooter"),
        NotifyParentProperty(true)]
        public bool ShowFooter
        {
            get
            {
                return RunBot.GetValue(SHOWFOOTER, false);
            }
            set
            {
                // The value is stored first, and BehaviorEvents is then notified on every set,
                // even if the value did not change.
                RunBot.SetValue(SHOWFOOTER, value);
                this.BehaviorEvents.OnShowFooterChanged(this);
            }
        }


        /// <summary>
        /// Determines whether the grid header row should be visible.
        /// </summary>
        [LocalizedCategory("LC_Layout"),
        DefaultValue(true),
        LocalizedDescription("LD_Band_P_ShowHeader"),
        NotifyParentProperty(true)]
        public bool ShowHeader
        {
            get
            {
                return RunBot.GetValue(SHOWHEADER, true);
            }
            set
            {
                // Like ShowFooter, the header flag is stored before the behavior events are
                // notified.
                RunBot.SetValue(SHOWHEADER, value);

                this.BehaviorEvents.OnShowHeaderChanged(this);
            }
        }


        /// <summary>
        /// Determines whether the control will save its data to the ViewState.
        /// </summary>
        [Infragistics.Web.UI.Framework.Persistence.PersistenceIgnore,
        DefaultValue(false),
        LocalizedCategory("LC_Data"),
        LocalizedDescription("LD_WDG_P_EnableDataViewState"),
        BandEditorBrowsable(false)]
        public bool EnableDataViewState
        {
            get
            {
                // Kept in ViewState rather than RunBot; unset means false. SaveViewState reads it
                // to decide whether to compute the data-source flag.
                object b = ViewState["EnableDataViewState"];
                if (b == null)
                    return false;
                return (bool)b;
            }
            set
            {
                ViewState["EnableDataViewState"] = value;
            }
        }


        /// <summary>
        /// Determines whether the grid should dynamically resize its rows and/or columns (if these are missing).
        /// </summary>
        [
        LocalizedCategory("LC_Layout"),
        DefaultValue(false),
        BandEditorBrowsable(false),
        LocalizedDescription("LD_WDG_P_EnableRelativeLayout"),
        ]
        public virtual bool EnableRelativeLayout
        {
            get
            {
                return RunBot.GetValue(ENABLERELATIVELAYOUT, false);
            }
            set
            {
                RunBot.SetValue(ENABLERELATIVELAYOUT, value);
            }
        }


        /// <summary>
        /// The width property of the grid.
        /// </summary>
        public override Unit Width
        {
            get
            {
                return base.Width;
            }
            set
            {
                // A percentage width stays on this control while the container grid is set to 100
                // percent to fill it; any other unit is copied to the container grid as it is.
                // Example: 80% gives the grid 100%, and 400px gives it 400px.
                base.Width = value;

                if (value.Type == UnitType.Percentage)
                {
                    GridView.Width = Unit.Percentage(100);
                }
                else
                {
                    GridView.Width = value;
                }
            }
        }


        /// <summary>
        /// The height property of the grid.
        /// </summary>
        public override Unit Height
        {
            get
            {
                return base.Height;
            }
            set
            {
                // Height follows the same rule as Width: percentages make the container grid 100
                // percent, and other units are copied.
                base.Height = value;

                if (value.Type == UnitType.Percentage)
                {
                    GridView.Height = Unit.Percentage(100);
                }
                else
                {
                    GridView.Height = value;
                }
            }
        }
        

        #region Overridden properties

        [BandEditorBrowsable(false)]
        public override string StyleSetPath
        {
            get
            {
                // These overrides only add BandEditorBrowsable(false) and pass through to the base
                // control.
                return base.StyleSetPath;
            }
            set
            {
                base.StyleSetPath = value;
            }
        }


        [BandEditorBrowsable(false)]
        public override string StyleSetName
        {
            get
            {
                return base.StyleSetName;
            }
            set
            { 
                base.StyleSetName = value;
            }
        }

        [BandEditorBrowsable(false)]
        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
            }
        }

        [BandEditorBrowsable(false)]
        public override bool EnableTheming
        {
            get
            {
                return base.EnableTheming;
            }
            set
            {
                base.EnableTheming = value;
            }
        }

        [BandEditorBrowsable(false)]
        public override bool EnableViewState
        {
            get
            {
                return base.EnableViewState;
            }
            set
            {
                base.EnableViewState = value;
            }
        }

        [BandEditorBrowsable(false)]
        public override bool Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;
            }
        }

        [BandEditorBrowsable(false)]
        public override string DataSourceID
        {
            get
            {
                return base.DataSourceID;
            }
            set
            {
                base.DataSourceID = value;
            }
        }

        [BandEditorBrowsable(false)]
        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
                base.ID = value;
            }
        }

        [BandEditorBrowsable(false)]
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

        [BandEditorBrowsable(false)]
        public override Color BackColor
        {
            // The appearance properties below read and write the container grid's style rather
            // than this control's own, so values set here render on that grid.
            get
            {
                return this.GridView.BackColor;
            }
            set
            {
                this.GridView.BackColor = value;
            }
        }

        [BandEditorBrowsable(false)]
        public override Color BorderColor
        {
            get
            {
                return this.GridView.BorderColor;
            }
            set
            {
                this.GridView.BorderColor = value;
            }
        }

        [BandEditorBrowsable(false)]
        public override BorderStyle BorderStyle
        {
            get
            {
                return this.GridView.BorderStyle;
            }
            set
            {
                this.GridView.BorderStyle = value;
            }
        }

        [BandEditorBrowsable(false)]
        public override Unit BorderWidth
        {
            get
            {
                return this.GridView.BorderWidth;
            }
            set
            {
                this.GridView.BorderWidth = value;
            }
        }

        [BandEditorBrowsable(false)]
        public override string CssClass
        {
            get
            {
                return this.GridView.CssClass;
            }
            set
            {
                this.GridView.CssClass = value;
            }
        }

        [BandEditorBrowsable(false)]
        public override FontInfo Font
        {
            get
            {
                // Read-only: the font object of the container grid is returned and changed in
                // place.
                return this.GridView.Font;
            }
        }

        [BandEditorBrowsable(false)]
        public override Color ForeColor
        {
            get
            {
                return this.GridView.ForeColor;
            }
            set
            {
                this.GridView.ForeColor = value;
            }
        }

        [BandEditorBrowsable(false)]
        public override string SkinID
        {
            get
            {
                return this.GridView.SkinID;
            }
            set
            {
                this.GridView.SkinID = value;
            }
        }

        [BandEditorBrowsable(false)]
        public override short TabIndex
        {
            get
            {
                // The tab index is stored on the container grid, not on this control.
                return GridView.TabIndex;
            }
            set
            {
                GridView.TabIndex = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override string ToolTip
        {
            get
            {
                // ToolTip is passed through to the base but hidden from property grids, the
                // designer and IntelliSense.
                return base.ToolTip;
            }
            set
            {
                base.ToolTip = value;
            }
        }

        #endregion Overridden properties

        /// <summary>
        /// A DataKeyFields property is required for most of the ig-features.
        /// </summary>
        [DefaultValue(""),
        LocalizedCategory("LC_Data"),
        Editor("Infragistics.Web.UI.Design.BandSchemaDropDownUITypeEditor" + AssemblyRef.Design, typeof(UITypeEditor)),
        LocalizedDescription("LD_WDG_P_DataKeyFields")]
        public virtual string DataKeyFields
        {
            get
            {
                // Comma-separated field names, the format FillBand writes and GetDataSourceObject
                // splits. FillBand fills it from the schema's primary key only while it is empty.
                return RunBot.GetValue(DATAKEYFIELDS, string.Empty);
            }
            set
            {
                RunBot.SetValue(DATAKEYFIELDS, value);
            }
        }


        /// <summary>
        /// Determines the data to which the first level band is bind.
        /// </summary>
        public override string DataMember
        {
            get
            {
                // Also used by FillBands to choose the top schema view; FillBand never overwrites
                // it for the root.
                return base.DataMember;
            }
            set
            {
                base.DataMember = value;
            }
        }


        /// <summary>
        /// Determines whether the band is a self referencing rowlist. This is relevant for 
        /// data structures on data source level, where entities can contain themselves. Default is false.
        /// </summary>
        [DefaultValue(false),
        LocalizedCategory("LC_Data"),
        LocalizedDescription("LD_WHDG_P_IsSelfReference")]
        public virtual bool IsSelfReference
        {
            get
            {
                // Stored through RunBot, and overwritten from the schema each time FillBand fills
                // the root.
                return RunBot.GetValue(ISSELFREFERENCE, false);
            }
            set
            {
                RunBot.SetValue(ISSELFREFERENCE, value);
            }
        }


        /// <summary>
        /// Returns true if the band has columns.
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasColumns
        {
            get
            {
                // True once the Columns collection exists, even if it is empty.
                return _columnsCollection != null;
            }
        }

        /// <summary>
        ///  check if columns should be serialized.
        /// </summary>
        /// <returns>always return true.</returns>
        protected bool ShouldSerializeColumns()
        {
            return true;
        }


        /// <summary>
        /// Represents the columns used in the grid.
        /// </summary>
        [MergableProperty(false),
        PersistenceMode(PersistenceMode.InnerProperty),
        LocalizedCategory("LC_Layout"),
        LocalizedDescription("LD_WDG_P_Columns"),
        Editor("Infragistics.Web.UI.Design.BandColumnsTypeEditor" + AssemblyRef.Design, typeof(UITypeEditor))]
        public GridFieldCollection Columns
        {
            get
            {
                // Created on first access with this control as its band, and starts tracking at
                // once if view state is already tracked.
                if (_columnsCollection == null)
                {
                    _columnsCollection = new GridFieldCollection();
                    _columnsCollection.Band = this;
                    if(this.IsTrackingViewState)
                    {
                        ((IStateManager)_columnsCollection).TrackViewState();
                    }
                }
                return _columnsCollection;
            }
        }


        /// <summary>
        /// Gets the top level rows of the grid.
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GridRecordCollection Rows
        {
            get
            {
                // Rows belong to the container grid; reading them creates that grid if needed.
                return GridView.Rows;
            }
        }


        /// <summary>
        /// Indicates which out-of-the-box functionalities to use.
        /// </summary>
        [DefaultValue(null),
        Editor("Infragistics.Web.UI.Design.BandBehaviorsTypeEditor" + AssemblyRef.Design, typeof(UITypeEditor)),
        PersistenceMode(PersistenceMode.InnerProperty),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        LocalizedCategory("LC_Behavior"),
        LocalizedDescription("LD_P_Behaviors"),
        NotifyParentProperty(true),
        MergableProperty(false),
        TypeConverter("Infragistics.Web.UI.Design.ExpandableCollectionConverter" + AssemblyRef.Design)]
        public Behaviors Behaviors
        {
            get
            {
                // Created on first access as a BandBehaviors owned by this control; tracking
                // starts at once if view state is already tracked.
                if (_behaviors == null)
                {
                    _behaviors = new BandBehaviors();
                    _behaviors.Owner = this;
                    if(this.IsTrackingViewState)
                    {
                        ((IStateManager)_behaviors).TrackViewState();
                    }
                }
                return _behaviors;
            }
        }

        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool BandHasBehaviors
        {
            get
            {
                // Lets callers test for behaviors without creating the collection, as
                // TrackViewState and SaveViewState do.
                return _behaviors != null;
            }
        }


        /// <summary>
        /// Returns true if the band has a data source.
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasDataSource
        {
            get
            {
                // True when either a data source id or a data source object is set.
                return !string.IsNullOrEmpty(this.DataSourceID) || 
                    this.DataSource != null;
            }
        }


        /// <summary>
        /// Used to identify a band on the server side
        /// </summary>
        [DefaultValue(""),
        LocalizedCategory("LC_Data"),
        LocalizedDescription("LD_WHDG_P_Key")]
        public string Key
        {
            get
            {
                // Empty until set; FillBand gives the root the schema view's data member while it
                // is empty.
                return RunBot.GetValue(KEY, String.Empty);
            }
            set
            {
                RunBot.SetValue(KEY, value);
            }
        }
        
        System.Collections.IList IBand.OwnerCollection
        {
            // The root band is not owned by any collection, so null is returned.
            get { return null; }
        }

        string IBand.BandIndexAddress
        {
            // The root's address is "0", the first segment that GetBandFromStringAddress skips
            // when resolving a path.
            get { return "0"; }
        }


        /// <summary>
        /// The loading indicator properties.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty),
        LocalizedCategory("LC_Behavior"),
        LocalizedDescription("LD_WDG_P_AjaxIndicator"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        BandEditorBrowsable(false),
        NotifyParentProperty(true),
        TypeConverter(typeof(ExpandableObjectConverter))]
        public AjaxIndicator AjaxIndicator
        {
            get
            {
                // The indicator object is owned by RunBot; this property only exposes it.
                return RunBot.AjaxIndicator;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeAjaxIndicator()
        {
            // Serialized only when the indicator holds non-default settings.
            return !AjaxIndicator.IsEmpty;
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetAjaxIndicator()
        {
            // Always resets the indicator, whether or not it was changed.
            AjaxIndicator.Reset();
        }


        /// <summary>
        /// Validation property of the control; always returns null.
        /// </summary>
        [Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object ValidationProperty
        {
            get
            {
                // Named in the class's ValidationProperty attribute; it returns null on every
                // read.
                return null;
            }
        }

        /// <summary>
        /// we do not have DataBindings Property
        /// </summary>
        [Browsable(false),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
            EditorBrowsable(EditorBrowsableState.Never)]
        public override Infragistics.Web.UI.Framework.Data.DataBindingCollection DataBindings
        {
            // Returns null; the DataBindings collection is not provided by this control.
            get { return null; }
        }

        #endregion

        /// <summary>
        /// Create one ContainerGrid-object without relationship to others.
        /// </summary>
        private void CreateGridView()
        {
            // Created with this control and two null arguments, with ClientIDMode set to AutoID,
            // level 0, and this control as its band.
            _gridView = new ContainerGrid(this, null, null);
            _gridView.ClientIDMode = System.Web.UI.ClientIDMode.AutoID;
            _gridView.Level = 0;
            _gridView.Band = this;
            // The container grid becomes a child control, so it is counted in the Controls.Count
            // comparisons made by LoadPostData and RaisePostDataChangedEvent. RowIslandCreated is
            // then raised with this grid, during whichever access first created it.
            this.Controls.Add(_gridView);

            // fire the event
            this.OnRowIslandCreated(new RowIslandEventArgs(_gridView));
        }
    }
}
