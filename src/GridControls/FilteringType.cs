/*
 * Picks between a row filter and an Excel-style filter, with RowFilter as 0.
 */
namespace Infragistics.Web.UI.GridControls
{
    public enum FilteringType
    {
        RowFilter,
        ExcelStyleFilter
    }
}
