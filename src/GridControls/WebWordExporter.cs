/*
 * Turns WebDataGrid and WebHierarchicalDataGrid controls into a Word document built from tables,
 * then either saves and downloads it or, in custom export mode, leaves it on the exporter for the
 * caller. The public Export overloads raise Exporting and build a CSS style sheet from the grid's
 * RunBot. They then write header, data rows, footer and summary rows as table rows and cells, and
 * raise Exported before saving. Cell looks come from class strings gathered by InitStyles into
 * shared fields, resolved by GetCssStyle and mapped onto Word table, paragraph and font properties
 * by the ApplyStyle overloads. Hierarchical grids recurse: an expanded record's row islands become
 * nested tables inside a spanning cell, down to MaxExportLevel. Row, cell, caption and summary
 * events fire around the pieces so handlers can cancel them or change the exported text.
 */
using System;
using System.Web.UI;
using System.ComponentModel;
using System.Collections.Generic;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.Documents.Word;
using Infragistics.Documents.Reports;
using System.Drawing;
using System.IO;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Utils;
using System.Web;
using System.Text.RegularExpressions;
using System.Net;
using Color = System.Drawing.Color;
using Image = System.Drawing.Image;
using Bitmap = System.Drawing.Bitmap;
using SizeF = System.Drawing.SizeF;
using Unit = System.Web.UI.WebControls.Unit;
using UnitType = System.Web.UI.WebControls.UnitType;
using Document = Infragistics.Documents.Word.Document;
using Font = Infragistics.Documents.Word.Font;
using Padding = Infragistics.Documents.Word.Padding;
using Paragraph = Infragistics.Documents.Word.Paragraph;
using ParagraphAlignment = Infragistics.Documents.Word.ParagraphAlignment;
using PageOrientation = Infragistics.Documents.Word.PageOrientation;
using Table = Infragistics.Documents.Word.Table;
using TableRow = Infragistics.Documents.Word.TableRow;
using TableCell = Infragistics.Documents.Word.TableCell;
using Underline = Infragistics.Documents.Word.Underline;
using BorderStyle = Infragistics.Documents.Reports.BorderStyle;
using FontSize = Infragistics.Documents.Reports.FontSize;
using FontStyle = Infragistics.Documents.Reports.FontStyle;
using TextAlign = Infragistics.Documents.Reports.TextAlign;
using VerticalAlign = Infragistics.Documents.Reports.VerticalAlign;
using PageMargins = Infragistics.Documents.Reports.Report.PageMargins;
using PageSize = Infragistics.Documents.Reports.Report.PageSize;
using Converter = Infragistics.Documents.Reports.Utils.Converter;

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Exports to the WebDataGrid control data to Microsoft Word format.
	/// </summary>
	[ToolboxData ("<{0}:WebWordExporter runat=\"server\"></{0}:WebWordExporter>")]
	[LicenseProvider (typeof (UltraLicenseProvider))]
	[ToolboxBitmap (typeof (WebWordExporter), "Export.WebWordExporter.png")]
	[UltraLicense ("WebWordExporter")]
	[Designer("Infragistics.Web.UI.Design.BaseExporterDesigner,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
	public class WebWordExporter : BaseExporter
	{
		// class members
		private const float RowSelectorColumnWidth = 0.05f;
		/// <summary>
		/// Preferred width of the group indent column, on the same scale where the whole table is
		/// given 1; ExportSummaries and ExportGroups read this constant, while other indent cells
		/// write the same 0.05 as a literal.
		/// </summary>
		private const float ShowGroupsColumnWidht = 0.05f;
		private const float	ExpandersColumnWidht = 0.05f;

		/// <summary>
		/// The class strings below are filled by InitStyles from the grid's StyleBot before rows
		/// are written, and read by the header, row, footer and summary writers; they keep their
		/// values between exports until the next InitStyles overwrites them.
		/// </summary>
		private string footerAreaClass;
		private string footerCaptionClass;
		private string rowSelectorStyle;
		private string expansionStyle;
		private string headerCellClass;
		private string headerRowClass;
		private string itemClass;
		private string altClass;
		/// <summary>
		/// Two Sorting class resolutions joined by a space, or empty when the grid has no Sorting
		/// behavior; ExportCell appends it to cells carrying an IsMerged marker outside grouping.
		/// </summary>
		private string sortMergeClass;
		/// <summary>
		/// Set by the hierarchical InitStyles; ExportCell uses it instead of sortMergeClass for
		/// merged cells that carry the MergingGrouping marker.
		/// </summary>
		private string groupMergeClass;
		/// <summary>
		/// Both stay null until assigned, and the Margins and TargetPaperSize getters then fall
		/// back to narrow margins and Letter size. Unlike TargetPaperOrientation these are plain
		/// fields, not ViewState entries.
		/// </summary>
		private PageMargins pageMargins;
		private PageSize targetPaperSize;
		private string headerRowSelectorStyle;
		/// <summary>
		/// Indent cell style for the leading group column in data, padding and summary rows; the
		/// hierarchical InitStyles assigns it only when the GridView has grouped rows.
		/// </summary>
		private string groupIndentCellStyle;
		private string groupIndentHeaderCellStyle;
		/// <summary>
		/// Row style for the group caption rows that ExportGroups writes.
		/// </summary>
		private string groupRowStyle;
		/// <summary>
		/// Backing field for the Document property; the Export overloads that take a document
		/// assign it directly, and OnAfterExport clears it outside custom mode so the next export
		/// starts from a new document.
		/// </summary>
		private Document document;
		/// <summary>
		/// Row selector flag of the grid being exported, set by ExportGrid. ExportSummaries reads
		/// it for both grid kinds, while the hierarchical header, row and footer writers compute
		/// their own flag per container.
		/// </summary>
		private bool showRowSelector;
		/// <summary>
		/// Expander pictures loaded by the hierarchical InitStyles; if loading fails they remain as
		/// they were, and ExportRow then leaves expander cells without a picture when they are
		/// null.
		/// </summary>
		private Image collapseImg = null;
		private Image expandImg = null;
		/// <summary>
		/// Style sheet of the grid currently being exported; InitStyleSheet builds it, GetCssStyle
		/// reads it, and the Export overloads set it back to null after writing a grid so the next
		/// grid gets its own sheet.
		/// </summary>
		private StyleSheet _currentStyleSheet;
		/// <summary>
		/// Full class string of the grid control; the single-grid Export overloads split it to pick
		/// controlStyle.
		/// </summary>
		private string tableStyle;
		/// <summary>
		/// First class of the control's class string that does not start with igg; ExportHeaderCell
		/// puts it first in the header cell selector.
		/// </summary>
		private string controlStyle;
		/// <summary>
		/// Nesting limit for hierarchical export: ExportRow writes row islands for records whose
		/// Level is below this value, and -1 lifts the limit.
		/// </summary>
		private int _maxExportLevel = 2;
		/// <summary>
		/// Created on first use by the TemplateRender property.
		/// </summary>
		private TemplateControlRender _tmlRender;

		/// <summary>
		/// Used for internal verification, not applicable.
		/// </summary>
		protected override string MimeType { get { return "application/ms-word"; } }

		/// <summary>
		/// Used for internal verification, not applicable.
		/// </summary>
		protected override string DownloadExtension { get { return "docx"; } }

		/// <summary>
		/// Gets the document which will produce the exporter
		/// </summary>
		[Browsable ( false )]
		public Document Document
		{
			// Created on first read, so the parameterless Export overloads and
			// SetDocumentProperties work on one shared instance without the caller supplying it.
			get
			{
				if ( document == null )
				{
					document = new Document ( );
				}
				return document;
			}
		}

		/// <summary>
		/// Gets or sets the page orientation of the export document.
		/// </summary>
		[DefaultValue(PageOrientation.Portrait)]
		[LocalizedCategory ( "LC_Appearance" )]
		[LocalizedDescription ( "LD_P_TargetPaperOrientation" )]
		[NotifyParentProperty(true)]
		public PageOrientation TargetPaperOrientation
		{
			// Kept in ViewState, so a value set in markup or code survives postbacks; an unset
			// entry reads as portrait.
			get
			{
				if ( ViewState["TargetPaperOrientation"] != null )
				{
					return (PageOrientation)ViewState["TargetPaperOrientation"];
				}
				else
				{
					return PageOrientation.Portrait;
				}
			}
			set
			{
				ViewState["TargetPaperOrientation"] = value;
			}
		}

		/// <summary>
		///  Used to set the width and height of the export document page
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedCategory ( "LC_Appearance" )]
		[LocalizedDescription ( "LD_P_TargetPaperSize" )]
		public PageSize TargetPaperSize
		{
			// Falls back to Letter when no size was assigned; SetDocumentProperties copies Width
			// and Height into the final section's page size.
			get
			{
				if ( targetPaperSize != null )
				{
					return targetPaperSize;
				}
				return PageSizes.Letter;
			}
			set 
			{
				targetPaperSize = value;
			}
		}

		/// <summary>
		/// Margins of document page 
		/// </summary>
		[LocalizedDescription ( "LD_P_Margins" )]
		[NotifyParentProperty(true)]
		[LocalizedCategory ( "LC_Appearance" )]
		public PageMargins Margins
		{
			// Falls back to narrow margins when none were assigned; SetDocumentProperties copies
			// the four sides in left, top, right, bottom order.
			get
			{
				if ( pageMargins != null )
				{
					return pageMargins;
				}
				return PageMargins.Narrow;
			}
			set 
			{
				pageMargins = value;
			}
		}

		/// <summary>
		/// Gets or sets maximal export level.
		/// </summary>
		[LocalizedDescription ( "LD_P_MaxExportLevel" )]
		[LocalizedCategory ( "LC_Behaviour" )]
		[DefaultValue(2)]
		public int MaxExportLevel
		{
			// Compared against record.Level in ExportRow; the setter does no range check, and -1
			// means no limit.
			get { return _maxExportLevel; }
			set { _maxExportLevel = value; }
		}

		/// <summary>
		/// Used for initialization of stylsheet that holds all the document styles
		/// </summary>
		/// <param name="runBot">RunBot of the grid</param>
		private void InitStyleSheet(RunBot runBot)
		{
			// The sheet is built when style export is enabled and no sheet exists yet; the Export
			// overloads reset the field after a grid, so the next call loads linked and page
			// styles from that grid's RunBot.
			if (EnableStylesExport && _currentStyleSheet == null)
			{
				_currentStyleSheet = new StyleSheet();
				_currentStyleSheet.LinkedClasses.AddStyles(this.LoadLinkedStyles(runBot));
				_currentStyleSheet.PageClasses.AddStyles(this.LoadPageStyles());
			}
		}

		/// <summary>
		/// Used for retrieving the style for specified combination of classes and additional inline style:
		/// </summary>
		/// <param name="inlineStyles">additional inline style</param>
		/// <param name="classNames">classnames from which style will be formed</param>
		/// <returns>the style object</returns>
		private CssStyle GetCssStyle(StyleBuilder inlineStyles, params string[] classNames)
		{
			// Returns null when styles are off or no sheet has been built, and every ApplyStyle
			// overload treats a null style as a request to change nothing.
			if (!EnableStylesExport)
			{
				return null;
			}

			if (_currentStyleSheet == null)
			{
				return null;
			}

			// The given class names go into one selector in argument order; a string holding
			// several space-separated names is passed to AddClasses whole.
			CssSelector selectors = new CssSelector();
			foreach (string className in classNames)
			{
				selectors.AddClasses(className);
			}
			// Inline declarations are registered in the sheet's InlineClasses, and the class name
			// it returns joins the selector, so the StyleBuilder's rules take part in the lookup
			// next to the CSS classes.
			if (inlineStyles != null)
			{
				selectors.AddClasses(_currentStyleSheet.InlineClasses.AddStyle(inlineStyles.ToString()));
			}
			// GetStyleObject resolves the combined selector into a single CssStyle that the
			// ApplyStyle overloads read.
			return _currentStyleSheet.GetStyleObject(selectors);
		}
		/// <summary>
		/// Used for determine alignment of document element based on css style object.
		/// </summary>
		/// <param name="style">style object of document element, from which alignment will be determined.</param>
		/// <returns>returns ParagraphAlignment Enumeration </returns>
		private ParagraphAlignment GetAlignmentFromStyle(CssStyle style)
		{
			// A missing style or an unmapped value falls back to left alignment; CSS justify maps
			// to Word's Both alignment.
			if (style == null)
			{
				return ParagraphAlignment.Left;
			}

			switch (style.TextAlign)
			{
				case TextAlign.Left: return ParagraphAlignment.Left;
				case TextAlign.Right: return ParagraphAlignment.Right;
				case TextAlign.Center: return ParagraphAlignment.Center;
				case TextAlign.Justify: return ParagraphAlignment.Both;
				default: return ParagraphAlignment.Left;
			}
		}

        
        /// <summary>
        /// Used for set border properties to border object of document element based on css style object.
        /// </summary>
        /// <param name="style">Style object of document element, from which border properties will be determined.</param>
        /// <param name="bp">BorderProperty object of document object. </param>
		void ApplyBorders(CssStyle style, TableBorderProperties bp)
		{
			// The CSS border width number is copied whatever its unit, so 2px and 2pt both give
			// width 2. Callers pass a style they have already checked for null.
			bp.Width = (float)style.Border.Width.Value;
			bp.Color = style.Border.Color;
			// The four outer sides and both inner grid lines get the same border, so a table
			// styled this way is ruled between all its cells.
			bp.Sides = TableBorderSides.Top | TableBorderSides.Left | TableBorderSides.Bottom | TableBorderSides.Right | TableBorderSides.InnerHorizontal | TableBorderSides.InnerVertical;
			// Groove becomes double, outset and ridge become single, and an unset style also gives
			// a single line.
			switch (style.Border.Style)
			{
				case BorderStyle.Dashed:
					bp.Style = TableBorderStyle.Dashed;
					break;
				case BorderStyle.Dotted:
					bp.Style = TableBorderStyle.Dotted;
					break;
				case BorderStyle.Double:
				case BorderStyle.Groove:
					bp.Style = TableBorderStyle.Double;
					break;
				case BorderStyle.Inset:
					bp.Style = TableBorderStyle.Inset;
					break;
				case BorderStyle.None:
					bp.Style = TableBorderStyle.None;
					break;
				case BorderStyle.Outset:
				case BorderStyle.Ridge:
				case BorderStyle.Solid:
					bp.Style = TableBorderStyle.Single;
					break;
				case BorderStyle.NotSet:
				default:
					bp.Style = TableBorderStyle.Single;
					break;
			}
		}

		/// <summary>
		/// Used for retrieving padding of document element's cell. Padding are determined based on css styel object
		/// </summary>
		/// <param name="style">Style object of document element, from which padding will be determined.</param>
		/// <returns>Returns padding object.</returns>
		private Padding GetCellMarginsFromStyle(CssStyle style)
		{
			// Padding is built in left, top, right, bottom order; e.g. CSS padding of 4 top and
			// bottom and 2 left and right gives Padding(2, 4, 2, 4). Units are dropped, as with
			// borders.
			var left = style.Padding.Left;
			return new Padding((float)left.Value, (float)style.Padding.Top.Value, (float)style.Padding.Right.Value, (float)style.Padding.Bottom.Value);
		}
        
        /// <summary>
        /// Used for set padding,borders, alignment and width of document table based on css style object.
        /// </summary>
        /// <param name="table">Document table</param>
        /// <param name="style">CssStyle object</param>
		private void ApplyStyle(Table table, CssStyle style)
		{
			// Alignment, borders and cell margins are set before the width, so an empty width
			// still leaves those applied and switches the layout to automatic.
			if (style == null)
			{
				return;
			}

			table.Properties.Alignment = GetAlignmentFromStyle(style);
			ApplyBorders(style, table.Properties.BorderProperties);
			table.Properties.CellMargins = GetCellMarginsFromStyle(style);

			var width = style.Width;
			if (width.IsEmpty)
			{
				table.Properties.Layout = TableLayout.Automatic;
				return;
			}
			var styleWidth = style.Width;
			// A percentage width goes to PreferredWidthAsPercentage and any other unit to
			// PreferredWidth, in both cases as the raw number of the unit.
			if (styleWidth.Type == UnitType.Percentage)
			{
				table.Properties.PreferredWidthAsPercentage = (float)style.Width.Value;
			}
			else
			{
				table.Properties.PreferredWidth = (float)style.Width.Value;
			}
		}
        
        /// <summary>
        /// Used for set padding, justify, alignment and width of document paragraph based on css style object.
        /// </summary>
        /// <param name="paragraph">Document paragraph.</param>
        /// <param name="style">CssStyle object.</param>
		void ApplyStyle(Paragraph paragraph, CssStyle style)
		{
			if (style == null)
			{
				return;
			}

			// Left and right padding become indents, top and bottom padding become spacing before
			// and after; sides left empty in CSS keep the paragraph's defaults.
			paragraph.Properties.Alignment = GetAlignmentFromStyle(style);
			if (!style.Padding.Left.IsEmpty)
			{
				paragraph.Properties.LeftIndent = (float)style.Padding.Left.Value;
			}
			if (!style.Padding.Right.IsEmpty)
			{
				paragraph.Properties.RightIndent = (float)style.Padding.Right.Value;
			}
			if (!style.Padding.Top.IsEmpty)
			{
				paragraph.Properties.SpacingBefore = (float)style.Padding.Top.Value;
			}
			if (!style.Padding.Bottom.IsEmpty)
			{
				paragraph.Properties.SpacingAfter = (float)style.Padding.Bottom.Value;
			}
		}

        /// <summary>
        /// Used for set font name, weight, foreground, underline, size of document font based on css style object.
        /// </summary>
        /// <param name="font">Document font</param>
        /// <param name="cssStyle">CssStyle object.</param>
		void ApplyStyle(Font font, CssStyle cssStyle)
		{
			if (cssStyle == null)
			{
				return;
			}

			// Family name and color are copied when the CSS sets them, so unset values keep the
			// font's defaults.
			if (!string.IsNullOrEmpty(cssStyle.Font.FamilyName))
			{
				font.Name = cssStyle.Font.FamilyName;
			}
			if (!cssStyle.Color.IsEmpty)
			{
				font.ForeColor = cssStyle.Color;
			}
			font.Bold = cssStyle.Font.IsBold || cssStyle.Font.Style == FontStyle.Oblique;
			font.Italic = cssStyle.Font.IsItalic || cssStyle.Font.Style == FontStyle.Italic;
			if (cssStyle.TextDecoration == TextDecoration.Underline)
			{
				font.Underline = Underline.Single;
			}
			// The size is converted into the document's unit by GetFontSize.
			font.Size = GetFontSize(cssStyle);
			if (cssStyle.TextDecoration == TextDecoration.Underline)
			{
				font.Underline = Underline.Single;
			}
		}


        /// <summary>
        /// Used for determine document font size.
        /// </summary>
        /// <param name="cssStyle">CSS style from which the font parameters are retrieved.</param>
        /// <returns></returns>
		float GetFontSize(CssStyle cssStyle)
		{
			// Starts from the raw CSS number and replaces it with the conversion that matches
			// document.Unit; a unit not listed here returns the raw number. It reads the document
			// field, which the Export overloads set before any cell is styled.
			var size = (float)cssStyle.Font.SizeUnit.Value;
			if (document.Unit == UnitOfMeasurement.Point)
			{
				size = ToPoints(cssStyle.Font);
			}
			else if (document.Unit == UnitOfMeasurement.Cm)
			{
				size = ToCentimeters(cssStyle.Font);
			}
			else if (document.Unit == UnitOfMeasurement.Inch)
			{
				size = ToInches(cssStyle.Font);
			}
			else if (document.Unit == UnitOfMeasurement.Twip)
			{
				size = ToTwips(cssStyle.Font);
			}
			return size;
		}

        /// <summary>
        /// Used for retrieving the font size value from CSS font object.
        /// </summary>
        /// <param name="font">Font object, from which font size will be determined.</param>
        /// <returns>font size value </returns>
		float GetFontValue(CssFont font)
		{
			// Named CSS sizes map to fixed numbers, e.g. Medium gives 12 and XX_Large gives 24;
			// otherwise the explicit size number is used, and a font with neither yields 0.
			if (font.Size is FontSize)
			{
				FontSize fs = (FontSize)font.Size;
				switch(fs)
				{
					case FontSize.XX_Small: return 7f;
					case FontSize.X_Small: return 8f;
					case FontSize.Small: return 10f;
					case FontSize.Medium: return 12f;
					case FontSize.Large: return 14f;
					case FontSize.X_Large: return 17f;
					case FontSize.XX_Large: return 24f;
				}
			}
			if (font.SizeUnit != Unit.Empty)
			{
				return (float)font.SizeUnit.Value;
			}
			return 0f;
		}
        
        /// <summary>
        /// Used for converting document font size to points.
        /// </summary>
        /// <param name="font">Font object, from which font size will be determined.</param>
        /// <returns>Font size in point</returns>
		float ToPoints(CssFont font)
		{
			// The number from GetFontValue is read in the unit of SizeUnit: 1cm becomes 10 mm and
			// then about 28.35 points, 0.5in becomes 12.7 mm and 36 points, 2 picas become 24
			// points at 12 points per pica, and 1em counts as 12 points. Ex and percentage values
			// pass through unchanged, and an unmatched unit gives 0.
			var size = GetFontValue(font);
			var sizeUnit = font.SizeUnit;
			if (sizeUnit.Type == UnitType.Cm)
			{
				return Converter.MillimetersToPoints(size * 10);
			}
			var sizeUnit2 = font.SizeUnit;
			if (sizeUnit2.Type == UnitType.Em)
			{
				return size * 12;
			}
			var sizeUnit3 = font.SizeUnit;
			if (sizeUnit3.Type == UnitType.Ex)
			{
				return size;
			}
			var sizeUnit4 = font.SizeUnit;
			if (sizeUnit4.Type == UnitType.Inch)
			{
				return Converter.MillimetersToPoints(size * 25.4f);
			}
			var sizeUnit5 = font.SizeUnit;
			if (sizeUnit5.Type == UnitType.Mm)
			{
				return Converter.MillimetersToPoints(size);
			}
			var sizeUnit6 = font.SizeUnit;
			if (sizeUnit6.Type == UnitType.Percentage)
			{
				return size;
			}
			var sizeUnit7 = font.SizeUnit;
			if (sizeUnit7.Type == UnitType.Pica)
			{
				return size * 12;
			}
			var sizeUnit8 = font.SizeUnit;
			if (sizeUnit8.Type == UnitType.Pixel)
			{
				return Converter.PixelsToPoints(size);
			}
			else if (font.SizeUnit.Type == UnitType.Point)
			{
				return size;
			}
			return 0f;
		}

        /// <summary>
        /// Used for converting document font size to centimeters.
        /// </summary>
        /// <param name="font">Font object, from which font size will be determined.</param>
        /// <returns>Font size in cm</returns>
		float ToCentimeters(CssFont font)
		{
			// Centimeters as target: 1in gives 2.54, 15mm gives 1.5, one pica gives about 0.4233,
			// and points go through millimeters and are divided by 10, so 72pt gives about 2.54.
			// Em uses a fixed factor, Ex and percentage pass through, and other units give 0.
			var size = GetFontValue(font);
			var sizeUnit = font.SizeUnit;
			if (sizeUnit.Type == UnitType.Cm)
			{
				return size;
			}
			var sizeUnit2 = font.SizeUnit;
			if (sizeUnit2.Type == UnitType.Em)
			{
				return size * 0.42175177f;
			}
			var sizeUnit3 = font.SizeUnit;
			if (sizeUnit3.Type == UnitType.Ex)
			{
				return size;
			}
			var sizeUnit4 = font.SizeUnit;
			if (sizeUnit4.Type == UnitType.Inch)
			{
				return size * 2.54f;
			}
			var sizeUnit5 = font.SizeUnit;
			if (sizeUnit5.Type == UnitType.Mm)
			{
				return size / 10;
			}
			var sizeUnit6 = font.SizeUnit;
			if (sizeUnit6.Type == UnitType.Percentage)
			{
				return size;
			}
			var sizeUnit7 = font.SizeUnit;
			if (sizeUnit7.Type == UnitType.Pica)
			{
				return size * 0.42333335f;
			}
			var sizeUnit8 = font.SizeUnit;
			if (sizeUnit8.Type == UnitType.Pixel)
			{
				var points = Converter.PixelsToPoints(size);
				return Converter.PointsToMillimeters(points) / 10;
			}
			else if (font.SizeUnit.Type == UnitType.Point)
			{
				return Converter.PointsToMillimeters(size) / 10;
			}
			return 0f;
		}
        
        /// <summary>
        /// Used for converting document font size to inch.
        /// </summary>
        /// <param name="font">Font object, from which font size will be determined.</param>
        /// <returns>Font size in inch</returns>
		float ToInches(CssFont font)
		{
			// Inches as target: 2.54cm gives about 1 through the 0.3937 factor, 25.4mm gives about
			// 1, 6 picas give 1, and 72pt goes to 25.4 mm and then about 1 inch. Em applies the
			// centimeter factor followed by the cm-to-inch factor.
			var size = GetFontValue(font);
			var sizeUnit = font.SizeUnit;
			if (sizeUnit.Type == UnitType.Cm)
			{
				return size * 0.39370078f;
			}
			var sizeUnit2 = font.SizeUnit;
			if (sizeUnit2.Type == UnitType.Em)
			{
				return size * 0.42175177f * 0.39370078f;
			}
			var sizeUnit3 = font.SizeUnit;
			if (sizeUnit3.Type == UnitType.Ex)
			{
				return size;
			}
			var sizeUnit4 = font.SizeUnit;
			if (sizeUnit4.Type == UnitType.Inch)
			{
				return size;
			}
			var sizeUnit5 = font.SizeUnit;
			if (sizeUnit5.Type == UnitType.Mm)
			{
				return size * 0.03937008f;
			}
			var sizeUnit6 = font.SizeUnit;
			if (sizeUnit6.Type == UnitType.Percentage)
			{
				return size;
			}
			var sizeUnit7 = font.SizeUnit;
			if (sizeUnit7.Type == UnitType.Pica)
			{
				return size * 0.16666667f;
			}
			var sizeUnit8 = font.SizeUnit;
			if (sizeUnit8.Type == UnitType.Pixel)
			{
				var points = Converter.PixelsToPoints(size);
				return Converter.PointsToMillimeters(points) * 0.03937008f;
			}
			else if (font.SizeUnit.Type == UnitType.Point)
			{
				return Converter.PointsToMillimeters(size) * 0.03937008f;
			}
			return 0f;
		}

        /// <summary>
        /// Used for converting document font size to twip.
        /// </summary>
        /// <param name="font">Font object, from which font size will be determined.</param>
        /// <returns>Font size in twip</returns>
		float ToTwips(CssFont font)
		{
			// Twips as target, routing most units through points first; twips are twentieths of a
			// point, so 12pt gives 240 and 1in, which is 72 points, gives 1440. Ex and percentage
			// values are returned unconverted.
			var size = GetFontValue(font);
			var sizeUnit = font.SizeUnit;
			if (sizeUnit.Type == UnitType.Cm)
			{
				// 1 cm is 10 mm before converting to points, as in ToPoints.
				var points = Converter.MillimetersToPoints(size * 10);
				return Converter.PointsToTwips(points);
			}
			var sizeUnit2 = font.SizeUnit;
			if (sizeUnit2.Type == UnitType.Em)
			{
				// Em is taken as 12 points before the twip conversion.
				var points = size * 12;
				return Converter.PointsToTwips(points);
			}
			var sizeUnit3 = font.SizeUnit;
			if (sizeUnit3.Type == UnitType.Ex)
			{
				return size;
			}
			var sizeUnit4 = font.SizeUnit;
			if (sizeUnit4.Type == UnitType.Inch)
			{
				var millimeters = size * 25.4f;
				var points = Converter.MillimetersToPoints(millimeters);
				return Converter.PointsToTwips(points);
			}
			var sizeUnit5 = font.SizeUnit;
			if (sizeUnit5.Type == UnitType.Mm)
			{
				var points = Converter.MillimetersToPoints(size);
				return Converter.PointsToTwips(points);
			}
			var sizeUnit6 = font.SizeUnit;
			if (sizeUnit6.Type == UnitType.Percentage)
			{
				return size;
			}
			var sizeUnit7 = font.SizeUnit;
			if (sizeUnit7.Type == UnitType.Pica)
			{
				var points = size * 12;
				return Converter.PointsToTwips(points);
			}
			var sizeUnit8 = font.SizeUnit;
			if (sizeUnit8.Type == UnitType.Pixel)
			{
				var points = Converter.PixelsToPoints(size);
				return Converter.PointsToTwips(points);
			}
			else if (font.SizeUnit.Type == UnitType.Point)
			{
				return Converter.PointsToTwips(size);
			}
			return 0f;
		}
        
        /// <summary>
        /// Used for set properties of document table row based on the CSS style object
        /// </summary>
        /// <param name="row">Document table row</param>
        /// <param name="style"> CSS style object</param>
        /// <param name="isHeader">>True/False</param>
		private void ApplyStyle(TableRow row, CssStyle style, bool isHeader)
		{
			// A null style returns before IsHeaderRow is set, so with style export off a header
			// row is not flagged as one. A CSS height is copied as its raw number when set.
			if (style == null)
			{
				return;
			}

			row.Properties.IsHeaderRow = isHeader;
			if (!style.Height.IsEmpty)
			{
				row.Properties.Height = (float)style.Height.Value;
			}
		}
        
        /// <summary>
        /// Used for set properties of document table cell based on the CSS properties object
        /// </summary>
        /// <param name="cell">Document table cell</param>
        /// <param name="style">CSS properties object </param>
		private void ApplyStyle(TableCell cell, CssStyle style)
		{
			if (style == null)
			{
				return;
			}

			// White is compared by ARGB, so a named white and an equal FromArgb value are both
			// skipped and leave the cell without fill; other set colors become the cell
			// background.
			if (style.Background.Color != Color.Empty && style.Background.Color.ToArgb() != Color.White.ToArgb())
			{
				cell.Properties.BackColor = style.Background.Color;
			}
			// Width and color are written here and again inside ApplyBorders, which also sets the
			// sides and the line style.
			cell.Properties.BorderProperties.Width = (float)style.Border.Width.Value;
			cell.Properties.BorderProperties.Color = style.Border.Color;
			cell.Properties.Margins = GetCellMarginsFromStyle(style);

			ApplyBorders(style, cell.Properties.BorderProperties);
			
            // CSS middle maps to Word's center; inherit and unset values use the default vertical
            // alignment.
            switch (style.VerticalAlign)
            {

                case VerticalAlign.Top:
                    cell.Properties.VerticalAlignment = TableCellVerticalAlignment.Top;
                    break;
                case VerticalAlign.Middle:
                    cell.Properties.VerticalAlignment = TableCellVerticalAlignment.Center;
                    break;
                case VerticalAlign.Bottom:
                    cell.Properties.VerticalAlignment = TableCellVerticalAlignment.Bottom;
                    break;
                case VerticalAlign.Inherit:
                default:
                    cell.Properties.VerticalAlignment = TableCellVerticalAlignment.Default;
                    break;
            }


			// Width follows the same percentage-or-absolute split as tables, using the raw number
			// of the unit.
			if (!style.Width.IsEmpty)
			{
				if (style.Width.Type == UnitType.Percentage)
				{
					cell.Properties.PreferredWidthAsPercentage = (float)style.Width.Value;
				}
				else
				{
					cell.Properties.PreferredWidth = (float)style.Width.Value;
				}
			}
		}
        
        /// <summary>
        /// Used for determining the absolute path of images used for rendering the grid.
        /// </summary>
        /// <param name="filename">Relative path of image file.</param>
        /// <returns>Method returns the absolute path of the image.</returns>
        private string ResolvePath(string filename)
        {
            string path;

            // The current page's MapPath is tried first; an HttpException is swallowed and leaves
            // path null, which File.Exists reports as missing, so the search moves on to the style
            // sheet folders.
            if (HttpContext.Current != null && HttpContext.Current.CurrentHandler is Page)
            {
                path = null;
                try
                {
                    path = ((Page)HttpContext.Current.CurrentHandler).MapPath(filename);
                }
                catch (HttpException)
                {
                }

                if (File.Exists(path))
                {
                    return new FileInfo(path).FullName;
                }
            }

            // Reads the linked style sheet paths of _currentStyleSheet, so it relies on
            // InitStyleSheet having built a sheet; the hierarchical InitStyles calls it inside a
            // catch-all block.
            foreach (var item in this._currentStyleSheet.LinkedClasses.StylesheetPath)
            {
                // An http folder is joined with a slash and returned without checking the file;
                // other folders are joined with a backslash and returned when the file exists
                // there.
                if (item.StartsWith("http"))
                {
                    return item + "/" + filename;
                }

                path = item + "\\" + filename;
                if (File.Exists(path))
                {
                    return new FileInfo(path).FullName;
                }
            }

            // Null when no page path or style sheet folder matched.
            return null;
        }

		/// <summary>
		/// Runs after a finished export: outside custom mode the document is dropped so the next
		/// Document read builds a new one, while custom mode keeps it for the caller. A cancelled
		/// Exporting event returns before this runs.
		/// </summary>
		private void OnAfterExport()
		{
			if (ExportMode != ExportMode.Custom)
			{
				document = null;
			}
		}

		/// <summary>
		/// Applies TargetPaperSize, TargetPaperOrientation and Margins to the document's final
		/// section. The overloads without a document argument call it; a document passed in by the
		/// caller keeps its own page setup.
		/// </summary>
		private void SetDocumentProperties()
		{
			Document.FinalSection.Properties.PageSize = new SizeF(TargetPaperSize.Width, TargetPaperSize.Height);
			Document.FinalSection.Properties.PageOrientation = TargetPaperOrientation;
			Document.FinalSection.Properties.PageMargins = new Padding(Margins.Left, Margins.Top, Margins.Right, Margins.Bottom);
		}
		// interface

		/// <summary>
		/// Exports the specified grid.
		/// </summary>
		/// <param name="grid">The grid.</param>
		/// <param name="document">The document.</param>
		public void Export(WebDataGrid grid, Document document)
		{
			// A null grid returns before anything is touched, including the Exporting event.
			if (grid == null)
			{
				return;
			}

			// The caller's document replaces the field, so the Document property and all cell
			// writers work on it.
			this.document = document;
			using (MemoryStream stream = new MemoryStream())
			{
				WordExportingEventArgs e = new WordExportingEventArgs(Document);
				// Exporting can cancel the whole export; the return happens inside the using
				// block, which disposes the unused stream.
				OnExporting(e);
				if (e.Cancel)
				{
					return;
				}

				InitStyleSheet(grid.RunBot);
				// The control class string is split on spaces and its first class not starting
				// with igg becomes controlStyle, e.g. iggClass custom gives custom; when every
				// class starts with igg, controlStyle keeps its earlier value.
				this.tableStyle = grid.RunBot.StyleBot.GetStyleClassString((int)WebDataGridRoles.Control, grid.ControlStyle.CssClass);
				string[] styles = this.tableStyle.Split(' ');
				foreach (string style in styles)
				{
					if (!style.StartsWith("igg"))
					{
						controlStyle = style;
						break;
					}
				}

				// The grid is written, then the style sheet is dropped so the next export rebuilds
				// it from the grid in use.
				ExportGrid(grid);
				_currentStyleSheet = null;
				OnExported(new WordExportedEventArgs(Document));
				// In custom mode nothing is saved or downloaded and the caller takes Document
				// after Exported; otherwise the document is saved to memory and its bytes go to
				// DownloadDocument.
				if (ExportMode != ExportMode.Custom)
				{
					Document.Save(stream);
					DownloadDocument(stream.ToArray());
				}
			}

			OnAfterExport();
		}
        
        /// <summary>
        /// Exports the grid to Document object
        /// </summary>
        /// <param name="grid">The grid</param>
		public override void Export(WebDataGrid grid)
		{
			// Page setup is applied to the exporter's own document before delegating, which the
			// overload taking a document does not do.
			if (grid == null)
			{
				return;
			}

			this.SetDocumentProperties();
			this.Export(grid, Document);
		}

		/// <summary>
		/// Exports the specified grid.
		/// </summary>
		/// <param name="grid">The grid.</param>
		/// <param name="document">The document.</param>
		public void Export(WebHierarchicalDataGrid grid, Document document)
		{
			// Same sequence as the WebDataGrid overload, with the control class string taken
			// through the hierarchical control role.
			if (grid == null)
			{
				return;
			}

			this.document = document;
			using (MemoryStream stream = new MemoryStream())
			{
				WordExportingEventArgs e = new WordExportingEventArgs(Document);
				OnExporting(e);
				if (e.Cancel)
				{
					return;
				}

				InitStyleSheet(grid.RunBot);
				this.tableStyle = grid.RunBot.StyleBot.GetStyleClassString((int)WebHierarchicalDataGridRoles.Control, grid.ControlStyle.CssClass);
				string[] styles = this.tableStyle.Split(' ');
				foreach (string style in styles)
				{
					if (!style.StartsWith("igg"))
					{
						controlStyle = style;
						break;
					}
				}

				ExportGrid(grid);
				_currentStyleSheet = null;
				OnExported(new WordExportedEventArgs(Document));
				if (ExportMode != ExportMode.Custom)
				{
					Document.Save(stream);
					DownloadDocument(stream.ToArray());
				}
			}

			OnAfterExport();
		}

        /// <summary>
        /// Exports the grid to Document object
        /// </summary>
        /// <param name="grid">The grid</param>
		public override void Export(WebHierarchicalDataGrid grid)
		{
			if (grid == null)
			{
				return;
			}

			this.SetDocumentProperties();
			this.Export(grid, Document);
		}

		/// <summary>
		/// Exports the specified grids.
		/// </summary>
		/// <param name="document">The document.</param>
		/// <param name="grids">The grids.</param>
		public void Export(Document document, params WebControl[] grids)
		{
			// Nothing happens for a null or empty array; Exporting and Exported are raised once
			// for the whole batch rather than per grid.
			if (grids == null || grids.Length == 0)
			{
				return;
			}

			this.document = document;
			WordExportingEventArgs ee = new WordExportingEventArgs(Document);
			OnExporting(ee);
			if (ee.Cancel)
			{
				return;
			}

			using (MemoryStream stream = new MemoryStream())
			{
				// Grids are appended to one document in array order, each followed by a paragraph
				// holding a line break so consecutive tables stay apart; controls of other types
				// are skipped.
				foreach (WebControl grid in grids)
				{
					WebDataGrid wdg;
					WebHierarchicalDataGrid whdg;
					if (grid is WebDataGrid)
					{
						wdg = grid as WebDataGrid;
						InitStyleSheet(wdg.RunBot);
						ExportGrid(wdg);
						Document.ContentBlocks.AddParagraph().ContentRuns.AddNewLine();
					}
					else if(grid is WebHierarchicalDataGrid)
					{
						whdg = grid as WebHierarchicalDataGrid;
						// For a hierarchical grid the style sheet comes from its GridView's
						// RunBot, whereas the single-grid overload uses the control's own RunBot.
						InitStyleSheet(whdg.GridView.RunBot);
						ExportGrid(whdg);
						Document.ContentBlocks.AddParagraph().ContentRuns.AddNewLine();
					}
					else
					{
						continue;
					}
					// Reset after a grid is written so InitStyleSheet builds the next grid's sheet
					// from that grid.
					_currentStyleSheet = null;
				}
				OnExported(new WordExportedEventArgs(Document));
				if (ExportMode != ExportMode.Custom)
				{
					Document.Save(stream);
					DownloadDocument(stream.ToArray());
				}
			}

			OnAfterExport();
		}

        /// <summary>
        /// Exports the grids to Document object
        /// </summary>
        /// <param name="grids">The grids</param>
        public override void Export(params WebControl[] grids)
        {
            // Same guard as the overload it calls, checked here as well so page setup is not
            // applied for an empty call.
            if (grids == null || grids.Length == 0)
            {
                return;
            }

			this.SetDocumentProperties();
			this.Export(Document, grids);
		}

		// internal
		Paragraph CreateTextParagraph(string text, CssStyle cssStyle)
		{
			// Builds a paragraph with a single text run; paragraph alignment and spacing and the
			// run's font both come from the same CSS style, and with a null style both keep the
			// document defaults.
			var paragraph = new Paragraph(Document);
			ApplyStyle(paragraph, cssStyle);
			Font font = Document.CreateFont();
			ApplyStyle(font, cssStyle);
			// The font name is copied into NameHighAnsi too, so both name slots of the run carry
			// the CSS family.
			if (!string.IsNullOrEmpty(font.Name))
			{
				font.NameHighAnsi = font.Name;
			}
			paragraph.ContentRuns.AddTextRun(text, font);
			return paragraph;
		}
        
        /// <summary>
        /// Used for creating new paragraph containing an image.
        /// </summary>
        /// <param name="img">Image which should be set into the paragaraph.</param>
        /// <param name="cssStyle">CSS style by which the paragraph will be set.</param>
        /// <returns>The newly created paragraph.</returns>
		Paragraph CreateImageParagraph(Image img, CssStyle cssStyle)
		{
			// Wraps the image in a new paragraph as a single inline picture.
			var paragraph = new Paragraph(Document);
			InlinePicture pic = Document.CreateInlinePicture(img);
			paragraph.ContentRuns.AddInlinePicture(pic);
			return paragraph;
		}

		private void ExportRowSelector(TableRow tableRow, GridRecord row, bool isHeaderRow, string style, Behaviors behaviors)
		{
			// The selector cell is added whatever its content, sized by RowSelectorColumnWidth, so
			// the row keeps its column count; a number is written for data rows when RowNumbering
			// is on.
			StyleBuilder inlineStyles = new StyleBuilder();
			CssStyle cssStyle = GetCssStyle(inlineStyles, style);
			TableCell rowSelectorCell = new TableCell(Document);
			ApplyStyle(rowSelectorCell, cssStyle);
			rowSelectorCell.Properties.PreferredWidthAsPercentage = RowSelectorColumnWidth;

			tableRow.Cells.Add(rowSelectorCell);
			if (row != null && behaviors != null && behaviors.RowSelectors != null && behaviors.RowSelectors.RowNumbering)
			{
				// Numbering continues across pages: with PageSize 20 on PageIndex 2, the record
				// with RenderIndex 0 shows 41.
				int curPageIndex = 0;
				if (behaviors.Paging != null)
				{
					curPageIndex = behaviors.Paging.PageIndex * behaviors.Paging.PageSize;
				}
				Paragraph tableCellParagraph = CreateTextParagraph((row.RenderIndex + 1 + curPageIndex).ToString(), cssStyle);
				rowSelectorCell.ContentBlocks.Add(tableCellParagraph);
			}
		}

		private void InitStyles(WebDataGrid grid)
		{
			// Looks up the class strings of the grid roles used by the flat writers from the
			// grid's StyleBot, combining the item and alternate roles with the grid's ItemCssClass
			// and AltItemCssClass.
			footerAreaClass = grid.RunBot.StyleBot.GetStyleClassString((int)WebDataGridRoles.Footer);
			footerCaptionClass = grid.RunBot.StyleBot.GetStyleClassString((int)WebDataGridRoles.FooterCaption);
			rowSelectorStyle = grid.RunBot.StyleBot.GetStyleClassString("RowSelector");
			expansionStyle = grid.RunBot.StyleBot.GetStyleClassString("ExpansionColumn");
			headerCellClass = grid.RunBot.StyleBot.GetStyleClassString((int)WebDataGridRoles.HeaderCaption);
			headerRowClass = grid.RunBot.StyleBot.GetStyleClassString((int)WebDataGridRoles.Header);
			itemClass = grid.RunBot.StyleBot.GetStyleClassString((int)WebDataGridRoles.Item, grid.ItemCssClass);
			altClass = grid.RunBot.StyleBot.GetStyleClassString((int)WebDataGridRoles.AltItem, grid.AltItemCssClass);
			groupIndentCellStyle = grid.RunBot.StyleBot.GetStyleClassString("GroupIndentCell");
			if (grid.Behaviors != null && grid.Behaviors.Sorting != null)
			{
				// Without a Sorting behavior the merge class is empty, and ExportCell then appends
				// a lone space to merged cells.
				sortMergeClass = grid.Behaviors.Sorting.ResolveCssClass("", 2) + " " +
								 grid.Behaviors.Sorting.ResolveCssClass("", 0);
			}
			else
			{
				sortMergeClass = "";
			}
		}
        
        /// <summary>
        /// Used for initialization of CSS styles and images which will be used for initial grid rendering.
        /// </summary>
        /// <param name="grid">Grid which is rendered to Document object.</param>
		private void InitStyles(WebHierarchicalDataGrid grid)
		{
			// Same role lookups through the GridView's RunBot; the group classes come from the
			// control's own RunBot and are assigned only when the GridView has grouped rows, so
			// otherwise they keep values from an earlier export.
			headerCellClass = grid.GridView.RunBot.StyleBot.GetStyleClassString((int)WebDataGridRoles.HeaderCaption);
			headerRowClass = grid.GridView.RunBot.StyleBot.GetStyleClassString((int)WebDataGridRoles.Header);
			itemClass = grid.GridView.RunBot.StyleBot.GetStyleClassString((int)WebDataGridRoles.Item, grid.ItemCssClass);
			altClass = grid.GridView.RunBot.StyleBot.GetStyleClassString((int)WebDataGridRoles.AltItem, grid.AltItemCssClass);
			rowSelectorStyle = grid.GridView.RunBot.StyleBot.GetStyleClassString("RowSelector");
			expansionStyle = grid.GridView.RunBot.StyleBot.GetStyleClassString("ExpansionColumn");
			footerAreaClass = grid.GridView.RunBot.StyleBot.GetStyleClassString((int)WebDataGridRoles.Footer);
			footerCaptionClass = grid.GridView.RunBot.StyleBot.GetStyleClassString((int)WebDataGridRoles.FooterCaption);
			headerRowSelectorStyle = grid.GridView.RunBot.StyleBot.GetStyleClassString("HeaderRowSelector");
			if (grid.GridView.HasGroupedRows)
			{
				groupIndentCellStyle = grid.RunBot.StyleBot.GetStyleClassString("GroupIndentCell");
				groupIndentHeaderCellStyle = grid.RunBot.StyleBot.GetStyleClassString("GroupIndentHeaderCell");
				groupRowStyle = grid.RunBot.StyleBot.GetStyleClassString("GroupedRow");
			}
			if (grid.GridView.Behaviors != null && grid.GridView.Behaviors.Sorting != null)
			{
				sortMergeClass = grid.GridView.Behaviors.Sorting.ResolveCssClass("", 2) + " " +
								 grid.GridView.Behaviors.Sorting.ResolveCssClass("", 0);
			}
			else
			{
				sortMergeClass = "";
			}
			// Merge class for grouped cells, joining the merged-top and merged-cell roles with a
			// space.
			groupMergeClass = grid.RunBot.StyleBot.GetStyleClassString((int)WebHierarchicalDataGridRoles.MergedCellTop) + " " +
							  grid.RunBot.StyleBot.GetStyleClassString((int)WebHierarchicalDataGridRoles.MergedCell);

			// Expander images are resolved from the button's ImageUrl or default image name, then
			// downloaded for http paths or read from disk. Any failure, including a null path from
			// ResolvePath, is swallowed, so the rows lose their expander pictures but the export
			// goes on.
			try
			{
				string expandImagePath = ResolvePath(GetImageButtonName(grid.ExpandButton));
				string collapseImagePath = ResolvePath(GetImageButtonName(grid.CollapseButton));

				if (expandImagePath.StartsWith("http"))
				{
					using (WebClient client = new WebClient())
					{
						// The Bitmap is built from the download stream while the WebClient is
						// still open.
						expandImg = new Bitmap(client.OpenRead(expandImagePath));
					}
				}
				else
				{
					expandImg = Image.FromFile(expandImagePath);
				}

				if (collapseImagePath.StartsWith("http"))
				{
					using (WebClient client = new WebClient())
					{
						collapseImg = new Bitmap(client.OpenRead(collapseImagePath));
					}
				}
				else
				{
					collapseImg = Image.FromFile(collapseImagePath);
				}
			}
			catch{}
		}

		/// <summary>
		/// Looks for an img tag with a double-quoted src in rendered template HTML; on success the
		/// text is cleared through the ref parameter and the image returned, so the text paragraph
		/// ExportCell writes next is empty.
		/// </summary>
		private Image TryExportImage(ref string text)
		{
			if (!string.IsNullOrEmpty(text))
			{
				// The greedy .* makes the match end at the last src attribute after the first img
				// tag, so with several images in one cell the last source wins.
				var match = Regex.Match(text, "<img.*src=\"([^\"]+?)\"");
				if (match.Length > 0)
				{
					if (match.Groups.Count > 0)
					{
						// The last group is the src capture, as the pattern has one group.
						string path = match.Groups[match.Groups.Count - 1].Value;
						if (!string.IsNullOrEmpty(path))
						{
							try
							{
								// The src is mapped to a server file and loaded from disk; a
								// missing file, a path MapPath rejects or unreadable image data
								// lands in the catch, leaving the text unchanged and returning
								// null.
								Image img = Image.FromFile(HttpContext.Current.Server.MapPath(path));
								text = string.Empty;
								return img;
							}
							catch (Exception)
							{
							}
						}
					}
				}
			}
			return null;
		}
        
        /// <summary>
        /// Used for determining how many columns will be in the exported table.
        /// </summary>
        /// <param name="fields"> Collection of fields. It contain all column's informations.</param>
        /// <param name="useRowSelector">True/False</param>
        /// <returns>Returns the integer value</returns>
		private int GetColumnCount(FieldCollection fields, bool useRowSelector)
		{
			// Visible columns plus one for the row selector; e.g. four fields with one hidden and
			// selectors on give 4.
			int count = 0;
			if (useRowSelector)
			{
				++count;
			}
			foreach (ControlDataField field in (IVisibleItemsEnumerable)fields)
			{
				if (!field.Hidden && !field.HiddenByParent)
				{
					++count;
				}
			}

			return count;
		}
        
        /// <summary>
        /// Used for determining if cell contain CellParent and it has children.
        /// </summary>
        /// <param name="container">Container grid</param>
        /// <returns>Returns True/False</returns>
		private bool ShouldShowExpanders(ContainerGrid container)
		{
			// True as soon as one record is an empty parent or has at least one row island;
			// ExportRowIslands repeats the same test inline to decide on an expander column.
			foreach (ContainerGridRecord record in container.Rows)
			{
				if (record.IsEmptyParent || record.HasRowIslands && record.RowIslands.Count > 0)
				{
					return true;
				}
			}

			return false;
		}
        
        /// <summary>
        /// Used for rendering the grid into document, which may be exported to doc, pdf,rtf ...
        /// </summary>
        /// <param name="grid">Grid which should be rendered.</param>
		protected void ExportGrid(WebDataGrid grid)
		{
			// Styles come first because the row and cell writers read the class fields that
			// InitStyles fills. RebindToAllData and RestoreBinding wrap the table writing and
			// share the two flags and behaviors.
			InitStyles(grid);

			bool virtScrollingEnabled = false, pagingEnabled = false;
			VirtualScrolling virtScroll = grid.Behaviors.GetBehavior<VirtualScrolling>();
			Paging paging = grid.Behaviors.GetBehavior<Paging>();

			this.RebindToAllData(ref pagingEnabled, ref virtScrollingEnabled, virtScroll, paging);

			// Kept in the shared field because ExportHeader, ExportFlatRows, ExportFooter and
			// ExportSummaries read it rather than taking a parameter.
			showRowSelector = grid.Behaviors != null && grid.Behaviors.RowSelectors != null && grid.Behaviors.RowSelectors.Enabled;
			if (grid.Fields.Count == 0)
			{
				// A grid with no fields yet is data-bound here so that GetColumnCount below has
				// fields to count.
				grid.EnsureDataBoundInternal();
			}
			Table table = new Table(Document);
			// The preferred width is 1, the same value the hierarchical path sets for this
			// property.
			table.Properties.PreferredWidthAsPercentage = 1;
			Document.ContentBlocks.Add(table);

			// One Word column per visible field plus the row selector; the header, data and footer
			// rows then add their cells in that order.
			int columnCount = GetColumnCount(grid.Fields, showRowSelector);
			for (int i = 0; i < columnCount; i++)
			{
				table.Columns.Add();
			}

			// Sections are written top to bottom: header, data rows, footer, then summary rows
			// when SummaryRow is enabled.
			if (grid.ShowHeader)
			{
				ExportHeader(table, grid);
			}
			ExportFlatRows(table, grid);
			if (grid.ShowFooter)
			{
				ExportFooter(table, grid);
			}
			SummaryRow summaryRow = grid.Behaviors.GetBehavior<SummaryRow>();
			if (summaryRow != null && summaryRow.Enabled)
			{
				ExportSummaries(table, grid, false, false);
			}

			RestoreBinding(pagingEnabled, virtScrollingEnabled, virtScroll, paging);
		}

		private void ExportHeader(Table table, WebDataGrid grid)
		{
			// Header row class style; it is applied to the row in the simple header, not to the
			// rows of a multi-row layout.
			CssStyle cssStyle = GetCssStyle(null, headerRowClass);
			TableRow headerRow = null;
			WordRowExportingEventArgs re = null;
			var fields = grid.Fields;
			var fieldsCount = 0;
			// Counts visible fields to give header cells equal shares; e.g. 4 visible fields give
			// 0.25 each, on the scale where the whole table is 1.
			foreach (ControlDataField item in (IVisibleItemsEnumerable)fields)
			{
				if (!item.Hidden && !item.HiddenByParent)
				{
					fieldsCount++;
				}
			}
			var tableSumAllColSize = 1.0f/fieldsCount;
			if (grid.HasHeaderLayout)
			{
				// Tracks header cells spanning several layout rows, keyed by the column offset
				// where they start, with Pair.First as rows still to cover and Pair.Second as the
				// column span; later rows write a vertically continued placeholder cell at that
				// offset.
				Dictionary<int, Pair> rowSpans = new Dictionary<int, Pair>();
				int maxColCount = 0;
				for (int headerRowIndex = 0; headerRowIndex < grid.HeaderLayout.Count; headerRowIndex++)
				{
					int curRowColTotalSpan = 0;
					headerRow = new TableRow(Document);
					re = new WordRowExportingEventArgs(headerRow, null, true, false, false);
					OnRowExporting(re);
					if (re.Cancel)
					{
						continue;
					}
					table.Rows.Add(headerRow);
					if (showRowSelector)
					{
						string hdrClassString = headerRowClass + " " + headerCellClass + " " + expansionStyle;
						ExportRowSelector(headerRow, null, true, hdrClassString, null);
						// With several layout rows the row selector cell starts a vertical merge
						// in the first row and continues it below, so a single selector cell
						// covers the whole header.
						if (headerRowIndex == 0 && grid.HeaderLayout.Count > 1)
						{
							headerRow.Cells[0].Properties.VerticalMerge = TableCellVerticalMerge.Start;
						}
						else if (headerRowIndex > 0)
						{
							headerRow.Cells[0].Properties.VerticalMerge = TableCellVerticalMerge.Continue;
						}
					}
					fields = grid.HeaderLayout[headerRowIndex];
					foreach (ControlDataField field in (IVisibleItemsEnumerable)fields)
					{
						if (field.Hidden || field.HiddenByParent || field is GroupField &&
							((field as GroupField).HiddenByChildren))
						{
							continue;
						}
						// Before placing a field, fill offsets held by spans from rows above. E.g.
						// a field with RowSpanInternal 3 at offset 0 records Pair(3, 1); the next
						// row writes a continue cell and drops First to 2, the third writes
						// another and drops it to 1, which removes the entry, so the span covers
						// three rows.
						while (rowSpans.ContainsKey(curRowColTotalSpan))
						{
							TableCell hspnCell = new TableCell(Document);
							hspnCell.Properties.VerticalMerge = TableCellVerticalMerge.Continue;
							hspnCell.Properties.ColumnSpan = (int)rowSpans[curRowColTotalSpan].Second;
							headerRow.Cells.Add(hspnCell);
							rowSpans[curRowColTotalSpan].First = (int)rowSpans[curRowColTotalSpan].First - 1;
							if ((int)rowSpans[curRowColTotalSpan].First <= 1)
							{
								rowSpans.Remove(curRowColTotalSpan);
							}
							curRowColTotalSpan += hspnCell.Properties.ColumnSpan;
						}
						// A RowSpanInternal of 0 counts as 1, and group fields span their ColSapn
						// columns while other fields take one.
						int rowSpan = field.RowSpanInternal == 0 ? 1 : field.RowSpanInternal;
						int columnSpan = field is GroupField ? (field as GroupField).ColSapn : 1;
						if (rowSpan > 1)
						{
							rowSpans.Add(curRowColTotalSpan, new Pair(rowSpan, columnSpan));
						}
						ExportHeaderCell(headerRow, grid, field as GridField, rowSpan > 1, columnSpan, tableSumAllColSize);
						curRowColTotalSpan += columnSpan;
						if (curRowColTotalSpan > maxColCount)
						{
							maxColCount = curRowColTotalSpan;
						}
					}
					// Spans that sit after the last visible field of this row are filled here too,
					// up to the widest offset reached so far.
					while (rowSpans.ContainsKey(curRowColTotalSpan) && curRowColTotalSpan < maxColCount)
					{
						TableCell hspnCell = new TableCell(Document);
						hspnCell.Properties.VerticalMerge = TableCellVerticalMerge.Continue;
						hspnCell.Properties.ColumnSpan = (int)rowSpans[curRowColTotalSpan].Second;
						headerRow.Cells.Add(hspnCell);
						rowSpans[curRowColTotalSpan].First = (int)rowSpans[curRowColTotalSpan].First - 1;
						if ((int)rowSpans[curRowColTotalSpan].First <= 1)
						{
							rowSpans.Remove(curRowColTotalSpan);
						}
						curRowColTotalSpan += hspnCell.Properties.ColumnSpan;
					}
					OnRowExported(new WordRowExportedEventArgs(headerRow, null, true, false, false));
				}
			}
			else
			{
				// Simple header: a single row flagged as a header row, holding the selector cell
				// and one caption per field not hidden.
				headerRow = new TableRow(Document);
				ApplyStyle(headerRow, cssStyle, true);
				re = new WordRowExportingEventArgs(headerRow, null, true, false, false);
				OnRowExporting(re);
				if (re.Cancel)
				{
					return;
				}

				table.Rows.Add(headerRow);
				if (showRowSelector)
				{
					string hdrClassString = headerRowClass + " " + headerCellClass + " " + expansionStyle;
					ExportRowSelector(headerRow, null, true, hdrClassString, null);
				}

				foreach (ControlDataField field in (IVisibleItemsEnumerable)fields)
				{
					if (!field.Hidden)
					{
						ExportHeaderCell(headerRow, grid, field as GridField, false, 1, tableSumAllColSize);
					}
				}
				OnRowExported(new WordRowExportedEventArgs(headerRow, null, true, false, false));
			}
		}
        
        /// <summary>
        /// Used for rendering normal (non grouping) table cell.
        /// </summary>
        /// <param name="row">Table row object of document.</param>
        /// <param name="grid">Grid.</param>
        /// <param name="column">Grid field (defines particular column).</param>
        /// <param name="startMultiRow">if set to <c>true</c> [start multi row].</param>
        /// <param name="colSpan">Number ofColumn in Table.</param>
        /// <param name="colSize">Size of columns.</param>
		private void ExportHeaderCell(TableRow row, IControlMain grid, GridField column, bool startMultiRow, int colSpan, float colSize)
		{
			// The selector for a header cell combines controlStyle, the header row class and the
			// caption classes, plus a group caption class for group fields, with an empty inline
			// style.
			StyleBuilder inlineStyles = new StyleBuilder();

			string sclass = headerCellClass;
			if (!string.IsNullOrEmpty(column.Header.CssClassResolved))
			{
				sclass += " " + column.Header.CssClassResolved;
			}

			if (column is GroupField)
			{
				// The group caption class comes from the WebDataGrid's RunBot or, for a
				// hierarchical grid, from its GridView's RunBot.
				RunBot runBot = grid is WebDataGrid ? grid.RunBot : ((WebHierarchicalDataGrid)grid).GridView.RunBot;
				sclass += " " + runBot.StyleBot.GetStyleClassString((int)WebDataGridRoles.GroupFieldHeaderCaption, string.Empty);
			}

			CssStyle cssStyle = GetCssStyle(inlineStyles, controlStyle, headerRowClass, sclass);
			TableCell cell = new TableCell(Document);
			ApplyStyle(cell, cssStyle);
			cell.Properties.PreferredWidthAsPercentage = colSize;

			// The cell is added before the events, so a cancelled caption still occupies its
			// column and span and the header stays aligned with the data rows.
			row.Cells.Add(cell);

			// Cells spanning several layout rows start a vertical merge and are centered
			// vertically; the continue cells written by ExportHeader complete the merge.
			if (startMultiRow)
			{
				cell.Properties.VerticalMerge = TableCellVerticalMerge.Start;
				cell.Properties.VerticalAlignment = TableCellVerticalAlignment.Center;
			}

			cell.Properties.ColumnSpan = colSpan;

			// CellExporting sees the header text and may cancel or replace it;
			// GridFieldCaptionExporting then receives the original text and may cancel as well.
			WordCellExportingEventArgs e = new WordCellExportingEventArgs(cell, null, column.Header.Text, true, false, false);
			OnCellExporting(e);
			if (e.Cancel)
			{
				return;
			}

			WordGridFieldCaptionExportingEventArgs ee = new WordGridFieldCaptionExportingEventArgs(column,
																										column.Header,
																										column.Header.Text,
																										cell,
																										true,
																										false);
			OnGridFieldCaptionExporting(ee);
			if (ee.Cancel)
			{
				return;
			}

			RunBot runBot2 = grid.RunBot;
			// Text comes from the CellExporting export value when a handler changed it, otherwise
			// from the header text.
			string textToWrite = e.HasExportValueChanged ? (string)e.ExportValue : column.Header.Text;

			Paragraph paragraph = null;
			paragraph = CreateTextParagraph(textToWrite, cssStyle);

			if (paragraph != null)
			{
				cell.ContentBlocks.Add(paragraph);
			}
			OnCellExported(new WordCellExportedEventArgs(cell, null, true, false, false));
			OnGridFieldCaptionExported(new WordGridFieldCaptionExportedEventArgs(column,
																					column.Header,
																					cell,
																					true,
																					false));
		}
        
        /// <summary>
        /// Used for rendering grids without groups in to the Document.
        /// </summary>
        /// <param name="table">Document table.</param>
        /// <param name="grid">Grid which should be rendered</param>
		private void ExportFlatRows(Table table, WebDataGrid grid)
		{
			// rNum counts rows actually written, so rows cancelled in RowExporting do not shift
			// the alternation: the second, fourth and later even written rows get the alternate
			// class.
			int rNum = 1;
			var fields = grid.Fields;
			for (int i = 0; i < grid.Rows.Count; i++)
			{
				GridRecord record = grid.Rows[i];	
				TableRow tableRow = new TableRow(Document);
				WordRowExportingEventArgs re = new WordRowExportingEventArgs(tableRow, record, false, false, false);
				OnRowExporting(re);
				if (re.Cancel)
				{
					continue;
				}
				
				table.Rows.Add(tableRow);
				// The class string stacks the item class, the alternate class on even rows and the
				// record's own class, in that order.
				string cellClassString = itemClass;
				if (rNum % 2 == 0)
				{
					cellClassString += " " + altClass;
				}
				if (!string.IsNullOrEmpty(record.CssClass))
				{
					cellClassString += " " + record.CssClass;
				}

				if (showRowSelector)
				{
					ExportRowSelector(tableRow, record, false, rowSelectorStyle, grid.Behaviors);
				}

				// Cells are read from the record by field.Index in visible field order, skipping
				// hidden fields so the cell count matches the table columns.
				foreach (ControlDataField field in (IVisibleItemsEnumerable) fields)
				{
					if (!field.Hidden && !field.HiddenByParent)
					{
						ExportCell(tableRow, record.Items[field.Index], cellClassString);
					}
				}
				OnRowExported(new WordRowExportedEventArgs(tableRow, record, false, false, false));
				rNum += 1;
			}
		}

		private void ExportCell(TableRow row, GridRecordItem gridCell, string cellStyle)
		{
			StyleBuilder inlineStyles = new StyleBuilder();
			// Merge state comes from ExtraInternalProps: IsMerged gives the position inside a
			// merged run, NeedsExpandedMergeClass forces a merge start, and the mere presence of
			// MergingGrouping selects the group merge class.
			Merged? merged = gridCell.ExtraInternalProps.ContainsKey("IsMerged") ? (Merged?)gridCell.ExtraInternalProps["IsMerged"] : null;
			bool needsExpandedMergeClass = gridCell.ExtraInternalProps.ContainsKey("NeedsExpandedMergeClass") ? (bool)gridCell.ExtraInternalProps["NeedsExpandedMergeClass"] : false;
			bool mergingGroupCell = gridCell.ExtraInternalProps.ContainsKey("MergingGrouping");

			string sclass = string.Empty;
			// A column class takes precedence over the cell's own class; one of the two is used.
			if (!string.IsNullOrEmpty(gridCell.Column.CssClass))
			{
				sclass = gridCell.Column.CssClass;
			}
			else if (!string.IsNullOrEmpty(gridCell.CssClass))
			{
				sclass = gridCell.CssClass;
			}

			if (merged != null)
			{
				sclass += " " + (mergingGroupCell ? groupMergeClass : sortMergeClass);
			}

			CssStyle cssStyle = GetCssStyle(inlineStyles, sclass, cellStyle);
			TableCell cell = new TableCell(Document);
			ApplyStyle(cell, cssStyle);
			bool isExpanded = false;
			// A hierarchical record that is expanded and has row islands gets no vertical merge,
			// overriding any IsMerged state.
			if (gridCell.Row is ContainerGridRecord)
			{
				isExpanded =
					(gridCell.Row as ContainerGridRecord).Expanded &&
					(gridCell.Row as ContainerGridRecord).HasRowIslands &&
					(gridCell.Row as ContainerGridRecord).RowIslands.Count > 0;
			}

			// Otherwise Top or the expanded-merge flag start a merge, Middle and Bottom continue
			// it, and cells without merge state keep the default.
			if (isExpanded)
			{
				cell.Properties.VerticalMerge = TableCellVerticalMerge.None;
			}
			else if ((merged == Merged.Top) || needsExpandedMergeClass)
			{
				cell.Properties.VerticalMerge = TableCellVerticalMerge.Start;
			}
			else if ((merged == Merged.Middle) || (merged == Merged.Bottom))
			{
				cell.Properties.VerticalMerge = TableCellVerticalMerge.Continue;
			}
			// Added before the events, so a cancelled cell stays in the row empty.
			row.Cells.Add(cell);

			WordCellExportingEventArgs e = new WordCellExportingEventArgs(cell, gridCell, gridCell.Value, false, false, false);
			OnCellExporting(e);
			if (e.Cancel)
			{
				return;
			}

			WordGridRecordItemExportingEventArgs ee = new WordGridRecordItemExportingEventArgs(gridCell, gridCell.Value, cell);
			OnGridRecordItemExporting(ee);
			if (ee.Cancel)
			{
				return;
			}

			// A changed CellExporting value is written as text and skips the template, format and
			// date handling below; the cast expects a string.
			if (e.HasExportValueChanged)
			{
				Paragraph paragraph = CreateTextParagraph((string)e.ExportValue, cssStyle);
				cell.ContentBlocks.Add(paragraph);
			}
			else
			{
				string cellText = string.Empty;
				bool generateRegularText = true;
				// Templates are rendered to HTML; when it holds an img tag with a loadable file
				// the picture is written and the text becomes empty, otherwise the rendered markup
				// itself is written as text.
				if (gridCell.HasTemplate)
				{
					cellText = RenderTemplate(gridCell.TemplateContainer);
					var img = TryExportImage(ref cellText);
					if (img != null)
					{
						Paragraph imageParagraph = CreateImageParagraph(img, cssStyle);
						cell.ContentBlocks.Add(imageParagraph);
					}
				}
				else if (gridCell.Column is FormattedGridField &&
						 !string.IsNullOrEmpty(((FormattedGridField)gridCell.Column).DataFormatString))
				{
					// DataFormatString goes through string.Format, so a format of {0:N2} on 3.5
					// gives 3.50 in the current culture.
					cellText = string.Format(((FormattedGridField)gridCell.Column).DataFormatString, gridCell.Value);
				}

				else if (gridCell.Column.Type == typeof(DateTime) || gridCell.Column.Type == typeof(DateTime?))
				{
					// Date columns without a format use the current culture's short date pattern.
					cellText = string.Format("{0:d}", gridCell.Value);
				}
				else
				{
					// Other cells use the grid cell's display text.
					cellText = gridCell.Text;
				}

				if (generateRegularText)
				{
					Paragraph textParagraph = CreateTextParagraph(cellText, cssStyle);
					cell.ContentBlocks.Add(textParagraph);
				}
			}
			OnCellExported(new WordCellExportedEventArgs(cell, gridCell, false, false, false));
			OnGridRecordItemExported(new WordGridRecordItemExportedEventArgs(gridCell, cell));
		}
		
		private void ExportFooter(Table table, WebDataGrid grid)
		{
			// The footer row uses the footer area style; a cancelled footer row is not added to
			// the table at all.
			CssStyle cssStyle = GetCssStyle(null, footerAreaClass);
			TableRow footerRow = new TableRow(Document);

			ApplyStyle(footerRow, cssStyle, false);
			WordRowExportingEventArgs re = new WordRowExportingEventArgs(footerRow, null, false, true, false);
			OnRowExporting(re);
			if (re.Cancel)
			{
				return;
			}

			table.Rows.Add(footerRow);
			FieldCollection fields = grid.Fields;

			if (showRowSelector)
			{
				ExportRowSelector(footerRow, null, false, footerAreaClass + " " + footerCaptionClass, null);
			}
			// r counts columns still covered by the last caption's span, so a caption with
			// ColSpanResolved 2 is written for one field and the next visible field is skipped.
			// E.g. spans 2, 1, 1 over three fields give two cells, the first spanning two columns.
			int r = 0;
			foreach (ControlDataField field in (IVisibleItemsEnumerable)fields)
			{
				if (field.Hidden || field.HiddenByParent || field is GroupField &&
					((GroupField)field).HiddenByChildren)
				{
					continue;
				}
				if (r <= 0)
				{
					r = (field.FooterCaption as GridFieldFooterCaption).ColSpanResolved;
					ExportFooterCell(footerRow, grid, field as GridField);
				}
				r--;
			}
			OnRowExported(new WordRowExportedEventArgs(footerRow, null, false, true, false));
		}
		private void ExportFooterCell(TableRow row, IControlMain grid, GridField column)
		{
			StyleBuilder inlineStyles = new StyleBuilder();
			// Footer cells stack the footer area class, the footer caption class and the column's
			// footer class.
			CssStyle cssStyle = GetCssStyle(inlineStyles, footerAreaClass, footerCaptionClass, column.Footer.CssClassResolved);
			TableCell cell = new TableCell(Document);
			ApplyStyle(cell, cssStyle);

			// The cell spans as many columns as the footer caption resolves to, matching the
			// fields ExportFooter skips.
			cell.Properties.ColumnSpan = column.Footer.ColSpanResolved;
			row.Cells.Add(cell);

			WordCellExportingEventArgs e = new WordCellExportingEventArgs(cell, null, column.Footer.Text, false, true, false);
			OnCellExporting(e);
			if (e.Cancel)
			{
				return;
			}

			WordGridFieldCaptionExportingEventArgs ee = new WordGridFieldCaptionExportingEventArgs(column,
																										column.Footer,
																										column.Footer.Text,
																										cell,
																										false,
																										true);
			OnGridFieldCaptionExporting(ee);
			if (ee.Cancel)
			{
				return;
			}

			string textToWrite = column.Footer.Text;
			string textVal = e.HasExportValueChanged ? (string)e.ExportValue : textToWrite;

			// Empty footer text leaves the cell without a paragraph.
			if (!string.IsNullOrEmpty(textVal))
			{
				Paragraph paragraph = CreateTextParagraph(textVal, cssStyle);
				cell.ContentBlocks.Add(paragraph);
			}

			OnCellExported(new WordCellExportedEventArgs(cell, null, false, true, false));
			OnGridFieldCaptionExported(new WordGridFieldCaptionExportedEventArgs(column,
																					column.Footer,
																					cell,
																					false,
																					true));
		}

		private void ExportSummaries(Table table, WebDataGrid grid, bool showGroups, bool showExpanders)
		{
			SummaryRow summaryRow = grid.Behaviors.GetBehavior<SummaryRow>();
			// With compact rendering, rows at or beyond the visible summary count are skipped;
			// without it, rows ColumnSummaries reports as not visible are skipped.
			bool useDynamicFooterExpansion = summaryRow.EnableCompactRenderingResolved;
			var totalRows = summaryRow.ColumnSummaries.GetMaxSummaryRows();
			var maxSummaries = summaryRow.ColumnSummaries.GetMaxSummaryNumberVisible();
			string fldClass = string.Empty;
			// Summary area classes are resolved when style export is on; otherwise the selector
			// class stays empty.
			if (this.EnableStylesExport)
			{
				fldClass = summaryRow.ResolveCssClass(summaryRow.SummariesCssClass, 0);
				fldClass += " " + summaryRow.ResolveCssClass(summaryRow.SummariesCssClass, 4);
			}

			for (int rowIndex = 0; rowIndex < totalRows; rowIndex++)
			{
				if (rowIndex >= maxSummaries && useDynamicFooterExpansion)
				{
					continue;
				}
				if (!useDynamicFooterExpansion && !summaryRow.ColumnSummaries.IsVisibleRow(rowIndex))
				{
					continue;
				}
				TableRow rTmp = new TableRow(Document);
				WordRowExportingEventArgs re = new WordRowExportingEventArgs(rTmp, null, false, false, true);
				OnRowExporting(re);
				if (re.Cancel)
				{
					continue;
				}

				table.Rows.Add(rTmp);
				// Expander and group indent cells are added first when the hierarchical caller
				// asks for them; the flat grid passes false for both.
				if (showExpanders)
				{
					TableCell expanderCell = new TableCell(Document);
					rTmp.Cells.Add(expanderCell);
				}
				if (showGroups)
				{
					StyleBuilder inlineStyles = new StyleBuilder();
					CssStyle cssStyle = GetCssStyle(inlineStyles, itemClass, groupIndentCellStyle);
					TableCell groupCell = new TableCell(Document);
					ApplyStyle(groupCell, cssStyle);
					groupCell.Properties.PreferredWidthAsPercentage = ShowGroupsColumnWidht;
					rTmp.Cells.Add(groupCell);
				}
				if (showRowSelector)
				{
					ExportRowSelector(rTmp, null, false, rowSelectorStyle, null);
				}
				foreach (ControlDataField field in (IVisibleItemsEnumerable)grid.Fields)
				{
					if (field.Hidden || field.HiddenByParent)
					{
						continue;
					}
					// Looks up the summary shown in this row for the field; without one the cell
					// shows EmptyFooterText.
					Summary summary2 = summaryRow.ColumnSummaries.GetSummaryByOrder(field.Key, rowIndex);
					SummarySetting summarySettings = null;
					string strVal;
					if (summary2 == null)
					{
						strVal = summaryRow.EmptyFooterText;
					}
					else
					{
						SummaryRowSetting srs = summaryRow.ColumnSettings[field.Key];
						// Settings come from the column's SummaryRowSetting: a custom summary is
						// found by its name, other types by their type, and with no column setting
						// they stay null.
						summarySettings =
							srs != null ? summary2.SummaryType == SummaryType.Custom
											   ? srs.SummarySettings.CustomSummaryByName(summary2.CustomSummaryName)
											   : srs.SummarySettings[summary2.SummaryType]
								: null;
						strVal =
							summaryRow.GetSummaryValue((GridField)field, summary2,
														   summaryRow.ColumnSummaries[field.Key],
														   srs, false);
					}
					string cellClass = string.Empty;
					if (EnableStylesExport)
					{
						// The cell class joins the settings' class and the summary's own class,
						// each added when present and style export is on.
						if (summarySettings != null && !string.IsNullOrEmpty(summarySettings.CssClass))
						{
							cellClass = summarySettings.CssClass;
						}
						if (summary2 != null && !string.IsNullOrEmpty(summary2.CssClass))
						{
							cellClass += " " + summary2.CssClass;
						}
					}
					CssStyle cssStyle = GetCssStyle(null, fldClass, cellClass);
					TableCell summaryCell = new TableCell(Document);
					ApplyStyle(summaryCell, cssStyle);
					// Summary cells are added before the events, so a cancelled cell stays in the
					// row empty.
					rTmp.Cells.Add(summaryCell);

					WordCellExportingEventArgs e =
						new WordCellExportingEventArgs(summaryCell, null, strVal, false, false, true);
					e.Summary = summary2;
					OnCellExporting(e);
					// Both CellExporting and SummaryCellExporting must let the cell through, and
					// the replacement text is taken from the CellExporting value.
					if (!e.Cancel)
					{
						var ee = new WordSummaryCellExportingEventArgs(field, summary2, strVal, summaryCell);
						OnSummaryCellExporting(ee);
						if (!ee.Cancel)
						{
							if (e.HasExportValueChanged)
							{
								strVal = (string)e.ExportValue;
							}
							Paragraph paragraph = CreateTextParagraph(strVal, cssStyle);
							summaryCell.ContentBlocks.Add(paragraph);
							var fe = new WordCellExportedEventArgs(summaryCell, null, false, false, true);
							e.Summary = summary2;
							OnCellExported(fe);
							OnSummaryCellExported(new WordSummaryCellExportedEventArgs(field, summary2, summaryCell));
						}
					}
				}
				OnRowExported(new WordRowExportedEventArgs(rTmp, null, false, false, true));
			}
		}
		
		/// <summary>
		/// Used for rendering hierarchical grid.
		/// </summary>
		/// <param name="grid">Grid to be rendered.</param>
		protected void ExportGrid(WebHierarchicalDataGrid grid)
		{
			InitStyles(grid);

			// The bind depth is saved so it can be put back after the export changes it.
			int initBindDepth = grid.InitialDataBindDepth;
			bool pagingEnabled = false, virtScrollEnabled = false;
			VirtualScrolling virtScroll = grid.Behaviors.GetBehavior<VirtualScrolling>();
			Paging paging = grid.Behaviors.GetBehavior<Paging>();
			this.RebindToAllData(ref pagingEnabled, ref virtScrollEnabled, virtScroll, paging);

			// When exporting all data in the source, paging or virtual scrolling triggers a bind
			// depth of -1, a records clear and a behavior refresh; ExpandAll then runs in this
			// mode so child islands exist to be written.
			if (this.DataExportMode == DataExportMode.AllDataInDataSource)
			{
				if (virtScrollEnabled || pagingEnabled)
				{
					grid.InitialDataBindDepth = -1;
					grid.GridView.RequireRecordsClear = true;
					grid.RefreshBehaviors();
				}

				grid.ExpandAll();
			}

			showRowSelector = grid.Behaviors != null && grid.Behaviors.RowSelectors != null && grid.Behaviors.RowSelectors.Enabled;
			if (grid.GridView.Fields.Count == 0)
			{
				grid.GridView.EnsureDataBoundInternal();
			}
			// ExportRowIslands builds the top-level table and recurses into expanded children; the
			// finished table is then added to the document.
			Table table = ExportRowIslands(grid, grid.GridView);
			table.Properties.PreferredWidthAsPercentage = 1;
			Document.ContentBlocks.Add(table);
			this.RestoreBinding(pagingEnabled, virtScrollEnabled, virtScroll, paging);
			// Restored after RestoreBinding so the grid returns to its configured bind depth.
			grid.InitialDataBindDepth = initBindDepth;

		}
        
        /// <summary>
        /// Used for rendering row islands  (child records) as tables in to the table cell of the parent table.
        /// </summary>
        /// <param name="grid">Hierarchical grid object.</param>
        /// <param name="container">Container grid object.</param>
        /// <returns>Returns Document Table object.</returns>
		private Table ExportRowIslands(WebHierarchicalDataGrid grid, ContainerGrid container)
		{
			// Builds one table for a container: columns are its visible fields, a row selector
			// when enabled, and an expander column when a record can expand.
			Table table = new Table(Document);
			bool useGrouping = container.HasGroupedRows && container.GroupedRows.Count > 0;
			bool useRowSelector = container.Behaviors != null && container.Behaviors.RowSelectors != null &&
								 container.Behaviors.RowSelectors.Enabled;
			// One empty parent or record with at least one row island adds the expander column for
			// the whole table.
			bool useExpanders = false;
			foreach (ContainerGridRecord r in container.Rows)
			{
				if (r.IsEmptyParent || r.HasRowIslands && r.RowIslands.Count > 0)
				{
					useExpanders = true;
					break;
				}
			}
			int colCount = GetColumnCount(container.Fields, useRowSelector);
			if (useExpanders)
			{
				++colCount;
			}
			
			for (int i = 0; i < colCount; i++)
			{
				table.Columns.Add();
			}

			if (container.ShowHeader)
			{
				ExportHeader(table, grid, container, useExpanders);
			}
			if (useGrouping)
			{
				ExportGroups(table, grid, container.GroupedRows, useExpanders);
			}
			else
			{
				foreach (ContainerGridRecord r in container.Rows)
				{
					// Alternation here uses the record's Index: odd indexes get the alternate
					// class placed before the item class.
					string cellClassString = itemClass;
					if (r.Index % 2 == 1)
					{
						cellClassString = altClass + " " + itemClass;
					}
					if (!string.IsNullOrEmpty(r.CssClass))
					{
						cellClassString += " " + r.CssClass;
					}

					ExportRow(table, grid, r, cellClassString, useExpanders);
				}
			}
			if (container.ShowFooter)
			{
				ExportFooter(table, grid, container, useExpanders);
			}
			// Summaries get the grouping and expander flags so their rows gain the same leading
			// cells as data rows.
			SummaryRow summaryRow = container.Behaviors.GetBehavior<SummaryRow>();
			if (summaryRow != null && summaryRow.Enabled)
			{
				ExportSummaries(table, container, useGrouping, useExpanders);
			}
			return table;
		}

		private void ExportFooter(Table table, WebHierarchicalDataGrid grid, ContainerGrid container, bool showExpanders)
		{
			CssStyle cssStyle = GetCssStyle(null, footerAreaClass);
			TableRow footerRow = new TableRow(Document);
			ApplyStyle(footerRow, cssStyle, false);
			WordRowExportingEventArgs re = new WordRowExportingEventArgs(footerRow, null, false, true, false);
			OnRowExporting(re);
			if (re.Cancel)
			{
				return;
			}

			table.Rows.Add(footerRow);
			// Leading group, expander and row selector cells are added so the footer captions line
			// up with the data columns below the same leading cells.
			bool useGrouping = container.HasGroupedRows && container.GroupedRows.Count > 0;
			bool useRowSelector = container.Behaviors != null && container.Behaviors.RowSelectors != null &&
								 container.Behaviors.RowSelectors.Enabled;
			if (useGrouping)
			{

				StyleBuilder inlineStyles = new StyleBuilder();
				cssStyle = GetCssStyle(null, headerCellClass, rowSelectorStyle);
				TableCell groupCell = new TableCell(Document);
				ApplyStyle(groupCell, cssStyle);
				groupCell.Properties.PreferredWidthAsPercentage = 0.05f;
				footerRow.Cells.Add(groupCell);
			}
			if (showExpanders)
			{
				StyleBuilder inlineStyles = new StyleBuilder();
				cssStyle = GetCssStyle(inlineStyles, headerCellClass, expansionStyle);
				TableCell expansionCell = new TableCell(Document);
				ApplyStyle(expansionCell, cssStyle);
				expansionCell.Properties.PreferredWidthAsPercentage = 0.05f;
				footerRow.Cells.Add(expansionCell);
			}
			if (useRowSelector)
			{
				ExportRowSelector(footerRow, null, false, footerAreaClass + " " + footerCaptionClass, null);
			}
			// Same span-skipping counter as the flat ExportFooter.
			int r = 0;
			foreach (ControlDataField field in (IVisibleItemsEnumerable)container.Fields)
			{
				if (field.Hidden || field.HiddenByParent || field is GroupField && ((GroupField)field).HiddenByChildren)
				{
					continue;
				}
				if (r <= 0)
				{
					r = (field.FooterCaption as GridFieldFooterCaption).ColSpanResolved;
					ExportFooterCell(footerRow, grid, field as GridField);
				}
				--r;
			}
			OnRowExported(new WordRowExportedEventArgs(footerRow, null, false, true, false));
		}

		private void ExportGroups(Table table, WebHierarchicalDataGrid grid, GroupedRecordCollection groupedRows, bool showExpanders)
		{
			// Row selector flag comes from the top-level GridView, while groupedRows.Owner
			// supplies the fields.
			ContainerGrid container = grid.GridView;
			bool useGrouping = container.HasGroupedRows && container.GroupedRows.Count > 0;
			bool useRowSelector = container.Behaviors != null && container.Behaviors.RowSelectors != null && container.Behaviors.RowSelectors.Enabled;

			// colCount is the width of a group caption: the fields minus hidden ones, plus the
			// expander and row selector columns; the caption cell spans that many columns after
			// one indent cell.
			int colCount = groupedRows.Owner.Fields.Count;
			foreach (ControlDataField field in groupedRows.Owner.Fields)
			{
				if (field.Hidden || field.HiddenByParent)
				{
					colCount--;
				}
			}
			if (showExpanders)
			{
				colCount++;
			}

			if (useRowSelector)
			{
				++colCount;
			}
			// A group becomes a caption row, and nested groups recurse before leaf records are
			// written, so the table lists groups depth-first.
			foreach (GroupedRecord r in groupedRows)
			{
				CssStyle cssStyle = GetCssStyle(null, groupRowStyle);
				TableRow groupRow = new TableRow(Document);
				ApplyStyle(groupRow, cssStyle, false);
				table.Rows.Add(groupRow);
				StyleBuilder inlineStyles = new StyleBuilder();
				cssStyle = GetCssStyle(inlineStyles, groupIndentCellStyle);
				TableCell groupCell = new TableCell(Document);
				ApplyStyle(groupCell, cssStyle);
				groupCell.Properties.PreferredWidthAsPercentage = ShowGroupsColumnWidht;
				groupRow.Cells.Add(groupCell);
				cssStyle = GetCssStyle(null, itemClass);
				TableCell captionCell = new TableCell(Document);
				ApplyStyle(captionCell, cssStyle);
				captionCell.Properties.ColumnSpan = colCount;
				groupRow.Cells.Add(captionCell);

				Paragraph paragraph = CreateTextParagraph(r.Text, cssStyle);
				captionCell.ContentBlocks.Add(paragraph);
				if (r.HasChildGroupRows)
				{
					ExportGroups(table, grid, r.ChildGroupRows, showExpanders);
				}
				else
				{
					// The leaf rows enumerator is reset so the walk starts at the first record.
					r.Rows.Reset();
					while (r.Rows.MoveNext())
					{
						ContainerGridRecord r2 = (ContainerGridRecord)r.Rows.Current;
						string cellClassString = itemClass;
						// Same odd-index alternation as ExportRowIslands.
						if (r2.Index % 2 == 1)
						{
							cellClassString = altClass + " " + itemClass;
						}
						if (!string.IsNullOrEmpty(r2.CssClass))
						{
							cellClassString += " " + r2.CssClass;
						}

						ExportRow(table, grid, r2, cellClassString, showExpanders);
					}
				}
			}
		}

		/// <summary>
		/// Retrieves the name of the image button.
		/// </summary>
		/// <param name="button">expand or collpase image button object</param>
		/// <returns>image name</returns>
		private string GetImageButtonName(GridBehaviorsImageButton button)
		{
			// An explicit ImageUrl is used as given; otherwise the default image name is placed
			// under images/, e.g. x.gif gives images/x.gif, for ResolvePath to locate.
			if (!string.IsNullOrEmpty(button.ImageUrl))
			{
				return button.ImageUrl;
			}
			return string.Format("images/{0}", button.DefaultImageName);
		}

        /// <summary>
        /// Used for rendering a record and its row islands (children records).
        /// </summary>
        /// <param name="table">Document table object.</param>
        /// <param name="grid">Grid</param>
        /// <param name="record">Grid record.</param>
        /// <param name="cellClass">CSS class of cell</param>
        /// <param name="showExpanders">True/False</param>
		private void ExportRow(Table table, WebHierarchicalDataGrid grid, ContainerGridRecord record, string cellClass, bool showExpanders)
		{
			// Flags come from the record's own container, so a nested island decides its grouping
			// and selector columns apart from the parent.
			ContainerGrid container = record.OwnerControl;
			bool useGrouping = container.HasGroupedRows && container.GroupedRows.Count > 0;
			bool useRowSelector = container.Behaviors != null && container.Behaviors.RowSelectors != null &&
								 container.Behaviors.RowSelectors.Enabled;
			TableRow row = new TableRow(Document);
			WordRowExportingEventArgs re = new WordRowExportingEventArgs(row, record, false, false, false);
			OnRowExporting(re);
			if (re.Cancel)
			{
				return;
			}

			// A cancelled row returns before any cell or child island is written, so its children
			// are left out too.
			table.Rows.Add(row);
			if (useGrouping)
			{
				StyleBuilder inlineStyles = new StyleBuilder();
				CssStyle cssStyle = GetCssStyle(inlineStyles, itemClass, groupIndentCellStyle);
				TableCell groupCell = new TableCell(Document);
				ApplyStyle(groupCell, cssStyle);
				groupCell.Properties.PreferredWidthAsPercentage = 0.05f;
				row.Cells.Add(groupCell);
			}

			if (showExpanders)
			{
				TableCell expanderCell = new TableCell(Document);

				// Expander cell styling stacks the main grid's ExpansionColumnCss, the row's cell
				// classes and the expansion style.
				string expColumnCss = record.OwnerControl.MainGrid.ExpansionColumnCss;
				CssStyle cssStyle = GetCssStyle(null, expColumnCss, cellClass, expansionStyle);
				ApplyStyle(expanderCell, cssStyle);
				row.Cells.Add(expanderCell);
				// Expandable records show the collapse picture when expanded and the expand
				// picture otherwise; a missing picture leaves the cell empty.
				if (record.IsEmptyParent || record.HasRowIslands && record.RowIslands.Count > 0)
				{
					Paragraph paragraph = null;
					if (record.Expanded)
					{
						if (collapseImg != null)
						{
							paragraph = CreateImageParagraph(collapseImg, null);
						}
					}
					else
					{
						if (expandImg != null)
						{
							paragraph = CreateImageParagraph(expandImg, null);
						}
					}

					if (paragraph != null)
					{
						expanderCell.ContentBlocks.Add(paragraph);
					}
				}
			}
			if (useRowSelector)
			{
				ExportRowSelector(row, record, false, rowSelectorStyle, record.Owner.ControlMain.Behaviors);
			}
			FieldCollection fields = record.OwnerControl.Fields;
			foreach (ControlDataField field in (IVisibleItemsEnumerable)fields)
			{
				if (!field.Hidden && !field.HiddenByParent)
				{
					ExportCell(row, record.Items[field.Index], cellClass);
				}
			}
			// Children are written for expanded records with islands while the record's Level is
			// below MaxExportLevel or the limit is -1; with the default 2, records at levels 0 and
			// 1 show their children.
			if (record.RowIslands != null && record.Expanded)
			{
				if (record.Level < MaxExportLevel || MaxExportLevel == -1)
				{
					foreach (ContainerGrid rowIsland in record.RowIslands)
					{
						// The padding row must match the parent row's width: a parent row of
						// group, expander, selector and three field cells has 6 cells, so the
						// padding row gets a group cell, a spacer and a cell spanning the
						// remaining 4.
						int colCount = row.Cells.Count;

						TableRow rowPadding = new TableRow(Document);
						// RowExporting is raised for the padding row with the parent record, so
						// handlers see it as a data row and can cancel the child table.
						WordRowExportingEventArgs ree = new WordRowExportingEventArgs(rowPadding, record, false, false, false);
						OnRowExporting(ree);
						if (ree.Cancel)
						{
							continue;
						}

						table.Rows.Add(rowPadding);
						if (useGrouping)
						{
							StyleBuilder inlineStyles = new StyleBuilder();
							CssStyle cssStyle = GetCssStyle(inlineStyles, itemClass, groupIndentCellStyle);
							TableCell groupCell = new TableCell(Document);
							ApplyStyle(groupCell, cssStyle);
							groupCell.Properties.PreferredWidthAsPercentage = 0.05f;
							rowPadding.Cells.Add(groupCell);
							colCount--;
						}
						CssStyle cssStyle2 = GetCssStyle(null, altClass, expansionStyle);
						TableCell paddingSpacerCell = new TableCell(Document);
						ApplyStyle(paddingSpacerCell, cssStyle2);
						rowPadding.Cells.Add(paddingSpacerCell);
						colCount--;
						TableCell paddingCell = new TableCell(Document);
						paddingCell.Properties.ColumnSpan = colCount;
						rowPadding.Cells.Add(paddingCell);
						// The nested table is built by a recursive ExportRowIslands call with the
						// island as container and placed inside the spanning cell.
						Table newTable = ExportRowIslands(grid, rowIsland);
						newTable.Properties.PreferredWidthAsPercentage = 1;
						paddingCell.ContentBlocks.Add(newTable);
						OnRowExported(new WordRowExportedEventArgs(rowPadding, record, false, false, false));
					}
				}
			}
			// The parent's RowExported fires after its child islands are written.
			OnRowExported(new WordRowExportedEventArgs(row, record, false, false, false));
		}

		private void ExportHeader(Table table, WebHierarchicalDataGrid grid, ContainerGrid container, bool showExpanders)
		{
			// Same span logic as the flat ExportHeader, with group, expander and row selector
			// cells added per container; in multi-row layouts each of these starts a vertical
			// merge in the first row and continues it below.
			CssStyle cssStyle = GetCssStyle(null, headerRowClass);
			TableRow headerRow = null;
			FieldCollection fields;

			bool useGrouping = container.HasGroupedRows && container.GroupedRows.Count > 0;
			bool useRowSelector = container.Behaviors != null && container.Behaviors.RowSelectors != null &&
								 container.Behaviors.RowSelectors.Enabled;
			int fieldsCount = 0;
			foreach (ControlDataField item in (IVisibleItemsEnumerable)container.Fields)
			{
				if (!item.Hidden && !item.HiddenByParent)
				{
					fieldsCount++;
				}
			}
			// Equal share per visible field, as in the flat header.
			var colSize = 1.0f/fieldsCount;
			if (container.HasHeaderLayout)
			{
				Dictionary<int, Pair> rowSpans = new Dictionary<int, Pair>();
				int maxColCount = 0;
				for (int headerRowIndex = 0; headerRowIndex < container.HeaderLayout.Count; headerRowIndex++)
				{
					int curRowColTotalSpan = 0;
					headerRow = new TableRow(Document);
					WordRowExportingEventArgs re = new WordRowExportingEventArgs(headerRow, null, true, false, false);
					OnRowExporting(re);
					if (re.Cancel)
					{
						continue;
					}

					table.Rows.Add(headerRow);
					if (useGrouping)
					{
						StyleBuilder inlineStyles = new StyleBuilder();
						cssStyle = GetCssStyle(inlineStyles, headerCellClass, rowSelectorStyle);
						TableCell groupCell = new TableCell(Document);
						ApplyStyle(groupCell, cssStyle);
						groupCell.Properties.PreferredWidthAsPercentage = 0.05f;
						headerRow.Cells.Add(groupCell);

						if (headerRowIndex == 0 && container.HeaderLayout.Count > 1)
							headerRow.Cells[0].Properties.VerticalMerge = TableCellVerticalMerge.Start;
						else if (headerRowIndex > 0)
							headerRow.Cells[0].Properties.VerticalMerge = TableCellVerticalMerge.Continue;
					}
					if (showExpanders)
					{
						StyleBuilder inlineStyles = new StyleBuilder();
						cssStyle = GetCssStyle(inlineStyles, headerRowClass, headerCellClass, expansionStyle);
						TableCell expanderCell = new TableCell(Document);
						expanderCell.Properties.PreferredWidthAsPercentage = 0.05f;
						ApplyStyle(expanderCell, cssStyle);
						headerRow.Cells.Add(expanderCell);
						if (headerRowIndex == 0 && container.HeaderLayout.Count > 1)
							headerRow.Cells[headerRow.Cells.Count - 1].Properties.VerticalMerge = TableCellVerticalMerge.Start;
						else if (headerRowIndex > 0)
							headerRow.Cells[headerRow.Cells.Count - 1].Properties.VerticalMerge = TableCellVerticalMerge.Continue;
					}
					if (useRowSelector)
					{
						ExportRowSelector(headerRow, null, true, headerCellClass + " " + expansionStyle, null);
						if (headerRowIndex == 0 && container.HeaderLayout.Count > 1)
							headerRow.Cells[headerRow.Cells.Count - 1].Properties.VerticalMerge = TableCellVerticalMerge.Start;
						else if (headerRowIndex > 0)
							headerRow.Cells[headerRow.Cells.Count - 1].Properties.VerticalMerge = TableCellVerticalMerge.Continue;
					}
					fields = container.HeaderLayout[headerRowIndex];
					foreach (ControlDataField field in (IVisibleItemsEnumerable)fields)
					{
						if (field.Hidden || field.HiddenByParent || field is GroupField && ((GroupField)field).HiddenByChildren)
						{
							continue;
						}
						// Placeholder cells for spans from earlier rows, handled as in the flat
						// ExportHeader.
						while (rowSpans.ContainsKey(curRowColTotalSpan))
						{
							TableCell hspnCell = new TableCell(Document);
							hspnCell.Properties.VerticalMerge = TableCellVerticalMerge.Continue;
							hspnCell.Properties.ColumnSpan = (int)rowSpans[curRowColTotalSpan].Second;
							headerRow.Cells.Add(hspnCell);
							rowSpans[curRowColTotalSpan].First = (int)rowSpans[curRowColTotalSpan].First - 1;
							if ((int)rowSpans[curRowColTotalSpan].First <= 1)
							{
								rowSpans.Remove(curRowColTotalSpan);
							}
							curRowColTotalSpan += hspnCell.Properties.ColumnSpan;
						}
						int rowSpan = field.RowSpanInternal == 0 ? 1 : field.RowSpanInternal;
						int columnSpan = field is GroupField ? (field as GroupField).ColSapn : 1;
						if (rowSpan > 1)
						{
							rowSpans.Add(curRowColTotalSpan, new Pair(rowSpan, columnSpan));
						}
						ExportHeaderCell(headerRow, grid, field as GridField, rowSpan > 1, columnSpan, colSize);
						curRowColTotalSpan += columnSpan;
						if (curRowColTotalSpan > maxColCount)
						{
							maxColCount = curRowColTotalSpan;
						}
					}
					while (rowSpans.ContainsKey(curRowColTotalSpan) && curRowColTotalSpan < maxColCount)
					{
						TableCell hspnCell = new TableCell(Document);
						hspnCell.Properties.VerticalMerge = TableCellVerticalMerge.Continue;
						hspnCell.Properties.ColumnSpan = (int)rowSpans[curRowColTotalSpan].Second;
						headerRow.Cells.Add(hspnCell);
						rowSpans[curRowColTotalSpan].First = (int)rowSpans[curRowColTotalSpan].First - 1;
						if ((int)rowSpans[curRowColTotalSpan].First <= 1)
						{
							rowSpans.Remove(curRowColTotalSpan);
						}
						curRowColTotalSpan += hspnCell.Properties.ColumnSpan;
					}
					OnRowExported(new WordRowExportedEventArgs(headerRow, null, true, false, false));
				}
			}
			else
			{
				headerRow = new TableRow(Document);
				ApplyStyle(headerRow, cssStyle, true);
				WordRowExportingEventArgs re = new WordRowExportingEventArgs(headerRow, null, true, false, false);
				OnRowExporting(re);
				if (re.Cancel)
				{
					return;
				}

				table.Rows.Add(headerRow);
				if (useGrouping)
				{
					StyleBuilder inlineStyles = new StyleBuilder();
					cssStyle = GetCssStyle(inlineStyles, headerCellClass, rowSelectorStyle);
					TableCell groupCell = new TableCell(Document);
					ApplyStyle(groupCell, cssStyle);
					groupCell.Properties.PreferredWidthAsPercentage = 0.05f;
					headerRow.Cells.Add(groupCell);
				}
				if (showExpanders)
				{
					StyleBuilder inlineStyles = new StyleBuilder();
					cssStyle = GetCssStyle(inlineStyles, headerRowClass, headerCellClass, expansionStyle);
					TableCell expanderCell = new TableCell(Document);
					expanderCell.Properties.PreferredWidthAsPercentage = 0.05f;
					ApplyStyle(expanderCell, cssStyle);
					headerRow.Cells.Add(expanderCell);
				}
				if (useRowSelector)
				{
					ExportRowSelector(headerRow, null, true, headerCellClass + " " + expansionStyle, null);
				}
				// The simple header writes one caption per field not hidden.
				foreach (ControlDataField field in (IVisibleItemsEnumerable)container.Fields)
				{
					if (field.Hidden)
					{
						continue;
					}
					ExportHeaderCell(headerRow, grid, field as GridField, false, 1, colSize);
				}
				OnRowExported(new WordRowExportedEventArgs(headerRow, null, true, false, false));
			}
		}
        
        /// <summary>
        /// Renders the template container of a cell to a string.
        /// </summary>
        /// <param name="container">Container object.</param>
        /// <returns>Returns Template of record's cell.</returns>
		protected virtual string RenderTemplate(TemplateContainer container)
		{
			// Rendering errors yield an empty string, so a failing template exports as an empty
			// cell rather than stopping the export; the output is trimmed of surrounding
			// whitespace.
			try
			{
				string cellText = TemplateRender.RenderControlToString(container);
				if (cellText != null)
					return cellText.Trim();
				return string.Empty;
			}
			catch
			{
				return string.Empty;
			}
		}
		/// <summary>
		/// A single renderer serves the exporter's template cells, created on first use.
		/// </summary>
		private TemplateControlRender TemplateRender
		{
			get
			{
				if (_tmlRender == null)
				{
					_tmlRender = new TemplateControlRender();
				}
				return _tmlRender;
			}
		}

		// --- events ---
        /// <summary>
        /// Used for creating event that is raised before exporting (will serve as indicator when to enable exporting events).
        /// </summary>
        /// <param name="e"></param>
        /// <returns>Returns true if event is not cancelled.</returns>
		protected virtual bool OnExporting(WordExportingEventArgs e)
		{
			// Raises Exporting for subscribers and reports whether the export may go on; the
			// callers read e.Cancel directly.
			if( Exporting != null )
				Exporting(this, e);
			return !e.Cancel;
		}
        
        /// <summary>
        /// Used for creating event that is raised after exporting.
        /// </summary>
        /// <param name="e"></param>
		protected virtual void OnExported(WordExportedEventArgs e)
		{
			if (Exported != null)
				Exported(this, e);
		}
        
        /// <summary>
        /// Used for creating event that is raised before exporting a row (will serve as indicator when to enable row exporting events)
        /// </summary>
        /// <param name="e"></param>
        /// <returns>Returns true if event is not cancelled.</returns>
		protected virtual bool OnRowExporting(WordRowExportingEventArgs e)
		{
			// Handlers can cancel a header, data, padding, footer or summary row; the flags in the
			// args tell them which kind it is.
			if (RowExporting != null)
			{
				RowExporting(this, e);
			}
			return !e.Cancel;
		}
        
        /// <summary>
        /// Used for creating event that is raised after exporting a row.
        /// </summary>
        /// <param name="e"></param>
		protected virtual void OnRowExported(WordRowExportedEventArgs e)
		{
			if (RowExported != null)
			{
				RowExported(this, e);
			}
		}
        
        /// <summary>
        /// Used for creating event that is raised before exporting a cell (will serve as indicator when to enable cell exporting events)
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
		protected virtual bool OnCellExporting(WordCellExportingEventArgs e)
		{
			// Handlers can cancel a cell or set an export value that replaces its text; summary
			// cells also carry their Summary.
			if (CellExporting != null)
			{
				CellExporting(this, e);
			}
			return !e.Cancel;
		}
        
        /// <summary>
        /// Used for creating event that is raised after exporting a cell.
        /// </summary>
        /// <param name="e"></param>
		protected virtual void OnCellExported(WordCellExportedEventArgs e)
		{
			if (CellExported != null)
			{
				CellExported(this, e);
			}
		}
        
        /// <summary>
        /// Used for creating event that is raised before exporting a summary cell (will serve as indicator when to enable summary cell exporting events)
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
		protected virtual bool OnSummaryCellExporting(WordSummaryCellExportingEventArgs e)
		{
			// Raised after CellExporting lets a summary cell through; cancelling here leaves the
			// cell empty.
			if (SummaryCellExporting != null)
			{
				SummaryCellExporting(this, e);
			}
			return !e.Cancel;
		}
        
        /// <summary>
        /// Used for creating event that is raised after exporting a summary cell.
        /// </summary>
        /// <param name="e">E.</param>
		protected virtual void OnSummaryCellExported(WordSummaryCellExportedEventArgs e)
		{
			if (SummaryCellExported != null)
			{
				SummaryCellExported(this, e);
			}
		}
        
        /// <summary>
        /// Used for creating event that is raised before exporting a grid field (caption) (will serve as indicator when to enable grid field exporting events)
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
		protected virtual bool OnGridFieldCaptionExporting(WordGridFieldCaptionExportingEventArgs e)
		{
			// Raised for header and footer captions after CellExporting; cancelling leaves the
			// caption cell empty.
			if (GridFieldCaptionExporting != null)
			{
				GridFieldCaptionExporting(this, e);
			}
			return !e.Cancel;
		}
        
        /// <summary>
        /// Used for creating event that is raised after exporting a grid field.
        /// </summary>
        /// <param name="e"></param>
		protected virtual void OnGridFieldCaptionExported(WordGridFieldCaptionExportedEventArgs e)
		{
			if (GridFieldCaptionExported != null)
			{
				GridFieldCaptionExported(this, e);
			}
		}
        
        /// <summary>
        /// Used for creating event that is raised before exporting a cell (will serve as indicator when to enable cell exporting events)
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
		protected virtual bool OnGridRecordItemExporting(WordGridRecordItemExportingEventArgs e)
		{
			// Raised for data cells after CellExporting; cancelling leaves the cell empty.
			if (GridRecordItemExporting != null)
			{
				GridRecordItemExporting(this, e);
			}
			return !e.Cancel;
		}
        
        /// <summary>
        /// Used for creating event that is raised after exporting a cell.
        /// </summary>
        /// <param name="e"></param>
		protected virtual void OnGridRecordItemExported(WordGridRecordItemExportedEventArgs e)
		{
			if (GridRecordItemExported != null)
			{
				GridRecordItemExported(this, e);
			}
		}

		/// <summary>
		/// Occurs when the export is initiated and before any data is being exported. 
		/// </summary>
		[LocalizedDescription("LD_E_Exporting")]
		[LocalizedCategory("LC_Behavior")]
		public event EventHandler<WordExportingEventArgs> Exporting;
		/// <summary>
		/// Occurs after the export has been completed, but before downloading the document. 
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_E_Exported")]
		public event EventHandler<WordExportedEventArgs> Exported;
		/// <summary>
		///  Occurs when a row is about to be exported. 
		/// </summary>
		[LocalizedDescription("LD_E_RowExporting")]
		[LocalizedCategory("LC_Behavior")]
		public event EventHandler<WordRowExportingEventArgs> RowExporting;
		/// <summary>
		/// Occurs after a row has been exported. 
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_E_RowExported")]
		public event EventHandler<WordRowExportedEventArgs> RowExported;
		/// <summary>
		/// Occurs when a cell is about to be exported.
		/// </summary>
		[LocalizedDescription("LD_E_CellExporting")]
		[LocalizedCategory("LC_Behavior")]
		public event EventHandler<WordCellExportingEventArgs> CellExporting;
		/// <summary>
		/// Occurs after a cell has been exported.
		/// </summary>
		[LocalizedDescription("LD_E_CellExported")]
		[LocalizedCategory("LC_Behavior")]
		public event EventHandler<WordCellExportedEventArgs> CellExported;
		/// <summary>
		/// Occurs after a cell has been exported.
		/// </summary>
		[LocalizedDescription("LD_E_GridRecordItemExported")]
		[LocalizedCategory("LC_Behavior")]
		public event EventHandler<WordGridRecordItemExportedEventArgs> GridRecordItemExported;
		/// <summary>
		/// Occurs before a data cell's content is written, after CellExporting, and can cancel it.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_E_GridRecordItemExporting")]
		public event EventHandler<WordGridRecordItemExportingEventArgs> GridRecordItemExporting;
		/// <summary>
		/// Occurs after a grid field caption cell has been exported.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_E_GridFieldCaptionExported")]
		public event EventHandler<WordGridFieldCaptionExportedEventArgs> GridFieldCaptionExported;
		/// <summary>
		/// Occurs before a grid field caption cell is about to be exported.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_E_GridFieldCaptionExporting")]
		public event EventHandler<WordGridFieldCaptionExportingEventArgs> GridFieldCaptionExporting;
		/// <summary>
		/// Occurs after a summary cell has been exported.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_E_SummaryCellExported")]
		public event EventHandler<WordSummaryCellExportedEventArgs> SummaryCellExported;
		/// <summary>
		/// Occurs when a summary cell is about to be exported.
		/// </summary>
		[LocalizedDescription("LD_E_SummaryCellExporting")]
		[LocalizedCategory("LC_Behavior")]
		public event EventHandler<WordSummaryCellExportingEventArgs> SummaryCellExporting;
	}
}
