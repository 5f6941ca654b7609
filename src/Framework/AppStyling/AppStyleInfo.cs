using System;

namespace Infragistics.Web.UI.Framework.AppStyling
{
    /// <summary>
    /// What app styling needs to know about a control: its name, its style sheet, the prefix of
    /// its class names and its roles, in the order of their indexes.
    /// </summary>
    public class AppStyleInfo
    {
        #region Member Variables

        private string _cssFileName;
        private string _cssPrefix;
        private RoleInfo[] _roles;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the styling information of a control; each role's index is set to its position.
        /// </summary>
        /// <param name="controlName">The name of the control, such as "WebProgressBar".</param>
        /// <param name="cssFileName">The style sheet of the control in a style set.</param>
        /// <param name="cssPrefix">The prefix of the control's class names.</param>
        /// <param name="roles">The roles of the control.</param>
        public AppStyleInfo( string controlName, string cssFileName, string cssPrefix, RoleInfo[] roles )
        {
            _cssFileName = cssFileName;
            _cssPrefix = cssPrefix;
            _roles = roles ?? new RoleInfo[ 0 ];

            for ( int i = 0; i < _roles.Length; i++ )
            {
                if ( _roles[ i ] != null )
                {
                    _roles[ i ].Index = i;
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the file name of the control's style sheet.
        /// </summary>
        public string CssFileName
        {
            get { return _cssFileName; }
        }

        /// <summary>
        /// Gets the prefix of the control's class names.
        /// </summary>
        public string CssPrefix
        {
            get { return _cssPrefix; }
        }

        /// <summary>
        /// Gets the roles of the control.
        /// </summary>
        public RoleInfo[] Roles
        {
            get { return _roles; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the index of the role with the given name, or -1.
        /// </summary>
        public int IndexOf( string roleName )
        {
            for ( int i = 0; i < _roles.Length; i++ )
            {
                if ( _roles[ i ] != null && _roles[ i ].RoleName == roleName )
                {
                    return i;
                }
            }
            return -1;
        }

        #endregion
    }
}
