/*
 * Handler signature receiving a sender and GridRecordItemExportedEventArgs after an item exports.
 */
namespace Infragistics.Web.UI.GridControls
{
	public delegate void GridRecordItemExportedEventHandler( object sender, GridRecordItemExportedEventArgs e );
}
