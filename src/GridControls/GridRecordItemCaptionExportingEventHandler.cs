/*
 * Handler signature receiving a sender and GridRecordItemExportingEventArgs before an item
 * exports.
 */
namespace Infragistics.Web.UI.GridControls
{
	public delegate void GridRecordItemExportingEventHandler( object sender, GridRecordItemExportingEventArgs e );
}
