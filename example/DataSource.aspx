<%@ Page Language="C#" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
    // The data views' sources are not kept in view state, so they are set on every request.
    protected void Page_Init(object sender, EventArgs e)
    {
        DataTable categories = new DataTable();
        categories.Columns.Add("Id", typeof(int));
        categories.Columns.Add("Name", typeof(string));
        categories.Rows.Add(1, "Fruit");
        categories.Rows.Add(2, "Vegetables");

        DataTable products = new DataTable();
        products.Columns.Add("Id", typeof(int));
        products.Columns.Add("CategoryId", typeof(int));
        products.Columns.Add("Name", typeof(string));
        products.Rows.Add(10, 1, "Apple");
        products.Rows.Add(11, 1, "Pear");
        products.Rows.Add(20, 2, "Leek");
        products.Rows.Add(21, 2, "Carrot");

        Source.DataViews.FindByID("Categories").DataSource = categories;
        Source.DataViews.FindByID("Products").DataSource = products;
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><title>Hierarchical data source</title></head>
<body>
    <form id="form1" runat="server">
        <ig:WebScriptManager ID="ScriptManager" runat="server" />
        <ig:WebHierarchicalDataSource ID="Source" runat="server">
            <DataViews>
                <ig:DataView ID="Categories" />
                <ig:DataView ID="Products" />
            </DataViews>
            <DataRelations>
                <ig:DataRelation ParentDataViewID="Categories" ParentColumns="Id" ChildDataViewID="Products" ChildColumns="CategoryId" />
            </DataRelations>
        </ig:WebHierarchicalDataSource>
        <ig:WebDataTree ID="Tree" runat="server" DataSourceID="Source" InitialExpandDepth="1">
            <DataBindings>
                <ig:DataTreeNodeBinding DataMember="Categories" TextField="Name" ValueField="Id" />
                <ig:DataTreeNodeBinding DataMember="Products" TextField="Name" ValueField="Id" />
            </DataBindings>
        </ig:WebDataTree>
    </form>
</body>
</html>
