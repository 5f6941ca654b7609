/*
 * Handler signature receiving a sender and FilteredEventArgs after data is filtered.
 */
namespace Infragistics.Web.UI.GridControls
{
	public delegate void DataFilteredHandler( object sender, FilteredEventArgs e );
}
