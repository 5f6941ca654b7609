/*
 * Pages put a WebHierarchicalDataSource over tables, data readers and other data source controls,
 * and the tests check what the bound controls and direct hierarchical-view selects see. Each test
 * writes an .aspx through Write, requests it, and compares the log text that the page built up
 * through Note. The CRUD tests share Crud and CrudBody. They drive the GridView and DetailsView by
 * posting __EVENTTARGET and __EVENTARGUMENT fields built from the previous response. Markup
 * templates such as Source go through string.Format, so a test can choose the relation's parent
 * column.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Fensarix.Web.ExampleHost;
using Xunit;

namespace Fensarix.Web.Tests
{
    /// <summary>
    /// The categories that the pages' ObjectDataSource controls name (found by name in the site's bin).
    /// </summary>
    public class DataCategories
    {
        /// <summary>
        /// Row type that All returns. The ObjectDataSource reads Id and Name from its public
        /// properties, and Name becomes the node text through the TreeNodeBinding TextField.
        /// </summary>
        public class Category
        {
            public int Id { get; set; }
            public string Name { get; set; }
        }

        /// <summary>
        /// Builds a new list on each call with the same two categories as CatsTable. Their Ids, 1
        /// and 2, must match CatId in ProdsTable or the relation nests no products under them.
        /// </summary>
        public List<Category> All()
        {
            return new List<Category> { new Category { Id = 1, Name = "Fruit" }, new Category { Id = 2, Name = "Veg" } };
        }
    }

    /// <summary>
    /// The WebHierarchicalDataSource on a page: its hierarchical view through a TreeView bound to it, its
    /// flat view through a GridView and a DetailsView that change the records of the source beneath it.
    /// </summary>
    public class DataSourceTests
    {
        /// <summary>
        /// Namespaces handed to PageSite.Page for the generated page. The tests' own namespace lets
        /// the page script use DataCategories and DataPeople by their short names, as in
        /// DataPeople.Reset().
        /// </summary>
        private static readonly string[] Imports =
        {
            "System.Data", "System.Data.Common", "System.Collections.Generic", "System.ComponentModel",
            "Infragistics.Web.UI.DataSourceControls", "Fensarix.Web.Tests"
        };

        // CatsTable(): categories Id, Name; ProdsTable(): products Id, CatId, Name; Tree(): the nodes of the
        // page's TreeView "tree" as "parent[child,child];" into the log.
        private const string Data = @"
static DataTable CatsTable() {
  DataTable t = new DataTable(""Cats"");
  t.Columns.Add(""Id"", typeof(int)); t.Columns.Add(""Name"", typeof(string));
  t.Rows.Add(1, ""Fruit""); t.Rows.Add(2, ""Veg"");
  return t;
}
static DataTable ProdsTable() {
  DataTable t = new DataTable(""Prods"");
  t.Columns.Add(""Id"", typeof(int)); t.Columns.Add(""CatId"", typeof(int)); t.Columns.Add(""Name"", typeof(string));
  t.Rows.Add(10, 1, ""Apple""); t.Rows.Add(20, 2, ""Leek""); t.Rows.Add(11, 1, ""Pear"");
  return t;
}
void Note(object s) { Log.Text += s + "";""; }
void Tree(TreeNodeCollection nodes) {
  foreach (TreeNode n in nodes) {
    List<string> c = new List<string>(); foreach (TreeNode k in n.ChildNodes) c.Add(k.Text);
    Note(n.Text + ""["" + string.Join("","", c.ToArray()) + ""]"");
  }
}
";

        /// <summary>
        /// Template for a source with two views and one relation. {0} is filled by string.Format
        /// with the parent column: Id in most tests, NoSuchColumn in the failure test. Neither view
        /// sets a DataSourceID here, so each page sets DataSource or DataSourceID in Page_Init,
        /// before anything binds.
        /// </summary>
        private const string Source =
            "<ig:WebHierarchicalDataSource ID=\"whds\" runat=\"server\">\n" +
            "<DataViews><ig:DataView ID=\"Cats\" /><ig:DataView ID=\"Prods\" /></DataViews>\n" +
            "<DataRelations><ig:DataRelation ParentDataViewID=\"Cats\" ParentColumns=\"{0}\" ChildDataViewID=\"Prods\" ChildColumns=\"CatId\" /></DataRelations>\n" +
            "</ig:WebHierarchicalDataSource>\n";

        /// <summary>
        /// Views is concatenated before formatting, so the {0} placeholder in Source still works
        /// after the TreeView is appended. EnableViewState is false, so the tree's nodes come from
        /// binding on that request.
        /// </summary>
        private const string Views = Source +
            "<asp:TreeView ID=\"tree\" runat=\"server\" DataSourceID=\"whds\" EnableViewState=\"false\"><DataBindings><asp:TreeNodeBinding TextField=\"Name\" /></DataBindings></asp:TreeView>";

        /// <summary>
        /// The page script is DataBindingTests.Sqlite, then Data, then the test's script, and the
        /// log literal goes before the body. Every page can therefore call Sqlite, CatsTable,
        /// ProdsTable, Note and Tree.
        /// </summary>
        private static void Write(string name, string script, string body)
        {
            PageSite.Write(name, PageSite.Page(DataBindingTests.Sqlite + Data + script, PageSite.LogLiteral + body, Imports));
        }

        /// <summary>
        /// Both routes must give the same tree. The plain GET uses the in-page DataTables;
        /// k=controls uses an ObjectDataSource for Cats and a SqlDataSource over a SQLite copy of
        /// ProdsTable for Prods. ProdsTable rows run Apple (10, cat 1), Leek (20, cat 2), Pear (11,
        /// cat 1). Filtering by CatId 1 keeps Apple then Pear, and the SQL route orders by Id 10,
        /// 11, giving the same order.
        /// </summary>
        [Fact]
        public void HierarchicalViewGivesTheRootsAndTheChildrenThatTheRelationMatches()
        {
            // Tables in the page, or an ObjectDataSource and a SqlDataSource (whose CatId comes back as a long).
            Write("data_hier.aspx", @"
protected void Page_Init(object s, EventArgs e) {
  if (Request.QueryString[""k""] == ""controls"") {
    sds.ConnectionString = Sqlite(ProdsTable());
    whds.DataViews.FindByID(""Cats"").DataSourceID = ""ods"";
    whds.DataViews.FindByID(""Prods"").DataSourceID = ""sds"";
  } else {
    whds.DataViews.FindByID(""Cats"").DataSource = CatsTable();
    whds.DataViews.FindByID(""Prods"").DataSource = ProdsTable();
  }
}
protected void Page_PreRenderComplete(object s, EventArgs e) { Tree(tree.Nodes); }",
                "<asp:ObjectDataSource ID=\"ods\" runat=\"server\" TypeName=\"Fensarix.Web.Tests.DataCategories\" SelectMethod=\"All\" />\n" +
                "<asp:SqlDataSource ID=\"sds\" runat=\"server\" ProviderName=\"Mono.Data.Sqlite\" SelectCommand=\"SELECT * FROM Prods ORDER BY Id\" />\n" +
                string.Format(Views, "Id"));

            Assert.Equal("Fruit[Apple,Pear];Veg[Leek];", PageSite.LogOf(PageSite.GetOk("data_hier.aspx")));
            Assert.Equal("Fruit[Apple,Pear];Veg[Leek];", PageSite.LogOf(PageSite.GetOk("data_hier.aspx?k=controls")));
        }

        /// <summary>
        /// Page script shared by the CRUD and failure tests. DataPeople.Reset runs only on the
        /// first GET, so changes last across the postbacks of one test. bad=1 sets DeleteMethod to
        /// NoSuchMethod. Each -ing handler logs its name and cancels when the posted field cancel
        /// is 1. Each -ed handler logs its name plus any exception type name and marks the
        /// exception handled when handle is 1. PreRenderComplete logs the store as "Id Name" pairs
        /// after the request's changes.
        /// </summary>
        private const string Crud = @"
protected void Page_Init(object s, EventArgs e) {
  if (!IsPostBack) DataPeople.Reset();
  if (Request.QueryString[""bad""] == ""1"") ods.DeleteMethod = ""NoSuchMethod"";
}
void Ing(CancelEventArgs e, string name) { Note(name); e.Cancel = Request.Form[""cancel""] == ""1""; }
void Ed(WebHierarchicalDataSourceStatusEventArgs e, string name) {
  Note(name + (e.Exception == null ? """" : "":"" + e.Exception.GetType().Name));
  e.ExceptionHandled = Request.Form[""handle""] == ""1"";
}
protected void W_Inserting(object s, WebHierarchicalDataSourceInsertEventArgs e) { Ing(e, ""Inserting""); }
protected void W_Updating(object s, WebHierarchicalDataSourceUpdateEventArgs e) { Ing(e, ""Updating""); }
protected void W_Deleting(object s, WebHierarchicalDataSourceDeleteEventArgs e) { Ing(e, ""Deleting""); }
protected void W_Inserted(object s, WebHierarchicalDataSourceStatusEventArgs e) { Ed(e, ""Inserted""); }
protected void W_Updated(object s, WebHierarchicalDataSourceStatusEventArgs e) { Ed(e, ""Updated""); }
protected void W_Deleted(object s, WebHierarchicalDataSourceStatusEventArgs e) { Ed(e, ""Deleted""); }
protected void Page_PreRenderComplete(object s, EventArgs e) {
  Note(""store="" + string.Join("","", DataPeople.Store.ConvertAll(p => p.Id + "" "" + p.Name).ToArray()));
}";

        /// <summary>
        /// One ObjectDataSource over DataPeople is wrapped by whds as the single view People. The
        /// GridView, DetailsView and WebDataGrid all bind to that view by DataMember, so their
        /// changes go through whds and raise its events. DataKeyNames Id gives the GridView the key
        /// for Update and Delete. Id is read-only when editing, while the DetailsView starts in
        /// Insert mode with both fields editable.
        /// </summary>
        private const string CrudBody =
            "<asp:ObjectDataSource ID=\"ods\" runat=\"server\" TypeName=\"Fensarix.Web.Tests.DataPeople\" SelectMethod=\"All\" InsertMethod=\"Insert\" UpdateMethod=\"Update\" DeleteMethod=\"Delete\" />\n" +
            "<ig:WebHierarchicalDataSource ID=\"whds\" runat=\"server\" OnInserting=\"W_Inserting\" OnInserted=\"W_Inserted\" OnUpdating=\"W_Updating\" OnUpdated=\"W_Updated\" OnDeleting=\"W_Deleting\" OnDeleted=\"W_Deleted\">\n" +
            "<DataViews><ig:DataView ID=\"People\" DataSourceID=\"ods\" /></DataViews></ig:WebHierarchicalDataSource>\n" +
            "<asp:GridView ID=\"gv\" runat=\"server\" DataSourceID=\"whds\" DataMember=\"People\" DataKeyNames=\"Id\" AutoGenerateColumns=\"false\" AutoGenerateEditButton=\"true\" AutoGenerateDeleteButton=\"true\">\n" +
            "<Columns><asp:BoundField DataField=\"Id\" ReadOnly=\"true\" /><asp:BoundField DataField=\"Name\" /></Columns></asp:GridView>\n" +
            "<asp:DetailsView ID=\"dv\" runat=\"server\" DataSourceID=\"whds\" DataMember=\"People\" DefaultMode=\"Insert\" AutoGenerateRows=\"false\" AutoGenerateInsertButton=\"true\">\n" +
            "<Fields><asp:BoundField DataField=\"Id\" /><asp:BoundField DataField=\"Name\" /></Fields></asp:DetailsView>\n" +
            "<ig:WebDataGrid ID=\"wg\" runat=\"server\" DataSourceID=\"whds\" DataMember=\"People\" AutoGenerateColumns=\"true\" />";

        /// <summary>
        /// Form fields for a postback: __EVENTTARGET names the control and __EVENTARGUMENT the
        /// command, such as Delete$0 for row 0. cancel defaults to "0", so the -ing handlers let
        /// the change go ahead.
        /// </summary>
        private static Dictionary<string, string> Command(string target, string argument, string cancel = "0")
        {
            return new Dictionary<string, string> { { "__EVENTTARGET", target }, { "__EVENTARGUMENT", argument }, { "cancel", cancel } };
        }

        /// <summary>The target of the postback link with the given text.</summary>
        private static string Link(PageResponse r, string text)
        {
            // Matches an anchor whose text is exactly the given word and whose __doPostBack call
            // has an empty argument. It returns the target between the HTML-encoded quotes, and
            // the target cannot contain an ampersand.
            return Regex.Match(r.Text, "__doPostBack\\(&#39;([^&]*)&#39;,&#39;&#39;\\)[^>]*>" + text + "<").Groups[1].Value;
        }

        [Fact]
        public void FlatViewSelectsAndChangesTheSourceBeneathWithItsEventsInOrder()
        {
            Write("data_crud.aspx", Crud, CrudBody);
            // The first GET resets the store, so it starts with Ann and Bob.
            PageResponse r = PageSite.GetOk("data_crud.aspx");
            Assert.Equal("store=1 Ann,2 Bob;", PageSite.LogOf(r));
            Assert.Equal(2, Regex.Matches(r.Text, ">Ann<[\\s\\S]*?>Bob<").Count); // the GridView and the WebDataGrid

            // Delete$0 with cancel=1 logs Deleting but no Deleted, and Ann stays in the store.
            r = PageSite.PostOk("data_crud.aspx", r, Command("gv", "Delete$0", "1"));
            Assert.Equal("Deleting;store=1 Ann,2 Bob;", PageSite.LogOf(r));
            // The same command without cancel deletes row 0, which is Ann. Only 2 Bob is left, and
            // the re-bound grids no longer show Ann.
            r = PageSite.PostOk("data_crud.aspx", r, Command("gv", "Delete$0"));
            Assert.Equal("Deleting;Deleted;store=2 Bob;", PageSite.LogOf(r));
            Assert.DoesNotContain(">Ann<", r.Text);

            // Edit$0 now opens Bob's row. The generated name of its text box is found by its
            // current value, so the update can post Bea under that name through the Update link's
            // target.
            r = PageSite.PostOk("data_crud.aspx", r, Command("gv", "Edit$0"));
            string name = Regex.Match(r.Text, "<input type=\"text\" value=\"Bob\" name=\"([^\"]*)\"").Groups[1].Value;
            Dictionary<string, string> update = Command(Link(r, "Update"), "");
            update[name] = "Bea";
            r = PageSite.PostOk("data_crud.aspx", r, update);
            Assert.Equal("Updating;Updated;store=2 Bea;", PageSite.LogOf(r));

            // In Insert mode the DetailsView renders its two text boxes in field order, Id then
            // Name, with names beginning "dv". Posting 3 and Cy through the Insert link adds Cy
            // after Bea.
            Dictionary<string, string> insert = Command(Link(r, "Insert"), "");
            MatchCollection fields = Regex.Matches(r.Text, "<input type=\"text\" name=\"(dv[^\"]*)\"");
            insert[fields[0].Groups[1].Value] = "3";
            insert[fields[1].Groups[1].Value] = "Cy";
            r = PageSite.PostOk("data_crud.aspx", r, insert);
            Assert.Equal("Inserting;Inserted;store=2 Bea,3 Cy;", PageSite.LogOf(r));
        }

        /// <summary>
        /// The views read data readers here. Roots come from selecting the view with an empty path,
        /// and children from GetHierarchyData(o).GetChildren(). Item logs each object's runtime
        /// type name and reads Name through ITypedList, so the assertion checks the item type as
        /// well as the nesting.
        /// </summary>
        [Fact]
        public void DataReaderViewsAreReadThroughDataReaderWebHierarchyData()
        {
            Write("data_reader.aspx", @"
protected void Page_Init(object s, EventArgs e) {
  whds.DataViews.FindByID(""Cats"").DataSource = CatsTable().CreateDataReader();
  whds.DataViews.FindByID(""Prods"").DataSource = ProdsTable().CreateDataReader();
}
static string Item(object o) { return o.GetType().Name + "" "" + ((ITypedList)o).GetItemProperties(null)[""Name""].GetValue(o); }
protected void Page_PreRenderComplete(object s, EventArgs e) {
  IHierarchicalEnumerable roots = ((IHierarchicalDataSource)whds).GetHierarchicalView("""").Select();
  foreach (object o in roots) {
    List<string> c = new List<string>(); foreach (object k in roots.GetHierarchyData(o).GetChildren()) c.Add(Item(k));
    Note(Item(o) + ""["" + string.Join("","", c.ToArray()) + ""]"");
  }
}", string.Format(Source, "Id"));

            Assert.Equal(
                "DataReaderWebHierarchyData Fruit[DataReaderWebHierarchyData Apple,DataReaderWebHierarchyData Pear];" +
                "DataReaderWebHierarchyData Veg[DataReaderWebHierarchyData Leek];", PageSite.LogOf(PageSite.GetOk("data_reader.aspx")));
        }

        [Fact]
        public void PathOfARecordGivesTheChildrenOfEachRelationByItsOwnKeysWhenAnEarlierChildViewHasNoData()
        {
            // Cats has two relations: by Name to Tags, whose select is cancelled (no data), then by Id to
            // Prods. The path of a root ("Cats/Fruit~/~1") is selected again, as load on demand does.
            Write("data_path.aspx", @"
protected void NoTags(object s, SqlDataSourceSelectingEventArgs e) { e.Cancel = true; }
protected void Page_Init(object s, EventArgs e) {
  whds.DataViews.FindByID(""Cats"").DataSource = CatsTable();
  whds.DataViews.FindByID(""Prods"").DataSource = ProdsTable();
}
protected void Page_PreRenderComplete(object s, EventArgs e) {
  IHierarchicalEnumerable roots = ((IHierarchicalDataSource)whds).GetHierarchicalView("""").Select();
  List<string> paths = new List<string>(); foreach (object o in roots) paths.Add(roots.GetHierarchyData(o).Path);
  foreach (string path in paths) {
    List<string> c = new List<string>();
    foreach (object k in ((IHierarchicalDataSource)whds).GetHierarchicalView(path).Select()) c.Add(DataBinder.Eval(k, ""Name"") + """");
    Note(path + ""["" + string.Join("","", c.ToArray()) + ""]"");
  }
}",
                "<asp:SqlDataSource ID=\"tags\" runat=\"server\" ProviderName=\"Mono.Data.Sqlite\" SelectCommand=\"SELECT 1\" OnSelecting=\"NoTags\" />\n" +
                "<ig:WebHierarchicalDataSource ID=\"whds\" runat=\"server\">\n" +
                "<DataViews><ig:DataView ID=\"Cats\" /><ig:DataView ID=\"Tags\" DataSourceID=\"tags\" /><ig:DataView ID=\"Prods\" /></DataViews>\n" +
                "<DataRelations><ig:DataRelation ParentDataViewID=\"Cats\" ParentColumns=\"Name\" ChildDataViewID=\"Tags\" ChildColumns=\"Name\" />\n" +
                "<ig:DataRelation ParentDataViewID=\"Cats\" ParentColumns=\"Id\" ChildDataViewID=\"Prods\" ChildColumns=\"CatId\" /></DataRelations>\n" +
                "</ig:WebHierarchicalDataSource>");

            // Each root's path carries the view ID, the root's Name and its Id key, as logged.
            // Selecting that path again still yields the Prods children by Id, even though the
            // earlier Tags relation returned nothing.
            Assert.Equal("Cats/Fruit~/~1[Apple,Pear];Cats/Veg~/~2[Leek];", PageSite.LogOf(PageSite.GetOk("data_path.aspx")));
        }

        [Fact]
        public void RelationNamingAColumnThatTheDataLacksFailsWithItsOwnError()
        {
            Write("data_badrel.aspx", @"
protected void Page_Init(object s, EventArgs e) {
  whds.DataViews.FindByID(""Cats"").DataSource = CatsTable();
  whds.DataViews.FindByID(""Prods"").DataSource = ProdsTable();
}", string.Format(Views, "NoSuchColumn"));
            // Get rather than GetOk, because a 500 is expected. The message names the source and
            // the missing column and is HTML-encoded in the error page.
            PageResponse r = PageSite.Get("data_badrel.aspx");

            Assert.Equal(500, r.Status);
            Assert.Contains("A data relation of &#39;whds&#39; is not valid: &#39;NoSuchColumn&#39; was not found.", r.Text);
        }

        // Rules and error paths

        [Fact]
        public void SelfRelationGivesTheRecordsWithoutParentAsRootsAndNestsTheRest()
        {
            Write("data_self.aspx", @"
protected void Page_Init(object s, EventArgs e) {
  DataTable t = new DataTable();
  t.Columns.Add(""Id"", typeof(int)); t.Columns.Add(""Boss"", typeof(int)); t.Columns.Add(""Name"", typeof(string));
  t.Rows.Add(1, DBNull.Value, ""Ada""); t.Rows.Add(2, 1, ""Ben""); t.Rows.Add(3, 2, ""Cal""); t.Rows.Add(4, DBNull.Value, ""Dee"");
  whds.DataViews.FindByID(""Emp"").DataSource = t;
}
protected void Page_PreRenderComplete(object s, EventArgs e) { Tree(tree.Nodes); Tree(tree.Nodes[0].ChildNodes); }",
                "<ig:WebHierarchicalDataSource ID=\"whds\" runat=\"server\"><DataViews><ig:DataView ID=\"Emp\" /></DataViews>\n" +
                "<DataRelations><ig:DataRelation ParentDataViewID=\"Emp\" ParentColumns=\"Id\" ChildDataViewID=\"Emp\" ChildColumns=\"Boss\" /></DataRelations></ig:WebHierarchicalDataSource>\n" +
                "<asp:TreeView ID=\"tree\" runat=\"server\" DataSourceID=\"whds\" EnableViewState=\"false\"><DataBindings><asp:TreeNodeBinding TextField=\"Name\" /></DataBindings></asp:TreeView>");

            // Ada (1) and Dee (4) have a DBNull Boss, so they are the roots. Ben (Boss 1) nests
            // under Ada and Cal (Boss 2) under Ben. The second Tree call walks Ada's children and
            // logs Ben[Cal], which shows nesting past one level.
            Assert.Equal("Ada[Ben];Dee[];Ben[Cal];", PageSite.LogOf(PageSite.GetOk("data_self.aspx")));
        }

        [Fact]
        public void ViewsAndRelationsAddedInCodeComeBackFromViewStateOnPostBack()
        {
            Write("data_views_state.aspx", @"
protected void Page_Load(object s, EventArgs e) {
  if (!IsPostBack) {
    whds.DataViews.Add(new Infragistics.Web.UI.DataSourceControls.DataView(""Cats"", """"));
    whds.DataViews.Add(new Infragistics.Web.UI.DataSourceControls.DataView(""Prods"", """"));
    whds.DataRelations.Add(new Infragistics.Web.UI.DataSourceControls.DataRelation(""Cats"", new[] { ""Id"" }, ""Prods"", new[] { ""CatId"" }));
  }
  whds.DataViews.FindByID(""Cats"").DataSource = CatsTable();
  whds.DataViews.FindByID(""Prods"").DataSource = ProdsTable();
}
protected void Rebind(object s, EventArgs e) { tree.DataBind(); }
protected void Page_PreRenderComplete(object s, EventArgs e) { Tree(tree.Nodes); }",
                "<ig:WebHierarchicalDataSource ID=\"whds\" runat=\"server\" />\n" +
                "<asp:TreeView ID=\"tree\" runat=\"server\" DataSourceID=\"whds\"><DataBindings><asp:TreeNodeBinding TextField=\"Name\" /></DataBindings></asp:TreeView>\n" +
                "<asp:Button ID=\"b\" runat=\"server\" Text=\"b\" OnClick=\"Rebind\" />");
            // Views and the relation are added in code only on the first GET. On the postback from
            // button b they must come back from view state before Rebind binds the tree again.
            // DataSource is set on every request.
            PageResponse first = PageSite.GetOk("data_views_state.aspx");
            Assert.Equal("Fruit[Apple,Pear];Veg[Leek];", PageSite.LogOf(first));

            Assert.Equal("Fruit[Apple,Pear];Veg[Leek];", PageSite.LogOf(PageSite.PostOk("data_views_state.aspx", first, new Dictionary<string, string> { { "b", "b" } })));
        }

        [Fact]
        public void DataSourceWithoutViewsOrAViewWithoutSourceFailsWithItsOwnError()
        {
            // Two pages: one source with no views, and one whose single view has neither
            // DataSourceID nor DataSource. Binding the tree must fail each page with its own exact
            // message.
            const string tree = "<asp:TreeView ID=\"tree\" runat=\"server\" DataSourceID=\"whds\"><DataBindings><asp:TreeNodeBinding TextField=\"Name\" /></DataBindings></asp:TreeView>";
            Write("data_noviews.aspx", "", "<ig:WebHierarchicalDataSource ID=\"whds\" runat=\"server\" />\n" + tree);
            Write("data_nosource.aspx", "", "<ig:WebHierarchicalDataSource ID=\"whds\" runat=\"server\"><DataViews><ig:DataView ID=\"Cats\" /></DataViews></ig:WebHierarchicalDataSource>\n" + tree);

            PageResponse r = PageSite.Get("data_noviews.aspx");
            Assert.Equal(500, r.Status);
            Assert.Contains("No data view has been added to the data source.", r.Text);
            r = PageSite.Get("data_nosource.aspx");
            Assert.Equal(500, r.Status);
            Assert.Contains("The data view has no data source: set its DataSourceID or DataSource.", r.Text);
        }

        [Fact]
        public void FailedChangeReachesTheStatusEventWhichMayHandleIt()
        {
            // The same page as the CRUD test, requested with bad=1 each time so the delete fails.
            Write("data_fail.aspx", Crud, CrudBody);
            PageResponse first = PageSite.GetOk("data_fail.aspx?bad=1");
            Dictionary<string, string> delete = Command("gv", "Delete$0");

            // Without handle the exception escapes, giving a 500. The next post is built from the
            // same first response, so it repeats the same delete from the same state.
            PageResponse r = PageSite.Post("data_fail.aspx?bad=1", first, delete);
            Assert.Equal(500, r.Status);
            delete["handle"] = "1";
            r = PageSite.PostOk("data_fail.aspx?bad=1", first, delete);
            // With handle=1 the Deleted handler sees InvalidOperationException and marks it
            // handled. The page renders and both rows remain.
            Assert.Equal("Deleting;Deleted:InvalidOperationException;store=1 Ann,2 Bob;", PageSite.LogOf(r));
        }

        [Fact]
        public void RemovingASubTreeRemovesEveryChildViewAndItsRelation()
        {
            Write("data_subtree.aspx", @"
protected void Page_Load(object s, EventArgs e) {
  whds.RemoveDataViewSubTree(""Cats"", """");
  foreach (Infragistics.Web.UI.DataSourceControls.DataView v in whds.DataViews) Note(v.ID);
  foreach (Infragistics.Web.UI.DataSourceControls.DataRelation r in whds.DataRelations) Note(r.ParentDataViewID + "">"" + r.ChildDataViewID);
  Note(""end"");
}",
                "<ig:WebHierarchicalDataSource ID=\"whds\" runat=\"server\">\n" +
                "<DataViews><ig:DataView ID=\"Cats\" /><ig:DataView ID=\"Prods\" /><ig:DataView ID=\"Tags\" /><ig:DataView ID=\"Other\" /></DataViews>\n" +
                "<DataRelations><ig:DataRelation ParentDataViewID=\"Cats\" ParentColumns=\"Id\" ChildDataViewID=\"Prods\" ChildColumns=\"CatId\" />\n" +
                "<ig:DataRelation ParentDataViewID=\"Cats\" ParentColumns=\"Id\" ChildDataViewID=\"Tags\" ChildColumns=\"CatId\" /></DataRelations>\n" +
                "</ig:WebHierarchicalDataSource>");

            // Removing the Cats subtree drops Cats, its children Prods and Tags, and both
            // relations. Other has no relation and stays. No relation line is logged, and "end"
            // shows both loops ran.
            Assert.Equal("Other;end;", PageSite.LogOf(PageSite.GetOk("data_subtree.aspx")));
        }
    }
}
