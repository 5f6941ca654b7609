/*
 * Tree view property indexes; Sort sits at 4, so Count is 5.
 */
namespace Infragistics.Web.UI.Framework
{
    public enum TreeViewProps
    {
        Sort = 4,
        Count
    }
}
