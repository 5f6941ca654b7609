/*
 * NavItem property indexes start with Text at 4; Count comes to 9.
 */
namespace Infragistics.Web.UI.Framework
{
    public enum NavItemProps
    {
        Text = 4,
        Value,
        Key,
        NavigateUrl,
        Target,
        Count
    }
}
