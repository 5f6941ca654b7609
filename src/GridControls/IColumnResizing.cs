/*
 * Column resizing behavior contract that exposes the ColumnResized event.
 */
namespace Infragistics.Web.UI.GridControls
{

	public interface IColumnResizing : IBehaviorInterface
	{
		event ColumnResizedEventHandler ColumnResized;
	}
}
