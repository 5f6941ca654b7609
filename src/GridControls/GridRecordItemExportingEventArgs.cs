/*
 * Like the record-item exported arguments, but derived from the cell-exporting base, so handlers
 * also get a settable Cancel. The GridRecordItem goes into the inherited gridCell field.
 */
namespace Infragistics.Web.UI.GridControls
{
    using Infragistics.Documents.Excel;
    using Infragistics.Web.UI.GridControls;


    //
    // Summary:
    //     Event arguments related to the ExcelExporter's cell events
    public class GridRecordItemExportingEventArgs : ExcelCellExportingEventArgs
    {
        public GridRecordItemExportingEventArgs(GridRecordItem cell, Worksheet ws, WorksheetCell worksheetCell, int rowIndex, int columnIndex, int outlineLevel, bool isHeader, bool isFooter, bool isSummary)
            : base(ws, worksheetCell, rowIndex, columnIndex, outlineLevel, isHeader, isFooter, isSummary)
        {
            // Set after the base chain runs, overriding any value it left in gridCell.
            this.gridCell = cell;
        }
    }
}
