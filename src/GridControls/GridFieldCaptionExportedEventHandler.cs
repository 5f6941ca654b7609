/*
 * Handler signature receiving a sender and GridFieldCaptionExportedEventArgs after a caption
 * exports.
 */
namespace Infragistics.Web.UI.GridControls
{
	public delegate void GridFieldCaptionExportedEventHandler( object sender, GridFieldCaptionExportedEventArgs e );
}
