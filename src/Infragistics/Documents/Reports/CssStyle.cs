/*
 * Holds one element's parsed CSS and turns it into report layout. It can be filled from a CSS
 * string through LoadCss, which hands the attributes back via SetProperty or
 * AppendUnhandledAttribute, or by merging with another style. The Apply methods copy background,
 * font, size, alignment, borders, padding and margins onto a ReportElement, building brushes,
 * fonts and borders through the assigned GraphicsCache. ToString rebuilds CSS text, caching the
 * scalar properties in cssString until one of their setters clears it.
 */
using System;
using System.Collections;
using System.Text;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing.Text;

namespace Infragistics.Documents.Reports
{
	internal class CssStyle
	{
		private CssBackground bg;
		private CssMarginPadding margin;
		private CssMarginPadding padding;
		private CssBorder border;
		/// <summary>
		/// CSS text kept verbatim for attributes the style has no property for; it is appended to
		/// the output of ToString.
		/// </summary>
		private StringBuilder unhandledAttributes;
		private CssFont font;
		private CssCursor cursor;
		private System.Drawing.Color color;
		private Unit letterSpacing;
		private TextAlign textAlign;
		private TextDecoration textDecoration;
		private VerticalAlign verticalAlign;
		private bool cursorImportant;
		private bool colorImportant;
		private bool letterSpacingImportant;
		private bool textAlignImportant;
		private bool textDecorationImportant;
		private bool verticalAlignImportant;

		private Unit height;
		private Unit width;

		private GraphicsCache graphicsCache;
		/// <summary>
		/// CSS text for the scalar properties only. It is null whenever it must be rebuilt; the
		/// composite parts are never cached here.
		/// </summary>
		private string cssString;

		/// <summary>
		/// GraphicsCache stays null until assigned, and the Apply methods that call into it need it
		/// set first. Cursor, color, alignments and sizes start at their type defaults.
		/// </summary>
		public CssStyle()
		{
			this.bg = new CssBackground();
			this.margin = new CssMarginPadding("margin");
			this.padding = new CssMarginPadding("padding");
			this.border = new CssBorder();
			this.font = new CssFont();
            this.unhandledAttributes = new StringBuilder();
		}

		public CssBackground Background				
		{
			get
			{
				return this.bg;
			}
			set
			{
				this.bg = value;
			}
		}

		public CssMarginPadding Margin
		{
			get
			{
				return this.margin;
			}
			set
			{
				this.margin = value;
			}
		}

		public CssMarginPadding Padding
		{
			get
			{
				return this.padding;
			}
			set
			{
				this.padding = value;
			}
		}

		public CssBorder Border
		{
			get
			{
				return this.border;
			}
			set
			{
				this.border = value;
			}
		}

		public CssFont Font
		{
			get
			{
				return this.font;
			}
			set
			{
				this.font = value;
			}
		}

		public CssCursor Cursor
		{
			get
			{
				return this.cursor;
			}
			set
			{
				cursor = value;
				// Each scalar setter clears the cached CSS so the next ToString picks up the
				// change. The composite properties above (Background, Margin, Padding, Border,
				// Font) do not clear it, because ToString always rebuilds them.
				ResetCachedCss();
			}
		}

		public System.Drawing.Color Color
		{
			get
			{
				return this.color;
			}
			set
			{
				this.color = value;
				ResetCachedCss();
			}
		}

		public Unit LetterSpacing
		{
			get
			{
				return this.letterSpacing;
			}
			set
			{
				this.letterSpacing = value;
				ResetCachedCss();
			}
		}

		public TextAlign TextAlign
		{
			get
			{
				return this.textAlign;
			}
			set
			{
				this.textAlign = value;
				ResetCachedCss();
			}
		}

		public TextDecoration TextDecoration
		{
			get
			{
				return this.textDecoration;
			}
			set
			{
				this.textDecoration = value;
				ResetCachedCss();
			}
		}

		public VerticalAlign VerticalAlign
		{
			get
			{
				return this.verticalAlign;
			}
			set
			{
				this.verticalAlign = value;
				ResetCachedCss();
			}
		}

		/// <summary>
		/// These flags record whether the matching value carried !important. They are private and
		/// also clear the CSS cache.
		/// </summary>
		private bool CursorImportant
		{
			get
			{
				return this.cursorImportant;
			}
			set
			{
				this.cursorImportant = value;
				ResetCachedCss();
			}
		}

		private bool ColorImportant
		{
			get
			{
				return this.colorImportant;
			}
			set
			{
				this.colorImportant = value;
				ResetCachedCss();
			}
		}
		
		private bool LetterSpacingImportant
		{
			get
			{
				return this.letterSpacingImportant;
			}
			set
			{
				this.letterSpacingImportant = value;
				ResetCachedCss();
			}
		}

		private bool TextAlignImportant
		{
			get
			{
				return this.textAlignImportant;
			}
			set
			{
				this.textAlignImportant = value;
				ResetCachedCss();
			}
		}

		private bool TextDecorationImportant
		{
			get
			{
				return this.textDecorationImportant;
			}
			set
			{
				this.textDecorationImportant = value;
				ResetCachedCss();
			}
		}

		private bool VerticalAlignImportant
		{
			get
			{
				return this.verticalAlignImportant;
			}
			set
			{
				this.verticalAlignImportant = value;
				ResetCachedCss();
			}
		}

		public Unit Height
		{
			get
			{
				return this.height;
			}
			set
			{
				this.height = value;
				ResetCachedCss();
			}
		}

		public Unit Width
		{
			get
			{
				return this.width;
			}
			set
			{
				this.width = value;
				ResetCachedCss();
			}
		}

		public GraphicsCache GraphicsCache
		{
			get
			{
				return this.graphicsCache;
			}
			set
			{
				this.graphicsCache = value;
			}
		}

		/// <summary>
		/// An image takes precedence: a solid brush of the background color goes under a
		/// BackgroundTiling for the image. With neither an image nor a color, the element's
		/// background is left untouched.
		/// </summary>
		public void ApplyBackground(Infragistics.Web.UI.GridControls.ReportElement element)
		{
			if (this.Background.HasBackgroundImage)
			{
				element.Background = new Documents.Reports.Report.Background(this.GraphicsCache.GetSolidBrush(this.Background.Color),
					new BackgroundTiling(this.Background.Image, this.Background, this.GraphicsCache));
			}
			else if (this.Background.HasBackgroundColor)
			{
				element.Background = this.GraphicsCache.GetSolidBackground(this.Background.Color);
			}
		}

		/// <summary>
		/// A custom font on the element wins over the CSS font. It is copied only when its size is
		/// positive, and the text brush is set only then and only for a non-empty Color. A custom
		/// font of size 0 leaves the element unchanged.
		/// </summary>
		public void ApplyFont(Infragistics.Web.UI.GridControls.ReportElement element)
		{
			if (element.CustomFont != null)
			{
				if (element.CustomFont.Size > 0)
				{
					element.Style.Font = new Documents.Reports.Graphics.Font(element.CustomFont);
                    System.Drawing.Color fontColor = this.Color;
                    if (!fontColor.IsEmpty)
					{
						element.Style.Brush = this.GraphicsCache.GetSolidBrush(this.Color);
					}
				}
			}
			else if (this.Font.HasFont)
			{
				// The cached font carries TextDecoration. The brush below is set even when no
				// usable size was resolved.
				if (this.Font.SizeResolved > 0)
					element.Style.Font = this.GraphicsCache.GetFont(this.Font, this.TextDecoration);
				if (!this.Color.IsEmpty) element.Style.Brush = this.GraphicsCache.GetSolidBrush(this.Color);
			}
		}

		/// <summary>
		/// A percentage becomes a relative height taken from the raw number. Any other unit's
		/// number is converted from pixels to points. An empty Height leaves the element alone.
		/// </summary>
		public void ApplyHeight(Infragistics.Web.UI.GridControls.ReportElement element)
		{
			if (!this.Height.IsEmpty)
			{
				if (this.Height.Type == UnitType.Percentage)
				{
                    element.Height = new Documents.Reports.Report.RelativeHeight((float)this.Height.Value);
				}
				else
				{
					element.Height = new Documents.Reports.Report.FixedHeight(Utils.Converter.PixelsToPoints((float)this.Height.Value));
				}
			}
		}

		/// <summary>
		/// Same as the other overload, except that autosize applies the fixed height only when the
		/// measured text fits. When it doesn't, or the text is empty, no height is set and the
		/// caption can grow.
		/// </summary>
		public void ApplyHeight(Infragistics.Web.UI.GridControls.ReportCaption element, bool autosize)
		{
			if (!Height.IsEmpty)
			{
				float height = Utils.Converter.PixelsToPoints((float)Height.Value);

				if (Height.Type == UnitType.Percentage)
				{
					element.Height = new Documents.Reports.Report.RelativeHeight((float)Height.Value);
				}
				else
				{
					// if the text exceeds the height specified, we automatically increase the height
					if (autosize)
					{
						if (!string.IsNullOrEmpty(element.Text))
						{
							// The width that we're measuring should take the borders and paddings into account
							// However measuring both at the same time seems to cause a conflicting result where text 
							// is measured to have a greater height than it actually ends up having, in this case
							// we should just calculate with 0 borders and padding, although this may not always be correct, should work
							// for 'typical' measurements (didn't have the chance to test this extensively though).
							float measure = this.GraphicsCache.MeasureHeight(element.Text, element.Style.Font, (int)element.CssStyle.Width.Value);

							// Height 20 with text measuring 15 gets the fixed height; text
							// measuring 25 keeps no fixed height.
							if (measure < Height.Value)
							{
								element.Height = new Documents.Reports.Report.FixedHeight(height);
							}
						}
					}
					else
					{
						element.Height = new Documents.Reports.Report.FixedHeight(height);
					}
				}
			}
		}

		public void ApplyWidth(Infragistics.Web.UI.GridControls.ReportElement element)
		{
			if (!this.Width.IsEmpty)
			{
				if (this.Width.Type == UnitType.Percentage)
				{
                    element.Width = new Documents.Reports.Report.RelativeWidth((float)this.Width.Value);
				}
				else
				{
					element.Width = new Documents.Reports.Report.FixedWidth(Utils.Converter.PixelsToPoints((float)this.Width.Value));
				}
			}
		}

		/// <summary>
		/// Vertical alignment defaults to Middle: Bottom, Text_Bottom and Sub map to Bottom, Top
		/// and Text_Top map to Top. Horizontal defaults to Left, with Center, Right and Justify
		/// passed through.
		/// </summary>
		public void ApplyAlignment(Infragistics.Web.UI.GridControls.ReportElement element)
		{
			Documents.Reports.Report.Alignment ver = Documents.Reports.Report.Alignment.Middle;

			if (this.VerticalAlign == VerticalAlign.Bottom 
				|| this.VerticalAlign == VerticalAlign.Text_Bottom 
				|| this.VerticalAlign == VerticalAlign.Sub)
			{
				ver = Documents.Reports.Report.Alignment.Bottom;
			}
			else if (this.VerticalAlign == VerticalAlign.Top || this.VerticalAlign == VerticalAlign.Text_Top)
			{
				ver = Documents.Reports.Report.Alignment.Top;
			}

			Documents.Reports.Report.Alignment hor = Documents.Reports.Report.Alignment.Left;

			if (this.TextAlign == TextAlign.Center)
			{
				hor = Documents.Reports.Report.Alignment.Center;
			}

			if (this.TextAlign == TextAlign.Right)
			{
				hor = Documents.Reports.Report.Alignment.Right;
			}

			if (this.TextAlign == TextAlign.Justify)
			{
				hor = Documents.Reports.Report.Alignment.Justify;
			}

			// Only cells and captions take an alignment, cells as content alignment and captions
			// as text alignment. Any other element is left unchanged.
			if (element as Infragistics.Web.UI.GridControls.ReportCell != null)
				(element as Infragistics.Web.UI.GridControls.ReportCell).Alignment = new Documents.Reports.Report.ContentAlignment(hor, ver);

			if (element as Web.UI.GridControls.ReportCaption != null)
				(element as Web.UI.GridControls.ReportCaption).Alignment = new Documents.Reports.Report.TextAlignment(hor, ver);
		}

		/// <summary>
		/// Each side is set on its own and only when it has a border. The width is converted from
		/// pixels to points, and the color and style come from that side.
		/// </summary>
		public void ApplyBorders(Infragistics.Web.UI.GridControls.ReportElement element)
		{
			if (this.Border.Top.HasBorder) element.Borders.Top = this.GraphicsCache.GetSolidBorder(this.Border.Top.Color, Utils.Converter.PixelsToPoints((float)this.Border.Top.Width.Value), this.Border.Top.Style);
			if (this.Border.Bottom.HasBorder) element.Borders.Bottom = this.GraphicsCache.GetSolidBorder(this.Border.Bottom.Color, Utils.Converter.PixelsToPoints((float)this.Border.Bottom.Width.Value), this.Border.Bottom.Style);
			if (this.Border.Left.HasBorder) element.Borders.Left = this.GraphicsCache.GetSolidBorder(this.Border.Left.Color, Utils.Converter.PixelsToPoints((float)this.Border.Left.Width.Value), this.Border.Left.Style);
			if (this.Border.Right.HasBorder) element.Borders.Right = this.GraphicsCache.GetSolidBorder(this.Border.Right.Color, Utils.Converter.PixelsToPoints((float)this.Border.Right.Width.Value), this.Border.Right.Style);
		}

		public void ApplyPadding(Infragistics.Web.UI.GridControls.ReportElement element)
		{
			// Paddings are skipped entirely unless the padding object reports changes; then each
			// non-empty side is converted from pixels to points.
			if (this.padding.IsDirty())
			{
				if (!this.Padding.Top.IsEmpty)
				{
                    element.Paddings.Top = Utils.Converter.PixelsToPoints((float)this.Padding.Top.Value);
                }

				if (!this.Padding.Bottom.IsEmpty)
				{
                    element.Paddings.Bottom = Utils.Converter.PixelsToPoints((float)this.Padding.Bottom.Value);
                }

				if (!this.Padding.Right.IsEmpty)
				{
                    element.Paddings.Right = Utils.Converter.PixelsToPoints((float)this.Padding.Right.Value);
                }

				if (!this.padding.Left.IsEmpty)
				{
                    element.Paddings.Left = Utils.Converter.PixelsToPoints((float)this.Padding.Left.Value);
                }
			}
		}

		/// <summary>
		/// Unlike padding, margins have no dirty check: every non-empty side is applied.
		/// </summary>
		public void ApplyMargins(Infragistics.Web.UI.GridControls.ReportElement element)
		{
			CssMarginPadding margin = this.Margin;

			if (!margin.Top.IsEmpty)
			{
                element.Margins.Top = Utils.Converter.PixelsToPoints((float)margin.Top.Value);
            }

			if (!margin.Bottom.IsEmpty)
			{
                element.Margins.Bottom = Utils.Converter.PixelsToPoints((float)margin.Bottom.Value);
            }

			if (!margin.Right.IsEmpty)
			{
                element.Margins.Right = Utils.Converter.PixelsToPoints((float)margin.Right.Value);
            }

			if (!margin.Left.IsEmpty)
			{
                element.Margins.Left = Utils.Converter.PixelsToPoints((float)margin.Left.Value);
            }
		}

		/// <summary>
		/// Tokenises the text, groups the tokens into attributes, and lets the analyzer assign each
		/// one to this style.
		/// </summary>
		public void LoadCss(string css)
		{
			ArrayList objects = CssAnalyzer.Analyze(css);
			ArrayList attributes = CssAnalyzer.ParseCssAttributes(ref objects);
            CssAnalyzer.LoadAttributes(this, attributes);
		}

		/// <summary>
		/// The property's current value decides how the text is converted: enum, Unit or Color. Any
		/// other type is not assigned.
		/// </summary>
		public void SetProperty(System.ComponentModel.PropertyDescriptor pd, Documents.Reports.CssAttribute attribute)
		{
			string val = attribute.Value;
			object convertFrom = pd.GetValue(this);

			if (convertFrom is System.Enum)
			{
                // Hack: Trim if string is space separated. Only applicable for V(ertical)align.
                val = val.Replace("-", "_").Replace(" ", "");
				// "text-top" becomes "text_top", which matches Text_Top ignoring case. An unknown
				// keyword is swallowed and the old value stays.
				try {
					pd.SetValue(this, Enum.Parse(pd.PropertyType, val, true));
				}
				catch {}
			}
			else if (convertFrom is Unit)
			{
                // Unit.Parse has no catch here, so an unparsable length reaches the caller.
                pd.SetValue(this, Unit.Parse(val));
            }
			else if (convertFrom is System.Drawing.Color)
			{
				// HTML notation such as #ff0000 is tried first; on an exception the text is taken
				// as a known color name.
				try
				{
					pd.SetValue(this, System.Drawing.ColorTranslator.FromHtml(val));
				}
				catch
				{
					pd.SetValue(this, System.Drawing.Color.FromName(val));
				}
			}
		
			PropertyDescriptor importantPD = TypeDescriptor.GetProperties(this)[attribute.Value.Replace("-", "") + "Important"];

			if (importantPD != null)
			{
				importantPD.SetValue(this, attribute.Important);
			}
		}

		/// <summary>
		/// Keyword "foo", value "bar", marked important, appends "\tfoo:bar !important;\r\n".
		/// </summary>
		public void AppendUnhandledAttribute(Documents.Reports.CssAttribute attribute)
		{
            unhandledAttributes.Append("\t" + attribute.Keyword + ":" + attribute.Value);
            if (attribute.Important)
            {
                unhandledAttributes.Append(" !important");
            }
            unhandledAttributes.Append(";\r\n");
		}

        private void ResetCachedCss()
        {
            this.cssString = null;
        }

        /// <summary>
        /// Same text as ToString with the tab indents removed.
        /// </summary>
        public string GetCssString()
        {
            return this.ToString().Replace("\t", "");
        }

        /// <summary>
        /// On a cache miss the scalar properties are written and their text is stored in cssString
        /// before the composite parts are added. Background, font, border, margin, padding and
        /// unhandled text are appended on every call.
        /// </summary>
        public override string ToString()
		{
			StyleBuilder styleBuilder = new StyleBuilder();
            if (this.cssString != null)
            {
                styleBuilder.AddStyle(this.cssString);
            }
            else
            {
                styleBuilder.AddStyle("cursor", Cursor);
                styleBuilder.AddStyle("color", Color);
                styleBuilder.AddStyle("letter-spacing", LetterSpacing);
                styleBuilder.AddStyle("text-align", TextAlign);
                styleBuilder.AddStyle("text-decoration", TextDecoration);
                styleBuilder.AddStyle("vertical-align", VerticalAlign);

                styleBuilder.AddStyle("height", Height);
                styleBuilder.AddStyle("width", Width);

                this.cssString = styleBuilder.ToString();
            }

            styleBuilder.AddStyle(this.Background.ToString());
			styleBuilder.AddStyle(this.Font.ToString());

			if (border != null) styleBuilder.AddStyle(this.Border.ToString());
			if (margin != null) styleBuilder.AddStyle(this.Margin.ToString());
			if (padding != null) styleBuilder.AddStyle(this.Padding.ToString());

			styleBuilder.AddStyle(this.unhandledAttributes.ToString());

			return styleBuilder.ToString();
		}

		public void MergeWith(CssStyle style)
		{
			MergeWith(style, true);
        }

		/// <summary>
		/// Values set in the given style overwrite this one's; NotSet or empty values keep the
		/// current ones. Background and font are always merged, and the one-argument overload
		/// inherits box attributes.
		/// </summary>
		public void MergeWith(CssStyle style, bool inheritBoxAttributes)
		{
			if (style.Cursor != CssCursor.NotSet)
			{
				Cursor = style.Cursor;
			}

			if (style.TextAlign != TextAlign.NotSet)
			{
				this.TextAlign = style.TextAlign;
			}

			if (style.VerticalAlign != VerticalAlign.NotSet)
			{
				this.VerticalAlign = style.VerticalAlign;
			}

			// NotSet counts as "unset", so merging can never clear a decoration that is already
			// present.
			if (style.TextDecoration != TextDecoration.NotSet)
			{
				this.TextDecoration = style.TextDecoration;
			}

			if (!style.Color.IsEmpty)
			{
				Color = style.Color;
			}

			if (!style.LetterSpacing.IsEmpty)
			{
				LetterSpacing = style.LetterSpacing;
			}

			Background.MergeWith(style.Background);
			Font.MergeWith(style.Font);

			// Height, width, margin, padding and border come across only when asked for.
			if (inheritBoxAttributes)
			{
				if (!style.Height.IsEmpty)
				{
					this.Height = style.Height;
				}

				if (!style.Width.IsEmpty)
				{
					this.Width = style.Width;
				}

				this.Margin.MergeWith(style.Margin);
				this.Padding.MergeWith(style.Padding);
				this.Border.MergeWith(style.Border);
			}
        }
    }
}
