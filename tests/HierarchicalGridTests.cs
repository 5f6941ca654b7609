/*
 * Tests the hierarchical grid on the server side alone. Each test writes a page through PageSite,
 * GETs it, then POSTs hand-built client state or callback fields and checks the rendered HTML or
 * the logged notes. Script builds fresh orders and lines on every call. Note records each server
 * event both in the Log literal and in an X-Note response header; Notes reads the headers back for
 * callbacks, whose body is JSON rather than the page. RowState, Callback and Group build the form
 * fields for expansion, load-on-demand and grouping.
 */
using System.Collections.Generic;
using System.Linq;
using Fensarix.Web.ExampleHost;
using Xunit;

namespace Fensarix.Web.Tests
{
    /// <summary>
    /// The hierarchical grid, through pages that bind it to orders and their lines.
    /// </summary>
    public class HierarchicalGridTests
    {
        private static readonly string[] Imports = { "System.Data", "Infragistics.Web.UI.GridControls" };

        // The Log literal that Note() writes into, after the page's body.
        private const string LogAfterBody = "\n<asp:Literal ID=\"Log\" runat=\"server\" EnableViewState=\"false\" />";

        // Three orders (customers Acme, Bolt, Acme) with three lines each, related by OrderId; the
        // primary keys give the rows their data paths. Note() logs into the page and into a
        // response header (which callbacks keep).
        private const string Script =
            "DataSet Orders() {\n" +
            "  DataSet ds = new DataSet();\n" +
            "  DataTable o = ds.Tables.Add(\"Orders\");\n" +
            "  o.Columns.Add(\"OrderId\", typeof(int)); o.Columns.Add(\"Customer\", typeof(string));\n" +
            "  o.PrimaryKey = new[] { o.Columns[\"OrderId\"] };\n" +
            "  DataTable l = ds.Tables.Add(\"Lines\");\n" +
            "  l.Columns.Add(\"LineId\", typeof(int)); l.Columns.Add(\"OrderId\", typeof(int)); l.Columns.Add(\"Product\", typeof(string)); l.Columns.Add(\"Qty\", typeof(int));\n" +
            "  l.PrimaryKey = new[] { l.Columns[\"LineId\"] };\n" +
            "  for (int i = 1; i <= 3; i++) { o.Rows.Add(i, i == 2 ? \"Bolt\" : \"Acme\"); for (int j = 1; j <= 3; j++) l.Rows.Add(i * 10 + j, i, \"Prod \" + i + \".\" + j, j * i); }\n" +
            "  ds.Relations.Add(\"OrderLines\", o.Columns[\"OrderId\"], l.Columns[\"OrderId\"]);\n" +
            "  return ds;\n}\n" +
            "void Note(string s) { Log.Text += \"[\" + s + \"]\"; Response.AppendHeader(\"X-Note\", s); }\n" +
            "void Expanded(object s, ContainerRowEventArgs e) { Note(\"Expanded \" + e.Row.DataKey[0]); }\n" +
            "void Collapsed(object s, ContainerRowEventArgs e) { Note(\"Collapsed \" + e.Row.DataKey[0]); }\n" +
            "void Populating(object s, ContainerRowCancelEventArgs e) { Note(\"Populating \" + e.Row.DataKey[0]); e.Cancel = Request.QueryString[\"cancel\"] != null; }\n" +
            "void Populated(object s, ContainerRowEventArgs e) { Note(\"Populated \" + e.Row.DataKey[0]); }\n" +
            "void Changing(object s, GroupedColumnsChangingEventArgs e) { Note(\"Changing \" + e.Action + \" \" + e.EffectedColumns[0].ColumnKey); e.Cancel = Request.QueryString[\"cancel\"] != null; }\n" +
            "void Changed(object s, GroupedColumnsChangedEventArgs e) { Note(\"Changed \" + e.Action); }\n";

        // Binds the orders on every request; ?expand=1 expands the first order in code on the first request.
        private const string Bind =
            "protected void Page_Load(object s, EventArgs e) {\n" +
            "  H.DataSource = Orders();\n" +
            "  if (!IsPostBack && Request.QueryString[\"expand\"] != null) { H.DataBind(); H.GridView.Rows[0].Expanded = true; } }\n";

        /// <summary>
        /// A format string whose only placeholder, {0}, takes the grid's inner markup. Each of the
        /// six server events is wired to its handler in Script.
        /// </summary>
        private const string Grid =
            "<ig:WebHierarchicalDataGrid ID=\"H\" runat=\"server\" DataKeyFields=\"OrderId\" OnRowExpanded=\"Expanded\" OnRowCollapsed=\"Collapsed\"" +
            " OnRowIslandsPopulating=\"Populating\" OnRowIslandsPopulated=\"Populated\" OnGroupedColumnsChanging=\"Changing\" OnGroupedColumnsChanged=\"Changed\">{0}</ig:WebHierarchicalDataGrid>";

        private static string Page(string script, string body)
        {
            // Script comes first, so each test's own code can call Orders and Note. LogAfterBody
            // puts the Log literal after the test's body.
            return PageSite.Page(Script + script, body + LogAfterBody, Imports);
        }

        private static string GridPage(string script = Bind, string inner = "")
        {
            // By default, the page binds the orders on every request and has no inner markup.
            return Page(script, string.Format(Grid, inner));
        }

        /// <summary>The row expansion state that the client posts for the top grid view.</summary>
        private static Dictionary<string, string> RowState(int orderId, bool expanded)
        {
            // Orders 1 to 3 are rows 0 to 2, so the index is orderId - 1. For example, RowState(3,
            // true) posts key [3], index 2, expanded true for the top grid view H_ctl00.
            return new Dictionary<string, string>
            {
                { "H_ctl00_clientState", "[[null,null,null],[{},[{}]],[[{\"idPair\":{\"key\":[" + orderId + "],\"index\":" + (orderId - 1) + "},\"expanded\":" + (expanded ? "true" : "false") + "}]]]" }
            };
        }

        private static Dictionary<string, string> Callback(int orderId)
        {
            // A load-on-demand callback field for the top grid view, naming the parent row by key
            // and index. For example, Callback(2) names key [2] and index 1.
            return new Dictionary<string, string>
            {
                { "__IGCallback_H_ctl00", "{\"id\":\"H$ctl00\",\"context\":{\"type\":\"loadOnDemand\",\"parent\":{\"key\":[" + orderId + "],\"index\":" + (orderId - 1) + "}}}" }
            };
        }

        /// <summary>The grouping action that the client posts for the grid.</summary>
        private static Dictionary<string, string> Group(string bandAddress, string column)
        {
            // bandAdr "0" addresses the top band and "0_0" the Lines band under it. fireEvnt true
            // has the server raise the grouped-columns events for this change.
            return new Dictionary<string, string>
            {
                { "H_clientState", "[[null,null,null],null,[{\"type\":\"addGrpCol\",\"value\":{\"bandAdr\":\"" + bandAddress + "\",\"colKey\":\"" + column + "\",\"fireEvnt\":true}}]]" }
            };
        }

        private static string Notes(PageResponse response)
        {
            // Reads notes from the response headers, in the order the response lists them,
            // wrapping each in brackets. The headers are used because a callback's JSON body does
            // not carry the Log literal.
            return string.Concat(response.Headers.Where(h => h.Key == "X-Note").Select(h => "[" + h.Value + "]"));
        }

        #region Rendering and row islands

        [Fact]
        public void DataSetGridRendersTheOrdersWithTheLinesOfTheOrderExpandedInCode()
        {
            PageSite.Write("hgrid_render.aspx", GridPage());
            PageResponse response = PageSite.Get("hgrid_render.aspx?expand=1");
            string html = response.Text;

            Assert.Equal(200, response.Status);
            Assert.Contains(">Customer</th>", html);
            Assert.Contains("<td>Bolt</td>", html);
            // Both alt texts occur: order 1's button offers collapse, and the other orders'
            // buttons offer expand.
            Assert.Contains("alt=\"Collapse Band\"", html);
            Assert.Contains("alt=\"Expand Band\"", html);
            Assert.Contains(">Product</th>", html);
            Assert.Contains("<td>Prod 1.3</td>", html);
            // Only the expanded order's island is rendered, so order 2's lines are absent.
            Assert.DoesNotContain("Prod 2.1", html);
            Assert.Contains("Infragistics.Web.UI.WebHierarchicalDataGrid", html);
        }

        [Fact]
        public void DataSourceGridPopulatesAndExpandsTheRowThatTheClientStatePosts()
        {
            // The grid gets its data through a hierarchical data source instead. The Replace
            // inserts DataSourceID into the Grid markup ahead of DataKeyFields, and both data
            // views are filled on every request.
            PageSite.Write("hgrid_source.aspx", Page(
                "protected void Page_Load(object s, EventArgs e) {\n" +
                "  DataSet ds = Orders(); WHDS.DataViews.FindByID(\"O\").DataSource = ds.Tables[\"Orders\"]; WHDS.DataViews.FindByID(\"L\").DataSource = ds.Tables[\"Lines\"]; }\n",
                "<ig:WebHierarchicalDataSource ID=\"WHDS\" runat=\"server\"><DataViews><ig:DataView ID=\"O\" /><ig:DataView ID=\"L\" /></DataViews>" +
                "<DataRelations><ig:DataRelation ParentDataViewID=\"O\" ParentColumns=\"OrderId\" ChildDataViewID=\"L\" ChildColumns=\"OrderId\" /></DataRelations></ig:WebHierarchicalDataSource>\n" +
                string.Format(Grid.Replace("DataKeyFields", "DataSourceID=\"WHDS\" DataKeyFields"), "")));
            PageResponse first = PageSite.Get("hgrid_source.aspx");
            Assert.Contains("<td>Bolt</td>", first.Text);
            Assert.DoesNotContain("Prod 3.1", first.Text);

            // The posted state expands order 3, which the server has not populated yet, so it must
            // populate the row first.
            string html = PageSite.Post("hgrid_source.aspx", first, RowState(3, true)).Text;

            Assert.Contains("<td>Prod 3.1</td>", html);
            Assert.Contains("<td>Prod 3.3</td>", html);
            // The server populates the row before raising RowExpanded.
            Assert.Contains("[Populating 3][Populated 3][Expanded 3]", html);
        }

        [Fact]
        public void PopulateOnDemandCallbackAnswersWithTheRowIslandOfTheRow()
        {
            PageSite.Write("hgrid_lod.aspx", GridPage());
            PageResponse first = PageSite.Get("hgrid_lod.aspx");
            PageResponse answer = PageSite.Post("hgrid_lod.aspx", first, Callback(2));

            // A callback answers with JSON for the grid view H$ctl00, not with the page.
            Assert.StartsWith("{\"id\":\"H$ctl00\",\"returnList\":", answer.Text);
            Assert.Contains("rowIsland:adr:1", answer.Text);
            Assert.Contains("Prod 2.2\\u003c/td\\u003e", answer.Text);
            Assert.DoesNotContain("Prod 1.1", answer.Text);
            // The callback raises the populating events but not RowExpanded.
            Assert.Equal("[Populating 2][Populated 2]", Notes(answer));
        }

        [Fact]
        public void PostedCollapseFiresRowCollapsedAndDropsTheIsland()
        {
            PageSite.Write("hgrid_collapse.aspx", GridPage());
            PageResponse first = PageSite.Get("hgrid_collapse.aspx?expand=1");
            Assert.Contains("Prod 1.1", first.Text);

            // This is a postback, so Bind does not expand the row again, and the posted state
            // collapses order 1.
            string html = PageSite.Post("hgrid_collapse.aspx?expand=1", first, RowState(1, false)).Text;

            Assert.Contains("[Collapsed 1]", html);
            Assert.DoesNotContain("[Expanded", html);
            Assert.DoesNotContain("Prod 1.1", html);
            // The order row stays on the page after its island is dropped.
            Assert.Contains("<td>Acme</td>", html);
        }

        [Fact]
        public void CancelledPopulatingLeavesThePostedRowCollapsed()
        {
            PageSite.Write("hgrid_cancel.aspx", GridPage());
            // ?cancel makes the Populating handler set Cancel.
            PageResponse first = PageSite.Get("hgrid_cancel.aspx?cancel=1");
            string html = PageSite.Post("hgrid_cancel.aspx?cancel=1", first, RowState(2, true)).Text;

            Assert.Contains("[Populating 2]", html);
            Assert.DoesNotContain("[Populated", html);
            Assert.DoesNotContain("[Expanded", html);
            // Cancelling the populating stops both the island and the expansion.
            Assert.DoesNotContain("Prod 2.1", html);
        }

        [Fact]
        public void CancelledPopulatingAnswersTheCallbackWithCanceled()
        {
            PageSite.Write("hgrid_cancel_lod.aspx", GridPage());
            PageResponse first = PageSite.Get("hgrid_cancel_lod.aspx?cancel=1");
            PageResponse answer = PageSite.Post("hgrid_cancel_lod.aspx?cancel=1", first, Callback(2));

            Assert.Contains("\"canceled\"", answer.Text);
            Assert.DoesNotContain("Prod 2.1", answer.Text);
            // The callback stops after Populating.
            Assert.Equal("[Populating 2]", Notes(answer));
        }

        #endregion

        #region Grouping

        private const string Grouping = "<GroupingSettings EnableColumnGrouping=\"True\" />";

        [Fact]
        public void ColumnGroupedInCodeGroupsTheRowsUnderGroupRowsWithTheirCounts()
        {
            // The grouped column is added in Page_Init, ahead of the binding in Page_Load.
            PageSite.Write("hgrid_group.aspx", GridPage(Bind +
                "protected void Page_Init(object s, EventArgs e) { H.GroupingSettings.GroupedColumns.Add(new GroupedColumn(\"Customer\")); }\n", Grouping));
            string html = PageSite.Get("hgrid_group.aspx").Text;

            int acme = html.IndexOf(">Customer: Acme (2)</td>");
            int bolt = html.IndexOf(">Customer: Bolt (1)</td>");
            // Groups follow customer order: Acme, then Bolt.
            Assert.True(acme > 0 && bolt > acme);
            // Order 3's id cell belongs to the Acme group, so it comes before Bolt's group row.
            Assert.True(html.IndexOf("<td>3</td>") < bolt);
            // Order 2 is Bolt's only order, so its cell follows Bolt's group row.
            Assert.True(html.IndexOf("<td>2</td>") > bolt);
        }

        [Fact]
        public void PostedGroupingFiresTheGroupedColumnsEventsAndGroupsTheRows()
        {
            PageSite.Write("hgrid_group_post.aspx", GridPage(Bind, Grouping));
            PageResponse first = PageSite.Get("hgrid_group_post.aspx");
            Assert.DoesNotContain("Customer: Acme", first.Text);

            string html = PageSite.Post("hgrid_group_post.aspx", first, Group("0", "Customer")).Text;

            // Changing receives the action and the first affected column. Changed receives the
            // action only.
            Assert.Contains("[Changing Group Customer][Changed Group]", html);
            Assert.Contains(">Customer: Acme (2)</td>", html);
            Assert.Contains(">Customer: Bolt (1)</td>", html);
        }

        [Fact]
        public void CancelledGroupedColumnsChangingLeavesTheRowsUngrouped()
        {
            PageSite.Write("hgrid_group_cancel.aspx", GridPage(Bind, Grouping));
            PageResponse first = PageSite.Get("hgrid_group_cancel.aspx?cancel=1");
            string html = PageSite.Post("hgrid_group_cancel.aspx?cancel=1", first, Group("0", "Customer")).Text;

            Assert.Contains("[Changing Group Customer]", html);
            Assert.DoesNotContain("[Changed", html);
            // Cancelling Changing leaves the rows ungrouped, and Changed never fires.
            Assert.DoesNotContain("Customer: Acme", html);
        }

        [Fact]
        public void ColumnGroupedInABandGroupsTheRowsOfItsIslands()
        {
            PageSite.Write("hgrid_group_band.aspx", GridPage(Bind, Grouping +
                "<Bands><ig:Band Key=\"Lines\" DataMember=\"Lines\"><GroupingSettings><GroupedColumns><ig:GroupedColumn ColumnKey=\"OrderId\" /></GroupedColumns></GroupingSettings></ig:Band></Bands>"));
            string html = PageSite.Get("hgrid_group_band.aspx?expand=1").Text;

            // All three lines of order 1 have OrderId 1, so the island has one group of three.
            Assert.Contains(">OrderId: 1 (3)</td>", html);
            Assert.True(html.IndexOf("<td>Prod 1.2</td>") > html.IndexOf(">OrderId: 1 (3)</td>"));
            // Grouping the band leaves the top level ungrouped.
            Assert.DoesNotContain(">Customer: ", html);
        }

        [Fact]
        public void PostedGroupingOfAChildBandGroupsTheIslandOfTheExpandedRow()
        {
            PageSite.Write("hgrid_group_child.aspx", GridPage(Bind, Grouping + "<Bands><ig:Band Key=\"Lines\" DataMember=\"Lines\" /></Bands>"));
            PageResponse first = PageSite.Get("hgrid_group_child.aspx?expand=1");
            Assert.Contains("<td>Prod 1.2</td>", first.Text);

            // "0_0" addresses the Lines band, so the expanded order 1's island is regrouped by
            // Qty.
            string html = PageSite.Post("hgrid_group_child.aspx?expand=1", first, Group("0_0", "Qty")).Text;

            Assert.Contains("[Changing Group Qty][Changed Group]", html);
            Assert.Contains(">Qty: 2 (1)</td>", html);
            Assert.True(html.IndexOf("<td>Prod 1.2</td>") > html.IndexOf(">Qty: 2 (1)</td>"));
        }

        [Fact]
        public void ActiveGroupRowKeepsTheGroupRowClassBesideTheActiveRowClass()
        {
            PageSite.Write("hgrid_group_active.aspx", GridPage(Bind +
                "protected void Page_Init(object s, EventArgs e) { H.GroupingSettings.GroupedColumns.Add(new GroupedColumn(\"Customer\")); }\n" +
                "protected void Page_PreRenderComplete(object s, EventArgs e) { H.GridView.Behaviors.Activation.ActiveGroupedRow = H.GridView.GroupedRows[1]; }\n",
                Grouping + "<Behaviors><ig:Activation /></Behaviors>"));
            string html = PageSite.Get("hgrid_group_active.aspx").Text;

            Assert.Matches("grpAdr:1:[^>]* class=\"ighg_GroupedRow igg_ActiveRow\"", html);
        }

        [Fact]
        public void PostedCollapseOfAGroupRowHidesItsRows()
        {
            PageSite.Write("hgrid_group_collapse.aspx", GridPage(Bind +
                "protected void Page_Init(object s, EventArgs e) { H.GroupingSettings.GroupedColumns.Add(new GroupedColumn(\"Customer\")); }\n", Grouping));
            PageResponse first = PageSite.Get("hgrid_group_collapse.aspx");
            // The posted state collapses group row 0 of the top grid view.
            string html = PageSite.Post("hgrid_group_collapse.aspx", first, new Dictionary<string, string>
            {
                { "H_ctl00_clientState", "[[null,null,null],[{},[{}]],[[],null,[{\"indecies\":[0],\"expanded\":false}]]]" }
            }).Text;

            // Acme's group spans rows 0 to 1 and is collapsed. Bolt's group spans row 2 and stays
            // expanded.
            Assert.Contains("grpAdr:0:lvl:0:cldRowCnt:0:strIdx:0:endIdx:1:exp:0:", html);
            Assert.Contains("grpAdr:1:lvl:0:cldRowCnt:0:strIdx:2:endIdx:2:exp:1:", html);
            // Acme's two order rows are hidden, while Bolt's row carries no style at all.
            Assert.Matches("adr:0:tag:[^>]*style=\"display:none;\"", html);
            Assert.Matches("adr:1:tag:[^>]*style=\"display:none;\"", html);
            Assert.DoesNotMatch("adr:2:tag:[^>]*style=", html);
        }

        #endregion

        #region Behaviors of a band

        [Fact]
        public void BehaviorsOfABandWorkInTheChildGridsOfThatBand()
        {
            PageSite.Write("hgrid_band.aspx", GridPage(Bind +
                "protected void Page_Init(object s, EventArgs e) { Band b = H.Bands[0];\n" +
                "  b.ColumnSorted += (o, a) => Note(\"Sorted \" + a.Column.Key); b.DataFiltered += (o, a) => Note(\"Filtered\"); b.RowUpdated += (o, a) => Note(\"Updated\");\n" +
                "  H.RowSelectionChanged += (o, a) => Note(\"Selected \" + a.CurrentSelectedRows[0].DataKey[0]); }\n",
                "<Bands><ig:Band Key=\"Lines\" DataMember=\"Lines\" DataKeyFields=\"LineId\"><Behaviors><ig:Sorting /><ig:Filtering /><ig:Paging PageSize=\"2\" />" +
                "<ig:EditingCore><Behaviors><ig:CellEditing /></Behaviors></ig:EditingCore></Behaviors></ig:Band></Bands>" +
                "<Behaviors><ig:Selection RowSelectType=\"Multiple\" /></Behaviors>"));
            PageResponse first = PageSite.Get("hgrid_band.aspx?expand=1");
            Assert.Contains("<td>Prod 1.2</td>", first.Text);
            Assert.DoesNotContain("Prod 1.3", first.Text);

            // The island's objects: no columns, five behaviors (the band's four, then the grid's
            // Selection, whose transaction selects line 12), the expand and collapse buttons.
            string state = "[[null,[[[[[0]],null,null],null],[[[[5]],null,null],null],[[null,null,null],null],[[null,null,null],null],[[null,null,null],null],[[null,null,null],null]," +
                "[[null,null,null],[{\"a\":[6,[{\"key\":[12],\"index\":1}]]},null]],null,null],[{}]],[{},[{}]],[[],null,null,[" +
                "{\"ownerName\":\"EditingCore\",\"type\":\"UpdateRow\",\"id\":{\"key\":[12],\"index\":1},\"value\":[{\"colIdPair\":{\"key\":[\"Product\"],\"index\":2},\"value\":\"Changed\"}],\"tag\":null}]]]";
            // The state is posted under the island's own field, H_ctl00_1_0, not the grid view's.
            PageResponse edited = PageSite.Post("hgrid_band.aspx?expand=1", first, new Dictionary<string, string> { { "H_ctl00_1_0_clientState", state } });
            // The update is handled before the selection change.
            Assert.Contains("[Updated][Selected 12]", edited.Text);
            Assert.Contains("<td class=\"igg_SelectedCell\">Changed</td>", edited.Text);

            string html = PageSite.Post("hgrid_band.aspx?expand=1", edited, new Dictionary<string, string>
            {
                { "H_ctl00_1_0_clientState", "[[null,null,null],[{},[{}]],[[],null,null,[" +
                    "{\"ownerName\":\"Sorting\",\"type\":\"Sort\",\"id\":null,\"value\":[{\"id\":{\"key\":[\"Qty\"],\"index\":3},\"sortDirection\":2}],\"tag\":{\"key\":[\"Qty\"],\"index\":3}}," +
                    "{\"ownerName\":\"Filtering\",\"type\":\"ApplyFilter\",\"id\":null,\"value\":[{\"_columnKey\":\"Qty\",\"_columnType\":\"number\",\"_condition\":{\"_rule\":3,\"_value\":\"1\"}}],\"tag\":null}]]]" },
            }).Text;

            // Both transactions of one post are applied, sorting before filtering.
            Assert.Contains("[Sorted Qty][Filtered]", html);
            // The sort is descending by Qty, which puts 1.3 (Qty 3) ahead of 1.2 (Qty 2).
            Assert.True(html.IndexOf("<td>Prod 1.3</td>") < html.IndexOf("<td>Prod 1.2</td>"));
            // The filter drops Prod 1.1, the only line with Qty 1.
            Assert.DoesNotContain("Prod 1.1", html);
        }

        #endregion

        #region Merged cells

        // Orders 1 and 3 (Acme) merge their Customer cells above order 2 (Bolt); order 3, the row
        // before the last, is expanded in code.
        [Theory]
        [InlineData("group", "H.GroupingSettings.GroupedColumns.Add(new GroupedColumn(\"Customer\"));", "<GroupingSettings EnableColumnGrouping=\"True\" EnableCellMerging=\"True\" />")]
        [InlineData("sort", "H.GridView.Behaviors.Sorting.SortedColumns.Add(\"Customer\", Infragistics.Web.UI.SortDirection.Ascending);", "<Behaviors><ig:Sorting EnableCellMerging=\"True\" /></Behaviors>")]
        public void ExpandingTheRowBeforeTheLastMarksTheMergedCellOfTheLastRowToo(string name, string merge, string inner)
        {
            // Both merges order the rows as Acme 1, Acme 3, Bolt 2. Rows[1] is therefore order 3,
            // expanded after binding on the first request only.
            PageSite.Write("hgrid_merge_" + name + ".aspx", GridPage(
                "protected void Page_Load(object s, EventArgs e) { H.DataSource = Orders();\n" +
                "  if (!IsPostBack) { " + merge + " H.DataBind(); H.GridView.Rows[1].Expanded = true; } }\n", inner));
            string html = PageSite.Get("hgrid_merge_" + name + ".aspx").Text;

            Assert.Contains("<td>Prod 3.1</td>", html);
            // Acme's merged cell ends at order 3, the row that was expanded.
            Assert.Matches("MergedCellBottom [^\"]*MergedCellExpanded\">Acme</td>", html);
            // Bolt's cell, on the last row, also carries the expanded mark.
            Assert.Matches("MergedCellTop [^\"]*MergedCellExpanded\">Bolt</td>", html);
        }

        #endregion

        [Fact]
        public void AutoPostBackFlagsSetInCodeKeepTheirValueOnPostBack()
        {
            PageSite.Write("hgrid_flags.aspx", GridPage(Bind +
                "protected void Page_PreRender(object s, EventArgs e) { if (!IsPostBack) H.AutoPostBackFlags.HeaderCheckBoxChecked = true; else Note(\"Flag \" + H.AutoPostBackFlags.HeaderCheckBoxChecked); }\n"));
            PageResponse first = PageSite.Get("hgrid_flags.aspx");

            // No extra fields are posted, so any value the flag keeps must come from the page's
            // own state.
            string html = PageSite.Post("hgrid_flags.aspx", first, new Dictionary<string, string>()).Text;

            Assert.Contains("[Flag True]", html);
        }
    }
}
