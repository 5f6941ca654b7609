using System;

namespace Infragistics.Web.UI.EditorControls
{
	/// <summary>
	/// Provides data for the SelectedDateChanged event of a <see cref="WebMonthCalendar"/>.
	/// </summary>
	public class CalendarSelectedDateChangedEventArgs : EventArgs
	{
		private DateTime _newDate;
		private DateTime _oldDate;

		/// <summary>
		/// MinValue stands for no date on either side.
		/// </summary>
		internal CalendarSelectedDateChangedEventArgs(DateTime newDate, DateTime oldDate)
		{
			this._newDate = newDate;
			this._oldDate = oldDate;
		}

		/// <summary>
		/// Gets the selected date after the change, or MinValue when nothing is selected.
		/// </summary>
		public DateTime NewDate
		{
			get { return this._newDate; }
		}

		/// <summary>
		/// Gets the selected date before the change, or MinValue when nothing was selected.
		/// </summary>
		public DateTime OldDate
		{
			get { return this._oldDate; }
		}
	}
}
