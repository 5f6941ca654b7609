using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Web.UI.GridControls
{
    #region SelectedCellCollection
    /// <summary>
    /// The cells selected in a grid. A cell is held by the ID pair of its row and column, so a
    /// selected cell that is not on the current page of rows stays selected and reads as null.
    /// </summary>
    public class SelectedCellCollection : IEnumerable<GridRecordItem>
    {
        private WebDataGrid _grid;

        /// <summary>
        /// The ID pairs of the selected cells, in the order of selection.
        /// </summary>
        internal List<ItemIDPair> _idPairs = new List<ItemIDPair>();

        /// <summary>
        /// Initializes a new instance of the SelectedCellCollection class.
        /// </summary>
        /// <param name="grid">The grid whose cells are selected.</param>
        public SelectedCellCollection(WebDataGrid grid)
        {
            this._grid = grid;
        }

        /// <summary>
        /// The number of selected cells.
        /// </summary>
        public int Count
        {
            get { return this._idPairs.Count; }
        }

        /// <summary>
        /// Gets the selected cell at an index, or null when the cell is not among the grid's rows.
        /// </summary>
        public GridRecordItem this[int index]
        {
            get { return this._grid.Rows.GetCellFromIDPair(this._idPairs[index]); }
        }

        /// <summary>
        /// Adds a cell to the selection.
        /// </summary>
        public void Add(GridRecordItem cell)
        {
            this._idPairs.Add(cell.IDPair);
        }

        /// <summary>
        /// Adds the cell with the ID pair to the selection.
        /// </summary>
        public void Add(ItemIDPair idPair)
        {
            this._idPairs.Add(idPair);
        }

        /// <summary>
        /// Adds the cell with the ID pair, in the form the client sends it, to the selection.
        /// </summary>
        public void Add(Dictionary<string, object> idPair)
        {
            ItemIDPair pair = idPair as ItemIDPair;
            this._idPairs.Add(pair != null ? pair : new ItemIDPair(idPair));
        }

        /// <summary>
        /// Returns the ID pair of the selected cell at an index.
        /// </summary>
        public ItemIDPair GetIDPair(int index)
        {
            return this._idPairs[index];
        }

        /// <summary>
        /// Removes a cell from the selection.
        /// </summary>
        public void Remove(GridRecordItem cell)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i] == cell)
                {
                    this.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// Removes the selected cell at an index.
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
        /// Returns an enumerator over the selected cells.
        /// </summary>
        public IEnumerator<GridRecordItem> GetEnumerator()
        {
            for (int i = 0; i < this.Count; i++)
                yield return this[i];
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
    #endregion //SelectedCellCollection

    #region SelectedRowCollection
    /// <summary>
    /// The rows selected in a grid. A row is held by its ID pair, so a selected row that is not
    /// on the current page of rows stays selected and reads as null.
    /// </summary>
    public class SelectedRowCollection : IEnumerable<GridRecord>
    {
        private WebDataGrid _grid;

        /// <summary>
        /// The ID pairs of the selected rows, in the order of selection.
        /// </summary>
        internal List<IDPair> _idPairs = new List<IDPair>();

        /// <summary>
        /// Initializes a new instance of the SelectedRowCollection class.
        /// </summary>
        /// <param name="grid">The grid whose rows are selected.</param>
        public SelectedRowCollection(WebDataGrid grid)
        {
            this._grid = grid;
        }

        /// <summary>
        /// The number of selected rows.
        /// </summary>
        public int Count
        {
            get { return this._idPairs.Count; }
        }

        /// <summary>
        /// Gets the selected row at an index, or null when the row is not among the grid's rows.
        /// </summary>
        public GridRecord this[int index]
        {
            get { return this._grid.Rows.FromIDPair(this._idPairs[index]); }
        }

        /// <summary>
        /// Adds a row to the selection.
        /// </summary>
        public void Add(GridRecord row)
        {
            this._idPairs.Add(row.IDPair);
        }

        /// <summary>
        /// Adds the row with the ID pair to the selection.
        /// </summary>
        public void Add(IDPair idPair)
        {
            this._idPairs.Add(idPair);
        }

        /// <summary>
        /// Adds the row with the ID pair, in the form the client sends it, to the selection.
        /// </summary>
        public void Add(Dictionary<string, object> idPair)
        {
            IDPair pair = idPair as IDPair;
            this._idPairs.Add(pair != null ? pair : new IDPair(idPair));
        }

        /// <summary>
        /// Returns the ID pair of the selected row at an index.
        /// </summary>
        public IDPair GetIDPair(int index)
        {
            return this._idPairs[index];
        }

        /// <summary>
        /// Removes a row from the selection.
        /// </summary>
        public void Remove(GridRecord row)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i] == row)
                {
                    this.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// Removes the selected row at an index.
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
        /// Returns an enumerator over the selected rows.
        /// </summary>
        public IEnumerator<GridRecord> GetEnumerator()
        {
            for (int i = 0; i < this.Count; i++)
                yield return this[i];
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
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
