/*
 * Handler signature receiving a sender and GroupedColumnsChangingEventArgs before grouping
 * changes.
 */
namespace Infragistics.Web.UI.GridControls
{
	public delegate void GroupedColumnsChangingEventHandler( object sender, GroupedColumnsChangingEventArgs e );
}
