/*
 * Handler signature receiving a sender and ExcelExportedEventArgs after an export finishes.
 */
namespace Infragistics.Web.UI.GridControls
{
	public delegate void ExcelExportedEventHandler( object sender, ExcelExportedEventArgs e );
}
