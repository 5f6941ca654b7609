/*
 * Cell-exported arguments for a summary cell. The ControlDataField it belongs to is kept in a
 * private field and returned by GridCell, while the worksheet, cell, indexes and flags go to the
 * base.
 */
namespace Infragistics.Web.UI.GridControls
{
    using Infragistics.Documents.Excel;

    //
    // Summary:
    //     Event arguments related to the ExcelExporter's cell events
    public class SummaryCellExportedEventArgs : ExcelCellExportedEventArgs
    {
        private ControlDataField summaryCell;
        public SummaryCellExportedEventArgs(ControlDataField summaryCell, Worksheet ws, WorksheetCell worksheetCell, int rowIndex, int columnIndex, int outlineLevel, bool isHeader, bool isFooter, bool isSummary)
            : base(ws, worksheetCell, rowIndex, columnIndex, outlineLevel, isHeader, isFooter, isSummary)
        {
            this.summaryCell = summaryCell;
        }

        public ControlDataField GridCell
        {

            get
            {
                // There is no setter and no null check, so this is exactly the constructor
                // argument for the life of the instance.
                return summaryCell;
            }
        }
    }
}
