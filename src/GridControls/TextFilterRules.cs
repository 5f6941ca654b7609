namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Defines the TextFilterRules
	/// </summary>
	public enum TextFilterRules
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
		/// Only rows whose cell in this column start with the provided search expression will be included
		/// </summary>
		BeginsWith = 3,
		/// <summary>
		/// Only rows whose cell in this column end with the provided search expression will be included
		/// </summary>
		EndsWith = 4,
		/// <summary>
		/// Only rows whose cell in this column contain the provided search expression will be included
		/// </summary>
		Contains = 5,
		/// <summary>
		/// Only rows whose cell in this column do not contain the provided search expression will be included
		/// </summary>
		DoesNotContain = 6,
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
