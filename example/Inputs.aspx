<%@ Page Language="C#" %>
<script runat="server">
    protected void Send_Click(object sender, EventArgs e)
    {
        Result.Text = Page.IsValid
            ? string.Format("Volume {0}, rated {1} of {2}.", Volume.Value, Stars.Value, Stars.ItemCount)
            : "The code does not match; try the new one.";
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><title>Inputs</title></head>
<body>
    <form id="form1" runat="server">
        <ig:WebScriptManager ID="ScriptManager" runat="server" />
        <p>Volume:</p>
        <ig:WebSlider ID="Volume" runat="server" MinValueAsString="0" MaxValueAsString="100" SmallChangeAsString="5" SnapToSmallChange="true" ValueAsString="40">
            <Tickmarks NumberOfMajorTickmarks="5" NumberOfLabels="5" />
            <ValueLabel Location="RightOrBottom" />
        </ig:WebSlider>
        <p>Rating: <ig:WebRating ID="Stars" runat="server" ItemCount="5" Precision="Half" Value="3.5" /></p>
        <ig:WebCaptcha ID="Captcha" runat="server">
            <CaptchaImageSettings FontWarping="None" />
        </ig:WebCaptcha>
        <asp:Button ID="Send" runat="server" Text="Send" OnClick="Send_Click" />
        <p><asp:Label ID="Result" runat="server" /></p>
    </form>
</body>
</html>
