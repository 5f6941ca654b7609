#region Using directives

using System;
using System.Globalization;
using System.Resources;
using System.Threading;

#endregion

namespace Infragistics.Web.UI 
{
    /// <summary>
    /// For internal use only!!
    /// </summary>
    internal sealed class SR 
    {
        /// <summary>
        /// Single loader created on first use by GetLoader.
        /// </summary>
        private static SR loader = null;
        private ResourceManager[] resources;

        private SR() 
        {
            // Names end with ';', so Split leaves a trailing empty entry; empty entries are
            // dropped before the managers are created. Order sets lookup priority.
            string resourceNames =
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

            string[] parsedResourceNames = resourceNames.Split(';');
            int cnt = 0;
            foreach (string resource in parsedResourceNames)
            {
                if (resource != null && resource.Length > 0) cnt++;
            }
            resources = new ResourceManager[cnt];
            System.Reflection.Assembly a = this.GetType().Assembly;
            int index = 0;
            foreach (string resource in parsedResourceNames)
            {
                if (resource != null && resource.Length > 0) resources[index++] = new ResourceManager(resource, a);
            }

        }

        /// <summary>
        /// Double-checked lock on the SR type so concurrent first calls create only one loader.
        /// </summary>
        private static SR GetLoader() 
        {
            if (loader == null) 
            {
                Type type = typeof(SR);
                Monitor.Enter(type);
                try {
                    if (loader == null) 
                        loader = new SR();
                } finally {
                    Monitor.Exit(type);
                }
            }
            return loader;
        }

        /// <summary>
        ///  Retrieves the string that corresponds to the given name from the resources of this assembly.
        ///  The retreived string would be for the culture defined on the current thread. 
        /// </summary>
        public static string GetString(string name) 
        {
            // A null culture makes each ResourceManager use the current thread's UI culture.
            return SR.GetString((CultureInfo) null, name, null);
        }

        /// <summary>
        ///  Retrieves the string formatted with the given arguments, corresponds to the given name from the resources of this assembly.
        ///  The retreived string would be for the culture defined on the current thread. 
        /// </summary>
        public static string GetString(string name, params object[] args) 
        {
            return SR.GetString(null, name, args);
        }

        /// <summary>
        ///  Retrieves the string that corresponds to the given name from the resources of this assembly.
        ///  The retreived string would be for the given culture.
        /// </summary>
        public static string GetString(CultureInfo culture, string name) 
        {
            return SR.GetString(culture, name, null);
        }

        /// <summary>
        ///  Retrieves the string formatted with the given arguments, corresponds to the given name from the resources of this assembly.
        ///  The retreived string would be for the given culture.
        /// </summary>
        public static string GetString(CultureInfo culture, string name, params object[] args) 
        {
            SR sr = SR.GetLoader();
            if (sr == null) return string.Empty;
            // A missing name gives an empty string, never null.
            string resource = sr.GetString(name, culture);

            if (resource == null)
                resource = string.Empty;

            // Formatting is skipped for strings of two characters or fewer, since they cannot hold
            // a "{0}" placeholder; a format error keeps the raw text.
            if (args != null && args.Length > 0 && resource.Length > 2)
            {
                try
                {
                    resource = string.Format((IFormatProvider)null, resource, args);
                }
                catch (Exception)
                {	
                }
            }
            return resource;
        }

        /// <summary>
        /// The first resource set that holds the name wins, so a name present in several sets
        /// resolves to the earliest in the list.
        /// </summary>
        private string GetString(string name, CultureInfo culture) 
        {
            foreach (ResourceManager r in resources)
            {
                string resource = r.GetString(name, culture);

                if (resource != null) return resource;
            }
            return null;
        }
    }
}
