/*
 * Column resizing defines no properties of its own, so Count is 0.
 */
namespace Infragistics.Web.UI.GridControls
{
    public enum ColumnResizingProps
    {
        Count = 0
    }
}
