namespace Infragistics.Web.UI.GridControls
{
	using System;

	/// <summary>
	/// EventArgs for the DocumentCellExported event.
	/// </summary>
	public class DocumentCellExportedEventArgs : BaseExportCellEventArgs
	{
        #region Fields

		/// <summary>
		/// Set only by the constructor that takes a cell element; stays null when the obsolete
		/// overload is used.
		/// </summary>
		private Infragistics.Documents.Reports.Report.Grid.IGridCell _cellElement;
		#endregion //Fields	
    
        #region Methods
		#region (public) 

		#region .ctor

        /// <summary>
        /// This overload has no report cell, so ReportCellElement is null for arguments built here;
        /// handlers must check for null before using it.
        /// </summary>
        [Obsolete()]
		public DocumentCellExportedEventArgs(GridRecordItem gridCell, bool isHeader, bool isFooter, bool isSummary) : 
            base(gridCell, isHeader, isFooter, isSummary, null)
		{
		}

        /// <summary>
        /// The last base argument is always null here; the report grid cell is kept in this class
        /// instead and exposed through ReportCellElement.
        /// </summary>
        public DocumentCellExportedEventArgs(GridRecordItem gridCell, Infragistics.Documents.Reports.Report.Grid.IGridCell cellElement, bool isHeader, bool isFooter, bool isSummary) : 
            base(gridCell, isHeader, isFooter, isSummary, null)
		{
			_cellElement = cellElement;
		}
		#endregion //.ctor

	
		#endregion //(public) 
		
		#endregion //Methods
        
        #region Properties
		#region (public) 

		#region ReportCellElement

		/// <summary>
		/// Gets the reference to the report cell element for which this method is being called.
		/// </summary>
		public Infragistics.Documents.Reports.Report.Grid.IGridCell ReportCellElement
		{
			get 
			{
				return _cellElement;
			}
		}

		#endregion //ReportCellElement
		#endregion //(public) 

        #region Private

		#region ReportCell

		/// <summary>
		/// Always returns null, since there is no table cell when exporting to a report grid.
		/// </summary>
		private Infragistics.Documents.Reports.Report.Table.ITableCell ReportCell
		{
			get 
			{
				return null;
			}
		}
	
		#endregion //ReportCell

        #endregion
		#endregion //Properties

	}

	/// <summary>
	/// EventArgs for the DocumentCellExporting event.
	/// </summary>
	public class DocumentCellExportingEventArgs : DocumentCellExportedEventArgs
	{
        #region Fields
		
		/// <summary>
		/// Starts as the value the exporter computed and is replaced whenever a handler assigns a
		/// different reference.
		/// </summary>
		private object exportValue;
		/// <summary>
		/// Set once ExportValue is assigned a different reference; HasExportValueChanged reads
		/// only this field.
		/// </summary>
		private bool exportValueChanged;
		#endregion //Fields	
   
        #region Methods
		#region (public) 

		#region .ctor

        /// <summary>
        /// Chains to the obsolete base constructor, so ReportCellElement is null for arguments
        /// built through this overload.
        /// </summary>
        [Obsolete()]
		public DocumentCellExportingEventArgs(GridRecordItem gridCell, object exportValue, bool isHeader, bool isFooter, bool isSummary) : 
            base(gridCell, isHeader, isFooter, isSummary)
		{
			this.exportValue = exportValue;
		}

        public DocumentCellExportingEventArgs(GridRecordItem gridCell, Infragistics.Documents.Reports.Report.Grid.IGridCell cellElement, object exportValue, bool isHeader, bool isFooter, bool isSummary) : 
            base(gridCell, cellElement, isHeader, isFooter, isSummary)
		{
			this.exportValue = exportValue;
		}
		#endregion //.ctor


		#endregion //(public) 
		
		#endregion //Methods
    
        #region Properties
		#region (public) 

		#region Cancel

		/// <summary>
		/// Gets or sets a value indicating if the export should be cancelled when this event returns.
		/// </summary>
		public bool Cancel { get; set; }

		#endregion //Cancel

		#region ExportValue

		/// <summary>
		/// Gets or sets the value that will be exported for the cell.
		/// </summary>
		public object ExportValue
		{
			get { return this.exportValue; }
			set
			{
                // Object != compares references, so a new boxed copy of an equal value still
                // counts as a change, while assigning the same instance is ignored and leaves the
                // previous value untouched.
                if (this.exportValue != value)
                {
				    this.exportValue = value;
				    this.exportValueChanged = true;
                }
			}
		}
		#endregion //ExportValue

		#endregion //(public) 
        #region Internal

		#region HasExportValueChanged
		/// <summary>
		/// Lets the exporter tell whether a handler assigned ExportValue, so it can decide between
		/// the value it computed and the one set by the handler.
		/// </summary>
		protected internal bool HasExportValueChanged
		{
			get 
			{
                // True once a set has assigned a different reference, including when the exporter
                // supplied null. Setting the value back to the original still reports true.
                return this.exportValueChanged; 
			}
		}
		#endregion //HasExportValueChanged

		#endregion //Internal

		#endregion //Properties

	}

	/// <summary>
	/// EventArgs that is provided when the ExportingDocument event.
	/// </summary>
	public class DocumentRowExportedEventArgs : BaseExportRowEventArgs
	{
        #region Fields
		
		/// <summary>
		/// Null when created through DocumentRowExportingEventArgs, which runs before the row is
		/// created.
		/// </summary>
		private Infragistics.Documents.Reports.Report.Table.ITableRow reportRow;
		private Infragistics.Documents.Reports.Report.Table.ITable containingTable;
		
		#endregion //Fields
    
        #region Methods
		#region (public) 

		#region .ctor
		/// <summary>
		/// Initializes an instance of the ExportingDocumentRowEventArgs
		/// </summary>
		/// <param name="gridRow"></param>
		/// <param name="reportRow"></param>
		/// <param name="isHeader"></param>
		/// <param name="isFooter"></param>
		/// <param name="isSummary"></param>
		/// <param name="containingTable"></param>
		public DocumentRowExportedEventArgs(GridRecord gridRow, Infragistics.Documents.Reports.Report.Table.ITableRow reportRow, Infragistics.Documents.Reports.Report.Table.ITable containingTable, bool isHeader, bool isFooter, bool isSummary) : base(gridRow, isHeader, isFooter, isSummary) 
		{
			// Both values are stored as given, with no null check; the containing table may be
			// present while the row is still null.
			this.containingTable = containingTable;
			this.reportRow = reportRow;
		}

		#endregion //.ctor
	
		#endregion //(public) 
		
		#endregion //Methods
    
        #region Properties
		#region (public) 

        #region ReportRow

		/// <summary>
        /// Returns the Infragistics.Documents.Report.Table.ITableRow object that is representing the row being generated in an XamReportViewerControl.
		/// </summary>
		public Infragistics.Documents.Reports.Report.Table.ITableRow ReportRow 
		{
			get
			{
				return this.reportRow;
			}
		}
		#endregion //ReportRow

		#region ContainingTable

		/// <summary>
		/// Gets the containing table of the row being exported.
		/// </summary>
		public Infragistics.Documents.Reports.Report.Table.ITable ContainingTable 
		{
			get
			{
				return this.containingTable;
			}
		}
		#endregion //ContainingTable

		#endregion //(public) 
		
		#endregion //Properties
		
	}

	/// <summary>
	/// EventArgs that is provided when the ExportRow event.
	/// </summary>
	public class DocumentRowExportingEventArgs : DocumentRowExportedEventArgs
	{
        #region Methods
		#region (public) 

		#region .ctor
		/// <summary>
		/// Initializes an instance of the ExportingDocumentRowEventArgs
		/// </summary>
		/// <param name="gridRow"></param>
		/// <param name="isHeader"></param>
		/// <param name="isFooter"></param>
		/// <param name="isSummary"></param>
		/// <param name="containingTable"></param>
		/// <remarks>A version of this object is not passed to the ExportRow event because at that point we are not able to create the ReportRow object becuase the ReportTable is not created.</remarks>
		public DocumentRowExportingEventArgs(GridRecord gridRow, Infragistics.Documents.Reports.Report.Table.ITable containingTable, bool isHeader, bool isFooter, bool isSummary) : base(gridRow, null, containingTable, isHeader, isFooter, isSummary) 
		{
		}

		#endregion //.ctor
	
		#endregion //(public) 
		#endregion //Methods
    
        #region Properties
		#region (public) 


		#region Cancel
		/// <summary>
		/// Gets or sets a value indicating whether the current export should be terminated and changes made to the document should be ignored.
		/// </summary>
		public bool Cancel { get; set; }
		#endregion //Cancel

		#endregion //(public) 
		#endregion //Properties

	}

	/// <summary>
	/// EventArgs for the Exporting and Exported events.
	/// </summary>
	public class DocumentExportingEventArgs : System.ComponentModel.CancelEventArgs
	{

        #region Fields
		/// <summary>
		/// Stored as given; the same Report instance is exposed to handlers so they can add to or
		/// inspect the document before cancellation is decided.
		/// </summary>
		private Infragistics.Documents.Reports.Report.Report _report;
		#endregion //Fields

		#region Methods
		#region (Public)
		#region .ctor

		/// <summary>
		/// Initializes a new instance of the <see cref="DocumentExportingEventArgs"/> class.
		/// </summary>
		/// <param name="report">The report being used for export.</param>
		public DocumentExportingEventArgs(Infragistics.Documents.Reports.Report.Report report)
		{
			this._report = report;
		}
		#endregion //.ctor
		#endregion (Public)
		#endregion //Methods
        
        #region Properties
		#region (Public)
		#region Report

		/// <summary>
		/// Gets the report that represents the document being created.
		/// </summary>
		public Infragistics.Documents.Reports.Report.Report Report
		{
			get { return this._report; }
		}
		#endregion //Report
		#endregion (Public)
		#endregion //Properties

	}

	/// <summary>
	/// EventArgs for the Exported event.
	/// </summary>
	public class DocumentExportedEventArgs : EventArgs
	{

        #region Fields
		/// <summary>
		/// The report after export; no cancellation is available at this point.
		/// </summary>
		private Infragistics.Documents.Reports.Report.Report _report;
		#endregion //Fields

		#region Methods
		#region (Public)
		#region .ctor

		/// <summary>
		/// Initializes a new instance of the <see cref="DocumentExportedEventArgs"/> class.
		/// </summary>
		/// <param name="report">The report being used for export.</param>
		public DocumentExportedEventArgs(Infragistics.Documents.Reports.Report.Report report)
		{
			this._report = report;
		}
		#endregion //.ctor
		#endregion (Public)
		#endregion //Methods
        
        #region Properties
		#region (Public)
		#region Report

		/// <summary>
		/// Gets the report that represents the document being created.
		/// </summary>
		public Infragistics.Documents.Reports.Report.Report Report
		{
			get { return this._report; }
		}
		#endregion //Report
		#endregion (Public)
		#endregion //Properties
	}
    #region DocumentGridRowExportedEventArgs

    /// <summary>
    /// EventArgs that is provided when the ExportingDocumentGridRow event.
    /// </summary>
    public class DocumentGridRowExportedEventArgs : BaseExportRowEventArgs
    {

        #region Fields

        /// <summary>
        /// Null when created through DocumentGridRowExportingEventArgs, since the grid row has not
        /// been created yet.
        /// </summary>
        private Infragistics.Documents.Reports.Report.Grid.IGridRow reportRow;
        private Infragistics.Documents.Reports.Report.Grid.IGrid _containingGrid;

        #endregion //Fields

        #region Methods

        #region Constructor
        /// <summary>
        /// Initializes an instance of the ExportingDocumentRowEventArgs
        /// </summary>
        /// <param name="gridRow"></param>
        /// <param name="reportRow"></param>
        /// <param name="isHeader"></param>
        /// <param name="isFooter"></param>
        /// <param name="isSummary"></param>
        /// <param name="containingGrid"></param>
        public DocumentGridRowExportedEventArgs(GridRecord gridRow, Infragistics.Documents.Reports.Report.Grid.IGridRow reportRow, Infragistics.Documents.Reports.Report.Grid.IGrid containingGrid, bool isHeader, bool isFooter, bool isSummary)
            : base(gridRow, isHeader, isFooter, isSummary)
        {
            // Stored without a null check; callers pass the grid that will receive the row.
            _containingGrid = containingGrid;
            this.reportRow = reportRow;
        }

        #endregion //Constructor

        #endregion //Methods

        #region Properties

        #region (public)

        #region ReportRow

        /// <summary>
        /// Returns the Infragistics.Documents.Reports.Report.Grid.IGridRow object that is representing the row being generated in an XamReportViewerControl.
        /// </summary>
        public Infragistics.Documents.Reports.Report.Grid.IGridRow ReportRow
        {
            get
            {
                return this.reportRow;
            }
        }
        #endregion //ReportRow

        #region ContainingGrid

        /// <summary>
        /// Gets the containing grid of the row being exported.
        /// </summary>
        public Infragistics.Documents.Reports.Report.Grid.IGrid ContainingGrid
        {
            get
            {
                return _containingGrid;
            }
        }
        #endregion //ContainingGrid

        #endregion //(public)

        #endregion //Properties

    }
    #endregion //DocumentGridRowExportedEventArgs

    #region DocumentGridRowExportingEventArgs

    /// <summary>
    /// EventArgs that is provided when the ExportGridRow event.
    /// </summary>
    public class DocumentGridRowExportingEventArgs : DocumentGridRowExportedEventArgs
    {
        #region Methods

        #region (public)

        #region Constructor

        /// <summary>
        /// Initializes an instance of the ExportingDocumentRowEventArgs
        /// </summary>
        /// <param name="gridRow"></param>
        /// <param name="isHeader"></param>
        /// <param name="isFooter"></param>
        /// <param name="isSummary"></param>
        /// <param name="containingGrid"></param>
        /// <remarks>A version of this object is not passed to the ExportRow event because at that point we are not able to create the ReportRow object becuase the ReportTable is not created.</remarks>
        public DocumentGridRowExportingEventArgs(GridRecord gridRow, Infragistics.Documents.Reports.Report.Grid.IGrid containingGrid, bool isHeader, bool isFooter, bool isSummary)
            : base(gridRow, null, containingGrid, isHeader, isFooter, isSummary)
        {
        }

        #endregion //Constructor

        #endregion //(public)

        #endregion //Methods

        #region Properties

        #region (public)

        #region Cancel
        /// <summary>
        /// Gets or sets a value indicating whether the current export should be terminated and changes made to the document should be ignored.
        /// </summary>
        public bool Cancel { get; set; }
        #endregion //Cancel

        #endregion //(public)
        #endregion //Properties
    }
    #endregion //DocumentGridRowExportingEventArgs

    #region DocumentGridItemRecordExportedEventArgs

    /// <summary>
    /// EventArgs for the DocumentGridRecordItemExported event.
    /// </summary>
    public class DocumentGridRecordItemExportedEventArgs : BaseExportGridRecordItemEventArgs
    {
        #region Fields

        /// <summary>
        /// The report grid cell that receives the value; exposed as CellElement, unlike
        /// ReportCellElement on DocumentCellExportedEventArgs.
        /// </summary>
        private Infragistics.Documents.Reports.Report.Grid.IGridCell _cellElement;

		#endregion //Fields

        #region Properties

        #region (public)
        #region ReportCellElement

        /// <summary>
        /// Gets the reference to the report cell element for which this method is being called.
        /// </summary>
        public Infragistics.Documents.Reports.Report.Grid.IGridCell CellElement
        {
            get
            {
                return _cellElement;
            }
        }
        #endregion //ReportCellElement
        #endregion //(public)

        #endregion //Properties

        #region Methods

        #region .cctors

        /// <summary>
        /// The grid record item is handed to the base class; only the report cell is kept here.
        /// </summary>
        public DocumentGridRecordItemExportedEventArgs(GridRecordItem gridCell, Infragistics.Documents.Reports.Report.Grid.IGridCell cellElement) :
            base(gridCell)
        {
            _cellElement = cellElement;
        }

        #endregion //.cctors

        #endregion //Methods

    }
    #endregion //DocumentGridItemRecordExportedEventArgs

    #region DocumentGridItemRecordExportingEventArgs

    /// <summary>
    /// EventArgs for the DocumentGridItemRecordExported event.
    /// </summary>
    public class DocumentGridRecordItemExportingEventArgs : DocumentGridRecordItemExportedEventArgs
    {
        #region Fields

        /// <summary>
        /// Starts as the value the exporter computed for the record item.
        /// </summary>
        private object _exportValue;
        /// <summary>
        /// Set once a different reference is assigned to ExportValue.
        /// </summary>
        private bool _exportValueChanged;

		#endregion //Fields

        #region Methods

        #region .cctors

        public DocumentGridRecordItemExportingEventArgs(GridRecordItem gridCell, object exportValue, Infragistics.Documents.Reports.Report.Grid.IGridCell cellElement)
            : base(gridCell, cellElement)
        {
            _exportValue = exportValue;
        }

        #endregion //.cctors

        #endregion //Methods

        #region Properties

        #region (public)

        #region Cancel

        /// <summary>
        /// Gets or sets a value indicating if the export should be cancelled when this event returns.
        /// </summary>
        public bool Cancel { get; set; }

        #endregion //Cancel

        #region ExportValue

        /// <summary>
        /// Gets or sets the value that will be exported for the cell.
        /// </summary>
        public object ExportValue
        {
            get { return _exportValue; }
            set
            {
                // Reference comparison, as with the other export arguments: equal values in
                // different boxes count as a change.
                if (_exportValue != value)
                {
                    _exportValue = value;
                    _exportValueChanged = true;
                }
            }
        }
        #endregion //ExportValue

        #endregion //(public)

        #region Internal

        #region HasExportValueChanged

        protected internal bool HasExportValueChanged
        {
            get
            {
                // True once a different value has been assigned, also when the starting value
                // was null.
                return _exportValueChanged;
            }
        }
        #endregion //HasExportValueChanged

        #endregion //Internal

        #endregion //Properties

    }
    #endregion //DocumentGridItemRecordExportingEventArgs

	#region DocumentGridFieldCaptionExportedEventArgs

    /// <summary>
    /// EventArgs for the DocumentGridColumnCaptionExported event.
    /// </summary>
    public class DocumentGridFieldCaptionExportedEventArgs : BaseExportGridFieldCaptionEventArgs
    {
        #region Fields

        private Infragistics.Documents.Reports.Report.Grid.IGridCell _cellElement;
		#endregion //Fields

        #region Methods

        #region .cctors

        /// <summary>
        /// The column, caption and header or footer flags go to the base class; the report cell is
        /// stored here for CellElement.
        /// </summary>
        public DocumentGridFieldCaptionExportedEventArgs(GridField column, GridFieldCaption caption, Infragistics.Documents.Reports.Report.Grid.IGridCell cellElement, bool isHeaderCell, bool isFooterCell) : 
            base(column, caption, isHeaderCell, isFooterCell)
		{
			_cellElement = cellElement;
		}

		#endregion //.cctors

        #endregion //Methods

        #region Properties

        #region (public)

        #region CellElement

        /// <summary>
        /// Gets the reference to the report cell element for which this method is being called.
        /// </summary>
        public Infragistics.Documents.Reports.Report.Grid.IGridCell CellElement
        {
            get
            {
                return _cellElement;
            }
        }
        #endregion //CellElement
        #endregion //(public)

        #endregion //Properties

    }

    #endregion //DocumentGridFieldCaptionExportedEventArgs

    #region DocumentGridColumnCaptionExportingEventArgs

    /// <summary>
    /// EventArgs for the DocumentGridColumnCaptionExporting event.
    /// </summary>
    public class DocumentGridFieldCaptionExportingEventArgs : DocumentGridFieldCaptionExportedEventArgs
    {
        #region Fields

        /// <summary>
        /// Starts as the caption value the exporter computed.
        /// </summary>
        private object _exportValue;
        /// <summary>
        /// Set once ExportValue is assigned a different reference.
        /// </summary>
        private bool _exportValueChanged;
        private Infragistics.Documents.Reports.Report.Grid.IGridCell cellElement;
		
		#endregion //Fields
    
        #region Methods

        #region .cctors

        /// <summary>
        /// The cell element is passed to the base class, so CellElement returns it.
        /// </summary>
        public DocumentGridFieldCaptionExportingEventArgs(GridField column, GridFieldCaption caption, object exportValue, Infragistics.Documents.Reports.Report.Grid.IGridCell cellElement, bool isHeaderCell, bool isFooterCell) : 
            base(column, caption, cellElement, isHeaderCell, isFooterCell)
		{
			_exportValue = exportValue;
		}

		#endregion //.cctors

        #endregion //Methods

        #region Properties

        #region (public) 


			#region Cancel

		/// <summary>
		/// Gets or sets a value indicating if the export should be cancelled when this event returns.
		/// </summary>
		public bool Cancel { get; set; }

		#endregion //Cancel

		#region ExportValue

		/// <summary>
		/// Gets or sets the value that will be exported for the cell.
		/// </summary>
		public object ExportValue
		{
			get { return _exportValue; }
			set
			{
				// Reference comparison: a string with equal text but a different instance counts
				// as a change.
				if (_exportValue != value)
				{
					_exportValue = value;
					_exportValueChanged = true;
				}
			}
		}
			#endregion //ExportValue

		#endregion //(public) 
		#region Internal

		#region HasExportValueChanged

		protected internal bool HasExportValueChanged
		{
			get 
			{ 
				// True once a different value has been assigned, also when the supplied caption
				// value was null.
				return _exportValueChanged; 
			}
		}
		#endregion //HasExportValueChanged

		#endregion //Internal

		#endregion //Properties

    }

    #endregion //DocumentGridColumnCaptionExportingEventArgs

    #region DocumentGridSummaryCellExportedEventArgs

    /// <summary>
    /// EventArgs for the DocumentGridSummaryCellElementExported event.
    /// </summary>
	public class DocumentSummaryCellExportedEventArgs : BaseExportSummaryCellEventArgs
    {
        #region Fields

        private Infragistics.Documents.Reports.Report.Grid.IGridCell _cellElement;

		#endregion //Fields

        #region Methods

        #region .cctors

        /// <summary>
        /// Column and summary go to the base class; the report cell is stored here for CellElement.
        /// </summary>
        public DocumentSummaryCellExportedEventArgs(ControlDataField column, Summary summary, Infragistics.Documents.Reports.Report.Grid.IGridCell cellElement) :
            base(column, summary)
		{
			_cellElement = cellElement;
		}

		#endregion //.cctors

        #endregion //Methods

        #region Properties

        #region (public)

        #region ReportCellElement

        /// <summary>
        /// Gets the reference to the report cell element for which this method is being called.
        /// </summary>
        public Infragistics.Documents.Reports.Report.Grid.IGridCell CellElement
        {
            get
            {
                return _cellElement;
            }
        }
        #endregion //ReportCellElement
        #endregion //(public)

        #endregion //Properties

    }

    #endregion //DocumentGridSummaryCellExportedEventArgs

    #region DocumentGridSummaryCellExportingEventArgs

    /// <summary>
    /// EventArgs for the DocumentGridSummaryCellExporting event.
    /// </summary>
    public class DocumentSummaryCellExportingEventArgs : DocumentSummaryCellExportedEventArgs
    {
        #region Fields

        /// <summary>
        /// Starts as the summary value the exporter computed.
        /// </summary>
        private object _exportValue;
        /// <summary>
        /// Set once ExportValue is assigned a different reference.
        /// </summary>
        private bool _exportValueChanged;

		#endregion //Fields

        #region Methods

        #region .cctors

        public DocumentSummaryCellExportingEventArgs(ControlDataField column, Summary summary, object exportValue, Infragistics.Documents.Reports.Report.Grid.IGridCell cellElement) :
            base(column, summary, cellElement)
		{
			_exportValue = exportValue;
		}

		#endregion //.cctors

        #endregion //Methods

        #region Properties

        #region (public)

        #region Cancel

        /// <summary>
        /// Gets or sets a value indicating if the export should be cancelled when this event returns.
        /// </summary>
        public bool Cancel { get; set; }

        #endregion //Cancel

        #region ExportValue

        /// <summary>
        /// Gets or sets the value that will be exported for the cell.
        /// </summary>
        public object ExportValue
        {
            get { return _exportValue; }
            set
            {
                // Reference comparison, so a new boxed copy of an equal summary value counts as a
                // change.
                if (_exportValue != value)
                {
                    _exportValue = value;
                    _exportValueChanged = true;
                }
            }
        }
        #endregion //ExportValue

        #endregion //(public)

        #region Internal

        #region HasExportValueChanged

        protected internal bool HasExportValueChanged
        {
            get
            {
                // True once a different value has been assigned, also when the starting summary
                // value was null.
                return _exportValueChanged;
            }
        }
        #endregion //HasExportValueChanged

        #endregion //Internal

        #endregion //Properties

    }

    #endregion //DocumentGridSummaryCellExportingEventArgs
}
