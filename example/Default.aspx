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
        <asp:Label ID="Message" runat="server" />
        <asp:TextBox ID="Name" runat="server" />
        <asp:Button ID="Send" runat="server" Text="Send" />
    </form>
</body>
</html>
