<%@ Page Language="C#" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
    // Orders and their lines, two tables related by OrderId; the primary keys give each row the
    // path by which its lines are loaded on demand when it is expanded. The lines are edited in
    // batch: the changes stay on the page until the next postback or callback (expanding another
    // order) saves them. The data is kept in the session, made once, so what was saved is there at
    // the next request.
    protected void Page_Load(object sender, EventArgs e)
    {
        DataSet data = Session["Orders"] as DataSet;
        if (data == null)
        {
            data = new DataSet();
            DataTable orders = data.Tables.Add("Orders");
            orders.Columns.Add("OrderId", typeof(int));
            orders.Columns.Add("Customer", typeof(string));
            orders.PrimaryKey = new DataColumn[] { orders.Columns["OrderId"] };
            DataTable lines = data.Tables.Add("Lines");
            lines.Columns.Add("LineId", typeof(int));
            lines.Columns.Add("OrderId", typeof(int));
            lines.Columns.Add("Product", typeof(string));
            lines.Columns.Add("Quantity", typeof(int));
            lines.PrimaryKey = new DataColumn[] { lines.Columns["LineId"] };
            string[] customers = { "Acme", "Bolt", "Acme", "Crane" };
            for (int i = 1; i <= customers.Length; i++)
            {
                orders.Rows.Add(i, customers[i - 1]);
                for (int j = 1; j <= 3; j++)
                    lines.Rows.Add(i * 10 + j, i, "Product " + (char)('A' + j - 1), i + j);
            }
            data.Relations.Add("OrderLines", orders.Columns["OrderId"], lines.Columns["OrderId"]);
            Session["Orders"] = data;
        }

        Grid.DataSource = data;
        if (!IsPostBack)
        {
            Grid.DataBind();
            Grid.GridView.Rows[0].Expanded = true;
        }
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><title>Hierarchical grid</title></head>
<body>
    <form id="form1" runat="server">
        <ig:WebScriptManager ID="ScriptManager" runat="server" />
        <ig:WebHierarchicalDataGrid ID="Grid" runat="server" Width="600px" DataKeyFields="OrderId">
            <GroupingSettings EnableColumnGrouping="True" />
            <Behaviors>
                <ig:Selection CellClickAction="Row" RowSelectType="Single" />
            </Behaviors>
            <Bands>
                <ig:Band Key="Lines" DataMember="Lines" DataKeyFields="LineId">
                    <Behaviors>
                        <ig:Sorting />
                        <ig:Paging PageSize="2" />
                        <ig:EditingCore BatchUpdating="true">
                            <Behaviors>
                                <ig:CellEditing />
                                <ig:RowAdding />
                                <ig:RowDeleting />
                            </Behaviors>
                        </ig:EditingCore>
                    </Behaviors>
                </ig:Band>
            </Bands>
        </ig:WebHierarchicalDataGrid>
    </form>
</body>
</html>
