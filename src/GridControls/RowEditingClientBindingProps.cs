using System.Web.UI;
using System.Security.Permissions;



namespace Infragistics.Web.UI.GridControls
{
	#region RowEditingClientBindingProps

	/// <summary>
	/// Determines how the client binding will determine the editor and set and/or get value of the cell upon editing the cell on the client.
	/// </summary>
	internal enum RowEditingClientBindingProps
	{
		/// <summary>
		/// The cell row editing control will be determined by the column key through a javascript object that will contain the editors of the specific column.
		/// </summary>
		ColumnKey = 0,
		/// <summary>
		/// The row editing control will be determined by its id which can hold an object that is in the page scope.
		/// </summary>
		ControlID = 1,
		/// <summary>
		/// The get value from the row editing control will be determined via a javascript function object that will be called.
		/// </summary>
		GetValueJavaScript = 2,
		/// <summary>
		/// The set editing control value will be directived via a javascript function object that will be called.
		/// </summary>
		SetValueJavaScript = 3,

		/// <summary>
		/// Number of the enum Properties values
		/// </summary>
		Count = 4
	}

	#endregion // RowEditingClientBindingProps
}
