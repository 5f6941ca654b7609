/*
 * Adapts a System.Data.DataView for the owning data source. InitSchema pushes the sort and the
 * owner's row filter onto the view, CreateRecords picks the record collection type, and
 * InitRecords hands that collection enumerators taken from the view. Update, Insert and Delete
 * write to the view's DataTable and report the outcome through the callback, which decides whether
 * an error is thrown. The view's RowFilter and its table's CaseSensitive flag are shared state:
 * InitSchema changes both and ClearPartOfRowFilter undoes them using the saved
 * _originalCaseSensitive value.
 */
using System;
using System.Collections;
using System.Data;
using System.Web.UI;
using Infragistics.Shared;


namespace Infragistics.Web.UI.Framework.Data
{
    /// <summary>
    /// Defines an object that enables Infragistics controls, to perform data operations on a <see cref="Infragistics.Web.UI.Framework.Data.DataSourceObjectView"/>  The supported operations are Select, Create, Delete, and Update.
    /// </summary>
    public class DataViewDataSourceAdapter : DataSourceAdapter
    {
        /// <summary>
        /// Initializes a new instance of DataViewDataSourceAdapter class.
        /// </summary>
        public DataViewDataSourceAdapter()
        {
        }

        /// <summary>
        /// Initializes a new instance of the DataViewDataSourceAdapter with a specified <see cref="Infragistics.Web.UI.Framework.Data.DataSourceObjectView"/> wrapper and other parameters.
        /// </summary>
        public DataViewDataSourceAdapter(DataSourceObjectView owner, object source, bool enableDataSum) : base(owner, source, enableDataSum)
        { 
        }

        /// <summary>
        /// Gets the <see cref="System.Data.DataView"/> object that the current adapter uses to perform the Select, Create, Delete, and Update operations.
        /// </summary>
        public virtual DataView Source
        {
            get
            {
                // The as-cast gives null for any other source type, and the Source == null checks
                // below then end the methods early.
                return base.Source as DataView;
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
            // Picks the collection in a fixed order: custom binding gives a plain collection, then
            // a sortable one, then a filterable one for summaries or filtering, and otherwise a
            // pageable one. For example, with EnableDataSummarization true and
            // RequireSortableCollection false, a FilterableRecordsCollection is used.
            if (this.CustomBinding)
            {
                // Under custom binding an existing collection of any type is reused as it is.
                if (this.Records != null && this.Records != null) 
                    return;
                SetRecords(new DataRecordCollection(this));
                return;
            }

            if (RequireSortableCollection)
            {
                // A sortable collection that already exists is kept, and only its sort expression
                // is updated to the new arguments.
                if (this.Records != null && this.Records is SortableRecordsCollection)
                {
                    ((SortableRecordsCollection)this.Records).SortExpression = arguments.SortExpression;
                    return;
                }
                SetRecords(new SortableRecordsCollection(this, arguments.SortExpression));
                return;
            }
            if (this.EnableDataSummarization || this.RequireFilterableCollection)
            {
                // A collection of the right type is reused; a collection of any other type is
                // replaced through SetRecords.
                if (this.Records != null && this.Records is FilterableRecordsCollection) 
                    return; 
                SetRecords(new FilterableRecordsCollection(this));
                return;
            }
            if (this.Records != null && this.Records is PageableRecordsCollection) 
                return;
            SetRecords(new PageableRecordsCollection(this));
        }

        /// <summary>
        /// Initializes the <see cref="Infragistics.Web.UI.Framework.Data.DataFieldCollection"/> for the current DataView object.
        /// </summary>
        protected internal override void InitSchema(System.Web.UI.DataSourceSelectArguments dsArguments)
        {
            if (this.Source == null) 
                return;

            // When a sortable collection does the sorting, the view's own Sort and RowFilter are
            // left untouched.
            if (!this.RequireSortableCollection)
            {
                // An empty expression clears the sort that an earlier bind left on the (shared) view.
                this.Source.Sort = dsArguments.SortExpression;

                // The owner's filter goes onto the view only when no filterable collection will
                // apply it.
                if (!string.IsNullOrEmpty(this.OwnerView.OwnerDataSource.RowFilter) && !this.RequireFilterableCollection)
                {
                    // Saved so that ClearPartOfRowFilter can put the table's flag back.
                    this._originalCaseSensitive = this.Source.Table.CaseSensitive;
                    this.Source.Table.CaseSensitive = this.OwnerView.OwnerDataSource.CaseSensitive;

                    // Keeps the view's existing filter and ANDs the owner's filter onto it. For
                    // example, "Price > 5" with "Name = 'A'" becomes "(Price > 5) AND (Name =
                    // 'A')", which is the shape ClearPartOfRowFilter takes apart.
                    if (!string.IsNullOrEmpty(this.Source.RowFilter))
                        this.Source.RowFilter = "(" + this.Source.RowFilter + ") AND (" + this.OwnerView.OwnerDataSource.RowFilter + ")";
                    else
                        this.Source.RowFilter = this.OwnerView.OwnerDataSource.RowFilter;
                }
            }

            // Fields come from the view's rows first, and the loop below then copies column
            // caption and nullability onto them.
            this.InitSchemaFromEnumerable(this.Source);

            if (this.Source != null && this.Source.Table != null)
            {
                DataField field;
                foreach (DataColumn column in this.Source.Table.Columns)
                {
                    field = this.Schema[column.ColumnName];
                    // Columns that have no matching field in the schema are skipped.
                    if (field != null)
                    {
                        field.DisplayName = column.Caption;
                        field.AllowDBNull = column.AllowDBNull;
                    }
                }
            }
        } 

        /// <summary>
        /// Removes single filter from the row filter.
        /// </summary>
        public void ClearPartOfRowFilter(string filter)
        {
            // Reverses the combining done in InitSchema. With "(Price > 5) AND (Name = 'A')" and
            // filter "Name = 'A'", the suffix " AND (Name = 'A')" is cut, leaving "(Price > 5)",
            // and then the outer parentheses are stripped, giving "Price > 5".
            if (this.Source == null) 
                return; 
            string rowFilter = this.Source.RowFilter;
            string removePart = " AND (" + filter + ")";
            if (rowFilter.EndsWith(removePart))
            {
                rowFilter = rowFilter.Substring(0, rowFilter.Length - removePart.Length);
                // Strips only the first and last characters, and only when they are "(" and ")"
                // respectively.
                if (rowFilter.EndsWith(")") && rowFilter.StartsWith("("))
                    rowFilter = rowFilter.Substring(1, rowFilter.Length - 2);
            }
            else if (rowFilter.EndsWith(filter))
                rowFilter = rowFilter.Substring(0, rowFilter.Length - filter.Length);
            this.Source.RowFilter = rowFilter;
            // Restores the value saved in InitSchema; if InitSchema never saved one, the field
            // still holds its initial false.
            this.Source.Table.CaseSensitive = this._originalCaseSensitive;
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
           // When a filter is set, the summary enumerator is taken while RowFilter is briefly
           // empty, and the filter is restored before the page enumerator is taken.
           // DataView.GetEnumerator copies the view's current rows, so summaries see every row
           // while the page sees only the filtered rows.
           if (!this.EnableSummariesFilter || this.RequireFilterableCollection)
            {
                if (this.Source.RowFilter.Length > 0)
                {
                    string summaryFilter = this.Source.RowFilter;
                    this.Source.RowFilter = "";
                    this.Records.SetSummaryEnumerator(this.Source.GetEnumerator());
                    this.Source.RowFilter = summaryFilter;
                    this.Records.SetOriginalEnumerator(this.Source.GetEnumerator());
                }
                else
                    this.Records.SetOriginalEnumerator(this.Source.GetEnumerator());
            }
            else
                this.Records.SetOriginalEnumerator(this.Source.GetEnumerator());
        }

        /// <summary>
        /// Updates data record in the data view.
        /// </summary>
        public override void Update(object dataItem, System.Collections.IDictionary keys, System.Collections.IDictionary values, System.Collections.IDictionary oldValues, System.Web.UI.DataSourceViewOperationCallback callback)
        {
            // The base call runs first, even when Source is null.
            base.Update(dataItem, keys, values, oldValues, callback);
            if (this.Source == null) 
                return;
            int res = 0;

            // When the view is read-only, the error is reported with zero rows affected; a
            // callback that returns true swallows it, and otherwise it is thrown.
            if (!this.Source.AllowEdit)
            {
                Exception ex = new NotSupportedException(SR.GetString("DA_EX_DataSourceUpdatesNotSupported"));
                if (!callback(0, ex))
                    throw ex;
                return;
            }

            try
            {
                // The key values are taken in the dictionary's enumeration order, and Rows.Find
                // matches them by position against the table's PrimaryKey columns. A composite key
                // such as (OrderId, LineNo) must therefore enumerate in that order.
                object[] key = new object[keys.Keys.Count];
                int i = 0;
                foreach (DictionaryEntry de in keys)
                    key[i++] = de.Value;
                // If no row matches, nothing changes and the callback at the end receives 0.
                DataRow row2Edit = this.Source.Table.Rows.Find(key);
                if (row2Edit != null)
                {
                    row2Edit.BeginEdit();
                    try
                    {
                        foreach (DictionaryEntry de in values)
                        {
                            // Only fields that appear in oldValues and whose value changed are
                            // written. A null value becomes DBNull.Value, which is how a DataRow
                            // stores a missing value.
                            if (oldValues.Contains(de.Key) && oldValues[de.Key] != de.Value) 
                            {
                                if (de.Value == null)
                                    row2Edit[de.Key.ToString()] = DBNull.Value; 
                                else
                                    row2Edit[de.Key.ToString()] = de.Value;
                            }
                        }
                        res++;
                    }
                    catch (Exception ex)
                    {
                        // On a failed assignment the edit is cancelled, and the callback receives
                        // the count reached so far, which is 0.
                        row2Edit.CancelEdit();
                        if (!callback(res, ex))
                            throw ex;
                    }
                    finally
                    {
                        row2Edit.EndEdit();
                    }
                }
            }
            catch(Exception ex)
            {
                // Also catches errors from building the key and from Find, for example when the
                // table has no primary key.
                if (!callback(res, ex))
                    throw ex;
                return;
            }
            // Success is reported with 1 if a row was edited and 0 if no row was found.
            callback(res, null);
        }

        /// <summary>
        /// Inserts a new data record in the data view.
        /// </summary>
        public override void Insert(System.Collections.IDictionary values, System.Web.UI.DataSourceViewOperationCallback callback)
        {
            base.Insert(values, callback);
            if (this.Source == null) 
                return;
            int res = 0;

            if (!this.Source.AllowNew)
            {
                Exception ex = new NotSupportedException(SR.GetString("DA_EX_DataSourceInsertNotSupported"));
                if (!callback(0, ex))
                    throw ex;
                return;
            }

            DataRowView row = null;
            try
            {
                // AddNew adds the row only when EndEdit is called; on an error the pending row
                // is cancelled, so no half-filled row is left behind.
                row = this.Source.AddNew();
                foreach (DictionaryEntry de in values)
                {
                    if (de.Value == null)
                        row[de.Key.ToString()] = DBNull.Value;
                    else
                        row[de.Key.ToString()] = de.Value;
                }
                // The count is raised before EndEdit, but any failure in EndEdit still reports 0
                // through the catch block.
                res++;
                row.EndEdit();
            }
            catch (Exception ex)
            {
                if (row != null)
                    row.CancelEdit();
                if (!callback(0, ex))
                    throw ex;
                return;
            }
            callback(res, null);
        }

        /// <summary>
        /// Deletes a data record in the data view.
        /// </summary>
        public override void Delete(System.Collections.IDictionary keys, System.Collections.IDictionary oldValues, System.Web.UI.DataSourceViewOperationCallback callback)
        {
            base.Delete(keys, oldValues, callback);
            if (this.Source == null) 
                return;
            int res = 0;

            if (!this.Source.AllowDelete)
            {
                Exception ex = new NotSupportedException(SR.GetString("DA_EX_DataSourceDeletesNotSupported"));
                if (!callback(0, ex))
                    throw ex;
                return;
            }

            try
            {
                // Unlike Update, the values here are looked up by PrimaryKey column name, so the
                // order of the keys dictionary does not matter. The dictionary needs one entry per
                // key column.
                object[] key = new object[keys.Count];
                for (int i = 0;i < keys.Count;i++)
                    key[i] = keys[this.Source.Table.PrimaryKey[i].ColumnName];
                DataRow row2Delete = this.Source.Table.Rows.Find(key);
                // DataRow.Delete only marks an existing row as deleted, or drops a newly added
                // row; no AcceptChanges is called here.
                row2Delete.Delete();
                res++;
            }
            catch (Exception ex)
            {
                if (!callback(0, ex))
                    throw ex;
                return;
            }
            callback(res, null);
        }

        /// <summary>
        /// Gets the total record count for the current <see cref="Infragistics.Web.UI.Framework.Data.DataSourceObjectView"/>.
        /// </summary>
        public override int GetRecordCount()
        {
            // When a sortable or filterable collection does the work, the count comes from those
            // records; otherwise DataView.Count gives the count after the RowFilter set in
            // InitSchema.
            if (this.Source == null || this.RequireSortableCollection || this.RequireFilterableCollection)
            {
                if (this.Records != null && !this.CustomBinding)
                    return this.Records.Count;
            }
            return this.Source.Count;
        }
        private bool _originalCaseSensitive = false;		
    }
}
