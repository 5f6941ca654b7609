/*
 * Handler signature receiving a sender and DataBindingEventArgs during data binding.
 */
namespace Infragistics.Web.UI.GridControls
{
	public delegate void DataBindingEventHandler( object sender, DataBindingEventArgs e );
}
