/*
 * Splitter pane property indexes start with Collapsed at 5; Count is 11.
 */
namespace Infragistics.Web.UI.Framework
{
    public enum SplitterPaneProps
    {
        Collapsed = 5,
        CollapseDirection,
        Locked,
        MaxSize,
        MinSize,
        Size,
        Count
    }
}
