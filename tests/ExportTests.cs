/*
 * Each page binds grids on every load and exports them in the Go button's click handler, which
 * tests the Word and PDF exporters end to end. Export writes the page, checks that a GET returns
 * 200, then posts Go with any extra form fields and returns the response, download or error page
 * alike. DocxText and DocxFontSizes open word/document.xml inside the .docx and pull out text or
 * font sizes with regular expressions. PDFs are read with PdfPig to check words, positions,
 * colours and page size.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Fensarix.Web.ExampleHost;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;
using Xunit;

namespace Fensarix.Web.Tests
{
    /// <summary>
    /// The Word and PDF exporters, through a page that exports its grids on a button's postback.
    /// </summary>
    public class ExportTests
    {
        /// <summary>
        /// Only System.Data is imported, for the DataTable and DataSet code in the page scripts.
        /// </summary>
        private static readonly string[] Imports = { "System.Data" };

        // The button, after the page's body, whose postback exports.
        private const string GoButton = "\n<asp:Button ID=\"Go\" runat=\"server\" Text=\"Go\" OnClick=\"Go_Click\" />";

        // A table of five items, bound on every request.
        private const string Items =
            "DataTable Items(string prefix) {\n" +
            "  DataTable t = new DataTable();\n" +
            "  t.Columns.Add(\"Id\", typeof(int)); t.Columns.Add(\"Name\", typeof(string)); t.Columns.Add(\"Price\", typeof(double));\n" +
            "  for (int i = 1; i <= 5; i++) t.Rows.Add(i, prefix + \" \" + i, i * 10.5);\n" +
            "  return t;\n}\n";

        /// <summary>
        /// Items goes ahead of the script and the Go button after the body, so every script can
        /// call Items and handle Go_Click. The post is built from the GET's response. Extra fields
        /// are copied over the defaults key by key, so a test can add fields or replace Go.
        /// </summary>
        private static PageResponse Export(string name, string style, string script, string body, Dictionary<string, string> fields = null)
        {
            PageSite.Write(name, PageSite.Page(Items + script, body + GoButton, Imports, style));
            PageResponse first = PageSite.Get(name);
            Assert.Equal(200, first.Status);
            Dictionary<string, string> post = new Dictionary<string, string> { { "Go", "Go" } };
            if (fields != null)
                foreach (KeyValuePair<string, string> f in fields)
                    post[f.Key] = f.Value;
            // Post, not PostOk, so callers can check error statuses and binary bodies themselves.
            return PageSite.Post(name, first, post);
        }

        private static string Header(PageResponse response, string name)
        {
            // Header names are matched case-insensitively. When the header is absent,
            // FirstOrDefault gives null, which the cancelled-export test asserts.
            return response.Headers.Where(h => string.Equals(h.Key, name, System.StringComparison.OrdinalIgnoreCase)).Select(h => h.Value).FirstOrDefault();
        }

        /// <summary>The text of word/document.xml in a .docx, with the markup between runs dropped.</summary>
        private static string DocxText(byte[] docx)
        {
            using (ZipArchive zip = new ZipArchive(new MemoryStream(docx)))
            using (StreamReader reader = new StreamReader(zip.GetEntry("word/document.xml").Open()))
            {
                string xml = reader.ReadToEnd();
                // Requiring a w:tbl element makes a document without the grid's table fail here.
                Assert.Contains("<w:tbl>", xml);
                // Takes the text of every w:t element, with or without attributes, and joins the
                // pieces with "|", so cells read as Id|Name|Price|1|Item 1.
                return string.Join("|", Regex.Matches(xml, "<w:t(?: [^>]*)?>([^<]*)</w:t>").Cast<Match>().Select(m => m.Groups[1].Value));
            }
        }

        [Fact]
        public void WordExportSendsADocxWithCaptionsAndValuesAndRaisesItsEvents()
        {
            // The Exporting and Exported handlers each add a header, so the download's headers
            // show that both events ran.
            PageResponse r = Export("export_word.aspx", "",
                "void Page_Load(object s, EventArgs e) { G.DataSource = Items(\"Item\"); G.DataBind(); }\n" +
                "void Go_Click(object s, EventArgs e) { W.Export(G); }\n" +
                "void W_Exporting(object s, WordExportingEventArgs e) { Response.AppendHeader(\"X-Exporting\", \"1\"); }\n" +
                "void W_Exported(object s, WordExportedEventArgs e) { Response.AppendHeader(\"X-Exported\", \"1\"); }",
                "<ig:WebDataGrid ID=\"G\" runat=\"server\" Width=\"400px\" Height=\"300px\" DataKeyFields=\"Id\" />\n" +
                "<ig:WebWordExporter ID=\"W\" runat=\"server\" DownloadName=\"items\" OnExporting=\"W_Exporting\" OnExported=\"W_Exported\" />");

            Assert.Equal(200, r.Status);
            Assert.Equal("application/ms-word", Header(r, "Content-Type"));
            // Attachment is the default disposition. The filename* form carries DownloadName plus
            // .docx.
            Assert.Equal("attachment; filename*=utf-8''items.docx", Header(r, "Content-Disposition"));
            Assert.Equal("1", Header(r, "X-Exporting"));
            Assert.Equal("1", Header(r, "X-Exported"));
            string text = DocxText(r.Body);
            // Prices are i * 10.5, so item 2 is 21 and item 5 is 52.5. Captions come first, then
            // each row's cells in column order.
            Assert.Contains("Id|Name|Price|1|Item 1|10.5|2|Item 2|21", text);
            Assert.Contains("Item 5|52.5", text);
        }

        [Fact]
        public void CancelledWordExportSendsThePageInstead()
        {
            // Cancel in Exporting stops the export, so the post returns the page itself: no
            // attachment header, no Exported header, and the form with the bound items.
            PageResponse r = Export("export_cancel.aspx", "",
                "void Page_Load(object s, EventArgs e) { G.DataSource = Items(\"Item\"); G.DataBind(); }\n" +
                "void Go_Click(object s, EventArgs e) { W.Export(G); }\n" +
                "void W_Exporting(object s, WordExportingEventArgs e) { e.Cancel = true; }\n" +
                "void W_Exported(object s, WordExportedEventArgs e) { Response.AppendHeader(\"X-Exported\", \"1\"); }",
                "<ig:WebDataGrid ID=\"G\" runat=\"server\" Width=\"400px\" Height=\"300px\" DataKeyFields=\"Id\" />\n" +
                "<ig:WebWordExporter ID=\"W\" runat=\"server\" OnExporting=\"W_Exporting\" OnExported=\"W_Exported\" />");

            Assert.Equal(200, r.Status);
            Assert.Null(Header(r, "Content-Disposition"));
            Assert.Null(Header(r, "X-Exported"));
            Assert.Contains("<form", r.Text);
            Assert.Contains("Item 5", r.Text);
        }

        [Fact]
        public void DataExportModeChoosesTheCurrentPageOrAllRows()
        {
            // The posted field all=1 picks AllDataInDataSource, otherwise DataInGridOnly. With
            // PageSize 2 the current page holds only items 1 and 2.
            const string script =
                "void Page_Load(object s, EventArgs e) { G.DataSource = Items(\"Item\"); G.DataBind(); }\n" +
                "void Go_Click(object s, EventArgs e) {\n" +
                "  W.DataExportMode = Request.Form[\"all\"] == \"1\" ? DataExportMode.AllDataInDataSource : DataExportMode.DataInGridOnly;\n" +
                "  W.Export(G);\n}";
            const string body =
                "<ig:WebDataGrid ID=\"G\" runat=\"server\" Width=\"400px\" Height=\"300px\" DataKeyFields=\"Id\">\n" +
                "<Behaviors><ig:Paging PageSize=\"2\" /></Behaviors></ig:WebDataGrid>\n" +
                "<ig:WebWordExporter ID=\"W\" runat=\"server\" DownloadName=\"items\" ExportMode=\"InBrowser\" />";

            PageResponse page = Export("export_mode.aspx", "", script, body);
            // ExportMode InBrowser gives an inline disposition with a plain filename parameter.
            Assert.Equal("inline; filename=items.docx", Header(page, "Content-Disposition"));
            string text = DocxText(page.Body);
            Assert.Contains("Item 2", text);
            Assert.DoesNotContain("Item 3", text);

            string all = DocxText(Export("export_mode.aspx", "", script, body, new Dictionary<string, string> { { "all", "1" } }).Body);
            // With all rows, item 2's last cell, 21, is followed directly by item 3's Id and Name.
            Assert.Contains("Item 2|21|3|Item 3", all);
            Assert.Contains("Item 5", all);
        }

        // Orders with their lines, related by OrderId; the keys let the grid find a row's children.
        private const string Orders =
            "void Page_Load(object s, EventArgs e) {\n" +
            "  DataSet ds = new DataSet();\n" +
            "  DataTable o = ds.Tables.Add(\"Orders\"); o.Columns.Add(\"OrderId\", typeof(int)); o.Columns.Add(\"Customer\", typeof(string));\n" +
            "  DataTable l = ds.Tables.Add(\"Lines\"); l.Columns.Add(\"LineId\", typeof(int)); l.Columns.Add(\"OrderId\", typeof(int)); l.Columns.Add(\"Product\", typeof(string));\n" +
            "  for (int i = 1; i <= 2; i++) { o.Rows.Add(i, \"Cust \" + i); for (int j = 1; j <= 2; j++) l.Rows.Add(i * 10 + j, i, \"Prod \" + i + \".\" + j); }\n" +
            "  o.PrimaryKey = new[] { o.Columns[\"OrderId\"] }; l.PrimaryKey = new[] { l.Columns[\"LineId\"] };\n" +
            "  ds.Relations.Add(\"OrderLines\", o.Columns[\"OrderId\"], l.Columns[\"OrderId\"]);\n" +
            "  H.DataSource = ds; H.DataBind();\n}\n" +
            "void Go_Click(object s, EventArgs e) { X.Export(H); }";
        /// <summary>
        /// Orders 1 and 2 each have lines numbered i*10+j (11, 12, 21, 22) named Prod i.j.
        /// Page_Load sets the primary keys and the OrderLines relation before binding, and
        /// DataKeyFields names the parent key.
        /// </summary>
        private const string OrdersGrid =
            "<ig:WebHierarchicalDataGrid ID=\"H\" runat=\"server\" Width=\"400px\" Height=\"300px\" DataKeyFields=\"OrderId\" />\n";

        [Fact]
        public void HierarchicalGridExportsWithItsChildRows()
        {
            PageResponse r = Export("export_hier.aspx", "", Orders,
                OrdersGrid + "<ig:WebWordExporter ID=\"X\" runat=\"server\" DataExportMode=\"AllDataInDataSource\" />");

            // Without DownloadName the file is named document.docx.
            Assert.Equal("attachment; filename*=utf-8''document.docx", Header(r, "Content-Disposition"));
            string text = DocxText(r.Body);
            Assert.Contains("OrderId|Customer", text);
            // Each order's child table follows its parent row: the captions LineId, OrderId and
            // Product, then that order's two lines.
            Assert.Contains("Cust 1|LineId|OrderId|Product|11|1|Prod 1.1|12|1|Prod 1.2", text);
            Assert.Contains("Cust 2|LineId|OrderId|Product|21|2|Prod 2.1|22|2|Prod 2.2", text);
        }

        [Fact]
        public void HierarchicalPdfKeepsTheValuesUnderTheirCaptionsWithoutExpanderImages()
        {
            PageResponse r = Export("export_hierpdf.aspx", "", Orders,
                OrdersGrid + "<ig:WebDocumentExporter ID=\"X\" runat=\"server\" EnableStylesExport=\"false\" DataExportMode=\"AllDataInDataSource\" />");

            using (PdfDocument pdf = PdfDocument.Open(r.Body))
            {
                List<Word> words = pdf.GetPage(1).GetWords().ToList();
                // The value Cust starts at the same left edge as its caption Customer, rounded to
                // whole units. "2.2" is the last child row's product suffix, so the second order's
                // children reached the page.
                Assert.Equal(words.First(w => w.Text == "Customer").BoundingBox.Left, words.First(w => w.Text == "Cust").BoundingBox.Left, 0);
                Assert.Contains(words, w => w.Text == "2.2");
                // The columns share the width evenly, so a table ends one column past its last caption:
                // the child table, in its island row, ends with the parent's last column.
                List<Word> orderIds = words.Where(w => w.Text == "OrderId").ToList();
                // With evenly shared width w, a table ends at its last caption's left plus w, and
                // w is the last left minus the previous left. That gives 2*last - previous:
                // Customer and the parent's OrderId here, Product and the child's OrderId next.
                double parentEnd = 2 * words.First(w => w.Text == "Customer").BoundingBox.Left - orderIds[0].BoundingBox.Left;
                double childEnd = 2 * words.First(w => w.Text == "Product").BoundingBox.Left - orderIds[1].BoundingBox.Left;
                Assert.Equal(parentEnd, childEnd, 0);
            }
        }

        [Fact]
        public void PdfExportSendsStyledPagesOfTheSetSizeWithCaptionsAndValues()
        {
            // Go_Click sets a 400 x 600 paper size and margins of 10, 20, 30 and 40 before
            // exporting. The page style makes redItem red Arial, and only the items carry that
            // class.
            PageResponse r = Export("export_pdf.aspx", "<style type=\"text/css\">.redItem { font-family: Arial; color: #FF0000; }</style>",
                "void Page_Load(object s, EventArgs e) { G.DataSource = Items(\"Item\"); G.DataBind(); }\n" +
                "void Go_Click(object s, EventArgs e) {\n" +
                "  D.TargetPaperSize = new Infragistics.Documents.Reports.Report.PageSize(400, 600);\n" +
                "  D.Margins = new Infragistics.Documents.Reports.Report.PageMargins(10, 20, 30, 40);\n" +
                "  D.Export(G);\n}",
                "<ig:WebDataGrid ID=\"G\" runat=\"server\" Width=\"400px\" Height=\"300px\" DataKeyFields=\"Id\" ItemCssClass=\"redItem\" />\n" +
                "<ig:WebDocumentExporter ID=\"D\" runat=\"server\" Format=\"PDF\" TargetPaperOrientation=\"Landscape\" DownloadName=\"items\" />");

            Assert.Equal("application/pdf", Header(r, "Content-Type"));
            Assert.Equal("attachment; filename*=utf-8''items.pdf", Header(r, "Content-Disposition"));
            // The body must begin with the PDF file signature before PdfPig opens it.
            Assert.Equal("%PDF-", Encoding.ASCII.GetString(r.Body, 0, 5));
            using (PdfDocument pdf = PdfDocument.Open(r.Body))
            {
                Page page = pdf.GetPage(1);
                // The paper grows by the margins (440 x 660), turned to landscape.
                Assert.Equal(660, page.Width, 0);
                Assert.Equal(440, page.Height, 0);
                Assert.Contains("Name", page.Text);
                Assert.Contains("Item 3", page.Text);
                Assert.Contains("52.5", page.Text);
                // The items take the colour of their class in the page's style; the captions don't.
                Assert.Equal((1.0, 0.0, 0.0), page.GetWords().First(w => w.Text == "Item").Letters[0].Color.ToRGBValues());
                Assert.NotEqual((1.0, 0.0, 0.0), page.GetWords().First(w => w.Text == "Name").Letters[0].Color.ToRGBValues());
                // The top margin: no text above it.
                Assert.True(page.Letters.Max(l => l.GlyphRectangle.Top) <= 440 - 20);
            }
        }

        [Fact]
        public void XpsExportGoesToTheStandInThatWritesNoXps()
        {
            // Format XPS makes the post fail with a 500 whose error page carries the message
            // below.
            PageResponse r = Export("export_xps.aspx", "",
                "void Page_Load(object s, EventArgs e) { G.DataSource = Items(\"Item\"); G.DataBind(); }\n" +
                "void Go_Click(object s, EventArgs e) { D.Export(G); }",
                "<ig:WebDataGrid ID=\"G\" runat=\"server\" Width=\"400px\" Height=\"300px\" DataKeyFields=\"Id\" />\n" +
                "<ig:WebDocumentExporter ID=\"D\" runat=\"server\" Format=\"XPS\" />");

            Assert.Equal(500, r.Status);
            Assert.Contains("XPS output is not available", r.Text);
        }

        [Fact]
        public void SeveralGridsGoOneAfterAnotherIntoOneFile()
        {
            // A holds Apple items and B holds Pear items. The field pdf=1 picks the document
            // exporter, otherwise the Word one, and each gets both grids in one Export call.
            const string script =
                "void Page_Load(object s, EventArgs e) { A.DataSource = Items(\"Apple\"); A.DataBind(); B.DataSource = Items(\"Pear\"); B.DataBind(); }\n" +
                "void Go_Click(object s, EventArgs e) { if (Request.Form[\"pdf\"] == \"1\") D.Export(A, B); else W.Export(A, B); }";
            const string body =
                "<ig:WebDataGrid ID=\"A\" runat=\"server\" Width=\"400px\" Height=\"300px\" DataKeyFields=\"Id\" />\n" +
                "<ig:WebDataGrid ID=\"B\" runat=\"server\" Width=\"400px\" Height=\"300px\" DataKeyFields=\"Id\" />\n" +
                "<ig:WebWordExporter ID=\"W\" runat=\"server\" /><ig:WebDocumentExporter ID=\"D\" runat=\"server\" />";

            string word = DocxText(Export("export_many.aspx", "", script, body).Body);
            // Apple 5, A's last row, must come before Pear 1, B's first row, so B follows A. The
            // text is passed as the failure message.
            Assert.True(word.IndexOf("Apple 5") >= 0 && word.IndexOf("Apple 5") < word.IndexOf("Pear 1"), word);

            using (PdfDocument pdf = PdfDocument.Open(Export("export_many.aspx", "", script, body, new Dictionary<string, string> { { "pdf", "1" } }).Body))
            {
                // Page texts are joined in page order so the order check holds across page breaks.
                string text = string.Concat(pdf.GetPages().Select(p => p.Text));
                Assert.True(text.IndexOf("Apple 5") >= 0 && text.IndexOf("Apple 5") < text.IndexOf("Pear 1"), text);
            }
        }

        [Fact]
        public void ValueSetByAHandlerIsExportedForACellWhoseValueIsNull()
        {
            // Part 2 has a null Name and Note. For PDF, Name is replaced through CellExporting and
            // Note through GridRecordItemExporting; for Word, only Name is replaced. The cell
            // handlers check GridCell for null before reading its column.
            const string script =
                "public class Part { public int Id { get; set; } public string Name { get; set; } public string Note { get; set; } }\n" +
                "void Page_Load(object s, EventArgs e) {\n" +
                "  G.DataSource = new[] { new Part { Id = 1, Name = \"Bolt\", Note = \"Steel\" }, new Part { Id = 2 } }; G.DataBind(); }\n" +
                "void Go_Click(object s, EventArgs e) { if (Request.Form[\"pdf\"] == \"1\") D.Export(G); else W.Export(G); }\n" +
                "void D_Cell(object s, DocumentCellExportingEventArgs e) { if (e.GridCell != null && e.GridCell.Column.Key == \"Name\" && e.GridCell.Value == null) e.ExportValue = \"NoName\"; }\n" +
                "void D_Item(object s, DocumentGridRecordItemExportingEventArgs e) { if (e.GridCell.Column.Key == \"Note\" && e.GridCell.Value == null) e.ExportValue = \"NoNote\"; }\n" +
                "void W_Cell(object s, WordCellExportingEventArgs e) { if (e.GridCell != null && e.GridCell.Column.Key == \"Name\" && e.GridCell.Value == null) e.ExportValue = \"NoName\"; }";
            const string body =
                "<ig:WebDataGrid ID=\"G\" runat=\"server\" Width=\"400px\" Height=\"300px\" DataKeyFields=\"Id\" />\n" +
                "<ig:WebDocumentExporter ID=\"D\" runat=\"server\" EnableStylesExport=\"false\" OnCellExporting=\"D_Cell\" OnGridRecordItemExporting=\"D_Item\" />\n" +
                "<ig:WebWordExporter ID=\"W\" runat=\"server\" OnCellExporting=\"W_Cell\" />";

            using (PdfDocument pdf = PdfDocument.Open(Export("export_null.aspx", "", script, body, new Dictionary<string, string> { { "pdf", "1" } }).Body))
            {
                string text = pdf.GetPage(1).Text;
                Assert.Contains("Steel", text);
                Assert.Contains("NoName", text);
                Assert.Contains("NoNote", text);
            }
            // In the Word table, Part 1's last cell, Steel, is followed by Part 2's Id and then
            // the handler's NoName.
            Assert.Contains("Steel|2|NoName", DocxText(Export("export_null.aspx", "", script, body).Body));
        }

        /// <summary>The font sizes (w:sz, in half-points) of the runs whose text is the given one.</summary>
        private static List<string> DocxFontSizes(byte[] docx, string text)
        {
            using (ZipArchive zip = new ZipArchive(new MemoryStream(docx)))
            using (StreamReader reader = new StreamReader(zip.GetEntry("word/document.xml").Open()))
            {
                string xml = reader.ReadToEnd();
                // A run is matched only up to its own closing tag, and only if it has a w:sz and
                // its w:t text is exactly the escaped given text. Each match yields that run's
                // size value.
                return Regex.Matches(xml, "<w:r>(?:(?!</w:r>).)*?<w:sz w:val=\"(\\d+)\" />(?:(?!</w:r>).)*?<w:t(?: [^>]*)?>" + Regex.Escape(text) + "</w:t>")
                    .Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            }
        }

        [Fact]
        public void WordFontSizesInMillimetresCentimetresAndEmKeepTheirSizeInEveryDocumentUnit()
        {
            // Field css picks the item class, and field unit names the UnitOfMeasurement member to
            // set on the Word document that is passed to Export.
            const string script =
                "void Page_Load(object s, EventArgs e) { G.DataSource = Items(\"Item\"); G.DataBind(); G.ItemCssClass = Request.Form[\"css\"] ?? \"\"; }\n" +
                "void Go_Click(object s, EventArgs e) {\n" +
                "  var d = new Infragistics.Documents.Word.Document();\n" +
                "  d.Unit = (Infragistics.Documents.Word.UnitOfMeasurement)Enum.Parse(typeof(Infragistics.Documents.Word.UnitOfMeasurement), Request.Form[\"unit\"]);\n" +
                "  W.Export(G, d);\n}";
            const string style = "<style type=\"text/css\">.mm { font-size: 5mm; } .cm { font-size: 0.5cm; } .em { font-size: 1.5em; }</style>";
            const string body =
                "<ig:WebDataGrid ID=\"G\" runat=\"server\" Width=\"400px\" Height=\"300px\" DataKeyFields=\"Id\" />\n" +
                "<ig:WebWordExporter ID=\"W\" runat=\"server\" />";

            // 5 mm is about 14 points, 28 half-points; 1.5em is 18 points, 36 half-points.
            foreach (string[] c in new[] { new[] { "mm", "Cm", "28" }, new[] { "cm", "Twip", "28" }, new[] { "em", "Twip", "36" } })
            {
                PageResponse r = Export("export_fontunits.aspx", style, script, body, new Dictionary<string, string> { { "css", c[0] }, { "unit", c[1] } });
                Assert.Equal(200, r.Status);
                // Every run whose text is "Item 3" must carry the single expected size, whether
                // the document unit is Cm (for the mm class) or Twip.
                Assert.Equal(new[] { c[2] }, DocxFontSizes(r.Body, "Item 3").Distinct());
            }
        }

        [Fact]
        public void PdfExportWithoutASectionAddsOneToTheReport()
        {
            // A new Report is exported with no section. many=1 passes a null section and both
            // grids; otherwise A alone goes with a null third argument. Both outputs must hold the
            // items, Apple before Pear.
            const string script =
                "void Page_Load(object s, EventArgs e) { A.DataSource = Items(\"Apple\"); A.DataBind(); B.DataSource = Items(\"Pear\"); B.DataBind(); }\n" +
                "void Go_Click(object s, EventArgs e) {\n" +
                "  var report = new Infragistics.Documents.Reports.Report.Report();\n" +
                "  if (Request.Form[\"many\"] == \"1\") D.Export(report, (Infragistics.Documents.Reports.Report.Section.ISection)null, A, B); else D.Export(A, report, null);\n}";
            const string body =
                "<ig:WebDataGrid ID=\"A\" runat=\"server\" Width=\"400px\" Height=\"300px\" DataKeyFields=\"Id\" />\n" +
                "<ig:WebDataGrid ID=\"B\" runat=\"server\" Width=\"400px\" Height=\"300px\" DataKeyFields=\"Id\" />\n" +
                "<ig:WebDocumentExporter ID=\"D\" runat=\"server\" />";

            using (PdfDocument pdf = PdfDocument.Open(Export("export_nosection.aspx", "", script, body).Body))
                Assert.Contains("Apple 5", string.Concat(pdf.GetPages().Select(p => p.Text)));

            using (PdfDocument pdf = PdfDocument.Open(Export("export_nosection.aspx", "", script, body, new Dictionary<string, string> { { "many", "1" } }).Body))
            {
                string text = string.Concat(pdf.GetPages().Select(p => p.Text));
                Assert.True(text.IndexOf("Apple 5") >= 0 && text.IndexOf("Apple 5") < text.IndexOf("Pear 1"), text);
            }
        }

        [Fact]
        public void PdfStyleOfAGroupedSelectorIsNotChangedByALaterRuleForAnotherOfItsSelectors()
        {
            // The grouped rule makes both classes red in Arial, and the later rule turns only
            // .blueItem blue. The items use redItem, so their first letter must still be pure red.
            PageResponse r = Export("export_grouped.aspx", "<style type=\"text/css\">.redItem, .blueItem { font-family: Arial; color: #FF0000; } .blueItem { color: #0000FF; }</style>",
                "void Page_Load(object s, EventArgs e) { G.DataSource = Items(\"Item\"); G.DataBind(); }\n" +
                "void Go_Click(object s, EventArgs e) { D.Export(G); }",
                "<ig:WebDataGrid ID=\"G\" runat=\"server\" Width=\"400px\" Height=\"300px\" DataKeyFields=\"Id\" ItemCssClass=\"redItem\" />\n" +
                "<ig:WebDocumentExporter ID=\"D\" runat=\"server\" />");

            using (PdfDocument pdf = PdfDocument.Open(r.Body))
                Assert.Equal((1.0, 0.0, 0.0), pdf.GetPage(1).GetWords().First(w => w.Text == "Item").Letters[0].Color.ToRGBValues());
        }
    }
}
