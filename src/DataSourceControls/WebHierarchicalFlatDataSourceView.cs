using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.Web.UI.DataSourceControls
{
    /// <summary>
    /// Represents a view through which <see cref="WebHierarchicalDataSource"/> data are selected.
    /// </summary>
    public class WebHierarchicalFlatDataSourceView : DataSourceView
    {
        #region Members
        /// <summary>
        /// Kept as the concrete owner type because the lookups below need GetRootDataViews,
        /// DataViews and GetOriginalDataSource, which the base DataSourceView does not expose.
        /// </summary>
        private WebHierarchicalDataSource _ownerDataSource;
        /// <summary>
        /// Resolved on first use by the DataView property and cached afterwards. A null result is
        /// not cached, so the lookup repeats on the next access.
        /// </summary>
        private DataView _dataView;
        /// <summary>
        /// This field and the next are filled only once a non-null value is found. Until then every
        /// access retries the lookup.
        /// </summary>
        private IDataSource _originalDataSource = null;
        private DataSourceView _originalDataSourceView = null;

        #endregion //Members

        #region Constructor
        /// <summary>
        /// Initializes a new instance of <see cref="WebHierarchicalFlatDataSourceView"/>.
        /// </summary>
        /// <param name="owner">The owner <see cref="WebHierarchicalDataSource"/></param>
        /// <param name="name">The name of the view.</param>
        public WebHierarchicalFlatDataSourceView(WebHierarchicalDataSource owner, string name)
            : base(owner, name)
        {
            _ownerDataSource = owner;
        }
        #endregion //Constructor

        #region Properties

        #region Private Properties

        #region DataView
        private DataView DataView
        {
            get
            {
                if (_dataView == null)
                {
                    // An unnamed view binds to the first root data view, which expects the owner
                    // to have at least one. A named view is looked up by ID and stays null if
                    // FindByID finds nothing.
                    if (String.IsNullOrEmpty(this.Name))
                        _dataView = _ownerDataSource.GetRootDataViews()[0];
                    else
                        _dataView = _ownerDataSource.DataViews.FindByID(this.Name);
                }

                return _dataView;
            }
        }
        #endregion //DataView

        #region OriginalDataSource
        private IDataSource OriginalDataSource
        {
            get
            {
                DataView dataView = this.DataView;
                // The underlying source is found through the data view's DataSourceID. With no
                // data view this stays null rather than throwing.
                if (_originalDataSource == null && dataView != null)
                {
                    _originalDataSource = this._ownerDataSource.GetOriginalDataSource(dataView.DataSourceID);
                }
                return _originalDataSource;
            }
        }
        #endregion //OriginalDataSource

        #region OriginalDataSourceView
        private DataSourceView OriginalDataSourceView
        {
            get
            {
                IDataSource originalDataSource = this.OriginalDataSource;
                if (_originalDataSourceView == null && originalDataSource != null)
                {
                    // Only the view named "DefaultView" is ever requested from the underlying
                    // source. Other named views of that source are not reachable through this
                    // class.
                    _originalDataSourceView = originalDataSource.GetView("DefaultView");
                }
                return _originalDataSourceView;
            }
        }
        #endregion //OriginalDataSourceView

        #endregion //Private Properties


        #region Public Properties
        /// <summary>
        /// Gets a value indicating whether the data controlled by the <see cref="DataSourceView"/> object can be modified.
        /// </summary>
        public override bool CanUpdate
        {
            get
            {
                // The capability flags mirror the underlying view. When no source or view resolves
                // they report false instead of throwing, so bound controls simply hide editing.
                DataSourceView originalDataSourceView = this.OriginalDataSourceView;
                if (originalDataSourceView == null)
                    return false;

                return originalDataSourceView.CanUpdate;
            }
        }
        /// <summary>
        /// Gets a value indicating whether a data item can be inserted by using the <see cref="DataSourceView.Insert"/> method.
        /// </summary>
        public override bool CanInsert
        {
            get
            {
                DataSourceView originalDataSourceView = this.OriginalDataSourceView;
                if (originalDataSourceView == null)
                    return false;

                return originalDataSourceView.CanInsert;
            }
        }
        /// <summary>
        /// Gets a value indicating whether a data item can be removed by using the <see cref="DataSourceView.Delete"/> method.
        /// </summary>
        public override bool CanDelete
        {
            get
            {
                DataSourceView originalDataSourceView = this.OriginalDataSourceView;
                if (originalDataSourceView == null)
                    return false;

                return originalDataSourceView.CanDelete;
            }
        }

        /// <summary>
        /// Gets a value that indicates whether a count of the total number of rows in the underlying data storage will be returned.
        /// </summary>
        public override bool CanRetrieveTotalRowCount
        {
            get
            {
                // Always true because ExecuteSelect fills TotalRowCount from the full result
                // whenever it is asked for.
                return true;
            }
        }

        /// <summary>
        /// Retrieves a list of hierarchical data.
        /// </summary>
        /// <param name="arguments">The arguments to be passed to <see cref="ExecuteSelect"/>.</param>
        /// <returns>A data source view of the data.</returns>
        public IEnumerable Select(DataSourceSelectArguments arguments)
        {
            return ExecuteSelect(arguments);
        }

        #region ExecuteSelect
        /// <summary>
        /// Retrieves the data of the view.
        /// </summary>
        /// <param name="arguments">The arguments used to select the data.</param>
        /// <returns>The data in the view.</returns>
        protected override IEnumerable ExecuteSelect(DataSourceSelectArguments arguments)
        {
            // Selection goes through a fresh hierarchical view built per call with this view's
            // name. StartRowIndex and MaximumRows from the arguments are not applied here, so the
            // whole list is returned.
            WebHierarchicalDataSourceView view = new WebHierarchicalDataSourceView(this._ownerDataSource, null, this.Name);
            WebHierarchicalEnumerable retValue = (WebHierarchicalEnumerable)view.Select();
            // The total is the size of the whole returned list. For example, 25 items give a
            // TotalRowCount of 25, whatever page size the caller asked for.
            if (arguments.RetrieveTotalRowCount)
                arguments.TotalRowCount = retValue.Count;

            return retValue;
        }
        #endregion //ExecuteSelect

        #endregion //Public Properties

        #endregion //Properties

        #region Methods

        #region ValidateCommand

        /// <summary>
        /// The three checks run in dependency order: each lookup needs the one before it. The
        /// message therefore names the first missing link, either the view name or the
        /// DataSourceID.
        /// </summary>
        private void ValidateCommand(string commandName)
        {
            if (this.DataView == null)
                throw new Exception(string.Format("Error executing {0}, can not find DataView {1}", commandName, this.Name));

            if (this.OriginalDataSource == null)
                throw new Exception(string.Format("Error executing {0}, can not find DataSource {1}", commandName, this.DataView.DataSourceID));

            if (this.OriginalDataSourceView == null)
                throw new Exception(string.Format("Error executing {0}, can not retrieve DataSourceView of DataSource {1}", commandName, this.DataView.DataSourceID));
        }
        #endregion //ValidateCommand

        #region Insert
        /// <summary>
        /// Inserts data into the underlying data storage.
        /// </summary>
        /// <param name="values">A dictionary that contains field/value pairs that represent the data to be inserted.</param>
        /// <param name="callback">A delegate to a method to call after the insert operation is complete.</param>
        public override void Insert(IDictionary values, DataSourceViewOperationCallback callback)
        {
            // Validation runs before Inserting is raised, so handlers always receive a resolved
            // data view and original source.
            ValidateCommand("Insert");

            DataView dataView = this.DataView;
            IDataSource originalDataSource = this.OriginalDataSource;
            DataSourceView originalDataSourceView = this.OriginalDataSourceView;

            WebHierarchicalDataSourceInsertEventArgs dataEventArgs = new WebHierarchicalDataSourceInsertEventArgs(dataView, originalDataSource);
            this.OnInserting(dataEventArgs);
            // A cancelled insert returns silently. Inserted is not raised, and the callback is
            // never passed on, so it is not invoked.
            if (dataEventArgs.Cancel)
            {
                return;
            }

            WebHierarchicalDataSourceStatusEventArgs dataStatusEventArgs = null;
            try
            {
                // The callback goes straight to the original view, so when and how it is called is
                // decided there.
                originalDataSourceView.Insert(values, callback);
            }
            catch (Exception ex)
            {
                // Inserted is raised with the exception attached. A handler may set
                // ExceptionHandled to absorb it; otherwise throw; rethrows with the original stack
                // trace.
                dataStatusEventArgs = new WebHierarchicalDataSourceStatusEventArgs(ex);
               
                this.OnInserted(dataStatusEventArgs);              

                if (!dataStatusEventArgs.ExceptionHandled)
                    throw;

                // Returning here keeps Inserted to exactly one raise per attempt; the success
                // raise below is skipped.
                return;
            }

            // On success the status args carry no exception.
            dataStatusEventArgs = new WebHierarchicalDataSourceStatusEventArgs();
            this.OnInserted(dataStatusEventArgs); 
        }
        #endregion //Insert

        #region UpdateParameters
        /// <summary>
        /// Returns the parameters used when calling the <see cref="Update"/> method.
        /// </summary>
        public System.Web.UI.WebControls.ParameterCollection UpdateParameters
        {
            get
            {
                // Only an ObjectDataSource exposes update parameters. Any other source type, or no
                // resolvable source, yields null, so callers must check.
                IDataSource originalDataSource = this.OriginalDataSource;
                if (originalDataSource != null && originalDataSource is ObjectDataSource)
                {
                    return ((ObjectDataSource)originalDataSource).UpdateParameters;
                }
                return null;
            }
        }
        #endregion //UpdateParameters

        #region Update
        /// <summary>
        /// Updates an existing item in the underlying data storage.
        /// </summary>
        /// <param name="keys">A dictionary that contains the field/value pairs that represent the primary keys for the item to be updated. Only the primary key fields are populated.</param>
        /// <param name="values">A dictionary that contains the names and values of the fields to be updated.</param>
        /// <param name="oldValues">A dictionary that contains the names and original values of the field to be updated.</param>
        /// <param name="callback">A delegate to a method to call after the update operation is complete.</param>
        public override void Update(IDictionary keys, IDictionary values, IDictionary oldValues, DataSourceViewOperationCallback callback)
        {
            // This follows the same order as Insert: validate, raise Updating, honour Cancel, then
            // forward to the original view.
            ValidateCommand("Update");

            DataView dataView = this.DataView;
            IDataSource originalDataSource = this.OriginalDataSource;
            DataSourceView originalDataSourceView = this.OriginalDataSourceView;

            WebHierarchicalDataSourceUpdateEventArgs dataEventArgs = new WebHierarchicalDataSourceUpdateEventArgs(dataView, originalDataSource);
            this.OnUpdating(dataEventArgs);
            // A cancelled update raises no Updated event and never forwards the callback.
            if (dataEventArgs.Cancel)
            {
                return;
            }

            WebHierarchicalDataSourceStatusEventArgs dataStatusEventArgs = null;
            try
            {
                originalDataSourceView.Update(keys, values, oldValues, callback);
            }
            catch (Exception ex)
            {
                // Updated is raised once, either with the exception here or without it below.
                // Unless a handler sets ExceptionHandled, the original exception propagates
                // unchanged.
                dataStatusEventArgs = new WebHierarchicalDataSourceStatusEventArgs(ex);
                
                this.OnUpdated(dataStatusEventArgs);               

                if (!dataStatusEventArgs.ExceptionHandled)
                    throw;

                return;
            }

            dataStatusEventArgs = new WebHierarchicalDataSourceStatusEventArgs();
            this.OnUpdated(dataStatusEventArgs);            
        }
        #endregion //Update

        #region Delete
        /// <summary>
        /// Deletes an existing item in the underlying data storage.
        /// </summary>
        /// <param name="keys">A dictionary that contains the field/value pairs that represent the primary keys for the item to be deleted. Only the primary key fields are populated.</param>
        /// <param name="oldValues">A dictionary that contains the names and original values of the field to be deleted.</param>
        /// <param name="callback">A delegate to a method to call after the delete operation is complete.</param>
        public override void Delete(IDictionary keys, IDictionary oldValues, DataSourceViewOperationCallback callback)
        {
            // This follows the same order as Insert and Update: validate, raise Deleting, honour
            // Cancel, then forward to the original view.
            ValidateCommand("Delete");

            DataView dataView = this.DataView;
            IDataSource originalDataSource = this.OriginalDataSource;
            DataSourceView originalDataSourceView = this.OriginalDataSourceView;

            WebHierarchicalDataSourceDeleteEventArgs dataEventArgs = new WebHierarchicalDataSourceDeleteEventArgs(dataView, originalDataSource);
            this.OnDeleting(dataEventArgs);
            // A cancelled delete raises no Deleted event and never forwards the callback.
            if (dataEventArgs.Cancel)
            {
                return;
            }

            WebHierarchicalDataSourceStatusEventArgs dataStatusEventArgs = null;
            try
            {
                originalDataSourceView.Delete(keys, oldValues, callback);
            }
            catch (Exception ex)
            {
                // Deleted is raised once, either with the exception here or without it below.
                // Unless a handler sets ExceptionHandled, the original exception propagates
                // unchanged.
                dataStatusEventArgs = new WebHierarchicalDataSourceStatusEventArgs(ex);
                
                this.OnDeleted(dataStatusEventArgs);                

                if (!dataStatusEventArgs.ExceptionHandled)
                    throw;

                return;
            }

            dataStatusEventArgs = new WebHierarchicalDataSourceStatusEventArgs();
            this.OnDeleted(dataStatusEventArgs);            
        }
        #endregion //Delete

        #region Events

        #region Deleted
        /// <summary>
        /// The static key objects are shared by all instances and only identify each event in the
        /// per-instance Events list. Handlers themselves are stored per view.
        /// </summary>
        private static readonly object EventDeleted = new object();
        /// <summary>
        /// Occurs after a Delete operation has been performed.
        /// </summary>
        /// <remarks>
        /// <b>Deleted</b> event occurs when a Delete operation has been completed.
        /// </remarks>
        public event EventHandler<WebHierarchicalDataSourceStatusEventArgs> Deleted
        {
            add { Events.AddHandler(EventDeleted, value); }
            remove { Events.RemoveHandler(EventDeleted, value); }
        }
        #endregion //Deleted

        #region Deleting

        /// <summary>
        /// Deleting handlers receive the data view and original source and may set Cancel to stop
        /// the delete.
        /// </summary>
        private static readonly object EventDeleting = new object();
        /// <summary>
        /// Occurs before a Delete operation.
        /// </summary>
        /// <remarks>
        /// <b>Deleting</b> event occurs before a Delete operation.
        /// </remarks>
        public event EventHandler<WebHierarchicalDataSourceDeleteEventArgs> Deleting
        {
            add { Events.AddHandler(EventDeleting, value); }
            remove { Events.RemoveHandler(EventDeleting, value); }
        }
        #endregion //Deleting

        #region Inserted
        private static readonly object EventInserted = new object();
        /// <summary>
        /// Occurs after an Insert operation has been performed.
        /// </summary>
        /// <remarks>
        /// <b>Inserted</b> event occurs when a data item has been inserted to the data source.
        /// </remarks>
        public event EventHandler<WebHierarchicalDataSourceStatusEventArgs> Inserted
        {
            add { Events.AddHandler(EventInserted, value); }
            remove { Events.RemoveHandler(EventInserted, value); }
        }
        #endregion //Inserted

        #region Inserting

        /// <summary>
        /// Inserting handlers may set Cancel to stop the insert before the original view is called.
        /// </summary>
        private static readonly object EventInserting = new object();
        /// <summary>
        /// Occurs before an Insert operation.
        /// </summary>
        /// <remarks>
        /// <b>Inserting</b> event occurs before a data item is inserted to the data source.
        /// </remarks>
        public event EventHandler<WebHierarchicalDataSourceInsertEventArgs> Inserting
        {
            add { Events.AddHandler(EventInserting, value); }
            remove { Events.RemoveHandler(EventInserting, value); }
        }
        #endregion //Inserting

        #region Updated
        private static readonly object EventUpdated = new object();
        /// <summary>
        /// Occurs after an Update operation has been performed.
        /// </summary>
        /// <remarks>
        /// <b>Updated</b> event occurs after a Update operation has been completed.
        /// </remarks>
        public event EventHandler<WebHierarchicalDataSourceStatusEventArgs> Updated
        {
            add { Events.AddHandler(EventUpdated, value); }
            remove { Events.RemoveHandler(EventUpdated, value); }
        }
        #endregion //Updated

        #region Updating

        /// <summary>
        /// Updating handlers may set Cancel to stop the update before the original view is called.
        /// </summary>
        private static readonly object EventUpdating = new object();
        /// <summary>        
        /// Occurs before an Update operation.
        /// </summary>
        /// <remarks>
        /// <b>Updating</b> event occurs before an Update operation.
        /// </remarks>
        public event EventHandler<WebHierarchicalDataSourceUpdateEventArgs> Updating
        {
            add { Events.AddHandler(EventUpdating, value); }
            remove { Events.RemoveHandler(EventUpdating, value); }
        }
        #endregion //Updating        
        #endregion //Events  

        #region Protected Methods

        #region OnDeleted
        /// <summary>
        /// Raises the <see cref="Deleted"/> event.
        /// </summary>
        /// <param name="e">Event data for the event.</param>
        protected virtual void OnDeleted(WebHierarchicalDataSourceStatusEventArgs e)
        {
            // Events returns the combined delegate for the key, or null when no handler is
            // attached, hence the check.
            EventHandler<WebHierarchicalDataSourceStatusEventArgs> handle = (EventHandler<WebHierarchicalDataSourceStatusEventArgs>)Events[EventDeleted];
            if (handle != null)
            {
                handle(this, e);
            }
        }
        #endregion //OnDeleted

        #region OnDeleting
        /// <summary>
        /// Raises the <see cref="Deleting"/> event.
        /// </summary>
        /// <param name="e">Event data for the event.</param>
        protected virtual void OnDeleting(WebHierarchicalDataSourceDeleteEventArgs e)
        {
            // An override that skips this base call stops the Deleting handlers from running, so
            // Cancel can never be set.
            EventHandler<WebHierarchicalDataSourceDeleteEventArgs> handle = (EventHandler<WebHierarchicalDataSourceDeleteEventArgs>)Events[EventDeleting];
            if (handle != null)
            {
                handle(this, e);
            }
        }
        #endregion //OnDeleting

        #region OnInserted
        /// <summary>
        /// Raises the <see cref="Inserted"/> event.
        /// </summary>
        /// <param name="e">Event data for the event.</param>
        protected virtual void OnInserted(WebHierarchicalDataSourceStatusEventArgs e)
        {
            // Inserted fires on both success and failure. An override that skips this base call
            // also stops handlers from setting ExceptionHandled, so every failure is rethrown.
            EventHandler<WebHierarchicalDataSourceStatusEventArgs> handle = (EventHandler<WebHierarchicalDataSourceStatusEventArgs>)Events[EventInserted];
            if (handle != null)
            {
                handle(this, e);
            }
        }
        #endregion //OnInserted

        #region OnInserting
        /// <summary>
        /// Raises the <see cref="Inserting"/> event.
        /// </summary>
        /// <param name="e">Event data for the event.</param>
        protected virtual void OnInserting(WebHierarchicalDataSourceInsertEventArgs e)
        {
            EventHandler<WebHierarchicalDataSourceInsertEventArgs> handle = (EventHandler<WebHierarchicalDataSourceInsertEventArgs>)Events[EventInserting];
            if (handle != null)
            {
                handle(this, e);
            }
        }
        #endregion //OnInserting 

        #region OnUpdated
        /// <summary>
        /// Raises the <see cref="Updated"/> event.
        /// </summary>
        /// <param name="e">Event data for the event.</param>
        protected virtual void OnUpdated(WebHierarchicalDataSourceStatusEventArgs e)
        {
            EventHandler<WebHierarchicalDataSourceStatusEventArgs> handle = (EventHandler<WebHierarchicalDataSourceStatusEventArgs>)Events[EventUpdated];
            if (handle != null)
            {
                handle(this, e);
            }
        }
        #endregion //OnUpdated

        #region OnUpdating
        /// <summary>
        /// Raises the <see cref="Updating"/> event.
        /// </summary>
        /// <param name="e">Event data for the event.</param>
        protected virtual void OnUpdating(WebHierarchicalDataSourceUpdateEventArgs e)
        {
            EventHandler<WebHierarchicalDataSourceUpdateEventArgs> handle = (EventHandler<WebHierarchicalDataSourceUpdateEventArgs>)Events[EventUpdating];
            if (handle != null)
            {
                handle(this, e);
            }
        }
        #endregion //OnUpdating

        #endregion //Protected Methods

        #endregion //Methods
    }
}
