using System.Web.UI;

namespace Infragistics.Web.UI
{
    /// <summary>
    /// Interface that must be implemented by controls that renders data from a backend DataSource object. 
    /// </summary>
    public interface IDataBoundControl
    {
        /// <summary>
        /// Creates a DataSourceSelectArguments object.
        /// </summary>
        /// <returns>DataSourceSelectArguments object.</returns>
        DataSourceSelectArguments CreateDataSourceSelectArguments();

        /// <summary>
        /// Releases all the items from the data source.
        /// </summary>
        void ClearDataItems();

        /// <summary>
        /// Defines the ID of the data source.
        /// </summary>
        string DataSourceID { get; set; }
        
        /// <summary>
        /// Defines the data member of the data source.
        /// </summary>
        string DataMember { get; set; }

        /// <summary>
        /// Defines the data source.
        /// </summary>
        object DataSource { get; set; }

        /// <summary>
        /// Defines the data key field of the data source.
        /// </summary>
        string DataKeyFields { get; set; }
    }
}
