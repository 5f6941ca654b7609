/*
 * Layout header property indexes: CaptionText 1, ImageUrl 2, Count 3.
 */
namespace Infragistics.Web.UI.Framework
{
    public enum LayoutHeaderProps
    {
        CaptionText = 1,
        ImageUrl,
        Count
    }
}
