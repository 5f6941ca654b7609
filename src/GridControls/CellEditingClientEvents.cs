#region Using directives

using Infragistics.Web.UI.Framework;

#endregion //Using directives

namespace Infragistics.Web.UI.GridControls
{
	#region Class CellEditingClientEvents
	/// <summary>
	/// Defines client-side properties of the CellEditing feature.
	/// </summary>
	public class CellEditingClientEvents : EditableClientEvents
	{
		#region Constructor
		/// <summary>
		/// Do not use. Internal use only.
		/// </summary>
		/// <param name="owner"></param>
		public CellEditingClientEvents( WebDataGrid owner, bool trackViewState ) : base( owner, trackViewState )
		{
		}
		#endregion //Constructor

	}
	#endregion //Class CellEditingClientEvents
}
