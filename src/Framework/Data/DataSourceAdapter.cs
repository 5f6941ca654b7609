using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.Web.UI.DataSourceControls;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.Framework.Data
{
    /// <summary>
    /// Base class for dynamic data retrieval for a control. This class is intended to be used only internally by the framework.
    /// </summary>
    public abstract class DataSourceAdapter : IDataSourceAdapter, IStateManager
    {
        private DataSourceObjectView owner;
        private object source;
        private bool _enableDataSummarization;
        private bool _useSortableRecords;
        private bool _delayFiltering;
        private bool _delaySort;
        private bool _useFilterableRecords;
        private bool _customBinding;
        private Hashtable _unboundValues;
        private DataFieldCollection _unboundFields;
        private bool _isEnumerableITypeList;

        private DataFieldCollection _schema;
        private DataRecordCollection _records;
        private List<string> _summaryFields;
        private DataField[] primaryKey;
        private FilterRecord filterRecord;
        /// <summary>
        /// A count of -1 means not yet known; GetRecordViewCount passes -1 on in that case.
        /// </summary>
        internal int _recordCount = -1;
        private StateBag _viewState;
        private bool _enableSummariesFilter = true;

        /// <summary>
        /// Initializes a new instance of the data source adapter.
        /// </summary>
        public DataSourceAdapter()
        {
        }

        /// <summary>
        /// Initializes a new instance of the data source adapter for the specified view and data source.
        /// </summary>
        /// <param name="owner">The owner view.</param>
        /// <param name="source">The DataSource object.</param>
        /// <param name="enableDataSum">Whether data summarization is enabled.</param>
        public DataSourceAdapter(DataSourceObjectView owner, object source, bool enableDataSum)
        {
            this.owner = owner;
            this.Source = source;
            this._enableDataSummarization = enableDataSum;
        }

        /// <summary>
        /// Gets the distinct values for the column with the specified name.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<object>> UniqueDataValues
        {
            get
            {
                // Distinct values are available only when filterable records are required and the
                // records really are of that type; otherwise the result is null.
                if (this.RequireFilterableCollection &&
                    this.Records is FilterableRecordsCollection)
                {
                    return ((FilterableRecordsCollection)this.Records).UniqueDataValues;
                }
                return null;
            }
        }

        /// <summary>
        /// Gets/Sets the owner view.
        /// </summary>
        public DataSourceObjectView OwnerView
        {
            get { return this.owner; }
            set { this.owner = value; }
        }

        /// <summary>
        /// Gets / Sets the DataSource object.
        /// </summary>
        public virtual object Source
        {
            get { return this.source; }
            set
            {
                // Assigning a new source throws away the old schema. When tracking is on, the new
                // schema is tracked at once so later changes reach view state.
                this.source = value;
                this._schema = new DataFieldCollection();
                if (((IStateManager)this).IsTrackingViewState)
                {
                    ((IStateManager)this._schema).TrackViewState();
                }
            }
        }

        /// <summary>
        /// Gets the row filter of the associated data source.
        /// </summary>
        public virtual string RowFilter
        {
            get
            {
                // The owner's row filter is passed on only when neither summarization nor
                // filterable records are used; in those cases the filter is applied in memory
                // through FilterRecord.
                if (this.OwnerView != null && this.OwnerView.OwnerDataSource != null && !this.EnableDataSummarization && !this.RequireFilterableCollection)
                {
                    return this.OwnerView.OwnerDataSource.RowFilter;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the UpdateParameters.
        /// </summary>
        public virtual ParameterCollection UpdateParameters
        {
            get { return null; }
        }

        /// <summary>
        /// Gets the DeleteParameters.
        /// </summary>
        public virtual ParameterCollection DeleteParameters
        {
            get { return null; }
        }

        /// <summary>
        /// Gets the InsertParameters.
        /// </summary>
        public virtual ParameterCollection InsertParameters
        {
            get { return null; }
        }

        /// <summary>
        /// Gets the OldValuesParameterFormatString.
        /// </summary>
        public virtual string OldValuesParameterFormatString
        {
            // With "{0}" the names of old-value parameters are the same as the field names.
            get { return "{0}"; }
        }

        /// <summary>
        /// Gets/Sets the flag to enable the data summarization of fields.
        /// </summary>
        public bool EnableDataSummarization
        {
            get { return this._enableDataSummarization; }
            set { this._enableDataSummarization = value; }
        }
        /// <summary>
        /// Indicates whether the records must be enumerated upon data-binding.
        /// </summary>
        public bool RequireSortableCollection
        {
            get { return this._useSortableRecords; }
            set { this._useSortableRecords = value; }
        }
        /// <summary>
        /// Indicates whether filtering of the dataset is in effect.
        /// </summary>
        public bool DelayFiltering
        {
            get { return this._delayFiltering; }
            set { this._delayFiltering = value; }
        }

        /// <summary>
        /// Calls the Records sort method.
        /// </summary>
        public void Sort()
        {
            if (this.Records != null &&
                this.Records is SortableRecordsCollection)
            {
                ((SortableRecordsCollection)this.Records).Sort();
            }
        }

        /// <summary>
        /// Indicates whether sorting of the dataset is in effect.
        /// </summary>
        public bool DelaySort
        {
            get { return this._delaySort; }
            set { this._delaySort = value; }
        }
        /// <summary>
        /// Indicates whether the records must be filterable.
        /// </summary>
        public bool RequireFilterableCollection
        {
            get { return this._useFilterableRecords; }
            set { this._useFilterableRecords = value; }
        }

        /// <summary>
        /// Gets/Sets flag indicating that the DataSource is custom bound.
        /// </summary>
        public bool CustomBinding
        {
            get { return this._customBinding; }
            set { this._customBinding = value; }
        }
        /// <summary>
        /// Gets/Sets unbound values associated for the DataSource.
        /// </summary>
        public Hashtable UnboundValues
        {
            get
            {
                if (this._unboundValues == null)
                {
                    this._unboundValues = new Hashtable();
                }
                return this._unboundValues;
            }
            set
            {
                this._unboundValues = value;
            }
        }
        /// <summary>
        /// Gets/Sets unbound data fields associated for the DataSource.
        /// </summary>
        public DataFieldCollection UnboundFields
        {
            get
            {
                if (this._unboundFields == null)
                {
                    this._unboundFields = new DataFieldCollection();
                }
                return this._unboundFields;
            }
            set
            {
                this._unboundFields = value;
            }
        }

        /// <summary>
        /// Gets/Sets the flag determining the type of enumerable data source used
        /// in order to retrieve the schema.
        /// </summary>
        protected bool IsEnumerableITypeList
        {
            get { return this._isEnumerableITypeList; }
            set { this._isEnumerableITypeList = value; }
        }
        /// <summary>
        /// Gets the total number of records supplied from the DataSource.
        /// </summary>
        /// <returns></returns>
        public virtual int GetRecordCount()
        {
            return this._recordCount;
        }

        /// <summary>
        /// Initializes the total count of the data items.
        /// </summary>
        /// <param name="recordCount"></param>
        protected void InitRecordCount(int recordCount)
        {
            this._recordCount = recordCount;
        }

        /// <summary>
        /// Gets the currently visible records count from the DataSource.
        /// </summary>
        /// <returns></returns>
        public virtual int GetRecordViewCount()
        {
            // An unknown total makes the visible count unknown too.
            if (this.Records == null || GetRecordCount() == -1)
            {
                return -1;
            }
            int recordCount = GetRecordCount();
            if (this.Records.SelectArguments != null && this.Records.SelectArguments.MaximumRows > 0)
            {
                //begin adjustements for rare cases
                if (this.Records.SelectArguments.StartRowIndex + this.Records.SelectArguments.MaximumRows >
                    recordCount && !DelayFiltering)
                {
                    return recordCount - this.Records.SelectArguments.StartRowIndex;
                }
                else return this.Records.SelectArguments.MaximumRows;
            }
            else
            {
                // When a row filter is active, the filtered collection's own count is used in
                // place of the source total.
                if (this.FilterRecord != null)
                {
                    return this.Records.Count;
                }
                return recordCount;
            }
        }

        /// <summary>
        /// Returns the value of the DataField specified.
        /// </summary>
        /// <param name="record">The DataRecord from which to read the value.</param>
        /// <param name="fieldName">The name of the field read.</param>
        /// <returns>The value of the field.</returns>
        public virtual object GetValue(DataRecord record, string fieldName)
        {
            if (record == null || record.DataItem == null)
            {
                return null;
            }
            PropertyDescriptor prop = null;

            // Typed-list sources are read through the schema's original descriptors, since the
            // item type may not expose the fields as plain properties.
            if (this.Source != null && (this.Source is System.ComponentModel.ITypedList || this.IsEnumerableITypeList))
            {
                // The schema is built on demand, on the first read.
                if (this.Schema == null || (this.Schema != null && this.Schema.OriginalSchema == null))
                {
                    this.InitSchemaFromEnumerable((IEnumerable)this.Source);
                }
                prop = ((PropertyDescriptorCollection)this.Schema.OriginalSchema)[fieldName];
            }
            else
            {
                prop = TypeDescriptor.GetProperties(record.DataItem)[fieldName];
            }
            if (prop == null)
            {
                // The key for unbound values is "~$~" followed by each data key part. For example,
                // keys {7, "A"} give "~$~7~$~A". It must match the key SetValue builds.
                string key = "";
                int i = record.DataKey != null ? record.DataKey.Length : 0;
                for (int k = 0; k < i; k++)
                {
                    key += "~$~" + record.DataKey[k];
                }
                //if ascx paging: 
                if (i == 0 && record.DataSourceIndex != -1)
                {
                    key += "~$~" + record.DataSourceIndex;
                }
                Dictionary<string, object> dic = this.UnboundValues[key] as Dictionary<string, object>;
                UnboundCheckboxDataField field = this.UnboundFields.Find(fieldName, false) as UnboundCheckboxDataField;
                if (field != null)
                {
                    // A header checkbox that is set explicitly decides the value for every row,
                    // ahead of any value stored for that row.
                    if (field.HeaderChecked != DefaultableBoolean.NotSet && field.HeaderCheckBoxMode != CheckBoxMode.Off)
                    {
                        return field.HeaderChecked == DefaultableBoolean.True ? true : false;
                    }
                    if (dic != null && dic.ContainsKey(fieldName))
                    {
                        return dic[fieldName];
                    }
                    switch (field.HeaderCheckBoxMode)
                    {
                        case CheckBoxMode.Off: return false;
                        case CheckBoxMode.BiState:
                        // With no per-row value, a checkbox field in bi-state or tri-state mode
                        // falls back to the field's WasSetTrue flag.
                        case CheckBoxMode.TriState: return field.WasSetTrue;
                    }
                }
                else
                {
                    if (dic != null && dic.ContainsKey(fieldName)) { return dic[fieldName]; }
                }
                return null;
            }
            try
            {
                // Wrapped hierarchical items are unwrapped so the descriptor is applied to the
                // inner object.
                if (record.DataItem is Infragistics.Web.UI.GridControls.WHDGListNodeITyped)
                {
                    return prop.GetValue(((Infragistics.Web.UI.GridControls.WHDGListNodeITyped)record.DataItem).Item);
                }
                return prop.GetValue(record.DataItem);
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Saves state of the DataRecord.
        /// </summary>
        /// <param name="record">The DataRecord from which to read the value.</param>
        /// <param name="viewState">The ViewState to save the state in.</param>
        public virtual void SaveExtraViewStateForRecord(DataRecord record, StateBag viewState)
        {

        }

        /// <summary>
        /// Sets the value of the DataField specified.
        /// </summary>
        /// <param name="record">The DataRecord from which to read the value.</param>
        /// <param name="fieldName">The name of the field to set.</param>
        /// <param name="value">The value to set the field to.</param>
        public virtual void SetValue(DataRecord record, string fieldName, object value)
        {
            if (record == null || record.DataItem == null)
            {
                return;
            }
            PropertyDescriptorCollection props = null;
            // Unlike GetValue, this does not build the schema; if it has not been built yet, the
            // item's own properties are used.
            if (this.Source != null && (this.Source is System.ComponentModel.ITypedList || this.IsEnumerableITypeList)
                && this.Schema != null && this.Schema.OriginalSchema != null)
            {
                props = (PropertyDescriptorCollection)this.Schema.OriginalSchema;
            }
            else
            {
                props = TypeDescriptor.GetProperties(record.DataItem);
            }
            // Fields that are not found on the item are stored as unbound values, keyed by the
            // same "~$~" data key that GetValue uses.
            if (props == null || props.Find(fieldName, false) == null)
            {
                // This key includes the same DataSourceIndex fallback that GetValue uses, so both
                // sides build the same key for records without a data key.
                string key = "";
                int i = record.DataKey != null ? record.DataKey.Length : 0;
                for (int k = 0; k < i; k++)
                {
                    key += "~$~" + record.DataKey[k];
                }
                //if ascx paging: 
                if (i == 0 && record.DataSourceIndex != -1)
                {
                    key += "~$~" + record.DataSourceIndex;
                }

                // Writing the same field twice replaces the earlier value.
                if (!this.UnboundValues.ContainsKey(key))
                {
                    this.UnboundValues.Add(key, new Dictionary<string, object>());
                }
                if (((Dictionary<string, object>)this.UnboundValues[key]).ContainsKey(fieldName))
                {
                    ((Dictionary<string, object>)this.UnboundValues[key])[fieldName] = value;
                }
                else
                {
                    ((Dictionary<string, object>)this.UnboundValues[key]).Add(fieldName, value);
                }
                return;
            }
            try
            {
                props[fieldName].SetValue(record.DataItem, value);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Gets the DataField from the specified DataField name.
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public DataField DataFieldFromName(string fieldName)
        {
            // Bound schema fields take precedence over unbound fields that have the same name.
            DataField field = this.Schema[fieldName];
            if (field == null)
            {
                field = this.UnboundFields[fieldName];
            }
            return field;
        }

        /// <summary>
        /// Gets the DataFieldCollection for the DataSource.
        /// </summary>
        public virtual DataFieldCollection Schema
        {
            get
            {
                return this._schema;
            }
        }

        /// <summary>
        /// Sets the schema for the DataSource.
        /// </summary>
        /// <param name="schema"></param>
        protected internal virtual void SetSchema(DataFieldCollection schema)
        {
            this._schema = schema;
        }

        /// <summary>
        /// Gets the DataRecordCollection for the DataSource.
        /// </summary>
        public virtual DataRecordCollection Records
        {
            get
            {
                return this._records;
            }
        }

        /// <summary>
        /// Adds the specified field to be used for data summary.
        /// </summary>
        /// <param name="fieldName">The name of the specified field.</param>
        public void AddSummaryField(string fieldName)
        {
            if (this._summaryFields == null)
            {
                this._summaryFields = new List<string>();
            }

            if (!this._summaryFields.Contains(fieldName))
            {
                this._summaryFields.Add(fieldName);
            }

            // The field is also remembered in _summaryFields so that records set later through
            // SetRecords pick it up.
            if (this.Records != null)
            {
                this.Records.AddSummaryField(fieldName);
            }
        }

        /// <summary>
        /// Gets a value indicating whether there are specified any field(s) for summation.
        /// </summary>
        public bool HasSummaryFields
        {
            // The result is true as soon as a field has ever been added, since the list is never
            // cleared here.
            get { return this._summaryFields != null; }
        }

        /// <summary>
        /// Gets/Sets a value indicating whether the summaries in grid will respect the applied filters.
        /// </summary>
        public bool EnableSummariesFilter
        {
            get { return this._enableSummariesFilter; }
            set
            {
                this._enableSummariesFilter = value;

                if (this.Records != null && this.Records is FilterableRecordsCollection)
                {
                    ((FilterableRecordsCollection)this.Records).EnableSummariesFilter = value;
                }
            }
        }

        /// <summary>
        /// Sets the records for the DataSource.
        /// </summary>
        /// <param name="records"></param>
        protected virtual void SetRecords(DataRecordCollection records)
        {
            this._records = records;

            // A new filterable collection receives the stored summary fields and the filter
            // setting, so it behaves like the one it replaces.
            if (records is FilterableRecordsCollection)
            {
                if (this._summaryFields != null)
                {
                    foreach (string fieldName in this._summaryFields)
                    {
                        ((FilterableRecordsCollection)records).AddSummaryField(fieldName);
                    }
                }

                ((FilterableRecordsCollection)records).EnableSummariesFilter = this.EnableSummariesFilter;
            }
        }

        /// <summary>
        /// Gets/Sets the DataFields that contain the primary key of the records supplied by the DataSource.
        /// </summary>
        public DataField[] PrimaryKey
        {
            get { return this.primaryKey; }
            set
            {
                // Fields of the previous key are unmarked first, so fields left out of the new key
                // do not keep IsDataKeyField.
                if (this.primaryKey != null)
                {
                    for (int j = 0; j < this.primaryKey.Length; j++)
                    {
                        this.primaryKey[j].IsDataKeyField = false;
                    }
                }
                this.primaryKey = value;
                if (this.primaryKey != null)
                {
                    for (int i = 0; i < this.primaryKey.Length; i++)
                    {
                        DataField field = this.primaryKey[i];
                        // Each key field must belong to the current schema; otherwise the call
                        // throws after earlier fields are already marked and the new array is
                        // already stored.
                        if (!this.Schema.Contains(field))
                        {
                            throw new InvalidOperationException(SR.GetString("DataSourceAdapter_InvalidDataKeyField"));
                        }
                        field.IsDataKeyField = true;
                    }
                }
            }
        }

        /// <summary>
        /// Method to invoke when the data source is required to retrieve records.
        /// </summary>
        /// <param name="arguments"></param>
        /// <returns></returns>
        public virtual DataRecordCollection Select(DataSourceSelectArguments arguments)
        {
            if (this.Source != null)
            {
                this.InitSchema(arguments);
                // The key names are split on commas and trimmed. One pair of square brackets is
                // taken off each, so "[Id], Name" gives Id and Name. An unknown name throws.
                if (!string.IsNullOrEmpty(this.OwnerView.DataKeyFields) && this.Schema.Count > 0)
                {
                    string[] keyList = this.OwnerView.DataKeyFields.Split(',');
                    DataField[] keys = new DataField[keyList.Length];

                    for (int i = 0; i < keys.Length; i++)
                    {
                        string key = keyList[i].Trim();
                        if (key.StartsWith("["))
                        {
                            key = key.Substring(1);
                        }
                        if (key.EndsWith("]"))
                        {
                            key = key.Substring(0, key.Length - 1);
                        }
                        DataField field = this.Schema[key];
                        if (field == null)
                        {
                            throw new InvalidOperationException(SR.GetString("DataSourceAdapter_InvalidDataKeyField"));
                        }
                        keys[i] = field;
                    }
                    this.PrimaryKey = keys;
                }

                // The filter must exist before InitRecords, which the implementing adapter may use
                // to filter.
                this.filterRecord = this.CreateFilterRecord();
                this.InitRecords(arguments);
                if (arguments != null && arguments.RetrieveTotalRowCount)
                {
                    arguments.TotalRowCount = GetRecordCount();
                }
            }
            else if (this.Records != null)
            {
                // With no source, for example after a postback restore, the count comes from the
                // select arguments already stored on the records.
                this.InitRecordCount(this.Records.SelectArguments.TotalRowCount);
                if (arguments != null && arguments.RetrieveTotalRowCount)
                {
                    arguments.TotalRowCount = GetRecordCount();
                }
            }
            return this.Records;
        }
        /// <summary>
        /// Creates a filter for the records retrieved from the DataSource.
        /// </summary>
        /// <returns></returns>
        protected virtual FilterRecord CreateFilterRecord()
        {
            // An empty filter string gives no FilterRecord at all. This assumes OwnerView and its
            // data source are set.
            if (this.OwnerView.OwnerDataSource.RowFilter.Length > 0)
            {
                return new FilterRecord(this, this.OwnerView.OwnerDataSource.RowFilter, this.OwnerView.OwnerDataSource.CaseSensitive);
            }
            return null;
        }

        /// <summary>
        /// Updates the record specified.
        /// </summary>
        /// <param name="dataItem"></param>
        /// <param name="keys"></param>
        /// <param name="values"></param>
        /// <param name="oldValues"></param>
        /// <param name="callback"></param>
        public virtual void Update(object dataItem, IDictionary keys, IDictionary values, IDictionary oldValues, DataSourceViewOperationCallback callback)
        {
            if (this.Records != null && this.Records.InnerList != null)
            {
                // The key values are taken in the dictionary's enumeration order, which must match
                // the order of the record's key fields.
                object[] keyValues = new object[keys.Count];
                int i = 0;
                foreach (DictionaryEntry entry in keys)
                {
                    keyValues[i++] = entry.Value;
                }

                DataRecord record = this.Records.FromKeyInner(keyValues);
                if (record != null)
                {
                    foreach (DictionaryEntry entry in values)
                    {
                        // Values are compared by reference, so a boxed value equal to the old one
                        // still counts as changed. Only fields that also appear in oldValues are
                        // written.
                        if (oldValues.Contains(entry.Key) && oldValues[entry.Key] != entry.Value)
                        {
                            record.SetValue(entry.Key.ToString(), entry.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the specified record.
        /// </summary>
        /// <param name="keys"></param>
        /// <param name="oldValues"></param>
        /// <param name="callback"></param>
        public virtual void Delete(IDictionary keys, IDictionary oldValues, DataSourceViewOperationCallback callback)
        {
            if (this.Records != null && this.Records.InnerList != null)
            {
                object[] keyValues = new object[keys.Count];
                int i = 0;
                foreach (DictionaryEntry entry in keys)
                {
                    keyValues[i++] = entry.Value;
                }

                this.Records.RemoveInner(keyValues);
                // The enumerator is reset on the changed inner list, and the total is brought back
                // in line with it so that paging counts stay correct.
                this.Records.SetOriginalEnumerator(this.Records.InnerList.GetEnumerator());

                // Lets update total record count
                this.Records.SelectArguments.TotalRowCount = Records.InnerList.Count;
            }
        }

        /// <summary>
        /// Inserts a new record.
        /// </summary>
        /// <param name="values"></param>
        /// <param name="callback"></param>
        public virtual void Insert(IDictionary values, DataSourceViewOperationCallback callback)
        {
            if (this.Records != null && this.Records.InnerList != null)
            {
                DataRecord record = this.Records.AddNewInner();
                foreach (DictionaryEntry entry in values)
                {
                    record.SetValue(entry.Key.ToString(), entry.Value);
                }
                this.Records.SetOriginalEnumerator(this.Records.InnerList.GetEnumerator());

                // Lets update total record count
                this.Records.SelectArguments.TotalRowCount = Records.InnerList.Count;
            }
        }

        /// <summary>
        /// Populates the schema from bindingList specified.
        /// </summary>
        /// <param name="bindingList"></param>
        /// <returns></returns>
        protected virtual bool InitSchemaFromBindingList(IBindingList bindingList)
        {
            // The loop body is empty; the method reports only whether a list was given.
            if (bindingList == null)
            {
                return false;
            }
            foreach (object item in bindingList)
            {
            }
            return true;
        }

        /// <summary>
        /// Populates the schema of the DataSource from an enumerable instance.
        /// </summary>
        /// <param name="enumerable"></param>
        protected virtual void InitSchemaFromEnumerable(IEnumerable enumerable)
        {
            IEnumerator instance = enumerable.GetEnumerator();
            try
            {
                // Some enumerators cannot be reset; such sources are read from their current
                // position.
                instance.Reset();
            }
            catch (NotSupportedException) { }
            catch (NotImplementedException) { }

            PropertyDescriptorCollection props = null;
            PropertyInfo[] pi = null;
            DataColumnCollection columns = null;
            if (enumerable is ITypedList)
            {
                ITypedList typedList = (ITypedList)enumerable;
                props = typedList.GetItemProperties(null);
            }
            else
            {
                // Without ITypedList, the first item's properties define the schema. An empty
                // source falls back to the generic type argument.
                if (instance.MoveNext())
                {
                    if (instance.Current is ITypedList)
                    {
                        //using custom source, which implements the System.ComponentModel.ITypedList interface;
                        this.IsEnumerableITypeList = true;
                        ITypedList typedList = (ITypedList)instance.Current;
                        props = typedList.GetItemProperties(null);

                    }
                    else
                    {
                        props = TypeDescriptor.GetProperties(instance.Current);
                        // For items backed by DataRowView, the table columns are kept so that
                        // AllowDBNull can be copied onto the fields.
                        if (instance.Current is DataSetNode && (instance.Current as DataSetNode).Item is DataRowView)
                        {
                            columns = ((instance.Current as DataSetNode).Item as DataRowView).DataView.Table.Columns;
                        }
                        else if (instance.Current is Infragistics.Web.UI.DataSourceControls.WebHierarchyData && (instance.Current as Infragistics.Web.UI.DataSourceControls.WebHierarchyData).Item is DataRowView)
                        {
                            columns = ((instance.Current as Infragistics.Web.UI.DataSourceControls.WebHierarchyData).Item as DataRowView).DataView.Table.Columns;
                        }
                    }
                }
                else
                {
                    Type enumerableType = enumerable.GetType();
                    Type[] genericTypes = enumerableType.GetGenericArguments();
                    if (genericTypes != null && genericTypes.Length > 0)
                    {
                        Type type = genericTypes[0];
                        // IHierarchyData has no data properties of its own, so an empty
                        // hierarchical source gets no schema.
                        if (type != typeof(System.Web.UI.IHierarchyData))
                        {
                            pi = type.GetProperties();
                        }
                    }
                }
            }
            if (props != null)
            {
                // Init keeps the full descriptor set as OriginalSchema, which GetValue uses; Clear
                // then takes away the fields so only the filtered ones are added back.
                this.Schema.Init(props);
                this.Schema.Clear();
                foreach (PropertyDescriptor descriptor in props)
                {
                    // Collection properties are left out, except byte arrays, which are treated as
                    // scalar values.
                    if (!typeof(IList).IsAssignableFrom(descriptor.PropertyType) || descriptor.PropertyType == typeof(byte[]))
                    {
                        // Add only serializable properties.
                        if (descriptor.PropertyType.IsSerializable)
                        {
                            this.Schema.Add(new DataField(descriptor.Name, descriptor.PropertyType, descriptor, ((IStateManager)this).IsTrackingViewState) { DisplayName = descriptor.DisplayName });
                            if (columns != null)
                            {
                                DataColumn column = columns[descriptor.Name];
                                if (column != null)
                                {
                                    this.Schema[descriptor.Name].AllowDBNull = column.AllowDBNull;
                                }
                            }
                        }
                    }
                }
            }
            else if (pi != null)
            {
                this.Schema.Init(pi);
                this.Schema.Clear();
                foreach (PropertyInfo descriptor in pi)
                {
                    if (!typeof(IList).IsAssignableFrom(descriptor.PropertyType))
                    {
                        if (descriptor.PropertyType.IsSerializable)
                        {
                            this.Schema.Add(new DataField(descriptor.Name, descriptor.PropertyType, descriptor, ((IStateManager)this).IsTrackingViewState));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Gets the record filter for the DataSource.
        /// </summary>
        public FilterRecord FilterRecord
        {
            get { return this.filterRecord; }
        }

        /// <summary>
        /// Method for initializing the schema for the DataSource.
        /// </summary>
        /// <param name="arguments"></param>
        protected internal abstract void InitSchema(DataSourceSelectArguments arguments);

        /// <summary>
        /// Creates the collection of records for the data source.
        /// </summary>
        /// <param name="arguments"></param>
        protected abstract void CreateRecords(DataSourceSelectArguments arguments);

        /// <summary>
        /// Method for populating the records.
        /// </summary>
        /// <param name="arguments"></param>
        protected abstract void InitRecords(DataSourceSelectArguments arguments);

        #region IStateManager Members

        /// <summary>
        /// Gets the StateBag.
        /// </summary>
        protected StateBag ViewState
        {
            get
            {
                if (this._viewState == null)
                {
                    this._viewState = new StateBag();
                }
                return this._viewState;
            }
        }

        /// <summary>
        /// Loads the state from viewstate.
        /// </summary>
        /// <param name="state"></param>
        protected virtual void LoadViewState(object state)
        {
            // The slots are view state, schema, key field indexes and records. Their order must
            // match SaveViewState.
            ArrayList list = state as ArrayList;
            if (list[0] != null)
            {
                ((IStateManager)this.ViewState).LoadViewState(list[0]);
            }
            if (list[1] != null)
            {
                this.SetSchema(new DataFieldCollection());
                if (((IStateManager)this).IsTrackingViewState)
                {
                    ((IStateManager)this.Schema).TrackViewState();
                }
                ((IStateManager)this.Schema).LoadViewState(list[1]);
            }
            if (list[2] != null)
            {
                int[] keyIndexes = (int[])list[2];
                DataField[] fieldArray = new DataField[keyIndexes.Length];
                for (int i = 0; i < fieldArray.Length; i++)
                {
                    // Key fields are stored as schema indexes, so the schema must be restored
                    // before them, which is the previous step.
                    fieldArray[i] = this.Schema[keyIndexes[i]];
                }
                this.PrimaryKey = fieldArray;
            }
            if (list[3] != null)
            {
                if (this.Records == null)
                {
                    this.SetRecords(new DataRecordCollection(this));
                }
                ((IStateManager)this.Records).LoadViewState(list[3]);
                // Restored records set the count to their own number; a count saved in view state
                // replaces it when the owner control enables data view state.
                this.InitRecordCount((this.Records.InnerList == null) ? 0 : this.Records.InnerList.Count);
            }
            if (this.OwnerView != null && this.OwnerView.OwnerDataSource != null && this.OwnerView.OwnerDataSource.Owner is FlatDataBoundControl && ((FlatDataBoundControl)this.OwnerView.OwnerDataSource.Owner).EnableDataViewStateInternal && this.ViewState["recCount"] != null)
            {
                this.InitRecordCount((int)this.ViewState["recCount"]);
            }
            // This cast assumes "isItyped" was saved; SaveViewState always writes it.
            this.IsEnumerableITypeList = (bool)this.ViewState["isItyped"];
        }

        /// <summary>
        /// Saves the state.
        /// </summary>
        /// <returns></returns>
        protected virtual object SaveViewState()
        {
            // The flag must be put into the bag before the bag is saved as slot 0.
            this.ViewState["isItyped"] = this.IsEnumerableITypeList;
            if (this.OwnerView != null && this.OwnerView.OwnerDataSource != null && this.OwnerView.OwnerDataSource.Owner is FlatDataBoundControl && ((FlatDataBoundControl)this.OwnerView.OwnerDataSource.Owner).EnableDataViewStateInternal)
            {
                this.ViewState["recCount"] = this.GetRecordCount();
            }
            ArrayList list = new ArrayList();
            list.Add(((IStateManager)this.ViewState).SaveViewState());
            list.Add((this.Schema == null) ? null : ((IStateManager)this.Schema).SaveViewState());
            if (this.PrimaryKey != null && this.PrimaryKey.Length > 0)
            {
                int[] keyIndexes = new int[this.PrimaryKey.Length];
                for (int i = 0; i < this.PrimaryKey.Length; i++)
                {
                    // Each key field is saved as its position in the schema, and LoadViewState
                    // turns the positions back into fields.
                    keyIndexes[i] = this.Schema.IndexOf(this.PrimaryKey[i]);
                }
                list.Add(keyIndexes);
            }
            else
            {
                list.Add(null);
            }
            list.Add((this.Records == null) ? null : ((IStateManager)this.Records).SaveViewState());
            return list;
        }

        /// <summary>
        /// Starts tracking state on the DataSource object.
        /// </summary>
        protected virtual void TrackViewState()
        {
            ((IStateManager)this.ViewState).TrackViewState();
            if (this.Schema != null)
            {
                ((IStateManager)this.Schema).TrackViewState();
            }
        }

        /// <summary>
        /// Gets if view state tracking is on.
        /// </summary>
        bool IStateManager.IsTrackingViewState
        {
            get { return ((IStateManager)this.ViewState).IsTrackingViewState; }
        }

        /// <summary>
        /// Loads state from view state.
        /// </summary>
        /// <param name="state"></param>
        void IStateManager.LoadViewState(object state)
        {
            this.LoadViewState(state);
        }

        /// <summary>
        /// Saves state.
        /// </summary>
        /// <returns></returns>
        object IStateManager.SaveViewState()
        {
            return this.SaveViewState();
        }

        /// <summary>
        /// Starts tracking state.
        /// </summary>
        void IStateManager.TrackViewState()
        {
            this.TrackViewState();
        }

        #endregion
    }
}
