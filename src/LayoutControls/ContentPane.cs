using System;
using System.Text;

using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;

namespace Infragistics.Web.UI.LayoutControls
{
	/// <summary>
	/// Allows internal loading of external url as part of the current page. Can host user control as the content. 
	/// Can be used as a substitution of FrameControl.
	/// </summary>
	[PersistenceModeAttribute(PersistenceMode.InnerProperty)]
	[PersistChildren(false)]
	public class ContentPane : LayoutPane
	{
        #region Constructor
        public ContentPane()
            : base ()
		{
		}
        #endregion //Constructor
        #region ViewState Constants and Properties

        private const string CssClassID = "C";
        /// <summary>
        /// Name url of external user control to load in the content. Can be combined with contentUrl or override it. 
        /// </summary>
		private const string UserControlUrlID = "UCU";
        /// <summary>
        /// Show frame border around these content.
        /// </summary>
		internal const string FrameBorderID = "FB";
        /// <summary>
        /// Affects the behavior of the internal frame scrolling
        /// </summary>
		private const string FrameScrollingID = "FS";
        /// <summary>
        /// Title of the internal frame - describes the content.
        /// </summary>
		private const string FrameTitleID = "FT";

        #region ContentUrl property

        /// <summary>
        /// Url of external html to load in the content
        /// </summary>
        [LocalizedDescription("LD_ContentPane_P_ContentUrl")]
		[NotifyParentProperty(true), DefaultValue("")]
		[LocalizedCategory("LC_Behavior")]
		public string ContentUrl
		{
			get
			{
				// ContentUrl is stored under numeric slot 4 rather than a string key; the other
				// properties here use string ids.
				return (string)GetValue(4, string.Empty);
			}
			set
			{
				// Only a real change marks the content as modified, so setting the same url again
				// does not force a rebuild of the template.
				if (ContentUrl != value)
				{
					_isContentModified = true;
				}
				SetValue(4, value);
			}
		}
		#endregion

		#region FrameBorder property
		/// <summary>
		/// Show FrameBorder (of the enclosing internal frame)
		/// </summary>
		[NotifyParentProperty(true),
        DefaultValue(DefaultableBoolean.NotSet),
        LocalizedDescription("LD_ContentPane_P_FrameBorder"),
        LocalizedCategory("LC_Appearance")]
		public virtual DefaultableBoolean FrameBorder
		{
			get
			{
                return (DefaultableBoolean)GetValue(FrameBorderID, (int)DefaultableBoolean.NotSet);
			}
			set
			{
				SetValue(FrameBorderID, value);
			}
		}
		#endregion

		#region FrameScrolling property

		/// <summary>
		/// Show FrameScrolling (of the enclosing internal frame)
		/// </summary>
		[NotifyParentProperty(true), 
        DefaultValue(DefaultableBoolean.NotSet),
        LocalizedDescription("LD_ContentPane_P_FrameScrolling"),
        LocalizedCategory("LC_Behavior")]
		public DefaultableBoolean FrameScrolling
		{
			get
			{
                return (DefaultableBoolean)GetValue(FrameScrollingID, (int)DefaultableBoolean.NotSet);
			}
			set
			{
				SetValue(FrameScrollingID, value);
			}
		}
		#endregion

		#region UserControlUrl property

        /// <summary>
        /// Url of external user control (.ascx) to load into the content. 
        /// This apears to override contentUrl. </summary>
        /// <remarks>
        /// Can be combined with Template below, which will be merged with template in the user control. If some ids are repeated, Template control takes precedence.</remarks>
        [LocalizedDescription("LD_ContentPane_P_UserControlUrl")]
		[NotifyParentProperty(true), DefaultValue(""), LocalizedCategory("LC_Behavior")]
		public string UserControlUrl
		{
			get
			{
				return (string)GetValue(UserControlUrlID, string.Empty);
			}
			set
			{
				if (value == null)
					value = string.Empty;
				// The comparison ignores case, so "Foo.ascx" and "foo.ascx" count as the same url
				// and nothing is reset.
				if (UserControlUrl.ToLowerInvariant().Equals(value.ToLowerInvariant()))
					return;

				// Clearing the template and the loaded flag lets the next Template read reload the
				// new user control through EnsureUserControl.
				base.Template = null;
				_userLoaded = false;
				_isContentModified = true;
				SetValue(UserControlUrlID, value);

				// This runs after the new url is stored, so an override that rebuilds content sees
				// the new value.
				UserControlChanged();
			}
		}
		#endregion

		#region FrameTitle Property
		/// <summary>
        /// Title - description of the content - of the enclosing internal frame. Default value '[Default]' means that ContentUrl will be used instead. 
        /// </summary>
        [LocalizedDescription("LD_ContentPane_P_FrameTitle")]
        [NotifyParentProperty(true), DefaultValue("[Default]"), LocalizedCategory("LC_Behavior")]
		public string FrameTitle
		{
			get
			{
				return (string)GetValue(FrameTitleID, "[Default]");
			}
			set
			{
				SetValue(FrameTitleID, value);
			}
		}
		#endregion
		#endregion //ViewState Constants and Properties

		#region Template Property
		/// <summary>
		/// Template of the content. Overrides UserControlUrl
		/// </summary>
		/// <remarks>
        /// Can be combined with UserControlUrl, which will merge these control into template in loaded user control. If some ids are repeated, Template takes control takes precedence.
        /// </remarks>
		[TemplateInstance(TemplateInstance.Single)]
		[TemplateContainer(typeof(TemplateContainer))]
		[DefaultValue(null)]
		public override ITemplate Template
		{
			// Reading Template may load the user control first, so the first read can replace
			// base.Template as a side effect.
			get
			{
				// if deserialized ensureUserControl
				EnsureUserControl();
				return base.Template;
			}
			set
			{
				// Assigning the same template instance leaves the modified and loaded flags
				// untouched.
				if (base.Template != value)
				{
					_isContentModified = true;
					_userLoaded = false;
				}
				base.Template = value;
			}
		}
		#endregion

		#region Overriden Properties

		/// <summary>
		/// This property is not leveraged in ContentPane.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Unit Height
		{
			get { return base.Height; }
			set { base.Height = value; }
		}

		/// <summary>
		/// This property is not leveraged in ContentPane.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Unit Width
		{
			get { return base.Width; }
			set { base.Width = value; }
		}

		/// <summary>
		/// This property is not leveraged in ContentPane.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override short TabIndex
		{
			get { return base.TabIndex; }
			set { base.TabIndex = value; }
		}

		/// <summary>
		/// This property is not leveraged in ContentPane.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override bool Enabled
		{
			get { return base.Enabled; }
			set { base.Enabled = value; }
		}

		/// <summary>
		/// This property is not leveraged in ContentPane.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override bool EnableTheming
		{
			get { return base.EnableTheming; }
			set { base.EnableTheming = value; }
		}


		/// <summary>
		/// This property is not leveraged in ContentPane.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override bool EnableViewState
		{
			get { return base.EnableViewState; }
			set { base.EnableViewState = value; }
		}

		/// <summary>
		/// This property is not leveraged in ContentPane.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override string AccessKey
		{
			get { return base.AccessKey; }
			set { base.AccessKey = value; }
		}

		/// <summary>
		/// This property is not leveraged in ContentPane.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override string SkinID
		{
			get { return base.SkinID; }
			set { base.SkinID = value; }
		}

		#endregion

		#region CssClass property

		/// <summary>
		/// Class to be applied to the content HTML element.
		/// </summary>
		[NotifyParentProperty(true), DefaultValue("")]
		[LocalizedDescription("LD_P_CssClass")]
		[LocalizedCategory("LC_Appearance")]
		public string CssClass
		{
            get
            {
                return (string)GetValue(CssClassID, string.Empty);
            }
            set
            {
				SetValue(CssClassID, value);
            }
		}
		#endregion

		/// <summary>
		/// This overrides the base property count with 5.
		/// </summary>
		protected override int PropCount { get { return 5; } }

		public override string ID 
		{ 
			get
			{
				// During RenderControl the ID reads as null, so the base render does not write
				// this pane's id into the markup.
				return _renderTime ? null : base.ID;
			}
			set
			{
				base.ID = value;
			}
		}
		/// <summary>
		/// Locates a control within the hierarchy of the ContentPane. 
		/// </summary>
		/// <param name="id">The ID of the control to search the hierarchy for.</param>
		/// <returns></returns>
		public System.Web.UI.Control FindChildControl(string id)
		{
			return FindControlRecursive(this, id);
		}
		/// <summary>
		/// This searches depth first. A match from FindControl is accepted only when its ID equals
		/// the requested id, ignoring case, or is the last segment after ':' or '$'. For example,
		/// "panel$Name" matches a control with ID "name".
		/// </summary>
		private System.Web.UI.Control FindControlRecursive( System.Web.UI.Control cc, string id )
		{
			// A null control, or one with no children, gives null and ends this branch.
			if (cc == null || !cc.HasControls())
				return null;
			Control ctrl;
			foreach (Control c in cc.Controls)
			{
				Control g = c.FindControl(id);
				if (g != null)
				{
					// After a match attempt, the id stays lowercased for the deeper recursive
					// calls.
					id = id.ToLower(CultureInfo.InvariantCulture);
					string s = g.ID.ToLower(CultureInfo.InvariantCulture);
					if (id.Equals(s) ||
						id.EndsWith(":" + s) ||
						id.EndsWith("$" + s))
					{
						return g;
					}
				}
				ctrl = FindControlRecursive(c, id);
				if (ctrl != null)
				{
					g = ctrl;
					return g;
				}
			}
			return null;
		}

		public override void RenderControl(System.Web.UI.HtmlTextWriter writer)
		{
			// The flag is not reset if the base render throws, so ID would keep returning null
			// afterwards.
			_renderTime = true;
			base.RenderControl(writer);
			_renderTime = false;
		}

		internal bool _loadUrl = true;
        
        internal void SetAsync()
		{
			_async = true;
		}

		private bool _renderTime;
		private bool _async;

		internal bool _isContentModified;

		/// <summary>
		/// Override rendering of the content.
		/// </summary>
		/// <param name="writer">HtmlTextWriter to write out markup</param>
		protected override void RenderContents( System.Web.UI.HtmlTextWriter writer)
		{
			string url = ContentUrl;
			// Urls of 0 or 1 characters are treated as unset, and user control or template content
			// is rendered instead.
			if (url.Length > 1)
			{
				// When loading is deferred, the frame gets an empty javascript source so it exists
				// but fetches nothing.
				if (!_loadUrl)
					url = "javascript:''";

				// render iframe element using contentUrl
				writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Src, url);
				writer.AddAttribute("marginheight", "0");
				writer.AddAttribute("marginwidth", "0");
				writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.Width, "100%");
				writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.Height, "100%");
                DefaultableBoolean frameBorder = FrameBorder;
                // With NotSet no attribute is written, so the browser default applies.
                if (frameBorder != DefaultableBoolean.NotSet)
                {
                    writer.AddAttribute("frameborder", frameBorder == DefaultableBoolean.True ? "1" : "0");
                }

                DefaultableBoolean frameScrolling = FrameScrolling;
                if (frameScrolling != DefaultableBoolean.NotSet)
                {
                    writer.AddAttribute("scrolling", frameScrolling == DefaultableBoolean.True ? "yes" : "no");
                }

				string title = FrameTitle;
				// The "[Default]" marker makes the frame title fall back to the url that was
				// actually rendered. That may be the javascript placeholder.
				if ( title.Equals("[Default]") )
					title = url;
				writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Title, title);
				writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Iframe);
                string fallbackText = SR.GetString("LS_ContentPane_IFrameContent");
                // If the localized string is empty or missing, built-in English text is shown as
                // the fallback.
                writer.Write(string.IsNullOrEmpty(fallbackText) ? "Your browser does not support inline frames" : fallbackText);
				writer.RenderEndTag();
				return;
			}

			// An async pane renders only a placeholder. Its real content is expected to arrive
			// later.
			if ( _async )
			{
				writer.Write("&nbsp;");
				return;
			}


			// Reading Template here can trigger loading of the user control before children are
			// checked.
			if ( Template != null || HasControls())
			{
				RenderChildren(writer);
				return;
			}

			if (HasTemplate) // control is DataBound
				TemplateContainer.RenderControl(writer);
			else
				writer.Write("&nbsp;");
		}

		#region LoadUserControl and tieBack

		private bool _userLoaded;
		
		// user defined templates.
		private void EnsureUserControl()
		{
			// Loading happens at most once until the url or template changes and resets the flag.
			if ( _userLoaded)
				return;
			string url = UserControlUrl;
			// Urls shorter than 2 characters, a missing Page, or design mode skip loading. In
			// those cases the flag stays false, so a later call retries.
			if ( url.Length < 2 || Page == null || DesignMode)
				return;
			// If loading fails with a null reference, an HTTP error or a bad argument, the
			// exception is swallowed. The pane then stays without a template and will retry on the
			// next read.
			try
			{
                base.Template = Page.LoadTemplate(url);
				_userLoaded = true;
			}
			catch(NullReferenceException)
			{
				return;
			}
			catch(HttpException)
			{
				return;
			}
			catch(ArgumentException)
			{
				return;
			}
		}
		#endregion

		#region Internal


		/// <summary>
		/// Called when the user control url has changed.
		/// </summary>
		protected internal virtual void UserControlChanged()
		{
		}

        /// <summary>
        /// Determines if it is url of a user control (true), 
        /// a regilar url of a content html (false), or non of those (NotSet)
        /// </summary>
        /// <returns></returns>
        internal DefaultableBoolean HasContentOrUserUrl()
		{
			// ContentUrl is checked first, so a content url wins over a user control url when both
			// are set.
			if (ContentUrl.Length > 1)
				return DefaultableBoolean.True;
			
			if (UserControlUrl.Length > 1)
				return DefaultableBoolean.False;

			return DefaultableBoolean.NotSet;
		}


		/// <summary>
		/// This is for design time: it writes a label and the active url in styled divs, or nothing
		/// when neither url is set.
		/// </summary>
		internal void RenderDesignUrl(System.Web.UI.HtmlTextWriter writer)
		{
            DefaultableBoolean isContentUrl = HasContentOrUserUrl();
			if ( isContentUrl == DefaultableBoolean.NotSet)
				return;

			writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.PaddingLeft, "10px");
			writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.PaddingTop, "10px");
			writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.FontFamily, "verdana");
			writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.FontSize, "11px");
			writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.Color, "#003090");
			writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Div);

			writer.Write( isContentUrl == DefaultableBoolean.True ? "ContentUrl:" : "UserControlUrl:");
			writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.FontWeight, "bold");
			writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.TextDecoration, "underline");
			writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.PaddingTop, "4px");
			writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Div);

			writer.Write( isContentUrl == DefaultableBoolean.True ? ContentUrl : UserControlUrl);

			writer.RenderEndTag();
			writer.RenderEndTag();
		}

		#endregion //Internal
	}
}
