using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.Design;
using System.Drawing.Design;
using Infragistics.Web.UI.Framework;
using Infragistics.Shared;

namespace Infragistics.Web.UI.LayoutControls
{
    /// <summary>
    /// SplitterButton defines the appearance of the UI that the end-user can
    /// click in to collapse and expand individual <see cref="SplitterPane"/>
    /// objects contained in a <see cref="WebSplitter"/>; the content of the class
    /// is used as the default value for any new buttons added to a 
    /// <see cref="SplitterBar"/>.
    /// </summary>
    public class SplitterButton : ObjectBase
    { 
        /// <summary>
        /// Short keys under which each value is stored in the base's state bag; renaming one breaks
        /// state saved under the old key.
        /// </summary>
        private const string ExpandImageUrlID = "E";
        private const string ExpandImageHoverUrlID = "EH";
        private const string CollapseImageUrlID = "C";
        private const string CollapseImageHoverUrlID = "CH";
        private const string ExpandAltTextID = "EA";
        private const string CollapseAltTextID = "CA";  
        #region Constructor
        /// <summary>
        /// Creates a new instance of the <see cref="SplitterButton"/> class.
        /// </summary>
        /// <param name="trackViewState">
        /// Whether or not the button properties should track view state and persist changed values across round trips.
        /// </param>
        public SplitterButton(bool trackViewState) : base(trackViewState) { }
        #endregion //Constructor
      
        #region Public Properties

        /// <summary>
        /// Gets or sets the AlternateText provided by the expand image.
        /// </summary>
        /// <remarks>
        /// Used by accessibility tools to provide an alternative to the image.
        /// </remarks>
        [LocalizedDescription("LD_SplitterButton_P_ExpandAltText")]
        [DefaultValue("[Default]")]
        [NotifyParentProperty(true)]
        public string ExpandAltText
        {
            get
            {
                // "[Default]" is the unset value, and IsEmpty compares against exactly this text,
                // so both must change together.
                return GetValue(ExpandAltTextID, "[Default]");
            }
            set
            {
                SetValue(ExpandAltTextID, value);
            }
        }

        /// <summary>
        /// Gets or sets the AlternateText provided by the collapse image.
        /// </summary>
        /// <remarks>
        /// Used by accessibility tools to provide an alternative to the image.
        /// </remarks>
        [LocalizedDescription("LD_SplitterButton_P_CollapseAltText")]
        [DefaultValue("[Default]")]
        [NotifyParentProperty(true)]
        public string CollapseAltText
        {
            get
            {
                // Same "[Default]" unset value as ExpandAltText, which IsEmpty also checks.
                return GetValue(CollapseAltTextID, "[Default]");
            }
            set
            {
                SetValue(CollapseAltTextID, value);
            }
        }

        /// <summary>
        /// Gets or sets the resolved URL of the image displayed when the pane containing
        /// this button is collapsed and can be expanded.
        /// </summary>
        [LocalizedDescription("LD_SplitterButton_P_ExpandImageUrl")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [UrlProperty]
        [Editor(typeof(UrlEditor), typeof(UITypeEditor))]
        public string ExpandImageUrl
        {
            get
            {
                return GetValue(ExpandImageUrlID, string.Empty);
            }
            set
            {
                SetValue(ExpandImageUrlID, value);
            }
        }

        /// <summary>
        /// Gets or sets the resolved URL of the image displayed when the mouse
        /// hovers over the expand image: <see cref="ExpandImageUrl"/>.
        /// </summary>
        [LocalizedDescription("LD_SplitterButton_P_ExpandImageHoverUrl")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [UrlProperty]
        [Editor(typeof(UrlEditor), typeof(UITypeEditor))]
        public string ExpandImageHoverUrl
        {
            get
            {
                return GetValue(ExpandImageHoverUrlID, string.Empty);
            }
            set
            {
                SetValue(ExpandImageHoverUrlID, value);
            }
        }

        /// <summary>
        /// Gets or sets the resolved URL of the active image, that is, the image
        /// that is born in mind when the pane containing this button is being
        /// (or has been) expanded.
        /// </summary>
        [LocalizedDescription("LD_SplitterButton_P_CollapseImageUrl")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [UrlProperty]
        [Editor(typeof(UrlEditor), typeof(UITypeEditor))]
        public string CollapseImageUrl
        {
            get
            {
                return GetValue(CollapseImageUrlID, string.Empty);
            }
            set
            {
                SetValue(CollapseImageUrlID, value);
            }
        }

        /// <summary>
        /// Gets or sets the resolved URL of the active image, that is, the image
        /// that is born in mind when the pane containing this button is being
        /// (or has been).
        /// </summary>
        [LocalizedDescription("LD_SplitterButton_P_CollapseImageHoverUrl")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [UrlProperty]
        [Editor(typeof(UrlEditor), typeof(UITypeEditor))]
        public string CollapseImageHoverUrl
        {
            get
            {
                return GetValue(CollapseImageHoverUrlID, string.Empty);
            }
            set
            {
                SetValue(CollapseImageHoverUrlID, value);
            }
        }
        #endregion //Public Properties

        #region Public Methods
        /// <summary>
        /// Returns true if there is no content to serialize for this 
        /// <see cref="SplitterButton"/> instance.
        /// </summary>	
        public override bool IsEmpty
        {
            get
            {
                // With no data possible the button is empty, and the property getters are never
                // consulted.
                if (!IsDataPossible) return true;
                // Alt texts count as set only when they differ from "[Default]"; URLs count as set
                // when non-empty.
                return
                ExpandAltText.Equals("[Default]") &&
                ExpandImageUrl.Length == 0 &&
                CollapseAltText.Equals("[Default]") &&
                ExpandImageHoverUrl.Length == 0 &&
                CollapseImageUrl.Length == 0 &&
                CollapseImageHoverUrl.Length == 0;
            }
        }

        /// <summary>
        /// Returns a string representation of this <see cref="SplitterButton"/> 
        /// object. If nothing has been set, such as default values, the returned
        /// value will be empty. If any values have been set, the returned value
        /// will be simply "(Has Data)". This method is used by the IG Splitter Control
        /// designer to populate the smart tasks menu.
        /// </summary>
        /// <returns> String </returns>
        public override string ToString()
        {
            // Returns an empty string for an untouched button so the designer shows nothing.
            if (this.IsEmpty) return string.Empty;
            string s = SR.GetString("LD_HasData");
            // Falls back to the literal text when the resource lookup returns null or an empty
            // string.
            return s == null || s.Length == 0 ? "(Has Data)" : s;
        }
        #endregion //Public Methods
    }
}
