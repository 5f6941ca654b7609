/*
 * Registers the embedded progress bar script as a web resource served as text/javascript. Its name
 * is the folder and file constants below, joined with a dot.
 */
using System.Web.UI;

[assembly: WebResource(Infragistics.Web.UI.DisplayControls.WebProgressBarAssemblyRef.WebProgressBarFolder + "." + Infragistics.Web.UI.DisplayControls.WebProgressBarAssemblyRef.WebProgressBar, "text/javascript")]


namespace Infragistics.Web.UI.DisplayControls
{
	internal class WebProgressBarAssemblyRef 
	{
		internal const string WebProgressBar = "igProgressBar.js";
        internal const string WebProgressBarFolder = 
			"Infragistics.Web.UI.DisplayControls.WebProgressBar.js";
        internal const string WebProgressBarFolder_release =
            "Infragistics.Web.UI.DisplayControls.WebProgressBar.js_obf";

		public WebProgressBarAssemblyRef( )
		{
		}
	}
}
