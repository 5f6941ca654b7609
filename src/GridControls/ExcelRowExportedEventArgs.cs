namespace Infragistics.Web.UI.GridControls
{
    using Infragistics.Documents.Excel;

    //
    // Summary:
    //     Event arguments related to the ExcelExporter's RowExported and RowExporting events
    public class ExcelRowExportedEventArgs : BaseExportRowEventArgs
    {
        /// <summary>
        /// These fields shadow nothing in the base and are set once by the constructors, so each
        /// value holds for the whole event.
        /// </summary>
        private WorksheetRow _worksheetRow;
        private Worksheet _worksheet;
        private int _currentRowIndex, _currentColumnIndex, _currentOutlineLevel;
        //
        // Summary:
        //     Initializes a new instance of the ExcelRowExportedEventArgs class.

        internal ExcelRowExportedEventArgs(Worksheet ws, WorksheetRow worksheetRow, int rowIndex, int columnIndex, int outlineLevel, bool isHeader, bool isFooter, bool isSummary)
            : base(null, isHeader, isFooter, isSummary)
        {
            _worksheet = ws;
            _worksheetRow = worksheetRow;
            _currentRowIndex = rowIndex;
            _currentColumnIndex = columnIndex;
            _currentOutlineLevel = outlineLevel;
        }

        /// <summary>
        /// Same as the overload above but keeps the source GridRecord in the base args.
        /// </summary>
        internal ExcelRowExportedEventArgs(Worksheet ws, WorksheetRow worksheetRow, int rowIndex, int columnIndex, int outlineLevel, GridRecord gridRow, bool isHeader, bool isFooter, bool isSummary)
            : base(gridRow, isHeader, isFooter, isSummary)
        {
            _worksheet = ws;
            _worksheetRow = worksheetRow;
            _currentRowIndex = rowIndex;
            _currentColumnIndex = columnIndex;
            _currentOutlineLevel = outlineLevel;
        }


        /// <summary>
        /// The WorksheetRow that was generated
        /// from the GridRecord during the export
        /// </summary>
        public WorksheetRow WorksheetRow
        {
            get
            {
                return _worksheetRow;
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
