using System.Collections.Generic;
using System.IO;
using Fensarix.Web.ExampleHost;
using Xunit;

namespace Fensarix.Web.Tests
{
    /// <summary>
    /// The hierarchical grid, through pages that bind it to orders and their lines.
    /// </summary>
    public class HierarchicalGridTests
    {
        private const string Head = "<%@ Page Language=\"C#\" %>\n<%@ Import Namespace=\"System.Data\" %>\n<%@ Import Namespace=\"Infragistics.Web.UI.GridControls\" %>\n";
        private const string Form =
            "<html><head runat=\"server\"><title>t</title></head><body><form id=\"form1\" runat=\"server\">\n" +
            "<ig:WebScriptManager ID=\"sm\" runat=\"server\" />\n{0}\n<asp:Literal ID=\"Log\" runat=\"server\" EnableViewState=\"false\" />\n</form></body></html>";

        // Three orders with two lines each, related by OrderId.
        private const string Orders =
            "DataSet Orders() {\n" +
            "  DataSet ds = new DataSet();\n" +
            "  DataTable o = ds.Tables.Add(\"Orders\");\n" +
            "  o.Columns.Add(\"OrderId\", typeof(int)); o.Columns.Add(\"Customer\", typeof(string));\n" +
            "  o.PrimaryKey = new[] { o.Columns[\"OrderId\"] };\n" +
            "  DataTable l = ds.Tables.Add(\"Lines\");\n" +
            "  l.Columns.Add(\"LineId\", typeof(int)); l.Columns.Add(\"OrderId\", typeof(int)); l.Columns.Add(\"Product\", typeof(string)); l.Columns.Add(\"Qty\", typeof(int));\n" +
            "  l.PrimaryKey = new[] { l.Columns[\"LineId\"] };\n" +
            "  for (int i = 1; i <= 3; i++) { o.Rows.Add(i, i == 2 ? \"Bolt\" : \"Acme\"); for (int j = 1; j <= 2; j++) l.Rows.Add(i * 10 + j, i, \"Prod \" + i + \".\" + j, j * i); }\n" +
            "  ds.Relations.Add(\"OrderLines\", o.Columns[\"OrderId\"], l.Columns[\"OrderId\"]);\n" +
            "  return ds;\n}\n" +
            "void Note(string s) { Log.Text += \"[\" + s + \"]\"; Response.AppendHeader(\"X-Note\", s); }\n";

        private static string Page(string script, string body)
        {
            return Head + "<script runat=\"server\">\n" + Orders + script + "\n</script>\n" + string.Format(Form, body);
        }

        private static void Dump(string name, PageResponse r)
        {
            File.WriteAllText("/work/scratch/hgrid/out/" + name + ".html", r.Status + "\n" + r.Text);
        }

        private const string Events =
            "protected void Page_Load(object s, EventArgs e) { H.DataSource = Orders(); }\n" +
            "void Expanded(object s, ContainerRowEventArgs e) { Note(\"Expanded \" + e.Row.DataKey[0]); }\n" +
            "void Collapsed(object s, ContainerRowEventArgs e) { Note(\"Collapsed \" + e.Row.DataKey[0]); }\n" +
            "void Populating(object s, ContainerRowCancelEventArgs e) { Note(\"Populating \" + e.Row.DataKey[0]); }\n" +
            "void Populated(object s, ContainerRowEventArgs e) { Note(\"Populated \" + e.Row.DataKey[0]); }\n";
        private const string Grid =
            "<ig:WebHierarchicalDataGrid ID=\"H\" runat=\"server\" DataKeyFields=\"OrderId\" OnRowExpanded=\"Expanded\" OnRowCollapsed=\"Collapsed\" OnRowIslandsPopulating=\"Populating\" OnRowIslandsPopulated=\"Populated\" />";

        [Fact]
        public void Explore()
        {
            PageSite.Write("hgrid_x3.aspx", Page(Events.Replace("H.DataSource = Orders();", "") +
                "protected void Page_Init(object s, EventArgs e) { DataSet ds = Orders();\n" +
                "  WHDS.DataViews.Add(new Infragistics.Web.UI.DataSourceControls.DataView { ID = \"O\", DataSource = ds.Tables[\"Orders\"] });\n" +
                "  WHDS.DataViews.Add(new Infragistics.Web.UI.DataSourceControls.DataView { ID = \"L\", DataSource = ds.Tables[\"Lines\"] });\n" +
                "  WHDS.DataRelations.Add(new Infragistics.Web.UI.DataSourceControls.DataRelation(\"O\", new[] { \"OrderId\" }, \"L\", new[] { \"OrderId\" })); }\n",
                "<ig:WebHierarchicalDataSource ID=\"WHDS\" runat=\"server\" />" + Grid.Replace("DataKeyFields", "DataSourceID=\"WHDS\" DataKeyFields")));
            PageResponse r = PageSite.Get("hgrid_x3.aspx");
            Dump("whds", r);
            Dump("whdspost", PageSite.Post("hgrid_x3.aspx", r, new Dictionary<string, string> {
                { "H_ctl00_clientState", "[[null,null,null],[{},[{}]],[[{\"idPair\":{\"key\":[3],\"index\":2},\"expanded\":true}]]]" } }));
            return;
            PageSite.Write("hgrid_x2.aspx", Page(Events, Grid.Replace("/>", "><Bands><ig:Band Key=\"Lines\" DataMember=\"Lines\" DataKeyFields=\"LineId\"><Behaviors><ig:Sorting /><ig:Paging PageSize=\"1\" /></Behaviors></ig:Band></Bands></ig:WebHierarchicalDataGrid>")));
            r = PageSite.Get("hgrid_x2.aspx");
            Dump("band", r);
            r = PageSite.Post("hgrid_x2.aspx", r, new Dictionary<string, string> {
                { "H_ctl00_clientState", "[[null,null,null],[{},[{}]],[[{\"idPair\":{\"key\":[2],\"index\":1},\"expanded\":true}]]]" } });
            Dump("bandexp", r);
            Dump("bandsort", PageSite.Post("hgrid_x2.aspx", r, new Dictionary<string, string> {
                { "H_ctl00_2_0_clientState", "[[null,null,null],[{},[{}]],[[],null,null,[{\"ownerName\":\"Sorting\",\"type\":\"Sort\",\"id\":null,\"value\":[{\"id\":{\"key\":[\"Qty\"],\"index\":3},\"sortDirection\":2}],\"tag\":{\"key\":[\"Qty\"],\"index\":3}}]]]" } }));
        }
    }
}
