/*
 * Tab property indexes run from TabItemSize at 1 through VisibleContent at 8; Count is 9.
 */
namespace Infragistics.Web.UI.Framework
{
    public enum TabProps
    {
        TabItemSize = 1,
        TextOverflow,
        SelectedIndex,
        TabsOverflow,
        EnableValidation,
        ScrollPosition,
        VisibleHeader,
        VisibleContent,
        Count
    }
}
