using System.Collections.Generic;

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Column fixing interface to be implemented by column fixing behavior
	/// </summary>
	public partial interface IColumnFixing : IColumnSettings
	{
		/// <summary>
		/// Occurs when the fixed state of columns in the <tt>WebDataGrid</tt> changes
		/// </summary>
		event FixedStateChangedHandler FixedStateChanged;

		/// <summary>
		/// Gets a value identifying whether the <tt>FixedStateChanged</tt> event has a handler attached to it
		/// </summary>
		bool HasFixedStateChangedHandled { get; }

		/// <summary>
		/// Raises the <tt>FixedStateChanged</tt> event
		/// </summary>
		/// <param name="affectedColumns"></param>
		/// <param name="isFixed"></param>
		void OnFixedStateChanged(List<FixedColumnInfo> affectedColumns, bool isFixed);
	}
}
