namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Marks the interfaces of grid behaviors, so that a behavior can be looked up by one of its interfaces.
    /// </summary>
    public interface IBehaviorInterface
    {
    }
}
