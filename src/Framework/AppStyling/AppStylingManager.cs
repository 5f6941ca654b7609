using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.Web.UI.Framework.AppStyling
{
    /// <summary>
    /// The application's styling settings (whether app styling is on, the style set and the
    /// folder of the style sets) and the registry of the styles that the controls generate in
    /// the current request.
    /// </summary>
    public class AppStylingManager
    {
        #region Member Variables

        /// <summary>
        /// The folder of the style sets when none is set.
        /// </summary>
        public const string DefaultStyleSetPath = "~/ig_res";

        /// <summary>
        /// The style set used when none is set.
        /// </summary>
        public const string DefaultStyleSetName = "Default";

        private const string CssRegistryKey = "IG_CSS_REGISTRY";

        private WebControl _control;
        private bool _initialized;
        private bool _enableAppStyling = true;
        private string _styleSetName = string.Empty;
        private string _styleSetPath = string.Empty;
        private CssRegistry _cssRegistry;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates a manager for the given control, which may be null.
        /// </summary>
        public AppStylingManager( WebControl control )
        {
            _control = control;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the manager of the current request.
        /// </summary>
        public static AppStylingManager Settings
        {
            get
            {
                return AppSettings.AppStylingManager;
            }
        }

        /// <summary>
        /// Gets or sets whether app styling is on.
        /// </summary>
        public bool EnableAppStyling
        {
            get { return _enableAppStyling; }
            set { _enableAppStyling = value; }
        }

        /// <summary>
        /// Gets or sets the style set of the application; empty when none is set.
        /// </summary>
        public string StyleSetName
        {
            get { return _styleSetName; }
            set { _styleSetName = value ?? string.Empty; }
        }

        /// <summary>
        /// Gets or sets the folder of the style sets; "~/ig_res" when none is set.
        /// </summary>
        public string StyleSetPath
        {
            get { return _styleSetPath.Length == 0 ? DefaultStyleSetPath : _styleSetPath; }
            set { _styleSetPath = value ?? string.Empty; }
        }

        /// <summary>
        /// Gets the registry of the styles generated in the current request.
        /// </summary>
        public CssRegistry CssRegistry
        {
            get
            {
                if ( _cssRegistry != null )
                {
                    return _cssRegistry;
                }
                HttpContext context = HttpContext.Current;
                if ( context == null )
                {
                    _cssRegistry = new CssRegistry();
                    return _cssRegistry;
                }
                CssRegistry registry = context.Items[ CssRegistryKey ] as CssRegistry;
                if ( registry == null )
                {
                    registry = new CssRegistry();
                    context.Items[ CssRegistryKey ] = registry;
                }
                return registry;
            }
        }

        /// <summary>
        /// Gets whether any style has been generated in the current request.
        /// </summary>
        internal bool HasCssRegistry
        {
            get
            {
                return this.CssRegistry.Count > 0;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Resolves an application-relative path ("~/...") to a URL the browser can use from the
        /// page of the given control.
        /// </summary>
        public string ResolveUrlPath( string path, Control control )
        {
            if ( control != null && path != null && path.StartsWith( "~", StringComparison.Ordinal ) )
            {
                return control.ResolveClientUrl( path );
            }
            return path;
        }

        /// <summary>
        /// Reads the settings of the application once.
        /// </summary>
        internal void EnsureInitialized( WebControl control )
        {
            if ( control != null && _control == null )
            {
                _control = control;
            }
            if ( _initialized )
            {
                return;
            }
            _initialized = true;
            _enableAppStyling = AppSettings.EnableAppStyling;
            _styleSetName = AppSettings.StyleSetName;
            _styleSetPath = AppSettings.StyleSetPath;
        }

        #endregion
    }
}
