<%@ Page Language="C#" %>
<script runat="server">
    protected void Advance_Click(object sender, EventArgs e)
    {
        Progress.Value = Math.Min(Progress.Maximum, Progress.Value + 10);
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><title>Progress bar</title></head>
<body>
    <form id="form1" runat="server">
        <ig:WebScriptManager ID="ScriptManager" runat="server" />
        <ig:WebProgressBar ID="Progress" runat="server" Value="30" Width="300px" Height="24px" />
        <asp:Button ID="Advance" runat="server" Text="Advance 10" OnClick="Advance_Click" />
    </form>
</body>
</html>
