/*
 * Tab item property indexes start with TabSize at 5; Count resolves to 13.
 */
namespace Infragistics.Web.UI.Framework
{
    public enum TabItemProps
    {
        TabSize = 5,
        Text,
        AutoSize,
        Enabled,
        Hidden,
        VisibleIndex,
        EnableCloseButton,
        Key,
        Count
    }
}
