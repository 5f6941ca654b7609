using IG_System = System;

namespace Infragistics.Web.UI.EditorControls
{
	using System.ComponentModel;
	using Infragistics.Web.UI.Framework;

	#region Captcha Button
    /// <summary>
    /// Represents the button object of <see cref="WebCaptcha"/>.
    /// </summary>
	public class CaptchaImageButton : DisabledImageButton
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="T:CaptchaImageButton"/> class.
        /// </summary>
        /// <param name="runbot">Reference to runbot object</param>
        /// <param name="markerName">Name of the marker</param>
        /// <param name="defaultAltText">Alternate text</param>
		public CaptchaImageButton(RunBot runbot,
								string markerName,
								string defaultAltText) :
			base(runbot, markerName, defaultAltText)
		{
		}

        /// <summary>
        /// Throws <see cref="IG_System.NotSupportedException"/>  anytime this is accessed to prevent us from serializing data that will never be used.
        /// </summary>
        /// <value></value>
        /// <exception cref="IG_System.NotSupportedException"></exception>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string HoverImageUrl
		{
			// Any read throws; IsEmpty and SaveClientOnlyProperties both read this property, so
			// they throw for this button unless overridden elsewhere.
			get
			{
				throw new IG_System.NotSupportedException();
			}
			// Setting throws too, so markup or code assigning this value fails at run time.
			set
			{
				throw new IG_System.NotSupportedException();
			}
		}

        /// <summary>
        /// Throws <see cref="IG_System.NotSupportedException"/>  anytime this is accessed to prevent us from serializing data that will never be used.
        /// </summary>
        /// <value></value>
        /// <exception cref="IG_System.NotSupportedException"></exception>
        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public override string DisabledImageUrl
		{
			// Reading throws; the disabled-state image has no use on this button.
			get
			{
				throw new IG_System.NotSupportedException();
			}
			set
			{
				throw new IG_System.NotSupportedException();
			}
		}

        /// <summary>
        /// Throws <see cref="IG_System.NotSupportedException"/>  anytime this is accessed to prevent us from serializing data that will never be used.
        /// </summary>
        /// <value></value>
        /// <exception cref="IG_System.NotSupportedException"></exception>
        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public override string PressedImageUrl
		{
			// Reading throws; a pressed-state image has no use on this button.
			get
			{
				throw new IG_System.NotSupportedException();
			}
			set
			{
				throw new IG_System.NotSupportedException();
			}
		}
	}
	#endregion //Captcha Button
}
