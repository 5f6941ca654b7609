/*
 * Handler signature receiving a sender and ActiveGroupedRowEventArgs for grouped row activation.
 */
namespace Infragistics.Web.UI.GridControls
{
	public delegate void ActiveGroupedRowChangedEventHandler ( object sender, ActiveGroupedRowEventArgs e );
}
