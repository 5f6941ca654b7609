/*
 * Adds a writable Cancel flag to the row-exported arguments. There is one constructor per base
 * constructor, so a caller can supply a GridRecord or leave it out.
 */
namespace Infragistics.Web.UI.GridControls
{
    using Infragistics.Documents.Excel;
    using Infragistics.Web.UI.GridControls;
    //
    // Summary:
    //     Event arguments related to the ExcelExporter's RowExported and RowExporting events
    public class ExcelRowExportingEventArgs : ExcelRowExportedEventArgs
    {
        /// <summary>
        /// Without a GridRecord, the base constructor hands null to its own base in place of a grid
        /// row.
        /// </summary>
        public ExcelRowExportingEventArgs(Worksheet ws, WorksheetRow worksheetRow, int rowIndex, int columnIndex, int outlineLevel, bool isHeader, bool isFooter, bool isSummary)
            : base(ws, worksheetRow, rowIndex, columnIndex, outlineLevel, isHeader, isFooter, isSummary)
        { }

        public ExcelRowExportingEventArgs(Worksheet ws, WorksheetRow worksheetRow, int rowIndex, int columnIndex, int outlineLevel, GridRecord gridRow, bool isHeader, bool isFooter, bool isSummary)
            : base(ws, worksheetRow, rowIndex, columnIndex, outlineLevel, gridRow, isHeader, isFooter, isSummary) { }

        /// <summary>
        /// Declared here rather than overridden, because the row-exported base has no Cancel, and
        /// it defaults to false.
        /// </summary>
        public bool Cancel { get; set; }
    }
}
