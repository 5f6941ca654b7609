using System;
using System.Drawing.Design;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Base event argument class for export row event handlers.
    /// </summary>
    public class BaseExportRowEventArgs: EventArgs 
    {
        private GridRecord gridRow;

        private bool isHeaderRow;
        private bool isFooterRow;
        private bool isSummaryRow;

        /// <summary>
        /// This is a protected constructor cause we do not want the object
        /// to be instantiated externally.
        /// </summary>
        protected BaseExportRowEventArgs()
        {
        }        

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="gridRow">Grid row for which the event is being raised.</param>
        /// <param name="isHeaderRow">True if the row is a header row.</param>
        /// <param name="isFooterRow">True if the row is a footer row.</param>
        /// <param name="isSummaryRow">True if the row is a summary row.</param>
        public BaseExportRowEventArgs(GridRecord gridRow, bool isHeaderRow, bool isFooterRow, bool isSummaryRow)
        {
            this.gridRow = gridRow;
            this.isHeaderRow = isHeaderRow;
            this.isFooterRow = isFooterRow;
            this.isSummaryRow = isSummaryRow;
        }

        /// <summary>
        /// Grid row for which the event is being raised.
        /// </summary>
        public GridRecord GridRow
        {
            get
            {
                return this.gridRow;
            }
        }

        /// <summary>
        /// Set this to true to represent this row as a header row.
        /// </summary>
        public bool IsHeaderRow
        {
            get
            {
                return this.isHeaderRow;
            }
            set
            {
                this.isHeaderRow = value;
            }
        }

        /// <summary>
        /// Set this to true to represent this row as a footer row.
        /// </summary>
        public bool IsFooterRow
        {
            get
            {
                return this.isFooterRow;
            }
            set
            {
                this.isFooterRow = value;
            }
        }

        /// <summary>
        /// Set this to true to represent this row as a summary row.
        /// </summary>
        public bool IsSummaryRow
        {
            get { return this.isSummaryRow; }
            set { this.isSummaryRow = value; }
        }
    }

    /// <summary>
    /// Base event argument class for export cell event handlers.
    /// </summary>
    public class BaseExportCellEventArgs : EventArgs
    {
        /// <summary>
        /// Grid cell for which the event is raised.
        /// </summary>
        protected GridRecordItem gridCell;

        /// <summary>
        /// True if the cell is a header cell.
        /// </summary>
        protected bool isHeaderCell;

        /// <summary>
        /// True if the cell is a footer cell.
        /// </summary>
        protected bool isFooterCell;

        /// <summary>
        /// True if the cell is a summary cell.
        /// </summary>
        protected bool isSummaryCell;
        		
		/// <summary>
		/// This is a private constructor cause we do not want the object
		/// to be instantiated externally.
		/// </summary>
        private BaseExportCellEventArgs()
        {
        }
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="gridCell">Grid cell for which the event is raised.</param>
        /// <param name="isHeaderCell">True if the cell is a header cell.</param>
        /// <param name="isFooterCell">True if the cell is a footer cell.</param>
        /// <param name="isSummaryCell">True if the cell is a summary cell.</param>
        /// <param name="summary">Set this to the summary to represent for a summary cell.</param>
        public BaseExportCellEventArgs(
            GridRecordItem gridCell, bool isHeaderCell, bool isFooterCell, bool isSummaryCell, Summary summary)
        {
            this.gridCell = gridCell;
            this.isHeaderCell = isHeaderCell;
            this.isFooterCell = isFooterCell;
            this.isSummaryCell = isSummaryCell;
            this.summary = summary;
        }

        /// <summary>
        /// Grid cell for which the event is raised.
        /// </summary>
        public GridRecordItem GridCell
        {
            get
            {
                return this.gridCell;
            }
        }
        
        /// <summary>
        /// Set this to true to represent a header cell.
        /// </summary>
        public bool IsHeaderCell
        {
            get
            {
                return this.isHeaderCell;
            }
            set
            {
                this.isHeaderCell = value;
            }
        }
        
        /// <summary>
        /// Set this to true to represent a footer cell.
        /// </summary>
        public bool IsFooterCell
        {
            get
            {
                return this.isFooterCell;
            }
            set
            {
                this.isFooterCell = value;
            }
        }
        
        /// <summary>
        /// Set this to true to represent a summary cell.
        /// </summary>
        public bool IsSummaryCell
        {
            get
            {
                return this.isSummaryCell;
            }
            set
            {
                this.isSummaryCell = value;
            }
        }

        // The summary for the cell. Only set this member for summary cells.
        //
        /// <summary>
        /// The summary represented by a summary cell. Only set this property for summary cells.
        /// </summary>
        protected Summary summary;

        /// <summary>
        /// The summary represented by a summary cell. Only set this property for summary cells.
        /// </summary>
        public Summary Summary
        {
            get
            {
                return this.summary;
            }
            set
            {
                this.summary = value;
            }
        }
    }

    /// <summary>
    /// Event arg for BeforeSummaryCellExport event.
    /// </summary>
    public class BaseExportSummaryCellEventArgs: EventArgs 
    {
        /// <summary>
        /// Summary for the cell. 
        /// </summary>
        private Summary summaryCell;
        
        /// <summary>
        /// Column for which the summary is being exported.
        /// </summary>
        private ControlDataField column;

        private BaseExportSummaryCellEventArgs(){}

        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="column">Column for which the summary is being exported.</param>
        /// <param name="summaryCell">Summary for the cell.</param>
        public BaseExportSummaryCellEventArgs(ControlDataField column, Summary summaryCell)
        {
            this.column = column;
            this.summaryCell =summaryCell;
        }
        /// <summary>
        /// Summary for the cell.
        /// </summary>
        public Summary Summary
        {
            get
            {
                return this.summaryCell;
            }
        }
        
        /// <summary>
        /// Column for which the summary is being exported.
        /// </summary>
        public ControlDataField Column
        {
            get
            {
                return this.column;
            }
        }
    }

    /// <summary>
    /// Base event args class for BeforeExportGridFieldCaption event.
    /// </summary>
    public class BaseExportGridFieldCaptionEventArgs : EventArgs
    {
        /// <summary>
        /// Grid field which the caption represents.
        /// </summary>
        protected GridField column;
        
        /// <summary>
        /// Caption to be exported.
        /// </summary>
        protected GridFieldCaption caption;

        /// <summary>
        /// Indicates whether the caption is being exported in the header cell or the footer cell.
        /// </summary>
        protected bool isHeaderCell;

        /// <summary>
        /// Indicates whether the caption is being exported in the footer cell or the footer cell.
        /// </summary>
        protected bool isFooterCell;

        /// <summary>
        /// Protected default constructor.
        /// </summary>
        protected BaseExportGridFieldCaptionEventArgs()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="column">Grid field which the caption represents.</param>
        /// <param name="caption">Caption to be exported.</param>
        /// <param name="isHeaderCell">Indicates whether the caption is being exported in the header cell or the footer cell.</param>
        /// <param name="isFooterCell">Indicates whether the caption is being exported in the footer cell or the footer cell.</param>
        public BaseExportGridFieldCaptionEventArgs(GridField column, GridFieldCaption caption,
            bool isHeaderCell, bool isFooterCell)
        {
            this.column = column;
            this.caption = caption;
            this.isHeaderCell = isHeaderCell;
            this.isFooterCell = isFooterCell;
        }

        /// <summary>
        /// Grid field which the caption represents. 
        /// </summary>
        public GridField Column
        {
            get { return this.column; }
        }
        
        /// <summary>
        /// Caption to be exported.
        /// </summary>
        public GridFieldCaption Caption
        {
            get { return this.caption; }
        }
        
        /// <summary>
        /// Indicates whether the caption is being exported in the header cell or the footer cell.
        /// </summary>
        public bool IsHeaderCell
        {
            get { return this.isHeaderCell; }
        }
        
        /// <summary>
        /// Indicates whether the caption is being exported in the footer cell or the footer cell.
        /// </summary>
        public bool IsFooterCell
        {
            get { return this.isFooterCell; }
        }
    }

    /// <summary>
    /// Base event args class for the BeforeExportGridRecordItem and AfterExportGridRecordItem
    /// event
    /// </summary>
    public class BaseExportGridRecordItemEventArgs : EventArgs
    {
        /// <summary>
        /// Grid cell for which the event is being fired.
        /// </summary>
        private GridRecordItem gridCell;

        /// <summary>
        /// Default constructor.
        /// </summary>
        protected BaseExportGridRecordItemEventArgs()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="gridCell">Grid cell for which the event is being fired.</param>
        public BaseExportGridRecordItemEventArgs(GridRecordItem gridCell)
        {
            this.gridCell = gridCell;
        }
        
        /// <summary>
        /// Grid cell for which the event is being fired.
        /// </summary>
        public GridRecordItem GridCell
        {
            get { return this.gridCell; }
        }
    }
}
