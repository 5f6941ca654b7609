/*
 * Paging behavior contract that exposes the page index, page size and current page size, plus
 * events for page index changing and changed.
 */
namespace Infragistics.Web.UI.GridControls
{
    public interface IPaging : IBehaviorInterface
    {
        int PageIndex { get; }
        int PageSize { get; }
        int CurrentPageSize { get; }

        event PageIndexChangingHandler PageIndexChanging;
        event PageIndexChangedHandler PageIndexChanged;

    }
}
