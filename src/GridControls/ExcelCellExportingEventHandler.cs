/*
 * Handler signature receiving a sender and ExcelCellExportingEventArgs before a cell exports.
 */
namespace Infragistics.Web.UI.GridControls
{
	public delegate void ExcelCellExportingEventHandler( object sender, ExcelCellExportingEventArgs e );
}
