using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Base class of the filter rule nodes of a column filter; each node gives its rule as a
	/// filter expression for the kind of data source the grid is bound to.
	/// </summary>
	public abstract class FilteringNode : ObjectBase
	{
		/// <summary>
		/// Returns the SQL filter rule string for this node
		/// </summary>
		/// <param name="columnKey">The database column to apply this rule</param>
		/// <param name="isExcelStyleFiltering">Flag to determine if Excel style</param>
		public abstract string GetFilterRuleString(string columnKey, bool isExcelStyleFiltering);

		/// <summary>
		/// Returns the SQL filter rule string for this node
		/// </summary>
		/// <param name="columnKey">The database column to apply this rule</param>
		public abstract string GetFilterRuleString(string columnKey);

		/// <summary>
		/// Returns the LINQ filter rule string for this node
		/// </summary>
		/// <param name="columnKey">The database column to apply this rule</param>
		public abstract string GetFilterRuleStringLQ(string columnKey);

		/// <summary>
		/// Returns the LINQ to DataSet filter rule string for this node
		/// </summary>
		/// <param name="columnKey">The database column to apply this rule</param>
		/// <param name="caseSensitive">bool value indicating case-sensitive comparison</param>
		public abstract string GetFilterRuleStringLQ(string columnKey, bool caseSensitive);

		/// <summary>
		/// Returns the Entity SQL filter rule string for this node
		/// </summary>
		/// <param name="columnKey">The database column to apply this rule</param>
		public abstract string GetFilterRuleStringEntity(string columnKey);

		/// <summary>
		/// Encloses a column name in brackets.
		/// </summary>
		protected string SQLEncodeColumnName(string column)
		{
			column = column.Replace("]", "\\]");
			return "[" + column + "]";
		}

		/// <summary>
		/// Encloses a column name in brackets for Entity SQL.
		/// </summary>
		protected string EntityEncodeColumnName(string column)
		{
			column = column.Replace("]", "\\]");
			return "it.[" + column + "]";
		}
	}
}
