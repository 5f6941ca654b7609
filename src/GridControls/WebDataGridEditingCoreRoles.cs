using System;

using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.GridControls
{
    #region WebDataGridEditingCoreRoles Enum

	/// <summary>
	/// Specifies the ui roles for the rows added by users through the UI or editing actions.
	/// </summary>
	public enum WebDataGridEditingCoreRoles
	{
		/// <summary>
		/// Specifies the SpecialRows UI Role.
		/// <b>UpdatedRow</b> CSS class that is applied to the updated row.
		/// </summary>
		UpdatedRow = 0,

		/// <summary>
		/// Specifies the SpecialRows UI Role.
		/// <b>DeletedRow</b> CSS class that is applied to the deleted row.
		/// </summary>
		DeletedRow = 1,

		/// <summary>
		/// Specifies the SpecialRows UI Role.
		/// <b>AddingRow</b> CSS class that is applied to the row being added.
		/// </summary>
		AddingRow = 2,
		/// <summary>
		/// Specifies the SpecialRows UI Role.
		/// <b>AddedRow</b> CSS class that is applied to the row added via UI.
		/// </summary>
		AddedRow = 3,

		/// <summary>
		/// Specifies the UI Role.
		/// <b>UndoButton</b> CSS class that is applied to the undo button in the updated row.
		/// </summary>
		UndoButton = 4,
		/// <summary>
		/// Specifies the UI Role.
		/// <b>UndoButtonHover</b> CSS class that is combined with the <b>UndoButton</b> class and dynamically applied when the mouse is over the button.
		/// </summary>
		UndoButtonHover = 5,
		/// <summary>
		/// Specifies the UI Role.
		/// <b>UndoButtonPressed</b> CSS class that is combined with the <b>UndoButton</b> class and dynamically applied when the button is pressed.
		/// </summary>
		UndoButtonPressed = 6,

		/// <summary>
		/// Count of the enums
		/// </summary>
		Count = 7
	}

	#endregion //WebDataGridEditingCoreRoles
}
