using System.Collections.Generic;
using Xunit;

namespace Fensarix.Web.Tests
{
    public class GridTests
    {
        [Fact]
        public void Smoke()
        {
            PageSite.Write("grid_smoke.aspx", "<%@ Page Language=\"C#\" %>\n<%@ Import Namespace=\"System.Data\" %>\n<script runat=\"server\">\nvoid Page_Load(object s, EventArgs e) { DataTable t = new DataTable(); t.Columns.Add(\"Id\", typeof(int)); t.Columns.Add(\"Name\"); for (int i = 1; i <= 3; i++) t.Rows.Add(i, \"Item \" + i); G.DataSource = t; G.DataBind(); }\n</script>\n<html><head runat=\"server\"><title>t</title></head><body><form id=\"form1\" runat=\"server\"><ig:WebScriptManager ID=\"sm\" runat=\"server\" /><ig:WebDataGrid ID=\"G\" runat=\"server\" Height=\"300px\" DataKeyFields=\"Id\" /></form></body></html>");
            string html = PageSite.Get("grid_smoke.aspx").Text;
            System.IO.File.WriteAllText("/tmp/gt/smoke.html", html);
            Assert.Contains("<td>Item 3</td>", html);
        }
    }
}
