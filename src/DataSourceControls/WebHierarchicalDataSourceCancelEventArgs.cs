using System.Web.UI;
using System.ComponentModel;
using System.Web.UI.WebControls;

namespace Infragistics.Web.UI.DataSourceControls
{
    /// <summary>
    /// Contains event data for the cancel events of the <see cref="WebHierarchicalDataSource"/> control.
    /// </summary>
    /// <remarks>
    /// <para class="body">This object is passed to the event handlers of the <see cref="WebHierarchicalDataSource.Selecting"/> and <see cref="WebHierarchicalDataSource.SelectingChildren"/> events.</para>
    /// </remarks>
    /// <seealso cref="WebHierarchicalDataSourceStatusEventArgs"/>
    /// <seealso cref="WebHierarchicalDataSourceSelectEventArgs"/>
    /// <seealso cref="System.ComponentModel.CancelEventArgs"/>
    /// <seealso cref="WebHierarchicalDataSourceCancelEventHandler"/>
    public class WebHierarchicalDataSourceCancelEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Setting Cancel in a handler is what stops the pending operation. Both values are fixed
        /// at construction and are null when the parameterless constructor is used.
        /// </summary>
        private DataView _dataView;
        private IDataSource _originalDataSource;

        /// <summary>
        /// Initializes a new instance of the <see cref="WebHierarchicalDataSourceCancelEventArgs"/> class.
        /// </summary>
        public WebHierarchicalDataSourceCancelEventArgs()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WebHierarchicalDataSourceCancelEventArgs"/> class.
        /// </summary>
        /// <param name="dataView">The name of the data view.</param>
        /// <param name="originalDataSource">The data object acting as a data source for the data view.</param>
        public WebHierarchicalDataSourceCancelEventArgs(DataView dataView, IDataSource originalDataSource)
        {
            this._dataView = dataView;
            this._originalDataSource = originalDataSource;
        }

        #region Exposed properties

        /// <summary>
        /// Gets the name of the data view.
        /// </summary>
        /// <seealso cref="DataView.ID"/>
        /// <seealso cref="DataViewCollection.FindByID"/>
        public DataView DataView
        {
            get
            {
                return this._dataView;
            }
        }

        /// <summary>
        /// Gets the data object that is acting as a data source for the data view.
        /// </summary>
        /// <seealso cref="DataView.DataSource"/>
        /// <seealso cref="DataView.DataSourceID"/>
        public IDataSource OriginalDataSource
        {
            get
            {
                return this._originalDataSource;
            }
        }
        #endregion
    }
}
