using System;

namespace Infragistics.Web.UI.GridControls
{
	#region WebDataGridFilterRoles Enum

	/// <summary>
	/// Specifies the ui roles for the filter row
	/// </summary>
	public enum WebDataGridFilterRoles
	{
		/// <summary>
		/// Specifies the SpecialRows Constants UI Role.
		/// <b>FilterRow</b> CSS class that gets applied to the filter header.
		/// </summary>
		FilterRow = 1,

		/// <summary>
		/// Specifies the SpecialRows Constants UI Role.
		/// <b>FilterRowTop</b> CSS class that gets applied to the top row rendered as part of the footer, when <see cref="Band.FilterRowAppearance"/> is set to <b>Top</b>.
		/// </summary>
		FilterRowTop = 2,

		/// <summary>
		/// Specifies the SpecialRows Constants UI Role.
		/// <b>FilterRowBottom</b> CSS class that gets applied to the bottom row rendered as part of the footer, when <see cref="Band.FilterRowAppearance"/> is set to <b>Bottom</b>.
		/// </summary>
		FilterRowBottom = 3,

		/// <summary>
		/// Specifies the UI Role.
		/// <b>FilterRuleDropDown</b> CSS class that gets applied to the drop down.
		/// </summary>
		FilterRuleDropDown = 4,

		/// <summary>
		/// Specifies the UI Role.
		/// <b>FilterRuleDropDownItem</b> CSS class that gets applied to the filter rule drop down items.
		/// </summary>
		FilterRuleDropDownItem = 5,

		/// <summary>
		/// Specifies the UI Role.
		/// <b>FilterRuleDropDownSelectedItem</b> CSS class that gets applied to the selected item in the filter rule drop down.
		/// </summary>
		FilterRuleDropDownSelectedItem = 6,

        /// <summary>
		/// Specifies the UI Role.
		/// <b>FilterButton</b> CSS class that is applied to the filter dialog button in the filter edit cell instead of <b>Icon</b> CSS class.
		/// </summary>
		FilterButton = 7,


        /// <summary>
		/// Specifies the UI Role.
		/// <b>FilterDisabled</b> CSS class that is applied to the filter button in the filter edit cell when the FitlerType is not set to custom.
		/// </summary>
		FilterDisabled = 8,

		/// <summary>
		/// Specifies the UI Role.
		/// <b>FilterRuleDropDownHoverItem</b> CSS class that is applied when the mouse is over the rule drop down item.
		/// </summary>
		FilterRuleDropDownHoverItem = 9,

		/// <summary>
		/// Specifies the SpecialRows UI Role.
		/// <b>FilterScrollbarIntersection</b> CSS class that is applied to the empty area next to the filter row. This is the area
		/// where the scrollbar would have been.
		/// </summary>
		FilterScrollbarIntersection = 10,

		/// <summary>
		/// Specifies the SpecialRows UI Role.
		/// <b>FilterRowSelectorImage</b> CSS class that is applied to the selector itself.
		/// </summary>
		FilterRowSelectorImage = 11,

		/// <summary>
		/// Specifies the SpecialRows UI Role.
		/// <b>FilterRowSelectorCssClass</b> CSS class that is applied to the selector of the filter row.
		/// </summary>
		FilterRowSelectorCssClass = 12,


		/// <summary>
		/// Specifies the SpecialRows UI Role.
		/// <b>FilterRowCell</b> CSS class that is applied to the filter row cell. This is the cell that is displayed in filter row when the 
		/// FilterUIType is not set to <b>FilterRow</b>.
		/// </summary>
		FilterRowCell = 13,

		/// <summary>
		/// Specifies the SpecialRows UI Role.
		/// <b>FilterRowTopCell</b> CSS class that is applied to the filter row cell when its parent band's FilterRowAppearance is set to Top.
		/// </summary>
		FilterRowTopCell = 14,

		/// <summary>
		/// Specifies the SpecialRows UI Role.
		/// <b>FilterRowBottomCell</b> CSS class that is applied to the filter row cell when its parent band's FilterRowAppearance is set to Bottom.
		/// </summary>
		FilterRowBottomCell = 15,

		/// <summary>
		/// Specifies the SpecialRows UI Role.
		/// <b>FilterRowExpansionColumnCssClass</b> CSS class that is applied to the ExpansionColumn elements of the filter row.
		/// </summary>
		FilterRowExpansionColumnCssClass = 16,

		/// <summary>
		/// Specifies the SpecialRows UI Role.
		/// <b>FilterHeaderButton</b> CSS class that is applied to the filter dialog header button.
		/// </summary>
		FilterHeaderButton = 17,


		/// <summary>
		/// Specifies the UI Role.
		/// <b>FilterCheckboxList</b> CSS class that is applied to the checkbox list UI.
		/// </summary>
		FilterCheckboxList = 18,

		/// <summary>
		/// Specifies the UI Role.
		/// <b>FilterCheckboxListItem</b> CSS class that is applied to the item in the checkbox list.
		/// </summary>
		FilterCheckboxListItem = 19,

		/// <summary>
		/// Count of the enums
		/// </summary>
		Count = 20
	}

	#endregion //WebDataGridFilterRoles

	#region FilteringCssClasRoles
	/// <summary>
	/// The filtering roles under the short names that the filtering behavior uses.
	/// </summary>
	internal enum FilteringCssClasRoles : byte
	{
		FILRW = WebDataGridFilterRoles.FilterRow,
		FILRT = WebDataGridFilterRoles.FilterRowTop,
		FILRB = WebDataGridFilterRoles.FilterRowBottom,
		FILRD = WebDataGridFilterRoles.FilterRuleDropDown,
		FILRDI = WebDataGridFilterRoles.FilterRuleDropDownItem,
		FILRDS = WebDataGridFilterRoles.FilterRuleDropDownSelectedItem,
		FILB = WebDataGridFilterRoles.FilterButton,
		FILMA = WebDataGridFilterRoles.FilterDisabled,
		FILRDH = WebDataGridFilterRoles.FilterRuleDropDownHoverItem,
		SINTER = WebDataGridFilterRoles.FilterScrollbarIntersection,
		SCIMG = WebDataGridFilterRoles.FilterRowSelectorImage,
		FILRWC = WebDataGridFilterRoles.FilterRowSelectorCssClass,
		DFROW = WebDataGridFilterRoles.FilterRowCell,
		DFROWT = WebDataGridFilterRoles.FilterRowTopCell,
		DFROWB = WebDataGridFilterRoles.FilterRowBottomCell,
		FIROW = WebDataGridFilterRoles.FilterRowExpansionColumnCssClass,
		FILHB = WebDataGridFilterRoles.FilterHeaderButton,
		FILRDL = WebDataGridFilterRoles.FilterCheckboxList,
		FILCLI = WebDataGridFilterRoles.FilterCheckboxListItem
	}
	#endregion //FilteringCssClasRoles
}
