/*
 * Handler signature for sorted columns; it passes a sender and SortingEventArgs.
 */
namespace Infragistics.Web.UI.GridControls
{
	public delegate void ColumnSortedHandler( object sender, SortingEventArgs e );
}
