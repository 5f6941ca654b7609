/*
 * Numbers rating properties from Value at 1, so Count comes to 8.
 */
namespace Infragistics.Web.UI.EditorControls
{
    public enum WebRatingProps
    {
        Value = 1,
        ReadOnly,
        Average,
        VoteCount,
        Precision,
        EnableContinuousSelection,
        SelectionOnHover,
        Count
    }
}
