/*
 * Handler signature receiving a sender and GroupedColumnsChangedEventArgs once grouping has
 * changed.
 */
namespace Infragistics.Web.UI.GridControls
{
	public delegate void GroupedColumnsChangedEventHandler( object sender, GroupedColumnsChangedEventArgs e );
}
