/*
 * Ribbon bar property indexes start with Orientation at 1; Count is 4.
 */
namespace Infragistics.Web.UI.Framework
{
    public enum RibbonBarProps
    {
        Orientation = 1,
        SelectedClass,
        HoverClass,
        Count
    }
}
