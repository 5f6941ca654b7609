using System;
using System.Collections;
using System.Data;
using System.Security.Permissions;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.Shared;

namespace Infragistics.Web.UI.Framework.Data
{
    /// <summary>
    /// Represents a <see cref="Infragistics.Web.UI.Framework.Data.DataSourceAdapter"/> object that the <see cref="System.Data.IDataReader"/> returns.
    /// </summary>
    public class DataReaderDataSourceAdapter : DataSourceAdapter
    {

        /// <summary>
        /// Initializes a new instance of DataReaderDataSourceAdapter class.
        /// </summary>
        public DataReaderDataSourceAdapter()
        {
        }

        /// <summary>
        /// Initializes a new instance of the DataReaderDataSourceAdapter with a specified <see cref="Infragistics.Web.UI.Framework.Data.DataSourceObjectView"/> wrapper and other parameters.
        /// </summary>
        public DataReaderDataSourceAdapter(DataSourceObjectView owner, object source, bool enableDataSum)
            : base(owner, source, enableDataSum)
        {
        }

        /// <summary>
        /// Gets object that represents the IDataReader object that underlies the current DataReaderDataSourceAdapter object.
        /// </summary>
        public virtual IDataReader Source
        {
            get
            {
                return base.Source as IDataReader;
            }
            set
            {
                base.Source = value;
            }
        }

        /// <summary>
        /// Creates the necessary <see cref="Infragistics.Web.UI.Framework.Data.DataRecordCollection"/> for the current request and its parameters.
        /// </summary>
        protected override void CreateRecords(System.Web.UI.DataSourceSelectArguments arguments)
        {
            if (this.CustomBinding)
            {
                if (Records != null && this.Records != null)
                    return;
                SetRecords(new DataRecordCollection(this));
                return;
            }

            // A reader can only be read forward once, so records always go through the sortable
            // collection, which holds them.
            if (this.Records != null && this.Records is SortableRecordsCollection)
            {
                if (((SortableRecordsCollection)this.Records).SortExpression != arguments.SortExpression)
                    ((SortableRecordsCollection)this.Records).SortExpression = arguments.SortExpression;
                return;
            }
            // This runs for every non-custom request, including when no sort expression is given.
            SetRecords(new SortableRecordsCollection(this, arguments.SortExpression));
        }

        /// <summary>
        /// Initializes the <see cref="Infragistics.Web.UI.Framework.Data.DataFieldCollection"/> for the current DataReader object.
        /// </summary>
        protected internal override void InitSchema(System.Web.UI.DataSourceSelectArguments dsArguments)
        {
            if (this.Source == null)
                return;
            // The schema table is kept because GetValue, SetValue and view state find a field by
            // its schema row position.
            _schemaTable = this.Source.GetSchemaTable();
            this.Schema.Init(_schemaTable);
            // Fields added by Init are dropped, so only the fields from the loop below remain.
            this.Schema.Clear();

            foreach (DataRow row in _schemaTable.Rows)
            {
                Type dataType = (Type)row["DataType"];
                // List-typed columns are left out of the schema.
                if (!typeof(IList).IsAssignableFrom(dataType))
                    this.Schema.Add(new DataField((string)row["ColumnName"], dataType, row, ((IStateManager)this).IsTrackingViewState));
            }
        }

        /// <summary>
        /// Initializes the necessary <see cref="Infragistics.Web.UI.Framework.Data.DataRecordCollection"/> for the current request and its parameters.
        /// </summary>
        protected override void InitRecords(System.Web.UI.DataSourceSelectArguments arguments)
        {
            if (this.Source == null)
                return;
            CreateRecords(arguments);
            this.Records.SelectArguments = arguments;
            // The enumerator is created once and then reused, so rows already read stay buffered
            // for later passes.
            this.Records.SetOriginalEnumerator(this.ReaderEnumerator);
        }

        private DataReaderEnumerator ReaderEnumerator
        {
            get
            {
                if (_dataReaderEnumerator == null)
                    _dataReaderEnumerator = new DataReaderEnumerator(this.Source);
                return _dataReaderEnumerator;
            }
        }

        /// <summary>
        /// Gets the total record count for the current <see cref="Infragistics.Web.UI.Framework.Data.DataSourceObjectView"/>.
        /// </summary>
        public override int GetRecordCount()
        {
            // The count is -1 until records exist, because a reader has no count before it is
            // read.
            if (this.Records != null)
                return this.Records.Count;
            else
                return -1;
        }

        /// <summary>
        /// Gets the value of the field on the specified <see cref="Infragistics.Web.UI.Framework.Data.DataRecord"/>.
        /// </summary>
        public override object GetValue(DataRecord record, string fieldName)
        {
            // Records without a row array, such as a new record, fall back to the base storage.
            if (record.DataItem == null)
                return base.GetValue(record, fieldName);

            int index = 0;
            // A field's index in the row array equals its position in the schema table.
            foreach (DataRow row in _schemaTable.Rows)
            {
                if (fieldName == (string)row["ColumnName"])
                    return ((object[])record.DataItem)[index];
                index++;
            }
            return base.GetValue(record, fieldName);
        }

        /// <summary>
        /// Sets the value of the field on the specified <see cref="Infragistics.Web.UI.Framework.Data.DataRecord"/>.
        /// </summary>
        public override void SetValue(DataRecord record, string fieldName, object value)
        {
            bool isDatabaseColumn = false;
            if (_schemaTable != null)
            {
                foreach (DataRow row in _schemaTable.Rows)
                {
                    if (fieldName == (string)row["ColumnName"])
                    {
                        isDatabaseColumn = true;
                        break;
                    }
                }
            }

            // Reader columns are read-only; fields outside the schema can still be set through the
            // base class.
            if (isDatabaseColumn && this.Source != null)
                throw new NotSupportedException(SR.GetString("DA_EX_DataReaderUpdatingRecordNotSupport"));

            base.SetValue(record, fieldName, value);
        }

        /// <summary>
        /// Updates a data record in the data reader.
        /// </summary>
        public override void Update(object dataItem, System.Collections.IDictionary keys, System.Collections.IDictionary values, System.Collections.IDictionary oldValues, System.Web.UI.DataSourceViewOperationCallback callback)
        {
            base.Update(dataItem, keys, values, oldValues, callback);
            if (this.Source != null)
                throw new NotSupportedException(SR.GetString("DA_EX_DataReaderUpdatingNotSupport"));
        }

        /// <summary>
        /// Inserts a data reader record in the data reader.
        /// </summary>
        public override void Insert(System.Collections.IDictionary values, System.Web.UI.DataSourceViewOperationCallback callback)
        {
            base.Insert(values, callback);
            if (this.Source != null)
                throw new NotSupportedException(SR.GetString("DA_EX_DataReaderInsertingNotSupport"));
        }

        /// <summary>
        /// Deletes a data record in the data reader.
        /// </summary>
        public override void Delete(System.Collections.IDictionary keys, System.Collections.IDictionary oldValues, System.Web.UI.DataSourceViewOperationCallback callback)
        {
            base.Delete(keys, oldValues, callback);
            if (this.Source != null)
                throw new NotSupportedException(SR.GetString("DA_EX_DataReaderDeletingNotSupport"));
        }

        /// <summary>
        /// Buffers each row as it is read, so after Reset the enumerator replays rows the
        /// forward-only reader cannot read again.
        /// </summary>
        private class DataReaderEnumerator : IEnumerator
        {
            public DataReaderEnumerator(IDataReader reader)
            {
                _reader = reader;
                _schemaTable = reader.GetSchemaTable();
            }

            private IDataReader Reader
            {
                get
                {
                    return _reader;
                }
            }

            public object Current
            {
                get
                {
                    // Before the first MoveNext, and after Reset, the position is -1 and Current
                    // is null.
                    if (_current == -1)
                        return null;
                    // Rows are read only up to the current position; already-buffered rows are
                    // reused.
                    while (_list.Count <= _current)
                    {
                        // When the reader ends, Current is null and MoveNext returns false.
                        if (!Reader.Read())
                            return null;
                        object[] values = new object[_schemaTable.Rows.Count];
                        Reader.GetValues(values);
                        _list.Add(values);
                    }
                    return _list[_current];
                }
            }

            public bool MoveNext()
            {
                _current++;
                return this.Current != null;
            }

            public void Reset()
            {
                // Reset only moves back the position; the buffer is kept and the reader is not
                // reopened.
                _current = -1;
            }

            private DataTable _schemaTable;
            private IDataReader _reader;

            private ArrayList _list = new ArrayList();
            private int _current = -1;
        }

        /// <summary>
        /// Gives DataReaderDataSourceAdapter a chance to change the view state before it is saved.
        /// </summary>
        public override void SaveExtraViewStateForRecord(DataRecord record, StateBag viewState)
        {
            base.SaveExtraViewStateForRecord(record, viewState);
            int index = 0;
            // Each column value goes into view state under its column name, in schema order.
            foreach (DataRow row in _schemaTable.Rows)
            {
                viewState[(string)row["ColumnName"]] = ((object[])record.DataItem)[index];
                index ++;
            }
        }

        private DataReaderEnumerator _dataReaderEnumerator;
        private DataTable _schemaTable;
    }
}
