/*
 * Handler signature receiving a sender and HeaderCheckBoxEventArgs when a header check box is
 * clicked.
 */
namespace Infragistics.Web.UI.GridControls
{
	public delegate void HeaderCheckBoxClickedEventHandler( object sender, HeaderCheckBoxEventArgs e );
}
