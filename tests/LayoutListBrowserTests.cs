/*
 * Drives the tab, splitter, dialog window, drop-down and image viewer controls in a real browser
 * shared through the xUnit "Browser" collection, so these tests never run in parallel with each
 * other. A test either opens Layout.aspx or Lists.aspx, or writes its own page from the markup and
 * handler constants here. Open writes a page wrapped with a Log label and a Go button; OpenSeeing
 * does the same and also wires the named client events to a seen list in the page. Tests act
 * through clicks, drags, hovers and keys. They read positions with Box, visible items with
 * ShownItems and Headers, server events from Log after a postback, and client events from Seen.
 * Every test ends with AssertNoErrors.
 */
using Xunit;

namespace Fensarix.Web.Tests
{
    /// <summary>
    /// The tabs, the splitter, the dialog window, the drop-down and the image viewer in the browser:
    /// Layout.aspx and Lists.aspx, and small pages of the tests' own for what those pages don't place.
    /// </summary>
    [Collection("Browser")]
    public class LayoutListBrowserTests
    {
        /// <summary>
        /// The browser shared by the collection. xUnit builds a new instance of this class for each
        /// test, so the constructor's write happens before every test.
        /// </summary>
        private readonly Browser _browser;

        public LayoutListBrowserTests(Browser browser)
        {
            _browser = browser;
            // the page that the tabs' ContentUrl names
            _browser.Write("gamma.htm", "<html><body>gamma page</body></html>");
        }

        /// <summary>
        /// Server handlers named by the Tabs markup. Each appends to the Log label, so after a
        /// postback the label shows which events the server raised and in what order.
        /// </summary>
        private const string TabHandlers =
            "void Sel(object s, TabSelectedIndexChangedEventArgs e) { Log.Text += \"sel:\" + e.OldIndex + \"->\" + e.NewIndex + \";\"; }\n" +
            "void Closed(object s, TabItemEventArgs e) { Log.Text += \"closed:\" + e.TabItem.Text + \";\"; }";

        // {0}: more settings of the tab (flags, post back options)
        private const string Tabs =
            "<ig:WebTab ID=\"tab\" runat=\"server\" Width=\"400px\" Height=\"200px\" OnSelectedIndexChanged=\"Sel\" OnTabItemClosed=\"Closed\">\n" +
            "<CloseButton Enabled=\"true\" />{0}\n<Tabs>\n" +
            "<ig:ContentTabItem runat=\"server\" Text=\"Alpha\"><Template><span>alpha content</span></Template></ig:ContentTabItem>\n" +
            "<ig:ContentTabItem runat=\"server\" Text=\"Beta\"><Template><span>beta content</span></Template></ig:ContentTabItem>\n" +
            "<ig:ContentTabItem runat=\"server\" Text=\"Gamma\" ContentUrl=\"gamma.htm\" />\n" +
            "</Tabs>\n</ig:WebTab>";

        /// <summary>
        /// The move and resize events log the new values as CSS lengths with units, as in
        /// moved:60px,90px; and resized:340pxx230px;, where the single x separates width from
        /// height.
        /// </summary>
        private const string DialogHandlers =
            "void Mv(object s, DialogWindowMovedEventArgs e) { Log.Text += \"moved:\" + e.NewLeft + \",\" + e.NewTop + \";\"; }\n" +
            "void Rs(object s, DialogWindowResizedEventArgs e) { Log.Text += \"resized:\" + e.NewWidth + \"x\" + e.NewHeight + \";\"; }\n" +
            "void St(object s, DialogWindowStateChangedEventArgs e) { Log.Text += \"state:\" + e.OldState + \"->\" + e.NewState + \";\"; }";

        // {0}: more attributes of the window, {1}: more settings (the resizer)
        private const string Dialog =
            "<ig:WebDialogWindow ID=\"dlg\" runat=\"server\" Width=\"300px\" Height=\"200px\" Left=\"10px\" Top=\"60px\" {0} OnMoved=\"Mv\" OnResized=\"Rs\" OnStateChanged=\"St\">\n" +
            "{1}<Header CaptionText=\"Hello dialog\"><MaximizeBox Visible=\"true\" /><MinimizeBox Visible=\"true\" /></Header>\n" +
            "<ContentPane><Template><span>dialog body</span></Template></ContentPane>\n" +
            "</ig:WebDialogWindow>";

        // the cities bound at each request, as the server filters its data source
        internal const string CityTable =
            "void Page_Load(object s, EventArgs e) { DataTable t = new DataTable(); t.Columns.Add(\"Name\"); t.Columns.Add(\"Code\");\n" +
            "  foreach (string c in new[] { \"Amsterdam\", \"Berlin\", \"Lisbon\", \"Oslo\" }) t.Rows.Add(c, c.Substring(0, 3).ToUpper());\n" +
            "  dd.DataSource = t; if (!IsPostBack) dd.DataBind(); }\n";

        // the cities as items of the drop-down, kept in its view state
        internal const string CityItems =
            "void Page_Load(object s, EventArgs e) { if (!IsPostBack) foreach (string c in new[] { \"Amsterdam\", \"Berlin\", \"Lisbon\", \"Oslo\" }) dd.Items.Add(new DropDownItem(c, c.Substring(0, 3).ToUpper())); }\n";

        /// <summary>
        /// Sel lists the texts of all selected items, not only the new one, so a multiple selection
        /// logs as sel:Berlin,Oslo;. Val logs the new value, which for a typed entry is the typed
        /// text.
        /// </summary>
        private const string CityHandlers =
            "void Sel(object s, DropDownSelectionChangedEventArgs e) { Log.Text += \"sel:\" + string.Join(\",\", dd.SelectedItems.ConvertAll(i => i.Text).ToArray()) + \";\"; }\n" +
            "void Val(object s, DropDownValueChangedEventArgs e) { Log.Text += \"val:\" + e.NewValue + \";\"; }";

        // {0}: more attributes of the drop-down
        private const string Cities = "<ig:WebDropDown ID=\"dd\" runat=\"server\" Width=\"200px\" {0} OnSelectionChanged=\"Sel\" OnValueChanged=\"Val\" />";

        /// <summary>
        /// Match the drop-down's input and button by the suffix of their data-ig attribute, the
        /// same scheme the other selectors here use for the controls' parts.
        /// </summary>
        internal const string Input = "#dd input[data-ig$=':mkr:Input']";
        internal const string Button = "#dd [data-ig$=':mkr:Button']";

        /// <summary>
        /// Writes the page with the System.Data import that CityTable's DataTable needs, then opens
        /// it. The body is wrapped with the Log label that Log reads and the Go button.
        /// </summary>
        private BrowserPage Open(string name, string script, string body)
        {
            _browser.Write(name, PageSite.Page(script, PageSite.WithLogLabelAndGoButton(body), new[] { "System.Data" }));
            return _browser.Open(name);
        }

        private static string Log(BrowserPage p)
        {
            return p.Eval<string>("$get('Log').textContent");
        }

        /// <summary>
        /// Reads one side or size of the element's bounding rectangle in CSS pixels, relative to
        /// the viewport. Callers compare these with exact equality, so a half-pixel difference
        /// fails a check.
        /// </summary>
        private static double Box(BrowserPage p, string css, string side)
        {
            return p.Eval<double>(p.Find(css) + ".getBoundingClientRect()." + side);
        }

        /// <summary>The texts of the list items shown, joined by commas.</summary>
        private static string ShownItems(BrowserPage p, string list)
        {
            // An item counts as shown when it has client rectangles, which an item with
            // display:none, or one inside a hidden list, lacks. A closed list therefore yields an
            // empty string.
            return p.Eval<string>("Array.prototype.filter.call(document.querySelectorAll('" + list + " li'), function (li) { return li.getClientRects().length > 0; })" +
                ".map(function (li) { return li.textContent.trim(); }).join()");
        }

        #region Tabs

        [Fact]
        public void TabClickedShowsItsPaneOrPageAndReachesTheServer()
        {
            BrowserPage p = Open("lb_tabs.aspx", TabHandlers, string.Format(Tabs, "<PostBackOptions EnableLoadOnDemandUrl=\"true\" />"));
            p.Click("#tab .igtab_THText", "Beta");
            Assert.True(p.Shown("#tab span", "beta content"), "Beta's pane is shown");
            Assert.False(p.Shown("#tab span", "alpha content"), "Alpha's pane is hidden");
            p.Click("#tab .igtab_THText", "Gamma");
            // Gamma's pane is an iframe loaded from gamma.htm, so the test waits until the frame's
            // document holds that page's text before checking it.
            p.WaitFor("(function (f) { return f.contentDocument && f.contentDocument.body && f.contentDocument.body.textContent == 'gamma page'; })(" + p.Find("#tab iframe") + ")");
            Assert.True(p.Shown("#tab iframe"), "Gamma's page is shown");
            p.Click("#tab .igtab_THText", "Beta");
            // The client went from Alpha to Beta, Gamma and Beta again. The server compares only
            // the rendered index 0 with the posted 1, so exactly one event, sel:0->1, is logged.
            p.PostBack();
            Assert.Equal("sel:0->1;", Log(p));
            Assert.True(p.Shown("#tab span", "beta content"), "Beta stays selected after a postback");
            p.AssertNoErrors();
        }

        [Theory]
        [InlineData("<AutoPostBackFlags SelectedIndexChanged=\"On\" />")]
        [InlineData("<PostBackOptions EnableLoadOnDemand=\"true\" />")]
        public void TabClickedPostsAtOnceWhereTheFlagAsksOrItsPaneLoadsOnDemand(string settings)
        {
            // Either setting makes the click post the page at once, so the test waits for the
            // navigation instead of calling PostBack. The server then logs the same single change.
            BrowserPage p = Open("lb_tabpost.aspx", TabHandlers, string.Format(Tabs, settings));
            p.Click("#tab .igtab_THText", "Beta");
            p.WaitForNavigation();
            Assert.Equal("sel:0->1;", Log(p));
            Assert.True(p.Shown("#tab span", "beta content"), "Beta's pane is shown");
            p.AssertNoErrors();
        }

        [Fact]
        public void TabCloseButtonHidesItsTab()
        {
            BrowserPage p = Open("lb_tabclose.aspx", TabHandlers, string.Format(Tabs, ""));
            // Finds the first tab's close button by its marker suffix cb0. Closing the selected
            // tab moves the selection to Beta on the client; the server raises TabItemClosed only
            // at the next postback, and the tab stays closed afterwards.
            p.Click("#tab [data-ig$=':mkr:cb0']");
            Assert.False(p.Shown("#tab .igtab_THText", "Alpha"), "Alpha's header is hidden");
            Assert.False(p.Shown("#tab span", "alpha content"), "Alpha's pane is hidden");
            Assert.True(p.Shown("#tab span", "beta content"), "the selection went to Beta");
            p.PostBack();
            Assert.Contains("closed:Alpha;", Log(p));
            Assert.False(p.Shown("#tab .igtab_THText", "Alpha"), "Alpha stays closed after a postback");
            p.AssertNoErrors();
        }

        #endregion

        #region Splitter

        /// <summary>
        /// The left (p0) and right (p1) panes of the splitter inside the first tab template of
        /// Layout.aspx.
        /// </summary>
        private const string LeftPane = "#Tabs_tmpl0_Splitter [data-ig$=':mkr:p0']";
        private const string RightPane = "#Tabs_tmpl0_Splitter [data-ig$=':mkr:p1']";

        [Fact]
        public void SplitterCollapseButtonCollapsesAndExpandsTheLeftPane()
        {
            BrowserPage p = _browser.Open("Layout.aspx");
            double right = Box(p, RightPane, "width");
            // The collapse button hides the left pane and gives its 160 pixels to the right pane.
            // The collapsed state survives a postback, and a second click brings back both widths.
            p.Click("#Tabs_tmpl0_Splitter [data-ig$=':mkr:cp1']");
            Assert.False(p.Shown(LeftPane), "the left pane is collapsed");
            Assert.Equal(right + 160, Box(p, RightPane, "width"));
            p.PostBack();
            Assert.False(p.Shown(LeftPane), "the left pane stays collapsed after a postback");
            p.Click("#Tabs_tmpl0_Splitter [data-ig$=':mkr:cp1']");
            Assert.Equal(160, Box(p, LeftPane, "width"));
            Assert.Equal(right, Box(p, RightPane, "width"));
            p.AssertNoErrors();
        }

        [Fact]
        public void SplitterBarStopsAtThePaneMinSize()
        {
            BrowserPage p = _browser.Open("Layout.aspx");
            double right = Box(p, RightPane, "width");
            // Dragging the bar 150 pixels left from 160 would leave 10, but it stops with the left
            // pane at 80, so the right pane gains only 80.
            p.Drag("#Tabs_tmpl0_Splitter [data-ig$=':mkr:b1']", -150, 0);
            Assert.Equal(80, Box(p, LeftPane, "width"));
            Assert.Equal(right + 80, Box(p, RightPane, "width"));
            p.AssertNoErrors();
        }

        #endregion

        #region Dialog window

        /// <summary>
        /// The dialog's body element, which is hidden while the window is minimized.
        /// </summary>
        private const string Body = "#dlg [data-ig$=':obj:body']";

        [Fact]
        public void DialogHeaderButtonsMinimizeMaximizeAndRestoreTheWindow()
        {
            BrowserPage p = Open("lb_dlgstate.aspx", DialogHandlers, string.Format(Dialog, "", ""));
            // The normal width is saved so that restoring from maximized can be checked against it
            // later.
            double width = Box(p, "#dlg", "width");
            p.Click("#dlg img[alt=Minimize]");
            Assert.False(p.Shown(Body), "the minimized window hides its body");
            Assert.True(p.Shown("#dlg img[alt=Restore]"), "the minimize button became a restore button");
            p.Click("#dlg img[alt=Restore]");
            Assert.True(p.Shown(Body), "the restored window shows its body");
            p.Click("#dlg img[alt=Maximize]");
            // Maximized, the window covers at least the page's client width and sits at the top
            // left corner.
            Assert.True(Box(p, "#dlg", "width") >= p.Eval<double>("document.documentElement.clientWidth"), "the maximized window fills the page's width");
            Assert.Equal(0, Box(p, "#dlg", "left"));
            Assert.Equal(0, Box(p, "#dlg", "top"));
            p.PostBack();
            // Minimize and restore ended back at Normal, so only the change from Normal to
            // Maximized reaches the server.
            Assert.Equal("state:Normal->Maximized;", Log(p));
            p.Click("#dlg img[alt=Restore]");
            Assert.Equal(width, Box(p, "#dlg", "width"));
            // Restore brings back the saved width and the Left of 10 from the markup.
            Assert.Equal(10, Box(p, "#dlg", "left"));
            p.AssertNoErrors();
        }

        [Fact]
        public void DialogHeaderDraggedMovesTheWindow()
        {
            BrowserPage p = Open("lb_dlgmove.aspx", DialogHandlers, string.Format(Dialog, "", ""));
            // The window starts at Left 10 and Top 60, so a drag of 50 by 30 ends at 60 and 90,
            // which the server receives as 60px and 90px.
            p.Drag("#dlg .igdw_HeaderCaption", 50, 30);
            Assert.Equal(60, Box(p, "#dlg", "left"));
            Assert.Equal(90, Box(p, "#dlg", "top"));
            p.PostBack();
            Assert.Equal("moved:60px,90px;", Log(p));
            Assert.Equal(60, Box(p, "#dlg", "left"));
            p.AssertNoErrors();
        }

        [Fact]
        public void DialogCornerDraggedResizesTheWindowWhereTheResizerIsOn()
        {
            BrowserPage p = Open("lb_dlgsize.aspx", DialogHandlers, string.Format(Dialog, "", "<Resizer Enabled=\"true\" />"));
            double width = Box(p, "#dlg", "width"), height = Box(p, "#dlg", "height");
            // The drag starts 2 pixels inside the bottom right corner and grows the 300 × 200
            // window by 40 × 30, while its left edge stays at 10. The server logs 340px by 230px.
            p.DragFrom(Box(p, "#dlg", "right") - 2, Box(p, "#dlg", "bottom") - 2, 40, 30);
            Assert.Equal(width + 40, Box(p, "#dlg", "width"));
            Assert.Equal(height + 30, Box(p, "#dlg", "height"));
            Assert.Equal(10, Box(p, "#dlg", "left"));
            p.PostBack();
            Assert.Equal("resized:340pxx230px;", Log(p));
            Assert.Equal(width + 40, Box(p, "#dlg", "width"));
            p.AssertNoErrors();
        }

        [Fact]
        public void ModalDialogCoversThePageUntilClosed()
        {
            BrowserPage p = Open("lb_dlgmodal.aspx", DialogHandlers, string.Format(Dialog, "Modal=\"true\"", ""));
            // Checks whether the element at the Go button's centre is the button itself. While the
            // modal window is open, something else lies on top there; once it closes, the button
            // is on top again.
            string goOnTop = "(function (b) { var r = b.getBoundingClientRect(); return document.elementFromPoint(r.left + r.width / 2, r.top + r.height / 2) == b; })($get('Go'))";
            Assert.False(p.Eval<bool>(goOnTop), "the page's button is covered");
            p.Click("#dlg img[alt=Close]");
            Assert.True(p.Eval<bool>(goOnTop), "the closed window uncovers the page");
            p.AssertNoErrors();
        }

        #endregion

        #region Tabs, splitter and dialog window: moving, adding, scrolling, loading and the client events

        /// <summary>
        /// Server handlers for moved and added tabs. Moved logs no details, so the header order
        /// after the postback is what shows where a tab went.
        /// </summary>
        private const string GrowingTabHandlers =
            "void Moved(object s, EventArgs e) { Log.Text += \"moved;\"; }\n" +
            "void Added(object s, TabItemEventArgs e) { Log.Text += \"added:\" + e.TabItem.Text + \";\"; }";

        // {0}: more attributes of the tab, {1}: its settings
        private const string GrowingTabs =
            "<ig:WebTab ID=\"tab\" runat=\"server\" Width=\"300px\" Height=\"150px\" {0} OnTabItemsMoved=\"Moved\" OnTabItemAdded=\"Added\">{1}\n<Tabs>\n" +
            "<ig:ContentTabItem runat=\"server\" Text=\"Alpha\"><Template><span>alpha content</span></Template></ig:ContentTabItem>\n" +
            "<ig:ContentTabItem runat=\"server\" Text=\"Beta\"><Template><span>beta content</span></Template></ig:ContentTabItem>\n" +
            "<ig:ContentTabItem runat=\"server\" Text=\"Gamma\" ContentUrl=\"gamma.htm\" />\n" +
            "</Tabs>\n</ig:WebTab>";

        /// <summary>
        /// Opens a page whose controls name, for each of the client events, a handler that adds the event's name to the
        /// page's list seen (which <see cref="Seen"/> reads); {events} in the body stands for the ClientEvents element.
        /// </summary>
        private BrowserPage OpenSeeing(string name, string script, string body, params string[] events)
        {
            // For each event name, such as TabMoved, this builds a function seen_TabMoved that
            // pushes 'TabMoved', and adds TabMoved="seen_TabMoved" to the ClientEvents element.
            // With no names, an empty ClientEvents element replaces {events}; a body without
            // {events} is left unchanged.
            string handlers = "", attributes = "";
            foreach (string e in events)
            {
                handlers += "function seen_" + e + "() { seen.push('" + e + "'); }\n";
                attributes += " " + e + "=\"seen_" + e + "\"";
            }
            _browser.Write(name, PageSite.Page(script, PageSite.WithLogLabelAndGoButton(body.Replace("{events}", "<ClientEvents" + attributes + " />")),
                null, "<script>var seen = [];\n" + handlers + "</script>"));
            return _browser.Open(name);
        }

        private static string Seen(BrowserPage p)
        {
            // Client events in the order they fired, since the page loaded or since the test last
            // reset seen.
            return p.Eval<string>("seen.join()");
        }

        /// <summary>The texts of the tab headers shown, in their order, joined by commas.</summary>
        private static string Headers(BrowserPage p)
        {
            // Skips headers without client rectangles and headers whose trimmed text is empty.
            // Only visible, named tabs count, in document order.
            return p.Eval<string>("Array.prototype.filter.call(document.querySelectorAll('#tab .igtab_THText'), function (t) { return t.getClientRects().length > 0 && t.textContent.trim(); })" +
                ".map(function (t) { return t.textContent.trim(); }).join()");
        }

        [Fact]
        public void TabDraggedToTheFirstPlaceIsFirstAfterAPostback()
        {
            BrowserPage p = OpenSeeing("lb_tabmove.aspx", GrowingTabHandlers, string.Format(GrowingTabs, "", "<TabMoving Enabled=\"true\" />{events}"),
                "TabMovingStart", "TabMoving", "TabMoved", "TabMovingEnd", "TabMovedEnd");
            string gamma = "#tab [data-ig$=':mkr:ti2']";
            // Moves Gamma's centre to 3 pixels right of Alpha's left edge: dx = ti0.left + 3 −
            // (ti2.left + ti2.width / 2), with no vertical move. The order holds after the
            // postback because the server keeps it.
            p.Drag(gamma, Box(p, "#tab [data-ig$=':mkr:ti0']", "left") + 3 - Box(p, gamma, "left") - Box(p, gamma, "width") / 2, 0);
            Assert.Equal("Gamma,Alpha,Beta", Headers(p));
            // TabMoving may fire any number of times during the drag, but at least once; each of
            // the other events fires exactly once, in this order.
            Assert.Matches("^TabMovingStart,(TabMoving,)+TabMoved,TabMovingEnd,TabMovedEnd$", Seen(p));
            p.PostBack();
            Assert.Equal("moved;", Log(p));
            Assert.Equal("Gamma,Alpha,Beta", Headers(p));
            p.AssertNoErrors();
        }

        [Fact]
        public void AddNewTabAddsATabWhoseTextIsEditedAndThatTheServerKeeps()
        {
            BrowserPage p = OpenSeeing("lb_tabadd.aspx", GrowingTabHandlers, string.Format(GrowingTabs, "",
                "<AddNewTabItem Enabled=\"true\" EnableSelect=\"true\" EnableTextEditingOnAdd=\"true\" EnableTextEditingOnDoubleClick=\"true\" />{events}"),
                "TabAdding", "TabAdded", "StartEditing", "EndEditing");
            // ads is the add-new-tab button. With text editing on add, the text typed at once
            // becomes the new tab's name, and EnableSelect makes the new fourth tab, index 3,
            // selected.
            p.Click("#tab [data-ig$=':mkr:ads']");
            p.Type("Delta");
            p.Press("Enter");
            Assert.Equal("Alpha,Beta,Gamma,Delta", Headers(p));
            Assert.Equal("TabAdding,TabAdded,StartEditing,EndEditing", Seen(p));
            Assert.Equal(3, p.Eval<int>("$find('tab').get_selectedIndex()"));
            // A double-click renames Alpha to First. The server has no rename handler, so only the
            // added tab is logged, yet the new name still comes back after the postback.
            p.DoubleClick("#tab .igtab_THText", "Alpha");
            p.Type("First");
            p.Press("Enter");
            p.PostBack();
            Assert.Equal("added:Delta;", Log(p));
            Assert.Equal("First,Beta,Gamma,Delta", Headers(p));
            p.AssertNoErrors();
        }

        [Fact]
        public void ScrollButtonsScrollAStripOfManyTabs()
        {
            // Three more tabs go in front of Alpha, Beta and Gamma, giving six in a scrollable
            // strip. sb2 scrolls forward and sb1 back, and each click raises Scrolling and then
            // Scrolled.
            string many = string.Format(GrowingTabs, "DisplayMode=\"Scrollable\"", "{events}").Replace("<Tabs>",
                "<Tabs><ig:ContentTabItem runat=\"server\" Text=\"One\" /><ig:ContentTabItem runat=\"server\" Text=\"Two\" /><ig:ContentTabItem runat=\"server\" Text=\"Three\" />");
            BrowserPage p = OpenSeeing("lb_tabscroll.aspx", GrowingTabHandlers, many, "Scrolling", "Scrolled");
            string next = "#tab [data-ig$=':mkr:sb2']";
            double first = Box(p, "#tab [data-ig$=':mkr:ti0']", "left");
            p.Click(next);
            p.Click(next);
            // Two forward clicks bring the third tab to where the first tab began; one back click
            // brings the second tab there.
            Assert.Equal(first, Box(p, "#tab [data-ig$=':mkr:ti2']", "left"));
            p.Click("#tab [data-ig$=':mkr:sb1']");
            Assert.Equal(first, Box(p, "#tab [data-ig$=':mkr:ti1']", "left"));
            Assert.Equal("Scrolling,Scrolled,Scrolling,Scrolled,Scrolling,Scrolled", Seen(p));
            // Six further clicks are more than the tabs left to scroll. The last tab, ti5, must
            // end no further right than the back button's left edge, so scrolling stops at the
            // end.
            for (int i = 0; i < 6; i++)
                p.Click(next);
            Assert.True(Box(p, "#tab [data-ig$=':mkr:ti5']", "right") <= Box(p, "#tab [data-ig$=':mkr:sb1']", "left"), "the last tab shows at the end");
            p.AssertNoErrors();
        }

        [Fact]
        public void AjaxLoadOnDemandTabFillsItsPaneWithoutAPageLoad()
        {
            BrowserPage p = OpenSeeing("lb_tabajax.aspx", GrowingTabHandlers, string.Format(GrowingTabs, "",
                "<PostBackOptions EnableLoadOnDemand=\"true\" EnableAjax=\"true\" />{events}"), "AjaxSubmitting", "AjaxSubmitted", "AjaxLoaded");
            // A window property set from the test is lost on any page load, so if it survives, the
            // pane came by an AJAX request and not by a postback.
            p.Eval("window.samePage = true");
            Assert.False(p.Shown("#tab span", "beta content"), "Beta's pane is not loaded yet");
            p.Click("#tab .igtab_THText", "Beta");
            p.WaitFor(p.Find("#tab span", "beta content"));
            Assert.True(p.Shown("#tab span", "beta content"), "Beta's pane is shown");
            Assert.True(p.Eval<bool>("window.samePage === true"), "no page load");
            Assert.Equal("AjaxSubmitting,AjaxSubmitted,AjaxLoaded", Seen(p));
            p.PostBack();
            Assert.True(p.Shown("#tab span", "beta content"), "Beta stays selected with its pane after a postback");
            p.AssertNoErrors();
        }

        [Fact]
        public void TabRaisesItsMouseEventsShowsItsHoverClassActivatesByHoverAndLoadsAPageOnDemand()
        {
            BrowserPage p = OpenSeeing("lb_tabmouse.aspx", GrowingTabHandlers, string.Format(GrowingTabs, "EnableActivation=\"true\"",
                "<PostBackOptions EnableLoadOnDemandUrl=\"true\" />{events}"),
                "MouseOver", "MouseOut", "MouseDown", "ActiveTabChange", "UrlLoadRequest", "UrlSubmitting", "UrlSubmitted", "UrlLoaded");
            string beta = "#tab [data-ig$=':mkr:ti1']";
            // With activation on, hovering Beta makes it the active and selected tab and adds the
            // hover class. Moving the pointer to 500, 400 removes the class and raises MouseOut.
            p.Hover(beta);
            Assert.Contains("igtab_THTabHov", p.Eval<string>(p.Find(beta) + ".className"));
            Assert.True(p.Shown("#tab span", "beta content"), "the active tab is selected");
            p.MoveTo(500, 400);
            Assert.DoesNotContain("igtab_THTabHov", p.Eval<string>(p.Find(beta) + ".className"));
            Assert.Equal("MouseOver,ActiveTabChange,MouseOut", Seen(p));
            p.Eval("seen = []");
            p.Click("#tab .igtab_THText", "Gamma");
            p.WaitFor("seen.indexOf('UrlLoaded') >= 0");
            // UrlLoaded, which the wait above requires, is removed before comparing, so only the
            // order of the other events is fixed.
            Assert.Equal("MouseOver,ActiveTabChange,UrlLoadRequest,UrlSubmitting,UrlSubmitted,MouseDown", Seen(p).Replace(",UrlLoaded", ""));
            p.AssertNoErrors();
        }

        private const string PercentSplitter =
            "<div style=\"width:997px\"><ig:WebSplitter ID=\"spl\" runat=\"server\" Width=\"100%\" Height=\"150px\">\n" +
            "<SplitterBar><CollapsePreviousPaneButton CollapseImageUrl=\"igtab_add.gif\" CollapseImageHoverUrl=\"igtab_addHov.gif\" ExpandImageUrl=\"igtab_close.gif\" /></SplitterBar>{events}\n" +
            "<Panes><ig:SplitterPane runat=\"server\" Size=\"30%\" CollapsedDirection=\"NextPane\"><Template>left</Template></ig:SplitterPane>\n" +
            "<ig:SplitterPane runat=\"server\"><Template>right</Template></ig:SplitterPane></Panes>\n</ig:WebSplitter></div>";

        [Fact]
        public void SplitterPaneOf30PercentAndItsNeighbourBothShowAtLoad()
        {
            BrowserPage p = OpenSeeing("lb_splpercent.aspx", null, PercentSplitter);
            // At load both panes share the same top, so the right pane sits beside the left one
            // rather than below it, and it ends inside the splitter.
            Assert.Equal(Box(p, "#spl [data-ig$=':mkr:p0']", "top"), Box(p, "#spl [data-ig$=':mkr:p1']", "top"));
            Assert.True(Box(p, "#spl [data-ig$=':mkr:p1']", "right") <= Box(p, "#spl", "right"), "the right pane shows beside the left one");
            p.AssertNoErrors();
        }

        [Fact]
        public void SplitterBarAndCollapseButtonRaiseTheirMouseEventsAndShowTheirHoverLook()
        {
            BrowserPage p = OpenSeeing("lb_splmouse.aspx", null, PercentSplitter, "SplitterBarMouseOver", "SplitterBarMouseOut", "SplitterBarMouseDown",
                "SplitterBarMouseUp", "SplitterBarMoving", "CollapseButtonMouseOver", "CollapseButtonMouseOut");
            string bar = "#spl [data-ig$=':mkr:b1']", button = "#spl [data-ig$=':mkr:cp1'] img";
            // Puts the pointer 2 pixels inside the bar's left edge and 10 above its bottom; the
            // same point is used again for the drag below.
            p.MoveTo(Box(p, bar, "left") + 2, Box(p, bar, "bottom") - 10);
            Assert.Contains("igspl_VSplitBarHover", p.Eval<string>(p.Find(bar) + ".className"));
            p.Hover(button);
            Assert.EndsWith("/igtab_addHov.gif", p.Eval<string>(p.Find(button) + ".src"));
            p.MoveTo(500, 400);
            Assert.DoesNotContain("igspl_VSplitBarHover", p.Eval<string>(p.Find(bar) + ".className"));
            // Hovering the button inside the bar gives the button's over and out, nested inside
            // the bar's over and out, with no bar out between them.
            Assert.Equal("SplitterBarMouseOver,CollapseButtonMouseOver,CollapseButtonMouseOut,SplitterBarMouseOut", Seen(p));
            p.Eval("seen = []");
            // A 10-pixel drag from the same point raises over, down, at least one Moving, and up.
            p.DragFrom(Box(p, bar, "left") + 2, Box(p, bar, "bottom") - 10, 10, 0);
            Assert.Matches("^SplitterBarMouseOver,SplitterBarMouseDown,(SplitterBarMoving,)+SplitterBarMouseUp$", Seen(p));
            p.Click(button);
            // After the click, the collapsed pane's button shows the ExpandImageUrl image.
            Assert.EndsWith("/igtab_close.gif", p.Eval<string>(p.Find(button) + ".src"));
            p.AssertNoErrors();
        }

        private const string TwoDialogs =
            "<ig:WebDialogWindow ID=\"dlg\" runat=\"server\" Width=\"300px\" Height=\"200px\" Left=\"10px\" Top=\"60px\">\n" +
            "<Resizer Enabled=\"true\" AltText=\"Drag to resize\" />{events}<Header CaptionText=\"Hello dialog\"><MaximizeBox Visible=\"true\" /></Header>\n" +
            "<ContentPane ContentUrl=\"gamma.htm\" /></ig:WebDialogWindow>\n" +
            "<ig:WebDialogWindow ID=\"later\" runat=\"server\" Width=\"200px\" Height=\"100px\" Left=\"200px\" Top=\"100px\">\n" +
            "<ContentPane><Template>later window</Template></ContentPane></ig:WebDialogWindow>";

        /// <summary>Whether the window's content reaches down to its bottom edge, and that edge to the window's border.</summary>
        private static bool ContentFillsTheDialog(BrowserPage p)
        {
            // Compares the bottom of the part marked 16 with the top of the part marked 14, and
            // the bottom of 14 with the window's bottom less 1 pixel, each by exact equality.
            return Box(p, "#dlg [data-ig$=':mkr:16']", "bottom") == Box(p, "#dlg [data-ig$=':mkr:14']", "top") &&
                Box(p, "#dlg [data-ig$=':mkr:14']", "bottom") == Box(p, "#dlg", "bottom") - 1;
        }

        [Fact]
        public void DialogContentFillsTheWindowAtEverySizeAndMaximizedItFitsTheViewOnTop()
        {
            BrowserPage p = OpenSeeing("lb_dlgfill.aspx", null, TwoDialogs);
            Assert.True(ContentFillsTheDialog(p), "the content fills the window");
            // Grows the window by 40 × 50 from its corner before the fill check runs again.
            p.DragFrom(Box(p, "#dlg", "right") - 2, Box(p, "#dlg", "bottom") - 2, 40, 50);
            Assert.True(ContentFillsTheDialog(p), "the content fills the resized window");
            p.Click("#dlg img[alt=Maximize]");
            Assert.Equal(p.Eval<double>("document.documentElement.clientWidth"), Box(p, "#dlg", "width"));
            Assert.Equal(p.Eval<double>("document.documentElement.clientHeight"), Box(p, "#dlg", "height"));
            Assert.True(p.Eval<bool>("document.documentElement.scrollHeight <= document.documentElement.clientHeight"), "the page does not scroll");
            Assert.True(ContentFillsTheDialog(p), "the content fills the maximized window");
            // The point 250, 130 lies inside the later window, which spans 200 to 400 across and
            // 100 to 200 down. The maximized dialog must cover that point.
            Assert.True(p.Eval<bool>("$get('dlg').contains(document.elementFromPoint(250, 130))"), "the maximized window is on top of the later one");
            p.AssertNoErrors();
        }

        [Fact]
        public void DialogHeaderAndResizerRaiseTheirMouseEventsAndTheButtonsShowTheirHoverImage()
        {
            BrowserPage p = OpenSeeing("lb_dlgmouse.aspx", null, TwoDialogs,
                "HeaderMouseOver", "HeaderMouseOut", "HeaderMouseDown", "HeaderMouseUp", "ResizerMouseOver", "ResizerMouseOut");
            // The header drag gives over, down and up. Hovering the close button then leaves the
            // header, which gives out, and the close image switches to its hover file.
            p.Drag("#dlg .igdw_HeaderCaption", 20, 10);
            p.Hover("#dlg img[alt=Close]");
            Assert.EndsWith("/igdw_CloseHover.gif", p.Eval<string>(p.Find("#dlg img[alt=Close]") + ".src"));
            string handle = "#dlg img.igdw_ResizingHandle";
            // The resizer's AltText becomes the handle's title. Hovering the handle and moving
            // away gives ResizerMouseOver and then ResizerMouseOut.
            Assert.Equal("Drag to resize", p.Eval<string>(p.Find(handle) + ".title"));
            p.Hover(handle);
            p.MoveTo(700, 500);
            Assert.Equal("HeaderMouseOver,HeaderMouseDown,HeaderMouseUp,HeaderMouseOut,ResizerMouseOver,ResizerMouseOut", Seen(p));
            p.AssertNoErrors();
        }

        [Fact]
        public void SplitterPaneOf30PercentDraggedKeepsItsSizeOverTwoPostbacks()
        {
            BrowserPage p = OpenSeeing("lb_spldrag.aspx", null, PercentSplitter);
            string left = "#spl [data-ig$=':mkr:p0']";
            // The 30% pane's width is rounded before the 40-pixel drag, and the check expects that
            // whole width plus 40 after two postbacks.
            double width = System.Math.Round(Box(p, left, "width"));
            p.DragFrom(Box(p, "#spl [data-ig$=':mkr:b1']", "left") + 2, Box(p, left, "bottom") - 10, 40, 0);
            p.PostBack();
            p.PostBack();
            Assert.Equal(width + 40, Box(p, left, "width"));
            p.AssertNoErrors();
        }

        [Fact]
        public void TabChangeRefusedByValidationLeavesTheNextPostbackToAButtonWithoutValidation()
        {
            BrowserPage p = Open("lb_tabvalid.aspx", TabHandlers + "\nvoid Skip(object s, EventArgs e) { Log.Text += \"skip;\"; }", string.Format(Tabs, "").Replace("<span>alpha content</span>",
                "<asp:TextBox ID=\"Name\" runat=\"server\" /><asp:RequiredFieldValidator ID=\"Req\" runat=\"server\" ControlToValidate=\"Name\" Text=\"needed\" />") +
                "<asp:Button ID=\"NoCheck\" runat=\"server\" Text=\"No check\" CausesValidation=\"false\" OnClick=\"Skip\" />");
            p.Click("#tab .igtab_THText", "Beta");
            // Alpha's pane holds an empty required field, so its validator blocks the change to
            // Beta and the selected index stays 0.
            Assert.Equal(0, p.Eval<int>("$find('tab').get_selectedIndex()"));
            // NoCheck skips validation, so its postback goes through and logs only skip;, with no
            // tab change.
            p.Click("#NoCheck");
            p.WaitForNavigation();
            Assert.Equal("skip;", Log(p));
            p.AssertNoErrors();
        }

        [Fact]
        public void AutoSizePaneFitsAMaxWidthTabAndItsSizeReachesTheServer()
        {
            // The content is 500px wide, but MaxWidth caps the pane at 300. The content pane's
            // right edge meets the tab's right edge, and the size reaches the server as a width of
            // 300px.
            BrowserPage p = Open("lb_tabauto.aspx", "void Page_PreRender(object s, EventArgs e) { if (IsPostBack) Log.Text = tab.Width.ToString(); }",
                "<ig:WebTab ID=\"tab\" runat=\"server\"><ContentPane AutoSize=\"true\" MaxWidth=\"300\" /><Tabs>\n" +
                "<ig:ContentTabItem runat=\"server\" Text=\"Alpha\"><Template><div style=\"width:500px\">wide</div></Template></ig:ContentTabItem></Tabs></ig:WebTab>");
            Assert.Equal(Box(p, "#tab", "right"), Box(p, "#tab [data-ig$=':mkr:cph']", "right"));
            p.PostBack();
            Assert.Equal("300px", Log(p));
            p.AssertNoErrors();
        }

        [Fact]
        public void DialogMaximizedThenMinimizedComesBackMaximizedAfterAPostback()
        {
            BrowserPage p = Open("lb_dlglast.aspx", DialogHandlers, string.Format(Dialog, "", ""));
            // Maximize and then minimize posts as Normal to Minimized. Restoring returns to
            // maximized, filling the client width, and the maximize button shows as Restore, which
            // leaves Minimize, Restore and Close.
            p.Click("#dlg img[alt=Maximize]");
            p.Click("#dlg img[alt=Minimize]");
            p.PostBack();
            Assert.Equal("state:Normal->Minimized;", Log(p));
            p.Click("#dlg img[alt=Restore]");
            Assert.Equal(p.Eval<double>("document.documentElement.clientWidth"), Box(p, "#dlg", "width"));
            Assert.Equal("Minimize,Restore,Close", p.Eval<string>("Array.prototype.map.call(document.querySelectorAll('#dlg img[alt]'), function (i) { return i.alt; }).join()"));
            p.AssertNoErrors();
        }

        [Fact]
        public void ModalDialogKeepsTabAndShiftTabInsideWhileAnotherWindowHoldsAFrame()
        {
            // The non-modal window holds an iframe. Shift+Tab from the first field and Tab from
            // the last field both leave focus on the first field of the modal window, which the
            // typed a and b confirm.
            BrowserPage p = Open("lb_dlgtab.aspx", DialogHandlers, "<ig:WebDialogWindow ID=\"other\" runat=\"server\" Width=\"200px\" Height=\"100px\" Left=\"400px\" Top=\"60px\">" +
                "<ContentPane ContentUrl=\"gamma.htm\" /></ig:WebDialogWindow>\n" +
                string.Format(Dialog, "Modal=\"true\"", "").Replace("<span>dialog body</span>", "<input id=\"one\" /><input id=\"two\" />"));
            p.Eval("$get('one').focus()");
            p.Press("Tab", Modifiers.Shift);
            p.WaitFor("document.activeElement.id == 'one'");
            p.Type("a");
            p.Eval("$get('two').focus()");
            p.Press("Tab");
            p.WaitFor("document.activeElement.id == 'one'");
            p.Type("b");
            Assert.Equal("ab", p.Eval<string>("$get('one').value"));
            p.AssertNoErrors();
        }

        [Fact]
        public void ModalDialogOfAFrameKeepsTabAndShiftTabInsideItsFrame()
        {
            // lb_field.htm gives the other window's frame a text field, which must stay empty.
            _browser.Write("lb_field.htm", "<html><body><input id=\"field\" /></body></html>");
            BrowserPage p = Open("lb_dlgframetab.aspx", DialogHandlers, "<ig:WebDialogWindow ID=\"other\" runat=\"server\" Width=\"200px\" Height=\"100px\" Left=\"400px\" Top=\"60px\">" +
                "<ContentPane ContentUrl=\"lb_field.htm\" /></ig:WebDialogWindow>\n" +
                string.Format(Dialog, "Modal=\"true\"", "").Replace("><Template><span>dialog body</span></Template></ContentPane>", " ContentUrl=\"gamma.htm\" />"));
            // For Tab and then for Shift+Tab, focus starts in the modal window's frame and must
            // come back to it. An x typed anywhere else would show up in the other frame's field.
            foreach (Modifiers keys in new[] { Modifiers.None, Modifiers.Shift })
            {
                p.Eval("document.querySelector('#dlg iframe').contentWindow.focus()");
                p.Press("Tab", keys);
                p.WaitFor("document.querySelector('#dlg iframe').contentDocument.hasFocus()");
                p.Type("x");
            }
            Assert.Equal("", p.Eval<string>("document.querySelector('#other iframe').contentDocument.getElementById('field').value"));
            p.AssertNoErrors();
        }

        #endregion

        #region Drop-down

        [Fact]
        public void DropDownButtonOpensTheCitiesAndAClickedCityIsSelected()
        {
            BrowserPage p = _browser.Open("Lists.aspx");
            // The Cities list starts closed, and its button toggles it open and shut. Choosing
            // Lisbon fills the input and closes the list; after the postback the page's Shown text
            // starts with the value LIS.
            Assert.Equal("", ShownItems(p, "#Cities"));
            p.Click("#Cities [data-ig$=':mkr:Button']");
            Assert.Equal("Amsterdam,Berlin,Lisbon,Oslo", ShownItems(p, "#Cities"));
            p.Click("#Cities [data-ig$=':mkr:Button']");
            Assert.Equal("", ShownItems(p, "#Cities"));
            p.Click("#Cities [data-ig$=':mkr:Button']");
            p.Click("#Cities li", "Lisbon");
            Assert.Equal("Lisbon", p.Eval<string>(p.Find("#Cities input[data-ig$=':mkr:Input']") + ".value"));
            Assert.Equal("", ShownItems(p, "#Cities"));
            p.Click("input", "Post back");
            p.WaitForNavigation();
            Assert.StartsWith("City: LIS,", p.Eval<string>("$get('Shown').textContent"));
            Assert.Equal("Lisbon", p.Eval<string>(p.Find("#Cities input[data-ig$=':mkr:Input']") + ".value"));
            p.AssertNoErrors();
        }

        [Theory]
        [InlineData("Server")]
        [InlineData("Client")]
        public void DropDownTypingFiltersTheListByCallbackOrOnTheClient(string filtering)
        {
            // CityTable binds Name as the text and the first three letters, upper-cased, as the
            // value. Typing Be over the selected input text filters the list to Berlin, by a
            // callback to the server or on the client; Until retries its check with a limit of 5.
            BrowserPage p = Open("lb_ddfilter.aspx", CityTable + CityHandlers,
                string.Format(Cities, "TextField=\"Name\" ValueField=\"Code\" EnableAutoFiltering=\"" + filtering + "\""));
            p.Click(Input);
            p.Eval(p.Find(Input) + ".select()");
            p.Type("Be");
            Browser.Until(5, "the list to hold only Berlin", () => ShownItems(p, "#dd") == "Berlin");
            p.Click("#dd li", "Berlin");
            Assert.Equal("Berlin", p.Eval<string>(p.Find(Input) + ".value"));
            Assert.Equal("", ShownItems(p, "#dd"));
            p.AssertNoErrors();
        }

        [Fact]
        public void DropDownLoadingOnDemandAsksForMoreCitiesWhenScrolledToItsEnd()
        {
            // A page size of 2 loads Amsterdam and Berlin first. The 24px container is shorter
            // than the list, so scrolling the wheel to its end loads Lisbon and Oslo.
            BrowserPage p = Open("lb_ddmore.aspx", CityTable + CityHandlers,
                string.Format(Cities, "TextField=\"Name\" ValueField=\"Code\" EnableLoadOnDemand=\"true\" PageSize=\"2\" DropDownContainerHeight=\"24px\""));
            p.Click(Button);
            Assert.Equal("Amsterdam,Berlin", ShownItems(p, "#dd"));
            // the mouse wheel over the list scrolls it to its end
            double x = Box(p, "#dd [data-ig$=':mkr:DropDownContents']", "left") + 20, y = Box(p, "#dd [data-ig$=':mkr:DropDownContents']", "top") + 10;
            p.WheelAt(x, y, 200);
            Browser.Until(5, "the next cities", () => ShownItems(p, "#dd") == "Amsterdam,Berlin,Lisbon,Oslo");
            p.Click("#dd li", "Oslo");
            Assert.Equal("Oslo", p.Eval<string>(p.Find(Input) + ".value"));
            p.AssertNoErrors();
        }

        [Fact]
        public void DropDownCtrlClickAddsToAMultipleSelection()
        {
            // With keyboard multiple selection, a plain click selects Berlin and Ctrl+click adds
            // Oslo. The input shows both, and Sel logs both at the postback.
            BrowserPage p = Open("lb_ddmulti.aspx", CityItems + CityHandlers, string.Format(Cities, "EnableMultipleSelection=\"true\" MultipleSelectionType=\"Keyboard\""));
            p.Click(Button);
            p.Click("#dd li", "Berlin");
            p.Click("#dd li", "Oslo", Modifiers.Ctrl);
            Assert.Equal("Berlin,Oslo", p.Eval<string>(p.Find(Input) + ".value"));
            p.PostBack();
            Assert.Contains("sel:Berlin,Oslo;", Log(p));
            p.AssertNoErrors();
        }

        [Fact]
        public void DropDownKeepsATypedCustomValue()
        {
            // Paris is not among the items. Leaving with Tab keeps it as a custom value, which the
            // server receives as the new value and renders back.
            BrowserPage p = Open("lb_ddcustom.aspx", CityItems + CityHandlers, string.Format(Cities, ""));
            p.Click(Input);
            p.Eval(p.Find(Input) + ".select()");
            p.Type("Paris");
            p.Press("Tab");
            p.PostBack();
            Assert.Equal("val:Paris;", Log(p));
            Assert.Equal("Paris", p.Eval<string>(p.Find(Input) + ".value"));
            p.AssertNoErrors();
        }

        [Fact]
        public void DropDownListOpenedByItsInputPostsTheSelectionAtOnceWhereTheFlagAsks()
        {
            // The only " />" in the formatted Cities is its end, so Replace turns the tag into one
            // that holds AutoPostBackFlags. In DropDownList mode a click on the input opens the
            // list, and the flag posts as soon as Oslo is chosen.
            BrowserPage p = Open("lb_ddflag.aspx", CityItems + CityHandlers,
                string.Format(Cities, "DisplayMode=\"DropDownList\"").Replace(" />", "><AutoPostBackFlags SelectionChanged=\"On\" /></ig:WebDropDown>"));
            p.Click(Input);
            Assert.Equal("Amsterdam,Berlin,Lisbon,Oslo", ShownItems(p, "#dd"));
            p.Click("#dd li", "Oslo");
            p.WaitForNavigation();
            Assert.Contains("sel:Oslo;", Log(p));
            p.AssertNoErrors();
        }

        #endregion

        #region Image viewer

        [Fact]
        public void ImageViewerNextButtonScrollsToTheSecondPictureAndAClickSelectsIt()
        {
            BrowserPage p = _browser.Open("Lists.aspx");
            // The second picture starts right of the first. next scrolls the image area so that
            // the second picture takes the first one's place, and prev scrolls back to 0. Clicking
            // Sea marks it selected; after the postback the page reports picture 1 and keeps the
            // selected class.
            string area = p.Find("#Pictures [data-ig$=':mkr:imageArea']");
            double first = Box(p, "#Pictures a[data-ig$=':adr:0']", "left");
            Assert.True(Box(p, "#Pictures a[data-ig$=':adr:1']", "left") > first, "the second picture starts after the first");
            p.Click("#Pictures [data-ig$=':mkr:next']");
            Assert.Equal(first, Box(p, "#Pictures a[data-ig$=':adr:1']", "left"));
            p.Click("#Pictures [data-ig$=':mkr:prev']");
            Assert.Equal(0, p.Eval<double>(area + ".scrollLeft"));
            p.Click("#Pictures [data-ig$=':mkr:next']");
            p.Click("#Pictures img[alt=Sea]");
            Assert.Contains("igiv_ImageSelected", p.Eval<string>(p.Find("#Pictures img[alt=Sea]") + ".parentNode.className"));
            p.Click("input", "Post back");
            p.WaitForNavigation();
            Assert.EndsWith("picture: 1", p.Eval<string>("$get('Shown').textContent"));
            Assert.Contains("igiv_ImageSelected", p.Eval<string>(p.Find("#Pictures img[alt=Sea]") + ".parentNode.className"));
            p.AssertNoErrors();
        }

        #endregion
    }
}
