/*
 * Base property list with no entries; ControlObjectProps.Flags starts at this Count of 0.
 */
namespace Infragistics.Web.UI.Framework
{
    public enum ObjectBaseProps
    {
        Count = 0
    }
}
