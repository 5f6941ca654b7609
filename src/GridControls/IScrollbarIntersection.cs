/*
 * Describes top and bottom scrollbar intersections: whether each one exists, its CSS class, and
 * its HTML.
 */
namespace Infragistics.Web.UI.GridControls
{
    public interface IScrollbarIntersection 
    {
        bool HasTopScrollbarIntersection { get; }
        string TopScrollbarIntersectionCss { get; }

        bool HasBottomScrollbarIntersection { get; }
        string BottomScrollbarIntersectionCss { get; }

        string BottomIntersectionHTML {get;}
        string TopIntersectionHTML { get; }
    }
}
