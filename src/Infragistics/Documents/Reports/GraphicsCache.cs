/*
 * Builds report graphics objects (fonts, pens, borders, brushes, backgrounds, images and colours)
 * from CSS-derived inputs and keeps each in its own dictionary, so a repeated request returns the
 * stored instance. Composite objects reuse cached parts: a border wraps a cached pen, a pen and a
 * solid brush wrap a cached colour, and an image background wraps a cached texture brush built
 * from a cached image. Image paths go through ResolvePath, which tries the current ASP.NET page
 * and then the owning stylesheet's linked folders. A lazily created GDI+ Graphics and cached
 * System.Drawing fonts serve text measurement and are released in Dispose.
 */
using System;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.Drawing.Text;
using System.Net;
using System.Text;
using System.Globalization;
using System.Web;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Utils;
using Color = System.Drawing.Color;
using FontStyle = System.Drawing.FontStyle;
using Font = Infragistics.Documents.Reports.Graphics.Font;
using Image = Infragistics.Documents.Reports.Graphics.Image;
using Pen = Infragistics.Documents.Reports.Graphics.Pen;
using TextureBrush = Infragistics.Documents.Reports.Graphics.TextureBrush;

namespace Infragistics.Documents.Reports
{
	internal class GraphicsCache : IDisposable
	{
        private StyleSheet stylesheet;
        /// <summary>
        /// Keyed by the combined hash computed in GetFont from the CssFont and the text decoration.
        /// </summary>
        private Dictionary<int, Font> fonts = new Dictionary<int, Font>();
        /// <summary>
        /// Pens and borders use the same numeric key formula, built from border style, width and
        /// colour hash.
        /// </summary>
        private Dictionary<Double, Border> solidBorders = new Dictionary<Double, Border>();
		private Dictionary<Double, Pen> solidPens = new Dictionary<Double, Pen>();
		/// <summary>
		/// The image-related caches are keyed by the path string exactly as the caller passed it,
		/// before any resolution.
		/// </summary>
		private Dictionary<String, Background> imageBackground = new Dictionary<String, Background>();
		private Dictionary<String, TextureBrush> textureBrushes = new Dictionary<String, TextureBrush>();
		private Dictionary<String, Image> images = new Dictionary<String, Image>();
		/// <summary>
		/// GetColor keys its own cache by the colour after any rgb() or HTML-name conversion, while
		/// the brush and background caches use the colour as passed in.
		/// </summary>
		private Dictionary<Color, Background> solidBackgrounds = new Dictionary<Color, Background>();
		private Dictionary<Color, SolidColorBrush> solidBrushes = new Dictionary<Color, SolidColorBrush>();
		private Dictionary<Color, Infragistics.Documents.Reports.Graphics.Color> colors = new Dictionary<Color, Infragistics.Documents.Reports.Graphics.Color>();

        /// <summary>
        /// System.Drawing fonts used only by MeasureHeight; they hold GDI resources and are
        /// disposed in Dispose.
        /// </summary>
        private Dictionary<int, System.Drawing.Font> systemFonts = new Dictionary<int, System.Drawing.Font>();
	
		/// <summary>
		/// With the default, only fonts loaded from FontDirectory files are embedded; None and All
		/// change this as GetFont shows.
		/// </summary>
		private Infragistics.Web.UI.GridControls.EmbedFonts embedFonts = Infragistics.Web.UI.GridControls.EmbedFonts.ResourceFontsOnly;
		/// <summary>
		/// Built once from every .ttf file in FontDirectory on the first GetFontFilename call and
		/// reused afterwards, so later family checks use the files present at that first call.
		/// </summary>
		private PrivateFontCollection fontCollection;
		private string fontDirectory;
		/// <summary>
		/// Created on the first MeasureHeight call over a 1x1 bitmap and used only for measuring.
		/// </summary>
		private System.Drawing.Graphics graphics;

		public GraphicsCache(StyleSheet stylesheet)
		{
			this.stylesheet = stylesheet;
		}

        /// <summary>
        /// Font files are tried only when FontDirectory is set; if no file there provides the
        /// family, a font is created by name alone. A file-backed font is embedded unless
        /// FontsEmbedded is None, and a name-only font only when it is All. Only Underline and
        /// Line_Through change the font, but every decoration value gets its own cache entry.
        /// </summary>
        public Font GetFont(CssFont cssFont, TextDecoration textDecoration)
        {
            // The cache key combines the CssFont hash with the text decoration, so the same font
            // with a different decoration is cached separately.
            int key = unchecked(cssFont.GetHashCode() * 31 + textDecoration.GetHashCode());

            if(this.fonts.ContainsKey(key))
				return this.fonts[key];

            Font font = null;
            string filename;
            if (!string.IsNullOrEmpty(this.FontDirectory))
            {
                filename = GetFontFilename(cssFont.FamilyName);
                if (filename != null)
                {
                    font = new Font(cssFont.FamilyName, cssFont.SizeResolved, filename);
                    font.Preferences.Embed = this.FontsEmbedded != Infragistics.Web.UI.GridControls.EmbedFonts.None;
                }
            }

            if (font == null)
            {
                font = new Font(cssFont.FamilyName, cssFont.SizeResolved);
                font.Preferences.Embed = this.FontsEmbedded == Infragistics.Web.UI.GridControls.EmbedFonts.All;
            }

            font.Bold = cssFont.IsBold;
            font.Italic = cssFont.IsItalic;

            switch (textDecoration)
            {
                case TextDecoration.Underline:
                    font.Underline = true;
                    break;
                case TextDecoration.Line_Through:
                    font.Strikeout = true;
                    break;
            }

            this.fonts.Add(key, font);
            return font;
        }

		/// <summary>
		/// Returns the full path of the first .ttf file whose own family name equals fontName
		/// exactly (ordinal, case-sensitive), or null when none matches.
		/// </summary>
		private string GetFontFilename(string fontName)
		{
			// The directory is listed again on each call, while the combined collection is built
			// only on the first.
			DirectoryInfo dir = new DirectoryInfo(this.FontDirectory);
			FileInfo[] files = dir.GetFiles("*.ttf");
			
			//create the PrivateFontCollection object if we haven't already done so
			if(this.fontCollection == null)
			{
				this.fontCollection = new PrivateFontCollection();

				foreach(FileInfo thisFile in files)
                {
					this.fontCollection.AddFontFile(thisFile.FullName);
                }
			}

			for(int i = 0; i < this.fontCollection.Families.Length; i++)
			{
				// The family is present in the directory; the file that provides it is found by
				// loading each file on its own, since one family may span several files.
				if(this.fontCollection.Families[i].Name == fontName)
				{
					foreach(FileInfo thisFile in files)
					{
						// Each file is loaded into its own disposable collection, so a matching
						// family identifies that single file.
						using(PrivateFontCollection fileCollection = new PrivateFontCollection())
						{
							fileCollection.AddFontFile(thisFile.FullName);
							foreach(System.Drawing.FontFamily family in fileCollection.Families)
							{
								if(family.Name == fontName)
									return thisFile.FullName;
							}
						}
					}
				}
			}
			
			return null;
		}

		/// <summary>
		/// Uses the same key formula as GetSolidPen. For example, a style value of 2, width 1.5 and
		/// colour hash 3 give 2 + 15000 + 30000000 = 30015002.
		/// </summary>
		public Border GetSolidBorder(Color color, float width, BorderStyle borderStyle)
		{
			double key = (int)borderStyle + width*10000 + color.GetHashCode()*10000000.0;

			if(this.solidBorders.ContainsKey(key))
				return this.solidBorders[key];

			Border testBorder = new Border(this.GetSolidPen(color, width, borderStyle));

			this.solidBorders.Add(key, testBorder);

			return testBorder;
		}

		/// <summary>
		/// Only Dashed and Dotted map to non-solid dash patterns; every other border style is drawn
		/// as a solid line.
		/// </summary>
		private static DashStyle GetDashStyle(BorderStyle borderStyle)
		{
			switch (borderStyle) 
			{
				case BorderStyle.Dashed:
					return DashStyle.Dash;

				case BorderStyle.Dotted:
					return DashStyle.Dot;

				default:
					return DashStyle.Solid;
			}
		}

		public Pen GetSolidPen(Color color, float width, BorderStyle borderStyle) 
		{
			double key = (int)borderStyle + width*10000 + color.GetHashCode()*10000000.0;

			if(this.solidPens.ContainsKey(key))
				return this.solidPens[key];

			// The pen is drawn at twice the requested width; for example, width 1 gives a pen of
			// width 2.
			Pen testPen = new Pen(this.GetColor(color), width * 2, GetDashStyle(borderStyle));

			this.solidPens.Add(key, testPen);

			return testPen;
		}

		/// <summary>
		/// Wraps the cached texture brush for the path. When the image cannot be resolved or
		/// loaded, the null brush is still wrapped and that background is cached.
		/// </summary>
		public Background GetImageBackground(string imagePath, BackgroundRepeat repeat)
		{
			if(this.imageBackground.ContainsKey(imagePath))
				return this.imageBackground[imagePath];

			Background testBackground = new Background(this.GetTextureBrush(imagePath));

			this.imageBackground.Add(imagePath, testBackground);

			return testBackground;
		}

		/// <summary>
		/// When the image cannot be loaded, this returns null without caching anything, so a later
		/// call tries the load again.
		/// </summary>
		public TextureBrush GetTextureBrush(string imagePath)
		{
			if(this.textureBrushes.ContainsKey(imagePath))
				return this.textureBrushes[imagePath];

			Image image = this.GetImage(imagePath);
			if (image != null)
			{
				TextureBrush testTextureBrush = new TextureBrush(image);
				// Scales the texture by PixelsToPoints(1) on both axes, so each image pixel covers
				// the converted size of one pixel.
				testTextureBrush.ScaleX = (float)Converter.PixelsToPoints(1);
				testTextureBrush.ScaleY = (float)Converter.PixelsToPoints(1);

				this.textureBrushes.Add(imagePath, testTextureBrush);
				return testTextureBrush;
			}

			return null;
		}

		/// <summary>
		/// Loads the image from the resolved path and caches it under the unresolved path. A null
		/// or empty resolved path, or a WebException while loading, returns null without caching.
		/// Any other exception from the Image constructor propagates to the caller.
		/// </summary>
		public Image GetImage(string imagePath)
		{
			if (this.images.ContainsKey(imagePath))
				return this.images[imagePath];

			string imagePath2 = this.ResolvePath(imagePath);
			
			if (!string.IsNullOrEmpty(imagePath2))
			{
				Image image;
				try
				{
					image = new Image(imagePath2);
				}
				catch (WebException)
				{
					return null;
				}

				// Always embed the image
				image.Preferences.Embed = true;

				this.images.Add(imagePath, image);

				return image;
			}

			return null;
		}

		public Background GetSolidBackground(Color color)
		{
			if(this.solidBackgrounds.ContainsKey(color))
				return this.solidBackgrounds[color];

			Background testBackground = new Background(this.GetSolidBrush(color));

			this.solidBackgrounds.Add(color, testBackground);

			return testBackground;
		}

		public SolidColorBrush GetSolidBrush(Color color)
		{
			if(this.solidBrushes.ContainsKey(color))
				return this.solidBrushes[color];

			SolidColorBrush testSolidColorBrush = new SolidColorBrush(this.GetColor(color));

			this.solidBrushes.Add(color, testSolidColorBrush);

			return testSolidColorBrush;
		}

		/// <summary>
		/// Custom named colours carry CSS text in their name. An rgb(...) name is split on commas
		/// and parsed into components; for example, 'rgb(10, 20, 30)' becomes '10, 20, 30' and then
		/// FromArgb(10, 20, 30), because int.Parse accepts surrounding spaces. Fewer than three
		/// parts gives Color.Empty. Any other name goes through ColorTranslator.FromHtml, and a
		/// name it rejects also gives Color.Empty.
		/// </summary>
		public Infragistics.Documents.Reports.Graphics.Color GetColor(Color color)
		{
			// Known colours and unnamed ARGB colours skip conversion and are looked up as given.
			if (!color.IsKnownColor && color.IsNamedColor)
			{
				if (color.Name.ToLower().Contains("rgb("))
				{
					string colorString = color.Name.Substring(color.Name.IndexOf('(') + 1);
					string[] rgb = colorString.Substring(0, colorString.IndexOf(')')).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
					if (rgb.Length >= 3)
					{
						color = Color.FromArgb(int.Parse(rgb[0]), int.Parse(rgb[1]), int.Parse(rgb[2]));
					}
					else
					{
						color = Color.Empty;
					}
				}
				else
				{
					try
					{
						color = ColorTranslator.FromHtml(color.Name.ToLower(CultureInfo.InvariantCulture).Trim());
					}
					catch (Exception)
                    {
						color = Color.Empty;
                    }
                }
            }
            
            // The cache is checked only after conversion, so different names that convert to equal
            // Color values share one entry.
            if (colors.ContainsKey(color))
				return colors[color];

			Infragistics.Documents.Reports.Graphics.Color result = new Infragistics.Documents.Reports.Graphics.Color(color);

			colors.Add(color, result);

			return result;
		}

		public string FontDirectory
		{
			get
			{
				return this.fontDirectory;
			}
			set
			{
				this.fontDirectory = value;
			}
		}

		public Infragistics.Web.UI.GridControls.EmbedFonts FontsEmbedded
		{
			get
			{
				return this.embedFonts;
			}
			set
			{
				this.embedFonts = value;
			}
		}

        /// <summary>
        /// Folders searched by ResolvePath, read from the stylesheet's linked classes on every
        /// access.
        /// </summary>
        public List<string> StylesheetPath
		{
			get
			{
				return stylesheet.LinkedClasses.StylesheetPath;
			}
		}

		/// <summary>
		/// Measures the height of text wrapped to the given width, using a GDI+ copy of the report
		/// font that keeps only its name, size, bold and italic settings.
		/// </summary>
		public float MeasureHeight(string text, Font font, int width)
		{
			if (this.graphics == null)
				this.graphics = System.Drawing.Graphics.FromImage(new Bitmap(1, 1));

			System.Drawing.Font systemFont = this.GetSystemFont(font);

			float height = this.graphics.MeasureString(text, systemFont, width).Height;

			return height;
		}

		private System.Drawing.Font GetSystemFont(Font font)
		{
			// Keyed by the report font's hash code; underline and strikeout are not carried into
			// the system font.
			int hashCode = font.GetHashCode();
			if (this.systemFonts.ContainsKey(hashCode))
			{
				return this.systemFonts[hashCode];
			}

			System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;

			if (font.Bold)
				style |= System.Drawing.FontStyle.Bold;

			if (font.Italic)
				style |= System.Drawing.FontStyle.Italic;

			System.Drawing.Font systemFont = new System.Drawing.Font(font.Name, font.Size, style);
			this.systemFonts.Add(hashCode, systemFont);

			return systemFont;
		}

		#region Private Methods

		/// <summary>
		/// Joins the arguments' hash codes with an underscore and writes nothing for a null
		/// argument; for example, hashes 5 and null give '5_'.
		/// </summary>
		private static string CreateKey(object first, object second)
		{
			StringBuilder temp = new StringBuilder();
			if (first != null)
				temp.Append(first.GetHashCode());
			temp.Append("_");
			if (second != null)
				temp.Append(second.GetHashCode());
			return temp.ToString();
		}

        private static string CreateKey(object first, object second, object third)
        {
            StringBuilder temp = new StringBuilder();
            temp.Append(CreateKey(first, second));
            temp.Append("_");
			if (third != null)
				temp.Append(third.GetHashCode());
			return temp.ToString();
        }

		/// <summary>
		/// Resolves the full path of a file referenced by the stylesheet.
		/// </summary>
		/// <param name="filename"></param>
		/// <returns></returns>
		private string ResolvePath(string filename)
		{
			// The current request's Page is tried first, if the handler is a Page and the mapped
			// file exists. The stylesheet folders are then walked in order, and the first folder
			// starting with 'http' ends the search. A local folder is joined with a backslash and
			// returned only when the file exists. If nothing matches, the result is null.
			System.Web.UI.Page page = HttpContext.Current != null ? HttpContext.Current.CurrentHandler as System.Web.UI.Page : null;
			if (page != null)
			{
				string result = null;
				try
				{
					// MapPath throws HttpException for paths it cannot map. The result then stays
					// null, File.Exists(null) returns false, and the search moves on to the
					// stylesheet folders.
					result = page.MapPath(filename);
				}
				catch (HttpException)
				{
				}

				if (File.Exists(result))
				{
					return new FileInfo(result).FullName;
				}
			}

			foreach (string stylesheetFolder in this.StylesheetPath)
			{
				if (stylesheetFolder.StartsWith("http"))
				{
					if (filename.StartsWith(stylesheetFolder))
					{
						return filename;
					}

					// The URL is built without checking that it exists; for example, folder F and
					// file a.png give F/a.png.
					return stylesheetFolder + "/" + filename;
				}

				string result = (stylesheetFolder + "\\" + filename);

				if (File.Exists(result))
				{
					return new FileInfo(result).FullName;
				}
			}

			return null;
		}
		#endregion //Private Methods

		/// <summary>
		/// Releases only the cached System.Drawing fonts and the measuring Graphics; the report
		/// objects in the other caches are not touched.
		/// </summary>
		void IDisposable.Dispose()
		{
            if (this.systemFonts != null)
            {
                foreach (KeyValuePair<int, System.Drawing.Font> kvp in this.systemFonts)
                {
                    if (kvp.Value != null)
                        kvp.Value.Dispose();
                }
            }

            if (this.graphics != null)
                this.graphics.Dispose();

            this.graphics = null;
        }
    }
}
