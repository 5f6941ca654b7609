using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Security.Permissions;
using Infragistics.Shared;

namespace Infragistics.Web.UI.Framework.Data
{
    /// <summary>
    /// Provides methods to work with the <see cref="Infragistics.Web.UI.Framework.Data.DataSource"/>.
    /// </summary>
    public class ObjectDataSourceAdapter : DataSourceControlAdapter
    {
        /// <summary>
        /// Initializes a new instance of the ObjectDataSourceAdapter class.
        /// </summary>
        public ObjectDataSourceAdapter()
        {
        }


        /// <summary>
        /// Initializes a new instance of the ObjectDataSourceAdapter class with specified owner view and System.Web.UI.WebControls.ObjectDataSource.
        /// </summary>
        public ObjectDataSourceAdapter(DataSourceObjectView owner, object source, bool enableDataSum) : base(owner, source, enableDataSum)
        {
        }

        /// <summary>
        /// Gets value that contains the object that the owner <see cref="Infragistics.Web.UI.Framework.Data.DataSourceObjectView"/> data view uses to retrieve data.
        /// </summary>
        public ObjectDataSource Source
        {
            get
            {
                return base.Source as ObjectDataSource;
            }
        }

        /// <summary>
        /// Gets a collection of parameters that will be passed to the <see cref="System.Web.UI.WebControls.ObjectDataSource"/> control's update method.
        /// </summary>
        public override ParameterCollection UpdateParameters
        {
            get
            {
                return this.Source.UpdateParameters;
            }
        }

        /// <summary>
        /// Gets a collection of parameters that will be passed to the Delete(Object) method of the object that the owner <see cref="Infragistics.Web.UI.Framework.Data.DataSourceObjectView"/> uses to retrieve data.
        /// </summary>
        public override ParameterCollection DeleteParameters
        {
            get
            {
                return this.Source.DeleteParameters;
            }
        }

        /// <summary>
        /// Gets a collection of parameters that will be passed to the Insert(Object) method of the object that the owner <see cref="Infragistics.Web.UI.Framework.Data.DataSourceObjectView"/> uses to retrieve data.
        /// </summary>
        public override ParameterCollection InsertParameters
        {
            get
            {
                return this.Source.InsertParameters;
            }
        }

        /// <summary>
        /// When overridden in a derived class, gets a string that the data access methods can use as custom formatting to get the values of  fields before data source items are updated or deleted.
        /// </summary>
        public override string OldValuesParameterFormatString
        {
            get
            {
                return this.Source.OldValuesParameterFormatString;
            }
        }

        /// <summary>
        /// Modifies the concrete ObjectDataSource method arguments to use a either paging or sorting defined by Prgressive Rendering.
        /// </summary>
        protected override void AdjustSelectArguments(System.Web.UI.DataSourceSelectArguments arguments, System.Web.UI.DataSourceView dataSourceView)
        {
            // A view that cannot count rows must not be asked to, so the request is turned off
            // instead of left to fail.
            if (!dataSourceView.CanRetrieveTotalRowCount)
            {
                arguments.RetrieveTotalRowCount = false;
            }
            // A view that cannot page gets zero for both values, so it returns every row and
            // paging is left to the record collection. The total is then counted from those rows,
            // as a view without a count method can't give it (Mono's view tries and fails).
            if (!dataSourceView.CanPage)
            {
                arguments.MaximumRows = 0;
                arguments.StartRowIndex = 0;
                arguments.RetrieveTotalRowCount = false;
            }
        }

        /// <summary>
        /// Initializes the necessary <see cref="Infragistics.Web.UI.Framework.Data.DataRecordCollection"/> for the current request and its parameters.
        /// </summary>
        protected override void InitRecords(System.Web.UI.DataSourceSelectArguments arguments)
        {
            base.InitRecords(arguments);
            // The exact type is compared, so subclasses of FilterableRecordsCollection do not set
            // the record count here.
            if (this.Records != null && this.Records.GetType() == typeof(FilterableRecordsCollection))
            {
                // With the filterable collection all rows are read in memory, so the count comes
                // from the collection rather than from the source.
                this.InitRecordCount(this.Records.Count);
            }
        }

        /// <summary>
        /// Creates the necessary <see cref="Infragistics.Web.UI.Framework.Data.DataRecordCollection"/> for the current request and its parameters.
        /// </summary>
        protected override void CreateRecords(System.Web.UI.DataSourceSelectArguments arguments)
        {
            // The plain collection is used when the source pages by itself and nothing needs every
            // row, such as summaries or client filtering.
            if (this.CustomBinding || (this.DataSourceView.CanPage && !this.EnableDataSummarization && !this.RequireFilterableCollection))
            {
                // An existing plain collection is kept as it is, so later requests reuse it.
                if (this.Records != null && this.Records.GetType() == typeof(DataRecordCollection)) 
                    return;
                SetRecords(new DataRecordCollection(this));
                return;
            }

            // Sorting is checked before filtering, so a source that needs both gets the sortable
            // collection.
            if (this.RequireSortableCollection)
            {
                if (this.Records != null && this.Records is SortableRecordsCollection)
                {
                    // Only the sort expression is updated, so the collection and its state are
                    // kept across requests.
                    if (((SortableRecordsCollection)this.Records).SortExpression != arguments.SortExpression) 
                        ((SortableRecordsCollection)this.Records).SortExpression = arguments.SortExpression;
                    return;
                }
                SetRecords(new SortableRecordsCollection(this, arguments.SortExpression));
                return;
            }
            // A row filter, summaries or client filtering all need every row, so the filterable
            // collection is used.
            if (this.RowFilter.Length > 0 || this.EnableDataSummarization || this.RequireFilterableCollection)
            {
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
        /// Initializes the <see cref="Infragistics.Web.UI.Framework.Data.DataFieldCollection"/> for the current database columns object.
        /// </summary>
        protected internal override void InitSchema(System.Web.UI.DataSourceSelectArguments arguments)
        {
            // Summaries and filtering need the full row set, so paging is removed while the schema
            // is read.
            if (this.DataSourceView.CanPage)
            {
                if (this.EnableDataSummarization || this.RequireFilterableCollection)
                {
                    // The caller's arguments are saved first, so the paging values can be put back
                    // afterwards.
                    CopySelectArguments(this.originalArgs, arguments);
                    arguments.StartRowIndex = 0;
                    // A value of -1 asks for no row limit.
                    arguments.MaximumRows = -1; 
                }
            }
            base.InitSchema(arguments);
            // The paging values are restored whenever they were widened above.
            if (this.DataSourceView.CanPage && (this.EnableDataSummarization || this.RequireFilterableCollection))
            {
                CopySelectArguments(arguments, originalArgs);
            }
        }
        /// <summary>
        /// Holds the caller's select arguments while InitSchema widens them.
        /// </summary>
        private DataSourceSelectArguments originalArgs = new DataSourceSelectArguments();
    }
}
