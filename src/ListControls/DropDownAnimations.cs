/*
 * Empty placeholder type deriving from ObjectBase, with no state or behavior.
 */
namespace Infragistics.Web.UI.ListControls
{
    internal class DropDownAnimations : Infragistics.Web.UI.Framework.ObjectBase
    {
        public DropDownAnimations()
		{
		}
    }
}
