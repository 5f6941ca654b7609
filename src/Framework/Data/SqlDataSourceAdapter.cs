using System.Data;
using System.Web.UI;
using Infragistics;
using System.Web.UI.WebControls;

using System.Linq;

namespace Infragistics.Web.UI.Framework.Data
{
    /// <summary>
    /// Represents an adapter for client binding to the SqlDataSource object.
    /// </summary>
    public class SqlDataSourceAdapter : DataSourceControlAdapter
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of <see cref="SqlDataSourceAdapter"/> class using default constructor.
        /// </summary>
        public SqlDataSourceAdapter()
        { 
        }

        /// <summary>
        /// Initializes a new instance of <see cref="SqlDataSourceAdapter"/> class.
        /// </summary>
        /// <param name="owner">An object that exposes the current <see cref="SqlDataSourceAdapter"/> instance.</param>
        /// <param name="source">The wrapped collection.</param>
        /// <param name="enableDataSum">A value that indicates whether data summarization is enabled.</param>
        public SqlDataSourceAdapter(DataSourceObjectView owner, object source, bool enableDataSum)
            : base(owner, source, enableDataSum)
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the wrapped data source.
        /// </summary>
        public new SqlDataSource Source
        {
            get { return base.Source as SqlDataSource; }
        }

        /// <summary>
        /// Gets or sets the SQL expression that is used to filter the data selected.
        /// </summary>
        public override string RowFilter
        {
            get
            {
                string rowFilter = base.RowFilter;

                // The SqlDataSource's own filter is combined with the adapter's filter. For
                // example, source "Age > 5" and adapter "Name = 'x'" give "(Age > 5) and (Name =
                // 'x')".
                if (this.Source != null && !string.IsNullOrEmpty(this.Source.FilterExpression))
                {
                    string sqlFilter = this.Source.FilterExpression;
                    // When filter parameters are present, a select is run to obtain the DataView's
                    // RowFilter with the parameters substituted. This costs a full query on every
                    // read of this property.
                    if (this.Source.FilterParameters.Count > 0)
                    {
                        DataView view = (DataView)this.Source.Select(new DataSourceSelectArguments());
                        if (view != null)
                        {
                            sqlFilter = view.RowFilter;
                        }
                    }

                    if (!string.IsNullOrEmpty(sqlFilter))
                    {
                        rowFilter =  "(" + sqlFilter + ")" 
                                        + (string.IsNullOrEmpty(rowFilter) ? "" : " and (" + rowFilter + ")");
                    }
                }
                return rowFilter;
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Initializes the <see cref="SortableRecordsCollection"/>.
        /// </summary>
        /// <param name="arguments">A <see cref="DataSourceSelectArguments"/> object that will be used for sorting.</param>
        protected override void CreateRecords(DataSourceSelectArguments arguments)
        {
            if (CustomBinding)
            {
                // Under custom binding, an existing records collection is always kept.
                if (Records != null && Records != null)
                    return;
                SetRecords(new DataRecordCollection(this));
                return;
            }
            // A new sortable collection is created each time so the current sort expression
            // applies.
            if (this.RequireSortableCollection)
            {
                SetRecords(new SortableRecordsCollection(this, arguments.SortExpression));
                return;
            }

            if (this.RowFilter.Length > 0 || this.EnableDataSummarization || this.RequireFilterableCollection)
            {
                // Case-sensitive filtering is done in memory, because DataView filtering is
                // controlled by the table's case-sensitivity setting rather than by this adapter.
                if (this.OwnerView.OwnerDataSource.CaseSensitive || this.RequireFilterableCollection)
                {
                    if (Records != null && Records is FilterableRecordsCollection)
                        return;
                    SetRecords(new FilterableRecordsCollection(this));
                    return;
                }
                // After the base builds its collection, execution falls through. The base result
                // is replaced by a pageable collection unless one is already present.
                base.CreateRecords(arguments);
            }
            
            if (Records != null && Records is PageableRecordsCollection)
                return;
            SetRecords(new PageableRecordsCollection(this));
        }

        /// <summary>
        /// Allows to set to customize the select arguments for the specified data source view.
        /// </summary>
        /// <param name="arguments">The arguments to be adjusted.</param>
        /// <param name="dsView">The data source view for which the arguments are set.</param>
        protected override void AdjustSelectArguments(DataSourceSelectArguments arguments, DataSourceView dsView)
        {
            if (!dsView.CanRetrieveTotalRowCount)
            {
                arguments.RetrieveTotalRowCount = false;
            }
            if (!dsView.CanPage)
            {
                // Paging arguments are cleared when the view cannot page, so the entire result set
                // is returned and paged locally.
                arguments.MaximumRows = 0;
                arguments.StartRowIndex = 0;
            }
        }
        /// <summary>
        /// Gets the count of data records.
        /// </summary>
        /// <returns>Number of rows.</returns>
        public override int GetRecordCount()
        {
            if (this.OwnerView.OwnerDataSource.CaseSensitive || 
                this.EnableDataSummarization ||
                this.RequireSortableCollection ||
                this.RequireFilterableCollection)
            {
                // In these modes the records do the filtering in memory, so their count overrides
                // the cached total before the base returns it.
                if (this.FilterRecord != null)
                {
                    this._recordCount = this.Records.Count;
                }
            }
            return base.GetRecordCount();
        }

        #region Data Source Operations
        /// <summary>
        /// Updates the data passed from the client to the control.
        /// </summary>
        public override ParameterCollection UpdateParameters
        {
            get
            {
                return Source.UpdateParameters;
            }
        }
        /// <summary>
        /// Gets the data source delete parameters.
        /// </summary>
        public override ParameterCollection DeleteParameters
        {
            get
            {
                return this.Source.DeleteParameters;
            }
        }

        /// <summary>
        /// Gets the data source insert parameters.
        /// </summary>
        public override ParameterCollection InsertParameters
        {
            get
            {
                return this.Source.InsertParameters;
            }
        }
        
        /// <summary>
        /// Gets the old values parameters format string.
        /// </summary>
        public override string OldValuesParameterFormatString
        {
            get
            {
                return this.Source.OldValuesParameterFormatString;
            }
        }

        #endregion
        #endregion
    }
}
