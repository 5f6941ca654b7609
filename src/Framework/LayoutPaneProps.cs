/*
 * Layout pane indexes: ScrollLeft 1, ScrollTop 2, ScrollBars 3, Count 4.
 */
namespace Infragistics.Web.UI.Framework
{
    public enum LayoutPaneProps
    {
        ScrollLeft = 1,
        ScrollTop,
        ScrollBars,
        Count
    }
}
