/*
 * List view property indexes start at 1; Count resolves to 4.
 */
namespace Infragistics.Web.UI.Framework
{
    public enum ListViewProps
    {
        DataValueField = 1,
        SelectedClass,
        HoverClass,
        Count
    }
}
