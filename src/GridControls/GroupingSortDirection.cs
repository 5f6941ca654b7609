/*
 * Sort direction used by grouping: Ascending, which is 0, or Descending.
 */
namespace Infragistics.Web.UI.GridControls
{
    public enum GroupingSortDirection
    {
        Ascending,
        Descending
    }
}
