<%@ WebHandler Language="C#" Class="GridData" %>
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.SessionState;

// The data service of Grid.aspx's client-rendered grid: its operation Products (GridData.ashx/Products)
// answers the products of the session's table, as a service of ASP.NET answers them:
// {"d": [{"Id": 1, "Name": ...}, ...]}.
public class GridData : IHttpHandler, IReadOnlySessionState
{
    public bool IsReusable { get { return true; } }

    public void ProcessRequest(HttpContext context)
    {
        if (context.Request.PathInfo != "/Products")
        {
            context.Response.StatusCode = 404;
            return;
        }
        DataTable table = context.Session["Products"] as DataTable;
        List<object> rows = new List<object>();
        if (table != null)
            foreach (DataRow row in table.Rows)
                rows.Add(new { Id = row["Id"], Name = row["Name"], Price = row["Price"], InStock = row["InStock"] });
        context.Response.ContentType = "application/json";
        context.Response.Write(new JavaScriptSerializer().Serialize(new { d = rows }));
    }
}
