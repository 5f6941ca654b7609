using System;
using System.Web.UI.WebControls;
using System.Web.UI;


namespace Infragistics.Web.UI.Framework.Data
{
	#region QueryableDataSourceControlAdapter

	/// <summary>
	///   Implements the <see cref="IDataSourceAdapter"></see> interface over a 
	///   <see cref="IQueryableDataSource"></see> control.
	/// </summary>
	public class QueryableDataSourceControlAdapter : BaseQueryableDataSourceAdapter
	{
		#region Private Members

		/// <summary>
		/// Holds the view's Where from the last AdjustSelectArguments call until
		/// CleanupSelectArguments restores it.
		/// </summary>
		private string _oldWhere;

		#endregion //Private Members

		#region Constructor

		/// <summary>
		///   Creates a new instance.
		/// </summary>
		public QueryableDataSourceControlAdapter()
		{
		}

		/// <summary>
		///   Creates a new instance.
		/// </summary>
		/// <remarks>
		///   Usually, this constructor is invoked by the owning view.
		/// </remarks>
		/// <param name="owner">
		///   The view that owns this adapter.
		/// </param>
		/// <param name="source">
		///   The source control that will be used as the data source.
		/// </param>
		/// <param name="enableDataSum">
		///   Whether to enable computing sums over all data rows.
		/// </param>
		public QueryableDataSourceControlAdapter(DataSourceObjectView owner, object source, bool enableDataSum) : base(owner, source, enableDataSum)
		{
		}
		#endregion //Constructor

		#region Base class overrides

		#region DataSourceView

		/// <summary>
		///   Returns the underlying <see cref="QueryableDataSourceView"></see>.
		/// </summary>
		protected QueryableDataSourceView DataSourceView
		{
			get { return base.DataSourceView as QueryableDataSourceView; }
		}

		#endregion //DataSourceView

		#region Source

		/// <summary>
		///   Gets the control being adapted.
		/// </summary>
		public IQueryableDataSource Source
		{
			get { return base.Source as IQueryableDataSource; }
		}

		#endregion //Source

		#region UpdateParameters, DeleteParameters, InsertParameters

		/// <summary>
		///   Returns a reference to the <see cref="ParameterCollection"></see> of 
		///   the nested <see cref="QueryableDataSourceView"></see>.
		/// </summary>
		public override ParameterCollection UpdateParameters
		{
			get { return DataSourceView.UpdateParameters; }
		}

		/// <summary>
		///   Returns a reference to the <see cref="ParameterCollection"></see> of 
		///   the nested <see cref="QueryableDataSourceView"></see>.
		/// </summary>
		public override ParameterCollection DeleteParameters
		{
			get { return DataSourceView.DeleteParameters; }
		}

		/// <summary>
		///   Returns a reference to the <see cref="ParameterCollection"></see> of 
		///   the nested <see cref="QueryableDataSourceView"></see>.
		/// </summary>
		public override ParameterCollection InsertParameters
		{
			get { return DataSourceView.InsertParameters; }
		}

		#endregion //UpdateParameters, DeleteParameters, InsertParameters

		#region AdjustSelectArguments, CleanupSelectArguments

		/// <summary>
		///   This method allows an adapter to set additional parameters on the view.  
		/// </summary>
		/// <param name="arguments">
		///   The adapter arguments being used in the select.
		/// </param>
		/// <param name="dataSourceView">
		///   The dataSource view being used in the select.
		/// </param>
		protected override void AdjustSelectArguments(DataSourceSelectArguments arguments, DataSourceView dataSourceView)
		{
			base.AdjustSelectArguments(arguments, dataSourceView);

			QueryableDataSourceView queryableDataSourceView = (QueryableDataSourceView)dataSourceView;

			// Modify the DataFilter and save the original value.
			_oldWhere = queryableDataSourceView.Where;
			if (!String.IsNullOrEmpty(this.RowFilter))
			{
				// If case sensitive is turned on then let the grid do all the filtering
				// otherwise we pass along the filter expression to the source
				if (this.OwnerView.OwnerDataSource.CaseSensitive)
				{
					// A case-sensitive owner keeps the source's Where untouched and asks for every
					// row, so the grid applies the row filter itself; MaximumRows of zero means no
					// paging limit.
					arguments.MaximumRows = 0;
					arguments.StartRowIndex = 0;
					return;
				}

				// An existing Where is kept and ANDed with the row filter, each side parenthesised
				// so operator precedence inside either expression cannot leak across. For example
				// "Age > 5" and "Name == \"A\"" become "(Age > 5) && (Name == \"A\")".
				if (!String.IsNullOrEmpty(queryableDataSourceView.Where))
					queryableDataSourceView.Where = "(" + queryableDataSourceView.Where + ") && (" + this.RowFilter + ")";
				else
					queryableDataSourceView.Where = this.RowFilter;
			}
		}

		/// <summary>
		///   Performs cleanup on the <see cref="DataSourceSelectArguments"></see> 
		///   and underlying data source view after the select has completed.
		/// </summary>
		/// <param name="arguments">
		///   The data source arguments that were used in the select.
		/// </param>
		/// <param name="dataSourceView">
		/// The dataSource view that was used in the select.
		/// </param>
		protected override void CleanupSelectArguments(DataSourceSelectArguments arguments, DataSourceView dataSourceView)
		{
			base.CleanupSelectArguments(arguments, dataSourceView);

			QueryableDataSourceView queryableDataSourceView = (QueryableDataSourceView)dataSourceView;

			// Restores the Where captured in AdjustSelectArguments, so repeated selects never
			// stack the row filter onto an already filtered expression. This relies on the two
			// calls being paired on the same view.
			queryableDataSourceView.Where = _oldWhere;
		}
		#endregion //AdjustSelectArguments, CleanupSelectArguments
		#endregion //Base class overrides
	}

	#endregion //QueryableDataSourceControlAdapter
}
