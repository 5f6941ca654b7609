using System;

namespace Infragistics.Web.UI.EditorControls
{
	/// <summary>
	/// Provides data for the VisibleMonthChanged event of a <see cref="WebMonthCalendar"/>.
	/// </summary>
	public class CalendarVisibleMonthChangedEventArgs : EventArgs
	{
		private DateTime _newMonth;
		private DateTime _oldMonth;

		internal CalendarVisibleMonthChangedEventArgs(DateTime newMonth, DateTime oldMonth)
		{
			this._newMonth = newMonth;
			this._oldMonth = oldMonth;
		}

		/// <summary>
		/// Gets the month shown after the change; the first day of the month.
		/// </summary>
		public DateTime NewVisibleMonth
		{
			get { return this._newMonth; }
		}

		/// <summary>
		/// Gets the month shown before the change.
		/// </summary>
		public DateTime OldVisibleMonth
		{
			get { return this._oldMonth; }
		}
	}
}
