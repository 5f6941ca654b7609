<%@ Page Language="C#" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        Message.Text = IsPostBack ? "Posted back: " + Server.HtmlEncode(Name.Text) : "First visit";
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><title>Fensarix.Web example</title></head>
<body>
    <form id="form1" runat="server">
        <h1>Fensarix.Web example</h1>
        <p><a href="ProgressBar.aspx">Progress bar</a></p>
        <p><a href="DataSource.aspx">Hierarchical data source</a></p>
        <p><a href="Grid.aspx">Data grid</a></p>
        <p><a href="HierarchicalGrid.aspx">Hierarchical grid</a></p>
        <p><a href="Export.aspx">Export to Word and PDF</a></p>
        <p><a href="Editors.aspx">Editors and calendar</a></p>
        <p><a href="Inputs.aspx">Slider, rating and captcha</a></p>
        <p><a href="Navigation.aspx">Tree, menu and explorer bar</a></p>
        <p><a href="Layout.aspx">Tabs, splitter and dialog</a></p>
        <p><a href="Lists.aspx">Drop-down and image viewer</a></p>
        <asp:Label ID="Message" runat="server" />
        <asp:TextBox ID="Name" runat="server" />
        <asp:Button ID="Send" runat="server" Text="Send" />
    </form>
</body>
</html>
