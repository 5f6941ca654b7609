/*
 * Defines the event-argument types passed to handlers around a Word document export of the grid:
 * one pair for the whole document, and an Exporting/Exported pair each for rows, cells, summary
 * cells, field captions and grid record items. Each Exported class carries the grid-side object
 * together with the Word TableRow or TableCell built for it. Its Exporting subclass adds a
 * settable Cancel flag and, except for rows, an ExportValue whose setter records whether a
 * different value was assigned. Code in the assembly or in subclasses can read
 * HasExportValueChanged after raising an Exporting event to see whether a handler replaced the
 * value before the cell is filled.
 */
using System;
using System.Web.UI;
using System.ComponentModel;
using System.Xml.XPath;
using System.Security.Permissions;
using System.Runtime.CompilerServices;
#region Documents - Word
using Infragistics.Documents.Word;
#endregion
using Infragistics.Web.UI.GridControls;
using Infragistics.Web.UI.Framework.Data;



namespace Infragistics.Web.UI.GridControls
{
    #region Document
    /// <summary>
    /// Derives from CancelEventArgs, so a handler can cancel through the inherited Cancel property;
    /// the document is fixed at construction and exposed read-only.
    /// </summary>
    public class WordExportingEventArgs : CancelEventArgs
    {
        private Document document;

        /// <summary>
        /// Being private, this constructor leaves code outside the class no way to create the
        /// arguments without a document.
        /// </summary>
        private WordExportingEventArgs()
        {
        }

        public WordExportingEventArgs(Document document)
        {
            this.document = document;
        }

        public Document Document
        {
            get { return this.document; }
        }
    }

    /// <summary>
    /// Plain EventArgs, so there is nothing to cancel once the document has been exported.
    /// </summary>
    public class WordExportedEventArgs : EventArgs
    {
        private Document document;

        private WordExportedEventArgs()
        {
        }

        public WordExportedEventArgs(Document document)
        {
            this.document = document;
        }

        public Document Document
        {
            get { return this.document; }
        }
    } 
    #endregion

    #region Row
    /// <summary>
    /// Only the Word TableRow is kept here; the grid record and the header, footer and summary
    /// flags go to the base class.
    /// </summary>
    public class WordRowExportedEventArgs : BaseExportRowEventArgs
    {
        private TableRow row;

        /// <summary>
        /// Protected rather than private so that the private parameterless constructor of
        /// WordRowExportingEventArgs can chain to it.
        /// </summary>
        protected WordRowExportedEventArgs()
        {
        }

        public WordRowExportedEventArgs(TableRow row, GridRecord gridRow,
            bool isHeader, bool isFooter, bool isSummary)            
            : base(gridRow, isHeader, isFooter, isSummary)
        {
            this.row = row;
        }

        public TableRow Row
        {
            get
            {
                return this.row;
            }
        }
    }

    public class WordRowExportingEventArgs : WordRowExportedEventArgs
    {
        private WordRowExportingEventArgs()
        {
        }

        public WordRowExportingEventArgs(TableRow row, GridRecord gridRow,
            bool isHeader, bool isFooter, bool isSummary) 
            : base(row, gridRow, isHeader, isFooter, isSummary)
        { 
        }

        /// <summary>
        /// Starts as false. Row arguments carry no export value, so a row handler can only set this
        /// flag or work with the TableRow it is given.
        /// </summary>
        public bool Cancel { get; set; }
    }
    #endregion

    #region Cell
    public class WordCellExportedEventArgs : BaseExportCellEventArgs
    {
        private TableCell tableCell;

        /// <summary>
        /// Passes null as the base constructor's last argument; the Word table cell is stored only
        /// in this class.
        /// </summary>
        public WordCellExportedEventArgs(TableCell tableCell, GridRecordItem gridCell,
            bool isHeader, bool isFooter, bool isSummary)                   
            : base(gridCell, isHeader, isFooter, isSummary, null)
        {            
            this.tableCell = tableCell;
        }

        public TableCell TableCell
        {
            get { return this.tableCell; }
        }
    }

    public class WordCellExportingEventArgs : WordCellExportedEventArgs
    {
        /// <summary>
        /// Starts as the value the exporting code passed in; a handler may replace it through
        /// ExportValue.
        /// </summary>
        private object exportValue;

        // This is required so that we know when something in the value has been changed
        // and the cell needs to be set accordingly
        private bool exportValueChanged;

        public WordCellExportingEventArgs(TableCell tableCell, GridRecordItem gridCell,
            object exportValue, bool isHeader, bool isFooter, bool isSummary)
            : base(tableCell, gridCell, isHeader, isFooter, isSummary)
        {
            this.exportValue = exportValue;
        }

        public bool Cancel { get; set; }

        public object ExportValue
        {
            get { return this.exportValue; }
            set
            {
                // The != works on object, so it compares references. Assigning a new boxed 5 over
                // an existing boxed 5 still sets the flag, while assigning back the same instance
                // does not. Once set, the flag stays true.
                if (this.exportValue != value)
                {
                    this.exportValue = value;
                    this.exportValueChanged = true;
                }
            }
        }

        /// <summary>
        /// True once ExportValue has been changed, also from a null starting value.
        /// </summary>
        protected internal bool HasExportValueChanged
        {
            get { return this.exportValueChanged; }
        }
    }
    #endregion

    #region Summary Cell
    /// <summary>
    /// The column and summary go to the base class; only the Word cell is kept here.
    /// </summary>
    public class WordSummaryCellExportedEventArgs : BaseExportSummaryCellEventArgs
    {
        private TableCell _cell;

        public WordSummaryCellExportedEventArgs(ControlDataField column,
            Summary summary, TableCell cell)
            : base(column, summary)
        {
            _cell = cell;
        }

        public TableCell Cell
        { 
            get { return _cell; }
        }
    }

    public class WordSummaryCellExportingEventArgs : WordSummaryCellExportedEventArgs
    {
        private object _exportValue;

        // This is required so that we know when something in the value has been changed
        // and the cell needs to be set accordingly
        private bool _exportValueChanged;

        public WordSummaryCellExportingEventArgs(ControlDataField column,
            Summary summary, object exportValue, TableCell cell)
            : base(column, summary, cell)
        {
            _exportValue = exportValue;
        }

        public bool Cancel { get; set; }

        public object ExportValue
        {
            get { return _exportValue; }
            set
            {
                // Same reference comparison as the cell arguments, so an equal but separately
                // boxed value still counts as a change.
                if (this._exportValue != value)
                {
                    this._exportValue = value;
                    _exportValueChanged = true;
                }
            }
        }

        /// <summary>
        /// As with cells, a change from a null starting value counts as a change too.
        /// </summary>
        protected internal bool HasExportValueChanged
        {
            get { return _exportValueChanged; }
        }
    }
    #endregion

    #region Grid Field Caption
    /// <summary>
    /// The grid field, caption and header/footer flags go to the base class; the Word cell is kept
    /// here.
    /// </summary>
    public class WordGridFieldCaptionExportedEventArgs : BaseExportGridFieldCaptionEventArgs
    {
        private TableCell _cell;

        public WordGridFieldCaptionExportedEventArgs(GridField column, 
            GridFieldCaption caption, TableCell cell, 
            bool isHeaderCell, bool isFooterCell)
            : base(column, caption, isHeaderCell, isFooterCell)
        {
            _cell = cell;
        }

        public TableCell Cell
        {
            get { return _cell; }
        }
    }

    public class WordGridFieldCaptionExportingEventArgs : WordGridFieldCaptionExportedEventArgs
    {
        private object _exportValue;

        // This is required so that we know when something in the value has been changed
        // and the cell needs to be set accordingly
        private bool _exportValueChanged;

        /// <summary>
        /// This class keeps its own copy of the cell, filled from the same constructor argument
        /// that the base also stores.
        /// </summary>
        private TableCell _cell;
        private GridField _column;
        private GridFieldCaption _caption;

        public WordGridFieldCaptionExportingEventArgs(GridField column,
            GridFieldCaption caption, object exportValue,
            TableCell cell, bool isHeaderCell, bool isFooterCell)
            : base(column, caption, cell, isHeaderCell, isFooterCell)
        {
            _exportValue = exportValue;
            _cell = cell;
        }

        public bool Cancel { get; set; }

        /// <summary>
        /// A handler can replace the caption value here; the setter works like the other
        /// ExportValue setters in this file.
        /// </summary>
        public object ExportValue
        {
            get { return _exportValue; }
            set
            {
                if (this._exportValue != value)
                {
                    this._exportValue = value;
                    _exportValueChanged = true;
                }
            }
        }

        protected internal bool HasExportValueChanged
        {
            get { return _exportValueChanged; }
        }

        /// <summary>
        /// Hides the base Cell. Both return the cell passed to the constructor, so callers get the
        /// same object through either type.
        /// </summary>
        public TableCell Cell
        {
            get { return _cell; }
        }
    }
    #endregion

    #region Grid Record Item
    /// <summary>
    /// Only the Word cell is kept here; the grid record item goes to the base class.
    /// </summary>
    public class WordGridRecordItemExportedEventArgs : BaseExportGridRecordItemEventArgs
    {
        private TableCell _cell;

        public WordGridRecordItemExportedEventArgs(GridRecordItem gridCell, TableCell cell) : base(gridCell)
        {
            _cell = cell;
        }

        public TableCell Cell
        {
            get { return _cell; }
        }
    }

    public class WordGridRecordItemExportingEventArgs : WordGridRecordItemExportedEventArgs
    {
        private object _exportValue;
        // This is required so that we know when something in the value has been changed
        // and the cell needs to be set accordingly
        private bool _exportValueChanged;

        public WordGridRecordItemExportingEventArgs(GridRecordItem gridCell, object exportValue, TableCell cell)
            : base(gridCell, cell)
        {
            _exportValue = exportValue;
        }

        public bool Cancel { get; set; }

        public object ExportValue
        {
            get { return _exportValue; }
            set 
            {
                // Reference comparison again: assigning a different instance sets the flag even
                // when the values are equal.
                if (this._exportValue != value)
                {
                    this._exportValue = value;
                    _exportValueChanged = true;
                }
            }
        }

        protected internal bool HasExportValueChanged
        {
            // A change from null, or repeated changes that end back at the starting value, are
            // reported as a change.
            get { return _exportValueChanged; }
        }
    }
    #endregion
}
