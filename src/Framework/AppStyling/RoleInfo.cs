using System;

namespace Infragistics.Web.UI.Framework.AppStyling
{
    /// <summary>
    /// One styling role of a control: the name that its CSS class is made from, the index that
    /// renderers ask for its class by, and what tools need to know about it.
    /// </summary>
    public class RoleInfo : ICloneable
    {
        #region Member Variables

        private string _roleName;
        private int _appStyleRole;
        private string _selector;
        private StateType _state = StateType.NormalState;
        private int _index = -1;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a role that stands for no shared role.
        /// </summary>
        /// <param name="roleName">The name that the role's class name ends with.</param>
        public RoleInfo( string roleName )
            : this( roleName, -1, null, 0 )
        {
        }

        /// <summary>
        /// Creates a role.
        /// </summary>
        /// <param name="roleName">The name that the role's class name ends with.</param>
        /// <param name="appStyleRole">The shared role that this one stands for, or -1.</param>
        public RoleInfo( string roleName, int appStyleRole )
            : this( roleName, appStyleRole, null, 0 )
        {
        }

        /// <summary>
        /// Creates a role for a state of an element, such as hover or selected.
        /// </summary>
        public RoleInfo( string roleName, int appStyleRole, StateType state )
            : this( roleName, appStyleRole, null, 0 )
        {
            _state = state;
        }

        /// <summary>
        /// Creates a role with the CSS selector that its rule is written for.
        /// </summary>
        public RoleInfo( string roleName, int appStyleRole, string selector )
            : this( roleName, appStyleRole, selector, 0 )
        {
        }

        /// <summary>
        /// Creates a role with the CSS selector that its rule is written for and its usage flags.
        /// </summary>
        public RoleInfo( string roleName, int appStyleRole, string selector, AppStyleUsageFlags usage )
            : this( roleName, appStyleRole, selector, ( int ) usage )
        {
        }

        /// <summary>
        /// Creates a role with the CSS selector that its rule is written for and a hint for tools
        /// (see <see cref="DOHINT"/>).
        /// </summary>
        public RoleInfo( string roleName, int appStyleRole, string selector, int hint )
        {
            _roleName = roleName;
            _appStyleRole = appStyleRole;
            _selector = selector;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the name that the role's class name ends with.
        /// </summary>
        public string RoleName
        {
            get { return _roleName; }
            set { _roleName = value; }
        }

        /// <summary>
        /// Gets the shared role that this one stands for, or -1.
        /// </summary>
        public int AppStyleRole
        {
            get { return _appStyleRole; }
        }

        /// <summary>
        /// Gets or sets the CSS selector that the role's rule is written for; null for the plain
        /// class. It may hold <see cref="StyleInfoCatalog.SelectorStyleSetNamePlaceHolder"/>.
        /// </summary>
        public string Selector
        {
            get { return _selector; }
            set { _selector = value; }
        }

        /// <summary>
        /// Gets the element state that the role styles.
        /// </summary>
        public StateType State
        {
            get { return _state; }
        }

        /// <summary>
        /// Gets or sets the position of the role in the control's role list.
        /// </summary>
        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates a copy of the role.
        /// </summary>
        public RoleInfo Clone()
        {
            return ( RoleInfo ) this.MemberwiseClone();
        }

        object ICloneable.Clone()
        {
            return this.Clone();
        }

        #endregion
    }
}
