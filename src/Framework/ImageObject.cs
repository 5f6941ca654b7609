using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Web.UI;

using IG_System = System;
using Infragistics.Web.UI.Framework.AppStyling;

using Infragistics.Web.UI;

namespace Infragistics.Web.UI.Framework
{
	
	#region ImageButton Code

	/// <summary>
	/// Base for the image parts of a control: keeps the URLs, alt text, visibility and tooltip, and
	/// writes them to the client under the one-letter keys below.
	/// </summary>
	public class ImageObject : ObjectBase
	{
		#region Members
		/// <summary>
		/// Serialized as the ImageUrl
		/// </summary>
		protected const string ImageUrlID             = "i";

		/// <summary>
		/// Serialized as the HoverImageUrl
		/// </summary>
		protected const string HoverImageUrlID        = "h";

		/// <summary>
		/// Serialized as the AltText value.
		/// </summary>
		protected const string AltTextID              = "a";

		/// <summary>
		/// Serialized as the Visible value
		/// </summary>
		protected const string VisibleID              = "v";

		/// <summary>
		/// Serialized as the currently content seen (as from the enum which identifies the stateful images)
		/// </summary>
		protected const string CurrentStateID         = "s";

		/// <summary>
		/// Key under which ToolTip is stored and serialized.
		/// </summary>
		protected const string ToolTipID              = "t";
		/// <summary>
		/// Value indicating the use of the default AltText of the image
		/// </summary>
		internal const string DEFAULTALTTEXT			= "[Default]";

		/// <summary>
		/// The default image names start empty and are set only by SetupDefaultImages; they stand
		/// in when no URL is given.
		/// </summary>
		private string _defaultImageName;
		private string _defaultHoverImageName;
		private string _defaultAltText;
		private string _markerName;
		private AppStyling.StyleBot _styleBot;
		/// <summary>
		/// Null allowed: Render then skips the marker attribute and ResolveImageUrl returns URLs
		/// unresolved.
		/// </summary>
		private RunBot _runBot;

		#endregion // Members

		#region Constructor

		/// <summary>
		/// The marker name is rendered as the "mkr" attribute; defaultAltText is shown while
		/// AltText keeps its default marker.
		/// </summary>
		public ImageObject(RunBot runbot,
							string markerName,
							string defaultAltText) : base(true)
		{
			_defaultImageName = "";
			_defaultHoverImageName = "";
			_defaultAltText = defaultAltText;

			_runBot = runbot;
			if (runbot != null)
			{
				_styleBot = _runBot.StyleBot;
			}
		
			_markerName = markerName;
		}

		/// <summary>
		/// Leaves the runbot, style bot, marker and defaults null, so the alt text then renders as
		/// null and is left out.
		/// </summary>
		protected ImageObject(bool trackViewState) : base(trackViewState)
		{ 
		}

		#endregion // Constructor

		#region Properties

			#region Public

            /// <summary>
            /// Gets or sets the URL of the image displayed when the mouse pointer is not hovering over <b>WebImageButton</b> is rendered.
            /// </summary>
            [NotifyParentProperty(true)]
            [UrlProperty]
			[DefaultValue("")]
			[Editor(typeof(System.Web.UI.Design.UrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
			[LocalizedDescription("LD_P_ImageButtonUrl")]
			public virtual string ImageUrl
			{
				get
				{
					return this.GetValue(ImageUrlID, "");
				}

				set
				{
					this.SetValue(ImageUrlID, value);
				}
			}

			/// <summary>
			/// Gets or sets the URL of the image displayed when the mouse pointer is hovering over <b>WebImageButton</b>.
			/// </summary>
            [NotifyParentProperty(true)]
            [UrlProperty]
			[DefaultValue("")]
			[Editor( typeof( System.Web.UI.Design.UrlEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
			[LocalizedDescription("LD_P_ImageButtonHoverUrl")]
			public virtual string HoverImageUrl
			{
				get
				{
					return this.GetValue(HoverImageUrlID, "");
				}

				set
				{
					this.SetValue(HoverImageUrlID, value);
				}
			}

			/// <summary>
			/// Gets or sets the alternate text for the image
			/// </summary>
            [NotifyParentProperty(true)]
            [Localizable(true)]
			[DefaultValue(DEFAULTALTTEXT)]
			[LocalizedDescription("LD_P_ImageButtonAltText")]
			public virtual string AltText
			{
				get
				{
                    // The default is the DEFAULTALTTEXT marker, not text; GetRenderAltText turns
                    // it into the given default text.
                    return this.GetValue(AltTextID, DEFAULTALTTEXT);
				}

				set
				{
					this.SetValue(AltTextID, value);
				}
			}

			/// <summary>
			/// Changes the visibility of the WebImageButton.
			/// </summary>
			[DefaultValue(true)]
            [NotifyParentProperty(true)]
			[LocalizedDescription("LD_P_ImageButtonVisible")]
			public virtual bool Visible
			{
				get
				{
					return this.GetValue(VisibleID, true);
				}

				set
				{
					this.SetValue(VisibleID, value);
				}
			}

			/// <summary>
			/// Gets/sets the tooltip for the control
			/// </summary>
			[DefaultValue("")]
            [NotifyParentProperty(true)]
            [Localizable(true)]
			[LocalizedDescription("LD_P_ImageButtonTooltip")]
			public virtual string ToolTip
			{
				get
				{
					return this.GetValue(ToolTipID, string.Empty);
				}
				set
				{
					this.SetValue(ToolTipID, value);
				}
			}

			#endregion // Public

			#region Overrides/Helpers

			/// <summary>
			/// Gets the number of properties this object will need in the client code
			/// </summary>
			protected override int PropCount 
			{ 
				get 
				{ 
					return 0; 
				} 
			}

			/// <summary>
			/// Gets the StyleBot used to resolve the ColorItem properties. 
			/// Refer to <see cref="AppStyling.StyleBot"/>
			/// </summary>
			protected AppStyling.StyleBot StyleBot
			{
				get
				{
					return _styleBot;
				}
			}

			protected RunBot RunBot
			{
				get { return _runBot; }
			}

			/// <summary>
			/// Indicates whether the object has any property values that should be serialized. Used by ObjectFactory.ConvertObjectToViewStateString
			/// </summary>
			public override bool IsEmpty
			{
				get
				{
					// An object that cannot hold data is always empty, whatever its values.
					if (!this.IsDataPossible)
						return true;

					// Empty only when every value equals its default, so nothing needs
					// serializing.
					return	this.ImageUrl.Length == 0 && 
							this.HoverImageUrl.Length == 0 && 
							DEFAULTALTTEXT.Equals(this.AltText) &&
							this.Visible == this.ResolveVisibleDefault() &&
							this.ToolTip.Length == 0;

				}
			}
			#endregion // Overrides/Helpers
		#endregion // Properties

		#region Methods

			#region Public

			/// <summary>
			/// Returns a string value indicating whether there's any data in this object.
			/// </summary>
			/// <returns></returns>
			public override string ToString ()
			{
				if (this.IsEmpty)
					return string.Empty;
				string hasData = SR.GetString("LD_HasData");
				// Falls back to fixed English text when the localized string is missing or empty.
				return IG_System.String.IsNullOrEmpty(hasData) ? "(Has Data)" : hasData;
			}

			#endregion // Public

			#region Helper

			/// <summary>
			/// A missing URL is replaced by the default; when both are empty the result is "",
			/// which the client write then leaves out.
			/// </summary>
			protected string ResolveImageUrl(string url, string defaultUrl)
			{
				if (IG_System.String.IsNullOrEmpty(url))
					url = defaultUrl;

				if (!IG_System.String.IsNullOrEmpty(url))
				{
					if (_styleBot != null)
						return _styleBot.ResolveImageUrl(url);
					
					return url;
				}

				return "";
			}

			/// <summary>
			/// Subclasses override this to say what visibility counts as default for IsEmpty.
			/// </summary>
			protected virtual bool ResolveVisibleDefault()
			{
				return true;
			}


			#endregion // Helper		

			#region Overrides/Helpers

			/// <summary>
			/// Called after the control has finished rendering during Control.OnPreRender or in Control.LoadViewState if EnableClientViewState is set to false.
			/// </summary>
			protected virtual void SaveClientOnlyProperties()
			{
				this.WriteClientOnlyProperty(ImageUrlID, this.ResolveImageUrl(this.ImageUrl, _defaultImageName));
				this.WriteClientOnlyProperty(HoverImageUrlID, this.ResolveImageUrl(this.HoverImageUrl, _defaultHoverImageName));
				// Writes under the same "s" key as CurrentStateID.
				this.WriteClientOnlyProperty("s", this.GetCurrentState());

			}

			protected virtual string GetCurrentState()
			{
				// By default the current state is the plain image key.
				return ImageUrlID;
			}

			protected virtual string GetRenderImageUrl()
			{
				return this.ResolveImageUrl(this.ImageUrl, _defaultImageName);
			}

			protected internal virtual string DefaultImageName
			{
				get { return _defaultImageName; }
			}

			protected virtual string GetRenderAltText()
			{
				// Compares against the marker value, so alt text set to the literal "[Default]"
				// also gets the default text.
				if (this.AltText == DEFAULTALTTEXT)
					return _defaultAltText;
				else
					return this.AltText;
			}
			protected override void SaveClientProperties()
			{
				base.SaveClientProperties();

				// A hidden image sends none of its URLs to the client.
				if (this.Visible)
					this.SaveClientOnlyProperties();
			}

			protected override void WriteClientOnlyProperty(string name, object prop)
			{
				// Casts to string, so only string values may pass through here; other types throw.
				// Empty and null values are never written.
				if (prop != null && !IG_System.String.IsNullOrEmpty((string)prop))
				{
					base.WriteClientOnlyProperty(name, prop);
				}
			}

			public virtual void Render(System.Web.UI.HtmlTextWriter writer)
			{
				string altText = this.GetRenderAltText();
				if (altText != null)
					writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Alt, altText);

				string tooltip = this.ToolTip;
				if (tooltip.Length > 0)
					writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Title, tooltip);

				if (_runBot != null && !IG_System.String.IsNullOrEmpty(_markerName))
				{
					this.RunBot.AddXAttribute(writer, "mkr", _markerName);
				}

				// src is always written, as "" when no URL and no default exist.
				writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Src, this.GetRenderImageUrl());

				writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Img);
				writer.RenderEndTag();
			}

			[EditorBrowsable(EditorBrowsableState.Never)]
			public void SetupDefaultImages(string defaultImageName, string defaultHoverImageName)
			{
				// Default names are only used when the matching URL property is empty.
				_defaultHoverImageName = defaultHoverImageName;
				_defaultImageName = defaultImageName;
			}

			#endregion // Overrides/Helpers

		#endregion // Methods
	}

	/// <summary>
	/// Adds a pressed-state image to the base image object.
	/// </summary>
	public class ImageButton : ImageObject
	{

		#region Members

		/// <summary>
		/// Serialized as the PressedImageUrl
		/// </summary>
		protected const string PressedImageUrlID         = "p";

		private string _defaultPressedImageName;
		#endregion // Members

		#region Constructor

		public ImageButton(RunBot runbot, string markerName, string defaultAltText) : base (runbot, markerName, defaultAltText)
		{
			// No pressed default until the three-name SetupDefaultImages is called.
			_defaultPressedImageName = "";
		}

		protected ImageButton(bool trackViewState) : base (trackViewState)
		{
		}

		#endregion // Constructor

		#region Properties

			#region Public

            /// <summary>
            /// Gets or sets the URL of the image displayed when the mouse pointer is pressing down on <b>WebImageButton</b>.
            /// </summary>
            [NotifyParentProperty(true)]
            [UrlProperty]
			[DefaultValue("")]
			[Editor(typeof(System.Web.UI.Design.UrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
			[LocalizedDescription("LD_P_ImageButtonPressedUrl")]
			public virtual string PressedImageUrl
			{
				get
				{
					return this.GetValue(PressedImageUrlID, "");
				}

				set
				{
					this.SetValue(PressedImageUrlID, value);
				}
			}

			#endregion // Public

			#region Overrides/Helpers

			/// <summary>
			/// Called after the control has finished rendering during Control.OnPreRender or in Control.LoadViewState if EnableClientViewState is set to false.
			/// </summary>
			protected override void SaveClientOnlyProperties()
			{
				base.SaveClientOnlyProperties();
				this.WriteClientOnlyProperty(PressedImageUrlID, this.ResolveImageUrl(this.PressedImageUrl, _defaultPressedImageName));
			}

			/// <summary>
			/// Indicates whether the object has any property values that should be serialized. Used by ObjectFactory.ConvertObjectToViewStateString
			/// </summary>
			public override bool IsEmpty
			{
				get
				{
					return base.IsEmpty && 
						this.PressedImageUrl.Length == 0;
				}
			}
			#endregion // Overrides/Helpers

		#endregion // Properties

		/// <summary>
		/// Sets the base defaults first, then the pressed one.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void SetupDefaultImages(string defaultImageName, string defaultHoverImageName, string defaultPressedImageName)
		{
			this.SetupDefaultImages(defaultImageName, defaultHoverImageName);
			_defaultPressedImageName = defaultPressedImageName;
		}
	}

	/// <summary>
	/// Adds a disabled-state image on top of the pressed-state button.
	/// </summary>
	public class DisabledImageButton : ImageButton
	{
		#region Members

		/// <summary>
		/// Serialized as the DisabledImageUrl
		/// </summary>
		protected const string DisabledImageUrlID = "d";

		private string _defaultDisabledImageName;

		#endregion // Members

		#region Constructor

		public DisabledImageButton(RunBot runbot, string markerName, string defaultAltText) : base (runbot, markerName, defaultAltText)
		{
			_defaultDisabledImageName = "";
		}

		protected DisabledImageButton(bool trackViewState) : base (trackViewState)
		{
		}

		#endregion // Constructor

		#region Properties

			#region Public

            /// <summary>
            /// Gets or sets the URL of the image displayed when the button is in the disabled state.
            /// </summary>
            [NotifyParentProperty(true)]
            [UrlProperty]
			[DefaultValue("")]
			[Editor(typeof(System.Web.UI.Design.UrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
			[LocalizedDescription("LD_P_ImageButtonDisabledImageUrl")]
			public virtual string DisabledImageUrl
			{
				get
				{
					return this.GetValue(DisabledImageUrlID, "");
				}

				set
				{
					this.SetValue(DisabledImageUrlID, value);
				}
			}
			#endregion // Public

			#region Overrides/Helpers

			/// <summary>
			/// Called after the control has finished rendering during Control.OnPreRender or in Control.LoadViewState if EnableClientViewState is set to false.
			/// </summary>
			protected override void SaveClientOnlyProperties()
			{
				base.SaveClientOnlyProperties();
				this.WriteClientOnlyProperty(DisabledImageUrlID, this.ResolveImageUrl(this.DisabledImageUrl, _defaultDisabledImageName));
			}

			/// <summary>
			/// Indicates whether the object has any property values that should be serialized. Used by ObjectFactory.ConvertObjectToViewStateString
			/// </summary>
			public override bool IsEmpty
			{
				get
				{
					return base.IsEmpty && 
						this.DisabledImageUrl.Length == 0;
				}
			}
			#endregion // Overrides/Helpers

		#endregion // Properties

		/// <summary>
		/// Chains to the three-name overload so all four defaults are set together.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void SetupDefaultImages(string defaultImageName, string defaultHoverImageName, string defaultPressedImageName, string defaultDisabledImageName)
		{
			this.SetupDefaultImages(defaultImageName, defaultHoverImageName, defaultPressedImageName);
			_defaultDisabledImageName = defaultDisabledImageName;
		}
	}
	#endregion //ImageButton
}
