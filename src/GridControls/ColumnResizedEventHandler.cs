/*
 * Handler signature for a resized column; it carries ColumnResizingEventArgs.
 */
namespace Infragistics.Web.UI.GridControls
{
	public delegate void ColumnResizedEventHandler( object sender, ColumnResizingEventArgs e );
}
