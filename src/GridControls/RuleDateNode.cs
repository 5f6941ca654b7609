/*
 * Turns a date filter rule and an optional fixed date into a condition string in three forms: SQL,
 * entity SQL (EntityEncodeColumnName plus DATETIME literals), and a LINQ-style expression. The
 * rule is kept in property slot 0. The fixed date is kept in slot 1 as a tilde-separated string of
 * seven integer parts, and both travel through view state in a four-entry ArrayList. Fixed-date
 * rules compare against the stored date, while relative rules such as Today, LastWeek or
 * NextQuarter take their bounds from DateTime.Today each time a string is built, through the
 * private span helpers. Building a string for any rule other than the fixed-date ones also resets
 * the stored date to DateTime.MinValue.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using Infragistics.Web.UI;
using System.ComponentModel.Design;

  
namespace Infragistics.Web.UI.GridControls
{	
	/// <summary>
	/// Class for definition of condition information within a FilteringCondition grid.
	/// </summary>
	public class RuleDateNode : FilteringNode
	{
		/// <summary>
		/// Selects which period a span helper computes: the one that holds today, the one after it,
		/// or the one before it.
		/// </summary>
		enum PeriodOffset
		{
			This,
			Next,
			Last
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public RuleDateNode() {}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="rule">Filtering rule to apply to this column value.</param>
		/// <param name="value">date value associated with thsi filtering node.</param>		
		public RuleDateNode(DateTimeFilterRules rule, DateTime value)
		{
			// Rule is set before Value, and nothing here checks that a date suits the rule;
			// relative rules drop the date when a filter string is built.
			this.Rule = rule;
			this.Value = value;
		}
				
		/// <summary>
		/// Filter Rule associated with this node.
		/// </summary>
		[DefaultValue(DateTimeFilterRules.All)]
		[LocalizedDescription("LD_P_ConditionRule")]
		public DateTimeFilterRules Rule
		{
			get
			{
				// When nothing is stored, the rule reads as All, which produces an empty filter
				// string in every form.
				return (DateTimeFilterRules)this.GetValue(0, DateTimeFilterRules.All);
			}
			set
			{
				this.SetValue(0, value);
			}
		}

		/// <summary>
		/// Date value associated with the Rule.
		/// </summary>
		[LocalizedDescription("LD_P_ConditionValue")]
		public DateTime Value
		{
			get
			{
				// DateTime.MinValue stands for "no date": the fixed-date rules return an empty
				// string when they see it.
				DateTime result = DateTime.MinValue;
				string parts = this.ValueInternal;
				if (!string.IsNullOrEmpty(parts))
				{
					// The stored form has exactly seven parts: year, month, day, hour, minute,
					// second, millisecond. Any other count yields MinValue, while a part that is
					// not an integer makes int.Parse throw.
					string[] datepart = parts.Split('~');
					if (datepart != null && datepart.Length == 7)
					{
						// Milliseconds are added after construction because the six-argument
						// constructor has no millisecond parameter; trailing parts 14, 30, 0 and
						// 250 give 14:30:00.250 on the parsed day.
						result = new DateTime(int.Parse(datepart[0]), int.Parse(datepart[1]), int.Parse(datepart[2]), int.Parse(datepart[3]), int.Parse(datepart[4]), int.Parse(datepart[5])).AddMilliseconds(int.Parse(datepart[6]));
					}
				}				
				return result;
			}
			set
			{
				// Only whole components down to milliseconds are written, so sub-millisecond ticks
				// and the DateTime Kind are not kept, and reading the value back returns the date
				// without them.
				this.ValueInternal = string.Format("{0}~{1}~{2}~{3}~{4}~{5}~{6}", value.Year.ToString(), value.Month.ToString(), value.Day.ToString(), value.Hour.ToString(), value.Minute.ToString(), value.Second.ToString(), value.Millisecond.ToString());
			}
		}

		/// <summary>
		/// used to set Valuein view state.
		/// </summary>
		private string ValueInternal
		{
			get
			{
				// An empty string here is what the Value getter treats as no date.
				return this.GetValue(1, string.Empty);
			}
			set
			{
				this.SetValue(1, value);
			}
		}

		/// <summary>
		/// Returns the SQL filter rule string for this node.
		/// </summary>
		/// <param name="columnKey">The database column to apply this rule.</param>
		/// <param name="isExcelStyleFiltering">bool value indicating if the filtering is excel style.</param>
		public override string GetFilterRuleString(string columnKey, bool isExcelStyleFiltering)
		{
			// The Excel-style flag has no effect on date rules; this always builds the plain SQL
			// form.
			return GetFilterRuleString(columnKey);
		}

        /// <summary>
        /// Returns the SQL filter rule string for this node.
        /// </summary>
        /// <param name="columnKey">The database column to apply this rule.</param>		
        public override string GetFilterRuleString(string columnKey)
        {
            // false selects SQL column encoding and quoted current-culture date literals.
            return this.GetFilterRuleStringInternal(columnKey, false);
        }

        /// <summary>
        /// Returns the SQL filter rule string for this node.
        /// </summary>
        /// <param name="columnKey">The database column to apply this rule</param>
        /// <param name="isEntity">Flag for if the source is an entity</param>
        private string GetFilterRuleStringInternal(string columnKey, bool isEntity)
        {
            // Relative and null rules take their bounds from the clock, so the stored date is
            // cleared. This write to property storage happens as a side effect of building the
            // string, and the cleared value is what SaveViewState later records.
            if (this.Rule != DateTimeFilterRules.All && this.Rule != DateTimeFilterRules.After 
						&& this.Rule != DateTimeFilterRules.Before && this.Rule != DateTimeFilterRules.Equals && this.Rule != DateTimeFilterRules.DoesNotEqual)
            {
                this.Value = DateTime.MinValue;
            }

            // Encode the column key
            columnKey = isEntity ? this.EntityEncodeColumnName(columnKey) : this.SQLEncodeColumnName(columnKey);
            // Whichever span helper a case calls fills these two. Each pair forms an inclusive
            // range, tested with >= and <=.
            DateTime dtStart;
            DateTime dtEnd;

            switch (this.Rule)
            {
                case DateTimeFilterRules.All:
                    return "";
				case DateTimeFilterRules.After:
                    // An unset date gives no filter, rather than a comparison against MinValue.
                    if (this.Value == DateTime.MinValue)
                        return "";
                    return columnKey + ">" + this.SQLEncodeDate(this.Value, isEntity);
				case DateTimeFilterRules.Before:
                    if (this.Value == DateTime.MinValue)
                        return "";
                    return columnKey + "<" + this.SQLEncodeDate(this.Value, isEntity);
                case DateTimeFilterRules.Equals:
                    if (this.Value == DateTime.MinValue)
                        return "";
                    return columnKey + "=" + this.SQLEncodeDate(this.Value, isEntity);
                case DateTimeFilterRules.DoesNotEqual:
                    if (this.Value == DateTime.MinValue)
                        return "";
                    return columnKey + "<>" + this.SQLEncodeDate(this.Value, isEntity);				
                case DateTimeFilterRules.Today:
                    // Today runs from midnight to midnight plus 23 h 59 min 59 s and 59 ms, so the
                    // bound pair becomes column >= start AND column <= that end.
                    return columnKey + ">=" + this.SQLEncodeDate(DateTime.Today, isEntity) + " AND " + columnKey + "<=" + this.SQLEncodeDate(DateTime.Today.AddHours(23).AddMinutes(59).AddSeconds(59).AddMilliseconds(59), isEntity);
                case DateTimeFilterRules.Tomorrow:
					// Tomorrow and Yesterday shift the same one-day window by one day in either
					// direction.
					return columnKey + ">=" + this.SQLEncodeDate(DateTime.Today.AddDays(1), isEntity) + " AND " + columnKey + "<=" + this.SQLEncodeDate(DateTime.Today.AddDays(1).AddHours(23).AddMinutes(59).AddSeconds(59).AddMilliseconds(59), isEntity);
                case DateTimeFilterRules.Yesterday:
					return columnKey + ">=" + this.SQLEncodeDate(DateTime.Today.AddDays(-1), isEntity) + " AND " + columnKey + "<=" + this.SQLEncodeDate(DateTime.Today.AddDays(-1).AddHours(23).AddMinutes(59).AddSeconds(59).AddMilliseconds(59), isEntity);
                case DateTimeFilterRules.ThisWeek:
                    // With offset This, the range runs from the most recent Sunday through the
                    // Saturday after it, as GetWeekSpan computes.
                    this.GetWeekSpan(RuleDateNode.PeriodOffset.This, out dtStart, out dtEnd);
                    return columnKey + ">=" + this.SQLEncodeDate(dtStart, isEntity) + " AND " + 
                        columnKey + "<=" + this.SQLEncodeDate(dtEnd, isEntity);
                case DateTimeFilterRules.LastWeek:
                    // Last moves the week window back 7 days, and Next below moves it forward 7.
                    this.GetWeekSpan(RuleDateNode.PeriodOffset.Last, out dtStart, out dtEnd);
                    return columnKey + ">=" + this.SQLEncodeDate(dtStart, isEntity) + " AND " + 
                        columnKey + "<=" + this.SQLEncodeDate(dtEnd, isEntity);
                case DateTimeFilterRules.NextWeek:
                    this.GetWeekSpan(RuleDateNode.PeriodOffset.Next, out dtStart, out dtEnd);
                    return columnKey + ">=" + this.SQLEncodeDate(dtStart, isEntity) + " AND " + 
                        columnKey + "<=" + this.SQLEncodeDate(dtEnd, isEntity);
                case DateTimeFilterRules.ThisMonth:
                    // Month ranges start on day 1 and end on the month's last day; GetMonthSpan
                    // handles the wrap across a year boundary.
                    this.GetMonthSpan(RuleDateNode.PeriodOffset.This, out dtStart, out dtEnd);
                    return columnKey + ">=" + this.SQLEncodeDate(dtStart, isEntity) + " AND " + 
                        columnKey + "<=" + this.SQLEncodeDate(dtEnd, isEntity);
                case DateTimeFilterRules.NextMonth:
                    this.GetMonthSpan(RuleDateNode.PeriodOffset.Next, out dtStart, out dtEnd);
                    return columnKey + ">=" + this.SQLEncodeDate(dtStart, isEntity) + " AND " + 
                        columnKey + "<=" + this.SQLEncodeDate(dtEnd, isEntity);
                case DateTimeFilterRules.LastMonth:
                    this.GetMonthSpan(RuleDateNode.PeriodOffset.Last, out dtStart, out dtEnd);
                    return columnKey + ">=" + this.SQLEncodeDate(dtStart, isEntity) + " AND " + 
                        columnKey + "<=" + this.SQLEncodeDate(dtEnd, isEntity);
                case DateTimeFilterRules.ThisQuarter:
                    // Quarters are calendar quarters of three months, counted from January.
                    this.GetQuarterSpan(RuleDateNode.PeriodOffset.This, out dtStart, out dtEnd);
                    return columnKey + ">=" + this.SQLEncodeDate(dtStart, isEntity) + " AND " + 
                        columnKey + "<=" + this.SQLEncodeDate(dtEnd, isEntity);
                case DateTimeFilterRules.NextQuarter:
                    this.GetQuarterSpan(RuleDateNode.PeriodOffset.Next, out dtStart, out dtEnd);
                    return columnKey + ">=" + this.SQLEncodeDate(dtStart, isEntity) + " AND " + 
                        columnKey + "<=" + this.SQLEncodeDate(dtEnd, isEntity);
                case DateTimeFilterRules.LastQuarter:
                    this.GetQuarterSpan(RuleDateNode.PeriodOffset.Last, out dtStart, out dtEnd);
                    return columnKey + ">=" + this.SQLEncodeDate(dtStart, isEntity) + " AND " + 
                        columnKey + "<=" + this.SQLEncodeDate(dtEnd, isEntity);
                case DateTimeFilterRules.ThisYear:
                    // Year ranges run from January 1 to December 31 of the chosen year.
                    this.GetYearSpan(RuleDateNode.PeriodOffset.This, out dtStart, out dtEnd);
                    return columnKey + ">=" + this.SQLEncodeDate(dtStart, isEntity) + " AND " + 
                        columnKey + "<=" + this.SQLEncodeDate(dtEnd, isEntity);
                case DateTimeFilterRules.NextYear:
                    this.GetYearSpan(RuleDateNode.PeriodOffset.Next, out dtStart, out dtEnd);
                    return columnKey + ">=" + this.SQLEncodeDate(dtStart, isEntity) + " AND " + 
                        columnKey + "<=" + this.SQLEncodeDate(dtEnd, isEntity);
                case DateTimeFilterRules.LastYear:
                    this.GetYearSpan(RuleDateNode.PeriodOffset.Last, out dtStart, out dtEnd);
                    return columnKey + ">=" + this.SQLEncodeDate(dtStart, isEntity) + " AND " + 
                        columnKey + "<=" + this.SQLEncodeDate(dtEnd, isEntity);
                case DateTimeFilterRules.YearToDate:
                    // YearToDate starts on January 1 of the current year and ends at the end of
                    // today, not at the end of the year.
                    dtStart = new DateTime(DateTime.Today.Year, 1, 1);
                    return columnKey + ">=" + this.SQLEncodeDate(dtStart, isEntity) + " AND " + 
                        columnKey + "<=" + this.SQLEncodeDate(DateTime.Today.AddHours(23).AddMinutes(59).AddSeconds(59).AddMilliseconds(59), isEntity);
                case DateTimeFilterRules.IsNull:
                    // Null tests ignore the stored date, which the reset above has already
                    // cleared.
                    return columnKey + " IS NULL";
                case DateTimeFilterRules.IsNotNull:
                    return columnKey + " IS NOT NULL";
                default:
                    // Any rule value not listed produces an empty string, the same as All.
                    return "";
                }
        }

		/// <summary>
		/// Returns the LINQ filter rule string for this node.
		/// </summary>
		/// <param name="columnKey">The database column to apply this rule.</param>		
		public override string GetFilterRuleStringLQ(string columnKey)
		{
			// Only the fixed-date rules keep Value, matching the SQL form.
			if (this.Rule != DateTimeFilterRules.All && this.Rule != DateTimeFilterRules.After 
				&& this.Rule != DateTimeFilterRules.Before && this.Rule != DateTimeFilterRules.Equals && this.Rule != DateTimeFilterRules.DoesNotEqual)
			{
				this.Value = DateTime.MinValue;
			}

			DateTime dtStart;
			DateTime dtEnd;
			switch (this.Rule)
			{
				case DateTimeFilterRules.All:
					return "";
					// Fixed-date comparisons here use C#-style operators and a DateTime(...)
					// constructor expression, not a quoted string.
					case DateTimeFilterRules.After:
						if (this.Value == DateTime.MinValue)
							return "";
						return columnKey + " > " + this.LinqEncodeDate(this.Value);
					case DateTimeFilterRules.Before:
						if (this.Value == DateTime.MinValue)
							return "";
						return columnKey + " < " + this.LinqEncodeDate(this.Value);
				case DateTimeFilterRules.Equals:
					if (this.Value == DateTime.MinValue)
						return "";
					return columnKey + " == " + this.LinqEncodeDate(this.Value);
				case DateTimeFilterRules.DoesNotEqual:
					if (this.Value == DateTime.MinValue)
						return "";
					return columnKey + " != " + this.LinqEncodeDate(this.Value);
				case DateTimeFilterRules.Today:
					// Each half is parenthesized and joined with &&. LinqEncodeDate keeps only
					// whole seconds, so the end bound appears as hour 23, minute 59, second 59.
					return "(" + columnKey + " >= " + this.LinqEncodeDate(DateTime.Today) + ") && (" + columnKey + " <= " + this.LinqEncodeDate(DateTime.Today.AddHours(23).AddMinutes(59).AddSeconds(59).AddMilliseconds(59)) + ")";
				case DateTimeFilterRules.Tomorrow:
					return "(" + columnKey + " >= " + this.LinqEncodeDate(DateTime.Today.AddDays(1)) + ") && (" + columnKey + " <= " + this.LinqEncodeDate(DateTime.Today.AddDays(1).AddHours(23).AddMinutes(59).AddSeconds(59).AddMilliseconds(59)) + ")";
				case DateTimeFilterRules.Yesterday:
					return "(" + columnKey + " >= " + this.LinqEncodeDate(DateTime.Today.AddDays(-1)) + ") && (" + columnKey + "<=" + this.LinqEncodeDate(DateTime.Today.AddDays(-1).AddHours(23).AddMinutes(59).AddSeconds(59).AddMilliseconds(59)) + ")";
				case DateTimeFilterRules.ThisWeek:
					// The same span helpers as in the SQL form supply the bounds, so both forms
					// cover the same periods apart from the millisecond part.
					this.GetWeekSpan(RuleDateNode.PeriodOffset.This, out dtStart, out dtEnd);
					return "(" + columnKey + " >= " + this.LinqEncodeDate(dtStart) + ") && (" + columnKey + " <= " + this.LinqEncodeDate(dtEnd) + ")";
				case DateTimeFilterRules.LastWeek:
					this.GetWeekSpan(RuleDateNode.PeriodOffset.Last, out dtStart, out dtEnd);
					return "(" + columnKey + " >= " + this.LinqEncodeDate(dtStart) + ") && (" + columnKey + " <= " + this.LinqEncodeDate(dtEnd) + ")";
				case DateTimeFilterRules.NextWeek:
					this.GetWeekSpan(RuleDateNode.PeriodOffset.Next, out dtStart, out dtEnd);
					return "(" + columnKey + " >= " + this.LinqEncodeDate(dtStart) + ") && (" + columnKey + "<=" + this.LinqEncodeDate(dtEnd) + ")";
				case DateTimeFilterRules.ThisMonth:
					this.GetMonthSpan(RuleDateNode.PeriodOffset.This, out dtStart, out dtEnd);
					return "(" + columnKey + " >= " + this.LinqEncodeDate(dtStart) + ") && (" + columnKey + " <= " + this.LinqEncodeDate(dtEnd) + ")";
				case DateTimeFilterRules.NextMonth:
					this.GetMonthSpan(RuleDateNode.PeriodOffset.Next, out dtStart, out dtEnd);
					return "(" + columnKey + " >= " + this.LinqEncodeDate(dtStart) + ") && (" + columnKey + " <= " + this.LinqEncodeDate(dtEnd) + ")";
				case DateTimeFilterRules.LastMonth:
					this.GetMonthSpan(RuleDateNode.PeriodOffset.Last, out dtStart, out dtEnd);
					return "(" + columnKey + " >= " + this.LinqEncodeDate(dtStart) + ") && (" + columnKey + " <= " + this.LinqEncodeDate(dtEnd) + ")";
				case DateTimeFilterRules.ThisQuarter:
					this.GetQuarterSpan(RuleDateNode.PeriodOffset.This, out dtStart, out dtEnd);
					return "(" + columnKey + " >= " + this.LinqEncodeDate(dtStart) + ") && (" + columnKey + " <= " + this.LinqEncodeDate(dtEnd) + ")";
				case DateTimeFilterRules.NextQuarter:
					this.GetQuarterSpan(RuleDateNode.PeriodOffset.Next, out dtStart, out dtEnd);
					return "(" + columnKey + " >= " + this.LinqEncodeDate(dtStart) + ") && (" + columnKey + " <= " + this.LinqEncodeDate(dtEnd) + ")";
				case DateTimeFilterRules.LastQuarter:
					this.GetQuarterSpan(RuleDateNode.PeriodOffset.Last, out dtStart, out dtEnd);
					return "(" + columnKey + " >= " + this.LinqEncodeDate(dtStart) + ") && (" + columnKey + " <= " + this.LinqEncodeDate(dtEnd) + ")";
				case DateTimeFilterRules.ThisYear:
					this.GetYearSpan(RuleDateNode.PeriodOffset.This, out dtStart, out dtEnd);
					return "(" + columnKey + " >= " + this.LinqEncodeDate(dtStart) + ") && (" + columnKey + " <= " + this.LinqEncodeDate(dtEnd) + ")";
				case DateTimeFilterRules.NextYear:
					this.GetYearSpan(RuleDateNode.PeriodOffset.Next, out dtStart, out dtEnd);
					return "(" + columnKey + " >= " + this.LinqEncodeDate(dtStart) + ") && (" + columnKey + " <= " + this.LinqEncodeDate(dtEnd) + ")";
				case DateTimeFilterRules.LastYear:
					this.GetYearSpan(RuleDateNode.PeriodOffset.Last, out dtStart, out dtEnd);
					return "(" + columnKey + " >= " + this.LinqEncodeDate(dtStart) + ") && (" + columnKey + " <= " + this.LinqEncodeDate(dtEnd) + ")";
				case DateTimeFilterRules.YearToDate:
					dtStart = new DateTime(DateTime.Today.Year, 1, 1);
					// The upper bound is the end of today, matching the SQL YearToDate case.
					return "(" + columnKey + " >= " + this.LinqEncodeDate(dtStart) + ") && (" + columnKey + " <= " + this.LinqEncodeDate(DateTime.Today.AddHours(23).AddMinutes(59).AddSeconds(59).AddMilliseconds(59)) + ")";
				case DateTimeFilterRules.IsNull:
					// LINQ null tests compare with null directly, in place of the SQL IS NULL
					// form.
					return columnKey + "== null";
				case DateTimeFilterRules.IsNotNull:
					return columnKey + "!= null";
				default:
					// Unlisted rule values give no filter, as in the SQL form.
					return "";
			}
		}
        /// <summary>
        /// Returns the LINQ to DataSet filter rule string for this node.
        /// </summary>
        /// <param name="columnKey">The database column to apply this rule.</param>
        /// <param name="caseSensitive">bool value indicating case-sensitive comparison.</param>
        public override string GetFilterRuleStringLQ(string columnKey, bool caseSensitive)
        {
         // A case-sensitive request gets the SQL form from GetFilterRuleString rather than the
         // LINQ form; the flag has no other effect on date rules.
         if (caseSensitive) {
			  return GetFilterRuleString(columnKey);
		 }
		 else {
			  return GetFilterRuleStringLQ(columnKey);
		 }
        }

    /// <summary>
    /// Returns the Entity filter rule string for this node.
    /// </summary>
    /// <param name="columnKey">The database column to apply this rule.</param>		
    public override string GetFilterRuleStringEntity(string columnKey)
    {
      // true switches to EntityEncodeColumnName and DATETIME literals with seven fractional-second
      // digits.
      return GetFilterRuleStringInternal(columnKey, true);
    }

    /// <summary>
    /// Encodes the DateTime for SQL.
    /// </summary>
    /// <param name="date">The date.</param>
    /// <param name="isEntity">true if is entity.</param>
    /// <returns>date in c# format.</returns>
	private string SQLEncodeDate(DateTime date, bool isEntity)
	{
      if (isEntity) {
        // This uses a fixed year-month-day and hour-minute-second pattern with seven fractional
        // digits, so the milliseconds added by the end-of-day arithmetic are carried into the
        // literal.
        return "DATETIME '" + date.ToString("yyyy-MM-dd HH:mm:ss.fffffff", System.Globalization.CultureInfo.CurrentCulture) + "'";
      }

		// The non-entity literal uses the current culture's default date format, so the quoted
		// text depends on the culture of the running thread.
		return "'" + date.ToString(System.Globalization.CultureInfo.CurrentCulture) + "'";
	}

	/// <summary>
	/// Encodes the DateTime for linq.
	/// </summary>
	/// <param name="date">The DateTime.</param>
	/// <returns>The date.</returns>
	private string LinqEncodeDate(DateTime date)
	{
		// Only year through second are emitted, so milliseconds never appear in the LINQ form.
		return "DateTime(" + date.Year + "," + date.Month + "," + date.Day + "," + date.Hour + "," + date.Minute + "," + date.Second + ")";
	}
    
    /// <summary>
    /// Returns the starting and ending days of the year relative to the offset.
    /// </summary>
    /// <param name="offset">The offset to the this, next, or last year.</param>
    /// <param name="fromDate">'From' date.</param>
    /// <param name="toDate">'To' date.</param>
    private void GetYearSpan(RuleDateNode.PeriodOffset offset, out DateTime fromDate, out DateTime toDate) {
      int year = DateTime.Today.Year;
      // Offset This leaves the year unchanged; only Next and Last step it.
      switch (offset) {
        case RuleDateNode.PeriodOffset.Next:
          year++;
          break;
        case RuleDateNode.PeriodOffset.Last:
          year--;
          break;
      }
      fromDate = new DateTime(year, 1, 1);
      // December always has 31 days, so the range ends on December 31 at 23 h 59 min 59 s and 59
      // ms.
      toDate = new DateTime(year, 12, DateTime.DaysInMonth(year, 12)).AddHours(23).AddMinutes(59).AddSeconds(59).AddMilliseconds(59);
    }

    /// <summary>
    /// Returns the starting and ending days of the quarter relative to the offset.
    /// </summary>
    /// <param name="offset">The offset to the this, next, or last quarter.</param>
    /// <param name="fromDate">'From' date.</param>
    /// <param name="toDate">'To' date.</param>
    private void GetQuarterSpan(RuleDateNode.PeriodOffset offset, out DateTime fromDate, out DateTime toDate) {
      // The month divided by three and rounded up gives the quarter: months 1 to 3 give 1, and
      // month 8 gives ceil(2.67) = 3.
      double quarter = Math.Ceiling((double)DateTime.Today.Month / 3.0);
      int year = DateTime.Today.Year;
      switch (offset) {
        case RuleDateNode.PeriodOffset.Next:
          // Stepping forward past quarter 4 wraps to quarter 1 of the next year, and stepping back
          // from quarter 1 wraps to quarter 4 of the previous year.
          if (quarter == 4.0)
          {
            quarter = 1.0;
            year++;
          }
          else {
            quarter++;
          }
          break;
        case RuleDateNode.PeriodOffset.Last:
          if (quarter == 1.0)
          {
            quarter = 4.0;
            year--;
          }
          else {
            quarter--;
          }
          break;
      }
      // Quarter times three is the quarter's last month, and two less is its first: quarter 3
      // gives months 7 to 9, ending on day DaysInMonth(year, 9) = 30.
      int datequarter = ((int)quarter) * 3;
      int dstart = datequarter - 2;
      fromDate = new DateTime(year, dstart, 1);
      toDate = new DateTime(year, datequarter, DateTime.DaysInMonth(year, datequarter)).AddHours(23).AddMinutes(59).AddSeconds(59).AddMilliseconds(59);
    }

    /// <summary>
    /// Returns the starting and ending days of the month relative to the offset.
    /// </summary>
    /// <param name="offset">The offset to the this, next, or last month.</param>
    /// <param name="fromDate">'From' date.</param>
    /// <param name="toDate">'To' date.</param>
    private void GetMonthSpan(RuleDateNode.PeriodOffset offset, out DateTime fromDate, out DateTime toDate) {
      int dmonth = DateTime.Today.Month;
      int dyear = DateTime.Today.Year;
      switch (offset) {
        case RuleDateNode.PeriodOffset.Next:
          // December stepped forward wraps to January of the next year, and January stepped back
          // wraps to December of the previous year.
          if (dmonth == 12)
          {
            dmonth = 1;
            dyear++;
          }
          else {
            dmonth++;
          }
          break;
        case RuleDateNode.PeriodOffset.Last:
          if (dmonth == 1)
          {
            dmonth = 12;
            dyear--;
          }
          else {
            dmonth--;
          }
          break;
      }
      // DaysInMonth accounts for leap years, so month 2 ends on day 29 in a leap year and on day
      // 28 otherwise.
      int days = DateTime.DaysInMonth(dyear, dmonth);
      fromDate = new DateTime(dyear, dmonth, 1);
      toDate = new DateTime(dyear, dmonth, days).AddHours(23).AddMinutes(59).AddSeconds(59).AddMilliseconds(59);
    }

    /// <summary>
    /// Returns the starting and ending days of the week relative to the offset.
    /// </summary>
    /// <param name="offset">The offset to the this, next, or last week.</param>
    /// <param name="fromDate">'From' date.</param>
    /// <param name="toDate">'To' date.</param>
    private void GetWeekSpan(RuleDateNode.PeriodOffset offset, out DateTime fromDate, out DateTime toDate) {
      // DayOfWeek numbers Sunday 0 through Saturday 6, so the negated value reaches this week's
      // Sunday; on a Wednesday (3) it is -3. The culture's first day of week is not consulted.
      int offDegree = -(int)DateTime.Today.DayOfWeek;
      int weekDegree;
      switch (offset) {
        case RuleDateNode.PeriodOffset.Next:
          // Next and Last move the Sunday start by a whole week; This keeps it.
          weekDegree = 7;
          break;
        case RuleDateNode.PeriodOffset.Last:
          weekDegree = -7;
          break;
        default:
          weekDegree = 0;
          break;
      }
      fromDate = DateTime.Today.AddDays(offDegree + weekDegree);
      // Six days after the Sunday start is Saturday, and the end takes the same 23 h 59 min 59 s
      // 59 ms offset used elsewhere.
      toDate = fromDate.AddDays(6).AddHours(23).AddMinutes(59).AddSeconds(59).AddMilliseconds(59);
    }

		// IStateManager support
		#region IStateManager support
		
		/// <summary>
		/// Count of properties saved seperately - gets the properties of the FilteringCondition grid.
		/// </summary>
		protected override int PropCount { get { return 2; } }


		/// <summary>
		/// Serializes this node's view state relative to its attachment point
		/// </summary>
		protected override object SaveViewState() 
		{			
			// LoadViewState reads these entries by position, so their order must stay the same:
			// base state, encoded string, parsed date, rule.
			ArrayList state = new ArrayList();
			state.Add(base.SaveViewState());
			state.Add(this.ValueInternal);
			// The date is saved twice, once as the stored string and once as parsed by the Value
			// getter, which throws if the string has non-integer parts.
			state.Add(this.Value);
			state.Add(this.Rule);
			return state;
		}


		/// <summary>
		///  Used to set state of filtering node via an object
		/// </summary>
		/// <param name="state"> Filtering node state</param>
		protected override void LoadViewState(object state) 
		{
			ArrayList stateArray = (ArrayList)state;
			base.LoadViewState(stateArray[0]);

			// A null entry is skipped and leaves the current value in place; a non-null entry of
			// another type makes the cast throw.
			if (stateArray[1] != null)
				this.ValueInternal = (string)stateArray[1];
			// Restoring Value after ValueInternal rewrites the same slot from the DateTime, so
			// this later entry wins, again without sub-millisecond detail.
			if (stateArray[2] != null)
				this.Value = (DateTime)stateArray[2];
			// The rule is restored last and does not depend on the other entries.
			if (stateArray[3] != null)
				this.Rule = (DateTimeFilterRules)stateArray[3];
		}
		#endregion //IStateManager support
	}
}
