/*
 * Grouped column property indexes: ColumnKey is 0, so Count is 1.
 */
namespace Infragistics.Web.UI.GridControls
{
    public enum GroupedColumnProps
    {
        ColumnKey = 0,
        Count
    }
}
