<%@ Page Language="C#" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            Price.Value = 19.99;
            Discount.Value = 0.1;
            Birthday.Date = new DateTime(1990, 4, 12);
            Calendar.SelectedDate = DateTime.Today;
        }
    }

    protected void Send_Click(object sender, EventArgs e)
    {
        Result.Text = Server.HtmlEncode(string.Format("{0}, {1}, {2} items at {3} ({4} off), due {5:d}, born {6:d}, calendar {7:d}",
            Name.Text, Phone.Text, Quantity.Value, Price.Text, Discount.Text, Due.Date, Birthday.Date, Calendar.SelectedDate));
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><title>Editors</title></head>
<body>
    <form id="form1" runat="server">
        <ig:WebScriptManager ID="ScriptManager" runat="server" />
        <p>Name: <ig:WebTextEditor ID="Name" runat="server" NullText="Your name" /></p>
        <p>Phone: <ig:WebMaskEditor ID="Phone" runat="server" InputMask="(000) 000-0000" /></p>
        <p>Quantity: <ig:WebNumericEditor ID="Quantity" runat="server" MinValue="1" MaxValue="100" Value="1"><Buttons SpinButtonsDisplay="OnRight" /></ig:WebNumericEditor></p>
        <p>Price: <ig:WebCurrencyEditor ID="Price" runat="server" Culture="en-US" /></p>
        <p>Discount: <ig:WebPercentEditor ID="Discount" runat="server" /></p>
        <p>Due: <ig:WebDateTimeEditor ID="Due" runat="server" EditModeFormat="yyyy-MM-dd HH:mm" DisplayModeFormat="f" /></p>
        <p>Birthday: <ig:WebDatePicker ID="Birthday" runat="server" DropDownCalendarID="BirthdayCalendar" /></p>
        <ig:WebMonthCalendar ID="BirthdayCalendar" runat="server" />
        <ig:WebMonthCalendar ID="Calendar" runat="server" EnableWeekNumbers="true" FirstDayOfWeek="Monday" />
        <asp:Button ID="Send" runat="server" Text="Send" OnClick="Send_Click" />
        <p><asp:Label ID="Result" runat="server" /></p>
    </form>
</body>
</html>
