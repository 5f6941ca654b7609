using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Security.Cryptography;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.EditorControls
{
	/// <summary>
	/// Contains the image settings svitch are used to generate a CAPTCHA image
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// The <see cref="WebCaptcha"/>.<see cref="WebCaptcha.CaptchaImageSettings"/> property is created from this class.
	/// </para>
	/// <para class="body">
	/// A <see cref="WebCaptcha"/>.<see cref="WebCaptcha.CaptchaImageSettings"/> object represents a collection of settings that are used to generate the CAPTCHA image.
	/// Using this object you can change the visual appearance of the CAPTCHA image.
	/// A <see cref="WebCaptcha"/>.<see cref="WebCaptcha.CaptchaImageSettings"/> object is serialized into the HttpSession when the image is generated.
	/// </para>
	/// </remarks>
	[Serializable]
	public class CaptchaImageSettings
	{
		#region Fields

		private const NoiseLevel DefaultBackgroundNoise			= NoiseLevel.Medium;
		private const NoiseLevel DefaultFontWarping				= NoiseLevel.Low;
		private const NoiseLevel DefaultLinesNoise				= NoiseLevel.Medium;
		private const NoiseLevel DefaultRotationNoise			= NoiseLevel.Low;
		private const FontStyle DefaultFontStyle				= FontStyle.Bold;
		private const int DefaultFontSize						= 40;
		private const string DefaultFontName					= "Comic Sans MS";
		/// <summary>
		/// The default character set leaves out characters that are easy to confuse when reading a
		/// distorted image; the digits 0 and 1 are still present.
		/// </summary>
		private const string DefaultCharSet						= "0123456789ABCDEFGHJKLMNPQRSTUVWXYZabcdefghijkmnpqrstuvwxyz";
		private const int DefaultTextLength						= 5;
		private const bool DefaultCaseSenistivity				= false;
		private const HatchStyle DefaultBackgroundStyle			= HatchStyle.DashedHorizontal;

		/// <summary>
		/// Width and height defaults are internal so that other code can compare against them; they
		/// must stay inside the 10 to 1000 range enforced by the setters.
		/// </summary>
		internal static readonly Unit DefaultImageWidth			= Unit.Pixel(175);
		internal static readonly Unit DefaultImageHeight		= Unit.Pixel(60);
		private static readonly Color DefaultTextColor			= Color.DarkGray;
		private static readonly Color DefaultBackgroundColor 	= Color.White;
		/// <summary>
		/// The hatch color defaults to the background color, so the hatch pattern is invisible
		/// unless a different style color is set.
		/// </summary>
		private static readonly Color DefaultBackgroundStyleColor = DefaultBackgroundColor;
		
		/// <summary>
		/// The shared Random is not used for generation; Random hands out fresh instances seeded
		/// from the cryptographic generator.
		/// </summary>
		private static Random RandomSeed				= new Random();
		/// <summary>
		/// A single cryptographic generator supplies seeds for every instance, so seeds do not
		/// repeat when many images are built within the same clock tick.
		/// </summary>
		private static readonly RandomNumberGenerator SeedGenerator = new RNGCryptoServiceProvider();

		private bool _enableRandomFonts;
		private bool _enableCaseSensitivity;
	
		private Unit _width						= DefaultImageWidth;
		private Unit _height					= DefaultImageHeight;
        
		private NoiseLevel _backgroundNoise		= DefaultBackgroundNoise;
		private NoiseLevel _fontWarping			= DefaultFontWarping;
		private NoiseLevel _linesNoise			= DefaultLinesNoise;
		private NoiseLevel _rotationNoise		= DefaultRotationNoise;

		private Color _textColor				= DefaultTextColor;
		private Color _backgroundColor			= DefaultBackgroundColor;
		
		/// <summary>
		/// The challenge text starts empty; the renderer fills it in just before the settings are
		/// stored in session.
		/// </summary>
		private string _text					= "";
		

		private string _altText					= "";
		private string _toolTip					= "";

		private FontStyle _fontStyle			= DefaultFontStyle;
		private int _fontSize					= DefaultFontSize;
		private string _fontName				= DefaultFontName;


		private string _charSet					= DefaultCharSet;
		private int _length						= DefaultTextLength;
		private bool _uniqueChars				= true;
		private HatchStyle _backgroundStyle		= DefaultBackgroundStyle;
		private Color _backgroundStyleColor		= DefaultBackgroundStyleColor;

		#endregion //Fields

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="CaptchaImageSettings"/> class with default settings.
		/// </summary>
		public CaptchaImageSettings()
		{

		}
		#endregion //Constructor

		#region Private properties

		/// <summary>
		/// Each read returns a new Random, so callers that need one sequence should read this
		/// property once and keep the result. A new instance per image keeps separate requests from
		/// sharing a sequence.
		/// </summary>
		internal Random Random
		{
			get
			{
				return new Random(CaptchaImageSettings.NextSeed());
			}
		}

		/// <summary>
		/// Builds a non-negative 32-bit seed from four random bytes.
		/// </summary>
		private static int NextSeed()
		{
			byte[] buffer = new byte[4];
			CaptchaImageSettings.SeedGenerator.GetBytes(buffer);
			// Masking with int.MaxValue clears the sign bit, so the seed is never negative. For
			// example, the bytes FF FF FF FF give -1, which becomes 2147483647.
			return BitConverter.ToInt32(buffer, 0) & int.MaxValue;
		}
		#endregion //Private properties

		#region Public properties
			
		#region Width

		/// <summary>
		/// Gets or sets the Width of the the captcha image.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The <see cref="Width"/> property gets and sets the Width of the image.
		/// The default value is 175px.
		/// </para.
		/// </remarks>
		[LocalizedDescription("LD_C_LP_Width")]
		[NotifyParentProperty(true)]	
		[DefaultValue(typeof(Unit), "175")]		
		public Unit Width
		{
			get
			{
				return _width;
			}
			set
			{
				// Only the numeric part is checked and the unit type is ignored, so 500% passes as
				// well as 500px. Values outside 10 to 1000 throw a plain Exception rather than an
				// ArgumentException.
				if (value.Value < 10 || value.Value > 1000)
				{
					throw new Exception(SR.GetString("ImageWidthError"));
				}
				_width = value;
				
			}
		}

		#endregion //Width

		#region Height

		/// <summary>
		/// Gets or sets the Height of the captcha image.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The <see cref="Height"/> property gets and sets the Height of the image.
		/// The default value is 60px.
		/// </para.
		/// </remarks>
		[LocalizedDescription("LD_C_LP_Height")]	
		[NotifyParentProperty(true)]		
		[DefaultValue(typeof(Unit), "60")]
		public Unit Height
		{
			get
			{
				return _height;
			}
			set
			{
				// Uses the same 10 to 1000 rule as Width, but with a different resource key for
				// the message.
				if (value.Value < 10 || value.Value > 1000)
				{
					throw new Exception(SR.GetString("LD_C_LE_HeightNotAccepted"));
				}
				_height = value;
			}
		}

		#endregion //Height

		#region BackgroundNoise

		/// <summary>
		/// Gets or sets the background noise level of the image.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The <see cref="BackgroundNoise"/> property gets and sets the background noise level of the captcha image.
		/// The larger amount of noise is likely to be disturbing for people with reduced vision or other disabilities, and may generally confuse
		/// or annoy humans. However, it also disrupts OCR software more effectively.
		/// </para.
		/// </remarks>
		/// <example>
        /// The following code example demonstrates how to create a <see cref="WebCaptcha"/> control with none backgroundnoise programmatically (inline code).
        /// <code lang="C#" source="..\..\Infragistics.Examples\Dynamic Web Controls\Web Input\Captcha\Overview\Source\AddWebCaptcha.aspx.cs"/>
        /// <code lang="VB#" source="..\..\Infragistics.Examples\Dynamic Web Controls\Web Input\Captcha\Overview\Source\AddWebCaptcha.aspx.vb"/>
		/// </example>
		[LocalizedDescription("LD_C_LP_Noise")]	
		[NotifyParentProperty(true)]	
		[DefaultValue(DefaultBackgroundNoise)]
		public NoiseLevel BackgroundNoise
		{
			get
			{
				return _backgroundNoise;
			}
			set
			{
				_backgroundNoise = value;
			}
		}

		#endregion //BackgroundNoise

		#region FontWarping

		/// <summary>
		/// Gets or sets the warping(distorsion) of the characters in the text.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The <see cref="FontWarping"/> property gets and sets the noise level of the character wrapping.
		/// The larger amount of noise is likely to be disturbing for people with reduced vision or other disabilities, and may generally confuse
		/// or annoy humans. However, it also disrupts OCR software more effectively.
		/// </para.
		/// </remarks>
		/// <example>
        /// The following code example demonstrates how to create a <see cref="WebCaptcha"/> control with none font warping programmatically (inline code).
        /// <code lang="C#" source="..\..\Infragistics.Examples\Dynamic Web Controls\Web Input\Captcha\Overview\Source\AddWebCaptcha.aspx.cs"/>
        /// <code lang="VB#" source="..\..\Infragistics.Examples\Dynamic Web Controls\Web Input\Captcha\Overview\Source\AddWebCaptcha.aspx.vb"/>
		/// </example>
		[LocalizedDescription("LD_C_LP_Warp")]	
		[NotifyParentProperty(true)]	
		[DefaultValue(DefaultFontWarping)]
		public NoiseLevel FontWarping
		{
			get
			{
				return _fontWarping;
			}
			set
			{
				_fontWarping = value;
			}
		}

		#endregion //FontWarping

		#region LinesNoise

		/// <summary>
		/// Gets or sets the amount of extra lines to be drawn on top of the image.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The console application example demonstrates how to generage a CAPTCHA image with different 
		/// <see cref="BackgroundNoise"/>, <see cref="LinesNoise"/>, <see cref="RotationNoise"/> and 
		/// <see cref="FontWarping"/> levels using values from the NoiseLevel enum.
		/// </para>
		/// <para class="body">
		/// The <see cref="LinesNoise"/> property gets and sets the noise level of the lines drawn on top of the image.
		/// The larger amount of noise is likely to be disturbing for people with reduced vision or other disabilities, and may generally confuse
		/// or annoy humans. However, it also disrupts OCR software more effectively.
		/// </para>
		/// </remarks>
		/// <example>
		/// The following code example demonstrates how to create a <see cref="WebCaptcha"/> control with none lines noise programmatically (inline code).
        /// <code lang="C#" source="..\..\Infragistics.Examples\Dynamic Web Controls\Web Input\Captcha\Overview\Source\AddWebCaptcha.aspx.cs"/>
        /// <code lang="VB#" source="..\..\Infragistics.Examples\Dynamic Web Controls\Web Input\Captcha\Overview\Source\AddWebCaptcha.aspx.vb"/>
		/// </example>
		[LocalizedDescription("LD_C_LP_LinesNoise")]	
		[NotifyParentProperty(true)]
		[DefaultValue(DefaultLinesNoise)]
		public NoiseLevel LinesNoise
		{
			get
			{
				return _linesNoise;
			}
			set
			{
				_linesNoise = value;
			}
		}
		#endregion //LinesNoise

		#region RotationNoise

		/// <summary>
		/// Gets or sets the rotation noise level of the text characters.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The <see cref="RotationNoise"/> property gets and sets the rotation noise level of the text characters drawn on the image.
		/// The larger amount of noise is likely to be disturbing for people with reduced vision or other disabilities, and may generally confuse
		/// or annoy humans. However, it also disrupts OCR software more effectively.
		/// </para.
		/// </remarks>
		/// <example>
        /// The following code example demonstrates how to create a <see cref="WebCaptcha"/> control with none rotation noise programmatically (inline code).
        /// <code lang="C#" source="..\..\Infragistics.Examples\Dynamic Web Controls\Web Input\Captcha\Overview\Source\AddWebCaptcha.aspx.cs"/>
        /// <code lang="VB#" source="..\..\Infragistics.Examples\Dynamic Web Controls\Web Input\Captcha\Overview\Source\AddWebCaptcha.aspx.vb"/>
		/// </example>
		[LocalizedDescription("LD_C_LP_RotationNoise")]	
		[NotifyParentProperty(true)]	
		[DefaultValue(DefaultRotationNoise)]
		public NoiseLevel RotationNoise
		{
			get
			{
				return _rotationNoise;
			}
			set
			{
				_rotationNoise = value;
			}
		}
			
		#endregion //RotationNoise

		#region TextColor

		/// <summary>
		/// Gets or sets the color of the characters shown on the image.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The <see cref="TextColor"/> property allows you to set the color of the characters shown on the image.
		/// The default value is DarkGray.
		/// </para.
		/// </remarks>
		/// <example>
        /// The following code example demonstrates how to create a <see cref="WebCaptcha"/> control with custom text color programmatically (inline code).
        /// <code lang="C#" source="..\..\Infragistics.Examples\Dynamic Web Controls\Web Input\Captcha\Overview\Source\AddWebCaptcha.aspx.cs"/>
        /// <code lang="VB#" source="..\..\Infragistics.Examples\Dynamic Web Controls\Web Input\Captcha\Overview\Source\AddWebCaptcha.aspx.vb"/>
		/// </example>
		[LocalizedDescription("LD_C_LP_TextColor")]		
		[NotifyParentProperty(true)]	
		[TypeConverter(typeof(TypeConverter.StandardValuesCollection))]	
		[Editor("System.Drawing.Design.ColorEditor", typeof(UITypeEditor))]
		[DefaultValue(typeof(Color), "DarkGray")]
		public Color TextColor
		{
			get
			{
				return _textColor;
			}
			set
			{
				_textColor = value;
				
			}
		}
	
		#endregion //TextColor

		#region BackgroundColor

		/// <summary>
		/// Gets or sets the background color of the image.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The <see cref="BackgroundColor"/> property allows you to set the color of background of the image.
		/// The default value is White.
		/// </para.
		/// </remarks>
		/// <example>
        /// The following code example demonstrates how to create a <see cref="WebCaptcha"/> control with custom background color programmatically (inline code).
        /// <code lang="C#" source="..\..\Infragistics.Examples\Dynamic Web Controls\Web Input\Captcha\Overview\Source\AddWebCaptcha.aspx.cs"/>
        /// <code lang="VB#" source="..\..\Infragistics.Examples\Dynamic Web Controls\Web Input\Captcha\Overview\Source\AddWebCaptcha.aspx.vb"/>
		/// </example>
		[LocalizedDescription("LD_C_LP_BackgroundColor")]	
		[NotifyParentProperty(true)]		
		[TypeConverter(typeof(TypeConverter.StandardValuesCollection))]	
		[Editor("System.Drawing.Design.ColorEditor", typeof(UITypeEditor))]
		[DefaultValue(typeof(Color), "White")]
		public Color BackgroundColor
		{
			get
			{
				return _backgroundColor;
			}
			set
			{
				_backgroundColor = value;
			}
		}

		#endregion //BackgroundColor

		#region Text

		/// <summary>
		/// Gets or sets the text characters to be shown on the CAPTCHA image.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The <see cref="Text"/> property allows you to set the characters to be rendered on the challenge image.
		/// By default the <see cref="Text"/> property is not set as the settings are serialized in the HttpSession
		/// and can be potentially hacked if the consumer of the control overrides the <see cref="ProtectionMode"/>     property and disables the challenge and/or audio button.
		/// </para>
		/// <para class="body">
		/// You can set the value to a random string when you want to use your implementation of the control for something
		/// else rather than AntiSpam protection. If you want to use text instead of an image, it changes the control to ReadableText mode. 
		/// If the control is supposed to use image you might
		/// want to configure the <see cref="FontName"/> and <see cref="CharacterSet"/> to make it difficult to OCR.
		/// </para.
		/// </remarks>
		[LocalizedDescription("LD_C_LP_CaptchaText")]
		[Browsable(false)]
		[NotifyParentProperty(true)]
        [DefaultValue("")]	
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]		
		public string Text
		{
			// Text is hidden from the designer and is not serialized into markup, because it holds
			// the answer once the renderer copies the value into it.
			get
			{
				return _text;
			}
			set
			{
				_text = value;
                
			}
		}


		/// <summary>
		/// Gets or sets the alt text for the generated CAPTCHA image.
		/// </summary>
		[LocalizedDescription("LD_C_LP_CaptchaAltText")]
		[NotifyParentProperty(true)]
        [DefaultValue("")]		
		public string AltText
		{
			get
			{
				return _altText;
			}
			set
			{
				_altText = value;
			}
		}

		/// <summary>
		/// Gets or sets the tool tip text for the generated CAPTCHA image.
		/// </summary>
		[LocalizedDescription("LD_C_LP_CaptchaTooltip")]
		[NotifyParentProperty(true)]
        [DefaultValue("")]		
		public string Tooltip
		{
			get
			{
				return _toolTip;
			}
			set
			{
				_toolTip = value;
			}
		}
		#endregion //Text
		
		#region CharacterSet
		/// <summary>
		/// Gets or sets the characters the CAPTCHA challeng text is composed of.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The <see cref="CharacterSet"/> property allows you to set the characters the CAPTCHA Text is composed of.
		/// By default the value is &quot;0123456789ABCDEFGHJKLMNPQRSTUVWXYZabcdefghijkmnpqrstuvwxyz&quot; project.
		/// You can enter your own characters to be used when generating the text value.
		/// If you set this value to lowercase characters only, easier to OCR image will be generated.
		/// If you mix upper and lower case letters, it will be much harder to OCR.
		/// </para.
		/// </remarks>
		[LocalizedDescription("LD_C_LP_CharacterSet")]
        [DefaultValue(DefaultCharSet)]		
		[NotifyParentProperty(true)]
		public string CharacterSet
		{
			get
			{
				return _charSet;

			} 
			set
			{
				// Changing the character set clears any existing Text, so an answer built from the
				// old set is not kept. A null or empty set is accepted here without a check.
				_charSet = value;
				this.Text = "";
			}
		}
		#endregion //CharacterSet
		
		#region TextLength

		/// <summary>
		/// Gets or sets the texth length of the generated CAPTCHA image and the required characters number when the control is in TextChallenge mode.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The <see cref="TextLength"/> gets or sets the text length of the generated CAPTCHA image and the required characters number when the control is in TextChallenge mode.
		/// By default it is set to 5.
		/// </para.
		/// </remarks>
		[LocalizedDescription("LD_C_LP_TextLength")]
		[NotifyParentProperty(true)]
        [DefaultValue(DefaultTextLength)]
		public int TextLength
		{
			get
			{
				return _length;
			}
			set
			{
				// No range check is made here; zero or negative lengths are passed on to whatever
				// code generates the text.
				_length = value;
			}
		}
		#endregion

		#region EnableUniqueChars
		/// <summary>
		/// Gets or sets whether the CAPTCHA generated text should be composed of unique characters.
		/// </summary>	
		[LocalizedDescription("LD_C_LP_EnableUniqueChars")]
			[DefaultValue(true)]
		[NotifyParentProperty(true)]
			public bool EnableUniqueChars
		{
			get
			{
				return _uniqueChars;
			}
			set
			{
				// When this is true, the text length cannot exceed the number of distinct
				// characters in CharacterSet if every character is to be unique.
				_uniqueChars = value;
			}
		}
		#endregion //EnableUniqueChars

		#region FontName

        /// <summary>
        /// Gets or sets the name of the font in which the characters for the CAPTCHA challenge are drawn.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The <see cref="FontName"/> gets or sets the name of the font in which the characters for the CAPTCHA challenge are drawn.
        /// </para>
        /// <para class="body">
        /// The default value is Comic Sans MS.
        /// </para.
        /// </remarks>
        /// <example>
        /// The following code example demonstrates how to create a <see cref="WebCaptcha"/> control with ComicSerifMT font name programmatically (inline code).
        /// <code lang="C#" source="..\..\Infragistics.Examples\Dynamic Web Controls\Web Input\Captcha\Overview\Source\AddWebCaptcha.aspx.cs"/>
        /// <code lang="VB#" source="..\..\Infragistics.Examples\Dynamic Web Controls\Web Input\Captcha\Overview\Source\AddWebCaptcha.aspx.vb"/>
        /// </example>
        [Editor("System.Drawing.Design.FontNameEditor", typeof(UITypeEditor))]
		[LocalizedDescription("LD_C_LP_CaptchaImageSettingsFontName")]				
		[TypeConverter(typeof(FontConverter.FontNameConverter))]	
		[NotifyParentProperty(true)]	
		[DefaultValue(DefaultFontName)]
		public string FontName
		{
			get
			{
				return _fontName;
			}
			set
			{
				_fontName = value;
			}
		}
		#endregion //FontName

		#region FontSize

        /// <summary>
        /// Gets or sets the size of the font in which the characters for the CAPTCHA challenge are drawn.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The <see cref="FontSize"/> gets or sets the size of the font in which the characters for the CAPTCHA challenge are drawn.
        /// </para>
        /// <para class="body">
        /// The default value is 40.
        /// </para.
        /// </remarks>
        /// <example>
        /// The following code example demonstrates how to create a <see cref="WebCaptcha"/> control with custom font size programmatically (inline code).
        /// <code lang="C#" source="..\..\Infragistics.Examples\Dynamic Web Controls\Web Input\Captcha\Overview\Source\AddWebCaptcha.aspx.cs"/>
        /// <code lang="VB#" source="..\..\Infragistics.Examples\Dynamic Web Controls\Web Input\Captcha\Overview\Source\AddWebCaptcha.aspx.vb"/>
        /// </example>
		[LocalizedDescription("LD_C_LP_CaptchaImageSettingsFontSize")]			
		[NotifyParentProperty(true)]	
		[DefaultValue(DefaultFontSize)]
		public int FontSize
		{
			get
			{
				return _fontSize;
			}
			set
			{
				_fontSize = value;
			}
		}

		#endregion

		#region FontStyle

        /// <summary>
        /// Gets or sets the style of the font in which the characters for the CAPTCHA challenge are drawn.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// The <see cref="FontStyle"/> gets or sets the style of the font in which the characters for the CAPTCHA challenge are drawn.
        /// The <see cref="FontStyle"/> provide a set of members that define style information for text, including the font and text effects. 
        /// </para>
        /// <para class="body">
        /// The default value is Bold. If you switch to italic it can be unposible to OCR it.
        /// </para.
        /// </remarks>
        /// <example>
        /// The following code example demonstrates how to create a <see cref="WebCaptcha"/> control with custom font style programmatically (inline code).
        /// <code lang="C#" source="..\..\Infragistics.Examples\Dynamic Web Controls\Web Input\Captcha\Overview\Source\AddWebCaptcha.aspx.cs"/>
        /// <code lang="VB#" source="..\..\Infragistics.Examples\Dynamic Web Controls\Web Input\Captcha\Overview\Source\AddWebCaptcha.aspx.vb"/>
        /// </example>
        [LocalizedDescription("LD_C_LP_CaptchaImageSettingsFontStyle")]		
		[DefaultValue(DefaultFontStyle)]
		public FontStyle FontStyle
		{
			get
			{
				return _fontStyle;
			}
			set
			{
				_fontStyle = value;
			}
		}

		#endregion //FontStyle

		#region EnableRandomFonts
		/// <summary>
		/// Gets or sets whether to shange the font family name on each character from the list of fonts when rendering the CAPTCHA image.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The <see cref="EnableRandomFonts"/> gets or sets whether to shange the font family name on each character from the list of fonts when rendering the CAPTCHA image.
		/// </para>
		/// </remarks>
		[LocalizedDescription("LD_C_LP_EnableRandomFonts")]			
		[NotifyParentProperty(true)]	
		[DefaultValue(false)]
		public bool EnableRandomFonts
		{
			get
			{
				return _enableRandomFonts;
			}
			set
			{
				_enableRandomFonts = value;
			}
		}

		#endregion //EnableRandomFonts

		#region EnableCaseSensitivity
		/// <summary>
		/// Gets or sets whether the generated CAPTCHA challenge text is case sensitive when validating entries.(Note: This property is exposed for future use.)
		/// </summary>	
		[LocalizedDescription("LD_P_EnableCaseSensitivity")]
		[NotifyParentProperty(true)]		
		[DefaultValue(false)]
		[LocalizedCategory("LC_Behavior")]
		public bool EnableCaseSensitivity
		{
			get
			{
				return _enableCaseSensitivity;
			}
			set
			{
				_enableCaseSensitivity = value;
			}
		}
		#endregion //EnableCaseSensitivity

		#region IsEmpty
		/// <summary>
		/// Returns whether the CaptchaImageSettings has any non-default values that are about to be serialized.
		/// </summary>
		public bool IsEmpty
		{
			// This compares against the defaults so that ToString can report whether anything was
			// set. RotationNoise, Text, TextLength, BackgroundStyle and BackgroundStyleColor are
			// not part of the check.
			get
			{
				// Unit equality compares both the value and the unit type, so 175 given in points
				// does not count as the default.
				return (Width == DefaultImageWidth &&
						Height == DefaultImageHeight &&
						BackgroundNoise == NoiseLevel.Medium &&
						LinesNoise == NoiseLevel.Medium &&
						FontWarping == NoiseLevel.Low &&
						TextColor == DefaultTextColor &&
						BackgroundColor == DefaultBackgroundColor &&
						string.IsNullOrEmpty(AltText) &&
						this.CharacterSet == DefaultCharSet &&
						!this.EnableCaseSensitivity &&
						!this.EnableRandomFonts &&
						this.EnableUniqueChars &&
						this.FontName == DefaultFontName &&
						this.FontSize == DefaultFontSize &&
						this.FontStyle == FontStyle.Bold &&
						string.IsNullOrEmpty(Tooltip));
			}
		}
		#endregion //IsEmpty


        #endregion //Public properties

		#region Overrides

		/// <summary>
		/// Returns a string representation of the object.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// An empty string tells the designer there is nothing to show; any non-default value
			// shows a localized "has data" string instead.
			if (IsEmpty)
			{
				return string.Empty;
			}
			else
			{
				string returnValue = "";
				returnValue = SR.GetString("LD_HasData");

				return returnValue;
			}
		}
		#endregion //Overrides

	}
}
