using System.Web.UI;
using System.ComponentModel;
using System.Web.UI.WebControls;

namespace Infragistics.Web.UI.DataSourceControls
{
    /// <summary>
    /// Contains event data for the delete events of the <see cref="WebHierarchicalDataSource"/> control.
    /// </summary>
    /// <remarks>
    /// <para class="body">This object is passed to the event handlers of the <see cref="WebHierarchicalDataSource.Deleting"/> event.</para>
    /// </remarks>
    /// <seealso cref="WebHierarchicalDataSourceStatusEventArgs"/>
    /// <seealso cref="WebHierarchicalDataSourceSelectEventArgs"/>
    /// <seealso cref="System.ComponentModel.CancelEventArgs"/>
    /// <seealso cref="WebHierarchicalDataSourceDeleteEventHandler"/>
    public class WebHierarchicalDataSourceDeleteEventArgs : WebHierarchicalDataSourceCancelEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WebHierarchicalDataSourceDeleteEventArgs"/> class.
        /// </summary>
        public WebHierarchicalDataSourceDeleteEventArgs()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WebHierarchicalDataSourceDeleteEventArgs"/> class.
        /// </summary>
        /// <param name="dataView">The name of the data view.</param>
        /// <param name="originalDataSource">The data object acting as a data source for the data view.</param>
        public WebHierarchicalDataSourceDeleteEventArgs(DataView dataView, IDataSource originalDataSource)
            : base(dataView, originalDataSource)
        {
        }
    }
}
