namespace Infragistics.Web.UI.Framework.AppStyling
{
    /// <summary>
    /// The shared roles that a control's own roles can stand for (the second argument of a
    /// <see cref="RoleInfo"/>); -1 stands for none.
    /// </summary>
    public enum AppStyleRoles
    {
        Scrollable,
        Header,
        Footer,
        Item,
        Secondary
    }
}
