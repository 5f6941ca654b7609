/*
 * Handler signature receiving a sender and ContainerRowEventArgs for container rows.
 */
namespace Infragistics.Web.UI.GridControls
{
	public delegate void ContainerRowEventHandler ( object sender, ContainerRowEventArgs e );
}
