/*
 * Registers the explorer bar's client script as an embedded web resource of type text/javascript,
 * named by the folder constant, a dot, then the script file name.
 */
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.NavigationControls.ExplorerBarAssemblyRef.ExplorerBarFolder + "." + Infragistics.Web.UI.NavigationControls.ExplorerBarAssemblyRef.ExplorerBar, "text/javascript")]

namespace Infragistics.Web.UI.NavigationControls {
    /// <summary>
    /// Represents attributes for embedded scripts.
    /// </summary>
    public class ExplorerBarAssemblyRef
    {
		#region Members

        internal const string ExplorerBar = "igExplorerBar.js";

		internal const string ExplorerBarFolder = "Infragistics.Web.UI.NavigationControls.WebExplorerBar.js";
        /// <summary>
        /// Alternate folder, passed with the standard one to ResolveScriptReference in
        /// ExplorerBarBot.RegisterScripts.
        /// </summary>
        internal const string ExplorerBarFolder_release = "Infragistics.Web.UI.NavigationControls.WebExplorerBar.js_obf";
		#endregion //Members
	}
}
