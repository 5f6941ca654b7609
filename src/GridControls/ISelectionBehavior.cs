/*
 * Selection behavior contract that exposes selected cells, rows and columns as separate
 * collections.
 */
namespace Infragistics.Web.UI.GridControls
{
	public interface ISelectionBehavior : IBehaviorInterface
	{
		SelectedCellCollection SelectedCells { get; }
		SelectedRowCollection SelectedRows { get; }
		SelectedColumnCollection SelectedColumns { get; }
	}
}
