using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using Infragistics.Web.UI.Framework;
using System.Collections.Generic;
using System.Drawing.Design;

namespace Infragistics.Web.UI.ListControls
{
	/// <summary>
	/// Represents a single image in the viewer control
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ImageItem : ListItem, INamingContainer, ICloneable
	{
        /// <summary>
        /// Creates a new instance of the ImageItem class.
        /// </summary>
        public ImageItem()
		{
		}


        /// <summary>
        /// Creates a new instance of the ImageItem class.
        /// </summary>
        /// <param name="imgUrl">The image URL.</param>
        /// <param name="alt">The alternate text for the image.</param>
        /// <param name="tooltip">The default tooltip text.</param>
		public ImageItem(string imgUrl, string alt, string tooltip)
		{
			this.ImageUrl = imgUrl;
			this.AltText = alt;
            this.ToolTip = tooltip;
		}

        /// <summary>
        /// Path to image to display for image item
        /// </summary>
		[NotifyParentProperty(true)]
		[Editor("Infragistics.Web.UI.Design.CollectionObjectImageUrlEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		[LocalizedCategory("LC_Images")]
		[LocalizedDescription("LD_P_ImageUrl")]
		[UrlProperty]
		[DefaultValue("")]
		public string ImageUrl
		{
			get
			{
				// Slots 5 to 11 are this class's property indexes; slots below 5 are left to the
				// base class.
				return this.GetValue<string>(5, string.Empty);
			}
			set
			{
				this.SetValue(5, value);
			}
		}

        /// <summary>
        /// Alternate text to be used to support accessibility for the ImageItem.
        /// </summary>
		[LocalizedCategory("LC_Accessibility")]
		[LocalizedDescription("LD_P_AltText")]
		[DefaultValue("")]
		public string AltText
		{
			get
			{
				return this.GetValue(6, string.Empty);
			}
			set
			{
				this.SetValue(6, value);
			}
		}

        /// <summary>
        /// Path to image to display when the mouse is hovering over this ImageItem.
        /// </summary>
		[LocalizedCategory("LC_Images")]
		[LocalizedDescription("LD_P_HoverUrl")]
		[UrlProperty]
		[DefaultValue("")]
		[Editor("Infragistics.Web.UI.Design.CollectionObjectImageUrlEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		public string HoverImageUrl
		{
			get
			{
				return this.GetValue(7, string.Empty);
			}
			set
			{
				this.SetValue(7, value);
			}
		}

        /// <summary>
        /// Selection state, true if the image item is selected.
        /// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_P_Selected")]
		[DefaultValue(false)]
		public bool Selected
		{
			get
			{
				return this.GetValue(ClientUIFlags.Selected, false, ClientUIFlagType.Boolean);
			}
			set
			{
                // Selection is routed through the viewer so it can keep the selected state of all
                // items consistent; with no owning control, setting this does nothing.
                if (ControlMain != null)
                    ((WebImageViewer)ControlMain).SetSelectedItem(Index, value);
			}
		}

        /// <summary>
        /// CSS class applied to the list item.
        /// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_P_CssClass")]
		[DefaultValue("")]
		public string CssClass
		{
			get
			{
				return this.GetValue(8, string.Empty);
			}
			set
			{
				this.SetValue(8, value);
			}
		}

        /// <summary>
        /// CSS class defined for the list item in its disabled state.
        /// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_P_DisabledCssClass")]
		[DefaultValue("")]
		public string DisabledCssClass
		{
			get
			{
				return this.GetValue(11, string.Empty);
			}
			set
			{
				this.SetValue(11, value);
			}
		}

        /// <summary>
        /// CSS class defined for the list item in its selected state.
        /// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_P_SelectedCssClass")]
		[DefaultValue("")]
		public string SelectedCssClass
		{
			get
			{
				return this.GetValue(9, string.Empty);
			}
			set
			{
				this.SetValue(9, value);
			}
		}

        /// <summary>
        /// CSS class defined for the list item in its hover state.
        /// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_P_HoverCssClass")]
		[DefaultValue("")]
		public string HoverCssClass
		{
			get
			{
				return this.GetValue(10, string.Empty);
			}
			set
			{
				this.SetValue(10, value);
			}
		}

        /// <summary>
        /// The numeric index value of the this ImageItem in the 
        /// <see cref="ImageItemCollection"/> that is it's owner.
        /// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Index
        {
            get
            {
                // The value is -1 when the item is not owned by an ImageItemCollection.
                ImageItemCollection c = this.Owner as ImageItemCollection;
                if (c != null)
                    return c.IndexOf(this);
                else
                    return -1;
            }

        }

        #region Overriden Properties
        /// <summary>
        /// The count of persisted properties on this instance.
        /// </summary>
        protected override int PropCount
		{
			get
			{
				// The count covers the slots used here (5 to 11) plus those of the base class.
				return 12;
			}
        }

        /// <summary>
        ///  Full address of the object in the control hierarchy.
        /// </summary>
		protected internal override string FullAddress
		{
			get
			{
				// The client address is the item's index, so it changes when earlier items are
				// inserted or removed.
				return this.Index.ToString(CultureInfo.InstalledUICulture);
			}
		}

        #endregion //Overriden Properties

        #region Overridden Methods

        /// <summary>
        /// Method that is used to serialize the client properties of the control to be used during the post back operations.
        /// This method should be overriden by any class that wishes to chnage to implementation.
        /// </summary>
        protected override void SaveClientProperties()
        {
            int styleIndex;

            styleIndex = (int)ImageViewerRoles.Image;

            //check orientation
            if (((WebImageViewer)ControlMain).Orientation == Orientation.Vertical)
                styleIndex = (int)ImageViewerRoles.Image_Vert;


            // The style class is chosen by orientation and combined with the item's own CssClass
            // before it is sent to the client.
            WriteClientOnlyProperty("fullCssClass", ((WebImageViewer)ControlMain).RunBot.StyleBot.GetStyleClassString(styleIndex, this.CssClass));
            
            base.SaveClientProperties();
        }
		#endregion //Overridden Methods
		#region ICloneable Members

        /// <summary>
        /// Returns a clone of this object.
        /// </summary>
        object ICloneable.Clone()
		{
			return this.Clone();
		}

        /// <summary>
        /// Returns a clone of this ImageItem.
        /// </summary>
		public ImageItem Clone()
		{
			// The copy takes URL, alt text, enabled state, navigation, tooltip and target only;
			// hover URL, CSS classes and selection are not carried over.
			return new ImageItem(null, null, null) 
			{
                AltText = this.AltText,
				Enabled = this.Enabled,
				ImageUrl = this.ImageUrl,
				NavigateUrl = this.NavigateUrl,
                ToolTip = this.ToolTip,
				Target = this.Target
			};
		}

		#endregion //ICloneable Members

        #region overriden Methods

        /// <summary>
        /// Sets flags with their default value if not already set.
        /// </summary>
        protected override void EnsureFlags()
        {
            base.EnsureFlags();

            //set flags
            this.EnsureFlag(ClientUIFlags.Selectable, DefaultableBoolean.True);
            // Items are selectable and visible by default, but cannot be dragged or dropped.
            this.EnsureFlag(ClientUIFlags.Draggable, DefaultableBoolean.False);
            this.EnsureFlag(ClientUIFlags.Droppable, DefaultableBoolean.False);
            this.EnsureFlag(ClientUIFlags.Visible, DefaultableBoolean.True);
        }

        #endregion    //overriden Methods

        #region Internal Methods

        internal void UpdateSelectedState(bool value)
        {
            // This writes the flag directly, without going through the viewer, and is used when
            // the viewer itself changes selection.
            this.SetValue(ClientUIFlags.Selected, value);
        }


        #region Callback

        internal void LoadCallbackProps(Dictionary<string, object> list)
        {
            this.LoadClientPropsTransactionList(list);
        }
        #endregion //Callback


        #endregion //Internal Methods






        #region Template Stub Methods

        /// <summary>
        /// Template stub, not supported in the image viewer
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public ITemplate Template
        {
            // Templates are not supported, so these members return fixed empty values.
            get { return null; }
        }

        /// <summary>
        /// Template stub, not supported in the image viewer
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool HasTemplate
        {
            get { return false; }
        }


        /// <summary>
        /// Template stub, not supported in the image viewer
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string TemplateId
        {
            get { return ""; }
        }

        #endregion    // Template Stub Methods


    }
}
