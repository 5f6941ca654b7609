using System;
using System.Text;
using System.Drawing.Design;
using Infragistics.Web.UI.Framework;
using System.ComponentModel;

namespace Infragistics.Web.UI.EditorControls
{
    /// <summary>
    /// Base type for rating images, holding CSS classes for each image state plus the tooltip
    /// format.
    /// </summary>
    public class RatingBaseImage : ObjectBase
    {
        #region Member Variables

        /// <summary>
        /// Integer slots 0 to 4 for the class properties; the tooltip format uses a string key.
        /// </summary>
        private const int ImageID = 0;
        private const int SelectedImageID = 1;
        private const int HoveredImageID = 2;
        private const int DisabledEmptyImageID = 3;
        private const int DisabledSelectedImageID = 4;

        #region ToolTipFormat

        /// <summary>
        /// String key, so it stays separate from the integer slots and from the "RI1" value key in
        /// RatingImageItem.
        /// </summary>
        private const string ToolTipFormatID = "RI0";
        // Caching the string resource as this will speed up the retrieval
        private string DefaultToolTipFormat = SR.GetString("LD_WR_P_ToolTipFormatString");

        #endregion ToolTipFormat
        #endregion Member Variables
        #region Constructors


        /// <summary>
        /// Initializes the RatingBaseImage object.
        /// </summary>
        public RatingBaseImage()
        {
        }



        #endregion //Constructors

        #region Base class overrides

        #region ImageCssClass
        /// <summary>
        /// Gets/sets an image class representing a empty image.
        /// </summary>
        [LocalizedDescription("LD_WR_P_EmptyImageUrl")]
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        public string ImageCssClass
        {
            get
            {
                // Empty string when no class is set.
                return this.GetValue<string>(ImageID,string.Empty);
            }
            set
            {
                this.SetValue(ImageID, value);
            }
        }
        #endregion ImageCssClass

        #region SelectedImageCssClass

        /// <summary>
        /// Gets/sets an image class representing a selected image.
        /// </summary>
        [LocalizedDescription("LD_WR_P_SelectedImageUrl")]
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        public string SelectedImageCssClass
        {
            get
            {
                return this.GetValue<string>(SelectedImageID, string.Empty);
            }
            set
            {
                this.SetValue(SelectedImageID, value);
            }
        }
        #endregion SelectedImageCssClass

        #region DisabledImageCssClass
        /// <summary>
        /// Gets/sets an image class representing a empty image when WebRating is disabled.
        /// </summary>
        [LocalizedDescription("LD_WR_P_EmptyImageUrl")]
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        public string DisabledImageCssClass
        {
            get
            {
                return this.GetValue<string>(DisabledEmptyImageID, string.Empty);
            }
            set
            {
                this.SetValue(DisabledEmptyImageID, value);
            }
        }
        #endregion DisabledImageCssClass

        #region DisabledSelectedImageCssClass
        /// <summary>
        /// Gets/sets an image class representing a selected image when WebRating is disabled.
        /// </summary>
        [LocalizedDescription("LD_WR_P_SelectedImageUrl")]
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        public string DisabledSelectedImageCssClass
        {
            get
            {
                return this.GetValue<string>(DisabledSelectedImageID, string.Empty);
            }
            set
            {
                this.SetValue(DisabledSelectedImageID, value);
            }
        }
        #endregion DisabledSelectedImageCssClass

        #region HoveredImageCssClass
        /// <summary>
        /// Gets/sets an image class representing a hovered image.
        /// </summary>
        [LocalizedDescription("LD_WR_P_HoveredImageUrl")]
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        public string HoveredImageCssClass
        {
            get
            {
                return this.GetValue<string>(HoveredImageID, string.Empty);
            }
            set
            {
                this.SetValue(HoveredImageID, value);
            }
        }
        #endregion HoveredImageCssClass

        #region ToolTipFormat


        /// <summary>
        /// Gets/sets a string tooltip for the webRating. Used when no custom helper is used.
        /// </summary>
        [LocalizedDescription("LD_WR_P_ToolTipFormat")]
        [NotifyParentProperty(true)]
        [LocalizedDefaultValue("LD_WR_P_ToolTipFormatString")]
        public virtual string ToolTipFormat
        {
            get
            {
                // Falls back to the cached localized default when nothing is set.
                return this.GetValue<string>(ToolTipFormatID, DefaultToolTipFormat);
            }
            
            set
            {
                this.SetValue(ToolTipFormatID, value);
            }
        }

        #endregion ToolTipFormat
        #endregion Base class overrides

        #region PropCount
        /// <summary>
        /// Returns the number of properties that this object has.
        /// </summary>
        protected override int PropCount { get { return 5; } }
        #endregion PropCount

        #region ToString

        /// <summary>
        /// Returns a string representation of this RatingBaseImage object.
        /// </summary>
        public override string ToString()
        {
            // Disabled classes are not checked, so an image that sets only disabled classes still
            // reports empty.
            if ((this.ImageCssClass.Length == 0)
                && (this.SelectedImageCssClass.Length == 0)
                && (this.HoveredImageCssClass.Length == 0)
                && (this.ToolTipFormat == this.DefaultToolTipFormat)
                )
            {
                return String.Empty;
            }
            string s = SR.GetString("LD_HasData");
            // Falls back to a fixed English text when the resource is missing or empty.
            return ((s != null && s.Length > 0) ? s : "(Has Data)");
        }
        #endregion ToString
    }
}
