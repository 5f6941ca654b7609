/*
 * Summary-cell arguments built on the cell-exporting base, so a handler sees the ControlDataField
 * through GridCell and can also set Cancel. Everything else is passed to the base constructor.
 */
namespace Infragistics.Web.UI.GridControls
{
    using Infragistics.Documents.Excel;
    //
    // Summary:
    //     Event arguments related to the ExcelExporter's cell events
    public class SummaryCellExportingEventArgs : ExcelCellExportingEventArgs
    {
        private ControlDataField summaryCell;
        public SummaryCellExportingEventArgs(ControlDataField summaryCell, Worksheet ws, WorksheetCell worksheetCell, int rowIndex, int columnIndex, int outlineLevel, bool isHeader, bool isFooter, bool isSummary)
            : base(ws, worksheetCell, rowIndex, columnIndex, outlineLevel, isHeader, isFooter, isSummary)
        {
            // Kept as given, including null, and GridCell returns it unchanged.
            this.summaryCell = summaryCell;
        }

        public ControlDataField GridCell
        {
            get
            {
                return summaryCell;
            }
        }


    }
}
