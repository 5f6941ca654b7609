/*
 * Column moving behavior contract that exposes the ColumnMoved event.
 */
namespace Infragistics.Web.UI.GridControls
{
	public interface IColumnMoving : IBehaviorInterface
	{
		event ColumnMovedEventHandler ColumnMoved;
	}
}
