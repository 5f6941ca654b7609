using System;
using System.ComponentModel;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

using Infragistics.Documents.Reports.Report.Section;
using Infragistics.Documents.Reports.Report;
using System.IO;



namespace Infragistics.Web.UI.GridControls
{
	[Infragistics.Web.UI.Framework.UltraLicense("WebDocumentExporter")]
	[LicenseProvider(typeof(Infragistics.Web.UI.Framework.UltraLicenseProvider))]
	[System.Drawing.ToolboxBitmap( typeof( Infragistics.Web.UI.GridControls.WebDocumentExporter ), "Export.WebDocumentExporter.png" )]
	[ToolboxData("<{0}:WebDocumentExporter runat=\"server\"></{0}:WebDocumentExporter>")]
	[Designer("Infragistics.Web.UI.Design.BaseExporterDesigner,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
	public class WebDocumentExporter : BaseExporter
	{
		#region Fields
		private WebDataGrid grid;		
		private WebHierarchicalDataGrid hGrid;
		private Infragistics.Documents.Reports.Report.Section.ISection section;
		private Infragistics.Documents.Reports.Report.PageMargins pageMargins;
		private Infragistics.Documents.Reports.Report.PageSize targetPaperSize;

		private System.Drawing.Font _customFont;
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets or sets the target paper orientation.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This property determines the page orientation for the following locations:
		/// </p>
		/// <ul>
		/// <li class="body">
		/// In the <see cref="WebDocumentExporter"/>, specifying the orientation both:
		/// <ul>
		/// <li class="body">
		/// Directly on the root section, so that the <see cref="WebDocumentExporter"/> prints all grids on the same page when exporting, as opposed to each grid going on its own page.
		/// </li>
		/// <li class="body">
		/// So that the grid has the correct width (in a landscape orientation, you will have a lot more width).
		/// </li>
		/// </ul>
		/// </li>
		/// <li class="body">
		/// Via <see cref="PrintingSettings" />, specifying the orientation for any sections that are automatically created by the <see cref="WebDocumentExporter"/>, so that the customers reports page orientation matches the page orientation.
		/// </li>
		/// </ul>
		/// <p></p>
		// DEVNOTE: These are not named TargetPageOrientation as first intended, because we only have PaperOrientation enum, not PageOrientation.
		/// <seealso cref="TargetPaperSize"/>
		/// </remarks>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_P_TargetPaperOrientation")]
		[NotifyParentProperty(true)]
		[DefaultValue(Infragistics.Documents.Reports.Report.PageOrientation.Portrait)]
		public Infragistics.Documents.Reports.Report.PageOrientation TargetPaperOrientation
		{
			get
			{
				// The value lives in view state, so it survives postbacks. Portrait applies until
				// it is set.
				if (this.ViewState["TargetPaperOrientation"] != null)
					return (Infragistics.Documents.Reports.Report.PageOrientation)this.ViewState["TargetPaperOrientation"];
				
				return Infragistics.Documents.Reports.Report.PageOrientation.Portrait;
			}
			set
			{
				this.ViewState["TargetPaperOrientation"] = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the target size of the paper.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This property determines the paper size for the following locations:
		/// </p>
		/// <ul>
		/// <li class="body">
		/// In the <see cref="WebDocumentExporter"/>, specifying the paper size both:
		/// <ul>
		/// <li class="body">
		/// Directly on the root section, so that the <see cref="WebDocumentExporter"/> prints all grids on the same page when exporting, as opposed to each grid going on its own page.
		/// </li>
		/// <li class="body">
		/// So that the grid has the correct width (when the target paper is larger, you will have a lot more width).
		/// </li>
		/// </ul>
		/// </li>
		/// <li class="body">
		/// Via <see cref="PrintingSettings" />, specifying the paper size for any sections that are automatically created by the <see cref="WebDocumentExporter"/>, so that the customers reports page size matches the page size.
		/// </li>
		/// </ul>
		/// <p></p>
		/// <seealso cref="TargetPaperOrientation"/>
		/// </remarks>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_P_TargetPaperSize")]
		[LocalizedCategory("LC_Appearance")]
		public Infragistics.Documents.Reports.Report.PageSize TargetPaperSize
		{
			// The value is kept in a plain field, not in view state, so it must be set again on
			// each request. Letter applies while it is null.
			get
			{
				if (this.targetPaperSize != null)
					return targetPaperSize;

				return Infragistics.Documents.Reports.Report.PageSizes.Letter;
			}
			set
			{
				this.targetPaperSize = value;
			}
		}

		/// <summary>
		/// The paper size grown by the margins on each axis, so the printable area stays the full
		/// TargetPaperSize. Example: a 600 x 800 page with margins of 20 on every side resolves to
		/// 640 x 840.
		/// </summary>
		internal Infragistics.Documents.Reports.Report.PageSize TargetPaperSizeResolved
		{
			get
			{
				var size = this.TargetPaperSize;
				float width = size.Width;
				float height = size.Height;

				width += this.Margins.Left + this.Margins.Right;
				height += this.Margins.Top + this.Margins.Bottom;

				return new Infragistics.Documents.Reports.Report.PageSize( width, height );
			}
		}

		#region Format
		/// <summary>
		/// Gets or sets the format of the output file.
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue(FileFormat.PDF)]
		[LocalizedCategory("LC_Behaviour")]
		[LocalizedDescription("LD_P_Format")]
		public FileFormat Format
		{
			get
			{
				// The value is kept in view state and defaults to PDF.
				if (this.ViewState["Format"] != null)
					return (FileFormat)this.ViewState["Format"];
				else
					return FileFormat.PDF;
			}
			set
			{
				this.ViewState["Format"] = value;
			}
		}
		#endregion

		#region MimeType
		/// <summary>
		/// The mime type of the file generated
		/// </summary>
		protected override string MimeType
		{
			get
			{
				switch ( this.Format )
				{
					case FileFormat.PDF:
						return "application/pdf";
					case FileFormat.XPS:
						return "application/vnd.ms-xpsdocument";
					default:
						// Unknown formats give no MIME type, although GetReportFileFormat still
						// publishes them as PDF.
						return null;
				}
			}
		}
		#endregion

		#region DownloadExtension
		/// <summary>
		/// The extension of the file to be downloaded
		/// </summary>
		protected override string DownloadExtension
		{
			get
			{
				switch ( this.Format )
				{
					case FileFormat.PDF:
						return "pdf";
					case FileFormat.XPS:
						return "xps";
					default:
						return string.Empty;
				}
			}
		}
		#endregion

		#region CustomFont
		/// <summary>
		/// Gets or sets the custom font.
		/// </summary>
		[LocalizedDescription("LD_P_CustomFont")]
		[DefaultValue(null)]
		[LocalizedCategory("LC_Appearance")]
		public System.Drawing.Font CustomFont
		{
			get
			{
				return this._customFont;
			}
			set
			{
				this._customFont = value;
			}
		}
		#endregion
		#endregion

		#region Public Methods
		/// <summary>
		/// Exports the specified grid.
		/// </summary>
		/// <param name="grid">The grid.</param>

		public virtual void Export(WebDataGrid grid, Infragistics.Documents.Reports.Report.Report report)
		{
			ISection section = report.AddSection(); ;
			this.Export(grid, report, section);
		}

		/// <summary>
		/// Exports the specified grid to the <see cref="Infragistics.Documents.Reports.Report.Report"/> object.
		/// </summary>
		/// <param name="grid">Grid control to export.</param>
		/// <param name="report">The <see cref="Infragistics.Documents.Reports.Report.Report"/> object for which to export the grid to.</param>
		/// <param name="section">The <see cref="Infragistics.Documents.Reports.Report.Section.ISection"/> to add the exported grid to.</param>
		public virtual void Export(WebDataGrid grid, Infragistics.Documents.Reports.Report.Report report, ISection section)
		{
			// Orientation is set before the Exporting event, so handlers see it on the section. A
			// null section is passed on, and ConfigureFlatSection then adds one to the report.
			if (section != null)
				section.PageOrientation = this.TargetPaperOrientation;

			var args = new DocumentExportingEventArgs(report);
			this.OnExporting(args);

			// cancel?
			if (args.Cancel)
				return;

			section = this.ConfigureFlatSection(grid, report, section);

            this.OnExported(new DocumentExportedEventArgs(report));

			//If we are piling up reports into a narrow stream, we can't be streaming them single file, or at
			//least we can't be ending the stream and sending the content
			if ( this.ExportMode != ExportMode.Custom )
			{
				//Write Stream for Document
				//Obtain the *default* report engine that will be used to produce the document view... none means export.
				//Then create a memory stream and write to it the document for all the Format modes.
				MemoryStream msDocument = new MemoryStream();
				// The whole parent report is published, not only this section, so sections added
				// earlier also appear in the file.
				section.Parent.Publish( msDocument, this.GetReportFileFormat( this.Format ) );
				this.DownloadDocument( msDocument.ToArray() );
			}				
		}
		
		/// <summary>
		/// Exports the specified grid.
		/// </summary>
		/// <param name="grid">The grid.</param>
		public virtual void Export(WebHierarchicalDataGrid grid, Infragistics.Documents.Reports.Report.Report report)
		{
			ISection section = report.AddSection(); ;
			this.Export(grid, report, section);
		}

		/// <summary>
		/// Exports the specified grid.
		/// </summary>
		/// <param name="grid">The grid.</param>
		/// 
		public virtual void Export(WebHierarchicalDataGrid grid, Infragistics.Documents.Reports.Report.Report report, ISection section)
		{
			if (section != null)
				section.PageOrientation = this.TargetPaperOrientation;

			var args = new DocumentExportingEventArgs(report);
			this.OnExporting(args);

			// cancel?
			if (args.Cancel)
				return;

			section = this.ConfigureHierarchicalSection(grid, report, section);

			this.OnExported(new DocumentExportedEventArgs(report));

			//If we are piling up reports into a narrow stream, we can't be streaming them single file, or at
			//least we can't be ending the stream and sending the content
			if ( this.ExportMode != ExportMode.Custom )
			{
				//Write Stream for Document
				//Obtain the *default* report engine that will be used to produce the document view... none means export.
				//Then create a memory stream and write to it the document for all the Format modes.
				MemoryStream msDocument = new MemoryStream();
				section.Parent.Publish( msDocument, this.GetReportFileFormat( this.Format ) );
				this.DownloadDocument( msDocument.ToArray() );
			}

		}

		/// <summary>
		/// Exports the specified grid.
		/// </summary>
		/// <param name="report">The <see cref="Infragistics.Documents.Reports.Report.Report"/> object for which to export the grid to.</param>
		/// <param name="grids">The grids.</param>
		/// 
		public virtual void Export(Infragistics.Documents.Reports.Report.Report report, params WebControl[] grids)
		{
			ISection section = report.AddSection();
			this.Export(report, section, grids);
		}

		/// <summary>
		/// Exports the specified grid.
		/// </summary>
		/// <param name="report">The report.</param>
		/// <param name="section">The section.</param>
		/// <param name="grids">The grids.</param>
		public virtual void Export(Infragistics.Documents.Reports.Report.Report report, ISection section, params WebControl[] grids)
		{
			if (section != null)
				section.PageOrientation = this.TargetPaperOrientation;

            var args = new DocumentExportingEventArgs(report);
			this.OnExporting(args);

			// cancel?
			if (args.Cancel)
				return;

			// Grids of other control types are skipped. Every grid goes into the same section, and
			// the page size left on it is the one set by the last grid rendered.
			for (int i = 0; i < grids.Length; i++)
			{
				if (grids[i] is WebDataGrid)
				{
					WebDataGrid gridTemp = grids[i] as WebDataGrid;
					this.ConfigureFlatSection(gridTemp, report, section);
				}
				if (grids[i] is WebHierarchicalDataGrid)
				{
					WebHierarchicalDataGrid gridTemp = grids[i] as WebHierarchicalDataGrid;
					this.ConfigureHierarchicalSection(gridTemp, report, section);
				}
			}

            this.OnExported(new DocumentExportedEventArgs(report));

			//If we are piling up reports into a narrow stream, we can't be streaming them single file, or at
			//least we can't be ending the stream and sending the content
			if ( this.ExportMode != ExportMode.Custom )
			{
				//Write Stream for Document
				//Obtain the *default* report engine that will be used to produce the document view... none means export.

				//Then create a memory stream and write to it the document for all the Format modes.
				MemoryStream msDocument = new MemoryStream();
				( section != null ? section.Parent : report ).Publish( msDocument, this.GetReportFileFormat( this.Format ) );
				this.DownloadDocument( msDocument.ToArray() );

			}

		}
		
		#region Override virtual methods

		/// <summary>
		/// Exports the specified grid.
		/// </summary>
		/// <param name="grid">The grid.</param>
		public override void Export(WebDataGrid grid)
		{
			var report = new Infragistics.Documents.Reports.Report.Report();
			var section = report.AddSection();
			this.Export(grid, report, section);

		}

		/// <summary>
		/// Exports the specified grid.
		/// </summary>
		/// <param name="grid">The grid.</param>
		public override void Export(WebHierarchicalDataGrid grid)
		{
			var report = new Infragistics.Documents.Reports.Report.Report();
			var section = report.AddSection();
			this.Export(grid, report, section);
		}

		/// <summary>
		/// Creates a fresh report with one section, so all the given grids share a single document.
		/// </summary>
		public override void Export(params WebControl[] grids)
		{
			var report = new Infragistics.Documents.Reports.Report.Report();
			var section = report.AddSection();
			this.Export(report, section, grids);
		}

		#endregion

		#endregion

		#region Methods

		/// <summary>
		/// Any format other than XPS is published as PDF.
		/// </summary>
		private Infragistics.Documents.Reports.Report.FileFormat GetReportFileFormat ( FileFormat format )
		{
			switch ( format )
			{
				case FileFormat.PDF:
					return Infragistics.Documents.Reports.Report.FileFormat.PDF;
				case FileFormat.XPS:
					return Infragistics.Documents.Reports.Report.FileFormat.XPS;
				default:
					return Infragistics.Documents.Reports.Report.FileFormat.PDF;
			}
		}
		
		#region Configurations

		/// <summary>
		/// Renders one flat grid into the given section, or into a new section when none is given.
		/// The grid and section are kept in fields because PageStyling and the renderer read them
		/// from there.
		/// </summary>
		private ISection ConfigureFlatSection( WebDataGrid grid, Infragistics.Documents.Reports.Report.Report report, ISection fSection)
		{
			//Re-creating the report root section each time is not wasteful, it's just syntax that we have adopted
			//to approximate a strat of rendering each columnlayout into it's own report
			ISection rootSection = fSection;
			if (rootSection == null)
				rootSection = report.AddSection();

			this.grid = grid;
			this.section = rootSection;

			bool needsRebind = false, bitMissing = false;

			VirtualScrolling vsb = grid.Behaviors.GetBehavior<VirtualScrolling>();
			Paging pb = grid.Behaviors.GetBehavior<Paging>();
			// The binding is widened to all data before the page is sized and rendered. The rows
			// that paging or virtual scrolling hold back are then included in the export.
			this.RebindToAllData( ref needsRebind, ref bitMissing, vsb, pb );

			RowSelectors rowSelectors = null;
			if (this.grid.Behaviors != null && this.grid.Behaviors.RowSelectors != null)
				rowSelectors = this.grid.Behaviors.RowSelectors;

			// This must run after this.section is assigned, because PageStyling writes margins
			// onto that section.
			this.section.PageSize = PageStyling(grid.Columns, rowSelectors);

			Infragistics.Documents.Reports.StyleSheet styleSheet = null;
			if ( this.EnableStylesExport )
			{
				styleSheet = new Infragistics.Documents.Reports.StyleSheet();
				styleSheet.LinkedClasses.AddStyles( LoadLinkedStyles( grid.RunBot ) );
				styleSheet.PageClasses.AddStyles( LoadPageStyles() );
			}
			var renderer = new Infragistics.Documents.Reports.ReportRenderer(this, this.grid, this.section, styleSheet);
			renderer.Render();

			// The binding is restored only after rendering has finished with the widened data.
			this.RestoreBinding( needsRebind, bitMissing, vsb, pb );

			return rootSection;
		}

		/// <summary>
		/// Copies the exporter's margins onto the current section before sizing. It relies on
		/// this.section already pointing at the section being configured.
		/// </summary>
		private Infragistics.Documents.Reports.Report.PageSize PageStyling(GridFieldCollection columns, RowSelectors rowSelectors)
		{
			this.section.PageMargins.Left = this.Margins.Left;
			this.section.PageMargins.Right = this.Margins.Right;
			this.section.PageMargins.Top = this.Margins.Top;
			this.section.PageMargins.Bottom = this.Margins.Bottom;

			return CalculateIdealPageSize(columns, rowSelectors);
		}

		/// <summary>
		/// The hierarchical counterpart of ConfigureFlatSection. The section size comes from the
		/// widest band in the whole hierarchy rather than from the top-level columns alone.
		/// </summary>
		private ISection ConfigureHierarchicalSection(WebHierarchicalDataGrid grid, Infragistics.Documents.Reports.Report.Report report, ISection hSection)
		{
			//Re-creating the report root section each time is not wasteful, it's just syntax that we have adopted
			//to approximate a strat of rendering each columnlayout into it's own report
			ISection rootSection = hSection;
			if (rootSection == null)
				rootSection = report.AddSection();

			this.hGrid = grid;
			this.section = rootSection;

			bool needsRebind = false, bitMissing = false;

			VirtualScrolling vsb = this.hGrid.Behaviors.GetBehavior<VirtualScrolling>();
			Paging pb = this.hGrid.Behaviors.GetBehavior<Paging>();
			this.RebindToAllData( ref needsRebind, ref bitMissing, vsb, pb );

			// When all data is exported, the grid refreshes its behaviors after a rebind. It then
			// expands every row, so that child bands are present for the renderer.
			if ( DataExportMode == Infragistics.Web.UI.GridControls.DataExportMode.AllDataInDataSource )
			{
				// we need to re-bind if the property is set to all data since we need ensure that hidden data will be exported too
				// hence we cant depend on RefreshBehaviors as it might use the state of the pages of the DataSource
				if ( needsRebind || bitMissing)
					grid.RefreshBehaviors();

				grid.ExpandAll();
			}
			
			RowSelectors rowSelectors = null;
			if (this.hGrid.Behaviors != null && this.hGrid.Behaviors.RowSelectors != null)
				rowSelectors = this.hGrid.Behaviors.RowSelectors;
			// The band tree is walked starting from the grid itself, with no size found yet.
			Infragistics.Documents.Reports.Report.PageSize calculatedPageSize = CalculatePageSize(grid, null, null, rowSelectors);
			rootSection.PageSize = calculatedPageSize;

			Infragistics.Documents.Reports.StyleSheet styleSheet = null;
			if ( this.EnableStylesExport )
			{
				styleSheet = new Infragistics.Documents.Reports.StyleSheet();
				styleSheet.LinkedClasses.AddStyles( LoadLinkedStyles( grid.RunBot ) );
				styleSheet.PageClasses.AddStyles( LoadPageStyles() );
			}
			var renderer = new Infragistics.Documents.Reports.ReportRenderer(this, this.hGrid, this.section, styleSheet);
			renderer.Render();

			this.RestoreBinding( needsRebind, bitMissing, vsb, pb );

			return rootSection;
		}

		#region CalculatePageSize
		/// <summary>
		/// Walks a band and all its descendant bands and keeps the widest page size any of them
		/// needs, so one section fits the widest band. PageStyling also rewrites the section
		/// margins on every call, each time with the same values.
		/// </summary>
		private Infragistics.Documents.Reports.Report.PageSize CalculatePageSize(IBand band, Infragistics.Documents.Reports.Report.PageSize sectionSize, Infragistics.Documents.Reports.Report.PageSize currentSize,
					RowSelectors selectors)
		{
			currentSize = this.PageStyling(band.Columns, selectors);
			if (currentSize != null)
			{
				if (sectionSize == null || sectionSize.Width < currentSize.Width)
				{
					sectionSize = currentSize;
				}
			}
			foreach (Band childBand in band.Bands)
			{
				currentSize = this.PageStyling(childBand.Columns, selectors);
				if (currentSize != null)
				{
					if (sectionSize == null || sectionSize.Width < currentSize.Width)
					{
						sectionSize = currentSize;
					}
				}
				// The recursion receives the widest size found so far, and its result replaces it.
				// Sizes found deeper in the tree are therefore kept.
				sectionSize = CalculatePageSize(childBand, sectionSize, currentSize, selectors);
			}
			return sectionSize;
		}
		#endregion //CalculatePageSize
		#endregion //Configurations


        #region HasAllRelativeWidthColumns
        bool HasAllRelativeWidthColumns(GridFieldCollection Columns)
        {
            foreach ( GridField field in Columns )
            {
                // We only have to check the visible columns and columns that aren't template fields
                if ( !field.Hidden && !( field is TemplateDataField ) )
                {
                    // Fields with a relative width keep the layout relative.
                    if ( !field.WidthResolved.IsEmpty && field.WidthResolved.Type != UnitType.Pixel )
                        continue;

                    // If we've encountered a field with an absolute width or no width at all we can exit.
                    return false;
                }
            }

            // If we haven't encountered any columns with absolute widths it must be a fully relative width layout.
            return true;
        }
        #endregion


		#region CalculateBandPageSize
		/// <summary>
		/// Picks the page size for one set of columns. It returns the resolved target size unless
		/// the columns need more width than that. If they do, the page is widened to fit and its
		/// height is scaled by the same factor, so the aspect ratio is kept.
		/// </summary>
		private Infragistics.Documents.Reports.Report.PageSize CalculateIdealPageSize(GridFieldCollection Columns, RowSelectors rowSelectors)
		{
			float currentBandExtent = CalculateBandExtent(Columns, rowSelectors);
			Infragistics.Documents.Reports.Report.PageSize pSize = this.TargetPaperSizeResolved;

			// When every visible, non-template column has a relative width, the layout stretches
			// to any page width. Growing the page would change nothing in that case.
			if ( this.HasAllRelativeWidthColumns( Columns ) )
			{
				// We don't have to calculate anything.  We can just return the target page size without affecting the layout.
				return pSize;
			}

			// The PageSize returned here is in points.
			float calculatedPageSize = Infragistics.Documents.Reports.Utils.Converter.PixelsToPoints(currentBandExtent);

			// Add on the margins since we want to make sure we have enough room to lay everything out.
			calculatedPageSize += this.Margins.Left + this.Margins.Right;
			// The page is never made smaller than the target, only larger.
			if ( calculatedPageSize <= pSize.Width )
				return pSize;

			// Calculate ideal width.

			// Divide the calculated width by the deafult width to find the factor that the page width is off by.
			float widthFactor = calculatedPageSize / pSize.Width; //pSize now has TargetPageSize with Margins too

			// Apply that factor to the width to get the ideal page size.
			return new Infragistics.Documents.Reports.Report.PageSize(calculatedPageSize, pSize.Height * widthFactor);
		}
		
		/// <summary>
		/// Sums, in pixels, the width that the visible columns other than template columns need.
		/// Only pixel widths, and percentages of a grid or band width given in pixels, count.
		/// Columns with no width, or with a percentage of a relative container, add nothing. With
		/// no columns and no row selectors the result is 0.
		/// </summary>
		private float CalculateBandExtent(GridFieldCollection Columns, RowSelectors rowSelectors)
		{
			float currentBandExtent = 0;

			//Build initial column list
			//and calculate the height the header will consume if there is one
			foreach (GridField column in Columns)
			{	
				if ( !column.Hidden && !( column is TemplateDataField ) )
				{
					if ( !column.WidthResolved.IsEmpty && column.WidthResolved.Type == UnitType.Pixel)
					{
						currentBandExtent += ( int )column.WidthResolved.Value;
					}
					// Also the percentage field might be "partially defined", for example the grid is fixed and the fields are in percent
					else if ( ( ( Columns.Grid != null && !Columns.Grid.Width.IsEmpty && Columns.Grid.Width.Type == UnitType.Pixel )
						|| ( Columns.Grid == null && !Columns.Band.Width.IsEmpty && Columns.Band.Width.Type == UnitType.Pixel ) )
						&& !column.WidthResolved.IsEmpty && column.WidthResolved.Type == UnitType.Percentage )
						// If the column width is defined in percentage and the grid's width is specified in pixels, 
						// the column width can be calculated from the grid's width
					{
						// Each percentage resolves against the grid width, or against the band
						// width when the columns have no grid. The result is truncated to a whole
						// pixel. Example: 25% of an 800 px grid adds 200, and 33.3% of 800 adds
						// 266, not 266.4.
						currentBandExtent += ( int )( column.WidthResolved.Value * ( Columns.Grid != null ? ( int )Columns.Grid.Width.Value : ( int )Columns.Band.Width.Value) / 100 );
					}
				}
			}

			// Row selectors take a fixed 22 pixels of extra width when present.
			if (rowSelectors != null)
				currentBandExtent += 22f;

			return currentBandExtent;
		}
		#endregion //CalculateBandPageSize		
		#endregion //Private Methods

		#region Page Export Properties
		/// <summary>
		/// Gets or sets the margins.
		/// </summary>
		/// <value>The margins.</value>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_P_Margins")]
		[LocalizedCategory("LC_Appearance")]
		public Infragistics.Documents.Reports.Report.PageMargins Margins
		{
			// The value is kept in a plain field, not in view state. Narrow margins apply while it
			// is null. These margins both pad the resolved paper size and are copied onto each
			// section.
			get 
			{
				if(this.pageMargins!=null)
					return this.pageMargins;
				else
					return Infragistics.Documents.Reports.Report.PageMargins.Narrow;
			}
			set { this.pageMargins = value; }
		}
		#endregion //Page Export Properties
		#region Events
		/// <summary>
		/// Occurs before exporting the grid to PDF.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_E_Exporting")]
		public event EventHandler<DocumentExportingEventArgs> Exporting;

        /// <summary>
        /// Occurs after the grid has been exported to PDF.
        /// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_E_Exported")]
		public event EventHandler<DocumentExportedEventArgs> Exported;
		
		/// <summary>
		/// Occurs when the export mechanisim writes a cell to the PDF document.
		/// </summary>
		[Obsolete( "Use GridFieldCaptionExported, GridRecordItemExported, SummaryCellExported instead." )]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_E_CellExported")]
		public event EventHandler<DocumentCellExportedEventArgs> CellExported;

		/// <summary>
		/// Occurs when just prior to the export mechanisim writing a cell to the PDF document.
		/// </summary>
		[Obsolete("Use GridFieldCaptionExporting, GridRecordItemExporting, SummaryCellExporting instead.")]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_E_CellExporting")]
		public event EventHandler<DocumentCellExportingEventArgs> CellExporting;

        /// <summary>
		/// Occurs after a string is written to PDF document.
        /// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_E_GridRecordItemExported")]
		public event EventHandler<DocumentGridRecordItemExportedEventArgs> GridRecordItemExported;

		/// <summary>
		/// Occurs before a string is written to PDF document.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_E_GridRecordItemExporting")]
		public event EventHandler<DocumentGridRecordItemExportingEventArgs> GridRecordItemExporting;
		
		/// <summary>
		/// Occurs when the export mechanisim writes a header cell to the PDF document.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_E_GridFieldCaptionExported")]
		public event EventHandler<DocumentGridFieldCaptionExportedEventArgs> GridFieldCaptionExported;
		
		/// <summary>
		/// Occurs when just prior to the export mechanisim writing a header cell to the PDF document.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_E_GridFieldCaptionExporting")]
		public event EventHandler<DocumentGridFieldCaptionExportingEventArgs> GridFieldCaptionExporting;
		
		/// <summary>
		/// Occurs when the export mechanisim writes a summary cell to the PDF document.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_E_SummaryCellExported")]
		public event EventHandler<DocumentSummaryCellExportedEventArgs> SummaryCellExported;

		/// <summary>
		/// Occurs when just prior to the export mechanisim writing a summary cell to the PDF document.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_E_SummaryCellExporting")]
		public event EventHandler<DocumentSummaryCellExportingEventArgs> SummaryCellExporting;

		/// <summary>
		/// Occurs when just prior to the export mechanism exports a row.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_E_RowExporting")]
		[Obsolete]
		public event EventHandler<DocumentRowExportingEventArgs> RowExporting;

		/// <summary>
		/// Occurs when the export mechanism exports a row.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[Obsolete]
		[LocalizedDescription("LD_E_RowExported")]
		public event EventHandler<DocumentRowExportedEventArgs> RowExported;

		/// <summary>
		/// Occurs when just prior to the export mechanism exports a row.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_E_RowExporting")]
		public event EventHandler<DocumentGridRowExportingEventArgs> DocumentRowExporting;

		/// <summary>
		/// Occurs when the export mechanism exports a row.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_E_RowExported")]
		public event EventHandler<DocumentGridRowExportedEventArgs> DocumentRowExported;

		#endregion Events

		#region On* methods for raising the events
		/// <summary>
		/// Called by the Export methods when Exporting event gets raised.
		/// </summary>
		/// <param name="e">Arguments to the event.</param>
		public virtual bool OnExporting(DocumentExportingEventArgs e)
		{
			if (Exporting != null)
			{
				Exporting(this, e);
			}

			// Returns true when the export may go on. The Export methods read args.Cancel directly
			// instead of using this result.
			return !e.Cancel;
		}

		/// <summary>
		/// Called by the Export methods when Exported event gets raised.
		/// </summary>
		/// <param name="e">Arguments to the event.</param>
		public virtual void OnExported(DocumentExportedEventArgs e)
		{
			if (Exported != null)
			{
				Exported(this, e);
			}
		}

		/// <summary>
		/// Called by the Export methods when CellExporting event gets raised.
		/// </summary>
		/// <param name="e">Arguments to the event.</param>
		public virtual bool OnCellExporting(DocumentCellExportingEventArgs e)
		{
			if (CellExporting != null)
			{
				CellExporting(this, e);
			}
			// Returns true when no handler cancelled the cell.
			return !e.Cancel;
		}

		/// <summary>
		/// Called by the Export methods when CellExported event gets raised.
		/// </summary>
		/// <param name="e">Arguments to the event.</param>
		public virtual void OnCellExported(DocumentCellExportedEventArgs e)
		{
			if (CellExported != null)
			{
				CellExported(this, e);
			}
		}

		/// <summary>
		/// Called by the Export methods when ElementExporting event gets raised.
		/// </summary>
		/// <param name="e">Arguments to the event.</param>
		public virtual bool OnGridRecordItemExporting(DocumentGridRecordItemExportingEventArgs e)
		{
			if (GridRecordItemExporting != null)
			{
				GridRecordItemExporting(this, e);
			}

			return !e.Cancel;
		}

		/// <summary>
		/// Called by the Export methods when ElementExported event gets raised.
		/// </summary>
		/// <param name="e">Arguments to the event.</param>
		public virtual void OnGridRecordItemExported(DocumentGridRecordItemExportedEventArgs e)
		{
			if (GridRecordItemExported != null)
			{
				GridRecordItemExported(this, e);
			}
		}

		/// <summary>
		/// Called by the Export methods when HeaderExporting event gets raised.
		/// </summary>
		/// <param name="e">Arguments to the event.</param>
		public virtual bool OnGridFieldCaptionExporting(DocumentGridFieldCaptionExportingEventArgs e)
		{
			if (GridFieldCaptionExporting != null)
			{
				GridFieldCaptionExporting(this, e);
			}

			return !e.Cancel;
		}

		/// <summary>
		/// Called by the Export methods when HeaderExported event gets raised.
		/// </summary>
		/// <param name="e">Arguments to the event.</param>
		public virtual void OnGridFieldCaptionExported(DocumentGridFieldCaptionExportedEventArgs e)
		{
			if (GridFieldCaptionExported != null)
			{
				GridFieldCaptionExported(this, e);
			}
		}

		/// <summary>
		/// Called by the Export methods when ElementExporting event gets raised.
		/// </summary>
		/// <param name="e">Arguments to the event.</param>
		public virtual bool OnSummaryCellExporting(DocumentSummaryCellExportingEventArgs e)
		{
			if (SummaryCellExporting != null)
			{
				SummaryCellExporting(this, e);
			}

			return !e.Cancel;
		}

		/// <summary>
		/// Called by the Export methods when ElementExported event gets raised.
		/// </summary>
		/// <param name="e">Arguments to the event.</param>
		public virtual void OnSummaryCellExported(DocumentSummaryCellExportedEventArgs e)
		{
			if (SummaryCellExported != null)
			{
				SummaryCellExported(this, e);
			}
		}

		/// <summary>
		/// Called by the Export methods when RowExported event gets raised.
		/// </summary>
		/// <param name="e">Arguments to the event.</param>
		public virtual void OnRowExported(DocumentRowExportedEventArgs e)
		{
			if (RowExported != null)
			{
				RowExported(this, e);
			}
		}

		/// <summary>
		/// Called by the Export methods when RowExporting event gets raised.
		/// </summary>
		/// <param name="e">Arguments to the event.</param>
		public virtual bool OnRowExporting(DocumentRowExportingEventArgs e)
		{
			if (RowExporting != null)
			{
				RowExporting(this, e);
			}

			return !e.Cancel;
		}

		/// <summary>
		/// Called by the Export methods when RowExported event gets raised.
		/// </summary>
		/// <param name="e">Arguments to the event.</param>
		public virtual void OnDocumentRowExported(DocumentGridRowExportedEventArgs e)
		{
			if (DocumentRowExported != null)
			{
				DocumentRowExported(this, e);
			}
		}

		/// <summary>
		/// Called by the Export methods when RowExporting event gets raised.
		/// </summary>
		/// <param name="e">Arguments to the event.</param>
		public virtual bool OnDocumentRowExporting(DocumentGridRowExportingEventArgs e)
		{
			if (DocumentRowExporting != null)
			{
				DocumentRowExporting(this, e);
			}

			return !e.Cancel;
		}
		#endregion
	}
}
