/*
 * Handler signature receiving a sender and FilteringEventArgs while data is filtered.
 */
namespace Infragistics.Web.UI.GridControls
{
	public delegate void DataFilteringHandler( object sender, FilteringEventArgs e );
}
