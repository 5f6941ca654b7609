/*
 * Handler signature for a moved column; it carries ColumnMovingEventArgs.
 */
namespace Infragistics.Web.UI.GridControls
{
	public delegate void ColumnMovedEventHandler( object sender, ColumnMovingEventArgs e );
}
