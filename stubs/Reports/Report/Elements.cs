// Stand-in for the report engine's element properties that the report styling names: backgrounds, borders, paddings, margins, widths, heights and alignments.
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report
{
	/// <summary>
	/// Paints the background of an element's area, in points.
	/// </summary>
	public interface IDrawing
	{
		void OnDraw(IGraphics graphics, float x, float y, float width, float height);
	}

	/// <summary>
	/// An element's background: a brush filling its area, and an optional drawing painted with that
	/// brush as the starting brush (the drawing then paints instead of the plain fill).
	/// </summary>
	public class Background
	{
		public Background(Brush brush)
			: this(brush, null)
		{
		}

		public Background(Brush brush, IDrawing drawing)
		{
			this.Brush = brush;
			this.Drawing = drawing;
		}

		public Brush Brush { get; private set; }

		public IDrawing Drawing { get; private set; }
	}

	/// <summary>
	/// One side of a border, drawn with a pen.
	/// </summary>
	public class Border
	{
		public Border(Pen pen)
		{
			this.Pen = pen;
		}

		public Pen Pen { get; private set; }
	}

	/// <summary>
	/// The four sides of an element's border; a side left null is not drawn.
	/// </summary>
	public class Borders
	{
		public Border Top { get; set; }

		public Border Bottom { get; set; }

		public Border Left { get; set; }

		public Border Right { get; set; }
	}

	/// <summary>
	/// Space inside an element's border, in points.
	/// </summary>
	public class Paddings
	{
		public float Top { get; set; }

		public float Bottom { get; set; }

		public float Left { get; set; }

		public float Right { get; set; }
	}

	/// <summary>
	/// Space outside an element, in points.
	/// </summary>
	public class Margins
	{
		public float Top { get; set; }

		public float Bottom { get; set; }

		public float Left { get; set; }

		public float Right { get; set; }
	}

	/// <summary>
	/// The width of an element.
	/// </summary>
	public abstract class Width
	{
		/// <summary>
		/// The width in points within the given available width.
		/// </summary>
		internal abstract float Resolve(float available);
	}

	/// <summary>
	/// A width in points.
	/// </summary>
	public class FixedWidth : Width
	{
		public FixedWidth(float value)
		{
			this.Value = value;
		}

		public float Value { get; private set; }

		internal override float Resolve(float available)
		{
			return this.Value;
		}
	}

	/// <summary>
	/// A width in percent of the available width.
	/// </summary>
	public class RelativeWidth : Width
	{
		public RelativeWidth(float value)
		{
			this.Value = value;
		}

		public float Value { get; private set; }

		internal override float Resolve(float available)
		{
			return available * this.Value / 100f;
		}
	}

	/// <summary>
	/// The height of an element.
	/// </summary>
	public abstract class Height
	{
	}

	/// <summary>
	/// A height in points.
	/// </summary>
	public class FixedHeight : Height
	{
		public FixedHeight(float value)
		{
			this.Value = value;
		}

		public float Value { get; private set; }
	}

	/// <summary>
	/// A height in percent; the element takes the height of its content.
	/// </summary>
	public class RelativeHeight : Height
	{
		public RelativeHeight(float value)
		{
			this.Value = value;
		}

		public float Value { get; private set; }
	}

	/// <summary>
	/// Horizontal (Left, Center, Right, Justify) and vertical (Top, Middle, Bottom) positions.
	/// </summary>
	public enum Alignment
	{
		Left,
		Center,
		Right,
		Justify,
		Top,
		Middle,
		Bottom
	}

	/// <summary>
	/// Where a cell places its content.
	/// </summary>
	public class ContentAlignment
	{
		public ContentAlignment(Alignment horizontal, Alignment vertical)
		{
			this.Horizontal = horizontal;
			this.Vertical = vertical;
		}

		public Alignment Horizontal { get; private set; }

		public Alignment Vertical { get; private set; }
	}

	/// <summary>
	/// Where a text places its lines.
	/// </summary>
	public class TextAlignment
	{
		public TextAlignment(Alignment horizontal, Alignment vertical)
		{
			this.Horizontal = horizontal;
			this.Vertical = vertical;
		}

		public Alignment Horizontal { get; private set; }

		public Alignment Vertical { get; private set; }
	}

	/// <summary>
	/// An image placed in a cell.
	/// </summary>
	public interface IImage
	{
		/// <summary>
		/// Pixels of this colour are drawn transparent.
		/// </summary>
		Color TransparentColor { get; set; }
	}

	internal class ImageElement : IImage
	{
		public ImageElement(Image image)
		{
			this.Image = image;
		}

		public Image Image { get; private set; }

		public Color TransparentColor { get; set; }
	}
}
