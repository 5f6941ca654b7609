/*
 * Exposes a behavior's column settings collection together with its item name.
 */
namespace Infragistics.Web.UI.GridControls
{
    public interface IColumnSettings
    {
        ColumnSettingCollection ColumnSettings { get; }
        string ItemName { get; }
    }
}
