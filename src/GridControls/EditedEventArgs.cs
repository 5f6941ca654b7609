using System;
using System.Data.Common;
using System.Data.SqlClient;
using Infragistics.Web.UI.GridControls;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// The custom event args class for CancelClientEvents class crossing.
	/// </summary>
	public class EditedEventArgs : EventArgs
	{	
		/// <summary>
		/// Null for rows with no ID of their own; the derived classes pass the ID on unchanged.
		/// </summary>
		private IDPair _rowID;
	
		private System.Exception _exception;

		private bool _exceptionHandled;

		/// <summary>
		/// Intialized a new instance of the class
		/// </summary>
		/// <param name="rowID">The id of the row affected</param>
		/// <param name="exception">The exception thrown</param>
		public EditedEventArgs ( IDPair rowID, System.Exception exception )
		{
			_rowID = rowID;
			// Null when the operation succeeded; otherwise the exception raised by the update,
			// delete or add.
			_exception = exception;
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
		/// The exception thrown during the editing action
		/// </summary>
		public System.Exception	Exception
		{
			get
			{
				return _exception;
			}
		}

		/// <summary>
		/// Flag used to indicate that the exception thrown by the editing operation has been handled
		/// and should not be rethrown by the grid.
		/// </summary>
		public bool ExceptionHandled 
		{ 
			get 
			{ 
				return _exceptionHandled;
			} 

			set 
			{ 
				// Only meaningful when Exception is not null. Setting it true tells the grid the
				// exception has been dealt with and should not be rethrown.
				_exceptionHandled = value;
			} 
		} 
}
}
