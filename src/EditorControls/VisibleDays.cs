namespace Infragistics.Web.UI.EditorControls
{
	/// <summary>
	/// <p class="body">Value indicating which days should be rendered.</p>
	/// </summary>
    /// <p class="body">
    /// <b>AllDays</b> - Show all days
    /// <br />
    /// <b>WeekDays</b> - Show only week days ( all days but Saturday and Sunday )
    /// <br />
    /// <b>None </b>- Don't show anyday.
    /// </p>
	public enum VisibleDays
	{
		/// <summary>
		/// AllDays is 0 and so is the default value of this enum; WeekDays is 1 and None is 2.
		/// </summary>
		AllDays,
			WeekDays,
			None
	}
}
