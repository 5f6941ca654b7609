// Part of the report engine stand-in: lays a report's sections, grids, cells and texts out on pages and writes them as PDF through PDFsharp.
using System;
using System.Collections.Generic;
using System.IO;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.Section;
using Infragistics.Documents.Reports.Report.Text;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using Font = Infragistics.Documents.Reports.Graphics.Font;
using Image = Infragistics.Documents.Reports.Graphics.Image;

namespace Infragistics.Documents.Reports.Pdf
{
	/// <summary>
	/// Writes a report as PDF. Each section is laid out as one tall column of its grids (in points),
	/// which is then cut into pages, preferably between rows: between the rows of the section's
	/// grids, and inside a row between the rows of its nested grids when the row may split.
	/// </summary>
	internal sealed class PdfReportWriter
	{
		private const float GridSpacing = 10f;
		private const float DefaultFontSize = 10f;

		private readonly Report.Report report;
		private readonly Dictionary<string, XFont> xfonts = new Dictionary<string, XFont>();
		private readonly Dictionary<object, XImage> ximages = new Dictionary<object, XImage>();
		private readonly Font defaultFont = new Font("Arial", DefaultFontSize);
		private MachineFontResolver fonts;
		private XGraphics measure;

		// The page being drawn and the part [windowTop, windowBottom) of the section it shows.
		private PdfPage page;
		private XGraphics gfx;
		private float pageTop;
		private float windowTop;
		private float windowBottom;

		public PdfReportWriter(Report.Report report)
		{
			this.report = report;
		}

		public void Write(Stream stream)
		{
			this.fonts = MachineFontResolver.Install();
			PdfDocument document = new PdfDocument();
			document.Options.CompressContentStreams = true;
			this.measure = XGraphics.CreateMeasureContext(new XSize(1000, 1000), XGraphicsUnit.Point, XPageDirection.Downwards);
			try
			{
				foreach (SectionElement section in this.report.Sections)
				{
					this.WriteSection(document, section);
				}
				if (document.PageCount == 0)
				{
					document.AddPage();
				}
				document.Save(stream, false);
			}
			finally
			{
				this.measure.Dispose();
			}
		}

		#region Sections and pages

		private void WriteSection(PdfDocument document, SectionElement section)
		{
			float width = section.PageSize.Width;
			float height = section.PageSize.Height;
			if (section.PageOrientation == PageOrientation.Landscape && width < height)
			{
				float swap = width;
				width = height;
				height = swap;
			}
			PageMargins margins = section.PageMargins;
			float contentWidth = Math.Max(1f, width - margins.Left - margins.Right);
			float contentHeight = Math.Max(1f, height - margins.Top - margins.Bottom);

			List<GridLayout> grids = new List<GridLayout>();
			List<float> tops = new List<float>();
			List<float> breaks = new List<float>();
			float total = 0;
			foreach (GridElement grid in section.Grids)
			{
				if (grids.Count > 0)
				{
					total += GridSpacing;
				}
				GridLayout layout = this.LayoutGrid(grid, contentWidth);
				grids.Add(layout);
				tops.Add(total);
				breaks.Add(total);
				this.CollectBreaks(layout, total, contentHeight, breaks);
				total += layout.OuterHeight;
			}
			breaks.Sort();

			float start = 0;
			do
			{
				float end = start + contentHeight;
				if (end < total)
				{
					// The last break that still fits on the page; none means the content is cut.
					foreach (float b in breaks)
					{
						if (b > start + 0.5f && b <= start + contentHeight)
						{
							end = b;
						}
					}
				}
				this.page = document.AddPage();
				this.page.Width = XUnit.FromPoint(width);
				this.page.Height = XUnit.FromPoint(height);
				using (this.gfx = XGraphics.FromPdfPage(this.page))
				{
					this.pageTop = margins.Top;
					this.windowTop = start;
					this.windowBottom = end;
					this.gfx.Save();
					this.gfx.IntersectClip(new XRect(0, margins.Top, width, end - start));
					for (int i = 0; i < grids.Count; i++)
					{
						this.DrawGrid(grids[i], margins.Left, tops[i]);
					}
					this.gfx.Restore();
				}
				start = end;
			}
			while (start < total);
		}

		private bool Visible(float top, float bottom)
		{
			return bottom > this.windowTop && top < this.windowBottom;
		}

		private float PageY(float y)
		{
			return this.pageTop + (y - this.windowTop);
		}

		#endregion

		#region Layout

		private sealed class GridLayout
		{
			public GridElement Grid;
			public float OuterWidth, OuterHeight;
			public float BoxX, BoxY, BoxWidth, BoxHeight;
			public float InnerX, InnerY;
			public float[] RowTop, RowHeight;
			public bool[] NoBreakAfter;
			public List<CellLayout> Cells = new List<CellLayout>();
		}

		private sealed class CellLayout
		{
			public GridCellElement Cell;
			public int Row, RowSpan;
			public float X, Width, Height, ContentHeight;
			public List<ItemLayout> Items = new List<ItemLayout>();
		}

		private sealed class ItemLayout
		{
			public float X, Width, Height;
			public TextLayout Text;
			public GridLayout Grid;
			public ImageElement Image;
		}

		private sealed class TextLayout
		{
			public TextElement Element;
			public float Width, Height, LinesHeight;
			public List<Line> Lines = new List<Line>();
		}

		private sealed class Line
		{
			public float Width, Height;
			public List<Piece> Pieces = new List<Piece>();
		}

		private sealed class Piece
		{
			public string Text;
			public XFont Font;
			public XBrush Brush;
			public Hyperlink Link;
			public XImage Image;
			public float Width, Height;
		}

		private GridLayout LayoutGrid(GridElement grid, float available)
		{
			GridLayout layout = new GridLayout { Grid = grid };
			Margins margins = grid.Margins;
			Paddings paddings = grid.Paddings;
			float boxAvailable = Math.Max(0, available - margins.Left - margins.Right);
			float innerAvailable = Math.Max(0, boxAvailable - paddings.Left - paddings.Right);

			// Place the cells on columns, skipping positions taken by row spans from above.
			int rowCount = grid.Rows.Count;
			HashSet<long> taken = new HashSet<long>();
			int columnCount = grid.Columns.Count;
			List<int> cellColumns = new List<int>();
			for (int r = 0; r < rowCount; r++)
			{
				int c = 0;
				foreach (GridCellElement cell in grid.Rows[r].Cells)
				{
					while (taken.Contains(((long)r << 32) | (uint)c))
					{
						c++;
					}
					int colSpan = Math.Max(1, cell.ColSpan);
					int rowSpan = Math.Max(1, Math.Min(cell.RowSpan, rowCount - r));
					for (int rr = r; rr < r + rowSpan; rr++)
					{
						for (int cc = c; cc < c + colSpan; cc++)
						{
							taken.Add(((long)rr << 32) | (uint)cc);
						}
					}
					cellColumns.Add(c);
					c += colSpan;
					columnCount = Math.Max(columnCount, c);
				}
			}

			// Column widths: fixed and relative widths as given, the rest share what is left.
			float innerWidth;
			if (grid.Width != null)
			{
				innerWidth = Math.Min(boxAvailable, grid.Width.Resolve(boxAvailable)) - paddings.Left - paddings.Right;
			}
			else
			{
				innerWidth = innerAvailable;
			}
			innerWidth = Math.Max(0, innerWidth);
			float[] widths = new float[columnCount];
			bool[] given = new bool[columnCount];
			float givenSum = 0;
			int open = 0;
			for (int c = 0; c < columnCount; c++)
			{
				Width width = c < grid.Columns.Count ? grid.Columns[c].Width : null;
				if (width != null)
				{
					widths[c] = Math.Max(0, width.Resolve(innerWidth));
					given[c] = true;
					givenSum += widths[c];
				}
				else
				{
					open++;
				}
			}
			if (open > 0)
			{
				float share = Math.Max(0, innerWidth - givenSum) / open;
				for (int c = 0; c < columnCount; c++)
				{
					if (!given[c])
					{
						widths[c] = share;
					}
				}
			}
			else if (givenSum > innerWidth || (grid.Width != null && givenSum > 0))
			{
				// Too wide for the room, or narrower than a width that was set: scale to fit.
				float factor = innerWidth / givenSum;
				for (int c = 0; c < columnCount; c++)
				{
					widths[c] *= factor;
				}
			}
			else
			{
				innerWidth = givenSum;
			}
			float[] columnX = new float[columnCount + 1];
			for (int c = 0; c < columnCount; c++)
			{
				columnX[c + 1] = columnX[c] + widths[c];
			}

			// Measure the cells, then size the rows: single-row cells first, spanning cells after.
			float[] rowHeight = new float[rowCount];
			layout.NoBreakAfter = new bool[rowCount];
			int index = 0;
			for (int r = 0; r < rowCount; r++)
			{
				foreach (GridCellElement cell in grid.Rows[r].Cells)
				{
					int c = cellColumns[index++];
					int last = Math.Min(columnCount, c + Math.Max(1, cell.ColSpan));
					CellLayout cellLayout = this.LayoutCell(cell, columnX[last] - columnX[c]);
					cellLayout.Row = r;
					cellLayout.RowSpan = Math.Max(1, Math.Min(cell.RowSpan, rowCount - r));
					cellLayout.X = columnX[c];
					layout.Cells.Add(cellLayout);
					if (cellLayout.RowSpan == 1)
					{
						rowHeight[r] = Math.Max(rowHeight[r], cellLayout.Height);
					}
					for (int rr = r; rr < r + cellLayout.RowSpan - 1; rr++)
					{
						layout.NoBreakAfter[rr] = true;
					}
				}
			}
			foreach (CellLayout cell in layout.Cells)
			{
				if (cell.RowSpan > 1)
				{
					float spanned = 0;
					for (int rr = cell.Row; rr < cell.Row + cell.RowSpan; rr++)
					{
						spanned += rowHeight[rr];
					}
					if (cell.Height > spanned)
					{
						rowHeight[cell.Row + cell.RowSpan - 1] += cell.Height - spanned;
					}
				}
			}
			layout.RowTop = new float[rowCount];
			layout.RowHeight = rowHeight;
			float y = 0;
			for (int r = 0; r < rowCount; r++)
			{
				layout.RowTop[r] = y;
				y += rowHeight[r];
			}
			foreach (CellLayout cell in layout.Cells)
			{
				cell.Height = 0;
				for (int rr = cell.Row; rr < cell.Row + cell.RowSpan; rr++)
				{
					cell.Height += rowHeight[rr];
				}
			}

			layout.BoxX = margins.Left;
			layout.BoxY = margins.Top;
			layout.BoxWidth = innerWidth + paddings.Left + paddings.Right;
			layout.BoxHeight = y + paddings.Top + paddings.Bottom;
			layout.InnerX = layout.BoxX + paddings.Left;
			layout.InnerY = layout.BoxY + paddings.Top;
			layout.OuterWidth = layout.BoxWidth + margins.Left + margins.Right;
			layout.OuterHeight = layout.BoxHeight + margins.Top + margins.Bottom;
			return layout;
		}

		private CellLayout LayoutCell(GridCellElement cell, float width)
		{
			CellLayout layout = new CellLayout { Cell = cell, Width = width };
			float contentWidth = Math.Max(0, width - cell.Paddings.Left - cell.Paddings.Right);
			Alignment horizontal = cell.Alignment != null ? cell.Alignment.Horizontal : Alignment.Left;
			foreach (object content in cell.Content)
			{
				ItemLayout item = new ItemLayout();
				TextElement text = content as TextElement;
				GridElement grid = content as GridElement;
				ImageElement image = content as ImageElement;
				if (text != null)
				{
					item.Text = this.LayoutText(text, contentWidth, horizontal);
					item.Width = item.Text.Width;
					item.Height = item.Text.Height;
				}
				else if (grid != null)
				{
					item.Grid = this.LayoutGrid(grid, contentWidth);
					item.Width = item.Grid.OuterWidth;
					item.Height = item.Grid.OuterHeight;
				}
				else if (image != null)
				{
					item.Image = image;
					item.Width = image.Image.Width * 72f / 96f;
					item.Height = image.Image.Height * 72f / 96f;
					if (item.Width > contentWidth && item.Width > 0)
					{
						item.Height *= contentWidth / item.Width;
						item.Width = contentWidth;
					}
				}
				item.X = Offset(horizontal, contentWidth - item.Width);
				layout.Items.Add(item);
				layout.ContentHeight += item.Height;
			}
			layout.Height = cell.Paddings.Top + layout.ContentHeight + cell.Paddings.Bottom;
			return layout;
		}

		private static float Offset(Alignment alignment, float room)
		{
			if (room <= 0)
			{
				return 0;
			}
			switch (alignment)
			{
				case Alignment.Center:
				case Alignment.Middle:
					return room / 2f;
				case Alignment.Right:
				case Alignment.Bottom:
					return room;
				default:
					return 0;
			}
		}

		private TextLayout LayoutText(TextElement text, float available, Alignment cellHorizontal)
		{
			TextLayout layout = new TextLayout { Element = text };
			layout.Width = text.Width != null ? Math.Min(available, text.Width.Resolve(available)) : available;
			layout.Width = Math.Max(0, layout.Width);

			Line line = new Line();
			layout.Lines.Add(line);
			foreach (TextRun run in text.Runs)
			{
				if (run.Image != null)
				{
					Piece piece = new Piece { Image = this.GetImage(run.Image, null) };
					piece.Width = run.Image.Width * 72f / 96f;
					piece.Height = run.Image.Height * 72f / 96f;
					line = this.Place(layout, line, piece);
					continue;
				}
				Style style = run.Style ?? text.Style;
				XFont font = this.GetFont(style != null && style.Font != null ? style.Font : this.defaultFont);
				XBrush brush = GetBrush(style != null ? style.Brush : null) ?? XBrushes.Black;
				float height = (float)font.GetHeight();
				string[] paragraphs = run.Text.Replace("\r\n", "\n").Split('\n');
				for (int p = 0; p < paragraphs.Length; p++)
				{
					if (p > 0)
					{
						line.Height = Math.Max(line.Height, height);
						line = new Line();
						layout.Lines.Add(line);
					}
					string[] words = paragraphs[p].Split(' ');
					for (int w = 0; w < words.Length; w++)
					{
						string word = w < words.Length - 1 ? words[w] + " " : words[w];
						while (word.Length > 0)
						{
							string part = word;
							float partWidth = this.Measure(part, font);
							if (line.Pieces.Count == 0 && partWidth > layout.Width)
							{
								// A word wider than the whole line is cut where it stops fitting.
								int length = part.Length - 1;
								while (length > 1 && this.Measure(part.Substring(0, length), font) > layout.Width)
								{
									length--;
								}
								part = part.Substring(0, Math.Max(1, length));
								partWidth = this.Measure(part, font);
							}
							line = this.Place(layout, line, new Piece { Text = part, Font = font, Brush = brush, Link = run.Hyperlink, Width = partWidth, Height = height });
							word = word.Substring(part.Length);
						}
					}
				}
			}
			if (line.Pieces.Count == 0 && line.Height == 0)
			{
				layout.Lines.Remove(line);
			}

			foreach (Line l in layout.Lines)
			{
				layout.LinesHeight += l.Height;
			}
			FixedHeight fixedHeight = text.Height as FixedHeight;
			layout.Height = fixedHeight != null ? fixedHeight.Value : layout.LinesHeight;
			return layout;
		}

		private Line Place(TextLayout layout, Line line, Piece piece)
		{
			if (line.Pieces.Count > 0 && line.Width + piece.Width > layout.Width)
			{
				line = new Line();
				layout.Lines.Add(line);
			}
			line.Pieces.Add(piece);
			line.Width += piece.Width;
			line.Height = Math.Max(line.Height, piece.Height);
			return line;
		}

		private float Measure(string text, XFont font)
		{
			return (float)this.measure.MeasureString(text, font).Width;
		}

		/// <summary>
		/// Adds the places where a page may end: after each row, and inside rows that may split
		/// (or that are taller than a page) between the rows of their nested grids.
		/// </summary>
		private void CollectBreaks(GridLayout grid, float top, float pageHeight, List<float> breaks)
		{
			float inner = top + grid.InnerY;
			for (int r = 0; r < grid.RowTop.Length; r++)
			{
				if (!grid.NoBreakAfter[r])
				{
					breaks.Add(inner + grid.RowTop[r] + grid.RowHeight[r]);
				}
			}
			breaks.Add(top + grid.OuterHeight);
			foreach (CellLayout cell in grid.Cells)
			{
				GridRowElement row = grid.Grid.Rows[cell.Row];
				if (row.KeepSolid && cell.Height <= pageHeight)
				{
					continue;
				}
				float y = inner + grid.RowTop[cell.Row] + this.ContentOffset(cell);
				foreach (ItemLayout item in cell.Items)
				{
					if (item.Grid != null)
					{
						this.CollectBreaks(item.Grid, y, pageHeight, breaks);
					}
					y += item.Height;
				}
			}
		}

		private float ContentOffset(CellLayout cell)
		{
			Alignment vertical = cell.Cell.Alignment != null ? cell.Cell.Alignment.Vertical : Alignment.Middle;
			float room = cell.Height - cell.Cell.Paddings.Top - cell.Cell.Paddings.Bottom - cell.ContentHeight;
			return cell.Cell.Paddings.Top + Offset(vertical, room);
		}

		#endregion

		#region Drawing

		private void DrawGrid(GridLayout grid, float x, float top)
		{
			float boxTop = top + grid.BoxY;
			if (!this.Visible(boxTop, boxTop + grid.BoxHeight))
			{
				return;
			}
			XRect box = new XRect(x + grid.BoxX, this.PageY(boxTop), grid.BoxWidth, grid.BoxHeight);
			this.DrawBackground(grid.Grid.Background, box);
			foreach (CellLayout cell in grid.Cells)
			{
				float cellTop = top + grid.InnerY + grid.RowTop[cell.Row];
				if (this.Visible(cellTop, cellTop + cell.Height))
				{
					this.DrawCell(cell, x + grid.InnerX + cell.X, cellTop);
				}
			}
			this.DrawBorders(grid.Grid.Borders, box);
		}

		private void DrawCell(CellLayout cell, float x, float top)
		{
			XRect rect = new XRect(x, this.PageY(top), cell.Width, cell.Height);
			this.DrawBackground(cell.Cell.Background, rect);
			this.gfx.Save();
			this.gfx.IntersectClip(rect);
			float y = top + this.ContentOffset(cell);
			float left = x + cell.Cell.Paddings.Left;
			foreach (ItemLayout item in cell.Items)
			{
				if (this.Visible(y, y + item.Height))
				{
					if (item.Text != null)
					{
						this.DrawText(item.Text, left + item.X, y);
					}
					else if (item.Grid != null)
					{
						this.DrawGrid(item.Grid, left + item.X, y);
					}
					else if (item.Image != null)
					{
						this.gfx.DrawImage(this.GetImage(item.Image.Image, item.Image.TransparentColor), left + item.X, this.PageY(y), item.Width, item.Height);
					}
				}
				y += item.Height;
			}
			this.gfx.Restore();
			this.DrawBorders(cell.Cell.Borders, rect);
		}

		private void DrawText(TextLayout text, float x, float top)
		{
			TextAlignment alignment = text.Element.Alignment;
			Alignment horizontal = alignment != null ? alignment.Horizontal : Alignment.Left;
			Alignment vertical = alignment != null ? alignment.Vertical : Alignment.Top;
			float y = top + Offset(vertical, text.Height - text.LinesHeight);
			foreach (Line line in text.Lines)
			{
				if (this.Visible(y, y + line.Height))
				{
					float px = x + Offset(horizontal, text.Width - line.Width);
					foreach (Piece piece in line.Pieces)
					{
						float py = this.PageY(y + line.Height - piece.Height);
						if (piece.Image != null)
						{
							this.gfx.DrawImage(piece.Image, px, py, piece.Width, piece.Height);
						}
						else
						{
							this.gfx.DrawString(piece.Text, piece.Font, piece.Brush, px, py, XStringFormats.TopLeft);
							if (piece.Link != null && !string.IsNullOrEmpty(piece.Link.Url))
							{
								double pageHeight = this.page.Height.Point;
								this.page.AddWebLink(new PdfRectangle(new XRect(px, pageHeight - py - piece.Height, piece.Width, piece.Height)), piece.Link.Url);
							}
						}
						px += piece.Width;
					}
				}
				y += line.Height;
			}
			this.DrawBorders(text.Element.Borders, new XRect(x, this.PageY(top), text.Width, text.Height));
		}

		private void DrawBackground(Background background, XRect rect)
		{
			if (background == null || rect.Width <= 0 || rect.Height <= 0)
			{
				return;
			}
			if (background.Drawing != null)
			{
				GraphicsSurface surface = new GraphicsSurface(this, rect);
				surface.Brush = background.Brush;
				background.Drawing.OnDraw(surface, (float)rect.X, (float)rect.Y, (float)rect.Width, (float)rect.Height);
			}
			else
			{
				this.Fill(background.Brush, rect, rect.X, rect.Y);
			}
		}

		private void Fill(Brush brush, XRect rect, double originX, double originY)
		{
			SolidColorBrush solid = brush as SolidColorBrush;
			TextureBrush texture = brush as TextureBrush;
			if (solid != null)
			{
				XBrush xbrush = GetBrush(solid);
				if (xbrush != null)
				{
					this.gfx.DrawRectangle(xbrush, rect);
				}
			}
			else if (texture != null && texture.Image != null)
			{
				double tileWidth = texture.Image.Width * texture.ScaleX;
				double tileHeight = texture.Image.Height * texture.ScaleY;
				if (tileWidth <= 0 || tileHeight <= 0)
				{
					return;
				}
				XImage image = this.GetImage(texture.Image, null);
				double startX = originX + texture.OffsetX;
				double startY = originY + texture.OffsetY;
				startX -= Math.Ceiling((startX - rect.X) / tileWidth) * tileWidth;
				startY -= Math.Ceiling((startY - rect.Y) / tileHeight) * tileHeight;
				this.gfx.Save();
				this.gfx.IntersectClip(rect);
				for (double ty = startY; ty < rect.Bottom; ty += tileHeight)
				{
					for (double tx = startX; tx < rect.Right; tx += tileWidth)
					{
						this.gfx.DrawImage(image, tx, ty, tileWidth, tileHeight);
					}
				}
				this.gfx.Restore();
			}
		}

		private void DrawBorders(Borders borders, XRect rect)
		{
			if (borders == null)
			{
				return;
			}
			this.DrawSide(borders.Top, rect.Left, rect.Top, rect.Right, rect.Top);
			this.DrawSide(borders.Bottom, rect.Left, rect.Bottom, rect.Right, rect.Bottom);
			this.DrawSide(borders.Left, rect.Left, rect.Top, rect.Left, rect.Bottom);
			this.DrawSide(borders.Right, rect.Right, rect.Top, rect.Right, rect.Bottom);
		}

		private void DrawSide(Border border, double x1, double y1, double x2, double y2)
		{
			if (border == null || border.Pen == null || border.Pen.Width <= 0 || border.Pen.Color == null)
			{
				return;
			}
			System.Drawing.Color color = border.Pen.Color.Value;
			if (color.A == 0)
			{
				return;
			}
			XPen pen = new XPen(XColor.FromArgb(color.A, color.R, color.G, color.B), border.Pen.Width);
			switch (border.Pen.DashStyle)
			{
				case DashStyle.Dash:
					pen.DashStyle = XDashStyle.Dash;
					break;
				case DashStyle.Dot:
					pen.DashStyle = XDashStyle.Dot;
					break;
			}
			this.gfx.DrawLine(pen, x1, y1, x2, y2);
		}

		/// <summary>
		/// The surface a background drawing paints on: the page, within the drawn element's area.
		/// </summary>
		private sealed class GraphicsSurface : IGraphics
		{
			private readonly PdfReportWriter writer;
			private readonly XRect area;

			public GraphicsSurface(PdfReportWriter writer, XRect area)
			{
				this.writer = writer;
				this.area = area;
			}

			public Brush Brush { get; set; }

			public void FillRectangle(float x, float y, float width, float height)
			{
				XRect rect = XRect.Intersect(this.area, new XRect(x, y, Math.Max(0, width), Math.Max(0, height)));
				if (!rect.IsEmpty && rect.Width > 0 && rect.Height > 0)
				{
					this.writer.Fill(this.Brush, rect, this.area.X, this.area.Y);
				}
			}
		}

		#endregion

		#region Resources

		private static XBrush GetBrush(Brush brush)
		{
			SolidColorBrush solid = brush as SolidColorBrush;
			if (solid == null || solid.Color == null)
			{
				return null;
			}
			System.Drawing.Color color = solid.Color.Value;
			if (color.A == 0)
			{
				return null;
			}
			return new XSolidBrush(XColor.FromArgb(color.A, color.R, color.G, color.B));
		}

		private XFont GetFont(Font font)
		{
			if (!string.IsNullOrEmpty(font.FileName))
			{
				this.fonts.AddFile(font.FileName);
			}
			string family = this.fonts.ResolveFamily(font.Name);
			float size = font.Size > 0 ? font.Size : DefaultFontSize;
			XFontStyleEx style = XFontStyleEx.Regular;
			if (font.Bold)
			{
				style |= XFontStyleEx.Bold;
			}
			if (font.Italic)
			{
				style |= XFontStyleEx.Italic;
			}
			if (font.Underline)
			{
				style |= XFontStyleEx.Underline;
			}
			if (font.Strikeout)
			{
				style |= XFontStyleEx.Strikeout;
			}
			PdfFontEmbedding embedding = font.Preferences.Embed ? PdfFontEmbedding.EmbedCompleteFontFile : PdfFontEmbedding.TryComputeSubset;
			string key = family + "|" + size + "|" + (int)style + "|" + embedding;
			XFont xfont;
			if (!this.xfonts.TryGetValue(key, out xfont))
			{
				xfont = new XFont(family, size, style, new XPdfFontOptions(PdfFontEncoding.Unicode, embedding));
				this.xfonts.Add(key, xfont);
			}
			return xfont;
		}

		private XImage GetImage(Image image, Graphics.Color transparentColor)
		{
			object key = transparentColor == null ? (object)image : Tuple.Create(image, transparentColor.Value.ToArgb());
			XImage ximage;
			if (!this.ximages.TryGetValue(key, out ximage))
			{
				ximage = XImage.FromStream(new MemoryStream(image.ToPng(transparentColor)));
				this.ximages.Add(key, ximage);
			}
			return ximage;
		}

		#endregion
	}
}
