using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Security.Permissions;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Script.Serialization;
using System.Web.Configuration;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI;

namespace Infragistics.Web.UI.EditorControls
{
	#region CalendarCustomDays

	/// <summary>
	/// Represents the collection of CalendarCustomDay objects.
	/// </summary>
    public class CalendarCustomDays : CollectionBase
    {
		#region Member variables

		private RunBot _owner;
		private string _value;
		#endregion //Member variables

		#region Constructor

		internal CalendarCustomDays(RunBot owner)
		{
			_owner = owner;
			// A new collection has no items yet, so this loop runs zero times. It only matters if
			// the base collection is already populated.
			int i = Count;
			while (i-- > 0) 
			{
				// this is already done in the Add method so just do it here too
				this[i].owner = this;
			}
		}

		#endregion //Constructor

		#region Methods

		#region Public Methods

		#region Add
		/// <summary>
		/// Initializes a new CalendarCustomDay and adds it to the collection.
		/// </summary>
		/// <returns>Returns a newly created CalendarCustomDay object.</returns>
		public CalendarCustomDay Add()
		{
			CalendarCustomDay day = new CalendarCustomDay();
			day.owner = this;
			InnerList.Add(day);

			SaveProps();
			return day;
		}
		/// <summary>
		/// Adds an existing CalendarCustomDay to the collection.
		/// </summary>
		/// <param name="day"></param>
		/// <remarks>
		/// <p class="body">Passing null for the day parameter causes nothing to be added to the collection.
		/// </p>
		/// </remarks>
		public void Add(CalendarCustomDay day)
		{
			if (day == null)
				return;

			day.owner = this;
			InnerList.Add(day);

			SaveProps();
		}


		#endregion //Add

		#region OnRemoveComplete
		/// <summary>
		/// Removal by index through the base class goes through this hook, so those paths also
		/// refresh the packed value.
		/// </summary>
		protected override void OnRemoveComplete(int index, object value)
		{
			base.OnRemoveComplete (index, value);
			SaveProps();
		}
		#endregion //OnRemoveComplete

		#region OnClearComplete
		protected override void OnClearComplete()
		{
			base.OnClearComplete ();
			SaveProps();
		}


		#endregion //OnClearComplete

		#region Remove
		/// <summary>
		/// Removes an item with the specified key from the collection.
		/// </summary>
		/// <param name="day">The key of the item in the collection.</param>
		public void Remove(CalendarCustomDay day)
		{
			// IndexOf returns -1 for a day that is not in the collection, and RemoveAt(-1) then
			// throws ArgumentOutOfRangeException. In that case the owner of the day has already
			// been cleared.
			day.owner = null;
			RemoveAt(InnerList.IndexOf(day));
			SaveProps();
		}
		#endregion //Remove

		#endregion //Public Methods

		#region Internal Methods

		#region SaveProps
		internal void SaveProps()
		{
			// The cache is dropped first so that GetValue rebuilds from the current items, not
			// from the string loaded last.
			_value = null;
			String val = GetValue();
			// GetValue never returns null, so the owner always receives either "0" or the packed
			// list under "Z2".
			if (val != null)
				_owner.SetValue("Z2", val);

		}
		#endregion //SaveProps

		#region ToString
		/// <summary>
		/// Returns a string representation of the object.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return this.Count == 0 ? string.Empty : SR.GetString("LD_HasData");
		}
		#endregion //ToString

		#endregion //Internal Methods

		#endregion //Methods

		#region Indexer

		/// <summary>
		/// Returns a CalendarCustomDay object at the specified index of the collection.
		/// </summary>
		[LocalizedDescription("LD_CalendarCustomDays_Item")]
		public CalendarCustomDay this[int index]
		{
			get
			{
				return (CalendarCustomDay)List[index];
			}
			set
			{
				// Replacing an item through the indexer sets the new item's owner and calls
				// SaveProps, so later edits to that item update the packed value.
				List[index] = value;
				value.owner = this;
				SaveProps();
			}
		}
		#endregion //Indexer

		#region SetValue/GetValue

		internal void SetValue(String prop)
		{
			if (prop == null || prop.Length == 0)
				return;

			_value = prop;

			InnerList.Clear();
			// Each custom day packs into seven comma-separated fields: year, month, day, day of
			// week, CSS class, text, disabled flag. A single day like 2024-12-25 with class "hol"
			// packs as "2024,12,25,,hol,,". The loop steps by 7 and reads days[i + 6], so a field
			// count that is not a multiple of seven throws IndexOutOfRangeException.
			String[] days = prop.Split(',');

			// Any value of five characters or fewer, such as the "0" GetValue writes for an empty
			// collection, leaves the collection empty after the Clear above. Six empty fields
			// joined by commas are only six characters, so even one all-empty day passes this
			// check.
			if (prop.Length > 5)
			{
				for (int i = 0; i < days.Length; i += 7)
				{
					CalendarCustomDay day = new CalendarCustomDay();
					// An empty field means "any", so it maps to 0, or to None for the day of week.
					// A non-numeric field throws FormatException from int.Parse.
					day.Year = days[i].Length > 0 ? int.Parse(days[i], CultureInfo.InvariantCulture) : 0;
					day.Month = days[i + 1].Length > 0 ? int.Parse(days[i + 1], CultureInfo.InvariantCulture) : 0;
					day.Day = days[i + 2].Length > 0 ? int.Parse(days[i + 2], CultureInfo.InvariantCulture) : 0;
					day.DayOfWeek = (CalendarDayOfWeek)(days[i + 3].Length > 0 ? int.Parse(days[i + 3], CultureInfo.InvariantCulture) : (int)CalendarDayOfWeek.None);
					day.CssClass = days[i + 4];
					day.Text = days[i + 5];
					// Any non-empty seventh field counts as disabled, not only the "1" that
					// GetValue writes.
					day.Disabled = days[i + 6].Length > 0;
					// Items go into InnerList directly, so no per-item SaveProps runs. _value
					// already holds the incoming string, so GetValue returns it unchanged until
					// something invalidates the cache.
					this.InnerList.Add(day);
					// The owner is assigned only after the setters above have run. That keeps each
					// setter from calling SaveProps, which would reset _value and rebuild it from
					// a half-loaded collection.
					day.owner = this;
				}
			}

		}

		internal String GetValue()
		{
			// The packed string is cached, and every edit path must clear _value through SaveProps
			// or a stale string is returned.
			if (_value != null)
				return _value;

			StringBuilder sb = new StringBuilder();
			int i = -1;
			int count = this.Count;
			while (++i < count)
			{
				CalendarCustomDay day = this[i];
				// The separator between days is written only once the builder already holds text.
				// Because every day writes at least six commas, this is true for every day after
				// the first.
				if (sb.Length > 1)
					sb.Append(',');

				int val = day.Year;
				// Year 1 and below are left out, which matches the Year setter storing 0 for
				// anything below 2.
				if (val > 1)
					sb.Append(val.ToString(CultureInfo.InvariantCulture));

				sb.Append(',');
				val = day.Month;
				if (val > 0)
					sb.Append(val.ToString(CultureInfo.InvariantCulture));

				sb.Append(',');
				val = day.Day;
				if (val > 0)
					sb.Append(val.ToString(CultureInfo.InvariantCulture));

				sb.Append(',');
				val = (int)day.DayOfWeek;
				// A day of week outside Sunday..Saturday, such as None, is written as an empty
				// field, and SetValue reads that back as None.
				if (val >= (int)CalendarDayOfWeek.Sunday && val <= (int)CalendarDayOfWeek.Saturday)
					sb.Append(val.ToString(CultureInfo.InvariantCulture));

				sb.Append(',');
				// CssClass has quotes and commas stripped and Text has them escaped, so neither
				// can add a field separator to the packed form.
				String text = day.CssClass;
				if (text.Length > 0)
					sb.Append(text);
				sb.Append(',');
				text = day.Text;
				if (text.Length > 0)
					sb.Append(text);
				sb.Append(',');
				if (day.Disabled)
					sb.Append('1');
			}

			// With no items i ends at 0 and the packed form is "0", which SetValue treats as "no
			// days" because it is shorter than six characters.
			_value = (i < 1) ? "0" : sb.ToString();
			return _value;
		}
		#endregion //SetValue/GetValue

	}
	#endregion //CalendarCustomDays

	#region CalendarCustomDay
	/// <summary>
	/// Specifies a unique range of days in the calendar.
	/// </summary>
    public class CalendarCustomDay
    {
		
		#region Member variables
		#region Private


		internal CalendarCustomDays owner;
		int	_year;
		int	_month;
		int 	_day;
		bool _disabled;
		CalendarDayOfWeek _dow = CalendarDayOfWeek.None;
		String _css = string.Empty;
		String _text = string.Empty;

		#endregion //Private
		#endregion //Member variables

		#region Constructor

		/// <summary>
		/// Initializes an instance of the CalendarCustomDay object
		/// </summary>
		public CalendarCustomDay()
		{
		}

		/// <summary>
		/// Initializes an instance of the CalendarCustomDay object
		/// </summary>
		/// <param name="date">The date to use for this CalendarCustomDay</param>
		public CalendarCustomDay(DateTime date)
		{
			_day = date.Day;
			_month = date.Month;
			_year = date.Year;
		}
		#endregion //Constructor

		#region Properties

		#region Public Properties
		/// <summary>
		/// Gets/sets the CSS class that applies when this custom day is rendered.
		/// </summary>
		/// <value>String value of CSSClass that applies to this custom day.</value>
		[NotifyParentProperty(true), DefaultValue(""), LocalizedDescription("LD_CalendarCustomDay_CssClass")]
		public String CssClass
		{
			get
			{
				return _css;
			}
			set
			{
				// Commas and quotes are removed because the class name is stored as one raw field
				// of the comma-separated packed form.
				_css = (value == null) ? string.Empty : value.Trim().Replace("\"","").Replace(",", "");
				if (owner != null)
					owner.SaveProps();
			}
		}
		/// <summary>
		/// Gets/sets the text that displays when custom day has no value
		/// </summary>
		/// <value>String value of text displayed when custom day has no value.</value>
		[NotifyParentProperty(true), DefaultValue(""), LocalizedDescription("LD_CalendarCustomDay_Text")]
		public String Text
		{
			get
			{
				return _text;
			}
			set
			{
				// Quotes and commas are replaced with entities rather than removed, so the text
				// can keep them without breaking the field split.
				_text = (value == null) ? string.Empty : value.Trim().Replace("\"","&quot;").Replace(",", "&coma;");
				if (owner != null)
					owner.SaveProps();
			}
		}
		/// <summary>
		/// Determines whether custom day is disabled.
		/// </summary>
		/// <value>Boolean value. True = Disables the day, False = day not disabled.</value> 
		[NotifyParentProperty(true), DefaultValue(false), LocalizedDescription("LD_CalendarCustomDay_Disabled")]
		public bool Disabled
		{
			get
			{
				return _disabled;
			}
			set
			{
				_disabled = value;
				if (owner != null)
					owner.SaveProps();
			}
		}
		/// <summary>
		/// Used to specify an unqiue day of a specific year.
		/// </summary>
		/// <value>Integer value representing a year.</value>
		[NotifyParentProperty(true), DefaultValue(0), LocalizedDescription("LD_CalendarCustomDay_Year")]
		public int Year
		{
			get
			{
				return _year;
			}
			set
			{
				// Values outside 2..9999 become 0, meaning "any year".
				_year = (value < 2 || value > 9999) ? 0 : value;
				if (owner != null)
					owner.SaveProps();
			}
		}
		/// <summary>
		/// Used to specify a unique day of a specific month.
		/// </summary>
		/// <value>Integer value of the month. (1-12)</value>
		[NotifyParentProperty(true), DefaultValue(0), LocalizedDescription("LD_CalendarCustomDay_Month")]
		public int Month
		{
			get
			{
				return _month;
			}
			set
			{
				_month = (value<1||value>12) ? 0 : value;
				if (owner != null)
					owner.SaveProps();
			}
		}
		/// <summary>
		/// Used to specify the unique number of a day.
		/// </summary>
		/// <value>Integer value of the unique number of the day. (1-31)</value>
		[NotifyParentProperty(true), DefaultValue(0), LocalizedDescription("LD_CalendarCustomDay_Day")]
		public int Day
		{
			get
			{
				return _day;
			}
			set
			{
				// This accepts up to 31 whatever the month is, so day 31 with month 2 is stored as
				// given.
				_day = (value < 1 || value>31 ) ? 0 : value;
				if (owner != null)
					owner.SaveProps();
			}
		}
		/// <summary>
		/// Used to specify a unique day of a week.
		/// </summary>
		/// <value><b>CalendarDayOfWeek</b> enumeration value.</value>
		[NotifyParentProperty(true), DefaultValue(CalendarDayOfWeek.None), LocalizedDescription("LD_CalendarCustomDay_DayOfWeek")]
		public CalendarDayOfWeek DayOfWeek
		{
			get
			{
				return _dow;
			}
			set
			{
				_dow = value;
				if (owner != null)
					owner.SaveProps();
			}
		}
		#endregion //Public Properties

		#region Internal Properties
		/// <summary>
		/// Returns true if all internal properties are zero/false.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsEmpty
		{
			get
			{
				// Every field is at its "any" value, which would match every day. ToString shows
				// such a day as an empty string.
				return (_day == 0 && _month == 0 && _year == 0 && _dow == CalendarDayOfWeek.None && !_disabled && _css.Length == 0 && _text.Length == 0);
			}
		}
		#endregion //Internal Properties

		#endregion //Properties

		#region Methods
		/// <summary>
		/// Returns a String representation of the CalendarCustomDay object.
		/// </summary>
		/// <returns>Returns a <b>String</b> object representing the custom day</returns>
		public override String ToString()
		{
			if (IsEmpty)
				return string.Empty;

			StringBuilder sb = new StringBuilder();
			if (Year > 1)
				sb.Append(Year);
			if (Month > 0)
			{
				if (sb.Length > 0)
					sb.Append(", ");
				// Month is 1..12 here because the setter stores 0 for anything else, so Month - 1
				// is a valid index into MonthNames.
				sb.Append(CultureInfo.CurrentCulture.DateTimeFormat.MonthNames[Month - 1]);
			}
			if (Day > 0)
			{
				if (sb.Length > 0)
					sb.Append(", ");
				sb.Append(Day);
			}
			if (DayOfWeek != CalendarDayOfWeek.None)
			{
				if (sb.Length > 0)
					sb.Append(", ");
				// The cast assumes the enum values of Sunday..Saturday line up with DayNames
				// indexes 0..6. An undefined value outside that range throws.
				sb.Append(CultureInfo.CurrentCulture.DateTimeFormat.DayNames[(int)DayOfWeek]);
			}

			// A day with none of the date fields set, but with CSS, text or disabled set, applies
			// to all days. It is labelled that way.
			if (sb.Length == 0)
			{
                string allDays = SR.GetString("LS_CalendarCustomDay_AllDays");
                sb.Append(allDays);
			}

			return sb.ToString();
		} 
		#endregion //Methods
	}

	#endregion //CalendarCustomDay

	#region CalendarHotKeys
	/// <summary>
	/// Stores all hot keys, exluding nested ToDay hot keys.
	/// </summary>
    public class CalendarHotKeys
    {
		#region Const

		private const string	OpenListOfMonthsID = "HK0";
		private const string	OpenListOfYearsID = "HK1";
		private const string OpenListOfYearGroupsID = "HK2";
		private const string NextRangeID = "HK3";
		private const string PreviousRangeID = "HK4";
		private const string OpenNextListID = "HK5";
		private const string OpenPreviousListID = "HK6";
		private const string SelectTodayID = "HK7";
		private const string ShowTodayID = "HK8";

		/// <summary>
		/// Specifies the default hot key for OpenNextList method.
		/// </summary>
		private const string OpenNextListDef = "Ctrl+UpArrow";

		/// <summary>
		/// Specifies the default hot key for OpenPreviousList method.
		/// </summary>
		private const string OpenPreviousListDef = "Ctrl+DownArrow";

		/// <summary>
		/// Specifies the default hot key for NextRange method.
		/// </summary>
		private const string NextRangeDef = "Ctrl+RightArrow";

		/// <summary>
		/// Specifies the default hot key for PreviousRange method.
		/// </summary>
		private const string PreviousRangeDef = "Ctrl+LeftArrow";

		/// <summary>
		/// Specifies the default hot key for SelectToday method.
		/// </summary>
		private const string SelectTodayDef = "Ctrl+Home";

		#endregion //Const

		#region Member variables

		private RunBot _owner;

		#endregion //Member variables

		#region Constructor

		internal CalendarHotKeys(RunBot owner)
		{
			_owner = owner;
		}
		#endregion //Constructor

		#region Properties

		#region Public Properties

		#region OpenListOfMonths
		/// <summary>
		/// Gets/sets the key(s) that are used to open the list of months.
		/// </summary>
		/// <value>Specified as [Ctrl, Alt, Shift] + Key </value>
		[NotifyParentProperty(true), LocalizedDescription("LD_CalendarHotKeys_P_OpenListOfMonths"), DefaultValue("")]
		public string OpenListOfMonths
		{
			get
			{
				return GetValue(OpenListOfMonthsID, string.Empty);
			}
			set
			{
				SetValue(OpenListOfMonthsID, value);
			}
		}
		#endregion //OpenListOfMonths

		#region OpenListOfYears
		/// <summary>
		/// Gets/sets the key(s) that are used to open the list of years.
		/// </summary>
		/// <value>Specified as [Ctrl, Alt, Shift] + Key </value>
		[NotifyParentProperty(true), LocalizedDescription("LD_CalendarHotKeys_P_OpenListOfYears"), DefaultValue("")]
		public string OpenListOfYears
		{
			get
			{
				return GetValue(OpenListOfYearsID, string.Empty);
			}
			set
			{
				SetValue(OpenListOfYearsID, value);
			}
		}
		#endregion //OpenListOfYears
	
		#region OpenListOfYearGroups
		/// <summary>
		/// Gets/sets the key(s) that are used to open the list of decades or century grids.
		/// </summary>
		/// <value>Specified as [Ctrl, Alt, Shift] + Key </value>
		[NotifyParentProperty(true), LocalizedDescription("LD_CalendarHotKeys_P_OpenListOfYearGroups"), DefaultValue("")]
		public string OpenListOfYearGroups
		{
			get
			{
				return GetValue(OpenListOfYearGroupsID, string.Empty);
			}
			set
			{
				SetValue(OpenListOfYearGroupsID, value);
			}
		}
		#endregion //OpenListOfYearGroups

		#region OpenNextList
		/// <summary>
		/// Gets/sets the key(s) that are used to open the next lists of days, months, or years.
		/// </summary>
		/// <value>Specified as [Ctrl, Alt, Shift] + Key</value>
		[NotifyParentProperty(true), DefaultValue(OpenNextListDef), LocalizedDescription("LD_CalendarHotKeys_P_OpenNextList")]
		public string OpenNextList
		{
			get
			{
				return GetValue(OpenNextListID, OpenNextListDef);
			}
			set
			{
				SetValue(OpenNextListID, value);
			}
		}
		#endregion //OpenNextList

		#region OpenPreviousList
		/// <summary>
		/// Gets/sets the key(s) that are used to open the previous lists of days, months, or years.
		/// </summary>
		/// <value>Specified as [Ctrl, Alt, Shift] + Key</value>
		[NotifyParentProperty(true), DefaultValue(OpenPreviousListDef), LocalizedDescription("LD_CalendarHotKeys_P_OpenPreviousList")]
		public string OpenPreviousList
		{
			get
			{
				return GetValue(OpenPreviousListID, OpenPreviousListDef);
			}
			set
			{
				SetValue(OpenPreviousListID, value);
			}
		}
		#endregion //OpenPreviousList

		#region NextRange
		/// <summary>
		/// Gets/sets the key(s) that are used to pick the next range from active list.
		/// </summary>
		/// <value>Specified as [Ctrl, Alt, Shift] + Key</value>
		[NotifyParentProperty(true), DefaultValue(NextRangeDef), LocalizedDescription("LD_CalendarHotKeys_P_NextRange")]
		public string NextRange
		{
			get
			{
				return GetValue(NextRangeID, NextRangeDef);
			}
			set
			{
				SetValue(NextRangeID, value);
			}
		}
		#endregion //NextRange

		#region PreviousRange
		/// <summary>
		/// Gets/sets the key(s) that are used to pick the previous range from active list.
		/// </summary>
		/// <value>Specified as [Ctrl, Alt, Shift] + Key</value>
		[NotifyParentProperty(true), DefaultValue(PreviousRangeDef), LocalizedDescription("LD_CalendarHotKeys_P_PreviousRange")]
		public string PreviousRange
		{
			get
			{
				return GetValue(PreviousRangeID, PreviousRangeDef);
			}
			set
			{
				SetValue(PreviousRangeID, value);
			}
		}
		#endregion //PreviousRange

		#region SelectToday
		/// <summary>
		/// Gets/sets the key(s) that are used to select today.
		/// </summary>
		/// <value>Specified as [Ctrl, Alt, Shift] + Key</value>
		[NotifyParentProperty(true), DefaultValue(SelectTodayDef), LocalizedDescription("LD_CalendarHotKeys_P_SelectToday")]
		public string SelectToday
		{
			get
			{
				return GetValue(SelectTodayID, SelectTodayDef);
			}
			set
			{
				SetValue(SelectTodayID, value);
			}
		}
		#endregion //SelectToday

		#region ShowToday
		/// <summary>
		/// Gets/sets the key(s) that are used to show today's date.
		/// </summary>
		/// <value>Specified as [Ctrl, Alt, Shift] + Key</value>
		[NotifyParentProperty(true), LocalizedDescription("LD_CalendarHotKeys_P_ShowToday"), DefaultValue("")]
		public string ShowToday
		{
			get {
				return GetValue(ShowTodayID, string.Empty);
			}
			set {
				SetValue(ShowTodayID, value);
			}
		}
		#endregion //ShowToday

		#endregion //Public Properties

		#region Internal Properties

		#region GetValue
		internal string GetValue(string id, string def)
		{
			// Without an owner the getters return the built-in default, and the setters below drop
			// their values.
			return (_owner != null) ? _owner.GetValue(id, def) : def;
		}
		#endregion //GetValue

		#region SetValue
		internal void SetValue(string id, string val) {
			if (_owner != null)
				_owner.SetValue(id, val);
		}
		#endregion //SetValue

		#endregion //Internal Properties

		#endregion //Properties

		#region Methods

		#region Public Methods

		#region Reset
		/// <summary>
		/// Resets the hot keys to their default values.
		/// </summary>
		public void Reset()
		{
			// With no owner the setters would discard the values anyway, so the method returns
			// early.
			if (_owner == null)
				return;

			this.OpenListOfYearGroups = string.Empty;
			this.OpenListOfMonths = string.Empty;
			this.OpenListOfYears = string.Empty;
			this.ShowToday = string.Empty;
			// These five keys are reset to their named defaults, not to empty, so that IsEmpty is
			// true afterwards.
			this.OpenNextList = OpenNextListDef;
			this.OpenPreviousList = OpenPreviousListDef;
			this.NextRange = NextRangeDef;
			this.PreviousRange = PreviousRangeDef;
			this.SelectToday = SelectTodayDef;
		}
		#endregion //Reset

		#endregion //Public Methods

		#region Internal Methods

		#region IsEmpty
		/// <summary>
		/// Returns true if all keys are default.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsEmpty
		{
			get {
				// "Empty" here means every key equals its default, not that every key is blank. A
				// detached instance counts as empty.
				return (_owner == null) ||
					(OpenListOfYearGroups.Length == 0 &&
					OpenListOfMonths.Length == 0 &&
					OpenListOfYears.Length == 0 &&
					ShowToday.Length == 0 &&
					OpenNextList.Equals(OpenNextListDef) &&
					OpenPreviousList.Equals(OpenPreviousListDef) &&
					NextRange.Equals(NextRangeDef) &&
					PreviousRange.Equals(PreviousRangeDef) &&
					SelectToday.Equals(SelectTodayDef));
			}
		}
		#endregion //IsEmpty

		#region ToString
		/// <summary>
		/// Returns a string representation of the object.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return (IsEmpty) ? string.Empty : SR.GetString("LD_HasData");
		}
		#endregion //ToString

		#endregion //Internal Methods

		#endregion //Methods
    }

	#endregion //CalendarHotKeys
}
