using System.Web.UI;

namespace Infragistics.Web.UI.Framework.Data
{
    /// <summary>
    /// Defines an abstract object for queryable data source adapters. 
    /// </summary>
    public abstract class BaseQueryableDataSourceAdapter : DataSourceControlAdapter, IQueryableDataSourceAdapter
    {
        /// <summary>
        /// Initializes a new instance of BaseQueryableDataSourceAdapter class. 
        /// </summary>
        public BaseQueryableDataSourceAdapter()
        {
        }

        /// <summary>
        /// Initializes a new instance of the BaseQueryableDataSourceAdapter class with a specified <see cref="Infragistics.Web.UI.Framework.Data.DataSourceObjectView"/> wrapper and other parameters.
        /// </summary>
        public BaseQueryableDataSourceAdapter(DataSourceObjectView owner, object source, bool enableDataSum)
            : base(owner, source, enableDataSum)
        {
        }

        /// <summary>
        /// Gets the total record count for the current <see cref="Infragistics.Web.UI.Framework.Data.DataSourceObjectView"/>.
        /// </summary>
        public override int GetRecordCount()
        {
            // When records were filtered in memory, their count replaces the count from the
            // source.
            if (this.OwnerView.OwnerDataSource.CaseSensitive || this.RequireFilterableCollection)
                if (this.FilterRecord != null)
                    this._recordCount = this.Records.Count;
            return base.GetRecordCount();
        }

        /// <summary>
        /// Creates filter record, if the RowFilter property is set and case is sensitive.
        /// </summary>
        protected override FilterRecord CreateFilterRecord()
        {
            // Case-sensitive or client filtering is done in memory, so a filter record is created
            // only then.
            if (this.OwnerView.OwnerDataSource.CaseSensitive || this.RequireFilterableCollection)
                return base.CreateFilterRecord();
            else return null;
        }

        /// <summary>
        /// Creates the necessary <see cref="Infragistics.Web.UI.Framework.Data.DataRecordCollection"/> for the current request and its parameters.
        /// </summary>
        protected override void CreateRecords(DataSourceSelectArguments arguments)
        {
            // A case-insensitive filter without summaries is applied by the source, so the plain
            // collection is enough.
            if (this.CustomBinding || ((this.RowFilter.Length > 0 && this.OwnerView.OwnerDataSource.CaseSensitive == false) && this.EnableDataSummarization == false))
            {
                if (this.Records != null && this.Records != null)
                    return;
                SetRecords(new DataRecordCollection(this));
            }
            else
                base.CreateRecords(arguments);
        }
    }
}
