/*
 * Drives a real browser through pages holding the hierarchical grid. It checks row and group-row
 * expanders, dragging headers into the group-by area, moving and resizing band columns, and batch
 * editing inside a band's child grids. Most tests write their own page through Page(), which joins
 * the shared Script with the grid markup and a Log span; they add ?expand=1 when order 1's lines
 * must show at first. Other tests open the prebuilt HierarchicalGrid.aspx. The helpers build
 * JavaScript expressions as strings, quote selectors through Json, and have the page evaluate
 * them. Server-side effects are read back from the Log span after a postback.
 */
using Xunit;

namespace Fensarix.Web.Tests
{
    /// <summary>The hierarchical grid in the browser: row and group row expanders, the group-by area, a band's columns, a band's batch editing.</summary>
    [Collection("Browser")]
    public class HierarchicalGridBrowserTests
    {
        /// <summary>
        /// Handed in by xUnit through the "Browser" collection, so all tests of that collection
        /// share one browser and xUnit does not run them in parallel with each other.
        /// </summary>
        private readonly Browser _browser;

        public HierarchicalGridBrowserTests(Browser browser)
        {
            _browser = browser;
        }

        // Orders 1-3 (Acme, Bolt, Acme) with lines "Prod order.line" (Qty line * order), made once: the edits saved stay;
        // ?expand=1 expands order 1 at first. The Log literal shows the row events the server saw, then the batch
        // events (Saved) of every request so far.
        private const string Script =
            "static DataSet ds; protected void Page_Load(object s, EventArgs e) {\n" +
            "  if (ds == null) { ds = new DataSet();\n" +
            "  DataTable o = ds.Tables.Add(\"Orders\");\n" +
            "  o.Columns.Add(\"OrderId\", typeof(int)); o.Columns.Add(\"Customer\", typeof(string));\n" +
            "  o.PrimaryKey = new[] { o.Columns[\"OrderId\"] };\n" +
            "  DataTable l = ds.Tables.Add(\"Lines\");\n" +
            "  l.Columns.Add(\"LineId\", typeof(int)); l.Columns.Add(\"OrderId\", typeof(int)); l.Columns.Add(\"Product\", typeof(string)); l.Columns.Add(\"Qty\", typeof(int));\n" +
            "  l.PrimaryKey = new[] { l.Columns[\"LineId\"] };\n" +
            "  for (int i = 1; i <= 3; i++) { o.Rows.Add(i, i == 2 ? \"Bolt\" : \"Acme\"); for (int j = 1; j <= 3; j++) l.Rows.Add(i * 10 + j, i, \"Prod \" + i + \".\" + j, j * i); }\n" +
            "  ds.Relations.Add(\"OrderLines\", o.Columns[\"OrderId\"], l.Columns[\"OrderId\"]); }\n" +
            "  H.DataSource = ds;\n" +
            "  if (!IsPostBack && Request.QueryString[\"expand\"] != null) { H.DataBind(); H.GridView.Rows[0].Expanded = true; } }\n" +
            "void Expanded(object s, ContainerRowEventArgs e) { Log.Text += \"[Expanded \" + e.Row.DataKey[0] + \"]\"; }\n" +
            "static string saved = \"\"; void Saved(object s, EventArgs e) { saved += \"[\" + e.GetType().Name.Replace(\"EventArgs\", \"\") + \"]\"; }\n" +
            "protected override void OnPreRender(EventArgs e) { base.OnPreRender(e); Log.Text += saved; }\n";

        private static string Page(string inner, string head = "")
        {
            // Log turns off view state, so its text is rebuilt on each request: the Expanded
            // entries of that request only, then the static saved string. Because saved is static,
            // it keeps every batch event of earlier requests to the same page. The span around the
            // literal lets the browser read it with $get('Log'). The fourth argument carries extra
            // head markup, such as the client event script of the group events test.
            return PageSite.Page(Script,
                "<ig:WebHierarchicalDataGrid ID=\"H\" runat=\"server\" DataKeyFields=\"OrderId\" OnRowExpanded=\"Expanded\">" + inner + "</ig:WebHierarchicalDataGrid>\n" +
                "<span id=\"Log\"><asp:Literal ID=\"Log\" runat=\"server\" EnableViewState=\"false\" /></span>",
                new[] { "System.Data", "Infragistics.Web.UI.GridControls" }, head);
        }

        // The texts of the group rows under the element (a grid or an island), joined by "|".
        // Edits the island's cells: each cell shown with a text (double-clicked) takes the text after it.
        private static void Edit(BrowserPage p, string island, params string[] fromTo)
        {
            // fromTo holds pairs of (text now shown, text to type), so the loop steps by two. For
            // example, "Prod 1.1","One","Prod 1.2","Two" edits two cells in turn. An odd count
            // would make fromTo[i + 1] run past the end on the last step.
            for (int i = 0; i < fromTo.Length; i += 2)
            {
                // The double-click on the first island cell showing that text puts the cell into
                // edit mode.
                p.DoubleClick(island + " td", fromTo[i]);
                // Typing before the editor's input has focus would send the keys to the grid
                // instead of the editor.
                p.WaitFor("document.activeElement.tagName == 'INPUT'");
                p.Type(fromTo[i + 1]);
                // Enter commits the edit and closes the editor, so the next pair starts from a
                // cell that is not being edited.
                p.Press("Enter");
            }
        }

        /// <summary>
        /// Takes every row inside within whose data-ig attribute contains ':mkr:grpRow:' and reads
        /// the trimmed text of its last cell, where the group caption sits after any indent cells.
        /// An empty string means there are no group rows. Because child grids sit inside the grid's
        /// element, "#H" also finds the group rows of its islands.
        /// </summary>
        private static string GroupRows(BrowserPage p, string within)
        {
            // Json turns the selector into a quoted JavaScript string literal, so any quotes
            // inside the selector cannot break the expression.
            return p.Eval<string>("Array.prototype.map.call(document.querySelectorAll(" + Json(within + " tr[data-ig*=':mkr:grpRow:']") + "), " +
                "function (r) { return r.cells[r.cells.length - 1].textContent.trim(); }).join('|')");
        }

        // The captions of a grid's column headers, joined by "|".
        private static string HeadersJs(string grid)
        {
            // Returns the expression rather than its value, so callers can compare it against an
            // expected string inside WaitFor. Only th elements whose data-ig contains ':hdr:1' are
            // taken.
            return "Array.prototype.map.call(document.querySelectorAll(" + Json(grid + " th[data-ig*=':hdr:1']") + "), function (h) { return h.textContent.trim(); }).join('|')";
        }

        private static string Json(string s)
        {
            // Serializing a string yields it in double quotes with JSON escapes. For example,
            // Json("Product|Qty") gives the literal "Product|Qty", quotes included, which compares
            // directly with a joined JavaScript string.
            return new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(s);
        }

        // The header with that text, dragged into the group-by area of the grid (the first one in the page).
        private static void DragToGroupArea(BrowserPage p, string headers, string text)
        {
            // area and header are expressions, not numbers, so each Eval below measures them
            // again. The header's rectangle is therefore taken after the scrollIntoView, not
            // before it.
            string area = p.Find("div[data-ig$=':mkr:grpArea']") + ".getBoundingClientRect()";
            string header = p.Find(headers, text) + ".getBoundingClientRect()";
            // Centring the header in view keeps the drag's start and end points inside the
            // viewport.
            p.Eval(p.Find(headers, text) + ".scrollIntoView({ block: 'center', inline: 'center' })");
            // The horizontal offset moves the header's centre to 40 px inside the area's left
            // edge. For example, with area.left 100 and a header at left 300 and width 80: dx =
            // 140 - 340 = -200.
            double dx = p.Eval<double>(area + ".left + 40 - (" + header + ".left + " + header + ".width / 2)");
            // The vertical offset moves the header's centre onto the area's centre line.
            double dy = p.Eval<double>(area + ".top + " + area + ".height / 2 - (" + header + ".top + " + header + ".height / 2)");
            p.Drag(headers, dx, dy, text);
        }

        // The element with that text (a header or a grouped column's label), pressed near its left end and dropped
        // on the left end of the group-by area's label of the grouped column before which it goes.
        private static void DragBeforeLabel(BrowserPage p, string selector, string text, string label)
        {
            // The target point is 3 px inside the left end of the label the dragged element must
            // land before, at half its height.
            string target = p.Find(Labels, label) + ".getBoundingClientRect()";
            string source = p.Find(selector, text) + ".getBoundingClientRect()";
            // The press lands 5 px inside the source's left end, where a grouped column's label
            // starts a drag rather than hitting its remove button or sort indicator.
            double x = p.Eval<double>(source + ".left + 5"), y = p.Eval<double>(source + ".top + " + source + ".height / 2");
            // DragFrom takes the start point and the offset to the end point. For example, a
            // source at (205, 30) and a target point at (103, 40) give offsets (-102, 10).
            p.DragFrom(x, y, p.Eval<double>(target + ".left + 3") - x, p.Eval<double>(target + ".top + " + target + ".height / 2") - y);
        }

        /// <summary>
        /// This selector is not scoped to a grid, so it finds the grouped column labels of the grid
        /// and of its bands alike.
        /// </summary>
        private const string Labels = "span[data-ig*=':mkr:grpCol:']";

        // The texts of the group-by area's grouped column labels, joined by "|".
        private static string LabelsJs()
        {
            // Returns the expression, not its value, so WaitFor can poll until the labels reach
            // the expected order.
            return "Array.prototype.map.call(document.querySelectorAll(" + Json(Labels) + "), function (l) { return l.textContent.trim(); }).join('|')";
        }

        [Fact]
        public void RowExpanderCollapsesAndExpandsTheOrderLines()
        {
            // In the prebuilt page, order 1 starts expanded with lines such as "Product A".
            BrowserPage p = _browser.Open("HierarchicalGrid.aspx");
            Assert.True(p.Shown("#Grid td", "Product A"), "order 1 starts expanded");
            // The expander of the first top-level row. The $= match keeps it from also matching
            // the expanders of other rows.
            string expander = "#Grid img[data-ig$=':mkr:expColBtn:un:0']";

            p.Click(expander);
            Assert.False(p.Shown("#Grid td", "Product A"), "collapsed, order 1's lines are hidden");
            // The expander's title flips from "Collapse Band" to "Expand Band" as the row
            // collapses.
            Assert.Equal("Expand Band", p.Eval(p.Find(expander) + ".title"));
            // The collapse reaches the server in the posted client state, so the rendered page
            // must keep it.
            p.PostBack();
            Assert.False(p.Shown("#Grid td", "Product A"), "order 1 stays collapsed after a postback");
            // Bolt still shows, which proves the page rendered its orders and only order 1's lines
            // are gone.
            Assert.True(p.Shown("#Grid td", "Bolt"));

            p.Click(expander);
            // Find gives null until the cell exists, hence the e && guard. A cell with client
            // rects is laid out and so shown.
            p.WaitFor("(function (e) { return e && e.getClientRects().length > 0; })(" + p.Find("#Grid td", "Product A") + ")");
            Assert.Equal("Collapse Band", p.Eval(p.Find(expander) + ".title"));
            p.AssertNoErrors();
        }

        [Fact]
        public void RowExpandedLoadsItsLinesOnDemandWithoutAPostBack()
        {
            // A grid with no bands declared: the lines come through the data set's relation.
            _browser.Write("hgrid_b_lod.aspx", Page(""));
            BrowserPage p = _browser.Open("hgrid_b_lod.aspx");
            Assert.False(p.Shown("#H td", "Prod 2.1"));
            // A full postback replaces the window and drops this flag. If the flag is still there
            // after expanding, the lines came without a reload.
            p.Eval("window.notReloaded = true");

            // The expander of order 2, the second top-level row.
            p.Click("#H img[data-ig$=':mkr:expColBtn:un:1']");
            p.WaitFor("(function (e) { return e && e.getClientRects().length > 0; })(" + p.Find("#H td", "Prod 2.1") + ")");
            Assert.True(p.Eval<bool>("window.notReloaded === true"), "the lines came by callback, not by a postback");
            Assert.True(p.Shown("#H td", "Prod 2.3"));
            // Only the clicked order is populated. Order 1 stays closed because the URL has no
            // ?expand.
            Assert.False(p.Shown("#H td", "Prod 1.1"));

            p.PostBack();
            // RowExpanded fires on the postback that follows the client-side expansion. saved is
            // empty because this page wires no handler to Saved.
            Assert.Equal("[Expanded 2]", p.Eval("$get('Log').textContent"));
            Assert.True(p.Shown("#H td", "Prod 2.1"), "order 2 stays expanded after a postback");
            p.AssertNoErrors();
        }

        [Fact]
        public void CustomerDraggedToGroupAreaGroupsTheOrdersWhoseIndicatorReversesAndRemoveButtonUngroups()
        {
            BrowserPage p = _browser.Open("HierarchicalGrid.aspx");
            // The prebuilt page starts ungrouped.
            Assert.Equal("", GroupRows(p, "#Grid"));
            // a drop on the rows groups nothing and leaves no page text selected to spoil the next drag
            p.Drag("#Grid th", 0, 80, "Customer");
            Assert.Equal("", GroupRows(p, "#Grid"));

            // Here the drop lands inside the group-by area, so the orders are grouped by Customer.
            DragToGroupArea(p, "#Grid th", "Customer");
            // Grouping arrives asynchronously, so the test waits for the first group row to exist
            // before reading them.
            p.WaitFor("document.querySelector('#Grid tr[data-ig*=\":mkr:grpRow:\"]')");
            // Each caption carries the group's row count in brackets, such as two orders for Acme.
            Assert.Equal("Customer: Acme (2)|Customer: Bolt (1)|Customer: Crane (1)", GroupRows(p, "#Grid"));
            p.PostBack();
            Assert.Equal("Customer: Acme (2)|Customer: Bolt (1)|Customer: Crane (1)", GroupRows(p, "#Grid"));

            // The sort image beside the grouped column's label reverses the order of the groups.
            p.Click("#Grid img[data-ig$=':mkr:sortImg']");
            // The wait ends once the first group row is Crane's, meaning the order has flipped.
            p.WaitFor("document.querySelector('#Grid tr[data-ig*=\":mkr:grpRow:\"]').textContent.indexOf('Crane') >= 0");
            Assert.Equal("Customer: Crane (1)|Customer: Bolt (1)|Customer: Acme (2)", GroupRows(p, "#Grid"));

            string label = p.Find("#Grid span[data-ig*=':mkr:grpCol:']") + ".getBoundingClientRect()";
            // Moving the mouse 10 px right and 5 px down from the label's corner puts it over the
            // label, which brings out its remove button.
            p.MoveTo(p.Eval<double>(label + ".left + 10"), p.Eval<double>(label + ".top + 5"));
            Assert.True(p.Shown("#Grid img[data-ig$=':mkr:rmvGrpColBtn']"), "the remove button shows beside the label under the mouse");
            p.Click("#Grid img[data-ig$=':mkr:rmvGrpColBtn']");
            // Removing the only grouped column makes every group row go.
            p.WaitFor("!document.querySelector('#Grid tr[data-ig*=\":mkr:grpRow:\"]')");
            Assert.True(p.Shown("#Grid td", "Crane"), "ungrouped, the orders are shown");
            p.PostBack();
            // The ungrouping holds after a postback.
            Assert.Equal("", GroupRows(p, "#Grid"));
            p.AssertNoErrors();
        }

        [Fact]
        public void GroupedColumnsChangingAndChangedGiveTheSameAction()
        {
            // The client handlers push each event's action number into log. The head script
            // defines log and both functions before the grid's script runs.
            _browser.Write("hgrid_b_groupevents.aspx", Page("<GroupingSettings EnableColumnGrouping=\"True\" /><ClientEvents GroupedColumnsChanging=\"changing\" GroupedColumnsChanged=\"changed\" />",
                "<script>var log = []; function changing(s, e) { log.push('Changing ' + e.get_action()); } function changed(s, e) { log.push('Changed ' + e.get_action()); }</script>"));
            BrowserPage p = _browser.Open("hgrid_b_groupevents.aspx");

            DragToGroupArea(p, "#H th", "Customer");
            // One drop raises exactly two events: Changing, then Changed.
            p.WaitFor("log.length == 2");
            // Both events report the same action, 0, for adding a grouped column.
            Assert.Equal("Changing 0|Changed 0", p.Eval<string>("log.join('|')"));
            p.AssertNoErrors();
        }

        [Fact]
        public void PostedGridViewStateHoldsNoneOfTheServersClientOnlyValues()
        {
            BrowserPage p = _browser.Open("HierarchicalGrid.aspx");
            Assert.True(p.Shown("#Grid td", "Product A"), "order 1's lines are a child grid of the grid view");
            // pagehide fires as the page unloads for the postback, while the grid view's client
            // state field holds what is being posted. sessionStorage keeps the value across that
            // navigation in the same tab.
            p.Eval("window.onpagehide = function () { sessionStorage.posted = document.getElementsByName('Grid_ctl00_clientState')[0].value; }");

            p.PostBack();
            string posted = p.Eval<string>("sessionStorage.posted");
            // The posted value starts with four nested JSON arrays.
            Assert.StartsWith("[[[[", posted);
            // The pattern matches "c" as a quoted string, with or without a backslash before its
            // closing quote, so neither a plain nor an escaped form may appear in the posted
            // state.
            Assert.DoesNotMatch("\"c\\\\?\"", posted);
            Assert.True(p.Shown("#Grid td", "Product A"));
            p.AssertNoErrors();
        }

        [Fact]
        public void ChildBandBatchEditsAddsAndDeletesStayMarkedUntilAPostbackSavesThemAndUndoTakesOneBack()
        {
            // Batch updating keeps cell edits, added rows and deleted rows on the client, only
            // marked, until a postback. The band is grouped by OrderId, so each island row starts
            // with a group indent cell. Row selection on click lets Delete act on the clicked row.
            _browser.Write("hgrid_b_batch.aspx", Page("<GroupingSettings EnableColumnGrouping=\"True\" /><Behaviors><ig:Selection CellClickAction=\"Row\" RowSelectType=\"Single\" /></Behaviors>" +
                "<Bands><ig:Band Key=\"Lines\" DataMember=\"Lines\" DataKeyFields=\"LineId\"><GroupingSettings><GroupedColumns><ig:GroupedColumn ColumnKey=\"OrderId\" /></GroupedColumns></GroupingSettings>" +
                "<Behaviors><ig:EditingCore BatchUpdating=\"true\"><Behaviors><ig:CellEditing /><ig:RowAdding /><ig:RowDeleting /></Behaviors></ig:EditingCore></Behaviors></ig:Band></Bands>"));
            // ?expand=1 opens order 1's island on the first request.
            BrowserPage p = _browser.Open("hgrid_b_batch.aspx?expand=1");
            // The island of order 1, whose lines are Prod 1.1 to 1.3.
            const string island = "#H_ctl00_1_0";
            Edit(p, island, "Prod 1.1", "One", "Prod 1.2", "Two");
            // the add row's cells follow its group indent cell; typed from the right, as an editor widens its column
            foreach (string[] cell in new[] { new[] { "4", "Prod 1.4" }, new[] { "3", "1" }, new[] { "2", "14" } })
            {
                // td 2, 3 and 4 are LineId, OrderId and Product, after the indent cell. The new
                // line is 14, of order 1, named "Prod 1.4", with no Qty typed.
                p.Click(island + " tr[data-ig$=':mkr:addNewRow'] td:nth-of-type(" + cell[0] + ")");
                p.Type(cell[1]);
            }
            // Enter commits the add row as a new, marked row.
            p.Press("Enter");
            p.Click(island + " td", "Prod 1.3");
            // Delete marks the clicked row, which is selected through CellClickAction Row, as
            // deleted.
            p.Press("Delete");
            // rows selects the island's data rows, whose data-ig contains ':tag:', and opens a map
            // callback that each check completes.
            string rows = "Array.prototype.map.call(document.querySelectorAll('" + island + " tr[data-ig*=\":tag:\"]'), function (r) { return ";
            // The alternate-row class is stripped so that only the batch marks remain, one entry
            // per row in order.
            string marks = rows + "r.className.replace('igg_Alt', '').trim(); }).join()";
            // Prod 1.1 and 1.2 are updated, 1.3 is deleted, and the added row comes last.
            Assert.Equal("igg_UpdatedRow,igg_UpdatedRow,igg_DeletedRow,igg_AddedRow", p.Eval<string>(marks));
            // The added row also begins with the group indent cell, like the rows the server
            // rendered.
            Assert.Equal("ighg_GroupIndentCell", p.Eval<string>("document.querySelector('" + island + " tr.igg_AddedRow').cells[0].className"));

            // Hovering the row now showing "Two" brings out its undo button.
            p.Hover(island + " td", "Two");
            p.Click("#H_ctl00_1_0_undoBtnDiv input");
            // Undo takes back only the hovered row's change: the second row loses its mark, and
            // the others keep theirs.
            Assert.Equal("igg_UpdatedRow,,igg_DeletedRow,igg_AddedRow", p.Eval<string>(marks));
            p.PostBack();
            // Cell 3 is Product, after the indent, LineId and OrderId cells. The deleted line is
            // gone, and the undone edit kept "Prod 1.2".
            Assert.Equal("One,Prod 1.2,Prod 1.4", p.Eval<string>(rows + "r.cells[3].textContent.trim(); }).join()"));
            // After the save, no row carries a mark.
            Assert.Equal(",,", p.Eval<string>(marks));
            p.AssertNoErrors();
        }

        [Fact]
        public void ChildBandBatchChangesThatAnotherIslandsCallbackCarriesAreSavedOnceAndNoLongerPendingAndTheAddedRowIsThenEdited()
        {
            // Every band change event is wired to Saved, which appends the event's type name
            // without "EventArgs", such as [RowUpdating]. This band is not grouped, so the add
            // row's cells 1 to 3 are LineId, OrderId and Product.
            _browser.Write("hgrid_b_batchcallback.aspx", Page("<Behaviors><ig:Selection CellClickAction=\"Row\" RowSelectType=\"Single\" /></Behaviors>" +
                "<Bands><ig:Band Key=\"Lines\" DataMember=\"Lines\" DataKeyFields=\"LineId\" OnRowUpdating=\"Saved\" OnRowAdding=\"Saved\" OnRowsDeleting=\"Saved\">" +
                "<Behaviors><ig:EditingCore BatchUpdating=\"true\"><Behaviors><ig:CellEditing /><ig:RowAdding /><ig:RowDeleting /></Behaviors></ig:EditingCore></Behaviors></ig:Band></Bands>"));
            BrowserPage p = _browser.Open("hgrid_b_batchcallback.aspx?expand=1");
            const string island = "#H_ctl00_1_0";
            Edit(p, island, "Prod 1.1", "One");
            foreach (string[] cell in new[] { new[] { "3", "Prod 1.4" }, new[] { "2", "1" }, new[] { "1", "14" } })
            {
                p.Click(island + " tr[data-ig$=':mkr:addNewRow'] td:nth-of-type(" + cell[0] + ")");
                p.Type(cell[1]);
            }
            p.Press("Enter");
            p.Click(island + " td", "Prod 1.3");
            p.Press("Delete");
            string rows = "Array.prototype.map.call(document.querySelectorAll('" + island + " tr[data-ig*=\":tag:\"]'), function (r) { return ";
            // The untouched Prod 1.2 row shows an empty mark between the updated and deleted rows.
            Assert.Equal("igg_UpdatedRow,,igg_DeletedRow,igg_AddedRow", p.Eval<string>(rows + "r.className.replace('igg_Alt', '').trim(); }).join()"));

            // order 2's callback posts the whole form: the server saves the lines' changes, which the page then shows as saved
            p.Click("#H img[data-ig$=':mkr:expColBtn:un:1']");
            // Wait until order 2's lines arrive by callback, before reading the first island
            // again.
            p.WaitFor(p.Find("#H td", "Prod 2.1"));
            // Cell 2 is Product here. The deleted line is gone, and no row keeps a batch mark.
            Assert.Equal("One:,Prod 1.2:,Prod 1.4:", p.Eval<string>(rows + "r.cells[2].textContent + ':' + r.className.replace('igg_Alt', '').trim(); }).join()"));
            p.Hover(island + " td", "One");
            // The saved change no longer offers an undo button.
            Assert.False(p.Shown("#H_ctl00_1_0_undoBtnDiv input"), "no undo for a saved change");
            // the saved added row is found by its key, as a row that the server rendered
            Edit(p, island, "Prod 1.4", "Zed", "Prod 1.2", "Two");
            p.PostBack();
            // The expansion logs [Expanded 2] on this request. saved then lists the callback's
            // three saves followed by this postback's two updates, so each change was saved once.
            Assert.Equal("[Expanded 2][RowUpdating][RowAdding][RowDeleting][RowUpdating][RowUpdating]", p.Eval("$get('Log').textContent"));
            // The saved added row took its edit: Product reads One, Two, Zed.
            Assert.Equal("One,Two,Zed", p.Eval<string>(rows + "r.cells[2].textContent; }).join()"));
            p.AssertNoErrors();
        }

        [Fact]
        public void ExampleBandLineAddedToAFullPageIsSavedByAnotherOrdersCallbackShownOnTheNextPageAndEditedThere()
        {
            BrowserPage p = _browser.Open("HierarchicalGrid.aspx");
            const string island = "#Grid_ctl00_1_0";
            string rows = "Array.prototype.map.call(document.querySelectorAll('" + island + " tr[data-ig*=\":tag:\"]'), function (r) { return ";
            // In the prebuilt page's band, cells 1 to 4 of the add row are LineId 19, OrderId 1,
            // product "Product Z" and quantity 9.
            foreach (string[] cell in new[] { new[] { "1", "19" }, new[] { "2", "1" }, new[] { "3", "Product Z" }, new[] { "4", "9" } })
            {
                p.Click(island + " tr[data-ig$=':mkr:addNewRow'] td:nth-of-type(" + cell[0] + ")");
                p.Type(cell[1]);
            }
            p.Press("Enter");
            Assert.True(p.Shown(island + " tr.igg_AddedRow td", "Product Z"));

            // order 2's callback saves the line, which the server holds on order 1's page 2: page 1 is full
            p.Click("#Grid img[data-ig$=':mkr:expColBtn:un:1']");
            // Order 2's island has opened, which means the callback, and with it the save, has
            // returned.
            p.WaitFor(p.Find("#Grid_ctl00_2_0 td", "Product A"));
            Assert.Equal("11,12", p.Eval<string>(rows + "r.cells[0].textContent.trim(); }).join()"));

            // the band's paging callback shows the line as the server holds it, saved, so it is edited as any other
            p.Click(island + " span.igg_PageLink", "2");
            p.WaitFor(p.Find(island + " td", "13"));
            Assert.Equal("13:,19:", p.Eval<string>(rows + "r.cells[0].textContent.trim() + ':' + r.className.replace('igg_Alt', '').trim(); }).join()"));
            Edit(p, island, "Product Z", "Zed");
            // Expanding order 3 sends the pending edit with its callback.
            p.Click("#Grid img[data-ig$=':mkr:expColBtn:un:2']");
            p.WaitFor(p.Find("#Grid_ctl00_3_0 td", "Product A"));
            p.AssertNoErrors();

            // order 3's callback saved the edit: the page keeps its data in the session
            p = _browser.Open("HierarchicalGrid.aspx");
            p.Click(island + " span.igg_PageLink", "2");
            p.WaitFor(p.Find(island + " td", "13"));
            Assert.Equal("13:Product C,19:Zed", p.Eval<string>(rows + "r.cells[0].textContent.trim() + ':' + r.cells[2].textContent.trim(); }).join()"));
            p.AssertNoErrors();
        }

        [Fact]
        public void GroupRowExpanderCollapsesAndExpandsItsRows()
        {
            // Orders are grouped by Customer in the markup, so the page opens grouped.
            _browser.Write("hgrid_b_grouprow.aspx", Page("<GroupingSettings EnableColumnGrouping=\"True\"><GroupedColumns><ig:GroupedColumn ColumnKey=\"Customer\" /></GroupedColumns></GroupingSettings>"));
            BrowserPage p = _browser.Open("hgrid_b_grouprow.aspx");
            Assert.Equal("Customer: Acme (2)|Customer: Bolt (1)", GroupRows(p, "#H"));
            // The first group row's expander. The *= match allows the text that follows '0_' in
            // data-ig.
            string acmeExpander = "#H img[data-ig*=':mkr:grpExpColBtn:un:0_']";

            p.Click(acmeExpander);
            // Collapsing Acme hides its order cells, while its group row stays (checked below).
            Assert.False(p.Shown("#H td", "Acme"), "Acme's orders are hidden");
            Assert.True(p.Shown("#H td", "Bolt"), "Bolt's order is still shown");
            // The group row's collapse goes to the server in the client state, and the rendered
            // page keeps it.
            p.PostBack();
            Assert.False(p.Shown("#H td", "Acme"), "Acme stays collapsed after a postback");
            Assert.True(p.Shown("#H td", "Customer: Acme (2)"));

            p.Click(acmeExpander);
            // A second click on the same expander opens the group again.
            Assert.True(p.Shown("#H td", "Acme"), "Acme's orders are shown again");
            p.PostBack();
            Assert.True(p.Shown("#H td", "Acme"), "Acme stays expanded after a postback");
            p.AssertNoErrors();
        }

        [Fact]
        public void ChildBandHeaderDraggedToGroupAreaGroupsTheLinesWhoseIndicatorReversesThemBothWays()
        {
            // No grouping is preset. The Lines band only gives the island header cells that can be
            // dragged.
            _browser.Write("hgrid_b_groupband.aspx", Page("<GroupingSettings EnableColumnGrouping=\"True\" /><Bands><ig:Band Key=\"Lines\" DataMember=\"Lines\" /></Bands>"));
            BrowserPage p = _browser.Open("hgrid_b_groupband.aspx?expand=1");
            Assert.True(p.Shown("#H td", "Prod 1.1"));

            // Qty is a header of order 1's island, so the lines, not the orders, get grouped.
            DragToGroupArea(p, "#H_ctl00_1_0 th", "Qty");
            p.WaitFor("document.querySelector('#H_ctl00_1_0 tr[data-ig*=\":mkr:grpRow:\"]')");
            // Order 1's quantities are j * 1, giving 1, 2 and 3, one line each.
            Assert.Equal("Qty: 1 (1)|Qty: 2 (1)|Qty: 3 (1)", GroupRows(p, "#H_ctl00_1_0"));
            // Searching the whole grid finds the same rows, so no group rows appear at the top
            // level.
            Assert.Equal(GroupRows(p, "#H_ctl00_1_0"), GroupRows(p, "#H"));
            p.PostBack();
            Assert.Equal("Qty: 1 (1)|Qty: 2 (1)|Qty: 3 (1)", GroupRows(p, "#H_ctl00_1_0"));

            // The only grouped column is Qty, so this is its label's sort image. Each click
            // reverses the groups.
            p.Click("#H img[data-ig$=':mkr:sortImg']");
            p.WaitFor("document.querySelector('#H_ctl00_1_0 tr[data-ig*=\":mkr:grpRow:\"]').textContent.indexOf('Qty: 3') >= 0");
            Assert.Equal("Qty: 3 (1)|Qty: 2 (1)|Qty: 1 (1)", GroupRows(p, "#H_ctl00_1_0"));
            p.Click("#H img[data-ig$=':mkr:sortImg']");
            p.WaitFor("document.querySelector('#H_ctl00_1_0 tr[data-ig*=\":mkr:grpRow:\"]').textContent.indexOf('Qty: 1') >= 0");
            Assert.Equal("Qty: 1 (1)|Qty: 2 (1)|Qty: 3 (1)", GroupRows(p, "#H_ctl00_1_0"));
            p.AssertNoErrors();
        }

        [Fact]
        public void BandHeaderGoesBeforeTheGroupedColumnItIsDroppedOnAndLabelsMoveAsTheColumnSettingsAllow()
        {
            // LineId cannot be grouped. Product sorts its groups descending by default and shows
            // no remove button.
            _browser.Write("hgrid_b_groupinsert.aspx", Page("<GroupingSettings EnableColumnGrouping=\"True\" /><Bands><ig:Band Key=\"Lines\" DataMember=\"Lines\"><GroupingSettings>" +
                "<GroupedColumns><ig:GroupedColumn ColumnKey=\"Qty\" /></GroupedColumns><ColumnSettings><ig:ColumnGroupingSetting ColumnKey=\"LineId\" Groupable=\"false\" />" +
                "<ig:ColumnGroupingSetting ColumnKey=\"Product\" DefaultSortDirection=\"Descending\" ShowRemoveButton=\"false\" /></ColumnSettings></GroupingSettings></ig:Band></Bands>"));
            BrowserPage p = _browser.Open("hgrid_b_groupinsert.aspx?expand=1");
            // The page opens with Qty already grouped in the band.
            Assert.Equal("Qty", p.Eval<string>(LabelsJs()));

            // Dropping LineId changes nothing, because its setting makes it not groupable.
            DragBeforeLabel(p, "#H_ctl00_1_0 th", "LineId", "Qty");
            // Product lands before Qty, so the grouping becomes Product first.
            DragBeforeLabel(p, "#H_ctl00_1_0 th", "Product", "Qty");
            p.WaitFor(Json("Product|Qty") + " == " + LabelsJs());
            // The descending default puts Prod 1.3 first, with its Qty group of 3 nested under it.
            Assert.StartsWith("Product: Prod 1.3 (1)|Qty: 3 (1)|Product: Prod 1.2 (1)", GroupRows(p, "#H_ctl00_1_0"));
            p.Hover(Labels, "Product");
            Assert.False(p.Shown("img[data-ig$=':mkr:rmvGrpColBtn']"), "Product's setting shows no remove button");

            // Dragging Qty's label before Product reorders the grouping without adding a column.
            DragBeforeLabel(p, Labels, "Qty", "Product");
            p.WaitFor(Json("Qty|Product") + " == " + LabelsJs());
            // Qty groups ascending, so Qty 1 comes first with Prod 1.1 under it.
            Assert.StartsWith("Qty: 1 (1)|Product: Prod 1.1 (1)", GroupRows(p, "#H_ctl00_1_0"));
            // a press at a label's left end drags it, beside the remove button of the label hovered before
            p.Hover(Labels, "Qty");
            // Qty's setting allows the remove button, so it shows.
            Assert.True(p.Shown("img[data-ig$=':mkr:rmvGrpColBtn']"));
            DragBeforeLabel(p, Labels, "Product", "Qty");
            p.WaitFor(Json("Product|Qty") + " == " + LabelsJs());
            p.AssertNoErrors();
        }

        [Fact]
        public void RowExpanderShowsItsHoverAndPressedImagesAndMarksTheMergedCellsExpanded()
        {
            // Orders are grouped by Customer with cell merging, so Acme's two orders share a
            // merged Customer cell.
            _browser.Write("hgrid_b_buttons.aspx", Page("<GroupingSettings EnableColumnGrouping=\"True\" EnableCellMerging=\"True\"><GroupedColumns><ig:GroupedColumn ColumnKey=\"Customer\" /></GroupedColumns></GroupingSettings>"));
            BrowserPage p = _browser.Open("hgrid_b_buttons.aspx");
            string expander = "#H img[data-ig$=':mkr:expColBtn:un:0']";
            // The expression reads the expander's current image each time it is evaluated.
            string image = p.Find(expander) + ".src";

            p.Hover(expander);
            Assert.EndsWith("/ighg_ExpandHover.gif", p.Eval<string>(image));
            string box = p.Find(expander) + ".getBoundingClientRect()";
            // A raw DevTools press with no release, so the image can be checked while the button
            // is held. The point lies 3 px inside the button's corner.
            p.Send("Input.dispatchMouseEvent", new { type = "mousePressed", x = p.Eval<double>(box + ".left + 3"), y = p.Eval<double>(box + ".top + 3"), button = "left", buttons = 1, clickCount = 1 });
            Assert.EndsWith("/ighg_ExpandPressed.gif", p.Eval<string>(image));
            // The release completes the click, which expands order 1.
            p.Send("Input.dispatchMouseEvent", new { type = "mouseReleased", x = p.Eval<double>(box + ".left + 3"), y = p.Eval<double>(box + ".top + 3"), button = "left", buttons = 0, clickCount = 1 });
            p.WaitFor(p.Find("#H td", "Prod 1.1"));
            // The mouse is still over the button, so it shows the collapse image in its hover
            // form.
            Assert.EndsWith("/ighg_CollapseHover.gif", p.Eval<string>(image));
            // Expanding the row marks two merged cells as expanded.
            Assert.Equal(2, p.Eval<int>("document.querySelectorAll('#H td.ighg_MergedCellExpanded').length"));
            // Moving to (500, 600), away from the button, drops the hover image.
            p.MoveTo(500, 600);
            Assert.EndsWith("/ighg_Collapse.gif", p.Eval<string>(image));
            p.AssertNoErrors();
        }

        [Fact]
        public void ClickedGroupRowIsTheActiveGroupedRowAfterAPostBack()
        {
            // The Activation behavior makes a clicked cell, including a group row's cell, the
            // active one.
            _browser.Write("hgrid_b_activegroup.aspx", Page("<GroupingSettings EnableColumnGrouping=\"True\"><GroupedColumns><ig:GroupedColumn ColumnKey=\"Customer\" /></GroupedColumns></GroupingSettings><Behaviors><ig:Activation /></Behaviors>"));
            BrowserPage p = _browser.Open("hgrid_b_activegroup.aspx");

            p.Click("#H td", "Customer: Bolt (1)");
            Assert.Equal("igg_ActiveCell", p.Eval<string>(p.Find("#H td", "Customer: Bolt (1)") + ".className"));
            p.PostBack();
            // After the postback, the server renders the clicked group row as the active grouped
            // row, keeping its group row class.
            Assert.Equal("ighg_GroupedRow igg_ActiveRow", p.Eval<string>(p.Find("#H td", "Customer: Bolt (1)") + ".parentNode.className"));
            Assert.Equal("igg_ActiveCell", p.Eval<string>(p.Find("#H td", "Customer: Bolt (1)") + ".className"));
            p.AssertNoErrors();
        }

        [Fact]
        public void DeclaredBandColumnMovedAndResizedInOneIslandIsSoInTheIslandsLoadedLater()
        {
            string columns = "";
            // Declaring the band's columns, rather than generating them, is the case under test
            // here.
            foreach (string key in new[] { "LineId", "OrderId", "Product", "Qty" })
                columns += "<ig:BoundDataField DataFieldName=\"" + key + "\" Key=\"" + key + "\"><Header Text=\"" + key + "\" /></ig:BoundDataField>";
            _browser.Write("hgrid_b_bandcolumns.aspx", Page("<Bands><ig:Band Key=\"Lines\" DataMember=\"Lines\" AutoGenerateColumns=\"false\"><Columns>" + columns +
                "</Columns><Behaviors><ig:ColumnMoving /><ig:ColumnResizing /></Behaviors></ig:Band></Bands>"));
            BrowserPage p = _browser.Open("hgrid_b_bandcolumns.aspx?expand=1");
            string product = p.Find("#H_ctl00_1_0 th", "Product") + ".getBoundingClientRect()";
            string lineId = p.Find("#H_ctl00_1_0 th", "LineId") + ".getBoundingClientRect()";
            // The drag offset moves Product's centre to 5 px inside LineId's left edge, which
            // drops Product before it. For example, with LineId at left 0 and Product at left 200,
            // width 100: dx = 0 + 5 - 200 - 50 = -245.
            p.Drag("#H_ctl00_1_0 th", p.Eval<double>(lineId + ".left + 5 - " + product + ".left - " + product + ".width / 2"), 0, "Product");
            p.WaitFor(Json("Product|LineId|OrderId|Qty") + " == " + HeadersJs("#H_ctl00_1_0"));

            string orderId = p.Find("#H_ctl00_1_0 th", "OrderId") + ".getBoundingClientRect()";
            double width = p.Eval<double>(orderId + ".width");
            // Tagging the header element shows when the grid replaces it. The wait below ends once
            // the OrderId header no longer carries the tag.
            p.Eval(p.Find("#H_ctl00_1_0 th", "OrderId") + ".old = true");
            // The press lands 2 px inside the header's right edge, where resizing starts, and
            // drags 40 px to the right.
            p.DragFrom(p.Eval<double>(orderId + ".right - 2"), p.Eval<double>(orderId + ".top + " + orderId + ".height / 2"), 40, 0);
            p.WaitFor("!" + p.Find("#H_ctl00_1_0 th", "OrderId") + ".old", 10);

            // Order 2's island is loaded later, by callback, and must take the moved order and the
            // new width.
            p.Click("#H img[data-ig$=':mkr:expColBtn:un:1']");
            p.WaitFor(p.Find("#H_ctl00_2_0 th", "Qty"));
            Assert.Equal("Product|LineId|OrderId|Qty", p.Eval<string>(HeadersJs("#H_ctl00_2_0")));
            // The width must be 40 px wider than before, give or take 1 px for rounding.
            Assert.InRange(p.Eval<double>(p.Find("#H_ctl00_2_0 th", "OrderId") + ".getBoundingClientRect().width"), width + 39, width + 41);
            p.AssertNoErrors();
        }

        [Fact]
        public void BandColumnsMoveAndResizeByTheirHeaders()
        {
            _browser.Write("hgrid_b_columns.aspx", Page("<Bands><ig:Band Key=\"Lines\" DataMember=\"Lines\"><Behaviors><ig:ColumnMoving /><ig:ColumnResizing /></Behaviors></ig:Band></Bands>"));
            BrowserPage p = _browser.Open("hgrid_b_columns.aspx?expand=1");
            const string island = "#H_ctl00_1_0";
            // Generated columns follow the Lines table's column order.
            Assert.Equal("LineId|OrderId|Product|Qty", p.Eval<string>(HeadersJs(island)));

            string lineId = p.Find(island + " th", "LineId") + ".getBoundingClientRect()";
            string product = p.Find(island + " th", "Product") + ".getBoundingClientRect()";
            p.Drag(island + " th", p.Eval<double>(lineId + ".left + 5 - " + product + ".left - " + product + ".width / 2"), 0, "Product");
            p.WaitFor(Json("Product|LineId|OrderId|Qty") + " == " + HeadersJs(island));
            p.PostBack();
            Assert.Equal("Product|LineId|OrderId|Qty", p.Eval<string>(HeadersJs(island)));
            // The first data row's first cell now holds Product, so the cells moved with their
            // header.
            Assert.Equal("Prod 1.1", p.Eval<string>("document.querySelector('" + island + " tr[data-ig*=\":adr:0:\"]').cells[0].textContent"));

            // the resize starts at the header's right edge
            string orderId = p.Find(island + " th", "OrderId") + ".getBoundingClientRect()";
            // orderId is an expression, so each later Eval measures the header's current width.
            double width = p.Eval<double>(orderId + ".width");
            double x = p.Eval<double>(orderId + ".right - 2"), y = p.Eval<double>(orderId + ".top + " + orderId + ".height / 2");
            p.DragFrom(x, y, 40, 0);
            Assert.InRange(p.Eval<double>(orderId + ".width"), width + 39, width + 41);
            // The third cell of the first row is OrderId after the move, and it widens with its
            // header.
            Assert.InRange(p.Eval<double>("document.querySelector('" + island + " tr[data-ig*=\":adr:0:\"]').cells[2].getBoundingClientRect().width"), width + 39, width + 41);
            p.PostBack();
            // The new width holds after a postback.
            Assert.InRange(p.Eval<double>(orderId + ".width"), width + 39, width + 41);
            p.AssertNoErrors();
        }
    }
}
