using System;

namespace Infragistics.Web.UI.GridControls
{
	#region WebDataGridRowAddingRoles Enum
	
	/// <summary>
	/// Specifies the ui roles for the add new row of the data grid.
	/// </summary>
	public enum WebDataGridRowAddingRoles
	{
		/// <summary>
		/// Specifies the SpecialRows UI Role.
		/// <b>AddNewRow</b> CSS class that is applied to the whole add new row.
		/// </summary>
		AddNewRow = 1,

		/// <summary>
		/// Specifies the SpecialRows UI Role.
		/// <b>AddNewRowTop</b> CSS class that is applied to the top row contained in the footer when <see cref="Band.RowAddingSettings.Position"/> is set to <b>Top</b>.
		/// </summary>
		AddNewRowTop = 2,

		/// <summary>
		/// Specifies the SpecialRows UI Role.
		/// <b>AddNewRowBottom</b> CSS class that is applied to the bottom row contained in the footer when <see cref="Band.RowAddingSettings.Position"/> is set to <b>Bottom</b>.
		/// </summary>
		AddNewRowBottom = 3,

		/// <summary>
		/// Specifies the SpecialRows UI Role.
		/// <b>AddNewRowSelectorImageCssClass</b> CSS class that is applied to the selector image.
		/// </summary>
		AddNewRowSelectorImageCssClass = 4,

		/// <summary>
		/// Specifies the SpecialRows UI Role.
		/// <b>AddNewRowSelectorCssClass</b> CSS class that is applied to the selector of the add new row.
		/// </summary>
		AddNewRowSelectorCssClass = 5,

		/// <summary>
		/// Specifies the SpecialRows UI Role.
		/// <b>AddNewRowScrollbarIntersection</b> CSS class that is applied to the empty area next to the add new row. This is the area
		/// where the scrollbar would have been.
		/// </summary>
		AddNewRowScrollbarIntersection = 6,


		/// <summary>
		/// Specifies the SpecialRows UI Role.
		/// <b>AddNewRowExpansionColumnCssClass</b> applied to the ExpansionColumn elements of the add new row; overrides <see cref="Band.RowAddingSettings.ExpansionColumnCssClass"/>.
		/// </summary>
		AddNewRowExpansionColumnCssClass = 7,

		/// <summary>
		/// Count of the enums
		/// </summary>
		Count = 8
	}

	#endregion //WebDataGridRowAddingRoles
}
