/*
 * Drives the data grid end to end. Each test writes an .aspx page whose script starts with the
 * Items helpers, requests it, and usually posts back a client state built from Actions and Action
 * strings. The outcome is read from the rendered rows, captions and pager, or from the Log
 * literal. Handlers in the page script call Note, which appends to that literal, so LogOf recovers
 * which events fired and in what order. Post needs the previous response so that the postback
 * continues the page it came from.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Fensarix.Web.ExampleHost;
using Xunit;

namespace Fensarix.Web.Tests
{
    /// <summary>
    /// The data grid and its behaviors, through pages that bind it to a table made in the page and post
    /// back the client state (and callbacks) that the grid's client sends.
    /// </summary>
    public class GridTests
    {
        /// <summary>
        /// These namespaces are imported into every page written here, so page scripts can name
        /// DataTable, List and the grid's types without qualifying them.
        /// </summary>
        private static readonly string[] Imports = { "System.Data", "System.Collections.Generic", "Infragistics.Web.UI.GridControls" };

        // n items: Id (key), Name, Price, Born, Active; Note() writes to the page's log.
        private const string Items = @"
static DataTable Items(int n) {
  DataTable t = new DataTable();
  t.Columns.Add(""Id"", typeof(int)); t.Columns.Add(""Name"", typeof(string)); t.Columns.Add(""Price"", typeof(double));
  t.Columns.Add(""Born"", typeof(DateTime)); t.Columns.Add(""Active"", typeof(bool));
  t.PrimaryKey = new DataColumn[] { t.Columns[""Id""] };
  for (int i = 1; i <= n; i++) t.Rows.Add(i, ""Item "" + i, i * 10.5, new DateTime(2020, 1, i), i % 2 == 0);
  return t;
}
public class Item { public int Id { get; set; } public string Name { get; set; } public double Price { get; set; } public DateTime Born { get; set; } public bool Active { get; set; } }
static List<Item> ItemList(int n) {
  List<Item> l = new List<Item>();
  foreach (DataRow r in Items(n).Rows) l.Add(new Item { Id = (int)r[0], Name = (string)r[1], Price = (double)r[2], Born = (DateTime)r[3], Active = (bool)r[4] });
  return l;
}
void Note(object s) { Log.Text += s + "";""; }
static string Join(System.Collections.IEnumerable items, Func<object, object> text) {
  List<string> l = new List<string>(); foreach (object o in items) l.Add(text(o) + """"); return string.Join(""|"", l.ToArray());
}
";

        // Each page name is written once: a rewritten page is compiled again, which may happen between a
        // test's request and its postback (and would drop the page's static table).
        private static PageResponse Get(string name, string script, string body)
        {
            // Every page gets the Items helper code ahead of the test's own script and the Log
            // literal ahead of its body. Note and LogOf therefore work on every page made through
            // Get.
            PageSite.Write(name, PageSite.Page(Items + script, PageSite.LogLiteral + body, Imports));
            return PageSite.GetOk(name);
        }

        /// <summary>Posts the grid's client state (JSON written with ' for ") back to the page.</summary>
        private static PageResponse Post(string name, PageResponse previous, string clientState, Dictionary<string, string> more = null)
        {
            // Every grid posted through this helper has the ID G, so its client state goes in the
            // G_clientState field. J turns the test's apostrophes into the double quotes the JSON
            // needs.
            Dictionary<string, string> fields = new Dictionary<string, string> { { "G_clientState", J(clientState) } };
            // Extra fields are copied in after the client state. A key that is already present,
            // G_clientState included, is overwritten.
            if (more != null)
                foreach (KeyValuePair<string, string> f in more)
                    fields[f.Key] = f.Value;
            return PageSite.Post(name, previous, fields);
        }

        /// <summary>A client state whose only content is the given behavior actions.</summary>
        private static string Actions(params string[] actions)
        {
            // The actions fill the third element of the outer array. The first two elements hold
            // empty placeholders, so nothing else is posted. Example: Actions(a, b) gives
            // "[[null,null,null],[{},[{}]],[a,b]]".
            return "[[null,null,null],[{},[{}]],[" + string.Join(",", actions) + "]]";
        }

        private static string Action(string owner, string type, string id, string value, string tag = "null")
        {
            // id, value and tag are pasted in unquoted, so callers pass JSON text or "null".
            // Example: Action("Paging","PageChange","null","2") gives
            // {'ownerName':'Paging','type':'PageChange','id':null,'value':2,'tag':null}.
            return "{'ownerName':'" + owner + "','type':'" + type + "','id':" + id + ",'value':" + value + ",'tag':" + tag + "}";
        }

        private static string J(string s)
        {
            // Every apostrophe is replaced. A value that needs a literal apostrophe can therefore
            // not be written through the test strings.
            return s.Replace('\'', '"');
        }

        private static string LogOf(PageResponse r)
        {
            // The lazy match with Singleline takes the text between the first LOG[ and the
            // following ]END, even across line breaks.
            Match m = Regex.Match(r.Text, @"LOG\[(.*?)\]END", RegexOptions.Singleline);
            // When the marker is missing, for example on an error page, the assertion fails with
            // PageSite.Error's account of the response.
            Assert.True(m.Success, PageSite.Error(r));
            return m.Groups[1].Value;
        }

        /// <summary>The cell texts of the grid's data rows, in rendered order.</summary>
        private static List<string[]> Rows(string html)
        {
            // Only tr elements whose data-ig attribute carries the adr and tag parts count as data
            // rows, which leaves out header, footer and summary rows. Every td in a row,
            // self-closed or not, becomes one string through Text. A self-closed cell has no group
            // value and yields "".
            return Regex.Matches(html, "<tr data-ig=\"x:\\w+\\.\\d+:adr:\\d+:tag:[^\"]*\"[^>]*>(.*?)</tr>", RegexOptions.Singleline).Cast<Match>()
                .Select(m => Regex.Matches(m.Groups[1].Value, "<td[^>]*?(?:/>|>(.*?)</td>)", RegexOptions.Singleline).Cast<Match>()
                    .Select(c => Text(c.Groups[1].Value)).ToArray())
                .ToList();
        }

        /// <summary>The text of a cell, a check box given by its image's alternate text.</summary>
        private static string Text(string cell)
        {
            // Images are replaced by their alt text before the remaining tags are stripped. This
            // is how a check box cell reads as "Checked" or "Unchecked".
            return Regex.Replace(Regex.Replace(cell, "<img[^>]*alt=\"([^\"]*)\"[^>]*>", "$1"), "<[^>]*>", "").Trim();
        }

        /// <summary>The first cell of each data row, joined by commas.</summary>
        private static string Ids(string html)
        {
            // In grids with generated columns the first cell is Id, so the result is the order of
            // the row keys, for example "12,11,10".
            return string.Join(",", Rows(html).Select(r => r[0]));
        }

        private static string Captions(string html)
        {
            // Only header cells whose data-ig contains :hdr:1 are taken. Their inner tags are
            // stripped, leaving the caption texts in rendered order.
            return string.Join(",", Regex.Matches(html, "<th data-ig=\"[^\"]*:hdr:1[^\"]*\"[^>]*>(.*?)</th>", RegexOptions.Singleline).Cast<Match>()
                .Select(m => Regex.Replace(m.Groups[1].Value, "<[^>]*>", "").Trim()));
        }

        /// <summary>The bottom pager's page links, the current one in brackets.</summary>
        private static string Pager(string html)
        {
            // Links and the current page are taken in markup order. Example: three pages with the
            // second current give "1 [2] 3".
            return string.Join(" ", Regex.Matches(html, "<span data-ig=\"[^\"]*\" class=\"igg_Page(Link|Current)\">([^<]*)</span>").Cast<Match>()
                .Select(m => m.Groups[1].Value == "Current" ? "[" + m.Groups[2].Value + "]" : m.Groups[2].Value));
        }

        /// <summary>The return list of a callback's answer: [.., "({behavior json})", client state, html].</summary>
        private static string[] Callback(PageResponse r)
        {
            // A callback answer must be a JSON object. Anything else, such as an error page, fails
            // here with its error text.
            Assert.True(r.Text.StartsWith("{"), PageSite.Error(r));
            // The serializer's DeserializeObject returns objects as Dictionary<string, object> and
            // arrays as object[], which is what the casts rely on.
            Dictionary<string, object> answer = (Dictionary<string, object>)new System.Web.Script.Serialization.JavaScriptSerializer().DeserializeObject(r.Text);
            // The "as string" conversion turns any entry that is not a string into null, so the
            // indexes of the returned array still match the return list.
            return ((object[])answer["returnList"]).Select(o => o as string).ToArray();
        }

        private static string Header(PageResponse r, string name)
        {
            // Returns the first header with that exact name, or null when the response has none.
            return r.Headers.Where(h => h.Key == name).Select(h => h.Value).FirstOrDefault();
        }

        // ---- one test per job ------------------------------------------------------------------

        [Fact]
        public void GridOverATableRendersDeclaredFieldsCaptionsAndRows()
        {
            // AutoGenerateColumns is off, so only the six declared fields render, in the order
            // declared. Items(3) supplies three rows.
            string html = Get("grid_fields.aspx",
                "void Page_Load(object s, EventArgs e) { G.DataSource = Items(3); G.DataBind(); }",
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Id' AutoGenerateColumns='false' ShowFooter='true'><Columns>" +
                "<ig:BoundDataField DataFieldName='Id' Key='Id'><Header Text='Number' /><Footer Text='foot' /></ig:BoundDataField>" +
                "<ig:BoundDataField DataFieldName='Name' Key='Name'><Header Text='The name' /></ig:BoundDataField>" +
                "<ig:BoundCheckBoxField DataFieldName='Active' Key='Active'><Header Text='Active?' /></ig:BoundCheckBoxField>" +
                "<ig:UnboundCheckBoxField Key='Pick'><Header Text='Pick' /></ig:UnboundCheckBoxField>" +
                "<ig:UnboundField Key='Extra'><Header Text='Extra' /></ig:UnboundField>" +
                "<ig:TemplateDataField Key='Tmpl'><Header Text='Tmpl' /><ItemTemplate>[<%# Eval(\"Name\") %>]</ItemTemplate></ig:TemplateDataField>" +
                "</Columns></ig:WebDataGrid>").Text;

            // The captions are the Header Text values, not the field keys.
            Assert.Equal("Number,The name,Active?,Pick,Extra,Tmpl", Captions(html));
            Assert.Contains(">foot<", html);
            List<string[]> rows = Rows(html);
            Assert.Equal(3, rows.Count);
            // Item 1 has Active false because 1 % 2 is 1. The unbound check box has no value and
            // shows Unchecked, the unbound field is empty, and the template wraps Eval("Name") in
            // brackets.
            Assert.Equal(new[] { "1", "Item 1", "Unchecked", "Unchecked", "", "[Item 1]" }, rows[0]);
            // Item 2 is even, so its bound check box reads Checked while the unbound one stays
            // Unchecked.
            Assert.Equal(new[] { "2", "Item 2", "Checked", "Unchecked", "", "[Item 2]" }, rows[1]);
        }

        [Fact]
        public void GridOverAListAndADataSourceControlRendersEachItem()
        {
            // Two grids share the page. L is bound in code to a list. O is bound through the
            // ObjectDataSource, whose O_Creating handler supplies the Prods instance. TypeName
            // names Prods as a class nested in the compiled page class.
            string html = Get("grid_sources.aspx",
                "public class Prod { public int Id { get; set; } public string Name { get; set; } }\n" +
                "public class Prods { public int Count() { return 4; } public List<Prod> Select() { var l = new List<Prod>(); for (int i = 1; i <= 4; i++) l.Add(new Prod { Id = i, Name = \"P\" + i }); return l; } }\n" +
                "void Page_Load(object s, EventArgs e) { L.DataSource = new Prods().Select(); L.DataBind(); }\n" +
                "void O_Creating(object s, ObjectDataSourceEventArgs e) { e.ObjectInstance = new Prods(); }",
                "<ig:WebDataGrid ID='L' runat='server' Height='200px' DataKeyFields='Id' />" +
                "<asp:ObjectDataSource ID='ODS' runat='server' TypeName='ASP.grid_sources_aspx+Prods' SelectMethod='Select' SelectCountMethod='Count' OnObjectCreating='O_Creating' />" +
                "<ig:WebDataGrid ID='O' runat='server' Height='200px' DataKeyFields='Id' DataSourceID='ODS' />").Text;
            // The rows of both grids appear in page order, L's four and then O's four, each with
            // Id and Name.
            Assert.Equal(new[] { "1,P1", "2,P2", "3,P3", "4,P4", "1,P1", "2,P2", "3,P3", "4,P4" }, Rows(html).Select(r => string.Join(",", r)));
        }

        [Fact]
        public void ALoopOverTheRowsInsideALoopOverTheSameRowsVisitsEachPair()
        {
            // The inner loop runs over the same Rows while the outer one is still enumerating. The
            // check on n > 100 stops the outer loop should the count run away.
            PageResponse r = Get("grid_nested_rows.aspx",
                "void Page_Load(object s, EventArgs e) { G.DataSource = Items(3); G.DataBind(); int n = 0;\n" +
                "  foreach (object a in G.Rows) { foreach (object b in G.Rows) n++; if (n > 100) break; } Note(n); }",
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Id' />");

            // Three rows times three rows gives 9, so the inner enumeration leaves the outer one
            // where it was.
            Assert.Equal("9;", LogOf(r));
        }

        [Fact]
        public void SortingOrdersTheRowsByTheColumnSetInCodeOrPostedAndFiresColumnSorted()
        {
            // The sort is set in code only on the first request. On the postback the only sort is
            // the posted one, while the first sort still sits in the page state.
            PageResponse first = Get("grid_sort.aspx",
                "void Page_Load(object s, EventArgs e) {\n" +
                "  G.DataSource = Items(12); G.ColumnSorted += (o, a) => Note(\"ColumnSorted:\" + a.Column.Key + \":\" + a.SortedColumns[0].SortDirection);\n" +
                "  if (!IsPostBack) G.Behaviors.Sorting.SortedColumns.Add(\"Price\", Infragistics.Web.UI.SortDirection.Descending);\n" +
                "  G.DataBind(); }",
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Id'><Behaviors><ig:Sorting /></Behaviors></ig:WebDataGrid>");
            // Price is i * 10.5, so sorting it in descending order gives the ids from 12 down to
            // 1.
            Assert.Equal("12,11,10,9,8,7,6,5,4,3,2,1", Ids(first.Text));

            PageResponse r = Post("grid_sort.aspx", first, Actions(Action("Sorting", "Sort", "null",
                "[{'id':{'key':['Name'],'index':1},'sortDirection':1}]", "{'key':['Name'],'index':1}")));

            // Name is text, so "Item 10" to "Item 12" come before "Item 2". The earlier Price sort
            // is replaced, not kept as a second key.
            Assert.Equal("1,10,11,12,2,3,4,5,6,7,8,9", Ids(r.Text));
            // ColumnSorted fires once on the postback and reports the posted column and the
            // direction it ended up with.
            Assert.Equal("ColumnSorted:Name:Ascending;", LogOf(r));
        }

        [Fact]
        public void FilteringKeepsTheRowsThatMatchThePostedRuleAndFiresDataFiltered()
        {
            PageResponse first = Get("grid_filter.aspx",
                "void Page_Load(object s, EventArgs e) { G.DataSource = Items(12); G.DataFiltered += (o, a) => Note(\"DataFiltered\"); G.DataBind(); }",
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Id'><Behaviors><ig:Filtering /></Behaviors></ig:WebDataGrid>");
            Assert.Equal(12, Rows(first.Text).Count);

            // Price is i * 10.5, so rule 3 against 60 keeps item 6 at 63 and drops item 5 at 52.5.
            PageResponse r = Post("grid_filter.aspx", first, Actions(Action("Filtering", "ApplyFilter", "null",
                "[{'_columnKey':'Price','_columnType':'number','_condition':{'_rule':3,'_value':'60'}}]")));

            Assert.Equal("6,7,8,9,10,11,12", Ids(r.Text));
            // DataFiltered fires once for the posted filter.
            Assert.Equal("DataFiltered;", LogOf(r));
        }

        [Fact]
        public void PagingShowsThePageSetInCodeAndThePostedPageAndFiresPageIndexChanged()
        {
            PageResponse first = Get("grid_paging.aspx",
                "void Page_Load(object s, EventArgs e) {\n" +
                "  G.DataSource = Items(25); G.PageIndexChanged += (o, a) => Note(\"PageIndexChanged:\" + a.OldPageIndex + \">\" + G.Behaviors.Paging.PageIndex);\n" +
                "  if (!IsPostBack) G.Behaviors.Paging.PageIndex = 1;\n" +
                "  G.DataBind(); }",
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Id'><Behaviors><ig:Paging PageSize='10' /></Behaviors></ig:WebDataGrid>");
            // PageIndex is zero based, so index 1 with a PageSize of 10 shows rows 11 to 20.
            Assert.Equal("11,12,13,14,15,16,17,18,19,20", Ids(first.Text));
            Assert.Equal("1 [2] 3", Pager(first.Text));

            // The posted value 2 asks for the third page. It holds only rows 21 to 25 because
            // there are 25 items.
            PageResponse r = Post("grid_paging.aspx", first, Actions(Action("Paging", "PageChange", "null", "2")));

            Assert.Equal("21,22,23,24,25", Ids(r.Text));
            Assert.Equal("1 2 [3]", Pager(r.Text));
            // The old index is 1, the index set in code on the first request. It survived the
            // postback in the page state, since the code sets it only when IsPostBack is false.
            Assert.Equal("PageIndexChanged:1>2;", LogOf(r));
        }

        [Fact]
        public void PostedSelectionAndActiveCellReachTheServerAndFireTheirEvents()
        {
            // The selection and activation handlers are attached after DataBind, and PreRender
            // reads the server-side collections the posted state filled.
            PageResponse first = Get("grid_select.aspx",
                "void Page_Load(object s, EventArgs e) {\n" +
                "  G.DataSource = Items(5); G.DataBind();\n" +
                "  G.CellSelectionChanged += (o, a) => Note(\"Cells:\" + a.PreviousSelectedCells.Count + \">\" + Join(a.CurrentSelectedCells, c => ((GridRecordItem)c).Text));\n" +
                "  G.RowSelectionChanged += (o, a) => Note(\"Rows:\" + Join(a.CurrentSelectedRows, x => ((GridRecord)x).DataKey[0]));\n" +
                "  G.ColumnSelectionChanged += (o, a) => Note(\"Columns:\" + Join(a.CurrentSelectedColumns, c => ((GridField)c).Key));\n" +
                "  G.ActiveCellChanged += (o, a) => Note(\"Active:\" + a.CurrentActiveCell.Text); }\n" +
                "void Page_PreRender(object s, EventArgs e) { if (IsPostBack) Note(\"Server:\" + G.Behaviors.Selection.SelectedCells.Count + \"/\" + G.Behaviors.Selection.SelectedRows.Count + \"/\" + G.Behaviors.Selection.SelectedColumns.Count + \"/\" + G.Behaviors.Activation.ActiveCell.Row.Index); }",
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Id'><Behaviors>" +
                "<ig:Activation /><ig:Selection CellSelectType='Multiple' RowSelectType='Multiple' ColumnSelectType='Multiple' />" +
                "</Behaviors></ig:WebDataGrid>");

            // The client state names an active cell at row key 2 in Name, a selected cell at row
            // key 3 in Name, a selected row with key 4, and a selected column at index 2.
            PageResponse r = Post("grid_select.aspx", first,
                "[[null,[[[[[0]],null,null],null],[[[[2]],null,null],null]," +
                "[[null,null,null],[{'a':[1,{'rowIDPair':{'key':[2],'index':1},'columnIDPair':{'key':['Name'],'index':1}}]},null]]," +
                "[[null,null,null],[{'a':[5,[[{'key':[3],'index':2},1,'Name']]],'b':[6,[{'key':[4],'index':3}]],'c':[7,[2]]},null]]],[{}]],[{},[{}]],[]]");

            // Expected trace: the active cell is Item 2. Cell selection goes from 0 cells to Item
            // 3. The selected row is key 4. Column index 2 is Price in the order Id, Name, Price.
            // The active row's index is 1, because Id 2 is the second row.
            Assert.Equal("Active:Item 2;Cells:0>Item 3;Rows:4;Columns:Price;Server:1/1/1/1;", LogOf(r));
            Assert.Contains("<td class=\"igg_SelectedCell\">Item 3</td>", r.Text);
            // Item 4 is in no posted cell selection. Its Name cell gets the selected class through
            // its row being selected.
            Assert.Contains("<td class=\"igg_SelectedCell\">Item 4</td>", r.Text);
            Assert.Contains("<td class=\"igg_ActiveCell\">Item 2</td>", r.Text);
        }

        // The table lives in a static field of the page from the first request on, as a session would keep it.
        private const string Editing =
            "static DataTable T;\n" +
            "void Page_Load(object s, EventArgs e) {\n" +
            "  if (!IsPostBack) T = Items(5);\n" +
            "  G.DataSource = T;\n" +
            "  G.RowUpdating += (o, a) => { Note(\"RowUpdating:\" + a.OldValues[\"Name\"] + \">\" + a.Values[\"Name\"]); a.Cancel = Request.Form[\"cancel\"] == \"update\"; };\n" +
            "  G.RowUpdated += (o, a) => { Note(\"RowUpdated:\" + (a.Exception == null ? \"\" : a.Exception.GetType().Name)); a.ExceptionHandled = Request.Form[\"handle\"] == \"1\"; };\n" +
            "  G.RowAdding += (o, a) => { Note(\"RowAdding:\" + a.Values[\"Name\"]); a.Cancel = Request.Form[\"cancel\"] == \"add\"; };\n" +
            "  G.RowAdded += (o, a) => Note(\"RowAdded\");\n" +
            "  G.RowsDeleting += (o, a) => { Note(\"RowsDeleting:\" + a.Row.DataKey[0]); a.Cancel = Request.Form[\"cancel\"] == \"delete\"; };\n" +
            "  G.RowDeleted += (o, a) => Note(\"RowDeleted\"); }\n" +
            "void Page_PreRender(object s, EventArgs e) { Note(\"T=\" + Join(T.Rows, r => ((DataRow)r)[\"Id\"] + \":\" + ((DataRow)r)[\"Name\"])); }";
        /// <summary>
        /// The Editing script sets DataSource to the static table T on every request and never
        /// calls DataBind itself, so the posted edits are applied to T.
        /// </summary>
        private const string EditingGrid =
            "<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Id' EnableDataViewState='false'><Behaviors>" +
            "<ig:EditingCore><Behaviors><ig:CellEditing /><ig:RowAdding /><ig:RowDeleting /></Behaviors></ig:EditingCore>" +
            "</Behaviors></ig:WebDataGrid>";
        /// <summary>
        /// The row id of item 3: its key, and its zero-based position 2 among the five rows.
        /// </summary>
        private const string UpdateName3 = "{'key':[3],'index':2}";
        // Item 3 renamed X, item 5 deleted, item 9 added.
        private static readonly string Edits = Actions(
            Action("EditingCore", "UpdateRow", UpdateName3, "[{'colIdPair':{'key':['Name'],'index':1},'value':'X'}]"),
            Action("EditingCore", "DeleteRow", "null", "[{'key':[5],'index':4}]"),
            Action("EditingCore", "AddRow", "null", "[{'DataKeyField':'Id','Value':9},{'DataKeyField':'Name','Value':'New'},{'DataKeyField':'Price','Value':1.5}]"));

        [Fact]
        public void PostedEditsAddsAndDeletesUpdateTheTableAndFireTheirEvents()
        {
            PageResponse first = Get("grid_edit.aspx", Editing, EditingGrid);

            // One postback carries an update, a delete and an add, in that order.
            PageResponse r = Post("grid_edit.aspx", first, Edits);

            // The events follow the order of the posted actions. RowUpdated shows nothing after
            // its colon because no exception occurred. T ends with row 3 renamed, row 5 gone and
            // row 9 appended.
            Assert.Equal("RowUpdating:Item 3>X;RowUpdated:;RowsDeleting:5;RowDeleted;RowAdding:New;RowAdded;T=1:Item 1|2:Item 2|3:X|4:Item 4|9:New;", LogOf(r));
            // The added row 9 renders after the four rows that remain.
            Assert.Equal("1,2,3,4,9", Ids(r.Text));
            // Row index 2 is item 3, and its second cell is the Name, now X.
            Assert.Equal("X", Rows(r.Text)[2][1]);
        }

        [Fact]
        public void DeletingSeveralRowsWithTheLastAmongThemDeletesEachOfThem()
        {
            PageResponse first = Get("grid_delete_last.aspx", Editing, EditingGrid);

            // Both of the last two rows are deleted in one action, with row 5, the last row of the
            // table, among them.
            PageResponse r = Post("grid_delete_last.aspx", first, Actions(
                Action("EditingCore", "DeleteRow", "null", "[{'key':[4],'index':3},{'key':[5],'index':4}]")));

            // The status is checked first, so a crash fails with its error instead of with a
            // missing log.
            Assert.True(r.Status == 200, PageSite.Error(r));
            // Each deleted row gets its own RowsDeleting and RowDeleted pair, in posted order, and
            // only rows 1 to 3 remain in T.
            Assert.Equal("RowsDeleting:4;RowDeleted;RowsDeleting:5;RowDeleted;T=1:Item 1|2:Item 2|3:Item 3;", LogOf(r));
        }

        [Fact]
        public void EditorProvidersGiveEachColumnItsEditor()
        {
            // Two editor providers are declared, and the column settings point Name at TextProv
            // and Price at NumProv by their IDs.
            string html = Get("grid_providers.aspx",
                "void Page_Load(object s, EventArgs e) { G.DataSource = Items(3); G.DataBind(); }",
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Id'>" +
                "<EditorProviders><ig:TextEditorProvider ID='TextProv' /><ig:NumericEditorProvider ID='NumProv' /></EditorProviders>" +
                "<Behaviors><ig:EditingCore><Behaviors><ig:CellEditing><ColumnSettings>" +
                "<ig:EditingColumnSetting ColumnKey='Name' EditorID='TextProv' /><ig:EditingColumnSetting ColumnKey='Price' EditorID='NumProv' />" +
                "</ColumnSettings></ig:CellEditing></Behaviors></ig:EditingCore></Behaviors></ig:WebDataGrid>").Text;

            // Each provider renders exactly one div, and its id is prefixed with the grid's G_.
            Assert.Single(Regex.Matches(html, "<div id=\"G_TextProv\"").Cast<Match>());
            Assert.Single(Regex.Matches(html, "<div id=\"G_NumProv\"").Cast<Match>());
            // The editors get generated ids, G_ctl00 and then G_ctl01, in the order the providers
            // are declared.
            Assert.Contains("$create(Infragistics.Web.UI.WebTextEditor, {\"id\":\"G_ctl00\"", html);
            Assert.Contains("$create(Infragistics.Web.UI.WebNumericEditor, {\"id\":\"G_ctl01\"", html);
            // The column settings reach the client with the provider's ID under eid, not the
            // editor's generated id.
            Assert.Contains("'Name':[[],{\"c\":{\"eid\":\"TextProv\"", html);
            Assert.Contains("'Price':[[],{\"c\":{\"eid\":\"NumProv\"", html);
        }

        [Fact]
        public void AColumnValidatorWithoutAnEditorIsSentByItsClientIdInsideANamingContainer()
        {
            // The user control holds the grid and two validators of G, one with the ID V and one
            // without an ID. Name's column setting points at V and names no editor.
            PageSite.Write("grid_validator.ascx", "<%@ Control Language=\"C#\" %>\n" +
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' AutoGenerateColumns='false'><Columns><ig:BoundDataField DataFieldName='Name' Key='Name' /></Columns>" +
                "<Behaviors><ig:EditingCore><Behaviors><ig:CellEditing><ColumnSettings><ig:EditingColumnSetting ColumnKey='Name' ValidatorID='V' /></ColumnSettings>" +
                "</ig:CellEditing></Behaviors></ig:EditingCore></Behaviors></ig:WebDataGrid>\n" +
                "<asp:RequiredFieldValidator ID='V' runat='server' ControlToValidate='G' /><asp:RequiredFieldValidator runat='server' ControlToValidate='G' />");
            // The page registers the control and places it as uc, which makes uc the naming
            // container around both the grid and V.
            PageSite.Write("grid_validator.aspx", "<%@ Register TagPrefix=\"uc\" TagName=\"Box\" Src=\"grid_validator.ascx\" %>\n" +
                PageSite.Page(null, "<uc:Box ID='uc' runat='server' />"));
            string html = PageSite.GetOk("grid_validator.aspx").Text;

            // The setting is sent with V's client id, uc_V, which carries the container's prefix.
            Assert.Contains("'Name':[[],{\"c\":{\"vid\":\"uc_V\"", html);
        }

        [Fact]
        public void PostedColumnMovesResizesAndFixesReachTheColumnsAndFireTheirEvents()
        {
            PageResponse first = Get("grid_columns.aspx",
                "void Page_Load(object s, EventArgs e) {\n" +
                "  G.DataSource = Items(3); G.DataBind();\n" +
                "  G.ColumnMoved += (o, a) => Note(\"ColumnMoved:\" + a.Column.Key + \":\" + a.PreviousVisibleIndex);\n" +
                "  G.ColumnResized += (o, a) => Note(\"ColumnResized:\" + a.Column.Key + \":\" + a.OriginalWidths[0]);\n" +
                "  G.FixedStateChanged += (o, a) => Note(\"FixedStateChanged:\" + a.AffectedColumns[0].ColumnKey + \":\" + a.IsFixed); }\n" +
                "void Page_PreRender(object s, EventArgs e) { if (IsPostBack) Note(\"Name=\" + G.Rows[0].Items[1].Column.Width + \",Fixed=\" + Join(G.Behaviors.ColumnFixing.FixedColumns, c => ((FixedColumnInfo)c).ColumnKey)); }",
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Id'><Behaviors>" +
                "<ig:ColumnMoving /><ig:ColumnResizing /><ig:ColumnFixing /></Behaviors></ig:WebDataGrid>");
            Assert.Equal("Id,Name,Price,Born,Active", Captions(first.Text));

            // Besides the three actions, the state carries a width entry of 250px. In the move and
            // resize values, \\' becomes \' in the C# text, and J then turns every ' into ", so
            // each value is a JSON string that itself holds JSON.
            PageResponse r = Post("grid_columns.aspx", first, "[[null,null,null],[{},[{'w':['1',5,'250px']}]],[" +
                Action("ColumnMoving", "HeaderDropped", "null", "'{\\'SourceColumn\\':\\'Price\\',\\'TargetIndex\\':0,\\'OriginalIndex\\':2}'") + "," +
                Action("ColumnResizing", "ColumnResized", "null", "'{\\'SourceColumn\\':\\'Name\\',\\'ResizedColumns\\':[\\'Name\\'],\\'OriginalWidths\\':[\\'100px\\']}'") + "," +
                Action("ColumnFixing", "FixColumn", "null", "[{'columnKey':'Active','fixLocation':0}]") + "]]");

            // The events fire in posted order. Name's width is 250px from the posted width entry,
            // not the resize action's original width of 100px.
            Assert.Equal("ColumnMoved:Price:2;ColumnResized:Name:100px;FixedStateChanged:Active:True;Name=250px,Fixed=Active;", LogOf(r));
            // The fixed Active column leads, and Price moved to index 0 follows it: Active, Price,
            // Id, Name, Born.
            Assert.Equal("Active,Price,Id,Name,Born", Captions(r.Text));
        }

        [Fact]
        public void SummaryRowComputesEachSummaryOverTheRowsAndRendersIt()
        {
            // Prices of items 1 to 4 are 10.5, 21, 31.5 and 42, giving count 4, sum 105, average
            // 26.25, min 10.5 and max 42. The custom handler returns 42 - 10.5 = 31.5. Born runs
            // from January 1 to January 4.
            PageResponse r = Get("grid_summary.aspx",
                "void Page_Load(object s, EventArgs e) {\n" +
                "  G.DataSource = Items(4);\n" +
                "  ColumnSummaryInfo info = new ColumnSummaryInfo(); info.ColumnKey = \"Price\";\n" +
                "  foreach (SummaryType t in new SummaryType[] { SummaryType.Count, SummaryType.Sum, SummaryType.Average, SummaryType.Min, SummaryType.Max, SummaryType.Custom }) {\n" +
                "    Summary sm = new Summary(); sm.SummaryType = t; if (t == SummaryType.Custom) sm.CustomSummaryName = \"Range\"; info.Summaries.Add(sm); }\n" +
                "  G.Behaviors.SummaryRow.ColumnSummaries.Add(info);\n" +
                "  ColumnSummaryInfo dates = new ColumnSummaryInfo(); dates.ColumnKey = \"Born\"; dates.Summaries.Add(SummaryType.Min); dates.Summaries.Add(SummaryType.Max);\n" +
                "  G.Behaviors.SummaryRow.ColumnSummaries.Add(dates);\n" +
                "  G.CalculateCustomSummary += (o, a) => 42.0 - 10.5;\n" +
                "  G.SummaryCalculated += (o, a) => Note(a.Summary.SummaryType + \"=\" + (a.SummaryValue is DateTime ? ((DateTime)a.SummaryValue).ToString(\"yyyy-MM-dd\") : a.SummaryValue));\n" +
                "  G.DataBind(); }",
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Id'><Behaviors><ig:SummaryRow /></Behaviors></ig:WebDataGrid>");

            // the custom summary comes from its handler and raises no SummaryCalculated
            Assert.Equal("Count=4;Sum=105;Average=26.25;Min=10.5;Max=42;Min=2020-01-01;Max=2020-01-04;", LogOf(r));
            // one summary row per summary, each with the Price and Born summaries of that row
            Assert.Equal("Count = 4|Minimum = 01/01/2020|Sum = 105|Maximum = 01/04/2020|Average = 26.25|Minimum = 10.5|Maximum = 42|Range = 31.5",
                string.Join("|", Regex.Matches(r.Text, "<th class=\"igg_Summary\" data-ig=\"[^\"]*\">([^<]*)</th>").Cast<Match>().Select(m => m.Groups[1].Value)));
        }

        [Fact]
        public void RowSelectorsClipboardAndVirtualScrollingRenderAsSet()
        {
            string html = Get("grid_render.aspx",
                "void Page_Load(object s, EventArgs e) { G.DataSource = Items(25); G.DataBind(); }",
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Id'><Behaviors>" +
                "<ig:RowSelectors RowNumbering='true' /><ig:Clipboard EnablePaste='false' CopyColumnHeader='true' /><ig:VirtualScrolling RowCacheSize='10' /></Behaviors></ig:WebDataGrid>").Text;

            // With RowCacheSize at 10, only the first 10 of the 25 bound rows render.
            Assert.Equal("1,2,3,4,5,6,7,8,9,10", Ids(html));
            // The row selectors number the rendered rows from 1 to 10.
            Assert.Equal("1,2,3,4,5,6,7,8,9,10", string.Join(",", Regex.Matches(html, "<th class=\"igg_RowSelector \">(\\d+)</th>").Cast<Match>().Select(m => m.Groups[1].Value)));
            Assert.Contains("[[[\"Clipboard\"],{\"c\":{\"err1\"", html);
            Assert.Contains("\"pm\":false", html);
            Assert.Contains("\"csh\":true", html);
            // The VirtualScrolling client props carry the cache size of 10, a start of 0 and a
            // record count of 25.
            Assert.Contains("[[[\"VirtualScrolling\",,,,10,,],{\"c\":{\"vsTip\":\"igg_Tooltip\",\"vsStart\":0,\"vsRecCount\":25}}]", html);
        }

        [Fact]
        public void VirtualScrollingCallbackReturnsTheNextRows()
        {
            // A callback answer has no Log literal, so the RowsRequested handler reports its
            // arguments through a response header instead.
            PageResponse first = Get("grid_vs.aspx",
                "void Page_Load(object s, EventArgs e) { G.DataSource = Items(25); G.DataBind();\n" +
                "  G.Behaviors.VirtualScrolling.RowsRequested += (o, a) => Response.AppendHeader(\"X-Rows\", a.StartRowIndex + \"/\" + a.RowCount); }",
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Id'><Behaviors><ig:VirtualScrolling RowCacheSize='10' /></Behaviors></ig:WebDataGrid>");
            // The __IGCallback_G field makes this postback a callback to G, carrying a MoreRows
            // action with the value 10.
            PageResponse r = Post("grid_vs.aspx", first, Actions(Action("VirtualScrolling", "MoreRows", "null", "10")),
                new Dictionary<string, string> { { "__IGCallback_G", J("{'id':'G','context':{'behavior':'VirtualScrolling'}}") } });

            string[] answer = Callback(r);
            // Entry 1 of the return list is the behavior's JSON wrapped in parentheses, with a
            // start of 10 and a count of 10.
            Assert.Equal("({\"fullRender\":true,\"cssClasses\":\"\",\"vsStart\":10,\"vsCount\":10})", answer[1]);
            // Entry 3 is the rows' markup, which Ids can parse like a page: rows 11 to 20.
            Assert.Equal("11,12,13,14,15,16,17,18,19,20", Ids(answer[3]));
            // The handler saw a start row index of 10 and a count of 10.
            Assert.Equal("10/10", Header(r, "X-Rows"));
        }

        [Fact]
        public void PagingCallbackAnswersWithTheNewPageWithoutAFullPostBack()
        {
            PageResponse first = Get("grid_callback.aspx",
                "void Page_Load(object s, EventArgs e) { G.DataSource = Items(25); G.DataBind();\n" +
                "  G.PageIndexChanged += (o, a) => Response.AppendHeader(\"X-Paged\", a.OldPageIndex + \">\" + G.Behaviors.Paging.PageIndex); }",
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Id'><Behaviors><ig:Paging PageSize='10' /></Behaviors></ig:WebDataGrid>");
            // A PageChange to index 1 is sent as a callback, so the answer is JSON and not a new
            // page.
            PageResponse r = Post("grid_callback.aspx", first, Actions(Action("Paging", "PageChange", "null", "1")),
                new Dictionary<string, string> { { "__IGCallback_G", J("{'id':'G','context':{'behavior':'Paging'}}") } });

            string[] answer = Callback(r);
            Assert.Equal("({\"fullRender\":true,\"cssClasses\":\"\"})", answer[1]);
            // Entry 2 is the client state, and its Paging part shows page index 1.
            Assert.Contains("[[[\"Paging\"],{\"c\":{\"pic\":true,\"pi\":1,", answer[2]);
            Assert.Equal("11,12,13,14,15,16,17,18,19,20", Ids(answer[3]));
            // Zero-based index 1 is page 2 of three, with rows 11 to 20.
            Assert.Equal("1 [2] 3", Pager(answer[3]));
            // The old index 0 comes from the first request, where no page index was set.
            Assert.Equal("0>1", Header(r, "X-Paged"));
        }

        // ---- the rules, branches and error paths that the jobs rest on ---------------------------

        [Fact]
        public void ClearingTheSortGivesBackTheDataOrder()
        {
            PageResponse first = Get("grid_sort_clear.aspx",
                "void Page_Load(object s, EventArgs e) { G.DataSource = Items(5); G.ColumnSorted += (o, a) => Note(\"ColumnSorted\");\n" +
                "  if (!IsPostBack) G.Behaviors.Sorting.SortedColumns.Add(\"Price\", Infragistics.Web.UI.SortDirection.Descending); G.DataBind(); }",
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Id'><Behaviors><ig:Sorting /></Behaviors></ig:WebDataGrid>");
            // The descending Price sort set in code reverses the five ids.
            Assert.Equal("5,4,3,2,1", Ids(first.Text));

            PageResponse r = Post("grid_sort_clear.aspx", first, Actions(Action("Sorting", "Clear", "null", "null")));

            // Clear falls back to the table's own order, because the code sort is added only on
            // the first request.
            Assert.Equal("1,2,3,4,5", Ids(r.Text));
            // The log stays empty: clearing the sort does not raise ColumnSorted.
            Assert.Equal("", LogOf(r));
        }

        [Fact]
        public void RowsSortedByTwoPostedColumnsFollowTheFirstThenTheSecond()
        {
            PageResponse first = Get("grid_sort_two.aspx",
                "void Page_Load(object s, EventArgs e) { G.DataSource = Items(6); G.DataBind(); }",
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Id'><Behaviors><ig:Sorting SortingMode='Multi' /></Behaviors></ig:WebDataGrid>");

            // Two sorts are posted in one action, Active first and Price second, both with
            // direction 2. SortingMode is Multi.
            PageResponse r = Post("grid_sort_two.aspx", first, Actions(Action("Sorting", "Sort", "null",
                "[{'id':{'key':['Active'],'index':4},'sortDirection':2},{'id':{'key':['Price'],'index':2},'sortDirection':2}]")));

            // The even, active items come first, and each group is ordered by Price from high to
            // low: 6, 4, 2 at 63, 42 and 21, then 5, 3, 1.
            Assert.Equal("6,4,2,5,3,1", Ids(r.Text));
        }

        [Theory]
        [InlineData("Items", "string", "Name", 5, "1", "1,10,11,12")]
        [InlineData("Items", "date", "Born", 3, "2020~1~9~0~0~0~0", "10,11,12")]
        [InlineData("Items", "boolean", "Active", 1, "", "2,4,6,8,10,12")]
        [InlineData("ItemList", "number", "Price", 3, "60", "6,7,8,9,10,11,12")]
        [InlineData("ItemList", "string", "Name", 5, "1", "1,10,11,12")]
        [InlineData("ItemList", "date", "Born", 3, "2020~1~9~0~0~0~0", "10,11,12")]
        [InlineData("ItemList", "boolean", "Active", 1, "", "2,4,6,8,10,12")]
        public void AFilterRuleOfEachTypeKeepsTheMatchingRowsOfATableOrAList(string source, string type, string column, int rule, string value, string ids)
        {
            // Source and type together give each case its own page, so every page is written once.
            string name = "grid_rule_" + source + "_" + type + ".aspx";
            PageResponse first = Get(name,
                "void Page_Load(object s, EventArgs e) { G.DataSource = " + source + "(12); G.DataBind(); }",
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Id'><Behaviors><ig:Filtering /></Behaviors></ig:WebDataGrid>");

            // Worked cases: the string rule keeps names with a 1 in them, Item 1 and Items 10 to
            // 12. The date cases post the client's ~ separated form of January 9 and keep 10 to
            // 12. The boolean rule 1 with no value keeps the even, active rows.
            PageResponse r = Post(name, first, Actions(Action("Filtering", "ApplyFilter", "null",
                "[{'_columnKey':'" + column + "','_columnType':'" + type + "','_condition':{'_rule':" + rule + ",'_value':'" + value + "'}}]")));

            // The status is checked before the ids, so a failing filter shows its error.
            Assert.True(r.Status == 200, PageSite.Error(r));
            Assert.Equal(ids, Ids(r.Text));
        }

        [Fact]
        public void AChangedOrClearedFilterReplacesTheFilterSetBefore()
        {
            // A filter for Active true is added in code only on the first request.
            PageResponse first = Get("grid_filter_change.aspx",
                "void Page_Load(object s, EventArgs e) { G.DataSource = Items(12);\n" +
                "  if (!IsPostBack) { ColumnFilter f = new ColumnFilter(G); f.ColumnKey = \"Active\"; f.Condition = new RuleBoolNode(BooleanFilterRules.True); G.Behaviors.Filtering.ColumnFilters.Add(f); }\n" +
                "  G.DataBind(); }",
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Id'><Behaviors><ig:Filtering /></Behaviors></ig:WebDataGrid>");
            // Active is true for even ids, so the code filter leaves six rows.
            Assert.Equal("2,4,6,8,10,12", Ids(first.Text));

            // The posted boolean rule 2 on Active replaces the code filter. It does not combine
            // with it.
            PageResponse changed = Post("grid_filter_change.aspx", first, Actions(Action("Filtering", "ApplyFilter", "null",
                "[{'_columnKey':'Active','_columnType':'boolean','_condition':{'_rule':2,'_value':''}}]")));
            // The odd ids remain, the opposite of the first filter.
            Assert.Equal("1,3,5,7,9,11", Ids(changed.Text));

            PageResponse cleared = Post("grid_filter_change.aspx", changed, Actions(Action("Filtering", "ClearColumnFilters", "null", "null")));
            // After ClearColumnFilters all 12 rows return. The code filter does not come back,
            // since it is added only when IsPostBack is false.
            Assert.Equal("1,2,3,4,5,6,7,8,9,10,11,12", Ids(cleared.Text));
        }

        [Fact]
        public void ACancelInDataFilteringLeavesTheRowsUnfiltered()
        {
            PageResponse first = Get("grid_filter_cancel.aspx",
                "void Page_Load(object s, EventArgs e) { G.DataSource = Items(6); G.DataBind();\n" +
                "  G.DataFiltering += (o, a) => { Note(\"DataFiltering:\" + a.ColumnFilters.Count); a.Cancel = true; };\n" +
                "  G.DataFiltered += (o, a) => Note(\"DataFiltered\"); }",
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Id'><Behaviors><ig:Filtering /></Behaviors></ig:WebDataGrid>");

            // Without the cancel, rule 3 against 30 would drop items 1 and 2, at 10.5 and 21.
            PageResponse r = Post("grid_filter_cancel.aspx", first, Actions(Action("Filtering", "ApplyFilter", "null",
                "[{'_columnKey':'Price','_columnType':'number','_condition':{'_rule':3,'_value':'30'}}]")));

            // DataFiltering sees the one posted column filter. DataFiltered is not raised once it
            // is cancelled.
            Assert.Equal("DataFiltering:1;", LogOf(r));
            // All six rows remain because the filter was cancelled.
            Assert.Equal("1,2,3,4,5,6", Ids(r.Text));
        }

        [Fact]
        public void AFilterGoesBackToTheFirstPageAndClearsTheSelection()
        {
            // Page index 2 with a PageSize of 5 leaves only rows 11 and 12.
            PageResponse first = Get("grid_filter_paged.aspx",
                "void Page_Load(object s, EventArgs e) { G.DataSource = Items(12); G.DataBind(); if (!IsPostBack) G.Behaviors.Paging.PageIndex = 2; }\n" +
                "void Page_PreRender(object s, EventArgs e) { if (IsPostBack) Note(\"Selected:\" + G.Behaviors.Selection.SelectedRows.Count); }",
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Id'><Behaviors>" +
                "<ig:Paging PageSize='5' /><ig:Selection RowSelectType='Multiple' /><ig:Filtering /></Behaviors></ig:WebDataGrid>");
            Assert.Equal("11,12", Ids(first.Text));

            // The posted state selects row key 11 on that page and applies the Price filter in the
            // same postback.
            PageResponse r = Post("grid_filter_paged.aspx", first,
                "[[null,[[[[[0]],null,null],null],[[[[3]],null,null],null],[[null,null,null],null]," +
                "[[null,null,null],[{'b':[6,[{'key':[11],'index':0}]]},null]],[[null,null,null],null]],[{}]],[{},[{}]],[" +
                Action("Filtering", "ApplyFilter", "null", "[{'_columnKey':'Price','_columnType':'number','_condition':{'_rule':3,'_value':'60'}}]") + "]]");

            // The filter keeps items 6 to 12. The grid returns to the first page, which shows the
            // first five of them.
            Assert.Equal("6,7,8,9,10", Ids(r.Text));
            // Seven rows at a PageSize of 5 make two pages, the first one current.
            Assert.Equal("[1] 2", Pager(r.Text));
            // The row selected before the filter is no longer counted.
            Assert.Equal("Selected:0;", LogOf(r));
        }

        [Theory]
        [InlineData(false, "Selected:0;")]
        [InlineData(true, "Selected:1;")]
        public void ARowSelectedOnAnotherPageStaysSelectedOnlyWithCrossPageSelection(bool crossPage, string log)
        {
            // The flag goes into the page name so that each case writes its own page.
            string name = "grid_crosspage_" + crossPage + ".aspx";
            PageResponse first = Get(name,
                "void Page_Load(object s, EventArgs e) { G.DataSource = Items(12); G.DataBind(); }\n" +
                "void Page_PreRender(object s, EventArgs e) { if (IsPostBack) Note(\"Selected:\" + G.Behaviors.Selection.SelectedRows.Count); }",
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Id'><Behaviors>" +
                "<ig:Paging PageSize='5' /><ig:Selection RowSelectType='Multiple' EnableCrossPageSelection='" + crossPage + "' /></Behaviors></ig:WebDataGrid>");

            // Row key 2 is selected on the first page, and the same postback moves to page index
            // 1.
            PageResponse r = Post(name, first,
                "[[null,[[[[[0]],null,null],null],[[[[2]],null,null],null],[[null,null,null],null]," +
                "[[null,null,null],[{'b':[6,[{'key':[2],'index':1}]]},null]]],[{}]],[{},[{}]],[" +
                Action("Paging", "PageChange", "null", "1") + "]]");

            // Page index 1 shows rows 6 to 10, so row 2 is no longer on the page shown.
            Assert.Equal("6,7,8,9,10", Ids(r.Text));
            // The selected row still counts only when EnableCrossPageSelection is true.
            Assert.Equal(log, LogOf(r));
        }

        [Fact]
        public void PostedEditsReachTheMethodsOfADataSourceControl()
        {
            // The ObjectDataSource calls Store's methods on a fresh instance, while the static All
            // keeps the list across requests. Update changes only Name and Insert keeps only Id
            // and Name. All is filled only on the first request.
            PageResponse first = Get("grid_ods_edit.aspx",
                "public class Store {\n" +
                "  public static List<Item> All;\n" +
                "  public List<Item> Select() { return All; } public int Count() { return All.Count; }\n" +
                "  public void Update(int Id, string Name, double Price, DateTime Born, bool Active) { All.Find(i => i.Id == Id).Name = Name; }\n" +
                "  public void Delete(int Id) { All.RemoveAll(i => i.Id == Id); }\n" +
                "  public void Insert(int Id, string Name, double Price, DateTime Born, bool Active) { All.Add(new Item { Id = Id, Name = Name }); } }\n" +
                "void Page_Load(object s, EventArgs e) { if (!IsPostBack) Store.All = ItemList(5); }\n" +
                "void Page_PreRender(object s, EventArgs e) { Note(Join(Store.All, i => ((Item)i).Id + \":\" + ((Item)i).Name)); }",
                "<asp:ObjectDataSource ID='ODS' runat='server' TypeName='ASP.grid_ods_edit_aspx+Store' SelectMethod='Select' SelectCountMethod='Count' " +
                "UpdateMethod='Update' DeleteMethod='Delete' InsertMethod='Insert' />" +
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Id' DataSourceID='ODS' EnableDataViewState='false'><Behaviors>" +
                "<ig:EditingCore><Behaviors><ig:CellEditing /><ig:RowAdding /><ig:RowDeleting /></Behaviors></ig:EditingCore></Behaviors></ig:WebDataGrid>");

            // The same three edits as Edits, but the add posts values for all five of Insert's
            // parameters, the date in the client's ~ separated form.
            PageResponse r = Post("grid_ods_edit.aspx", first, Actions(
                Action("EditingCore", "UpdateRow", UpdateName3, "[{'colIdPair':{'key':['Name'],'index':1},'value':'X'}]"),
                Action("EditingCore", "DeleteRow", "null", "[{'key':[5],'index':4}]"),
                Action("EditingCore", "AddRow", "null", "[{'DataKeyField':'Id','Value':9},{'DataKeyField':'Name','Value':'New'},{'DataKeyField':'Price','Value':1.5},{'DataKeyField':'Born','Value':'2020~2~1~0~0~0~0'},{'DataKeyField':'Active','Value':true}]")));

            // The list shows item 3 renamed, item 5 removed and item 9 appended, so each posted
            // edit reached the matching method.
            Assert.Equal("1:Item 1|2:Item 2|3:X|4:Item 4|9:New;", LogOf(r));
            Assert.Equal("1,2,3,4,9", Ids(r.Text));
        }

        [Theory]
        [InlineData("update", "RowUpdating:Item 3>X;RowsDeleting:5;RowDeleted;RowAdding:New;RowAdded;T=1:Item 1|2:Item 2|3:Item 3|4:Item 4|9:New;")]
        [InlineData("delete", "RowUpdating:Item 3>X;RowUpdated:;RowsDeleting:5;RowAdding:New;RowAdded;T=1:Item 1|2:Item 2|3:X|4:Item 4|5:Item 5|9:New;")]
        [InlineData("add", "RowUpdating:Item 3>X;RowUpdated:;RowsDeleting:5;RowDeleted;RowAdding:New;T=1:Item 1|2:Item 2|3:X|4:Item 4;")]
        public void ACancelInAnEditingEventLeavesTheTableAsItWas(string cancel, string log)
        {
            // Each cancel case writes its own page, and the posted cancel field tells one handler
            // to cancel.
            string name = "grid_cancel_" + cancel + ".aspx";
            PageResponse first = Get(name, Editing, EditingGrid);

            PageResponse r = Post(name, first, Edits,
                new Dictionary<string, string> { { "cancel", cancel } });

            // Each log lacks exactly the completed event of the cancelled step, and T keeps what
            // that step would have changed. An update cancel leaves Item 3. A delete cancel keeps
            // row 5. An add cancel leaves out row 9.
            Assert.Equal(log, LogOf(r));
        }

        [Fact]
        public void AnUpdateOfAMissingRowFailsUnlessRowUpdatedHandlesIt()
        {
            PageResponse first = Get("grid_missing.aspx", Editing, EditingGrid);
            // Key 99 is in no row of the five-row table.
            string update = Actions(Action("EditingCore", "UpdateRow", "{'key':[99],'index':0}", "[{'colIdPair':{'key':['Name'],'index':1},'value':'X'}]"));

            // With handle=1 the RowUpdated handler marks the exception as handled.
            PageResponse handled = Post("grid_missing.aspx", first, update, new Dictionary<string, string> { { "handle", "1" } });
            // No RowUpdating is logged because the row is never found. RowUpdated carries
            // MissingRecordException, and T is unchanged.
            Assert.Equal("RowUpdated:MissingRecordException;T=1:Item 1|2:Item 2|3:Item 3|4:Item 4|5:Item 5;", LogOf(handled));

            // The same update is posted again from the first response, without the handle field.
            PageResponse failed = Post("grid_missing.aspx", first, update);
            // Unhandled, the exception ends the request with status 500, and the page text names
            // it.
            Assert.Equal(500, failed.Status);
            Assert.Contains("MissingRecordException", failed.Text);
        }

        [Fact]
        public void AnUpdateFindsItsRowByADateKeyInTheClientsForm()
        {
            // Born replaces Id as the table's primary key and as the grid's data key, only on the
            // first request.
            PageResponse first = Get("grid_datekey.aspx",
                "static DataTable T;\n" +
                "void Page_Load(object s, EventArgs e) { if (!IsPostBack) { T = Items(5); T.PrimaryKey = new DataColumn[] { T.Columns[\"Born\"] }; } G.DataSource = T; }\n" +
                "void Page_PreRender(object s, EventArgs e) { Note(T.Rows[2][\"Name\"]); }",
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Born' EnableDataViewState='false'><Behaviors>" +
                "<ig:EditingCore><Behaviors><ig:CellEditing /></Behaviors></ig:EditingCore></Behaviors></ig:WebDataGrid>");

            // The key posted in the client's ~ separated form is January 3, the Born value of item
            // 3 at row index 2.
            PageResponse r = Post("grid_datekey.aspx", first, Actions(
                Action("EditingCore", "UpdateRow", "{'key':['2020~1~3~0~0~0~0'],'index':2}", "[{'colIdPair':{'key':['Name'],'index':1},'value':'X'}]")));

            // X shows that the date key found row index 2 and the update reached it.
            Assert.Equal("X;", LogOf(r));
        }

        [Fact]
        public void AnEditOnASortedGridWithASummaryResortsTheRowsAndRecomputesTheSummary()
        {
            // The descending sort and the Sum summary are set only on the first request, so both
            // must be kept in the page state for the postback.
            PageResponse first = Get("grid_edit_sorted.aspx",
                "static DataTable T;\n" +
                "void Page_Load(object s, EventArgs e) {\n" +
                "  if (!IsPostBack) { T = Items(4); G.Behaviors.Sorting.SortedColumns.Add(\"Price\", Infragistics.Web.UI.SortDirection.Descending);\n" +
                "    ColumnSummaryInfo info = new ColumnSummaryInfo(); info.ColumnKey = \"Price\"; info.Summaries.Add(SummaryType.Sum); G.Behaviors.SummaryRow.ColumnSummaries.Add(info); }\n" +
                "  G.DataSource = T; }",
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Id'><Behaviors><ig:Sorting /><ig:SummaryRow />" +
                "<ig:EditingCore><Behaviors><ig:CellEditing /></Behaviors></ig:EditingCore></Behaviors></ig:WebDataGrid>");
            // Before the edit, Price descends from 42 to 10.5 and sums to 105.
            Assert.Equal("4,3,2,1", Ids(first.Text));
            Assert.Contains(">Sum = 105</th>", first.Text);

            // Item 1, last at index 3, gets a Price of 100.
            PageResponse r = Post("grid_edit_sorted.aspx", first, Actions(
                Action("EditingCore", "UpdateRow", "{'key':[1],'index':3}", "[{'colIdPair':{'key':['Price'],'index':2},'value':100}]")));

            Assert.True(r.Status == 200, PageSite.Error(r));
            // 100 now outranks 42, 31.5 and 21, so item 1 moves to the top.
            Assert.Equal("1,4,3,2", Ids(r.Text));
            // 105 - 10.5 + 100 = 194.5.
            Assert.Contains(">Sum = 194.5</th>", r.Text);
        }

        [Fact]
        public void FixingAFixedColumnAgainUnfixesIt()
        {
            PageResponse first = Get("grid_unfix.aspx",
                "void Page_Load(object s, EventArgs e) { G.DataSource = Items(3); G.DataBind();\n" +
                "  G.FixedStateChanged += (o, a) => Note(\"FixedStateChanged:\" + a.AffectedColumns[0].ColumnKey + \":\" + a.IsFixed); }\n" +
                "void Page_PreRender(object s, EventArgs e) { Note(\"Fixed=\" + G.Behaviors.ColumnFixing.FixedColumns.Count); }",
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Id'><Behaviors><ig:ColumnFixing /></Behaviors></ig:WebDataGrid>");
            // The same FixColumn action is posted twice, each time from the previous response.
            string fix = Action("ColumnFixing", "FixColumn", "null", "[{'columnKey':'Active','fixLocation':0}]");

            PageResponse fixedOnce = Post("grid_unfix.aspx", first, Actions(fix));
            Assert.Equal("FixedStateChanged:Active:True;Fixed=1;", LogOf(fixedOnce));
            // The fixed Active column moves to the front.
            Assert.Equal("Active,Id,Name,Price,Born", Captions(fixedOnce.Text));
            Assert.Contains("class=\"igg_HeaderCaption igg_FixedColumnHeaderCssClass\">Active", fixedOnce.Text);

            // the client sends back the fixed columns that the server gave it
            PageResponse unfixed = Post("grid_unfix.aspx", fixedOnce,
                "[[null,[[[[[0]],null,null],null],[[[[1]],null,null],null],[[null,null,null],[{'f':[1,[['Active',0]]]},null]]],[{}]],[{},[{}]],[" + fix + "]]");
            // The second fix of Active unfixes it: IsFixed is False and no fixed columns remain.
            Assert.Equal("FixedStateChanged:Active:False;Fixed=0;", LogOf(unfixed));
            // The fixed header class is gone from the markup.
            Assert.DoesNotContain("igg_FixedColumnHeaderCssClass", unfixed.Text);
        }

        [Theory]
        [InlineData("<ig:SummaryRow />", "Price", "Custom", "UnhandledCustomSummaryException]: ")]
        [InlineData("<ig:SummaryRow />", "Name", "Sum", "InvalidOperationException]: The summary Sum cannot be calculated for the column 'Name'")]
        [InlineData("<ig:VirtualScrolling />", "", "", "InvalidOperationException]: Rendering virtual scrolling with the height of the WebDataGrid not defined")]
        public void ABehaviorSetUpWrongFailsWithItsError(string behavior, string column, string summary, string exception)
        {
            // Summary plus the behavior's length keeps the names apart: grid_wrong_Custom17,
            // grid_wrong_Sum17 and grid_wrong_23.
            string name = "grid_wrong_" + summary + behavior.Length + ".aspx";
            // The page is written directly because a 500 is expected. The grid has no Height,
            // which is what the virtual scrolling case needs. The summary is added only when a
            // summary name is given.
            PageSite.Write(name, PageSite.Page(Items +
                "void Page_Load(object s, EventArgs e) { G.DataSource = Items(3);\n" +
                "  if (\"" + summary + "\" != \"\") { ColumnSummaryInfo info = new ColumnSummaryInfo(); info.ColumnKey = \"" + column + "\";\n" +
                "    info.Summaries.Add((SummaryType)Enum.Parse(typeof(SummaryType), \"" + summary + "\")); G.Behaviors.SummaryRow.ColumnSummaries.Add(info); }\n" +
                "  G.DataBind(); }",
                PageSite.LogLiteral + "<ig:WebDataGrid ID='G' runat='server' DataKeyFields='Id'><Behaviors>" + behavior + "</Behaviors></ig:WebDataGrid>", Imports));
            PageResponse r = PageSite.Get(name);

            Assert.Equal(500, r.Status);
            // The text is HTML-decoded first, so the quotes in the expected message compare with
            // the error page.
            Assert.True(System.Web.HttpUtility.HtmlDecode(r.Text).Contains(exception), PageSite.Error(r));
        }

        [Fact]
        public void AFilteredQueryShowsTheMatchingRowsOfTheRequestedPage()
        {
            // The source is a queryable over the list, and page index 1 and the Active filter are
            // set on the first request.
            PageResponse first = Get("grid_query_paged.aspx",
                "void Page_Load(object s, EventArgs e) { G.DataSource = System.Linq.Queryable.AsQueryable(ItemList(12));\n" +
                "  if (!IsPostBack) { G.Behaviors.Paging.PageIndex = 1; ColumnFilter f = new ColumnFilter(G); f.ColumnKey = \"Active\"; f.Condition = new RuleBoolNode(BooleanFilterRules.True); G.Behaviors.Filtering.ColumnFilters.Add(f); }\n" +
                "  G.DataBind(); }",
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Id'><Behaviors><ig:Paging PageSize='4' /><ig:Filtering /></Behaviors></ig:WebDataGrid>");

            // Active keeps 2, 4, 6, 8, 10 and 12. The second page of four holds 10 and 12, so the
            // filter runs before paging.
            Assert.Equal("10,12", Ids(first.Text));
        }

        [Fact]
        public void ASourcePagedByItsDataSourceControlShowsTheRequestedPageUnderExcelStyleFiltering()
        {
            // Select returns a slice when maximumRows is above zero, and the whole list otherwise.
            // Count reports 12.
            PageResponse first = Get("grid_ods_paged.aspx",
                "public class Store {\n" +
                "  public List<Item> Select(int startRowIndex, int maximumRows) { List<Item> l = ItemList(12); return maximumRows > 0 ? l.GetRange(startRowIndex, Math.Min(maximumRows, l.Count - startRowIndex)) : l; }\n" +
                "  public int Count() { return 12; } }\n" +
                "void Page_Load(object s, EventArgs e) { if (!IsPostBack) G.Behaviors.Paging.PageIndex = 1; }",
                "<asp:ObjectDataSource ID='ODS' runat='server' TypeName='ASP.grid_ods_paged_aspx+Store' SelectMethod='Select' SelectCountMethod='Count' EnablePaging='true' />" +
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Id' DataSourceID='ODS'><Behaviors>" +
                "<ig:Paging PageSize='4' /><ig:Filtering FilterType='ExcelStyleFilter' /></Behaviors></ig:WebDataGrid>");

            // Page index 1 with a PageSize of 4 is rows 5 to 8, also under Excel-style filtering.
            Assert.Equal("5,6,7,8", Ids(first.Text));
        }

        [Fact]
        public void AnUpdateThatFailsOnOneValueLeavesTheWholeRowAsItWas()
        {
            // Price is made read-only, and the RowUpdated handler always marks the failure as
            // handled, so the page still renders.
            PageResponse first = Get("grid_update_fail.aspx",
                "static DataTable T;\n" +
                "void Page_Load(object s, EventArgs e) { if (!IsPostBack) { T = Items(5); T.Columns[\"Price\"].ReadOnly = true; } G.DataSource = T;\n" +
                "  G.RowUpdated += (o, a) => a.ExceptionHandled = true; }\n" +
                "void Page_PreRender(object s, EventArgs e) { Note(T.Rows[2][\"Name\"] + \" \" + T.Rows[2][\"Price\"]); }",
                EditingGrid);

            // Name to X comes first, then Price to 1.5, which the read-only column rejects.
            PageResponse r = Post("grid_update_fail.aspx", first, Actions(Action("EditingCore", "UpdateRow", UpdateName3,
                "[{'colIdPair':{'key':['Name'],'index':1},'value':'X'},{'colIdPair':{'key':['Price'],'index':2},'value':1.5}]")));

            // Name is still Item 3 and Price still 31.5, 3 * 10.5, so the rejected Price also
            // undid the Name that came before it.
            Assert.Equal("Item 3 31.5;", LogOf(r));
        }

        [Theory]
        [InlineData("Gone", "Price", "", "Sum = 105")]
        [InlineData("Price", "Gone", "", "Sum = 105")]
        [InlineData("Price", "", "<ColumnSettings><ig:SummaryRowSetting ColumnKey='Price' Enabled='false' /></ColumnSettings>", "")]
        public void ASummaryOfAMissingColumnOrASummaryRowSwitchedOffStillRendersTheGrid(string first, string second, string settings, string shown)
        {
            // The name combines the case's arguments, so that each case writes its own page.
            string name = "grid_summary_" + first + second + settings.Length + ".aspx";
            // Add skips an empty key, so the third case adds only the Price summary.
            string html = Get(name,
                "void Add(string key, SummaryType type) { if (key == \"\") return; ColumnSummaryInfo info = new ColumnSummaryInfo(); info.ColumnKey = key;\n" +
                "  info.Summaries.Add(type); G.Behaviors.SummaryRow.ColumnSummaries.Add(info); }\n" +
                "void Page_Load(object s, EventArgs e) { G.DataSource = Items(4); Add(\"" + first + "\", SummaryType.Sum); Add(\"" + second + "\", SummaryType.Sum); G.DataBind(); }",
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Id'><Behaviors><ig:SummaryRow>" + settings + "</ig:SummaryRow></Behaviors></ig:WebDataGrid>").Text;

            // Every case still renders all four rows.
            Assert.Equal("1,2,3,4", Ids(html));
            // Only summary cells with text and no '-' are collected. The missing column adds
            // nothing beside Price's Sum of 105, and the switched-off setting leaves none.
            Assert.Equal(shown, string.Join("|", Regex.Matches(html, "<th class=\"igg_Summary\"[^>]*>([^<-]+)</th>").Cast<Match>().Select(m => m.Groups[1].Value)));
        }

        [Fact]
        public void AHeaderClassSetInCodeAfterTheBindingShowsOnTheHeader()
        {
            // The header's CssClass is set after DataBind.
            string html = Get("grid_header_class.aspx",
                "void Page_Load(object s, EventArgs e) { G.DataSource = Items(2); G.DataBind(); G.Columns[\"Name\"].Header.CssClass = \"nameHeader\"; }",
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Id' AutoGenerateColumns='false'><Columns>" +
                "<ig:BoundDataField DataFieldName='Id' Key='Id'><Header Text='Id' /></ig:BoundDataField>" +
                "<ig:BoundDataField DataFieldName='Name' Key='Name'><Header Text='Name' /></ig:BoundDataField></Columns></ig:WebDataGrid>").Text;

            // The class set in code is added after the caption class on Name's header.
            Assert.Contains("class=\"igg_HeaderCaption nameHeader\" style=\"\" title=\"\">Name</th>", html);
            // Id's header keeps only the caption class.
            Assert.Contains("class=\"igg_HeaderCaption\" style=\"\" title=\"\">Id</th>", html);
        }

        [Fact]
        public void AGridWithAHeightGivesItsHeaderAndFooterRowsTheScrollbarIntersectionCell()
        {
            string html = Get("grid_intersection.aspx",
                "void Page_Load(object s, EventArgs e) { G.DataSource = Items(3); G.DataBind(); }",
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Id' ShowFooter='true' />").Text;

            // Header and footer each get exactly one intersection cell, which follows their table
            // inside a cell marked vsb with display:none.
            foreach (string area in new[] { "Header", "Footer" })
                Assert.Single(Regex.Matches(html, "</table></div></td><td data-ig=\"x:G\\.\\d+:mkr:vsb\" style=\"[^\"]*display:none;[^\"]*\">" +
                    "<table [^>]*><tr><td class=\"igg_" + area + "ScrollbarIntersection igg_ScrollbarIntersection\">&nbsp;</td></tr></table></td></tr>").Cast<Match>());
        }
    }
}
