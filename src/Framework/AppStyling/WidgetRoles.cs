namespace Infragistics.Web.UI.Framework.AppStyling
{
    /// <summary>
    /// Shared roles of the parts of a widget that a behavior adds, as <see cref="RoleInfo"/> takes them.
    /// </summary>
    public static class WidgetRoles
    {
        public const int Invalid = -1;
        public const int Row = (int)AppStyleRoles.Item;
    }

    /// <summary>
    /// The level of a widget part, given as the hint of its <see cref="RoleInfo"/>.
    /// </summary>
    public static class WidgetRoleLevels
    {
        public const int Content = DOHINT.NONE;
    }
}
