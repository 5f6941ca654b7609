/*
 * Represents one row island of a hierarchical grid: a WebDataGrid that sits under a parent
 * ContainerGridRecord through its ContainerGridCollection owner. It takes most settings from its
 * band when it has no value of its own, and takes Ajax, view state, templates and client events
 * from the root WebHierarchicalDataGrid. InitHandlers wires rendering handlers to the root grid's
 * renderer, and OnUnload removes them. When column grouping is on, DataBinding sorts by the
 * grouped columns, DataBound builds nested GroupedRecord collections and marks merged cells, and
 * cell attribute generation turns those marks into CSS classes. Post data is handled bottom-up
 * through child counters, and load-on-demand callbacks find the expanding row in
 * EnsureChildControls, populate its islands and return their HTML.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Drawing.Design;
using System.Linq;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Script.Serialization;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Security.Permissions;
using System.Web.Security;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI;
using Infragistics.Web.UI.Framework.Data;
using Infragistics.Web.UI.Framework.Persistence;
using SR = Infragistics.Web.UI.SR;
using System.Reflection;
using System.Web.UI.Design;
using System.Diagnostics;
using System.Xml.XPath;
using System.Xml;
using System.Web.UI.HtmlControls;

namespace Infragistics.Web.UI.GridControls
{
	[


	ToolboxItem(false),
	DesignTimeVisible(false)
	]
	public class ContainerGrid : WebDataGrid, IBand, IXPathDataNavigableChild, IXPathDataNavigableObject, IAppStylingPriority, ICollectionObject, IStateManager, IPostBackDataHandler
	{

		#region Fields

		/// <summary>
		/// Root hierarchical grid. Many getters read from it, and InitHandlers binds most delegates
		/// to its Renderer. It is set by the protected constructor or, when still null, by
		/// OnAddedToCollection.
		/// </summary>
		private WebHierarchicalDataGrid _mainGrid;

		/// <summary>
		/// Band this island is built from. For the top-level island this is the main grid itself,
		/// which is why several checks compare Band with MainGrid. Most getters fall back to it
		/// when no local value is stored, and they null-check it first.
		/// </summary>
		private IBand _band;
		/// <summary>
		/// Nesting depth, kept in slot 1 of the view state array. PreserveBandColumnProperties
		/// copies hidden state from the band only when this is above zero.
		/// </summary>
		private int _level;
		/// <summary>
		/// Collection holding this island. Its Owner is the parent record, so a null owner means
		/// ParentRow is null and the island counts as detached.
		/// </summary>
		private ContainerGridCollection _owner;

		/// <summary>
		/// -1 means no explicit total was assigned, so TotalRowCount computes the count instead.
		/// </summary>
		private int _totalRowCount = -1;
		/// <summary>
		/// True from the parameterless constructor, or when LoadViewState finds "__manualLOD". It
		/// switches DataBind to plain base binding, forces EnableDataViewState to true and affects
		/// AutoGenerateColumns.
		/// </summary>
		private bool _manualLoadOnDemand;
		/// <summary>
		/// Client events created before the main grid finished initializing.
		/// CopyClientEventsToRunBot later moves them onto RunBot.
		/// </summary>
		private ClientEventsBase _clientEventsTemporary;

		/// <summary>
		/// Number of direct child ContainerGrid controls that have a parent row, computed in
		/// LoadViewState. LoadPostData and RaisePostDataChangedEvent wait until their counters
		/// reach this value.
		/// </summary>
		internal int _childGridsCount;
		/// <summary>
		/// Set by GroupRows when at least one grouped column merges cells.
		/// </summary>
		internal bool _needsMerging;
		/// <summary>
		/// Filled by child islands in RegisterRowIslandScriptDescriptors and written out to the
		/// client in CallbackRender.
		/// </summary>
		private List<DescriptorObject> _childDescriptors;
		private List<int> _visibleChildGridRowIndecies;

		/// <summary>
		/// Guards DataBind against re-entry while BindRowIsland is running.
		/// </summary>
		private bool _isDataBinding;

		#endregion Fields

		#region Events

		/// <summary>
		/// Each delegate is kept in a field so InitHandlers can skip handlers that are already
		/// attached, and OnUnload can detach the same instance.
		/// </summary>
		private GridBehaviorEvents.AfterRecordXslRenderHandler _afterRecordXslRender;
		private GridBehaviorEvents.CreateCustomTemplateHandler _createCustomTemplate;
		private GridBehaviorEvents.BeforeRecordItemsXslRenderHandler _beforeRecordItemsXslRender;
		private GridBehaviorEvents.PreRenderHandler _preRender;
		private GridBehaviorEvents.CaptionXslRenderingHandler _captionXslRendering;
		private GridBehaviorEvents.RecordsXslRenderingHandler _recordsXslRendering;

		private GridHierarchicalBehaviorEvents.ShowFooterChangedHandler _showFooterChanged;
		private GridHierarchicalBehaviorEvents.ShowHeaderChangedHandler _showHeaderChanged;

		private GridBehaviorEvents.BeforeRecordXslRenderHandler _beforeRecordXslRender;
		private GridBehaviorEvents.RecordXslStyleAttributeRenderingHandler _recordXslStyleAttributeRendering;
		private GridBehaviorEvents.ImmediatelyBeforeContentRenderHandler _immediatelyBeforeContentEvent;
		private GridBehaviorEvents.AfterContentRenderHandler _afterContentEvent;
		private GridBehaviorEvents.DataBindingHandler _dataBinding;
		private GridBehaviorEvents.DataBoundHandler _dataBound;
		private GridBehaviorEvents.BeforeAuxiliaryRecordXslRenderHandler _beforeAuxiliaryRecordXslRender;
		private GridBehaviorEvents.RowUpdatedHandler _rowUpdatedHandler;

		private GridBehaviorEvents.BeforeFooterCaptionsXslRenderHandler _beforeFooterCaptionRender;
		private GridBehaviorEvents.BeforeHeaderCaptionsXslRenderHandler _beforeHeaderCaptionRender;

		private GridBehaviorEvents.GeneratingCellAttributesHandler _generatingCellAttributesHandler;

		private GridBehaviorEvents.ContainerGridRecordExpandedChangedHandler _containerGridRecordExpandedChangedHandler;

		/// <summary>
		/// Key under which ActiveGroupedRowChanged handlers are stored in the shared GridEvents
		/// list.
		/// </summary>
		internal static readonly object EventActiveGroupedRowChangedID = new object();

		[LocalizedDescription( "LD_E_ActiveGroupedRowChanged" )]
		[LocalizedCategory( "LC_Behavior" )]
		[GridBehavior( typeof( Activation ) )]
		[DisplayName( "Activation.ActiveGroupedRowChanged" )]
		public event ActiveGroupedRowChangedEventHandler ActiveGroupedRowChanged
		{
			add
			{
				// Handlers live in GridEvents under the key above rather than in a delegate field,
				// so adding and removing go through that list.
				GridEvents.AddHandler( EventActiveGroupedRowChangedID, value );
			}
			remove
			{
				GridEvents.RemoveHandler( EventActiveGroupedRowChangedID, value );
			}
		}

		#endregion Events

		#region RowIsland members

		/// <summary>
		/// Built by GroupRows or restored from slot 2 of view state. It stays null until one of
		/// those runs, and HasGroupedRows tests it without creating it.
		/// </summary>
		private GroupedRecordCollection _groupedRows;
		/// <summary>
		/// Makes LoadViewState run its body once even if it is called again.
		/// </summary>
		private bool _viewStateLoaded;
		/// <summary>
		/// Row count read back from view state. When Ajax is on, RaisePostDataChangedEvent uses it
		/// to decide whether an empty island is removed.
		/// </summary>
		internal int? rowCount;
		/// <summary>
		/// Set by SaveViewState so that a later call returns null unless the main grid is saving.
		/// </summary>
		private bool _viewStateSaved;

		/// <summary>
		/// Keys for values stored through RunBot. A missing key makes the matching getter fall back
		/// to the band.
		/// </summary>
		private const string EXPANDABLE_AREA_CSS = "CG0";
		private const string WIDTH = "CG1";
		private const string EXPANSION_COLUMN_CSS = "CG2";
		private const string HEIGHT = "CG3";

		#endregion RowIsland members

		#region Constructors and Destructors

		/// <summary>
		/// Used for islands created without a main grid or band. It marks the island as manual
		/// load-on-demand, which changes DataBind, AutoGenerateColumns and EnableDataViewState.
		/// </summary>
		public ContainerGrid()
		{
			_manualLoadOnDemand = true;
			_initColumnsInternal = true;
		}

		/// <summary>
		/// Used when islands are built for a parent record. It wires the owner collection, root
		/// grid and band, and leaves manual load-on-demand off.
		/// </summary>
		protected internal ContainerGrid( WebHierarchicalDataGrid mainGrid,
										ContainerGridCollection owner, IBand band )
		{
			_owner = owner;
			_mainGrid = mainGrid;
			this.Band = band;
			_initColumnsInternal = true;
		}

		#endregion Constructors and Destructors

		#region Properties

		#region MainGrid

		public WebHierarchicalDataGrid MainGrid
		{
			get { return _mainGrid; }
		}

		#endregion MainGrid

		#region ParentRow

		/// <summary>
		/// The record that owns the owner collection, or null when the island is not in a
		/// collection.
		/// </summary>
		public ContainerGridRecord ParentRow
		{
			get
			{
				if ( _owner != null )
				{
					return _owner.Owner;
				}

				return null;
			}
		}

		#endregion ParentRow

		#region Level

		[PersistenceIgnore]
		public int Level
		{
			get { return _level; }
			set { _level = value; }
		}

		#endregion Level

		#region DataKeyFields

		/// <summary>
		/// A non-empty local value wins. An empty one falls back to the band's key fields when a
		/// band exists.
		/// </summary>
		public override string DataKeyFields
		{
			get
			{
				if ( string.IsNullOrEmpty( base.DataKeyFields ) && _band != null )
				{
					return _band.DataKeyFields;
				}

				return base.DataKeyFields;
			}
		}

		#endregion DataKeyFields

		#region AutoGenerateColumns

		/// <summary>
		/// Applies only when nothing was stored under the auto-generate key. A manual
		/// load-on-demand island with zero columns returns true; otherwise the band's setting is
		/// used. With a stored value, or with no band, the base value is returned.
		/// </summary>
		public override bool AutoGenerateColumns
		{
			get
			{
				if ( !RunBot.HasValue( WebDataGrid.AUTOGENERATECOLUMNS_PROP ) )
				{
					if ( IsManualLoadOnDemand && Columns.Count == 0 )
					{
						return true;
					}

					if ( _band != null )
					{
						return _band.AutoGenerateColumns;
					}
				}

				return base.AutoGenerateColumns;
			}
		}

		#endregion AutoGenerateColumns

		#region HasDataSource

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[System.ComponentModel.Browsable( false )]
		public override bool HasDataSource
		{
			get
			{
				// Always taken from the main grid. EnsureChildControls stops resolving the
				// expanding row when this is false.
				return MainGrid.HasDataSource;
			}
		}

		#endregion HasDataSource

		#region IsManualLoadOnDemand

		public bool IsManualLoadOnDemand
		{
			get { return _manualLoadOnDemand; }
		}

		#endregion IsManualLoadOnDemand

		#region StyleSetName

		[PersistenceIgnore]
		public override string StyleSetName
		{
			get
			{

				// For nested bands with no style set name of their own, the main grid's name is
				// copied through the setter on first read, so later reads find a stored value. The
				// top-level island, whose Band is the main grid, keeps its own.
				if ( this.Band != this.MainGrid && string.IsNullOrEmpty( base.StyleSetName ) )
				{
					this.StyleSetName = MainGrid.StyleSetName;
				}

				return base.StyleSetName;
			}
			set
			{
				base.StyleSetName = value;
			}
		}

		#endregion StyleSetName

		#region StyleSetPath


		[PersistenceIgnore]
		public override string StyleSetPath
		{
			get
			{

				// Same copy-on-first-read rule as StyleSetName, applied to the style set path.
				if ( this.Band != this.MainGrid && string.IsNullOrEmpty( base.StyleSetPath ) )
				{
					this.StyleSetPath = MainGrid.StyleSetPath;
				}

				return base.StyleSetPath;
			}
			set
			{
				base.StyleSetPath = value;
			}
		}

		#endregion StyleSetPath

		#region OptimizeCollectionsState

		[Browsable( false )]
		public override bool OptimizeCollectionsState
		{
			get
			{
				// Taken from the main grid so that every island uses the root's collection state
				// mode.
				return MainGrid.OptimizeCollectionsState;
			}
		}

		#endregion OptimizeCollectionsState

		#region Band

		[PersistenceIgnore]
		public IBand Band
		{
			get
			{
				return _band;
			}
			set
			{
				_band = value;
			}
		}

		internal bool HasBand
		{
			get
			{
				return _band != null;
			}
		}

		#endregion Band

		#endregion Properties

		/// <summary>
		/// Counts only direct children that are ContainerGrid instances with a parent row. The
		/// result is the target that both post data counters must reach.
		/// </summary>
		private void DetermineChildGridsCount()
		{
			_childGridsCount = 0;
			foreach ( Control control in Controls )
			{
				if ( control != null && control is ContainerGrid && ( control as ContainerGrid ).ParentRow != null )
				{
					_childGridsCount++;
				}
			}
		}

		/// <summary>
		/// Same test as DetermineChildGridsCount, but it stops at the first match instead of
		/// counting.
		/// </summary>
		internal bool HasChildGrids()
		{
			foreach ( Control control in Controls )
			{
				if ( control != null && control is ContainerGrid && ( control as ContainerGrid ).ParentRow != null )
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Created on first read, so callers can add to it without a null check.
		/// </summary>
		internal List<DescriptorObject> ChildDescriptors
		{
			get
			{
				if ( null == _childDescriptors )
				{
					_childDescriptors = new List<DescriptorObject>();
				}
				return _childDescriptors;
			}

		}

		internal List<int> VisibleChildGridRowIndecies
		{
			get
			{
				if ( null == _visibleChildGridRowIndecies )
				{
					_visibleChildGridRowIndecies = new List<int>();
				}

				return _visibleChildGridRowIndecies;
			}
		}

		#region Initialization -- handle handlers

		/// <summary>
		/// Handlers are not attached in design mode. They are attached before the base finishes
		/// initializing.
		/// </summary>
		protected override void FinishInitializing()
		{
			if ( !this.DesignMode )
			{
				InitHandlers();
			}
			base.FinishInitializing();
		}

		/// <summary>
		/// Runs InitHandlers again when the marker delegate is null, for example after design-mode
		/// initialization skipped it. Captions are then ensured after the base load.
		/// </summary>
		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );

			if ( !HandlersInitialized() )
			{
				InitHandlers();
			}

			EnsureFooterCaptions();
			EnsureHeaderCaptions();
		}

		protected override bool ShouldGenerateHiddenCssClasses()
		{
			return
				// keep them spinning if non ajax, we are post back, or this could be a load on demand
				!AppSettings.IsAjaxPostBack || this.RunBot.IsCallback || MainGrid.RunBot.IsCallback || IsLoadingOnDemand
			;
		}

		/// <summary>
		/// Applies the same callback and load-on-demand test as the overload above, or passes when
		/// the field has no hidden class yet. In either case the field's hidden state must also be
		/// set, not NotSet.
		/// </summary>
		protected override bool ShouldGenerateHiddenCssClasses( ControlDataField field )
		{
			return
				// keep them spinning if non ajax, we are post back, or this could be a load on demand
				( !AppSettings.IsAjaxPostBack || this.RunBot.IsCallback || MainGrid.RunBot.IsCallback
						|| IsLoadingOnDemand || string.IsNullOrEmpty( field.HiddenCssClass ) )
				&& ( field.HiddenInternal != DefaultableBoolean.NotSet )
			;
		}

		/// <summary>
		/// Uses only the first handler field as a marker for all of them.
		/// </summary>
		private bool HandlersInitialized()
		{
			return this._afterRecordXslRender != null;
		}

		/// <summary>
		/// Each handler is created and subscribed only while its field is null, so repeated calls
		/// never subscribe twice. Most handlers point at MainGrid.Renderer, so islands render
		/// through the root renderer. The show-footer and show-header handlers subscribe to the
		/// main grid's events, so toggling them on the root refreshes this island's captions. Both
		/// caption events route to the same renderer method.
		/// </summary>
		protected internal virtual void InitHandlers()
		{
			if ( this._afterRecordXslRender == null )
			{
				this._afterRecordXslRender = new GridBehaviorEvents.AfterRecordXslRenderHandler( MainGrid.Renderer.BehaviorEvents_AfterRecordXslRender );
				this.BehaviorEvents.AfterRecordXslRender += this._afterRecordXslRender;
			}

			if ( this._createCustomTemplate == null )
			{
				this._createCustomTemplate = new GridBehaviorEvents.CreateCustomTemplateHandler( MainGrid.Renderer.BehaviorEvents_CreateCustomTemplates );
				this.BehaviorEvents.CreateCustomTemplates += this._createCustomTemplate;
			}

			if ( this._beforeRecordItemsXslRender == null )
			{
				this._beforeRecordItemsXslRender = new GridBehaviorEvents.BeforeRecordItemsXslRenderHandler( MainGrid.Renderer.BehaviorEvents_BeforeRecordItemsXslRender );
				this.BehaviorEvents.BeforeRecordItemsXslRender += this._beforeRecordItemsXslRender;
			}

			if ( this._preRender == null )
			{
				this._preRender = new GridBehaviorEvents.PreRenderHandler( MainGrid.Renderer.BehaviorEvents_PreRender );
				this.BehaviorEvents.PreRender += this._preRender;
			}

			if ( this._beforeFooterCaptionRender == null )
			{
				this._beforeFooterCaptionRender = new GridBehaviorEvents.BeforeFooterCaptionsXslRenderHandler( MainGrid.Renderer.BehaviorEvents_CaptionXslRendering );
				this.BehaviorEvents.BeforeFooterCaptionsXslRender += this._beforeFooterCaptionRender;
			}

			if ( this._beforeHeaderCaptionRender == null )
			{
				this._beforeHeaderCaptionRender = new GridBehaviorEvents.BeforeHeaderCaptionsXslRenderHandler( MainGrid.Renderer.BehaviorEvents_CaptionXslRendering );
				this.BehaviorEvents.BeforeHeaderCaptionsXslRender += this._beforeHeaderCaptionRender;
			}

			if ( this._recordsXslRendering == null )
			{
				this._recordsXslRendering = new GridBehaviorEvents.RecordsXslRenderingHandler( MainGrid.Renderer.BehaviorEvents_RecordsXslRendering );
				this.BehaviorEvents.RecordsXslRendering += this._recordsXslRendering;
			}

			if ( this._showFooterChanged == null )
			{
				this._showFooterChanged = new GridHierarchicalBehaviorEvents.ShowFooterChangedHandler( this.BehaviorEvents_ShowFooterChanged );
				this.MainGrid.BehaviorEvents.ShowFooterChanged += this._showFooterChanged;
			}

			if ( this._showHeaderChanged == null )
			{
				this._showHeaderChanged = new GridHierarchicalBehaviorEvents.ShowHeaderChangedHandler( this.BehaviorEvents_ShowHeaderChanged );
				this.MainGrid.BehaviorEvents.ShowHeaderChanged += this._showHeaderChanged;
			}

			// The group area handlers are attached only when the main grid's group area is
			// visible: this one for the top location, the next for the bottom.
			if ( this._immediatelyBeforeContentEvent == null &&
					this.MainGrid.GroupingSettings.GroupAreaVisibility == Visibility.Visible &&
					this.MainGrid.GroupingSettings.GroupByAreaLocation == GroupByAreaLocation.Top )
			{
				this._immediatelyBeforeContentEvent = new GridBehaviorEvents.ImmediatelyBeforeContentRenderHandler( MainGrid.Renderer.BehaviorEvents_ImmediatelyBeforeContentRender );
				this.BehaviorEvents.ImmediatelyBeforeContentRender += this._immediatelyBeforeContentEvent;
			}

			if ( this._afterContentEvent == null &&
					this.MainGrid.GroupingSettings.GroupAreaVisibility == Visibility.Visible &&
					this.MainGrid.GroupingSettings.GroupByAreaLocation == GroupByAreaLocation.Bottom )
			{
				this._afterContentEvent = new GridBehaviorEvents.AfterContentRenderHandler( MainGrid.Renderer.BehaviorEvents_AfterContentRender );
				this.BehaviorEvents.AfterContentRender += this._afterContentEvent;
			}

			if ( this._beforeRecordXslRender == null )
			{
				this._beforeRecordXslRender = new GridBehaviorEvents.BeforeRecordXslRenderHandler( MainGrid.Renderer.BehaviorEvents_BeforeRecordXslRender );
				this.BehaviorEvents.BeforeRecordXslRender += this._beforeRecordXslRender;
			}

			if ( this._recordXslStyleAttributeRendering == null )
			{
				this._recordXslStyleAttributeRendering = new GridBehaviorEvents.RecordXslStyleAttributeRenderingHandler( MainGrid.Renderer.BehaviorEvents_RecordXslStyleAttributeRendering );
				this.BehaviorEvents.RecordXslStyleAttributeRendering += this._recordXslStyleAttributeRendering;
			}


			// Data binding, data bound, row update, cell attribute and expansion handlers run on
			// this island, and they carry the grouping and merging logic.
			if ( this._dataBinding == null )
			{
				this._dataBinding = new GridBehaviorEvents.DataBindingHandler( this.BehaviorEvents_DataBinding );
				this.BehaviorEvents.DataBinding += this._dataBinding;
			}

			if ( this._dataBound == null )
			{
				this._dataBound = new GridBehaviorEvents.DataBoundHandler( this.BehaviorEvents_DataBound );
				this.BehaviorEvents.DataBound += this._dataBound;
			}

			if ( this._beforeAuxiliaryRecordXslRender == null )
			{
				this._beforeAuxiliaryRecordXslRender = new GridBehaviorEvents.BeforeAuxiliaryRecordXslRenderHandler( MainGrid.Renderer.BehaviorEvents_BeforeAuxiliaryRecordXslRender );
				this.BehaviorEvents.BeforeAuxiliaryRecordXslRender += this._beforeAuxiliaryRecordXslRender;
			}

			if ( this._rowUpdatedHandler == null )
			{
				this._rowUpdatedHandler = new GridBehaviorEvents.RowUpdatedHandler( this.BehaviorEvents_RowUpdated );
				this.BehaviorEvents.RowUpdated += this._rowUpdatedHandler;
			}

			if ( this._generatingCellAttributesHandler == null )
			{
				this._generatingCellAttributesHandler = new GridBehaviorEvents.GeneratingCellAttributesHandler( this.BehaviorEvents_GeneratingCellAttributesHandler );
				this.BehaviorEvents.GeneratingCellAttributes += this._generatingCellAttributesHandler;
			}


			if ( this._containerGridRecordExpandedChangedHandler == null )
			{
				_containerGridRecordExpandedChangedHandler = new GridBehaviorEvents.ContainerGridRecordExpandedChangedHandler( this.BehaviorEvents_ContainerGridRecordExpandedChanged );
				this.BehaviorEvents.ContainerGridRecordExpandedChanged += this._containerGridRecordExpandedChangedHandler;
			}
		}

		/// <summary>
		/// Grouping and merge marks are computed during binding. So when a row is updated while
		/// grouping is on with at least one grouped column, records are cleared, the island is
		/// rebound and a full async render is requested, and the event args are flagged as
		/// force-bound.
		/// </summary>
		private void BehaviorEvents_RowUpdated( object sender, RecordUpdatedEventArgs e )
		{
			if ( this.Band != null && this.Band.GroupingSettings.EnableColumnGroupingResolved &&
					this.Band.GroupingSettings.GroupedColumns.Count > 0 )
			{
				e.ForcedDataBound = true;
				this.RequireRecordsClear = true;
				this.DataBind();
				this.RequestFullAsyncRender();
			}
		}

		/// <summary>
		/// Builds the grouped rows after binding whenever grouping is resolved as enabled, outside
		/// design mode.
		/// </summary>
		private void BehaviorEvents_DataBound( object sender, EventArgs e )
		{
			if ( !RunBot.DesignMode && this.Band != null &&
					this.Band.GroupingSettings.EnableColumnGroupingResolved )
			{
				GroupRows();
			}
		}

		/// <summary>
		/// Sorting the source by GroupingSortExpression before binding puts rows of the same group
		/// next to each other. GroupRows depends on that, because it only compares each row with
		/// the next one.
		/// </summary>
		private void BehaviorEvents_DataBinding( object sender, EventArgs e )
		{
			if ( !RunBot.DesignMode && this.Band != null &&
					this.Band.GroupingSettings.EnableColumnGroupingResolved )
			{
				this.GetDataView().OwnerDataSource.Sort = this.GroupingSortExpression;
				this.BehaviorEvents.OnDataSourceSortReset();


			}
		}

		protected void BehaviorEvents_ShowHeaderChanged( object sender )
		{
			this.EnsureHeaderCaptions();
		}

		protected void BehaviorEvents_ShowFooterChanged( object sender )
		{
			this.EnsureFooterCaptions();
		}

		/// <summary>
		/// For cells in grouped columns, appends merge CSS classes based on the IsMerged mark set
		/// by GroupRows. Top and Bottom add their edge class plus the merged class, and Middle adds
		/// only the merged class. None, or a missing mark, takes the default branch and gets the
		/// same classes as Top. A space is added first when the builder already has content.
		/// </summary>
		private void BehaviorEvents_GeneratingCellAttributesHandler( object sender, GeneratingCellAttributesEventArgs e )
		{
			if ( e.Cell != null && e.Cell.Column != null &&
					this.Band != null && this.Band.GroupingSettings.GroupedColumns.Contains( e.Cell.Column.Key ) )
			{
				Merged isMerged = e.Cell.ExtraInternalProps.ContainsKey( "IsMerged" ) ? ( Merged )e.Cell.ExtraInternalProps["IsMerged"] : Merged.None;
				if ( e.StrBuilder.Length > 0 )
				{
					e.StrBuilder.Append( " " );
				}
				switch ( isMerged )
				{
					case Merged.Top:
						e.StrBuilder.Append( MainGrid.RunBot.StyleBot.GetStyleClassString( (int)WebHierarchicalDataGridRoles.MergedCellTop ) );
						e.StrBuilder.Append( " " );
						e.StrBuilder.Append( MainGrid.RunBot.StyleBot.GetStyleClassString( (int)WebHierarchicalDataGridRoles.MergedCell ) );
						break;
					case Merged.Middle:
						e.StrBuilder.Append( MainGrid.RunBot.StyleBot.GetStyleClassString( (int)WebHierarchicalDataGridRoles.MergedCell ) );
						break;
					case Merged.Bottom:
						e.StrBuilder.Append( MainGrid.RunBot.StyleBot.GetStyleClassString( (int)WebHierarchicalDataGridRoles.MergedCellBottom ) );
						e.StrBuilder.Append( " " );
						e.StrBuilder.Append( MainGrid.RunBot.StyleBot.GetStyleClassString( (int)WebHierarchicalDataGridRoles.MergedCell ) );
						break;
					default:
						e.StrBuilder.Append( MainGrid.RunBot.StyleBot.GetStyleClassString( (int)WebHierarchicalDataGridRoles.MergedCellTop ) );
						e.StrBuilder.Append( " " );
						e.StrBuilder.Append( MainGrid.RunBot.StyleBot.GetStyleClassString( (int)WebHierarchicalDataGridRoles.MergedCell ) );
						break;
				}
				// Adds the expanded-merge class when GroupRows or the expansion handler flagged
				// the cell.
				if ( e.Cell.ExtraInternalProps.ContainsKey( "NeedsExpandedMergeClass" ) &&
						( bool )e.Cell.ExtraInternalProps["NeedsExpandedMergeClass"] )
				{
					e.StrBuilder.Append( " " );
					e.StrBuilder.Append( MainGrid.RunBot.StyleBot.GetStyleClassString( (int)WebHierarchicalDataGridRoles.MergedCellExpanded ) );
				}
			}
		}

		/// <summary>
		/// Keeps the NeedsExpandedMergeClass flags current when a record expands or collapses, for
		/// grouped columns that merge cells (excluding checkbox fields). Expanding with islands
		/// flags this row's cell and the next row's cell. Collapsing clears this row's flag, and
		/// clears the next row's flag only if that row is not itself expanded with islands.
		/// </summary>
		private void BehaviorEvents_ContainerGridRecordExpandedChanged( object sender, ContainerRowEventArgs e )
		{
			ContainerGridRecord record = e.Row;
			// The last row has no next row, so only its own cell is updated.
			ContainerGridRecord nextRow = ( record.Index < ( this.Rows.Count - 1 ) ) ? this.Rows[record.Index + 1] : null;
			if ( record != null && this.Band != null )
			{
				GroupingSettings groupingSettings = this.Band.GroupingSettings;
				foreach ( GroupedColumn groupedColumn in groupingSettings.GroupedColumns )
				{
					string colKey = groupedColumn.ColumnKey;
					ColumnGroupingSetting colSettings = groupingSettings.ColumnSettings[colKey];
					// Merging comes from the global EnableCellMerging when the column has no
					// setting of its own; otherwise the column's MergeCells decides.
					bool cellMerging = ( groupingSettings.EnableCellMerging && colSettings == null ) ||
						( colSettings != null && colSettings.MergeCells );
					ControlDataField cdf = this.Fields.FromKey( colKey );
					if ( cellMerging && !( cdf is ICheckBoxField ) &&
							groupingSettings.EnableColumnGroupingResolved )
					{
						GridRecordItem cellInCurrent = record.Items.FindItemByKey( colKey );
						if ( record.Expanded && record.HasRowIslands && record.RowIslands.Count > 0 )
						{
							cellInCurrent.ExtraInternalProps["NeedsExpandedMergeClass"] = true;
							if ( nextRow != null )
							{
								nextRow.Items.FindItemByKey( colKey ).ExtraInternalProps["NeedsExpandedMergeClass"] = true;
							}
						}
						else
						{
							cellInCurrent.ExtraInternalProps.Remove( "NeedsExpandedMergeClass" );
							if ( nextRow != null )
							{


								if ( !( nextRow.Expanded && nextRow.HasRowIslands && nextRow.RowIslands.Count > 0 ) )
								{
									nextRow.Items.FindItemByKey( colKey ).ExtraInternalProps.Remove( "NeedsExpandedMergeClass" );
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Detaches every handler that is set and nulls its field, so a later InitHandlers call can
		/// attach it again. The show-footer and show-header handlers are removed from the main
		/// grid's events, where they were added.
		/// </summary>
		protected override void OnUnload( EventArgs e )
		{
			base.OnUnload( e );

			if ( this._afterRecordXslRender != null )
			{
				this.BehaviorEvents.AfterRecordXslRender -= this._afterRecordXslRender;
				this._afterRecordXslRender = null;
			}


			if ( this._createCustomTemplate != null )
			{
				this.BehaviorEvents.CreateCustomTemplates -= this._createCustomTemplate;
				this._createCustomTemplate = null;
			}
			if ( this._beforeRecordItemsXslRender != null )
			{
				this.BehaviorEvents.BeforeRecordItemsXslRender -= this._beforeRecordItemsXslRender;
				this._beforeRecordItemsXslRender = null;
			}
			if ( this._preRender != null )
			{
				this.BehaviorEvents.PreRender -= this._preRender;
				this._preRender = null;
			}

			if ( this._captionXslRendering != null )
			{
				this.BehaviorEvents.CaptionXslRendering -= this._captionXslRendering;
				this._captionXslRendering = null;
			}

			if ( this._beforeFooterCaptionRender != null )
			{
				this.BehaviorEvents.BeforeFooterCaptionsXslRender -= this._beforeFooterCaptionRender;
				this._beforeFooterCaptionRender = null;
			}

			if ( this._beforeHeaderCaptionRender != null )
			{
				this.BehaviorEvents.BeforeHeaderCaptionsXslRender -= this._beforeHeaderCaptionRender;
				this._beforeHeaderCaptionRender = null;
			}

			if ( this._recordsXslRendering != null )
			{
				this.BehaviorEvents.RecordsXslRendering -= this._recordsXslRendering;
				this._recordsXslRendering = null;
			}

			if ( this._showFooterChanged != null )
			{
				this.MainGrid.BehaviorEvents.ShowFooterChanged -= this._showFooterChanged;
				this._showFooterChanged = null;
			}

			if ( this._showHeaderChanged != null )
			{
				this.MainGrid.BehaviorEvents.ShowHeaderChanged -= this._showHeaderChanged;
				this._showHeaderChanged = null;
			}

			if ( this._immediatelyBeforeContentEvent != null )
			{
				this.BehaviorEvents.ImmediatelyBeforeContentRender -= this._immediatelyBeforeContentEvent;
				this._immediatelyBeforeContentEvent = null;
			}

			if ( this._afterContentEvent != null )
			{
				this.BehaviorEvents.AfterContentRender -= this._afterContentEvent;
				this._afterContentEvent = null;
			}

			if ( this._beforeRecordXslRender != null )
			{
				this.BehaviorEvents.BeforeRecordXslRender -= this._beforeRecordXslRender;
				this._beforeRecordXslRender = null;
			}

			if ( this._recordXslStyleAttributeRendering != null )
			{
				this.BehaviorEvents.RecordXslStyleAttributeRendering -= this._recordXslStyleAttributeRendering;
				this._recordXslStyleAttributeRendering = null;
			}


			if ( this._dataBinding != null )
			{
				this.BehaviorEvents.DataBinding -= this._dataBinding;
				this._dataBinding = null;
			}

			if ( this._dataBound != null )
			{
				this.BehaviorEvents.DataBound -= this._dataBound;
				this._dataBound = null;
			}

			if ( this._beforeAuxiliaryRecordXslRender != null )
			{
				this.BehaviorEvents.BeforeAuxiliaryRecordXslRender -= this._beforeAuxiliaryRecordXslRender;
				this._beforeAuxiliaryRecordXslRender = null;
			}

			if ( this._rowUpdatedHandler != null )
			{
				this.BehaviorEvents.RowUpdated -= this._rowUpdatedHandler;
				this._rowUpdatedHandler = null;
			}

			if ( this._generatingCellAttributesHandler != null )
			{
				this.BehaviorEvents.GeneratingCellAttributes -= this._generatingCellAttributesHandler;
				this._generatingCellAttributesHandler = null;
			}

			if ( this._containerGridRecordExpandedChangedHandler != null )
			{
				this.BehaviorEvents.ContainerGridRecordExpandedChanged -= this._containerGridRecordExpandedChangedHandler;
				this._containerGridRecordExpandedChangedHandler = null;
			}


		}

		#endregion Initialization

		/// <summary>
		/// Forwards each row initialization to the main grid, so InitializeRow handlers on the root
		/// also see island rows.
		/// </summary>
		protected override void OnInitializeRow( object sender, RowEventArgs e )
		{
			base.OnInitializeRow( sender, e );

			if ( this._mainGrid != null )
			{
				this._mainGrid.OnInitializeRow( e );
			}

		}

		/// <summary>
		/// Rows are skipped only when the base would skip them and the main grid has no
		/// InitializeRow handlers. Without a main grid the base decision stands.
		/// </summary>
		protected override bool SkipInitializeRow
		{
			get
			{
				if ( _mainGrid == null )
				{
					return base.SkipInitializeRow;
				}

				return ( base.SkipInitializeRow && !_mainGrid.HandlesInitializeRow );
			}
		}


		#region RowIsland methods


		/// <summary>
		/// Under the designer ShouldSerialize naming convention, rows and grouped rows always count
		/// as changed.
		/// </summary>
		protected bool ShouldSerializeRows()
		{
			return true;
		}

		public new ContainerGridRecordCollection Rows
		{
			get { return base.Rows as ContainerGridRecordCollection; }
		}

		protected bool ShouldSerializeGroupedRows()
		{
			return true;
		}

		/// <summary>
		/// Created on first read. It starts tracking view state at once if this grid already
		/// tracks, so changes made after creation are saved.
		/// </summary>
		public GroupedRecordCollection GroupedRows
		{
			get
			{
				if ( _groupedRows == null )
				{
					_groupedRows = new GroupedRecordCollection( this );
					if ( ( ( IStateManager )this ).IsTrackingViewState )
					{
						( ( IStateManager )_groupedRows ).TrackViewState();
					}
				}

				return _groupedRows;
			}
		}

		public bool HasGroupedRows
		{
			get
			{
				return ( _groupedRows != null );
			}
		}

		#region GroupIndent

		private int _indent = -1;

		internal int GroupIndent
		{
			get { return _indent; }
		}

		#endregion GroupIndent

		#region Group

		private Dictionary<string, string> _groups = new Dictionary<string, string>();
		internal Dictionary<string, string> Group
		{
			get
			{
				return this._groups;
			}
		}

		#endregion Group

		/// <summary>
		/// These factories make the base grid build ContainerGridRecord objects that belong to this
		/// island. The typed Rows property relies on that.
		/// </summary>
		protected internal override ControlDataRecordCollection CreateRecordCollection()
		{
			return new ContainerGridRecordCollection();
		}

		protected internal override ControlDataRecord CreateRecord()
		{
			return new ContainerGridRecord( this );
		}

		#region EnableDataViewStateInternal

		[PersistenceIgnore]
		protected internal override bool EnableDataViewStateInternal
		{
			// Reads the public EnableDataViewState, which applies the manual load-on-demand and
			// main grid rules, while the setter writes to the base value.
			get
			{
				return this.EnableDataViewState;
			}
			set
			{
				base.EnableDataViewStateInternal = value;
			}
		}
		#endregion EnableDataViewStateInternal

		/// <summary>
		/// The result is true if either this grid or the main grid handled the command. The main
		/// grid always receives it when present.
		/// </summary>
		protected override bool OnItemCommand( object sender, HandleCommandEventArgs e )
		{
			bool toRet = base.OnItemCommand( sender, e );

			if ( this._mainGrid != null )
			{
				toRet |= this._mainGrid.OnItemCommand( e );
			}
			return toRet;
		}

		protected override void OnHeaderCheckBoxClicked( object sender, HeaderCheckBoxEventArgs e )
		{
			base.OnHeaderCheckBoxClicked( sender, e );

			if ( this._mainGrid != null )
			{
				this._mainGrid.OnHeaderCheckBoxClicked( e );
			}
		}


		/// <summary>
		/// After base custom binding, raises the main grid's container-grid binding event with args
		/// for this island's data view. It then passes the view and args to
		/// HandleCustomBindingCancel, so what the handler set on the args takes effect.
		/// </summary>
		protected override void OnCustomDataBinding()
		{
			base.OnCustomDataBinding();

			if ( _mainGrid != null )
			{
				DataSourceObjectView dataView = GetDataView();
				DataBindingEventArgs args = CreateDataBindingEventArgs( dataView );
				this._mainGrid.OnContainerGridDataBinding( this, args );
				HandleCustomBindingCancel( dataView, args );
			}
		}

		protected override void OnPreRender( EventArgs e )
		{
			base.OnPreRender( e );

		}


		#endregion

		#region IBand members

		void IBand.OnLoad()
		{
		}

		void IBand.OnUnLoad()
		{
		}

		/// <summary>
		/// Without a band, reading gives false and assignments are dropped.
		/// </summary>
		[PersistenceIgnore]
		bool IBand.EnableEmptyRowIslands
		{
			get
			{
				if ( !HasBand )
				{
					return false;
				}
				return Band.EnableEmptyRowIslands;
			}
			set
			{
				if ( HasBand )
				{
					Band.EnableEmptyRowIslands = value;
				}
			}
		}
		bool IBand.HasEmptyRowIslandBands
		{
			get
			{
				if ( !HasBand )
				{
					return false;
				}
				return Band.HasEmptyRowIslandBands;
			}
		}
		/// <summary>
		/// The setter ignores the value, so this always reflects the band, or false without one.
		/// </summary>
		bool IBand.EnableChildlessRowsPopulation
		{
			get
			{
				if ( !HasBand )
				{
					return false;
				}
				return Band.EnableChildlessRowsPopulation;
			}
			set
			{
			}
		}
		/// <summary>
		/// An empty local data member falls back to the band's.
		/// </summary>
		public override string DataMember
		{
			get
			{
				if ( string.IsNullOrEmpty( base.DataMember ) && _band != null )
				{
					return _band.DataMember;
				}
				return base.DataMember;
			}
			set
			{
				base.DataMember = value;
			}
		}

		/// <summary>
		/// Resolved from the band first, then from the parent row's grid, then false. Assigning
		/// always throws.
		/// </summary>
		[DefaultValue( false )]
		[PersistenceIgnore]
		public virtual bool IsSelfReference
		{
			get
			{
				if ( _band != null )
				{
					return _band.IsSelfReference;
				}
				else if ( ParentRow != null )
				{
					return ParentRow.OwnerControl.IsSelfReference;
				}

				return false;
			}
			set
			{
				throw new NotSupportedException( SR.GetString( "WHDG_CG_SetSelfRefException" ) );
			}
		}

		#region Columns

		/// <summary>
		/// The first read after the band gains columns, while this grid has none, clones the band's
		/// columns into this grid.
		/// </summary>
		public override GridFieldCollection Columns
		{
			get
			{
				if ( _band != null && _band.Columns.Count > 0
						&& !HasColumns )
				{
					InitializeColumns();
				}
				return base.Columns;
			}
		}
		/// <summary>
		/// Clones each band column without its state (Clone(false)) and adds it in order. The
		/// second argument is true only on a first page request, so Page must be set here.
		/// </summary>
		private void InitializeColumns()
		{
			for ( int i = 0; i < _band.Columns.Count; i++ )
			{
				base.Columns.Add( ( _band.Columns[i].Clone( false ) as GridField ),
					!this.Page.IsPostBack, false );
			}
		}
		#endregion Columns

		#region AltItemCssClass

		/// <summary>
		/// Like the other CSS and layout getters below, the band's value is used only when no local
		/// value is stored under the matching key.
		/// </summary>
		public override string AltItemCssClass
		{
			get
			{
				if ( !RunBot.HasValue( WebDataGrid.ALTITEMCSSCLASS_PROP ) && _band != null )
				{
					return _band.AltItemCssClass;
				}

				return base.AltItemCssClass;
			}
		}

		#endregion AltItemCssClass

		#region FooterCaptionCssClass

		public override string FooterCaptionCssClass
		{
			get
			{
				if ( !RunBot.HasValue( WebDataGrid.FOOTERCSSCLASS ) && _band != null )
				{
					return _band.FooterCaptionCssClass;
				}

				return base.FooterCaptionCssClass;
			}
		}

		#endregion FooterCaptionCssClass

		#region HeaderCaptionCssClass

		public override string HeaderCaptionCssClass
		{
			get
			{
				if ( !RunBot.HasValue( WebDataGrid.HEADERCSSCLASS ) && _band != null )
				{
					return _band.HeaderCaptionCssClass;
				}

				return base.HeaderCaptionCssClass;
			}
		}

		#endregion HeaderCaptionCssClass

		#region ItemCssClass

		public override string ItemCssClass
		{
			get
			{
				if ( !RunBot.HasValue( WebDataGrid.ITEMCSSCLASS_PROP ) && _band != null )
				{
					return _band.ItemCssClass;
				}

				return base.ItemCssClass;
			}
		}

		#endregion ItemCssClass

		#region Height

		/// <summary>
		/// For real bands (not the main grid) with no local height key, a non-empty band height is
		/// written into the base, so it persists for later reads.
		/// </summary>
		public override Unit Height
		{
			get
			{
				if ( this._band != null && !typeof( WebHierarchicalDataGrid ).IsAssignableFrom( this._band.GetType() ) && !RunBot.HasValue( HEIGHT ) )
				{
					if ( !this._band.Height.IsEmpty )
					{
						base.Height = this._band.Height;
					}
				}
				return base.Height;
			}
			set
			{
				base.Height = value;
			}
		}

		#endregion Height

		#region Width

		/// <summary>
		/// The band's width wins first, under the same rule as Height. Otherwise, an empty-width
		/// island other than the main grid's GridView becomes 100% wide when the main grid has a
		/// width and no field sets a width. For example, main grid 800px, island unset, no column
		/// widths gives 100%.
		/// </summary>
		public override Unit Width
		{
			get
			{
				if ( this._band != null && !typeof( WebHierarchicalDataGrid ).IsAssignableFrom( this._band.GetType() ) && !RunBot.HasValue( WIDTH ) )
				{
					Unit bandWidth = this._band.Width;
					if ( !bandWidth.IsEmpty )
					{
						base.Width = this._band.Width;
						return base.Width;
					}
				}
				if ( base.Width.IsEmpty && this != this.MainGrid.GridView )
				{
					if ( !this.MainGrid.Width.IsEmpty && !IsColumnWidthSet() )
					{
						base.Width = Unit.Percentage( 100 );
					}
				}
				return base.Width;
			}
			set
			{
				base.Width = value;
			}
		}

		#endregion Width

		#region DefaultColumnWidth

		public override Unit DefaultColumnWidth
		{
			get
			{
				if ( !RunBot.HasValue( WebDataGrid.DEFAULTCOLUMNWIDTH_PROP ) && _band != null )
				{
					return _band.DefaultColumnWidth;
				}

				return base.DefaultColumnWidth;
			}

		}

		#endregion DefaultColumnWidth

		#region OwnerCollection

		/// <summary>
		/// Both IBand proxies return null when there is no band.
		/// </summary>
		IList IBand.OwnerCollection
		{
			get
			{
				return ( this._band == null ) ? null : this._band.OwnerCollection;
			}
		}

		#endregion OwnerCollection

		#region BandIndexAddress

		string IBand.BandIndexAddress
		{
			get
			{
				return ( this._band == null ) ? null : this._band.BandIndexAddress;
			}
		}

		#endregion BandIndexAddress

		#region ExpansionColumnCss

		/// <summary>
		/// Stored locally under a constant key. When unset, the band's value is used, or an empty
		/// string if there is no band.
		/// </summary>
		[DefaultValue( "" )]
		public string ExpansionColumnCss
		{
			get
			{
				if ( !RunBot.HasValue( EXPANSION_COLUMN_CSS )
					&& this._band != null )
				{
					return this._band.ExpansionColumnCss;
				}

				return this.RunBot.GetValue( EXPANSION_COLUMN_CSS, string.Empty );
			}
			set
			{
				this.RunBot.SetValue( EXPANSION_COLUMN_CSS, value );
			}
		}

		#endregion ExpansionColumnCss

		#region ExpandableAreaCssClass

		[DefaultValue( "" )]
		public string ExpandableAreaCssClass
		{
			get
			{
				if ( !RunBot.HasValue( EXPANDABLE_AREA_CSS )
					&& this._band != null )
				{
					return this._band.ExpandableAreaCssClass;
				}

				return this.RunBot.GetValue( EXPANDABLE_AREA_CSS, string.Empty );
			}
			set
			{
				this.RunBot.SetValue( EXPANDABLE_AREA_CSS, value );
			}
		}

		#endregion ExpandableAreaCssClass

		#region CellSpacing

		public override int CellSpacing
		{
			get
			{
				if ( !RunBot.HasValue( WebDataGrid.CELLSPACING_PROP )
						&& _band != null )
				{
					return _band.CellSpacing;
				}

				return base.CellSpacing;
			}
		}

		#endregion CellSpacing

		#region ShowFooter

		public override bool ShowFooter
		{
			get
			{
				if ( !RunBot.HasValue( WebDataGrid.SHOWFOOTER_PROP )
						&& _band != null )
				{
					return _band.ShowFooter;
				}

				return base.ShowFooter;
			}
		}

		#endregion ShowFooter

		#region ShowHeader

		public override bool ShowHeader
		{
			get
			{
				if ( !RunBot.HasValue( WebDataGrid.SHOWHEADER_PROP )
						&& _band != null )
				{
					return _band.ShowHeader;
				}

				return base.ShowHeader;
			}
		}

		#endregion ShowHeader


		#region Bands

		/// <summary>
		/// Null without a band, and HasBands is then false.
		/// </summary>
		[PersistenceIgnore]
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public BandCollection Bands
		{
			get
			{
				if ( _band == null )
				{
					return null;
				}

				return _band.Bands;
			}
		}

		public bool HasBands
		{
			get
			{
				if ( _band == null )
				{
					return false;
				}

				return _band.HasBands;
			}
		}
		#endregion Bands

		#region Key

		/// <summary>
		/// Empty without a band. Assignments are ignored because the key always comes from the
		/// band.
		/// </summary>
		[PersistenceIgnore]
		#endregion Key
		public string Key
		{
			get
			{
				if ( _band == null )
				{
					return String.Empty;
				}

				return _band.Key;
			}
			set
			{
			}
		}

		#region AutoPostBackFlags

		/// <summary>
		/// These three ignore local values and use the band if present, otherwise the main grid.
		/// </summary>
		public override DataGridAutoPostBackFlags AutoPostBackFlags
		{
			get
			{
				if ( this._band != null )
				{
					return _band.AutoPostBackFlags;
				}

				return this._mainGrid.AutoPostBackFlags;
			}
		}

		#endregion AutoPostBackFlags

		public GridBehaviorsImageButton ExpandButton
		{
			get
			{
				if ( this._band != null )
				{
					return _band.ExpandButton;
				}

				return this._mainGrid.ExpandButton;
			}
		}

		public GridBehaviorsImageButton CollapseButton
		{
			get
			{
				if ( this._band != null )
				{
					return _band.CollapseButton;
				}

				return this._mainGrid.CollapseButton;
			}
		}

		public bool BandHasBehaviors
		{
			get
			{
				return this._band != null && _band.BandHasBehaviors;
			}
		}

		#region GroupingSettings

		/// <summary>
		/// Callers going through IBand get null. The grouping code in this class reads
		/// this.Band.GroupingSettings instead.
		/// </summary>
		GroupingSettings IBand.GroupingSettings
		{
			get
			{
				return null;
			}
		}

		#endregion GroupingSettings


		#endregion IBand members

		#region TemplatingMD

		/// <summary>
		/// Own templates are searched first. If none matches, the first main grid template with the
		/// same TemplateID is returned.
		/// </summary>
		public override ItemTemplate FindTemplateById( string templateId )
		{
			ItemTemplate toRet = base.FindTemplateById( templateId );

			if ( toRet == null )
			{
				foreach ( ItemTemplate template in this.MainGrid.Templates )
				{
					if ( template.TemplateID == templateId )
					{
						return template;
					}
				}
			}
			return toRet;
		}

		#endregion TemplatingMD

		#region EnableEmbeddedJavaScript

		/// <summary>
		/// This property and the ones below up to EnableRelativeLayout always come from the main
		/// grid, so islands cannot diverge from the root.
		/// </summary>
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public override bool EnableEmbeddedJavaScript
		{
			get { return this._mainGrid.EnableEmbeddedJavaScript; }
		}

		#endregion EnableEmbeddedJavaScript

		#region EnableViewState

		[EditorBrowsable( EditorBrowsableState.Never )]
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public override bool EnableViewState
		{
			// associated MainGrid.EnableViewState
			get
			{
				return this._mainGrid.EnableViewState;
			}
		}

		#endregion EnableViewState

		#region EnableAjax

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public override bool EnableAjax
		{
			get
			{
				// associated MainGrid.EnableAjax
				return this._mainGrid.EnableAjax;
			}
		}

		#endregion EnableAjax

		#region Enabled

		public override bool Enabled
		{
			get
			{
				// associated MainGrid.Enabled
				return this._mainGrid.Enabled;
			}
		}
		#endregion Enabled

		#region EnableDataViewState

		[EditorBrowsable( EditorBrowsableState.Never )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public override bool EnableDataViewState
		{
			// Manual load-on-demand islands always keep data view state. Other islands follow the
			// main grid's setting.
			get
			{
				if ( IsManualLoadOnDemand )
				{
					return true;
				}

				// associated MainGrid.EnableDataViewState
				return this._mainGrid.EnableDataViewState;
			}


		}

		#endregion EnableDataViewState

		#region EnableRelativeLayout

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public override bool EnableRelativeLayout
		{
			get
			{
				return _mainGrid.EnableRelativeLayout;
			}
		}

		#endregion EnableRelativeLayout

		#region AjaxIndicator

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public override AjaxIndicator AjaxIndicator
		{
			// Islands never have their own Ajax indicator.
			get { return null; }
		}

		#endregion AjaxIndicator


		/// <summary>
		/// True as soon as any field has a non-empty width. Width uses this to decide on the 100%
		/// default.
		/// </summary>
		private bool IsColumnWidthSet()
		{
			foreach ( GridField field in this.Fields )
			{
				if ( !field.Width.IsEmpty )
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Clears the behaviors and re-arms _initBehaviors, so the next BehaviorsInternal read
		/// copies band and parent behaviors again.
		/// </summary>
		internal void DeleteBehaviors()
		{
			if ( _behaviors != null )
			{
				_behaviors.PartialClear();
				_behaviors.ClearList();
				_initBehaviors = true;
			}
		}

		private bool _initBehaviors = true;
		/// <summary>
		/// Created on first read. After creation, or after DeleteBehaviors, one copy pass runs.
		/// Band behaviors are added first, each type only once, with settings copied. Behaviors
		/// implementing IInheritableBehavior also get the band's events when the band is not the
		/// main grid, or when this is a self-referencing island other than GridView. Then
		/// parent-grid behaviors of still-missing types are copied, so band behaviors take
		/// precedence.
		/// </summary>
		protected internal override GridBehaviorCollection BehaviorsInternal
		{
			get
			{
				if ( null == _behaviors )
				{
					_behaviors = CreateBehaviors();
					_behaviors.Owner = this;
					if ( ( this as IStateManager ).IsTrackingViewState )
					{
						( _behaviors as IStateManager ).TrackViewState();
					}
				}

				if ( _initBehaviors )
				{
					_initBehaviors = false;

					if ( _band != null && _band.BandHasBehaviors )
					{
						foreach ( GridBehavior band in _band.Behaviors )
						{
							if ( _behaviors.GetBehaviorByType( band.GetType() ) == null )
							{
								GridBehavior gridBehavior = Activator.CreateInstance( band.GetType() ) as GridBehavior;
								_behaviors.Add( gridBehavior );
								band.CopyTo( gridBehavior, true );
								if ( this._band != this.MainGrid ||
										( this.IsSelfReference && this != this.MainGrid.GridView ) )
								{
									if ( typeof( IInheritableBehavior ).IsAssignableFrom( gridBehavior.GetType() ) )
									{
										( ( IInheritableBehavior )gridBehavior ).CopyBandEvents( this._band );
									}
								}
							}
						}
					}

					if ( this._band != this.MainGrid && this.ParentRow != null
							&& this.ParentRow.OwnerControl.HasBehaviors )
					{
						foreach ( GridBehavior parentBehavior in this.ParentRow.OwnerControl.BehaviorsInternal )
						{
							if ( this._behaviors.GetBehaviorByType( parentBehavior.GetType() ) == null )
							{
								// A parent behavior is inherited if it is inheritable with
								// EnableInheritance on, or if it is not inheritable but is
								// hierarchical.
								if ( ( typeof( IInheritableBehavior ).IsAssignableFrom( parentBehavior.GetType() )
										&& ( ( IInheritableBehavior )parentBehavior ).EnableInheritance ) ||
										( !typeof( IInheritableBehavior ).IsAssignableFrom( parentBehavior.GetType() )
										  && typeof( IHierarchicalBehavior ).IsAssignableFrom( parentBehavior.GetType() ) ) )
								{
									GridBehavior gridBehavior = Activator.CreateInstance( parentBehavior.GetType() ) as GridBehavior;
									this._behaviors.Add( gridBehavior );

									// CheckEnableInheritance is set only for the duration of
									// CopyTo.
									parentBehavior.CheckEnableInheritance = true;
									parentBehavior.CopyTo( gridBehavior, this.IsSelfReference );
									parentBehavior.CheckEnableInheritance = false;
								}
							}
						}
					}
				}

				// Assigns this grid as ControlMain when it is unset.
				if ( _behaviors.ControlMain == null )
				{
					_behaviors.ControlMain = this;
				}

				return _behaviors;
			}
		}

		#region View State
		/// <summary>
		/// Expects the three-slot array written by SaveViewState: base state, level, then grouped
		/// rows state. Besides restoring those, it restores the manual load-on-demand flag,
		/// recounts child grids for the post data counters and reads the saved row count.
		/// </summary>
		protected override void LoadViewState( object savedState )
		{
			if ( !_viewStateLoaded )
			{
				ArrayList loadState = ( ArrayList )savedState;
				if ( loadState[1] != null )
				{
					// A non-int value yields null through the as cast, leaving _level unchanged.
					int? level = loadState[1] as int?;
					if ( level != null )
					{
						_level = ( int )level;
					}
				}

				base.LoadViewState( loadState[0] );
				if ( ViewState["__manualLOD"] != null )
				{
					_manualLoadOnDemand = true;
				}

				DetermineChildGridsCount();

				rowCount = ViewState["rowsCount"] as int?;
				if ( loadState[2] != null )
				{
					( GroupedRows as IStateManager ).LoadViewState( loadState[2] );
				}

				_viewStateLoaded = true;
			}
		}


		/// <summary>
		/// A repeat call returns null unless the main grid is in its saving pass. A manual
		/// load-on-demand island records its flag and forces data view state. The current
		/// TotalRowCount is stored as rowsCount for the next request.
		/// </summary>
		protected override object SaveViewState()
		{
			if ( this._viewStateSaved )
			{
				if ( this._mainGrid == null || !this._mainGrid.savingViewState )
				{
					return null;
				}
			}

			// once saved, SaveViewState could be called again so we need to guard against that
			this._viewStateSaved = true;

			if ( _manualLoadOnDemand )
			{
				ViewState["__manualLOD"] = true;
				EnableDataViewStateInternal = true;
			}

			ViewState["rowsCount"] = TotalRowCount;


			// Slot order must match the indexes read in LoadViewState.
			return new ArrayList( 3 )
			{ 
				base.SaveViewState(), Level,_groupedRows == null ? null : (GroupedRows as IStateManager).SaveViewState()
			};
		}

		#endregion View State

		#region Prepare Row Island

		/// <summary>
		/// Builds a sort expression from the band's grouped columns, skipping empty keys and
		/// columns marked not groupable. Bound fields sort by data field name; anything else by
		/// column key, with DESC for descending. For example, Country ascending bound to
		/// CountryName and City descending unbound gives "CountryName,City DESC". Fields are used
		/// when populated, otherwise Columns.
		/// </summary>
		internal string GroupingSortExpression
		{
			get
			{
				StringBuilder sortExpression = new StringBuilder( 128 );
				if ( this.Band != null )
				{
					GroupedColumns groupedColumns = this.Band.GroupingSettings.GroupedColumns;

					for ( int i = 0; i < groupedColumns.Count; i++ )
					{
						if ( !string.IsNullOrEmpty( groupedColumns[i].ColumnKey ) )
						{
							ColumnGroupingSetting col = this.Band.GroupingSettings.ColumnSettings[
														groupedColumns[i].ColumnKey];
							if ( col == null || ( col != null && col.Groupable ) )
							{
								if ( sortExpression.Length > 0 )
								{
									sortExpression.Append( "," );
								}
								ControlDataField cdf = null;
								if ( this.Fields != null && this.Fields.Count > 0 )
								{
									cdf = this.Fields.FromKey( groupedColumns[i].ColumnKey );
								}
								else
								{
									cdf = this.Columns.FromKey( groupedColumns[i].ColumnKey );
								}
								if ( cdf != null && cdf is BoundDataField )
								{
									sortExpression.Append( ( ( BoundDataField )cdf ).DataFieldName );
								}
								else
								{
									sortExpression.Append( groupedColumns[i].ColumnKey );
								}
								if ( groupedColumns[i].SortDirection == GroupingSortDirection.Descending )
								{
									sortExpression.Append( " DESC" );
								}
							}
						}
					}
				}
				return sortExpression.ToString();
			}
		}

		/// <summary>
		/// Normal islands bind through the main grid's DataBindingManager, guarded against
		/// re-entry. On failure the flag is reset and an error template is tried with the inner
		/// exception's stack trace when there is one; the exception is rethrown only if no template
		/// was shown. Manual load-on-demand islands raise the main grid's row island binding and
		/// bound events around a plain base bind.
		/// </summary>
		public override void DataBind()
		{
			if ( !_manualLoadOnDemand )
			{
				if ( _isDataBinding )
				{
					return;
				}
				_isDataBinding = true;
				try
				{
					MainGrid.DataBindingManager.BindRowIsland( this );

					_isDataBinding = false;
				}
				catch ( Exception ex )
				{
					_isDataBinding = false;
					string stackTrace = ex.StackTrace;

					if ( ex.InnerException != null )
						stackTrace = ex.InnerException.StackTrace;

					if ( !InitErrorTemplate( ex.Message, stackTrace ) )
					{
						throw ex;
					}
				}
			}
			else
			{
				MainGrid.OnRowIslandDataBinding( new RowIslandEventArgs( this ) );
				base.DataBind();
				MainGrid.OnRowIslandDataBound( new RowIslandEventArgs( this ) );
			}
		}


		/// <summary>
		/// Groups from the innermost grouped column (the last index) outward. Expansion state is
		/// carried over from the previous grouped rows.
		/// </summary>
		private void GroupRows()
		{
			if ( this.Band != null && this.Band.GroupingSettings.EnableColumnGroupingResolved )
			{
				GroupedColumns groupedColumns = this.Band.GroupingSettings.GroupedColumns;
				if ( groupedColumns.Count > 0 && this.Rows.Count > 0 )
				{

					GroupedRecordCollection groupedRows = GroupRows( this.Rows, groupedColumns.Count - 1 );
					if ( this._groupedRows != null && groupedRows != null )
					{
						this.ApplyGroupRowExpansionStateChanges( this._groupedRows, groupedRows );
					}
					this._groupedRows = groupedRows;

					// GroupedRowInitialized is raised on a first page request, or after load once
					// post data was processed, a re-raise was requested, or the parent grid is
					// expanding this island's parent row.
					if ( this._groupedRows != null && ( ( this.Page != null && !this.Page.IsPostBack ) ||
							( this._isLoaded && ( this._isPostDataChangedProccessed || this._needToRaiseGrowRowInit || ( this.ParentRow != null && this.ParentRow.OwnerControl._expandingRow == this.ParentRow ) ) ) ) )
					{
						this.RaiseGroupeRowInitializedEvent( this._groupedRows );
					}
				}
				else if ( groupedColumns.Count == 0 || this.Rows.Count == 0 )
				{
					if ( this._groupedRows != null )
					{
						this._groupedRows.Clear();

					}
				}
			}
		}

		/// <summary>
		/// Raises the event depth-first: each group before its child groups.
		/// </summary>
		private void RaiseGroupeRowInitializedEvent( GroupedRecordCollection groupedRows )
		{
			foreach ( GroupedRecord grpRow in groupedRows )
			{
				this.MainGrid.OnEventGroupedRowInitialized( this, grpRow );
				if ( grpRow.HasChildGroupRows )
				{
					this.RaiseGroupeRowInitializedEvent( grpRow.ChildGroupRows );
				}
			}
		}

		/// <summary>
		/// New groups start collapsed only when the band's resolved initial expand state is
		/// Collapsed. Otherwise GroupedRecord's default applies.
		/// </summary>
		private GroupedRecord CreateGroupedRecord( ControlDataField columnGroupedBy, object value, string groupName )
		{
			GroupedRecord toRet = new GroupedRecord( columnGroupedBy, value, groupName );

			if ( this.Band != null && this.Band.GroupingSettings.InitialRowExpandStateResolved == ExpandState.Collapsed )
			{
				toRet.Expanded = false;
			}

			return toRet;
		}

		/// <summary>
		/// Walks down from the given index to the first grouped column that is non-null, resolves
		/// to a field and is groupable, and returns null if there is none. Rows is non-empty here,
		/// as the caller checks. Adjacent rows start a new leaf group when any grouped column from
		/// 0 to that index differs. For example, rows (A,x),(A,x),(A,y),(B,y) at index 1 give leaf
		/// groups 0-1, 2 and 3, which GroupGroupedRows then wraps into A (0-2) and B (3).
		/// </summary>
		private GroupedRecordCollection GroupRows( ContainerGridRecordCollection rows, int groupColumnIndex )
		{
			GroupedColumn gCol = null;
			ControlDataField resolvedColumnGroupedBy = null;
			ColumnGroupingSetting csetting = null;
			while ( ( gCol == null || resolvedColumnGroupedBy == null ) && groupColumnIndex >= 0 )
			{
				gCol = this.Band.GroupingSettings.GroupedColumns[groupColumnIndex];
				if ( gCol == null )
				{
					groupColumnIndex--;
					continue;
				}
				resolvedColumnGroupedBy = gCol.ResolveGroupColumn( this );
				csetting = this.Band.GroupingSettings.ColumnSettings[gCol.ColumnKey];
				if ( resolvedColumnGroupedBy == null || ( csetting != null && !csetting.Groupable ) )
				{
					gCol = null;
					resolvedColumnGroupedBy = null;
					groupColumnIndex--;
				}
			}

			if ( gCol == null || resolvedColumnGroupedBy == null )
			{
				return null;
			}

			GroupedRecordCollection toRet = new GroupedRecordCollection( this );
			if ( ( ( IStateManager )this ).IsTrackingViewState )
			{
				( ( IStateManager )toRet ).TrackViewState();
			}

			IGroupEqualityComparer comparer = this.Band.GroupingSettings.ResolveGroupComparer( gCol.ColumnKey );
			object val = rows[0].GetValue( resolvedColumnGroupedBy );
			GroupedRecord currentGRecord = CreateGroupedRecord( resolvedColumnGroupedBy,
					val, comparer.GroupName( val ) );
			toRet.Add( currentGRecord );
			currentGRecord.StartRowIndex = 0;

			// Per merging column key, holds the current run of equal cells: firstCell, lastCell,
			// prevCell (last cell seen) and mergedCount. Runs are closed at group boundaries, so
			// merging never crosses groups.
			Dictionary<string, Hashtable> tdHolders = new Dictionary<string, Hashtable>();

			int mergedCount = 0;
			GridRecordItem firstCell;
			GridRecordItem lastCell;
			GridRecordItem pathCell = null;
			// Whether the previous row is expanded with at least one island. It is updated at the
			// end of each pass.
			bool isExpanded = false;
			bool current;
			for ( int i = 0; i < rows.Count - 1; i++ )
			{
				GroupingSettings groupingSettings = this.Band.GroupingSettings;
				ContainerGridRecord currentContainerGridRecord = rows[i];
				// Row i is the last row of its group, so every open run is closed with row i's
				// cell and its holder removed. A cell equal to the run start becomes Bottom. A
				// different cell closes the run as Top/Bottom when it had more than one cell, or
				// as None.
				if ( !RowsAreInSameGroup( rows[i], rows[i + 1], groupColumnIndex ) )
				{
					current = true;
					currentGRecord.EndRowIndex = i;
					val = rows[i + 1].GetValue( resolvedColumnGroupedBy );
					currentGRecord = CreateGroupedRecord( resolvedColumnGroupedBy, val, comparer.GroupName( val ) );
					toRet.Add( currentGRecord );
					currentGRecord.StartRowIndex = i + 1;

					foreach ( GroupedColumn groupedColumn in groupingSettings.GroupedColumns )
					{
						string colKey = groupedColumn.ColumnKey;
						ColumnGroupingSetting colSettings = groupingSettings.ColumnSettings[colKey];
						bool cellMerging = ( groupingSettings.EnableCellMerging && colSettings == null ) ||
							( colSettings != null && colSettings.MergeCells );
						ControlDataField cdf = this.Fields.FromKey( colKey );
						if ( cellMerging && !( cdf is ICheckBoxField ) )
						{
							this._needsMerging = true;
							GridRecordItem cell = currentContainerGridRecord.Items.FindItemByKey( colKey );

							if ( tdHolders.ContainsKey( colKey ) )
							{
								firstCell = ( GridRecordItem )tdHolders[colKey]["firstCell"];
								lastCell = ( GridRecordItem )tdHolders[colKey]["lastCell"];
								pathCell = ( GridRecordItem )tdHolders[colKey]["prevCell"];
								mergedCount = ( int )tdHolders[colKey]["mergedCount"];
								if ( Framework.Data.DataBot.Compare( firstCell.Value, cell.Value ) != 0 )
								{
									if ( mergedCount > 1 )
									{
										firstCell.ExtraInternalProps["IsMerged"] = Merged.Top;
										lastCell.ExtraInternalProps["IsMerged"] = Merged.Bottom;
										if ( !firstCell.ExtraInternalProps.ContainsKey( "MergingGrouping" ) )
										{
											firstCell.ExtraInternalProps.Add( "MergingGrouping", null );
										}
										if ( !lastCell.ExtraInternalProps.ContainsKey( "MergingGrouping" ) )
										{
											lastCell.ExtraInternalProps.Add( "MergingGrouping", null );
										}
									}
									else
									{
										firstCell.ExtraInternalProps["IsMerged"] = Merged.None;
										cell.ExtraInternalProps["IsMerged"] = Merged.None;
										if ( !firstCell.ExtraInternalProps.ContainsKey( "MergingGrouping" ) )
										{
											firstCell.ExtraInternalProps.Add( "MergingGrouping", null );
										}
										if ( !cell.ExtraInternalProps.ContainsKey( "MergingGrouping" ) )
										{
											cell.ExtraInternalProps.Add( "MergingGrouping", null );
										}
									}
								}
								else
								{
									if ( isExpanded )
									{
										cell.ExtraInternalProps["NeedsExpandedMergeClass"] = true;
										if ( pathCell != null )
										{
											pathCell.ExtraInternalProps["NeedsExpandedMergeClass"] = true;
										}
									}
									firstCell.ExtraInternalProps["IsMerged"] = Merged.Top;
									cell.ExtraInternalProps["IsMerged"] = Merged.Bottom;
									if ( !firstCell.ExtraInternalProps.ContainsKey( "MergingGrouping" ) )
									{
										firstCell.ExtraInternalProps.Add( "MergingGrouping", null );
									}
									if ( !cell.ExtraInternalProps.ContainsKey( "MergingGrouping" ) )
									{
										cell.ExtraInternalProps.Add( "MergingGrouping", null );
									}
								}
								tdHolders.Remove( colKey );
							}
							else
							{
								cell.ExtraInternalProps["IsMerged"] = Merged.None;
								if ( !cell.ExtraInternalProps.ContainsKey( "MergingGrouping" ) )
								{
									cell.ExtraInternalProps.Add( "MergingGrouping", null );
								}
							}
						}
					}
				}
				else
				{
					current = false;
					foreach ( GroupedColumn groupedColumn in groupingSettings.GroupedColumns )
					{
						string colKey = groupedColumn.ColumnKey;
						ColumnGroupingSetting colSettings = groupingSettings.ColumnSettings[colKey];
						bool cellMerging = ( groupingSettings.EnableCellMerging && colSettings == null ) ||
							( colSettings != null && colSettings.MergeCells );
						ControlDataField cdf = this.Fields.FromKey( colKey );
						if ( cellMerging && !( cdf is ICheckBoxField ) )
						{
							GridRecordItem cell = currentContainerGridRecord.Items.FindItemByKey( colKey );
							if ( tdHolders.ContainsKey( colKey ) )
							{
								firstCell = ( GridRecordItem )tdHolders[colKey]["firstCell"];
								lastCell = ( GridRecordItem )tdHolders[colKey]["lastCell"];
								pathCell = ( GridRecordItem )tdHolders[colKey]["prevCell"];
								mergedCount = ( int )tdHolders[colKey]["mergedCount"];
								if ( Framework.Data.DataBot.Compare( firstCell.Value, cell.Value ) != 0 )
								{
									if ( mergedCount > 1 )
									{
										firstCell.ExtraInternalProps["IsMerged"] = Merged.Top;
										lastCell.ExtraInternalProps["IsMerged"] = Merged.Bottom;
										if ( !firstCell.ExtraInternalProps.ContainsKey( "MergingGrouping" ) )
										{
											firstCell.ExtraInternalProps.Add( "MergingGrouping", null );
										}
										if ( !lastCell.ExtraInternalProps.ContainsKey( "MergingGrouping" ) )
										{
											lastCell.ExtraInternalProps.Add( "MergingGrouping", null );
										}
									}
									else
									{
										firstCell.ExtraInternalProps["IsMerged"] = Merged.None;
										cell.ExtraInternalProps["IsMerged"] = Merged.None;
										if ( !firstCell.ExtraInternalProps.ContainsKey( "MergingGrouping" ) )
										{
											firstCell.ExtraInternalProps.Add( "MergingGrouping", null );
										}
										if ( !cell.ExtraInternalProps.ContainsKey( "MergingGrouping" ) )
										{
											cell.ExtraInternalProps.Add( "MergingGrouping", null );
										}
									}
									Hashtable newTdHolder = new Hashtable();
									newTdHolder["firstCell"] = cell;
									newTdHolder["lastCell"] = cell;
									newTdHolder["prevCell"] = cell;
									newTdHolder["mergedCount"] = 1;
									tdHolders[colKey] = newTdHolder;
								}
								else
								{
									tdHolders[colKey]["lastCell"] = cell;
									// When the previous row is expanded, both this cell and the
									// run's previous cell are flagged for the expanded-merge
									// class.
									if ( isExpanded )
									{
										cell.ExtraInternalProps["NeedsExpandedMergeClass"] = true;
										if ( pathCell != null )
										{
											pathCell.ExtraInternalProps["NeedsExpandedMergeClass"] = true;
										}
									}
									cell.ExtraInternalProps["IsMerged"] = Merged.Middle;
									if ( !cell.ExtraInternalProps.ContainsKey( "MergingGrouping" ) )
									{
										cell.ExtraInternalProps.Add( "MergingGrouping", null );
									}
									tdHolders[colKey]["mergedCount"] = ( int )tdHolders[colKey]["mergedCount"] + 1;
								}
							}
							else
							{
								Hashtable newTdHolder = new Hashtable();
								newTdHolder["firstCell"] = cell;
								newTdHolder["lastCell"] = cell;
								newTdHolder["prevCell"] = cell;
								newTdHolder["mergedCount"] = 1;
								tdHolders[colKey] = newTdHolder;
							}
							// Tracks the latest cell of the run, used for the expanded flag on the
							// next row.
							tdHolders[colKey]["prevCell"] = cell;
						}
					}
				}

				// Lets behaviors see each row's merge holders. The last argument is true when this
				// row ends a group.
				BehaviorEvents.OnGroupingWalkRow( this.Rows[i], tdHolders, isExpanded, current );
				isExpanded = ( rows[i].Expanded && rows[i].HasRowIslands && rows[i].RowIslands.Count > 0 );
			}

			// Closes every run still open against the last row, which always ends its group, and
			// flags the final cell when the row before it is expanded. With a single row the loop
			// is skipped, and the row ends up marked None.
			ContainerGridRecord lastRow = rows[rows.Count - 1];
			foreach ( GroupedColumn groupedColumn in this.Band.GroupingSettings.GroupedColumns )
			{
				string colKey = groupedColumn.ColumnKey;
				ColumnGroupingSetting colSettings = this.Band.GroupingSettings.ColumnSettings[colKey];
				bool cellMerging = ( this.Band.GroupingSettings.EnableCellMerging && colSettings == null ) ||
					( colSettings != null && colSettings.MergeCells );
				ControlDataField cdf = this.Fields.FromKey( colKey );
				if ( cellMerging && !( cdf is ICheckBoxField ) )
				{
					GridRecordItem cell = lastRow.Items.FindItemByKey( colKey );
					if ( tdHolders.ContainsKey( colKey ) )
					{
						firstCell = ( GridRecordItem )tdHolders[colKey]["firstCell"];
						lastCell = ( GridRecordItem )tdHolders[colKey]["lastCell"];
						pathCell = ( GridRecordItem )tdHolders[colKey]["prevCell"];
						mergedCount = ( int )tdHolders[colKey]["mergedCount"];
						if ( Framework.Data.DataBot.Compare( firstCell.Value, cell.Value ) == 0 )
						{
							firstCell.ExtraInternalProps["IsMerged"] = Merged.Top;
							cell.ExtraInternalProps["IsMerged"] = Merged.Bottom;
							if ( !firstCell.ExtraInternalProps.ContainsKey( "MergingGrouping" ) )
							{
								firstCell.ExtraInternalProps.Add( "MergingGrouping", null );
							}
							if ( !cell.ExtraInternalProps.ContainsKey( "MergingGrouping" ) )
							{
								cell.ExtraInternalProps.Add( "MergingGrouping", null );
							}

							if ( isExpanded )
							{
								cell.ExtraInternalProps["NeedsExpandedMergeClass"] = true;
							}
						}
						else if ( ( int )tdHolders[colKey]["mergedCount"] > 1 )
						{
							firstCell.ExtraInternalProps["IsMerged"] = Merged.Top;
							lastCell.ExtraInternalProps["IsMerged"] = Merged.Bottom;
							if ( !firstCell.ExtraInternalProps.ContainsKey( "MergingGrouping" ) )
							{
								firstCell.ExtraInternalProps.Add( "MergingGrouping", null );
							}
							if ( !lastCell.ExtraInternalProps.ContainsKey( "MergingGrouping" ) )
							{
								lastCell.ExtraInternalProps.Add( "MergingGrouping", null );
							}
							if ( isExpanded )
							{
								lastCell.ExtraInternalProps["NeedsExpandedMergeClass"] = true;
							}
						}
						else
						{
							cell.ExtraInternalProps["IsMerged"] = Merged.None;
							if ( !cell.ExtraInternalProps.ContainsKey( "MergingGrouping" ) )
							{
								cell.ExtraInternalProps.Add( "MergingGrouping", null );
							}
						}
					}
					else
					{
						cell.ExtraInternalProps["IsMerged"] = Merged.None;
						if ( !cell.ExtraInternalProps.ContainsKey( "MergingGrouping" ) )
						{
							cell.ExtraInternalProps.Add( "MergingGrouping", null );
						}
					}
				}
			}
			BehaviorEvents.OnGroupingWalkRow( this.Rows[this.Rows.Count - 1], tdHolders, isExpanded, true );
			currentGRecord.EndRowIndex = rows.Count - 1;

			// Wraps the leaf groups by the next outer grouped column.
			return GroupGroupedRows( toRet, groupColumnIndex - 1 );

		}

		/// <summary>
		/// Compares the two rows on every grouped column from the given index down to 0, each with
		/// its own comparer, and returns false at the first difference.
		/// </summary>
		private bool RowsAreInSameGroup( ContainerGridRecord row1, ContainerGridRecord row2, int groupColumnIndex )
		{
			while ( groupColumnIndex >= 0 )
			{
				GroupedColumn gCol = this.Band.GroupingSettings.GroupedColumns[groupColumnIndex--];
				ControlDataField resolvedColumnGroupedBy = gCol.ResolveGroupColumn( this );
				IGroupEqualityComparer comparer = this.Band.GroupingSettings.ResolveGroupComparer( gCol.ColumnKey );
				if ( !comparer.Equals( row1.GetValue( resolvedColumnGroupedBy ),
								row2.GetValue( resolvedColumnGroupedBy ) ) )
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Wraps runs of consecutive child groups whose first rows agree on grouped columns 0 to
		/// the index into parent groups spanning the children's row ranges. The input collection is
		/// emptied from the front. It returns the input unchanged when no usable column remains,
		/// and recurses outward until the index drops below zero.
		/// </summary>
		private GroupedRecordCollection GroupGroupedRows( GroupedRecordCollection grpRows, int groupColumnIndex )
		{
			if ( groupColumnIndex < 0 )
			{
				return grpRows;
			}


			GroupedColumn gCol = null;
			ControlDataField resolvedColumnGroupedBy = null;
			ColumnGroupingSetting csetting;
			while ( ( gCol == null || resolvedColumnGroupedBy == null ) && groupColumnIndex >= 0 )
			{
				gCol = this.Band.GroupingSettings.GroupedColumns[groupColumnIndex];
				if ( gCol == null )
				{
					groupColumnIndex--;
					continue;
				}
				resolvedColumnGroupedBy = gCol.ResolveGroupColumn( this );
				csetting = this.Band.GroupingSettings.ColumnSettings[gCol.ColumnKey];
				if ( resolvedColumnGroupedBy == null || ( csetting != null && !csetting.Groupable ) )
				{
					gCol = null;
					resolvedColumnGroupedBy = null;
					groupColumnIndex--;
				}
			}

			if ( gCol == null || resolvedColumnGroupedBy == null )
			{
				return grpRows;
			}

			GroupedRecordCollection toRet = new GroupedRecordCollection( this );
			if ( ( ( IStateManager )this ).IsTrackingViewState )
			{
				( ( IStateManager )toRet ).TrackViewState();
			}
			IGroupEqualityComparer comparer = this.Band.GroupingSettings.ResolveGroupComparer( gCol.ColumnKey );

			GroupedRecord toMerge = grpRows[0];
			grpRows.RemoveAt( 0 );

			object val = this.Rows[toMerge.StartRowIndex].GetValue( resolvedColumnGroupedBy );
			GroupedRecord currentGRow = CreateGroupedRecord( resolvedColumnGroupedBy,
					val, comparer.GroupName( val ) );
			toRet.Add( currentGRow );
			currentGRow.ChildGroupRows.Add( toMerge );
			currentGRow.StartRowIndex = toMerge.StartRowIndex;

			while ( grpRows.Count > 0 )
			{
				toMerge = grpRows[0];
				grpRows.RemoveAt( 0 );
				if ( !RowsAreInSameGroup( this.Rows[currentGRow.StartRowIndex], this.Rows[toMerge.StartRowIndex], groupColumnIndex ) )
				{
					// The previous parent group ends just before the first row of the child group
					// that starts a new one.
					currentGRow.EndRowIndex = toMerge.StartRowIndex - 1;
					val = this.Rows[toMerge.StartRowIndex].GetValue( resolvedColumnGroupedBy );
					currentGRow = CreateGroupedRecord( resolvedColumnGroupedBy,
					   val, comparer.GroupName( val ) );
					toRet.Add( currentGRow );
					currentGRow.StartRowIndex = toMerge.StartRowIndex;
				}

				currentGRow.ChildGroupRows.Add( toMerge );
			}
			currentGRow.EndRowIndex = toMerge.EndRowIndex;

			return GroupGroupedRows( toRet, groupColumnIndex - 1 );
		}

		/// <summary>
		/// Copies Expanded from each old group that IndexOfSame treats as matching, then recurses
		/// into child groups when both sides have them. New groups without a match keep the state
		/// from CreateGroupedRecord.
		/// </summary>
		private void ApplyGroupRowExpansionStateChanges(GroupedRecordCollection oldGroupedRows,
				GroupedRecordCollection newGroupedRows)
		{
			for (int i = 0; i < newGroupedRows.Count; i++)
			{
				GroupedRecord newGroupRow = newGroupedRows[i];
				int thatIndex = oldGroupedRows.IndexOfSame(newGroupRow);
				if (thatIndex > -1)
				{
					newGroupRow.Expanded = oldGroupedRows[thatIndex].Expanded;
					if ( newGroupRow.HasChildGroupRows && oldGroupedRows[thatIndex].HasChildGroupRows )
					{
						ApplyGroupRowExpansionStateChanges( oldGroupedRows[thatIndex].ChildGroupRows,
								newGroupRow.ChildGroupRows );
					}
				}
			}
		}

		protected override void DataSourceReassigned()
		{
		}


		/// <summary>
		/// If this grid has no columns, the band's are cloned. Otherwise, band layout is
		/// synchronized when a header layout or internal columns exist. It then calls the base
		/// DataBind, bypassing this class's DataBindingManager path.
		/// </summary>
		internal void DataBindInternal()
		{
			if ( !HasColumns && _band != null && _band.HasColumns && _band.Columns.Count > 0 )
			{
				InitializeColumns();
			}
			else if ( HasColumns )
			{
				if ( HasHeaderLayout || HasColumnsInternal )
				{
					PreserveBandColumnProperties( this.Band.Columns );
				}
			}

			base.DataBind();
		}

		/// <summary>
		/// Removes only controls whose exact type is ContainerGrid; subclasses are kept.
		/// </summary>
		private void ClearContainerGridFromControls()
		{
			foreach ( Control ctl in this.Controls )
			{
				if ( ctl.GetType() == typeof( ContainerGrid ) )
				{
					this.Controls.Remove( ctl );
				}
			}
		}

		/// <summary>
		/// Asks the main grid for the view that matches this island's DataMember, and uses the base
		/// lookup only when that returns null.
		/// </summary>
		internal override DataSourceObjectView GetCrudDataView( bool searchChildren )
		{
			DataSourceObjectView toRet = this.MainGrid.GetDataView( this.DataMember, this, searchChildren );
			if ( toRet != null )
			{
				return toRet;
			}
			return base.GetCrudDataView( searchChildren );
		}

		private bool? _doesGridHaveRecords = null;
		/// <summary>
		/// Queries the binding manager on every read. A false-to-true change between reads sets
		/// DoesGridHaveRecordsChanged, which this getter never clears.
		/// </summary>
		internal bool DoesGridHaveRecords
		{
			get
			{
				bool hasRecords = MainGrid.DataBindingManager.RowIslandRowsCount( this ) > 0;
				if ( _doesGridHaveRecords.HasValue && !_doesGridHaveRecords.Value && hasRecords )
				{
					this.DoesGridHaveRecordsChanged = true;
				}
				this._doesGridHaveRecords = hasRecords;

				return _doesGridHaveRecords.Value;
			}
		}

		private bool _doesGridHaveRecordsChanged = false;
		[PersistenceIgnore]
		internal bool DoesGridHaveRecordsChanged
		{
			get { return _doesGridHaveRecordsChanged; }
			set { this._doesGridHaveRecordsChanged = value; }
		}


		/// <summary>
		/// An explicit non-negative total wins. On a postback with data view state, the count of
		/// rows already loaded is used; otherwise the binding manager counts the island's rows.
		/// </summary>
		[PersistenceIgnore]
		internal int TotalRowCount
		{
			get
			{
				if ( this._totalRowCount > -1 )
				{
					return this._totalRowCount;
				}
				if ( this.Page != null && this.Page.IsPostBack && EnableDataViewState )
				{
					return Rows.Count;
				}
				else
				{
					return MainGrid.DataBindingManager.RowIslandRowsCount( this );
				}
			}
			set
			{
				_totalRowCount = value;
			}
		}

		/// <summary>
		/// True only while the parent row is still one of its grid's records.
		/// </summary>
		internal bool IsValidChildGrid
		{
			get
			{
				return ( ParentRow != null && ParentRow.OwnerControl != null )
							&& ( ParentRow.OwnerControl.Records != null )
							&& ( ParentRow.OwnerControl.Records.Contains( ParentRow ) );
			}
		}
		#endregion Prepare Row Island


		#region base class overrides

		/// <summary>
		/// For Ajax callbacks on a nested band that need binding, the island binds directly when
		/// the main grid has a data source and it is not yet marked bound, and never calls the
		/// base. In other cases the base runs unless the island is marked bound or in design mode.
		/// </summary>
		protected override void EnsureDataBound()
		{
			// a postback to a child grid that eventually causes OnRowselectionChanged to be
			// invoked requires a databind.
			if ( AppSettings.IsAjaxPostBack && this.RunBot.IsCallback
				&& this.Band != this.MainGrid
				&& this.Page != null && this.Page.IsPostBack
				&& this.RequiresDataBinding )
			{
				// only do if we have a data source
				if ( this.MainGrid.GetDataSource() != null && this.ViewState["_!DataBound"] == null )
				{
					this.DataBind();
				}
				return;
			}
			else
			if ( ViewState["_!DataBound"] == null && !this.DesignMode )
			{
				base.EnsureDataBound();
			}
		}

		#endregion base class overrides

		#region IXPathDataNavigableChild Members

		#region IXPathDataNavigableChild.Parent

		/// <summary>
		/// The owner collection is the XPath parent; a detached island uses XmlRoot instead.
		/// Setting it always throws.
		/// </summary>
		IXPathDataNavigableParent IXPathDataNavigableChild.Parent
		{
			get
			{
				if ( _owner == null )
				{
					return this.XmlRoot as IXPathDataNavigableParent;
				}
				return _owner;
			}
			set
			{
				throw new NotSupportedException();
			}
		}
		#endregion IXPathDataNavigableChild.Parent

		#region IXPathDataNavigableChild.ChildIndex

		int IXPathDataNavigableChild.ChildIndex
		{
			get
			{
				if ( _owner == null )
				{
					return 0;
				}
				return _owner.IndexOf( this );
			}
		}

		#endregion IXPathDataNavigableChild.ChildIndex

		#endregion IXPathDataNavigableChild Members

		#region IXPathDataNavigableObject Members

		private XPathGrid _gridXml;
		private XPathNavigableText node;

		#region IXPathDataNavigableObject.Xml

		/// <summary>
		/// Created once. For an attached island outside callbacks and load-on-demand rendering, a
		/// text node holding this grid's rendered HTML is also built and linked to its siblings,
		/// and it is returned instead of the grid XML from then on. The HTML is captured only at
		/// creation.
		/// </summary>
		IXPathDataNavigable IXPathDataNavigableObject.Xml
		{
			get
			{
				if ( _gridXml == null )
				{
					_gridXml = new XPathGrid( this, this.XmlRoot, this.GenerateAdditionalAttributes() );
					if ( _owner != null && !this.RunBot.IsCallback && !IsRenderingForLoadOnDemand )
					{
						IXPathDataNavigableObject parent = _owner;
						IXPathDataNavigableParent parentNavigable = ( ( IXPathDataNavigableChild )this ).Parent;
						node = new XPathNavigableText( parent.Xml, this.GetRenderHTML() );
						node.Initialize( this, node.LocalName, null,
							( IXPathDataNavigableObject )parentNavigable.GetFirstChild(),
							( IXPathDataNavigableObject )parentNavigable.GetNextSibling( this ),
							( IXPathDataNavigableObject )parentNavigable.GetPrevSibling( this ),
							null );
					}
				}
				if ( node != null )
				{
					return node;
				}
				return _gridXml;
			}
		}

		#endregion IXPathDataNavigableObject.Xml

		/// <summary>
		/// Adds the grouped rows as an extra XPath child once, and only when grouped rows exist.
		/// </summary>
		protected internal override bool EnsureXPathChildren()
		{
			bool retVal = base.EnsureXPathChildren();
			if ( this._groupedRows != null && !this._addedGroupedRowsNode )
			{
				this._xmlGroupedRows = GroupedRows;
				this.XPathChildren.Add( this._xmlGroupedRows );
				this._addedGroupedRowsNode = true;
				retVal = true;
			}
			return retVal;
		}

		protected override void ResetXml()
		{
			base.ResetXml();
			this._xmlGroupedRows = null;
		}

		/// <summary>
		/// Besides the hash attribute, this hides the grid with display:none when childless-row
		/// population is on, empty islands are off and there are no rows.
		/// </summary>
		private Hashtable GenerateAdditionalAttributes()
		{
			Hashtable ht = new Hashtable();
			ht.Add( "hashNumber", RunBot.XAttributeHash );
			if ( ( ( IBand )this ).EnableChildlessRowsPopulation && !( ( IBand )this ).EnableEmptyRowIslands && TotalRowCount < 1 )
			{
				this.Style.Add( HtmlTextWriterStyle.Display, "none" );
			}
			return ht;
		}
		private bool _addedGroupedRowsNode;
		private IXPathDataNavigableChild _xmlGroupedRows;
		#endregion IXPathDataNavigableObject Members

		#region Callback Members

		protected override RendererBase CreateRenderer()
		{
			return new ContainerGridRenderer();
		}

		/// <summary>
		/// XAttributes are initialized before the bot is handed back.
		/// </summary>
		protected override RunBot CreateRunBot()
		{
			RunBot runBot = new ContainerGridBot( this );
			runBot.InitializeXAttributes();
			return runBot;
		}

		#endregion Handling callbacks

		#region ICollectionObject Members

		/// <summary>
		/// For example, a full name of "A.B.ContainerGrid" becomes "A~B~ContainerGrid".
		/// </summary>
		string ICollectionObject.GetObjectType()
		{
			return this.GetType().FullName.Replace( '.', '~' );
		}

		/// <summary>
		/// Clears the owner only when it is the collection doing the removal.
		/// </summary>
		void ICollectionObject.OnRemovedFromCollection( ObjectCollection owner )
		{
			if ( _owner == owner )
			{
				_owner = null;
			}
		}

		/// <summary>
		/// Keeps an existing owner. The main grid is taken from the parent record's grid, so at
		/// this point the owner and its parent record must be non-null.
		/// </summary>
		void ICollectionObject.OnAddedToCollection( ObjectCollection owner )
		{
			if ( _owner == null )
			{
				_owner = owner as ContainerGridCollection;
			}

			if ( _mainGrid == null )
			{
				_mainGrid = _owner.Owner.OwnerControl.MainGrid;
			}
		}

		/// <summary>
		/// Marks every view state key dirty so the whole state is saved again.
		/// </summary>
		void ICollectionObject.SetDirty()
		{
			ICollection ckeys = ViewState.Keys;
			foreach ( string key in ckeys )
			{
				ViewState.SetItemDirty( key, true );
			}
		}

		int ICollectionObject.Index
		{
			get
			{
				if ( _owner != null )
				{
					return _owner.IndexOf( this );
				}
				return -1;
			}
		}

		#endregion ICollectionObject Members

		#region IStateManager Members

		bool IStateManager.IsTrackingViewState
		{
			get { return IsTrackingViewState; }
		}

		void IStateManager.LoadViewState( object state )
		{
			LoadViewState( state );
		}

		object IStateManager.SaveViewState()
		{
			return SaveViewState();
		}

		/// <summary>
		/// Grouped rows start tracking together with the grid, but only if they already exist.
		/// </summary>
		void IStateManager.TrackViewState()
		{
			base.TrackViewState();
			if ( this._groupedRows != null )
			{
				( GroupedRows as IStateManager ).TrackViewState();
			}
		}

		#endregion IStateManager Members

		#region IPostBackDataHandler Members

		/// <summary>
		/// Incremented by each child grid once it has finished, then compared with
		/// _childGridsCount.
		/// </summary>
		internal int loadPostDataChildCounter;
		internal int raisePostDataChangedEventChildCounter;

		/// <summary>
		/// Post data is processed bottom-up. A grid with children only stores the key and
		/// collection until every child has reported. For example, with two child islands, each
		/// child, once done, increments this counter and calls back in with the stored values, and
		/// on the second call (counter 2 equals count 2) this grid processes and reports to its own
		/// parent. A leaf grid (count 0) processes at once. It always returns true.
		/// </summary>
		public bool LoadPostData( string postDataKey, System.Collections.Specialized.NameValueCollection postCollection )
		{
			if ( this.loadPostDataChildCounter == this._childGridsCount )
			{
				RunBot.HandleLoadPostData( postDataKey, postCollection );
				if ( this.Parent.GetType() == typeof( ContainerGrid ) )
				{
					ContainerGrid cGrid = ( ContainerGrid )this.Parent;
					cGrid.loadPostDataChildCounter++;
					cGrid.LoadPostData( cGrid.postDataKeyInternal, cGrid.postCollectionInternal );
				}
				else if ( typeof( WebHierarchicalDataGrid ).IsAssignableFrom( this.Parent.GetType() ) )
				{
					WebHierarchicalDataGrid cGrid = ( WebHierarchicalDataGrid )this.Parent;
					cGrid.loadPostDataChildCounter++;
					cGrid.LoadPostData( cGrid.postDataKeyInternal, cGrid.postCollectionInternal );
				}
			}
			else
			{
				this.postDataKeyInternal = postDataKey;
				this.postCollectionInternal = postCollection;
			}

			return true;
		}
		internal string postDataKeyInternal;
		internal NameValueCollection postCollectionInternal;

		internal bool _needToRaiseGrowRowInit = false;

		private bool _isPostDataChangedProccessed;
		internal bool IsPostDataChangedProccessed
		{
			get { return _isPostDataChangedProccessed; }
		}

		/// <summary>
		/// Follows the same counting scheme as LoadPostData, and marks post data as processed so
		/// grouping and population can proceed.
		/// </summary>
		public void RaisePostDataChangedEvent()
		{
			if ( this.raisePostDataChangedEventChildCounter == this._childGridsCount )
			{
				RunBot.HandleRaisePostDataChangedEvent();
				_isPostDataChangedProccessed = true;

				if ( this.Parent.GetType() == typeof( ContainerGrid ) )
				{
					ContainerGrid cGrid = ( ContainerGrid )this.Parent;
					cGrid.raisePostDataChangedEventChildCounter++;
					cGrid.RaisePostDataChangedEvent();
				}
				else if ( typeof( WebHierarchicalDataGrid ).IsAssignableFrom( this.Parent.GetType() ) )
				{
					WebHierarchicalDataGrid cGrid = ( WebHierarchicalDataGrid )this.Parent;
					cGrid.raisePostDataChangedEventChildCounter++;
					( ( IPostBackDataHandler )cGrid ).RaisePostDataChangedEvent();
				}

				// Empty means Ajax off with TotalRowCount below 1, or Ajax on with the saved row
				// count below 1. Removal also requires the band to allow neither empty islands nor
				// childless population. Editor providers are cleared before the island leaves its
				// parent's controls and row islands.
				if ( IsValidChildGrid )
				{
					// remove the child grid when it has no records
					if ( !( MainGrid.EnableAjax || TotalRowCount >= 1 )
						|| ( MainGrid.EnableAjax && rowCount != null && rowCount < 1 ) )
					{
						if ( this.Band != null && !this.Band.EnableEmptyRowIslands && !this.Band.EnableChildlessRowsPopulation
							&& this.ParentRow.HasRowIslands )
						{
							if ( this.HasEditorProviders )
							{
								this.EditorProviders.Clear();
							}
							this.ParentRow.OwnerControl.Controls.Remove( this );
							this.ParentRow.RowIslands.Remove( this );
						}
					}
				}
			}
		}

		private bool _forceEmptyRowIslandDisplay;
		internal bool ForceEmptyRowIslandDisplay
		{
			get { return _forceEmptyRowIslandDisplay; }
			set { _forceEmptyRowIslandDisplay = value; }
		}

		/// <summary>
		/// Reads the internal empty-island flag from a Band, or otherwise from the main grid type.
		/// Forced display counts only when there are rows.
		/// </summary>
		private bool GetBandEnableEmptyRowIslands()
		{
			if ( this.Band is Band )
			{
				return ( ( Band )this.Band ).EnableEmptyRowIslandsInternal || ( ForceEmptyRowIslandDisplay && TotalRowCount > 0 );
			}
			return ( ( WebHierarchicalDataGrid )this.Band ).EnableEmptyRowIslandsInternal || ( ForceEmptyRowIslandDisplay && TotalRowCount > 0 );
		}

		/// <summary>
		/// Identity of the row requested by a load-on-demand callback, set in CallbackCreated.
		/// EnsureChildControls resolves it to _expandingRow.
		/// </summary>
		internal IDPair _expandingRowID;
		internal ContainerGridRecord _expandingRow;

		#endregion

		#region Enumerating

		/// <summary>
		/// Applies to nested bands and self-referencing grids, and needs ParentRow. Registration
		/// happens when the parent grid is not expanding a specific row, or when this island
		/// belongs to the expanding row. Only the first script descriptor is added, keyed by the
		/// row key, "_" and this island's index. An expanded parent row's index is recorded once.
		/// </summary>
		protected internal void RegisterRowIslandScriptDescriptors()
		{
			if ( this.Band != MainGrid || this.Band.IsSelfReference )
			{
				if ( ParentRow.OwnerControl._expandingRow == null || ParentRow.OwnerControl._expandingRow == ParentRow )
				{
					List<DescriptorObject> childDescriptors = ParentRow.OwnerControl.ChildDescriptors;
					foreach ( ScriptBehaviorDescriptor sbd in this.GetScriptDescriptors() )
					{
						childDescriptors.Add( new DescriptorObject( this.DescriptorKeyForRow( ParentRow ) + "_" + ParentRow.RowIslands.IndexOf( this ), sbd.Type, sbd.ID, sbd.Name, ( ( ContainerGridBot )this.RunBot ).GetClientStatePropsString() ) );
						if ( ParentRow.Expanded && !ParentRow.OwnerControl.VisibleChildGridRowIndecies.Contains( ParentRow.Index ) )
						{
							ParentRow.OwnerControl.VisibleChildGridRowIndecies.Add( ParentRow.Index );
						}
						break;
					}
				}
			}
		}

		/// <summary>
		/// Each data key value is JSON-serialized and comma-joined, with DateTime values converted
		/// to the client string form first. Without a data key the row index is used. For example,
		/// keys {5,"a"} give 5,"a", and a keyless row at index 3 gives "3".
		/// </summary>
		private string DescriptorKeyForRow( ContainerGridRecord row )
		{
			string keys = "";
			if ( row.DataKey != null && row.DataKey.Length > 0 )
			{
				JavaScriptSerializer ser = new JavaScriptSerializer();
				foreach ( object value in row.DataKey )
				{
					if ( keys.Length > 0 )
					{
						keys += ",";
					}
					if ( value != null && value is DateTime )
					{
						keys += ser.Serialize( ConvertServerDateToClientString( ( DateTime )value ) );
					}
					else
					{
						keys += ser.Serialize( value );
					}
				}
			}
			else
			{
				keys += row.Index;
			}
			return keys;
		}

		/// <summary>
		/// Post-order: each child island registers its own children before itself, so deeper
		/// descriptors are added first.
		/// </summary>
		internal void RegisterScriptDescriptorsForChildGrids()
		{
			foreach ( Control c in this.Controls )
			{
				if ( c != null && c.GetType() == typeof( ContainerGrid ) && ( c as ContainerGrid ).ParentRow != null )
				{
					( c as ContainerGrid ).RegisterScriptDescriptorsForChildGrids();
					( c as ContainerGrid ).RegisterRowIslandScriptDescriptors();
				}
			}
		}

		#endregion Enumerating

		#region render during callback LOD handling members

		private bool _isRenderingForLOD = false;
		private bool _lodCanceled = false;
		private bool _insideEnsureChildControls;

		internal bool IsRenderingForLoadOnDemand
		{
			get
			{
				return _isRenderingForLOD;
			}
			set
			{
				_isRenderingForLOD = value;
			}
		}


		/// <summary>
		/// True while the parent grid holds an expanding row ID from a load-on-demand callback.
		/// </summary>
		internal bool IsLoadingOnDemand
		{
			get
			{
				if ( ParentRow == null )
				{
					return false;
				}

				// if the row has not expanded yet, it is being populated to expand
				return ( null != ParentRow.OwnerControl._expandingRowID );
			}
		}

		internal bool IsParentRowPopulating
		{
			get
			{
				if ( ParentRow == null )
				{
					return false;
				}

				return ParentRow.OwnerControl._populatingRecord;
			}
		}

		internal bool IsParentProcessingPopulatingLogic
		{
			get
			{
				if ( ParentRow == null )
				{
					return false;
				}

				return ParentRow.OwnerControl._inPopulatingLogic;
			}
		}

		/// <summary>
		/// The top-level island uses the main grid bot's setting; nested islands use the base rule.
		/// </summary>
		protected override bool TreatEditorProvidersAsCallBack
		{
			get
			{
				if ( null != this.MainGrid && this.Band == this.MainGrid &&
					( this.MainGrid.RunBot as HierarchicalGridBot ).TreatEditorProvidersAsCallBack )
				{
					return true;
				}

				return base.TreatEditorProvidersAsCallBack;
			}
		}

		/// <summary>
		/// Descriptors are registered before rendering. For a load-on-demand expansion, the return
		/// list holds, in order: the island start HTML, end HTML, each island's HTML, the client
		/// object script for ChildDescriptors, and the style block.
		/// </summary>
		protected override void CallbackRender( CallbackObject callbackObject )
		{
			RegisterScriptDescriptorsForChildGrids();

			// a child island does not have the ChildDescriptors correct until
			// rendering finishes, as a parent row sets up the child row island descriptors.
			base.CallbackRender( callbackObject );

			if ( this._expandingRow != null )
			{
				if ( !this._expandingRow.HasRowIslands || this._expandingRow.RowIslands.Count == 0 )
				{
					// no rows passed filters, so cancel the processing on the client.
					callbackObject.ReturnList.Add( "canceled" );
					return;
				}

				callbackObject.ReturnList.Add( this._expandingRow.GetRowIslandStartHTML() );
				callbackObject.ReturnList.Add( this._expandingRow.GetRowIslandEndHTML() );

				for ( int i = 0; i < this._expandingRow.RowIslands.Count; i++ )
				{
					ContainerGrid rowIsland = this._expandingRow.RowIslands[i];
					// Hidden CSS classes are generated before each island's HTML is captured.
					rowIsland.GenerateHiddenCssClasses();

					// the renderer will check this flag and decide to add a tr or not.
					rowIsland.IsRenderingForLoadOnDemand = true;
					string html = rowIsland.GetRenderHTML();
					callbackObject.ReturnList.Add( html );
				}

				StringBuilder sb = new StringBuilder();
				( this.RunBot as ContainerGridBot ).WriteClientObjectsInternal( sb, ChildDescriptors );
				callbackObject.ReturnList.Add( sb.ToString() );

				callbackObject.ReturnList.Add( AppSettings.AppStylingManager.CssRegistry.GetStyleBlock( this.Page, false ) );
			}
		}

		#region callbackCreated

		/// <summary>
		/// Only callbacks whose type is "loadOnDemand" are handled. They parse the parent row
		/// identity from the context.
		/// </summary>
		protected override void CallbackCreated( CallbackObject callbackObject )
		{
			base.CallbackCreated( callbackObject );

			string type = null;
			if ( callbackObject.Context.ContainsKey( "type" ) )
			{
				type = callbackObject.Context["type"] as string;
			}

			if ( type == "loadOnDemand" )
			{
				this._expandingRowID = new IDPair( callbackObject.Context["parent"] as Dictionary<string, object> );

				// date keys come from the client as strings; convert them back to dates.
				if ( this.HasDateDataKey && _expandingRowID.Key != null )
				{
					// Converts the key positions recorded in _dateIndeces as "i," back to
					// DateTime.
					for ( int i = 0; i < _expandingRowID.Key.Length; i++ )
					{
						object value = _expandingRowID.Key[i];
						if ( _dateIndeces.Contains( string.Concat( i, "," ) ) )
						{
							_expandingRowID.Key[i] = this.ConvertClientStringToServerDate( ( string )value );
						}
					}
				}

				return;
			}
		}

		#endregion callbackCreated

		#region EnsureChildControls

		// this should occur to ensure the object model is current.
		protected override void EnsureChildControls()
		{
			// Re-entry guard; every exit path below clears the flag again. When an expanding row
			// is known and has no islands, it is populated once loading and post data are done,
			// unless a previous attempt failed. Otherwise, the first pass after post data
			// populates the parent rows of all manual load-on-demand child islands.
			if ( _insideEnsureChildControls )
			{
				return;
			}

			_insideEnsureChildControls = true;

			// Make sure the base class ensures children first so we have records.
			base.EnsureChildControls();

			if ( _expandingRowID != null && _expandingRow == null )
			{
				if ( !HasDataSource )
				{
					_insideEnsureChildControls = false;
					return;
				}

				// Resolves the expanding row only when the main grid has a data source.
				_expandingRow = Rows.FromIDPair( _expandingRowID );
	
			}
			if ( _expandingRow != null && _expandingRow.RowIslands.Count == 0 && !IsParentProcessingPopulatingLogic )
			{
				if ( _lodCanceled )
				{
					_insideEnsureChildControls = false;
					return;
				}

				base.EnsureChildControls();
				//if we already did the populate record, dont do it agian
				this._populated = true;
				if ( _isLoaded && _isPostDataChangedProccessed )
				{
					// A false result marks load-on-demand as canceled, which stops further
					// attempts in later calls.
					if ( !PopulateRecord( _expandingRow, true ) )
					{
						_lodCanceled = true;
					}
				}

				_insideEnsureChildControls = false;
				return;
			}

			if ( !_populated && !IsDataBinding && !IsParentProcessingPopulatingLogic && _isLoaded && _isPostDataChangedProccessed )
			{
				_populated = true;
				int ccount = this.Controls.Count;
				for ( int cidx = 0; cidx < ccount; cidx++ )
				{
					Control c = this.Controls[cidx];
					if ( c is ContainerGrid && ( ( ContainerGrid )c ).IsManualLoadOnDemand )
					{
						this.PopulateRecord( ( ( ContainerGrid )c ).ParentRow, true );
					}
				}
			}

			_insideEnsureChildControls = false;
		}

		#endregion EnsureChildControls

		private bool _populated;

		internal bool _populatingRecord;
		internal bool _inPopulatingLogic;

		/// <summary>
		/// creates any columns, rows, in the record item (if needed)
		/// and raises the records populating and populated events
		/// </summary>
		/// <param name="row"></param>
		/// <param name="fireEvents"></param>
		protected internal bool PopulateRecord( ContainerGridRecord row, bool fireEvents )
		{
			// While _inPopulatingLogic is set, child islands report that their parent is
			// populating. A true result from the populating event skips binding, and the return
			// value then shows only whether a handler changed the island count.
			ContainerRowCancelEventArgs eventArgs = null;
			if ( fireEvents )
			{
				eventArgs = new ContainerRowCancelEventArgs( row );
			}

			int rowIslandCount = row.RowIslands.Count;
			_inPopulatingLogic = true;
			if ( fireEvents && MainGrid.OnEventRowIslandsPopulating( eventArgs ) )
			{
				_inPopulatingLogic = false;
				return rowIslandCount != row.RowIslands.Count;
			}

			_populatingRecord = true;
			// _populatingRecord is set only while the children are being bound.
			MainGrid.DataBindingManager.BindRowChildren( row );

			_populatingRecord = false;

			// During Ajax postbacks, pending column resizes are applied to new islands whose band
			// address matches. Every listed column gets the new pixel width; for example, newSize
			// 120 with ResizedColumns ["A","B"] sets both to 120px. Names that do not resolve to a
			// column are skipped.
			if ( AppSettings.IsAjaxPostBack && ( ( ContainerGridBot )this.RunBot )._resizingInfos != null )
			{
				object[] resizingInfos = ( ( ContainerGridBot )RunBot )._resizingInfos;
				for ( int i = 0; i < row.RowIslands.Count; i++ )
				{
					ContainerGrid childGrid = row.RowIslands[i];
					foreach ( object resizingInfo in resizingInfos )
					{
						Dictionary<string, object> info = resizingInfo as Dictionary<string, object>;
						if ( childGrid.Band.BandIndexAddress == ( info["bandAdr"] as string ) )
						{
							Dictionary<string, object> innerInfo = info["resizeInfo"] as Dictionary<string, object>;
							GridField sourceColumn = childGrid.Columns[( string )innerInfo["SourceColumn"]];
							int newSize = ( int )info["newSize"];
							Unit newWidth = Unit.Pixel( newSize );
							object[] widthArray = ( object[] )innerInfo["ResizedColumns"];
							GridField[] newWidthArray = new GridField[widthArray.Length];
							for ( int j = 0; j < widthArray.Length; j++ )
							{
								newWidthArray[j] = childGrid.Columns[( string )widthArray[j]];
							}
							for ( int j = 0; j < newWidthArray.Length; j++ )
							{
								if ( newWidthArray[j] != null )
								{
									newWidthArray[j].Width = newWidth;
								}
							}
						}
					}
				}
			}

			if ( fireEvents )
			{
				ContainerRowEventArgs eventArgs1 = new ContainerRowEventArgs( row );
				MainGrid.OnEventRowIslandsPopulated( eventArgs1 );
			}
			_inPopulatingLogic = false;
			// Apart from the early return above, populating counts as successful.
			return true;
		}

		#endregion render during callback LOD handling

		#region client events creation support

		protected override ClientEventsBase CreateClientEvents()
		{
			return new ContainerGridClientEvents( this, IsTrackingViewState );
		}

		/// <summary>
		/// The top-level island creates a temporary client events object before the main grid is
		/// initialized, or moves it to RunBot afterward, and falls back to GetClientEventsObject.
		/// Nested islands return the main grid's client events.
		/// </summary>
		[LocalizedCategory( "LC_Behavior" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		[TypeConverter( typeof( ExpandableObjectConverter ) )]
		[PersistenceMode( PersistenceMode.InnerProperty )]
		[LocalizedDescription( "LD_P_ClientEvents" )]
		public new ContainerGridClientEvents ClientEvents
		{
			get
			{
				// we will leave the hashes assigned to the main grid at runtime
				if ( this.Band == this.MainGrid )
				{
					ClientEventsBase ce = this._clientEventsTemporary;
					if ( ce == null && !this.DesignMode && !MainGrid._initialized )
					{
						ce = _clientEventsTemporary = CreateClientEvents();
					}
					else
					{
						this.CopyClientEventsToRunBot();
					}
					if ( null == ce )
					{
						ce = GetClientEventsObject();
					}
					return ( ContainerGridClientEvents )ce;
				}
				return this.MainGrid.ClientEvents;
			}
		}

		/// <summary>
		/// Does nothing until the main grid is initialized. It then hands the temporary object to
		/// RunBot once and clears it.
		/// </summary>
		internal void CopyClientEventsToRunBot()
		{
			if ( null == this._clientEventsTemporary || !MainGrid._initialized )
			{
				return;
			}
			this.RunBot.ClientEvents = this._clientEventsTemporary;
			this._clientEventsTemporary = null;
		}


		#endregion client events creation support

		#region internal sets

		internal void SetID( string ID )
		{
			base.ID = ID;
		}

		#endregion internal sets

		#region CellIndexOffIncrement

		/// <summary>
		/// 1 when the field XML attributes mark child bands as true, otherwise 0.
		/// </summary>
		internal int CellIndexOffIncrement
		{
			get
			{
				if ( Fields != null && Fields.XmlAttributes.ContainsKey( "hasChildBands" )
							&& bool.Parse( Fields.XmlAttributes["hasChildBands"].ToString() ) )
					return 1;
				else
					return 0;
			}
		}

		#endregion CellIndexOffIncrement

		#region Group By Bands

		private int _groupByExpansionTDWith;
		internal int GroupByExpansionTDWith
		{
			get { return _groupByExpansionTDWith; }
			set { _groupByExpansionTDWith = value; }
		}

		#endregion Group By Bands

		/// <summary>
		/// Does nothing without a data view. Unless a header layout exists, band column properties
		/// are synchronized before the base rebuilds fields.
		/// </summary>
		protected override void ReinitFields()
		{
			if ( this.GetDataView() == null )
				return;
			if ( !HasHeaderLayout && this.Band != null )
			{
				PreserveBandColumnProperties( this.Band.Columns );
			}
			base.ReinitFields();
		}

		/// <summary>
		/// For each band column, finds this grid's field with the same key and copies the band's
		/// visible index, requesting a records clear when it changes. Hidden state is copied only
		/// for levels above zero, along with templates and, for non-group fields, width. Group
		/// fields recurse into their child columns.
		/// </summary>
		private void PreserveBandColumnProperties( GridFieldCollection columns )
		{
			for ( int i = 0; i < columns.Count; i++ )
			{
				GridField field = columns[i] as GridField;
				ControlDataField parentField = FindInternalColumn( field.Key );

				if ( parentField != null )
				{
					if ( parentField.VisibleIndex != field.VisibleIndex )
					{
						parentField.VisibleIndex = field.VisibleIndex;

						if ( !this.RequireRecordsClear )
						{
							this.RequireRecordsClear = true;
						}
					}

					if ( parentField.HiddenInternal != field.HiddenInternal )
					{
						if ( Level > 0 )
						{
							parentField.HiddenInternal = field.HiddenInternal;
						}
					}

					// copy templates from band to child grid column
					// in run time load on demand
					if ( field is TemplateDataField )
					{
						( field as TemplateDataField ).CopyTemplatesTo( parentField as TemplateDataField );
					}
				}

				if ( !( parentField is GroupField ) )
				{
					if ( parentField != null )
					{
						( ( GridField )parentField ).Width = field.Width;
					}
				}
				else
				{
					PreserveBandColumnProperties( ( ( GroupField )field ).Columns );
				}
			}
		}
	}
}
