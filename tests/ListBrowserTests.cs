/*
 * Drives small pages holding a drop-down or an image viewer through a shared Browser. The tests
 * check keys, auto-complete, load on demand, items changed through the client objects, caching,
 * client rendering, dragging and mouse events. Open writes a page whose head defines a global log
 * array and one client handler per named event, so Events can compare the order of client events
 * as one joined string. Server handlers write into the Log and Events labels, which the tests read
 * after PostBack. Texts reads the shown text or alt text of the matched elements.
 */
using System.Linq;
using Xunit;

namespace Fensarix.Web.Tests
{
    /// <summary>
    /// The drop-down's and the image viewer's second round in the browser: keys, auto-complete, load on demand that
    /// fills the box, items added and removed through the client objects, drag scrolling, client rendering and the
    /// mouse's client events, on small pages of the tests' own.
    /// </summary>
    [Collection("Browser")]
    public class ListBrowserTests
    {
        /// <summary>
        /// The Browser comes from the "Browser" collection, and xUnit does not run tests of one
        /// collection in parallel.
        /// </summary>
        private readonly Browser _browser;

        public ListBrowserTests(Browser browser)
        {
            _browser = browser;
        }

        private const string CityTable = LayoutListBrowserTests.CityTable;
        private const string CityItems = LayoutListBrowserTests.CityItems;

        // the server's events: the selection into the Log label, the items' changes (sent by callback) into the
        // Events label, which keeps its text in the view state that the callback's answer brings
        private const string DropDownHandlers =
            "void Sel(object s, DropDownSelectionChangedEventArgs e) { Log.Text += \"sel:\" + string.Join(\",\", dd.SelectedItems.ConvertAll(i => i.Text).ToArray()) + \";\"; }\n" +
            "void Add(object s, DropDownItemAddedEventArgs e) { Events.Text += \"added:\" + ((DropDownItem)e.Value).Text + \";\"; }\n" +
            "void Ins(object s, DropDownItemInsertedEventArgs e) { Events.Text += \"inserted:\" + ((DropDownItem)e.Value).Text + \";\"; }\n" +
            "void Rem(object s, DropDownItemRemovedEventArgs e) { Events.Text += \"removed:\" + ((DropDownItem)e.Value).Text + \";\"; }\n";

        /// <summary>
        /// Each handler logs the picture's AltText, which the tests also use to find the pictures
        /// on the client.
        /// </summary>
        private const string ViewerHandlers =
            "void IvAdd(object s, ImageItemEventArgs e) { Events.Text += \"added:\" + e.Item.AltText + \";\"; }\n" +
            "void IvRem(object s, ImageItemEventArgs e) { Events.Text += \"removed:\" + e.Item.AltText + \";\"; }\n";

        // {0}: more attributes of the drop-down, {1}: its inner settings (client events)
        private const string Cities =
            "<asp:Label ID=\"Events\" runat=\"server\" />\n" +
            "<ig:WebDropDown ID=\"dd\" runat=\"server\" Width=\"200px\" {0} OnSelectionChanged=\"Sel\" OnItemAdded=\"Add\" OnItemInserted=\"Ins\" OnItemRemoved=\"Rem\">{1}</ig:WebDropDown>";

        // {0}: more attributes of the viewer, {1}: its inner settings (client events)
        private const string Pictures =
            "<asp:Label ID=\"Events\" runat=\"server\" />\n" +
            "<ig:WebImageViewer ID=\"iv\" runat=\"server\" Width=\"250px\" Height=\"120px\" {0} OnItemAdded=\"IvAdd\" OnItemRemoved=\"IvRem\">{1}\n<Items>\n" +
            "<ig:ImageItem ImageUrl=\"~/images/sun.png\" AltText=\"Sun\" />\n<ig:ImageItem ImageUrl=\"~/images/sea.png\" AltText=\"Sea\" />\n" +
            "<ig:ImageItem ImageUrl=\"~/images/leaf.png\" AltText=\"Leaf\" />\n</Items>\n</ig:WebImageViewer>";

        private const string Input = LayoutListBrowserTests.Input;
        private const string Button = LayoutListBrowserTests.Button;
        /// <summary>
        /// The $= selector matches the viewer element whose data-ig value ends in ":mkr:imageArea".
        /// </summary>
        private const string Area = "#iv [data-ig$=':mkr:imageArea']";

        /// <summary>
        /// A page whose client events (handlers named after them) log their name with the event's index (or key code)
        /// into the page's log array.
        /// </summary>
        private BrowserPage Open(string name, string script, string body, params string[] events)
        {
            // logged appends the event's name and then e.get_index(), or else get_newIndex(), or
            // else get_keyCode(), or else nothing. A key event therefore logs as "InputKeyDown40",
            // and an input mouse event as its bare name.
            string head = "<script>var log = []; function logged(e, n) { log.push(n + (e.get_index ? e.get_index() : e.get_newIndex ? e.get_newIndex() : e.get_keyCode ? e.get_keyCode() : '')); }\n" +
                string.Concat(events.Select(n => "function " + n + "(s, e) { logged(e, '" + n + "'); }\n")) + "</script>";
            // Each event is bound to the function of the same name. With no events the settings
            // are empty, so {1} drops out.
            string clientEvents = events.Length == 0 ? "" : "<ClientEvents " + string.Join(" ", events.Select(n => n + "=\"" + n + "\"")) + " />";
            // Only {1} is replaced here. Callers must fill {0} before calling.
            _browser.Write(name, PageSite.Page(script, PageSite.WithLogLabelAndGoButton(body.Replace("{1}", clientEvents)), new[] { "System.Data" }, head));
            return _browser.Open(name);
        }

        private static string Events(BrowserPage p)
        {
            // The log entries are joined with commas, which is the form of every expected event
            // string.
            return p.Eval<string>("log.join()");
        }

        private static string Texts(BrowserPage p, string selector)
        {
            // Images report their alt text, and other elements report their trimmed textContent.
            // Elements with an empty alt fall back to textContent.
            return p.Eval<string>("Array.prototype.map.call(document.querySelectorAll('" + selector + "'), function (e) { return (e.alt || e.textContent).trim(); }).join()");
        }

        #region Drop-down

        [Fact]
        public void DropDownArrowDownTwiceAndEnterSelectTheSecondCity()
        {
            // Key and activation events are logged so the sequence of each arrow press can be
            // compared.
            BrowserPage p = Open("lbt_ddkeys.aspx", CityItems + DropDownHandlers, Cities.Replace("{0}", ""), "InputKeyDown", "InputKeyUp", "ActivationChanging", "ActivationChanged");
            p.Click(Input);
            p.Press("ArrowDown");
            p.Press("ArrowDown");
            // Two ArrowDown presses activate the second city. The first press activates index 0.
            Assert.Equal("Berlin", p.Eval<string>(p.Find("#dd .igdd_ListItemActive") + ".textContent.trim()"));
            // Each press logs its key down, a changing and a changed event with the new index, and
            // then its key up.
            Assert.Equal("InputKeyDown40,ActivationChanging0,ActivationChanged0,InputKeyUp40,InputKeyDown40,ActivationChanging1,ActivationChanged1,InputKeyUp40", Events(p));
            // Enter copies the active item into the input and closes the list.
            p.Press("Enter");
            Assert.Equal("Berlin", p.Eval<string>(p.Find(Input) + ".value"));
            Assert.False(p.Shown("#dd li", "Berlin"), "the list closed");
            p.Press("ArrowUp");
            Assert.True(p.Shown("#dd li", "Berlin"), "the list opened");
            p.Press("Escape");
            Assert.False(p.Shown("#dd li", "Berlin"), "Escape closed the list");
            // The server sees the selection made by Enter, not the closed state.
            p.PostBack();
            Assert.Equal("sel:Berlin;", p.Eval<string>("$get('Log').textContent"));
            p.AssertNoErrors();
        }

        [Theory]
        [InlineData("Server")]
        [InlineData("Client")]
        public void DropDownCompletesATypedCityAndTabSelectsIt(string filtering)
        {
            // Both filtering modes from the theory must complete the typed text and select the
            // city the same way.
            BrowserPage p = Open("lbt_ddcomplete.aspx", CityTable + DropDownHandlers, Cities.Replace("{0}", "TextField=\"Name\" ValueField=\"Code\" EnableAutoFiltering=\"" + filtering + "\""));
            p.Click(Input);
            // select() makes the typed text replace whatever the input held.
            p.Eval(p.Find(Input) + ".select()");
            p.Type("Be");
            // After "Be", the input shows "Berlin" with "rlin" still selected as the suggested
            // remainder.
            p.WaitFor("(function (i) { return i.value == 'Berlin' && i.value.substring(i.selectionStart, i.selectionEnd) == 'rlin'; })(" + p.Find(Input) + ")");
            p.Press("Tab");
            Assert.Equal("Berlin", p.Eval<string>(p.Find(Input) + ".value"));
            Assert.Equal("Berlin", p.Eval<string>(p.Find("#dd .igdd_ListItemSelected") + ".textContent.trim()"));
            p.AssertNoErrors();
        }

        [Fact]
        public void DropDownLoadingOnDemandFillsItsBoxAndScrollsToAllTwelveCities()
        {
            // The table of twelve cities is rebuilt and set as the data source on each request,
            // but bound only on the first.
            string twelve = "void Page_Load(object s, EventArgs e) { DataTable t = new DataTable(); t.Columns.Add(\"Name\");\n" +
                "  foreach (string c in \"Amsterdam Berlin Lisbon Oslo Paris Rome Madrid Vienna Prague Dublin Athens Warsaw\".Split(' ')) t.Rows.Add(c);\n" +
                "  dd.DataSource = t; if (!IsPostBack) dd.DataBind(); }\n";
            // A PageSize of 5 with load on demand means that opening the list must fetch the rest
            // in further requests.
            BrowserPage p = Open("lbt_ddfill.aspx", twelve + DropDownHandlers, Cities.Replace("{0}", "TextField=\"Name\" EnableLoadOnDemand=\"true\" PageSize=\"5\""));
            p.Click(Button);
            // The wait lasts until all twelve items are in the list.
            p.WaitFor("document.querySelectorAll('#dd li').length == 12");
            string contents = p.Find("#dd [data-ig$=':mkr:DropDownContents']");
            // 1000 is past the end, and the browser stops scrollTop at the furthest position.
            p.Eval(contents + ".scrollTop = 1000");
            // One pixel of slack allows for fractional box edges.
            Assert.True(p.Eval<bool>("(function (c, li) { return li.getBoundingClientRect().bottom <= c.getBoundingClientRect().bottom + 1; })(" + contents + ", " + p.Find("#dd li", "Warsaw") + ")"),
                "the last city is scrolled into the box");
            p.AssertNoErrors();
        }

        [Fact]
        public void DropDownItemsAddedInsertedAndRemovedThroughItsClientObjectStayAfterAPostBack()
        {
            BrowserPage p = Open("lbt_dditems.aspx", CityItems + DropDownHandlers, Cities.Replace("{0}", ""), "ItemAdded", "ItemInserted", "ItemRemoved");
            // Paris lands at index 4, after the four declared cities.
            p.Eval("$find('dd').addItem({ text: 'Paris', value: 'PAR' })");
            p.WaitFor(p.Find("#dd li", "Paris"));
            p.Eval("$find('dd').insertItem(0, { text: 'Rome', value: 'ROM' })");
            p.WaitFor(p.Find("#dd li", "Rome"));
            // Inserting Rome at 0 moves Berlin from 1 to 2, so index 2 removes Berlin.
            p.Eval("$find('dd').removeItem(2)");
            p.WaitFor("!" + p.Find("#dd li", "Berlin"));
            Assert.Equal("ItemAdded4,ItemInserted0,ItemRemoved2", Events(p));
            p.PostBack();
            Assert.Equal("added:Paris;inserted:Rome;removed:Berlin;", p.Eval<string>("$get('Events').textContent"));
            // The four declared cities were Amsterdam, Berlin, Lisbon and Oslo. The result shows
            // Rome first, Berlin gone and Paris last.
            Assert.Equal("Rome,Amsterdam,Lisbon,Oslo,Paris", Texts(p, "#dd li"));
            p.AssertNoErrors();
        }

        [Fact]
        public void DropDownItemAddedWithoutPropertiesRaisesNoItemAdded()
        {
            BrowserPage p = Open("lbt_ddempty.aspx", CityItems + DropDownHandlers, Cities.Replace("{0}", ""), "ItemAdded", "AJAXResponse");
            // An item with no properties logs only the callback's AJAXResponse, with no ItemAdded.
            p.Eval("$find('dd').addItem({})");
            p.WaitFor("log.length > 0");
            Assert.Equal("AJAXResponse", Events(p));
            p.AssertNoErrors();
        }

        // the server's filter: the cities that start with the typed text, in the drop-down that asks
        private const string CityRequest = "void Req(object s, DropDownItemsRequestedEventArgs e) { WebDropDown d = (WebDropDown)s; d.Items.Clear();\n" +
            "  foreach (string c in new[] { \"Amsterdam\", \"Berlin\", \"Lisbon\", \"Oslo\" }) if (c.StartsWith((string)e.Value)) d.Items.Add(new DropDownItem(c)); }\n";

        /// <summary>
        /// Server filtering with client caching sends each new text to Req. The tests rely on a
        /// repeated text being answered from the cache.
        /// </summary>
        private const string Caching = "EnableAutoFiltering=\"Server\" EnableCachingOnClient=\"true\" OnItemsRequested=\"Req\"";

        // types into the drop-down's input and waits for the cities that the list then holds
        private static void Filter(BrowserPage p, string dropDown, string typed, string shown)
        {
            // Input's selector is written for #dd, and swapping that text points it at the given
            // drop-down.
            p.Eval(p.Find(Input.Replace("#dd", dropDown)) + ".select()");
            p.Type(typed);
            // The wait lasts until the list's cities, joined with commas, equal shown.
            Browser.Until(5, shown, () => Texts(p, dropDown + " li") == shown);
        }

        [Fact]
        public void DropDownCityChosenFromACachedAnswerIsTheServersSelection()
        {
            BrowserPage p = Open("lbt_ddcache.aspx", CityItems + DropDownHandlers + CityRequest, Cities.Replace("{0}", Caching));
            // "O" a second time is answered from the cache
            foreach (string typed in new[] { "O", "Am", "O" })
                Filter(p, "#dd", typed, typed == "O" ? "Oslo" : "Amsterdam");
            // The click picks Oslo from the list filled by the cached answer.
            p.Click("#dd li", "Oslo");
            p.PostBack();
            Assert.Equal("sel:Oslo;", p.Eval<string>("$get('Log').textContent"));
            p.AssertNoErrors();
        }

        [Fact]
        public void DropDownCachedAnswerAfterAnotherDropDownsCallbackKeepsItsChoice()
        {
            // PreRender logs the second drop-down's selection after Sel has run. Its text has no
            // closing semicolon.
            BrowserPage p = Open("lbt_ddcachetwo.aspx", CityItems + DropDownHandlers + CityRequest +
                "void Page_PreRender(object s, EventArgs e) { Log.Text += \"to:\" + string.Join(\",\", to.SelectedItems.ConvertAll(i => i.Text).ToArray()); }\n",
                Cities.Replace("{0}", Caching) + "<ig:WebDropDown ID=\"to\" runat=\"server\" " + Caching + " />");
            Filter(p, "#dd", "O", "Oslo");
            Filter(p, "#dd", "Am", "Amsterdam");
            Filter(p, "#to", "Be", "Berlin");
            p.Click("#to li", "Berlin");
            // the answer kept for "O" holds the view state from before the callback of "to": the server is asked again
            Filter(p, "#dd", "O", "Oslo");
            p.Click("#dd li", "Oslo");
            p.PostBack();
            // Both selections survive: Oslo from the dd drop-down and Berlin from the "to"
            // drop-down.
            Assert.Equal("sel:Oslo;to:Berlin", p.Eval<string>("$get('Log').textContent"));
            p.AssertNoErrors();
        }

        [Fact]
        public void DropDownRenderedOnTheClientShowsItsCities()
        {
            BrowserPage p = Open("lbt_ddclient.aspx", CityTable + DropDownHandlers, Cities.Replace("{0}", "TextField=\"Name\" ValueField=\"Code\" EnableClientRendering=\"true\""),
                "DataBinding", "ItemRendering", "ItemRendered", "DataBound");
            // Client rendering raises one DataBinding, a rendering and rendered pair for each of
            // the four items by index, and one DataBound.
            Assert.Equal("DataBinding,ItemRendering0,ItemRendered0,ItemRendering1,ItemRendered1,ItemRendering2,ItemRendered2,ItemRendering3,ItemRendered3,DataBound", Events(p));
            // The list is only opened by this click, after the items were already built on the
            // client.
            p.Click(Button);
            Assert.Equal("Amsterdam,Berlin,Lisbon,Oslo", Texts(p, "#dd li"));
            p.Click("#dd li", "Lisbon");
            Assert.Equal("Lisbon", p.Eval<string>(p.Find(Input) + ".value"));
            p.AssertNoErrors();
        }

        [Fact]
        public void DropDownMouseOnTheInputAndTheItemsRaisesTheirClientEvents()
        {
            // The input's mouse events log bare names, and the item events log the item's index.
            BrowserPage p = Open("lbt_ddmouse.aspx", CityItems + DropDownHandlers, Cities.Replace("{0}", ""),
                "InputMouseOver", "InputMouseDown", "InputMouseOut", "ItemMouseOver", "ItemMouseDown", "ItemMouseOut");
            p.Click(Input);
            p.Click(Button);
            p.Hover("#dd li", "Berlin");
            Assert.Contains("igdd_ListItemHover", p.Eval<string>(p.Find("#dd li", "Berlin") + ".className"));
            p.Click("#dd li", "Lisbon");
            // StartsWith allows for further events that the click may add. The index 1 is Berlin
            // and the index 2 is Lisbon.
            Assert.StartsWith("InputMouseOver,InputMouseDown,InputMouseOut,ItemMouseOver1,ItemMouseOut1,ItemMouseOver2,ItemMouseDown2", Events(p));
            p.AssertNoErrors();
        }

        #endregion

        #region Image viewer

        [Fact]
        public void ImageViewerWithoutWrapAroundStaysAtItsFirstPicture()
        {
            BrowserPage p = Open("lbt_ivwrap.aspx", ViewerHandlers, Pictures.Replace("{0}", "WrapAround=\"false\""));
            // Clicking prev on the first picture must not move the strip when wrapping is off.
            p.Click("#iv [data-ig$=':mkr:prev']");
            Assert.Equal(0, p.Eval<double>(p.Find(Area) + ".scrollLeft"));
            Assert.Equal(0, p.Eval<int>("$find('iv').get_firstItem()"));
            p.AssertNoErrors();
        }

        [Fact]
        public void ImageViewerStripDraggedScrolls()
        {
            BrowserPage p = Open("lbt_ivdrag.aspx", ViewerHandlers, Pictures.Replace("{0}", ""));
            // The image area's drag cursor comes from a WebResource.axd URL.
            Assert.Contains("WebResource.axd", p.Eval<string>(p.Find(Area) + ".style.cursor"));
            // The middle point of the Sea picture is where the drag starts.
            object[] sea = p.Eval<object[]>("(function (r) { return [r.left + r.width / 2, r.top + r.height / 2]; })(" + p.Find("#iv img[alt=Sea]") + ".getBoundingClientRect())");
            // Dragging 100 pixels to the left scrolls the strip 100 pixels to the right.
            p.DragFrom(System.Convert.ToDouble(sea[0]), System.Convert.ToDouble(sea[1]), -100, 0);
            Assert.Equal(100, p.Eval<double>(p.Find(Area) + ".scrollLeft"));
            // A drag selects nothing, so the selected index stays at -1.
            Assert.Equal(-1, p.Eval<int>("$find('iv').get_selectedIndex()"));
            p.PostBack();
            // The scroll position survives the postback.
            Assert.Equal(100, p.Eval<double>(p.Find(Area) + ".scrollLeft"));
            p.AssertNoErrors();
        }

        [Fact]
        public void ImageViewerPicturesAddedAndRemovedThroughItsClientObjectStayAfterAPostBack()
        {
            BrowserPage p = Open("lbt_ivitems.aspx", ViewerHandlers, Pictures.Replace("{0}", ""), "ImageItemAdded", "ImageItemRemoved");
            // Extra lands at index 3, after the three declared pictures.
            p.Eval("$find('iv').addItem({ imageUrl: '~/images/leaf.png', altText: 'Extra' })");
            p.WaitFor(p.Find("#iv img[alt=Extra]"));
            p.Eval("$find('iv').removeItem(0)");
            p.WaitFor("!" + p.Find("#iv img[alt=Sun]"));
            Assert.Equal("ImageItemAdded3,ImageItemRemoved0", Events(p));
            p.PostBack();
            Assert.Equal("added:Extra;removed:Sun;", p.Eval<string>("$get('Events').textContent"));
            // The result shows Sun removed from the front and Extra appended at the end.
            Assert.Equal("Sea,Leaf,Extra", Texts(p, "#iv a img"));
            p.AssertNoErrors();
        }

        [Fact]
        public void ImageViewerMouseOverAndOutRaiseTheirClientEvents()
        {
            BrowserPage p = Open("lbt_ivmouse.aspx", ViewerHandlers, Pictures.Replace("{0}", ""), "ImageMouseOver", "ImageMouseOut");
            p.Hover("#iv img[alt=Sun]");
            // The hover class goes on the image's parent, not on the image.
            Assert.Contains("igiv_ImageHover", p.Eval<string>(p.Find("#iv img[alt=Sun]") + ".parentNode.className"));
            p.Hover("#iv img[alt=Sea]");
            // Moving far away leaves Sea and logs its ImageMouseOut.
            p.MoveTo(600, 400);
            Assert.Equal("ImageMouseOver0,ImageMouseOut0,ImageMouseOver1,ImageMouseOut1", Events(p));
            p.AssertNoErrors();
        }

        #endregion
    }
}
