/*
 * Registers the drop-down client script as an embedded web resource served as text/javascript,
 * naming it by joining the folder and script constants with a dot.
 */
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.ListControls.DropDownAssemblyRef.DropDownFolder + "." + Infragistics.Web.UI.ListControls.DropDownAssemblyRef.DropDownScript, "text/javascript")]

namespace Infragistics.Web.UI.ListControls
{
    internal class DropDownAssemblyRef
    {
        internal const string DropDownScript = "igWebDropDown.js";
        internal const string DropDownFolder = "Infragistics.Web.UI.ListControls.WebDropDown.js";
        internal const string DropDownFolder_release = "Infragistics.Web.UI.ListControls.WebDropDown.js_obf";
    }
}
