/*
 * Indexes style info per control family; NotSet is -1, Shared is 0, and Length is 11, one past
 * WebDataGrid.
 */
namespace Infragistics.Web.UI.Framework.AppStyling
{
    public enum StyleInfoNames
    {
        NotSet = -1,
        Shared = 0,
        TreeView,
        WebDialogWindow,
        ListView,
        WebSplitter,
        RibbonBar,
        ImageViewer,
        Menu,
        FishEye,
        LayoutManager,
        WebDataGrid,
        Length
    }
}
