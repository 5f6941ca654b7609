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
        private const string Head =
            "<%@ Page Language=\"C#\" %>\n<%@ Import Namespace=\"System.Data\" %>\n<%@ Import Namespace=\"System.Collections.Generic\" %>\n" +
            "<%@ Import Namespace=\"Infragistics.Web.UI.GridControls\" %>\n";
        private const string Form =
            "<html><head runat=\"server\"><title>t</title></head><body><form id=\"form1\" runat=\"server\">\n" +
            "<ig:WebScriptManager ID=\"sm\" runat=\"server\" />\n" +
            "<pre>LOG[<asp:Literal ID=\"Log\" runat=\"server\" EnableViewState=\"false\" />]END</pre>\n{0}\n</form></body></html>";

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
void Note(object s) { Log.Text += s + "";""; }
static string Join(System.Collections.IEnumerable items, Func<object, object> text) {
  List<string> l = new List<string>(); foreach (object o in items) l.Add(text(o) + """"); return string.Join(""|"", l.ToArray());
}
";

        private static PageResponse Get(string name, string script, string body)
        {
            PageSite.Write(name, Head + "<script runat=\"server\">\n" + Items + script + "\n</script>\n" + string.Format(Form, body));
            PageResponse first = PageSite.Get(name);
            Assert.True(first.Status == 200, first.Text);
            return first;
        }

        /// <summary>Posts the grid's client state (JSON written with ' for ") back to the page.</summary>
        private static PageResponse Post(string name, PageResponse previous, string clientState, Dictionary<string, string> more = null)
        {
            Dictionary<string, string> fields = new Dictionary<string, string> { { "G_clientState", J(clientState) } };
            if (more != null)
                foreach (KeyValuePair<string, string> f in more)
                    fields[f.Key] = f.Value;
            return PageSite.Post(name, previous, fields);
        }

        /// <summary>A client state whose only content is the given behavior actions.</summary>
        private static string Actions(params string[] actions)
        {
            return "[[null,null,null],[{},[{}]],[" + string.Join(",", actions) + "]]";
        }

        private static string Action(string owner, string type, string id, string value, string tag = "null")
        {
            return "{'ownerName':'" + owner + "','type':'" + type + "','id':" + id + ",'value':" + value + ",'tag':" + tag + "}";
        }

        private static string J(string s)
        {
            return s.Replace('\'', '"');
        }

        private static string LogOf(PageResponse r)
        {
            Match m = Regex.Match(r.Text, @"LOG\[(.*?)\]END", RegexOptions.Singleline);
            Assert.True(m.Success, r.Text);
            return m.Groups[1].Value;
        }

        /// <summary>The cell texts of the grid's data rows, in rendered order.</summary>
        private static List<string[]> Rows(string html)
        {
            return Regex.Matches(html, "<tr data-ig=\"x:\\w+\\.\\d+:adr:\\d+:tag:[^\"]*\"[^>]*>(.*?)</tr>", RegexOptions.Singleline).Cast<Match>()
                .Select(m => Regex.Matches(m.Groups[1].Value, "<td[^>]*?(?:/>|>(.*?)</td>)", RegexOptions.Singleline).Cast<Match>()
                    .Select(c => Text(c.Groups[1].Value)).ToArray())
                .ToList();
        }

        /// <summary>The text of a cell, a check box given by its image's alternate text.</summary>
        private static string Text(string cell)
        {
            return Regex.Replace(Regex.Replace(cell, "<img[^>]*alt=\"([^\"]*)\"[^>]*>", "$1"), "<[^>]*>", "").Trim();
        }

        /// <summary>The first cell of each data row, joined by commas.</summary>
        private static string Ids(string html)
        {
            return string.Join(",", Rows(html).Select(r => r[0]));
        }

        private static string Captions(string html)
        {
            return string.Join(",", Regex.Matches(html, "<th data-ig=\"[^\"]*:hdr:1[^\"]*\"[^>]*>(.*?)</th>", RegexOptions.Singleline).Cast<Match>()
                .Select(m => Regex.Replace(m.Groups[1].Value, "<[^>]*>", "").Trim()));
        }

        private static void Dump(string name, string html)
        {
            System.IO.Directory.CreateDirectory("/tmp/gt");
            System.IO.File.WriteAllText("/tmp/gt/" + name + ".html", html);
        }

        // ---- one test per job ------------------------------------------------------------------

        [Fact]
        public void GridOverATableRendersDeclaredFieldsCaptionsAndRows()
        {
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
            Dump("fields", html);

            Assert.Equal("Number,The name,Active?,Pick,Extra,Tmpl", Captions(html));
            Assert.Contains(">foot<", html);
            List<string[]> rows = Rows(html);
            Assert.Equal(3, rows.Count);
            Assert.Equal(new[] { "1", "Item 1", "Unchecked", "Unchecked", "", "[Item 1]" }, rows[0]);
            Assert.Equal(new[] { "2", "Item 2", "Checked", "Unchecked", "", "[Item 2]" }, rows[1]);
        }

        [Fact]
        public void GridOverAListAndADataSourceControlRendersEachItem()
        {
            string html = Get("grid_sources.aspx",
                "public class Prod { public int Id { get; set; } public string Name { get; set; } }\n" +
                "public class Prods { public int Count() { return 4; } public List<Prod> Select() { var l = new List<Prod>(); for (int i = 1; i <= 4; i++) l.Add(new Prod { Id = i, Name = \"P\" + i }); return l; } }\n" +
                "void Page_Load(object s, EventArgs e) { L.DataSource = new Prods().Select(); L.DataBind(); }\n" +
                "void O_Creating(object s, ObjectDataSourceEventArgs e) { e.ObjectInstance = new Prods(); }",
                "<ig:WebDataGrid ID='L' runat='server' Height='200px' DataKeyFields='Id' />" +
                "<asp:ObjectDataSource ID='ODS' runat='server' TypeName='ASP.grid_sources_aspx+Prods' SelectMethod='Select' SelectCountMethod='Count' OnObjectCreating='O_Creating' />" +
                "<ig:WebDataGrid ID='O' runat='server' Height='200px' DataKeyFields='Id' DataSourceID='ODS' />").Text;
            Assert.Equal(new[] { "1,P1", "2,P2", "3,P3", "4,P4", "1,P1", "2,P2", "3,P3", "4,P4" }, Rows(html).Select(r => string.Join(",", r)));
        }

        [Fact]
        public void SortingOrdersTheRowsByTheColumnSetInCodeOrPostedAndFiresColumnSorted()
        {
            PageResponse first = Get("grid_sort.aspx",
                "void Page_Load(object s, EventArgs e) {\n" +
                "  G.DataSource = Items(12); G.ColumnSorted += (o, a) => Note(\"ColumnSorted:\" + a.Column.Key + \":\" + a.SortedColumns[0].SortDirection);\n" +
                "  if (!IsPostBack) G.Behaviors.Sorting.SortedColumns.Add(\"Price\", Infragistics.Web.UI.SortDirection.Descending);\n" +
                "  G.DataBind(); }",
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Id'><Behaviors><ig:Sorting /></Behaviors></ig:WebDataGrid>");
            Assert.Equal("12,11,10,9,8,7,6,5,4,3,2,1", Ids(first.Text));

            PageResponse r = Post("grid_sort.aspx", first, Actions(Action("Sorting", "Sort", "null",
                "[{'id':{'key':['Name'],'index':1},'sortDirection':1}]", "{'key':['Name'],'index':1}")));

            Assert.Equal("1,10,11,12,2,3,4,5,6,7,8,9", Ids(r.Text));
            Assert.Equal("ColumnSorted:Name:Ascending;", LogOf(r));
        }

        [Fact]
        public void FilteringKeepsTheRowsThatMatchThePostedRuleAndFiresDataFiltered()
        {
            PageResponse first = Get("grid_filter.aspx",
                "void Page_Load(object s, EventArgs e) { G.DataSource = Items(12); G.DataFiltered += (o, a) => Note(\"DataFiltered\"); G.DataBind(); }",
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Id'><Behaviors><ig:Filtering /></Behaviors></ig:WebDataGrid>");
            Assert.Equal(12, Rows(first.Text).Count);

            PageResponse r = Post("grid_filter.aspx", first, Actions(Action("Filtering", "ApplyFilter", "null",
                "[{'_columnKey':'Price','_columnType':'number','_condition':{'_rule':3,'_value':'60'}}]")));

            Assert.Equal("6,7,8,9,10,11,12", Ids(r.Text));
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
            Dump("paging", first.Text);
            Assert.Equal("11,12,13,14,15,16,17,18,19,20", Ids(first.Text));

            PageResponse r = Post("grid_paging.aspx", first, Actions(Action("Paging", "PageChange", "null", "2")));

            Assert.Equal("21,22,23,24,25", Ids(r.Text));
            Assert.Equal("PageIndexChanged:1>2;", LogOf(r));
        }

        [Fact]
        public void PostedSelectionAndActiveCellReachTheServerAndFireTheirEvents()
        {
            PageResponse first = Get("grid_select.aspx",
                "void Page_Load(object s, EventArgs e) {\n" +
                "  G.DataSource = Items(5); G.DataBind();\n" +
                "  G.CellSelectionChanged += (o, a) => Note(\"Cells:\" + a.PreviousSelectedCells.Count + \">\" + Join(a.CurrentSelectedCells, c => ((GridRecordItem)c).Text));\n" +
                "  G.RowSelectionChanged += (o, a) => Note(\"Rows:\" + Join(a.CurrentSelectedRows, x => ((GridRecord)x).DataKey[0]));\n" +
                "  G.ColumnSelectionChanged += (o, a) => Note(\"Columns:\" + Join(a.CurrentSelectedColumns, c => ((GridField)c).Key));\n" +
                "  G.ActiveCellChanged += (o, a) => Note(\"Active:\" + a.CurrentActiveCell.Text); }\n" +
                "void Page_PreRender(object s, EventArgs e) { Note(\"Server:\" + G.Behaviors.Selection.SelectedCells.Count + \"/\" + G.Behaviors.Selection.SelectedRows.Count + \"/\" + G.Behaviors.Selection.SelectedColumns.Count + \"/\" + G.Behaviors.Activation.ActiveCell.Row.Index); }",
                "<ig:WebDataGrid ID='G' runat='server' Height='300px' DataKeyFields='Id'><Behaviors>" +
                "<ig:Activation /><ig:Selection CellSelectType='Multiple' RowSelectType='Multiple' ColumnSelectType='Multiple' />" +
                "</Behaviors></ig:WebDataGrid>");

            PageResponse r = Post("grid_select.aspx", first,
                "[[null,[[[[[0]],null,null],null],[[[[2]],null,null],null]," +
                "[[null,null,null],[{'a':[1,{'rowIDPair':{'key':[2],'index':1},'columnIDPair':{'key':['Name'],'index':1}}]},null]]," +
                "[[null,null,null],[{'a':[5,[[{'key':[3],'index':2},1,'Name']]],'b':[6,[{'key':[4],'index':3}]],'c':[7,[2]]},null]]],[{}]],[{},[{}]],[]]");
            Dump("select", r.Text);

            Assert.Equal("Active:Item 2;Cells:0>Item 3;Rows:4;Columns:Price;Server:1/1/1/1;", LogOf(r));
        }
    }
}
