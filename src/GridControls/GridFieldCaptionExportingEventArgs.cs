/*
 * Same shape as the caption-exported arguments, but built on the cell-exporting base. A handler
 * therefore gets a settable Cancel alongside the read-only caption in GridCell.
 */
namespace Infragistics.Web.UI.GridControls
{
    using Infragistics.Documents.Excel;

    //
    // Summary:
    //     Event arguments related to the ExcelExporter's cell events
    public class GridFieldCaptionExportingEventArgs : ExcelCellExportingEventArgs
    {
        private GridFieldCaption caption;

        public GridFieldCaptionExportingEventArgs(GridFieldCaption caption, Worksheet ws, WorksheetCell worksheetCell, int rowIndex, int columnIndex, int outlineLevel, bool isHeader, bool isFooter, bool isSummary)
            : base(ws, worksheetCell, rowIndex, columnIndex, outlineLevel, isHeader, isFooter, isSummary)
        {
            // Stored without a null check, and GridCell returns it unchanged.
            this.caption = caption;
        }

        public GridFieldCaption GridCell
        {
            get { return caption; }
        }
    }
}
