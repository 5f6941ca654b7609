namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Specifies options for controlling the data being exported to Excel.
    /// </summary>
    public enum DataExportMode
    {
        /// <summary>
        /// DataInGridOnly is 0, so it is the default value; AllDataInDataSource is 1.
        /// </summary>
        DataInGridOnly,
        AllDataInDataSource
    }
}
