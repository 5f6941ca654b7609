/*
 * Handler signature receiving a sender and FixedStateChangedEventArgs when a fixed state changes.
 */
namespace Infragistics.Web.UI.GridControls
{
	public delegate void FixedStateChangedHandler( object sender, FixedStateChangedEventArgs e );
}
