/*
 * Holds the settings of the loading indicator shown during asynchronous postbacks and serializes
 * them into a bracketed, comma-separated array string. Each instance works in one of two modes.
 * With an owner, every property reads and writes the owner's keyed value store, and the private
 * fields are written but not read back. Without an owner, the fields are the storage. One instance
 * without an owner is created per request on demand in HttpContext.Items and starts enabled;
 * Render fills its gaps from style-set and web.config defaults and emits it only once.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Text;
using System.ComponentModel;
using System.Globalization;
using System.Drawing.Design;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.AppStyling;

namespace Infragistics.Web.UI {    /// <summary>
	/// Used to display a 'loading indicator' in response to asynchronous postbacks.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// An instance is either owned by a <see cref="Infragistics.Web.UI.Framework.RunBot"/>, which stores its values,
	/// or shared by the whole page through <see cref="Infragistics.Web.UI.AjaxIndicator.SharedAjaxIndicator"/>.
	/// </para>
	/// <seealso cref="Infragistics.Web.UI.AjaxIndicatorBlockArea"/>
	/// </remarks>
	public class AjaxIndicator
	{
		#region Private Vars

		/// <summary>
		/// Owner whose keyed store backs every property; it is null for the per-request page-wide
		/// instance, and every getter and setter branches on it.
		/// </summary>
		internal Infragistics.Web.UI.Framework.RunBot _owner;

		private DefaultableBoolean _relativeToControl;
		private RelativeLocation _location = RelativeLocation.NotSet;
		private AnimationEquationType _fadeInEquationType = AnimationEquationType.EaseInOut;
		private AnimationEquationType _fadeOutEquationType = AnimationEquationType.EaseInOut;

		#endregion //Private Vars

		#region Constructor

		/// <summary>
		/// Only an instance without an owner gets True as its Enabled default. With an owner the
		/// field stays NotSet, and the getter reads the owner's store instead.
		/// </summary>
		internal AjaxIndicator( Infragistics.Web.UI.Framework.RunBot rb )
		{
			_owner = rb;
			if ( rb == null )
				_enabled = DefaultableBoolean.True;
		}

		#endregion //Constructor

		#region Properties

		#region Public

		#region Enabled

        /// <summary>
        /// Determines whether the custom AJAX indicator is displayed.
        /// </summary>
        [NotifyParentProperty(true)
        , LocalizedDescription("LD_AI_P_Enabled")
        ]
        public DefaultableBoolean Enabled
        {
            // Enums are stored in the owner as int and cast back, with NotSet as the fallback when
            // nothing was stored.
            get
            {
                if ( _owner != null )
                    return (DefaultableBoolean)_owner.GetValue( EnabledID, (int)DefaultableBoolean.NotSet );
                else
                    return _enabled;
            }
            set
            {
                // The field is written even with an owner, but it is only read back when there is
                // none.
                _enabled = value;

                if ( _owner != null )
                    _owner.SetValue( EnabledID, (int)_enabled );
            }
        }

        /// <summary>
        /// returns whether the <b>Enabled</b> value differs from its default, which is
        /// <b>DefaultableBoolean.NotSet</b>, or <b>DefaultableBoolean.True</b> when shared
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Never )]
        protected bool ShouldSerializeEnabled()
        {
            // The default differs by mode. IsEmpty calls this, so it treats an unowned instance
            // with Enabled True as empty, and an owned one with NotSet as empty.
            return Enabled != (_owner != null ? DefaultableBoolean.NotSet : DefaultableBoolean.True);
        }

        /// <summary>
        /// A method that may be used to reset the value of the property
        /// so that it is not serialized.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Never )]
        public void ResetEnabled()
        {
            // Picks the same per-mode default that ShouldSerializeEnabled compares against, so
            // after this call that method returns false.
            if ( _owner == null )
                Enabled = DefaultableBoolean.True;
            else
                Enabled = DefaultableBoolean.NotSet;
        }

		#endregion //Enabled

		#region AltText

        /// <summary>
        /// Returns or sets the text that is displayed in browsers that support tool tips.
        /// </summary>
        [NotifyParentProperty(true)
        , LocalizedDescription("LD_AI_P_AltText")
        ]
        public string AltText
        {
            // Falls back in four steps: the owner's stored string, then the local field, then the
            // localized resource text, then the DefaultAltText constant. The result is therefore
            // never null.
            get
            {
                string val = null;
                if ( _owner != null )
                    val = (string)_owner.GetValue( AltTextID, (string)null );

                if ( val is string )
                    return val;

                string tmp = _altText;
                if ( tmp == null )
                    tmp = SR.GetString( "LD_AI_P_AltText_Default" );

                if ( tmp == null )
                    tmp = DefaultAltText;

                return tmp;
            }
            set
            {
                // Rebuilds the current effective text with the same fallbacks as the getter,
                // except that the local field is not consulted.
                string val = null;
                if ( _owner != null )
                    val = (string)_owner.GetValue( AltTextID, (string)null );

                string curr = null;
                if ( val is string )
                    curr = val;

                if ( curr == null )
                {
                    curr = SR.GetString( "LD_AI_P_AltText_Default" );
                }

                if ( curr == null )
                    curr = DefaultAltText;

                // Assigning a value equal to the effective text stores nothing, so setting the
                // localized default leaves ShouldSerializeAltText false. A null value never equals
                // a string here, so null always gets past this check and is assigned.
                if ( curr.Equals( value ) )
                    return;

                _altText = value;

                if ( _owner != null )
                    _owner.SetValue( AltTextID, (object)value );
            }
        }

        /// <summary>
        /// returns whether the <b>AltText</b> value should be serialized.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Never )]
        protected bool ShouldSerializeAltText()
        {
            // Only an explicitly stored text counts; the localized and constant fallbacks never
            // make this true.
            if ( _owner != null )
                return _owner.GetValue( AltTextID, (string)null ) != null;
            else
                return _altText != null;
        }

        /// <summary>
        /// A method that may be used to reset the value of the property
        /// so that it is not serialized.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Never )]
        public void ResetAltText()
        {
            // Clears both the owner's entry and the field, so the getter falls back to the
            // localized or constant text.
            if ( _owner != null )
                _owner.SetValue( AltTextID, (object)null );

            _altText = null;
        }

		#endregion //AltText

		#region CssClass
		
        /// <summary>
        /// Returns or sets which css class should be used as a style for AJAX indicator.
		/// </summary>
		[DefaultValue( "" )
        , NotifyParentProperty(true)
        , LocalizedDescription("LD_AI_P_CssClass")
        ]
		public string CssClass
		{
			get
			{
				// Unlike AltText, the string properties read from the owner fall back to an empty
				// string rather than to the field.
				if ( _owner != null )
					return _owner.GetValue( CssClassID, string.Empty );
				else
					return _cssClass;
			}

			set
			{
                // Null becomes empty, and double quotes and commas are removed because Render
                // writes the class inside a quoted array element. For example, " a,b\"c " is
                // trimmed to a,b"c, then loses the quote and the comma to become "abc".
                _cssClass = (value == null) ? string.Empty : value.Trim().Replace("\"", "").Replace(",", "");

                if ( _owner != null )
                    _owner.SetValue( CssClassID, _cssClass );
			}
		}

		#endregion //CssClass

		#region BlockCssClass

        /// <summary>
        /// Returns or sets which css class should be used as a style for the block element.
		/// </summary>
		[DefaultValue( "" )
        , NotifyParentProperty(true)
        , LocalizedDescription("LD_AI_P_BlockCssClass")
        ]
		public string BlockCssClass
		{
			get
			{
				if ( _owner != null )
					return _owner.GetValue( BlockCssClassID, string.Empty );
				else
					return _blockCssClass;
			}

			set
			{
				// Same cleanup as CssClass, since this name is also written quoted into the
				// rendered array.
				_blockCssClass = ( value == null ) ? string.Empty : value.Trim().Replace("\"", "").Replace(",", "");

                if ( _owner != null )
                    _owner.SetValue( BlockCssClassID, _blockCssClass );
			}
		}

		#endregion //BlockCssClass

		#region Text

        /// <summary>
        /// Returns or sets the HTML that should be used instead of the default imange-based indicator.
		/// </summary>
		[DefaultValue( "" )
        , NotifyParentProperty(true)
        , LocalizedDescription("LD_AI_P_Text")
        ]
		public string Text
		{
			get
			{
				if ( _owner != null )
					return _owner.GetValue( TextID, string.Empty );
				else
					return _innerHtml;
			}

			set
			{
				// Text is kept as given, HTML included; escaping happens in Render instead.
				_innerHtml = ( value == null ) ? string.Empty : value;

                if ( _owner != null )
                    _owner.SetValue( TextID, _innerHtml );
			}
		}

		#endregion //Text

		#region ImageUrl

        /// <summary>
        /// Returns or sets the URL of the image that should be used as an indicator.
		/// </summary>
		[DefaultValue( "" )
        , NotifyParentProperty(true)
        , LocalizedDescription("LD_AI_P_ImageUrl")
        ]
        [Editor(typeof(System.Web.UI.Design.UrlEditor), typeof(UITypeEditor))]
		public string ImageUrl
		{
			get
			{
				if ( _owner != null )
					return _owner.GetValue( ImageUrlID, string.Empty );
				else
					return _imageUrl;
			}

			set
			{
				// Null is normalized to empty so Render can test Length without a null check.
				_imageUrl = (value == null) ? string.Empty : value;

                if ( _owner != null )
                    _owner.SetValue( ImageUrlID, _imageUrl );
			}
		}

		#endregion //ImageUrl

		#region RelativeToControl

        /// <summary>
        /// Determines whether the indicator is positioned relative to the control.
		/// </summary>
		/// <remarks>
		/// <seealso cref="Infragistics.Web.UI.AjaxIndicator.Location"/>
		/// <seealso cref="Infragistics.Web.UI.AjaxIndicator.OffsetLeft"/>
		/// <seealso cref="Infragistics.Web.UI.AjaxIndicator.OffsetTop"/>
		/// </remarks>
		[DefaultValue( DefaultableBoolean.NotSet )
        , NotifyParentProperty(true)
        , LocalizedDescription("LD_AI_P_RelativeToControl")
        ]
		public DefaultableBoolean RelativeToControl
		{
			get
			{
				if ( _owner != null )
					return (DefaultableBoolean)_owner.GetValue( RelativeToControlID, (int)DefaultableBoolean.NotSet );
				else
					return _relativeToControl;
			}

			set
			{
				_relativeToControl = value;

                if ( _owner != null )
                    _owner.SetValue( RelativeToControlID, (int)_relativeToControl );
			}
		}

		#endregion //RelativeToControl

		#region BlockArea

        /// <summary>
        /// Determines whether the control or the whole page will be blocked while the indicator is shown.
		/// </summary>
		[DefaultValue( AjaxIndicatorBlockArea.NotSet )
        , NotifyParentProperty(true)
        , LocalizedDescription("LD_AI_P_BlockArea")
        ]
		public AjaxIndicatorBlockArea BlockArea
		{
			get
			{
				// Reads NotSet when the owner has nothing stored; with a control passed to Render,
				// that NotSet can then be filled from web.config.
				if ( _owner != null )
					return (AjaxIndicatorBlockArea)_owner.GetValue( BlockAreaID, (int)AjaxIndicatorBlockArea.NotSet );
				else
					return _blockArea;
			}

			set
			{
				_blockArea = value;

                if ( _owner != null )
                    _owner.SetValue( BlockAreaID, (int)_blockArea );
			}
		}

		#endregion //BlockArea

		#region OffsetLeft

        /// <summary>
        /// Returns or sets the number of pixels the indicator should be offset horizontally.
		/// </summary>
		/// <remarks>
		/// <seealso cref="Infragistics.Web.UI.AjaxIndicator.Location"/>
		/// <seealso cref="Infragistics.Web.UI.AjaxIndicator.OffsetTop"/>
		/// <seealso cref="Infragistics.Web.UI.AjaxIndicator.RelativeToControl"/>
		/// </remarks>
		[DefaultValue( null )
        , NotifyParentProperty(true)
        , LocalizedDescription("LD_AI_P_OffsetLeft")
        ]
		public int? OffsetLeft
		{
			get
			{
				if ( _owner != null )
				{
					// Nullable values are stored as a boxed int or null, and anything that is not
					// an int reads back as null.
					object o = _owner.GetValue( OffsetLeftID, (object)null );
					return ( o is int ) ? (int?)o : null;
				}
				else
					return _offsetLeft;
			}

			set
			{
				_offsetLeft = value;

				if ( _owner == null )
					return;

				// A null is passed to the owner as well, so clearing the property reaches the
				// store instead of being skipped.
				if ( value == null )
					_owner.SetValue( OffsetLeftID, (object)null );
				else
					_owner.SetValue( OffsetLeftID, value.Value );
			}
		}

		#endregion //OffsetLeft

		#region OffsetTop

        /// <summary>
        /// Returns or sets the number of pixels the indicator should be offset from the top.
		/// </summary>
		/// <remarks>
		/// <seealso cref="Infragistics.Web.UI.AjaxIndicator.Location"/>
		/// <seealso cref="Infragistics.Web.UI.AjaxIndicator.OffsetLeft"/>
		/// <seealso cref="Infragistics.Web.UI.AjaxIndicator.RelativeToControl"/>
		/// </remarks>
        [NotifyParentProperty(true)
        , LocalizedDescription("LD_AI_P_OffsetTop")
        , DefaultValue( null )
        ] 
		public int? OffsetTop
		{
			get
			{
				if ( _owner != null )
				{
					object o = _owner.GetValue( OffsetTopID, (object)null );

					return ( o is int ) ? (int?)o : null;
				}
				else
					return _offsetTop;
			}

			set
			{
				_offsetTop = value;

				if ( _owner == null )
					return;

				if ( value == null )
					_owner.SetValue( OffsetTopID, (object)null );
				else
					_owner.SetValue( OffsetTopID, value.Value );
			}
		}

		#endregion //OffsetTop

		#region Location

        /// <summary>
        /// Returns or sets the relative location of the indicator.
		/// </summary>
		/// <remarks>
		/// <seealso cref="Infragistics.Web.UI.AjaxIndicator.OffsetLeft"/>
		/// <seealso cref="Infragistics.Web.UI.AjaxIndicator.OffsetTop"/>
		/// <seealso cref="Infragistics.Web.UI.AjaxIndicator.RelativeToControl"/>
		/// </remarks>
		[DefaultValue(RelativeLocation.NotSet)
        , NotifyParentProperty(true)
        , LocalizedDescription("LD_AI_P_Location")
        ]
		public RelativeLocation Location
		{
			get
			{
				if ( _owner != null )
					return (RelativeLocation)_owner.GetValue( LocationID, (int)RelativeLocation.NotSet );
				else
					return _location;
			}

			set
			{
				_location = value;

                if ( _owner != null )
                    _owner.SetValue( LocationID, (int)_location );
			}
		}

		#endregion //Location

		#region FadeInEquationType

        /// <summary>
        /// Returns or sets the equation type used to animate the fade in effect.
		/// </summary>
		[DefaultValue( AnimationEquationType.EaseInOut )
        , NotifyParentProperty(true)
        , LocalizedDescription("LD_AI_P_FadeInEquationType")
        ]
		public AnimationEquationType FadeInEquationType
		{
			get
			{
				// The fallback here is EaseInOut, not NotSet, matching the field's initial value,
				// and Render always writes a number for this element.
				if ( _owner != null )
					return (AnimationEquationType)_owner.GetValue( FadeInEquationTypeID, (int)AnimationEquationType.EaseInOut );
				else
					return _fadeInEquationType;
			}

			set
			{
				_fadeInEquationType = value;

                if ( _owner != null )
                    _owner.SetValue( FadeInEquationTypeID, (int)_fadeInEquationType );
			}
		}

		#endregion //FadeInEquationType

		#region FadeOutEquationType

        /// <summary>
        /// Returns or sets the equation type used to animate the fade out effect.
		/// </summary>
		[DefaultValue( AnimationEquationType.EaseInOut )
        , NotifyParentProperty(true)
        , LocalizedDescription("LD_AI_P_FadeOutEquationType")
        ]
		public AnimationEquationType FadeOutEquationType
		{
			get
			{
				if ( _owner != null )
					return (AnimationEquationType)_owner.GetValue( FadeOutEquationTypeID, (int)AnimationEquationType.EaseInOut );
				else
					return _fadeOutEquationType;
			}

			set
			{
				_fadeOutEquationType = value;

                if ( _owner != null )
                    _owner.SetValue( FadeOutEquationTypeID, (int)_fadeOutEquationType );
			}
		}

		#endregion //FadeOutEquationType

		#region FadeInDuration

        /// <summary>
        /// Returns or sets the duration of the fade in effect.
		/// </summary>
        [NotifyParentProperty(true)
        , LocalizedDescription("LD_AI_P_FadeInDuration")
        , DefaultValue( null )
        ]
		public int? FadeInDuration
		{
			get
			{
				if ( _owner != null )
				{
					object o = _owner.GetValue( FadeInDurationID, (object)null );

					return ( o is int ) ? (int?)o : null;
				}
				else
					return _fadeInDuration;
			}

			set
			{
				// Negative durations are clamped to zero, so -50 becomes 0. Null is kept, since a
				// lifted comparison against null is false.
				if ( value < 0 && value != null )
					value = 0;

				_fadeInDuration = value;

				if ( _owner == null )
					return;

				if ( value == null )
					_owner.SetValue( FadeInDurationID, (object)null );
				else
					_owner.SetValue( FadeInDurationID, value.Value );
			}
		}

		#endregion //FadeInDuration

		#region FadeOutDuration

        /// <summary>
        /// Returns or sets the duration of the fade out effect.
		/// </summary>
        [NotifyParentProperty(true)
        , LocalizedDescription("LD_AI_P_FadeOutDuration")
        , DefaultValue( null )
        ]
		public int? FadeOutDuration
		{
			get
			{
				if ( _owner != null )
				{
					object o = _owner.GetValue( FadeOutDurationID, (object)null );

					return ( o is int ) ? (int?)o : null;
				}
				else
					return _fadeOutDuration;
			}

			set
			{
				// As with FadeInDuration, negatives are clamped to zero before anything is stored.
				if ( value < 0 && value != null )
					value = 0;

				_fadeOutDuration = value;

				if ( _owner == null )
					return;

				if ( value == null )
					_owner.SetValue( FadeOutDurationID, (object)null );
				else
					_owner.SetValue( FadeOutDurationID, value.Value );
			}
		}

		#endregion //FadeOutDuration

		#region SharedAjaxIndicator

        /// <summary>
        /// Returns an <see cref="Infragistics.Web.UI.AjaxIndicator"/> object that is shared by all controls on the page.
		/// </summary>
		public static AjaxIndicator SharedAjaxIndicator
		{
			get
			{
				// HttpContext.Items lives for one request, so the shared instance is created at
				// most once per request. Outside a request this returns null.
				HttpContext context = HttpContext.Current;

				if ( context == null || context.Items == null )
					return null;

				// An instance already stored under the key is reused, so every caller in the same
				// request gets the same object and the same _saved flag.
				AjaxIndicator _ai = context.Items[ ASYNC_INDICATOR_KEY ] as AjaxIndicator;

				if ( _ai != null )
					return _ai;

				// A null owner makes the instance keep its own values and start with Enabled set
				// to True.
				_ai = new AjaxIndicator( null );
				context.Items[ ASYNC_INDICATOR_KEY ] = _ai;
				return _ai;
			}
		}

		#endregion //SharedAjaxIndicator

		#region IsEmpty

        /// <summary>
		/// Returns whether this object has had its values set (not empty) or whether the object holds all default values (is empty).
		/// </summary>
		[Browsable( false )
        , DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
        ]
		public bool IsEmpty
		{
			get
			{
				// Compares every property with its default through the getters, so in owned mode
				// it reflects the owner's store. Enabled and AltText go through their
				// ShouldSerialize methods because their defaults are not plain constants.
				return RelativeLocation.NotSet == Location &&
                       DefaultableBoolean.NotSet == RelativeToControl &&
                       ShouldSerializeEnabled() == false &&

                       AjaxIndicatorBlockArea.NotSet == BlockArea &&
                        null == OffsetLeft &&
                        null == OffsetTop &&
                        0 == CssClass.Length &&
                        0 == ImageUrl.Length &&
                        0 == BlockCssClass.Length &&
                        0 == Text.Length &&
                        AnimationEquationType.EaseInOut == FadeInEquationType &&
                        AnimationEquationType.EaseInOut == FadeOutEquationType &&
                        null == FadeOutDuration &&
                        null == FadeInDuration &&
                        ShouldSerializeAltText() == false;
			}
		}

		#endregion //IsEmpty

		#region Reset

        /// <summary>
        /// A method that may be used to reset the ajax indicator to its initial state.
        /// </summary>
		[Browsable( false )
        , DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
        ]
		public void Reset()
		{
			// An empty instance is left untouched, which also avoids writing default values into
			// the owner's store.
			if ( this.IsEmpty )
				return;

			// Each property is assigned through its setter, so the fields change and, when owned,
			// so does the owner's store. AltText goes through ResetAltText, so null is stored
			// rather than a text.
			Location = RelativeLocation.NotSet;
			RelativeToControl = DefaultableBoolean.NotSet;
            Enabled = DefaultableBoolean.NotSet;
			BlockArea = AjaxIndicatorBlockArea.NotSet;
			OffsetLeft = null;
			OffsetTop = null;
            CssClass = string.Empty;
            ImageUrl = string.Empty;
            BlockCssClass = string.Empty;
            Text = string.Empty;
			FadeInEquationType = AnimationEquationType.EaseInOut;
			FadeOutEquationType = AnimationEquationType.EaseInOut;
			FadeOutDuration = null;
			FadeInDuration = null;
            ResetAltText();
		}

        #endregion //Reset

        #region ToString

        /// <summary>
        /// Returns a description when the object holds values, otherwise an empty string.
        /// </summary>
        public override string ToString()
        {
            // Returns the localized LD_HasData text when any value differs from its default.
            if ( !this.IsEmpty )
                return SR.GetString( "LD_HasData" );

            return string.Empty;
        }

        #endregion //ToString

        #endregion //Public

        #endregion //Properties

        #region Internal 

        #region Render

        /// <summary>
        /// Returns the client array, or null when this instance was already rendered and a control
        /// is passed. Elements come in a fixed order: image URL, text, location, css class,
        /// relative-to-control, enabled, left, top, block area, block css class, fade-in duration
        /// and equation, fade-out duration and equation, then alt text. An unset element is left
        /// empty between its commas.
        /// </summary>
        internal string Render(WebControl shared)
        {
            if (_saved && shared != null)
                return null;

            // The flag is set on every call, but only calls that pass a control check it. A
            // control-backed instance is therefore emitted once, while calls with a null control
            // always produce output.
            _saved = true;
            
            // Without a control, an instance holding only defaults renders as the literal empty
            // array "[]".
            if (shared == null && this.IsEmpty)
                return "[]";

            StringBuilder sb = new StringBuilder("[");

            // Locals hold the values that defaults may replace, so rendering never changes the
            // properties themselves.
            string imageUrl = this.ImageUrl;
            string cssClass = this.CssClass;
            string blockCssClass = this.BlockCssClass;
            string text = this.Text;
            DefaultableBoolean enabled = this.Enabled;
            AjaxIndicatorBlockArea blockArea = this.BlockArea;

            // Only with a control are style-set and web.config defaults applied. Otherwise the
            // properties are written as they are, except that an owned instance's image URL is
            // resolved through its owner's StyleBot.
            if (shared != null)
            {
                AppStylingManager loader = StyleBot.GetRuntimeAppStylingManager();
                string styleSetName = loader.StyleSetName;
                // An empty style set name is treated as Default, which matters below because
                // Default adds nothing to generated class names.
                if (styleSetName == null || styleSetName.Length == 0)
                    styleSetName = "Default";
                string styleSetPath = loader.StyleSetPath;

                // A trailing slash is added so the images path can be concatenated, so "/styles"
                // becomes "/styles/".
                if (!styleSetPath.EndsWith("/"))
                    styleSetPath += "/";

                // With no class set, the name is built from the style set. Default gives
                // "ig_AjaxIndicator", and a style set named Dark gives "ig_DarkAjaxIndicator".
                if (cssClass.Length == 0)
                {
                    if (!styleSetName.Equals("Default"))
                        cssClass = styleSetName;

                    cssClass = "ig_" + cssClass + "AjaxIndicator";
                }

                // Same rule for the block class, giving "ig_AjaxIndicatorBlock" for Default or
                // "ig_DarkAjaxIndicatorBlock" for Dark.
                if (blockCssClass.Length == 0)
                {
                    if (!styleSetName.Equals("Default"))
                        blockCssClass = styleSetName;

                    blockCssClass = "ig_" + blockCssClass + "AjaxIndicatorBlock";
                }

                // get web.config settings...
                //
                System.Collections.Hashtable igWebSettings = System.Configuration.ConfigurationManager.GetSection("infragistics.web") as System.Collections.Hashtable;

                // web.config values only fill in what the properties leave open. When the section
                // is absent or not a Hashtable, the property values and style-set defaults stand.
                if (igWebSettings != null)
                {
                    // Enabled set to False on the instance cannot be overridden by web.config.
                    // Otherwise a config value of true or false, in any letter case, replaces it,
                    // and any other text is ignored.
                    string tmp = enabled == DefaultableBoolean.False ?
                        null :
                        igWebSettings[WebConfigEnabled] as string;

                    if (tmp != null)
                    {
                        tmp = tmp.ToLower(System.Globalization.CultureInfo.CurrentCulture );

                        if (tmp.Equals("true"))
                            enabled = DefaultableBoolean.True;
                        else if (tmp.Equals("false"))
                            enabled = DefaultableBoolean.False;
                    }

                    // The config block area applies only when the property is NotSet. Only the
                    // words control, page and disabled are recognized, in any letter case.
                    tmp = blockArea == AjaxIndicatorBlockArea.NotSet ?
                        igWebSettings[WebConfigBlockArea] as string : null;

                    if (tmp != null)
                    {
                        tmp = tmp.ToLower(System.Globalization.CultureInfo.CurrentCulture );

                        if (tmp.Equals("control"))
                            blockArea = AjaxIndicatorBlockArea.Control;
                        else if (tmp.Equals("page"))
                            blockArea = AjaxIndicatorBlockArea.Page;
                        else if (tmp.Equals("disabled"))
                            blockArea = AjaxIndicatorBlockArea.Disabled;
                    }

                    // Image URL and text from config apply only when the property is empty, and an
                    // empty config entry is ignored.
                    tmp = imageUrl.Length == 0 ? igWebSettings[WebConfigImageUrl] as string : null;

                    if (tmp != null && tmp.Length > 0)
                        imageUrl = tmp;

                    tmp = text.Length == 0 ? igWebSettings[WebConfigText] as string : null;

                    if (tmp != null && tmp.Length > 0)
                        text = tmp;

                }

                // With no text, or with text containing {0}, an image URL is still required. If
                // neither the property nor config supplied one, DefaultImageUrl is used.
                if (text.Length == 0 || text.IndexOf("{0}") >= 0)
                {
                    if (imageUrl.Length == 0)
                        imageUrl = DefaultImageUrl;
                }

                if (imageUrl.Length > 0)
                {
                    // A URL not starting with '.', '~' or '/' is taken as a file in the style
                    // set's images folder. With path "/styles/" and style set Default,
                    // "ig_ajaxIndicator.gif" becomes "/styles/Default/images/ig_ajaxIndicator.gif"
                    // before ResolveUrlPath. Other URLs go through Page.ResolveClientUrl when the
                    // control has a page, and are otherwise left as given.
                    if (imageUrl[0] != '.' && imageUrl[0] != '~' && imageUrl[0] != '/')
                        imageUrl = loader.ResolveUrlPath(styleSetPath + styleSetName + "/images/" + imageUrl, shared);
                    else if (shared.Page != null)
                        // for app relative paths resolve the url here
                        imageUrl = shared.Page.ResolveClientUrl(imageUrl);
                }
            }
            else if (_owner != null && imageUrl.Length > 0 )
                imageUrl = _owner.StyleBot.ResolveImageUrl(imageUrl, true);
            
            // An empty URL leaves the first element blank, so the array then begins "[,".
            if (imageUrl.Length > 0)
                sb.Append('"').Append(imageUrl).Append('"');

            sb.Append(',');
            // Slot 1 is the text. It is escaped for the quoted string and may contain HTML.
            if (text.Length > 0)
                sb.Append('"').Append(text.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n")).Append('"');

            sb.Append(',');
            // Location is read from the property, not a local, and written as its integer enum
            // value; NotSet leaves the element empty.
            if (this.Location != RelativeLocation.NotSet)
                sb.Append((int)this.Location);

            sb.Append(',');
            if (cssClass.Length > 0)
                sb.Append('"').Append(cssClass).Append('"');

            sb.Append(',');
            // Tri-state values are encoded as 1 for True and 2 for False, and an empty element
            // stands for NotSet.
            if (this.RelativeToControl != DefaultableBoolean.NotSet)
                sb.Append(this.RelativeToControl == DefaultableBoolean.True ? 1 : 2);

            sb.Append(',');
            // Enabled uses the local value, which web.config may have changed, with the same 1 and
            // 2 encoding.
            if (enabled != DefaultableBoolean.NotSet)
                sb.Append(enabled == DefaultableBoolean.True ? 1 : 2);

            sb.Append(',');
            // Offsets and durations are appended only when set, so null and zero differ in the
            // output: null gives an empty element, and zero gives 0.
            if (null != this.OffsetLeft)
                sb.Append(this.OffsetLeft);

            sb.Append(',');
            if (null != this.OffsetTop)
                sb.Append(this.OffsetTop);

            sb.Append(',');
            // Block area uses the local value, possibly filled from web.config, formatted with the
            // invariant culture.
            if (blockArea != AjaxIndicatorBlockArea.NotSet)
                sb.Append(((int)blockArea).ToString(CultureInfo.InvariantCulture));

            sb.Append(',');
            if (blockCssClass.Length > 0)
                sb.Append('"').Append(blockCssClass).Append('"');

            sb.Append(',');
            if (null != this.FadeInDuration)
                sb.Append(this.FadeInDuration);

            sb.Append(',');
            // Equation types have no unset state, so these two elements are never empty.
            sb.Append((int)this.FadeInEquationType);

            sb.Append(',');
            if (null != this.FadeOutDuration)
                sb.Append(this.FadeOutDuration);

            sb.Append(',');
            sb.Append((int)this.FadeOutEquationType);

            sb.Append(',');
            // AltText never returns null, so this element is always quoted, even when empty.
            // Single quotes, double quotes and backslashes are removed rather than escaped, so
            // It's "ok" becomes Its ok.
            string alt = this.AltText;

            if (alt.Length > 0)
                alt = alt.Replace("'", "").Replace("\"", "").Replace("\\", "");

            sb.Append('"').Append(alt).Append('"');

            sb.Append(']');

            return sb.ToString();
        }

        #endregion Render

        #region Private Const

        private const DefaultableBoolean DefaultEnabled = DefaultableBoolean.NotSet;
        private const DefaultableBoolean DefaultEnabledGlobal = DefaultableBoolean.True;
        
        /// <summary>
        /// File name used as the image when no URL comes from the property or config; it is
        /// resolved against the style set's images folder.
        /// </summary>
        private const string DefaultImageUrl = "ig_ajaxIndicator.gif";
        /// <summary>
        /// Last fallback for AltText when neither a stored value nor the localized resource text
        /// exists.
        /// </summary>
        private const string DefaultAltText = "Async post";

        // AJAX Indicator 'web.config' settings
        //
        private const string WebConfigEnabled = "ajaxIndicatorEnabled";
        private const string WebConfigBlockArea = "ajaxIndicatorBlockArea";
        private const string WebConfigImageUrl = "ajaxIndicatorImageUrl";
        private const string WebConfigText = "ajaxIndicatorText";

        /// <summary>
        /// Each property reads and writes the owner's store under one of these keys, so every key
        /// must stay distinct.
        /// </summary>
        private const string LocationID = "AI_X0";
        private const string RelativeToControlID = "AI_X1";
        private const string EnabledID = "AI_X2";
        private const string BlockAreaID = "AI_X3";
        private const string OffsetLeftID = "AI_X4";
        private const string OffsetTopID = "AI_X5";
        private const string CssClassID = "AI_X6";
        private const string BlockCssClassID = "AI_X7";
        private const string ImageUrlID = "AI_X8";
        private const string TextID = "AI_X9";
        private const string FadeInDurationID = "AI_X10";
        private const string FadeInEquationTypeID = "AI_X11";
        private const string FadeOutDurationID = "AI_X12";
        private const string FadeOutEquationTypeID = "AI_X13";
        private const string AltTextID = "AI_X14";

        /// <summary>
        /// Key under which the per-request shared instance is kept in HttpContext.Items.
        /// </summary>
        private const string ASYNC_INDICATOR_KEY = "IG_INDICATOR_SCRIPT";

        #endregion //Private Const

        #region Private Vars

        /// <summary>
        /// Backing fields used only when there is no owner; with an owner, setters still write them
        /// but getters read the owner's store.
        /// </summary>
        private DefaultableBoolean _enabled;
        private AjaxIndicatorBlockArea _blockArea;
        private int? _fadeOutDuration = null;
        private int? _fadeInDuration = null;
        private int? _offsetLeft = null;
        private int? _offsetTop = null;
        private string _cssClass = string.Empty;
        private string _blockCssClass = string.Empty;
        private string _imageUrl = string.Empty;
        private string _innerHtml = string.Empty;
        /// <summary>
        /// Null means not set, which lets the AltText getter fall back to the localized and
        /// constant texts.
        /// </summary>
        private string _altText;
        /// <summary>
        /// Set by the first Render call and never cleared in this class.
        /// </summary>
        private bool _saved;

        #endregion //Private Vars		

        #endregion //Internal
	}
}
