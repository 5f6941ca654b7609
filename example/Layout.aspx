<%@ Page Language="C#" %>
<script runat="server">
    protected void Open_Click(object sender, EventArgs e)
    {
        Dialog.WindowState = DialogWindowState.Normal;
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><title>Layout</title></head>
<body>
    <form id="form1" runat="server">
        <ig:WebScriptManager ID="ScriptManager" runat="server" />
        <ig:WebTab ID="Tabs" runat="server" Width="500px" Height="240px">
            <Tabs>
                <ig:ContentTabItem runat="server" Text="Splitter">
                    <Template>
                        <ig:WebSplitter ID="Splitter" runat="server" Width="480px" Height="180px">
                            <Panes>
                                <ig:SplitterPane runat="server" Size="160px" MinSize="80px" CollapsedDirection="NextPane"><Template>Left pane</Template></ig:SplitterPane>
                                <ig:SplitterPane runat="server"><Template>Right pane</Template></ig:SplitterPane>
                            </Panes>
                        </ig:WebSplitter>
                    </Template>
                </ig:ContentTabItem>
                <ig:ContentTabItem runat="server" Text="Dialog">
                    <Template>
                        <asp:Button ID="Open" runat="server" Text="Open the dialog" OnClick="Open_Click" />
                    </Template>
                </ig:ContentTabItem>
            </Tabs>
        </ig:WebTab>
        <ig:WebDialogWindow ID="Dialog" runat="server" Width="300px" Height="160px" Left="100px" Top="80px" WindowState="Hidden">
            <Header CaptionText="Dialog window" />
            <ContentPane><Template>Opened by the button on the second tab.</Template></ContentPane>
        </ig:WebDialogWindow>
    </form>
</body>
</html>
