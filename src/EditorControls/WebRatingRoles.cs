namespace Infragistics.Web.UI.EditorControls
{
	/// <summary>
	///		WebRatingRoles is defined as an enumeration of the WebRating elements.
	/// </summary>
	public enum WebRatingRoles
	{
		/// <summary>
		/// Rating style roles number from zero in declared order, ending at ControlDisabled as 12.
		/// </summary>
		Control,
		EmptyContainer, 
        SelectedContainer,
        HoveredContainer,
        ImageSpan,
        ImageSpanVert,
        ControlFocus,
        EmptyImg,
        SelectedImg,
        HoveredImg,
        DisabledEmptyImg,
        DisabledSelectedImg,
        ControlDisabled

	}
}
