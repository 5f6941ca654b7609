/*
 * Exposes a GridBehaviorCollection through a read-only Behaviors property.
 */
namespace Infragistics.Web.UI.GridControls
{
    public interface IGridBehaviorContainer
    {
        GridBehaviorCollection Behaviors { get; }
    }
}
