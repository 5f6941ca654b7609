using System;
using System.Text;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

using Infragistics.Web.UI;

namespace Infragistics.Web.UI.LayoutControls
{
	/// <summary>
	/// TabScrollButton represents the UI visual state of a scroll button for one of the Next or Previous buttons in TabScrollButtons.
	/// </summary>
    [
    Serializable()
    ]
    public class TabScrollButton
    {
        /// <summary>
        /// Keys run "TSB0" to "TSB6" in order, because Reset and IsEmpty rebuild them as "TSB" + i;
        /// index 5 is the alt text and is handled apart from the rest.
        /// </summary>
        private const String CssClassID = "TSB0";
        private const String ImageUrlID = "TSB1";
        private const String HoverImageUrlID = "TSB2";
        private const String PressedImageUrlID = "TSB3";
        private const String DisabledImageUrlID = "TSB4";
        private const String ImageAltTextID = "TSB5";
		private const String ToolTipID = "TSB6";

        /// <summary>
        /// Must equal the number of TSB keys above.
        /// </summary>
        private const int NumberOfProps = 7;

        private TabScrollButtons _owner;
        /// <summary>
        /// The prefix keeps the previous and next buttons from colliding in the shared store: the
        /// owner uses "A" and "B", so the previous button's CSS class is kept under "ATSB0".
        /// </summary>
        private String _prefix = "A";

        internal TabScrollButton( TabScrollButtons owner, String prefix )
        {
            _owner = owner;
            _prefix = prefix;
        }

        /// <summary>
        /// String representation of object
        /// </summary>
        /// <returns>String representation of object</returns>
        public override String ToString()
        {
            if (this.IsEmpty)
                return String.Empty;

            String rvs = Shared.SR.GetString("LD_HasData");
            if (rvs != null && rvs.Length > 0)
                return rvs;
            return "(Has Data)";
        }

        /// <summary>
        /// Gets/sets the CSS class to be applied to the UI.
        /// </summary>
        [
        DefaultValue(""),
        LocalizedDescription("LD_TabScrollButton_P_CssClass"),
        NotifyParentProperty(true)
        ]
        public String CssClass
        {
            get { return this.GetValue(TabScrollButton.CssClassID); }
            set { this.SetValue(TabScrollButton.CssClassID, value); }
        }

        /// <summary>
        /// Gets/sets the URL location for the image for the button.
        /// </summary>
        [
        LocalizedDescription("LD_TabScrollButton_P_ImageUrl"),
        System.Web.UI.UrlProperty(),
        DefaultValue(""),
        NotifyParentProperty(true),
        Editor(typeof(System.Web.UI.Design.UrlEditor), typeof(System.Drawing.Design.UITypeEditor))
        ]
        public String ImageUrl
        {
            get { return this.GetValue(TabScrollButton.ImageUrlID); }
            set { this.SetValue(TabScrollButton.ImageUrlID, value); }
        }

        /// <summary>
        /// Gets/sets the URL location for the hover image for the button.
        /// </summary>
        [
        LocalizedDescription("LD_TabScrollButton_P_HoverImageUrl"),
        System.Web.UI.UrlProperty(),
        DefaultValue(""),
        NotifyParentProperty(true),
        Editor(typeof(System.Web.UI.Design.UrlEditor), typeof(System.Drawing.Design.UITypeEditor))
        ]
        public String HoverImageUrl
        {
            get { return this.GetValue(TabScrollButton.HoverImageUrlID); }
            set { this.SetValue(TabScrollButton.HoverImageUrlID, value); }
        }

        /// <summary>
        /// Gets/sets the URL location for the pressed image for the Button.
        /// </summary>
        [
        LocalizedDescription("LD_TabScrollButton_P_PressedImageUrl"),
        System.Web.UI.UrlProperty(),
        DefaultValue(""),
        NotifyParentProperty(true),
        Editor(typeof(System.Web.UI.Design.UrlEditor), typeof(System.Drawing.Design.UITypeEditor))
        ]
        public String PressedImageUrl
        {
            get { return this.GetValue(TabScrollButton.PressedImageUrlID); }
            set { this.SetValue(TabScrollButton.PressedImageUrlID, value); }
        }

        /// <summary>
        /// Gets/sets the URL location for the disabled image for the button.
        /// </summary>
        [
        LocalizedDescription("LD_TabScrollButton_P_DisabledImageUrl"),
        System.Web.UI.UrlProperty(),
        DefaultValue(""),
        NotifyParentProperty(true),
        Editor(typeof(System.Web.UI.Design.UrlEditor), typeof(System.Drawing.Design.UITypeEditor))
        ]
        public String DisabledImageUrl
        {
            get { return this.GetValue(TabScrollButton.DisabledImageUrlID); }
            set { this.SetValue(TabScrollButton.DisabledImageUrlID, value); }
        }

        /// <summary>
        /// Gets/sets the text that displays where the image cannot be shown, such as in text-only browsers.
        /// </summary>
        [
        LocalizedDescription("LD_TabScrollButton_P_ImageAltText"),
        DefaultValue("[Default]"),
        NotifyParentProperty(true)
        ]
        public String ImageAltText
        {
            // Alt text defaults to the marker "[Default]" instead of empty; GetAltText swaps this
            // marker for a localized text, so an empty string stays a real choice that turns the
            // text off.
            get { return this.GetValue(TabScrollButton.ImageAltTextID, "[Default]"); }
            set { this.SetValue(TabScrollButton.ImageAltTextID, value); }
        }

        /// <summary>
        /// Gets/sets the text shown for the tooltip when hovering over the Scroll Button.
        /// </summary>
        [
        LocalizedDescription("LD_TabScrollButton_P_ToolTip"),
        DefaultValue(""),
        NotifyParentProperty(true)
        ]
        public String ToolTip
        {
            get { return this.GetValue(TabScrollButton.ToolTipID); }
            set { this.SetValue(TabScrollButton.ToolTipID, value); }
        }

        #region Public methods

        internal String GetValue( String id )
        {
            if (_owner == null)
                return String.Empty;

            // The owner receives the prefixed key, so these keys never meet the owner's unprefixed
            // TSB0 to TSB3 keys.
            return _owner.GetValue( this._prefix + id );
        }

        internal String GetValue( String id, String def )
        {
            if (_owner == null)
                return def;

            return _owner.GetValue(this._prefix + id, def);
        }

        internal void SetValue( String id, String val )
        {
            if (_owner == null)
                return;

            _owner.SetValue(this._prefix + id, val);
        }

        /// <summary>
        /// State-specific images fall back to ImageUrl when they are not set; for any state other
        /// than hover, pressed or disabled, ImageUrl is used directly.
        /// </summary>
        internal String GetImgUrl(int state)
        {
            String url = String.Empty;
            switch (state)
            {
                case (int)TabsScrollButtonState.Hover: url = this.HoverImageUrl; break;
                case (int)TabsScrollButtonState.Pressed: url = this.PressedImageUrl; break;
                case (int)TabsScrollButtonState.Disabled: url = this.DisabledImageUrl; break;
            }
            // A URL must be longer than one character to count as set, so a one-character value
            // also falls back to ImageUrl.
            if (url.Length > 1)
                return url;

            return this.ImageUrl;
        }

        /// <summary>
        /// Resets the properties to their default values.
        /// </summary>
        public void Reset()
        {
            if (_owner == null)
                return;

            for ( int i=0; i<NumberOfProps; ++i )
            {
                // The alt text is reset by assigning the marker rather than by clearing the key,
                // because an empty stored value would read back as empty text instead of
                // "[Default]".
                if ( i == 5 )
                {
                    if ( !this.ImageAltText.Equals("[Default]") )
                        this.ImageAltText = "[Default]";
                    continue;
                }

                if ( this.GetValue("TSB" + i).Length > 0 )
                    this.SetValue("TSB" + i, string.Empty);
            }
        }

        #endregion //Public methods

        /// <summary>
        /// Returns true if there are no properties that have been set.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool IsEmpty
        {
            get
            {
                if (_owner == null)
                    return true;

                for ( int i=0; i<NumberOfProps; ++i )
                {
                    // The alt text counts as set only when it differs from the marker; any other
                    // key counts once it is non-empty.
                    if ( i == 5 )
                    {
                        if ( !this.ImageAltText.Equals("[Default]") )
                            return false;
                        continue;
                    }
                    if ( this.GetValue("TSB" + i).Length > 0 )
                        return false;
                }
                return true;        
            }
        }
    }
}
