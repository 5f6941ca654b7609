/*
 * Hierarchical behavior with an inheritance switch and a way to copy a band's events.
 */
namespace Infragistics.Web.UI.GridControls
{
    public interface IInheritableBehavior : IHierarchicalBehavior
    {
        bool EnableInheritance { get; set; }
        void CopyBandEvents(IBand band);
    }
}
