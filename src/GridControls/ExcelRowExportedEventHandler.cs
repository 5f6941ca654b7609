/*
 * Handler signature receiving a sender and ExcelRowExportedEventArgs after a row exports.
 */
namespace Infragistics.Web.UI.GridControls
{
	public delegate void ExcelRowExportedEventHandler( object sender, ExcelRowExportedEventArgs e );
}
