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
        private readonly Browser _browser;

        public LayoutListBrowserTests(Browser browser)
        {
            _browser = browser;
            // the page that the tabs' ContentUrl names
            _browser.Write("gamma.htm", "<html><body>gamma page</body></html>");
        }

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
        private const string CityTable =
            "void Page_Load(object s, EventArgs e) { DataTable t = new DataTable(); t.Columns.Add(\"Name\"); t.Columns.Add(\"Code\");\n" +
            "  foreach (string c in new[] { \"Amsterdam\", \"Berlin\", \"Lisbon\", \"Oslo\" }) t.Rows.Add(c, c.Substring(0, 3).ToUpper());\n" +
            "  dd.DataSource = t; if (!IsPostBack) dd.DataBind(); }\n";

        // the cities as items of the drop-down, kept in its view state
        private const string CityItems =
            "void Page_Load(object s, EventArgs e) { if (!IsPostBack) foreach (string c in new[] { \"Amsterdam\", \"Berlin\", \"Lisbon\", \"Oslo\" }) dd.Items.Add(new DropDownItem(c, c.Substring(0, 3).ToUpper())); }\n";

        private const string CityHandlers =
            "void Sel(object s, DropDownSelectionChangedEventArgs e) { Log.Text += \"sel:\" + string.Join(\",\", dd.SelectedItems.ConvertAll(i => i.Text).ToArray()) + \";\"; }\n" +
            "void Val(object s, DropDownValueChangedEventArgs e) { Log.Text += \"val:\" + e.NewValue + \";\"; }";

        // {0}: more attributes of the drop-down
        private const string Cities = "<ig:WebDropDown ID=\"dd\" runat=\"server\" Width=\"200px\" {0} OnSelectionChanged=\"Sel\" OnValueChanged=\"Val\" />";

        private const string Input = "#dd input[data-ig$=':mkr:Input']";
        private const string Button = "#dd [data-ig$=':mkr:Button']";

        private BrowserPage Open(string name, string script, string body)
        {
            _browser.Write(name, PageSite.Page(script, PageSite.WithLogLabelAndGoButton(body), new[] { "System.Data" }));
            return _browser.Open(name);
        }

        private static string Log(BrowserPage p)
        {
            return p.Eval<string>("$get('Log').textContent");
        }

        private static double Box(BrowserPage p, string css, string side)
        {
            return p.Eval<double>(p.Find(css) + ".getBoundingClientRect()." + side);
        }

        /// <summary>The texts of the list items shown, joined by commas.</summary>
        private static string ShownItems(BrowserPage p, string list)
        {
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
            p.WaitFor("(function (f) { return f.contentDocument && f.contentDocument.body && f.contentDocument.body.textContent == 'gamma page'; })(" + p.Find("#tab iframe") + ")");
            Assert.True(p.Shown("#tab iframe"), "Gamma's page is shown");
            p.Click("#tab .igtab_THText", "Beta");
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

        private const string LeftPane = "#Tabs_tmpl0_Splitter [data-ig$=':mkr:p0']";
        private const string RightPane = "#Tabs_tmpl0_Splitter [data-ig$=':mkr:p1']";

        [Fact]
        public void SplitterCollapseButtonCollapsesAndExpandsTheLeftPane()
        {
            BrowserPage p = _browser.Open("Layout.aspx");
            double right = Box(p, RightPane, "width");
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
            p.Drag("#Tabs_tmpl0_Splitter [data-ig$=':mkr:b1']", -150, 0);
            Assert.Equal(80, Box(p, LeftPane, "width"));
            Assert.Equal(right + 80, Box(p, RightPane, "width"));
            p.AssertNoErrors();
        }

        #endregion

        #region Dialog window

        private const string Body = "#dlg [data-ig$=':obj:body']";

        [Fact]
        public void DialogHeaderButtonsMinimizeMaximizeAndRestoreTheWindow()
        {
            BrowserPage p = Open("lb_dlgstate.aspx", DialogHandlers, string.Format(Dialog, "", ""));
            double width = Box(p, "#dlg", "width");
            p.Click("#dlg img[alt=Minimize]");
            Assert.False(p.Shown(Body), "the minimized window hides its body");
            Assert.True(p.Shown("#dlg img[alt=Restore]"), "the minimize button became a restore button");
            p.Click("#dlg img[alt=Restore]");
            Assert.True(p.Shown(Body), "the restored window shows its body");
            p.Click("#dlg img[alt=Maximize]");
            Assert.True(Box(p, "#dlg", "width") >= p.Eval<double>("document.documentElement.clientWidth"), "the maximized window fills the page's width");
            Assert.Equal(0, Box(p, "#dlg", "left"));
            Assert.Equal(0, Box(p, "#dlg", "top"));
            p.PostBack();
            Assert.Equal("state:Normal->Maximized;", Log(p));
            p.Click("#dlg img[alt=Restore]");
            Assert.Equal(width, Box(p, "#dlg", "width"));
            Assert.Equal(10, Box(p, "#dlg", "left"));
            p.AssertNoErrors();
        }

        [Fact]
        public void DialogHeaderDraggedMovesTheWindow()
        {
            BrowserPage p = Open("lb_dlgmove.aspx", DialogHandlers, string.Format(Dialog, "", ""));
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
            string goOnTop = "(function (b) { var r = b.getBoundingClientRect(); return document.elementFromPoint(r.left + r.width / 2, r.top + r.height / 2) == b; })($get('Go'))";
            Assert.False(p.Eval<bool>(goOnTop), "the page's button is covered");
            p.Click("#dlg img[alt=Close]");
            Assert.True(p.Eval<bool>(goOnTop), "the closed window uncovers the page");
            p.AssertNoErrors();
        }

        #endregion

        #region Drop-down

        [Fact]
        public void DropDownButtonOpensTheCitiesAndAClickedCityIsSelected()
        {
            BrowserPage p = _browser.Open("Lists.aspx");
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
