// Stand-in for the report engine's drawing types that the report styling names: colours, brushes, pens, fonts, images and the drawing surface.
using System.IO;
using System.Net;
using Infragistics.Documents.Reports.Graphics.Native;

namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// A colour of the report, made from a System.Drawing colour.
	/// </summary>
	public class Color
	{
		public Color(System.Drawing.Color color)
		{
			this.Value = color;
		}

		internal System.Drawing.Color Value { get; private set; }
	}

	/// <summary>
	/// Base of the ways an area can be filled.
	/// </summary>
	public abstract class Brush
	{
	}

	/// <summary>
	/// Fills with one colour.
	/// </summary>
	public class SolidColorBrush : Brush
	{
		public SolidColorBrush(Color color)
		{
			this.Color = color;
		}

		public Color Color { get; private set; }
	}

	/// <summary>
	/// Fills by tiling an image, scaled by ScaleX/ScaleY (points per image pixel) and shifted by the offsets.
	/// </summary>
	public class TextureBrush : Brush
	{
		public TextureBrush(Image image)
		{
			this.Image = image;
			this.ScaleX = 1f;
			this.ScaleY = 1f;
		}

		public Image Image { get; private set; }

		public float ScaleX { get; set; }

		public float ScaleY { get; set; }

		public float OffsetX { get; set; }

		public float OffsetY { get; set; }
	}

	/// <summary>
	/// The dash pattern of a pen.
	/// </summary>
	public enum DashStyle
	{
		Solid,
		Dash,
		Dot
	}

	/// <summary>
	/// Draws lines of a colour, width (in points) and dash pattern.
	/// </summary>
	public class Pen
	{
		public Pen(Color color, float width, DashStyle dashStyle)
		{
			this.Color = color;
			this.Width = width;
			this.DashStyle = dashStyle;
		}

		public Color Color { get; private set; }

		public float Width { get; private set; }

		public DashStyle DashStyle { get; private set; }
	}

	/// <summary>
	/// How a font is written into the document.
	/// </summary>
	public class FontPreferences
	{
		/// <summary>
		/// True embeds the whole font file in the document; false embeds only the glyphs used.
		/// </summary>
		public bool Embed { get; set; }
	}

	/// <summary>
	/// A font of the report: family name, size in points and style.
	/// </summary>
	public class Font
	{
		public Font(string name, float size)
		{
			this.Name = name;
			this.Size = size;
			this.Preferences = new FontPreferences();
		}

		/// <summary>
		/// A font whose program is read from the given font file.
		/// </summary>
		public Font(string name, float size, string fileName)
			: this(name, size)
		{
			this.FileName = fileName;
		}

		public Font(System.Drawing.Font font)
			: this(font.Name, font.SizeInPoints)
		{
			this.Bold = font.Bold;
			this.Italic = font.Italic;
			this.Underline = font.Underline;
			this.Strikeout = font.Strikeout;
		}

		public string Name { get; private set; }

		public float Size { get; private set; }

		internal string FileName { get; private set; }

		public bool Bold { get; set; }

		public bool Italic { get; set; }

		public bool Underline { get; set; }

		public bool Strikeout { get; set; }

		public FontPreferences Preferences { get; private set; }
	}

	/// <summary>
	/// How an image is written into the document.
	/// </summary>
	public class ImagePreferences
	{
		/// <summary>
		/// Whether the image data is stored in the document (a PDF always stores it).
		/// </summary>
		public bool Embed { get; set; }

		/// <summary>
		/// The compression of the image data; Flate (lossless) when set.
		/// </summary>
		public FlateCompressor Compressor { get; set; }
	}

	/// <summary>
	/// An image loaded from a file path or an http address.
	/// </summary>
	public class Image
	{
		private readonly System.Drawing.Bitmap bitmap;

		/// <summary>
		/// Loads the image. An http address that cannot be read throws WebException.
		/// </summary>
		public Image(string path)
		{
			byte[] data;
			if (path.StartsWith("http", System.StringComparison.OrdinalIgnoreCase))
			{
				using (WebClient client = new WebClient())
				{
					data = client.DownloadData(path);
				}
			}
			else
			{
				data = File.ReadAllBytes(path);
			}

			using (MemoryStream stream = new MemoryStream(data))
			using (System.Drawing.Bitmap loaded = new System.Drawing.Bitmap(stream))
			{
				this.bitmap = new System.Drawing.Bitmap(loaded);
			}
			this.Preferences = new ImagePreferences();
		}

		/// <summary>
		/// Width in pixels.
		/// </summary>
		public int Width
		{
			get { return this.bitmap.Width; }
		}

		/// <summary>
		/// Height in pixels.
		/// </summary>
		public int Height
		{
			get { return this.bitmap.Height; }
		}

		public ImagePreferences Preferences { get; private set; }

		public Color GetPixel(int x, int y)
		{
			return new Color(this.bitmap.GetPixel(x, y));
		}

		/// <summary>
		/// The image as PNG data, with the given colour (if any) made transparent.
		/// </summary>
		internal byte[] ToPng(Color transparentColor)
		{
			using (System.Drawing.Bitmap copy = new System.Drawing.Bitmap(this.bitmap))
			using (MemoryStream stream = new MemoryStream())
			{
				if (transparentColor != null)
				{
					copy.MakeTransparent(transparentColor.Value);
				}
				copy.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
				return stream.ToArray();
			}
		}
	}

	/// <summary>
	/// The surface a report drawing paints on, in points.
	/// </summary>
	public interface IGraphics
	{
		/// <summary>
		/// The brush that FillRectangle uses.
		/// </summary>
		Brush Brush { get; set; }

		void FillRectangle(float x, float y, float width, float height);
	}
}
