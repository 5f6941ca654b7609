/*
 * Tracks which columns a grid is sorted by and in which direction, along with the client events
 * and event data for sorting. SortedColumnInfo identifies a column by its IDPair and resolves it
 * against the grid's fields when asked. SortedColumnInfoCollection's Add overloads update an
 * existing entry instead of adding a second one for the same key and refuse columns grouped in a
 * ContainerGrid's band. After most changes the collection asks the grid to clear records or
 * rebind, depending on view state and loading conditions.
 */
using System;
using System.Data;
using System.Web;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Runtime;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Keeps the field collection it was built with; the id and direction can be replaced, and
    /// Column looks the field up afresh on each read.
    /// </summary>
    public class SortedColumnInfo
    {
        private SortDirection _sortDirection;
        private FieldCollection _fields;
        private IDPair _columnID;

        public SortedColumnInfo(FieldCollection fieldCollection, IDPair columnID, SortDirection direction)
        {
            _fields = fieldCollection;
            _columnID = columnID;
            _sortDirection = direction;
        }

        public SortDirection SortDirection
        {
            get
            {
                return _sortDirection;
            }

            set
            {
                _sortDirection = value;
            }
        }
        public IDPair ColumnID
        {
            get
            {
                return _columnID;
            }

            set
            {
                _columnID = value;
            }
        }
        public string ColumnKey
        {
            get
            {
                if ( _columnID != null )
                {
                    // The key is the first element of the IDPair's key array, cast to string; it
                    // is null if that element is not a string.
                    return _columnID.Key[0] as string;
                }
                return string.Empty;
            }
        }
        public int ColumnIndex
        {
            get
            {
                if ( _columnID != null )
                {
                    return _columnID.Index;
                }
                return -1;
            }
        }
        public GridField Column
        {
            get
            {
                if ( _fields != null && _columnID != null )
                {
                    // Resolved through FromIDPair on each read, so it follows the current fields;
                    // null without fields or id, or when the result is not a GridField.
                    return _fields.FromIDPair( _columnID ) as GridField;
                }
                return null;
            }
        }

    }

    /// <summary>
    /// Sorted column entries for one grid, held in the base InnerList.
    /// </summary>
    public class SortedColumnInfoCollection : CollectionBase
    {

        private WebDataGrid _grid;

        public SortedColumnInfoCollection(WebDataGrid grid)
        {
            _grid = grid;
        }

        private void ValidateColumnNotGrouped( string columnKey )
        {
            if ( IsColumnGrouped( columnKey ) )
            {
                // The message text is formatted with the column key.
                throw new Exception( string.Format( SR.GetString( "WHDG_GroupedSortedException" ) , columnKey ) );
            }
        }

        private bool IsColumnGrouped( string columnKey )
        {
            // Only a ContainerGrid can report a grouped column, and only when its band exists,
            // grouping is enabled and GroupedColumns has an entry for the key.
            if ( _grid is ContainerGrid )
            {
                ContainerGrid iParentGrid = _grid as ContainerGrid;
                if ( iParentGrid.Band != null && iParentGrid.Band.GroupingSettings.EnableColumnGroupingResolved && iParentGrid.Band.GroupingSettings.GroupedColumns[ columnKey ] != null )
                {
                   return true;
                }
            }
            return false;
        }

        internal void Add(SortedColumnInfo item)
        {
            // This internal overload ignores null, grouped and already present columns instead of
            // throwing, and does not ask the grid to rebind.
            if (item == null || IsColumnGrouped(item.ColumnKey) || Contains(item.ColumnKey))
            {
                return;
            }

            InnerList.Add(item);
        }

        /// <summary>
        /// An existing entry for the key only has its direction changed, so the column appears
        /// once; either way the grid is asked to rebind. A null column does nothing.
        /// </summary>
        public void Add(GridField column, SortDirection sortDirection)
        {
            if ( column != null )
            {
                ValidateColumnNotGrouped( column.Key );
                if ( !Contains( column.Key ) )
                {
                    // The field collection comes from the column's own grid, not from _grid.
                    InnerList.Add( new SortedColumnInfo( column.OwnerCollection.Grid.Fields, column.IDPair, sortDirection ) );
                }
                else
                {
                    this[ column.Key ].SortDirection = sortDirection;
                }
                RequestGridToDataBinding();
            }
        }
        public void Add(string columnKey, SortDirection sortDirection)
        {
            if (string.IsNullOrEmpty(columnKey))
            {
                return;
            }
            
            ValidateColumnNotGrouped( columnKey );

            if (!Contains(columnKey))
            {
                // The id is built from the key alone with index -1, so ColumnIndex reads -1 for
                // entries added by key.
                InnerList.Add(new SortedColumnInfo(_grid.Fields, new IDPair( new object[] { columnKey } , -1 ), sortDirection));
            }
            else
            {
                this[ columnKey ].SortDirection = sortDirection;
            }
            RequestGridToDataBinding();
        }

        public int IndexOf(SortedColumnInfo item)
        {
            return InnerList.IndexOf(item);
        }

        public void Insert(int index, SortedColumnInfo item)
        {
            if (item != null)
            {
                // Insert checks grouping only; it places the entry at index whether or not the key
                // is already present.
                ValidateColumnNotGrouped( item.ColumnKey );
                InnerList.Insert(index, item);
                RequestGridToDataBinding();
            }
        }

        public bool Contains(SortedColumnInfo item)
        {
            return InnerList.Contains(item);
        }
        /// <summary>
        /// Finds a match by ordinal string equality in a linear scan.
        /// </summary>
        public bool Contains(string key)
        {
            for (int i = 0; i < InnerList.Count; i++)
            {
                if (((SortedColumnInfo)InnerList[i]).ColumnKey == key)
                {
                    return true;
                }
            }
            return false;
        }

        public void Remove(SortedColumnInfo item)
        {
            // A rebind is requested even when the item was not in the list.
            InnerList.Remove(item);
            RequestGridToDataBinding();
        }

        protected override void OnClear()
        {
            // A ContainerGrid keeps its current sort expression as the old one before the entries
            // are cleared.
            if (_grid is ContainerGrid)
            {
                _grid.Behaviors.Sorting.OldSortExpression = _grid.Behaviors.Sorting.Sort;
            }

            base.OnClear();
            RequestGridToDataBinding();
        }

        public SortedColumnInfo this[int index]
        {
            get
            {
                return (SortedColumnInfo)InnerList[index];
            }
            set
            {
                InnerList[index] = value;
                RequestGridToDataBinding();
            }
        }
        public SortedColumnInfo this[string key] 
        {
            get
            {
                // Returns the first entry with the key, or null when none matches.
                for (int i = 0; i < InnerList.Count; i++)
                {
                    if (((SortedColumnInfo)InnerList[i]).ColumnKey == key)
                    {
                        return ((SortedColumnInfo)InnerList[i]);
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Makes two separate decisions. A ContainerGrid whose post data has been processed, or
        /// that loads manually on demand while its parent populates, must clear its records. Any
        /// grid rebinds when data view state is off, or when it is on and sorting client state has
        /// loaded or that same manual load case holds.
        /// </summary>
        private void RequestGridToDataBinding()
        {
            ContainerGrid iParentGrid = _grid as ContainerGrid;
            if (iParentGrid != null)
            {
                if (iParentGrid.IsPostDataChangedProccessed || (iParentGrid.IsManualLoadOnDemand && iParentGrid.IsParentProcessingPopulatingLogic))
                {
                    _grid.RequireRecordsClear = true;
                }
            }

            if (_grid != null)
            {
                if(       !_grid.EnableDataViewState
                       || 
                          (_grid.EnableDataViewState && (_grid.Behaviors.Sorting.IsClientStateLoaded || (iParentGrid != null && iParentGrid.IsManualLoadOnDemand && iParentGrid.IsParentProcessingPopulatingLogic))))
                {
                    _grid.RequireDataBinding( true );
                }
            }
        }
    }

    public class SortingClientEvents : BehaviorClientEventsBase
    {
        /// <summary>
        /// These ids select the stored handler names and drive PostBackAction.
        /// </summary>
        const int COLUMN_SORTING_ID = 3;
        const int COLUMN_SORTED_ID = 4;
        const int NUMBER_OF_PROPERTIES_LOCAL = 2;
        /// <summary>
        /// Registered with the base through AddNames in the constructor.
        /// </summary>
        string[] namesLocal = new string[NUMBER_OF_PROPERTIES_LOCAL] { "ColumnSorting", "ColumnSorted" };

        #region Constructor

        protected const int NumberOfProperties = 5;
        private Sorting _sorting;

        public SortingClientEvents(WebDataGrid owner, Sorting sorting, bool trackViewState)
            : base(owner, trackViewState) 
        {
            AddNames(namesLocal);
            _sorting = sorting;
        }
        #endregion //Constructor

        private Sorting Sorting
        {
            get
            {
                return _sorting;
            }
        }

        #region Client Properties
        /// <summary>
        /// Gets/sets the name of a JavaScript function called when a column is about to be sorted.
        /// </summary>
        [ClientSideEventArguments( new string[]{ "sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.SortingEventArgs" } )] 
        [DefaultValue( "" )]
        [NotifyParentProperty( true )]
        [LocalizedDescription( "LE_Sorting_ColumnSorting" )]
        [Editor( "Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof( System.Drawing.Design.UITypeEditor ) )]
        [SwitchToDesignView( true )]
        public string ColumnSorting
        {
            get { return GetProperty( COLUMN_SORTING_ID ); }
            set { SetProperty( COLUMN_SORTING_ID, value ); }
        }

        /// <summary>
        /// Gets/sets the name of a JavaScript function called after a column has been sorted.
        /// </summary>
        [SwitchToDesignView( true )]
        [ClientSideEventArguments( new string[] { "sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.SortedEventArgs" } )]
        [DefaultValue( "" )]
        [NotifyParentProperty( true )]
        [LocalizedDescription( "LE_Sorting_ColumnSorted" )]
        [Editor( "Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof( System.Drawing.Design.UITypeEditor ) )]
        public string ColumnSorted
        {
            get { return GetProperty( COLUMN_SORTED_ID ); }
            set { SetProperty( COLUMN_SORTED_ID, value ); }
        }

        #endregion  //Client Properties

        /// <summary>
        /// The sorting event posts back asynchronously when the grid uses Ajax and with a full
        /// postback otherwise; the sorted event never posts back; other ids fall to the base.
        /// </summary>
        protected override AutoPostBackFlag PostBackAction( int indexOfClientEventName )
        {
            if (indexOfClientEventName == COLUMN_SORTING_ID)
            {
                if (Sorting.Grid.EnableAjax)
                {
                    return AutoPostBackFlag.Async;
                }
                return AutoPostBackFlag.On;
            }
            if (indexOfClientEventName == COLUMN_SORTED_ID)
            {
                return AutoPostBackFlag.Off;
            }
            return base.PostBackAction(indexOfClientEventName);
        }
    }

    /// <summary>
    /// Carries the grid's sorted column collection and a column to sorting event handlers.
    /// </summary>
    public class SortingEventArgs : EventArgs
    {
        private SortedColumnInfoCollection _sortedColumns;
        private ControlDataField _column;

        public SortingEventArgs(SortedColumnInfoCollection sortedColumns, ControlDataField column)
        {
            _sortedColumns = sortedColumns;
            _column = column;
        }

        public SortedColumnInfoCollection SortedColumns
        {
            get
            {
                return _sortedColumns;
            }
        }


        public ControlDataField Column
        {
            get
            {
                return _column;
            }
        }
    }
}
