using System;
using System.ComponentModel;
using System.Web.UI;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.NavigationControls
{
	/// <summary>
	/// Represents an image used to collapse the ExplorerBar.
	/// </summary>
    public class ExplorerBarCollapseButton : ImageButton
	{
		/// <summary>
		/// Initializes a new instance of <see cref="ExplorerBarCollapseButton"/> class.
		/// </summary>
		public ExplorerBarCollapseButton(
			RunBot runbot,
			string markerName,
			string defaultAltText) : base(runbot, markerName, defaultAltText)
		{

		}

		/// <summary>
		/// Initializes a new instance of <see cref="ExplorerBarCollapseButton"/> class.
		/// </summary>
        protected ExplorerBarCollapseButton(bool trackViewState) : base(trackViewState)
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
		/// A pressed state is not supported: the getter always returns an empty string and any
		/// assignment throws, including from markup.
		/// </summary>
		[LocalizedDescription("LD_WEB_P_ImageButtonPressedUrl")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue("")]
		[Browsable(false)]
        public override string PressedImageUrl
		{
			get
			{
                return String.Empty;
			}
			set
			{
				throw new NotSupportedException(SR.GetString("LD_WEB_E_PressedImageNotSupported"));
			}
		}

		#region Overrides

		/// <summary>
		/// Gets or sets a value indicating url of the normal state for a button.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_WEB_CLPSB_P_ImageUrl")]
        [Browsable(true)]
        [System.ComponentModel.Editor(typeof(System.Web.UI.Design.ImageUrlEditor),
                typeof(System.Drawing.Design.UITypeEditor))]
		public override string ImageUrl
		{
			get
			{
				return base.ImageUrl;
			}
			set
			{
				base.ImageUrl = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating url of the hover state for a button.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_WEB_CLPSB_P_HoverImageUrl")]
        [Browsable(true)]
        [System.ComponentModel.Editor(typeof(System.Web.UI.Design.ImageUrlEditor),
                typeof(System.Drawing.Design.UITypeEditor))]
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
        /// Hidden from the property grid; the value is still read and written by the base.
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

		#endregion // Overrides
	}
}
