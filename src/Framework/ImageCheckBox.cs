/*
 * Provides two image-based check box objects built on ImageObject. ImageCheckBox keeps a tri-state
 * value in property slot 0 and renders one of three fixed default image names chosen by that
 * state. GridCheckBox holds no state of its own. Instead it stores three optional image URLs under
 * string keys and maps a state passed in by the caller to a URL, using the defaults when a URL is
 * empty. It also overrides the inherited image, hover image, alt text, tooltip and visibility
 * getters with fixed values.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Drawing.Design;
using Infragistics.Web.UI;
using Infragistics.Web.UI.EditorControls;

namespace Infragistics.Web.UI.Framework
{
    /// <summary>
    /// A class as a base for a cell image which functions as a CheckBox
    /// </summary>
    public class ImageCheckBox : ImageObject
    {
        /// <summary>
        /// File names of the image for each state; both classes pass them through ResolveImageUrl.
        /// </summary>
        internal const string UncheckedImageDefault = "ig_checkbox_off.gif";
        internal const string CheckedImageDefault = "ig_checkbox_on.gif";
        internal const string PartialImageDefault = "ig_checkbox_partial.gif";

        private ObjectBase _owner;

        #region ImageCheckBox
        public ImageCheckBox(ObjectBase owner, RunBot runbot, string markerName, string defaultAltText)
            : base(runbot, markerName, defaultAltText)
        {
            this._owner = owner;
        }
        #endregion

        /// <summary>
        /// Initializes a object which tracks View State
        /// </summary>		
        protected ImageCheckBox(bool trackViewState)
            : base(trackViewState) { }



        /// <summary>
        /// Gets/Sets the state of the checkbox
        /// </summary>
        [LocalizedDescription("LD_P_CheckBoxState")]
        [DefaultValue( CheckBoxState.Unchecked )]
        [NotifyParentProperty(true)]
        public virtual CheckBoxState State
        {
            get
            {
                // Slot 0 is the only slot, since PropCount is 1. The stored int is cast back to
                // CheckBoxState, and 0 is used when nothing is stored.
                return (CheckBoxState) GetValue( 0, 0);
            }
            set
            {
                // Stored as its int value so that it fits the numeric slot the getter reads.
                SetValue( 0, (int)value );
            }
        }

        protected override string GetRenderImageUrl()
        {
            string url;
            // No custom URLs are consulted here. Any state other than Checked or Partial,
            // including an undefined value, renders the unchecked image.
            switch ( this.State )
            {
                case CheckBoxState.Checked:
                    url = CheckedImageDefault;
                    break;
                case CheckBoxState.Partial:
                    url = PartialImageDefault;
                    break;
                default:
                    url = UncheckedImageDefault;
                    break;
            }

            return this.ResolveImageUrl(  url, ""  );
        }

        /// <summary>
        /// Declares the single indexed property slot that State uses.
        /// </summary>
        protected override int PropCount
        {
            get
            {
                return 1;
            }
        }
    }

    public class GridCheckBox : ImageObject
    {
        internal const string UncheckedImageDefault = "ig_checkbox_off.gif";
        internal const string CheckedImageDefault = "ig_checkbox_on.gif";
        internal const string PartialImageDefault = "ig_checkbox_partial.gif";
        /// <summary>
        /// Keys under which GetValue and SetValue store the three custom image URLs.
        /// </summary>
        private const string CheckedUrlId = "gc1";
        private const string UncheckedUrlId = "gc2";
        private const string PartialCheckedUrlId = "gc3";

        /// <summary>
        /// Passes an empty marker name and an empty default alt text to ImageObject.
        /// </summary>
        public GridCheckBox(RunBot runbot)
            : base(runbot, "", "")
        {
        }

        protected GridCheckBox(bool trackViewState)
            : base(trackViewState)
        {
        }

        [DefaultValue("")]
        [LocalizedDescription("LD_P_CheckedImageUrl")]
        [Editor("Infragistics.Web.UI.Design.GridBehaviorImageBtnUrlEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [UrlProperty()]
        [NotifyParentProperty(true)]
        public virtual string CheckedImageUrl
        {
            // An empty value means GetRenderImageUrl falls back to the built-in checked image.
            get { return GetValue(CheckedUrlId, ""); }
            set { SetValue(CheckedUrlId, value); }
        }

        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_P_UncheckedImageUrl")]
        [DefaultValue("")]
        [Editor("Infragistics.Web.UI.Design.GridBehaviorImageBtnUrlEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [UrlProperty()]
        public virtual string UncheckedImageUrl
        {
            get { return GetValue(UncheckedUrlId, ""); }
            set { SetValue(UncheckedUrlId, value); }
        }

        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_P_PartialImageUrl")]
        [Editor("Infragistics.Web.UI.Design.GridBehaviorImageBtnUrlEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [DefaultValue("")]
        [UrlProperty()]
        public virtual string PartialImageUrl
        {
            get { return GetValue(PartialCheckedUrlId, ""); }
            set { SetValue(PartialCheckedUrlId, value); }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string ImageUrl
        {
            // Always returns empty; the image is chosen per state by GetRenderImageUrl instead.
            get { return string.Empty; } 
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string HoverImageUrl
        {
            get { return string.Empty; } 
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DefaultValue("")]
        public override string AltText
        {
            get { return string.Empty; } 
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool Visible
        {
            // Always reports visible.
            get { return true; } 
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string ToolTip
        {
            get { return string.Empty; } 
        }

        /// <summary>
        /// Maps the caller's state to a URL: the custom URL for that state when one is set,
        /// otherwise the matching default file. For example, Checked with an empty CheckedImageUrl
        /// resolves ig_checkbox_on.gif.
        /// </summary>
        public string GetRenderImageUrl(CheckBoxState state)
        {
            string url;
            switch (state)
            {
                case CheckBoxState.Checked:
                    url = CheckedImageUrl == string.Empty
                       ? CheckedImageDefault : CheckedImageUrl;
                    break;
                case CheckBoxState.Unchecked:
                    url = UncheckedImageUrl == string.Empty
                       ? UncheckedImageDefault : UncheckedImageUrl;
                    break;
                case CheckBoxState.Partial:
                    url = PartialImageUrl == string.Empty
                       ? PartialImageDefault : PartialImageUrl;
                    break;
                default:
                    // An undefined state uses the custom unchecked URL as it is, with no fallback
                    // to the default, so the result is empty when no custom unchecked URL is set.
                    url = UncheckedImageUrl;
                    break;
            }

            return ResolveImageUrl(url, "");
        }
    }
}
