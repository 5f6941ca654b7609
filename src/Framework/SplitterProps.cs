/*
 * Splitter property indexes: DynamicResize 1, ClientStates 2, Count 3.
 */
namespace Infragistics.Web.UI.Framework
{
    public enum SplitterProps
    {
        DynamicResize = 1,
        ClientStates,
        Count
    }
}
