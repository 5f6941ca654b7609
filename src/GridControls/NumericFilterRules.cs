namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Defines the NumericFilterRules
	/// </summary>
	public enum NumericFilterRules
	{
		/// <summary>
		/// Nothing is selected for a rule in this column - all rows will be shown
		/// </summary>
		All = 0,
		/// <summary>
		/// Only rows whose cell in this column exactly match the provided search expression will be shown.
		/// </summary>
		Equals = 1,
		/// <summary>
		/// Only rows whose cell in this column do not exactly match the provided search expression will be shown.
		/// </summary>
		DoesNotEqual = 2,
		/// <summary>
		/// Only rows whose cell in this column is larger than the provided search expression will be included
		/// </summary>
		GreaterThan = 3,
		/// <summary>
		/// Only rows whose cell in this column is larger than or equal to the provided search expression will be included
		/// </summary>
		GreaterThanOrEqualTo = 4,
		/// <summary>
		/// Only rows whose cell in this column is smaller than the provided search expression will be included
		/// </summary>
		LessThan = 5,
		/// <summary>
		/// Only rows whose cell in this column is smaller than or equal to the provided search expression will be included
		/// </summary>
		LessThanOrEqualTo = 6,
		/// <summary>
		/// Only rows whose cell in this column is null will be included
		/// </summary>
		IsNull = 7,
		/// <summary>
		/// Only rows whose cell in this column is not null will be included
		/// </summary>
		IsNotNull = 8
	}
}
