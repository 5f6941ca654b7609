using Infragistics.Web.UI.Framework;
using System.ComponentModel;

namespace Infragistics.Web.UI.ListControls
{
    /// <summary>
    /// An <see cref="ImageButton"/> defines an image used to define the buttons used for previous
    /// and next navigation in the viewer.
    /// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ImageButton : ObjectBase
	{
        /// <summary>
        /// Creates a new instance that tracks view state.
        /// </summary>
		public ImageButton()
            : base(true)
		{
		}

        /// <summary>
        /// Creates a new instance that optionally tracks view state.
        /// <param name="trackViewState">If true, view state will be used to persist any changes made on the 
        /// server side between post backs to this same object.</param>
        /// </summary>
        public ImageButton(bool trackViewState)
            : base(trackViewState)
        {
        }

        /// <summary>
        /// Gets or sets the path to an image used as the button graphic.
        /// </summary>
        [LocalizedDescription("LD_P_ImageButtonUrl")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        public string ImageUrl
		{
			get
			{
                return this.GetValue("ImageUrl", string.Empty);
			}
			set
			{
                this.SetValue("ImageUrl", value);
			}
		}

        /// <summary>
        /// Gets or sets the path to an image used as the button graphic when the mouse is
        /// pressed over it.
        /// </summary>
        [LocalizedDescription("LD_P_ImageButtonPressedUrl")]
        [DefaultValue("")]
		[NotifyParentProperty(true)]
        public string PressedImageUrl
		{
			get
			{
                return this.GetValue("PressedImageUrl", string.Empty);
			}
			set
			{
                this.SetValue("PressedImageUrl", value);
			}
		}

        /// <summary>
        /// Gets or sets the path to an image used as the button graphic when the mouse is
        /// hovering over it.
        /// </summary>
        [LocalizedDescription("LD_P_ImageButtonHoverUrl")]
        [DefaultValue("")]
		[NotifyParentProperty(true)]
		public string HoverImageUrl
		{
			get
			{
                return this.GetValue("HoverImageUrl", string.Empty);
			}
			set
			{
                this.SetValue("HoverImageUrl", value);
			}
		}

        /// <summary>
        /// Gets or sets the path to an image used as the button graphic when the item is disabled.
        /// </summary>
        [LocalizedDescription("LD_P_ImageButtonDisabledImageUrl")]
        [DefaultValue("")]
		[NotifyParentProperty(true)]
		public virtual string DisabledImageUrl
		{
			get
			{
                return this.GetValue("DisabledImageUrl", string.Empty);
			}
			set
			{
                this.SetValue("DisabledImageUrl", value);
			}
		}

        /// <summary>
        /// Gets or sets the tooltip that will be used with the button.
        /// </summary>
        [LocalizedDescription("LD_P_ImageButtonTooltip")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
		public virtual string Tooltip
		{
			get
			{
                return this.GetValue("Tooltip", string.Empty);
			}
			set
			{
                this.SetValue("Tooltip", value);
			}
		}

        /// <summary>
        /// Gets or sets the alternate text that will be used for the image button to support accessibility.
        /// </summary>
        [LocalizedDescription("LD_P_ImageButtonAltText")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
		public virtual string AltText
		{
			get
			{
                return this.GetValue("AltText", string.Empty);
			}
			set
			{
                this.SetValue("AltText", value);
			}
		}

        /// <summary>
        /// Determines if the ImageButton is visible.
        /// </summary>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_P_ImageButtonVisible")]
		[DefaultValue(true)]
		public virtual bool Visible
		{
			get
			{
				return this.GetValue("Visible", true);
			}
			set
			{
				this.SetValue("Visible", value);
			}
		}

		/// <summary>
		/// Returns a value indicating whether the object has any information to persist.
		/// <para><b>Note:</b> This does not mean that the object has data set in its properties that are marked with the <b>PersistenceMode</b> of <b>Attribute</b></para>
		/// </summary>
		public override bool IsEmpty
		{
			get
			{
                // The button counts as empty only when every URL and text is unset and it is still
                // visible; hiding it counts as data.
                return (!IsDataPossible || (ImageUrl.Length == 0 &&
                    Tooltip.Length == 0 &&
                    PressedImageUrl.Length == 0 &&
                    HoverImageUrl.Length == 0 &&
                    DisabledImageUrl.Length == 0 &&
                    IsAltEmpty &&
                    Visible)
                    );
			}
		}

        /// <summary>
        /// Returns true if the value for AltTest indicates an empty value.
        /// </summary>
		protected internal virtual bool IsAltEmpty 
		{
			// Subclasses can override this to treat some other alt value as empty.
			get
			{
				return this.AltText.Length == 0;
			}		
		}

		/// <summary>
		/// Returns a text representation of the <see cref="ImageButton"/>.
		/// </summary>
		public override string ToString()
		{
			if (this.IsEmpty)
				return string.Empty;
			else
			{
				string s = SR.GetString("LD_HasData");
				// The fixed text is a fallback used when the resource lookup returns nothing.
				if (s != null && s.Length > 0)
					return s;
				else
					return "(Has Data)";
			}
		}
	}
}
