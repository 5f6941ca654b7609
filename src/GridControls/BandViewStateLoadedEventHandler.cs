/*
 * Handler signature receiving a sender and BandEventArgs once band view state loads.
 */
namespace Infragistics.Web.UI.GridControls
{
	public delegate void BandViewStateLoadedEventHandler( object sender, BandEventArgs e );
}
