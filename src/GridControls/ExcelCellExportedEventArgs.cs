namespace Infragistics.Web.UI.GridControls
{
    using Infragistics.Documents.Excel;

    //
    // Summary:
    //     Event arguments related to the ExcelExporter's cell events
    public class ExcelCellExportedEventArgs : BaseExportCellEventArgs
    {
        private WorksheetCell _worksheetCell;
        private Worksheet _worksheet;
        private int _currentRowIndex , _currentColumnIndex, _currentOutlineLevel ;
        //
        // Summary:
        //     Initializes a new instance of the ExcelCellExportedEventArgs class.

        internal ExcelCellExportedEventArgs(Worksheet ws, WorksheetCell worksheetCell, int rowIndex, int columnIndex, int outlineLevel, bool isHeader, bool isFooter, bool isSummary)
            : base(null, isHeaderCell: isHeader, isFooterCell: isFooter, isSummaryCell: isSummary, summary: null)
        {
            _worksheet = ws;
            _worksheetCell = worksheetCell;
            _currentRowIndex = rowIndex;
            _currentColumnIndex = columnIndex;
            _currentOutlineLevel = outlineLevel;
        }


        /// <summary>
        /// The target spreadsheet cell written for this grid cell.
        /// </summary>
        public WorksheetCell WorksheetCell
        {
            get
            {
                return _worksheetCell;
            }
        }

        /// <summary>
        /// The worksheet used during the export
        /// </summary>
        public Worksheet Worksheet
        {
            get { return _worksheet; }
        }

        /// <summary>
        /// Gets the rowIndex of the currently exported row
        /// </summary>
        public int CurrentRowIndex
        {
            get { return _currentRowIndex; }
        }


        /// <summary>
        /// Gets the colIndex of the currently exported col
        /// </summary>
        public int CurrentColumnIndex
        {
            get { return _currentColumnIndex; }
        }

        /// <summary>
        /// Gets the outline level of the row.
        /// </summary>
        public int CurrentOutlineLevel
        {
            get { return _currentOutlineLevel; }
        }
    }
}
