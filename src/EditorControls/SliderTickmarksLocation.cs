/*
 * Lists slider tick mark placements: none, either side, or both.
 */
namespace Infragistics.Web.UI.EditorControls
{
    public enum SliderTickmarksLocation { None, BottomOrRight, TopOrLeft, Both, }
}
