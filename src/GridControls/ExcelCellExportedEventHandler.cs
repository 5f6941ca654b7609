/*
 * Handler signature receiving a sender and ExcelCellExportedEventArgs after a cell exports.
 */
namespace Infragistics.Web.UI.GridControls
{
	public delegate void ExcelCellExportedEventHandler( object sender, ExcelCellExportedEventArgs e );
}
