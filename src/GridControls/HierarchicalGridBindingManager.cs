/*
 * Binds a hierarchical grid level by level. A data bot turns the grid's data source into an
 * IHierarchicalEnumerable, and the items are grouped by hierarchy type into per-data-member lists.
 * Each list feeds one row-island grid, and BindGrid then recurses into child rows until the
 * configured depth limits stop it. BindRowChildren and BindRowIsland are the entry points. Both go
 * through GetHierarchicalEnumerable, which stores the bot in _dataBot. BindChildren and
 * BindRowIsland later use that bot to get placeholder data, so the enumerable must be fetched
 * before any binding. In design mode only one level is bound, and only the first parent row is
 * expanded.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI.WebControls;

using Infragistics;
using Infragistics.Web;
using Infragistics.Web.UI;
using Infragistics.Web.UI.ListControls;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.Data;
using Infragistics.Web.UI.GridControls;

namespace Infragistics.Web.UI.GridControls
{
	public class HierarchicalGridBindingManager : HierarchicalBindingManager
	{
        public HierarchicalGridBindingManager(WebControl control)
            : base(control)
        {
            // The control must be a WebHierarchicalDataGrid: any other control leaves the field
            // null, and the next line then throws.
            this._hierarchicalGrid = control as WebHierarchicalDataGrid;
            this._designMode = _hierarchicalGrid.DesignMode;
        }

        /// <summary>
        /// Empty placeholder list used by BindRowIsland when an island has no data but must still
        /// bind, which makes its TotalRowCount 0.
        /// </summary>
        private List<IHierarchyData> _emptyData = new List<IHierarchyData>();

        #region Properties
        private WebHierarchicalDataGrid _hierarchicalGrid;

        private Infragistics.Web.UI.Framework.Data.DataBindingCollection _dataBindings;
        /// <summary>
        /// Created lazily on first access and kept for the life of the manager;
        /// PopulateDataBindings adds nothing to it.
        /// </summary>
        public override Infragistics.Web.UI.Framework.Data.DataBindingCollection DataBindings
        {
            get
            {
                if (this._dataBindings == null)
                {
                    this._dataBindings = new Infragistics.Web.UI.Framework.Data.DataBindingCollection(0);
                }
                return this._dataBindings;
            }
        }

        public override Infragistics.Web.UI.Framework.Data.DataBinding GetDefaultBinding()
        {            
            // Returning null means no default item binding is supplied for grid rows.
            return null;
        }

        /// <summary>
        /// Captured once at construction; BindGrid reads it to cap both bind depths at 1.
        /// </summary>
        private bool _designMode;

        /// <summary>
        /// Null until GetHierarchicalEnumerable runs, and replaced on every call of it.
        /// </summary>
        private HierarchicalDataBot _dataBot;
        #endregion
	
        #region GridDataBotHelpers

        protected internal override IList CreateCollection(IDataObject parent)
        {
            // Only the root level (a null parent or the RootItem) maps to the main grid's Rows;
            // every other parent gets null.
            if (parent == null || parent is RootItem)
            {
                return _hierarchicalGrid.Rows;
            }
            return null;
        }

        protected internal override IDataObject CreateWebObject(IList collection)
        {
            return null;
        }

        protected override DataBot CreateDataBindingBot(WebControl control, object dataSource, DataSourceType type)
        {
            // Plain enumerables get the grid bot, which needs every band's key fields to match
            // child items by key; all other types use the base mapping.
            if (type == DataSourceType.IEnumerable)
            {
                return new HierarchicalGridEnumDataBot(control, dataSource, this.GetKeyFields(), this);
            }
            return base.CreateDataBindingBot(control, dataSource, type);
        }

        private Dictionary<string, string> GetKeyFields()
        {
            Dictionary<string, string> keyFields = new Dictionary<string, string>();
            this.CreateKeyFields(this._hierarchicalGrid, keyFields);
            return keyFields;
        }

        /// <summary>
        /// Walks the band tree depth-first from the grid itself, mapping DataMember to
        /// DataKeyFields. Bands without key fields are skipped. Example: a grid with member "" and
        /// key "Id", plus band "Orders" with key "OrderId", gives {"": "Id", "Orders": "OrderId"}.
        /// Dictionary.Add throws if two keyed bands share a DataMember.
        /// </summary>
        private void CreateKeyFields( IBand band, Dictionary<string, string> keyFields)
        {
            if (!string.IsNullOrEmpty(band.DataKeyFields))
            {
                keyFields.Add(band.DataMember, band.DataKeyFields);
            }

            foreach (IBand rowIsland in band.Bands)
            {
                this.CreateKeyFields(rowIsland, keyFields);
            }
        }

        protected override void PopulateDataBindings()
        {
            ///no DataBindings necessary
        }
        #endregion

        #region Design-time optimization

        /// <summary>
        /// Groups items by their hierarchy Type. A Type holding several comma-separated members
        /// puts the item in each member's list. Example: types "Orders", "Orders", "Orders,Notes"
        /// give {"Orders": [a, b, c], "Notes": [c]}.
        /// </summary>
        protected virtual Dictionary<string, List<IHierarchyData>> GetRowIslandsData(IHierarchicalEnumerable hEnumerable)
        {
            string keyType = null;
            string[] keyColumns = new string[0];
            Dictionary<string, List<IHierarchyData>> htype = new Dictionary<string, List<IHierarchyData>>();

            List<IHierarchyData> hDataList = null;

            // Loop through all the rows, not only the first one, so that every key type
            // (e.g. the one of a footer grid) ends up in the dictionary.
            foreach (object item in hEnumerable)
            {
                IHierarchyData hData = hEnumerable.GetHierarchyData(item);
                // The lookup is recomputed only when the Type changes from the previous item, so
                // runs of the same type reuse the current list.
                if (keyType != hData.Type)
                {
                    keyType = hData.Type;
                    keyColumns = keyType.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    hDataList = new List<IHierarchyData>();
                    if (keyColumns.Length > 1)
                    {
                        foreach (string key in keyColumns)
                        {
                            if (!htype.ContainsKey(key))
                                htype.Add(key, new List<IHierarchyData>());
                        }
                    }
                    else if (!htype.ContainsKey(keyType))
                    {
                        htype.Add(keyType, hDataList);
                    }
                    else
                    {
                        // A single-member type seen before (for example after a run of another
                        // type) continues its existing list rather than starting a new one.
                        hDataList = htype[keyType];
                    }
                }
                if (keyColumns.Length > 1)
                {
                    foreach (string key in keyColumns)
                    {
                        htype[key].Add(hData);
                    }
                }
                else
                {
                    hDataList.Add(hData);
                }
            }
            
            return htype;
        }

        protected virtual void BindChildren(ContainerGridRecord parentRow,
            IHierarchicalEnumerable hEnumerable, int level)
        {
            // The row is flagged as populated before any binding takes place.
            parentRow.Populated = true;
            Dictionary<string, List<IHierarchyData>> hEnumData = this.GetRowIslandsData(hEnumerable);
            
            if (this._hierarchicalGrid.AutoGenerateBands && this._hierarchicalGrid.Bands.Count == 0)
            {
                foreach (KeyValuePair<string, List<IHierarchyData>> kvp in hEnumData)
                {
                    string dataMemberName = kvp.Key;
                    List<IHierarchyData> dataMemberObjects = kvp.Value;

                    if (dataMemberObjects.Count == 0)
                    {
                        continue;
                    }
                    ContainerGrid gridLayout = parentRow.GetRowIsland(dataMemberName);
                    this.BindGrid(gridLayout, dataMemberObjects, level);
                }
                return;
            }

            // A self-referencing grid reuses its main band as the child island when data exists
            // for the main DataMember or the owner band has empty-row-island bands.
            if (parentRow.Owner.ControlMain.IsSelfReference)
            {
                string memberName = parentRow.Owner.ControlMain.DataMember;
                if (hEnumData.ContainsKey(memberName) ||
                    (parentRow.OwnerControl.Band != null && parentRow.OwnerControl.Band.HasEmptyRowIslandBands))
                {
                    parentRow.GetRowIsland(parentRow.Owner.ControlMain.Band);
                }
            }

            // only create a row island if we have data for it, otherwise we will disable expansions
            if (parentRow.Owner.ControlMain.Bands != null)
            {
                foreach (IBand gridConfig in parentRow.Owner.ControlMain.Bands)
                {
                    // An island is created when data exists for the band or the band allows empty
                    // islands or childless population. Otherwise, on non-AJAX requests, an
                    // existing island for that member is removed.
                    if ( hEnumData.ContainsKey( gridConfig.DataMember ) 
                        || gridConfig.EnableEmptyRowIslands
                        || gridConfig.EnableChildlessRowsPopulation
                        )
                    {
                        parentRow.GetRowIsland(gridConfig);
                    }
                    else if (!AppSettings.IsAjaxPostBack && parentRow.HasRowIslands)           
                    {
                        // Don't destroy a footer grid that is contained in our parent row. Getting rid of it
                        // on postback cycles would break the footer recalculations.
                        ContainerGrid footerGridTest = parentRow.RowIslands.FindByDataMember(gridConfig.DataMember);
                        if (footerGridTest != null)
                        {
                            parentRow.RowIslands.Remove(footerGridTest); // delete unpopulated row islands on ReactDataOperation
                        }                        
                    }
                }
            }

            // Binds every island the row now holds, including islands kept from earlier requests.
            foreach (ContainerGrid rowIslandGrid in parentRow.RowIslands)
            {
                object rowIslandGridChildren;
                if (hEnumData.ContainsKey(rowIslandGrid.DataMember))
                {
                    rowIslandGridChildren = hEnumData[rowIslandGrid.DataMember];
                }
                else
                {
                    //design-time optimization: the datasource's not there, so use an existing object from the grid's band
                    rowIslandGridChildren = this._dataBot.GetEmptyData(parentRow.DataPath + "/" + rowIslandGrid.DataMember);
                }
                this.BindGrid(rowIslandGrid, rowIslandGridChildren, level); //bind the row island grid as normal
            }
        }

        /// <summary>
        /// A value of -1 for either depth means no limit. Example: InitialDataBindDepth 1 and
        /// MaxDataBindDepth -1 bind children for rows at level 0. At level 1, checkChildren is
        /// false, so rows that have children are only marked IsEmptyParent. DataSource is set
        /// before RowIslandDataBinding fires. RowIslandDataBound fires after all rows and their
        /// descendants are bound.
        /// </summary>
        protected internal virtual void BindGrid(ContainerGrid grid, object dataSource, int level)
        {
            int initDepth = this._designMode ? 1 : this._hierarchicalGrid.InitialDataBindDepth;
            int maxDepth = this._designMode ? 1 : this._hierarchicalGrid.MaxDataBindDepth;

            grid.DataSource = dataSource;
            this._hierarchicalGrid.OnRowIslandDataBinding(new RowIslandEventArgs(grid));
            grid.DataBindInternal();

            bool checkChildren = ((maxDepth == -1 || level < maxDepth) && (initDepth == -1 || level < initDepth));

            for (int i = 0; i < grid.Rows.Count; i++)
            {
                ContainerGridRecord record = grid.Rows[i];
                if (record != null )
                {
                    // InitialExpandDepth support for custom add rows
                    if (grid.Page != null && !grid.Page.IsPostBack && grid.MainGrid.HandlesInitializeRow)
                    {
                        if (grid.MainGrid.InitialExpandDepth == -1 || grid.Level < grid.MainGrid.InitialExpandDepth)
                            record.Expanded = true;
                    }
                    // Each DataItem must be an IHierarchyData. Its Path becomes the row's
                    // DataPath, which later supplies placeholder and child lookups.
                    IHierarchyData hData = (IHierarchyData)record.DataItem;
                    record.DataPath = hData.Path;

                    if (checkChildren &&
                        (hData.HasChildren || (grid.Band != null && grid.Band.HasEmptyRowIslandBands)))
                    {
                        // Only the first record that has children should get populated at designtime. We 
                        // only check the hData.HasChildren for the first record because we assume that the 
                        // the hierarchy is all of the same type and if the first record has kids, then the 
                        // others do too
                        if (this._designMode && i > 0)
                        {
                            record.IsEmptyParent = true;
                            continue;
                        }

                        IHierarchicalEnumerable children = hData.GetChildren();
                        this.BindChildren(record, children, level + 1);
                    }
                    else if (hData.HasChildren || (grid.Band != null && grid.Band.HasEmptyRowIslandBands))
                    {
                        record.IsEmptyParent = true;
                    }
                    else if (!AppSettings.IsAjaxPostBack && record.HasRowIslands)           
                    {
                        // Childless rows drop stale islands on non-AJAX requests, unless the first
                        // island is manual load-on-demand.
                        if (record.RowIslands.Count > 0 && record.RowIslands[0].IsManualLoadOnDemand == true)
                            continue;
                        record.RowIslands.Clear();
                    }
                }
            }
            this._hierarchicalGrid.OnRowIslandDataBound(new RowIslandEventArgs(grid));
        }

        protected internal IHierarchicalEnumerable GetHierarchicalEnumerable(IHierarchicalDataObject rootObject, object dataSource)
        {
            // Each call analyses the source and builds a new bot through this class's factory.
            // Only a HierarchicalDataBot is accepted; anything else throws
            // InvalidOperationException.
            DataSourceType t = DataBot.AnalyzeDataSource(dataSource);
            HierarchicalDataBot hBot = this.CreateDataBindingBot(this.Control, dataSource, t) as HierarchicalDataBot;
            if (hBot == null)
            {
                throw new InvalidOperationException(SR.GetString("DataBot_UnknownDataSourceType", Control.ID));
            }
            IHierarchicalEnumerable returnView = hBot.GetHierarchicalData(rootObject);

            // The bot is stored before the null check, so it is kept even when the view turns out
            // to be null.
            this._dataBot = hBot;
            if (returnView == null)
            {
                throw new InvalidOperationException(SR.GetString("WHDG_DataSourceReturnedNullView", Control.ID));
            }
  
            return returnView;
        }

        /// <summary>
        /// Binds a row or header footer or other rows.
        /// Using the associated hierarchydata object of the row 
        /// bind the next level of children rows or Row Islands.
        /// </summary>
        /// <param name="row"></param>
        protected internal void BindRowChildren( ContainerGridRecord row )
        {
            object dataSource = this._hierarchicalGrid.GetDataSource();
            // No data source
            if (dataSource == null)
                return;
            // RootWebObject is set before the enumerable is requested, and the children are then
            // bound one level below the row.
            this.RootWebObject = row; 
            IHierarchicalEnumerable child = this.GetHierarchicalEnumerable(row, dataSource );
            
            this.BindChildren(row, child, row.Level + 1);
        }

        /// <summary>
        /// Binds the row island grid 
        /// </summary>
        /// <param name="rowIsland"></param>
        protected internal void BindRowIsland(ContainerGrid rowIsland)
        {
            object ds = this._hierarchicalGrid.GetDataSource();
            if (ds == null)
            {
                return;
            }

            // The root is the grid's RootItem for top-level islands and the parent row for nested
            // ones; it is null when there is no parent row.
            if (rowIsland.Level == 0)
            {
                this.RootWebObject = this._hierarchicalGrid.RootItem;
            }
            else if (rowIsland.ParentRow != null)
            {
                this.RootWebObject = rowIsland.ParentRow;
            } 
            else
            {
                this.RootWebObject = null;
            }

            bool useEmptyObjects = false;
            IHierarchicalEnumerable view = this.GetHierarchicalEnumerable(this.RootWebObject, ds);
            // A named DataMember selects its own group; an empty DataMember takes the first group.
            List<IHierarchyData> rowIslandView = this.GetDataByDataMember(rowIsland.DataMember, view);

            // When no data is found, the island still binds if the band allows empty or childless
            // islands, or if the island has an empty-rows template, has columns or is at the top
            // level. In that case it binds to the bot's placeholder for parent DataPath + "/" +
            // member, or for just the member at the top.
            if (rowIslandView == null
                //if the data was empty, but there's an empty rows template, we want to populate some dummies
                && ((rowIsland.Band != null && (rowIsland.Band.EnableEmptyRowIslands || rowIsland.Band.EnableChildlessRowsPopulation)) || // Support EnableEmptyRowIslands
                (rowIsland.HasEmptyRowsTemplate || rowIsland.Columns.Count > 0 || rowIsland.Level == 0)))
            {
                rowIslandView = this._emptyData;
                useEmptyObjects = true;
            }

            if (rowIslandView != null)
                this.BindGrid(rowIsland, !useEmptyObjects ? rowIslandView : 
                    this._dataBot.GetEmptyData( (rowIsland.ParentRow != null? rowIsland.ParentRow.DataPath + "/" : "") 
                    + rowIsland.DataMember), rowIsland.Level);

            if (rowIslandView != null)
            {
                // The count comes from the grouped items, so it is 0 when placeholder data was
                // bound.
                rowIsland.TotalRowCount = rowIslandView.Count;
                
            }
            else if (rowIsland != null)
            {
                // We need to clear out all rows, if a thing is wiped out.
                if (rowIsland.RequireRecordsClear || !rowIsland.EnableDataViewState)
                {
                    if (!rowIsland.EnableDataViewState)
                        rowIsland.DataSource = null;
                    rowIsland.TotalRowCount = -1;
                    rowIsland.Rows.Clear();
                }
            }
        }

        /// <summary>
        /// Returns null when the named member has no group, or when the enumerable produced no
        /// items at all.
        /// </summary>
        private List<IHierarchyData> GetDataByDataMember(string dataMember, IHierarchicalEnumerable hEnumerable)
        {
            Dictionary<string, List<IHierarchyData>> htype = this.GetRowIslandsData(hEnumerable);
            if (!string.IsNullOrEmpty(dataMember))
            {
                if (htype.ContainsKey(dataMember))
                {
                    return htype[dataMember];
                }
                return null;
            }
            IEnumerator<List<IHierarchyData>> enum2 = htype.Values.GetEnumerator();
            if (enum2.MoveNext())
            {
                return enum2.Current;
            }
            return null;
        }

        /// <summary>
        /// Repeats BindRowIsland's lookup without binding, returning 0 when there is no data source
        /// or no group. As a side effect it replaces the main grid manager's stored bot.
        /// </summary>
        internal int RowIslandRowsCount(ContainerGrid rowIsland)
        {
            IHierarchicalDataObject rootObject = null;
            if (rowIsland.Level == 0)
            {
                rootObject = rowIsland.MainGrid.RootItem;
            }
            else if (rowIsland.ParentRow != null)
            {
                rootObject = rowIsland.ParentRow;
            }

            object ds = rowIsland.MainGrid.GetDataSource();
            if (ds == null)
            {
                return 0;
            }
            IHierarchicalEnumerable view = rowIsland.MainGrid.DataBindingManager.GetHierarchicalEnumerable(rootObject, ds);
            List<IHierarchyData> rowIslandView = rowIsland.MainGrid.DataBindingManager.GetDataByDataMember(rowIsland.DataMember, view);
            if (rowIslandView == null)
            {
                return 0;
            }
            return rowIslandView.Count;
        }


        #endregion
    }    
}
