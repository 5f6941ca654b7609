/*
 * Handler signature receiving a sender and ExcelRowExportingEventArgs before a row exports.
 */
namespace Infragistics.Web.UI.GridControls
{
	public delegate void ExcelRowExportingEventHandler( object sender, ExcelRowExportingEventArgs e );
}
