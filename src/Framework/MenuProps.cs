/*
 * Menu property indexes: SelectedClass 1, HoverClass 2, Orientation 3, Count 4.
 */
namespace Infragistics.Web.UI.Framework
{
    public enum MenuProps
    {
        SelectedClass = 1,
        HoverClass,
        Orientation,
        Count
    }
}
