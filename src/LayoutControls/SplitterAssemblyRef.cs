[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.LayoutControls.SplitterAssemblyRef.SplitterFolder + "." + Infragistics.Web.UI.LayoutControls.SplitterAssemblyRef.SplitterBehavior, "text/javascript")]

namespace Infragistics.Web.UI.LayoutControls
{
	/// <summary>
	/// Defines the references for .NET and JS for the Splitter control.
	/// </summary>
	internal class SplitterAssemblyRef
	{
		/// <summary>
		/// The full or short (for .Net usage) type name.
		/// </summary>
		internal const string SplitterTypeName = "Infragistics.Web.UI.WebSplitter";
		/// <summary>
		/// These are the script name and resource folder names used to find the splitter client
		/// script. They must match the names of the embedded resources.
		/// </summary>
		internal const string SplitterBehavior = "igSplitter.js";
		internal const string SplitterFolder = "Infragistics.Web.UI.LayoutControls.WebSplitter.js";
		/// <summary>
		/// This folder is the release variant of the script folder above.
		/// </summary>
		internal const string SplitterFolder_release = "Infragistics.Web.UI.LayoutControls.WebSplitter.js_obf";
	}
}
