[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.GridControls.WebDataHierarchicalGridAssemblyRef.WebHierarchicalDataGridFolder + "." + Infragistics.Web.UI.GridControls.WebDataHierarchicalGridAssemblyRef.WebHierarchicalDataGridScript, "text/javascript")]

namespace Infragistics.Web.UI.GridControls 
{
    /// <summary>
    /// A strictly internal class used to hold references to this assembly and it's resources.
    /// </summary>
    internal class WebDataHierarchicalGridAssemblyRef
    {
		/// <summary>
		/// Resource names must match the embedded script resource names exactly or the scripts will
		/// not load.
		/// </summary>
		internal const string WebHierarchicalDataGridScript = "igWebHierarchicalDataGrid.js";
        internal const string WebHierarchicalDataGridFolder = "Infragistics.Web.UI.GridControls.WebHierarchicalDataGrid.js";
        internal const string WebHierarchicalDataGridFolder_release = "Infragistics.Web.UI.GridControls.WebHierarchicalDataGrid.js_obf";
    }
}
