/*
 * Row selector contract for adding and removing an image or a CSS class name on a given record's
 * selector.
 */
namespace Infragistics.Web.UI.GridControls
{
    public interface IRowSelectorsBehavior : IBehaviorInterface
    {
        void AddSelectorImage(GridRecord record, string className);
        void RemoveSelectorImage(GridRecord record, string className);
        void AddSelectorClass(GridRecord record, string className);
        void RemoveSelectorClass(GridRecord record, string className);
    }
}
