using System;
using System.Collections;
using System.Configuration;
using System.Web;
using System.Web.UI;
using Infragistics.Web.UI.Framework.AppStyling;

namespace Infragistics.Web.UI.Framework
{
    /// <summary>
    /// The settings that the controls read: the request flags (AJAX postback, state changes) and
    /// the application settings from the "infragistics.web" section of the configuration (a
    /// dictionary section), where the page's <see cref="WebScriptManager"/> does not set them.
    /// </summary>
    /// <remarks>
    /// Keys of the section: styleSetName, styleSetPath, enableAppStyling, javaScriptDirectory,
    /// enableEmbeddedJavaScript, enableCDN, enableCDNCombining, enablePageScriptCombining,
    /// persistenceIgnorePasswords, persistenceIgnoreLoadingOnPostback.
    /// </remarks>
    public static class AppSettings
    {
        #region Member Variables

        internal const string SectionName = "infragistics.web";

        private const string AjaxPostBackKey = "IG_AJAX_POSTBACK";
        private const string AllowStateChangesKey = "IG_ALLOW_STATE_CHANGES";
        private const string RuntimeAppStylingManagerKey = "IG_RUNTIME_APPSTYLINGMANAGER";

        /// <summary>
        /// The name of the file that combines all scripts when CDN script combining is on.
        /// </summary>
        internal const string CombinedCDNScriptName = "ig_combined.js";

        /// <summary>
        /// Whether the CDN style sheets are asked for in their gzipped (.cssz) form.
        /// </summary>
        internal static bool _debugCdnStylesUseGZip = true;

        private static Hashtable _settings;

        [ThreadStatic]
        private static bool _ajaxPostBack;

        [ThreadStatic]
        private static bool _allowStateChanges;

        #endregion

        #region Request flags

        /// <summary>
        /// Gets or sets whether the current request is an AJAX callback of a control.
        /// </summary>
        public static bool IsAjaxPostBack
        {
            get
            {
                HttpContext context = HttpContext.Current;
                if ( context != null )
                {
                    return context.Items[ AjaxPostBackKey ] is bool && ( bool ) context.Items[ AjaxPostBackKey ];
                }
                return _ajaxPostBack;
            }
            set
            {
                HttpContext context = HttpContext.Current;
                if ( context != null )
                {
                    context.Items[ AjaxPostBackKey ] = value;
                }
                else
                {
                    _ajaxPostBack = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether changes to collections are recorded for the client in the current
        /// request.
        /// </summary>
        public static bool AllowStateChanges
        {
            get
            {
                HttpContext context = HttpContext.Current;
                if ( context != null )
                {
                    return context.Items[ AllowStateChangesKey ] is bool && ( bool ) context.Items[ AllowStateChangesKey ];
                }
                return _allowStateChanges;
            }
            set
            {
                HttpContext context = HttpContext.Current;
                if ( context != null )
                {
                    context.Items[ AllowStateChangesKey ] = value;
                }
                else
                {
                    _allowStateChanges = value;
                }
            }
        }

        #endregion

        #region Configuration

        /// <summary>
        /// Reads the configuration section.
        /// </summary>
        public static void Initialize()
        {
            _settings = ConfigurationManager.GetSection( SectionName ) as Hashtable;
        }

        private static string GetSetting( string key )
        {
            if ( _settings == null )
            {
                Initialize();
            }
            return _settings == null ? null : _settings[ key ] as string;
        }

        private static bool GetSetting( string key, bool def )
        {
            string value = GetSetting( key );
            bool result;
            if ( value != null && bool.TryParse( value.Trim(), out result ) )
            {
                return result;
            }
            return def;
        }

        /// <summary>
        /// Gets the style set name of the application; empty when none is set.
        /// </summary>
        internal static string StyleSetName
        {
            get
            {
                return GetSetting( "styleSetName" ) ?? string.Empty;
            }
        }

        /// <summary>
        /// Gets the folder of the style sets of the application; empty when none is set.
        /// </summary>
        internal static string StyleSetPath
        {
            get
            {
                return GetSetting( "styleSetPath" ) ?? string.Empty;
            }
        }

        /// <summary>
        /// Gets whether application styling is on; it is unless the configuration turns it off.
        /// </summary>
        internal static bool EnableAppStyling
        {
            get
            {
                return GetSetting( "enableAppStyling", true );
            }
        }

        /// <summary>
        /// Gets whether the scripts are served from the assembly's resources.
        /// </summary>
        public static bool IsEmbeddedJavaScriptEnabled
        {
            get
            {
                return GetSetting( "enableEmbeddedJavaScript", true );
            }
        }

        /// <summary>
        /// Gets whether passwords are left out when the persistence manager saves a page.
        /// </summary>
        public static bool PersistenceIgnorePasswords
        {
            get
            {
                return GetSetting( "persistenceIgnorePasswords", true );
            }
        }

        /// <summary>
        /// Gets whether the persistence manager loads the saved state only on the first request.
        /// </summary>
        public static bool PersistenceIgnoreLoadingOnPostback
        {
            get
            {
                return GetSetting( "persistenceIgnoreLoadingOnPostback", true );
            }
        }

        /// <summary>
        /// Gets the folder that the scripts are loaded from instead of the resources, resolved
        /// for the page; null when none is set.
        /// </summary>
        public static string ResolveJavaScriptPath( Page page )
        {
            string path = GetSetting( "javaScriptDirectory" );
            if ( string.IsNullOrEmpty( path ) )
            {
                return null;
            }
            return page != null ? page.ResolveUrl( path ) : path;
        }

        #endregion

        #region CDN and combining

        private static InfragisticsCDN GetCDNSettings( Page page )
        {
            WebScriptManager manager = page == null ? null : ScriptManager.GetCurrent( page ) as WebScriptManager;
            return manager == null ? null : manager.InfragisticsCDN;
        }

        /// <summary>
        /// Gets whether the scripts and styles come from the content delivery network: as the
        /// page's WebScriptManager sets it, else as the configuration does.
        /// </summary>
        public static bool IsCdnEnabled( Page page )
        {
            InfragisticsCDN cdn = GetCDNSettings( page );
            if ( cdn != null && cdn.EnableCDN != DefaultableBoolean.NotSet )
            {
                return cdn.EnableCDN == DefaultableBoolean.True;
            }
            return GetSetting( "enableCDN", false );
        }

        /// <summary>
        /// Gets whether the CDN scripts are combined into one file.
        /// </summary>
        public static bool IsCdnScriptCombiningEnabled( Page page )
        {
            if ( !IsCdnEnabled( page ) )
            {
                return false;
            }
            InfragisticsCDN cdn = GetCDNSettings( page );
            if ( cdn != null && cdn.EnableCombining != DefaultableBoolean.NotSet )
            {
                return cdn.EnableCombining == DefaultableBoolean.True;
            }
            return GetSetting( "enableCDNCombining", false );
        }

        /// <summary>
        /// Gets whether the CDN style sheets of a style set are combined into one file, for the
        /// page of the current request.
        /// </summary>
        public static bool IsCdnStyleCombiningEnabled()
        {
            HttpContext context = HttpContext.Current;
            return IsCdnScriptCombiningEnabled( context == null ? null : context.Handler as Page );
        }

        /// <summary>
        /// Gets whether the controls add their scripts to the composite script of the page's
        /// script manager.
        /// </summary>
        public static bool IsPageScriptCombiningEnabled( Page page )
        {
            return page != null && GetSetting( "enablePageScriptCombining", false );
        }

        /// <summary>
        /// Gets whether the browser of the current request is Internet Explorer 6.
        /// </summary>
        public static bool IsIE6
        {
            get
            {
                HttpContext context = HttpContext.Current;
                if ( context == null || context.Request.Browser == null )
                {
                    return false;
                }
                HttpBrowserCapabilities browser = context.Request.Browser;
                return browser.Browser == "IE" && browser.MajorVersion == 6;
            }
        }

        #endregion

        #region App styling

        /// <summary>
        /// Gets the app styling manager of the current request, which holds the generated styles.
        /// </summary>
        public static AppStylingManager AppStylingManager
        {
            get
            {
                HttpContext context = HttpContext.Current;
                AppStylingManager manager = context == null ? null : context.Items[ RuntimeAppStylingManagerKey ] as AppStylingManager;
                if ( manager == null )
                {
                    manager = new AppStylingManager( null );
                    manager.EnsureInitialized( null );
                    if ( context != null )
                    {
                        context.Items[ RuntimeAppStylingManagerKey ] = manager;
                    }
                }
                return manager;
            }
        }

        #endregion
    }
}
