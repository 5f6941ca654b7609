/*
 * Exporter contract with overloads for a flat grid, a hierarchical grid, or any number of web
 * controls.
 */
using System.Web.UI.WebControls;

namespace Infragistics.Web.UI.GridControls
{
    public interface IExporter
    {
        void Export( WebDataGrid grid );
        void Export( WebHierarchicalDataGrid grid );
        void Export( params WebControl[] grids );
    }
}
