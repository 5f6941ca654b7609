using System;
using System.Reflection;
using System.Web.DynamicData;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.Shared;




namespace Infragistics.Web.UI.Framework.Data
{
    /// <summary>
    /// Provides methods to work with the <see cref="Infragistics.Web.UI.Framework.Data.DataSource"/>.
    /// </summary>
    public class DynamicDataSourceAdapter : DataSourceControlAdapter
    {
        /// <summary>
        /// Initializes a new instance of the DynamicDataSourceAdapter class.
        /// </summary>
        public DynamicDataSourceAdapter()
        {
        }


        /// <summary>
        /// Initializes a new instance of the DynamicDataSourceAdapter class with specified owner view and object.
        /// </summary>
        public DynamicDataSourceAdapter(DataSourceObjectView owner, object source, bool enableDataSum) : base(owner, source, enableDataSum)
        {
        }

        /// <summary>
        /// Gets the object that contains the that the owner 2D <see cref="Infragistics.Web.UI.Framework.Data.DataSourceObjectView"/> data view uses to retrieve data.
        /// </summary>
        public IDynamicDataSource Source
        {
            get
            {
                return base.Source as IDynamicDataSource;
            }
        }

        /// <summary>
        /// Gets a collection of parameters that will be passed to dynamic data source control's update method.
        /// </summary>
        public override ParameterCollection UpdateParameters
        {
            get
            {
                // Parameters are read by reflection, so sources without this property give null.
                PropertyInfo parametersProperty = this.Source.GetType().GetProperty("UpdateParameters");
                if (parametersProperty != null)
                    return parametersProperty.GetValue(this.Source, null) as ParameterCollection;
                else
                    return null;
            }
        }

        /// <summary>
        /// Gets a collection of parameters that will be passed to the Delete method of the dynamic data source control.
        /// </summary>
        public override ParameterCollection DeleteParameters
        {
            get
            {
                PropertyInfo parametersProperty = this.Source.GetType().GetProperty("DeleteParameters");
                if (parametersProperty != null)
                    return parametersProperty.GetValue(this.Source, null) as ParameterCollection;
                else
                    return null;
            }
        }

        /// <summary>
        /// Gets a collection of parameters that will be passed to the Insert method of the dynamic data source control.
        /// </summary>
        public override ParameterCollection InsertParameters
        {
            get
            {
                PropertyInfo parametersProperty = this.Source.GetType().GetProperty("InsertParameters");
                if (parametersProperty != null)
                    return parametersProperty.GetValue(this.Source, null) as ParameterCollection;
                else
                    return null;
            }
        }

        /// <summary>
        /// Adjust the row filter for current request.
        /// </summary>
        protected override void AdjustSelectArguments(DataSourceSelectArguments arguments, DataSourceView dataSourceView)
        {
            base.AdjustSelectArguments(arguments, dataSourceView);
            // With client filtering, an EntityDataSource source is asked for every row.
            if (this.Source != null && this.Source.GetType().Name == "EntityDataSource" && this.RequireFilterableCollection)
            {
                arguments.StartRowIndex = 0;
                arguments.MaximumRows = -1;
            }
            IDynamicDataSource dataSource = this.Source;
            // The original Where is saved on every request, so CleanupSelectArguments can restore
            // it.
            _oldWhere = this.Source.Where;
            if (!String.IsNullOrEmpty(this.RowFilter))
            {
                // Case-sensitive filtering is done in memory, so paging is removed to fetch every
                // row.
                if (this.OwnerView.OwnerDataSource.CaseSensitive)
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

        /// <summary>
        /// Gets the total record count for the current <see cref="Infragistics.Web.UI.Framework.Data.DataSourceObjectView"/>.
        /// </summary>
        public override int GetRecordCount()
        {
            // With a filter applied in memory, the count comes from the filtered records.
            if (this.OwnerView.OwnerDataSource.CaseSensitive && this.FilterRecord != null)
                this._recordCount = this.Records.Count;
            return base.GetRecordCount();
        }

        /// <summary>
        /// Creates filter record, if the RowFilter property is set and case is sensitive.
        /// </summary>
        protected override FilterRecord CreateFilterRecord()
        {
            // An EntityDataSource source always gets a filter record, even when case sensitivity
            // is off.
            if (this.OwnerView.OwnerDataSource.CaseSensitive || (this.OwnerView.OwnerDataSource.DataSource != null && this.OwnerView.OwnerDataSource.DataSource.GetType().Name == "EntityDataSource"))
                return base.CreateFilterRecord();
            else
                return null;
        }

        /// <summary>
        /// Creates the necessary <see cref="Infragistics.Web.UI.Framework.Data.DataRecordCollection"/> for the current request and its parameters.
        /// </summary>
        protected override void CreateRecords(DataSourceSelectArguments arguments)
        {
            // A case-insensitive filter without summaries is pushed into Where, so the plain
            // collection is enough.
            if (CustomBinding || ((RowFilter.Length > 0 && this.OwnerView.OwnerDataSource.CaseSensitive == false) && this.EnableDataSummarization == false))
            {
                if (this.Records != null && this.Records != null)
                    return;
                SetRecords(new DataRecordCollection(this));
            }
            else
                base.CreateRecords(arguments);
        }

        private string _oldWhere;
    }
}
