/*
 * Layout manager property indexes: ResizeWithBrowser is 1, making Count 2.
 */
namespace Infragistics.Web.UI.Framework
{
    public enum LayoutManagerProps
    {
        ResizeWithBrowser = 1,
        Count
    }
}
