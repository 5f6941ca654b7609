using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.Web.UI.DataSourceControls
{
    /// <summary>
    /// Contains important data about a completed request to the <see cref="WebHierarchicalDataSource"/> control.
    /// </summary>
    /// <remarks>
    /// <para class="body">This event object is passed to the event handlers of the <see cref="WebHierarchicalDataSource.Selected"/> and 
    /// <see cref="WebHierarchicalDataSource.SelectedChildren"/> events. All event handlers that are
    /// connected to the <see cref="WebHierarchicalDataSource.Selected"/> event must be of the <see cref="WebHierarchicalDataSourceStatusEventHandler"/> type.</para>
    /// </remarks>
    /// <seealso cref="WebHierarchicalDataSourceSelectEventArgs"/>
    /// <seealso cref="WebHierarchicalDataSourceCancelEventArgs"/>
    /// <seealso cref="WebHierarchicalDataSourceStatusEventHandler"/>
    public class WebHierarchicalDataSourceStatusEventArgs : EventArgs
    {
        /// <summary>
        /// Exception is null when the operation succeeded. Handlers set ExceptionHandled to show
        /// the exception has been dealt with.
        /// </summary>
        private Exception _exception;
        private bool _exceptionHandled;

        /// <summary>
        /// Initializes a new instance of the <see cref="WebHierarchicalDataSourceStatusEventArgs"/> class.
        /// </summary>
        public WebHierarchicalDataSourceStatusEventArgs()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WebHierarchicalDataSourceStatusEventArgs"/> class with the specified exception.
        /// </summary>
        /// <param name="exception">The exception that was thrown during the current data operation.</param>
        public WebHierarchicalDataSourceStatusEventArgs(Exception exception)
        {
            this._exception = exception;
        }

        #region Exposed properties

        /// <summary>
        /// Gets the exception, if any, that was thrown during the current data operation.
        /// </summary>
        public Exception Exception
        {
            get
            {
                return this._exception;
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the exception thrown during the current data operation has been handled.
        /// </summary>
        public bool ExceptionHandled
        {
            get
            {
                return this._exceptionHandled;
            }
            set
            {
                this._exceptionHandled = value;
            }
        }
        #endregion
    }
}
