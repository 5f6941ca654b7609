/*
 * Checks how a WebDataGrid on a generated page gets its records from each kind of data source, and
 * which adapter class it picks for each. Every page is written through PageSite with the same
 * helper source in front of its own script, then fetched with GET or posted back. The page's Note
 * calls append to a log that LogOf reads back. DataPeople's static Store is shared by every
 * request to the site, so the pages that read it call Reset first.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Fensarix.Web.ExampleHost;
using Xunit;

namespace Fensarix.Web.Tests
{
    /// <summary>
    /// The type that the pages' ObjectDataSource controls name: the test assembly is in the site's bin,
    /// so ASP.NET finds it by name. Static, so it lives as long as the site's application.
    /// </summary>
    public class DataPeople
    {
        public class Person
        {
            public int Id { get; set; }
            public string Name { get; set; }
        }

        /// <summary>
        /// Static and public, so every request and every DataPeople instance sees the same list
        /// until Reset swaps in a new one.
        /// </summary>
        public static List<Person> Store = new List<Person>();

        public static void Reset()
        {
            // Seeds Ann with Id 1 and Bob with Id 2. The grid tests expect these rows to render in
            // that order when no sort is applied.
            Store = new List<Person> { new Person { Id = 1, Name = "Ann" }, new Person { Id = 2, Name = "Bob" } };
        }

        public List<Person> All()
        {
            // Hands out a copy, so later Insert or Delete calls on Store do not change a list that
            // a grid is already bound to. The pages' ObjectDataSource names this method as its
            // SelectMethod.
            return new List<Person>(Store);
        }

        public void Insert(int Id, string Name)
        {
            // Ids are not checked here. If two people share an Id, Update changes only the first
            // match and Delete removes both.
            Store.Add(new Person { Id = Id, Name = Name });
        }

        public void Update(int Id, string Name)
        {
            // With an Id that is not in Store, Find returns null and this line throws
            // NullReferenceException.
            Store.Find(p => p.Id == Id).Name = Name;
        }

        public void Delete(int Id)
        {
            // An unknown Id removes nothing and raises no error.
            Store.RemoveAll(p => p.Id == Id);
        }
    }

    /// <summary>
    /// Data binding through Framework/Data: a WebDataGrid on a page gets its records from each kind of
    /// data source, through the adapter that the source's kind takes.
    /// </summary>
    public class DataBindingTests
    {
        /// <summary>
        /// The namespaces the page scripts need: DataTable and DbProviderFactories for the helpers,
        /// List for the column lists, and DataPeople by its short name.
        /// </summary>
        private static readonly string[] Imports = { "System.Data", "System.Data.Common", "System.Collections.Generic", "Fensarix.Web.Tests" };

        /// <summary>
        /// Sqlite(table): a database file holding the table's rows, made through the provider that the pages'
        /// SqlDataSource controls name (Mono's Mono.Data.Sqlite); returns its connection string.
        /// </summary>
        internal const string Sqlite = @"
static string Sqlite(DataTable t) {
  string file = System.IO.Path.GetTempFileName();
  using (DbConnection c = DbProviderFactories.GetFactory(""Mono.Data.Sqlite"").CreateConnection()) {
    c.ConnectionString = ""Data Source="" + file; c.Open();
    List<string> cols = new List<string>(), ps = new List<string>();
    foreach (DataColumn col in t.Columns) { cols.Add(col.ColumnName + (col.DataType == typeof(int) ? "" INTEGER"" : "" TEXT"")); ps.Add(""@"" + col.ColumnName); }
    DbCommand create = c.CreateCommand(); create.CommandText = ""CREATE TABLE "" + t.TableName + "" ("" + string.Join("", "", cols.ToArray()) + "")""; create.ExecuteNonQuery();
    foreach (DataRow r in t.Rows) {
      DbCommand insert = c.CreateCommand(); insert.CommandText = ""INSERT INTO "" + t.TableName + "" VALUES ("" + string.Join("", "", ps.ToArray()) + "")"";
      foreach (DataColumn col in t.Columns) { DbParameter p = insert.CreateParameter(); p.ParameterName = ""@"" + col.ColumnName; p.Value = r[col]; insert.Parameters.Add(p); }
      insert.ExecuteNonQuery();
    }
  }
  return ""Data Source="" + file;
}
";

        // People(): a table Id, Name with Ann and Bob.
        private const string Data = @"
static DataTable People() {
  DataTable t = new DataTable(""People"");
  t.Columns.Add(""Id"", typeof(int)); t.Columns.Add(""Name"", typeof(string));
  t.Rows.Add(1, ""Ann""); t.Rows.Add(2, ""Bob"");
  return t;
}
static IEnumerable<DataPeople.Person> Yield() {
  foreach (DataPeople.Person p in new DataPeople().All()) yield return p;
}
void Note(object s) { Log.Text += s + "";""; }
";

        /// <summary>
        /// The helpers go ahead of the test's script, so every page can call Sqlite, People, Yield
        /// and Note. LogLiteral goes ahead of the body so the Log control that Note writes to
        /// exists.
        /// </summary>
        private static void Write(string name, string script, string body)
        {
            PageSite.Write(name, PageSite.Page(Sqlite + Data + script, PageSite.LogLiteral + body, Imports));
        }

        [Fact]
        public void EachSourceReachesTheGridThroughItsAdapter()
        {
            // The sds and ods cases only set DataSourceID in Page_Init, so the grid binds itself
            // through the named control. The sds case also needs a new SQLite file, and its
            // connection string is set here too. The other kinds set DataSource in Page_Load and
            // call DataBind explicitly. PreRender then logs the name of whichever adapter served
            // the view.
            const string script = @"
protected void Page_Init(object s, EventArgs e) {
  DataPeople.Reset();
  string k = Request.QueryString[""k""];
  if (k == ""sds"") sds.ConnectionString = Sqlite(People());
  if (k == ""ods"" || k == ""sds"") g.DataSourceID = k;
}
protected void Page_Load(object s, EventArgs e) {
  string k = Request.QueryString[""k""];
  DataTable t = People();
  if (k == ""table"") g.DataSource = t;
  if (k == ""set"") { DataSet d = new DataSet(); d.Tables.Add(t); g.DataSource = d; }
  if (k == ""view"") g.DataSource = new DataView(t);
  if (k == ""list"") g.DataSource = new DataPeople().All();
  if (k == ""enum"") g.DataSource = Yield();
  if (k == ""reader"") g.DataSource = t.CreateDataReader();
  if (g.DataSource != null) g.DataBind();
}
protected void Page_PreRender(object s, EventArgs e) { Note(g.GetDataView().DataAdapter.GetType().Name); }";
            // The SqlDataSource carries no connection string in its markup, because Page_Init
            // supplies one per request.
            const string body =
                "<asp:ObjectDataSource ID=\"ods\" runat=\"server\" TypeName=\"Fensarix.Web.Tests.DataPeople\" SelectMethod=\"All\" />\n" +
                "<asp:SqlDataSource ID=\"sds\" runat=\"server\" ProviderName=\"Mono.Data.Sqlite\" SelectCommand=\"SELECT Id, Name FROM People ORDER BY Id\" />\n" +
                "<ig:WebDataGrid ID=\"g\" runat=\"server\" AutoGenerateColumns=\"true\" DataKeyFields=\"Id\" />";
            // Each row pairs a query key with the adapter class name expected for it. DataTable,
            // DataSet and DataView all expect the same DataView adapter.
            string[,] kinds =
            {
                { "table", "DataViewDataSourceAdapter" }, { "set", "DataViewDataSourceAdapter" }, { "view", "DataViewDataSourceAdapter" },
                { "list", "ListDataSourceAdapter" }, { "enum", "EnumerableDataSourceAdapter" }, { "reader", "DataReaderDataSourceAdapter" },
                { "ods", "ObjectDataSourceAdapter" }, { "sds", "SqlDataSourceAdapter" },
            };
            // The page is written once and then requested once for each kind.
            Write("data_bind.aspx", script, body);
            for (int i = 0; i < kinds.GetLength(0); i++)
            {
                PageResponse r = PageSite.GetOk("data_bind.aspx?k=" + kinds[i, 0]);
                // The log must hold exactly one adapter name. For example, k=list must log
                // "ListDataSourceAdapter;" and nothing else.
                Assert.Equal(kinds[i, 1] + ";", PageSite.LogOf(r));
                Assert.Matches(">Ann<[\\s\\S]*>Bob<", r.Text);
            }
        }

        [Fact]
        public void GridOverADataSourceControlWithAnUnboundFieldTakesTheNewSortPostedOnALaterBind()
        {
            // The unbound field makes sorting need the sortable collection; the source is a data source
            // control, so its records come through the base data source control adapter. The page binds in
            // Page_Load, and the posted sort binds the grid again with the same adapter.
            Write("data_sort_again.aspx", @"
protected void Page_Init(object s, EventArgs e) { whds.DataViews.FindByID(""Persons"").DataSource = People(); }
protected void Page_Load(object s, EventArgs e) {
  if (!IsPostBack) g.Behaviors.Sorting.SortedColumns.Add(""Name"", Infragistics.Web.UI.SortDirection.Descending);
  g.DataBind();
}
protected void Page_PreRenderComplete(object s, EventArgs e) { Note(g.GetDataView().DataAdapter.GetType().Name); }",
                "<ig:WebHierarchicalDataSource ID=\"whds\" runat=\"server\"><DataViews><ig:DataView ID=\"Persons\" /></DataViews></ig:WebHierarchicalDataSource>\n" +
                "<ig:WebDataGrid ID=\"g\" runat=\"server\" DataSourceID=\"whds\" DataMember=\"Persons\" DataKeyFields=\"Id\" AutoGenerateColumns=\"false\"><Columns>" +
                "<ig:BoundDataField DataFieldName=\"Id\" Key=\"Id\" /><ig:BoundDataField DataFieldName=\"Name\" Key=\"Name\" /><ig:UnboundField Key=\"Extra\" />" +
                "</Columns><Behaviors><ig:Sorting /></Behaviors></ig:WebDataGrid>");
            // On the first GET, Page_Load adds a descending sort on Name, so Bob renders before
            // Ann.
            PageResponse first = PageSite.GetOk("data_sort_again.aspx");
            Assert.Equal("DataSourceControlAdapter;", PageSite.LogOf(first));
            Assert.Matches(">Bob<[\\s\\S]*>Ann<", first.Text);

            // The client state posts a Sort action on the Name column with sortDirection 1. The
            // assertion below expects this to put Ann first again on the later bind.
            PageResponse r = PageSite.PostOk("data_sort_again.aspx", first, new Dictionary<string, string> { { "g_clientState",
                "[[null,null,null],[{},[{}]],[{\"ownerName\":\"Sorting\",\"type\":\"Sort\",\"id\":null," +
                "\"value\":[{\"id\":{\"key\":[\"Name\"],\"index\":1},\"sortDirection\":1}],\"tag\":{\"key\":[\"Name\"],\"index\":1}}]]" } });
            Assert.Matches(">Ann<[\\s\\S]*>Bob<", r.Text);
        }

        // Rules and error paths

        [Fact]
        public void DataSetGivesTheTableThatTheDataMemberNamesOrFailsWithItsOwnError()
        {
            // The Other table is added first, so a grid that ignored DataMember and took the first
            // table would render Zed.
            Write("data_member.aspx", @"
protected void Page_Load(object s, EventArgs e) {
  DataSet d = new DataSet();
  DataTable other = d.Tables.Add(""Other""); other.Columns.Add(""Name""); other.Rows.Add(""Zed"");
  d.Tables.Add(People());
  g.DataMember = Request.QueryString[""m""];
  g.DataSource = d;
  g.DataBind();
}", "<ig:WebDataGrid ID=\"g\" runat=\"server\" AutoGenerateColumns=\"true\" />");

            PageResponse r = PageSite.GetOk("data_member.aspx?m=People");
            Assert.Matches(">Ann<[\\s\\S]*>Bob<", r.Text);
            Assert.DoesNotContain(">Zed<", r.Text);
            // Uses Get instead of GetOk, because an unknown member answers with status 500.
            r = PageSite.Get("data_member.aspx?m=Nothing");
            Assert.Equal(500, r.Status);
            // The apostrophes around g appear HTML-encoded as &#39; in the error page.
            Assert.Contains("The data source view of control &#39;g&#39; could not be found.", r.Text);
        }

        [Fact]
        public void RecordsComeBackFromDataViewStateOnPostBackWithoutTheSource()
        {
            // Binds only on the first GET. On a postback, Page_Load returns before any source is
            // set, so the rows must come back from the grid's data view state.
            Write("data_records_state.aspx", @"
protected void Page_Load(object s, EventArgs e) {
  if (IsPostBack) return;
  DataPeople.Reset();
  string k = Request.QueryString[""k""];
  if (k == ""table"") g.DataSource = People();
  if (k == ""list"") g.DataSource = new DataPeople().All();
  if (k == ""reader"") g.DataSource = People().CreateDataReader();
  g.DataBind();
}", "<ig:WebDataGrid ID=\"g\" runat=\"server\" AutoGenerateColumns=\"true\" EnableDataViewState=\"true\" /><asp:Button ID=\"b\" runat=\"server\" Text=\"b\" />");
            // The reader case checks that rows read once from a forward-only reader still come
            // back on the postback.
            foreach (string k in new[] { "table", "list", "reader" })
            {
                PageResponse first = PageSite.GetOk("data_records_state.aspx?k=" + k);
                // Uses Post rather than PostOk so that a non-200 answer fails with the text that
                // PageSite.Error gives.
                PageResponse r = PageSite.Post("data_records_state.aspx?k=" + k, first, new Dictionary<string, string> { { "b", "b" } });
                Assert.True(r.Status == 200, PageSite.Error(r));
                Assert.True(Regex.IsMatch(r.Text, ">Ann<[\\s\\S]*>Bob<"), k);
            }
        }
    }
}
