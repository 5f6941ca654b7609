/*
 * Draws a captcha bitmap from a CaptchaImageSettings object. The background is filled first, then
 * each character of the text gets an equal-width slot, where it may be warped and rotated. Ellipse
 * and curve noise go on top. The Image getter caches the bitmap and draws it again only when the
 * settings text changes. All random choices come from the single settings.Random instance.
 */
using System;
using System.Web;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using Infragistics.Shared;
using System.ComponentModel;

namespace Infragistics.Web.UI.EditorControls
{
    /// <summary>
    /// Class that represents an Captcha Image object
    /// </summary>
	public class CaptchaImage
	{
		#region CaptchaImage DataMembers
		/// <summary>
		/// Kept by reference, so a later change to settings.Text is seen on the next Image read.
		/// </summary>
		private CaptchaImageSettings _imageSettings;
		private Bitmap _currentImage;
		/// <summary>
		/// Text the cached bitmap was drawn for. It starts empty so it can be compared with
		/// settings.Text.
		/// </summary>
		private string _currentText = string.Empty;
		#endregion CaptchaImage DataMembers

		#region CaptchaImage constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="T:CaptchaImage"/> class with the specified settings.
		/// </summary>
		/// <param name="settings">All customizable settings of type <see cref="CaptchaImageSettings"/>used to generate the image</param>
		public CaptchaImage(CaptchaImageSettings settings)
		{
			_imageSettings = settings;
		}
		#endregion CaptchaImage constructor

		/// <summary>
		/// Gets a bitmap representation of the captcha image.
		/// </summary>
		/// <value>The image.</value>
		[LocalizedDescription("LD_P_Image")]
		[LocalizedCategory("LC_Behavior")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Bitmap Image
		{
			get
			{
				// Only a missing bitmap or changed text causes a redraw. Changing only colours,
				// size or noise levels returns the cached bitmap.
				if (_currentImage == null || !_currentText.Equals(_imageSettings.Text))
				{
					// A null text is stored as empty, so the next comparison against null fails
					// again and the image is redrawn.
					_currentText = _imageSettings.Text == null ? string.Empty : _imageSettings.Text;
					_currentImage = GenerateCaptchaImage();
				}
				return _currentImage;
			}
		}

		#region CaptchaImage methods

		/// <summary>
		/// Generates the requested extra level of protection using configured <see cref="WebCaptcha"/> property settings.
		/// </summary>
		/// <returns></returns>
        private Bitmap GenerateCaptchaImage()
		{
			// Width and Height values are truncated to whole pixels. The bitmap is returned and
			// cached, so it is never disposed here.
			Bitmap img = new Bitmap((int)_imageSettings.Width.Value, (int)_imageSettings.Height.Value, PixelFormat.Format32bppPArgb);
			Graphics graphicObj = Graphics.FromImage(img);
			graphicObj.SmoothingMode = SmoothingMode.AntiAlias;
			Rectangle rectDest = new Rectangle(0, 0, (int)_imageSettings.Width.Value, (int)_imageSettings.Height.Value);
			// Foreground and background hatch colours are the same, so this fills the rectangle
			// with one solid colour.
			HatchBrush bgbrush = new HatchBrush(HatchStyle.DashedHorizontal, _imageSettings.BackgroundColor, _imageSettings.BackgroundColor);
			graphicObj.FillRectangle(bgbrush, rectDest);
			// The same solid brush also paints the ellipse noise and, through the pen, the noise
			// lines, so all of them share the text colour.
			HatchBrush brush = new HatchBrush(HatchStyle.NarrowHorizontal, _imageSettings.TextColor, _imageSettings.TextColor);
			// Text Alignment config
			StringFormat stf = new StringFormat();
			stf.Alignment = StringAlignment.Near;
			stf.LineAlignment = StringAlignment.Center;
			// Text font config
			Font fnt = new Font(_imageSettings.FontName, _imageSettings.FontSize, _imageSettings.FontStyle);
			//Text char positioning
			int counterChar = 0;
			double ratio = 0;
			// Width is truncated before dividing by TextLength. With an integer TextLength the
			// quotient truncates too, so a width of 200 and 6 characters gives 33-pixel slots with
			// 2 pixels left over.
			ratio = ((int)_imageSettings.Width.Value / _imageSettings.TextLength);
			// drawing text chars
			foreach (Char c in _imageSettings.Text)
			{
				// Used only when random fonts are on; Next(11) picks an index from 0 to 10.
				string[] availableFonts = new string[] { "Arial", "Verdana", "Arial Narrow", "Broadway", "Calibri", "Cambria", "Comic Sans MS", "Times New Roman", "Courier New", "Lucida Console", "Tahoma" };
				if(_imageSettings.EnableRandomFonts)
				{
					int i = _imageSettings.Random.Next(availableFonts.Length); // select a random font
					fnt = new Font(new FontFamily(availableFonts[i]), _imageSettings.FontSize, _imageSettings.FontStyle);
				}
				// The slot for the n-th character starts at n times ratio and spans the full
				// height, e.g. the third character (n = 2) starts at 66 with 33-pixel slots.
				Rectangle rectChar = new Rectangle(Convert.ToInt32(counterChar * ratio), 0, Convert.ToInt32(ratio), (int)_imageSettings.Height.Value);
				GraphicsPath path = new GraphicsPath();
				path.AddString(c.ToString(), fnt.FontFamily, (int)fnt.Style, fnt.Size, rectChar, stf);
				// The warp runs before the rotation, so the rotation turns the already distorted
				// outline.
				ApplyWarpToChar(rectChar, path);

				if (_imageSettings.RotationNoise != NoiseLevel.None)
				{
					int lowRotation = 0;
					int highRotation = 0;
					switch (_imageSettings.RotationNoise)
					{
						case NoiseLevel.VeryLow: lowRotation = -3; highRotation = 3; break;
						case NoiseLevel.Low: lowRotation = -5; highRotation = 5; break;
						case NoiseLevel.Medium: lowRotation = -7; highRotation = 7; break;
						case NoiseLevel.High: lowRotation = -10; highRotation = 10; break;
						case NoiseLevel.VeryHigh: lowRotation = -15; highRotation = 15; break;
					}
					Matrix mx = new Matrix();
					// Next excludes the upper bound, so VeryLow gives -3 to 2 degrees. The matrix
					// turns around the character's slot centre, so every character moves alike.
					mx.RotateAt(_imageSettings.Random.Next(lowRotation, highRotation), new PointF(rectChar.Left + rectChar.Width / 2F, rectChar.Top + rectChar.Height / 2F));
					path.Transform(mx);
				}
				graphicObj.FillPath(brush, path);
				counterChar++;
			}

            // Only a non-None BackgroundNoise uses these. noiseHigh is the number of pixels per
            // ellipse, so a higher level uses a smaller divisor and draws more ellipses.
            int noiseLow = 0;
            int noiseHigh = 100;
            switch (_imageSettings.BackgroundNoise)
            {
                case NoiseLevel.VeryLow: noiseLow = 20; noiseHigh = 60; break;
                case NoiseLevel.Low: noiseLow = 30; noiseHigh = 50; break;
                case NoiseLevel.Medium: noiseLow = 40; noiseHigh = 30; break;
                case NoiseLevel.High: noiseLow = 55; noiseHigh = 23; break;
                case NoiseLevel.VeryHigh: noiseLow = 65; noiseHigh = 15; break;
            }
			// Background noise drawing - ellipses
			if(_imageSettings.BackgroundNoise != NoiseLevel.None)
			{
				// Ellipse sizes come from Next(dSize), so they range from 0 to dSize minus 1. At
				// Medium, a 200x60 image gets 12000 / 30 = 400 ellipses, each up to 3 pixels
				// across.
				int dSize = noiseLow / 10;
				for (int i = (rectDest.Width * rectDest.Height) / (noiseHigh); i > 0; i--)
					graphicObj.FillEllipse(brush, _imageSettings.Random.Next(rectDest.Width), _imageSettings.Random.Next(rectDest.Height), _imageSettings.Random.Next(dSize), _imageSettings.Random.Next(dSize));
			}
			// Background noise - lines
			if(_imageSettings.LinesNoise != NoiseLevel.None)
			{
				int qty = 0;
				switch (_imageSettings.LinesNoise)
				{
					case NoiseLevel.VeryLow: qty = 1; break;
					case NoiseLevel.Low: qty = 2; break;
					case NoiseLevel.Medium: qty = 3; break;
					case NoiseLevel.High: qty = 4; break;
					case NoiseLevel.VeryHigh: qty = 5; break;
				}

				using (Pen liner = new Pen(brush, 1))
				{
					for (int i = 0; i < qty; i++)
					{
						// Points per curve: 2 for VeryLow, Low and Medium, 3 for High, 4 for
						// VeryHigh. The number of curves equals qty, from 1 to 5.
						PointF[] p1 = new PointF[qty > 2 ? qty - 1 : 2];
						for (int j = 0; j < p1.Length; j++)
						{
							p1[j] = new PointF((float)_imageSettings.Random.Next(rectDest.Width), (float)_imageSettings.Random.Next(rectDest.Height));
							graphicObj.DrawCurve(liner, p1, 1.5F);
						}
					}
				}
			}
			// Clear-up resources
			brush.Dispose();
			// Brushes, graphics and the last font are released here; the bitmap itself stays alive
			// for the caller.
			bgbrush.Dispose();
			graphicObj.Dispose();
			fnt.Dispose();
			return img;
		}

		/// <summary>
		/// Applies a warped perspective to a character on a given canvas.
		/// </summary>
		/// <param name="canvas">The canvas.</param>
		/// <param name="path">The path which defines the character which is being warped.</param>
		private void ApplyWarpToChar(Rectangle canvas, GraphicsPath path)
		{
			if (_imageSettings.FontWarping != NoiseLevel.None)
			{
				Matrix m = new Matrix();
				float a = 0;
				float b = 0;
				switch (_imageSettings.FontWarping)
				{
					// a sets how much of the slot the corners may move within, and b sets how far
					// the target area extends past the slot. A smaller a and a larger b give
					// stronger distortion.
					case NoiseLevel.VeryLow: a = 10; b = 1F; break;
					case NoiseLevel.Low: a = 5; b = 1.3F; break;
					case NoiseLevel.Medium: a = 4.5F; b = 1.4F; break;
					case NoiseLevel.High: a = 4F; b = 1.5F; break;
					case NoiseLevel.VeryHigh: a = 2.5F; b = 1.7F; break;
				}

				// Example at Medium with a 33x60 slot at x = 0: vertical is 13 and horizontal is
				// 7. The target becomes left -10 and top -18, both clamped to 0, with right 43 and
				// bottom 78, which is clamped to the image height of 60.
				int vertical = Convert.ToInt32(canvas.Height / a);
				int horizontal = Convert.ToInt32(canvas.Width / a);
				//Destination rectangle
				int left = canvas.Left - Convert.ToInt32(horizontal * b);
				int top = canvas.Top - Convert.ToInt32(vertical * b);
				int right = canvas.Left + canvas.Width + Convert.ToInt32(horizontal * b);
				int bottom = canvas.Top + canvas.Height + Convert.ToInt32(vertical * b);

				if (right > (int)_imageSettings.Width.Value) right = (int)_imageSettings.Width.Value;
				if (bottom > (int)_imageSettings.Height.Value) bottom = (int)_imageSettings.Height.Value;
				if (left < 0) left = 0;
				if (top < 0) top = 0;

				// Each corner is picked from a band horizontal pixels wide and vertical pixels
				// tall, inside the matching corner of the target area. Next excludes the upper
				// bound.
				PointF topLeft = new PointF((float)_imageSettings.Random.Next(left, left + horizontal), (float)_imageSettings.Random.Next(top, top + vertical));
				PointF topRight = new PointF((float)_imageSettings.Random.Next(right - horizontal, right), (float)_imageSettings.Random.Next(top, top + vertical));
				PointF bottomLeft = new PointF((float)_imageSettings.Random.Next(left, left + horizontal), (float)_imageSettings.Random.Next(bottom - vertical, bottom));
				PointF bottomRight = new PointF((float)_imageSettings.Random.Next(right - horizontal, right), (float)_imageSettings.Random.Next(bottom - vertical, bottom));

				PointF[] warpPoints 
					= new PointF[] 
				{
					topLeft, topRight, bottomLeft, bottomRight
				};

				// Maps the slot rectangle onto the four random corners with a perspective warp,
				// using an identity matrix and the default flatness.
				path.Warp(warpPoints, canvas, m, WarpMode.Perspective, 0F);
			}
		}
		#endregion //CaptchaImage methods
	}
}
