<%@ Page Language="C#" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        DataTable products = new DataTable();
        products.Columns.Add("Id", typeof(int));
        products.Columns.Add("Product", typeof(string));
        products.Columns.Add("Price", typeof(decimal));
        string[] names = { "Tea", "Coffee", "Cocoa", "Juice", "Water" };
        for (int i = 0; i < names.Length; i++)
            products.Rows.Add(i + 1, names[i], 2.5m + i);
        Products.DataSource = products;
        Products.DataBind();
    }

    protected void Word_Click(object sender, EventArgs e)
    {
        WordExporter.Export(Products);
    }

    protected void Pdf_Click(object sender, EventArgs e)
    {
        PdfExporter.Export(Products);
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><title>Export</title></head>
<body>
    <form id="form1" runat="server">
        <ig:WebScriptManager ID="ScriptManager" runat="server" />
        <ig:WebDataGrid ID="Products" runat="server" Width="400px" Height="250px" DataKeyFields="Id" />
        <ig:WebWordExporter ID="WordExporter" runat="server" DownloadName="products" />
        <ig:WebDocumentExporter ID="PdfExporter" runat="server" DownloadName="products" Format="PDF" />
        <asp:Button ID="Word" runat="server" Text="Export to Word" OnClick="Word_Click" />
        <asp:Button ID="Pdf" runat="server" Text="Export to PDF" OnClick="Pdf_Click" />
    </form>
</body>
</html>
