/*
 * Value label placements: hidden, fixed beside one side, or floating beside one.
 */
namespace Infragistics.Web.UI.EditorControls
{
	public enum SliderValueLabelLocation { Hidden, LeftOrTop, RightOrBottom, FloatTopOrLeft, FloatBottomOrRight, }
}
