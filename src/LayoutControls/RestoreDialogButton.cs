using System;
using System.ComponentModel;
using System.Web.UI;
using System.Drawing.Design;
using System.Web.UI.Design;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.LayoutControls
{
	public class RestoreDialogButton : DialogButton
	{
		protected const string RestoreImageUrlID = "r";
		protected const string RestoreImageHoverUrlID = "rh";
		protected const string RestoreImagePressedUrlID = "rp";

		/// <summary>
		/// The keys "r", "rh", "rp" and "ra" are also the client property names written in
		/// SaveClientOnlyProperties.
		/// </summary>
		protected const string RestoreAltTextID = "ra";

		#region constructor
		public RestoreDialogButton(RunBot runbot, string mkrName, string defaultAltText, string defaultRestoreAltText)
			: base(runbot, mkrName, defaultAltText)
		{
			_defaultRestoreAltText = defaultRestoreAltText;
            isRestore = false;
		}

		#endregion

		#region public properties

		/// <summary>
		/// Gets/sets a value for the restore button alternate text.
		/// </summary>
		[NotifyParentProperty(true), DefaultValue("[Default]"), LocalizedDescription("LD_DialogButton_P_RestoreAltText")]
		public virtual string RestoreAltText
		{
            // The DEFAULTALTTEXT marker means the restore alt text is unset. In that case
            // GetRenderAltText(true) returns the text given to the constructor.
            get { return GetValue(RestoreAltTextID, DEFAULTALTTEXT); }
            set { SetValue(RestoreAltTextID, value); }
		}

		/// <summary>
		/// Gets/sets a value for the image url of restore button.
		/// </summary>
		[LocalizedDescription("LD_DialogButton_P_RestoreImageUrl"), DefaultValue(""), NotifyParentProperty(true)]
		[Editor(typeof(System.Web.UI.Design.UrlEditor), typeof(UITypeEditor))]
		public virtual string RestoreImageUrl
		{
			get { return GetValue(RestoreImageUrlID, string.Empty); }
			set { SetValue(RestoreImageUrlID, value); }
		}

		/// <summary>
		/// Gets/sets a value for the restore button image url when mouse hovers over it.
		/// </summary>
		[LocalizedDescription("LD_DialogButton_P_RestoreImageHoverUrl"), DefaultValue(""), NotifyParentProperty(true)]
		[Editor(typeof(System.Web.UI.Design.UrlEditor), typeof(UITypeEditor))]
		public virtual string RestoreImageHoverUrl
		{
            get { return GetValue(RestoreImageHoverUrlID, string.Empty); }
			set { SetValue(RestoreImageHoverUrlID, value); }
		}

		/// <summary>
		/// Gets/sets a value for the restore button image url when mouse is pressed on it.
		/// </summary>
		[LocalizedDescription("LD_DialogButton_P_RestoreImageMouseDownUrl"), DefaultValue(""), NotifyParentProperty(true)]
		[Editor(typeof(System.Web.UI.Design.UrlEditor), typeof(UITypeEditor))]
		public virtual string RestoreImagePressedUrl
		{
			get { return GetValue(RestoreImagePressedUrlID, string.Empty); }
			set { SetValue(RestoreImagePressedUrlID, value); }
		}

		[LocalizedDescription("LD_DialogButton_P_Visible"), DefaultValue(false), NotifyParentProperty(true)]
		public override bool Visible
		{
			// Visible is stored in view state and defaults to false, unlike the usual control
			// default of true.
			get { return GetValue("v", false); }
			set { SetValue("v", value); }
		}
		#endregion

		#region public overrides

		public override bool IsEmpty
		{
			get
			{
                // The button counts as empty only when the base is empty and no restore property
                // differs from its default.
                return base.IsEmpty && DEFAULTALTTEXT.Equals( RestoreAltText )
                    && RestoreImageUrl.Length == 0 && RestoreImageHoverUrl.Length == 0 && RestoreImagePressedUrl.Length == 0;
			}
		}
		#endregion

        protected override void SaveClientOnlyProperties()
        {
            base.SaveClientOnlyProperties();
            // the plain alt text, whatever state the button was rendered in
            WriteClientOnlyProperty(AltTextID, GetRenderAltText(false));
            WriteClientOnlyProperty(RestoreAltTextID, GetRenderAltText(true));
            // The restore images fall back to the default names from SetupRestoreDefaultImages.
            // Those names are null until that method has been called.
            WriteClientOnlyProperty(RestoreImageUrlID, ResolveImageUrl(RestoreImageUrl, _defaultImageName));
            WriteClientOnlyProperty(RestoreImagePressedUrlID, ResolveImageUrl(RestoreImagePressedUrl, _defaultPressedName));
            WriteClientOnlyProperty(RestoreImageHoverUrlID, ResolveImageUrl(RestoreImageHoverUrl, _defaultHoverName));
        }

        /// <summary>
		/// Returns value false.
		/// </summary>
		protected override bool ResolveVisibleDefault()
		{
			return false;
		}

		#region private methods
		private string _defaultImageName;
		private string _defaultHoverName;
		private string _defaultPressedName;
		private string _defaultRestoreAltText;

		private bool isRestore = false;

		/// <summary>
		/// Returns the current state of the button.
		/// </summary>
		protected override string GetCurrentState()
		{
			// The "r" state is reported only while a Render call with isRestore set is in progress
			// or was the last one made.
			if ( isRestore )
            {
                return "r";
            }
			return base.GetCurrentState();
		}

		/// <summary>
		/// Returns the rendering alt text for the control. 
		/// </summary>
		/// <returns>A value for the renderAltText.</returns>
		protected override string GetRenderAltText()
		{
			return GetRenderAltText(isRestore);
		}

		/// <summary>
		/// This function returns restore alt text value or the default restore alt text value
		/// if RestoreAlText is not set.
		/// </summary>
		public string GetRenderAltText(bool restore)
		{
			if (restore)
			{
                if (DEFAULTALTTEXT.Equals(RestoreAltText))
                    return _defaultRestoreAltText;
                return RestoreAltText;
			}
            return base.GetRenderAltText();
		}

		/// <summary>
		/// Returns the restore image url for image control.
		/// </summary>
		/// <returns>A value for the Image url.</returns>
		protected override string GetRenderImageUrl()
		{
			if (isRestore == true)
			{
                return ResolveImageUrl(RestoreImageUrl, _defaultImageName);
			}
            return base.GetRenderImageUrl();
		}
		#endregion

		#region internal methods

		/// <summary>
		/// Sets up the default restore image file names for images.
		/// </summary>
		/// <param name="imageName">defaultImageUrl</param>
		/// <param name="hoverName">defaultImageHoverUrl</param>
		/// <param name="pressedName">defaultImageMouseDownUrl</param>
		public void SetupRestoreDefaultImages(string imageName, string hoverName, string pressedName)
		{
			_defaultHoverName = hoverName;
			_defaultImageName = imageName;
			_defaultPressedName = pressedName;
} 
		#endregion

        [EditorBrowsable(EditorBrowsableState.Never)]
		public override void Render(HtmlTextWriter writer)
        {
            Render(writer, false);
        }
        /// <summary>
        /// The restore flag is kept after rendering, so later calls to GetCurrentState and the alt
        /// text and image getters reflect the last render mode.
        /// </summary>
        public virtual void Render(HtmlTextWriter writer, bool isRestore)
		{
			this.isRestore = isRestore;
            base.Render(writer);
		}
	}
}
