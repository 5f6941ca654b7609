/*
 * Exports a WebDataGrid or WebHierarchicalDataGrid into report tables, rows and cells built
 * through a ReportWrapper, raising the exporter's row and cell events around each piece so
 * handlers can cancel it or replace its value. Render resolves the table classes, then runs either
 * the flat path (ExportGrid, ExportHeader, ExportFlatRows, ExportFooter, ExportSummaries) or the
 * hierarchical path. On the hierarchical path ExportRowIslands calls ExportRow and ExportGroups,
 * and these call ExportRowIslands again for each expanded child grid. AddTable, AddRow and AddCell
 * open elements that EndCurrentElement closes again, and methods read wrapper.currentElement to
 * find the enclosing table or cell, so the order of these calls decides the nesting. CSS class
 * strings and expander images are stored in fields before any row is written and shared by all
 * export methods.
 */
using System;
using Infragistics.Documents.Reports;
using System.Web.UI.WebControls;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Web.UI.GridControls;
using Infragistics.Documents.Reports.Report;
using System.Collections.Generic;
using System.Web.UI.HtmlControls;
using Infragistics.Documents.Reports.Report.Section;
using Infragistics.Documents.Reports.Graphics.Native;
using Infragistics.Web.UI;
using Infragistics.Web.UI.Framework;
using Infragistics.Documents.Reports.Report.Grid;
using System.Web;
using System.Text.RegularExpressions;
namespace Infragistics.Documents.Reports
{
	/// <summary>
	/// One instance renders one grid into one section. Render is the entry point, and it disposes
	/// the wrapper's stylesheet when it finishes.
	/// </summary>
	class ReportRenderer
	{
		/// <summary>
		/// The control passed in. ExportRowSelector and ExportHeaderCell check its runtime type to
		/// pick the selector width and the source of style classes.
		/// </summary>
		WebControl grid;
		ReportWrapper wrapper;
		ISection section;
		WebDocumentExporter exporter;
		StyleBuilder styles;
		/// <summary>
		/// Fixed 25 pixel width given to every expander cell and expander header cell, so the
		/// expansion column lines up across header, data, island and footer rows.
		/// </summary>
		StyleBuilder expansionColumnStyle = new StyleBuilder();
/// <summary>
/// Expand and collapse glyphs loaded from the stylesheet's graphics cache in
/// ExportHierarchicalGrid. Either stays null when there is no stylesheet or the image is not found,
/// and ExportRow then leaves expander cells without an image.
/// </summary>
Infragistics.Documents.Reports.Graphics.Image expandImg, collapseImg;
			
		/// <summary>
		/// CSS class strings resolved once per export and read by the row, header and footer
		/// methods. headerRowClass, itemClass, altClass and the group styles are only assigned on
		/// the hierarchical path; ExportFlatRows resolves its own local item classes.
		/// </summary>
		string tableStyle,
		controlStyle,
		rowSelectorStyle,
		headerRowSelectorStyle,
		expansionStyle,
		groupRowStyle,
		groupIndentCellStyle,
		groupIndentHeaderCellStyle,
		headerCellClass,
		headerRowClass,
		itemClass,
		altClass,
		footerAreaClass,
		footerCaptionClass,
		sortMergeClass,
		groupMergeClass;
		/// <summary>
		/// Created on first use by the TemplateRender property and reused for every templated cell.
		/// </summary>
		private TemplateControlRender _tmlRender;

				#region Public Methods
		/// <summary>
		/// Builds the wrapper over the target section with the given stylesheet and exporter, with
		/// AutoSize switched on. The expander width is set once here because expansionColumnStyle
		/// is reused for every row.
		/// </summary>
		public ReportRenderer(WebDocumentExporter exporter, WebControl grid, Infragistics.Documents.Reports.Report.Section.ISection section, StyleSheet stylesheet)
		{
			this.exporter = exporter;
			this.section = section;
			wrapper = new ReportWrapper(section, stylesheet, exporter);
			wrapper.AutoSize = true;
			this.grid = grid;
			
			
			expansionColumnStyle.AddStyle("width", Unit.Pixel(25));

		}

		/// <summary>
		/// Resolves the grid's table class and width, picks the control class, runs the matching
		/// export path and then disposes the wrapper's stylesheet. Disposal comes last because cell
		/// and expander export read images from its GraphicsCache.
		/// </summary>
		public void Render()
		{
			WebDataGrid dataGrid = null;
			WebHierarchicalDataGrid hierachicalDataGrid = null;
			styles = new StyleBuilder();

			// tableStyle is only assigned in these two branches and is split below, so the grid
			// must be one of these two types.
			if (grid is WebDataGrid)
			{
				dataGrid = (WebDataGrid)grid;
				tableStyle = dataGrid.RunBot.StyleBot.GetStyleClassString(STYLES.GRID, dataGrid.ControlStyle.CssClass);
				Unit gridWidth = dataGrid.Width;
				styles.AddStyle("width", dataGrid.Width);
			}

			if (grid is WebHierarchicalDataGrid)
			{
				hierachicalDataGrid = (WebHierarchicalDataGrid)grid;
				tableStyle = hierachicalDataGrid.GridView.RunBot.StyleBot.GetStyleClassString(STYLES.GRID, hierachicalDataGrid.ControlStyle.CssClass);
				Unit gridWidth = hierachicalDataGrid.Width;
				styles.AddStyle("width", hierachicalDataGrid.Width);
			}

			// The control class is the first space-separated class that does not start with "igg";
			// for "igg_Grid MyGrid" it is "MyGrid". If every class starts with "igg", controlStyle
			// keeps the value it already had.
			string[] classes = tableStyle.Split(new char[]{' '});
			foreach (string className in classes)
			{
				if (!className.StartsWith("igg"))
				{
					controlStyle = className;
					break;
				}
			}

			if (dataGrid != null)
			{
				ExportGrid(dataGrid);
			}
			if (hierachicalDataGrid != null)
			{
				ExportHierarchicalGrid(hierachicalDataGrid);
			}
			if (wrapper.StyleSheet != null)
			{
				((IDisposable)wrapper.StyleSheet).Dispose();
			}
		}	
		#endregion // Public Methods

		#region Private Methods

		#region Hierarchical Grid

		/// <summary>
		/// Resolves every class string the hierarchical methods use from the grid view's style
		/// source, loads the expander images, then exports the top-level view through
		/// ExportRowIslands, which recurses into child grids.
		/// </summary>
		private void ExportHierarchicalGrid(WebHierarchicalDataGrid hGrid)
		{
			headerCellClass = hGrid.GridView.RunBot.StyleBot.GetStyleClassString(STYLES.HEADER_GROUP);
			headerRowClass = hGrid.GridView.RunBot.StyleBot.GetStyleClassString(STYLES.GRID_HEADER);
			itemClass = hGrid.GridView.RunBot.StyleBot.GetStyleClassString(STYLES.ITEM, hGrid.ItemCssClass);
			altClass = hGrid.GridView.RunBot.StyleBot.GetStyleClassString(STYLES.ITEM_ALTERNATING, hGrid.AltItemCssClass);
			rowSelectorStyle = hGrid.GridView.RunBot.StyleBot.GetStyleClassString("RowSelector");
			expansionStyle = hGrid.GridView.RunBot.StyleBot.GetStyleClassString("ExpansionColumn");
			footerAreaClass = hGrid.GridView.RunBot.StyleBot.GetStyleClassString(STYLES.GRID_FOOTER_AREA);
			footerCaptionClass = hGrid.GridView.RunBot.StyleBot.GetStyleClassString(STYLES.GRID_FOOTER);
			headerRowSelectorStyle = hGrid.GridView.RunBot.StyleBot.GetStyleClassString("HeaderRowSelector");
			// Group indent and group row classes are only needed when the view has grouped rows;
			// otherwise they are left as they were.
			if (hGrid.GridView.HasGroupedRows)
			{
				groupIndentCellStyle = hGrid.RunBot.StyleBot.GetStyleClassString("GroupIndentCell");
				groupIndentHeaderCellStyle = hGrid.RunBot.StyleBot.GetStyleClassString("GroupIndentHeaderCell");
				groupRowStyle = hGrid.RunBot.StyleBot.GetStyleClassString("GroupedRow");
			}
			// sortMergeClass joins two classes resolved from the Sorting behavior and is appended
			// to cells merged by sorting; without that behavior it is empty.
			if (hGrid.GridView.Behaviors != null && hGrid.GridView.Behaviors.Sorting != null)
			{
				sortMergeClass = hGrid.GridView.Behaviors.Sorting.ResolveCssClass("", 2) + " " + hGrid.GridView.Behaviors.Sorting.ResolveCssClass("", 0);
			}
			else
			{
				sortMergeClass = "";
			}
			// groupMergeClass is appended instead when a merged cell carries the MergingGrouping
			// marker.
			groupMergeClass = hGrid.RunBot.StyleBot.GetStyleClassString(STYLES.GROUP_MERGED_TOP) + " " + hGrid.RunBot.StyleBot.GetStyleClassString(STYLES.GROUP_MERGED);

			// Without a stylesheet both images stay null. Flate compression is set on each image
			// that is found.
			if (wrapper.StyleSheet != null)
			{
				expandImg = wrapper.StyleSheet.GraphicsCache.GetImage(GetImageButtonName(hGrid.ExpandButton));
				collapseImg = wrapper.StyleSheet.GraphicsCache.GetImage(GetImageButtonName(hGrid.CollapseButton));
				if (expandImg != null)
				{
					expandImg.Preferences.Compressor = new FlateCompressor();
				}
				if (collapseImg != null)
				{
					collapseImg.Preferences.Compressor = new FlateCompressor();
				}
			}
			ExportRowIslands(hGrid.GridView);
		
		}

		/// <summary>
		/// Returns the button's own ImageUrl when one is set, else a path under "images/" built
		/// from its default image name, e.g. a DefaultImageName of "plus.png" gives
		/// "images/plus.png".
		/// </summary>
		private string GetImageButtonName(GridBehaviorsImageButton button)
		{
			if (!String.IsNullOrEmpty(button.ImageUrl))
			{
				return button.ImageUrl;
			}
			else 
			{
				return String.Format("images/{0}", button.DefaultImageName);	
			}
		}
	
		#endregion // Hierarchical Grid
		#region Data Grid
		/// <summary>
		/// Flat grid export. It resolves classes, opens an outer table carrying the grid class and
		/// width, then an inner table with no class, and declares the columns. It then writes the
		/// header, data rows, footer and summary rows in that order before ending the current
		/// element.
		/// </summary>
		private void ExportGrid(WebDataGrid grid)
		{
			footerAreaClass = grid.RunBot.StyleBot.GetStyleClassString(STYLES.GRID_FOOTER_AREA);
			footerCaptionClass = grid.RunBot.StyleBot.GetStyleClassString(STYLES.GRID_FOOTER);
			rowSelectorStyle = grid.RunBot.StyleBot.GetStyleClassString("RowSelector");
			expansionStyle = grid.RunBot.StyleBot.GetStyleClassString("ExpansionColumn");
			headerCellClass = grid.RunBot.StyleBot.GetStyleClassString(STYLES.HEADER_GROUP);
			bool hasSelector = grid.Behaviors != null && grid.Behaviors.RowSelectors != null && grid.Behaviors.RowSelectors.Enabled;
			if (grid.Behaviors != null && grid.Behaviors.Sorting != null)
			{
				sortMergeClass = grid.Behaviors.Sorting.ResolveCssClass("", 2) + " " + grid.Behaviors.Sorting.ResolveCssClass("", 0);
			}
			else
			{
				sortMergeClass = "";
			}
			wrapper.AddTable(tableStyle, styles.ToString(), false);
			wrapper.AddTable(null, styles.ToString(), false);
			// A grid with no fields yet is data-bound first, so Fields and Rows are filled before
			// the columns are counted.
			if (grid.Fields.Count == 0)
			{
				grid.EnsureDataBoundInternal();
			}

			// Columns are declared in the order cells are later written: the row selector first,
			// then each field that is neither hidden nor hidden by its parent. For 5 fields with 1
			// hidden and selectors on, the table gets 5 columns.
			if (hasSelector)
			{
				(wrapper.currentElement as ReportTable).AddColumn();
			}
			foreach (ControlDataField field in grid.Fields)
			{
				if (!field.Hidden && !field.HiddenByParent)
				{
					(wrapper.currentElement as ReportTable).AddColumn();
				}
			}

			if (grid.ShowHeader)
			{
				ExportHeader(grid.Fields, grid.RunBot.StyleBot.GetStyleClassString(STYLES.GRID_HEADER), controlStyle, grid.RunBot.StyleBot.GetStyleClassString(STYLES.HEADER_GROUP), hasSelector, false);
			}

			ExportFlatRows(grid);
			if (grid.ShowFooter)
			{
				ExportFooter(grid.Fields, hasSelector);
			}
			SummaryRow row = grid.Behaviors.GetBehavior<SummaryRow>();
			if (row != null && row.Enabled)
			{
				ExportSummaries(grid, hasSelector, false);
			}

			wrapper.EndCurrentElement();
		}
		
		#endregion
		#region Export Header
		/// <summary>
		/// Writes the flat grid's header. With a header layout it nests a table inside one cell
		/// spanning the outer table and writes one row per layout level; otherwise it writes a
		/// single header row. Each header row is wrapped in the row exporting and exported events
		/// and is skipped when a handler cancels it.
		/// </summary>
		private void ExportHeader(FieldCollection fields, string headerRowClass, string controlClass, string headerCellClass, bool showSelector,  bool showExpander)
		{
			WebDataGrid grid = fields.Grid as WebDataGrid;
			int columnsCount = wrapper.currentElement is ReportTable ? (wrapper.currentElement as ReportTable).ColumnCount : 0;
			DocumentRowExportingEventArgs args = null;
			DocumentGridRowExportingEventArgs gargs = null;
			ReportRow row = null;
			// The enclosing table, passed to the row events and used by ExportHeaderCell to
			// compare backgrounds.
			IGrid containingGrid = wrapper.currentElement is ReportTable ? (wrapper.currentElement as ReportTable).TableElement : null;
			if (grid.HasHeaderLayout)
			{
				// A row with one cell spanning all columns holds the nested header table. Each
				// column added to the nested table is also registered as a header column of the
				// outer table, so both tables have the same column count.
				ReportTable table = wrapper.currentElement as ReportTable;
				row = wrapper.AddRow(null, headerRowClass, null, false);
				ReportCell rCell = wrapper.AddCell(null, null, null, "");
				rCell.ColSpan = columnsCount;
				containingGrid = wrapper.AddTable(headerRowClass, null, false).TableElement;
				for (int i = 0; i < columnsCount; i++)
				{
					table.AddHeaderColumn((wrapper.currentElement as ReportTable).AddColumn());
				}

				for (int i = 0; i < grid.HeaderLayout.Count; i++)
				{
					// On this path the return value of OnRowExporting is not used; args.Cancel is
					// read after the call instead.
					args = new DocumentRowExportingEventArgs(null, null, true, false, false);
					exporter.OnRowExporting(args);
					if (!args.Cancel)
					{
						gargs = new DocumentGridRowExportingEventArgs(null, containingGrid, true, false, false);
						if (exporter.OnDocumentRowExporting(gargs))
						{
							row = wrapper.AddRow(null, headerRowClass, null, false);
							// The selector header cell is written only in the first level row and
							// spans all levels, e.g. 3 rows for a 3-level layout.
							if (showSelector && i == 0)
							{
								ReportCell selectorCell = ExportRowSelector(null, true, this.headerCellClass + " " + expansionStyle, null);
								selectorCell.RowSpan = grid.HeaderLayout.Count;
							}
							fields = grid.HeaderLayout[i];
							foreach (ControlDataField field in fields)
							{
								if (!field.Hidden && !field.HiddenByParent)
								{
									// Group fields whose children are all hidden get no cell. A
									// RowSpanInternal of 0 is treated as 1, and only group fields
									// span more than one column.
									if (!(field is GroupField) || !((GroupField)field).HiddenByChildren)
									{
										int rowspan = field.RowSpanInternal == 0 ? 1 : field.RowSpanInternal;
										int colspan = field is GroupField ? (field as GroupField).ColSapn : 1;
										ReportCell headerCell = ExportHeaderCell(field as GridField, controlClass, headerCellClass, true, containingGrid);
										headerCell.RowSpan = rowspan;
										headerCell.ColSpan = colspan;
									}
								}
							}
							// Closing the row makes the nested table current again, so
							// containingGrid is read afresh for the exported events.
							wrapper.EndCurrentElement();
							containingGrid = wrapper.currentElement is ReportTable ? (wrapper.currentElement as ReportTable).TableElement : null;
							exporter.OnRowExported(new DocumentRowExportedEventArgs(null, null, null, true, false, false));
							exporter.OnDocumentRowExported(new DocumentGridRowExportedEventArgs(null, row.RowElement, containingGrid, true, false, false));
						}
					}
				}
				// These three calls close, in order, the nested header table, the spanning cell
				// and the outer row.
				wrapper.EndCurrentElement();
				wrapper.EndCurrentElement();
				wrapper.EndCurrentElement();
			}
			else
			{
				args = new DocumentRowExportingEventArgs(null, null, true, false, false);
				if (!exporter.OnRowExporting(args))
				{
					return;
				}
				gargs = new DocumentGridRowExportingEventArgs(null, containingGrid, true, false, false);
				if (!exporter.OnDocumentRowExporting(gargs))
				{
					return;
				}
				row = wrapper.AddRow(null, headerRowClass, null, false);
				if (showSelector)
				{
					ExportRowSelector(null, true, this.headerCellClass + " " + expansionStyle, null);
				}
				foreach (ControlDataField field in fields)
				{
					if (!field.Hidden)
					{
						ExportHeaderCell(field as GridField, controlClass, headerCellClass, false, containingGrid);
					}
				}
				wrapper.EndCurrentElement();
				containingGrid = wrapper.currentElement is ReportTable ? (wrapper.currentElement as ReportTable).TableElement : null;
				exporter.OnRowExported(new DocumentRowExportedEventArgs(null, null, null, true, false, false));
				exporter.OnDocumentRowExported(new DocumentGridRowExportedEventArgs(null, row.RowElement, containingGrid, true, false, false));
			}
		}
		#endregion // Export Header
		#region Export Footer
		/// <summary>
		/// Writes one footer row: an optional selector cell, then footer cells whose spans may
		/// cover several visible fields. Both row exporting events must return true, or nothing is
		/// written.
		/// </summary>
		private void ExportFooter(FieldCollection fields, bool showSelector)
		{
			IGrid containingGrid = wrapper.currentElement is ReportTable ? (wrapper.currentElement as ReportTable).TableElement : null;

			DocumentRowExportingEventArgs args = new DocumentRowExportingEventArgs(null, null, false, true, false);
			if (!exporter.OnRowExporting(args))
			{
				return;
			}
			DocumentGridRowExportingEventArgs gargs = new DocumentGridRowExportingEventArgs(null, containingGrid, false, true, false);
			if (!exporter.OnDocumentRowExporting(gargs))
			{
				return;
			}
			ReportRow row = wrapper.AddRow( null, footerAreaClass, null, false);
			if (showSelector)
			{
				ExportRowSelector(null,false, footerCaptionClass, null );
			}
			// colspan counts how many more visible fields the last footer cell still covers. With
			// spans 2 and 1 on fields A, B and C, A sets colspan to 2 and is exported, B is
			// skipped as colspan drops from 1 to 0, and C sets colspan from its own span and is
			// exported.
			int colspan = 0;
			foreach (ControlDataField field in fields)
			{
				if (!field.Hidden && !field.HiddenByParent)
				{
					if(!(field is GroupField)||!((GroupField)field).HiddenByChildren)
					{
						if (colspan <= 0)
						{
							colspan = (field.FooterCaption as GridFieldFooterCaption).ColSpanResolved;
							ExportFooterCell(field as GridField, footerCaptionClass);
						}
						colspan--;
					}
				}
			}
			
			wrapper.EndCurrentElement();
			containingGrid = wrapper.currentElement is ReportTable ? (wrapper.currentElement as ReportTable).TableElement : null;
			exporter.OnRowExported(new DocumentRowExportedEventArgs(null, null, null, false, true, false));
			exporter.OnDocumentRowExported(new DocumentGridRowExportedEventArgs(null, row.RowElement, containingGrid, false, true, false));
		}
		#endregion // Export Footer
		#region Export FlatRows
	
		/// <summary>
		/// Writes each data row of the flat grid with its selector and cells. The row element
		/// itself gets no class; the computed class string is passed to every cell instead.
		/// </summary>
		private void ExportFlatRows(WebDataGrid grid)
		{
			// rowCounter starts at 1 and advances for every row, cancelled or not, so the
			// alternating class goes on the 2nd, 4th and later even rows of the grid.
			int rowCounter = 1;
			string itemClass = grid.RunBot.StyleBot.GetStyleClassString(STYLES.ITEM, grid.ItemCssClass);
			string itemAltClass = grid.RunBot.StyleBot.GetStyleClassString(STYLES.ITEM_ALTERNATING, grid.AltItemCssClass);
			bool hasSelector = grid.Behaviors != null && grid.Behaviors.RowSelectors != null && grid.Behaviors.RowSelectors.Enabled;

			FieldCollection columns = grid.Fields;
			IGrid containingGrid;
			// Holds, per field, the cell that began a vertical merge still in progress. One
			// dictionary serves all rows, so a merge can continue across several rows.
			Dictionary<ControlDataField, ReportCell> mergedCells = new Dictionary<ControlDataField, ReportCell>();
			for (int i = 0; i < grid.Rows.Count; i++)
			{
				GridRecord gridRow = grid.Rows[i];
				containingGrid = wrapper.currentElement is ReportTable ? (wrapper.currentElement as ReportTable).TableElement : null;
				DocumentRowExportingEventArgs args = new DocumentRowExportingEventArgs(gridRow, null, false, false, false);
				DocumentGridRowExportingEventArgs gargs = new DocumentGridRowExportingEventArgs(gridRow, containingGrid, false, false, false);
				if (exporter.OnRowExporting(args) && exporter.OnDocumentRowExporting(gargs))
				{
					string rowCss= itemClass;
					if (rowCounter % 2 == 0)
					{
						rowCss = rowCss + " " + itemAltClass;
					}
					if (!String.IsNullOrEmpty(gridRow.CssClass))
					{
						rowCss = rowCss + " " + gridRow.CssClass;
					}
					ReportRow row = wrapper.AddRow();
					if (hasSelector)
					{
						ExportRowSelector(gridRow, false, rowSelectorStyle, grid.Behaviors);
					}
					foreach (ControlDataField field in columns)
					{
						if (!field.Hidden && !field.HiddenByParent)
						{
							GridRecordItem rowItem = gridRow.Items[field.Index];
							Merged? isMerged = rowItem.ExtraInternalProps.ContainsKey("IsMerged") ? (Merged?)rowItem.ExtraInternalProps["IsMerged"] : null;
							if (rowItem.ExtraInternalProps.ContainsKey("NeedsExpandedMergeClass"))
							{
								bool needsExpandedMergeClass = (bool)rowItem.ExtraInternalProps["NeedsExpandedMergeClass"];
							}
							bool isMergingGrouping = rowItem.ExtraInternalProps.ContainsKey("MergingGrouping");
							// Unmerged cells and the top of a merge are written. Other merge
							// states write no cell and add one to the RowSpan of the stored top
							// cell, and Bottom also ends the merge: a Top followed by two more
							// rows ending in Bottom raises the top cell's RowSpan twice. Add
							// throws if the field already has an open merge, and the lookup throws
							// if no top cell is stored for it.
							if (isMerged == null || isMerged == Merged.None || isMerged == Merged.Top)
							{
								// mergeClass begins with a space so it can be appended to the row
								// class directly; merged cells also get the group or sort merge
								// classes.
								string mergeClass = " ";
								if(isMerged != null)
								{
									mergeClass += isMergingGrouping ? groupMergeClass : sortMergeClass;
								}
								ReportCell cell = ExportCell(rowItem, rowCss + mergeClass);
								if (isMerged != null && isMerged != Merged.None)
								{
									mergedCells.Add(field, cell);
								}
							}
							else
							{
								// merged into the cell
								if (isMerged != null)
								{
									mergedCells[field].RowSpan++;
									if (isMerged == Merged.Bottom)
									{
										mergedCells.Remove(field);
									}
								}
							}
						}
					}
					wrapper.EndCurrentElement(); // row

					containingGrid = wrapper.currentElement is ReportTable ? (wrapper.currentElement as ReportTable).TableElement : null;
					exporter.OnRowExported(new DocumentRowExportedEventArgs(gridRow, null, null, false, false, false));
					exporter.OnDocumentRowExported(new DocumentGridRowExportedEventArgs(gridRow, row.RowElement, containingGrid, false, false, false));
				}
				rowCounter++;
			}
		}
		/// <summary>
		/// If the text holds an img tag, the src path is mapped to a server file, the image is
		/// added to the cell and text is cleared so the markup is not also written. The greedy .*
		/// makes the match take the last src on the same line as the first img tag, so two tags on
		/// one line give the second one's path. Any failure, such as no current HTTP context or a
		/// missing file, is swallowed and text is left unchanged.
		/// </summary>
		private void TryExportImage(ReportCell rc, ref string text)
		{
			if (!string.IsNullOrEmpty(text) && rc != null)
			{
				Match match = Regex.Match(text, "<img.*src=\"([^\"]+?)\"");
				if (match.Length > 0)
				{
					if (match.Groups.Count > 0)
					{
						// Group 0 is the whole match, so the last group holds the captured src
						// value.
						string value = match.Groups[match.Groups.Count - 1].Value;
						if (!string.IsNullOrEmpty(value))
						{
							try
							{
								rc.CellElement.AddImage(new Infragistics.Documents.Reports.Graphics.Image(HttpContext.Current.Server.MapPath(value)));
								text = String.Empty;
							}
							catch (Exception)
							{
							}
						}
					}
				}
			}
		}
		#endregion // ExportFlatRows
		#region ExportCell
		/// <summary>
		/// Adds one data cell, raises the cell and record item exporting events, writes the content
		/// and closes the cell. The cell is added before the events, so when a handler cancels it
		/// stays in the row empty and the column layout holds. It is returned either way so callers
		/// can raise its RowSpan.
		/// </summary>
		private ReportCell ExportCell(GridRecordItem gridCell, string cellStyle)
		{
			StyleBuilder cellStyleBuilder = new StyleBuilder();
			cellStyleBuilder.AddStyle("width", gridCell.Column.WidthResolved);			string cssClass = string.Empty;
			// The column's own class wins over the cell's class; only one of the two is used.
			if (!string.IsNullOrEmpty(gridCell.Column.CssClass))
			{
				cssClass = gridCell.Column.CssClass;
			}
			else if (!string.IsNullOrEmpty(gridCell.CssClass))
			{
				cssClass = gridCell.CssClass;
			}
		
			ReportCell cell = wrapper.AddCell(cssClass, cellStyle, cellStyleBuilder.ToString(), null);
			DocumentCellExportingEventArgs args = new DocumentCellExportingEventArgs(gridCell, cell.CellElement, gridCell.Value, false, false, false);
			DocumentGridRecordItemExportingEventArgs gargs = new DocumentGridRecordItemExportingEventArgs(gridCell, gridCell.Value, cell.CellElement);
			if (exporter.OnCellExporting(args) && exporter.OnGridRecordItemExporting(gargs))
			{
				// Value precedence: a value changed in the record item event, then one changed in
				// the cell event, then the value built here.
				if (gargs.HasExportValueChanged)
				{
					wrapper.AddText(gargs.ExportValue);
				}
				else
				{
					if (args.HasExportValueChanged)
					{
						wrapper.AddText(args.ExportValue);
					}
					else
					{
						string itemValue = string.Empty;
						bool hasText = true;
						if (gridCell.HasTemplate)
						{
							itemValue = RenderTemplate(gridCell.TemplateContainer);
							this.TryExportImage(cell, ref itemValue);
						}
						else if (gridCell.Column is ICheckBoxField)
						{
							ICheckBoxField cbf = (gridCell.Column as ICheckBoxField);
							CheckBoxState state = cbf.CalculateState(gridCell.Value);
							string imageUrl = cbf.CalculateImageUrl(state);
							itemValue = cbf.CellText;
							ReportCaption cap = cell.AddText("", null);
							Infragistics.Documents.Reports.Graphics.Image img = wrapper.StyleSheet != null ? wrapper.StyleSheet.GraphicsCache.GetImage(imageUrl) : null;
							if (img != null)
							{
								img.Preferences.Compressor = new FlateCompressor();
								cap.TextElement.AddContent(img);
							}
							else
							{
								string tooltip;
								this.DetermineCheckboxTooltip(cbf, state, out tooltip);
								// With no tooltip for the state, the cell's Text is used. A space
								// separates it from the item value when both are non-empty, so
								// "Yes" and "Active" give "Yes Active".
								if (tooltip == null) tooltip = gridCell.Text;
								if (!string.IsNullOrEmpty(tooltip) && !string.IsNullOrEmpty(itemValue))
								{
									tooltip += " ";
								}
								cap.TextElement.AddContent(tooltip);
							}
							cap.TextElement.AddContent(itemValue);
							hasText = false;
						}
						else
						{
							// A non-empty DataFormatString formats the raw value. DateTime and
							// nullable DateTime columns use the short date pattern of the current
							// culture, and any other column uses the cell's Text.
							if (gridCell.Column is FormattedGridField && !string.IsNullOrEmpty((gridCell.Column as FormattedGridField).DataFormatString))
							{
								itemValue = String.Format((gridCell.Column as FormattedGridField).DataFormatString, gridCell.Value);
							}
							else if (gridCell.Column.Type == typeof(DateTime) || gridCell.Column.Type == typeof(DateTime?))
							{
								itemValue = String.Format("{0:d}", gridCell.Value);
							}
							else
							{
								itemValue = gridCell.Text;
							}
						}
						if (hasText)
						{
							wrapper.AddText(itemValue);
						}
					}
				}
				wrapper.EndCurrentElement();
				exporter.OnCellExported(new DocumentCellExportedEventArgs(gridCell, cell.CellElement, false, false, false));
				exporter.OnGridRecordItemExported(new DocumentGridRecordItemExportedEventArgs(gridCell, cell.CellElement));
			}
			else
			{
				wrapper.EndCurrentElement();
			}
			return cell;
		}
		/// <summary>
		/// Maps the three checkbox states to the field's matching tooltip; any other state gives
		/// null so the caller can fall back.
		/// </summary>
		private void DetermineCheckboxTooltip(ICheckBoxField cbf, CheckBoxState state, out string tooltip)
		{
			switch (state)
			{
				case CheckBoxState.Checked:
					tooltip = cbf.ToolTipChecked;
					break;
				case CheckBoxState.Partial:
					tooltip = cbf.ToolTipPartial;
					break;
				case CheckBoxState.Unchecked:
					tooltip = cbf.ToolTipUnchecked;
					break;
				default:
					tooltip = null;
					break;
			}
		}
		#endregion // ExportCell
		#region TemplateRendering

		private TemplateControlRender TemplateRender
		{
			get
			{
				if (_tmlRender == null)
					_tmlRender = new TemplateControlRender();

				return _tmlRender;
			}
		}

		/// <summary>
		/// Renders the template container to markup and trims it. A null result or any exception
		/// yields an empty string, so a failing template only empties its cell; the method is
		/// overridable.
		/// </summary>
		protected virtual String RenderTemplate(TemplateContainer container)
		{
			try
			{
				String sTemplate = this.TemplateRender.RenderControlToString(container);

				return sTemplate == null ? String.Empty : sTemplate.Trim();
			}
			catch
			{
				return String.Empty;
			}
		}
		#endregion // TemplateRendering
		#region RowSelector
		/// <summary>
		/// Adds a selector cell, 50 pixels wide for a hierarchical grid and 36 otherwise, and
		/// closes it before returning so callers can still set RowSpan. Only data rows with row
		/// numbering enabled get a number.
		/// </summary>
		ReportCell ExportRowSelector(GridRecord row, bool isHeaderRow, string style, Behaviors behaviors)
		{
			int width = grid is WebHierarchicalDataGrid ? 50 : 36;
			StyleBuilder rowSelectorStyle = new StyleBuilder();
			rowSelectorStyle.AddStyle("width", Unit.Pixel(width));
			ReportCell cell = wrapper.AddCell(null, style, rowSelectorStyle.ToString(), null);
			if (!isHeaderRow && behaviors != null && behaviors.RowSelectors != null && behaviors.RowSelectors.RowNumbering)
			{
				// The number is RenderIndex + 1 plus the rows on earlier pages: page index 2, page
				// size 20 and RenderIndex 4 give 4 + 1 + 40 = 45.
				int pagingOffset = 0;
				if (behaviors.Paging != null)
				{
					pagingOffset = behaviors.Paging.PageIndex * behaviors.Paging.PageSize;
				}
				if (row != null)
				{
					wrapper.AddText(row.RenderIndex + 1 + pagingOffset);
				}
			}
			wrapper.EndCurrentElement();
			return cell;
		}
		#endregion // RowSelector

		#region ExportHeaderCell
		/// <summary>
		/// Adds one header caption cell with the column width and resolved classes, raises the cell
		/// and caption exporting events, and writes the caption. Header checkboxes get an image or
		/// tooltip instead. The cell is returned even when cancelled so callers can set row and
		/// column spans.
		/// </summary>
		private ReportCell ExportHeaderCell(GridField column, string controlClass, string headerCellClass, bool isMultiCol, IGrid containingGrid)
		{
			StyleBuilder cellStyle = new StyleBuilder();
			cellStyle.AddStyle("width", column.WidthResolved);
			RunBot runBot;
			// Style classes come from the RunBot of the grid being exported; any control other
			// than a WebDataGrid is cast as a WebHierarchicalDataGrid.
			if (grid is WebDataGrid)
			{
				runBot = (grid as WebDataGrid).RunBot;
			}
			else
			{
				runBot = (grid as WebHierarchicalDataGrid).RunBot;
			}
			if (!string.IsNullOrEmpty(column.Header.CssClassResolved))
			{
				headerCellClass = headerCellClass + " " + column.Header.CssClassResolved;
			}
			if (column is GroupField)
			{
				headerCellClass = runBot.StyleBot.GetStyleClassString(STYLES.HEADER_GROUP_CELL, headerCellClass);
			}
			ReportCell cell = wrapper.AddCell(controlClass, headerCellClass, cellStyle.ToString(), null);
			// In the nested multi-row header table, backgrounds the cell shares with the enclosing
			// grid are removed. The same brush and the same tiling image clear both, the same
			// brush alone keeps only the drawing, and the same tiling alone keeps only the brush.
			// A cell that differs in both keeps its background. This path needs a non-null
			// containingGrid.
			if (isMultiCol)
			{
				Brush brush = cell.CellElement.Background.Brush;
				IDrawing drawing = cell.CellElement.Background.Drawing;
				BackgroundTiling tiling = cell.CellElement.Background.Drawing as BackgroundTiling;

				bool sameTiling = tiling!=null &&
					containingGrid.Background.Drawing!=null &&
					containingGrid.Background.Drawing is BackgroundTiling &&
					tiling.Image == ((BackgroundTiling)containingGrid.Background.Drawing).Image;

				if (brush == containingGrid.Background.Brush && sameTiling != false)
				{
					cell.Background = new Background(null,null);
				}
				else if (brush == containingGrid.Background.Brush)
				{
					cell.Background = new Background(null, drawing);
				}
				else if(sameTiling)
				{
					cell.Background = new Background(brush, null);
				}
			}
			DocumentCellExportingEventArgs args = new DocumentCellExportingEventArgs(null, cell.CellElement, column.Header.Text, true, false, false);
			DocumentGridFieldCaptionExportingEventArgs gargs = new DocumentGridFieldCaptionExportingEventArgs(column, column.Header, column.Header.Text, cell.CellElement, true, false);
			if (exporter.OnCellExporting(args) && exporter.OnGridFieldCaptionExporting(gargs))
			{
				// Caption value precedence: the caption event's changed value, then the cell
				// event's, then the header text.
				object value = gargs.HasExportValueChanged ? gargs.ExportValue : (args.HasExportValueChanged ? args.ExportValue : column.Header.Text);
				if(column is UnboundCheckBoxField && (column as UnboundCheckBoxField).HeaderCheckBoxMode != CheckBoxMode.Off)
				{
					UnboundCheckBoxField cbf = column as UnboundCheckBoxField;
					CheckBoxState state = cbf.HeaderCheckBoxState;
					string imageUrl = cbf.CalculateImageUrl(state);
					ReportCaption cap = cell.AddText("", null);
					Infragistics.Documents.Reports.Graphics.Image img = wrapper.StyleSheet != null ? wrapper.StyleSheet.GraphicsCache.GetImage(imageUrl) : null;
					if (img != null)
					{
						img.Preferences.Compressor = new FlateCompressor();
						cap.TextElement.AddContent(img);
					}
					else
					{
						string tooltip;
						this.DetermineCheckboxTooltip(cbf, state, out tooltip);
						// The tooltip is written only when non-empty, with a trailing space when
						// caption text follows it.
						if (!string.IsNullOrEmpty(tooltip))
						{
							tooltip += (!string.IsNullOrEmpty(value.ToString()) ? " " : "");
							cap.TextElement.AddContent(tooltip);
						}
					}
					cap.TextElement.AddContent(value.ToString());
				}
				else
				{
					wrapper.AddText(value);
				}
				wrapper.EndCurrentElement();
				exporter.OnCellExported(new DocumentCellExportedEventArgs(null, cell.CellElement, true, false, false));
				exporter.OnGridFieldCaptionExported(new DocumentGridFieldCaptionExportedEventArgs(column, column.Header, cell.CellElement, true, false));
			}
			else
			{
				wrapper.EndCurrentElement();
			}
			return cell;
		}
		#endregion // ExportHeaderCell

		#region ExportFooterCell
		/// <summary>
		/// Adds a footer caption cell spanning ColSpanResolved columns. An empty value is written
		/// as a single space, and when a handler cancels, the empty cell stays in the row.
		/// </summary>
		private void ExportFooterCell(GridField column, string footerCaptionClass)
		{
			StyleBuilder cellStyle = new StyleBuilder();
			cellStyle.AddStyle("width", column.WidthResolved);
			string value = column.Footer.Text;
			ReportCell cell = wrapper.AddCell(column.Footer.CssClassResolved, footerCaptionClass, cellStyle.ToString(), null);
			cell.ColSpan = column.Footer.ColSpanResolved;
			DocumentCellExportingEventArgs args = new DocumentCellExportingEventArgs(null, cell.CellElement, value, false, true, false);
			DocumentGridFieldCaptionExportingEventArgs gargs = new DocumentGridFieldCaptionExportingEventArgs(column, column.Footer, column.Footer.Text, cell.CellElement, false, true);
			if (exporter.OnCellExporting(args) && exporter.OnGridFieldCaptionExporting(gargs))
			{
				object val = gargs.HasExportValueChanged ? gargs.ExportValue : (args.HasExportValueChanged ? args.ExportValue : value);
				if (String.IsNullOrEmpty(val.ToString())) val = " ";
				wrapper.AddText(val);
				wrapper.EndCurrentElement();
				exporter.OnCellExported(new DocumentCellExportedEventArgs(null, cell.CellElement, false, true, false));
				exporter.OnGridFieldCaptionExported(new DocumentGridFieldCaptionExportedEventArgs(column, column.Footer, cell.CellElement, false, true));
			}
			else
			{
				wrapper.EndCurrentElement();
			}
		}
		#endregion // ExportFooterCell		
		#region ExportRowIslands
		/// <summary>
		/// Exports one level of the hierarchy as its own table. ExportRow calls it again for each
		/// expanded child grid, so the nesting depth follows the data. Columns are declared in the
		/// order cells are written: group indent, expander, selector, then visible fields.
		/// </summary>
		private void ExportRowIslands ( ContainerGrid container)
		{
			wrapper.AddTable(tableStyle, styles.ToString(), false);
			bool hasRowIslands = false;
			bool hasGroups = container.HasGroupedRows && container.GroupedRows.Count > 0;
			bool hasSelector = container.Behaviors != null && container.Behaviors.RowSelectors != null && container.Behaviors.RowSelectors.Enabled;
			// An expander column is needed when at least one row is an empty parent or has child
			// row islands; the first such row ends the scan.
			foreach (ContainerGridRecord row in container.Rows)
			{
				if (row.IsEmptyParent || (row.HasRowIslands && row.RowIslands.Count > 0))
				{
					hasRowIslands = true;
					break;
				}
			}
			if (container.Fields.Count == 0)
			{
				container.EnsureDataBoundInternal();
			}
			if (hasGroups)
			{
				(wrapper.currentElement as ReportTable).AddColumn();
			}
			if (hasRowIslands)
			{
				(wrapper.currentElement as ReportTable).AddColumn();
			}
			if (hasSelector)
			{
				(wrapper.currentElement as ReportTable).AddColumn();
			}
			foreach (ControlDataField field in container.Fields)
			{
				if (!field.Hidden && !field.HiddenByParent)
				{
					(wrapper.currentElement as ReportTable).AddColumn();
				}
			}
			if (container.ShowHeader)
			{
				ExportHierarchicalHeader(container, hasRowIslands, hasSelector, hasGroups);
			}
			// Grouped views are written through ExportGroups. Otherwise rows are written directly,
			// with one merge dictionary for the whole level.
			if (hasGroups)
			{
				this.ExportGroups(container.GroupedRows, hasRowIslands, hasGroups, hasSelector);
			}
			else
			{
				Dictionary<ControlDataField, ReportCell> mergedCells = new Dictionary<ControlDataField, ReportCell>();
				foreach (ContainerGridRecord row in container.Rows)
				{
					string rowClass = itemClass;
					// Index is zero-based, so the alternate class goes on the 2nd, 4th and later
					// even rows, placed before the item class.
					if (row.Index % 2 == 1)
					{
						rowClass = altClass + " " + itemClass;
					}
					if (!String.IsNullOrEmpty(row.CssClass))
					{
						rowClass = rowClass + " " + row.CssClass;
					}
                    IGrid containingGrid = wrapper.currentElement is ReportTable ? (wrapper.currentElement as ReportTable).TableElement : null;
					DocumentRowExportingEventArgs args = new DocumentRowExportingEventArgs(row, null, false, false, false);
                    DocumentGridRowExportingEventArgs gargs = new DocumentGridRowExportingEventArgs(row, containingGrid, false, false, false);
					if (exporter.OnRowExporting(args) && exporter.OnDocumentRowExporting(gargs))
					{
						// ExportRow also writes any expanded child grids, so r is the parent data
						// row, and containingGrid is read again after it returns.
						ReportRow r = ExportRow(row, rowClass, hasRowIslands, hasGroups, hasSelector, mergedCells);
						containingGrid = wrapper.currentElement is ReportTable ? (wrapper.currentElement as ReportTable).TableElement : null;
						exporter.OnRowExported(new DocumentRowExportedEventArgs(row, null, null, false, false, false));
						exporter.OnDocumentRowExported(new DocumentGridRowExportedEventArgs(row, r.RowElement, containingGrid, false, false, false));
					}
				}
			}
			if (container.ShowFooter)
			{
				ExportHierarchicalFooter(container, hasRowIslands, hasSelector, hasGroups);
			}
			SummaryRow summaryRow = container.Behaviors.GetBehavior<SummaryRow>();
			if (summaryRow != null && summaryRow.Enabled)
			{
				ExportSummaries(container, hasSelector, hasGroups);
			}
			wrapper.EndCurrentElement();
		}
		#endregion // ExportRowIslands
		#region ExportRow
		/// <summary>
		/// Writes one data row of a hierarchical level. If the record is expanded, it adds one
		/// extra row per child grid holding that grid's nested table. Cells follow the column order
		/// declared by ExportRowIslands.
		/// </summary>
		private ReportRow ExportRow( ContainerGridRecord record, string cellClass, bool showExpanders, bool showGroups, bool showSelector, Dictionary<ControlDataField, ReportCell> mergedCells)
		{
			ReportRow row = wrapper.AddRow();
			if (showGroups)
			{
				wrapper.AddCell(null, itemClass + " " + groupIndentCellStyle, null, "width:36px");
				wrapper.EndCurrentElement();
			}
			// The expander cell is always added, so the row has the columns counted for expanders;
			// its image only when both images are there.
			if (showExpanders)
			{
				string expansionColumnClass = record.OwnerControl.MainGrid.ExpansionColumnCss;
				ReportCell cell = wrapper.AddCell(expansionColumnClass, cellClass + " " + expansionStyle, expansionColumnStyle.ToString(), null);
				// The collapse image marks an expanded record and the expand image a collapsed
				// one; each gets the transparent colour from GetTransparentColor.
				if (collapseImg != null && expandImg != null && (record.IsEmptyParent || (record.HasRowIslands && record.RowIslands.Count > 0)))
				{
					if (record.Expanded)
					{
						IImage img = cell.CellElement.AddImage(collapseImg);
						img.TransparentColor = GetTransparentColor(collapseImg);
					}
					else
					{
						IImage img = cell.CellElement.AddImage(expandImg);
						img.TransparentColor = GetTransparentColor(expandImg);
					}
				}
				wrapper.EndCurrentElement();
			}
			if (showSelector)
			{
				ExportRowSelector(record, false, rowSelectorStyle, record.Owner.ControlMain.Behaviors);
			}
			// The merge handling below works as in ExportFlatRows, using the dictionary the caller
			// keeps for the current level or group.
			FieldCollection columns = record.OwnerControl.Fields;

			foreach (ControlDataField field in columns)
			{
				if (!field.Hidden && !field.HiddenByParent)
				{
					GridRecordItem rowItem = record.Items[field.Index];
					Merged? isMerged = rowItem.ExtraInternalProps.ContainsKey("IsMerged") ? (Merged?)rowItem.ExtraInternalProps["IsMerged"] : null;
					if (rowItem.ExtraInternalProps.ContainsKey("NeedsExpandedMergeClass"))
					{
						bool needsExpandedMergeClass = (bool)rowItem.ExtraInternalProps["NeedsExpandedMergeClass"];
					}
					bool isMergingGrouping = rowItem.ExtraInternalProps.ContainsKey("MergingGrouping");
					if (isMerged == null || isMerged == Merged.None || isMerged == Merged.Top)
					{
						string mergeClass = " ";
						if (isMerged != null)
						{
							mergeClass += isMergingGrouping ? groupMergeClass : sortMergeClass;
						}
						ReportCell cell = ExportCell(rowItem, cellClass + mergeClass);
						if (isMerged != null && isMerged != Merged.None)
						{
							mergedCells.Add(field, cell);
						}
					}
					else
					{
						// merged into the cell
						if (isMerged != null)
						{
							mergedCells[field].RowSpan += 1;
							if (isMerged == Merged.Bottom)
							{
								mergedCells.Remove(field);
							}
						}
					}
				}
			}
			wrapper.EndCurrentElement();

			if (record.RowIslands != null && record.Expanded)
			{
				IGrid containingTable = (wrapper.currentElement as ReportTable).TableElement;
				// The span counts visible fields and the selector. The group indent and expander
				// cells added for each island row sit before it, so the row is as wide as the table.
				int columnCount = 0;
				// With 4 visible fields and a selector the spanning cell covers 5 columns, so with
				// a group indent and an expander the island row covers 7.
				foreach (ControlDataField field in record.OwnerControl.Fields)
				{
					if (!field.Hidden && !field.HiddenByParent)
					{
						columnCount++;
					}
				}
				if (showSelector)
				{
					columnCount++;
				}
				foreach (ContainerGrid cont in record.RowIslands)
				{
					wrapper.AddRow();
					if (showGroups)
					{
						wrapper.AddCell(null, itemClass + " " + groupIndentCellStyle, null, "width:36px");
						wrapper.EndCurrentElement();
					}
					wrapper.AddCell(null, altClass + " " + expansionStyle, expansionColumnStyle.ToString(), null);
					wrapper.EndCurrentElement();
					ReportCell indentCell = wrapper.AddCell();
					indentCell.CellElement.ColSpan = columnCount;
					// ExportRowIslands opens and closes the child's table inside the spanning
					// cell; the two calls after it close that cell and the island row.
					this.ExportRowIslands(cont);
					wrapper.EndCurrentElement();
					wrapper.EndCurrentElement();
				}
			}
			return row;
		}
		#endregion // ExportRow
		/// <summary>
		/// Takes the bottom-right pixel of the image as the colour ExportRow sets as its
		/// TransparentColor, and returns null for a null image; the method is overridable.
		/// </summary>
		protected virtual Color GetTransparentColor(Infragistics.Documents.Reports.Graphics.Image image)
		{
			if (image == null)
			{
				return null;
			}
			return image.GetPixel(image.Width -1, image.Height -1);
		}
		#region ExportGroups
		/// <summary>
		/// Writes each group as a caption row, then recurses into child groups or writes the
		/// group's data rows with ExportRow. Each leaf group gets a new merge dictionary, so merged
		/// cells never continue from one group into the next.
		/// </summary>
		private void ExportGroups(GroupedRecordCollection groupedRows, bool showExpanders, bool showGroups, bool showSelector)
		{
			// The caption cell spans the visible fields plus the expander and selector columns,
			// and the indent cell comes before it. For 6 fields with 1 hidden, with expanders and
			// selectors on, 5 + 1 + 1 = 7 columns are spanned, 8 with the indent.
			int cellCount = groupedRows.Owner.Fields.Count;
			foreach (ControlDataField field in groupedRows.Owner.Fields)
			{
				if (field.Hidden || field.HiddenByParent)
				{
					cellCount--;
				}
			}
			if (showExpanders)
			{
				cellCount++;
			}
			if (showSelector)
			{
				cellCount++;
			}
			foreach (GroupedRecord record in groupedRows)
			{
				wrapper.AddRow(null, groupRowStyle, null, false);
				wrapper.AddCell(null, groupIndentCellStyle, null, "width:36px");
				wrapper.EndCurrentElement();
				wrapper.AddCell(null, itemClass, null, null).AddText(record.Text, null);
				(wrapper.currentElement as ReportCell).CellElement.ColSpan = cellCount;
				wrapper.EndCurrentElement();
				wrapper.EndCurrentElement(); //row
				if (record.HasChildGroupRows)
				{
					this.ExportGroups(record.ChildGroupRows, showExpanders, showGroups, showSelector);
				}
				else
				{
					// The row enumerator is reset before the walk, so a group's rows are read from
					// the start even if they were enumerated before.
					record.Rows.Reset(); 
					Dictionary<ControlDataField, ReportCell> mergedCells = new Dictionary<ControlDataField, ReportCell>();
					while (record.Rows.MoveNext())
					{
						ContainerGridRecord row = (ContainerGridRecord)record.Rows.Current;
						string rowClass = itemClass;
						if (row.Index % 2 == 1)
						{
							rowClass = altClass + " " + itemClass;
						}
						if (!String.IsNullOrEmpty(row.CssClass))
						{
							rowClass = rowClass + " " + row.CssClass;
						}
                        IGrid containingGrid = wrapper.currentElement is ReportTable ? (wrapper.currentElement as ReportTable).TableElement : null;
						DocumentRowExportingEventArgs args = new DocumentRowExportingEventArgs(row, null, false, false, false);
                        DocumentGridRowExportingEventArgs gargs = new DocumentGridRowExportingEventArgs(row, containingGrid, false, false, false);
						if (exporter.OnRowExporting(args) && exporter.OnDocumentRowExporting(gargs))
						{
							ReportRow r = ExportRow(row, rowClass, showExpanders, showGroups, showSelector,mergedCells);
							containingGrid = wrapper.currentElement is ReportTable ? (wrapper.currentElement as ReportTable).TableElement : null;
							exporter.OnRowExported(new DocumentRowExportedEventArgs(row, null, null, false, false, false));
							exporter.OnDocumentRowExported(new DocumentGridRowExportedEventArgs(row, r.RowElement, containingGrid, false, false, false));
						}
					}
				}
			}
		}
		#endregion // ExportGroups
		#region ExportHierarchicalHeader
		/// <summary>
		/// Works like ExportHeader, but writes group indent and expander header cells before the
		/// selector, so the header follows the table's column order. In the multi-row layout these
		/// leading cells are written in the first level row and span every level.
		/// </summary>
		private void ExportHierarchicalHeader(ContainerGrid container, bool showExpanders, bool showSelector, bool showGroups)
		{
			int columnsCount = wrapper.currentElement is ReportTable ? (wrapper.currentElement as ReportTable).ColumnCount : 0;
			DocumentRowExportingEventArgs args = null;
			DocumentGridRowExportingEventArgs gargs = null;
			ReportRow row = null;
			FieldCollection fields = null;
            IGrid containingGrid = wrapper.currentElement is ReportTable ? (wrapper.currentElement as ReportTable).TableElement : null;
			if (container.HasHeaderLayout)
			{
				ReportTable table = wrapper.currentElement as ReportTable;
				row = wrapper.AddRow(null, headerRowClass, null, false);
				ReportCell rCell = wrapper.AddCell(null, null, null, "");
				rCell.ColSpan = columnsCount;
				containingGrid = wrapper.AddTable(headerRowClass, null, false).TableElement;
				for (int i = 0; i < columnsCount; i++)
				{
					table.AddHeaderColumn((wrapper.currentElement as ReportTable).AddColumn());
				}

				for (int i = 0; i < container.HeaderLayout.Count; i++)
				{
					args = new DocumentRowExportingEventArgs(null, null, true, false, false);
					exporter.OnRowExporting(args);
					if (!args.Cancel)
					{
						gargs = new DocumentGridRowExportingEventArgs(null, containingGrid, true, false, false);
						if (exporter.OnDocumentRowExporting(gargs))
						{
							row = wrapper.AddRow(null, headerRowClass, null, false);
							if (i == 0)
							{
								if (showGroups)
								{
									StyleBuilder style = new StyleBuilder();
									style.AddStyle("Width", (Unit)36);
									// The group indent header cell uses the row selector class and
									// a 36 pixel width.
									wrapper.AddCell(null, headerCellClass + " " + rowSelectorStyle, null, style.ToString());
									(wrapper.currentElement as ReportCell).RowSpan = container.HeaderLayout.Count;
									wrapper.EndCurrentElement();
								}
								if (showExpanders)
								{
									wrapper.AddCell(null, headerCellClass + " " + expansionStyle, expansionColumnStyle.ToString(), null);
									(wrapper.currentElement as ReportCell).RowSpan = container.HeaderLayout.Count;
									wrapper.EndCurrentElement();
								}
								if (showSelector)
								{
									ReportCell selectorCell = ExportRowSelector(null, true, headerCellClass + " " + expansionStyle, null);
									selectorCell.RowSpan = container.HeaderLayout.Count;
								}
							}
							fields = container.HeaderLayout[i];
							foreach (ControlDataField field in fields)
							{
								if (!field.Hidden && !field.HiddenByParent)
								{
									if (!(field is GroupField) || !((GroupField)field).HiddenByChildren)
									{
										int rowspan = field.RowSpanInternal == 0 ? 1 : field.RowSpanInternal;
										int colspan = field is GroupField ? (field as GroupField).ColSapn : 1;
										ReportCell headerCell = ExportHeaderCell(field as GridField, controlStyle, headerCellClass, true, containingGrid);
										headerCell.RowSpan = rowspan;
										headerCell.ColSpan = colspan;
									}
								}
							}
							wrapper.EndCurrentElement();
							containingGrid = wrapper.currentElement is ReportTable ? (wrapper.currentElement as ReportTable).TableElement : null;
							exporter.OnRowExported(new DocumentRowExportedEventArgs(null, null, null, true, false, false));
							exporter.OnDocumentRowExported(new DocumentGridRowExportedEventArgs(null, row.RowElement, containingGrid, true, false, false));
						}
					}
				}
				wrapper.EndCurrentElement();
				wrapper.EndCurrentElement();
				wrapper.EndCurrentElement();
			}
			else
			{
				args = new DocumentRowExportingEventArgs(null, null, true, false, false);
				if (!exporter.OnRowExporting(args))
				{
					return;
				}
				gargs = new DocumentGridRowExportingEventArgs(null, containingGrid, true, false, false);
				if (!exporter.OnDocumentRowExporting(gargs))
				{
					return;
				}
				row = wrapper.AddRow(null, headerRowClass, null, false);
				if (showGroups)
				{
					StyleBuilder style = new StyleBuilder();
					style.AddStyle("Width", (Unit)36);
					wrapper.AddCell(null, headerCellClass + " " + rowSelectorStyle, null, style.ToString());
					wrapper.EndCurrentElement();
				}
				if (showExpanders)
				{
					wrapper.AddCell(null, headerCellClass + " " + expansionStyle, expansionColumnStyle.ToString(), null);
					wrapper.EndCurrentElement();
				}
				if (showSelector)
				{
					ExportRowSelector(null, true, headerCellClass + " " + expansionStyle, null);
				}
				foreach (ControlDataField field in container.Fields)
				{
					if (!field.Hidden)
					{
						ExportHeaderCell(field as GridField, controlStyle, headerCellClass, false, containingGrid);
					}
				}
				wrapper.EndCurrentElement();
				containingGrid = wrapper.currentElement is ReportTable ? (wrapper.currentElement as ReportTable).TableElement : null;
				exporter.OnRowExported(new DocumentRowExportedEventArgs(null, null, null, true, false, false));
				exporter.OnDocumentRowExported(new DocumentGridRowExportedEventArgs(null, row.RowElement, containingGrid, true, false, false));
			}
		}
		#endregion // ExportHierarchicalHeader
		#region ExportHierarchicalFooter
		/// <summary>
		/// Footer row for one hierarchy level. It writes indent, expander and selector placeholders
		/// in column order, then footer cells with the same span skipping as ExportFooter. The
		/// placeholders use header classes, except the selector, which uses the footer caption
		/// class.
		/// </summary>
		private void ExportHierarchicalFooter(ContainerGrid container, bool showExpanders, bool showSelector, bool showGroups)
		{
			IGrid containingGrid = wrapper.currentElement is ReportTable ? (wrapper.currentElement as ReportTable).TableElement : null;

			DocumentRowExportingEventArgs args = new DocumentRowExportingEventArgs(null, null, false, true, false);
			if (!exporter.OnRowExporting(args))
			{
				return;
			}
			DocumentGridRowExportingEventArgs gargs = new DocumentGridRowExportingEventArgs(null, containingGrid, false, true, false);
			if (!exporter.OnDocumentRowExporting(gargs))
			{
				return;
			}
			ReportRow row = wrapper.AddRow(null, footerAreaClass, null, false);
			if (showGroups)
			{
				StyleBuilder style = new StyleBuilder();
				style.AddStyle("Width", (Unit)36);
				wrapper.AddCell(null, headerCellClass + " " + rowSelectorStyle, null, style.ToString());
				wrapper.EndCurrentElement();
			}
			if (showExpanders)
			{
				wrapper.AddCell(null, headerCellClass + " " + expansionStyle, expansionColumnStyle.ToString(), null);
				wrapper.EndCurrentElement();
			}
			if (showSelector)
			{
				ExportRowSelector(null, false, footerCaptionClass, null);
			}
			int colspan = 0;
			foreach (ControlDataField field in container.Fields)
			{
				if (!field.Hidden && !field.HiddenByParent)
				{
					if(!(field is GroupField)||!((GroupField)field).HiddenByChildren)
					{
						if (colspan <= 0)
						{
							colspan = (field.FooterCaption as GridFieldFooterCaption).ColSpanResolved;
							ExportFooterCell(field as GridField, footerCaptionClass);
						}
						colspan--;
					}
				}
			}
			
			wrapper.EndCurrentElement();
			containingGrid = wrapper.currentElement is ReportTable ? (wrapper.currentElement as ReportTable).TableElement : null;
			exporter.OnRowExported(new DocumentRowExportedEventArgs(null, null, null, false, true, false));
			exporter.OnDocumentRowExported(new DocumentGridRowExportedEventArgs(null, row.RowElement, containingGrid, false, true, false));
		}
		#endregion // ExportHierarchicalFooter
		#region ExportSummaries
		/// <summary>
		/// Writes one report row per summary row index, with a cell for each visible field that
		/// takes the summary at that position for the field's column. Values come from the summary
		/// behavior, with the summary event's change first, then the cell event's, then the
		/// computed value.
		/// </summary>
		private void ExportSummaries(WebDataGrid grid, bool showSelector, bool showGroups)
		{
			SummaryRow srow = grid.Behaviors.GetBehavior<SummaryRow>();
			bool compactRenderingResolved = srow.EnableCompactRenderingResolved;
			int maxRows = srow.ColumnSummaries.GetMaxSummaryRows();
			int maxNumber = srow.ColumnSummaries.GetMaxSummaryNumberVisible();
			string cssString = string.Empty;
			if (this.exporter.EnableStylesExport)
			{
				cssString = srow.ResolveCssClass(srow.SummariesCssClass, 0);
			}
			// With compact rendering, the first maxNumber indexes are written whatever their
			// visibility. Without it, every index below maxRows is written only when IsVisibleRow
			// is true. With maxRows 3 and maxNumber 2, compact mode writes indexes 0 and 1.
			for (int i = 0; i < maxRows; i++)
			{
				if (i < maxNumber || !compactRenderingResolved)
				{
					if (compactRenderingResolved || srow.ColumnSummaries.IsVisibleRow(i))
					{
						IGrid containingGrid = wrapper.currentElement is ReportTable ? (wrapper.currentElement as ReportTable).TableElement : null;
						DocumentRowExportingEventArgs args = new DocumentRowExportingEventArgs(null, null, false, false, true);
						DocumentGridRowExportingEventArgs gargs = new DocumentGridRowExportingEventArgs(null, containingGrid, false, false, true);
						if (exporter.OnRowExporting(args) && exporter.OnDocumentRowExporting(gargs))
						{
							ReportRow row = wrapper.AddRow();
							if (showGroups)
							{
								wrapper.AddCell(null, itemClass + " " + groupIndentCellStyle, null, "width:36px");
								wrapper.EndCurrentElement();
							}
							if (showSelector)
							{
								ExportRowSelector(null, false, rowSelectorStyle, null);
							}

							foreach (ControlDataField field in grid.Fields)
							{
								if (!field.Hidden && !field.HiddenByParent)
								{
									Summary summary = srow.ColumnSummaries.GetSummaryByOrder(field.Key, i);
									SummarySetting ss = null;
									string value;
									// A field with no summary at this index shows EmptyFooterText.
									// Otherwise the setting is found by summary type, or by name
									// for custom summaries, and a field without a column setting
									// leaves ss null.
									if (summary == null)
									{
										value = srow.EmptyFooterText;
									}
									else
									{
										SummaryRowSetting setting = srow.ColumnSettings[field.Key];
										ss = (setting != null ? (summary.SummaryType != SummaryType.Custom ? setting.SummarySettings[summary.SummaryType] : setting.SummarySettings.CustomSummaryByName(summary.CustomSummaryName)) : null);
										value = srow.GetSummaryValue((GridField)field, summary, srow.ColumnSummaries[field.Key], setting, false);
									}
									// Custom classes are collected only when style export is on:
									// the summary setting's class first, then the summary's own
									// class after a space.
									string customCss = string.Empty;
									if(this.exporter.EnableStylesExport)
									{
										if (ss != null && !string.IsNullOrEmpty(ss.CssClass))
										{
											customCss = ss.CssClass;
										}										
										if (summary != null && !string.IsNullOrEmpty(summary.CssClass))
										{
											customCss = customCss + " " + summary.CssClass;
										}
									}
									// The cell is added before the events, so a cancelled cell
									// stays empty in the row and keeps the columns aligned.
									ReportCell cell = wrapper.AddCell(cssString, customCss, null, null);
									DocumentCellExportingEventArgs cargs = new DocumentCellExportingEventArgs(null, cell.CellElement, value, false, false, true);
									cargs.Summary = summary;
									DocumentSummaryCellExportingEventArgs sargs = new DocumentSummaryCellExportingEventArgs(field, summary, value, cell.CellElement);
									if (exporter.OnCellExporting(cargs) && exporter.OnSummaryCellExporting(sargs))
									{
										if (sargs.HasExportValueChanged)
										{
											wrapper.AddText(sargs.ExportValue);
										}
										else if (cargs.HasExportValueChanged)
										{
											wrapper.AddText(cargs.ExportValue);
										}
										else
										{
											wrapper.AddText(value);
										}
										wrapper.EndCurrentElement();
										DocumentCellExportedEventArgs bga = new DocumentCellExportedEventArgs(null, cell.CellElement, false, false, true);
										bga.Summary = summary;
										exporter.OnCellExported(bga);
										DocumentSummaryCellExportedEventArgs dga = new DocumentSummaryCellExportedEventArgs(field, summary, cell.CellElement);
										exporter.OnSummaryCellExported(dga);
									}
									else
									{
										wrapper.EndCurrentElement();
									}
								}
							}
							wrapper.EndCurrentElement();
							containingGrid = wrapper.currentElement is ReportTable ? (wrapper.currentElement as ReportTable).TableElement : null;
							exporter.OnRowExported(new DocumentRowExportedEventArgs(null, null, null, false, false, true));
							exporter.OnDocumentRowExported(new DocumentGridRowExportedEventArgs(null, row.RowElement, containingGrid, false, false, true));
						}
					}
				}
			}
		}
		#endregion // ExportSummaries
		#endregion // Private Methods
	}
}
