/*
 * Implements the sort behavior of a data grid: it keeps an ordered list of sorted columns, turns
 * that list into a comma-separated sort expression for the data source, parses such expressions
 * back, and marks header captions with ascending or descending images. Client "Sort" and "Clear"
 * actions rebuild the list and request a rebind. Client state and view state both carry the list
 * so it survives postbacks. When cell merging is on, the data-bound and grouping walk handlers
 * group consecutive equal values in mergeable sorted columns into Top/Middle/Bottom runs. The
 * cell-attribute handler later turns those marks into CSS classes. Grid events are attached in
 * OnLoad and detached in OnUnload.
 */
using System;
using System.Collections;
using System.Text;

using System.Web;

using System.Web.UI;

using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.ComponentModel;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.AppStyling;
using Infragistics.Web.UI.Framework.Data;
using System.Drawing.Design;
using System.Collections.Generic;
using System.Web.UI.Design;
namespace Infragistics.Web.UI.GridControls
{
	[LocalizedDescription("BHVRD_Sorting")]
	[Infragistics.Web.UI.Framework.LocalizedDisplayName("BHVR_Sorting")]
	public class Sorting : GridBehavior, ISorting, IBehaviorInterface, IColumnSettings, IInheritableBehavior, IHierarchicalBehavior	
	{
		#region Private Members
		/// <summary>
		/// Keys for the persisted property values read and written through GetValue/SetValue by the
		/// public properties below.
		/// </summary>
		private const string ASCENDING_IMAGE_URL_PROP = "GS0";
		private const string DESCENDING_IMAGE_URL_PROP = "GS1";

		private const string SORTINGMODE_PROP = "GS2";
		private const string ENABLE_AJAX_SORTING = "GS3";
		private	const string ASCENDING_IMAGE_ALT_PROP = "GS4";
		private	const string DESCENDING_IMAGE_ALT_PROP = "GS5";

		private	const string ENABLE_INHERITANCE = "GS6";
		private const string CELLMERGING_PROP = "GS7";

		/// <summary>
		/// Slot that holds the sorted-column array exchanged with the client; PROP_COUNT reserves
		/// two slots, and this one is the second.
		/// </summary>
		private const int SORTED_COLUMNS_INDEX = 1;
		private const int PROP_COUNT = 2;

		/// <summary>
		/// Indexes into _roleInfos passed to ResolveCssClass: 0 is MergedCell, 2 is MergedCellTop
		/// and 4 is MergedCellBottom, the only entries OnLoad rewrites.
		/// </summary>
		private const int MERGED_CELL_ROLE = 0;
		private const int MERGED_CELL_TOP_ROLE = 2;
		private const int MERGED_CELL_BOTTOM_ROLE = 4;

		internal const string AscendingImageUrlDefault = "igg_sortAsc.gif";
		internal const string DescendingImageUrlDefault = "igg_sortDesc.gif";
		internal const string AscendingImageAltDefault = "Ascending";
		internal const string DescendingImageAltDefault = "Descending";

		/// <summary>
		/// {0} takes extra attributes, {1} the image URL, {2} extra inline style, and {3} is
		/// written into both alt and title.
		/// </summary>
		internal const string ImageElementFormat = "<img {0} src=\"{1}\" style=\"margin-left:5px;{2}\" alt=\"{3}\" title=\"{3}\" />";
		
		internal const string BehaviorName	= "Sorting";

		/// <summary>
		/// Sort text last added to the owning data source by a container grid; DataBinding and
		/// DataSourceSortReset cut it out of OwnerDataSource.Sort before the current expression is
		/// added again.
		/// </summary>
		private string _oldSortExpression = "";

		/// <summary>
		/// Set by OnColumnSorted and sent to the client with the key of the last sorted column.
		/// </summary>
		private bool _isColumnSorted;
		private string _lastSortedColumnKey;
		/// <summary>
		/// Set once a grouping walk has marked merged cells, so BehaviorEvents_DataBound does not
		/// mark them a second time; cleared when the band's grouped columns drop to zero.
		/// </summary>
		private bool _alreadyMerged;
		/// <summary>
		/// Computed in BehaviorEvents_DataBound and sent to the client; true only when some sorted
		/// column allows merging and is not a check box field.
		/// </summary>
		private bool _needsMerging;
		private GridBehaviorEvents.RenderingContentHandler _gridPreRender;
		private GridBehaviorEvents.DataBindingHandler _dataBinding;
		private GridBehaviorEvents.DataBoundHandler _dataBound;
		private GridBehaviorEvents.DataSourceSortResetHandler _dataSourceSortReset;
		private GridHierarchicalBehaviorEvents.GroupedColumnAddedHandler _groupedColumnAdded;
		private GridBehaviorEvents.ResetToDefaultHandler _resetToDefault;
		private GridBehaviorEvents.DataSourceAssigningHandler _dataSourceAssigningHandler;
		private	GridBehaviorEvents.RowUpdatedHandler _rowUpdatedHandler;
		private GridBehaviorEvents.GeneratingCellAttributesHandler _generatingCellAttributesHandler;
		private GridBehaviorEvents.GroupingWalkRowHandler _groupingWalkRowHandler;
		private GridBehaviorEvents.ContainerGridRecordExpandedChangedHandler _containerGridRecordExpandedChangedHandler;
		private GridHierarchicalBehaviorEvents.GroupedColumnsChangingHandler _groupedColumnsChanging;
		/// <summary>
		/// Set by the ResetToDefault event; while true, client sorted-column state is not applied
		/// on load. Nothing in this class clears it.
		/// </summary>
		private bool _skipLoadStates = false;
		/// <summary>
		/// Set when a row update happens on an adapter that requires a sortable collection; the
		/// next Sort action then invalidates the data source before rebinding.
		/// </summary>
		private bool _rowUpdatedNeedInvalidate = false;

		/// <summary>
		/// Cached data view of the grid; see the DataView property.
		/// </summary>
		private DataSourceObjectView _dataView = null;
		SortedColumnInfoCollection _sortedColumns = null;
		/// <summary>
		/// _oldSortExpressionSet and _oldSortExpressionUsed gate the OldSortExpression setter: a
		/// new value is accepted only before the first one or after DataBinding has consumed the
		/// previous one.
		/// </summary>
		private bool _oldSortExpressionSet = false;
		private bool _oldSortExpressionUsed = false;
		/// <summary>
		/// Becomes true after LoadClientPropsTransactionList runs, including when the load was
		/// skipped.
		/// </summary>
		private bool _clientStateLoaded = false;

		private ColumnSettingCollection _columnSettings;
		
		/// <summary>
		/// Seven CSS roles for merged cells; GetRoleCount returns 7 to match. The selectors use the
		/// child combinator until OnLoad rewrites entries 0, 2 and 4.
		/// </summary>
		RoleInfo[] _roleInfos = new RoleInfo[] {
			new RoleInfo("MergedCell", -1, string.Format("TBODY>TR>TD.{0}MergedCell",
				"igg_" + StyleInfoCatalog.SelectorStyleSetNamePlaceHolder)),
			new RoleInfo("MergedCellAlt", -1, string.Format("TBODY>TR>TD.{0}MergedCellAlt",
				"igg_" + StyleInfoCatalog.SelectorStyleSetNamePlaceHolder)),
			new RoleInfo("MergedCellTop", -1, string.Format("TBODY>TR>TD.{0}MergedCellTop",
				"igg_" + StyleInfoCatalog.SelectorStyleSetNamePlaceHolder)),
			new RoleInfo("MergedCellAltTop", -1, string.Format("TBODY>TR>TD.{0}MergedCellAltTop",
				"igg_" + StyleInfoCatalog.SelectorStyleSetNamePlaceHolder)),
			new RoleInfo("MergedCellBottom", -1, string.Format("TBODY>TR>TD.{0}MergedCellBottom",
				"igg_" + StyleInfoCatalog.SelectorStyleSetNamePlaceHolder)),
			new RoleInfo("MergedCellAltBottom", -1, string.Format("TBODY>TR>TD.{0}MergedCellAltBottom",
				"igg_" + StyleInfoCatalog.SelectorStyleSetNamePlaceHolder)),
			new RoleInfo("MergedCellVisible", -1, string.Format("TBODY>TR>TD.{0}MergedCellVisible",
				"igg_" + StyleInfoCatalog.SelectorStyleSetNamePlaceHolder))
		};
		#endregion

		#region Constructor
		public Sorting() : base()
        {
        }
		#endregion

		#region Properties
		#region Public
		/// <summary>
		/// Two persisted slots; index 1 holds the sorted columns.
		/// </summary>
		protected override int PropCount
		{
			get { return PROP_COUNT; }
		}

		/// <summary>
		/// Sorting needs the grid to bind so the sort expression can be applied to the data source.
		/// </summary>
		protected override bool RequiresDataBinding
		{
			get { return true; }
		}
		#endregion
		#endregion
		
		#region Overrides
		/// <summary>
		/// Each handler field is checked for null so repeated loads do not attach the same handler
		/// twice; OnUnload clears the fields so the next load attaches again.
		/// </summary>
		protected override void OnLoad()
		{
			if (_gridPreRender == null)
			{
				_gridPreRender = new GridBehaviorEvents.RenderingContentHandler(BehaviorEvents_PreRender);
				Grid.BehaviorEvents.RenderingContent += _gridPreRender;
			}

			if (_dataBinding == null)
			{
				_dataBinding = new GridBehaviorEvents.DataBindingHandler(DataBinding);
				Grid.BehaviorEvents.DataBinding += _dataBinding;
			}

			if (_dataBound == null)
			{
				_dataBound = new GridBehaviorEvents.DataBoundHandler(BehaviorEvents_DataBound);
				Grid.BehaviorEvents.DataBound += _dataBound;
			}

			if (_resetToDefault == null)
			{
				_resetToDefault = new GridBehaviorEvents.ResetToDefaultHandler(BehaviorEvents_ResetToDefault);
				Grid.BehaviorEvents.ResetToDefault += _resetToDefault;
			}

			if (_dataSourceAssigningHandler == null)
			{
				_dataSourceAssigningHandler = new GridBehaviorEvents.DataSourceAssigningHandler(BehaviorEvents_DataSourceAssigning);
				Grid.BehaviorEvents.DataSourceAssigning += _dataSourceAssigningHandler;
			}

			// Grouping, expand and sort-reset events exist only for container grids;
			// grouped-column events are taken from the main grid so every band's sorting sees
			// them.
			if (Grid is ContainerGrid)
			{
				if (_groupedColumnAdded == null)
				{
					_groupedColumnAdded = BehaviorEvents_GroupedColumnAdded;
					((ContainerGrid)Grid).MainGrid.BehaviorEvents.GroupedColumnAdded += _groupedColumnAdded;
				}
				if (_dataSourceSortReset == null)
				{
					_dataSourceSortReset = new GridBehaviorEvents.DataSourceSortResetHandler(BehaviorEvents_DataSourceSortReset);
					Grid.BehaviorEvents.DataSourceSortReset += _dataSourceSortReset;
				}
				if (_groupingWalkRowHandler == null)
				{
					_groupingWalkRowHandler = new GridBehaviorEvents.GroupingWalkRowHandler(BehaviorEvents_GroupingWalkRow);
					((ContainerGrid)Grid).BehaviorEvents.GroupingWalkRow += _groupingWalkRowHandler;
				}
				if (_containerGridRecordExpandedChangedHandler == null)
				{
					_containerGridRecordExpandedChangedHandler = new GridBehaviorEvents.ContainerGridRecordExpandedChangedHandler(BehaviorEvents_ContainerGridRecordExpandedChanged);
					((ContainerGrid)Grid).BehaviorEvents.ContainerGridRecordExpandedChanged += _containerGridRecordExpandedChangedHandler;
				}
				if (_groupedColumnsChanging == null)
				{
					_groupedColumnsChanging = BehaviorEvents_GroupedColumnsChanging;
					((ContainerGrid)Grid).MainGrid.BehaviorEvents.GroupedColumnsChanging += _groupedColumnsChanging;
				}
			}

			if (_rowUpdatedHandler == null)
			{
				_rowUpdatedHandler = new GridBehaviorEvents.RowUpdatedHandler(BehaviorEvents_RowUpdatedHandler);
				Grid.BehaviorEvents.RowUpdated += _rowUpdatedHandler;
			}
			if (_generatingCellAttributesHandler == null)
			{
				_generatingCellAttributesHandler = new GridBehaviorEvents.GeneratingCellAttributesHandler(BehaviorEvents_GeneratingCellAttributesHandler);
				Grid.BehaviorEvents.GeneratingCellAttributes += _generatingCellAttributesHandler;
			}

			// "Merged[Alt]Cell[Top|Bottom]"
			string ieSelect = Grid.RunBot.UserAgent.IsIE6 ? "IE6" : string.Empty;
			// When the user agent reports IsIE6, the role names get an "IE6" suffix and the
			// selectors use a descendant space instead of ">"; otherwise entry 0 becomes
			// "TBODY>TR>TD.igg_<placeholder>MergedCell".
			string sibSelect = Grid.RunBot.UserAgent.IsIE6 ? " " : ">";

			// Content cells
			string fmt = "TBODY{2}TR{2}TD.{0}MergedCell{1}";
			_roleInfos[0].RoleName += ieSelect;
			_roleInfos[0].Selector = string.Format(fmt,
				"igg_" + StyleInfoCatalog.SelectorStyleSetNamePlaceHolder, ieSelect, sibSelect);

			// Content top row
			fmt = "TBODY{2}TR{2}TD.{0}MergedCellTop{1}";
			_roleInfos[2].RoleName += ieSelect;
			_roleInfos[2].Selector = string.Format(fmt,
				"igg_" + StyleInfoCatalog.SelectorStyleSetNamePlaceHolder, ieSelect, sibSelect);

			// Content bottom row
			fmt = "TBODY{2}TR{2}TD.{0}MergedCellBottom{1}";
			_roleInfos[4].RoleName += ieSelect;
			_roleInfos[4].Selector = string.Format(fmt,
				"igg_" + StyleInfoCatalog.SelectorStyleSetNamePlaceHolder, ieSelect, sibSelect);
		}
		
		/// <summary>
		/// Marks that the grid was reset, so LoadClientPropsTransactionList ignores the sorted
		/// columns posted by the client.
		/// </summary>
		private void BehaviorEvents_ResetToDefault(object sender, EventArgs e)
		{
			_skipLoadStates = true;
		}
		
		/// <summary>
		/// Only container grids strip the old text, since they share the owning data source's Sort
		/// with other bands. Example: Sort "[Region],[Price] DESC" with old "[Price] DESC" becomes
		/// "[Region]," and then "[Region]" after the trailing comma is removed.
		/// </summary>
		private void BehaviorEvents_DataSourceSortReset(object sender, EventArgs e)
		{
			if (sender is ContainerGrid && !string.IsNullOrEmpty(_oldSortExpression))
			{
				if ((DataView.OwnerDataSource.Sort != _oldSortExpression))
				{
					DataView.OwnerDataSource.Sort = DataView.OwnerDataSource.Sort.Replace(_oldSortExpression, "");
					if (DataView.OwnerDataSource.Sort.EndsWith(","))
						DataView.OwnerDataSource.Sort = DataView.OwnerDataSource.Sort.Remove(DataView.OwnerDataSource.Sort.Length  - 1);
				}
			}
			// The remembered expression is dropped in every case, so the next OldSortExpression
			// assignment is accepted.
			_oldSortExpression = ""; 
			_oldSortExpressionSet = false;
			_oldSortExpressionUsed = false;
		}

		/// <summary>
		/// A column moved into grouping is sorted by the grouping settings, so it leaves this list;
		/// only changes on this grid's own band count.
		/// </summary>
		private void BehaviorEvents_GroupedColumnAdded(object sender, GridHierarchicalBehaviorEvents.GroupedColumnAddedEventArgs e)
		{
			// when a sorted column is grouped, take it out of the collection
			if (((ContainerGrid)Grid).Band == e.GroupedColumn.Band && SortedColumns.Contains(e.GroupedColumn.ColumnKey))
				SortedColumns.Remove(SortedColumns[e.GroupedColumn.ColumnKey]);
		}
		/// <summary>
		/// Runs while content renders: each sorted column gets its direction image. Entries with
		/// direction None add nothing.
		/// </summary>
		private void BehaviorEvents_PreRender(object sender)
		{
			SortedColumnInfo c;
			int count = SortedColumns.Count;
			for (int i = 0; i < count; i++)
			{
				c = SortedColumns[i];
				AddHeaderImgToCaption(c.Column, c.SortDirection);
			}

			// Grouped columns are no longer in SortedColumns, so their arrows come from the
			// grouping sort direction; a grouped column whose setting has Groupable false gets
			// none.
			if (sender is ContainerGrid)
			{
				var grid = sender as ContainerGrid;
				if (grid.Band != null && grid.Band.GroupingSettings.EnableColumnGroupingResolved)
				{
					foreach(GroupedColumn groupedColumn in grid.Band.GroupingSettings.GroupedColumns)
					{
						var column = grid.Fields.FromKey(groupedColumn.ColumnKey);
						var columnSetting = grid.Band.GroupingSettings.ColumnSettings[groupedColumn.ColumnKey];
						if (column != null)
						{
							if ((columnSetting == null || columnSetting.Groupable))
								AddHeaderImgToCaption((GridField)column, groupedColumn.SortDirection == GroupingSortDirection.Ascending ? SortDirection.Ascending : SortDirection.Descending);
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds the image to the caption's postText attribute rather than replacing it, so a column
		/// that is both grouped and sorted can carry more than one image. The same text is mirrored
		/// to the header layout caption when one exists.
		/// </summary>
		private void AddHeaderImgToCaption(GridField column, SortDirection direction)
		{
			if (direction == SortDirection.None)
				return;

			string imgbaseprops = Grid.RunBot.GetXAttributeString(new string[] {"img", "1"});
			string imgurl, alt;
			if (direction == SortDirection.Ascending)
			{
				imgurl = this.AscendingImageResolved;
				alt = this.AscendingImageAltText;
			}
			else
			{
				imgurl = this.DescendingImageResolved;
				alt = this.DescendingImageAltText;
			}

			// Example: with no extra style and alt "Ascending", the result is an img tag with src
			// set to the resolved URL, style "margin-left:5px;" and both alt and title set to
			// "Ascending".
			string postTextValue = string.Format(ImageElementFormat, imgbaseprops, imgurl, "", alt);
            // A missing or empty postText starts fresh; otherwise the new image is appended after
            // what is already there.
            if (column.HeaderCaption.XmlAttributes["postText"] == null ||
                (string)column.HeaderCaption.XmlAttributes["postText"] == string.Empty)
			{
				column.HeaderCaption.XmlAttributes["postText"] = postTextValue;
				if (Grid.HasHeaderLayout)
				{
					FieldCaption fc = Grid.HeaderLayout.GetHeaderCaption(column.Key);
					if (fc != null)
						fc.XmlAttributes["postText"] = postTextValue;
				}
			}
			else
			{
				column.HeaderCaption.XmlAttributes["postText"] = column.HeaderCaption.XmlAttributes["postText"] + postTextValue;
				if (Grid.HasHeaderLayout)
				{
					FieldCaption fc = Grid.HeaderLayout.GetHeaderCaption(column.Key);
					if (fc != null)
						fc.XmlAttributes["postText"] = fc.XmlAttributes["postText"] + postTextValue;
				}
			}
			
		}

		/// <summary>
		/// Adds the client script for sorting after the base scripts.
		/// </summary>
		protected override void RegisterScripts(List<ScriptReference> scriptReferences)
		{
			base.RegisterScripts(scriptReferences);
			scriptReferences.Add(this.ControlRunBot.ResolveScriptReference(
				"Infragistics.Web.UI.GridControls.WebDataGrid.js", 
				"Infragistics.Web.UI.GridControls.WebDataGrid.js_obf",
				"igWebDataGridSorting.js"
			));
		}

		/// <summary>
		/// Tells the data source whether it must provide a sortable collection, using the validator
		/// below for each column.
		/// </summary>
		private void BehaviorEvents_DataSourceAssigning(object sender, DataSourceEventArgs e)
		{
			e.RequireSortableCollection = Grid.IsSortableCollectionRequired(Grid.Columns, RequireSortableCollectionValidator);
		}

		/// <summary>
		/// A column counts as sortable unless a column setting exists for its key with Sortable set
		/// to false; a missing setting means sortable.
		/// </summary>
		internal bool RequireSortableCollectionValidator(ControlDataField field)
		{
			string key = field.Key;

			SortingColumnSetting colSettings = ColumnSettings[key];
			if (colSettings != null && colSettings.Sortable == false)
				return false;

			return true;
		}

		/// <summary>
		/// Applies the current Sort to the data source just before binding.
		/// </summary>
		private void DataBinding(object sender, EventArgs e)
		{
			// A plain container grid with paging enabled and no DataKeyFields makes binding throw,
			// before any sort is applied.
			if (Grid != null && Grid.GetType() == typeof (ContainerGrid) && String.IsNullOrEmpty(Grid.DataKeyFields) && Grid.Behaviors.Paging != null)
			{
				if (Grid.Behaviors.Paging.Enabled)
				{

					System.Exception exc = new System.Exception(
						SR.GetString("LD_WHDG_SortingPagingKeysException"));
					throw exc;
				}
			}

			// Container grids share the owner's Sort: the text this grid added earlier is removed,
			// then the current expression is appended after a comma. Example: owner "[Region]"
			// plus Sort "[Name]" gives "[Region],[Name]". Marking the old expression as used lets
			// OldSortExpression accept a new value.
			if (sender is ContainerGrid)
			{
				_oldSortExpressionUsed = true;
				if (!string.IsNullOrEmpty(_oldSortExpression))
				{
					DataView.OwnerDataSource.Sort = DataView.OwnerDataSource.Sort.Replace(_oldSortExpression, "");
					if (DataView.OwnerDataSource.Sort.EndsWith(","))
						DataView.OwnerDataSource.Sort = DataView.OwnerDataSource.Sort.Remove(DataView.OwnerDataSource.Sort.Length  - 1);
				}
				// It's possible that the Sort expression is set by the header clicks on the child grids.
				string oldSortExpr = Sort;
				// Sort is read once here because the getter rebuilds the string on every access.
				DataView.OwnerDataSource.Sort += ((DataView.OwnerDataSource.Sort.Length > 0 && oldSortExpr.Length > 0) ? "," : "") + (oldSortExpr);
			}
			else
				DataView.OwnerDataSource.Sort = Sort;
		}

		/// <summary>
		/// Marks runs of equal values in mergeable sorted columns after server-side binding; each
		/// column keeps its own run state in dict with the run's first cell, last cell, previous
		/// cell and length.
		/// </summary>
		private void BehaviorEvents_DataBound(object sender, EventArgs e)
		{
			// Don't bother doing the merge below if we have already
			// performed the merge the first time round
			if (_alreadyMerged)
				return;

			// Only iterate the record items below when at least one sorted
			// column allows cell merging.
			_needsMerging = false;
			// Mergeable means a column setting with MergeCells, or no setting while
			// EnableCellMerging is on; check box fields never merge.
			foreach (SortedColumnInfo info in SortedColumns)
			{
				string key = info.ColumnKey;
				SortingColumnSetting colSettings = ColumnSettings[key];
				bool allowMerging = (EnableCellMerging && colSettings == null) || (colSettings != null && colSettings.MergeCells);
				ControlDataField field = Grid.Fields.FromKey(key);

				if (allowMerging && !(field is ICheckBoxField))
				{
					_needsMerging = true;
					break;
				}
			}
			// Client rendering skips the walk, though _needsMerging is still sent to the client.
			if (!_needsMerging || Grid.EnableClientRendering)
				return;

			// Keyed by column key; each Hashtable holds "firstCell", "lastCell", "prevCell" and
			// "mergedCount" for the run now open.
			Dictionary<string, Hashtable> dict = new Dictionary<string, Hashtable>();
			int mergedCount = 0;
			GridRecordItem firstCell = null;
			GridRecordItem lastCell = null;
			GridRecordItem prevCell = null;

			bool previousRowExpanded = false;

			// Example for one column with values A, A, A, B: row 0 opens a run; rows 1 and 2
			// become Middle and the count reaches 3; row 3 differs, so row 0 becomes Top, row 2
			// Bottom and row 3 opens a new run of length 1, which the final loop marks None.
			foreach(GridRecord gr in Grid.Rows)
			{
				foreach (SortedColumnInfo info in SortedColumns)
				{
					string key = info.ColumnKey;
					SortingColumnSetting colSettings = ColumnSettings[key];
					bool allowMerging = (EnableCellMerging && colSettings == null) || (colSettings != null && colSettings.MergeCells);
					ControlDataField field = Grid.Fields.FromKey(key);

					if (allowMerging && !(field is ICheckBoxField))
					{
						// A column index of -1 means the position is unknown, so the cell is found
						// by key.
						var recordItem = info.ColumnIndex > -1 ? gr.Items[info.ColumnIndex] : gr.Items.FindItemByKey(key);
						if (dict.ContainsKey(key))
						{
							firstCell = dict[key]["firstCell"] as GridRecordItem;
							lastCell = dict[key]["lastCell"] as GridRecordItem;
							prevCell = dict[key]["prevCell"] as GridRecordItem;
							mergedCount = (int)dict[key]["mergedCount"];

							// If the previously stored cell value is not the same as this one then
							// go with the previously stored one and end the merge
							if (DataBot.Compare(firstCell.Value, recordItem.Value) != 0)
							{
								// Only mark cells as merged if we actually
								// have a cell that needs merging
								if (mergedCount > 1)
								{
									// A run is closed by the first cell whose value differs from
									// the run's first cell; only runs of two or more get Top and
									// Bottom.
									firstCell.ExtraInternalProps["IsMerged"] = Merged.Top;
									lastCell.ExtraInternalProps["IsMerged"] = Merged.Bottom;
								}
								else
								{
									firstCell.ExtraInternalProps["IsMerged"] = Merged.None;				
								}
								
								// The differing cell opens a new run of length one.
								Hashtable newMerge = new Hashtable();
								newMerge["firstCell"] = recordItem;
								newMerge["lastCell"] = recordItem;
								newMerge["prevCell"] = recordItem;
								newMerge["mergedCount"] = 1;
								dict[key] = newMerge;
							}
							else
							{
								// The matching cell extends the run; it stays Middle unless it
								// ends up as the last cell, which is then overwritten with Bottom.
								dict[key]["lastCell"] = recordItem;

								// When the row above had open child islands, both this cell and
								// the one above are flagged so rendering adds the expanded-merge
								// class.
								if(previousRowExpanded) {
									recordItem.ExtraInternalProps["NeedsExpandedMergeClass"] = true;
									if (prevCell != null)
										prevCell.ExtraInternalProps["NeedsExpandedMergeClass"] = true;
								}

								// mergedCount is read from dict here, so the local only reflects
								// the run that was just handled.
								recordItem.ExtraInternalProps["IsMerged"] = Merged.Middle;
								dict[key]["mergedCount"] = (int)dict[key]["mergedCount"] + 1;
							}
						}
						else
						{
							Hashtable newMerge = new Hashtable();
							newMerge["firstCell"] = recordItem;
							newMerge["lastCell"] = recordItem;
							newMerge["prevCell"] = recordItem;
							newMerge["mergedCount"] = 1;
							dict[key] = newMerge;
							// The first row with a mergeable column makes the local count
							// non-zero, which keeps the break below from ending the walk.
							mergedCount++;
						}
						dict[key]["prevCell"] = recordItem;

						// Computed after each column's cell, so it describes this row when the
						// next row is processed.
						previousRowExpanded = (gr is ContainerGridRecord) ? 
							(((ContainerGridRecord)gr).Expanded &&
							((ContainerGridRecord)gr).HasRowIslands &&
							((ContainerGridRecord)gr).RowIslands.Count > 0) : false;	
						}					
				}

				// Stops the walk when the first row produced no run for any column.
				if (mergedCount == 0)
					break;
			}

			// Closes runs still open after the last row, using the same Top/Bottom/None rule.
			foreach(string key in dict.Keys)
			{
				firstCell = dict[key]["firstCell"] as GridRecordItem;
				lastCell = dict[key]["lastCell"] as GridRecordItem;
				prevCell = dict[key]["prevCell"] as GridRecordItem;

				if ((int)dict[key]["mergedCount"] > 1)
				{
					firstCell.ExtraInternalProps["IsMerged"] = Merged.Top;
					lastCell.ExtraInternalProps["IsMerged"] = Merged.Bottom;

					// previousRowExpanded here describes the last row walked, so its merged bottom
					// cell gets the expanded class.
					if(previousRowExpanded) {
						lastCell.ExtraInternalProps["NeedsExpandedMergeClass"] = true;
					}
				}
				else
				{
					firstCell.ExtraInternalProps["IsMerged"] = Merged.None;
				}
			}

		}

		/// <summary>
		/// Same merging as BehaviorEvents_DataBound, but driven one row at a time by a grouping
		/// walk; run state lives in e.ColumnData, so it carries from call to call under the
		/// caller's control.
		/// </summary>
		private void BehaviorEvents_GroupingWalkRow(object sender, GroupingWalkRowInternalEventArgs e)
		{
			Dictionary<string, Hashtable> dict = e.ColumnData;
			int mergedCount = 0;
			ContainerGridRecord row = e.Row;
			GridRecordItem firstCell = null;
			GridRecordItem lastCell = null;
			GridRecordItem prevCell = null;
			bool previousRowExpanded = e.PreviousRowExpanded;

			// Marks that merging happened here, so the later data-bound pass returns early.
			_alreadyMerged = true;

			// At the last row of a group, every open run is closed including this row, and its key
			// is removed so the next group starts new runs.
			if (e.EndsCurrentGroup)
			{
				foreach (SortedColumnInfo info in SortedColumns)
				{
					string key = info.ColumnKey;
					SortingColumnSetting colSettings = ColumnSettings[key];
					bool allowMerging = (EnableCellMerging && colSettings == null) || (colSettings != null && colSettings.MergeCells);
					ControlDataField field = Grid.Fields.FromKey(key);

					if (allowMerging && !(field is ICheckBoxField))
					{
						GridRecordItem recordItem = row.Items.FindItemByKey(key);

						if (dict.ContainsKey(key))
						{
							firstCell = dict[key]["firstCell"] as GridRecordItem;
							lastCell = dict[key]["lastCell"] as GridRecordItem;
							prevCell = dict[key]["prevCell"] as GridRecordItem;
							mergedCount = (int)dict[key]["mergedCount"];

							if (DataBot.Compare(firstCell.Value, recordItem.Value) != 0)
							{
								if (mergedCount > 1)
								{
									firstCell.ExtraInternalProps["IsMerged"] = Merged.Top;
									lastCell.ExtraInternalProps["IsMerged"] = Merged.Bottom;
									// A differing last row closes the earlier run and stands alone
									// as None.
									recordItem.ExtraInternalProps["IsMerged"] = Merged.None;
								}
								else
								{
									firstCell.ExtraInternalProps["IsMerged"] = Merged.None;
									recordItem.ExtraInternalProps["IsMerged"] = Merged.None;
								}
							}
							else
							{
								// The previous row was expanded, add the extra class
								if(previousRowExpanded) {
									recordItem.ExtraInternalProps["NeedsExpandedMergeClass"] = true;

									if (prevCell != null)
										prevCell.ExtraInternalProps["NeedsExpandedMergeClass"] = true;
								}

								// A matching last row ends the run: the first cell is Top and this
								// row Bottom, while cells between keep Middle.
								firstCell.ExtraInternalProps["IsMerged"] = Merged.Top;
								recordItem.ExtraInternalProps["IsMerged"] = Merged.Bottom;
							}

							// Removing the key means the next group's first row opens a new run
							// instead of comparing with this group.
							dict.Remove(key);
						}
						else
						{
							// A group's final row with no open run is unmerged.
							row.Items.FindItemByKey(key).ExtraInternalProps["IsMerged"] = Merged.None;
						}
					}
				}
			}
			else
			{
				// Rows inside a group follow the same open, extend or close steps as the
				// data-bound walk.
				foreach (SortedColumnInfo info in SortedColumns)
				{
					string key = info.ColumnKey;
					SortingColumnSetting colSettings = ColumnSettings[key];
					bool allowMerging = (EnableCellMerging && colSettings == null) || (colSettings != null && colSettings.MergeCells);
					ControlDataField field = Grid.Fields.FromKey(key);

					if (allowMerging && !(field is ICheckBoxField))
					{
						GridRecordItem recordItem = row.Items.FindItemByKey(key);

						if (dict.ContainsKey(key))
						{
							firstCell = dict[key]["firstCell"] as GridRecordItem;
							lastCell = dict[key]["lastCell"] as GridRecordItem;
							prevCell = dict[key]["prevCell"] as GridRecordItem;
							mergedCount = (int)dict[key]["mergedCount"];

							if (DataBot.Compare(firstCell.Value, recordItem.Value) != 0)
							{
								if (mergedCount > 1)
								{
									firstCell.ExtraInternalProps["IsMerged"] = Merged.Top;
									lastCell.ExtraInternalProps["IsMerged"] = Merged.Bottom;
								}
								else
								{
									firstCell.ExtraInternalProps["IsMerged"] = Merged.None;
								}

								Hashtable newMerge = new Hashtable();
								newMerge["firstCell"] = recordItem;
								newMerge["lastCell"] = recordItem;
								newMerge["prevCell"] = recordItem;
								newMerge["mergedCount"] = 1;
								dict[key] = newMerge;
							}
							else
							{
								dict[key]["lastCell"] = recordItem;

								if(previousRowExpanded) {
									recordItem.ExtraInternalProps["NeedsExpandedMergeClass"] = true;

									if (prevCell != null)
										prevCell.ExtraInternalProps["NeedsExpandedMergeClass"] = true;
								}

								recordItem.ExtraInternalProps["IsMerged"] = Merged.Middle;
								dict[key]["mergedCount"] = (int)dict[key]["mergedCount"] + 1;
							}
						}
						else
						{
							Hashtable newMerge = new Hashtable();
							newMerge["firstCell"] = recordItem;
							newMerge["lastCell"] = recordItem;
							newMerge["prevCell"] = recordItem;
							newMerge["mergedCount"] = 1;
							dict[key] = newMerge;
						}

						dict[key]["prevCell"] = recordItem;
					}
				}
			}
		}

		/// <summary>
		/// Remembers that an update happened on a collection that must stay sortable, so the next
		/// Sort action invalidates the data source first.
		/// </summary>
		private void BehaviorEvents_RowUpdatedHandler(object sender, RecordUpdatedEventArgs args)
		{		
			if (Grid == null || Grid.GetDataView() == null || Grid.GetDataView().DataAdapter == null)
				return;
			
			// Check to see if DataAdapter is collection based

			if (Grid.GetDataView().DataAdapter.RequireSortableCollection)
			{
				  _rowUpdatedNeedInvalidate = true;

				  return;
			}
		}


		/// <summary>
		/// Adds merge CSS classes to every cell of a sorted column; a cell without an IsMerged mark
		/// falls into the default case.
		/// </summary>
		private void BehaviorEvents_GeneratingCellAttributesHandler(object sender, GeneratingCellAttributesEventArgs e)
		{
			if (e.Cell != null && e.Cell.Column != null)
			{
				if (SortedColumns.Contains(e.Cell.Column.Key))
				{
					// A missing mark reads as None.
					Merged merged = e.Cell.ExtraInternalProps.ContainsKey("IsMerged") ? (Merged)e.Cell.ExtraInternalProps["IsMerged"] : Merged.None;

					//  If there are other class information add the space
					if (e.StrBuilder.Length > 0)
						e.StrBuilder.Append(" ");

					// Top and Bottom cells get their edge class plus the general merged class;
					// Middle cells get only the general class.
					switch (merged)
					{
						case Merged.Top:
							e.StrBuilder.Append(this.ResolveCssClass("", MERGED_CELL_TOP_ROLE));
							e.StrBuilder.Append(" ");
							e.StrBuilder.Append(this.ResolveCssClass("", MERGED_CELL_ROLE));
							break;
						case Merged.Middle:
							e.StrBuilder.Append(this.ResolveCssClass("", MERGED_CELL_ROLE));
							break;
						case Merged.Bottom:
							e.StrBuilder.Append(this.ResolveCssClass("", MERGED_CELL_BOTTOM_ROLE));
							e.StrBuilder.Append(" ");
							e.StrBuilder.Append(this.ResolveCssClass("", MERGED_CELL_ROLE));
							break;
						// None and unmarked cells get the same classes as Top.
						default:
							e.StrBuilder.Append(ResolveCssClass("", MERGED_CELL_TOP_ROLE));
							e.StrBuilder.Append(" ");
							e.StrBuilder.Append(ResolveCssClass("", MERGED_CELL_ROLE));
							break;
					}

					// The expanded-merge class is read from the main grid's style bot, so it is
					// shared by all bands.
					if (e.Cell.ExtraInternalProps.ContainsKey("NeedsExpandedMergeClass") &&
						(bool)e.Cell.ExtraInternalProps["NeedsExpandedMergeClass"]) {
						e.StrBuilder.Append(" ");
						e.StrBuilder.Append(((ContainerGrid)Grid).MainGrid.RunBot.StyleBot.GetStyleClassString((int)WebHierarchicalDataGridRoles.MergedCellExpanded));
					}
				}
			}
		}

		/// <summary>
		/// Keeps the expanded-merge flags in step when a row's child islands open or close; the
		/// flag is set on the row and the next row, or removed from them when nothing is open.
		/// </summary>
		private void BehaviorEvents_ContainerGridRecordExpandedChanged(object sender, ContainerRowEventArgs e)
		{
			ContainerGridRecord currRecord = e.Row;
			// The next record is taken only when the current row is not the last one.
			ContainerGridRecord nextRecord = (currRecord.Index < (Grid.Rows.Count - 1)) ? ((Grid.Rows[currRecord.Index + 1] as ContainerGridRecord)) : null;
			if (currRecord != null)
			{
				foreach (SortedColumnInfo info in SortedColumns)
				{
					string key = info.ColumnKey;
					SortingColumnSetting colSettings = ColumnSettings[key];
					bool allowMerging = (EnableCellMerging && colSettings == null) || (colSettings != null && colSettings.MergeCells);
					ControlDataField field = Grid.Fields.FromKey(key);

					if (allowMerging && !(field is ICheckBoxField))
					{
						GridRecordItem currRecordItem = currRecord.Items.FindItemByKey(key);
						// A row counts as expanded only when it is open and has at least one row
						// island.
						if (currRecord.Expanded && currRecord.HasRowIslands && currRecord.RowIslands.Count > 0)
						{
							currRecordItem.ExtraInternalProps["NeedsExpandedMergeClass"] = true;
							if (nextRecord != null)
								nextRecord.Items.FindItemByKey(key).ExtraInternalProps["NeedsExpandedMergeClass"] = true;
						}
						else
						{
							// The next row keeps its flag while it is itself expanded, since its
							// own open islands still need it.
							currRecordItem.ExtraInternalProps.Remove("NeedsExpandedMergeClass");
							if (nextRecord != null && !nextRecord.Expanded)
								nextRecord.Items.FindItemByKey(key).ExtraInternalProps.Remove("NeedsExpandedMergeClass");
						}
					}
				}
			}
		}

		/// <summary>
		/// When grouping on this band is fully removed, the data-bound merge must run again, so the
		/// already-merged mark is cleared.
		/// </summary>
		private void BehaviorEvents_GroupedColumnsChanging(object sender,
			GridHierarchicalBehaviorEvents.GroupedColumnsChangingInternalEventArgs e)
		{
			if (((ContainerGrid)Grid).Band == e.Band && e.Band.GroupingSettings.GroupedColumns.Count == 0)
				_alreadyMerged = false;
		}

		/// <summary>
		/// Detaches every handler OnLoad attached and clears its field so a later OnLoad attaches
		/// again.
		/// </summary>
		protected override void OnUnload()
		{
			if (this._gridPreRender != null)
			{
				Grid.BehaviorEvents.RenderingContent -= _gridPreRender;
				_gridPreRender = null;
			}
			if (this._dataBinding != null)
			{
				Grid.BehaviorEvents.DataBinding -= _dataBinding;
				_dataBinding = null;
			}
			if (this._resetToDefault != null)
			{
				Grid.BehaviorEvents.ResetToDefault -= _resetToDefault;
				_resetToDefault = null;
			}
			if (this._dataSourceAssigningHandler != null)
			{
				Grid.BehaviorEvents.DataSourceAssigning -= _dataSourceAssigningHandler;
				_dataSourceAssigningHandler = null;
			}

			if (Grid != null && Grid is ContainerGrid)
			{
				if (this._groupedColumnAdded != null)
				{
					((ContainerGrid)Grid).MainGrid.BehaviorEvents.GroupedColumnAdded -= _groupedColumnAdded;
					_groupedColumnAdded = null;
				}
				if (this._dataSourceSortReset != null)
				{
					Grid.BehaviorEvents.DataSourceSortReset -= _dataSourceSortReset;
					_dataSourceSortReset = null;
				}
				if (_groupingWalkRowHandler != null)
				{
					Grid.BehaviorEvents.GroupingWalkRow -= _groupingWalkRowHandler;
					_groupingWalkRowHandler = null;
				}
				if (_containerGridRecordExpandedChangedHandler != null)
				{
					((ContainerGrid)Grid).BehaviorEvents.ContainerGridRecordExpandedChanged -= _containerGridRecordExpandedChangedHandler;
					_containerGridRecordExpandedChangedHandler = null;
				}
				if (_groupedColumnsChanging != null)
				{
					((ContainerGrid)Grid).MainGrid.BehaviorEvents.GroupedColumnsChanging -= _groupedColumnsChanging;
					_groupedColumnsChanging = null;
				}
			}

			if (_rowUpdatedHandler != null)
			{
				Grid.BehaviorEvents.RowUpdated -= _rowUpdatedHandler;
				_rowUpdatedHandler = null;
			}

			if (_generatingCellAttributesHandler != null)
			{
				Grid.BehaviorEvents.GeneratingCellAttributes -= _generatingCellAttributesHandler;
				_generatingCellAttributesHandler = null;
			}
		}

		/// <summary>
		/// Handles client actions: "Sort" rebuilds the sorted list from the posted value and
		/// "Clear" empties it; both store the new Sort in view state and request a rebind with
		/// records cleared.
		/// </summary>
		protected override void OnAction(string actionType, object id, object value, object tag)
		{
			base.OnAction(actionType, id, value, tag);
			if (actionType == "Sort")
			{
				// The value is an array of dictionaries, each with an "id" dictionary for an
				// IDPair and a "sortDirection" value cast to SortDirection.
				object[] sortedColumns = value as object[];
				SortedColumns.Clear();
				if (sortedColumns != null && sortedColumns.Length > 0)
				{
					for (int i = 0; i < sortedColumns.Length; i++)
					{
						// Entries whose "id" is not a dictionary are skipped.
						Dictionary<string, object> sortedColumn = sortedColumns[i] as Dictionary<string, object>;
						Dictionary<string, object> columnId = sortedColumn["id"] as Dictionary<string, object>;
						if (columnId != null)
						{
							IDPair id1 = new IDPair(columnId);
							SortDirection sortDirection = (SortDirection)sortedColumn["sortDirection"];
							SortedColumns.Add(new SortedColumnInfo(Grid.Fields, id1, sortDirection));
						}
					}
					// The data source is invalidated when data view state is kept or a row update
					// flagged it, so the rebind reads fresh data.
					if (Grid.EnableDataViewState || _rowUpdatedNeedInvalidate)
					{
						Grid.InvalidateDataSource();
					}
					// Saving the rebuilt expression lets LoadViewState restore the sort on the
					// next request.
					this.ViewState["SortExpression"] = this.Sort;
					Grid.PartialResetToDefault();

					Grid.RequireRecordsClear = true;
					Grid.RequireDataBinding(true);
				}

				// The column reported to ColumnSorted is the one whose key matches the tag's
				// IDPair; with no tag or no match it is the last column in the list.
				ControlDataField sortedColumn1 = null;
				if (SortedColumns.Count > 0)
				{
					if (tag != null)
					{
						IDPair columnID = new IDPair(tag as Dictionary<string, object>);
						string key = columnID.Key[0] as string;
						foreach (SortedColumnInfo info in SortedColumns)
						{
							if (info.Column != null && info.Column.Key == key)
							{
								sortedColumn1 = info.Column;
								break;
							}
						}

					}
					if (sortedColumn1 == null)
						sortedColumn1 = SortedColumns[SortedColumns.Count - 1].Column;
				}

				if (sortedColumn1 != null)
					this.OnColumnSorted(sortedColumn1);
			}
			else if (actionType == "Clear")
			{
				// Clearing always invalidates under data view state, whether or not a row update
				// happened.
				this.SortedColumns.Clear();
				if (Grid.EnableDataViewState)
				{
					Grid.InvalidateDataSource();
				}
				this.ViewState["SortExpression"] = this.Sort;
				Grid.PartialResetToDefault();
				Grid.RequireRecordsClear = true;
				Grid.RequireDataBinding(true);
			}
		}
		#endregion

		/// <summary>
		/// Empties the selected cells and rows of every selection behavior on the grid.
		/// </summary>
		protected void ClearSelection()
		{
			foreach (IGridBehavior behavior in Grid.Behaviors)
			{
				if (behavior is Infragistics.Web.UI.GridControls.ISelectionBehavior)
				{
					((Infragistics.Web.UI.GridControls.ISelectionBehavior)behavior).SelectedCells.Clear();
					((Infragistics.Web.UI.GridControls.ISelectionBehavior)behavior).SelectedRows.Clear();
				}
			}
		}

		/// <summary>
		/// A sort callback changes the whole row set, so the full grid is rendered again.
		/// </summary>
		protected override void OnCallbackCreated(CallbackObject callbackObject)
		{
			base.OnCallbackCreated(callbackObject);
			Grid.RequestFullAsyncRender();
		}
		#region Public
		public override string Name { get { return BehaviorName; } }

		/// <summary>
		/// Looked up once from the grid and cached; null while Grid is null.
		/// </summary>
		private DataSourceObjectView DataView
		{
			get
			{
				if (_dataView == null)
				{
					if (Grid == null)
						return null;
					
					_dataView = Grid.GetDataView();
				}
				return _dataView;
			}
		}

		protected bool ShouldSerializeColumnSettings()
		{
			return true;
		}

		[LocalizedDescription("LD_P_SortingColumnSettings")]
		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Editor("Infragistics.Web.UI.Design.ColumnSettingCollectionTypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		public SortingColumnSettings ColumnSettings
		{
			get
			{
				// Typed view of the lazily created collection from the explicit IColumnSettings
				// property.
				return ((IColumnSettings) this).ColumnSettings as SortingColumnSettings;
			}
		}

		/// <summary>
		/// Created lazily against the grid; its order is the sort priority used by Sort.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SortedColumnInfoCollection SortedColumns
		{
			get
			{
				if (_sortedColumns == null)
				{
					_sortedColumns = new SortedColumnInfoCollection(Grid);
				}
				return _sortedColumns;
			}
		}
		
		/// <summary>
		/// The setter stores a value only when none is stored yet or DataBinding has already used
		/// the stored one, so a second assignment before binding is ignored.
		/// </summary>
		internal string OldSortExpression
		{
			get
			{
				return _oldSortExpression;
			}
			set
			{
				if (!_oldSortExpressionSet || _oldSortExpressionUsed)
				{
					_oldSortExpression = value;
					_oldSortExpressionSet = true;
					_oldSortExpressionUsed = false;
				}
			}
		}

		protected bool ShouldSerializeSort()
		{
			return true;
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue("")]
		public string Sort
		{
			// Builds the expression in list order, skipping columns with direction None. Example:
			// A ascending then B descending, both bound to fields "A" and "B" under SQL encoding,
			// gives "[A],[B] DESC".
			get
			{
				StringBuilder sortExpr = new StringBuilder(128);
				int count = SortedColumns.Count;
				for (int i = 0; i < count; i++)
				{
					if (SortedColumns[i].SortDirection != SortDirection.None)
					{
						if (sortExpr.Length > 0)
							sortExpr.Append(",");
						ControlDataField field;
						// When Fields is empty, as when Sort comes from markup, the column is
						// looked up with FindColumn instead.
						if (Grid.Fields != null && Grid.Fields.Count > 0)
						{
							field = Grid.Fields.FromKey(SortedColumns[i].ColumnKey);
						}
						else
						{
							// Sort may be set in the markup and Fields is empty.
							field = Grid.FindColumn(SortedColumns[i].ColumnKey);
						}

						// Bound fields sort by their data field name; other columns use the column
						// key.
						if (field != null && field is BoundDataField)
						{
							sortExpr.Append(EncodeColumnName(((BoundDataField)field).DataFieldName));
						}
						else
						{
							sortExpr.Append(EncodeColumnName(SortedColumns[i].ColumnKey));
						}
						
						if (SortedColumns[i].SortDirection == SortDirection.Descending)
							sortExpr.Append(" DESC");
					}
				}
				return sortExpr.ToString();
			}
			// Setting the expression replaces the list; see ParseSortExpression.
			set
			{
				ParseSortExpression(value);
			}
		}

		/// <summary>
		/// Chooses the quoting for the data adapter: queryable adapters without the
		/// sortable-collection requirement take the raw name, dynamic ones get "it.[...]", and all
		/// others get "[...]".
		/// </summary>
		public string EncodeColumnName(string columnName)
		{	
			if (Grid == null || 
				(!Grid.GetDataView().DataAdapter.RequireSortableCollection && (Grid.GetDataView().DataAdapter is Framework.Data.IQueryableDataSourceAdapter)))
				return columnName;
			if (!Grid.GetDataView().DataAdapter.RequireSortableCollection && (Grid.GetDataView().DataAdapter is Framework.Data.DynamicDataSourceAdapter))
				return EntityEncodeColumnName(columnName);
			return SQLEncodeColumnName(columnName);
		}
		
		/// <summary>
		/// Escapes ] first so the brackets stay balanced: "a]b" becomes "[a\]b]".
		/// </summary>
		private string SQLEncodeColumnName(string column)
		{
			column = column.Replace("]", "\\]");
			return "[" + column + "]";
		}
		private string EntityEncodeColumnName(string column)
		{
			column = column.Replace("]", "\\]");
			return "it.[" + column + "]";
		}
		/// <summary>
		/// Reverses both encodings: "[Price]" and "it.[Price]" give "Price", and "\]" returns to
		/// "]".
		/// </summary>
		private string DecodeColumnName(string column)
		{
			if (column.StartsWith("[") && column.EndsWith("]"))
			{
				column = column.Substring(1, column.Length  - 2);
			}
			if (column.StartsWith("it.[") && column.EndsWith("]"))
			{
				column = column.Substring(4, column.Length  - 5);
			}
			column = column.Replace("\\]", "]");	
			return column;
		}
		
		
		/// <summary>
		/// Clears the list and rebuilds it from a comma-separated expression; a null or empty
		/// expression leaves it empty.
		/// </summary>
		private void ParseSortExpression(string sortExpression)
		{
			this.SortedColumns.Clear();
			if (String.IsNullOrEmpty(sortExpression))
				return;

			// Each part is trimmed; a case-insensitive " DESC" suffix marks it descending and is
			// cut off, and any other part is ascending.
			string[] columns = sortExpression.Split(',');
			for (int i = 0; i < columns.Length; i++)
			{
				SortDirection sortDirection = SortDirection.Ascending;
				string columnKey = columns[i].Trim();
				if (columnKey.EndsWith(" DESC", StringComparison.InvariantCultureIgnoreCase))
				{
					sortDirection = SortDirection.Descending;
					columnKey = columnKey.Substring(0, columnKey.Length - 5);		
				}
				// Parse datasource columns out and convert them back into their Field key
				columnKey = DecodeColumnName(columnKey);
				// A decoded name equal to a bound field's DataFieldName is mapped back to that
				// field's key; otherwise the decoded name is used as the key. Example: "[Price]
				// DESC" becomes key "Price" descending when a bound field has DataFieldName
				// "Price".
				if (Grid != null && Grid.Fields != null)
				{
					foreach (ControlDataField field in Grid.Fields)
					{
						if ((field is BoundDataField)
							&& (((BoundDataField)field).DataFieldName == columnKey))
						{
							columnKey = field.Key;
							break;
						}
					}
				}
				// Keys are added with index -1, so the merge walk looks up their cells by key.
				this.SortedColumns.Add(new SortedColumnInfo(Grid.Fields, new IDPair(new object[] {columnKey}, -1), sortDirection));
			}
		}

		/// <summary>
		/// An empty AscendingImageUrl falls back to the default file name before the style bot
		/// resolves the path; the descending property below works the same way.
		/// </summary>
		private string AscendingImageResolved
		{
			get 
			{
				string imageUrl = this.AscendingImageUrl;
				if (imageUrl.Length == 0)
					imageUrl = Sorting.AscendingImageUrlDefault;
				return this.Grid.RunBot.StyleBot.ResolveImageUrl( imageUrl);
			}
		}
	
		private string DescendingImageResolved
		{
			get 
			{
				string imageUrl = this.DescendingImageUrl;
				if (imageUrl.Length == 0)
					imageUrl = Sorting.DescendingImageUrlDefault;
				return this.Grid.RunBot.StyleBot.ResolveImageUrl(imageUrl);
			}
		}
	#endregion

	#region BehaviorOwnedStyles implementation
	/// <summary>
	/// Matches the seven entries in _roleInfos.
	/// </summary>
	protected override int GetRoleCount()
	{
		return 7;
	}

	/// <summary>
	/// Out-of-range indexes give null instead of throwing.
	/// </summary>
	protected override RoleInfo GetRoleInfo(int index)
	{
		if (index < 0 || index >= this.GetRoleCount())
			return null;
		else
			return _roleInfos[index];
	}
	#endregion

		internal bool IsClientStateLoaded
		{
			get
			{
				return _clientStateLoaded;
			}
		}
		
		#region ClientState
		/// <summary>
		/// Applies the sorted columns posted by the client after the base loads its properties,
		/// unless the grid was reset to default.
		/// </summary>
		protected override void LoadClientPropsTransactionList(Dictionary<string, object> list)
		{
			base.LoadClientPropsTransactionList(list);
			if (_skipLoadStates)
				return;

			object val = null;
            // Each posted entry is an array of column key and integer direction, the shape
            // SaveClientProperties writes; a null slot leaves the current list untouched.
            object[] vals = this.GetValue(SORTED_COLUMNS_INDEX, val) as object[];
			if (vals != null)
			{
				this.SortedColumns.Clear();
				foreach (object[] s in vals)
				{
					// Keys get index -1, so cells are later found by key.
					SortedColumnInfo info = new SortedColumnInfo(Grid.Fields, new IDPair(new object[] {s[0].ToString()}, -1), (SortDirection)s[1]);
					this.SortedColumns.Add(info);
				}
			}

			_clientStateLoaded = true;
		}

		/// <summary>
		/// Sends the mode, the last-sort state, merge flags and CSS class names to the client, then
		/// the sorted columns, before the base writes everything out.
		/// </summary>
		protected override void SaveClientProperties()
		{
			StyleBot sb = Grid.RunBot.StyleBot;

			// Each value is written under a short key read by the client script.
			this.WriteClientOnlyProperty("sm", this.SortingMode);
			this.WriteClientOnlyProperty("ics", _isColumnSorted);
			this.WriteClientOnlyProperty("lsck", _lastSortedColumnKey);
			this.WriteClientOnlyProperty("ecm", EnableCellMerging);
			// Image URLs and alt texts are only needed when the client renders the grid itself.
			if (Grid.EnableClientRendering)
			{
				this.WriteClientOnlyProperty("aiu", this.AscendingImageResolved);
				this.WriteClientOnlyProperty("diu", this.DescendingImageResolved);
				this.WriteClientOnlyProperty("asc", this.AscendingImageAltText);
				this.WriteClientOnlyProperty("des", this.DescendingImageAltText);
			}
			this.WriteClientOnlyProperty("hmc", _needsMerging);
			this.WriteClientOnlyProperty("cmc", this.ResolveCssClass(null, MERGED_CELL_ROLE));
			if (Grid is ContainerGrid)
				this.WriteClientOnlyProperty("mce", ((ContainerGrid)Grid).MainGrid.RunBot.StyleBot.GetStyleClassString((int)WebHierarchicalDataGridRoles.MergedCellExpanded));

			// Write client properties
			object[] vals = null; 
			// With no sorted columns the slot is set to null, which makes the next load keep its
			// list.
			if (this.SortedColumns.Count > 0)
			{
				int count = this.SortedColumns.Count;
				vals = new object[count];
				for (int i = 0; i < count; i++)
				{
					SortedColumnInfo info = this.SortedColumns[i];
					vals[i] = new object[] {info.ColumnKey, (int)info.SortDirection};
				}
			}
            this.SetValue(SORTED_COLUMNS_INDEX, vals);

			base.SaveClientProperties();
		}
		/// <summary>
		/// Sends the column settings to the client after the base collections.
		/// </summary>
		protected override void SaveClientCollections(ArrayList collectionList)
		{
			base.SaveClientCollections(collectionList);
			// Insert the column settings into the collection list
			collectionList.Add(((IColumnSettings)(this)).ColumnSettings);
		}

		/// <summary>
		/// data[0] maps column keys to per-column client properties; settings missing for a key are
		/// created and added before loading them.
		/// </summary>
		protected override void LoadClientCollections(object[] data)
		{
			Dictionary<string, object> cellMergers = data[0] as Dictionary<string, object>;

			foreach (KeyValuePair<string, object> items in cellMergers)
			{
				SortingColumnSetting colSetting = this.ColumnSettings[items.Key];
				if (colSetting == null)
				{
					colSetting = new SortingColumnSetting();
					((SortingColumnSetting)colSetting).ColumnKey = items.Key;
					this.ColumnSettings.Add(colSetting);
				}
				if (colSetting != null)
					((IClientState)colSetting).LoadClientProperties(items.Value as object[]);
			}
		}
		#endregion
		
		#region Properties
		/// <summary>
		/// An empty value means the default ascending image; see AscendingImageResolved.
		/// </summary>
		[UrlProperty]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_WDG_S_P_AscendingImageUrl")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue("")]
		[Editor("Infragistics.Web.UI.Design.GridBehaviorUrlEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        public string AscendingImageUrl
        {
            get
            {
				return this.GetValue(ASCENDING_IMAGE_URL_PROP, string.Empty);
            }
            set
            {
                this.SetValue(ASCENDING_IMAGE_URL_PROP, value);
            }
        }
		
		[UrlProperty]
		[LocalizedDescription("LD_WDG_S_P_DescendingImageUrl")]
		[NotifyParentProperty(true)]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue("")]
		[Editor("Infragistics.Web.UI.Design.GridBehaviorUrlEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        public string DescendingImageUrl
        {
            get
            {
				return this.GetValue(DESCENDING_IMAGE_URL_PROP, string.Empty);
            }
            set
            {
                this.SetValue(DESCENDING_IMAGE_URL_PROP, value );
            }
        }
		/// <summary>
		/// Gets or sets the alttext for the img that will sit in the headercaption for ascending sorting.
		/// To turn off use an empty string.  By default this option is &quot;Ascending&quot;
		/// </summary>
		[LocalizedDescription("LD_WDG_S_P_AscendingImageAltText")]
		[NotifyParentProperty(true)]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue("Ascending")]
		public string AscendingImageAltText
        {
            get
            {
				// The default alt text comes from the localized resources, not from
				// AscendingImageAltDefault.
				return this.GetValue(ASCENDING_IMAGE_ALT_PROP, SR.GetString("LD_WDG_S_P_AscendingImageToolTip"));
			}
            set
            {
                this.SetValue(ASCENDING_IMAGE_ALT_PROP, value );
            }
        }
		/// <summary>
		/// Gets or sets the alttext for the img that will sit in the headercaption for descending sorting.
		/// To turn off use an empty string.  By default this option is &quot;Descending&quot;
		/// </summary>
		[LocalizedDescription("LD_WDG_S_P_DescendingImageAltText")]
		[NotifyParentProperty(true)]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue("Descending")]
		public string DescendingImageAltText
        {
            get
            {
				return this.GetValue(DESCENDING_IMAGE_ALT_PROP, SR.GetString("LD_WDG_S_P_DescendingImageToolTip"));
			}
            set
            {
                this.SetValue(DESCENDING_IMAGE_ALT_PROP, value );
            }
        }

		[LocalizedDescription("LD_WDG_S_P_SortingMode")]
		[NotifyParentProperty(true)]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(typeof(SortingMode), "Single")]
		public SortingMode SortingMode
		{
			get
			{
				// Stored as an int and cast back; Single when nothing was set.
				return (SortingMode)this.GetValue(SORTINGMODE_PROP, (int)SortingMode.Single);
			}
			set
			{
				this.SetValue(SORTINGMODE_PROP, value);
			}
		}

		[LocalizedDescription("LD_WHDG_HB_P_EnableInheritance")]
		[NotifyParentProperty(true)]
		[DefaultValue(false)]
		public bool EnableInheritance
		{
			get
			{
				return this.GetValue(ENABLE_INHERITANCE, false);
			}
			set
			{
				this.SetValue(ENABLE_INHERITANCE, value);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether or not cells will be merged when they contain the same values.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Use the EnableCellMerging property to automatically merge cells that contain the same data. 
		/// The EnableCellMerging property is 'false' by default meaning that no cell merging will occur 
		/// when the grid is bound. Cell merging is turned on by setting the EnableCellMerging property 
		/// to 'true' can be achived via markup or by setting the property in code.
		/// </p>
		/// </remarks>
		[LocalizedDescription("LD_WDG_S_P_EnableCellMerging")]
		[NotifyParentProperty(true)]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(false)]
		public bool EnableCellMerging
		{
			get
			{
				return this.GetValue<bool>(CELLMERGING_PROP, false);
			}
			set
			{
				this.SetValue(CELLMERGING_PROP, value);
			}
		}
		
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_P_ClientEvents")]
		[NotifyParentProperty( true )]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter (typeof (ExpandableObjectConverter))]
		public SortingClientEvents SortingClientEvents
		{
			get
			{
				return base.ClientEvents as SortingClientEvents;
			}
		}
		
		/// <summary>
		/// Creates a client events object.
		/// </summary>
		/// <returns>The client event object.</returns>
		protected override ClientEventsBase CreateClientEvents()
		{
			return new SortingClientEvents(Grid, this, IsTrackingViewState);
		}
		/// <summary>
		/// Raised after a column is sorted. Use this event to implement a server-side logic that executes
		/// when a user sorts a column.
		/// </summary>
		[
		LocalizedDescription("LD_WDG_SORTING_E_ColumnSorted")
		,Browsable( false )
		]
		public event ColumnSortedHandler ColumnSorted
		{
			// The event is forwarded to the grid's own event, so adding or removing a handler
			// needs Grid to be set.
			add { Grid.ColumnSorted += value;}
			remove { Grid.ColumnSorted -= value;}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasColumnSortedHandled
		{
			// With a grid, checks its ColumnSorted handler; without one, checks the owner: a
			// hierarchical grid's GridView or a band's behavior events.
			get
			{
				if (Grid != null)
					return !(Grid.GridEvents[WebDataGrid.EventColumnSortedID] == null);
				else if (this.OwnerCollection != null)
				{
					if (typeof(WebHierarchicalDataGrid).IsAssignableFrom(this.OwnerCollection.Owner.GetType()))
						return !(((WebHierarchicalDataGrid)this.OwnerCollection.Owner).GridView.GridEvents[WebDataGrid.EventColumnSortedID] == null);
					else if (this.OwnerCollection.Owner.GetType() == typeof(Band))
						return !(((Band)this.OwnerCollection.Owner).BehaviorEvents[Band.EventColumnSortedID] == null);
				}
				return false;
			}
		}
		/// <summary>
		/// Raises ColumnSorted with the current list and the given column when a handler exists,
		/// then records the sort for SaveClientProperties.
		/// </summary>
		public void OnColumnSorted(ControlDataField column)
		{
			if (HasColumnSortedHandled)
			{
				SortingEventArgs e = new SortingEventArgs(SortedColumns, column);
				((ColumnSortedHandler)Grid.GridEvents[WebDataGrid.EventColumnSortedID]).Invoke(Grid, e);
			}
			_isColumnSorted = true;
			_lastSortedColumnKey = column.Key;
		}
		#endregion	

		#region IStateManager Members
		/// <summary>
		/// View state is an ArrayList of the base state and the column-settings state; a saved
		/// expression is applied only after the column settings load.
		/// </summary>
		protected override void LoadViewState(object savedState)
		{
			ArrayList state = (ArrayList) savedState;
			base.LoadViewState(state[0]);
			if (state[1] != null)
			{
				((IStateManager) ColumnSettings).LoadViewState(state[1]);
			}

			// Backwards comp for SortExpression storage. Needs to be parsed after we
			// load the columnsettings.
			string sortExp = this.ViewState["SortExpression"] as string;
			// Setting Sort parses the text and rebuilds SortedColumns.
			if (!String.IsNullOrEmpty(sortExp))
			{
				this.Sort = sortExp;
			}
		}
		
		/// <summary>
		/// The expression is saved only when it is non-empty and the list has entries; otherwise
		/// any older saved expression is removed.
		/// </summary>
		protected override object SaveViewState()
		{
			// Store SortExpression in ViewState
			// is backup since some of the sort state is stored in the Datasource.
			string sortExpression = Sort;
			if (!String.IsNullOrEmpty(sortExpression)
				&& SortedColumns.Count > 0)
			{
				this.ViewState["SortExpression"] = Sort;
			}
			else
			{
				this.ViewState.Remove("SortExpression");
			}

			// Column settings are saved only if the collection was created; otherwise null is
			// stored, which LoadViewState skips.
			ArrayList state = new ArrayList();
			state.Add(base.SaveViewState());
			state.Add(this._columnSettings == null ? null : ((IStateManager) ColumnSettings).SaveViewState());
			return state;
		}
		#endregion

		#region IColumnSettings implementation
		#region Public
		/// <summary>
		/// Created on first access; if view state tracking has already started, the new collection
		/// starts tracking too so its changes are saved.
		/// </summary>
		ColumnSettingCollection IColumnSettings.ColumnSettings 
		{
			get
			{
				if (_columnSettings == null) 
				{
					_columnSettings = new SortingColumnSettings(Grid);
					if (((IStateManager)this).IsTrackingViewState) 
					{
						((IStateManager)_columnSettings).TrackViewState();
					}
				}
				return _columnSettings;
			}
		}

		string IColumnSettings.ItemName 
		{
			get {
				return "Sorting Column Setting";
			}
		}
		#endregion
		#endregion

		#region StateManager methods

		/// <summary>
		/// Column settings start tracking together with the behavior when they already exist.
		/// </summary>
		protected override void TrackViewState()
		{
			base.TrackViewState();
			if (((IStateManager) this).IsTrackingViewState) 
			{
				if (_columnSettings != null) 
				{
					((IStateManager) _columnSettings).TrackViewState();
				}
			}
		}
		#endregion

		/// <summary>
		/// The copy starts with no saved sort expression, and each column setting is cloned into it
		/// one by one.
		/// </summary>
		public override object Clone()
		{
			Sorting sorting = (Sorting)base.Clone();
			// reset the sort expression
			sorting.ViewState["SortExpression"] = null;
			// copy the column settings
			if (_columnSettings != null && _columnSettings.Count > 0)
			{
				for (int count = _columnSettings.Count, i = 0; i < count; i++)
				{
					((ColumnSettingCollection)sorting.ColumnSettings).Add((ColumnSetting)_columnSettings[i].Clone());
				}
			}

			return sorting;
		}

		/// <summary>
		/// Like Clone, clears the target's saved expression; column settings are copied only when
		/// deep is true, and the ColumnSorted handler moves to the target's grid when both grids
		/// exist.
		/// </summary>
		public override void CopyTo(ObjectBase obj, bool deep)
		{
			base.CopyTo(obj, deep);
			Sorting sorting = (Sorting)obj;

			// reset the sort expression
			sorting.ViewState["SortExpression"] = null;
			// copy the column settings
			if (deep && _columnSettings != null && _columnSettings.Count > 0)
			{
				for (int count = _columnSettings.Count, i = 0; i < count; i++)
				{
					((ColumnSettingCollection)sorting.ColumnSettings).Add((ColumnSetting)_columnSettings[i].Clone());
				}
			}
			
			// The handler is copied only when this behavior's grid has one.
			if (sorting.Grid != null && Grid != null && this.HasColumnSortedHandled)
				sorting.Grid.GridEvents.AddHandler(WebDataGrid.EventColumnSortedID, Grid.GridEvents[WebDataGrid.EventColumnSortedID]);
		}
		/// <summary>
		/// Passes a band's or hierarchical grid's ColumnSorted handler on to this behavior's grid;
		/// a band is checked first.
		/// </summary>
		void IInheritableBehavior.CopyBandEvents(IBand band)
		{
			if (Grid != null && band is Band && ((Band)band).BehaviorEvents[Band.EventColumnSortedID] != null)
				Grid.GridEvents.AddHandler(WebDataGrid.EventColumnSortedID, ((Band)band).BehaviorEvents[Band.EventColumnSortedID]);
			else if (Grid != null && band is WebHierarchicalDataGrid && ((WebHierarchicalDataGrid)band).GridView.GridEvents[WebDataGrid.EventColumnSortedID] != null)
				Grid.GridEvents.AddHandler(WebDataGrid.EventColumnSortedID, ((WebHierarchicalDataGrid)band).GridView.GridEvents[WebDataGrid.EventColumnSortedID]);
		}

		/// <summary>
		/// Clearing the list first means no sort stays applied once the behavior leaves its
		/// collection.
		/// </summary>
		public override void OnRemovedFromCollection(ObjectCollection owner)
		{
			// remove sorting when the behavior is removed
			this.SortedColumns.Clear();

			base.OnRemovedFromCollection(owner);
		}

	}
}
