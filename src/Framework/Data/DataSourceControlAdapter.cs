using System;
using System.Text;
using System.Data;
using System.Web.UI;
using System.Reflection;
using System.Collections;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Infragistics;
using System.Web.UI.WebControls;

using System.Linq;

namespace Infragistics.Web.UI.Framework.Data
{
    /// <summary>
    /// Represents an adapter for client binding to the <see cref="IDataSource"/> object.
    /// </summary>
    public class DataSourceControlAdapter : DataSourceAdapter
    {
        #region Members
        IEnumerable _data;
        DataSourceView _dsView;

        /// <summary>
        /// A single arguments instance is shared between InitSchema and the select callback. The
        /// callback reads TotalRowCount from it after Select fills it in.
        /// </summary>
        private DataSourceSelectArguments dsArguments = new DataSourceSelectArguments();
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of <see cref="DataSourceControlAdapter"/> class using default constructor.
        /// </summary>
        public DataSourceControlAdapter()
        { 
        }

        /// <summary>
        /// Initializes a new instance of <see cref="DataSourceControlAdapter"/> class.
        /// </summary>
        /// <param name="owner">An object that exposes the current <see cref="DataSourceControlAdapter"/> instance.</param>
        /// <param name="source">The wrapped collection.</param>
        /// <param name="enableDataSum">A value that indicates whether data summarization is enabled.</param>
        public DataSourceControlAdapter(DataSourceObjectView owner, object source, bool enableDataSum)
            : base(owner, source, enableDataSum)
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the wrapped collection.
        /// </summary>
        public virtual IDataSource Source
        {
            get { return base.Source as IDataSource; }
            set { base.Source = value; }
        }

        /// <summary>
        /// Gets or sets the data returned by the <see cref="DataSourceView"/>.
        /// </summary>
        protected virtual IEnumerable Data
        {
            get { return _data; }
            set { _data = value; }
        }

        /// <summary>
        /// Gets the underlying <see cref="DataSourceView"/> object.
        /// </summary>
        protected virtual DataSourceView DataSourceView
        {
            get
            {
                if (Source == null)
                {
                    return null;
                }

                // The view is resolved once and cached. Changing DataMember afterwards does not
                // switch views.
                if (_dsView == null)
                {
                    string viewName = this.OwnerView.OwnerDataSource.DataMember;
                    _dsView = Source.GetView(viewName);
                }
                    
                return _dsView;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Copies <see cref="DataSourceSelectArguments"/> from source to destination.
        /// </summary>
        /// <param name="dest">A <see cref="DataSourceSelectArguments"/> to which the copy is made.</param>
        /// <param name="source">A <see cref="DataSourceSelectArguments"/> from which the copy is made.</param>
        public static void CopySelectArguments(DataSourceSelectArguments dest, DataSourceSelectArguments source)
        {
            dest.MaximumRows = source.MaximumRows;
            dest.RetrieveTotalRowCount = source.RetrieveTotalRowCount;
            dest.SortExpression = source.SortExpression;
            dest.StartRowIndex = source.StartRowIndex;
            dest.TotalRowCount = source.TotalRowCount;
            
        }

        /// <summary>
        /// Allows to adjust the arguments used for retrieving data in the adapter.
        /// </summary>
        /// <param name="arguments">The arguments to be adjusted.</param>
        /// <param name="dataSourceView">The <see cref="DataSourceView"/> instance that will be used.</param>
        protected virtual void AdjustSelectArguments(DataSourceSelectArguments arguments, DataSourceView dataSourceView)
        {
            arguments.RetrieveTotalRowCount = dataSourceView.CanRetrieveTotalRowCount;
        }

        /// <summary>
        /// Allows to remove additional parameters that are being set as a result of adjusting the arguments.
        /// </summary>
        /// <param name="arguments">The arguments to be adjusted.</param>
        /// <param name="dataSourceView">The <see cref="DataSourceView"/> instance that will be used.</param>
        protected virtual void CleanupSelectArguments(DataSourceSelectArguments arguments, DataSourceView dataSourceView)
        {

        }

        internal protected override void InitSchema(DataSourceSelectArguments arguments) 
        {
            CopySelectArguments(dsArguments, arguments);

            if (Source == null)
            {
                return;
            }

            DataSourceView dsView = DataSourceView;
            AdjustSelectArguments(dsArguments, dsView);

            // The sort expression is cleared for the data source select so sorting is done by the
            // sortable records collection. It is restored afterwards so later reads see the
            // requested sort.
            if (RequireSortableCollection)
            {
                dsArguments.SortExpression = "";
            }
            // Select completes through the callback, which must set Data and the record count
            // before the schema code below reads Data.
            dsView.Select(dsArguments, OnDataSourceViewSelectCallback);

            if (RequireSortableCollection)
            {
                dsArguments.SortExpression = arguments.SortExpression;
            }
            this.CleanupSelectArguments(dsArguments, dsView);

            if (Data == null)
            {
                return;
            }

            this.InitSchemaFromEnumerable(Data);

            if (Data is DataView)
            {
                DataView dataView = Data as DataView;

                //synchronize schema with dataView (there might be additional columns added by the select command)
                int index = 0;
                // Schema entries are assumed to appear in the same order as the table columns.
                // Extra table columns are skipped, and each schema entry advances only on a name
                // match. For example, schema [A,C] against columns [A,B,C] copies AllowDBNull from
                // A and C.
                for (int i = 0; i < dataView.Table.Columns.Count; i++)
                {
                    if (Schema[index].Name == dataView.Table.Columns[i].ColumnName)
                    {
                        Schema[index++].AllowDBNull = dataView.Table.Columns[i].AllowDBNull;
                    }
                    if (index >= Schema.Count)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Event that is fired after the select data operation compltes.
        /// </summary>
        /// <param name="data"></param>
        void OnDataSourceViewSelectCallback(IEnumerable data)
        {
            this.Data = data;

            if (this.dsArguments.RetrieveTotalRowCount || this.RequireSortableCollection)
            {
                // A negative TotalRowCount means the view did not report one, so the rows are
                // counted by enumerating the returned data.
                if (this.dsArguments.TotalRowCount >= 0)
                {
                    this.InitRecordCount(this.dsArguments.TotalRowCount);
                    return;
                }

                int count = 0;
                IEnumerator oE = data.GetEnumerator();

                while (oE.MoveNext())
                {
                    count++;
                }
                this.InitRecordCount(count);
                return;
            }

            if (data is DataView) {
                DataView dataView = data as DataView;
                // Filtering is pushed down to the DataView, so its Count already reflects the
                // filter.
                dataView.RowFilter = this.RowFilter;
                this.InitRecordCount(dataView.Count);return;
            }

            // Data that is neither a DataView nor an ICollection leaves the record count
            // uninitialised here.
            if (data is ICollection) {
                this.InitRecordCount(((ICollection)data).Count);return;
            }
        }
        /// <summary>
        /// Initializes the <see cref="SortableRecordsCollection"/>.
        /// </summary>
        /// <param name="arguments">A <see cref="DataSourceSelectArguments"/> object that will be used for sorting.</param>
        protected override void CreateRecords(DataSourceSelectArguments arguments)
        {
            if (!this.CustomBinding && this.RequireSortableCollection)
            {
                // A sortable collection is created when none exists; an existing one is kept and
                // takes the requested sort expression.
                if (!(this.Records is SortableRecordsCollection))
                {
                    this.SetRecords(new SortableRecordsCollection(this, arguments.SortExpression));
                    return;
                }

                if (((SortableRecordsCollection)this.Records).SortExpression != arguments.SortExpression)
                {
                    ((SortableRecordsCollection)this.Records).SortExpression = arguments.SortExpression;
                }

                return;
            }

            // The DataView row filter handles filtering itself, so a filterable collection is
            // needed only for non-DataView data or when summaries are enabled.
            if (!this.CustomBinding && ((this.RowFilter.Length > 0 && !(this.Data is DataView)) ||  this.EnableDataSummarization || this.RequireFilterableCollection))
            {
                if (Records == null || !(Records is FilterableRecordsCollection))
                {
                    SetRecords(new FilterableRecordsCollection(this));
                }
                return;
            }
            if (Records == null || !(Records is DataRecordCollection))
            {
                SetRecords(new DataRecordCollection(this));
            }
        }

        /// <summary>
        /// Initializes records.
        /// </summary>
        /// <param name="arguments"></param>
        protected override void InitRecords(DataSourceSelectArguments arguments)
        {
            if (this.Data == null)
                return;

            this.CreateRecords(arguments);
            Records.SelectArguments = arguments;
            this.Records.SetOriginalEnumerator(this.Data.GetEnumerator());
            // For an EntityDataSource with filtering, the count is taken from the records now,
            // because the select-time count does not reflect the filter.
            if (this.Source != null &&
                this.Source.GetType().Name == "EntityDataSource" && this.RequireFilterableCollection)
            {
                this._recordCount = Records.Count;
            }
        }

        /// <summary>
        /// Updates the data passed from the client to the control.
        /// </summary>
        public override ParameterCollection UpdateParameters
        {
            get
            {
                DataSourceView oDSView = this.DataSourceView;

                if (oDSView != null && oDSView is DataSourceControls.WebHierarchicalFlatDataSourceView)
                {
                    return ((DataSourceControls.WebHierarchicalFlatDataSourceView)oDSView).UpdateParameters;
                }
                
                return base.UpdateParameters;
            }
        }

        /// <summary>
        /// Updates a data record of the underlying data source.
        /// </summary>
        /// <param name="dataItem">The data record that should be updated.</param>
        /// <param name="keys">Keys of the corresponding update record.</param>
        /// <param name="values">Values of the corresponding update record Values.</param>
        /// <param name="oldValues">Old values of the corresponding update record.</param>
        /// <param name="callback">Delegate that should be called when the operation is completed.</param>
        public override void Update(object dataItem, System.Collections.IDictionary keys, System.Collections.IDictionary values, System.Collections.IDictionary oldValues, System.Web.UI.DataSourceViewOperationCallback callback)
        {
			base.Update(dataItem, keys, values, oldValues, callback);
			if (Source == null)
            {
                return;
            }

            DataSourceView dv = this.DataSourceView;

            if (!dv.CanUpdate)
            {
                Exception ex = new Exception(SR.GetString("DA_EX_DataSourceUpdatesNotSupported"));
                if (!callback(0, ex))
                {
                    throw ex;
                }
                return;
            }

            // The item's properties are updated only after the data source confirms success. The
            // caller's callback is then invoked with the original result.
            dv.Update(keys, values, oldValues, new DataSourceViewOperationCallback(delegate(int affectedRecords, Exception exception)
            {
                if (exception == null)
                {
                    PropertyDescriptorCollection oProps = System.ComponentModel.TypeDescriptor.GetProperties(dataItem);
                    foreach (string key in values.Keys)
                    {
                        object newValue = values[key];
                        // Old values are indexed per key. A key missing from oldValues compares
                        // against null and is treated as changed.
                        object oldValue = oldValues[key];

                        if (!object.Equals(newValue, oldValue))
                        {
                            if (newValue == null)
                            {
                                // A null value is stored as null for Nullable<T> properties and as
                                // DBNull for all others, since many bound row types reject null.
                                oProps[key].SetValue(dataItem, GetDbNullValue(oProps[key]));
                            }
                            else
                            {
                                oProps[key].SetValue(dataItem, newValue);
                            }
                        }
                    }
                }

                return callback(affectedRecords, exception);
            }));
        }

        /// <summary>
        /// Gets the null value depending on the type of the specified <see cref="PropertyDescriptor"/>.
        /// </summary>
        /// <param name="prop">A <see cref="PropertyDescriptor"/> object.</param>
        /// <returns>If the type of the specified <see cref="PropertyDescriptor"/> is nullable then NULL is return otherwise DBNull is returned.</returns>
        private object GetDbNullValue(PropertyDescriptor prop)
        {
            if (prop != null && prop.PropertyType != null && prop.PropertyType.IsGenericType
                && prop.PropertyType.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
            {
                return null;
            }

            return DBNull.Value;
        }

        /// <summary>
        /// Deletes an item from the underlying data source.
        /// </summary>
        /// <param name="keys">Primary key values of item that should be deleted.</param>
        /// <param name="oldValues">Original historical state of the item that should be deleted.</param>
        /// <param name="callback">Delegate that should be called after the operation is completed.</param>
        public override void Delete(System.Collections.IDictionary keys, System.Collections.IDictionary oldValues, System.Web.UI.DataSourceViewOperationCallback callback)
        {
			base.Delete(keys, oldValues, callback);
			if (Source == null)
            {
                return;
            }

            DataSourceView dv = this.DataSourceView;

            if (!dv.CanDelete)
            {
                Exception ex = new Exception(SR.GetString("DA_EX_DataSourceDeletesNotSupported"));
                if (!callback(0, ex))
                {
                    throw ex;
                }
                return;
            }

            //no need for try catch since there is already a callback for failed or succeeded operation
            dv.Delete(keys, oldValues, callback);
        }

        /// <summary>
        /// Inserts a data record in the underlying data source.
        /// </summary>
        /// <param name="values">Values of the corresponding insert record.</param>
        /// <param name="callback">Delegate that should be called after the operation is completed.</param>
        public override void Insert(System.Collections.IDictionary values, System.Web.UI.DataSourceViewOperationCallback callback)
        {
			base.Insert(values, callback);
			if (Source == null)
            {
                return;
            }

            DataSourceView dv = this.DataSourceView;

            if (!dv.CanInsert)
            {
                Exception ex = new Exception(SR.GetString("DA_EX_DataSourceInsertNotSupported"));
                if (!callback(0, ex))
                {
                    throw ex;
                }
                return;
            }

            //no need for try catch since there is already a callback for failed or succeeded operation
            dv.Insert(values, callback);

            // The records are re-pointed at the existing Data enumerator; Data itself is not
            // reselected here.
            if (this.Data != null)
                this.Records.SetOriginalEnumerator(this.Data.GetEnumerator());
        }

        #endregion
    }
}
