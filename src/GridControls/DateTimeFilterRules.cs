namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	///		DateTimeFilterRules is defined as an enumeration of the filter rules for date columns.
	/// </summary>
	public enum DateTimeFilterRules
	{
		/// <summary>
		///     No rule for the column
		/// </summary>
		All,

		/// <summary>
		///     Column value equals rule parameter
		/// </summary>
		Equals,

		/// <summary>
		///     Column value is before rule parameter date
		/// </summary>
		Before,

		/// <summary>
		///     Column value is after rule parameter date
		/// </summary>
		After,

		/// <summary>
		///     Column value is tomorrow
		/// </summary>
		Tomorrow,

		/// <summary>
		///     Column value is today
		/// </summary>
		Today,

		/// <summary>
		///     Column value is yesterday
		/// </summary>
		Yesterday,

		/// <summary>
		///     Column value is next week
		/// </summary>
		NextWeek,

		/// <summary>
		///     Column value is this week
		/// </summary>
		ThisWeek,

		/// <summary>
		///     Column value is last week
		/// </summary>
		LastWeek,

		/// <summary>
		///     Column value is next month
		/// </summary>
		NextMonth,

		/// <summary>
		///     Column value is this month
		/// </summary>
		ThisMonth,

		/// <summary>
		///     Column value is last month
		/// </summary>
		LastMonth,

		/// <summary>
		///     Column value is next quarter
		/// </summary>
		NextQuarter,

		/// <summary>
		///     Column value is this quarter
		/// </summary>
		ThisQuarter,

		/// <summary>
		///     Column value is last quarter
		/// </summary>
		LastQuarter,

		/// <summary>
		///     Column value is next year
		/// </summary>
		NextYear,

		/// <summary>
		///     Column value is this year
		/// </summary>
		ThisYear,

		/// <summary>
		///     Column value is last year
		/// </summary>
		LastYear,

		/// <summary>
		///     Column value is year to date
		/// </summary>
		YearToDate,

		/// <summary>
		///     Column value is null
		/// </summary>
		IsNull,

		/// <summary>
		///     Column value is not null
		/// </summary>
		IsNotNull,

		/// <summary>
		///     Column does not equal rule parameter
		/// </summary>
		DoesNotEqual
	}
}
