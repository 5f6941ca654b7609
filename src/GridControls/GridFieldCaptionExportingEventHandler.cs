/*
 * Handler signature receiving a sender and GridFieldCaptionExportingEventArgs before a caption
 * exports.
 */
namespace Infragistics.Web.UI.GridControls
{
	public delegate void GridFieldCaptionExportingEventHandler( object sender, GridFieldCaptionExportingEventArgs e );
}
