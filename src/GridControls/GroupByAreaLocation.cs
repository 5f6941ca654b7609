/*
 * Places the group-by area at the Top, which is 0, or at the Bottom.
 */
namespace Infragistics.Web.UI.GridControls
{
    public enum GroupByAreaLocation
    {
        Top, Bottom
    }
}
