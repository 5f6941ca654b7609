using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Text;
using System.Web.UI;
using Infragistics.Web.UI.Framework;
using System.Web.UI.Design;

namespace Infragistics.Web.UI.NavigationControls
{
	/// <summary>
	/// Represents an image used to expand the ExplorerBar
	/// </summary>
    public class ExplorerBarExpandButton : ImageButton
	{
		/// <summary>
        /// Initializes a new instance of <see cref="ExplorerBarExpandButton"/> class.
		/// </summary>
		public ExplorerBarExpandButton(
			RunBot runbot,
			string markerName, string defaultAltText)
			: base (runbot, markerName, defaultAltText)
		{
		}

		/// <summary>
        /// Initializes a new instance of <see cref="ExplorerBarExpandButton"/> class.
		/// </summary>
        protected ExplorerBarExpandButton(bool trackViewState)
			: base(trackViewState)
		{
		}

		/// <summary>
		/// The alt text as rendered: the default text while AltText keeps its marker.
		/// </summary>
		internal string RenderAltText
		{
			get { return this.GetRenderAltText(); }
		}

		/// <summary>
		/// A pressed image is not supported; always returns an empty string.
		/// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedDescription("LD_WEB_P_ImageButtonPressedUrl")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue("")]
		[Browsable(false)]
        public override string PressedImageUrl
		{
			// The expand button supports only normal and hover images, which are the two that
			// SaveClientProperties sends.
			get
			{
				return string.Empty;
			}
			set
			{
				throw new NotSupportedException(SR.GetString("LD_WEB_E_PressedImageNotSupported"));
			}
		}

        /// <summary>
        /// Overridden so the designer can show it with the URL editor and expand-specific text.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_WEB_EXPB_P_ImageUrl")]
        [Editor(typeof(System.Web.UI.Design.ImageUrlEditor),
                typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(true)]
        public override string ImageUrl
        {
            get
            {
                return base.ImageUrl;
            }
            set { base.ImageUrl = value; }
        }

		[LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_WEB_EXPB_P_HoverImageUrl")]
        [Editor(typeof(System.Web.UI.Design.ImageUrlEditor),
                typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(true)]
        public override string HoverImageUrl
		{
			get
			{
				return base.HoverImageUrl;
			}
			set
			{
				base.HoverImageUrl = value;
			}
		}

        /// <summary>
        /// Hidden from the property grid, while its behaviour is left to the base.
        /// </summary>
        [Browsable(false)]
		public override bool Visible
		{
			get
			{
                return base.Visible;
			}
			set
			{
				base.Visible = value;
			}
		}
	}
}
