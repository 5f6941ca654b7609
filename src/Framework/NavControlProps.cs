/*
 * NavControl property indexes; only Count exists, and it is 1.
 */
namespace Infragistics.Web.UI.Framework
{
    public enum NavControlProps
    {
        Count = 1
    }
}
