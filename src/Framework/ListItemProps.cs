/*
 * List item property indexes run from Key at 1; Count is 5.
 */
namespace Infragistics.Web.UI.Framework
{
    public enum ListItemProps
    {
        Key = 1,
        NavigateUrl,
        Target,
        Tooltip,
        Count
    }
}
