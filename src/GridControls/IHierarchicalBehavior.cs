namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Marks a behavior that can be set on the bands of a hierarchical grid.
    /// </summary>
    public interface IHierarchicalBehavior
    {
    }
}
