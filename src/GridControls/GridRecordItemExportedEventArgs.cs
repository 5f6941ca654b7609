/*
 * Cell-exported arguments built from a GridRecordItem. The constructor sends the worksheet, cell,
 * indexes and flags to the base, then stores the grid cell in the inherited gridCell field.
 */
namespace Infragistics.Web.UI.GridControls
{
    using Infragistics.Documents.Excel;
    using Infragistics.Web.UI.GridControls;


    //
    // Summary:
    //     Event arguments related to the ExcelExporter's cell events
    public class GridRecordItemExportedEventArgs : ExcelCellExportedEventArgs
    {
        public GridRecordItemExportedEventArgs(GridRecordItem cell, Worksheet ws, WorksheetCell worksheetCell, int rowIndex, int columnIndex, int outlineLevel, bool isHeader, bool isFooter, bool isSummary)
            : base(ws, worksheetCell, rowIndex, columnIndex, outlineLevel, isHeader, isFooter, isSummary)
        {
            // Runs after the base constructors, so this value replaces whatever they left in
            // gridCell.
            this.gridCell = cell;
        }
    }
}
