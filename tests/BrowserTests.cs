/*
 * Drives the example site through the shared browser as a user would. Each test opens a page,
 * clicks, types, hovers or drags, then reads state back by evaluating JavaScript in the page and
 * asserting on the string, number or flag it returns. Several tests first write their own .aspx
 * page onto the site with PageSite.Page, passing server code, markup and, for event tests,
 * LoggingHead as the head. Each client event is then appended to window.log, so the joined log can
 * be compared with an expected order. The Browser instance comes from the xUnit "Browser"
 * collection, so these tests do not run in parallel with the others in that collection.
 */
using Xunit;

namespace Fensarix.Web.Tests
{
    /// <summary>The example pages in the browser, used as a person uses them.</summary>
    [Collection("Browser")]
    public class BrowserTests
    {
        /// <summary>
        /// Collection fixture passed in through the constructor; every test opens pages and writes
        /// files through it.
        /// </summary>
        private readonly Browser _browser;

        public BrowserTests(Browser browser)
        {
            _browser = browser;
        }

        [Theory]
        [InlineData("Default.aspx")]
        [InlineData("DataSource.aspx")]
        [InlineData("Grid.aspx")]
        [InlineData("HierarchicalGrid.aspx")]
        [InlineData("Export.aspx")]
        [InlineData("Editors.aspx")]
        [InlineData("Inputs.aspx")]
        [InlineData("Navigation.aspx")]
        [InlineData("Layout.aspx")]
        [InlineData("ProgressBar.aspx")]
        [InlineData("Lists.aspx")]
        public void ExamplePageLoadsWithItsControlsShown(string page)
        {
            BrowserPage p = _browser.Open(page);
            // Errors are checked first. The script then returns an empty string when the page has
            // no Sys client runtime; otherwise it returns a comma list of component ids whose
            // element is computed as hidden. An empty string therefore means every component
            // except the editor providers is visible.
            p.AssertNoErrors();
            // the grid's editor providers ("_ig_def...") stay hidden until a cell is edited
            Assert.Equal("", p.Eval("!window.Sys ? '' : Sys.Application.getComponents().filter(function (c) { var e = c.get_element && c.get_element(); " +
                "return e && c.get_id().indexOf('_ig_def') != 0 && getComputedStyle(e).visibility == 'hidden'; }).map(function (c) { return c.get_id(); }).join()"));
        }

        [Fact]
        public void SiteGoesOnServingWhenAspNetRestartsTheApplication()
        {
            // ASP.NET unloads the application as it does after many page recompiles; the host creates it again
            _browser.Write("restart.aspx", PageSite.Page("protected void Page_Load(object s, EventArgs e) { " +
                "new System.Threading.Thread(() => { System.Threading.Thread.Sleep(200); HttpRuntime.UnloadAppDomain(); }).Start(); }", ""));
            // Opening restart.aspx starts the thread. Its 200 ms sleep lets that response complete
            // before the unload, and the one-second wait below gives the unload time to happen
            // before the next request.
            _browser.Open("restart.aspx");
            System.Threading.Thread.Sleep(1000);
            // Three requests in a row must each get a working page. 30% is ProgressBar.aspx's
            // starting value, the one ProgressBarAdvancesByTenAtEachClick climbs from to 40%.
            for (int i = 0; i < 3; i++)
            {
                BrowserPage p = _browser.Open("ProgressBar.aspx");
                p.AssertNoErrors();
                Assert.Equal("30%", p.Eval("$get('Progress').title"));
            }
        }

        [Fact]
        public void TextTypedOutsideAsciiComesBackAsTyped()
        {
            // the page names its charset, so the browser posts in the encoding that the server reads
            BrowserPage p = _browser.Open("Editors.aspx");
            // The text mixes a letter with an umlaut and the euro sign, which lies outside
            // Latin-1, so a charset mismatch between what is posted and what is read would garble
            // at least one of them.
            p.Click("#Name");
            p.Type("Zürich €5");
            p.Click("input", "Send");
            p.WaitForNavigation();
            // The server echoes the name at the start of Result, followed by ", "; the next line
            // checks that the input kept it after the postback.
            Assert.StartsWith("Zürich €5, ", p.Eval<string>("$get('Result').textContent"));
            Assert.Equal("Zürich €5", p.Eval<string>("$get('Name').value"));
        }

        [Fact]
        public void SiteServesAPercentEncodedPathAndEveryCookieThatAPageSets()
        {
            // The browser requests this name with the space percent-encoded, so reading "spaced"
            // shows the encoded path was mapped back to the file written.
            _browser.Write("with space.txt", "spaced");
            _browser.Write("cookies.aspx", PageSite.Page("protected void Page_Load(object s, EventArgs e) { " +
                "Response.Cookies.Add(new HttpCookie(\"first\", \"1\")); Response.Cookies.Add(new HttpCookie(\"second\", \"2\")); }", ""));
            BrowserPage p = _browser.Open("with space.txt");
            Assert.Equal("spaced", p.Eval<string>("document.body.textContent"));
            p = _browser.Open("cookies.aspx");
            // Any cookie whose text mentions SessionId is dropped, leaving the two the page added,
            // in the order they were added.
            Assert.Equal("first=1; second=2", p.Eval<string>("document.cookie.split('; ').filter(function (c) { return !/SessionId/.test(c); }).join('; ')"));
            p.AssertNoErrors();
        }

        // The head of a page whose handlers on<Name> log each client event as "Name" (with the
        // custom response's message or the status where the event has them) into window.log.
        private const string LoggingHead = "<script>window.log = []; ['Initialize', 'Loaded', 'AJAXResponse', 'AJAXResponseError', 'IndicatorShow', " +
            "'IndicatorHide', 'Click', 'DoubleClick', 'MouseOver', 'MouseOut'].forEach(function (n) { window['on' + n] = function (s, e) { " +
            "var r = e.get_customResponse && e.get_customResponse(); log.push(n + (r ? ' ' + r.Message : '') + (e.get_status ? ' ' + e.get_status() : '')); }; });</script>";

        // A tab whose selection posts asynchronously; the server's SelectedIndexChanged takes a second and answers with a message.
        private BrowserPage OpenAsyncTab()
        {
            // The fourth argument puts LoggingHead in the head, so each name in ClientEvents
            // resolves to its window.on<Name> handler. The one-second sleep keeps the callback out
            // long enough for the indicator to be seen.
            _browser.Write("async_tab.aspx", PageSite.Page("void Changed(object s, EventArgs e) { System.Threading.Thread.Sleep(1000); " +
                "T.CustomAJAXResponse.Message = \"selected \" + T.SelectedIndex; }",
                "<ig:WebTab ID='T' runat='server' Width='300px' Height='100px' OnSelectedIndexChanged='Changed'><ClientEvents Initialize='onInitialize' Loaded='onLoaded' " +
                "AJAXResponse='onAJAXResponse' IndicatorShow='onIndicatorShow' IndicatorHide='onIndicatorHide' />" +
                "<AutoPostBackFlags SelectedIndexChanged='Async' /><Tabs><ig:ContentTabItem runat='server' Text='One' /><ig:ContentTabItem runat='server' Text='Two' /></Tabs></ig:WebTab>",
                null, LoggingHead));
            return _browser.Open("async_tab.aspx");
        }

        [Fact]
        public void TabWhoseSelectionIsAsyncRaisesTheServerEventWithoutAPageLoad()
        {
            BrowserPage p = OpenAsyncTab();
            // Before any click only the two startup events are logged.
            Assert.Equal("Initialize,Loaded", p.Eval<string>("log.join()"));
            // A full page load would replace the window and lose this flag, so reading it as true
            // after the answer shows the selection was posted asynchronously.
            p.Eval("window.samePage = true");
            p.Click("#T .igtab_THText", "Two");
            // Index 1 is the second tab, Two, so the server's answer logs 'AJAXResponse selected
            // 1'.
            p.WaitFor("log.indexOf('AJAXResponse selected 1') >= 0");
            Assert.True(p.Eval<bool>("window.samePage"), "no page load");
            p.AssertNoErrors();
        }

        [Fact]
        public void IndicatorShowsWhileASlowCallbackIsOutAndGoesOnItsAnswer()
        {
            BrowserPage p = OpenAsyncTab();
            p.Click("#T .igtab_THText", "Two");
            // Checked straight after the click, while the server is still in its one-second sleep.
            Assert.True(p.Shown(".ig_AjaxIndicator"), "the indicator shows");
            p.WaitFor("log.indexOf('AJAXResponse selected 1') >= 0");
            // Once the answer arrives, the indicator element is removed from the document, not
            // just hidden.
            Assert.Null(p.Eval("document.querySelector('.ig_AjaxIndicator')"));
            // The whole order is pinned. IndicatorShow and IndicatorHide come once each, and a
            // second Initialize and Loaded come before AJAXResponse.
            Assert.Equal("Initialize,Loaded,IndicatorShow,IndicatorHide,Initialize,Loaded,AJAXResponse selected 1", p.Eval<string>("log.join()"));
        }

        [Fact]
        public void GridWhoseCallbackFailedAnswersTheNextGesture()
        {
            // Ten rows keyed by Id with a page size of 5 put Item 1 to Item 5 on page 1 and Item 6
            // first on page 2. Updating throws on every row update, so committing an edit makes
            // the callback fail with status 500, which onAJAXResponseError logs.
            _browser.Write("failing_grid.aspx", PageSite.Page("void Page_Load(object s, EventArgs e) { var t = new DataTable(); t.Columns.Add(\"Id\", typeof(int)); " +
                "t.Columns.Add(\"Name\"); t.PrimaryKey = new[] { t.Columns[0] }; for (int i = 1; i <= 10; i++) t.Rows.Add(i, \"Item \" + i); G.DataSource = t; }\n" +
                "void Updating(object s, EventArgs e) { throw new InvalidOperationException(\"refused\"); }",
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Id' OnRowUpdating='Updating'><ClientEvents AJAXResponseError='onAJAXResponseError' />" +
                "<Behaviors><ig:Paging PageSize='5' /><ig:EditingCore><Behaviors><ig:CellEditing /></Behaviors></ig:EditingCore></Behaviors></ig:WebDataGrid>",
                new[] { "System.Data" }, LoggingHead));
            BrowserPage p = _browser.Open("failing_grid.aspx");
            // Double-clicking Item 2's cell enters edit mode. The wait ends once the cell's editor
            // input has focus, so the typed X goes into it.
            p.DoubleClick("#G td", "Item 2");
            p.WaitFor("document.activeElement.tagName == 'INPUT'");
            p.Type("X");
            // Enter commits the edit and sends the update that the server refuses.
            p.Press("Enter");
            p.WaitFor("log.indexOf('AJAXResponseError 500') >= 0");
            // the edit that failed is not sent again: the next page comes
            p.Click("#G .igg_PageLink", "2");
            // Find gives a JavaScript expression for the matching cell, so this waits until page
            // 2's first item is in the grid.
            p.WaitFor(p.Find("#G td", "Item 6") + " != null");
            // The refused update is the only error recorded; the paging gesture added none.
            Assert.Equal(1, p.Errors.Count);
        }

        [Fact]
        public void ProgressBarRaisesItsMouseEvents()
        {
            // The page has only markup; LoggingHead supplies the handlers named in ClientEvents.
            _browser.Write("progress_events.aspx", PageSite.Page(null, "<ig:WebProgressBar ID='B' runat='server' Value='30' Width='200px'>" +
                "<ClientEvents Initialize='onInitialize' Click='onClick' DoubleClick='onDoubleClick' MouseOver='onMouseOver' MouseOut='onMouseOut' /></ig:WebProgressBar>",
                null, LoggingHead));
            BrowserPage p = _browser.Open("progress_events.aspx");
            p.Hover("#B");
            // Moving away from the bar raises MouseOut. The double-click then brings the pointer
            // back, raising MouseOver, and the browser sends two clicks before the double-click,
            // hence Click,Click,DoubleClick.
            p.MoveTo(600, 600);
            p.DoubleClick("#B");
            Assert.Equal("Initialize,MouseOver,MouseOut,MouseOver,Click,Click,DoubleClick", p.Eval<string>("log.join()"));
            p.AssertNoErrors();
        }

        [Fact]
        public void ProgressBarAdvancesByTenAtEachClick()
        {
            BrowserPage p = _browser.Open("ProgressBar.aspx");
            // ProgressBar.aspx starts at 30%, and each Advance 10 postback adds ten: 40%, 50%,
            // 60%.
            foreach (string percent in new[] { "40%", "50%", "60%" })
            {
                p.Click("input", "Advance 10");
                p.WaitForNavigation();
                Assert.Equal(percent, p.Eval("$get('Progress').title"));
            }
            // the fill shows through its clipping wrapper, whose right edge stands at the value
            double shown = p.Eval<double>("(function (bar, fill) { return (fill.parentNode.getBoundingClientRect().right - bar.getBoundingClientRect().left) / bar.getBoundingClientRect().width; })" +
                "($get('Progress'), " + p.Find("#Progress [data-ig$=':mkr:fill']") + ")");
            // At 60% the wrapper's right edge should sit 0.6 of the bar's width from the bar's
            // left edge; the range accepts 0.58 to 0.62.
            Assert.InRange(shown, 0.58, 0.62);
            p.AssertNoErrors();
        }

        [Fact]
        public void DialogOpensFromItsTabAndStaysClosedOnceClosed()
        {
            BrowserPage p = _browser.Open("Layout.aspx");
            // The button starts on the hidden second tab; clicking that tab's header must show it.
            Assert.False(p.Shown("input", "Open the dialog"), "the button is on the second tab");
            p.Click(".igtab_THText", "Dialog");
            p.AssertNoErrors();
            Assert.True(p.Shown("input", "Open the dialog"), "the Dialog tab shows its button");
            Assert.False(p.Shown("#Dialog"), "the dialog starts hidden");
            // This button posts back, so the check waits for the new page; the close image then
            // hides the dialog on the client.
            p.Click("input", "Open the dialog");
            p.WaitForNavigation();
            Assert.True(p.Shown("#Dialog"), "the button opened the dialog");
            p.Click("#Dialog img[alt=Close]");
            p.AssertNoErrors();
            Assert.False(p.Shown("#Dialog"), "the close button hid the dialog");
            // The page comes back from the server here, so this checks that the client-side close
            // went along with the postback.
            p.PostBack();
            Assert.False(p.Shown("#Dialog"), "the dialog stays hidden after a postback");
        }

        [Fact]
        public void SplitterBarDraggedResizesThePanes()
        {
            BrowserPage p = _browser.Open("Layout.aspx");
            // Expression for the width of the first pane (marker p0) of the splitter in the first
            // tab's template; it starts at 160 px.
            string left = p.Find("#Tabs_tmpl0_Splitter [data-ig$=':mkr:p0']") + ".getBoundingClientRect().width";
            Assert.Equal(160, p.Eval<double>(left));
            // Dragging the bar (marker b1) 60 px to the right widens the first pane from 160 to
            // 220, and the postback must keep 220.
            p.Drag("#Tabs_tmpl0_Splitter [data-ig$=':mkr:b1']", 60, 0);
            p.AssertNoErrors();
            Assert.Equal(220, p.Eval<double>(left));
            p.PostBack();
            Assert.Equal(220, p.Eval<double>(left));
        }

        [Fact]
        public void TreeNodeCollapsedStaysCollapsed()
        {
            BrowserPage p = _browser.Open("DataSource.aspx");
            Assert.True(p.Shown("#Tree a", "Apple"));
            // Clicks the expand image of the root node at address 0, Fruit, which holds Apple and
            // Pear; Leek belongs to Vegetables.
            p.Click("#Tree li[data-ig$=':adr:0'] > img");
            p.AssertNoErrors();
            Assert.False(p.Shown("#Tree a", "Apple") || p.Shown("#Tree a", "Pear"), "Fruit's nodes are hidden");
            Assert.True(p.Shown("#Tree a", "Leek"), "Vegetables' nodes are still shown");
            p.PostBack();
            Assert.False(p.Shown("#Tree a", "Apple") || p.Shown("#Tree a", "Pear"), "Fruit stays collapsed after a postback");
        }

        [Fact]
        public void TreeNodeClickedIsSelected()
        {
            BrowserPage p = _browser.Open("Navigation.aspx");
            // Class check on the Menu node's anchor, built once and evaluated both before and
            // after the postback.
            string selected = p.Find("#Tree a", "Menu") + ".className.indexOf('igdt_NodeSelected') >= 0";
            p.Click("#Tree a", "Menu");
            p.AssertNoErrors();
            Assert.True(p.Eval<bool>(selected), "the node clicked is selected");
            p.PostBack();
            Assert.True(p.Eval<bool>(selected), "the node stays selected after a postback");
        }
    }
}
