// Stand-in for the word-processing document engine's tables that the Word exporter names: rows, cells, borders, merges and widths, written as .docx tables.
using System;
using System.Collections.Generic;
using System.Drawing;
using DocumentFormat.OpenXml;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Infragistics.Documents.Word
{
	/// <summary>
	/// How a table sizes its columns.
	/// </summary>
	public enum TableLayout
	{
		/// <summary>
		/// Columns fit their content.
		/// </summary>
		Automatic,
		/// <summary>
		/// Columns keep their given widths.
		/// </summary>
		Fixed
	}

	/// <summary>
	/// The sides of a table or cell that a border applies to.
	/// </summary>
	[Flags]
	public enum TableBorderSides
	{
		None = 0,
		Top = 1,
		Left = 2,
		Bottom = 4,
		Right = 8,
		InnerHorizontal = 16,
		InnerVertical = 32
	}

	/// <summary>
	/// The line style of a border.
	/// </summary>
	public enum TableBorderStyle
	{
		None,
		Single,
		Double,
		Dotted,
		Dashed,
		Inset
	}

	/// <summary>
	/// The vertical alignment of a cell's content.
	/// </summary>
	public enum TableCellVerticalAlignment
	{
		Default,
		Top,
		Center,
		Bottom
	}

	/// <summary>
	/// Whether a cell starts or continues a merge with the cells below or above it.
	/// </summary>
	public enum TableCellVerticalMerge
	{
		None,
		Start,
		Continue
	}

	/// <summary>
	/// The border of a table or cell: width (in the document's unit), colour, style and sides.
	/// Until one of them is set, a table has thin single lines on every side and a cell takes its
	/// table's borders.
	/// </summary>
	public class TableBorderProperties
	{
		private float width;
		private Color color;
		private TableBorderStyle style = TableBorderStyle.Single;
		private TableBorderSides sides = TableBorderSides.Top | TableBorderSides.Left | TableBorderSides.Bottom | TableBorderSides.Right | TableBorderSides.InnerHorizontal | TableBorderSides.InnerVertical;

		internal bool IsSet { get; private set; }

		public float Width
		{
			get { return this.width; }
			set { this.width = value; this.IsSet = true; }
		}

		public Color Color
		{
			get { return this.color; }
			set { this.color = value; this.IsSet = true; }
		}

		public TableBorderStyle Style
		{
			get { return this.style; }
			set { this.style = value; this.IsSet = true; }
		}

		public TableBorderSides Sides
		{
			get { return this.sides; }
			set { this.sides = value; this.IsSet = true; }
		}

		/// <summary>
		/// Fills a borders element (table or cell borders) with one border per side.
		/// </summary>
		internal T ToOpenXml<T>(DocxWriter writer) where T : OpenXmlCompositeElement, new()
		{
			T borders = new T();
			W.BorderValues value = this.BorderValue();
			// Border widths are in eighths of a point; a width of 0 gives the thinnest line.
			uint size = (uint)Math.Max(2, Math.Min(96, (int)Math.Round(writer.Twips(this.width) * 8 / 20.0)));
			if (!this.IsSet || this.width <= 0)
			{
				size = 4;
			}
			string hex = DocxWriter.Hex(this.color);
			Add(borders, new W.TopBorder(), TableBorderSides.Top, value, size, hex);
			Add(borders, new W.LeftBorder(), TableBorderSides.Left, value, size, hex);
			Add(borders, new W.BottomBorder(), TableBorderSides.Bottom, value, size, hex);
			Add(borders, new W.RightBorder(), TableBorderSides.Right, value, size, hex);
			if (typeof(T) == typeof(W.TableBorders))
			{
				Add(borders, new W.InsideHorizontalBorder(), TableBorderSides.InnerHorizontal, value, size, hex);
				Add(borders, new W.InsideVerticalBorder(), TableBorderSides.InnerVertical, value, size, hex);
			}
			return borders;
		}

		private void Add(OpenXmlCompositeElement borders, W.BorderType border, TableBorderSides side, W.BorderValues value, uint size, string hex)
		{
			bool on = (this.sides & side) != 0;
			border.Val = on ? value : W.BorderValues.Nil;
			if (on && value != W.BorderValues.Nil)
			{
				border.Size = size;
				border.Color = hex;
				border.Space = 0U;
			}
			borders.Append(border);
		}

		private W.BorderValues BorderValue()
		{
			switch (this.style)
			{
				case TableBorderStyle.None:
					return W.BorderValues.Nil;
				case TableBorderStyle.Double:
					return W.BorderValues.Double;
				case TableBorderStyle.Dotted:
					return W.BorderValues.Dotted;
				case TableBorderStyle.Dashed:
					return W.BorderValues.Dashed;
				case TableBorderStyle.Inset:
					return W.BorderValues.Inset;
				default:
					return W.BorderValues.Single;
			}
		}
	}

	/// <summary>
	/// The layout of a table; lengths are in the document's unit.
	/// </summary>
	public class TableProperties
	{
		private float? preferredWidth;
		private float? preferredWidthAsPercentage;

		public TableProperties()
		{
			this.BorderProperties = new TableBorderProperties();
		}

		public ParagraphAlignment Alignment { get; set; }

		public TableBorderProperties BorderProperties { get; private set; }

		/// <summary>
		/// The default margins of the table's cells.
		/// </summary>
		public Padding CellMargins { get; set; }

		public TableLayout Layout { get; set; }

		/// <summary>
		/// The preferred width as a length; setting it clears the percentage.
		/// </summary>
		public float PreferredWidth
		{
			get { return this.preferredWidth ?? 0; }
			set { this.preferredWidth = value; this.preferredWidthAsPercentage = null; }
		}

		/// <summary>
		/// The preferred width as a share of the available width, given as a fraction (0.5) or a
		/// percentage (50); setting it clears the length.
		/// </summary>
		public float PreferredWidthAsPercentage
		{
			get { return this.preferredWidthAsPercentage ?? 0; }
			set { this.preferredWidthAsPercentage = value; this.preferredWidth = null; }
		}

		internal W.TableWidth Width(DocxWriter writer)
		{
			if (this.preferredWidthAsPercentage.HasValue)
			{
				return new W.TableWidth { Type = W.TableWidthUnitValues.Pct, Width = DocxWriter.Percent50ths(this.preferredWidthAsPercentage.Value) };
			}
			if (this.preferredWidth.HasValue)
			{
				return new W.TableWidth { Type = W.TableWidthUnitValues.Dxa, Width = writer.Twips(this.preferredWidth.Value).ToString() };
			}
			return new W.TableWidth { Type = W.TableWidthUnitValues.Auto, Width = "0" };
		}
	}

	/// <summary>
	/// The columns of a table.
	/// </summary>
	public class TableColumnCollection
	{
		internal TableColumnCollection()
		{
		}

		public int Count { get; private set; }

		/// <summary>
		/// Adds a column; the table's width is shared evenly among its columns.
		/// </summary>
		public void Add()
		{
			this.Count++;
		}
	}

	/// <summary>
	/// The rows of a table.
	/// </summary>
	public class TableRowCollection
	{
		private readonly List<TableRow> rows = new List<TableRow>();

		internal TableRowCollection()
		{
		}

		public int Count
		{
			get { return this.rows.Count; }
		}

		public TableRow this[int index]
		{
			get { return this.rows[index]; }
		}

		public void Add(TableRow row)
		{
			this.rows.Add(row);
		}

		internal IEnumerable<TableRow> Items
		{
			get { return this.rows; }
		}
	}

	/// <summary>
	/// A table of a document or table cell.
	/// </summary>
	public class Table : ContentBlock
	{
		public Table(Document document)
		{
			this.Properties = new TableProperties();
			this.Columns = new TableColumnCollection();
			this.Rows = new TableRowCollection();
		}

		public TableProperties Properties { get; private set; }

		public TableColumnCollection Columns { get; private set; }

		public TableRowCollection Rows { get; private set; }

		internal override OpenXmlElement ToOpenXml(DocxWriter writer)
		{
			W.TableProperties properties = new W.TableProperties(this.Properties.Width(writer));
			properties.Append(new W.TableJustification { Val = TableJustification(this.Properties.Alignment) });
			properties.Append(this.Properties.BorderProperties.ToOpenXml<W.TableBorders>(writer));
			properties.Append(new W.TableLayout { Type = this.Properties.Layout == TableLayout.Fixed ? W.TableLayoutValues.Fixed : W.TableLayoutValues.Autofit });
			Padding margins = this.Properties.CellMargins;
			if (margins != null)
			{
				properties.Append(new W.TableCellMarginDefault(
					new W.TopMargin { Width = writer.Twips(margins.Top).ToString(), Type = W.TableWidthUnitValues.Dxa },
					new W.TableCellLeftMargin { Width = (short)writer.Twips(margins.Left), Type = W.TableWidthValues.Dxa },
					new W.BottomMargin { Width = writer.Twips(margins.Bottom).ToString(), Type = W.TableWidthUnitValues.Dxa },
					new W.TableCellRightMargin { Width = (short)writer.Twips(margins.Right), Type = W.TableWidthValues.Dxa }));
			}

			int columns = this.Columns.Count;
			foreach (TableRow row in this.Rows.Items)
			{
				int spanned = 0;
				foreach (TableCell cell in row.Cells.Items)
				{
					spanned += Math.Max(1, cell.Properties.ColumnSpan);
				}
				columns = Math.Max(columns, spanned);
			}
			W.TableGrid grid = new W.TableGrid();
			for (int i = 0; i < columns; i++)
			{
				grid.Append(new W.GridColumn { Width = (writer.ContentWidth / Math.Max(1, columns)).ToString() });
			}

			W.Table table = new W.Table(properties, grid);
			foreach (TableRow row in this.Rows.Items)
			{
				table.Append(row.ToOpenXml(writer));
			}
			return table;
		}

		private static W.TableRowAlignmentValues TableJustification(ParagraphAlignment alignment)
		{
			switch (alignment)
			{
				case ParagraphAlignment.Center:
					return W.TableRowAlignmentValues.Center;
				case ParagraphAlignment.Right:
					return W.TableRowAlignmentValues.Right;
				default:
					return W.TableRowAlignmentValues.Left;
			}
		}
	}

	/// <summary>
	/// The layout of a table row; the height is in the document's unit.
	/// </summary>
	public class TableRowProperties
	{
		/// <summary>
		/// A header row repeats at the top of each page the table continues on.
		/// </summary>
		public bool IsHeaderRow { get; set; }

		/// <summary>
		/// The least height of the row; 0 lets the content decide.
		/// </summary>
		public float Height { get; set; }
	}

	/// <summary>
	/// The cells of a table row.
	/// </summary>
	public class TableCellCollection
	{
		private readonly List<TableCell> cells = new List<TableCell>();

		internal TableCellCollection()
		{
		}

		public int Count
		{
			get { return this.cells.Count; }
		}

		public TableCell this[int index]
		{
			get { return this.cells[index]; }
		}

		public void Add(TableCell cell)
		{
			this.cells.Add(cell);
		}

		internal IEnumerable<TableCell> Items
		{
			get { return this.cells; }
		}
	}

	/// <summary>
	/// A row of a table.
	/// </summary>
	public class TableRow
	{
		public TableRow(Document document)
		{
			this.Properties = new TableRowProperties();
			this.Cells = new TableCellCollection();
		}

		public TableRowProperties Properties { get; private set; }

		public TableCellCollection Cells { get; private set; }

		internal W.TableRow ToOpenXml(DocxWriter writer)
		{
			W.TableRow row = new W.TableRow();
			W.TableRowProperties properties = new W.TableRowProperties();
			if (this.Properties.Height > 0)
			{
				properties.Append(new W.TableRowHeight { Val = (UInt32Value)(uint)writer.Twips(this.Properties.Height), HeightType = W.HeightRuleValues.AtLeast });
			}
			if (this.Properties.IsHeaderRow)
			{
				properties.Append(new W.TableHeader());
			}
			if (properties.HasChildren)
			{
				row.Append(properties);
			}
			foreach (TableCell cell in this.Cells.Items)
			{
				row.Append(cell.ToOpenXml(writer));
			}
			if (this.Cells.Count == 0)
			{
				row.Append(new W.TableCell(new W.Paragraph()));
			}
			return row;
		}
	}

	/// <summary>
	/// The layout of a table cell; lengths are in the document's unit.
	/// </summary>
	public class TableCellProperties
	{
		private float? preferredWidth;
		private float? preferredWidthAsPercentage;

		public TableCellProperties()
		{
			this.BorderProperties = new TableBorderProperties();
			this.ColumnSpan = 1;
		}

		/// <summary>
		/// The fill colour; empty leaves the cell unfilled.
		/// </summary>
		public Color BackColor { get; set; }

		public TableBorderProperties BorderProperties { get; private set; }

		public Padding Margins { get; set; }

		public TableCellVerticalAlignment VerticalAlignment { get; set; }

		public TableCellVerticalMerge VerticalMerge { get; set; }

		/// <summary>
		/// The number of table columns the cell covers.
		/// </summary>
		public int ColumnSpan { get; set; }

		/// <summary>
		/// The preferred width as a length; setting it clears the percentage.
		/// </summary>
		public float PreferredWidth
		{
			get { return this.preferredWidth ?? 0; }
			set { this.preferredWidth = value; this.preferredWidthAsPercentage = null; }
		}

		/// <summary>
		/// The preferred width as a share of the table's width, given as a fraction (0.25) or a
		/// percentage (25); setting it clears the length.
		/// </summary>
		public float PreferredWidthAsPercentage
		{
			get { return this.preferredWidthAsPercentage ?? 0; }
			set { this.preferredWidthAsPercentage = value; this.preferredWidth = null; }
		}

		internal W.TableCellWidth Width(DocxWriter writer)
		{
			if (this.preferredWidthAsPercentage.HasValue)
			{
				return new W.TableCellWidth { Type = W.TableWidthUnitValues.Pct, Width = DocxWriter.Percent50ths(this.preferredWidthAsPercentage.Value) };
			}
			if (this.preferredWidth.HasValue)
			{
				return new W.TableCellWidth { Type = W.TableWidthUnitValues.Dxa, Width = writer.Twips(this.preferredWidth.Value).ToString() };
			}
			return null;
		}
	}

	/// <summary>
	/// A cell of a table row, holding paragraphs and tables.
	/// </summary>
	public class TableCell
	{
		public TableCell(Document document)
		{
			this.Properties = new TableCellProperties();
			this.ContentBlocks = new ContentBlockCollection(document);
		}

		public TableCellProperties Properties { get; private set; }

		public ContentBlockCollection ContentBlocks { get; private set; }

		internal W.TableCell ToOpenXml(DocxWriter writer)
		{
			TableCellProperties source = this.Properties;
			W.TableCellProperties properties = new W.TableCellProperties();
			W.TableCellWidth width = source.Width(writer);
			if (width != null)
			{
				properties.Append(width);
			}
			if (source.ColumnSpan > 1)
			{
				properties.Append(new W.GridSpan { Val = source.ColumnSpan });
			}
			if (source.VerticalMerge == TableCellVerticalMerge.Start)
			{
				properties.Append(new W.VerticalMerge { Val = W.MergedCellValues.Restart });
			}
			else if (source.VerticalMerge == TableCellVerticalMerge.Continue)
			{
				properties.Append(new W.VerticalMerge { Val = W.MergedCellValues.Continue });
			}
			if (source.BorderProperties.IsSet)
			{
				properties.Append(source.BorderProperties.ToOpenXml<W.TableCellBorders>(writer));
			}
			if (!source.BackColor.IsEmpty)
			{
				properties.Append(new W.Shading { Val = W.ShadingPatternValues.Clear, Color = "auto", Fill = DocxWriter.Hex(source.BackColor) });
			}
			if (source.Margins != null)
			{
				properties.Append(new W.TableCellMargin(
					new W.TopMargin { Width = writer.Twips(source.Margins.Top).ToString(), Type = W.TableWidthUnitValues.Dxa },
					new W.LeftMargin { Width = writer.Twips(source.Margins.Left).ToString(), Type = W.TableWidthUnitValues.Dxa },
					new W.BottomMargin { Width = writer.Twips(source.Margins.Bottom).ToString(), Type = W.TableWidthUnitValues.Dxa },
					new W.RightMargin { Width = writer.Twips(source.Margins.Right).ToString(), Type = W.TableWidthUnitValues.Dxa }));
			}
			switch (source.VerticalAlignment)
			{
				case TableCellVerticalAlignment.Top:
					properties.Append(new W.TableCellVerticalAlignment { Val = W.TableVerticalAlignmentValues.Top });
					break;
				case TableCellVerticalAlignment.Center:
					properties.Append(new W.TableCellVerticalAlignment { Val = W.TableVerticalAlignmentValues.Center });
					break;
				case TableCellVerticalAlignment.Bottom:
					properties.Append(new W.TableCellVerticalAlignment { Val = W.TableVerticalAlignmentValues.Bottom });
					break;
			}

			W.TableCell cell = new W.TableCell(properties);
			this.ContentBlocks.AppendTo(cell, writer, true);
			return cell;
		}
	}
}
