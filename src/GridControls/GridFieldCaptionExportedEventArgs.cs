/*
 * Cell-exported arguments that also carry the GridFieldCaption for the exported cell. The
 * constructor stores the caption once and GridCell exposes it read-only, while the worksheet,
 * cell, indexes and flags go to the base.
 */
namespace Infragistics.Web.UI.GridControls
{
    using Infragistics.Documents.Excel;

    //
    // Summary:
    //     Event arguments related to the ExcelExporter's cell events
    public class GridFieldCaptionExportedEventArgs : ExcelCellExportedEventArgs
    {
        private GridFieldCaption caption;
        public GridFieldCaptionExportedEventArgs(GridFieldCaption caption, Worksheet ws, WorksheetCell worksheetCell, int rowIndex, int columnIndex, int outlineLevel, bool isHeader, bool isFooter, bool isSummary)
            : base(ws, worksheetCell, rowIndex, columnIndex, outlineLevel, isHeader, isFooter, isSummary)
        {
            this.caption = caption;
        }

        public GridFieldCaption GridCell
        {
            // Returns the constructor argument exactly as given, including null, since it is never
            // checked.
            get { return caption; }
        }
    }
}
