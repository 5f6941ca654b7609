/*
 * Check box column contract: CalculateState maps a cell value to a CheckBoxState, and that state
 * then selects the image URL and alt text, alongside per-state tooltips and cell text.
 */
namespace Infragistics.Web.UI.GridControls
{

    public interface ICheckBoxField
    {
        Infragistics.Web.UI.Framework.GridCheckBox CheckBox { get; }
        string ToolTipChecked { get; set; }
        string ToolTipPartial { get; set; }
        string ToolTipUnchecked { get; set; }
        string CellText { get; set; }

        CheckBoxState CalculateState(object value);
        string CalculateImageUrl(CheckBoxState state);
        string CalculateImageAlt(CheckBoxState state);
    }
}
