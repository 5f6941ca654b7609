using System;
using System.Text;
using System.Data;
using System.Web.UI;
using System.Reflection;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using Infragistics;
using System.Web.UI.WebControls;

using System.Linq;

namespace Infragistics.Web.UI.Framework.Data
{
    /// <summary>
    /// Represents an adapter for client binding to the <see cref="IBindingList"/> object.
    /// </summary>
    public class BindingListDataSourceAdapter : CollectionDataSourceAdapter
    {
        /// <summary>
        /// Initializes a new instance of <see cref="BindingListDataSourceAdapter"/> class using default constructor.
        /// </summary>
        public BindingListDataSourceAdapter()
        { 
        }

        /// <summary>
        /// Initializes a new instance of <see cref="BindingListDataSourceAdapter"/> class.
        /// </summary>
        /// <param name="owner">An object that exposes the current <see cref="BindingListDataSourceAdapter"/> instance.</param>
        /// <param name="source">The wrapped collection.</param>
        /// <param name="enableDataSum">A value that indicates whether data summarization is enabled.</param>
        public BindingListDataSourceAdapter(DataSourceObjectView owner, object source, bool enableDataSum)
            : base(owner, source, enableDataSum)
        {
        }
        #region Properties

        /// <summary>
        /// Gets or sets the wrapped collection.
        /// </summary>
        public virtual IBindingList Source
        {
            get { return base.Source as IBindingList; }
            set { base.Source = value; }
        }
        #endregion

        #region Methods
        #region Data Source View Operations

        /// <summary>
        /// Deletes an item from the underlying collection.
        /// </summary>
        /// <param name="keys">A dictionary containing the names and values for primary key fields of the given object.</param>
        /// <param name="oldValues">A dictionary containing property names and the original values of the specified object.</param>
        /// <param name="callback">Method that should be called after the operation is completed.</param>
        public override void Delete(System.Collections.IDictionary keys, System.Collections.IDictionary oldValues, System.Web.UI.DataSourceViewOperationCallback callback)
        {
            base.Delete(keys, oldValues, callback); 
            
            if (Source == null)
            {
                return;
            }

            int deleted = 0;

            // When the binding list disallows removal, the operation reports failure through the
            // callback instead of throwing from RemoveAt.
            if (!Source.AllowRemove)
            {
                Exception ex = new Exception(SR.GetString("DA_EX_DataSourceDeletesNotSupported"));
                if (!callback(0, ex))
                {
                    throw ex;
                }
                return;
            }

            try
            {
                // Only integer key values are treated, as row indexes. Each removal shifts later
                // indexes down, so several keys must be given in descending order to delete the
                // intended rows.
                foreach (DictionaryEntry entry in keys)
                {
                    if (entry.Value is int)
                    {
                        Source.RemoveAt((int)entry.Value);
                        ++deleted;
                    }
                }
            }
            catch (Exception ex)
            {
                if (!callback(0, ex))
                {
                    throw ex;
                }
                return;
            }

            // The number of index keys actually removed is reported; it is 0 when no key is an
            // int.
            callback(deleted, null);
        }
        #endregion

        /// <summary>
        /// Creates the data records.
        /// </summary>
        /// <param name="arguments">The arguments.</param>
        protected override void CreateRecords(System.Web.UI.DataSourceSelectArguments arguments)
        {
            if (CustomBinding)
            {
                if(Records == null || Records == null)
                    SetRecords(new DataRecordCollection(this));
                return;
            }
            string sortExp = arguments.SortExpression;
            // A native sort is used only for a single-field expression on a sortable list.
            // Multi-field sorts, or a required sortable collection, fall back to the base
            // SortableRecordsCollection.
            if (!Source.SupportsSorting || sortExp.IndexOf(',') != -1 || RequireSortableCollection)
            {
                base.CreateRecords(arguments);
                return;
            }

            if (sortExp.Length > 0)
            {
                ListSortDirection dir = ListSortDirection.Ascending;
                // An expression such as "Name DESC" gives the sort field "Name" descending, by
                // removing the five characters " desc".
                if (sortExp.ToLower().EndsWith(" desc"))
                    dir = ListSortDirection.Descending;
                string sortField = sortExp;
                if (dir == ListSortDirection.Descending)
                    sortField = sortField.Remove(sortField.Length - 5, 5);
                IEnumerator it = Source.GetEnumerator();
                it.Reset();
                // Property descriptors are taken from the first item. An empty list, or an unknown
                // field, leaves the list unsorted.
                if (it.MoveNext())
                {
                    PropertyDescriptorCollection props = TypeDescriptor.GetProperties(it.Current);
                    PropertyDescriptor sortDesc = props[sortField];
                    if (sortDesc != null)
                        Source.ApplySort(sortDesc, dir);
                }
            }

            if (FilterRecord != null || this.EnableDataSummarization || this.RequireFilterableCollection)
            {
                // Existing collections of the right type are reused rather than replaced.
                if (Records == null || !(Records is FilterableRecordsCollection))
                    SetRecords(new FilterableRecordsCollection(this));
            }
            if (Records == null || !(Records is PageableRecordsCollection))
                SetRecords(new PageableRecordsCollection(this));
        }
        #endregion
    }
}
