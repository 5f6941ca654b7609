using System;
using System.Data.Common;
using System.Data.SqlClient;
using Infragistics.Web.UI.GridControls;
using Infragistics.Web.UI.Framework;

#region Editing Event Args

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// The custom event args class for CancelClientEvents class crossing.
	/// </summary>
	public class EditingEventArgs : EventArgs
	{	
		/// <summary>
		/// May be null; RowAddingEventArgs passes null because a new row has no ID yet.
		/// </summary>
		private IDPair _rowID;
		
		//						EDITING CLIENT EVENT CANCELLATION
		private bool		_cancel;

		/// <summary>
		/// Intialized a new instance of the class
		/// </summary>
		/// <param name="rowID">The id of the row affected</param>
		public EditingEventArgs ( IDPair rowID )
		{
			// The ID is fixed at construction and has no setter.
			_rowID = rowID;
		}
	
		/// <summary>
		/// The row id
		/// </summary>
		public IDPair	RowID
		{
			get
			{
				return _rowID;
			}
		}

		/// <summary>
		/// Whether to cancel the event or not.
		/// </summary>
		public bool		Cancel
		{
			get
			{
				return _cancel;
			}

			set
			{
				_cancel = value;
			}
		}
	}
}
#endregion
