using System.Web.UI;
using System.ComponentModel;
using System.Web.UI.WebControls;

namespace Infragistics.Web.UI.DataSourceControls
{
    /// <summary>
    /// Contains event data for the insert events of the <see cref="WebHierarchicalDataSource"/> control.
    /// </summary>
    /// <remarks>
    /// <para class="body">This object is passed to the event handlers of the <see cref="WebHierarchicalDataSource.Inserting"/> event.</para>
    /// </remarks>
    /// <seealso cref="WebHierarchicalDataSourceStatusEventArgs"/>
    /// <seealso cref="WebHierarchicalDataSourceSelectEventArgs"/>
    /// <seealso cref="System.ComponentModel.CancelEventArgs"/>
    /// <seealso cref="WebHierarchicalDataSourceInsertEventHandler"/>
    public class WebHierarchicalDataSourceInsertEventArgs : WebHierarchicalDataSourceCancelEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WebHierarchicalDataSourceInsertEventArgs"/> class.
        /// </summary>
        public WebHierarchicalDataSourceInsertEventArgs()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WebHierarchicalDataSourceInsertEventArgs"/> class.
        /// </summary>
        /// <param name="dataView">The name of the data view.</param>
        /// <param name="originalDataSource">The data object acting as a data source for the data view.</param>
        public WebHierarchicalDataSourceInsertEventArgs(DataView dataView, IDataSource originalDataSource)
            : base(dataView, originalDataSource)
        {
        }
    }
}
