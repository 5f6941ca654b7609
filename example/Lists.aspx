<%@ Page Language="C#" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            DataTable cities = new DataTable();
            cities.Columns.Add("Name", typeof(string));
            cities.Columns.Add("Code", typeof(string));
            cities.Rows.Add("Amsterdam", "AMS");
            cities.Rows.Add("Berlin", "BER");
            cities.Rows.Add("Lisbon", "LIS");
            cities.Rows.Add("Oslo", "OSL");
            Cities.DataSource = cities;
            Cities.DataBind();
        }
    }

    protected void Page_PreRender(object sender, EventArgs e)
    {
        Shown.Text = "City: " + Cities.SelectedValue + ", picture: " + Pictures.SelectedIndex;
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><title>Lists</title></head>
<body>
    <form id="form1" runat="server">
        <ig:WebScriptManager ID="ScriptManager" runat="server" />
        <ig:WebDropDown ID="Cities" runat="server" Width="200px" TextField="Name" ValueField="Code" />
        <ig:WebImageViewer ID="Pictures" runat="server" Width="250px" Height="120px">
            <Header Text="Three pictures" Visible="true" />
            <Items>
                <ig:ImageItem ImageUrl="~/images/sun.png" AltText="Sun" />
                <ig:ImageItem ImageUrl="~/images/sea.png" AltText="Sea" />
                <ig:ImageItem ImageUrl="~/images/leaf.png" AltText="Leaf" />
            </Items>
        </ig:WebImageViewer>
        <asp:Button ID="Go" runat="server" Text="Post back" />
        <asp:Label ID="Shown" runat="server" />
    </form>
</body>
</html>
