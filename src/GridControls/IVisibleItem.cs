/*
 * Item with a settable visible index and a read-only hidden flag.
 */
namespace Infragistics.Web.UI.GridControls
{
    public interface IVisibleItem
    {
        int VisibleIndex { get; set; }
        bool Hidden { get; }
    }
}
