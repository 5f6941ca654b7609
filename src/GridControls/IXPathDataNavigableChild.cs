/*
 * Child node that holds a settable parent reference and its own read-only index.
 */
namespace Infragistics.Web.UI.GridControls
{
    public interface IXPathDataNavigableChild
    {
        IXPathDataNavigableParent Parent { get; set; }
        int ChildIndex { get; }
    }
}
