/*
 * Handler signature receiving a sender and ContainerRowCancelEventArgs for container rows.
 */
namespace Infragistics.Web.UI.GridControls
{
	public delegate void ContainerRowCancelEventHandler ( object sender, ContainerRowCancelEventArgs e );
}
