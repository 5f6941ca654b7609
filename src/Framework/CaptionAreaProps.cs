/*
 * Caption area property indexes: Text is 1, which makes Count 2.
 */
namespace Infragistics.Web.UI.Framework
{
    public enum CaptionAreaProps
    {
        Text = 1,
        Count
    }
}
