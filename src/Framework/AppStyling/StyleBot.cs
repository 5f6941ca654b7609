using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.Web.UI.Framework.AppStyling
{
    /// <summary>
    /// The app styling of one control: links the style sheets of its style set into the page and
    /// gives the renderers the class names of its roles. A role's class name is the control's
    /// prefix, the style set name (left out for the "Default" set) and the role name, such as
    /// "igpb_Control" or "igpb_BlueControl".
    /// </summary>
    public class StyleBot
    {
        #region Member Variables

        /// <summary>
        /// The style sheet shared by the controls of a style set.
        /// </summary>
        internal const string SharedCssFileName = "ig_shared.css";

        private Control _control;
        private IProvideAppStyling _provider;
        private AppStyleInfo _styleInfo;
        private AppStylingManager _appStylingManager;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the style bot of a control.
        /// </summary>
        /// <param name="control">The control that is styled.</param>
        /// <param name="iProvideAppStyling">The object that gives the control's styling settings.</param>
        public StyleBot( Control control, IProvideAppStyling iProvideAppStyling )
        {
            _control = control;
            _provider = iProvideAppStyling;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the control that is styled.
        /// </summary>
        protected Control Control
        {
            get { return _control; }
        }

        /// <summary>
        /// Gets the styling information of the control.
        /// </summary>
        public AppStyleInfo StyleInfo
        {
            get
            {
                if ( _styleInfo == null )
                {
                    _styleInfo = _provider == null ? null : _provider.AppStyleInfo;
                    if ( _styleInfo == null )
                    {
                        _styleInfo = new AppStyleInfo( string.Empty, string.Empty, string.Empty, null );
                    }
                }
                return _styleInfo;
            }
        }

        /// <summary>
        /// Gets the settings manager of the control.
        /// </summary>
        public AppStylingManager AppStylingManager
        {
            get
            {
                if ( _appStylingManager == null )
                {
                    _appStylingManager = new AppStylingManager( _control as WebControl );
                    _appStylingManager.EnsureInitialized( _control as WebControl );
                }
                return _appStylingManager;
            }
        }

        /// <summary>
        /// Gets whether the control is in a designer, or outside a request.
        /// </summary>
        public bool IsDesignMode
        {
            get
            {
                return HttpContext.Current == null || ( _control != null && _control.Site != null && _control.Site.DesignMode );
            }
        }

        /// <summary>
        /// Gets whether the control is app styled: as the control sets it, else as the
        /// application does.
        /// </summary>
        public bool EnableAppStylingResolved
        {
            get
            {
                RunBot runBot = _provider as RunBot;
                DefaultableBoolean enable = runBot == null ? DefaultableBoolean.NotSet : runBot.EnableAppStyling;
                if ( enable != DefaultableBoolean.NotSet )
                {
                    return enable == DefaultableBoolean.True;
                }
                return this.AppStylingManager.EnableAppStyling;
            }
        }

        /// <summary>
        /// Gets whether renderers write the styling of app styling even where it is off.
        /// </summary>
        public bool CompatibilityMode
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the style set of the control: its own, else the application's, else "Default".
        /// </summary>
        public string StyleSetNameResolved
        {
            get
            {
                string name = _provider == null ? null : _provider.StyleSetName;
                if ( string.IsNullOrEmpty( name ) )
                {
                    name = this.AppStylingManager.StyleSetName;
                }
                return string.IsNullOrEmpty( name ) ? AppStylingManager.DefaultStyleSetName : name;
            }
        }

        /// <summary>
        /// Gets the client URL of the folder of the style sets, ending without a slash.
        /// </summary>
        public string StyleSetPathResolved
        {
            get
            {
                string path = _provider == null ? null : _provider.StyleSetPath;
                if ( string.IsNullOrEmpty( path ) )
                {
                    path = this.AppStylingManager.StyleSetPath;
                }
                if ( string.IsNullOrEmpty( path ) )
                {
                    path = AppStylingManager.DefaultStyleSetPath;
                }
                return this.ResolveUrl( path ).TrimEnd( '/', '\\' );
            }
        }

        /// <summary>
        /// Gets the client URL of the folder of the control's style set.
        /// </summary>
        protected string StyleSetDirectory
        {
            get
            {
                return this.StyleSetPathResolved + "/" + this.StyleSetNameResolved + "/";
            }
        }

        /// <summary>
        /// Gets the client URL of the control's style sheet.
        /// </summary>
        protected string FullStyleSheetPath
        {
            get
            {
                return this.StyleSetDirectory + this.StyleInfo.CssFileName;
            }
        }

        /// <summary>
        /// Gets the page's builder of style sheet links and style blocks.
        /// </summary>
        internal CssBuilder StyleRepo
        {
            get
            {
                return CssBuilder.GetCssBuilder( _control, this.IsDesignMode );
            }
        }

        #endregion

        #region Methods

        #region Static

        /// <summary>
        /// Gets the settings manager of the current request.
        /// </summary>
        public static AppStylingManager GetRuntimeAppStylingManager()
        {
            return AppSettings.AppStylingManager;
        }

        #endregion

        #region Class names

        /// <summary>
        /// Gets the class name of a role; empty when app styling is off or there is no such role.
        /// </summary>
        public string GetStyleClassString( int roleIndex )
        {
            return this.GetStyleClassString( roleIndex, null );
        }

        /// <summary>
        /// Gets the class name of a role followed by the given classes.
        /// </summary>
        public string GetStyleClassString( int roleIndex, string cssClass )
        {
            string roleClass = string.Empty;
            RoleInfo[] roles = this.StyleInfo.Roles;
            if ( this.EnableAppStylingResolved && roleIndex >= 0 && roleIndex < roles.Length && roles[ roleIndex ] != null )
            {
                string setName = this.StyleSetNameResolved;
                if ( setName == AppStylingManager.DefaultStyleSetName )
                {
                    setName = string.Empty;
                }
                roleClass = this.StyleInfo.CssPrefix + setName + roles[ roleIndex ].RoleName;
            }

            if ( string.IsNullOrEmpty( cssClass ) )
            {
                return roleClass;
            }
            if ( roleClass.Length == 0 )
            {
                return cssClass;
            }
            return roleClass + " " + cssClass;
        }

        /// <summary>
        /// Gets the class name of the role with the given name.
        /// </summary>
        public string GetStyleClassString( string roleName )
        {
            return this.GetStyleClassString( this.StyleInfo.IndexOf( roleName ), null );
        }

        /// <summary>
        /// Gets the class name of the role with the given name followed by the given classes.
        /// </summary>
        public string GetStyleClassString( string roleName, string cssClass )
        {
            return this.GetStyleClassString( this.StyleInfo.IndexOf( roleName ), cssClass );
        }

        /// <summary>
        /// Gets the class name of a role given by an enumeration value that equals its index.
        /// </summary>
        public string GetStyleClassString( Enum role )
        {
            return this.GetStyleClassString( Convert.ToInt32( role ), null );
        }

        /// <summary>
        /// Gets the class name of a role given by an enumeration value that equals its index,
        /// followed by the given classes.
        /// </summary>
        public string GetStyleClassString( Enum role, string cssClass )
        {
            return this.GetStyleClassString( Convert.ToInt32( role ), cssClass );
        }

        /// <summary>
        /// Gets the class name of the role that styles the given layer (the first role that stands
        /// for the layer's shared role), followed by the given classes.
        /// </summary>
        public string GetStyleClassString( LayerInfo layer, string cssClass )
        {
            int sharedRole = ( int ) AppStyleRoles.Item;
            RoleInfo[] roles = this.StyleInfo.Roles;
            for ( int i = 0; i < roles.Length; i++ )
            {
                if ( roles[ i ] != null && roles[ i ].AppStyleRole == sharedRole )
                {
                    return this.GetStyleClassString( i, cssClass );
                }
            }
            return this.GetStyleClassString( -1, cssClass );
        }

        /// <summary>
        /// Gets the value of a class attribute: the role's class name followed by the given
        /// classes; a negative index gives the classes alone.
        /// </summary>
        public string GetCssClassAttribute( string cssClass, int appStylingIndex )
        {
            return this.GetStyleClassString( appStylingIndex, cssClass ) ?? string.Empty;
        }

        /// <summary>
        /// Makes the role information be read again from the control.
        /// </summary>
        public void ResetAppStyleInfo()
        {
            _styleInfo = null;
        }

        #endregion

        #region Urls

        private string ResolveUrl( string url )
        {
            if ( _control != null && HttpContext.Current != null && url.StartsWith( "~", StringComparison.Ordinal ) )
            {
                return _control.ResolveClientUrl( url );
            }
            return url;
        }

        /// <summary>
        /// Gets the client URL of the folder of the control's images, ending with a slash: the
        /// control's image directory, else the images folder of its style set.
        /// </summary>
        public string ImageDirectoryResolved()
        {
            string dir = _provider == null ? null : _provider.ImageDirectory;
            if ( string.IsNullOrEmpty( dir ) )
            {
                return this.StyleSetDirectory + "images/";
            }
            dir = this.ResolveUrl( dir );
            return dir.EndsWith( "/" ) ? dir : dir + "/";
        }

        /// <summary>
        /// Resolves an image URL: a plain file name is looked for in the control's image folder
        /// when app styling is on, else it is resolved as the control resolves URLs.
        /// </summary>
        public string ResolveImageUrl( string url )
        {
            return this.ResolveImageUrl( url, false );
        }

        /// <summary>
        /// Resolves an image URL; with <paramref name="useImageDirectory"/> a plain file name is
        /// looked for in the control's image folder even when app styling is off.
        /// </summary>
        public string ResolveImageUrl( string url, bool useImageDirectory )
        {
            if ( string.IsNullOrEmpty( url ) )
            {
                return string.Empty;
            }
            bool isPlainName = url.IndexOf( '/' ) < 0 && url.IndexOf( '\\' ) < 0 && url.IndexOf( ':' ) < 0;
            if ( isPlainName && ( useImageDirectory || this.EnableAppStylingResolved ) )
            {
                return this.ImageDirectoryResolved() + url;
            }
            return this.ResolveUrl( url );
        }

        #endregion

        #region Page events

        /// <summary>
        /// Registers the control with the page's style builder.
        /// </summary>
        public virtual void HandleOnInit( WebControl control )
        {
            CssBuilder builder = CssBuilder.GetCssBuilder( control, this.IsDesignMode );
            if ( builder != null )
            {
                builder.OnInit( control );
            }
        }

        /// <summary>
        /// Adds the style sheet links of the control, when it is app styled.
        /// </summary>
        public virtual void HandleInitializeStyles()
        {
            if ( !this.EnableAppStylingResolved || this.StyleInfo.CssFileName.Length == 0 )
            {
                return;
            }
            CssBuilder builder = this.StyleRepo;
            if ( builder == null )
            {
                return;
            }
            builder.AddCssLink( this.StyleSetDirectory + SharedCssFileName, false );
            builder.AddCssLink( this.FullStyleSheetPath, true );
            this.RegisterExtraCssLinkFiles();
        }

        /// <summary>
        /// Lets a control add style sheets that sit beside its own one.
        /// </summary>
        protected virtual void RegisterExtraCssLinkFiles()
        {
        }

        /// <summary>
        /// Writes the style sheet links into the page head before it renders.
        /// </summary>
        public virtual void HandlePreRender()
        {
            CssBuilder builder = this.StyleRepo;
            if ( builder != null )
            {
                builder.OnPreRender( _control );
            }
        }

        /// <summary>
        /// Gets the writer that the control renders with: in a designer, one that keeps image
        /// and link URLs as they are.
        /// </summary>
        public virtual HtmlTextWriter HandleInitRender( HtmlTextWriter writer )
        {
            if ( this.IsDesignMode && !( writer is DesignTimeHtmlTextWriter ) )
            {
                return new DesignTimeHtmlTextWriter( writer.InnerWriter );
            }
            return writer;
        }

        /// <summary>
        /// Writes the links and styles that could not go into the page head.
        /// </summary>
        public virtual void HandleRender( HtmlTextWriter htmlWriter )
        {
            CssBuilder builder = this.StyleRepo;
            if ( builder != null )
            {
                builder.OnRender( _control, htmlWriter );
            }
        }

        /// <summary>
        /// Called after the control has rendered its contents.
        /// </summary>
        public virtual void HandlePostRender2()
        {
        }

        /// <summary>
        /// Applies styling settings changed in a designer.
        /// </summary>
        public virtual void HandleDesignRefresh( bool enableAppStyling, string styleSetName, string styleSetPath )
        {
            AppStylingManager manager = this.AppStylingManager;
            manager.EnableAppStyling = enableAppStyling;
            manager.StyleSetName = styleSetName;
            manager.StyleSetPath = styleSetPath;
            this.ResetAppStyleInfo();
        }

        #endregion

        #endregion
    }
}
