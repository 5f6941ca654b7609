/*
 * Handler signature receiving a sender and GroupedRowEventArgs as a grouped row initializes.
 */
namespace Infragistics.Web.UI.GridControls
{
	public delegate void GroupedRowInitializedEventHandler( object sender, GroupedRowEventArgs e );
}
