/*
 * Image object property list with no entries, so Count is 0.
 */
namespace Infragistics.Web.UI.Framework
{
    public enum ImageObjectProps
    {
        Count = 0
    }
}
