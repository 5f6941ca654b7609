using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Web.UI.GridControls
{
    #region SelectedIDPairCollection
    /// <summary>
    /// The objects selected in a grid, held by their ID pairs in the order of selection, so a
    /// selected object that is not on the current page of rows stays selected and reads as null.
    /// </summary>
    /// <typeparam name="TItem">The selected object: a cell or a row.</typeparam>
    /// <typeparam name="TPair">The ID pair that the object is held by.</typeparam>
    public abstract class SelectedIDPairCollection<TItem, TPair> : IEnumerable<TItem>
        where TItem : class
        where TPair : Dictionary<string, object>
    {
        private WebDataGrid _grid;

        /// <summary>
        /// The ID pairs of the selected objects, in the order of selection.
        /// </summary>
        internal List<TPair> _idPairs = new List<TPair>();

        /// <summary>
        /// Initializes a new instance of the collection.
        /// </summary>
        /// <param name="grid">The grid whose objects are selected.</param>
        protected SelectedIDPairCollection(WebDataGrid grid)
        {
            this._grid = grid;
        }

        /// <summary>
        /// The grid whose objects are selected.
        /// </summary>
        protected WebDataGrid Grid
        {
            get { return this._grid; }
        }

        /// <summary>
        /// The number of selected objects.
        /// </summary>
        public int Count
        {
            get { return this._idPairs.Count; }
        }

        /// <summary>
        /// Gets the selected object at an index, or null when it is not among the grid's rows.
        /// </summary>
        public abstract TItem this[int index] { get; }

        /// <summary>
        /// Returns the ID pair of an object.
        /// </summary>
        protected abstract TPair GetIDPair(TItem item);

        /// <summary>
        /// Makes an ID pair from the form that the client sends it in.
        /// </summary>
        protected abstract TPair CreateIDPair(Dictionary<string, object> idPair);

        /// <summary>
        /// Adds an object to the selection.
        /// </summary>
        public void Add(TItem item)
        {
            this._idPairs.Add(this.GetIDPair(item));
        }

        /// <summary>
        /// Adds the object with the ID pair to the selection.
        /// </summary>
        public void Add(TPair idPair)
        {
            this._idPairs.Add(idPair);
        }

        /// <summary>
        /// Adds the object with the ID pair, in the form the client sends it, to the selection.
        /// </summary>
        public void Add(Dictionary<string, object> idPair)
        {
            TPair pair = idPair as TPair;
            this._idPairs.Add(pair != null ? pair : this.CreateIDPair(idPair));
        }

        /// <summary>
        /// Returns the ID pair of the selected object at an index.
        /// </summary>
        public TPair GetIDPair(int index)
        {
            return this._idPairs[index];
        }

        /// <summary>
        /// Removes an object from the selection.
        /// </summary>
        public void Remove(TItem item)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i] == item)
                {
                    this.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// Removes the selected object at an index.
        /// </summary>
        public void RemoveAt(int index)
        {
            this._idPairs.RemoveAt(index);
        }

        /// <summary>
        /// Clears the selection.
        /// </summary>
        public void Clear()
        {
            this._idPairs.Clear();
        }

        /// <summary>
        /// Returns an enumerator over the selected objects.
        /// </summary>
        public IEnumerator<TItem> GetEnumerator()
        {
            for (int i = 0; i < this.Count; i++)
                yield return this[i];
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
    #endregion //SelectedIDPairCollection

    #region SelectedCellCollection
    /// <summary>
    /// The cells selected in a grid, held by the ID pairs of their rows and columns.
    /// </summary>
    public class SelectedCellCollection : SelectedIDPairCollection<GridRecordItem, ItemIDPair>
    {
        /// <summary>
        /// Initializes a new instance of the SelectedCellCollection class.
        /// </summary>
        /// <param name="grid">The grid whose cells are selected.</param>
        public SelectedCellCollection(WebDataGrid grid)
            : base(grid)
        {
        }

        /// <summary>
        /// Gets the selected cell at an index, or null when the cell is not among the grid's rows.
        /// </summary>
        public override GridRecordItem this[int index]
        {
            get { return this.Grid.Rows.GetCellFromIDPair(this._idPairs[index]); }
        }

        protected override ItemIDPair GetIDPair(GridRecordItem cell)
        {
            return cell.IDPair;
        }

        protected override ItemIDPair CreateIDPair(Dictionary<string, object> idPair)
        {
            return new ItemIDPair(idPair);
        }
    }
    #endregion //SelectedCellCollection

    #region SelectedRowCollection
    /// <summary>
    /// The rows selected in a grid, held by their ID pairs.
    /// </summary>
    public class SelectedRowCollection : SelectedIDPairCollection<GridRecord, IDPair>
    {
        /// <summary>
        /// Initializes a new instance of the SelectedRowCollection class.
        /// </summary>
        /// <param name="grid">The grid whose rows are selected.</param>
        public SelectedRowCollection(WebDataGrid grid)
            : base(grid)
        {
        }

        /// <summary>
        /// Gets the selected row at an index, or null when the row is not among the grid's rows.
        /// </summary>
        public override GridRecord this[int index]
        {
            get { return this.Grid.Rows.FromIDPair(this._idPairs[index]); }
        }

        protected override IDPair GetIDPair(GridRecord row)
        {
            return row.IDPair;
        }

        protected override IDPair CreateIDPair(Dictionary<string, object> idPair)
        {
            return new IDPair(idPair);
        }
    }
    #endregion //SelectedRowCollection

    #region SelectedColumnCollection
    /// <summary>
    /// The columns selected in a grid.
    /// </summary>
    public class SelectedColumnCollection : IEnumerable<ControlDataField>
    {
        private WebDataGrid _grid;
        private List<ControlDataField> _columns = new List<ControlDataField>();

        /// <summary>
        /// Initializes a new instance of the SelectedColumnCollection class.
        /// </summary>
        /// <param name="grid">The grid whose columns are selected.</param>
        public SelectedColumnCollection(WebDataGrid grid)
        {
            this._grid = grid;
        }

        /// <summary>
        /// The number of selected columns.
        /// </summary>
        public int Count
        {
            get { return this._columns.Count; }
        }

        /// <summary>
        /// Gets the selected column at an index.
        /// </summary>
        public ControlDataField this[int index]
        {
            get { return this._columns[index]; }
        }

        /// <summary>
        /// Adds a column to the selection.
        /// </summary>
        public void Add(ControlDataField column)
        {
            this._columns.Add(column);
        }

        /// <summary>
        /// Removes a column from the selection.
        /// </summary>
        public void Remove(ControlDataField column)
        {
            this._columns.Remove(column);
        }

        /// <summary>
        /// Removes the selected column at an index.
        /// </summary>
        public void RemoveAt(int index)
        {
            this._columns.RemoveAt(index);
        }

        /// <summary>
        /// Clears the selection.
        /// </summary>
        public void Clear()
        {
            this._columns.Clear();
        }

        /// <summary>
        /// Returns an enumerator over the selected columns.
        /// </summary>
        public IEnumerator<ControlDataField> GetEnumerator()
        {
            return this._columns.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
    #endregion //SelectedColumnCollection

    #region Selection event args
    /// <summary>
    /// Event arguments of the cell selection change.
    /// </summary>
    public class SelectedCellEventArgs : EventArgs
    {
        private SelectedCellCollection _previousSelectedCells;
        private SelectedCellCollection _currentSelectedCells;

        /// <summary>
        /// Initializes a new instance of the SelectedCellEventArgs class.
        /// </summary>
        /// <param name="previousSelectedCells">The cells selected before the change.</param>
        /// <param name="currentSelectedCells">The cells selected after the change.</param>
        public SelectedCellEventArgs(SelectedCellCollection previousSelectedCells, SelectedCellCollection currentSelectedCells)
        {
            this._previousSelectedCells = previousSelectedCells;
            this._currentSelectedCells = currentSelectedCells;
        }

        /// <summary>
        /// The cells selected before the change.
        /// </summary>
        public SelectedCellCollection PreviousSelectedCells
        {
            get { return this._previousSelectedCells; }
        }

        /// <summary>
        /// The cells selected after the change.
        /// </summary>
        public SelectedCellCollection CurrentSelectedCells
        {
            get { return this._currentSelectedCells; }
        }
    }

    /// <summary>
    /// Event arguments of the row selection change.
    /// </summary>
    public class SelectedRowEventArgs : EventArgs
    {
        private SelectedRowCollection _previousSelectedRows;
        private SelectedRowCollection _currentSelectedRows;

        /// <summary>
        /// Initializes a new instance of the SelectedRowEventArgs class.
        /// </summary>
        /// <param name="previousSelectedRows">The rows selected before the change.</param>
        /// <param name="currentSelectedRows">The rows selected after the change.</param>
        public SelectedRowEventArgs(SelectedRowCollection previousSelectedRows, SelectedRowCollection currentSelectedRows)
        {
            this._previousSelectedRows = previousSelectedRows;
            this._currentSelectedRows = currentSelectedRows;
        }

        /// <summary>
        /// The rows selected before the change.
        /// </summary>
        public SelectedRowCollection PreviousSelectedRows
        {
            get { return this._previousSelectedRows; }
        }

        /// <summary>
        /// The rows selected after the change.
        /// </summary>
        public SelectedRowCollection CurrentSelectedRows
        {
            get { return this._currentSelectedRows; }
        }
    }

    /// <summary>
    /// Event arguments of the column selection change.
    /// </summary>
    public class SelectedColumnEventArgs : EventArgs
    {
        private SelectedColumnCollection _previousSelectedColumns;
        private SelectedColumnCollection _currentSelectedColumns;

        /// <summary>
        /// Initializes a new instance of the SelectedColumnEventArgs class.
        /// </summary>
        /// <param name="previousSelectedColumns">The columns selected before the change.</param>
        /// <param name="currentSelectedColumns">The columns selected after the change.</param>
        public SelectedColumnEventArgs(SelectedColumnCollection previousSelectedColumns, SelectedColumnCollection currentSelectedColumns)
        {
            this._previousSelectedColumns = previousSelectedColumns;
            this._currentSelectedColumns = currentSelectedColumns;
        }

        /// <summary>
        /// The columns selected before the change.
        /// </summary>
        public SelectedColumnCollection PreviousSelectedColumns
        {
            get { return this._previousSelectedColumns; }
        }

        /// <summary>
        /// The columns selected after the change.
        /// </summary>
        public SelectedColumnCollection CurrentSelectedColumns
        {
            get { return this._currentSelectedColumns; }
        }
    }
    #endregion //Selection event args
}
