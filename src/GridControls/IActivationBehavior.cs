/*
 * Behavior contract that exposes the active cell as a read-only GridRecordItem.
 */
namespace Infragistics.Web.UI.GridControls
{
    public interface IActivationBehavior : IBehaviorInterface
    {
        GridRecordItem ActiveCell { get; }
    }
}
