/*
 * Sorting behavior contract that exposes the collection of sorted column infos.
 */
namespace Infragistics.Web.UI.GridControls
{
	public interface ISorting  : IBehaviorInterface
	{
		SortedColumnInfoCollection SortedColumns { get; }
	}
}
