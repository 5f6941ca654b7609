/*
 * Hidden-state property indexes start at 0; Count is 5, where GridFieldProps.Width begins.
 */
namespace Infragistics.Web.UI.GridControls
{
    internal enum ControlDataFieldProps
    {
        Hidden = 0,
        HiddenCssClass,
        HiddenByParent,
        HiddenByParentCssClass,
        HiddenByChildrenCssClass,
        Count
    }
}
