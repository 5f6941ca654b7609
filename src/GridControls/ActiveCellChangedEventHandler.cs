/*
 * Handler signature receiving a sender and ActiveCellEventArgs for active cell changes.
 */
namespace Infragistics.Web.UI.GridControls
{
	public delegate void ActiveCellChangedEventHandler ( object sender, ActiveCellEventArgs e );
}
