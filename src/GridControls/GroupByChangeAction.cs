/*
 * Kinds of group-by change: group, ungroup, move, or change sort direction.
 */
namespace Infragistics.Web.UI.GridControls
{

    public enum GroupByChangeAction
    {
        Group,
        Ungroup,
        Move,
        ChangeSortDirection
    }
}
