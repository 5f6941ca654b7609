/*
 * Column moving property indexes: DragStyle is 1, so Count is 2.
 */
namespace Infragistics.Web.UI.GridControls
{
    public enum ColumnMovingProps
    {
        DragStyle = 1,
        Count
    }
}
