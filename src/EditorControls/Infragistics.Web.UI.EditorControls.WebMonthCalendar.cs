/*
 * Builds the server side of a month calendar control. Calculate derives the visible grid into
 * fields: first cell, month length, today's cell, week numbers, localized day and month names, and
 * the title pattern. SaveClientProperties packs those fields and the control's settings into
 * comma-separated strings for the client script, so Calculate must run before rendering. On
 * postback, LoadAdditionalClientState parses the client's state string and updates the visible
 * month, enabled, read-only and selection. It also queues change events, which
 * RaisePostDataChangedEvent raises later in order. Hot-key text such as a modifier plus a key name
 * is turned into numeric codes for the client.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Globalization;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.Xml.XPath;
namespace Infragistics.Web.UI.EditorControls {
	/// <summary>
	/// Holds the calendar's per-request layout state and translates between the server control and
	/// its client script; most fields below are filled by Calculate and read by the Render methods.
	/// </summary>
	internal class CalendarRunBot : Infragistics.Web.UI.Framework.RunBot {
	        /// <summary>
	        /// Default next/previous button image file names, used by GetUrl when the matching
	        /// button URL is empty.
	        /// </summary>
	        internal const string DefaultNextImage = "igmc_next.gif";
	        internal const string DefaultPrevImage = "igmc_prev.gif";
	
	        internal const string DefaultHoverNextImage = "igmc_nextHover.gif";
	
	        internal const string DefaultHoverPrevImage = "igmc_prevHover.gif";
	
	        internal const string DefaultPressedNextImage = "igmc_nextPress.gif";
	
	        internal const string DefaultPressedPrevImage = "igmc_prevPress.gif";
	
	        /// <summary>
	        /// Field separator for the packed strings sent to the client, and for splitting the
	        /// client state and hot-key lists.
	        /// </summary>
	        private const char Sep1 = ',';

        /// <summary>
        /// Null when the control passed to the constructor is not a WebMonthCalendar, because the
        /// cast uses as.
        /// </summary>
        private WebMonthCalendar _calendar;

        // Members preset in calculate()
        //
        internal DateTime date;

        /// <summary>
        /// Date of the grid's first cell (row 0, column 0); it is date minus firstDay days, so it
        /// can fall in the previous month.
        /// </summary>
        internal DateTime date0;
        /// <summary>
        /// Last day of the month before the visible one.
        /// </summary>
        internal DateTime monthBefore;
        /// <summary>
        /// First day of the month after the visible one, except for the last month of year 9999,
        /// where it stays on day 28.
        /// </summary>
        internal DateTime monthAfter;
        /// <summary>
        /// Number of days in the visible month.
        /// </summary>
        internal int numOfDays = 30;
        /// <summary>
        /// Zero-based day index of today counted from the first of the visible month, or -100 when
        /// today is not rendered.
        /// </summary>
        internal int toDay = -100;
        /// <summary>
        /// Weekday, as a DayOfWeek value 0..6, that starts each grid row.
        /// </summary>
        internal int dow;
        /// <summary>
        /// Number of cells in the first row taken by days of the previous month.
        /// </summary>
        internal int firstDay;

        /// <summary>
        /// The array of 3-char strings
        /// </summary>
        internal string[] monthsShort;

        /// <summary>
        /// Full month names indexed by the culture's month number minus one.
        /// </summary>
        internal string[] months = new string[12];
        /// <summary>
        /// Day names indexed from Sunday (0) to Saturday (6).
        /// </summary>
        internal string[] dows = new string[7];

        internal string title;
        internal string css;

        /// <summary>
        /// Weekend days as column positions relative to dow; values of 7 or more are kept as given.
        /// </summary>
        internal int weekEnd1 = -1;
        internal int weekEnd2 = -1;

        /// <summary>
        /// Cell offset of MinDate from date0; stays -2 unless MinDate falls on or after date0.
        /// </summary>
        internal int minDate = -2;
        /// <summary>
        /// Cell offset of MaxDate from date0, or -1 when MaxDate precedes date0; stays 100 when not
        /// computed.
        /// </summary>
        internal int maxDate = 100;

        internal bool yearFirst;
        /// <summary>
        /// Difference between the culture calendar's year and the Gregorian year for today.
        /// </summary>
        internal int yearFix;

        /// <summary>
        /// Six week numbers, one per grid row, filled only when week numbers are enabled.
        /// </summary>
        internal int[] weekNumbers;
        internal bool weekNumbersOn;
        /// <summary>
        /// Selection flags for grid cells, as returned by SelectedDates for a grid starting at
        /// date0.
        /// </summary>
        internal bool[] selectedIndexes;
        /// <summary>
        /// Title pattern in which the month token is replaced by # or ## and the year token by %.
        /// </summary>
        internal string monthYearPattern;

        public CalendarRunBot(IControlMain iControlMain) : base(iControlMain) {
            this._calendar = iControlMain as WebMonthCalendar;
        }

        /// <summary>
        /// Names the client object after the control's ClientID and sets the client class it is
        /// created as.
        /// </summary>
        protected internal override void PopulateScriptDescriptor(ScriptBehaviorDescriptor descriptor) {
		        base.PopulateScriptDescriptor(descriptor);
		        ScriptBehaviorDescriptor behavior = descriptor;
		        
		        behavior.Name = this.Control.ClientID;
		        string clientType = "Infragistics.Web.UI.WebMonthCalendar";
		        
		        behavior.Type = clientType;
		    }
		protected override void RegisterScripts(System.Collections.Generic.List<System.Web.UI.ScriptReference> scriptReferences) {
		        scriptReferences.Add(this.ResolveScriptReference("Infragistics.Web.UI.SharedScripts", "Infragistics.Web.UI.SharedScripts_obf", "igAnimation.js"));
		        scriptReferences.Add(this.ResolveScriptReference("Infragistics.Web.UI.EditorControls.WebMonthCalendar.js", "Infragistics.Web.UI.EditorControls.WebMonthCalendar.js_obf", "igCalendar.js"));
		    }
		/// <summary>
		/// Each client property is built in the same builder, and resetting Length to 0 between
		/// passes keeps one string from leaking into the next. Values such as dow, the weekend
		/// columns, month names and monthYearPattern come from Calculate, so it must have run
		/// first.
		/// </summary>
		protected override void SaveClientProperties() {
            StringBuilder builder = new StringBuilder();
            RenderDates(builder);
            WriteClientOnlyProperty("dates", builder.ToString());

            builder.Length = 0;
            RenderScriptMain(builder);
            WriteClientOnlyProperty("prop", builder.ToString());

            builder.Length = 0;
            RenderStrings(builder);
            WriteClientOnlyProperty("str", builder.ToString());

            builder.Length = 0;
            RenderImages(builder);
            // RenderImages leaves the builder empty when the default buttons are not shown, so img
            // is sent only when URLs were written.
            if (builder.Length > 2)
                WriteClientOnlyProperty("img", builder.ToString());

            String customDays = _calendar.CustomDays.GetValue();
            if (customDays.Length > 5)
                WriteClientOnlyProperty("cd", customDays);

            WriteClientOnlyProperty("anim", _calendar.ListAnimation.SaveToClient());
            // Only title formats other than MonthAndYear send the pattern computed by Calculate.
            if (_calendar.TitleFormat != CalendarTitleFormat.MonthAndYear)
                WriteClientOnlyProperty("myp", this.monthYearPattern);

            DateTime tomorrow = DateTime.Now.AddDays(1);
            String todayValue = tomorrow.Day.ToString(System.Globalization.CultureInfo.InvariantCulture);
            String footer = _calendar.FooterContent;
            if (footer.Length > 0 && footer.IndexOf("{0") >= 0) {
                todayValue +=
                    "=" + string.Format(
                    this._calendar.Culture0, footer, tomorrow.AddDays(1)
                ) + "=" + string.Format(
                    this._calendar.Culture0, footer, tomorrow.AddDays(-1)
                ) + "=" + footer;
            }
            WriteClientOnlyProperty("tday", todayValue);
            WriteClientOnlyProperty("tdyDateTimeFormat",
                this._calendar.Culture0.DateTimeFormat);
            base.SaveClientProperties();
        }

        /// <summary>
        /// Writes the visible year and month, then MinDate year, month and day, then MaxDate year,
        /// month and day, then the selected-dates value, all comma separated. For example, visible
        /// month 5 of year Y with no MaxDate gives "Y,5,minY,minM,minD,9999,12,31,sel".
        /// </summary>
        private void RenderDates(StringBuilder str) {
            WebMonthCalendar calendar = this._calendar;
            DateTime date = calendar.GetVisibleMonth(false);
            str.Append(date.Year)
                .Append(Sep1).Append(date.Month);
            date = calendar.MinDate;
            str.Append(Sep1).Append(date.Year)
                .Append(Sep1).Append(date.Month)
                .Append(Sep1).Append(date.Day);
            date = calendar.MaxDate;
            // An unset MaxDate holds DateTime.MinValue; it is sent as DateTime.MaxValue, so the
            // client receives the largest possible bound.
            if (DateTime.MinValue.Equals(date)) // Max date is not set
                date = DateTime.MaxValue;
            str.Append(Sep1).Append(date.Year)
                .Append(Sep1).Append(date.Month)
                .Append(Sep1).Append(date.Day);
            str.Append(Sep1);
            str.Append(calendar.SelectedDates.GetValue());
        }

        /// <summary>
        /// Packs behavior flags, drop-down sizes, week rule, first day, next/prev format, year
        /// offset, hot keys, validation group, weekend columns and CSS classes into one
        /// comma-separated string. Fields are identified only by position, so their order must not
        /// change.
        /// </summary>
        private void RenderScriptMain(StringBuilder str) {
            WebMonthCalendar calendar = this._calendar;
            // Bit flags: 1 enabled, 2 enabled parents, 4 allow null, 8 change month on click (only
            // when other-month days are visible), 16 hide other-month days, and selection type
            // times 32. Then 128 focus, 256 read-only, 512 client selection handlers, 1024 auto
            // postback on selection (only without client handlers), 2048 validation. For example,
            // enabled plus read-only with selection type 1 gives 1+32+256=289.
            int num = calendar.Enabled ? 1 : 0;
            if (calendar.EnabledParents) num += 2;
            if (calendar.AllowNull) num += 4;
            if (calendar.HideOtherMonthDays) num += 16;
            else {
                if (calendar.ChangeMonthToDateClicked) num += 8;
            }
            int selectionType = (int)calendar.SelectionType;
            if (selectionType > 0) num += selectionType * 32;
            if (calendar.setFocus)
                num += 128;
            if (calendar.ReadOnly) num += 256;
            if (calendar.ClientEvents.SelectionChanged.Length > 0 ||
                calendar.ClientEvents.SelectionChanging.Length > 0)
                num += 512;
            else if (calendar.AutoPostBackFlags.SelectionChanged != AutoPostBackFlag.Off) {
                num += 1024;
            }

            if (calendar.CausesValidation) num += 2048;

            str.Append(num).Append(Sep1);
            // The year column count is sent as 0 when the year drop-down is disabled; the row
            // count is sent either way, and likewise the month column count becomes 0 when that
            // drop-down is off.
            str.Append(calendar.EnableYearDropDown ? calendar.DropDownYearColumns : 0);
            str.Append(Sep1);
            str.Append(calendar.DropDownYearRows);
            str.Append(Sep1);
            str.Append(calendar.EnableMonthDropDown ? calendar.DropDownMonthColumns : 0);
            str.Append(Sep1);
            // Week rule code: 0 when week numbers are off, 1 for FirstDay, 4 for FirstFourDayWeek
            // and 7 for any other rule.
            num = 0;
            if (calendar.EnableWeekNumbers) {
                CalendarWeekRule weekRule = calendar.WeekRule;
                if (weekRule == CalendarWeekRule.FirstDay)
                    num = 1;
                else if (weekRule == CalendarWeekRule.FirstFourDayWeek)
                    num = 4;
                else num = 7;
            }
            str.Append(num).Append(Sep1);
            str.Append(dow).Append(Sep1);
            num = 0;
            // Next/prev format code: 1 for short month names, 2 for full month names, and 0 for
            // other formats or when the buttons are hidden.
            if (calendar.ShowNextPrevMonth) {
                switch (calendar.NextPrevFormat) {
                    case NextPrevFormat.ShortMonth:
                        num = 1;
                        break;
                    case NextPrevFormat.FullMonth:
                        num = 2;
                        break;
                }
            }
            str.Append(num).Append(Sep1);

            // Formats the current year in the control's culture and, when the result has 3 or 4
            // characters that are all digits, appends that year minus the Gregorian year. Any
            // other result leaves this field empty.
            DateTime now = DateTime.Now;
            String year = now.ToString("yyyy", calendar.Culture);

            int digit = 1;
            int dig2 = 0;
            int j = year.Length;
            if (j > 2 && j < 5) {
                // Digits are read from the right; j ends at -1 only when every character was a
                // digit, because a break leaves j at the index of the non-digit, and a length
                // outside 3..4 leaves j at the length.
                while (j-- > 0) {
                    char ch = year[j];
                    if (!Char.IsDigit(ch)) break;
                    dig2 += digit * (ch - '0');
                    digit *= 10;
                }
            }
            if (j == -1)
                str.Append(dig2 - now.Year);


            str.Append(Sep1);
            // Each drop-down hot-key field is empty when that drop-down is off, '1' when it is on
            // with no hot key set, and otherwise colon-joined key codes.
            CalendarHotKeys hotkeys = calendar.HotKeys;
            if (calendar.EnableMonthDropDown) {
                year = hotkeys.OpenListOfMonths;
                if (year.Length > 0)
                    AppendDropDownHotKeys(str, year);
                else
                    str.Append('1');
            }
            str.Append(Sep1);
            if (calendar.EnableYearDropDown) {
                year = hotkeys.OpenListOfYears;
                if (year.Length > 0)
                    AppendDropDownHotKeys(str, year);
                else str.Append('1');
            }
            str.Append(Sep1);
            // The year-group list also requires the year drop-down to be enabled.
            if (calendar.EnableYearGroupDropDown && calendar.EnableYearDropDown) {
                year = hotkeys.OpenListOfYearGroups;
                if (year.Length > 0)
                    AppendDropDownHotKeys(str, year);
                else str.Append('1');
            }
            str.Append(Sep1);
            // The remaining hot keys are always written; an empty setting yields an empty field.
            AppendDropDownHotKeys(str, hotkeys.OpenNextList); str.Append(Sep1);
            AppendDropDownHotKeys(str, hotkeys.OpenPreviousList); str.Append(Sep1);
            AppendDropDownHotKeys(str, hotkeys.NextRange); str.Append(Sep1);
            AppendDropDownHotKeys(str, hotkeys.PreviousRange); str.Append(Sep1);
            AppendDropDownHotKeys(str, hotkeys.SelectToday); str.Append(Sep1);
            AppendDropDownHotKeys(str, hotkeys.ShowToday);

            str.Append(Sep1);
            str.Append(calendar.ValidationGroup);
            str.Append(Sep1);
            str.Append(this.weekEnd1).Append(Sep1);
            str.Append(this.weekEnd2).Append(Sep1);

            CalendarCssClasses cssc = calendar.CssClasses;
            // Each number passed here is the position of the same-named role in the array built by
            // AppStyleInfo (Day 12, WeekendDay 14, SelectedItem 24), so both lists must change
            // together. Every class entry, including the last, is followed by a separator.
            str.Append(StyleBot.GetCssClassAttribute(cssc.DayCssClass, 12)).Append(Sep1);
            str.Append(StyleBot.GetCssClassAttribute(cssc.WeekendDayCssClass, 14)).Append(Sep1);
            str.Append(StyleBot.GetCssClassAttribute(cssc.OtherMonthDayCssClass, 15)).Append(Sep1);
            str.Append(StyleBot.GetCssClassAttribute(cssc.TodayDayCssClass, 16)).Append(Sep1);
            str.Append(StyleBot.GetCssClassAttribute(cssc.SelectedDayCssClass, 18)).Append(Sep1);
            str.Append(StyleBot.GetCssClassAttribute(cssc.WeekNumberCssClass, 13)).Append(Sep1);

            str.Append(StyleBot.GetCssClassAttribute(cssc.HoverDayCssClass, 17)).Append(Sep1);
            str.Append(StyleBot.GetCssClassAttribute(cssc.FocusDayCssClass, 19)).Append(Sep1);
            str.Append(StyleBot.GetCssClassAttribute(cssc.DisabledDayCssClass, 20)).Append(Sep1);

            str.Append(StyleBot.GetCssClassAttribute(cssc.HoverNextPrevButtonCssClass, 7)).Append(Sep1);
            str.Append(StyleBot.GetCssClassAttribute(cssc.PressedNextPrevButtonCssClass, 8)).Append(Sep1);

            str.Append(StyleBot.GetCssClassAttribute(cssc.HoverMonthYearCssClass, 10)).Append(Sep1);
            str.Append(StyleBot.GetCssClassAttribute(cssc.PressedMonthYearCssClass, 11)).Append(Sep1);

            str.Append(StyleBot.GetCssClassAttribute(cssc.HoverFooterCssClass, 3)).Append(Sep1);
            str.Append(StyleBot.GetCssClassAttribute(cssc.PressedFooterCssClass, 4)).Append(Sep1);
            str.Append(StyleBot.GetCssClassAttribute(cssc.DropDownListCssClass, 21)).Append(Sep1);
            str.Append(StyleBot.GetCssClassAttribute(cssc.ListItemCssClass, 22)).Append(Sep1);
            str.Append(StyleBot.GetCssClassAttribute(cssc.HoverListItemCssClass, 23)).Append(Sep1);
            str.Append(StyleBot.GetCssClassAttribute(cssc.SelectedListItemCssClass, 24)).Append(Sep1);
        }

        /// <summary>
        /// Converts a comma-separated hot-key list and joins the non-zero codes with ':'. For
        /// example, "Ctrl+M,Alt+Up" gives "2077:4038"; entries that convert to 0 are dropped
        /// without leaving an extra colon.
        /// </summary>
        internal static void AppendDropDownHotKeys(StringBuilder str, String prop) {
            if (prop.Length == 0)
                return;

            String[] props = prop.Split(Sep1);
            bool done = false;
            for (int i = 0; i < props.Length; i++) {
                int hotKey = ConvertHotKeyToClientValue(props[i]);
                if (hotKey != 0) {
                    if (done) str.Append(':');
                    str.Append(hotKey);
                    done = true;
                }
            }
        }

        /// <summary>
        /// Converts a string representation of the hot key value to an integer number with Shift+Ctrl+Alt+ flags:
        ///    Shift is added 1000
        ///    Ctrl is added 2000
        ///    Alt is added 4000
        ///    function keys "F1" ... "F15" substituted with numbers 112..126
        ///           "Up","Down","left","Right" with   37..40 numbers
        ///           "Space"  32
        ///           "Home"  36
        ///           "PageUp"  33
        ///           "PageDown"  34
        ///           "End"  35
        ///           "Enter"  13
        ///           "Esc"  27
        ///           "Back"   8
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        internal static int ConvertHotKeyToClientValue(String key) {
            // Modifier names are removed after upper-casing, and keyLength is reduced by each
            // name's length so it tracks what remains. Plus signs and spaces are then stripped
            // only if more than one character is left, so a bare "+" stays as char code 43. An
            // unknown key name adds 0, so "Ctrl+Foo" still returns 2000.
            int keyLength = key.Length;
            if (keyLength < 1)
                return 0;
            int result = 0;
            int pos = -1;
            key = key.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
            if (key.IndexOf("SHIFT") >= 0) {
                result += 1000;
                key = key.Replace("SHIFT", "");
                keyLength -= 5;
            }
            if (key.IndexOf("CTRL") >= 0) {
                result += 2000;
                key = key.Replace("CTRL", "");
                keyLength -= 4;
            }
            if (key.IndexOf("ALT") >= 0) {
                result += 4000;
                key = key.Replace("ALT", "");
                keyLength -= 3;
            }

            if (keyLength > 1)
                key = key.Replace("+", "").Replace(" ", "");
            keyLength = key.Length;

            if (keyLength < 1)
                return 0;

            // Afterwards pos is the number of leading digits; 2 or 3 leading digits are parsed as
            // a raw key code ("Shift+113" gives 1113), and 4 or more return 0.
            for (; (pos += 1) < keyLength && char.IsDigit(key[pos]); ) {
            }

            if (pos > 3)
                return 0;

            // With fewer than two leading digits, a one-character key uses its char code ("5"
            // gives 53, "M" gives 77), and a longer name goes through HotKeyFlags. Results above
            // 999 return 0, so they never reach the modifier range.
            if (pos < 2) {
                if (keyLength > 1)
                    pos = HotKeyFlags(key);
                else
                    pos = key[0];
                if (pos > 999) return 0;
                return result + pos;
            }
            return result + int.Parse(key.Substring(0, pos),
                System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Arrow keys, Space, Esc and Back match by prefix; Home, PageUp, PageDown, End and Enter
        /// only match exactly. "F" followed by one or two digits maps to 111 plus the number, so F1
        /// is 112 and F12 is 123. Anything else gives 0. The caller only passes keys of two or more
        /// characters, so key[1] exists.
        /// </summary>
        private static int HotKeyFlags(String key) {
            if (key.StartsWith("UP"))
                return 38;
            if (key.StartsWith("DOWN"))
                return 40;
            if (key.StartsWith("LEFT"))
                return 37;
            if (key.StartsWith("RIGHT"))
                return 39;
            if (key.StartsWith("SPACE"))
                return 32;
            if (key.Equals("HOME"))
                return 36;
            if (key.Equals("PAGEUP"))
                return 33;
            if (key.Equals("PAGEDOWN"))
                return 34;
            if (key.Equals("END"))
                return 35;
            if (key.Equals("ENTER"))
                return 13;
            if ((key[0] == 'F') && char.IsDigit(key[1])) {
                if (key.Length == 2 || (key.Length == 3 && char.IsDigit(key[2]))) {
                    return 111 +
                        int.Parse(key.Substring(1),
                        System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            if (key.StartsWith("ESC"))
                return 27;
            if (key.StartsWith("BACK"))
                return 8;
            return 0;
        }

        #region "Strings - 12 months"

        /// <summary>
        /// Writes the 12 full month names, each followed by a comma, then, when short names exist,
        /// the 12 short names comma-joined. The client therefore gets 24 fields, or 12 plus a
        /// trailing empty one when there are no short names.
        /// </summary>
        private void RenderStrings(StringBuilder str) {
            for (int i = 0; i < 12; ++i)
                FilterComaAndQuot(str, this.months[i])
                    .Append(',');
            if (this.monthsShort != null)
                for (int i = 0; i < 12; ++i) {
                    if (i > 0) str.Append(',');
                    FilterComaAndQuot(str, this.monthsShort[i]);
                }
        }

        #endregion "Strings"

        #region "URLs - 4 strings"

        /// <summary>
        /// Only the hover and pressed URLs are sent, in the order previous hover, previous pressed,
        /// next hover, next pressed. Nothing is written when the header or the next/prev buttons
        /// are hidden, or when the previous button shows text.
        /// </summary>
        private void RenderImages(StringBuilder str) {
            WebMonthCalendar calendar = this._calendar;
            if (!calendar.ShowHeader ||
                !calendar.ShowNextPrevMonth ||
                calendar.PreviousMonthButton.Text.Length > 0)
                return;

            str.Append(GetUrl(true, 1)).Append(',');
            str.Append(GetUrl(true, 2)).Append(',');
            str.Append(GetUrl(false, 1)).Append(',');
            str.Append(GetUrl(false, 2));
        }

        #endregion "URLs"

        /// <summary>
        /// Trims the value and replaces double quotes with &amp;quot; and commas with &amp;coma;,
        /// so a name cannot split a packed field. An empty or whitespace-only value adds nothing,
        /// leaving an empty field.
        /// </summary>
        private StringBuilder FilterComaAndQuot(StringBuilder str, String val) {
            const string aquot = "&quot;";
            const string acoma = "&coma;";
            if (val.Length > 0) {
                val = val.Trim().Replace("\"", aquot).Replace(",", acoma);
                if (val.Length > 0)
                    str.Append(val);
            }
            return str;
        }
    

	
	
	public override void HandleOnInit(HttpContext context) {
            base.HandleOnInit(context);
        }

        protected internal override bool HandleLoadPostData(string postDataKey, NameValueCollection postCollection) {
            bool beenUpdated = base.HandleLoadPostData(postDataKey, postCollection);
            return beenUpdated;
        }

        /// <summary>
        /// The client state is two flag digits, a comma, then year, month and the selected dates
        /// separated by commas, e.g. "31,Y,M,dates". First digit: 1 date changed, 2 date clicked.
        /// Second digit: 1 enabled, 2 read-only, 4 focus. A non-digit flag character counts as 0,
        /// and a string shorter than two characters is ignored.
        /// </summary>
        protected override void LoadAdditionalClientState(object state) {
            string clientState = (state is string) ? (string)state : null;
            if (clientState == null || clientState.Length < 2)
                return;
            WebMonthCalendar calendar = this._calendar;
            int val = clientState[0] - '0';
            int flags = clientState[1] - '0';
            if (val < 0 || val > 9)
                val = 0;
            if (flags < 0 || flags > 9)
                flags = 0;
            bool dateChanged = (val & 1) == 1;
            bool dateClicked = (val & 2) == 2;
            bool enabled = (flags & 1) == 1;
            bool isRO = (flags & 2) == 2;
            bool focus = (flags & 4) == 4;

            // This is a 2nd attempt to focus
            if (focus)
                calendar.setFocus = true;
            if (isRO != calendar.ReadOnly)
                calendar.ReadOnly = isRO;
            if (enabled != calendar.Enabled)
                calendar.Enabled = enabled;
            // Searching from index 3 skips the comma after the flag digits, so the first hit ends
            // the year and the second ends the month; everything after that is the dates part.
            // With too few commas, pos2 is not above 3 and dates stays null.
            int pos2 = clientState.IndexOf(',', 3);
            pos2 = clientState.IndexOf(',', pos2 + 1);
            String dates = null;
            if (pos2 > 3) {
                dates = clientState.Substring(pos2 + 1);
                clientState = clientState.Substring(0, pos2);
            }
            String[] newState = clientState.Split(Sep1);
            DateTime dt;
            DateTime dt0 = calendar.VisibleMonth;
            // A year or month of 0 or less maps to DateTime.MinValue. Any change from the current
            // VisibleMonth updates it and queues VisibleMonthChanged with the new and old months.
            if (newState.Length > 2) {
                int year_ = int.Parse(newState[1],
                    System.Globalization.CultureInfo.InvariantCulture);
                int month_ = int.Parse(newState[2],
                    System.Globalization.CultureInfo.InvariantCulture);
                dt = year_ > 0 && month_ > 0 ? new DateTime(year_, month_, 1) : DateTime.MinValue;               
                if ((dt.Year != dt0.Year) || (dt.Month != dt0.Month)) {
                    calendar.VisibleMonth = dt; // Need to change this in server
                    EventList.Add(
                        new Pair(
                            "VisibleMonthChanged",
                            new CalendarVisibleMonthChangedEventArgs(dt, dt0)));
                }
            }
            // The previous selected date comes from control state. SelectedDateChanged is queued
            // when the client flagged a change or, in single selection mode, when the new selected
            // day differs from that previous date.
            Object saved = calendar.SelectedDateFromControlState;
            dt0 = (saved is DateTime) ? (DateTime)saved : DateTime.MinValue;
            calendar.SelectedDates.SetValue(dates, dateClicked);
            dt = calendar.SelectedDates.GetSelectedDate;
            if (dateChanged ||
                (calendar.SelectionType == CalendarSelectionType.Single &&
                    (dt.Year != dt0.Year || dt.Month != dt0.Month || dt.Day != dt0.Day)
                )) {
                EventList.Add(
                    new Pair(
                        "SelectedDateChanged",
                        new CalendarSelectedDateChangedEventArgs(dt, dt0)));
            }
        }

        /// <summary>
        /// Raises the queued events in the order LoadAdditionalClientState added them, so
        /// VisibleMonthChanged comes before SelectedDateChanged from the same postback.
        /// </summary>
        protected override void RaisePostDataChangedEvent() {
            foreach (Pair pair in EventList) {


                String eventName = pair.First as String;

                if (eventName != null) {
                    if (eventName.Equals("VisibleMonthChanged"))
                        this._calendar.OnVisibleMonthChanged(pair.Second as 
                            CalendarVisibleMonthChangedEventArgs);
                    if (eventName.Equals("SelectedDateChanged"))
                        this._calendar.OnSelectedDateChanged(pair.Second as
                             CalendarSelectedDateChangedEventArgs);
                }
            }
        }

        protected override bool DeferLoadPostDataProcessing {
            get { return false; }
        }
        /// <summary>
        /// Picks the button's normal (0), hover (1) or pressed (2) image URL, falls back to the
        /// default file name when that URL is empty, and resolves the result through StyleBot.
        /// </summary>
        internal String GetUrl(bool prev, int state) {
            String str = null;
            TextImageButton but = prev
                ? this._calendar.PreviousMonthButton : this._calendar.NextMonthButton;
            if (state == 0) { // Normal
                str = but.ImageUrl;
                if (str.Length == 0) {
                    str = prev ? DefaultPrevImage : DefaultNextImage;
                }
            }
            else if (state == 1) { // Hover
                str = but.HoverImageUrl;
                if (str.Length == 0) {
                    str = prev ? DefaultHoverPrevImage : DefaultHoverNextImage;
                }
            }
            else if (state == 2) { // Pressed
                str = but.PressedImageUrl;
                if (str.Length == 0) {
                    str = prev ? DefaultPressedPrevImage : DefaultPressedNextImage;
                }
            }
            return StyleBot.ResolveImageUrl(str, true);
        }

        /**
         * Calculates the current date and other time-related properties of the
         * calendar control. It should be called prior to rendering when state variables
         * (e.g., visibleMonth and selectedDates) had been changed on the server-side.
         * E.g., in the event handler like VisibleMonthChanged() and so on.
         */
        internal void Calculate() {
            WebMonthCalendar calendar = this._calendar;
            CultureInfo ci = calendar.Culture0;
            date = calendar.GetVisibleMonth(false);

            // Moves the date to the first of the visible month.
            date = new DateTime(this.date.Year, this.date.Month, 1);
        

            monthBefore = date.AddDays(-1);
            // Counting starts at 27 with monthAfter on day 28, and each step adds one day, so the
            // loop stops on the first of the next month with numOfDays equal to the month length.
            // A 30-day month steps to days 29 and 30 and then the 1st, ending at 30; a 28-day
            // February stops at once with 28.
            numOfDays = 27;
            monthAfter = new DateTime(date.Year, date.Month, 28);

            // The last month of year 9999 is set to 31 days directly, because stepping past its
            // end would exceed DateTime.MaxValue.
            if (date.Year == 9999 && date.Month == 12)
                numOfDays = 31;
            else {
                for (; ; ) {
                    monthAfter = monthAfter.AddDays(1);
                    if (++numOfDays > 31)
                        break;
                    if (monthAfter.Month != date.Month)
                        break;
                    continue;
                }
            }
            dow = (int)calendar.FirstDayOfWeek;
            // Values outside 0..6 fall back to the culture's first day of the week.
            if (dow < 0 || dow > 6) dow = (int)ci.DateTimeFormat.FirstDayOfWeek;

            // Weekend days become column positions. For example, Saturday (6) with rows starting
            // on Monday (1) gives (7+6-1)%7 = 5, and Sunday gives 6.
            weekEnd1 = (int)calendar.WeekendDays.DayOfWeek1;
            if (weekEnd1 < 7) weekEnd1 = (7 + weekEnd1 - dow) % 7;
            weekEnd2 = (int)calendar.WeekendDays.DayOfWeek2;
            if (weekEnd2 < 7) weekEnd2 = (7 + weekEnd2 - dow) % 7;

            weekNumbersOn = calendar.EnableWeekNumbers;
            if (weekNumbersOn) {
                CalendarWeekRule rule = calendar.WeekRule;
                weekNumbers = new int[6];
                // Row 0 gets the culture's week number for the 1st. In January, a value above 20
                // means the first row still belongs to the previous year's last week, so row 1 is
                // computed from a week later instead of adding one.
                weekNumbers[0] = ci.Calendar.GetWeekOfYear(date, rule, (DayOfWeek)dow);
                if (date.Month == 1 && weekNumbers[0] > 20) {
                    weekNumbers[1] = ci.Calendar.GetWeekOfYear(date.AddDays(6), rule, (DayOfWeek)dow);
                }
                else {
                    weekNumbers[1] = weekNumbers[0] + 1;
                }
                // In December (except year 9999, where adding 35 days would overflow), row 5 comes
                // from the calendar because it may wrap to week 1; other months count on from row
                // 1. If row 5 wrapped to 1, row 4 would be 0, so it is rebuilt as row 1 plus 3.
                if (date.Year < 9999 && date.Month == 12) {
                    weekNumbers[5] = ci.Calendar.GetWeekOfYear(date.AddDays(35), rule, (DayOfWeek)dow);
                }
                else {
                    weekNumbers[5] = weekNumbers[1] + 4;
                }
                weekNumbers[4] = weekNumbers[5] - 1;
                if (weekNumbers[4] < 1) weekNumbers[4] = weekNumbers[1] + 3;
                weekNumbers[2] = weekNumbers[1] + 1;
                weekNumbers[3] = weekNumbers[1] + 2;
            }
            // Number of leading previous-month cells. For example, the 1st on a Wednesday (3) with
            // Monday (1) rows gives 2, while the 1st on a Sunday (0) gives -1, which wraps to 6.
            firstDay = (int)date.DayOfWeek - dow;
            if (firstDay < 0) firstDay += 7;
            date0 = date.AddDays(-firstDay);

            this.selectedIndexes = calendar.SelectedDates.GetSelectedIndexes(date0);

            // MinDate and MaxDate become cell offsets from date0. MaxDate is only computed while
            // minDate is below 42, the cell count of six rows of seven days.
            DateTime dt = calendar.MinDate;
            if (!DateTime.MinValue.Equals(dt)) {
                if (dt >= date0) minDate = dt.Subtract(date0).Days;
            }
            dt = calendar.MaxDate;
            if (!DateTime.MinValue.Equals(dt) && minDate < 42) {
                if (dt < date0) maxDate = -1;
                else maxDate = dt.Subtract(date0).Days;
            }

            dt = DateTime.Today;
            toDay = -100; // -100 - not rendered
            if (dt.Year == date.Year && dt.Month == date.Month)
                toDay = dt.Day - 1; //i.e. the rendered day number is toDay + 1
            if (toDay < 0 && dt >= date0) {
                if (dt < monthBefore) {
                    toDay = dt.Day - date0.Day - firstDay;
                }
                else if (dt.Year == monthAfter.Year && dt.Month == monthAfter.Month) {
                    toDay = numOfDays + dt.Day - 1;
                }
            }
            yearFix = 0;
            yearFix = ci.Calendar.GetYear(dt) - dt.Year;

            int numOfChars = 0;
            if (this.dows == null)
                this.dows = new String[7];
            String format = "dddd";
            bool firstLetterWithCase = false;
            // Short uses abbreviated names; FirstLetter and FirstTwoLetters later cut the full
            // name to 1 or 2 characters; Shortest takes the first letter in lower case; any other
            // format keeps full names.
            switch (calendar.DayNameFormat) {
                case DayNameFormat.Short:
                    format = "ddd";
                    break;
                case DayNameFormat.FirstLetter:
                    numOfChars = 1;
                    break;
                case DayNameFormat.Shortest:
                    firstLetterWithCase = true;
                    numOfChars = 1;
                    break;
                case DayNameFormat.FirstTwoLetters:
                    numOfChars = 2;
                    break;
            }
            // Advances from today to the next Sunday, so dows[0] is always Sunday and dows[6]
            // Saturday, whatever dow is.
            while (dt.DayOfWeek != DayOfWeek.Sunday)
                dt = dt.AddDays(1);
            for (int day = 0; day < 7; ++day) {
                dows[day] = dt.ToString(format, ci);
                dt = dt.AddDays(1);
            }
            monthsShort = (calendar.NextPrevFormat == NextPrevFormat.ShortMonth)
                          ? new String[12] : null;
            // Finds how the culture's calendar numbers the first Gregorian month. If "MM" gives
            // "04", firstMonth becomes 3 and January's names go into slot 3, so names are indexed
            // by the culture's month number. A number outside 1..12 counts as 1, and a non-digit
            // start leaves the offset at 0.
            int firstMonth = 0; //index
            dt = new DateTime(2003, 1, 12);
            String numOfFirstMonth = dt.ToString("MM", ci);
            if (numOfFirstMonth != null
                && numOfFirstMonth.Length > 0
                && numOfFirstMonth[0] >= '0'
                && numOfFirstMonth[0] <= '9') {
                // I am not sure that there cannot be other symbols
                // before actual digital value like in the English b.C.
                // But even in such a case this decision looks
                // reasonable.
                //
                firstMonth = numOfFirstMonth[0] - '0';
                if (numOfFirstMonth.Length > 1
                    && numOfFirstMonth[1] >= '0'
                    && numOfFirstMonth[1] <= '9') {
                    firstMonth = firstMonth * 10 + numOfFirstMonth[1] - '0';
                }
                if (firstMonth > 12 || firstMonth < 1)
                    firstMonth = 1;
                --firstMonth; //zero-based index
            }
            for (int month = 0; month < 12; ++month) {
                dt = new DateTime(2003, month + 1, 12);
                this.months[(month + firstMonth) % 12] = dt.ToString("MMMM", ci);
                if (monthsShort != null) {
                    monthsShort[(month + firstMonth) % 12] = dt.ToString("MMM", ci);
                }
            }

            // Truncation runs on the names already filled in; Shortest also lower-cases them using
            // the culture.
            if (numOfChars > 0) {
                for (int day = 0; day < 7; ++day) {
                    dows[day] = dows[day].Substring(0, numOfChars);
                    if (firstLetterWithCase) {
                        dows[day] = dows[day].ToLower(ci);
                    }
                }
            }
            // WeekDays mode blanks Sunday and Saturday, slots 0 and 6, with a non-breaking space.
            if (calendar.VisibleDayNames == VisibleDays.WeekDays) {
                dows[0] = dows[6] = "&nbsp;";
            }
            // Month format uses the month name alone, and an empty culture pattern falls back to
            // month name and year. The characters #, %, backslash and both quote kinds are removed
            // first, so the markers added next cannot be confused with pattern text.
            String yearMonthPattern = ci.DateTimeFormat.YearMonthPattern;
            if (calendar.TitleFormat == CalendarTitleFormat.Month) {
                yearMonthPattern = "MMMM";
            }
            else if (yearMonthPattern == null || yearMonthPattern.Length < 1) {
                // needed in Mono
                yearMonthPattern = "MMMM, yyyy";
            }
            yearMonthPattern = yearMonthPattern
                                .Replace("#", "")
                                .Replace("%", "")
                                .Replace("\\", "")
                                .Replace("'", "")
                                .Replace("\"", "");
            // The longest month token becomes ## (a name) or # (a number), and the longest year
            // token becomes %, so "MMMM yyyy" turns into "## %".
            if (yearMonthPattern.IndexOf("MMMM") >= 0)
                yearMonthPattern = yearMonthPattern.Replace("MMMM", "##");
            else {
                if (yearMonthPattern.IndexOf("MMM") >= 0)
                    yearMonthPattern = yearMonthPattern.Replace("MMM", "##");
                else {
                    if (yearMonthPattern.IndexOf("MM") >= 0)
                        yearMonthPattern = yearMonthPattern.Replace("MM", "#");
                    else {
                        if (yearMonthPattern.IndexOf("M") >= 0)
                            yearMonthPattern = yearMonthPattern.Replace("M", "#");
                    }
                }
            }
            if (yearMonthPattern.IndexOf("yyyy") >= 0)
                yearMonthPattern = yearMonthPattern.Replace("yyyy", "%");
            else {
                if (yearMonthPattern.IndexOf("yyy") >= 0)
                    yearMonthPattern = yearMonthPattern.Replace("yyy", "%");
                else {
                    if (yearMonthPattern.IndexOf("yy") >= 0)
                        yearMonthPattern = yearMonthPattern.Replace("yy", "%");
                    else {
                        if (yearMonthPattern.IndexOf("y") >= 0)
                            yearMonthPattern = yearMonthPattern.Replace("y", "%");
                    }
                }
            }
            // Set when the month marker precedes the year marker; with no year marker IndexOf
            // returns -1, so a month-only title sets it false.
            calendar.monthFirst = yearMonthPattern.IndexOf("#") < yearMonthPattern.IndexOf("%");
            this.monthYearPattern = yearMonthPattern;
        }
        /// <summary>
        /// Style roles for the app styling framework. Their positions in this array (Control 0, Day
        /// 12, SelectedItem 24) are the numbers RenderScriptMain passes to GetCssClassAttribute, so
        /// inserting or reordering roles shifts those indices.
        /// </summary>
        protected override Infragistics.Web.UI.Framework.AppStyling.AppStyleInfo AppStyleInfo()
        {
            Infragistics.Web.UI.Framework.AppStyling.RoleInfo[] roleInfo = new Framework.AppStyling.RoleInfo[]
            { 
                new Framework.AppStyling.RoleInfo("Control",-1,null),
                new Framework.AppStyling.RoleInfo("Header",-1,null),
                new Framework.AppStyling.RoleInfo("Footer",-1,null),
                new Framework.AppStyling.RoleInfo("HoverFooter",-1,null,2),
                new Framework.AppStyling.RoleInfo("PressedFooter",-1,null,4),
                new Framework.AppStyling.RoleInfo("DOW",-1,null),
                new Framework.AppStyling.RoleInfo("NextPrev",-1,null),
                new Framework.AppStyling.RoleInfo("HoverNextPrev",-1,null,2),
                new Framework.AppStyling.RoleInfo("PressedNextPrev",-1,null,4),
                new Framework.AppStyling.RoleInfo("MonthYear",-1,null),
                new Framework.AppStyling.RoleInfo("HoverMonthYear",-1,null,2),
                new Framework.AppStyling.RoleInfo("PressedMonthYear",-1,null,4),
                new Framework.AppStyling.RoleInfo("Day",-1,null),
                new Framework.AppStyling.RoleInfo("WeekNumber",-1,null,2),
                new Framework.AppStyling.RoleInfo("WeekendDay",-1,null,2),
                new Framework.AppStyling.RoleInfo("OtherMonthDay",-1,null,4),
                new Framework.AppStyling.RoleInfo("TodayDay",-1,null,6),
                new Framework.AppStyling.RoleInfo("HoverDay",-1,null,14),
                new Framework.AppStyling.RoleInfo("SelectedDay",-1,null,10),
                new Framework.AppStyling.RoleInfo("FocusDay",-1,null,12),
                new Framework.AppStyling.RoleInfo("DisabledDay",-1,null,16),
                new Framework.AppStyling.RoleInfo("List",-1,null),
                new Framework.AppStyling.RoleInfo("Item",-1,null),
                new Framework.AppStyling.RoleInfo("HoverItem",-1,null,4),
                new Framework.AppStyling.RoleInfo("SelectedItem",-1,null,2)
            };

            return new Framework.AppStyling.AppStyleInfo(
                "WebMonthCalendar",
                    "ig_monthcalendar.css", "igmc_", roleInfo);
        }
    }
}
