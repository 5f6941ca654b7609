/*
 * Tests the editor controls on the server side. Each test writes an .aspx page through PageSite,
 * fetches it and checks the rendered HTML. It then posts back a client-state field in the shape
 * the editors' scripts send, and reads the results back through PageSite.LogComment and
 * PageSite.StateComment. Page adds the shared logging handlers to every page. Post does a fresh
 * GET before each postback, so each post starts from the first render's state. The Jobs region
 * covers each control's main behavior; the Rules region covers cases such as unchanged text,
 * read-only flags, bad mask input and kept selections.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Fensarix.Web.Tests
{
    /// <summary>
    /// The text editors, the date picker and the month calendar, placed on pages with the WebScriptManager,
    /// rendered and posted back with the client state that their scripts send.
    /// </summary>
    public class EditorTests
    {
        /// <summary>
        /// Passed to PageSite.LoggingPage with every page; the page scripts name editor types such
        /// as TextEditorValueChangedEventArgs, CalendarCustomDay and
        /// CalendarSelectedDateChangedEventArgs without a namespace.
        /// </summary>
        private static readonly string[] Imports = { "Infragistics.Web.UI.EditorControls" };

        // The handlers that every page has, writing into the page's log (see PageSite.LoggingPage).
        private const string Logging =
            "protected void VC(object s, TextEditorValueChangedEventArgs e) { Log += ((Control)s).ID + \".VC[\" + e.OldValue + \">\" + e.NewValue + \"]\"; }\n" +
            "protected void IV(object s, EventArgs e) { Log += ((Control)s).ID + \".IV;\"; }\n";

        /// <summary>
        /// The page script is the shared VC and IV handlers followed by the test's own code; a null
        /// script, as in the read-only test, leaves just the handlers. state is a C# expression
        /// whose value the tests read back with PageSite.StateComment, and body is the control
        /// markup.
        /// </summary>
        private static string Page(string script, string state, string body)
        {
            return PageSite.LoggingPage(Logging + script, state, body, Imports);
        }

        /// <summary>
        /// editor is the control's ID, and additional fills the third element of the client-state
        /// array. more lists further form fields as name, value pairs, added after the client-state
        /// field.
        /// </summary>
        private static string Post(string page, string editor, string additional, params string[] more)
        {
            // Only the third element carries data here; for example, editor te and additional
            // 00xyz give the field te_clientState with the value [[null,null,null],null,"00xyz"].
            var fields = new Dictionary<string, string> { { editor + "_clientState", "[[null,null,null],null,\"" + additional + "\"]" } };
            // Reads two items at a time, so a trailing name without a value is skipped by the i +
            // 1 bound. A pair that names the client-state field again replaces it.
            for (int i = 0; i + 1 < more.Length; i += 2)
                fields[more[i]] = more[i + 1];
            // The fresh GET's response is the basis of the postback, so nothing carries over from
            // an earlier Post on the same page. Only the response text is returned, for the
            // comment readers.
            return PageSite.Post(page, PageSite.Get(page), fields).Text;
        }

        #region Jobs

        [Fact]
        public void TextEditorRendersItsTextAndButtonsAndAPostedValueFiresTextChangedAndValueChanged()
        {
            // The spin and custom buttons render as their three images, and NullText reaches the
            // client as the nt entry of the control's client data rather than as the field's
            // value.
            PageSite.Write("edit_text.aspx", Page(
                "protected void TC(object s, EventArgs e) { Log += \"TC;\"; }",
                "te.Text",
                "<ig:WebTextEditor ID=\"te\" runat=\"server\" Text=\"abc\" NullText=\"none\" OnValueChanged=\"VC\" OnTextChanged=\"TC\">\n" +
                "  <Buttons SpinButtonsDisplay=\"OnRight\" CustomButtonDisplay=\"OnRight\" />\n</ig:WebTextEditor>"));
            var first = PageSite.Get("edit_text.aspx");

            Assert.Contains("value=\"abc\"", first.Text);
            Assert.Contains("\"nt\":\"none\"", first.Text);
            Assert.Contains("igte_upper.gif", first.Text);
            Assert.Contains("igte_lower.gif", first.Text);
            Assert.Contains("igte_custom.gif", first.Text);

            // Built by hand rather than through Post, so the same first response serves both the
            // render checks above and this postback. The text after the two leading characters,
            // xyz, becomes the new Text.
            string html = PageSite.Post("edit_text.aspx", first, new Dictionary<string, string>
            {
                { "te_clientState", "[[null,null,null],null,\"00xyz\"]" },
            }).Text;

            // TC is logged before VC, so TextChanged is raised before ValueChanged for the same
            // posted text; VC shows the old and new Text, abc to xyz.
            Assert.Equal("TC;te.VC[abc>xyz]", PageSite.LogComment(html));
            Assert.Equal("xyz", PageSite.StateComment(html));
        }

        [Fact]
        public void MaskEditorShowsItsValueThroughTheMaskAndTakesAPostedText()
        {
            // Value holds only the digits and is set just on the first GET. The field shows them
            // through InputMask, so 5551234567 renders as (555) 123-4567. A posted masked text is
            // stripped back to its digits for Value, which is why VC logs raw digits on both
            // sides.
            PageSite.Write("edit_mask.aspx", Page(
                "protected void Page_Load(object s, EventArgs e) { if (!IsPostBack) mask.Value = \"5551234567\"; }",
                "mask.Text + \"/\" + mask.Value",
                "<ig:WebMaskEditor ID=\"mask\" runat=\"server\" InputMask=\"(000) 000-0000\" PromptChar=\"_\" OnValueChanged=\"VC\" OnInvalidValue=\"IV\" />"));

            Assert.Contains("value=\"(555) 123-4567\"", PageSite.Get("edit_mask.aspx").Text);

            string html = Post("edit_mask.aspx", "mask", "00(555) 987-6543");
            Assert.Equal("mask.VC[5551234567>5559876543]", PageSite.LogComment(html));
            Assert.Equal("(555) 987-6543/5559876543", PageSite.StateComment(html));
        }

        [Fact]
        public void NumberEditorsFormatForTheirCultureAndClampToTheirRange()
        {
            // Only num has handlers and a range; cur and pct are checked only for their render.
            // de-DE with MinDecimalPlaces 2 renders 1234.5 as 1.234,50, with a dot to group and a
            // comma for decimals. en-US currency renders 99.9 as $99.90. The percent editor shows
            // its Value times 100, so 0.25 renders as 25.00 %.
            PageSite.Write("edit_numbers.aspx", Page(
                "protected void Page_Load(object s, EventArgs e) { if (!IsPostBack) { num.Value = 1234.5; cur.Value = 99.9; pct.Value = 0.25; } }",
                "num.Text + \"/\" + num.Value",
                "<ig:WebNumericEditor ID=\"num\" runat=\"server\" Culture=\"de-DE\" MinDecimalPlaces=\"2\" MinValue=\"0\" MaxValue=\"5000\" OnValueChanged=\"VC\" OnInvalidValue=\"IV\" />\n" +
                "<ig:WebCurrencyEditor ID=\"cur\" runat=\"server\" Culture=\"en-US\" />\n" +
                "<ig:WebPercentEditor ID=\"pct\" runat=\"server\" Culture=\"en-US\" />"));
            string first = PageSite.Get("edit_numbers.aspx").Text;

            Assert.Contains("id=\"num\" readonly=\"readonly\" name=\"num\" class=\"igte_Edit\" type=\"text\" value=\"1.234,50\"", first);
            Assert.Contains("value=\"$99.90\"", first);
            Assert.Contains("value=\"25.00 %\"", first);

            // The client clamped 6000 to MaxValue and reports it as a MinMaxLimit refusal.
            string html = Post("edit_numbers.aspx", "num", "005000\\u001E6000\\u001E1");
            // IV, from the refusal the client reported, is logged before VC. The value kept is the
            // clamped 5000, which de-DE shows as 5.000,00.
            Assert.Equal("num.IV;num.VC[1234.5>5000]", PageSite.LogComment(html));
            Assert.Equal("5.000,00/5000", PageSite.StateComment(html));
        }

        [Fact]
        public void DateEditorsShowTheirDateByFormatAndCultureAndKeepItWithinTheirRange()
        {
            // MaxValue is set on every request, outside the IsPostBack check, while both dates are
            // set only on the first GET and afterwards come from state. With fr-FR,
            // DisplayModeFormat D gives the long date vendredi 17 mai 2024; dp's pattern
            // dd.MM.yyyy under de-DE gives 17.05.2024.
            PageSite.Write("edit_dates.aspx", Page(
                "protected void Page_Load(object s, EventArgs e) { dte.MaxValue = new DateTime(2025, 12, 31); if (!IsPostBack) { dte.Date = new DateTime(2024, 5, 17); dp.Date = new DateTime(2024, 5, 17); } }",
                "dte.Text + \"/\" + dp.Text",
                "<ig:WebDateTimeEditor ID=\"dte\" runat=\"server\" EditModeFormat=\"yyyy-MM-dd\" DisplayModeFormat=\"D\" Culture=\"fr-FR\" OnValueChanged=\"VC\" />\n" +
                "<ig:WebDatePicker ID=\"dp\" runat=\"server\" DisplayModeFormat=\"dd.MM.yyyy\" Culture=\"de-DE\" />"));
            string first = PageSite.Get("edit_dates.aspx").Text;

            // The field carries the edit-mode text; Text is the display-mode text.
            Assert.Contains("value=\"2024-05-17\"", first);
            Assert.Equal("vendredi 17 mai 2024/17.05.2024", PageSite.StateComment(first));

            // The posted date lies in 2030, past dte's MaxValue, and Text comes back as that
            // maximum, Wednesday 31 December 2025. dp is not posted and keeps 17 May 2024.
            string html = Post("edit_dates.aspx", "dte", "002030-1-1-0-0-0-0");
            Assert.Equal("mercredi 31 décembre 2025/17.05.2024", PageSite.StateComment(html));
            Assert.StartsWith("dte.VC[", PageSite.LogComment(html));
        }

        [Fact]
        public void MonthCalendarRendersTheVisibleMonthAndAPostedDateFiresItsEvents()
        {
            // 1 February 2024 is a Thursday, so with Monday first the grid starts on Monday 29
            // January and ends on Sunday 10 March. That makes six rows of seven days, the 42 day
            // cells counted below, and week numbers run from 5 to 10.
            PageSite.Write("edit_calendar.aspx", Page(
                "protected void SDC(object s, CalendarSelectedDateChangedEventArgs e) { Log += \"SDC[\" + e.OldDate.ToString(\"yyyyMMdd\") + \">\" + e.NewDate.ToString(\"yyyyMMdd\") + \"]\"; }\n" +
                "protected void VMC(object s, CalendarVisibleMonthChangedEventArgs e) { Log += \"VMC[\" + e.OldVisibleMonth.ToString(\"yyyyMM\") + \">\" + e.NewVisibleMonth.ToString(\"yyyyMM\") + \"]\"; }\n" +
                "protected void Page_Load(object s, EventArgs e) { if (!IsPostBack) { cal.VisibleMonth = new DateTime(2024, 2, 1); cal.SelectedDate = new DateTime(2024, 2, 14); } }",
                "cal.SelectedDate.ToString(\"yyyyMMdd\")",
                "<ig:WebMonthCalendar ID=\"cal\" runat=\"server\" FirstDayOfWeek=\"Monday\" EnableWeekNumbers=\"true\" OnSelectedDateChanged=\"SDC\" OnVisibleMonthChanged=\"VMC\">\n" +
                "  <CustomDays><ig:CalendarCustomDay Year=\"2024\" Month=\"2\" Day=\"20\" CssClass=\"holiday\" /></CustomDays>\n</ig:WebMonthCalendar>"));
            string first = PageSite.Get("edit_calendar.aspx").Text;

            Assert.Contains("2024 February", first);
            // Monday first: the grid opens on Monday 29 January in week 5 and ends in week 10.
            Assert.Contains("<td scope=\"row\" class=\"igmc_Day igmc_WeekNumber\">5</td><td class=\"igmc_Day igmc_OtherMonthDay\">29</td>", first);
            Assert.Contains("igmc_WeekNumber\">10</td>", first);
            // The pattern needs class to follow <td directly, so week-number cells, which carry
            // scope first, are not among the 42 counted.
            Assert.Equal(42, Regex.Matches(first, "<td class=\"igmc_Day[^\"]*\">\\d+</td>").Count);
            // 3 February 2024 is a Saturday, the first weekend day of the month.
            Assert.Contains("<td class=\"igmc_Day igmc_WeekendDay\">3</td>", first);
            Assert.Contains("<td class=\"igmc_Day igmc_SelectedDay\">14</td>", first);
            // A custom day reaches the client as one comma-separated entry under cd, with Year,
            // Month and Day first and its CssClass in the fifth place.
            Assert.Contains("\"cd\":\"2024,2,20,,holiday,,\"", first);

            // A day of March clicked: the visible month and the selection both change.
            string html = Post("edit_calendar.aspx", "cal", "31,2024,3,2024,3,5");
            // VMC is logged before SDC, so the visible month moves from February to March before
            // the selection moves from 14 February to 5 March.
            Assert.Equal("VMC[202402>202403]SDC[20240214>20240305]", PageSite.LogComment(html));
            Assert.Contains("2024 March", html);
            Assert.Contains("<td class=\"igmc_Day igmc_SelectedDay\">5</td>", html);
        }

        #endregion Jobs

        #region Rules

        [Fact]
        public void EnterAndCustomButtonFireOnlyTheirOwnEventsWhenTheTextIsUnchanged()
        {
            // The first character of the posted third element tells which action the client
            // reports. In these posts, 1 raises only EnterKeyPress, 2 only CustomButtonClick and 0
            // neither. Since abc equals the current Text, no VC is logged in any of them.
            PageSite.Write("edit_keys.aspx", Page(
                "protected void EK(object s, EventArgs e) { Log += \"EK;\"; }\nprotected void CB(object s, EventArgs e) { Log += \"CB;\"; }",
                "te.Text",
                "<ig:WebTextEditor ID=\"te\" runat=\"server\" Text=\"abc\" OnValueChanged=\"VC\" OnEnterKeyPress=\"EK\" OnCustomButtonClick=\"CB\">\n" +
                "  <Buttons CustomButtonDisplay=\"OnRight\" />\n</ig:WebTextEditor>"));

            Assert.Equal("EK;", PageSite.LogComment(Post("edit_keys.aspx", "te", "10abc")));
            Assert.Equal("CB;", PageSite.LogComment(Post("edit_keys.aspx", "te", "20abc")));
            Assert.Equal("", PageSite.LogComment(Post("edit_keys.aspx", "te", "00abc")));
        }

        [Fact]
        public void ReadOnlyAndNullTextReachTheClientAndAnEmptyNullableEditorShowsNoText()
        {
            // The script is null, so the page carries only the shared handlers, and the state
            // expression is an empty string literal.
            PageSite.Write("edit_readonly.aspx", Page(null, "\"\"",
                "<ig:WebTextEditor ID=\"ro\" runat=\"server\" Text=\"fixed\" ReadOnly=\"true\" />\n" +
                "<ig:WebTextEditor ID=\"nt\" runat=\"server\" NullText=\"enter a name\" />"));
            string html = PageSite.Get("edit_readonly.aspx").Text;

            // The twelfth field of "prop" is the read-only flag.
            Assert.Matches("\"id\":\"ro\".*?\"prop\":\"(?:[^,]*,){11}1,", html);
            // The regex skips eleven comma-ended fields of prop; for nt the twelfth field is
            // empty, where ro has 1.
            Assert.Matches("\"id\":\"nt\".*?\"prop\":\"(?:[^,]*,){11},", html);
            Assert.Contains("\"nt\":\"enter a name\"", html);
            // [^>]* keeps the match inside nt's own input tag. With no Text set, that tag carries
            // no value attribute at all, and NullText appears only in the client data checked
            // above.
            Assert.DoesNotMatch("id=\"nt\"[^>]*value=", html);
        }

        [Fact]
        public void MaskEditorDropsACharacterThatBreaksItsPositionAndReportsTheMissingRequiredOnes()
        {
            PageSite.Write("edit_maskbad.aspx", Page(
                "protected void Page_Load(object s, EventArgs e) { if (!IsPostBack) mask.Value = \"5551234567\"; }",
                "mask.Value",
                "<ig:WebMaskEditor ID=\"mask\" runat=\"server\" InputMask=\"(000) 000-0000\" PromptChar=\"_\" OnValueChanged=\"VC\" OnInvalidValue=\"IV\" />"));

            // In 9a_-____ the a stands where the mask wants a digit, and the underscores are the
            // PromptChar in unfilled places. The editor raises InvalidValue, drops the a and keeps
            // the digits before it, 5559.
            string html = Post("edit_maskbad.aspx", "mask", "00(555) 9a_-____");
            Assert.StartsWith("mask.IV;", PageSite.LogComment(html));
            Assert.DoesNotContain("a", PageSite.StateComment(html));
            Assert.StartsWith("5559", PageSite.StateComment(html));
        }

        [Fact]
        public void PercentEditorTakesAPostedValueOnItsDisplayScale()
        {
            PageSite.Write("edit_percent.aspx", Page(
                "protected void Page_Load(object s, EventArgs e) { if (!IsPostBack) pct.Value = 0.25; }",
                "pct.Value + \"/\" + pct.Text",
                "<ig:WebPercentEditor ID=\"pct\" runat=\"server\" Culture=\"en-US\" OnValueChanged=\"VC\" />"));

            // The posted 50 is on the display scale: Value becomes 0.5 and Text 50.00 %. VC logs
            // 25>50, so its old and new values are on the display scale too, not on Value's.
            string html = Post("edit_percent.aspx", "pct", "0050");
            Assert.Equal("pct.VC[25>50]", PageSite.LogComment(html));
            Assert.Equal("0.5/50.00 %", PageSite.StateComment(html));
        }

        [Fact]
        public void DatePickerNamesItsDropDownCalendarByClientIdAndRendersItsDropDownButtonAndItsCalendarEventsFromMarkup()
        {
            // The picker and calendar sit in a user control with ID uc, so the calendar's ClientID
            // is uc_cal. DropDownCalendarID names the calendar by its server ID, and the client
            // data holds the resolved ClientID inside an escaped JSON string, hence the
            // backslashed quotes checked below.
            PageSite.Write("edit_picker.ascx", "<%@ Control Language=\"C#\" %>\n" +
                "<ig:WebDatePicker ID=\"dp\" runat=\"server\" DropDownCalendarID=\"cal\"><ClientEvents CalendarOpening=\"opening\" /></ig:WebDatePicker>\n" +
                "<ig:WebMonthCalendar ID=\"cal\" runat=\"server\" />");
            // The Register directive goes before the page text so that the uc prefix is known
            // where the markup uses it.
            PageSite.Write("edit_picker.aspx", "<%@ Register TagPrefix=\"uc\" TagName=\"Picker\" Src=\"edit_picker.ascx\" %>\n" +
                Page(null, "\"\"", "<uc:Picker ID=\"uc\" runat=\"server\" />"));
            string html = PageSite.Get("edit_picker.aspx").Text;

            Assert.Contains("\\\"uc_cal\\\"", html);
            Assert.Contains("alt=\"Drop Down\"", html);
            // A client event set in markup ClientEvents is rendered as its name and handler joined
            // by a colon.
            Assert.Contains("\"CalendarOpening:opening\"", html);
        }

        [Fact]
        public void MultiSelectionCalendarKeepsEveryPostedDate()
        {
            // With SelectionType Multi, the posted list names 7 and 17 May 2024, and the count
            // read back is that of SelectedDates.
            PageSite.Write("edit_multi.aspx", Page(
                "protected void Page_Load(object s, EventArgs e) { if (!IsPostBack) cal.VisibleMonth = new DateTime(2024, 5, 1); }",
                "cal.SelectedDates.Count",
                "<ig:WebMonthCalendar ID=\"cal\" runat=\"server\" SelectionType=\"Multi\" />"));

            // The first post is based on a GET. The second is based on this post's response and
            // sends no fields, so the two dates checked after it can only come from the state kept
            // in that response.
            var posted = PageSite.Post("edit_multi.aspx", PageSite.Get("edit_multi.aspx"), new Dictionary<string, string>
                { { "cal_clientState", "[[null,null,null],null,\"11,2024,5,2024,5,7,2024,5,17\"]" } });
            Assert.Equal("2", PageSite.StateComment(posted.Text));
            // posted again with nothing changed, the selection stays
            string html = PageSite.Post("edit_multi.aspx", posted, new Dictionary<string, string>()).Text;
            Assert.Equal("2", PageSite.StateComment(html));
            Assert.Contains("<td class=\"igmc_Day igmc_SelectedDay\">7</td>", html);
            Assert.Contains("<td class=\"igmc_Day igmc_SelectedDay\">17</td>", html);
        }

        [Fact]
        public void MonthCalendarKeepsItsSelectedDateOverAPostBackThatPostsNoSelection()
        {
            PageSite.Write("edit_keep.aspx", Page(
                "protected void Page_Load(object s, EventArgs e) { if (!IsPostBack) { cal.VisibleMonth = new DateTime(2024, 5, 1); cal.SelectedDate = new DateTime(2024, 5, 14); } }",
                "cal.SelectedDate.ToString(\"yyyyMMdd\")",
                "<ig:WebMonthCalendar ID=\"cal\" runat=\"server\" /><asp:Button ID=\"go\" runat=\"server\" Text=\"Go\" />"));
            var first = PageSite.Get("edit_keep.aspx");

            // Only the button's field is posted, with no cal_clientState. SelectedDate was set
            // only on the first GET, so 14 May 2024 must come through from state and still render
            // as the selected day.
            string html = PageSite.Post("edit_keep.aspx", first, new Dictionary<string, string> { { "go", "Go" } }).Text;
            Assert.Equal("20240514", PageSite.StateComment(html));
            Assert.Contains("<td class=\"igmc_Day igmc_SelectedDay\">14</td>", html);
        }

        [Fact]
        public void MonthCalendarRendersACustomDayReplacedThroughTheIndexer()
        {
            // On the first GET the indexer replaces the markup's only custom day, 20 February. The
            // whole cd value is matched, which shows the 20 February entry is gone and only 8
            // March with class women remains.
            PageSite.Write("edit_customday.aspx", Page(
                "protected void Page_Load(object s, EventArgs e) { if (!IsPostBack) { CalendarCustomDay day = new CalendarCustomDay(); day.Year = 2024; day.Month = 3; day.Day = 8; day.CssClass = \"women\"; cal.CustomDays[0] = day; } }",
                "\"\"",
                "<ig:WebMonthCalendar ID=\"cal\" runat=\"server\">\n" +
                "  <CustomDays><ig:CalendarCustomDay Year=\"2024\" Month=\"2\" Day=\"20\" CssClass=\"holiday\" /></CustomDays>\n</ig:WebMonthCalendar>"));

            Assert.Contains("\"cd\":\"2024,3,8,,women,,\"", PageSite.Get("edit_customday.aspx").Text);
        }

        #endregion Rules
    }
}
