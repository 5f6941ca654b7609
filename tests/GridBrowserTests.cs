/*
 * Drives the data grid in a real browser and checks the DOM the grid produces. Each test opens a
 * page and acts through clicks, keys, drags and wheel events. It waits on script conditions,
 * checks the DOM, and mostly ends with AssertNoErrors. Pages come from Grid.aspx itself, from
 * OpenCopy copies that keep their rows under their own session key, or from OpenOwn and
 * OpenBatchAndCallbackGrid pages built on a static DataTable kept across requests. Rows are found
 * by data-ig markers, Cell marks one cell with data-test for later selectors, and tests that
 * change data often reopen the page to see the server kept it.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Fensarix.Web.Tests
{
    /// <summary>
    /// The data grid in the browser: Grid.aspx (sorting, filtering, paging, summaries, selection, editing) and small pages
    /// of the tests' own for the behaviors it doesn't place. Tests that change data use a copy of Grid.aspx with its own
    /// session table, so that Grid.aspx keeps its 30 products.
    /// </summary>
    [Collection("Browser")]
    public class GridBrowserTests
    {
        private readonly Browser _browser;

        /// <summary>
        /// xUnit supplies the Browser from the Browser collection. Tests in one collection run one
        /// at a time, so they can share this single browser.
        /// </summary>
        public GridBrowserTests(Browser browser)
        {
            _browser = browser;
        }

        // The first cells (Ids) of the data rows shown, joined by commas.
        private const string Ids = "Array.prototype.map.call(document.querySelectorAll('#{0} tr[data-ig*=\":adr:\"][data-ig*=\":tag:\"]'), " +
            "function (r) { return r.querySelector('td:not([colspan])').textContent.trim(); }).join()";

        /// <summary>
        /// Puts the grid ID into Ids. The rows matched carry both :adr: and :tag: in data-ig, and
        /// each row's Id is its first td without colspan, so a cell that spans columns is never
        /// read as an Id.
        /// </summary>
        private static string IdsOf(string grid = "Grid")
        {
            return Ids.Replace("{0}", grid);
        }

        // Marks the cell (child number column of the row, 0 the row selector where shown) of the data row whose Id is id; returns a selector for it.
        private static string Cell(BrowserPage p, string id, int column, string grid = "Grid")
        {
            // Clears every earlier data-test mark first, so [data-test] names only the cell marked
            // last; if no row shows the Id, nothing is marked and the selector matches nothing.
            // children counts every child of the row, while the Id is matched on the first td
            // without colspan. A mark is gone once the page is loaded again, which is why tests
            // call Cell anew after reopening. For example, Cell(p, "3", 2) on Grid.aspx marks
            // product 3's Name cell.
            p.Eval("(function () { var rows = document.querySelectorAll('#" + grid + " tr[data-ig*=\":adr:\"][data-ig*=\":tag:\"]'); " +
                "document.querySelectorAll('[data-test]').forEach(function (e) { e.removeAttribute('data-test'); }); " +
                "for (var i = 0; i < rows.length; i++) if (rows[i].querySelector('td:not([colspan])').textContent.trim() == '" + id + "') " +
                "{ rows[i].children[" + column + "].setAttribute('data-test', '1'); return; } })()");
            return "[data-test]";
        }

        /// <summary>A copy of Grid.aspx whose products live in their own session table, with the changes given (text, its replacement, ...).</summary>
        private BrowserPage OpenCopy(string name, params string[] changes)
        {
            // The session key is swapped first, so the copy's rows are separate from Grid.aspx's
            // products. The file is rewritten on each call.
            string page = File.ReadAllText(Path.Combine(_browser.Site, "Grid.aspx")).Replace("Session[\"Products\"]", "Session[\"" + name + "\"]");
            // Replacements apply in order, so a later pair sees the result of earlier ones, and an
            // unpaired last item is ignored. Each is a plain string Replace, so text that isn't in
            // Grid.aspx leaves the page unchanged and raises no error.
            for (int i = 0; i + 1 < changes.Length; i += 2)
                page = page.Replace(changes[i], changes[i + 1]);
            _browser.Write(name + ".aspx", page);
            return _browser.Open(name + ".aspx");
        }

        // The attributes that name a handler on<Name> for each client event, and the script of those handlers: each keeps its
        // event's name in window.raised.
        private static string Handlers(params string[] names)
        {
            // For example, Handlers("Click", "KeyUp") gives Click='onClick' KeyUp='onKeyUp'.
            return string.Join(" ", Array.ConvertAll(names, n => n + "='on" + n + "'"));
        }

        private static string HandlerScript(params string[] names)
        {
            // Meant to replace <body>, so the handlers and window.raised are defined at the start
            // of the body, ahead of the grid's markup. Each handler pushes its event's name once
            // per call.
            return "<body><script>window.raised = []; " + string.Concat(Array.ConvertAll(names, n => "function on" + n + "() { raised.push('" + n + "'); } ")) + "</script>";
        }

        /// <summary>
        /// Drops repeats by keeping only each name's first index, then sorts by JavaScript's
        /// default string order. That order compares UTF-16 code units, which matches the
        /// StringComparer.Ordinal order of the expected lists.
        /// </summary>
        private const string Raised = "raised.filter(function (n, i) { return raised.indexOf(n) == i; }).sort().join()";

        // A page with grid G on a static table of n items (Id, Name, Price), written once.
        private BrowserPage OpenOwn(string name, int n, string grid)
        {
            // The page is written only if its file is missing, so a later call with the same name
            // keeps the first markup and n. T is static and is built on the first request, then
            // kept for later ones, so a change saved through G is still there when the page is
            // reopened. G.DataSource is set on every load, including postbacks. Prices are Id
            // times 10, so item 3 costs 30.
            if (!File.Exists(Path.Combine(_browser.Site, name)))
                _browser.Write(name, PageSite.Page(
                    "static DataTable T;\n" +
                    "void Page_Load(object s, EventArgs e) {\n" +
                    "  if (T == null) { T = new DataTable(); T.Columns.Add(\"Id\", typeof(int)); T.Columns.Add(\"Name\", typeof(string)); T.Columns.Add(\"Price\", typeof(double));\n" +
                    "    T.PrimaryKey = new DataColumn[] { T.Columns[\"Id\"] }; for (int i = 1; i <= " + n + "; i++) T.Rows.Add(i, \"Item \" + i, i * 10); }\n" +
                    "  G.DataSource = T; }",
                    grid, new[] { "System.Data", "Infragistics.Web.UI.GridControls" }));
            return _browser.Open(name);
        }

        [Fact]
        public void HeaderClickSortsByItsColumnAndASecondClickReverses()
        {
            // Name cells read Product and the Id, compared as text. Ascending gives Product 1,
            // then Product 10 to 18 first. Descending gives 9, 8, 7, 6, 5, 4, 30, 3, 29, 28,
            // because Product 4 sorts after Product 30 and Product 3 after Product 29.
            BrowserPage p = _browser.Open("Grid.aspx");
            p.Click("#Grid th", "Name");
            p.WaitFor(IdsOf() + " == '1,10,11,12,13,14,15,16,17,18'");
            p.Click("#Grid th", "Name");
            p.WaitFor(IdsOf() + " == '9,8,7,6,5,4,30,3,29,28'");
            p.AssertNoErrors();
        }

        [Fact]
        public void FilterRuleWithAValueKeepsTheRowsItTakesAndAllClearsIt()
        {
            BrowserPage p = _browser.Open("Grid.aspx");
            // sum is script text that each Eval runs again, so it reads the first summary cell as
            // it stands after each filter change.
            string sum = p.Find("#Grid th.igg_Summary[data-ig$=':mkr:0']") + ".textContent";
            // The third cell of the filter row is Price's, and its button opens the list of
            // numeric rules.
            p.Click("#Grid tr[data-ig$=':mkr:filterRow'] td:nth-of-type(3) button");
            Assert.True(p.Shown("#Grid_NumericRuleDropDown li", "Greater than"), "the button lists the numeric rules");
            p.Click("#Grid_NumericRuleDropDown li", "Greater than");
            Assert.True(p.Eval<bool>("document.activeElement.getAttribute('data-column') == 'Price'"), "the rule without a value focuses the value input");
            p.Type("50");
            p.Press("Enter");
            p.WaitFor(IdsOf() + " == '19,20,21,22,23,24,25,26,27,28'");
            Assert.Equal("Sum = 795", p.Eval<string>(sum));
            Assert.Equal("19,20,21,22,23,24,25,26,27,28", p.Eval<string>(IdsOf()));

            p.Click("#Grid tr[data-ig$=':mkr:filterRow'] td:nth-of-type(3) button");
            p.Click("#Grid_NumericRuleDropDown li", "All");
            p.WaitFor(IdsOf() + " == '1,2,3,4,5,6,7,8,9,10'");
            // With the rule gone, Sum covers all 30 products again: 1312.5, which is 30 times the
            // Average of 43.75 seen in the summary test.
            Assert.Equal("Sum = 1312.5", p.Eval<string>(sum));
            p.AssertNoErrors();
        }

        [Fact]
        public void PageLinkClickShowsItsPage()
        {
            BrowserPage p = _browser.Open("Grid.aspx");
            // Pages hold ten rows, so page 3 of the 30 products runs from 21 to 30.
            p.Click("#Grid .igg_PageLink", "3");
            p.WaitFor(IdsOf() + " == '21,22,23,24,25,26,27,28,29,30'");
            Assert.Equal("3", p.Eval<string>(p.Find("#Grid .igg_PageCurrent") + ".textContent"));
            p.AssertNoErrors();
        }

        [Fact]
        public void PagerFirstPreviousNextAndLastLinksChangeThePage()
        {
            // 30 items with PageSize 10: Next from page 1 shows 11, Last shows 21, Prev shows 11
            // and First shows 1. Each link is found by its text among elements whose data-ig
            // contains :idx:, and each step waits only on the first Id shown.
            BrowserPage p = OpenOwn("grid_pager.aspx", 30,
                "<ig:WebDataGrid ID='G' runat='server' Height='400px' DataKeyFields='Id'><Behaviors>" +
                "<ig:Paging PageSize='10' PagerMode='NextPreviousFirstLast' FirstPageText='First' PreviousPageText='Prev' NextPageText='Next' LastPageText='Last' />" +
                "</Behaviors></ig:WebDataGrid>");
            foreach (string[] step in new[] { new[] { "Next", "11" }, new[] { "Last", "21" }, new[] { "Prev", "11" }, new[] { "First", "1" } })
            {
                p.Click("#G [data-ig*=':idx:']", step[0]);
                p.WaitFor(IdsOf("G") + ".split(',')[0] == '" + step[1] + "'");
            }
            p.AssertNoErrors();
        }

        [Fact]
        public void SummaryButtonListsTheColumnsSummariesAndAClickRemovesOrAddsOne()
        {
            BrowserPage p = _browser.Open("Grid.aspx");
            // Joins the text of every summary cell with |, so one check on it covers all columns
            // at once.
            string footer = "Array.prototype.map.call(document.querySelectorAll('#Grid th.igg_Summary'), function (c) { return c.textContent; }).join('|')";
            string button = "#Grid th[data-ig*=':key:Price:'] [data-ig$=':mkr:sumBtn']";
            // A list item counts as checked when the src of its first image contains _on.
            string check = ".getElementsByTagName('IMG')[0].src.indexOf('_on') > 0";
            // Name holds text, so its list offers Count but neither Sum nor Minimum.
            p.Click("#Grid th[data-ig*=':key:Name:'] [data-ig$=':mkr:sumBtn']");
            Assert.True(p.Shown("#Grid_SummaryDropDown li", "Count"), "a text column takes a count");
            Assert.False(p.Shown("#Grid_SummaryDropDown li", "Sum"), "nor a sum nor a minimum");
            Assert.False(p.Shown("#Grid_SummaryDropDown li", "Minimum"), "nor a sum nor a minimum");
            p.Click(button);
            Assert.True(p.Shown("#Grid_SummaryDropDown li", "Sum"), "the button lists the summaries");
            Assert.True(p.Eval<bool>(p.Find("#Grid_SummaryDropDown li", "Sum") + check), "Sum is checked: Price has it");
            Assert.False(p.Eval<bool>(p.Find("#Grid_SummaryDropDown li", "Maximum") + check), "Maximum is not checked");
            // Clicking a checked summary removes it. Average stays, and 43.75 over 30 rows agrees
            // with the full Sum of 1312.5.
            p.Click("#Grid_SummaryDropDown li", "Sum");
            p.WaitFor(footer + ".indexOf('Sum =') < 0");
            Assert.Contains("Average = 43.75", p.Eval<string>(footer));

            p.Click(button);
            // Choosing an unchecked summary adds it, so the footer gains a value of 80, and the
            // choice also closes the list.
            p.Click("#Grid_SummaryDropDown li", "Maximum");
            p.WaitFor(footer + ".indexOf('= 80') >= 0");
            Assert.False(p.Shown("#Grid_SummaryDropDown"), "the list closes");
            p.AssertNoErrors();
        }

        [Fact]
        public void CellClickSelectsTheCellAndRowSelectorsWithCtrlSelectSeveralRows()
        {
            BrowserPage p = _browser.Open("Grid.aspx");
            // Column 2 of Grid.aspx is Name. The selection is checked on the client, then the page
            // makes a round trip before the row selectors are used.
            p.Click(Cell(p, "3", 2));
            Assert.True(p.Eval<bool>(p.Find("[data-test]") + ".className.indexOf('igg_SelectedCell') >= 0"), "the cell clicked is selected");
            p.PostBack();
            // For each data row, adds the first cell's text when the second cell is selected, with
            // no separator, so rows 1 and 2 read as 12.
            string selectedRows = "Array.prototype.map.call(document.querySelectorAll('#Grid tr[data-ig*=\":tag:\"]'), function (r) { " +
                "return r.getElementsByTagName('TD')[1].className.indexOf('igg_SelectedCell') >= 0 ? r.getElementsByTagName('TD')[0].textContent : ''; }).join('')";
            p.Click(Cell(p, "1", 0));
            Assert.Equal("1", p.Eval<string>(selectedRows));
            // Ctrl adds row 2 to the selection instead of replacing row 1.
            p.Click(Cell(p, "2", 0), null, Modifiers.Ctrl);
            Assert.Equal("12", p.Eval<string>(selectedRows));
            p.PostBack();
            Assert.Equal("12", p.Eval<string>(selectedRows));
            p.AssertNoErrors();
        }

        [Fact]
        public void CellClickActivatesItAndHeaderClickSelectsTheColumn()
        {
            // Three items, with Activation, single cell selection and multiple column selection. A
            // cell click both activates and selects the cell. A header click selects the whole
            // column in place of the cell, and Ctrl with a second header adds that column.
            // Selected cells are listed in document order, row by row, hence Item 1,10,Item
            // 2,20,Item 3,30.
            BrowserPage p = OpenOwn("grid_columns.aspx", 3,
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Id'><Behaviors>" +
                "<ig:Activation /><ig:Selection CellSelectType='Single' ColumnSelectType='Multiple' /></Behaviors></ig:WebDataGrid>");
            p.Click(Cell(p, "2", 1, "G"));
            Assert.True(p.Eval<bool>(p.Find("[data-test]") + ".className.indexOf('igg_ActiveCell') >= 0"), "the cell clicked is active");
            string selected = "Array.prototype.map.call(document.querySelectorAll('#G td.igg_SelectedCell'), function (c) { return c.textContent; }).join()";
            Assert.Equal("Item 2", p.Eval<string>(selected));
            p.Click("#G th", "Name");
            Assert.Equal("Item 1,Item 2,Item 3", p.Eval<string>(selected));
            p.Click("#G th", "Price", Modifiers.Ctrl);
            Assert.Equal("Item 1,10,Item 2,20,Item 3,30", p.Eval<string>(selected));
            p.PostBack();
            Assert.Equal("Item 1,10,Item 2,20,Item 3,30", p.Eval<string>(selected));
            Assert.True(p.Eval<bool>(p.Find("#G td", "Item 2") + ".className.indexOf('igg_ActiveCell') >= 0"), "the active cell stays");
            p.AssertNoErrors();
        }

        [Fact]
        public void CellDoubleClickedTakesTheTextTypedOnEnterOrLeavingItAndEscapeCancels()
        {
            // A copy, so saved edits don't change Grid.aspx's products. It covers three ways out
            // of the cell editor: Escape drops One, Enter keeps Two, and clicking another cell
            // keeps Three.
            BrowserPage p = OpenCopy("grid_edit");
            p.DoubleClick(Cell(p, "1", 2));
            p.WaitFor("document.activeElement.tagName == 'INPUT' && " + p.Find("[data-test]") + ".contains(document.activeElement)");
            p.Type("One");
            p.Press("Escape");
            // [data-test] still marks product 1's Name cell, since Cell was last called for it.
            Assert.Equal("Product 1", p.Eval<string>(p.Find("[data-test]") + ".textContent"));

            p.DoubleClick(Cell(p, "2", 2));
            p.WaitFor("document.activeElement.tagName == 'INPUT'");
            p.Type("Two");
            p.Press("Enter");
            Assert.Equal("Two", p.Eval<string>(p.Find("[data-test]") + ".textContent"));

            p.DoubleClick(Cell(p, "3", 2));
            p.WaitFor("document.activeElement.tagName == 'INPUT'");
            p.Type("Three");
            p.Click(Cell(p, "4", 2));
            Assert.False(p.Eval<bool>("document.activeElement.tagName == 'INPUT'"), "leaving the cell closes its editor");
            p.AssertNoErrors();

            // A fresh GET of the copy shows what the server saved: Two and Three are there, and
            // the Escape edit is not.
            p = _browser.Open("grid_edit.aspx");
            Assert.Equal("Two", p.Eval<string>(p.Find(Cell(p, "2", 2)) + ".textContent"));
            Assert.Equal("Three", p.Eval<string>(p.Find(Cell(p, "3", 2)) + ".textContent"));
            Assert.Equal("Product 1", p.Eval<string>(p.Find(Cell(p, "1", 2)) + ".textContent"));
        }

        [Fact]
        public void AddRowTypedAndEnterAddsTheRow()
        {
            BrowserPage p = OpenCopy("grid_add");
            // The add row's first cell takes the Id and the second the Name.
            string addRow = "#Grid tr[data-ig$=':mkr:addNewRow'] td";
            p.Click(addRow + ":nth-of-type(1)");
            p.Type("31");
            p.Click(addRow + ":nth-of-type(2)");
            p.Type("Product 31");
            p.Press("Enter");
            // A 31st row needs a fourth page, so the appearance of page link 4 shows the row was
            // added.
            p.WaitFor(p.Find("#Grid .igg_PageLink", "4") + " != null");
            p.Click("#Grid .igg_PageLink", "4");
            p.WaitFor(IdsOf() + " == '31'");
            Assert.Equal("Product 31", p.Eval<string>(p.Find(Cell(p, "31", 2)) + ".textContent"));
            p.AssertNoErrors();
        }

        [Fact]
        public void DeleteWithRowsSelectedDeletesThem()
        {
            // Column 0 is the row selector, and Ctrl adds 30 to the selection of 29. Reopening the
            // copy shows page 3 still ending at 28, so the delete was saved in the copy's session.
            BrowserPage p = OpenCopy("grid_delete");
            p.Click("#Grid .igg_PageLink", "3");
            p.WaitFor(IdsOf() + " == '21,22,23,24,25,26,27,28,29,30'");
            p.Click(Cell(p, "29", 0));
            p.Click(Cell(p, "30", 0), null, Modifiers.Ctrl);
            p.Press("Delete");
            p.WaitFor(IdsOf() + " == '21,22,23,24,25,26,27,28'");
            p.AssertNoErrors();

            p = _browser.Open("grid_delete.aspx");
            p.Click("#Grid .igg_PageLink", "3");
            p.WaitFor(IdsOf() + " == '21,22,23,24,25,26,27,28'");
        }

        private BrowserPage OpenColumnsPage()
        {
            // Shared by the moving, resizing and fixing tests. OpenOwn writes it only once, so all
            // three get the markup the first of them passed, which here is always the same.
            return OpenOwn("grid_layout.aspx", 3,
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' Width='600px' DataKeyFields='Id'><Behaviors>" +
                "<ig:ColumnMoving /><ig:ColumnResizing /><ig:ColumnFixing ShowFixButtons='true' /></Behaviors></ig:WebDataGrid>");
        }

        /// <summary>
        /// Header texts of the cells whose data-ig contains :hdr:1, in document order.
        /// </summary>
        private const string Captions = "Array.prototype.map.call(document.querySelectorAll('#G th[data-ig*=\":hdr:1\"]'), function (h) { return h.textContent.trim(); }).join()";

        [Fact]
        public void HeaderDraggedOntoAnotherMovesItsColumn()
        {
            BrowserPage p = OpenColumnsPage();
            // Returns the centre of the Price header and a point a quarter into the Id header. The
            // drag starts at Price's centre and moves by the horizontal gap to that point with no
            // vertical move, which drops Price in front of Id.
            object[] at = p.Eval<object[]>("(function (f, t) { var a = f.getBoundingClientRect(), b = t.getBoundingClientRect(); " +
                "return [a.left + a.width / 2, a.top + a.height / 2, b.left + b.width / 4]; })(" + p.Find("#G th", "Price") + ", " + p.Find("#G th", "Id") + ")");
            p.DragFrom(Convert.ToDouble(at[0]), Convert.ToDouble(at[1]), Convert.ToDouble(at[2]) - Convert.ToDouble(at[0]), 0);
            p.WaitFor(Captions + " == 'Price,Id,Name'");
            // Ids reads each row's first cell, which is now Price, so it gives the prices 10, 20
            // and 30, each Id times 10.
            Assert.Equal("10,20,30", p.Eval<string>(IdsOf("G")));
            p.PostBack();
            Assert.Equal("Price,Id,Name", p.Eval<string>(Captions));
            p.AssertNoErrors();
        }

        [Fact]
        public void HeaderRightEdgeDraggedResizesTheColumn()
        {
            BrowserPage p = OpenColumnsPage();
            string width = "Math.round(" + p.Find("#G th", "Name") + ".getBoundingClientRect().width)";
            int before = p.Eval<int>(width);
            // Grabs 2 pixels inside the Name header's right edge and drags 60 pixels right. The
            // rounded width must grow by exactly 60 and keep that width after a postback, with the
            // column order untouched.
            object[] at = p.Eval<object[]>("(function (h) { var r = h.getBoundingClientRect(); return [r.right - 2, r.top + r.height / 2]; })(" + p.Find("#G th", "Name") + ")");
            p.DragFrom(Convert.ToDouble(at[0]), Convert.ToDouble(at[1]), 60, 0);
            int after = p.Eval<int>(width);
            Assert.Equal(before + 60, after);
            p.PostBack();
            Assert.Equal(before + 60, p.Eval<int>(width));
            Assert.Equal("Id,Name,Price", p.Eval<string>(Captions));
            p.AssertNoErrors();
        }

        [Fact]
        public void PinButtonFixesTheColumnAndAgainUnfixesIt()
        {
            BrowserPage p = OpenColumnsPage();
            // isFixed is script text that each Eval or WaitFor runs again, so it reads the
            // header's class after each click on the pin.
            string isFixed = p.Find("#G th", "Name") + ".className.indexOf('igg_FixedColumnHeaderCssClass') >= 0";
            p.Click("#G th[data-ig*=':key:Name:'] img[mkr=fixBtn]");
            p.WaitFor(isFixed);
            p.PostBack();
            Assert.True(p.Eval<bool>(isFixed), "the column stays fixed after a postback");
            p.Click("#G th[data-ig*=':key:Name:'] img[mkr=fixBtn]");
            p.WaitFor("!(" + isFixed + ")");
            p.AssertNoErrors();
        }

        [Fact]
        public void VirtualScrollingToTheEndFetchesAndShowsTheLastRows()
        {
            // 50 rows with RowCacheSize 10, so at first the last Id shown is something other than
            // 50.
            BrowserPage p = OpenOwn("grid_virtual.aspx", 50,
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' Width='500px' DataKeyFields='Id'><Behaviors><ig:VirtualScrolling RowCacheSize='10' /></Behaviors></ig:WebDataGrid>");
            string last = "(function () { var ids = " + IdsOf("G") + ".split(','); return ids[ids.length - 1]; })()";
            Assert.NotEqual("50", p.Eval<string>(last));
            object[] at = p.Eval<object[]>("(function (c) { var r = c.getBoundingClientRect(); return [r.left + r.width / 2, r.top + r.height / 2]; })(" +
                p.Find("#G [data-ig$=':mkr:container']") + ")");
            // True when some first cell reads 50 and lies inside the container's box, with one
            // pixel of leeway at the bottom.
            string row50Shown = "(function (c) { var cells = c.querySelectorAll('tr[data-ig*=\":tag:\"] > td:first-child'); for (var i = 0; i < cells.length; i++) if (cells[i].textContent == '50') { " +
                "var a = cells[i].getBoundingClientRect(), b = c.getBoundingClientRect(); return a.top >= b.top && a.bottom <= b.bottom + 1; } return false; })(" +
                p.Find("#G [data-ig$=':mkr:container']") + ")";
            // Each try wheels 2000 pixels at the container's centre and then checks. Until stops
            // at the first true result and fails with the message once its limit of 10 is used up.
            Browser.Until(10, "row 50 shown once scrolled to the end", () =>
            {
                p.WheelAt(Convert.ToDouble(at[0]), Convert.ToDouble(at[1]), 2000);
                return p.Eval<bool>(row50Shown);
            });
            // After the scroll the DOM holds all 50 rows in order, so the rows fetched while
            // scrolling sit alongside those shown at first.
            Assert.Equal(string.Join(",", Enumerable.Range(1, 50)), p.Eval<string>(IdsOf("G")));
            p.AssertNoErrors();
        }

        [Fact]
        public void RowEditingTemplateOpensOnDoubleClickItsOkSendsTheValuesAndCancelCloses()
        {
            // The RowEditingTemplate takes the place of the cell editor on double-click. Its
            // client binding fills NameBox from Name and writes it back on OK, and the template's
            // controls have ClientIDs under G_ret.
            BrowserPage p = OpenOwn("grid_template.aspx", 3,
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Id'><Behaviors><ig:EditingCore><Behaviors>" +
                "<ig:RowEditingTemplate OKButton='OkBtn' CancelButton='CancelBtn'><ClientBindings><ig:RowEditingClientBinding ColumnKey='Name' ControlID='NameBox' /></ClientBindings>" +
                "<Template><asp:TextBox ID='NameBox' runat='server' /><asp:Button ID='OkBtn' runat='server' Text='OK' /><asp:Button ID='CancelBtn' runat='server' Text='Cancel' /></Template>" +
                "</ig:RowEditingTemplate></Behaviors></ig:EditingCore></Behaviors></ig:WebDataGrid>");
            p.DoubleClick(Cell(p, "2", 1, "G"));
            Assert.True(p.Shown("#G_ret"), "the template opens");
            Assert.False(p.Eval<bool>(p.Find("[data-test] input") + " != null"), "no cell editor opens");
            Assert.Equal("Item 2", p.Eval<string>("$get('G_ret_NameBox').value"));
            p.Click("#G_ret_CancelBtn");
            Assert.False(p.Shown("#G_ret"), "Cancel closes the template");

            p.DoubleClick(Cell(p, "2", 1, "G"));
            p.Click("#G_ret_NameBox");
            // select() marks the old text, so typing replaces Item 2 rather than adding to it.
            p.Eval("$get('G_ret_NameBox').select()");
            p.Type("Second");
            p.Click("#G_ret_OkBtn");
            Assert.False(p.Shown("#G_ret"), "OK closes the template");
            Assert.Equal("Second", p.Eval<string>(p.Find("[data-test]") + ".textContent"));
            p.AssertNoErrors();

            // Reopening shows the static table kept Second.
            p = _browser.Open("grid_template.aspx");
            Assert.Equal("Second", p.Eval<string>(p.Find(Cell(p, "2", 1, "G")) + ".textContent"));
        }

        [Fact]
        public void CellClickedWhereEditModeActionsSaySingleOpensTheColumnsEditorProvider()
        {
            // Only Price uses the NumericEditorProvider, and MouseClick Single opens it on one
            // click. Its editor has the ClientID G_NumProv and is laid over the cell.
            BrowserPage p = OpenOwn("grid_provider.aspx", 3,
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Id'><EditorProviders><ig:NumericEditorProvider ID='NumProv' /></EditorProviders>" +
                "<Behaviors><ig:EditingCore><Behaviors><ig:CellEditing><EditModeActions MouseClick='Single' /><ColumnSettings><ig:EditingColumnSetting ColumnKey='Price' EditorID='NumProv' /></ColumnSettings>" +
                "</ig:CellEditing></Behaviors></ig:EditingCore></Behaviors></ig:WebDataGrid>");
            p.Click(Cell(p, "3", 2, "G"));
            p.WaitFor("$get('G_NumProv').contains(document.activeElement)");
            Assert.True(p.Shown("#G_NumProv"), "the provider's editor is laid over the cell");
            Assert.Equal("30", p.Eval<string>("document.activeElement.value"));
            // The result 45 rather than 3045 shows that the typed digits replaced the 30 already
            // shown.
            p.Type("45");
            p.Press("Enter");
            Assert.False(p.Shown("#G_NumProv"), "Enter closes the editor");
            Assert.Equal("45", p.Eval<string>(p.Find("[data-test]") + ".textContent"));
            p.AssertNoErrors();

            p = _browser.Open("grid_provider.aspx");
            Assert.Equal("45", p.Eval<string>(p.Find(Cell(p, "3", 2, "G")) + ".textContent"));
        }

        // Ctrl and a letter, with the editing command that the browser runs for it (copy, paste).
        private static void CtrlKey(BrowserPage p, string letter, string command)
        {
            // In the DevTools protocol, modifiers 2 is Ctrl. The code value and the Windows key
            // code use the upper-case letter, 67 for c and 86 for v. commands asks the browser to
            // run copy or paste along with the key press.
            p.Send("Input.dispatchKeyEvent", new { type = "rawKeyDown", key = letter, code = "Key" + letter.ToUpper(), windowsVirtualKeyCode = (int)letter.ToUpper()[0], modifiers = 2, commands = new[] { command } });
            // The key-up carries no command, so each command runs once per call.
            p.Send("Input.dispatchKeyEvent", new { type = "keyUp", key = letter, code = "Key" + letter.ToUpper(), windowsVirtualKeyCode = (int)letter.ToUpper()[0], modifiers = 2 });
        }

        [Fact]
        public void CtrlCCopiesTheSelectedCellsAndCtrlVPastesThem()
        {
            BrowserPage p = OpenOwn("grid_clipboard.aspx", 3,
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Id'><Behaviors><ig:Selection CellSelectType='Multiple' /><ig:Clipboard />" +
                "<ig:EditingCore><Behaviors><ig:CellEditing /></Behaviors></ig:EditingCore></Behaviors></ig:WebDataGrid>");
            // The listener reads, as plain text, what the grid put on the clipboard during the
            // copy event; copied stays null until a copy happens.
            p.Eval("window.copied = null; document.addEventListener('copy', function (e) { window.copied = e.clipboardData.getData('text/plain'); })");
            p.Click(Cell(p, "1", 1, "G"));
            p.Click(Cell(p, "1", 2, "G"), null, Modifiers.Ctrl);
            CtrlKey(p, "c", "copy");
            p.WaitFor("window.copied != null");
            // Copied cells are tab-separated: row 1's Name, then its Price.
            Assert.Equal("Item 1\t10", p.Eval<string>("window.copied"));

            // Pasting at row 3's Name fills that cell and the next column, Price, from the two
            // copied cells.
            p.Click(Cell(p, "3", 1, "G"));
            CtrlKey(p, "v", "paste");
            p.WaitFor(p.Find(Cell(p, "3", 2, "G")) + ".textContent == '10'");
            Assert.Equal("Item 1", p.Eval<string>(p.Find(Cell(p, "3", 1, "G")) + ".textContent"));
            p.AssertNoErrors();

            // A fresh GET shows the pasted values were saved in the static table.
            p = _browser.Open("grid_clipboard.aspx");
            Assert.Equal("Item 1", p.Eval<string>(p.Find(Cell(p, "3", 1, "G")) + ".textContent"));
            Assert.Equal("10", p.Eval<string>(p.Find(Cell(p, "3", 2, "G")) + ".textContent"));
        }

        [Fact]
        public void TheClipboardCopiesValuesWithoutHiddenColumnsAndSummaryOptionsOffListOnlyTheColumnsSummaries()
        {
            // Name is hidden and Price is formatted as currency, yet with CopyFormatted false the
            // copy of row 1 is 1, a tab, then 10. Hidden columns are left out and values are
            // copied unformatted.
            BrowserPage p = OpenOwn("grid_clipboard_values.aspx", 3,
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Id' AutoGenerateColumns='false'><Columns><ig:BoundDataField DataFieldName='Id' Key='Id' />" +
                "<ig:BoundDataField DataFieldName='Name' Key='Name' Hidden='true' /><ig:BoundDataField DataFieldName='Price' Key='Price' DataFormatString='{0:C}' /></Columns>" +
                "<Behaviors><ig:RowSelectors /><ig:Selection RowSelectType='Multiple' /><ig:Clipboard CopyFormatted='false' /></Behaviors></ig:WebDataGrid>");
            p.Eval("window.copied = null; document.addEventListener('copy', function (e) { window.copied = e.clipboardData.getData('text/plain'); })");
            p.Click(Cell(p, "1", 0, "G"));
            CtrlKey(p, "c", "copy");
            p.WaitFor("window.copied != null");
            Assert.Equal("1\t10", p.Eval<string>("window.copied"));

            // A copy of Grid.aspx whose SummaryRow turns off summary options for Price. Price's
            // list then shows only its own summaries, Sum and Average, and not Maximum.
            p = OpenCopy("grid_summary_options", "<ig:SummaryRow />",
                "<ig:SummaryRow><ColumnSettings><ig:SummaryRowSetting ColumnKey='Price' EnableColumnSummaryOptions='false' /></ColumnSettings></ig:SummaryRow>");
            p.Click("#Grid th[data-ig*=':key:Price:'] [data-ig$=':mkr:sumBtn']");
            Assert.True(p.Shown("#Grid_SummaryDropDown li", "Sum") && p.Shown("#Grid_SummaryDropDown li", "Average"), "Price's summaries are listed");
            Assert.False(p.Shown("#Grid_SummaryDropDown li", "Maximum"), "no other");
            p.AssertNoErrors();
        }

        [Fact]
        public void TextThatIsNoNumberInAPriceCellOrTheFilterIsNotSent()
        {
            // Column 3 of Grid.aspx is Price. On Enter, text that is no number leaves the cell at
            // its earlier text, 10. In the filter, the same text keeps the input open with no rule
            // applied, so page 2 still shows the unfiltered 11 to 20.
            BrowserPage p = OpenCopy("grid_numbers");
            p.DoubleClick(Cell(p, "2", 3));
            p.WaitFor("document.activeElement.tagName == 'INPUT'");
            p.Type("abc");
            p.Press("Enter");
            Assert.Equal("10", p.Eval<string>(p.Find("[data-test]") + ".textContent"));

            p.Click("#Grid tr[data-ig$=':mkr:filterRow'] td:nth-of-type(3) button");
            p.Click("#Grid_NumericRuleDropDown li", "Greater than");
            p.Type("abc");
            p.Press("Enter");
            Assert.True(p.Eval<bool>("document.activeElement.getAttribute('data-column') == 'Price'"), "the filter's input stays open");
            p.Click("#Grid .igg_PageLink", "2");
            p.WaitFor(IdsOf() + " == '11,12,13,14,15,16,17,18,19,20'");
            p.AssertNoErrors();
        }

        [Fact]
        public void HeaderCheckBoxChecksEveryRowAndTheServerSeesItWhileABoundCheckBoxColumnsPinFixesIt()
        {
            // Rewritten on every run, unlike the OpenOwn pages. Only item 2 is InStock. The
            // Checked handler writes the clicked header's column key and HeaderChecked into Log,
            // and the Go button makes a postback.
            _browser.Write("grid_check.aspx", PageSite.Page(
                "static DataTable T;\n" +
                "void Page_Load(object s, EventArgs e) {\n" +
                "  if (T == null) { T = new DataTable(); T.Columns.Add(\"Id\", typeof(int)); T.Columns.Add(\"InStock\", typeof(bool)); T.PrimaryKey = new DataColumn[] { T.Columns[\"Id\"] }; for (int i = 1; i <= 3; i++) T.Rows.Add(i, i == 2); }\n" +
                "  G.DataSource = T; }\n" +
                "void Checked(object s, HeaderCheckBoxEventArgs e) { Log.Text = e.Field.Key + \" \" + e.Field.HeaderChecked; }",
                PageSite.WithLogLabelAndGoButton("<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Id' AutoGenerateColumns='false' OnHeaderCheckBoxClicked='Checked'><Columns>" +
                "<ig:BoundDataField DataFieldName='Id' Key='Id' /><ig:BoundCheckBoxField DataFieldName='InStock' Key='InStock' /><ig:UnboundCheckBoxField Key='Check' HeaderCheckBoxMode='BiState' /></Columns>" +
                "<Behaviors><ig:ColumnFixing ShowFixButtons='true' /></Behaviors></ig:WebDataGrid>"),
                new[] { "System.Data", "Infragistics.Web.UI.GridControls" }));
            BrowserPage p = _browser.Open("grid_check.aspx");
            // Lists the alt text of every image in the data rows, two per row: InStock's, then
            // Check's. At first only row 2's InStock reads Checked. After Check's header box is
            // clicked, all three Check cells read Checked and InStock is unchanged.
            string states = "Array.prototype.map.call(document.querySelectorAll('#G tr[data-ig*=\":tag:\"] img'), function (i) { return i.alt; }).join()";
            string isFixed = p.Find("#G th[data-ig*=':key:InStock:']") + ".className.indexOf('igg_FixedColumnHeaderCssClass') >= 0";
            // InStock is fixed before the header box is clicked, and both the fix and the checks
            // must survive the Go postback.
            p.Click("#G th[data-ig*=':key:InStock:'] img[mkr=fixBtn]");
            p.WaitFor(isFixed);
            Assert.Equal("Unchecked,Unchecked,Checked,Unchecked,Unchecked,Unchecked", p.Eval<string>(states));
            p.Click("#G th[data-ig*=':key:Check:'] img[data-ig*=':chkState:']");
            Assert.Equal("Unchecked,Checked,Checked,Checked,Unchecked,Checked", p.Eval<string>(states));
            p.Click("#Go");
            p.WaitForNavigation();
            // The server saw the click: Log reads the column key Check and HeaderChecked True.
            Assert.Equal("Check True", p.Eval<string>("$get('Log').textContent"));
            Assert.Equal("Unchecked,Checked,Checked,Checked,Unchecked,Checked", p.Eval<string>(states));
            Assert.True(p.Eval<bool>(isFixed), "InStock stays fixed");
            p.AssertNoErrors();
        }

        [Fact]
        public void ACheckBoxColumnsSortArrowSortsItAndTheNextPageAnswers()
        {
            // Clicking InStock's header sorts by it, and the image in that header then reverses
            // the order. Within each value, rows keep Id order, so one order opens with 3, 6, 9,
            // the other with 1, 2, 4, and page 2 continues the reversed order from 16.
            BrowserPage p = _browser.Open("Grid.aspx");
            p.Click("#Grid th", "InStock");
            p.WaitFor(IdsOf() + " == '3,6,9,12,15,18,21,24,27,30'");
            p.Click("#Grid th[data-ig*=':key:InStock:'] > img");
            p.WaitFor(IdsOf() + " == '1,2,4,5,7,8,10,11,13,14'");
            p.Click("#Grid .igg_PageLink", "2");
            p.WaitFor(IdsOf() + " == '16,17,19,20,22,23,25,26,28,29'");
            p.AssertNoErrors();
        }

        [Fact]
        public void BatchEditsAddsAndDeletesStayMarkedUntilAPostbackSavesThemAndUndoTakesOneBack()
        {
            // BatchUpdating is turned on by a replacement in the copy. The edits to 1 and 2, the
            // added 31 and the deleted 3 stay on the client, marked by row classes, until the
            // postback.
            BrowserPage p = OpenCopy("grid_batch", "<ig:EditingCore>", "<ig:EditingCore BatchUpdating='true'>");
            foreach (string[] edit in new[] { new[] { "1", "One" }, new[] { "2", "Two" } })
            {
                p.DoubleClick(Cell(p, edit[0], 2));
                p.WaitFor("document.activeElement.tagName == 'INPUT'");
                p.Type(edit[1]);
                p.Press("Enter");
            }
            string addRow = "#Grid tr[data-ig$=':mkr:addNewRow'] td";
            p.Click(addRow + ":nth-of-type(1)");
            p.Type("31");
            p.Click(addRow + ":nth-of-type(2)");
            p.Type("Product 31");
            p.Press("Enter");
            p.Click(Cell(p, "3", 0));
            p.Press("Delete");
            // Lists row classes with igg_Alt removed. The eleventh entry is the added row, after
            // the ten rows of page 1.
            string marks = "Array.prototype.map.call(document.querySelectorAll('#Grid tr[data-ig*=\":tag:\"]'), function (r) { return r.className.replace('igg_Alt', '').trim(); }).join()";
            Assert.Equal("igg_UpdatedRow,igg_UpdatedRow,igg_DeletedRow,,,,,,,,igg_AddedRow", p.Eval<string>(marks));

            // Hovering row 2 shows its undo button, and the undo takes back only that row's edit.
            p.Hover(Cell(p, "2", 2));
            p.Click("#Grid_undoBtnDiv input");
            Assert.Equal("Product 2", p.Eval<string>(p.Find(Cell(p, "2", 2)) + ".textContent"));
            Assert.Equal("igg_UpdatedRow,,igg_DeletedRow,,,,,,,,igg_AddedRow", p.Eval<string>(marks));
            p.PostBack();
            // After saving, 3 is gone, so page 1 runs 1, 2, then 4 to 11. Adding 31 and deleting 3
            // leaves 30 rows, so page 3 holds 22 to 31.
            Assert.Equal("1,2,4,5,6,7,8,9,10,11", p.Eval<string>(IdsOf()));
            Assert.Equal("One", p.Eval<string>(p.Find(Cell(p, "1", 2)) + ".textContent"));
            Assert.Equal("Product 2", p.Eval<string>(p.Find(Cell(p, "2", 2)) + ".textContent"));
            p.Click("#Grid .igg_PageLink", "3");
            p.WaitFor(IdsOf() + " == '22,23,24,25,26,27,28,29,30,31'");
            p.AssertNoErrors();
        }

        // A page of a batch-editing grid G (items 1-6, made once, so the saves stay; paged where given) and a second grid G2
        // (9 rows, paged by 3) whose page links call back; the Log span shows G's row events of every request so far and G's table.
        private BrowserPage OpenBatchAndCallbackGrid(string name, string paging = "")
        {
            // T and events are static, so the table and the event log carry over across requests.
            // Log's literal has EnableViewState false and is rebuilt in OnPreRender each request
            // from events and from T's rows as Id:Name. G2 gets a fresh 9-row table on each load.
            // CellClickAction Row selects a whole row on a click, which the Delete key then
            // deletes.
            _browser.Write(name, PageSite.Page(
                "static DataTable T; static string events = \"\";\n" +
                "void Page_Load(object s, EventArgs e) {\n" +
                "  if (T == null) { T = new DataTable(); T.Columns.Add(\"Id\", typeof(int)); T.Columns.Add(\"Name\", typeof(string));\n" +
                "    T.PrimaryKey = new DataColumn[] { T.Columns[\"Id\"] }; for (int i = 1; i <= 6; i++) T.Rows.Add(i, \"Item \" + i); }\n" +
                "  G.DataSource = T; DataTable t2 = new DataTable(); t2.Columns.Add(\"Id\", typeof(int)); for (int i = 1; i <= 9; i++) t2.Rows.Add(i); G2.DataSource = t2; }\n" +
                "void Updated(object s, EventArgs e) { events += \"[RowUpdated]\"; } void Added(object s, EventArgs e) { events += \"[RowAdded]\"; }\n" +
                "void Deleted(object s, EventArgs e) { events += \"[RowDeleted]\"; }\n" +
                "protected override void OnPreRender(EventArgs e) { base.OnPreRender(e); Log.Text = events + \" \";\n" +
                "  foreach (DataRow r in T.Rows) Log.Text += r[\"Id\"] + \":\" + r[\"Name\"] + \",\"; }",
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' Width='300px' DataKeyFields='Id' AutoGenerateColumns='false' OnRowUpdated='Updated' OnRowAdded='Added' OnRowDeleted='Deleted'>" +
                "<Columns><ig:BoundDataField DataFieldName='Id' Key='Id' Width='60px' /><ig:BoundDataField DataFieldName='Name' Key='Name' Width='150px' /></Columns><Behaviors>" + paging +
                "<ig:Selection CellClickAction='Row' RowSelectType='Single' /><ig:EditingCore BatchUpdating='true'><Behaviors><ig:CellEditing /><ig:RowAdding /><ig:RowDeleting /></Behaviors></ig:EditingCore>" +
                "</Behaviors></ig:WebDataGrid>\n" +
                "<ig:WebDataGrid ID='G2' runat='server' Height='200px' Width='200px' DataKeyFields='Id'><Behaviors><ig:Paging PageSize='3' /></Behaviors></ig:WebDataGrid>\n" +
                "<span id='Log'><asp:Literal ID='Log' runat='server' EnableViewState='false' /></span><asp:Button ID='Go' runat='server' Text='Go' />",
                new[] { "System.Data", "Infragistics.Web.UI.GridControls" }));
            return _browser.Open(name);
        }

        // The classes of G's data rows without igg_Alt, joined by commas.
        private const string GMarks = "Array.prototype.map.call(document.querySelectorAll('#G tr[data-ig*=\":tag:\"]'), function (r) { return r.className.replace('igg_Alt', '').trim(); }).join()";

        // Types the Id and the Name into G's add row and adds it with Enter. Tab ends the Id's edit first: the add row is taller
        // with an editor open, so a click on its Name cell would close the editor and move the row from under the mouse.
        private static void AddRow(BrowserPage p, string id, string name)
        {
            p.Click("#G tr[data-ig$=':mkr:addNewRow'] td:nth-of-type(1)");
            p.Type(id);
            p.Press("Tab");
            p.Click("#G tr[data-ig$=':mkr:addNewRow'] td:nth-of-type(2)");
            p.Type(name);
            p.Press("Enter");
        }

        /// <summary>
        /// Column 1 is Name, since G has no row selectors and Id is column 0. The typed text
        /// replaces the old Name, as the saved Two shows.
        /// </summary>
        private static void EditName(BrowserPage p, string id, string name)
        {
            p.DoubleClick(Cell(p, id, 1, "G"));
            p.WaitFor("document.activeElement.tagName == 'INPUT'");
            p.Type(name);
            p.Press("Enter");
        }

        [Fact]
        public void BatchChangesThatAnotherGridsCallbackCarriesAreSavedOnceAndTheAddedRowIsThenEdited()
        {
            // Before the callback, G marks row 2 updated, row 5 deleted and the added row 7; the
            // first entry is row 1, unmarked.
            BrowserPage p = OpenBatchAndCallbackGrid("grid_batch_callback.aspx");
            EditName(p, "2", "Two");
            AddRow(p, "7", "Seven");
            p.Click(Cell(p, "5", 1, "G"));
            p.Press("Delete");
            Assert.Equal(",igg_UpdatedRow,,,igg_DeletedRow,,igg_AddedRow", p.Eval<string>(GMarks));

            // G2's callback posts the whole form: the server saves G's batch, which G then shows as saved
            p.Click("#G2 .igg_PageLink", "2");
            p.WaitFor(IdsOf("G2") + " == '4,5,6'");
            // After the callback, G shows the saved table, with 5 gone, 7 present and no marks
            // left.
            Assert.Equal("1,2,3,4,6,7", p.Eval<string>(IdsOf("G")));
            Assert.Equal(",,,,,", p.Eval<string>(GMarks));
            p.Hover(Cell(p, "2", 1, "G"));
            Assert.False(p.Shown("#G_undoBtnDiv input"), "no undo for a saved change");
            // the saved added row is found by its key
            EditName(p, "7", "Sevenish");
            p.Click("#Go");
            p.WaitForNavigation();
            // The batch's events come in the order updated, added, deleted, then the later edit of
            // 7 as a second RowUpdated. The table holds each change once.
            Assert.Equal("[RowUpdated][RowAdded][RowDeleted][RowUpdated] 1:Item 1,2:Two,3:Item 3,4:Item 4,6:Item 6,7:Sevenish,", p.Eval<string>("$get('Log').textContent"));
            p.AssertNoErrors();
        }

        [Fact]
        public void APagedGridsSavedAddedRowPastThePagesSizeLeavesThePageForTheNext()
        {
            // PageSize 3 on G, so six items fill two pages, and page 2 shows 4, 5 and 6.
            BrowserPage p = OpenBatchAndCallbackGrid("grid_batch_paged.aspx", "<ig:Paging PageSize='3' />");
            p.Click("#G .igg_PageLink", "2");
            p.WaitFor(IdsOf("G") + " == '4,5,6'");
            p.Click(Cell(p, "5", 1, "G"));
            p.Press("Delete");
            // Deleting 5 and adding 7 and 8 leaves seven rows at three a page: 1 to 3, then 4, 6,
            // 7, then 8.
            AddRow(p, "7", "Seven");
            AddRow(p, "8", "Eight");
            p.Click("#G2 .igg_PageLink", "2");
            p.WaitFor(IdsOf("G2") + " == '4,5,6'");
            // the server pages 4, 6, 7 on page 2 and 8 on page 3
            Assert.Equal("4,6,7", p.Eval<string>(IdsOf("G")));
            // After the save, none of page 2's rows is marked any more.
            Assert.Equal(",,", p.Eval<string>(GMarks));
            EditName(p, "7", "Seventh");
            p.Click("#Go");
            p.WaitForNavigation();
            // The log begins with the events and the earlier rows, so only its end, the last three
            // rows, is compared.
            Assert.EndsWith("6:Item 6,7:Seventh,8:Eight,", p.Eval<string>("$get('Log').textContent"));
            p.Click("#G .igg_PageLink", "3");
            p.WaitFor(IdsOf("G") + " == '8'");
            p.AssertNoErrors();
        }

        [Fact]
        public void ClientRenderedGridShowsTheRowsOfItsDataOrOfItsService()
        {
            // With EnableClientRendering the rows are built in the browser. The handlers record
            // DataBinding first, then one RowRendered per item with its Id, then DataBound.
            BrowserPage p = OpenOwn("grid_client.aspx", 3,
                "<script>var seen = []; function binding() { seen.push('binding'); } function rendered(s, e) { seen.push(e.get_dataItem().Id); } function bound() { seen.push('bound'); }</script>" +
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Id' EnableClientRendering='true'>" +
                "<ClientEvents DataBinding='binding' RowRendered='rendered' DataBound='bound' /></ig:WebDataGrid>");
            Assert.Equal("1,2,3", p.Eval<string>(IdsOf("G")));
            Assert.Equal("Item 2", p.Eval<string>(p.Find(Cell(p, "2", 1, "G")) + ".textContent"));
            Assert.Equal("binding,1,2,3,bound", p.Eval<string>("seen.join()"));

            // Grid.aspx's ClientGrid draws its 30 products on the client, and the resource timing
            // list must hold a request whose URL ends in /GridData.ashx/Products.
            p = _browser.Open("Grid.aspx");
            p.WaitFor(IdsOf("ClientGrid") + ".split(',').length == 30");
            Assert.Equal("Product 30", p.Eval<string>(p.Find(Cell(p, "30", 1, "ClientGrid")) + ".textContent"));
            Assert.True(p.Eval<bool>("performance.getEntriesByType('resource').some(function (e) { return /\\/GridData\\.ashx\\/Products$/.test(e.name); })"),
                "the rows come from the service's operation");
            p.AssertNoErrors();
        }

        [Fact]
        public void ClientRenderedColumnsShowTheFieldConverterOrExpressionOfTheirClientBindings()
        {
            // A handler that returns JSON with the rows under d; Title is a field that no column
            // of the page's DataTable has.
            _browser.Write("grid_titles.ashx", "<%@ WebHandler Language=\"C#\" Class=\"Titles\" %>\n" +
                "public class Titles : System.Web.IHttpHandler { public bool IsReusable { get { return true; } }\n" +
                "  public void ProcessRequest(System.Web.HttpContext c) { c.Response.Write(new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(\n" +
                "    new { d = new[] { new { Id = 1, Title = \"First\" }, new { Id = 2, Title = \"Second\" } } })); } }");
            // The table is empty and only supplies the columns Id, Name, Upper and Both; the rows
            // come from the ServiceUri. The bindings pair with the columns in order: none for Id,
            // Title's field for Name, Title through upper() for Upper, and an expression for Both.
            // Row 1 therefore reads 1,First,FIRST,1: First.
            _browser.Write("grid_bindings.aspx", PageSite.Page(
                "void Page_Load(object s, EventArgs e) {\n" +
                "  DataTable t = new DataTable(); foreach (string c in new[] { \"Id\", \"Name\", \"Upper\", \"Both\" }) t.Columns.Add(c); G.DataSource = t;\n" +
                "  string[][] bindings = { new[] { \"\", \"\", \"\" }, new[] { \"Title\", \"\", \"\" }, new[] { \"Title\", \"upper\", \"\" }, new[] { \"\", \"\", \"Id + ': ' + Title\" } };\n" +
                "  foreach (string[] b in bindings) G.ClientBindingSettings.Add(new ClientBinding { FieldName = b[0], ConverterFunction = b[1], ExpressionString = b[2] }); }",
                "<script>function upper(v) { return v.toUpperCase(); }</script>" +
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Id' EnableClientRendering='true'><ClientBindingDataContext ServiceUri='grid_titles.ashx' /></ig:WebDataGrid>",
                new[] { "System.Data", "Infragistics.Web.UI.Framework" }));
            BrowserPage p = _browser.Open("grid_bindings.aspx");
            string rows = "Array.prototype.map.call(document.querySelectorAll('#G tr[data-ig*=\":tag:\"]'), function (r) { " +
                "return Array.prototype.map.call(r.cells, function (c) { return c.textContent; }).join(); }).join('|')";
            // Waits until client rendering has drawn rows from the service.
            p.WaitFor(rows + " != ''");
            Assert.Equal("1,First,FIRST,1: First|2,Second,SECOND,2: Second", p.Eval<string>(rows));
            p.AssertNoErrors();
        }

        [Fact]
        public void AClientBindingOverThePagesOwnDataShowsAFieldThatNoColumnShows()
        {
            // An empty ClientBinding leaves the Id column on its own field. The second binds
            // Name's column to Title, so row 1's second cell reads Title 1 although no column
            // shows Title.
            _browser.Write("grid_own_binding.aspx", PageSite.Page(
                "void Page_Load(object s, EventArgs e) {\n" +
                "  DataTable t = new DataTable(); foreach (string c in new[] { \"Id\", \"Name\", \"Title\" }) t.Columns.Add(c); t.Rows.Add(1, \"Item 1\", \"Title 1\"); G.DataSource = t;\n" +
                "  G.ClientBindingSettings.Add(new ClientBinding()); G.ClientBindingSettings.Add(new ClientBinding { FieldName = \"Title\" }); }",
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Id' EnableClientRendering='true' AutoGenerateColumns='false'><Columns>" +
                "<ig:BoundDataField DataFieldName='Id' Key='Id' /><ig:BoundDataField DataFieldName='Name' Key='Name' /></Columns></ig:WebDataGrid>",
                new[] { "System.Data", "Infragistics.Web.UI.Framework" }));
            BrowserPage p = _browser.Open("grid_own_binding.aspx");
            Assert.Equal("Title 1", p.Eval<string>(p.Find(Cell(p, "1", 1, "G")) + ".textContent"));
            p.AssertNoErrors();
        }

        [Fact]
        public void MouseKeyAndRowSelectorGesturesRaiseTheirClientEvents()
        {
            // Grid events go into ClientEvents and row selector events into
            // RowSelectorClientEvents. all is sorted in ordinal order to match the order Raised
            // produces.
            string[] grid = { "ContextMenu", "Click", "DoubleClick", "KeyDown", "KeyPress", "KeyUp", "MouseDown", "MouseMove", "MouseOut", "MouseOver", "MouseUp" };
            string[] selectors = { "FooterRowSelectorClicked", "HeaderRowSelectorClicked" };
            string[] all = grid.Concat(selectors).OrderBy(n => n, StringComparer.Ordinal).ToArray();
            // The second and third replacements rely on exact text in Grid.aspx: the grid tag
            // ending with EnableDataViewState="false"> and the element <ig:RowSelectors />. Where
            // the text is not found, the handlers are not attached and the final list comes up
            // short.
            BrowserPage p = OpenCopy("grid_mouse", "<body>", HandlerScript(all),
                "EnableDataViewState=\"false\">", "EnableDataViewState=\"false\"><ClientEvents " + Handlers(grid) + " />",
                "<ig:RowSelectors />", "<ig:RowSelectors><RowSelectorClientEvents " + Handlers(selectors) + " /></ig:RowSelectors>");
            // Moving from row 1 to row 2 raises the mouse over, move and out events. The click,
            // the typed a and the double-click raise the button, key and double-click events, and
            // Escape closes the editor that the double-click opened.
            p.Hover(Cell(p, "1", 2));
            p.Hover(Cell(p, "2", 2));
            p.Click(Cell(p, "2", 2));
            p.Type("a");
            p.DoubleClick(Cell(p, "3", 2));
            p.Press("Escape");
            double[] at = Array.ConvertAll(p.Eval<object[]>("(function (r) { return [r.left + 5, r.top + 5]; })(" + p.Find(Cell(p, "4", 2)) + ".getBoundingClientRect())"), Convert.ToDouble);
            // The right button goes through raw DevTools mouse events, 5 pixels inside row 4's
            // Name cell, which raises ContextMenu.
            p.Send("Input.dispatchMouseEvent", new { type = "mousePressed", x = at[0], y = at[1], button = "right", buttons = 2, clickCount = 1 });
            p.Send("Input.dispatchMouseEvent", new { type = "mouseReleased", x = at[0], y = at[1], button = "right", buttons = 0, clickCount = 1 });
            p.Click("#Grid th.igg_HeaderRowSelector");
            p.Click("#Grid th.igg_FooterRowSelector");
            // Raised drops repeats, so each event only has to occur at least once.
            Assert.Equal(string.Join(",", all), p.Eval<string>(Raised));
            p.AssertNoErrors();
        }

        [Fact]
        public void PagingFilteringAndEditingRaiseTheirClientEventsOnceDone()
        {
            string[] editing = { "CellValueChanging", "CellValueChanged", "RowUpdated", "RowAdded", "RowDeleted" };
            // Each replacement inserts a client-events element into the copy of Grid.aspx, for
            // paging, filtering and editing.
            BrowserPage p = OpenCopy("grid_events", "<body>", HandlerScript(editing.Concat(new[] { "PageIndexChanged", "DataFiltered", "ColumnFilterAdded" }).ToArray()),
                "<ig:Paging PageSize=\"10\" />", "<ig:Paging PageSize=\"10\"><PagingClientEvents " + Handlers("PageIndexChanged") + " /></ig:Paging>",
                "<ig:Filtering />", "<ig:Filtering><FilteringClientEvents " + Handlers("DataFiltered", "ColumnFilterAdded") + " /></ig:Filtering>",
                "<ig:EditingCore>", "<ig:EditingCore><EditingClientEvents " + Handlers(editing) + " />");
            p.Click("#Grid .igg_PageLink", "2");
            // Paging alone first, so the list must be exactly PageIndexChanged.
            p.WaitFor("raised.join() == 'PageIndexChanged'");
            p.Click("#Grid tr[data-ig$=':mkr:filterRow'] td:nth-of-type(3) button");
            p.Click("#Grid_NumericRuleDropDown li", "Greater than");
            p.Type("50");
            p.Press("Enter");
            // DataFiltered at an index above 0 comes after PageIndexChanged, which holds index 0.
            p.WaitFor("raised.indexOf('DataFiltered') > 0");
            Assert.Equal("ColumnFilterAdded,DataFiltered,PageIndexChanged", p.Eval<string>(Raised));

            // Cleared so the editing events are checked on their own.
            p.Eval("raised = []");
            p.DoubleClick(Cell(p, "20", 2));
            p.WaitFor("document.activeElement.tagName == 'INPUT'");
            p.Type("Twenty");
            p.Press("Enter");
            p.WaitFor("raised.indexOf('RowUpdated') >= 0");
            // Only the Id is typed into the add row before Enter.
            p.Click("#Grid tr[data-ig$=':mkr:addNewRow'] td:nth-of-type(1)");
            p.Type("31");
            p.Press("Enter");
            p.WaitFor("raised.indexOf('RowAdded') >= 0");
            p.Click(Cell(p, "20", 0));
            p.Press("Delete");
            p.WaitFor("raised.indexOf('RowDeleted') >= 0");
            // The edit of row 20 gives CellValueChanging and CellValueChanged as well as
            // RowUpdated, and each row event is waited for before the next gesture.
            Assert.Equal("CellValueChanged,CellValueChanging,RowAdded,RowDeleted,RowUpdated", p.Eval<string>(Raised));
            p.AssertNoErrors();
        }
    }
}
