using System;
using System.Security.Permissions;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.DynamicData;


namespace Infragistics.Web.UI.Framework.Data
{
    /// <summary>
    /// Provides methods to work with the <see cref="Infragistics.Web.UI.Framework.Data.DataSource"/>.
    /// </summary>
    public class LinqDataSourceAdapter : BaseQueryableDataSourceAdapter
    {
        /// <summary>
        /// Initializes a new instance of the LinqDataSourceAdapter class.
        /// </summary>
        public LinqDataSourceAdapter()
        {
        }


        /// <summary>
        /// Initializes a new instance of the LinqDataSourceAdapter class with specified owner view and object.
        /// </summary>
        public LinqDataSourceAdapter(DataSourceObjectView owner, object source, bool enableDataSum) : base(owner, source, enableDataSum)
        {
        }

        /// <summary>
        /// Gets the <see cref="System.Web.UI.WebControls.LinqDataSource"/> object that contains the that the owner Linq <see cref="Infragistics.Web.UI.Framework.Data.DataSourceObjectView"/> data view uses to retrieve data.
        /// </summary>
        public LinqDataSource Source
        {
            get
            {
                return base.Source as LinqDataSource;
            }
        }

        /// <summary>
        /// Gets a collection of parameters that will be passed to LinqDataSource control's update method.
        /// </summary>
        public override ParameterCollection UpdateParameters
        {
            get
            {
                return ((LinqDataSource)this.Source).UpdateParameters; ;
            }
        }

        /// <summary>
        /// Gets a collection of parameters that will be passed to the Delete method of the LinqDataSource control.
        /// </summary>
        public override ParameterCollection DeleteParameters
        {
            get
            {
                return ((LinqDataSource)this.Source).DeleteParameters; ;
            }
        }

        /// <summary>
        /// Gets a collection of parameters that will be passed to the Insert method of the LinqDataSource control.
        /// </summary>
        public override ParameterCollection InsertParameters
        {
            get
            {
                return ((LinqDataSource)this.Source).InsertParameters; ;
            }
        }

        /// <summary>
        /// Adjust the row filter for current request.
        /// </summary>
        protected override void AdjustSelectArguments(DataSourceSelectArguments arguments, DataSourceView dataSourceView)
        {
            base.AdjustSelectArguments(arguments, dataSourceView);
            IDynamicDataSource dataSource = this.Source;
            // The original Where is saved on every request, so CleanupSelectArguments can restore
            // it.
            _oldWhere = this.Source.Where;
            if (!String.IsNullOrEmpty(this.RowFilter))
            {
                // Case-sensitive or client filtering is done in memory, so paging is removed to
                // fetch every row.
                if (this.OwnerView.OwnerDataSource.CaseSensitive || this.RequireFilterableCollection)
                {
                    arguments.MaximumRows = 0;
                    arguments.StartRowIndex = 0;
                }
                else
                {
                    // An existing Where is kept and ANDed with the filter, for example "(A > 1) &&
                    // (B == 2)".
                    if (!string.IsNullOrEmpty(dataSource.Where))
                        dataSource.Where = "(" + dataSource.Where + ") && (" + this.RowFilter + ")";
                    else
                        dataSource.Where = this.RowFilter;
                }
            }
        }

        /// <summary>
        /// Cleanup the row filter for current request.
        /// </summary>
        protected override void CleanupSelectArguments(DataSourceSelectArguments arguments, DataSourceView dataSourceView)
        {
            base.CleanupSelectArguments(arguments, dataSourceView);
            IDynamicDataSource dataSource = this.Source;
            // Restores the Where saved in AdjustSelectArguments, so the filter does not pile up
            // across requests.
            dataSource.Where = _oldWhere;
        }

        private string _oldWhere;
    }
}
