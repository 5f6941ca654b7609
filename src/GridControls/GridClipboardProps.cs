/*
 * Grid clipboard property indexes; only Count exists, and it is 1.
 */
namespace Infragistics.Web.UI.GridControls
{
    public enum GridClipboardProps
    {
        Count = 1
    }
}
