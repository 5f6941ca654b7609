/*
 * Adds a writable Cancel flag to the cell-exported arguments. Every constructor argument is passed
 * unchanged to the base, which keeps the worksheet, cell, indexes, outline level and header,
 * footer and summary flags.
 */
namespace Infragistics.Web.UI.GridControls
{
    using Infragistics.Documents.Excel;

    //
    // Summary:
    //     Event arguments related to the ExcelExporter's cell events
    public class ExcelCellExportingEventArgs : ExcelCellExportedEventArgs
    {
        public ExcelCellExportingEventArgs(Worksheet ws, WorksheetCell worksheetCell, int rowIndex, int columnIndex, int outlineLevel, bool isHeader, bool isFooter, bool isSummary)
            : base(ws, worksheetCell, rowIndex, columnIndex, outlineLevel, isHeader, isFooter, isSummary)
        {
        }

        /// <summary>
        /// Defaults to false until a handler sets it.
        /// </summary>
        public bool Cancel { get; set; }


    }
}
