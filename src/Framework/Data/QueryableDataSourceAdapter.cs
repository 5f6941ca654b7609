using System;
using System.Linq;
using System.Web.UI;
using System.Linq.Expressions;
using System.Security.Permissions;
using System.Web.UI.WebControls;
using Infragistics.Shared;
using DynamicQueryable = System.Linq.Dynamic.Core.DynamicQueryableExtensions;

namespace Infragistics.Web.UI.Framework.Data
{
    /// <summary>
    /// Defines an object that enables Infragistics controls, to perform data operations on Linq queryable  The supported operations are Select, Create, Delete, and Update.
    /// </summary>
    public class QueryableDataSourceAdapter : EnumerableDataSourceAdapter
    {
        /// <summary>
        /// Initializes a new instance of QueryableDataSourceAdapter class.
        /// </summary>
        public QueryableDataSourceAdapter()
        {
        }


        /// <summary>
        /// Initializes a new instance of the QueryableDataSourceAdapter with a specified DataSourceObjectView wrapper and other parameters.
        /// </summary>
        public QueryableDataSourceAdapter(DataSourceObjectView owner, object source, bool enableDataSum) : base(owner, source, enableDataSum)
        {
        }

        /// <summary>
        /// Gets the <see cref="System.Linq.IQueryable"/> object that this adapter uses to perform the Select, Create, Delete, and Update operations.
        /// </summary>
        public IQueryable Source
        {
            get
            {
                return base.Source as IQueryable;
            }
        }

        ///<summary>
        /// Initializes the necessary <see cref="Infragistics.Web.UI.Framework.Data.DataRecordCollection"/> for the current request and its parameters.
        /// </summary>
        protected override void InitRecords(DataSourceSelectArguments arguments)
        {
            if (this.Source == null)
                return;

            IQueryable q = this.Source;
            string sortExpression = arguments.SortExpression;
            if (!String.IsNullOrEmpty(sortExpression))
                q = DynamicQueryable.OrderBy(q, sortExpression);

            // Paging is applied only when a positive page size is given and the record collection
            // does not page the rows itself; otherwise every row is returned.
            CreateRecords(arguments);
            if (arguments.MaximumRows > 0 && arguments.StartRowIndex >= 0 && !(this.Records is FilterableRecordsCollection))
            {
                // Sorting is applied before Skip and Take, so a page is cut from the sorted order.
                q = DynamicQueryable.Skip(q, arguments.StartRowIndex);
                q = DynamicQueryable.Take(q, arguments.MaximumRows); 
            }

            // The page is built from the query; the record collection is created before it.
            this.Records.SelectArguments = arguments;
            this.Records.SetOriginalEnumerator(q.GetEnumerator());
        }

        /// <summary>
        /// Creates the necessary <see cref="Infragistics.Web.UI.Framework.Data.DataRecordCollection"/> for the current request and its parameters.
        /// </summary>
        protected override void CreateRecords(System.Web.UI.DataSourceSelectArguments arguments)
        {
            // Sorting is checked before filtering, so a source that needs both gets the sortable
            // collection.
            if (!this.CustomBinding && this.RequireSortableCollection)
            {
                if (this.Records != null && this.Records is SortableRecordsCollection)
                {
                    if (((SortableRecordsCollection)this.Records).SortExpression != arguments.SortExpression) 
                        ((SortableRecordsCollection)this.Records).SortExpression = arguments.SortExpression;
                    return;
                }
                SetRecords(new SortableRecordsCollection(this, arguments.SortExpression));
                return;
            }
            if (!this.CustomBinding && (this.RowFilter.Length > 0 || this.EnableDataSummarization || this.RequireFilterableCollection))
            {
                if (this.Records != null && this.Records is FilterableRecordsCollection) 
                    return; 
                SetRecords(new FilterableRecordsCollection(this));
                return;
            }
            if (this.Records != null && this.Records != null) 
                return;

            SetRecords(new DataRecordCollection(this));
        }

        /// <summary>
        /// Gets the total record count for the current <see cref="Infragistics.Web.UI.Framework.Data.DataSourceObjectView"/>.
        /// </summary>
        public override int GetRecordCount()
        {
            // The count is queried once and cached; -1 means it has not been counted yet.
            if (this._recordCount == -1)
                this._recordCount = DynamicQueryable.Count(this.Source);
            return this._recordCount;
        }
    }
}
