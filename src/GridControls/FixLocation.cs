/*
 * Side a column is fixed to: Left, which is 0, or Right.
 */
namespace Infragistics.Web.UI.GridControls
{
    public enum FixLocation
    {
        Left = 0,
        Right
    }
}
