namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	///		BooleanFilterRules is defined as an enumeration of the filter rules for boolean columns.
	/// </summary>
	public enum BooleanFilterRules
	{
		/// <summary>
		///     No rule for the column
		/// </summary>
		All,

		/// <summary>
		///     Column value is true
		/// </summary>
		True,

		/// <summary>
		///     Column value is false
		/// </summary>
		False,

		/// <summary>
		///     Column value is null
		/// </summary>
		IsNull,

		/// <summary>
		///     Column value is not null
		/// </summary>
		IsNotNull,

		/// <summary>
		///     Column value is not true
		/// </summary>
		IsNotTrue,

		/// <summary>
		///     Column value is not false
		/// </summary>
		IsNotFalse
	}
}
