/*
 * Builds small ASPX pages around the tab, splitter and dialog window controls and writes them
 * through PageSite. Each test then either requests its page and checks the rendered markup, or
 * posts it back with hand-written client state and checks which server events ran. The handler
 * constants append a tag per event to the Log label, so comparing the label's whole text checks
 * both which events fired and their order. Page adds the log label and Go button, PostState does
 * the request-then-post round, and Marked and Create cut out the HTML that the assertions inspect.
 * Each test writes its page under its own name.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Fensarix.Web.ExampleHost;
using Xunit;

namespace Fensarix.Web.Tests
{
    /// <summary>
    /// The tabs, the splitter, the dialog window and the AJAX content pane, on pages that post
    /// their client state back as the browser does.
    /// </summary>
    public class LayoutTests
    {
        // Each handler writes the event and its arguments into the Log label.
        private const string TabHandlers =
            "void Sel(object s, TabSelectedIndexChangedEventArgs e) { Log.Text += \"sel:\" + e.OldIndex + \"->\" + e.NewIndex + \";\"; }\n" +
            "void Closed(object s, TabItemEventArgs e) { Log.Text += \"closed:\" + e.TabItem.Text + \";\"; }\n" +
            "void Moved(object s, EventArgs e) { Log.Text += \"moved;\"; }\n" +
            "void Added(object s, TabItemEventArgs e) { Log.Text += \"added:\" + tab.Tabs.IndexOf(e.TabItem) + \";\"; }";

        /// <summary>
        /// Three tab items cover the three kinds of content: Alpha has a plain template, Beta's
        /// template holds a server label, and Gamma has no template but a ContentUrl. The On...
        /// attributes name the handlers in TabHandlers, so this markup only compiles on a page
        /// whose script includes them.
        /// </summary>
        private const string Tabs =
            "<ig:WebTab ID=\"tab\" runat=\"server\" Width=\"400px\" Height=\"200px\" OnSelectedIndexChanged=\"Sel\" OnTabItemClosed=\"Closed\" OnTabItemsMoved=\"Moved\" OnTabItemAdded=\"Added\">\n" +
            "<Tabs>\n" +
            "<ig:ContentTabItem runat=\"server\" Text=\"Alpha\"><Template><span>alpha content</span></Template></ig:ContentTabItem>\n" +
            "<ig:ContentTabItem runat=\"server\" Text=\"Beta\"><Template><asp:Label ID=\"BetaLabel\" runat=\"server\" Text=\"beta content\" /></Template></ig:ContentTabItem>\n" +
            "<ig:ContentTabItem runat=\"server\" Text=\"Gamma\" ContentUrl=\"gamma.htm\" />\n" +
            "</Tabs>\n</ig:WebTab>";

        /// <summary>
        /// The size handler logs the pane's index and its new Size, so a test can see which pane
        /// changed and to what value.
        /// </summary>
        private const string SplitterHandlers =
            "void Bar(object s, SplitterBarPositionChangedEventArgs e) { Log.Text += \"bar;\"; }\n" +
            "void Size(object s, SplitterPaneSizeChangedEventArgs e) { Log.Text += \"size:\" + spl.Panes.IndexOf(e.Pane) + \":\" + e.Pane.Size + \";\"; }\n" +
            "void Col(object s, SplitterPaneCollapsedEventArgs e) { Log.Text += \"collapsed:\" + spl.Panes.IndexOf(e.Pane) + \";\"; }\n" +
            "void Exp(object s, SplitterPaneExpandedEventArgs e) { Log.Text += \"expanded:\" + spl.Panes.IndexOf(e.Pane) + \";\"; }";

        /// <summary>
        /// {0} takes extra control attributes through string.Format, and callers pass "" when there
        /// are none. The literal has no other braces, so Format leaves the rest of it alone. The
        /// first pane starts at 120px with limits of 50px and 300px. The second pane starts
        /// collapsed.
        /// </summary>
        private const string Splitter =
            "<ig:WebSplitter ID=\"spl\" runat=\"server\" PaneCssClass=\"pane\" Width=\"500px\" Height=\"200px\" {0} OnSplitterBarPositionChanged=\"Bar\" OnSplitterPaneSizeChanged=\"Size\" OnCollapsed=\"Col\" OnExpanded=\"Exp\">\n" +
            "<Panes>\n" +
            "<ig:SplitterPane runat=\"server\" Size=\"120px\" MinSize=\"50px\" MaxSize=\"300px\" CollapsedDirection=\"NextPane\"><Template><span>left side</span></Template></ig:SplitterPane>\n" +
            "<ig:SplitterPane runat=\"server\" Collapsed=\"true\" CollapsedDirection=\"PreviousPane\"><Template><span>right side</span></Template></ig:SplitterPane>\n" +
            "</Panes>\n</ig:WebSplitter>";

        /// <summary>
        /// Old and new values are concatenated exactly as the event arguments give them. A width of
        /// 300px and a height of 200px therefore log as "300pxx200px", which is what the resize
        /// test expects.
        /// </summary>
        private const string DialogHandlers =
            "void Mv(object s, DialogWindowMovedEventArgs e) { Log.Text += \"moved:\" + e.OldLeft + \",\" + e.OldTop + \"->\" + e.NewLeft + \",\" + e.NewTop + \";\"; }\n" +
            "void Rs(object s, DialogWindowResizedEventArgs e) { Log.Text += \"resized:\" + e.OldWidth + \"x\" + e.OldHeight + \"->\" + e.NewWidth + \"x\" + e.NewHeight + \";\"; }\n" +
            "void St(object s, DialogWindowStateChangedEventArgs e) { Log.Text += \"state:\" + e.OldState + \"->\" + e.NewState + \";\"; }";

        /// <summary>
        /// {0} is filled through string.Format, as in Splitter. The 300x200 size at 10px,20px is
        /// the "old" side of the values that the move and resize tests expect. The header turns on
        /// the maximize and minimize boxes, and the state tests look for the buttons that these
        /// produce.
        /// </summary>
        private const string Dialog =
            "<ig:WebDialogWindow ID=\"dlg\" runat=\"server\" Width=\"300px\" Height=\"200px\" Left=\"10px\" Top=\"20px\" {0} OnMoved=\"Mv\" OnResized=\"Rs\" OnStateChanged=\"St\">\n" +
            "<Header CaptionText=\"Hello dialog\"><MaximizeBox Visible=\"true\" /><MinimizeBox Visible=\"true\" /></Header>\n" +
            "<ContentPane><Template><span>dialog body</span></Template></ContentPane>\n" +
            "</ig:WebDialogWindow>";

        private static string Page(string script, string body)
        {
            // The script, such as one of the handler constants, becomes the page's server code.
            // The body gets the Log label and the Go button that the tests post and read.
            return PageSite.Page(script, PageSite.WithLogLabelAndGoButton(body));
        }

        /// <summary>Requests the page, then posts it back with the control's client state (and more fields).</summary>
        private static PageResponse PostState(string name, string clientStateField, string state, Dictionary<string, string> more = null)
        {
            // The first GET supplies the response that Post receives, so the postback builds on
            // what that response rendered.
            PageResponse first = PageSite.Get(name);
            Assert.Equal(200, first.Status);
            // The Go pair stands in for pressing the button. The state goes under whichever field
            // name the caller passes, such as tab_clientState.
            Dictionary<string, string> fields = new Dictionary<string, string> { { "Go", "Go" }, { clientStateField, state } };
            // The extra fields are applied after the defaults through the indexer, so one of them
            // can replace Go or the state field. Null means there are no extra fields.
            if (more != null)
                foreach (KeyValuePair<string, string> f in more)
                    fields[f.Key] = f.Value;
            // Both the GET and the POST must answer 200, so a server error fails the test here
            // instead of in a later text check.
            PageResponse r = PageSite.Post(name, first, fields);
            Assert.Equal(200, r.Status);
            return r;
        }

        /// <summary>The opening tag of the element that carries the given client marker.</summary>
        private static string Marked(string html, string marker)
        {
            // The pattern matches the first opening tag with a lowercase name whose data-ig value
            // ends in ":mkr:" plus the escaped marker. For example, "ti0" matches
            // data-ig="…:mkr:ti0" but not "…:mkr:ti01", because the closing quote must follow
            // right after the marker.
            Match m = Regex.Match(html, "<[a-z]+ [^>]*data-ig=\"[^\"]*:mkr:" + Regex.Escape(marker) + "\"[^>]*>");
            // Tests also call Marked without using its result, as a bare check that an element
            // exists. This assertion is then the whole check.
            Assert.True(m.Success, "no element marked " + marker);
            return m.Value;
        }

        /// <summary>The script that creates the client object of the control.</summary>
        private static string Create(string html, string id)
        {
            // The match runs from the $create call of any Infragistics.Web.UI type whose id is the
            // given one to the first matching $get call. The lazy .*? keeps the three controls'
            // scripts apart. Without RegexOptions.Singleline the dot does not cross line breaks,
            // so a script is only found if it sits on one line.
            Match m = Regex.Match(html, "\\$create\\(Infragistics\\.Web\\.UI\\.[A-Za-z]+, \\{\"id\":\"" + id + "\".*?\\$get\\(\"" + id + "\"\\)\\);");
            Assert.True(m.Success, "no client object for " + id);
            return m.Value;
        }

        #region WebTab

        [Fact]
        public void TabRendersItsTabsAndTheSelectedContentFromTemplateAndUrl()
        {
            PageSite.Write("layout_tab.aspx", Page(TabHandlers, Tabs));
            string html = PageSite.Get("layout_tab.aspx").Text;

            // Only the first item carries the selected class at first. Its text span is checked
            // separately in the next line.
            Assert.Contains("igtab_THTabSel", Marked(html, "ti0"));
            Assert.Contains("igtab_THTextSel\">Alpha</span>", html);
            Assert.Contains("\">Beta</span>", html);
            Assert.Contains("\">Gamma</span>", html);
            Assert.Contains("alpha content", html);
            Assert.Contains("beta content", html);
            // Gamma has no template, and its ContentUrl renders as an iframe.
            Assert.Contains("<iframe src=\"gamma.htm\"", html);
            // Only the selected item's content pane is shown. The other two carry display:none.
            Assert.DoesNotContain("display:none", Marked(html, "c0"));
            Assert.Contains("display:none", Marked(html, "c1"));
            Assert.Contains("display:none", Marked(html, "c2"));
            // This is the hidden field that PostState fills in the posting tests.
            Assert.Contains("name=\"tab_clientState\"", html);
            Assert.Contains("$create(Infragistics.Web.UI.WebTab", html);
        }

        [Fact]
        public void TabPostedSelectedIndexFiresSelectedIndexChangedAndShowsThatPane()
        {
            PageSite.Write("layout_tabsel.aspx", Page(TabHandlers, Tabs));
            // The posted state moves the selection to index 2. The old index in the log is 0, the
            // item selected on first render.
            string html = PostState("layout_tabsel.aspx", "tab_clientState", "[[null,null,null],[{\"0\":[3,2]},null]]").Text;

            // The log shows a single event: the handler ran once, from 0 to 2.
            Assert.Equal("sel:0->2;", PageSite.LogLabelText(html));
            Assert.Contains("display:none", Marked(html, "c0"));
            Assert.DoesNotContain("display:none", Marked(html, "c2"));
        }

        [Fact]
        public void TabPostedCloseAndMoveFireTabItemClosedAndTabItemsMoved()
        {
            PageSite.Write("layout_tabclose.aspx", Page(TabHandlers, Tabs));
            // The state carries two item entries, yet the log shows one close, for Beta, and one
            // move event covering the whole reorder.
            string html = PostState("layout_tabclose.aspx", "tab_clientState",
                "[[null,null,null],[{},[{\"0\":[\"1\",9,true],\"1\":[\"0\",10,2]}]]]").Text;

            Assert.Equal("closed:Beta;moved;", PageSite.LogLabelText(html));
            // A closed tab is still rendered, with its marker, but hidden.
            Assert.Contains("display:none", Marked(html, "ti1"));
        }

        [Fact]
        public void TabAddedFromTheAddNewTabFiresTabItemAdded()
        {
            PageSite.Write("layout_tabadd.aspx", Page(TabHandlers, Tabs));
            // The new item gets index 3, right after the three declared tabs.
            string html = PostState("layout_tabadd.aspx", "tab_clientState", "[[null,null,[{\"3\":[[],{}]}]],[{},null]]").Text;

            Assert.Equal("added:3;", PageSite.LogLabelText(html));
            // Both the new tab's header and its content pane are rendered with their markers, and
            // Marked fails if either is missing.
            Marked(html, "ti3");
            Marked(html, "c3");
        }

        [Fact]
        public void TabRaisesEventsOnlyForRealChanges()
        {
            // Beta is already hidden, the index posted is the one selected, and two tabs move.
            PageSite.Write("layout_tabsame.aspx", Page(TabHandlers, Tabs.Replace("Text=\"Beta\"", "Text=\"Beta\" Hidden=\"true\"")));
            // Beta starts hidden, so closing it is no change. Index 0 is already selected. Three
            // entries reorder tabs. Only "moved;" may be logged.
            string html = PostState("layout_tabsame.aspx", "tab_clientState",
                "[[null,null,null],[{\"0\":[3,0]},[{\"0\":[\"1\",9,true],\"1\":[\"0\",10,2],\"2\":[\"2\",10,0]}]]]").Text;

            Assert.Equal("moved;", PageSite.LogLabelText(html));
        }

        [Fact]
        public void TabPostedSizeResizesTheTab()
        {
            PageSite.Write("layout_tabsize.aspx", Page(TabHandlers, Tabs));
            // The assertion below shows the pair is read as width first, then height.
            string html = PostState("layout_tabsize.aspx", "tab_clientState", "[[null,null,null],[{\"0\":[\"size\",\"500px,300px\"]},null]]").Text;

            // The style lists height before width, so the string must keep that order.
            Assert.Contains("id=\"tab\" style=\"height:300px;width:500px;", html);
        }

        [Fact]
        public void TabLoadingOnDemandInstantiatesOnlyTheSelectedTabAndThenTheNewlySelectedOne()
        {
            // PostBackOptions is inserted just before <Tabs>, as a sibling of the tab list.
            PageSite.Write("layout_tabdemand.aspx", Page(TabHandlers, Tabs.Replace("<Tabs>", "<PostBackOptions EnableLoadOnDemand=\"true\" />\n<Tabs>")));
            PageResponse first = PageSite.Get("layout_tabdemand.aspx");
            // With load on demand, only the selected tab's template is instantiated on the first
            // request, so Beta's label text is absent.
            Assert.Contains("alpha content", first.Text);
            Assert.DoesNotContain("beta content", first.Text);

            // The client names the new and the old selected tab in the tab's hidden input.
            string html = PageSite.Post("layout_tabdemand.aspx", first, new Dictionary<string, string>
            {
                { "Go", "Go" }, { "tab.i", "1:0" }, { "tab_clientState", "[[null,null,null],[{\"0\":[3,1]},null]]" },
            }).Text;

            // After the post, Beta's template exists and its pane is the visible one.
            Assert.Equal("sel:0->1;", PageSite.LogLabelText(html));
            Assert.Contains("beta content", html);
            Assert.DoesNotContain("display:none", Marked(html, "c1"));
        }

        [Fact]
        public void TabCallbackAnswersWithThePaneOfTheNewlySelectedTab()
        {
            // EnableAjax joins load on demand here, and the post below is answered as a callback.
            PageSite.Write("layout_tabcallback.aspx", Page(TabHandlers, Tabs.Replace("<Tabs>", "<PostBackOptions EnableLoadOnDemand=\"true\" EnableAjax=\"true\" />\n<Tabs>")));
            PageResponse first = PageSite.Get("layout_tabcallback.aspx");
            Assert.DoesNotContain("beta content", first.Text);

            // No Go field is posted. The __IGCallback_tab field alone makes the server answer with
            // the tab's callback data instead of a page.
            string answer = PageSite.Post("layout_tabcallback.aspx", first, new Dictionary<string, string>
            {
                { "tab.i", "1:0" }, { "tab_clientState", "[[null,null,null],[{\"0\":[3,1]},null]]" },
                { "__IGCallback_tab", "{\"id\":\"tab\",\"context\":{\"tabIndex\":1}}" },
            }).Text;

            // The answer is the callback's JSON object for the tab, and it carries Beta's newly
            // built content.
            Assert.StartsWith("{\"id\":\"tab\"", answer);
            Assert.Contains("beta content", answer);
        }

        [Fact]
        public void AutoPostBackFlagsNameTheClientEventsThatPostBack()
        {
            // There is no script, so no server handlers run. Each control sets one flag to On and
            // one to Async and leaves the rest at their defaults.
            PageSite.Write("layout_flags.aspx", Page(null,
                "<ig:WebTab ID=\"tab\" runat=\"server\"><AutoPostBackFlags SelectedIndexChanged=\"On\" TabClosed=\"Async\" />" +
                "<Tabs><ig:ContentTabItem runat=\"server\" Text=\"A\" /></Tabs></ig:WebTab>\n" +
                "<ig:WebSplitter ID=\"spl\" runat=\"server\"><AutoPostBackFlags Collapsed=\"On\" SplitterBarPositionChanged=\"Async\" />" +
                "<Panes><ig:SplitterPane runat=\"server\" /><ig:SplitterPane runat=\"server\" /></Panes></ig:WebSplitter>\n" +
                "<ig:WebDialogWindow ID=\"dlg\" runat=\"server\"><AutoPostBackFlags Moved=\"On\" WindowStateChange=\"Async\" /></ig:WebDialogWindow>"));
            string html = PageSite.Get("layout_flags.aspx").Text;

            // Each control's own $create script is checked, so a flag cannot pass by appearing in
            // another control's script.
            string tab = Create(html, "tab"), spl = Create(html, "spl"), dlg = Create(html, "dlg");
            // As these assertions show, On renders as "::1" and Async as "::2". Flags left at
            // their default do not appear at all.
            Assert.Contains("\"SelectedIndexChanged::1\"", tab);
            Assert.Contains("\"TabClosed::2\"", tab);
            Assert.DoesNotContain("TabAdded::", tab);
            Assert.Contains("\"Collapsed::1\"", spl);
            Assert.Contains("\"SplitterBarPositionChanged::2\"", spl);
            Assert.DoesNotContain("Expanded::", spl);
            Assert.Contains("\"Moved::1\"", dlg);
            // The WindowStateChange flag appears in the client script under the name
            // WindowStateChanged.
            Assert.Contains("\"WindowStateChanged::2\"", dlg);
            Assert.DoesNotContain("Resized::", dlg);
        }

        [Fact]
        public void AjaxContentPaneRefreshesOnlyItsPaneOnAPartialPostBack()
        {
            // The button's handler changes both labels, but only Inner sits inside the tab's
            // template.
            PageSite.Write("layout_ajax.aspx", Page(
                "void Click(object s, EventArgs e) { Inner.Text = \"inner clicked\"; Outer.Text = \"outer clicked\"; }",
                "<asp:Label ID=\"Outer\" runat=\"server\" Text=\"outer\" />\n" +
                "<ig:WebTab ID=\"tab\" runat=\"server\" Width=\"400px\" Height=\"200px\">\n" +
                "<PostBackOptions EnableAjax=\"true\" EnableDynamicUpdatePanels=\"true\" />\n" +
                "<Tabs><ig:ContentTabItem runat=\"server\" Text=\"Alpha\"><Template><asp:Label ID=\"Inner\" runat=\"server\" Text=\"inner\" />" +
                "<asp:Button ID=\"Btn\" runat=\"server\" Text=\"Btn\" OnClick=\"Click\" /></Template></ig:ContentTabItem></Tabs>\n</ig:WebTab>"));
            PageResponse first = PageSite.Get("layout_ajax.aspx");
            // With dynamic update panels, the template is wrapped in a div whose id is built from
            // the tab, the template and the panel.
            Assert.Contains("<div id=\"tab_tmpl0_up0\">", first.Text);

            // This is an ASP.NET AJAX partial postback. The "sm" field holds the panel and the
            // control that triggered it, separated by "|". __ASYNCPOST and the X-MicrosoftAjax
            // header ask for a delta response.
            string delta = PageSite.Post("layout_ajax.aspx", first, new Dictionary<string, string>
            {
                { "sm", "tab$tmpl0$up0|tab$tmpl0$Btn" },
                { "__ASYNCPOST", "true" },
                { "tab$tmpl0$Btn", "Btn" },
            }, new Dictionary<string, string> { { "X-MicrosoftAjax", "Delta=true" } }).Text;

            // The delta names the refreshed panel. Outer's new text is set on the server but lies
            // outside the panel, so it is not sent. No full page is sent either.
            Assert.Contains("|updatePanel|tab_tmpl0_up0|", delta);
            Assert.Contains("inner clicked", delta);
            Assert.DoesNotContain("outer clicked", delta);
            Assert.DoesNotContain("<html", delta);
        }

        #endregion

        #region WebSplitter

        [Fact]
        public void SplitterRendersItsPanesWithSizesLimitsAndCollapsedState()
        {
            // Passing "" removes the {0} placeholder and adds no attributes.
            PageSite.Write("layout_spl.aspx", Page(SplitterHandlers, string.Format(Splitter, "")));
            string html = PageSite.Get("layout_spl.aspx").Text;

            string left = Marked(html, "p0"), right = Marked(html, "p1");
            // The default orientation lays panes side by side, so sizes and limits are widths.
            Assert.Contains("width:120px;min-width:50px;max-width:300px;", left);
            Assert.Contains("class=\"igspl_Pane pane\"", left);
            // The collapsed pane renders at zero width and hidden.
            Assert.Contains("width:0px;display:none;", right);
            // IndexOf finds each tag's first occurrence, which checks that bar b1 sits between the
            // two panes in the markup.
            Assert.True(html.IndexOf(left) < html.IndexOf(Marked(html, "b1")) && html.IndexOf(Marked(html, "b1")) < html.IndexOf(right));
            // These two markers only need to exist.
            Marked(html, "cp1");
            Marked(html, "cn1");
            Assert.Contains("left side", html);
            Assert.Contains("$create(Infragistics.Web.UI.WebSplitter", html);
        }

        [Fact]
        public void SplitterStacksPanesByHeightWhenHorizontal()
        {
            // Horizontal orientation stacks the panes, so the same sizes move to height
            // properties.
            PageSite.Write("layout_splh.aspx", Page(SplitterHandlers, string.Format(Splitter, "Orientation=\"Horizontal\"")));
            string left = Marked(PageSite.Get("layout_splh.aspx").Text, "p0");

            Assert.Contains("height:120px;min-height:50px;max-height:300px;", left);
            Assert.DoesNotContain("width:120px", left);
        }

        [Fact]
        public void SplitterPostedBarMoveFiresBarPositionAndPaneSizeChanged()
        {
            PageSite.Write("layout_splbar.aspx", Page(SplitterHandlers, string.Format(Splitter, "")));
            // The state moves the bar and gives pane 0 a size of 200px. The log shows the bar
            // event before the size event.
            string html = PostState("layout_splbar.aspx", "spl_clientState",
                "[[null,null,null],[{\"0\":[2,\"0:1\"]},[{\"0\":[\"0\",10,\"200px\"]}]]]").Text;

            Assert.Equal("bar;size:0:200px;", PageSite.LogLabelText(html));
            Assert.Contains("width:200px;", Marked(html, "p0"));
        }

        [Fact]
        public void SplitterPostedCollapseAndExpandFireOneEventEach()
        {
            // The collapse button posts its action and the client state carries the same change.
            PageSite.Write("layout_splcol.aspx", Page(SplitterHandlers, string.Format(Splitter, "")));
            // The change is posted twice, as __EVENTTARGET and __EVENTARGUMENT and in the state.
            // The log must still hold one collapse for pane 0 and one expand for pane 1.
            string html = PostState("layout_splcol.aspx", "spl_clientState",
                "[[null,null,null],[{},[{\"0\":[\"0\",5,true],\"1\":[\"1\",5,false]}]]]",
                new Dictionary<string, string> { { "__EVENTTARGET", "spl" }, { "__EVENTARGUMENT", "Collapse:0" } }).Text;

            Assert.Equal("collapsed:0;expanded:1;", PageSite.LogLabelText(html));
            Assert.Contains("display:none", Marked(html, "p0"));
            Assert.DoesNotContain("display:none", Marked(html, "p1"));
        }

        [Fact]
        public void SplitterIgnoresPostsNamingPanesItDoesNotHave()
        {
            PageSite.Write("layout_splout.aspx", Page(SplitterHandlers, string.Format(Splitter, "")));
            // Panes 5, 7 and 9 do not exist. PostState still demands status 200, and the empty log
            // shows that no event ran.
            PageResponse r = PostState("layout_splout.aspx", "spl_clientState",
                "[[null,null,null],[{\"0\":[2,\"0:7\"]},[{\"0\":[\"5\",5,true]}]]]",
                new Dictionary<string, string> { { "__EVENTTARGET", "spl" }, { "__EVENTARGUMENT", "Expand:9" } });

            // LogLabelText returns an empty string, not null, when nothing was logged.
            Assert.Equal("", PageSite.LogLabelText(r.Text));
        }

        [Fact]
        public void SplitterPaneSizeInOtherUnitsThanPixelsOrPercentIsRefused()
        {
            // The Replace runs after Format and changes only the first pane's Size. MinSize and
            // MaxSize do not contain the text 120px.
            PageSite.Write("layout_splbad.aspx", Page(SplitterHandlers, string.Format(Splitter, "").Replace("Size=\"120px\"", "Size=\"2em\"")));
            PageResponse r = PageSite.Get("layout_splbad.aspx");

            // An em size fails the whole request with a 500, and the error page names
            // ArgumentException.
            Assert.Equal(500, r.Status);
            Assert.Contains("ArgumentException", r.Text);
        }

        #endregion

        #region WebDialogWindow

        [Fact]
        public void DialogRendersHeaderContentAndButtonsAtItsPosition()
        {
            PageSite.Write("layout_dlg.aspx", Page(DialogHandlers, string.Format(Dialog, "")));
            string html = PageSite.Get("layout_dlg.aspx").Text;

            // The caption text comes from the Header's CaptionText attribute.
            Assert.Contains("class=\"igdw_HeaderCaption\">Hello dialog</span>", html);
            Assert.Contains("<span>dialog body</span>", html);
            // The close button is rendered even though the markup does not mention it. Maximize
            // and minimize come from the header settings.
            Assert.Contains("<img class=\"igdw_HeaderButton\" alt=\"Close\"", html);
            Assert.Contains("<img class=\"igdw_HeaderButton\" alt=\"Maximize\"", html);
            Assert.Contains("<img class=\"igdw_HeaderButton\" alt=\"Minimize\"", html);
            // The Left and Top attributes become an absolute position.
            Assert.Contains("left:10px;top:20px;position:absolute;", html);
            Assert.Contains("$create(Infragistics.Web.UI.WebDialogWindow", html);
        }

        [Fact]
        public void DialogRendersItsMinimizedAndHiddenStates()
        {
            // The two dialogs check two states on one page: dlg is minimized, and dlg2 is hidden
            // with no content.
            PageSite.Write("layout_dlgstates.aspx", Page(DialogHandlers, string.Format(Dialog, "WindowState=\"Minimized\"") +
                "<ig:WebDialogWindow ID=\"dlg2\" runat=\"server\" Width=\"300px\" Height=\"200px\" WindowState=\"Hidden\" />"));
            string html = PageSite.Get("layout_dlgstates.aspx").Text;

            // A minimized dialog keeps its frame but hides its body element.
            Assert.Matches("data-ig=\"x:dlg\\.[0-9]+:obj:body\" style=\"display:none;", html);
            // Minimizing swaps in a Restore button.
            Assert.Contains("<img class=\"igdw_HeaderButton\" alt=\"Restore\"", html);
            // A hidden dialog puts display:none on its outer element.
            Assert.Matches("id=\"dlg2\" style=\"[^\"]*display:none;", html);
        }

        [Fact]
        public void DialogPostedMoveAndResizeFireMovedAndResized()
        {
            PageSite.Write("layout_dlgmove.aspx", Page(DialogHandlers, string.Format(Dialog, "")));
            // The state sets left, top, width and height. The handlers log resize before move.
            string html = PostState("layout_dlgmove.aspx", "dlg_clientState",
                "[[null,null,null],[{\"0\":[2,\"100px\"],\"1\":[3,\"50px\"],\"2\":[4,\"400px\"],\"3\":[5,\"250px\"]},null]]").Text;

            // The old values are those from the Dialog markup.
            Assert.Equal("resized:300pxx200px->400pxx250px;moved:10px,20px->100px,50px;", PageSite.LogLabelText(html));
            Assert.Contains("left:100px;top:50px;", html);
        }

        [Fact]
        public void DialogPostedStateChangeFiresStateChanged()
        {
            PageSite.Write("layout_dlgstate.aspx", Page(DialogHandlers, string.Format(Dialog, "")));
            // The state string in the third slot is the only change posted. The log shows a move
            // from Normal to Maximized.
            string html = PostState("layout_dlgstate.aspx", "dlg_clientState", "[[null,null,null],[{},null],\"2,0,10px,20px,x,x,1\"]").Text;

            Assert.Equal("state:Normal->Maximized;", PageSite.LogLabelText(html));
            // The maximized window is rendered at 0px,0px.
            Assert.Contains("left:0px;top:0px;position:absolute;", html);
        }

        [Fact]
        public void DialogRaisesOneMovePerPostAndNoStateEventWithoutTheChangeFlag()
        {
            // The properties move the window and the state string moves it again (flag 2); the
            // window state is loaded without its change flag.
            PageSite.Write("layout_dlgonce.aspx", Page(DialogHandlers, string.Format(Dialog, "")));
            // The properties move the window to 100px,50px. The state string would move it again.
            string html = PostState("layout_dlgonce.aspx", "dlg_clientState",
                "[[null,null,null],[{\"0\":[2,\"100px\"],\"1\":[3,\"50px\"]},null],\"1,0,110px,120px,x,x,2\"]").Text;

            // One move is logged, from the markup's position to the posted properties.
            Assert.Equal("moved:10px,20px->100px,50px;", PageSite.LogLabelText(html));
            // The Restore button shows the state from the string was applied, though no "state:"
            // entry was logged.
            Assert.Contains("<img class=\"igdw_HeaderButton\" alt=\"Restore\"", html);
        }

        #endregion
    }
}
