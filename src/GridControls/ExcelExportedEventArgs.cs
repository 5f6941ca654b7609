namespace Infragistics.Web.UI.GridControls
{
    using Infragistics.Documents.Excel;
    using System.ComponentModel;

    //
    // Summary:
    //     Event arguments related to the ExcelExporter's "after" events
    public class ExcelExportedEventArgs : ExcelExportingEventArgs
    {

        /// <summary>
        /// Internal, so only the exporter's own assembly can raise these "after" args.
        /// </summary>
        internal ExcelExportedEventArgs(Worksheet ws, int rowIndex, int columnIndex, int outlineLevel)
            : base(ws, rowIndex, columnIndex, outlineLevel)
        {
        }

        /// <summary>
        /// Gets the row index in that
        /// is currently being exported
        /// </summary>
        public new int CurrentRowIndex
        {
            get { return _currentRowIndex; }
        }



        /// <summary>
        /// Since the event has already occured Cancel has no meaning and is hidden
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override bool Cancel { get; set; }

    }
}
