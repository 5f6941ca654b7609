/*
 * Side a header button aligns to: Left, which is 0, or Right.
 */
namespace Infragistics.Web.UI.GridControls
{
    public enum HeaderButtonAlignment
    {
        Left,
        Right
    }
}
