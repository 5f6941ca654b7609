/*
 * Paints an element's CSS background: the constructor stores an image name from the stylesheet,
 * the background settings and a shared GraphicsCache, and OnDraw paints the area, then lays a
 * texture brush over it. The brush is fetched from the cache by image name at draw time. Its size
 * is scaled, and vertical centering is applied by shifting its Y offset. background-repeat then
 * decides how much of the area the texture covers.
 */
using System;
using System.Drawing;

namespace Infragistics.Documents.Reports
{
	internal class BackgroundTiling : Report.IDrawing
	{
		private GraphicsCache graphicsCache;
		private string image;
		private CssBackground background;

		/// <summary>
		/// Surrounding double quotes are trimmed, so "\"a.png\"" becomes a.png before it is used as
		/// the cache key. A null image stays null.
		/// </summary>
		public BackgroundTiling(string image, CssBackground background, GraphicsCache graphicsCache)
		{
			this.background = background;
			this.image = image;
			this.graphicsCache = graphicsCache;

			if (this.image != null)
			{
				this.image = this.image.Trim(new char[] { '\"' });
			}
		}
		#region IDrawing Members

		/// <summary>
		/// The first fill uses whatever brush the graphics already holds. When the cache returns no
		/// texture brush, only that fill is drawn.
		/// </summary>
		void Documents.Reports.Report.IDrawing.OnDraw(Graphics.IGraphics graphics, float x, float y, float width, float height)
		{
			// draw a rectangle filled with the background color
			graphics.FillRectangle(x, y, width, height);

			// get the texture brush as specified in the css stylesheet
			Documents.Reports.Graphics.TextureBrush brush = graphicsCache.GetTextureBrush(image);

			if (brush != null)
			{
				graphics.Brush = brush;

				// Drawn size of one tile, from the image's pixel size times the brush scale.
				float realWidth = brush.Image.Width * brush.ScaleX;
				float realHeight = brush.Image.Height * brush.ScaleY;

				if (background.Positions.Count > 0 && background.Positions[0] is BackgroundPosition)
				{
					BackgroundPosition pos = (BackgroundPosition)background.Positions[0];

					// Only a Center keyword as the first position has an effect, and it only moves
					// the texture vertically.
					if (pos == BackgroundPosition.Center)
					{
						float halfRealHeight = realHeight / 2.0f;
						float halfHeight = height / 2.0f;

						if (realHeight > height)
						{
							// An image taller than the area is shifted up so its middle meets the
							// area's middle: height 100, realHeight 200 gives 50 - 100 = -50.
							brush.OffsetY = halfHeight - halfRealHeight;
						}
						else
						{
							// A smaller image is shifted back by the remainder so a tile stays
							// centred: height 100, realHeight 30 gives -(50 % 15) = -5.
							brush.OffsetY = (halfHeight % halfRealHeight) * -1.0f;
                        }
                    }
                }

				// No_Repeat covers one tile at the top-left, Repeat_X a band one tile high,
				// Repeat_Y a column one tile wide, and any other value the whole area.
				switch (background.Repeat)
				{
					case BackgroundRepeat.No_Repeat:
						graphics.FillRectangle(x, y, realWidth, realHeight);
						break;
					case BackgroundRepeat.Repeat_X:
						graphics.FillRectangle(x, y, width, realHeight);
						break;
					case BackgroundRepeat.Repeat_Y:
						graphics.FillRectangle(x, y, realWidth, height);
						break;
					default:
						graphics.FillRectangle(x, y, width, height);
						break;
				}
			}
		}

		public string Image
		{
			get
			{
				return this.image;
			}
		}
		#endregion IDrawing Members
    }
}
