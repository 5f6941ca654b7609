/*
 * Exercises the editors on Editors.aspx and on pages written here. Values are typed, spun or
 * picked, sent with the Send button, and compared with the text the server writes into a result
 * label. Send clicks the button and waits for the postback's navigation, so every read after it
 * sees the new page. Server code and markup kept in constants are joined into a page by
 * PageSite.Page, and the Handlers head logs each client event name so tests can check which events
 * came. Expected dates use the invariant culture, so the strings match whatever culture the test
 * machine runs in.
 */
using System;
using System.Globalization;
using Xunit;

namespace Fensarix.Web.Tests
{
    /// <summary>The text, mask, numeric, date editors, the date picker and the month calendar in the browser (Editors.aspx).</summary>
    [Collection("Browser")]
    public class EditorBrowserTests
    {
        private readonly Browser _browser;

        public EditorBrowserTests(Browser browser)
        {
            _browser = browser;
        }

        /// <summary>
        /// Every text input's value joined with '|', so one string can show that a postback changed
        /// none of them.
        /// </summary>
        private const string Texts = "Array.prototype.map.call(document.querySelectorAll('input[type=text]'), function (i) { return i.value; }).join('|')";
        private const string Result = "$get('Result').textContent";

        /// <summary>
        /// Waits for the postback's navigation, so each Eval after Send reads the new page rather
        /// than the old one.
        /// </summary>
        private static void Send(BrowserPage p)
        {
            p.Click("input", "Send");
            p.WaitForNavigation();
        }

        /// <summary>
        /// The invariant short date is MM/dd/yyyy, matching the server's dates in Result; 3 March
        /// 2027 gives "03/03/2027" on any machine culture.
        /// </summary>
        private static string Day(DateTime d)
        {
            return d.ToString("d", CultureInfo.InvariantCulture);
        }

        [Fact]
        public void ValuesTypedSpunAndPickedReachTheServer()
        {
            BrowserPage p = _browser.Open("Editors.aspx");
            p.Click("#Name");
            p.Type("Ada");
            p.Click("#Phone");
            // The phone mask takes the ten digits into its slots, giving (555) 123-4567.
            p.Type("5551234567");
            // Marker 0 is the up spin button; two clicks take Quantity from 1 to 3, the "3 items"
            // in the result.
            p.Click("#Quantity [data-ig$=':mkr:0']");
            p.Click("#Quantity [data-ig$=':mkr:0']");
            Assert.Equal("(555) 123-4567", p.Eval<string>("$get('Phone').value"));
            p.Click("#Price");
            p.Type("12.5");
            p.Click("#Discount");
            p.Type("20");
            p.Click("#Due");
            // The result prints only the date part, due 03/04/2027.
            p.Type("2027-03-04 09:30");
            p.Click("#Birthday input");
            p.Type("03/07/1985");
            // Marker 2 is the picker's drop-down button; the calendar opens on the month typed,
            // March 1985.
            p.Click("#Birthday [data-ig$=':mkr:2']");
            Assert.True(p.Shown("#BirthdayCalendar"), "the button opens the calendar");
            Assert.Equal("1985 March", p.Eval<string>("$get('BirthdayCalendar').querySelector('.igmc_MonthYear').textContent"));
            Assert.True(p.Eval<bool>("Math.abs($get('BirthdayCalendar').getBoundingClientRect().top - $get('Birthday').getBoundingClientRect().bottom) < 2"),
                "the calendar opens under the input");
            // Other-month cells are excluded so "20" matches only March's day. Clicking it closes
            // the calendar and fills in 03/20/1985.
            p.Click("#BirthdayCalendar td.igmc_Day:not(.igmc_OtherMonthDay)", "20");
            Assert.False(p.Shown("#BirthdayCalendar"), "a day clicked closes the calendar");
            Assert.Equal("03/20/1985", p.Eval<string>("$get('Birthday').querySelector('input').value"));
            // Marker 1 moves the month calendar forward one month from today's, so day 3 posts as
            // the 3rd of next month. next comes from AddMonths(1), so on 31 January it is 28 or 29
            // February, still February, and the expected day is 3 February.
            p.Click("#Calendar [data-ig$=':mkr:1']");
            p.Click("#Calendar td.igmc_Day:not(.igmc_OtherMonthDay):not(.igmc_WeekNumber)", "3");
            Send(p);
            DateTime next = DateTime.Today.AddMonths(1);
            Assert.Equal("Ada, (555) 123-4567, 3 items at $12.50 (20.00 % off), due 03/04/2027, born 03/20/1985, calendar " +
                Day(new DateTime(next.Year, next.Month, 3)), p.Eval<string>(Result));
            p.AssertNoErrors();
        }

        [Fact]
        public void EditorsPostedWithNothingTypedKeepWhatTheServerSet()
        {
            BrowserPage p = _browser.Open("Editors.aspx");
            // fetch returns the page as the server renders it, before any client script runs, so
            // the readonly attribute matched here comes from the server.
            string html = p.Eval<string>("fetch(location.href).then(function (r) { return r.text(); })");
            Assert.Matches("<input[^>]*id=\"Name\"[^>]*readonly", html);
            Assert.False(p.Eval<bool>("$get('Name').readOnly"), "the client takes the input over");
            // Your name is the null text shown while Name holds no value.
            Assert.Equal("Your name", p.Eval<string>("$get('Name').value"));
            string texts = p.Eval<string>(Texts);
            Send(p);
            string result = p.Eval<string>(Result);
            // With nothing typed the server keeps its own values. These are an empty name and
            // mask, 1 item at $19.99 and 10.00 % off. The due date stays at DateTime.MinValue,
            // 01/01/0001, the birthday is 04/12/1990 and the calendar holds today.
            Assert.Equal(", (   )    -    , 1 items at $19.99 (10.00 % off), due 01/01/0001, born 04/12/1990, calendar " + Day(DateTime.Today), result);
            // Both the label and every text input must come back the same after one postback and
            // again after a second.
            Assert.Equal(texts, p.Eval<string>(Texts));
            Send(p);
            Assert.Equal(result, p.Eval<string>(Result));
            Assert.Equal(texts, p.Eval<string>(Texts));
            p.AssertNoErrors();
        }

        [Fact]
        public void NumericEditorsTakeOnlyNumbersWithinTheirLimits()
        {
            BrowserPage p = _browser.Open("Editors.aspx");
            string quantity = "$get('Quantity').querySelector('input').value";
            // Letters are refused, so the value stays 1.
            p.Click("#Quantity input");
            p.Type("abc");
            Assert.Equal("1", p.Eval<string>(quantity));
            // 500 exceeds the limit; on blur the value becomes 100, and ArrowDown then steps it
            // down to 99.
            p.Type("500");
            p.Eval("document.activeElement.blur()");
            Assert.Equal("100", p.Eval<string>(quantity));
            p.Click("#Quantity input");
            p.Press("ArrowDown");
            Assert.Equal("99", p.Eval<string>(quantity));
            p.Click("#Price");
            // On focus the price shows bare, without the currency symbol; after typing 7 and
            // leaving, both value and title take the $7.00 form.
            Assert.Equal("19.99", p.Eval<string>("$get('Price').value"));
            p.Type("7");
            p.Eval("document.activeElement.blur()");
            Assert.Equal("$7.00", p.Eval<string>("$get('Price').value"));
            Assert.Equal("$7.00", p.Eval<string>("$get('Price').title"));
            Send(p);
            Assert.StartsWith(", (   )    -    , 99 items at $7.00 (", p.Eval<string>(Result));
            p.AssertNoErrors();
        }

        [Fact]
        public void MaskShowsItsPromptsAndNullTextIsNeverPosted()
        {
            BrowserPage p = _browser.Open("Editors.aspx");
            p.Click("#Phone");
            // With focus the mask shows '_' in each empty slot.
            Assert.Equal("(___) ___-____", p.Eval<string>("$get('Phone').value"));
            // Only the digits go in: a, the dash and b are refused, leaving (55_) ___-____.
            p.Type("a5-b5");
            Assert.Equal("(55_) ___-____", p.Eval<string>("$get('Phone').value"));
            p.Click("#Name");
            // Focus clears the null text, so typing starts from an empty value; three Backspaces
            // remove Ada again.
            Assert.Equal("", p.Eval<string>("$get('Name').value"));
            p.Type("Ada");
            for (int i = 0; i < 3; i++)
                p.Press("Backspace");
            p.Eval("document.activeElement.blur()");
            Assert.Equal("Your name", p.Eval<string>("$get('Name').value"));
            Send(p);
            // The name posts empty, not as Your name, and unfilled mask slots post as spaces.
            Assert.StartsWith(", (55 )    -    , 1 items", p.Eval<string>(Result));
            Assert.Equal("Your name", p.Eval<string>("$get('Name').value"));
            p.AssertNoErrors();
        }

        [Fact]
        public void MonthCalendarChangesMonthAndGoesToToday()
        {
            BrowserPage p = _browser.Open("Editors.aspx");
            string title = "$get('Calendar').querySelector('.igmc_MonthYear').textContent";
            string day = "#Calendar td.igmc_Day:not(.igmc_OtherMonthDay):not(.igmc_WeekNumber)";
            // before is the month one back from today's, the one marker 0 moves to.
            DateTime today = DateTime.Today, before = today.AddMonths(-1);
            p.Click("#Calendar [data-ig$=':mkr:0']");
            Assert.Equal(before.ToString("yyyy MMMM", CultureInfo.InvariantCulture), p.Eval<string>(title));
            // Clicking the title opens the month list; picking March keeps the current year.
            p.Click("#Calendar .igmc_MonthYear");
            p.Click("#Calendar td", "March");
            Assert.Equal(today.Year + " March", p.Eval<string>(title));
            p.Click(day, "10");
            Assert.True(p.Eval<bool>(p.Find(day, "10") + ".classList.contains('igmc_SelectedDay')"), "the day clicked is selected");
            // A single selection replaces any other, so exactly one day is selected.
            Assert.Equal(1, p.Eval<int>("$get('Calendar').querySelectorAll('.igmc_SelectedDay').length"));
            // Marker 4 is the today button: it shows today's month and selects today, which the
            // postback then reports.
            p.Click("#Calendar [data-ig$=':mkr:4']");
            Assert.Equal(today.ToString("yyyy MMMM", CultureInfo.InvariantCulture), p.Eval<string>(title));
            Assert.True(p.Eval<bool>(p.Find(day, today.Day.ToString()) + ".classList.contains('igmc_SelectedDay')"), "today is selected");
            Send(p);
            Assert.EndsWith("calendar " + Day(today), p.Eval<string>(Result));
            p.AssertNoErrors();
        }

        /// <summary>
        /// First load shows March 2027 in both calendars. Out then gets 'posted ' on postbacks, the
        /// editor's value, cal's selection count and its March 2027 days, and the week calendar's
        /// March 2027 days. With 5 to 8 in cal and the week of the 17th, it prints "posted 1 4: 5 6
        /// 7 8 week 14 15 16 17 18 19 20".
        /// </summary>
        private const string OwnPage =
            "protected void Page_Load(object s, EventArgs e) {\n" +
            "  if (!IsPostBack) cal.VisibleMonth = week.VisibleMonth = new DateTime(2027, 3, 1);\n" +
            "  string days = cal.SelectedDates.Count + \":\";\n" +
            "  for (int d = 1; d <= 31; d++) if (cal.SelectedDates.Contains(new DateTime(2027, 3, d))) days += \" \" + d;\n" +
            "  days += \" week\";\n" +
            "  for (int d = 1; d <= 31; d++) if (week.SelectedDates.Contains(new DateTime(2027, 3, d))) days += \" \" + d;\n" +
            "  Out.Text = (IsPostBack ? \"posted \" : \"\") + num.Value + \" \" + days;\n}";

        /// <summary>
        /// The numeric editor posts back as soon as its value changes; cal selects many days, and
        /// week selects whole weeks.
        /// </summary>
        private const string OwnBody =
            "<ig:WebNumericEditor ID=\"num\" runat=\"server\" Value=\"1\"><Buttons SpinButtonsDisplay=\"OnRight\" /><AutoPostBackFlags ValueChanged=\"On\" /></ig:WebNumericEditor>\n" +
            "<ig:WebMonthCalendar ID=\"cal\" runat=\"server\" SelectionType=\"Multi\" />\n" +
            "<ig:WebMonthCalendar ID=\"week\" runat=\"server\" SelectionType=\"Week\" />\n" +
            "<asp:Button ID=\"Send\" runat=\"server\" Text=\"Send\" /><asp:Label ID=\"Out\" runat=\"server\" />";

        [Fact]
        public void MultiAndWeekSelectionsTakeTheirClicksAndStayOverUnchangedPostBacks()
        {
            _browser.Write("editors_multi.aspx", PageSite.Page(OwnPage, OwnBody));
            BrowserPage p = _browser.Open("editors_multi.aspx");
            string day = "#cal td.igmc_Day:not(.igmc_OtherMonthDay)";
            string selected = "Array.prototype.map.call($get('cal').querySelectorAll('.igmc_SelectedDay'), function (d) { return d.textContent; }).join(' ')";
            p.Click(day, "3");
            // Ctrl adds 5 beside 3; Shift then selects from the last day clicked, 5, through 8,
            // replacing 3.
            p.Click(day, "5", Modifiers.Ctrl);
            Assert.Equal("3 5", p.Eval<string>(selected));
            p.Click(day, "8", Modifiers.Shift);
            Assert.Equal("5 6 7 8", p.Eval<string>(selected));
            // March 2027 starts on a Monday, so the week of the 17th runs from Sunday 14 to
            // Saturday 20, seven days.
            p.Click("#week td.igmc_Day:not(.igmc_OtherMonthDay)", "17");
            // Posted twice with nothing changed, the server still reads four days in cal and the
            // full week, and the client still marks 5 to 8.
            for (int post = 0; post < 2; post++)
            {
                Send(p);
                Assert.Equal("posted 1 4: 5 6 7 8 week 14 15 16 17 18 19 20", p.Eval<string>("$get('Out').textContent"));
                Assert.Equal("5 6 7 8", p.Eval<string>(selected));
            }
            p.AssertNoErrors();
        }

        // Handlers that log the name of each client event that reaches them, and a page of editors and calendars whose
        // client events name them.
        private const string Handlers = "<script>var log = []; ['KeyUp', 'MouseDown', 'MouseUp', 'MouseMove', 'MouseOut', 'InvalidValue', " +
            "'CalendarOpening', 'ValueChanged', 'DayDown', 'DayOver', 'DayOut', 'RenderDay'].forEach(function (n) { window[n] = function () { log.push(n); }; });</script>";

        /// <summary>
        /// Out prints the text editor's text, the numeric value and the selected date as
        /// yyyy-MM-dd; first load shows March 2027 with the 10th selected.
        /// </summary>
        private const string KeysPage =
            "protected void Page_Load(object s, EventArgs e) {\n" +
            "  if (!IsPostBack) { cal.VisibleMonth = new DateTime(2027, 3, 1); cal.SelectedDate = new DateTime(2027, 3, 10); }\n" +
            "  Out.Text = who.Text + \" \" + num.Value + \" \" + cal.SelectedDate.ToString(\"yyyy-MM-dd\");\n}";

        /// <summary>
        /// Each ClientEvents entry names a global function from Handlers. The month calendar maps
        /// its MouseDown, MouseOver and MouseOut to DayDown, DayOver and DayOut, so its entries can
        /// be told apart from the text editor's in the log.
        /// </summary>
        private const string KeysBody =
            "<ig:WebTextEditor ID=\"who\" runat=\"server\" MaxLength=\"5\">" +
            "<ClientEvents KeyUp=\"KeyUp\" MouseDown=\"MouseDown\" MouseUp=\"MouseUp\" MouseMove=\"MouseMove\" MouseOut=\"MouseOut\" /></ig:WebTextEditor>\n" +
            "<ig:WebNumericEditor ID=\"num\" runat=\"server\" MinValue=\"0\" MaxValue=\"100\" Value=\"1\">" +
            "<Buttons SpinButtonsDisplay=\"OnRight\" /><ClientEvents InvalidValueEntered=\"InvalidValue\" /></ig:WebNumericEditor>\n" +
            "<ig:WebDatePicker ID=\"dp\" runat=\"server\" DropDownCalendarID=\"dpcal\"><ClientEvents calendarOpening=\"CalendarOpening\" /></ig:WebDatePicker>\n" +
            "<ig:WebMonthCalendar ID=\"dpcal\" runat=\"server\" />\n" +
            "<ig:WebMonthCalendar ID=\"cal\" runat=\"server\" EnableYearGroupDropDown=\"true\">" +
            "<HotKeys OpenListOfMonths=\"F2\" OpenListOfYears=\"Shift+F2\" OpenListOfYearGroups=\"Alt+F2\" ShowToday=\"Ctrl+End\" />" +
            "<ClientEvents MouseDown=\"DayDown\" MouseOver=\"DayOver\" MouseOut=\"DayOut\" RenderDay=\"RenderDay\" /></ig:WebMonthCalendar>\n" +
            "<asp:Button ID=\"Send\" runat=\"server\" Text=\"Send\" /><asp:Label ID=\"Out\" runat=\"server\" />";

        // The events logged (but RenderDay), each once, in the order they first came.
        private const string Logged = "log.filter(function (n, i) { return n != 'RenderDay' && log.indexOf(n) == i; })";

        /// <summary>
        /// Writes the page with Handlers in its head before opening it, so the log also holds the
        /// events raised while loading.
        /// </summary>
        private BrowserPage OpenKeysPage()
        {
            _browser.Write("editors_keys.aspx", PageSite.Page(KeysPage, KeysBody, null, Handlers));
            return _browser.Open("editors_keys.aspx");
        }

        [Fact]
        public void TextEditorRaisesItsMouseAndKeyEventsShowsItsHoverClassAndKeepsMaxLength()
        {
            BrowserPage p = OpenKeysPage();
            p.Hover("#who");
            Assert.True(p.Eval<bool>("$get('who').classList.contains('igte_Hover')"), "the hover class shows on hover");
            p.Click("#who");
            // MaxLength 5 cuts "Adalovelace" to "Adalo".
            p.Type("Adalovelace");
            Assert.Equal("Adalo", p.Eval<string>("$get('who').value"));
            p.Hover("#Send");
            Assert.False(p.Eval<bool>("$get('who').classList.contains('igte_Hover')"));
            p.Click("#num input");
            // 500 is outside 0 to 100; leaving the editor raises InvalidValue, and the value that
            // posts is 100.
            p.Type("500");
            p.Click("#who");
            // Logged drops repeats and RenderDay, and sorting makes the check independent of the
            // order the events came in.
            Assert.Equal("InvalidValue KeyUp MouseDown MouseMove MouseOut MouseUp", p.Eval<string>(Logged + ".sort().join(' ')"));
            Send(p);
            Assert.StartsWith("Adalo 100 ", p.Eval<string>("$get('Out').textContent"));
            p.AssertNoErrors();
        }

        [Fact]
        public void HeldSpinButtonRepeats()
        {
            BrowserPage p = OpenKeysPage();
            // Marker 0 is the up spin button; the press lands 3 px inside its top-left corner.
            string up = p.Find("#num [data-ig$=':mkr:0']") + ".getBoundingClientRect()";
            double x = p.Eval<double>(up + ".left") + 3, y = p.Eval<double>(up + ".top") + 3;
            p.MoveTo(x, y);
            // A raw press with no release, sent as a DevTools Input.dispatchMouseEvent, holds the
            // button down so the value keeps rising from 1. The JavaScript comparison with 5
            // converts the string to a number.
            p.Send("Input.dispatchMouseEvent", new { type = "mousePressed", x, y, button = "left", buttons = 1, clickCount = 1 });
            p.WaitFor("$get('num').querySelector('input').value >= 5");
            p.Send("Input.dispatchMouseEvent", new { type = "mouseReleased", x, y, button = "left", buttons = 0, clickCount = 1 });
            string value = p.Eval<string>("$get('num').querySelector('input').value");
            // Half a second after the release the value must not have moved, so the repeat stopped
            // with the release.
            System.Threading.Thread.Sleep(500);
            Assert.Equal(value, p.Eval<string>("$get('num').querySelector('input').value"));
            p.AssertNoErrors();
        }

        [Fact]
        public void DatePickerOpensItsCalendarOnCtrlDownAndCallsCalendarOpeningNamedInMarkupInAnyCase()
        {
            BrowserPage p = OpenKeysPage();
            p.Click("#dp input");
            // Ctrl+ArrowDown opens the drop-down calendar and raises the CalendarOpening handler
            // named in markup, logged once; pressing it again closes the calendar.
            p.Press("ArrowDown", Modifiers.Ctrl);
            Assert.True(p.Shown("#dpcal"), "Ctrl+DownArrow opens the calendar");
            Assert.Equal("CalendarOpening", p.Eval<string>(Logged + ".join()"));
            p.Press("ArrowDown", Modifiers.Ctrl);
            Assert.False(p.Shown("#dpcal"));
            p.AssertNoErrors();
        }

        [Fact]
        public void MonthCalendarRaisesItsMouseEventsAndRenderDay()
        {
            BrowserPage p = OpenKeysPage();
            // The calendar raises RenderDay 42 times while loading, one per day cell of its
            // six-week grid.
            Assert.Equal(42, p.Eval<int>("log.filter(function (n) { return n == 'RenderDay'; }).length"));
            string day = "#cal td.igmc_Day:not(.igmc_OtherMonthDay)";
            p.Hover(day, "3");
            Assert.True(p.Eval<bool>(p.Find(day, "3") + ".classList.contains('igmc_HoverDay')"), "the hover class shows on hover");
            // Clicking 4 moves the pointer off 3, which drops 3's hover class and raises DayOut,
            // then DayDown on 4.
            p.Click(day, "4");
            Assert.False(p.Eval<bool>(p.Find(day, "3") + ".classList.contains('igmc_HoverDay')"));
            Assert.Equal("DayOver DayOut DayDown", p.Eval<string>(Logged + ".join(' ')"));
            p.AssertNoErrors();
        }

        [Fact]
        public void MonthCalendarKeysMoveTheFocusedDayOpenItsListsAndSelect()
        {
            BrowserPage p = OpenKeysPage();
            string title = "$get('cal').querySelector('.igmc_MonthYear').textContent", focus = "$get('cal').querySelector('.igmc_FocusDay').textContent";
            string list = "(function (l) { return l ? l.querySelector('td').textContent : ''; })($get('cal').querySelector('.igmc_List'))";
            // March 2027 starts on a Monday, so from Wednesday 10, Right then Down reach 18, and
            // Left then Up come back to 10.
            p.Click("#cal td.igmc_Day:not(.igmc_OtherMonthDay)", "10");
            p.Press("ArrowRight");
            p.Press("ArrowDown");
            Assert.Equal("18", p.Eval<string>(focus));
            p.Press("ArrowLeft");
            p.Press("ArrowUp");
            Assert.Equal("10", p.Eval<string>(focus));
            p.Press("ArrowDown");
            // Down to 17 and Space selects it. Two more Downs reach 24 and 31, still March, and
            // the next gives 31 + 7 = 38, which is 7 April.
            p.Press("Space");
            Assert.Equal("17", p.Eval<string>("$get('cal').querySelector('.igmc_SelectedDay').textContent"));
            p.Press("ArrowDown");
            p.Press("ArrowDown");
            Assert.Equal("2027 March", p.Eval<string>(title));
            p.Press("ArrowDown");
            Assert.Equal("2027 April", p.Eval<string>(title));
            Assert.Equal("7", p.Eval<string>(focus));
            // Ctrl+Left and Ctrl+Right step the month back and forward.
            p.Press("ArrowLeft", Modifiers.Ctrl);
            Assert.Equal("2027 March", p.Eval<string>(title));
            p.Press("ArrowRight", Modifiers.Ctrl);
            Assert.Equal("2027 April", p.Eval<string>(title));
            // F2 opens the month list. Ctrl+Up moves out to the year list, Ctrl+Right pages it to
            // a later run of years, and Ctrl+Up again moves out to year groups. Ctrl+Down goes
            // back in to the years around 2017, and two more Ctrl+Downs close the lists.
            p.Press("F2");
            Assert.Equal("January", p.Eval<string>(list));
            p.Press("ArrowUp", Modifiers.Ctrl);
            Assert.Equal("2017", p.Eval<string>(list));
            p.Press("ArrowRight", Modifiers.Ctrl);
            Assert.Equal("2038", p.Eval<string>(list));
            p.Press("ArrowUp", Modifiers.Ctrl);
            Assert.Equal("1807-1827", p.Eval<string>(list));
            p.Press("ArrowDown", Modifiers.Ctrl);
            Assert.Equal("2017", p.Eval<string>(list));
            p.Press("ArrowDown", Modifiers.Ctrl);
            p.Press("ArrowDown", Modifiers.Ctrl);
            Assert.Equal("", p.Eval<string>(list));
            // The Shift+F2 and Alt+F2 hot keys from the markup open the year and year-group lists
            // directly.
            p.Press("F2", Modifiers.Shift);
            Assert.Equal("2017", p.Eval<string>(list));
            p.Press("F2", Modifiers.Alt);
            Assert.Equal("1807-1827", p.Eval<string>(list));
            DateTime today = DateTime.Today;
            // Ctrl+End, set as ShowToday, shows today's month and closes the open list. Ctrl+Home
            // then leaves today selected, which is the date the server prints.
            p.Press("End", Modifiers.Ctrl);
            Assert.Equal(today.ToString("yyyy MMMM", CultureInfo.InvariantCulture), p.Eval<string>(title));
            Assert.Equal("", p.Eval<string>(list));
            p.Press("Home", Modifiers.Ctrl);
            Send(p);
            Assert.EndsWith(today.ToString("yyyy-MM-dd"), p.Eval<string>("$get('Out').textContent"));
            p.AssertNoErrors();
        }

        /// <summary>
        /// Both kept and one start at 31 January 2027 on first load; Out prints kept with its time
        /// and one as a date.
        /// </summary>
        private const string DatesPage =
            "protected void Page_Load(object s, EventArgs e) {\n" +
            "  if (!IsPostBack) kept.Date = one.Date = new DateTime(2027, 1, 31);\n" +
            "  Out.Text = kept.Date.ToString(\"yyyy-MM-dd HH:mm\") + \" \" + one.Date.ToString(\"yyyy-MM-dd\");\n}";

        /// <summary>
        /// empty shows its pattern on focus and bare does not. kept needs five valid fields and
        /// otherwise returns to its last good date. one spins a single field without carrying into
        /// the others.
        /// </summary>
        private const string DatesBody =
            "<ig:WebDateTimeEditor ID=\"empty\" runat=\"server\" /><ig:WebDateTimeEditor ID=\"bare\" runat=\"server\" ShowPatternOnFocus=\"false\" />\n" +
            "<ig:WebDateTimeEditor ID=\"kept\" runat=\"server\" EditModeFormat=\"MM/dd/yyyy HH:mm\" MinimumNumberOfValidFields=\"5\" UseLastGoodDate=\"true\">" +
            "<ClientEvents ValueChanged=\"ValueChanged\" /></ig:WebDateTimeEditor>\n" +
            "<ig:WebDateTimeEditor ID=\"one\" runat=\"server\" SpinOnlyOneField=\"true\" />\n" +
            "<asp:Button ID=\"Send\" runat=\"server\" Text=\"Send\" /><asp:Label ID=\"Out\" runat=\"server\" />";

        [Fact]
        public void DateEditorShowsItsPatternKeepsItsDateForTooFewFieldsAndSpinsOneField()
        {
            _browser.Write("editors_dates.aspx", PageSite.Page(DatesPage, DatesBody, null, Handlers));
            BrowserPage p = _browser.Open("editors_dates.aspx");
            // Focusing empty shows the pattern's prompts.
            p.Click("#empty");
            Assert.Equal("__/__/____", p.Eval<string>("$get('empty').value"));
            // Leaving empty clears the prompts again, and bare shows nothing on focus.
            p.Click("#bare");
            Assert.Equal("|", p.Eval<string>("$get('empty').value + '|' + $get('bare').value"));
            p.Click("#kept");
            // 03/04/2028 fills month, day and year but not hour and minute, three of the five
            // fields required. Leaving therefore restores 01/31/2027 00:00, and no ValueChanged is
            // logged.
            p.Type("03/04/2028");
            p.Click("#one");
            Assert.Equal("01/31/2027 00:00", p.Eval<string>("$get('kept').value"));
            Assert.Equal("", p.Eval<string>("log.join()"));
            // Caret 4 lies in the day field; ArrowUp takes day 31 up to 1 and leaves the month at
            // 01.
            p.Eval("$get('one').setSelectionRange(4, 4)");
            p.Press("ArrowUp");
            Assert.Equal("01/01/2027", p.Eval<string>("$get('one').value"));
            // Caret 0 lies in the month field; ArrowDown takes month 01 down to 12 and leaves the
            // year at 2027.
            p.Eval("$get('one').setSelectionRange(0, 0)");
            p.Press("ArrowDown");
            Assert.Equal("12/01/2027", p.Eval<string>("$get('one').value"));
            Send(p);
            // The server reads kept unchanged and one as 1 December 2027.
            Assert.Equal("2027-01-31 00:00 2027-12-01", p.Eval<string>("$get('Out').textContent"));
            p.AssertNoErrors();
        }

        [Fact]
        public void SpinWithAutoPostBackPostsAtOnce()
        {
            _browser.Write("editors_multi.aspx", PageSite.Page(OwnPage, OwnBody));
            BrowserPage p = _browser.Open("editors_multi.aspx");
            // One click of the up spin button takes the value from 1 to 2, and ValueChanged posts
            // back at once without Send.
            p.Click("#num [data-ig$=':mkr:0']");
            p.WaitForNavigation();
            Assert.StartsWith("posted 2 ", p.Eval<string>("$get('Out').textContent"));
            Assert.Equal("2", p.Eval<string>("$get('num').querySelector('input').value"));
            p.AssertNoErrors();
        }
    }
}
