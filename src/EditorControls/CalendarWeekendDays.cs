using System;
using System.ComponentModel;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.EditorControls
{
	#region CalendarWeekendDays
	/// <summary>
	/// The two days of the week that a <see cref="WebMonthCalendar"/> shows as weekend days.
	/// Either can be None. The values are kept in the run bot of the calendar.
	/// </summary>
	public class CalendarWeekendDays
	{
		#region Const

		private const string DayOfWeek1ID = "WD1";
		private const string DayOfWeek2ID = "WD2";

		private const CalendarDayOfWeek DayOfWeek1Def = CalendarDayOfWeek.Saturday;
		private const CalendarDayOfWeek DayOfWeek2Def = CalendarDayOfWeek.Sunday;

		#endregion //Const

		#region Member variables

		private RunBot _owner;

		#endregion //Member variables

		#region Constructor

		internal CalendarWeekendDays(RunBot owner)
		{
			_owner = owner;
		}

		#endregion //Constructor

		#region Properties

		/// <summary>
		/// Gets/sets the first weekend day. The default is Saturday.
		/// </summary>
		[NotifyParentProperty(true), DefaultValue(DayOfWeek1Def), LocalizedDescription("LD_CalendarWeekendDays_DayOfWeek1")]
		public CalendarDayOfWeek DayOfWeek1
		{
			get { return GetValue(DayOfWeek1ID, DayOfWeek1Def); }
			set { SetValue(DayOfWeek1ID, value); }
		}

		/// <summary>
		/// Gets/sets the second weekend day. The default is Sunday.
		/// </summary>
		[NotifyParentProperty(true), DefaultValue(DayOfWeek2Def), LocalizedDescription("LD_CalendarWeekendDays_DayOfWeek2")]
		public CalendarDayOfWeek DayOfWeek2
		{
			get { return GetValue(DayOfWeek2ID, DayOfWeek2Def); }
			set { SetValue(DayOfWeek2ID, value); }
		}

		/// <summary>
		/// Returns true when both days have their default values.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsEmpty
		{
			get { return DayOfWeek1 == DayOfWeek1Def && DayOfWeek2 == DayOfWeek2Def; }
		}

		#endregion //Properties

		#region Methods

		private CalendarDayOfWeek GetValue(string id, CalendarDayOfWeek def)
		{
			return (_owner != null) ? (CalendarDayOfWeek)_owner.GetValue(id, (int)def) : def;
		}

		private void SetValue(string id, CalendarDayOfWeek value)
		{
			if (_owner != null)
				_owner.SetValue(id, (int)value);
		}

		/// <summary>
		/// Resets both days to their default values.
		/// </summary>
		public void Reset()
		{
			this.DayOfWeek1 = DayOfWeek1Def;
			this.DayOfWeek2 = DayOfWeek2Def;
		}

		/// <summary>
		/// Returns an empty string for the defaults, else the localized "has data" text.
		/// </summary>
		public override string ToString()
		{
			return (IsEmpty) ? string.Empty : SR.GetString("LD_HasData");
		}

		#endregion //Methods
	}
	#endregion //CalendarWeekendDays
}
