/*
 * Exercises the tree, the menu and the explorer bar end to end by writing .aspx pages through
 * PageSite, requesting them, then posting hand-built client state, event arguments or callback
 * fields and checking what the page's handlers logged and what markup or JSON came back. Each page
 * is built from the shared Script, a block of handlers and a control fragment whose {0} slot takes
 * extra attributes. Handlers report through Note. A full postback is therefore read with
 * PageSite.LogOf, and a callback, whose body is JSON, is read with CallbackLog from the X-Log
 * headers. Each Post is handed the response it follows up.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using Fensarix.Web.ExampleHost;
using Xunit;

namespace Fensarix.Web.Tests
{
    /// <summary>
    /// The tree, the menu and the explorer bar, on pages that post their client state back and send
    /// their callbacks as the browser does.
    /// </summary>
    public class NavigationTests
    {
        /// <summary>
        /// Namespaces the generated pages import, so the inline scripts can name DataTable,
        /// List&lt;T&gt; and the navigation control types without qualifying them.
        /// </summary>
        private static readonly string[] Imports = { "System.Data", "System.Collections.Generic", "Infragistics.Web.UI.NavigationControls" };

        // Note goes into the Log on a postback and into an X-Log header (a callback answers with JSON);
        // A is the address of a node or item; Shape lists the nodes of a tree as text, + expanded,
        // * selected, v checked, with their children in brackets.
        private const string Script =
            "void Note(object s) { Log.Text += s + \";\"; Response.AppendHeader(\"X-Log\", s.ToString()); }\n" +
            "string A(object n) { return ((Infragistics.Web.UI.IObjectBase)n).FullAddress; }\n" +
            "string Texts(List<DataTreeNode> l) { return string.Join(\",\", l.ConvertAll(n => n.Text).ToArray()); }\n" +
            "string Shape(DataTreeNodeCollection nodes) {\n" +
            "  List<string> l = new List<string>();\n" +
            "  foreach (DataTreeNode n in nodes) l.Add(n.Text + (n.Expanded ? \"+\" : \"\") + (n.Selected ? \"*\" : \"\") + (n.CheckState == CheckBoxState.Checked ? \"v\" : \"\")\n" +
            "    + (n.Nodes.Count > 0 ? \"[\" + Shape(n.Nodes) + \"]\" : \"\"));\n" +
            "  return string.Join(\",\", l.ToArray());\n}\n";

        /// <summary>
        /// Handlers that the Tree fragment wires by name, each logging one entry per raised event.
        /// Page_PreRender closes every log with the tree's Shape, so a postback's log lists the
        /// events first and the resulting tree last, e.g. "expanded 0;tree A+[A1,A2],B[B1],C;".
        /// Populate adds P1 and P2 only while the node has no children, so populating the same node
        /// again adds no duplicates.
        /// </summary>
        private const string TreeHandlers =
            "void Exp(object s, DataTreeNodeEventArgs e) { Note(\"expanded \" + A(e.Node)); }\n" +
            "void Col(object s, DataTreeNodeEventArgs e) { Note(\"collapsed \" + A(e.Node)); }\n" +
            "void Sel(object s, DataTreeSelectionEventArgs e) { Note(\"selection \" + Texts(e.OldSelectedNodes) + \"->\" + Texts(e.NewSelectedNodes)); }\n" +
            "void Chk(object s, DataTreeCheckBoxSelectionEventArgs e) { Note(\"checked \" + Texts(e.OldCheckedNodes) + \"->\" + Texts(e.NewCheckedNodes)); }\n" +
            "void Edit(object s, DataTreeNodeEventArgs e) { Note(\"text \" + A(e.Node) + \"=\" + e.Node.Text); }\n" +
            "void Click(object s, DataTreeNodeClickEventArgs e) { Note(\"click \" + A(e.Node) + \" \" + e.Button); }\n" +
            "void Drop(object s, DataTreeNodeDroppedEventArgs e) { Note(\"dropped \" + Texts(e.SourceNodes) + \" \" + e.DragDropEffect + \" \" + e.DragDropPoint + \" \" + e.DestNode.Text); }\n" +
            "void Populate(object s, DataTreeNodeEventArgs e) { Note(\"populate \" + A(e.Node)); if (e.Node.Nodes.Count == 0) { e.Node.Nodes.Add(\"P1\"); e.Node.Nodes.Add(\"P2\"); } }\n" +
            "void Page_PreRender(object s, EventArgs e) { Note(\"tree \" + Shape(tree.Nodes)); }\n";

        /// <summary>
        /// Declares three root nodes: A with A1 and A2, B with B1, and C, which has no children but
        /// is marked IsEmptyParent. Addresses are dotted zero-based indexes (A 0, A2 0.1, B1 1.0, C
        /// 2), and the populate tests aim at 2. Because of the {0} slot the text has to go through
        /// string.Format before use, even when nothing is inserted.
        /// </summary>
        private const string Tree =
            "<ig:WebDataTree ID=\"tree\" runat=\"server\" {0} OnNodeExpanded=\"Exp\" OnNodeCollapsed=\"Col\" OnSelectionChanged=\"Sel\" " +
            "OnCheckBoxSelectionChanged=\"Chk\" OnTextChanged=\"Edit\" OnNodeClick=\"Click\" OnNodeDropped=\"Drop\" OnNodePopulate=\"Populate\">\n" +
            "<Nodes><ig:DataTreeNode Text=\"A\"><Nodes><ig:DataTreeNode Text=\"A1\" /><ig:DataTreeNode Text=\"A2\" /></Nodes></ig:DataTreeNode>\n" +
            "<ig:DataTreeNode Text=\"B\"><Nodes><ig:DataTreeNode Text=\"B1\" /></Nodes></ig:DataTreeNode>\n" +
            "<ig:DataTreeNode Text=\"C\" IsEmptyParent=\"true\" /></Nodes></ig:WebDataTree>";

        /// <summary>
        /// Inline XML shared by the binding tests. The XPath selects the top-level items Home and
        /// About; Home holds News and Sport, and Sport holds Tennis, so bound nodes get the
        /// addresses 0, 0.0, 0.1, 0.1.0 and 1. The id attributes give the records the values 1 to
        /// 5.
        /// </summary>
        private const string Xml =
            "<asp:XmlDataSource ID=\"xml\" runat=\"server\" XPath=\"/menu/item\"><Data><menu>" +
            "<item id=\"1\" text=\"Home\"><item id=\"2\" text=\"News\" /><item id=\"3\" text=\"Sport\"><item id=\"4\" text=\"Tennis\" /></item></item>" +
            "<item id=\"5\" text=\"About\" /></menu></Data></asp:XmlDataSource>\n";

        /// <summary>
        /// Menu handlers log the item's address and text. Bound is wired only by the bound-menu
        /// tests, and unlike TreeHandlers there is no prerender summary, so a menu log holds
        /// nothing but raised events unless a test adds its own.
        /// </summary>
        private const string MenuHandlers =
            "void Click(object s, DataMenuItemEventArgs e) { Note(\"click \" + A(e.Item) + \" \" + e.Item.Text); }\n" +
            "void Cmd(object s, WebDataMenuCommandEventArgs e) { Note(\"command \" + e.CommandName + \" \" + A(e.Item) + \" \" + e.Item.Text); }\n" +
            "void Sel(object s, DataMenuItemEventArgs e) { Note(\"selected \" + A(e.Item)); }\n" +
            "void Bound(object s, DataMenuItemEventArgs e) { Note(\"bound \" + A(e.Item) + \"=\" + e.Item.Text); }\n";

        /// <summary>
        /// Declares the root items File, with Open and Save, and Edit. Edit is drawn by template T,
        /// whose Go button lives inside the menu's naming container; the tests therefore post it as
        /// menu$1$Go, and its ItemCommand reports item 1.
        /// </summary>
        private const string Menu =
            "<ig:WebDataMenu ID=\"menu\" runat=\"server\" {0} OnItemClick=\"Click\" OnItemCommand=\"Cmd\" OnItemSelected=\"Sel\">\n" +
            "<Items><ig:DataMenuItem Text=\"File\"><Items><ig:DataMenuItem Text=\"Open\" /><ig:DataMenuItem Text=\"Save\" /></Items></ig:DataMenuItem>\n" +
            "<ig:DataMenuItem Text=\"Edit\" TemplateId=\"T\" /></Items>\n" +
            "<Templates><ig:ItemTemplate ID=\"T\" runat=\"server\" TemplateID=\"T\"><Template><asp:Button ID=\"Go\" runat=\"server\" Text=\"Go\" CommandName=\"Go\" /></Template></ig:ItemTemplate></Templates>\n" +
            "</ig:WebDataMenu>";

        /// <summary>
        /// Explorer bar handlers. Page_PreRenderComplete ends each log with the group texts, a +
        /// after expanded ones, and the selected item if there is one, e.g. "bar Mail,Notes+
        /// selected Sent". It reads only the control named bar, so a page with a second bar still
        /// summarises the first.
        /// </summary>
        private const string BarHandlers =
            "void GExp(object s, ExplorerBarGroupEventArgs e) { Note(\"group expanded \" + e.ExplorerBarGroup.Text); }\n" +
            "void GCol(object s, ExplorerBarGroupEventArgs e) { Note(\"group collapsed \" + e.ExplorerBarGroup.Text); }\n" +
            "void Click(object s, ExplorerBarItemClickEventArgs e) { Note(\"click \" + e.Item.Text + \" \" + e.ItemType); }\n" +
            "void Sel(object s, ExplorerBarItemSelectedEventArgs e) { Note(\"selected \" + (e.OldSelectedItem == null ? \"\" : e.OldSelectedItem.Text) + \"->\" + e.NewSelectedItem.Text + \" \" + e.ItemType); }\n" +
            "void GBound(object s, ExplorerBarGroupEventArgs e) { Note(\"group \" + e.ExplorerBarGroup.Text); }\n" +
            "void IBound(object s, ExplorerBarItemEventArgs e) { Note(\"item \" + e.ExplorerBarItem.Text); }\n" +
            "void Page_PreRenderComplete(object s, EventArgs e) { List<string> l = new List<string>();\n" +
            "  foreach (ExplorerBarGroup g in bar.Groups) l.Add(g.Text + (g.Expanded ? \"+\" : \"\"));\n" +
            "  Note(\"bar \" + string.Join(\",\", l.ToArray()) + (bar.SelectedItem == null ? \"\" : \" selected \" + bar.SelectedItem.Text)); }\n";

        /// <summary>
        /// Declares two groups, Mail (Inbox, Sent) at address 0 and Notes (Today) at address 1,
        /// with their items at 0.0, 0.1 and 1.0. The tests post this control's client state under
        /// bar_tree_clientState.
        /// </summary>
        private const string Bar =
            "<ig:WebExplorerBar ID=\"bar\" runat=\"server\" {0} OnGroupExpanded=\"GExp\" OnGroupCollapsed=\"GCol\" OnItemClick=\"Click\" OnItemSelected=\"Sel\">\n" +
            "<Groups><ig:ExplorerBarGroup Text=\"Mail\"><Items><ig:ExplorerBarItem Text=\"Inbox\" /><ig:ExplorerBarItem Text=\"Sent\" /></Items></ig:ExplorerBarGroup>\n" +
            "<ig:ExplorerBarGroup Text=\"Notes\"><Items><ig:ExplorerBarItem Text=\"Today\" /></Items></ig:ExplorerBarGroup></Groups>\n" +
            "</ig:WebExplorerBar>";

        /// <summary>
        /// Puts the shared Script ahead of the test's own script and the log literal ahead of the
        /// body. Every page therefore has Note, A, Texts and Shape, and a Log control for Note to
        /// append to.
        /// </summary>
        private static void Write(string name, string script, string body)
        {
            PageSite.Write(name, PageSite.Page(Script + script, PageSite.LogLiteral + body, Imports));
        }

        /// <summary>
        /// Requests a page and fails with the response body as the message unless the status is
        /// 200, so a server error page shows up in the test output. The test that expects an error
        /// calls PageSite.Get directly for this reason.
        /// </summary>
        private static PageResponse Get(string name)
        {
            PageResponse r = PageSite.Get(name);
            Assert.True(r.Status == 200, r.Text);
            return r;
        }

        /// <summary>
        /// Posts fields as a follow-up to an earlier response, with the same status check as Get.
        /// Tests that need several independent postbacks from one starting state reuse a single
        /// earlier response, while chained steps pass the latest one.
        /// </summary>
        private static PageResponse Post(string name, PageResponse previous, Dictionary<string, string> fields)
        {
            PageResponse r = PageSite.Post(name, previous, fields);
            Assert.True(r.Status == 200, r.Text);
            return r;
        }

        /// <summary>
        /// A callback answers with JSON rather than the page, so the Log text cannot be read from
        /// it. Instead, the X-Log headers that Note adds are joined in order with ";". Unlike the
        /// Log text this has no trailing semicolon, e.g. "populate 2;tree A[A1,A2],B[B1],C[P1,P2]".
        /// </summary>
        private static string CallbackLog(PageResponse r)
        {
            return string.Join(";", r.Headers.Where(h => h.Key == "X-Log").Select(h => h.Value).ToArray());
        }

        /// <summary>The entries of a callback's returnList, one a line.</summary>
        private static string ReturnList(PageResponse r)
        {
            // Parses the callback body as a JSON object. If there is no returnList key, the
            // dictionary indexer throws and the test fails.
            Dictionary<string, object> answer = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(r.Text);
            // String entries are kept as they are, and anything else (an object or a nested array)
            // is serialised back to JSON. Assertions can therefore match both markup and
            // structured entries as plain text.
            return string.Join("\n", ((System.Collections.ArrayList)answer["returnList"]).Cast<object>().Select(o => o as string ?? new JavaScriptSerializer().Serialize(o)).ToArray());
        }

        /// <summary>The posted client state of a control: the item changes given as [address, property, value].</summary>
        private static string Changes(params string[] changes)
        {
            // Gives each change a numbered key, "0", "1" and so on in argument order. For example,
            // Changes("[\"0\",9,true]") yields [[null,null,null],[{},[{"0":["0",9,true]}]]]. Every
            // other part of the outer shape is fixed, so tests that need a different shape build
            // the string themselves.
            return "[[null,null,null],[{},[{" + string.Join(",", changes.Select((c, i) => "\"" + i + "\":" + c).ToArray()) + "}]]]";
        }

        /// <summary>A posted drag and drop: [sources], destination, effect (1 move, 2 copy), point (0 on, 1 before, 2 after).</summary>
        private static string Dropped(string sources, string dest, int effect, int point)
        {
            // Has the same outer shape as Changes but no item changes, and adds a third element
            // describing the drop. The destination is quoted here, while the sources arrive
            // already quoted: Dropped("\"0.1\"", "1", 1, 0) yields
            // [[null,null,null],[{},null],[["0.1"],"1",1,0]].
            return "[[null,null,null],[{},null],[[" + sources + "],\"" + dest + "\"," + effect + "," + point + "]]";
        }

        /// <summary>
        /// Shorthand for a post that carries a single field.
        /// </summary>
        private static Dictionary<string, string> Field(string name, string value)
        {
            return new Dictionary<string, string> { { name, value } };
        }

        #region WebDataTree

        /// <summary>
        /// Besides the log, checks that node markup carries each node's address and that the client
        /// component is created with the tree's id.
        /// </summary>
        [Fact]
        public void TreeShowsItsDeclaredNodes()
        {
            Write("nav_tree.aspx", TreeHandlers, string.Format(Tree, ""));
            PageResponse r = Get("nav_tree.aspx");

            // A first request raises no node events, so the log holds only the prerender shape.
            Assert.Equal("tree A[A1,A2],B[B1],C;", PageSite.LogOf(r));
            Assert.Contains("adr:0.1\"", r.Text);
            // The number after "tree." is matched with \d+ because this test does not pin it.
            Assert.Matches("data-ig=\"x:tree\\.\\d+:mkr:dtnContent\">A2</a>", r.Text);
            Assert.Contains("$create(Infragistics.Web.UI.WebDataTree, {\"id\":\"tree\"", r.Text);
        }

        [Fact]
        public void TreeBindsToHierarchicalDataSourcesThroughItsBindings()
        {
            // SiteMapDataSource reads Web.sitemap, so the file is written before the page is
            // requested. The url ~/Default.aspx is later expected to render as /Default.aspx, with
            // the description as the link title.
            PageSite.Write("Web.sitemap",
                "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\n<siteMap xmlns=\"http://schemas.microsoft.com/AspNet/SiteMap-File-1.0\">\n" +
                "<siteMapNode url=\"~/Default.aspx\" title=\"Start\" description=\"Home page\"><siteMapNode url=\"~/News.aspx\" title=\"Latest\" /></siteMapNode></siteMap>");
            // Binds four trees four ways: the XML source with a binding, the site map with no
            // bindings, a hierarchical data source whose two views are related on Id and CatId,
            // and a DataSet bound in code. Page_Init gives whds its tables on every request, while
            // dsTree is bound only on the first request.
            Write("nav_tree_bound.aspx",
                "DataTable CatsTable() { DataTable t = new DataTable(\"Cats\"); t.Columns.Add(\"Id\", typeof(int)); t.Columns.Add(\"Name\");\n" +
                "  t.Rows.Add(1, \"Fruit\"); t.Rows.Add(2, \"Veg\"); return t; }\n" +
                "DataTable ProdsTable() { DataTable t = new DataTable(\"Prods\"); t.Columns.Add(\"Id\", typeof(int)); t.Columns.Add(\"CatId\", typeof(int)); t.Columns.Add(\"Name\");\n" +
                "  t.Rows.Add(10, 1, \"Apple\"); t.Rows.Add(20, 2, \"Leek\"); t.Rows.Add(11, 1, \"Pear\"); return t; }\n" +
                "void Page_Init(object s, EventArgs e) {\n" +
                "  whds.DataViews.FindByID(\"Cats\").DataSource = CatsTable(); whds.DataViews.FindByID(\"Prods\").DataSource = ProdsTable();\n" +
                "  if (IsPostBack) return;\n" +
                "  DataSet ds = new DataSet(); ds.Tables.Add(CatsTable()); ds.Tables.Add(ProdsTable());\n" +
                "  ds.Relations.Add(\"CatProds\", ds.Tables[\"Cats\"].Columns[\"Id\"], ds.Tables[\"Prods\"].Columns[\"CatId\"]);\n" +
                "  dsTree.DataSource = ds; dsTree.DataMember = \"Cats\"; dsTree.DataBind();\n}\n" +
                "void Bound(object s, DataTreeNodeEventArgs e) { Note(((Control)s).ID + \" \" + A(e.Node) + \"=\" + e.Node.Text + (e.Node.Value == \"\" ? \"\" : \"/\" + e.Node.Value)); }\n",
                Xml +
                "<ig:WebDataTree ID=\"xmlTree\" runat=\"server\" DataSourceID=\"xml\" OnNodeBound=\"Bound\"><DataBindings><ig:DataTreeNodeBinding TextField=\"text\" ValueField=\"id\" /></DataBindings></ig:WebDataTree>\n" +
                "<asp:SiteMapDataSource ID=\"map\" runat=\"server\" />\n" +
                "<ig:WebDataTree ID=\"mapTree\" runat=\"server\" DataSourceID=\"map\" OnNodeBound=\"Bound\" />\n" +
                "<ig:WebHierarchicalDataSource ID=\"whds\" runat=\"server\"><DataViews><ig:DataView ID=\"Cats\" /><ig:DataView ID=\"Prods\" /></DataViews>\n" +
                "<DataRelations><ig:DataRelation ParentDataViewID=\"Cats\" ParentColumns=\"Id\" ChildDataViewID=\"Prods\" ChildColumns=\"CatId\" /></DataRelations></ig:WebHierarchicalDataSource>\n" +
                "<ig:WebDataTree ID=\"whdsTree\" runat=\"server\" DataSourceID=\"whds\" OnNodeBound=\"Bound\"><DataBindings>" +
                "<ig:DataTreeNodeBinding DataMember=\"Cats\" TextField=\"Name\" ValueField=\"Id\" /><ig:DataTreeNodeBinding DataMember=\"Prods\" TextField=\"Name\" /></DataBindings></ig:WebDataTree>\n" +
                "<ig:WebDataTree ID=\"dsTree\" runat=\"server\" OnNodeBound=\"Bound\"><DataBindings>" +
                "<ig:DataTreeNodeBinding DataMember=\"Cats\" TextField=\"Name\" /><ig:DataTreeNodeBinding DataMember=\"Prods\" TextField=\"Name\" /></DataBindings></ig:WebDataTree>");
            PageResponse r = Get("nav_tree_bound.aspx");
            // All four trees log through the same Bound handler, prefixed with the control's ID,
            // so each tree's entries can be matched separately.
            string log = PageSite.LogOf(r);

            // The rows are added as Apple, Leek, Pear, yet Apple and Pear both land under Fruit
            // ahead of Leek under Veg. Children are therefore grouped by the CatProds relation,
            // not by row position.
            Assert.Contains("dsTree 0=Fruit;dsTree 0.0=Apple;dsTree 0.1=Pear;dsTree 1=Veg;dsTree 1.0=Leek;", log);
            // Bound appends /value only when the value is non-empty, so /1 to /5 here come from
            // ValueField="id".
            Assert.Contains("xmlTree 0=Home/1;xmlTree 0.0=News/2;xmlTree 0.1=Sport/3;xmlTree 0.1.0=Tennis/4;xmlTree 1=About/5;", log);
            Assert.Contains("mapTree 0=Start;mapTree 0.0=Latest;", log);
            // With no bindings the site map tree takes text from the title, the link from the url
            // and the tooltip from the description.
            Assert.Contains("title=\"Home page\" href=\"/Default.aspx\" tabindex=\"-1\" data-ig=\"x:mapTree.2:mkr:dtnContent\">Start</a>", r.Text);
            // Only the Cats binding sets ValueField, so Fruit and Veg carry /1 and /2 and the
            // products carry no value.
            Assert.Contains("whdsTree 0=Fruit/1;whdsTree 0.0=Apple;whdsTree 0.1=Pear;whdsTree 1=Veg/2;whdsTree 1.0=Leek;", log);
        }

        [Fact]
        public void TreeTellsItsClientTheCheckBoxModeAndTheDragAndDropSwitches()
        {
            // Drag and drop is switched on by inserting DragDropSettings just before the root
            // Nodes element of the formatted fragment.
            Write("nav_tree_client_settings.aspx", TreeHandlers, string.Format(Tree, "CheckBoxMode=\"TriState\"").Replace("<Nodes><ig:DataTreeNode Text=\"A\">",
                "<DragDropSettings EnableDragDrop=\"true\" /><Nodes><ig:DataTreeNode Text=\"A\">"));
            PageResponse r = Get("nav_tree_client_settings.aspx");

            // The page is expected to send TriState as chkMode 2 and the drag-drop switch as dd
            // true. A second page without CheckBoxMode must not send chkMode at all.
            Assert.Contains("\"chkMode\":2", r.Text);
            Assert.Contains("\"dd\":true", r.Text);
            Write("nav_tree_client_plain.aspx", TreeHandlers, string.Format(Tree, ""));
            Assert.DoesNotContain("chkMode", Get("nav_tree_client_plain.aspx").Text);
        }

        [Fact]
        public void PostedExpandAndCollapseReachTheNodesAndRaiseTheirEvents()
        {
            Write("nav_tree_expand.aspx", TreeHandlers, string.Format(Tree, ""));
            // Address "0" is A. Posting true there expands it, and because the handler runs before
            // PreRender the log shows the event and then A+.
            PageResponse expanded = Post("nav_tree_expand.aspx", Get("nav_tree_expand.aspx"), Field("tree_clientState", Changes("[\"0\",9,true]")));
            Assert.Equal("expanded 0;tree A+[A1,A2],B[B1],C;", PageSite.LogOf(expanded));

            // Starts from the expanded response, so false is a real change and raises
            // NodeCollapsed, not a no-op.
            PageResponse collapsed = Post("nav_tree_expand.aspx", expanded, Field("tree_clientState", Changes("[\"0\",9,false]")));
            Assert.Equal("collapsed 0;tree A[A1,A2],B[B1],C;", PageSite.LogOf(collapsed));
        }

        [Fact]
        public void PostedSelectionRaisesSelectionChangedWithTheOldAndNewNodes()
        {
            // SelectionType is Single. The first post selects A2 (0.1) with nothing selected
            // before it, so the left side of the arrow is empty.
            Write("nav_tree_select.aspx", TreeHandlers, string.Format(Tree, "SelectionType=\"Single\""));
            PageResponse selected = Post("nav_tree_select.aspx", Get("nav_tree_select.aspx"), Field("tree_clientState", Changes("[\"0.1\",0,64]")));
            Assert.Equal("selection ->A2;tree A[A1,A2*],B[B1],C;", PageSite.LogOf(selected));

            // Posting 0 for the same property on A2, starting from the selected response, clears
            // the selection: the old list is A2 and the new one is empty.
            PageResponse cleared = Post("nav_tree_select.aspx", selected, Field("tree_clientState", Changes("[\"0.1\",0,0]")));
            Assert.Equal("selection A2->;tree A[A1,A2],B[B1],C;", PageSite.LogOf(cleared));
        }

        [Fact]
        public void PostedCheckBoxesRaiseOneCheckBoxSelectionChanged()
        {
            Write("nav_tree_check.aspx", TreeHandlers, string.Format(Tree, "CheckBoxMode=\"BiState\""));
            // Checks A1 and B in one post. Both changes surface in a single
            // CheckBoxSelectionChanged whose new list holds both nodes, and the shape marks each
            // with v.
            PageResponse r = Post("nav_tree_check.aspx", Get("nav_tree_check.aspx"), Field("tree_clientState", Changes("[\"0.0\",18,1]", "[\"1\",18,1]")));

            Assert.Equal("checked ->A1,B;tree A[A1v,A2],Bv[B1],C;", PageSite.LogOf(r));
        }

        [Fact]
        public void PostedNodeEditRaisesTextChanged()
        {
            Write("nav_tree_edit.aspx", TreeHandlers, string.Format(Tree, ""));
            // Node 1 is B. The new text is already set when TextChanged runs, so the handler logs
            // Renamed.
            PageResponse r = Post("nav_tree_edit.aspx", Get("nav_tree_edit.aspx"), Field("tree_clientState", Changes("[\"1\",4,\"Renamed\"]")));

            Assert.Equal("text 1=Renamed;tree A[A1,A2],Renamed[B1],C;", PageSite.LogOf(r));
        }

        [Fact]
        public void PostedClickRaisesNodeClick()
        {
            Write("nav_tree_click.aspx", TreeHandlers, string.Format(Tree, ""));
            // A click on A2 with button value 0, which the handler logs as "click 0.1 0".
            PageResponse r = Post("nav_tree_click.aspx", Get("nav_tree_click.aspx"), Field("tree_clientState", Changes("[\"0.1\",19,0]")));

            Assert.Equal("click 0.1 0;tree A[A1,A2],B[B1],C;", PageSite.LogOf(r));
        }

        [Fact]
        public void PopulateCallbackRaisesNodePopulateAndAnswersWithTheNewNodes()
        {
            Write("nav_tree_populate.aspx", TreeHandlers, string.Format(Tree, ""));
            // A populate callback for address 2, node C. Populate adds P1 and P2, and the answer
            // carries their markup and client records rather than a whole page.
            PageResponse r = Post("nav_tree_populate.aspx", Get("nav_tree_populate.aspx"), Field("__IGCallback_tree",
                "{\"id\":\"tree\",\"context\":{\"type\":\"populate\",\"parent\":\"2\",\"dataPath\":\"\",\"displayChain\":\"\"}}"));

            // Ends without ";" because the log comes from headers, not from the Log text.
            Assert.Equal("populate 2;tree A[A1,A2],B[B1],C[P1,P2]", CallbackLog(r));
            string list = ReturnList(r);
            // The new children are addressed under C as 2.0 and 2.1.
            Assert.Matches("adr:2\\.0\"[^>]*>.*?>P1</a>", list);
            // Matches the start of the client record serialised for P2 as it appears in the return
            // list.
            Assert.Contains("['2.1',[[163840,,,,\"P2\"", list);
            // The callback body is JSON, not an HTML page.
            Assert.DoesNotContain("<html", r.Text);
        }

        [Fact]
        public void PostedDropMovesTheNodeAndRaisesNodeDropped()
        {
            Write("nav_tree_drop.aspx", TreeHandlers, string.Format(Tree, ""));
            // Moves A2 (0.1) onto B (1) with effect 1 and point 0, which the handler logs as Move
            // and On. A2 is appended after B1 under B and removed from A.
            PageResponse r = Post("nav_tree_drop.aspx", Get("nav_tree_drop.aspx"), Field("tree_clientState", Dropped("\"0.1\"", "1", 1, 0)));

            Assert.Equal("dropped A2 Move On B;tree A[A1],B[B1,A2],C;", PageSite.LogOf(r));
        }

        #endregion

        #region WebDataMenu

        [Fact]
        public void MenuShowsItsItemsInGroupsWithTheirOrientation()
        {
            // Adds a second menu, hmenu, with horizontal group orientation, so both orientations
            // render on one page.
            Write("nav_menu.aspx", MenuHandlers, string.Format(Menu, "") + "\n" +
                "<ig:WebDataMenu ID=\"hmenu\" runat=\"server\"><GroupSettings Orientation=\"Horizontal\" />" +
                "<Items><ig:DataMenuItem Text=\"Up\" /><ig:DataMenuItem Text=\"Down\" /></Items></ig:WebDataMenu>");
            string html = Get("nav_menu.aspx").Text;

            Assert.Contains("class=\"igdm_ControlVertical\" id=\"menu\"", html);
            // File's child Save carries the vertical item class, and its text sits inside a span
            // within the link.
            Assert.Matches("adr:0\\.1\" class=\"igdm_MenuItemVertical\"[^>]*><a [^>]*><span [^>]*>Save</span>", html);
            // Edit's template button renders inside the menu's naming container as menu$1$Go,
            // where 1 is Edit's index among the root items.
            Assert.Contains("<input type=\"submit\" name=\"menu$1$Go\"", html);
            Assert.Contains("class=\"igdm_ControlHorizontal\" id=\"hmenu\"", html);
            // Root items of the horizontal menu get the HorizontalRoot class.
            Assert.Matches("adr:1\" class=\"igdm_MenuItemHorizontalRoot\"[^>]*><a [^>]*><span [^>]*>Down</span>", html);
            Assert.Contains("$create(Infragistics.Web.UI.WebDataMenu, {\"id\":\"hmenu\"", html);
        }

        [Fact]
        public void MenuShowsItsBoundItems()
        {
            Write("nav_menu_bound.aspx", MenuHandlers, Xml +
                "<ig:WebDataMenu ID=\"menu\" runat=\"server\" DataSourceID=\"xml\" OnItemBound=\"Bound\"><DataBindings><ig:DataMenuItemBinding TextField=\"text\" /></DataBindings></ig:WebDataMenu>");
            PageResponse r = Get("nav_menu_bound.aspx");

            // Bound menu items follow the same XML addressing as the bound tree, and ItemBound
            // fires once per record in document order.
            Assert.Equal("bound 0=Home;bound 0.0=News;bound 0.1=Sport;bound 0.1.0=Tennis;bound 1=About;", PageSite.LogOf(r));
            Assert.Matches("adr:0\\.1\\.0\"[^>]*><a [^>]*><span [^>]*>Tennis</span>", r.Text);
        }

        [Fact]
        public void PostedItemClickRaisesItemClickAndATemplateButtonRaisesItemCommand()
        {
            Write("nav_menu_click.aspx", MenuHandlers, string.Format(Menu, ""));
            PageResponse page = Get("nav_menu_click.aspx");

            // __EVENTTARGET names the menu, which is enough to raise ItemClick without
            // AutoPostBackFlags, as the flag test below shows.
            Assert.Equal("click 0.1 Save;", PageSite.LogOf(Post("nav_menu_click.aspx", page, new Dictionary<string, string>
            {
                { "__EVENTTARGET", "menu" }, { "menu_clientState", Changes("[\"0.1\",13,1]") },
            })));
            // Posting the template button's name from the same starting page raises ItemCommand
            // with the button's CommandName and the Edit item.
            Assert.Equal("command Go 1 Edit;", PageSite.LogOf(Post("nav_menu_click.aspx", page, Field("menu$1$Go", "Go"))));
        }

        #endregion

        #region WebExplorerBar

        [Fact]
        public void ExplorerBarShowsItsDeclaredAndBoundGroupsAndItems()
        {
            // The bound bar turns top-level XML records into groups and deeper ones into items;
            // Tennis, a grandchild, is still logged as an item. The bound events come in document
            // order, before the summary, which covers only the declared bar.
            Write("nav_bar.aspx", BarHandlers, string.Format(Bar, "") + "\n" + Xml +
                "<ig:WebExplorerBar ID=\"bound\" runat=\"server\" DataSourceID=\"xml\" OnGroupBound=\"GBound\" OnItemBound=\"IBound\">" +
                "<DataBindings><ig:ExplorerBarItemBinding TextField=\"text\" /></DataBindings></ig:WebExplorerBar>");
            PageResponse r = Get("nav_bar.aspx");

            Assert.Equal("group Home;item News;item Sport;item Tennis;group About;bar Mail,Notes;", PageSite.LogOf(r));
            Assert.Matches("adr:0\"[^>]*><div class=\"igeb_Group\">.*?<span class=\"igeb_GroupLabel\">Mail</span>", r.Text);
            Assert.Matches("adr:0\\.1\"[^>]*><div class=\"igeb_Item\"[^>]*><a [^>]*><span class=\"igeb_ItemLabel\">Sent</span>", r.Text);
            Assert.Matches("adr:1\"[^>]*><div class=\"igeb_Group\">.*?<span class=\"igeb_GroupLabel\">About</span>", r.Text);
            Assert.Contains("<span class=\"igeb_ItemLabel\">Tennis</span>", r.Text);
        }

        [Fact]
        public void PostedGroupExpandAndCollapseRaiseGroupExpandedAndGroupCollapsed()
        {
            Write("nav_bar_expand.aspx", BarHandlers, string.Format(Bar, ""));
            // Expands Notes (address 1) through the bar's posted client state, and then collapses
            // it again from the expanded response.
            PageResponse expanded = Post("nav_bar_expand.aspx", Get("nav_bar_expand.aspx"), Field("bar_tree_clientState", Changes("[\"1\",9,true]")));
            Assert.Equal("group expanded Notes;bar Mail,Notes+;", PageSite.LogOf(expanded));

            PageResponse collapsed = Post("nav_bar_expand.aspx", expanded, Field("bar_tree_clientState", Changes("[\"1\",9,false]")));
            Assert.Equal("group collapsed Notes;bar Mail,Notes;", PageSite.LogOf(collapsed));
        }

        [Fact]
        public void PostedItemClickAndSelectionRaiseItemClickAndItemSelected()
        {
            Write("nav_bar_click.aspx", BarHandlers, string.Format(Bar, ""));
            // Posts two changes on Sent in one field. The log shows ItemSelected before ItemClick,
            // and the summary then reports Sent as the bar's selected item.
            PageResponse r = Post("nav_bar_click.aspx", Get("nav_bar_click.aspx"), Field("bar_tree_clientState", Changes("[\"0.1\",0,64]", "[\"0.1\",19,0]")));

            Assert.Equal("selected ->Sent ExplorerBarItem;click Sent ExplorerBarItem;bar Mail,Notes selected Sent;", PageSite.LogOf(r));
        }

        #endregion

        #region Rules, branches and error paths

        [Fact]
        public void PostedValuesThatTheNodesAlreadyHaveRaiseNothing()
        {
            // Both selection and check boxes are enabled, so the posted select and check changes
            // are weighed against the nodes' current values.
            Write("nav_tree_same.aspx", TreeHandlers, string.Format(Tree, "SelectionType=\"Single\" CheckBoxMode=\"BiState\""));
            // Each change posts the value the node already holds: A collapsed, B's own text, A1
            // unselected and C unchecked. Nothing differs, so no handler fires and only the shape
            // is logged.
            PageResponse r = Post("nav_tree_same.aspx", Get("nav_tree_same.aspx"),
                Field("tree_clientState", Changes("[\"0\",9,false]", "[\"1\",4,\"B\"]", "[\"0.0\",0,0]", "[\"2\",18,0]")));

            Assert.Equal("tree A[A1,A2],B[B1],C;", PageSite.LogOf(r));
        }

        [Fact]
        public void InitialExpandDepthOpensTheDeclaredLevelsOnTheFirstRequestOnly()
        {
            // InitialExpandDepth 0 opens the root level on the first request, shown by the minus
            // images on A and B.
            Write("nav_tree_initial.aspx", TreeHandlers, string.Format(Tree, "InitialExpandDepth=\"0\""));
            PageResponse page = Get("nav_tree_initial.aspx");
            Assert.Matches("adr:0\" class=\"igdt_NodeHolder\"><img src=\"[^\"]*igdt_Minus.gif\"", page.Text);
            Assert.Matches("adr:1\" class=\"igdt_NodeHolder\"><img src=\"[^\"]*igdt_Minus.gif\"", page.Text);

            // After a postback collapses A, B stays open and A is not reopened, so the depth is
            // applied on the first request only.
            PageResponse collapsed = Post("nav_tree_initial.aspx", page, Field("tree_clientState", Changes("[\"0\",9,false]")));
            Assert.Matches("adr:0\" class=\"igdt_NodeHolder\"><img src=\"[^\"]*igdt_Plus.gif\"", collapsed.Text);
            Assert.Matches("adr:1\" class=\"igdt_NodeHolder\"><img src=\"[^\"]*igdt_Minus.gif\"", collapsed.Text);
        }

        [Fact]
        public void SingleBranchExpandCollapsesTheExpandedSibling()
        {
            Write("nav_tree_branch.aspx", TreeHandlers, string.Format(Tree, "EnableSingleBranchExpand=\"true\""));
            // With single-branch expand, A is opened first, then B is opened from that response.
            PageResponse first = Post("nav_tree_branch.aspx", Get("nav_tree_branch.aspx"), Field("tree_clientState", Changes("[\"0\",9,true]")));
            PageResponse second = Post("nav_tree_branch.aspx", first, Field("tree_clientState", Changes("[\"1\",9,true]")));

            // Expanding B closes A in the same postback, yet only B's event is logged, so
            // collapsing the sibling this way raises no NodeCollapsed.
            Assert.Equal("expanded 1;tree A[A1,A2],B+[B1],C;", PageSite.LogOf(second));
        }

        [Fact]
        public void DropCopiesOrPlacesBesideTheDestinationAndNeverIntoTheNodesOwnSubtree()
        {
            Write("nav_tree_drops.aspx", TreeHandlers, string.Format(Tree, ""));
            // All three drops post from this one initial page, so each case starts from the
            // declared tree.
            PageResponse page = Get("nav_tree_drops.aspx");

            // Copying B1 before A leaves B1 under B and places a copy at the root ahead of A.
            Assert.Equal("dropped B1 Copy Before A;tree B1,A[A1,A2],B[B1],C;", PageSite.LogOf(Post("nav_tree_drops.aspx", page, Field("tree_clientState", Dropped("\"1.0\"", "0", 2, 1)))));
            // Moving A1 after B takes it out of A and puts it at the root between B and C.
            Assert.Equal("dropped A1 Move After B;tree A[A2],B[B1],A1,C;", PageSite.LogOf(Post("nav_tree_drops.aspx", page, Field("tree_clientState", Dropped("\"0.0\"", "1", 1, 2)))));
            // Dropping A onto its own child A1 is still reported, but the tree is left unchanged.
            Assert.Equal("dropped A Move On A1;tree A[A1,A2],B[B1],C;", PageSite.LogOf(Post("nav_tree_drops.aspx", page, Field("tree_clientState", Dropped("\"0\"", "0.0", 1, 0)))));
        }

        [Fact]
        public void DropSentByCallbackAnswersWithTheMovedNodesOldAndNewAddresses()
        {
            Write("nav_tree_drop_cb.aspx", TreeHandlers, string.Format(Tree, ""));
            // The drop rides in the client state, while the callback field carries an empty
            // context. The answer reports A2's address before the move (0.1) and after it (1.1).
            PageResponse r = Post("nav_tree_drop_cb.aspx", Get("nav_tree_drop_cb.aspx"), new Dictionary<string, string>
            {
                { "tree_clientState", Dropped("\"0.1\"", "1", 1, 0) },
                { "__IGCallback_tree", "{\"id\":\"tree\",\"context\":{}}" },
            });

            Assert.Equal("dropped A2 Move On B;tree A[A1],B[B1,A2],C", CallbackLog(r));
            Assert.Contains("{\"initialAddress\":\"0.1\",\"newAddress\":\"1.1\"", ReturnList(r));
        }

        [Fact]
        public void NodesBelowTheDataBindDepthAreBoundOnDemandByThePopulateCallback()
        {
            // InitialDataBindDepth 1 binds the roots and their children, so Tennis under Sport is
            // not created on the first request.
            Write("nav_tree_depth.aspx",
                "void Populate(object s, DataTreeNodeEventArgs e) { Note(\"populate \" + A(e.Node)); }\n" +
                "void Page_PreRenderComplete(object s, EventArgs e) { Note(\"tree \" + Shape(tree.Nodes)); }\n",
                Xml + "<ig:WebDataTree ID=\"tree\" runat=\"server\" DataSourceID=\"xml\" InitialDataBindDepth=\"1\" OnNodePopulate=\"Populate\">" +
                "<DataBindings><ig:DataTreeNodeBinding TextField=\"text\" /></DataBindings></ig:WebDataTree>");
            PageResponse page = Get("nav_tree_depth.aspx");
            Assert.Equal("tree Home[News,Sport],About;", PageSite.LogOf(page));

            // Captures the quoted string from Sport's client record and echoes it as dataPath in
            // the populate context, so the callback can bind Sport's children.
            Match sport = Regex.Match(page.Text, "'0\\.1':\\[\\[\\d+,\"([^\"]+)\",,1,\"Sport\"");
            Assert.True(sport.Success, page.Text);
            PageResponse r = Post("nav_tree_depth.aspx", page, Field("__IGCallback_tree",
                "{\"id\":\"tree\",\"context\":{\"type\":\"populate\",\"parent\":\"0.1\",\"dataPath\":\"" + sport.Groups[1].Value + "\",\"displayChain\":\"\"}}"));

            // StartsWith is used because the shape entry that follows in the log is not checked.
            Assert.StartsWith("populate 0.1;", CallbackLog(r));
            Assert.Matches("adr:0\\.1\\.0\"[^>]*>.*?>Tennis</a>", ReturnList(r));
        }

        [Fact]
        public void BindingFormatsTheFieldsFallsBackToItsDefaultTextAndWithoutBindingsShowsTheElementNames()
        {
            // The leaf element has no text attribute, so its node takes DefaultText and its URL
            // gets an empty second field. The tree without bindings shows the XML element names
            // and no URL.
            Write("nav_tree_formats.aspx",
                "void Bound(object s, DataTreeNodeEventArgs e) { Note(((Control)s).ID + \" \" + A(e.Node) + \"=\" + e.Node.Text + \" \" + e.Node.NavigateUrl); }\n",
                "<asp:XmlDataSource ID=\"xml\" runat=\"server\" XPath=\"/menu/item\"><Data><menu><item id=\"1\" text=\"Home\"><leaf id=\"2\" /></item></menu></Data></asp:XmlDataSource>\n" +
                "<ig:WebDataTree ID=\"fmt\" runat=\"server\" DataSourceID=\"xml\" OnNodeBound=\"Bound\"><DataBindings><ig:DataTreeNodeBinding TextField=\"text\" TextFormatString=\"[{0}]\" " +
                "DefaultText=\"?\" NavigateUrlFields=\"id,text\" NavigateUrlFormatString=\"p.aspx?id={0}&amp;t={1}\" /></DataBindings></ig:WebDataTree>\n" +
                "<ig:WebDataTree ID=\"names\" runat=\"server\" DataSourceID=\"xml\" OnNodeBound=\"Bound\" />");

            // Traced for fmt 0: TextFormatString [{0}] with Home gives [Home], and the fields
            // id,text give p.aspx?id=1&t=Home. The &amp; in the attribute reaches the node as &.
            Assert.Equal("fmt 0=[Home] p.aspx?id=1&t=Home;fmt 0.0=? p.aspx?id=2&t=;names 0=item ;names 0.0=leaf ;", PageSite.LogOf(Get("nav_tree_formats.aspx")));
        }

        [Fact]
        public void EditAndClickSentByCallbackRaiseTextChangedAndNodeClick()
        {
            Write("nav_tree_cb_events.aspx", TreeHandlers, string.Format(Tree, ""));
            PageResponse page = Get("nav_tree_cb_events.aspx");

            // The edit's new text rides in the client state, and the callback context names the
            // edited address 1.
            Assert.Equal("text 1=Renamed;tree A[A1,A2],Renamed[B1],C", CallbackLog(Post("nav_tree_cb_events.aspx", page, new Dictionary<string, string>
            {
                { "tree_clientState", Changes("[\"1\",4,\"Renamed\"]") },
                { "__IGCallback_tree", "{\"id\":\"tree\",\"context\":{\"type\":\"nodeEdited\",\"adr\":\"1\"}}" },
            })));
            // The click is sent by callback alone, with the address in props1 and the button in
            // props2.
            Assert.Equal("click 0.1 0;tree A[A1,A2],B[B1],C", CallbackLog(Post("nav_tree_cb_events.aspx", page,
                Field("__IGCallback_tree", "{\"id\":\"tree\",\"context\":{\"eventName\":\"NodeClick\",\"props1\":\"0.1\",\"props2\":\"0\"}}"))));
        }

        [Fact]
        public void BoundTreeTakesPostedChangesWithAndWithoutViewState()
        {
            // This local Script hides the field of the same name inside this test. Write still
            // prepends the field, so this text comes after the shared helpers.
            const string Script =
                "void Exp(object s, DataTreeNodeEventArgs e) { Note(\"expanded \" + A(e.Node) + \" \" + e.Node.Text); }\n" +
                "void Page_PreRenderComplete(object s, EventArgs e) { Note(\"tree \" + Shape(tree.Nodes)); }\n";
            const string Body = Xml + "<ig:WebDataTree ID=\"tree\" runat=\"server\" DataSourceID=\"xml\" {0} OnNodeExpanded=\"Exp\">" +
                "<DataBindings><ig:DataTreeNodeBinding TextField=\"text\" /></DataBindings></ig:WebDataTree>";
            Write("nav_tree_bound_vs.aspx", Script, string.Format(Body, ""));
            Write("nav_tree_bound_novs.aspx", Script, string.Format(Body, "EnableViewState=\"false\""));

            // The bound tree, with view state and without it, must both rebuild Sport from the
            // data and apply the posted expansion, which reveals Tennis.
            foreach (string name in new[] { "nav_tree_bound_vs.aspx", "nav_tree_bound_novs.aspx" })
                Assert.Equal("expanded 0.1 Sport;tree Home[News,Sport+[Tennis]],About;",
                    PageSite.LogOf(Post(name, Get(name), Field("tree_clientState", Changes("[\"0.1\",9,true]")))));
        }

        [Fact]
        public void MaxDataBindDepthLeavesDeeperRecordsUnbound()
        {
            // MaxDataBindDepth 1 stops binding below the roots' children, so Tennis is absent from
            // the shape.
            Write("nav_tree_maxdepth.aspx", "void Page_PreRenderComplete(object s, EventArgs e) { Note(\"tree \" + Shape(tree.Nodes)); }\n",
                Xml + "<ig:WebDataTree ID=\"tree\" runat=\"server\" DataSourceID=\"xml\" MaxDataBindDepth=\"1\">" +
                "<DataBindings><ig:DataTreeNodeBinding TextField=\"text\" /></DataBindings></ig:WebDataTree>");

            Assert.Equal("tree Home[News,Sport],About;", PageSite.LogOf(Get("nav_tree_maxdepth.aspx")));
        }

        [Fact]
        public void PopulateCallbackWithoutViewStateFillsAStandInParent()
        {
            // With view state off, Populate receives a node whose address is empty, as "populate
            // ;" shows. The answer still places P1 and P2 at 2.0 and 2.1.
            Write("nav_tree_populate_novs.aspx", TreeHandlers, string.Format(Tree, "EnableViewState=\"false\""));
            PageResponse r = Post("nav_tree_populate_novs.aspx", Get("nav_tree_populate_novs.aspx"), Field("__IGCallback_tree",
                "{\"id\":\"tree\",\"context\":{\"type\":\"populate\",\"parent\":\"2\",\"dataPath\":\"\",\"displayChain\":\"\"}}"));

            Assert.StartsWith("populate ;", CallbackLog(r));
            string list = ReturnList(r);
            Assert.Matches("adr:2\\.0\"[^>]*>.*?>P1</a>.*adr:2\\.1\"[^>]*>.*?>P2</a>", list);
            Assert.Contains("['2.1',[[163840,,,,\"P2\"", list);
        }

        [Fact]
        public void MenuClickIsRaisedWhenTheMenuCausedThePostBackOrItsPostBackFlagIsOn()
        {
            Write("nav_menu_flag_off.aspx", MenuHandlers, string.Format(Menu, ""));
            // The second page inserts AutoPostBackFlags with ItemClick On just before the root
            // Items element.
            Write("nav_menu_flag_on.aspx", MenuHandlers, string.Format(Menu, "").Replace("<Items><ig:DataMenuItem Text=\"File\">", "<AutoPostBackFlags ItemClick=\"On\" /><Items><ig:DataMenuItem Text=\"File\">"));

            // No __EVENTTARGET is posted, so without the flag the posted click raises nothing.
            // With the flag on, the same post raises ItemClick.
            Assert.Equal("", PageSite.LogOf(Post("nav_menu_flag_off.aspx", Get("nav_menu_flag_off.aspx"), Field("menu_clientState", Changes("[\"0.1\",13,1]")))));
            Assert.Equal("click 0.1 Save;", PageSite.LogOf(Post("nav_menu_flag_on.aspx", Get("nav_menu_flag_on.aspx"), Field("menu_clientState", Changes("[\"0.1\",13,1]")))));
        }

        [Fact]
        public void ExpandingDeeperThanTheDataIsBoundIsRefused()
        {
            // InitialExpandDepth 2 is larger than InitialDataBindDepth 1, which the control
            // refuses with a 500. PageSite.Get is called directly because the Get helper would
            // fail on that status.
            Write("nav_tree_depth_bad.aspx", "", Xml +
                "<ig:WebDataTree ID=\"tree\" runat=\"server\" DataSourceID=\"xml\" InitialDataBindDepth=\"1\" InitialExpandDepth=\"2\" />");
            PageResponse r = PageSite.Get("nav_tree_depth_bad.aspx");

            Assert.Equal(500, r.Status);
            Assert.Contains("InitialExpandDepth cannot be larger than InitialDataBindDepth.", r.Text);
        }

        [Fact]
        public void ClicksPostedAsEventArgumentsRaiseNodeClickAndItemClick()
        {
            Write("nav_tree_click_arg.aspx", TreeHandlers, string.Format(Tree, ""));
            Write("nav_menu_click_arg.aspx", MenuHandlers, string.Format(Menu, ""));

            // Event arguments take the form name:address and, for the tree, a button:
            // NodeClick:1:0 clicks B with button 0, and ItemClick:0.0 clicks Open.
            Assert.Equal("click 1 0;tree A[A1,A2],B[B1],C;", PageSite.LogOf(Post("nav_tree_click_arg.aspx", Get("nav_tree_click_arg.aspx"),
                new Dictionary<string, string> { { "__EVENTTARGET", "tree" }, { "__EVENTARGUMENT", "NodeClick:1:0" } })));
            Assert.Equal("click 0.0 Open;", PageSite.LogOf(Post("nav_menu_click_arg.aspx", Get("nav_menu_click_arg.aspx"),
                new Dictionary<string, string> { { "__EVENTTARGET", "menu" }, { "__EVENTARGUMENT", "ItemClick:0.0" } })));
        }

        [Fact]
        public void MenuRaisesItemSelectedOnlyWhenTheItemBecomesSelected()
        {
            // Page_PreRender logs the menu's SelectedItem after the events, or "-" when there is
            // none.
            Write("nav_menu_select.aspx", MenuHandlers + "void Page_PreRender(object s, EventArgs e) { Note(\"menu \" + (menu.SelectedItem == null ? \"-\" : menu.SelectedItem.Text)); }\n", string.Format(Menu, ""));
            PageResponse selected = Post("nav_menu_select.aspx", Get("nav_menu_select.aspx"), Field("menu_clientState", Changes("[\"0\",0,64]")));
            Assert.Equal("selected 0;menu File;", PageSite.LogOf(selected));

            // Posting the same selection for File again, from the selected response, leaves File
            // selected but raises no ItemSelected.
            Assert.Equal("menu File;", PageSite.LogOf(Post("nav_menu_select.aspx", selected, Field("menu_clientState", Changes("[\"0\",0,64]")))));
        }

        [Fact]
        public void PopulatedChildrenOfACheckedNodeComeChecked()
        {
            Write("nav_tree_autocheck.aspx", TreeHandlers, string.Format(Tree, "CheckBoxMode=\"BiState\""));
            // Checks C first, then populates it starting from the checked response.
            PageResponse check = Post("nav_tree_autocheck.aspx", Get("nav_tree_autocheck.aspx"), Field("tree_clientState", Changes("[\"2\",18,1]")));
            PageResponse r = Post("nav_tree_autocheck.aspx", check, Field("__IGCallback_tree",
                "{\"id\":\"tree\",\"context\":{\"type\":\"populate\",\"parent\":\"2\",\"dataPath\":\"\",\"displayChain\":\"\"}}"));

            string list = ReturnList(r);
            // The assertions match the full client record of each new child, including its
            // trailing fields.
            Assert.Contains("['2.0',[[163840,,,,\"P1\",,,,,,,,,,,,,,1,]]]", list);
            Assert.Contains("['2.1',[[163840,,,,\"P2\",,,,,,,,,,,,,,1,]]]", list);
        }

        [Fact]
        public void ExplorerBarButtonsShowTheirDefaultAltTexts()
        {
            Write("nav_bar_alt.aspx", BarHandlers, string.Format(Bar, ""));
            // Expanding Notes gives its button the alt text Collapse while Mail keeps Expand, and
            // the same defaults are sent to the client.
            PageResponse r = Post("nav_bar_alt.aspx", Get("nav_bar_alt.aspx"), Field("bar_tree_clientState", Changes("[\"1\",9,true]")));

            Assert.Matches("alt=\"Expand\" class=\"igeb_GroupExpanderImage\" /><a [^>]*><span class=\"igeb_GroupLabel\">Mail<", r.Text);
            Assert.Matches("alt=\"Collapse\" class=\"igeb_GroupExpanderImage\" /><a [^>]*><span class=\"igeb_GroupLabel\">Notes<", r.Text);
            Assert.Contains("\"clpImgAlt\":\"Collapse\",\"expImgAlt\":\"Expand\"", r.Text);
        }

        [Fact]
        public void SingleExpandedExplorerBarKeepsOneGroupOpen()
        {
            Write("nav_bar_single.aspx", BarHandlers, string.Format(Bar, "GroupExpandBehavior=\"SingleExpanded\""));
            PageResponse page = Get("nav_bar_single.aspx");
            // With SingleExpanded, Mail is opened on the first request although no group is
            // declared expanded.
            Assert.Equal("bar Mail+,Notes;", PageSite.LogOf(page));

            // Expanding Notes closes Mail without logging a GroupCollapsed.
            Assert.Equal("group expanded Notes;bar Mail,Notes+;", PageSite.LogOf(Post("nav_bar_single.aspx", page, Field("bar_tree_clientState", Changes("[\"1\",9,true]")))));
        }

        [Fact]
        public void MaxDataBindDepthOffersTheDeeperRecordsOnDemand()
        {
            Write("nav_tree_maxdepth_demand.aspx",
                "void Populate(object s, DataTreeNodeEventArgs e) { Note(\"populate \" + A(e.Node)); }\n",
                Xml + "<ig:WebDataTree ID=\"tree\" runat=\"server\" DataSourceID=\"xml\" MaxDataBindDepth=\"1\" OnNodePopulate=\"Populate\">" +
                "<DataBindings><ig:DataTreeNodeBinding TextField=\"text\" /></DataBindings></ig:WebDataTree>");
            PageResponse page = Get("nav_tree_maxdepth_demand.aspx");

            // Sport, at the depth limit, has children to load on demand; News has none.
            Match sport = Regex.Match(page.Text, "'0\\.1':\\[\\[\\d+,\"([^\"]+)\",,1,\"Sport\"");
            Assert.True(sport.Success, page.Text);
            // News's record has an empty slot where Sport's has a data path string.
            Assert.Matches("'0\\.0':\\[\\[\\d+,,,,\"News\"", page.Text);
            PageResponse r = Post("nav_tree_maxdepth_demand.aspx", page, Field("__IGCallback_tree",
                "{\"id\":\"tree\",\"context\":{\"type\":\"populate\",\"parent\":\"0.1\",\"dataPath\":\"" + sport.Groups[1].Value + "\",\"displayChain\":\"\"}}"));

            Assert.StartsWith("populate 0.1", CallbackLog(r));
            Assert.Matches("adr:0\\.1\\.0\"[^>]*>.*?>Tennis</a>", ReturnList(r));
        }

        [Fact]
        public void MenuItemInsertedSelectedTakesTheSelectionAndOneInsertedUnselectedLeavesIt()
        {
            // Page_Load inserts New, unselected, at index 1; Open stays selected. It then inserts
            // Sel, selected, at the same index, pushing New to 2, and the selection moves from
            // Open to Sel.
            Write("nav_menu_insert_sel.aspx", MenuHandlers +
                "string S() { return menu.SelectedItem == null ? \"-\" : menu.SelectedItem.Text; }\n" +
                "void Page_Load(object s, EventArgs e) { Note(\"before \" + S()); DataMenuItem n = new DataMenuItem(); n.Text = \"New\"; menu.Items.Insert(1, n); Note(\"new \" + S());\n" +
                "  DataMenuItem m = new DataMenuItem(); m.Text = \"Sel\"; m.Selected = true; menu.Items.Insert(1, m); }\n" +
                "void Page_PreRender(object s, EventArgs e) { Note(\"menu \" + S()); }\n",
                string.Format(Menu, "").Replace("<ig:DataMenuItem Text=\"Open\" />", "<ig:DataMenuItem Text=\"Open\" Selected=\"true\" />"));
            PageResponse r = Get("nav_menu_insert_sel.aspx");

            Assert.Equal("before Open;new Open;menu Sel;", PageSite.LogOf(r));
            // Exactly one rendered item carries a Selected class, so Open no longer renders as
            // selected.
            Assert.Single(Regex.Matches(r.Text, "adr:[0-9.]+\" class=\"[^\"]*Selected"));
            Assert.Matches("adr:1\" class=\"igdm_MenuItemVerticalRoot igdm_MenuItemVerticalRootSelected\"[^>]*><a [^>]*><span [^>]*>Sel</span>", r.Text);
        }

        [Fact]
        public void MenuBindsRecordsWhoseImageUrlIsNull()
        {
            // Anonymous records are bound in code on the first request. About's Img is null, and
            // both records must still bind.
            Write("nav_menu_bound_img.aspx", MenuHandlers +
                "void Page_Load(object s, EventArgs e) { if (!IsPostBack) { menu.DataSource = new[] { new { Text = \"Home\", Img = \"home.png\" }, new { Text = \"About\", Img = (string)null } }; menu.DataBind(); } }\n",
                "<ig:WebDataMenu ID=\"menu\" runat=\"server\" OnItemBound=\"Bound\"><DataBindings><ig:DataMenuItemBinding TextField=\"Text\" ImageUrlField=\"Img\" /></DataBindings></ig:WebDataMenu>");
            PageResponse r = Get("nav_menu_bound_img.aspx");

            Assert.Equal("bound 0=Home;bound 1=About;", PageSite.LogOf(r));
            Assert.Contains("home.png", r.Text);
        }

        [Fact]
        public void TreeNodeInsertedWithChildrenKeepsThemAcrossAPostBack()
        {
            // Inserts N, with a child Kid, before B on the first request only.
            Write("nav_tree_insert.aspx", TreeHandlers +
                "void Page_Load(object s, EventArgs e) { if (!IsPostBack) { DataTreeNode n = new DataTreeNode(); n.Text = \"N\"; n.Nodes.Add(\"Kid\"); tree.Nodes.Insert(1, n); } }\n",
                string.Format(Tree, ""));
            PageResponse page = Get("nav_tree_insert.aspx");
            Assert.Equal("tree A[A1,A2],N[Kid],B[B1],C;", PageSite.LogOf(page));

            // The empty post runs no insertion, so N and Kid can come only from what the first
            // response carried.
            Assert.Equal("tree A[A1,A2],N[Kid],B[B1],C;", PageSite.LogOf(Post("nav_tree_insert.aspx", page, new Dictionary<string, string>())));
        }

        [Fact]
        public void PopulateCallbackWithADirtyClientStateKeepsTheOtherExpandedNodesInControlState()
        {
            // With view state off, a postback expands A, and a populate callback for C then posts
            // a hand-built client state built around the tree's property 24.
            Write("nav_tree_dirty.aspx", TreeHandlers, string.Format(Tree, "EnableViewState=\"false\""));
            PageResponse expanded = Post("nav_tree_dirty.aspx", Get("nav_tree_dirty.aspx"), Field("tree_clientState", Changes("[\"0\",9,true]")));
            PageResponse r = Post("nav_tree_dirty.aspx", expanded, new Dictionary<string, string>
            {
                // the tree's property 24 marks the client state dirty
                { "tree_clientState", "[[[[149" + string.Concat(Enumerable.Repeat(",null", 23)) + ",true]],null,null],[{},null]]" },
                { "__IGCallback_tree", "{\"id\":\"tree\",\"context\":{\"type\":\"populate\",\"parent\":\"2\",\"dataPath\":\"\",\"displayChain\":\"\"}}" },
            });
            // Takes the viewState string from the callback's JSON answer; the cast fails if that
            // entry is not a string.
            string viewState = (string)new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(r.Text)["viewState"];

            // Posting that view state over the expanded response yields both A and C expanded, so
            // A's expansion survives the callback alongside the populated C.
            Assert.Equal("tree A+[A1,A2],B[B1],C+;", PageSite.LogOf(Post("nav_tree_dirty.aspx", expanded, Field("__VIEWSTATE", viewState))));
        }

        #endregion
    }
}
