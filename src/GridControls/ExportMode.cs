namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Specifies whether exported Excel files are to be displayed in the browser or downloaded.
    /// </summary>
    public enum ExportMode
    {
        /// <summary>
        /// The data is exported to a new workbook that is opened inside the browser. 
        /// <p class="body">Note that for being able to successfully view an 
        /// exported file inside the browser, you must have Microsoft Excel 2007 or later installed
        /// on the client machine i.e. the computer running the browser.</p>.
        /// </summary>
        InBrowser = 1,

        /// <summary>
        /// The data is exported to an Excel workbook that is downloaded. 
        /// </summary>
        Download = 3,
        
        /// <summary>
        /// The data is exported to an Excel workbook that may be imported into an external application.
        /// <p class="body">Use this option when when you are interested 
        /// in capturing the actual instance of the exported workbook in your code, 
        /// in order to export it further, e.g. to ASP.NET MVC random location for example.</p>
        /// </summary>
        Custom = 0
    }
}
