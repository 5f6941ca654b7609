/*
 * Registers the dialog window's client script as an assembly web resource served as
 * text/javascript. Its resource name is DialogWindowFolder, a dot, then DialogWindowBehavior. The
 * class itself only holds those names and the client type name as constants.
 */
using Infragistics.Web.UI.Framework.AppStyling;
using Infragistics.Web.UI.Framework;

[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.LayoutControls.DialogWindowAssemblyRef.DialogWindowFolder + "." + Infragistics.Web.UI.LayoutControls.DialogWindowAssemblyRef.DialogWindowBehavior, "text/javascript")]

namespace Infragistics.Web.UI.LayoutControls
{
	internal class DialogWindowAssemblyRef
	{
		internal const string DialogWindowTypeName   = "Infragistics.Web.UI.WebDialogWindow";
		internal const string DialogWindowBehavior   = "igDialogWindow.js";
		internal const string DialogWindowFolder = "Infragistics.Web.UI.LayoutControls.WebDialogWindow.js";
		internal const string DialogWindowFolder_release = "Infragistics.Web.UI.LayoutControls.WebDialogWindow.js_obf";
	}
}
