<%@ Page Language="C#" %>
<script runat="server">
    // The explorer bar's groups start open.
    void Bar_DataBound(object sender, EventArgs e)
    {
        foreach (Infragistics.Web.UI.NavigationControls.ExplorerBarGroup group in Bar.Groups)
            group.Expanded = true;
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><title>Navigation</title></head>
<body>
    <form id="form1" runat="server">
        <ig:WebScriptManager ID="ScriptManager" runat="server" />
        <asp:XmlDataSource ID="Site" runat="server" XPath="/site/section">
            <Data>
                <site>
                    <section title="Products">
                        <page title="Tree" />
                        <page title="Menu" />
                        <page title="Explorer bar" />
                    </section>
                    <section title="Support">
                        <page title="Forum" />
                        <page title="Contact" />
                    </section>
                </site>
            </Data>
        </asp:XmlDataSource>
        <ig:WebDataMenu ID="Menu" runat="server" DataSourceID="Site">
            <GroupSettings Orientation="Horizontal" />
            <DataBindings><ig:DataMenuItemBinding TextField="title" /></DataBindings>
        </ig:WebDataMenu>
        <ig:WebDataTree ID="Tree" runat="server" DataSourceID="Site" InitialExpandDepth="1" SelectionType="Single">
            <DataBindings><ig:DataTreeNodeBinding TextField="title" /></DataBindings>
        </ig:WebDataTree>
        <ig:WebExplorerBar ID="Bar" runat="server" DataSourceID="Site" Width="200px" OnDataBound="Bar_DataBound">
            <DataBindings><ig:ExplorerBarItemBinding TextField="title" /></DataBindings>
        </ig:WebExplorerBar>
    </form>
</body>
</html>
