/*
 * Registers embedded JavaScript files as web resources served with type text/javascript, and holds
 * the constant names those registrations and other code use. Each resource name is built at
 * compile time as a folder constant, a dot and a file-name constant, which is why the names are
 * declared as const strings. IsDebug reports whether the current web request runs with debugging
 * enabled.
 */
using System.Web;

[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.FrameworkAssemblyRef.CoreScriptFolder + "." + Infragistics.Web.UI.FrameworkAssemblyRef.ControlMain, "text/javascript")]
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.FrameworkAssemblyRef.CoreScriptFolder + "." + Infragistics.Web.UI.FrameworkAssemblyRef.ControlMainClientBinding, "text/javascript")]
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.FrameworkAssemblyRef.CoreScriptFolder + "." + Infragistics.Web.UI.FrameworkAssemblyRef.Collections, "text/javascript")]
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.FrameworkAssemblyRef.CoreScriptFolder + "." + Infragistics.Web.UI.FrameworkAssemblyRef.UIBehaviors, "text/javascript")]
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.FrameworkAssemblyRef.CoreScriptFolder + "." + Infragistics.Web.UI.FrameworkAssemblyRef.Enums, "text/javascript")]
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.FrameworkAssemblyRef.CoreScriptFolder + "." + Infragistics.Web.UI.FrameworkAssemblyRef.Objects, "text/javascript")]
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.FrameworkAssemblyRef.CoreScriptFolder + "." + Infragistics.Web.UI.FrameworkAssemblyRef.ObjectsClientBinding, "text/javascript")]
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.FrameworkAssemblyRef.CoreScriptFolder + "." + Infragistics.Web.UI.FrameworkAssemblyRef.ClientStateManager, "text/javascript")]
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.FrameworkAssemblyRef.CoreScriptFolder + "." + Infragistics.Web.UI.FrameworkAssemblyRef.Callback, "text/javascript")]
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.FrameworkAssemblyRef.CoreScriptFolder + "." + Infragistics.Web.UI.FrameworkAssemblyRef.PropertyManagers, "text/javascript")]
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.FrameworkAssemblyRef.SharedScriptFolder + "." + Infragistics.Web.UI.FrameworkAssemblyRef.Animation, "text/javascript")]
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.FrameworkAssemblyRef.SharedScriptFolder + "." + Infragistics.Web.UI.FrameworkAssemblyRef.LayoutPane, "text/javascript")]
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.FrameworkAssemblyRef.SharedScriptFolder + "." + Infragistics.Web.UI.FrameworkAssemblyRef.ResizeBehavior, "text/javascript")]
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.FrameworkAssemblyRef.SharedScriptFolder + "." + Infragistics.Web.UI.FrameworkAssemblyRef.DragDrop, "text/javascript")]
[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.FrameworkAssemblyRef.SharedScriptFolder + "." + Infragistics.Web.UI.FrameworkAssemblyRef.DropDown, "text/javascript")]

namespace Infragistics.Web.UI
{
	/// <summary>
	/// Static holder of resource names, script names and type names, plus a request-based debug
	/// flag; nothing in it needs an instance.
	/// </summary>
	internal class FrameworkAssemblyRef
    {
        /// <summary>
        /// Semicolon-separated list of resource base names; every entry, the last included, ends
        /// with a semicolon, so splitting on ';' gives one more piece than there are names.
        /// </summary>
        public const string BaseResourceName =
            "Infragistics.Web.UI.Resources.DialogWindowStrings;" +
            "Infragistics.Web.UI.Resources.ImageViewerStrings;" +
            "Infragistics.Web.UI.Resources.SplitterStrings;" +
            "Infragistics.Web.UI.Resources.DataTreeStrings;" +
            "Infragistics.Web.UI.Resources.DataMenuStrings;" +
            "Infragistics.Web.UI.Resources.DropDownStrings;" +
            "Infragistics.Web.UI.Resources.WebDataGridStrings;" +
            "Infragistics.Web.UI.Resources.SliderStrings;" +
            "Infragistics.Web.UI.Resources.ProgressBarStrings;" +
            "Infragistics.Web.UI.Resources.TextEditorStrings;" +
            "Infragistics.Web.UI.Resources.MonthCalendarStrings;" +
            "Infragistics.Web.UI.Resources.HierarchicalDataSourceStrings;" +
            "Infragistics.Web.UI.Resources.HierarchicalDataBoundControlMainString;" +
            "Infragistics.Web.UI.Resources.NavItem;" +
            "Infragistics.Web.UI.Resources.FxStrings;" +
            "Infragistics.Web.UI.Resources.FxStrings_runtime;" +
            "Infragistics.Web.UI.Resources.TextEditorStrings_runtime;" +
            "Infragistics.Web.UI.Resources.MonthCalendarStrings_runtime;" +
            "Infragistics.Web.UI.Resources.WebDataGridStrings_runtime;" +
            "Infragistics.Web.UI.Resources.WebHierarchicalDataGridsStrings_runtime;" +
            "Infragistics.Web.UI.Resources.ExplorerBarStrings;" +
            "Infragistics.Web.UI.Resources.ExporterStrings;" +
            "Infragistics.Web.UI.Resources.TabStrings;" +
            "Infragistics.Web.UI.Resources.WebHierarchicalDataGridsStrings;" +
            "Infragistics.Web.UI.Resources.RatingStrings;" +
            "Infragistics.Web.UI.Resources.RatingStrings_runtime;" +
            "Infragistics.Web.UI.Resources.WebCaptchaStrings;";
        /// <summary>
        /// Prefix for the core script registrations above; for example, ControlMain resolves to
        /// "Infragistics.Web.UI.Scripts.0_igControlMain.js", which must exactly match the embedded
        /// resource name or the script cannot be served.
        /// </summary>
        internal const string CoreScriptFolder = "Infragistics.Web.UI.Scripts";
        /// <summary>
        /// None of the attributes above use this folder name.
        /// </summary>
        internal const string CoreScriptFolder_release = "Infragistics.Web.UI.Scripts_obf";
        /// <summary>
        /// The numeric prefix is part of the registered resource name, so renaming a script file
        /// means changing its constant as well.
        /// </summary>
        internal const string ControlMain = "0_igControlMain.js";
        internal const string Collections = "2_igCollections.js";
        internal const string UIBehaviors = "3_igUIBehaviors.js";
        internal const string Enums = "4_igEnums.js";
        internal const string Objects = "5_igObjects.js";
        internal const string ClientStateManager = "7_igClientStateManager.js";
        internal const string Callback = "8_igCallback.js";
        internal const string PropertyManagers = "9_igPropertyManagers.js";
        /// <summary>
        /// The two client-binding scripts carry prefixes 1 and 6, so together with the entries
        /// above the ten core scripts use each prefix from 0 to 9 once.
        /// </summary>
        internal const string ControlMainClientBinding = "1_igControlMainClientBinding.js";
        internal const string ObjectsClientBinding = "6_igObjectsClientBinding.js";
        /// <summary>
        /// Unlike the other core script names, this one has no registration attribute above.
        /// </summary>
        internal const string Core = "igCore.js";

        /// <summary>
        /// Prefix for the five shared script registrations above, built the same way as the core
        /// ones, for example "Infragistics.Web.UI.SharedScripts.igDropDown.js".
        /// </summary>
        internal const string SharedScriptFolder = "Infragistics.Web.UI.SharedScripts";
        internal const string SharedScriptFolder_release = "Infragistics.Web.UI.SharedScripts_obf";
        internal const string LayoutPane = "igLayoutPane.js";
        internal const string Animation = "igAnimation.js";
        internal const string ResizeBehavior = "igResizeBehavior.js";
        internal const string DragDrop = "igDragDrop.js";
        internal const string DropDown = "igDropDown.js";
        /// <summary>
        /// The doubled backslashes are C# escapes, so the value holds single backslashes between
        /// its segments.
        /// </summary>
        public const string naKeyString = "Infragistics\\NetAdvantage\\Net\\Full\\ASP.NET\\CLR4x";
        /// <summary>
        /// Assembly-qualified type name held as a string, so the type is resolved by name at run
        /// time; the version and public key token in it must match the assembly that is actually
        /// loaded.
        /// </summary>
        public const string ClientSideEventEditor = "Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";

        /// <summary>
        /// False when there is no current request; otherwise the value of IsDebuggingEnabled, which
        /// follows the compilation debug setting of the web application's configuration.
        /// </summary>
        public static bool IsDebug
        {
            get
            {
                // HttpContext.Current is null when code runs outside an HTTP request, such as on a
                // background thread, so reading IsDebuggingEnabled without this check would throw.
                if (HttpContext.Current == null)
                {
                    return false;
                }
                return HttpContext.Current.IsDebuggingEnabled;
            }   
        }
    }
}
