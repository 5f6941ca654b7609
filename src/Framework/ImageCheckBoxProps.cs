/*
 * Image check box property indexes: State is 0, so Count is 1.
 */
namespace Infragistics.Web.UI.Framework
{
    public enum ImageCheckBoxProps
    {
        State = 0,
        Count
    }
}
