namespace Infragistics.Web.UI.GridControls
{
    using System;
    using Infragistics.Documents.Excel;
    //
    // Summary:
    //     Event arguments related to the ExcelExporter's events.
    public class ExcelExportingEventArgs : EventArgs
    {
        private Worksheet _worksheet;
        /// <summary>
        /// Protected so the derived "after" args can expose this value read-only through a hiding
        /// property.
        /// </summary>
        protected int _currentRowIndex;
        private int _currentColumnIndex;
        private int _currentOutlineLevel;
        //
        // Summary:
        //     Initializes a new instance of the ExcelExportingEventArgs class.
        //
        // Parameters:
        //   ws:
        //     The worksheet used during the export.
        //
        //   rowIndex:
        //     The row index.
        //
        //   columnIndex:
        //     The column index.
        //
        //   outlineLevel:
        //     The outline level.
        public ExcelExportingEventArgs(Worksheet ws, int rowIndex, int columnIndex, int outlineLevel)
        {
            // No argument is checked here, so a null worksheet or a negative index passes straight
            // through to the getters.
            _worksheet = ws;
            _currentRowIndex = rowIndex;
            _currentColumnIndex = columnIndex;
            _currentOutlineLevel = outlineLevel;
        }

        /// <summary>
        /// Gets or sets a boolean
        /// logic indicating whether or not the event can be
        /// canceled.
        /// </summary>
        public virtual bool Cancel { get; set; }

        /// <summary>
        /// The worksheet used during the export
        /// </summary>
        public Worksheet Worksheet
        {
            get { return _worksheet; }
        }

        /// <summary>
        /// Gets or sets the row index in that
        /// is currently being exported
        /// </summary>
        public int CurrentRowIndex
        {
            get { return _currentRowIndex; }
            set
            {
                // Negative values are ignored silently, so the row index keeps its previous value
                // and never goes below zero through this setter.
                if (value >= 0)
                {
                    _currentRowIndex = value;
                }
            }
        }


        /// <summary>
        /// Gets the column index that is currently being exported.
        /// </summary>
        public int CurrentColumnIndex
        {
            // Column index and outline level have no setter, so handlers can only move the row
            // position.
            get { return _currentColumnIndex; }
        }

        /// <summary>
        /// Gets the outline level of the data that is currently
        /// being exported.
        /// </summary>
        public int CurrentOutlineLevel
        {
            get { return _currentOutlineLevel; }
        }
    }
}
