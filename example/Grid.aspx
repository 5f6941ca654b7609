<%@ Page Language="C#" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="Infragistics.Web.UI.GridControls" %>
<script runat="server">
    // A table of products, kept in the session so that the edits made in the grid stay.
    DataTable Products
    {
        get
        {
            DataTable table = Session["Products"] as DataTable;
            if (table == null)
            {
                table = new DataTable("Products");
                table.Columns.Add("Id", typeof(int));
                table.Columns.Add("Name", typeof(string));
                table.Columns.Add("Price", typeof(double));
                table.Columns.Add("InStock", typeof(bool));
                table.PrimaryKey = new DataColumn[] { table.Columns["Id"] };
                for (int i = 1; i <= 30; i++)
                    table.Rows.Add(i, "Product " + i, 5 + i * 2.5, i % 3 != 0);
                Session["Products"] = table;
            }
            return table;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        Grid.DataSource = Products;
        // the client-rendered grid takes its columns from the table's schema, its rows from GridData.ashx/Products
        ClientGrid.DataSource = Products.Clone();
        if (!IsPostBack)
        {
            ColumnSummaryInfo price = new ColumnSummaryInfo();
            price.ColumnKey = "Price";
            price.Summaries.Add(SummaryType.Sum);
            price.Summaries.Add(SummaryType.Average);
            Grid.Behaviors.SummaryRow.ColumnSummaries.Add(price);
        }
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><title>Data grid</title></head>
<body>
    <form id="form1" runat="server">
        <ig:WebScriptManager ID="ScriptManager" runat="server" />
        <ig:WebDataGrid ID="Grid" runat="server" Width="600px" Height="400px" DataKeyFields="Id" EnableDataViewState="false">
            <Behaviors>
                <ig:Sorting />
                <ig:Filtering />
                <ig:Paging PageSize="10" />
                <ig:SummaryRow />
                <ig:RowSelectors />
                <ig:Selection RowSelectType="Multiple" />
                <ig:EditingCore>
                    <Behaviors>
                        <ig:CellEditing />
                        <ig:RowAdding />
                        <ig:RowDeleting />
                    </Behaviors>
                </ig:EditingCore>
            </Behaviors>
        </ig:WebDataGrid>
        <ig:WebDataGrid ID="ClientGrid" runat="server" Width="600px" Height="200px" DataKeyFields="Id" EnableClientRendering="true">
            <ClientBindingDataContext ServiceUri="GridData.ashx" OperationName="Products" />
        </ig:WebDataGrid>
    </form>
</body>
</html>
