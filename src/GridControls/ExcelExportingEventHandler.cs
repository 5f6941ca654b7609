/*
 * Handler signature receiving a sender and ExcelExportingEventArgs before an export starts.
 */
namespace Infragistics.Web.UI.GridControls
{
	public delegate void ExcelExportingEventHandler( object sender, ExcelExportingEventArgs e );
}
