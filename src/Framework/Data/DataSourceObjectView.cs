using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web.DynamicData;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.Web.UI.Framework.Data
{
    #region DataSourceObjectView

    /// <summary>
    /// The view of a <see cref="DataSourceObject"/>. It picks the <see cref="DataSourceAdapter"/> that fits the
    /// data source of its owner and passes the select, insert, update and delete operations to it.
    /// </summary>
    public class DataSourceObjectView : DataSourceView, IStateManager
    {
        #region Members

        private DataSourceObject _owner;
        private string _dataKeyFields;
        private bool _trackViewState;
        private bool _isTrackingViewState;
        private bool _enableDataSummarization;
        private bool _requireSortableCollection;
        private bool _requireFilterableCollection;
        private Hashtable _unboundValues;
        private DataFieldCollection _unboundFields;
        private DataSourceAdapter _dataAdapter;

        #endregion //Members

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the view.
        /// </summary>
        /// <param name="owner">The data source object that owns the view.</param>
        /// <param name="viewName">The name of the view, the data member of the owner.</param>
        /// <param name="dataKeyFields">Comma separated names of the fields that form the record key.</param>
        /// <param name="analyze">When true the adapter is created at once from the owner's data source; when false it is restored from view state.</param>
        /// <param name="trackViewState">When true the view starts tracking view state together with its owner.</param>
        /// <param name="enableDataSum">Whether data summarization is enabled.</param>
        /// <param name="requireSortable">Whether the records must be sortable in memory.</param>
        /// <param name="unboundValues">The values of the unbound fields, keyed by record.</param>
        /// <param name="unboundFields">The fields that the data source does not have.</param>
        /// <param name="requireFilterable">Whether the records must be filterable in memory.</param>
        public DataSourceObjectView(DataSourceObject owner, string viewName, string dataKeyFields, bool analyze, bool trackViewState, bool enableDataSum, bool requireSortable, Hashtable unboundValues, DataFieldCollection unboundFields, bool requireFilterable)
            : base(owner, viewName ?? string.Empty)
        {
            this._owner = owner;
            this._dataKeyFields = dataKeyFields ?? string.Empty;
            this._trackViewState = trackViewState;
            this._enableDataSummarization = enableDataSum;
            this._requireSortableCollection = requireSortable;
            this._requireFilterableCollection = requireFilterable;
            this._unboundValues = unboundValues;
            this._unboundFields = unboundFields;

            if (analyze)
            {
                this.SetDataAdapter(this.CreateDataAdapter(owner == null ? null : owner.DataSource));
            }
            if (trackViewState && owner != null && ((IStateManager)owner).IsTrackingViewState)
            {
                ((IStateManager)this).TrackViewState();
            }
        }

        #endregion //Constructor

        #region Properties

        /// <summary>
        /// Gets the <see cref="DataSourceObject"/> that owns the view.
        /// </summary>
        public DataSourceObject OwnerDataSource
        {
            get { return this._owner; }
        }

        /// <summary>
        /// Gets the adapter that performs the data operations of the view.
        /// </summary>
        public DataSourceAdapter DataAdapter
        {
            get { return this._dataAdapter; }
        }

        /// <summary>
        /// Gets the name of the data member the view stands for.
        /// </summary>
        public string DataMember
        {
            get { return this.Name; }
        }

        /// <summary>
        /// Gets the comma separated names of the fields that form the record key.
        /// </summary>
        public string DataKeyFields
        {
            get { return this._dataKeyFields; }
        }

        /// <summary>
        /// Gets/Sets whether data summarization is enabled.
        /// </summary>
        public bool EnableDataSummarization
        {
            get { return this._enableDataSummarization; }
            set
            {
                this._enableDataSummarization = value;
                if (this.DataAdapter != null)
                    this.DataAdapter.EnableDataSummarization = value;
            }
        }

        /// <summary>
        /// Gets/Sets whether the records must be sortable in memory.
        /// </summary>
        public bool RequireSortableCollection
        {
            get { return this._requireSortableCollection; }
            set
            {
                this._requireSortableCollection = value;
                if (this.DataAdapter != null)
                    this.DataAdapter.RequireSortableCollection = value;
            }
        }

        /// <summary>
        /// Gets/Sets whether the records must be filterable in memory.
        /// </summary>
        public bool RequireFilterableCollection
        {
            get { return this._requireFilterableCollection; }
            set
            {
                this._requireFilterableCollection = value;
                if (this.DataAdapter != null)
                    this.DataAdapter.RequireFilterableCollection = value;
            }
        }

        /// <summary>
        /// Gets/Sets whether the data is custom bound. The value is kept on the owner data source.
        /// </summary>
        public bool CustomBinding
        {
            get { return this._owner != null && this._owner.CustomBinding; }
            set
            {
                if (this._owner != null)
                    this._owner.CustomBinding = value;
                if (this.DataAdapter != null)
                    this.DataAdapter.CustomBinding = value;
            }
        }

        /// <summary>
        /// Gets the values of the unbound fields, keyed by record.
        /// </summary>
        public Hashtable UnboundValues
        {
            get { return this.DataAdapter != null ? this.DataAdapter.UnboundValues : this._unboundValues; }
        }

        /// <summary>
        /// Gets/Sets the fields that the data source does not have.
        /// </summary>
        public DataFieldCollection UnboundFields
        {
            get { return this.DataAdapter != null ? this.DataAdapter.UnboundFields : this._unboundFields; }
            set
            {
                this._unboundFields = value;
                if (this.DataAdapter != null)
                    this.DataAdapter.UnboundFields = value;
            }
        }

        /// <summary>
        /// Gets the parameters of the insert operation of the underlying data source.
        /// </summary>
        public ParameterCollection InsertParameters
        {
            get { return this.DataAdapter != null ? this.DataAdapter.InsertParameters : null; }
        }

        /// <summary>
        /// Gets the parameters of the update operation of the underlying data source.
        /// </summary>
        public ParameterCollection UpdateParameters
        {
            get { return this.DataAdapter != null ? this.DataAdapter.UpdateParameters : null; }
        }

        /// <summary>
        /// Gets the parameters of the delete operation of the underlying data source.
        /// </summary>
        public ParameterCollection DeleteParameters
        {
            get { return this.DataAdapter != null ? this.DataAdapter.DeleteParameters : null; }
        }

        /// <summary>
        /// The adapters page the records themselves.
        /// </summary>
        public override bool CanPage
        {
            get { return this.DataAdapter != null; }
        }

        /// <summary>
        /// The adapters count the records themselves.
        /// </summary>
        public override bool CanRetrieveTotalRowCount
        {
            get { return this.DataAdapter != null; }
        }

        /// <summary>
        /// Gets whether records can be inserted into the underlying data.
        /// </summary>
        public override bool CanInsert
        {
            get { return this.CanChange(0); }
        }

        /// <summary>
        /// Gets whether records of the underlying data can be updated.
        /// </summary>
        public override bool CanUpdate
        {
            get { return this.CanChange(1); }
        }

        /// <summary>
        /// Gets whether records can be deleted from the underlying data.
        /// </summary>
        public override bool CanDelete
        {
            get { return this.CanChange(2); }
        }

        #endregion //Properties

        #region Methods

        #region Adapter

        /// <summary>
        /// Creates the adapter that fits the specified data source.
        /// </summary>
        /// <param name="dataSource">The data source of the owner.</param>
        /// <returns>The adapter, or null when there is no data source.</returns>
        protected virtual DataSourceAdapter CreateDataAdapter(object dataSource)
        {
            if (dataSource == null)
                return null;

            bool sum = this.EnableDataSummarization;

            // Data source controls; the specific ones come before the interfaces they implement.
            if (dataSource is LinqDataSource)
                return new LinqDataSourceAdapter(this, dataSource, sum);
            if (dataSource is SqlDataSource)
                return new SqlDataSourceAdapter(this, dataSource, sum);
            if (dataSource is ObjectDataSource)
                return new ObjectDataSourceAdapter(this, dataSource, sum);
            if (dataSource is IDynamicDataSource)
                return new DynamicDataSourceAdapter(this, dataSource, sum);
            if (dataSource.GetType().GetInterface("System.Web.UI.WebControls.IQueryableDataSource") != null)
                return this.CreateQueryableDataSourceControlAdapter(dataSource, sum);
            if (dataSource is XmlDataSource)
                return new HierarchicalDataSourceAdapter(this, dataSource, sum);
            if (dataSource is IDataSource)
                return new DataSourceControlAdapter(this, dataSource, sum);

            // In-memory data; a DataSet or DataTable is read through the DataView of the table
            // that the data member names.
            if (dataSource is IDataReader)
                return new DataReaderDataSourceAdapter(this, dataSource, sum);
            if (dataSource is DataSet)
            {
                DataSet dataSet = (DataSet)dataSource;
                string member = this.Name;
                DataTable table = string.IsNullOrEmpty(member) ? (dataSet.Tables.Count > 0 ? dataSet.Tables[0] : null) : dataSet.Tables[member];
                if (table == null)
                    throw new InvalidOperationException(SR.GetString("DataBot_ViewNotFound", this.OwnerControlID));
                dataSource = table.DefaultView;
            }
            else if (dataSource is DataTable)
            {
                dataSource = ((DataTable)dataSource).DefaultView;
            }
            else if (dataSource is System.ComponentModel.IListSource)
            {
                dataSource = ((System.ComponentModel.IListSource)dataSource).GetList();
            }

            if (dataSource is System.Data.DataView)
                return new DataViewDataSourceAdapter(this, dataSource, sum);
            if (dataSource is IQueryable)
                return new QueryableDataSourceAdapter(this, dataSource, sum);
            if (dataSource is System.ComponentModel.IBindingList)
                return new BindingListDataSourceAdapter(this, dataSource, sum);
            if (dataSource is IList)
                return new ListDataSourceAdapter(this, dataSource, sum);
            if (dataSource.GetType().GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(ICollection<>)))
                return new GenericCollectionDataSourceAdapter(this, dataSource, sum);
            if (dataSource is ICollection)
                return new CollectionDataSourceAdapter(this, dataSource, sum);
            if (dataSource is IEnumerable)
                return new EnumerableDataSourceAdapter(this, dataSource, sum);

            throw new InvalidOperationException(SR.GetString("DataBot_UnknownDataSourceType", this.OwnerControlID));
        }

        /// <summary>
        /// The queryable data source types are not in every runtime's System.Web.Extensions (Mono lacks them), so they
        /// are named only here and in the type check above by name, where a runtime without them never reaches.
        /// </summary>
        private DataSourceAdapter CreateQueryableDataSourceControlAdapter(object dataSource, bool enableDataSum)
        {
            return new QueryableDataSourceControlAdapter(this, dataSource, enableDataSum);
        }

        /// <summary>
        /// Sets the adapter and hands the settings of the view on to it.
        /// </summary>
        /// <param name="adapter">The new adapter.</param>
        protected void SetDataAdapter(DataSourceAdapter adapter)
        {
            this._dataAdapter = adapter;
            if (adapter == null)
                return;

            adapter.OwnerView = this;
            adapter.EnableDataSummarization = this._enableDataSummarization;
            adapter.RequireSortableCollection = this._requireSortableCollection;
            adapter.RequireFilterableCollection = this._requireFilterableCollection;
            adapter.CustomBinding = this.CustomBinding;
            if (this._unboundValues != null)
                adapter.UnboundValues = this._unboundValues;
            if (this._unboundFields != null)
                adapter.UnboundFields = this._unboundFields;
            if (this._isTrackingViewState)
                ((IStateManager)adapter).TrackViewState();
        }

        /// <summary>
        /// Picks the adapter again from the current data source of the owner, for example after a custom binding
        /// replaced the data source.
        /// </summary>
        public void Reanalyze()
        {
            this.SetDataAdapter(this.CreateDataAdapter(this._owner == null ? null : this._owner.DataSource));
            this.OnDataSourceViewChanged(EventArgs.Empty);
        }

        /// <summary>
        /// The ID of the data-bound control for messages; the view name when there is no control.
        /// </summary>
        private string OwnerControlID
        {
            get { return this._owner != null && this._owner.Owner is Control ? ((Control)this._owner.Owner).ID : this.Name; }
        }

        private bool CanChange(int operation)
        {
            DataSourceAdapter adapter = this.DataAdapter;
            if (adapter == null || adapter is DataReaderDataSourceAdapter)
                return false;

            object source = adapter.Source;
            if (source is IDataSource)
            {
                DataSourceView view = ((IDataSource)source).GetView(this._owner != null ? this._owner.DataMember : this.Name);
                if (view == null)
                    return false;
                return operation == 0 ? view.CanInsert : operation == 1 ? view.CanUpdate : view.CanDelete;
            }
            if (source is System.Data.DataView)
            {
                System.Data.DataView dataView = (System.Data.DataView)source;
                return operation == 0 ? dataView.AllowNew : operation == 1 ? dataView.AllowEdit : dataView.AllowDelete;
            }
            if (source is IList)
            {
                IList list = (IList)source;
                return operation == 1 ? !list.IsReadOnly : !list.IsReadOnly && !list.IsFixedSize;
            }
            return true;
        }

        #endregion //Adapter

        #region Select arguments

        /// <summary>
        /// Fills the select arguments from the paging and sorting settings of the owner data source.
        /// </summary>
        /// <param name="arguments">The arguments to fill.</param>
        public void FillSelectArguments(DataSourceSelectArguments arguments)
        {
            // The records count through the total of their select arguments, so it is always asked for.
            arguments.RetrieveTotalRowCount = true;
            if (this._owner == null)
                return;
            arguments.StartRowIndex = this._owner.StartRowIndex;
            arguments.MaximumRows = this._owner.MaximumRows;
            arguments.SortExpression = this._owner.Sort ?? string.Empty;
        }

        #endregion //Select arguments

        #region Data operations

        /// <summary>
        /// Returns the records of the adapter for the specified arguments.
        /// </summary>
        protected override IEnumerable ExecuteSelect(DataSourceSelectArguments arguments)
        {
            if (this.DataAdapter == null)
                return null;
            return this.DataAdapter.Select(arguments);
        }

        /// <summary>
        /// Inserts a record through the adapter, which reports the outcome to the callback.
        /// </summary>
        public override void Insert(IDictionary values, DataSourceViewOperationCallback callback)
        {
            if (this.DataAdapter != null)
                this.DataAdapter.Insert(values, callback);
            this.OnDataSourceViewChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Updates a record through the adapter, which reports the outcome to the callback.
        /// </summary>
        public override void Update(IDictionary keys, IDictionary values, IDictionary oldValues, DataSourceViewOperationCallback callback)
        {
            this.Update(null, keys, values, oldValues, callback);
        }

        /// <summary>
        /// Updates the record of the specified data item through the adapter, which reports the outcome to the callback.
        /// </summary>
        public void Update(object dataItem, IDictionary keys, IDictionary values, IDictionary oldValues, DataSourceViewOperationCallback callback)
        {
            if (this.DataAdapter != null)
                this.DataAdapter.Update(dataItem, keys, values, oldValues, callback);
            this.OnDataSourceViewChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Deletes a record through the adapter, which reports the outcome to the callback.
        /// </summary>
        public override void Delete(IDictionary keys, IDictionary oldValues, DataSourceViewOperationCallback callback)
        {
            if (this.DataAdapter != null)
                this.DataAdapter.Delete(keys, oldValues, callback);
            this.OnDataSourceViewChanged(EventArgs.Empty);
        }

        #endregion //Data operations

        #region JSON

        /// <summary>
        /// Writes the values of the specified fields of a record as JSON name/value pairs, separated by commas.
        /// </summary>
        /// <param name="record">The record to read.</param>
        /// <param name="builder">The builder to write to.</param>
        /// <param name="fieldNames">The names of the fields to write.</param>
        /// <param name="splitDates">When true, dates are written as "year~month~day~hour~minute~second~millisecond", the form the client reads.</param>
        public void GetJSONDataForRecord(DataRecord record, StringBuilder builder, string[] fieldNames, bool splitDates)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            for (int i = 0; i < fieldNames.Length; i++)
            {
                if (i > 0)
                    builder.Append(',');
                builder.Append(serializer.Serialize(fieldNames[i]));
                builder.Append(':');

                object value = record == null ? null : record.GetValue(fieldNames[i]);
                if (value == DBNull.Value)
                    value = null;
                if (splitDates && value is DateTime)
                {
                    DateTime date = (DateTime)value;
                    value = String.Format("{0}~{1}~{2}~{3}~{4}~{5}~{6}", date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second, date.Millisecond);
                }
                builder.Append(serializer.Serialize(value));
            }
        }

        #endregion //JSON

        #region IStateManager Members

        bool IStateManager.IsTrackingViewState
        {
            get { return this._isTrackingViewState; }
        }

        /// <summary>
        /// The adapter's type is saved with its state, so that a view built without analyzing the data source
        /// gets the same kind of adapter back.
        /// </summary>
        object IStateManager.SaveViewState()
        {
            if (this.DataAdapter == null)
                return null;
            return new Pair(this.DataAdapter.GetType().AssemblyQualifiedName, ((IStateManager)this.DataAdapter).SaveViewState());
        }

        void IStateManager.LoadViewState(object state)
        {
            Pair pair = state as Pair;
            if (pair == null)
                return;

            Type adapterType = Type.GetType((string)pair.First, true);
            if (this.DataAdapter == null || this.DataAdapter.GetType() != adapterType)
            {
                this.SetDataAdapter((DataSourceAdapter)Activator.CreateInstance(adapterType, true));
            }
            if (pair.Second != null)
            {
                ((IStateManager)this.DataAdapter).LoadViewState(pair.Second);
            }
        }

        void IStateManager.TrackViewState()
        {
            this._isTrackingViewState = true;
            if (this.DataAdapter != null)
                ((IStateManager)this.DataAdapter).TrackViewState();
        }

        #endregion //IStateManager Members

        #endregion //Methods
    }

    #endregion //DataSourceObjectView
}
