/*
 * Writes small pages that hold a drop-down or an image viewer, fetches each once with a GET, then
 * either posts it back with a hand-made client-state field or sends a callback field shaped like
 * the one the control's client script sends, and checks the rendered HTML, the Log label or the
 * X-Log headers. Every page starts with Script, so Fruit and Note are always there, and the
 * handler constants add their logging on top. PostBack and Callback each do a fresh GET before
 * posting, so each request starts from the page's first rendering and not from an earlier
 * request's changes. ItemTexts and Images reduce the HTML to comma-joined lists so that order can
 * be compared.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using Fensarix.Web.ExampleHost;
using Xunit;

namespace Fensarix.Web.Tests
{
    /// <summary>
    /// The drop-down and the image viewer, on pages that post their client state back and send
    /// their callbacks as the browser does.
    /// </summary>
    public class ListTests
    {
        /// <summary>
        /// Lets the page script use DataTable and DataRow without qualifying them.
        /// </summary>
        private static readonly string[] Imports = { "System.Data" };

        // A small table of fruit, and a Note that handlers call: it goes into the Log label on a
        // postback and into an X-Log header (a callback answers with JSON, not the page).
        private const string Script =
            "DataTable Fruit() {\n" +
            "  DataTable t = new DataTable(); t.Columns.Add(\"Name\"); t.Columns.Add(\"Code\");\n" +
            "  t.Rows.Add(\"Apple\", \"A\"); t.Rows.Add(\"Banana\", \"B\"); t.Rows.Add(\"Cherry\", \"C\"); t.Rows.Add(\"Cranberry\", \"CR\");\n" +
            "  return t;\n}\n" +
            "void Note(string s) { Log.Text += s + \";\"; Response.AppendHeader(\"X-Log\", s); }\n";

        /// <summary>
        /// Each handler logs through Note, so the logged order is the order in which the control
        /// raised its events. Show joins an item array into its texts and prints anything else with
        /// ToString, which gives both "sel:-1-&gt;2" and "sel:-&gt;Banana,Cranberry" (an empty
        /// array prints as nothing). Req rebuilds the items from Fruit, keeping the names that
        /// start with e.Value: "Cr" keeps only Cranberry, because Cherry starts with "Ch".
        /// </summary>
        private const string DropDownHandlers =
            "void Sel(object s, DropDownSelectionChangedEventArgs e) { Note(\"sel:\" + Show(e.OldSelection) + \"->\" + Show(e.NewSelection)); }\n" +
            "void Val(object s, DropDownValueChangedEventArgs e) { Note(\"val:\" + e.OldValue + \"->\" + e.NewValue); }\n" +
            "void Req(object s, DropDownItemsRequestedEventArgs e) { Note(\"requested:\" + e.Value); dd.Items.Clear();\n" +
            "  foreach (DataRow r in Fruit().Rows) if (((string)r[\"Name\"]).StartsWith((string)e.Value)) dd.Items.Add(new DropDownItem((string)r[\"Name\"], (string)r[\"Code\"])); }\n" +
            "void Add(object s, DropDownItemAddedEventArgs e) { Note(\"added:\" + ((DropDownItem)e.Value).Text); }\n" +
            "void Ins(object s, DropDownItemInsertedEventArgs e) { Note(\"inserted:\" + ((DropDownItem)e.Value).Text + \"@\" + dd.Items.IndexOf((DropDownItem)e.Value)); }\n" +
            "void Rem(object s, DropDownItemRemovedEventArgs e) { Note(\"removed:\" + ((DropDownItem)e.Value).Text); }\n" +
            "string Show(object o) { DropDownItem[] a = o as DropDownItem[]; return a == null ? o.ToString() : string.Join(\",\", System.Array.ConvertAll(a, i => i.Text)); }\n";

        /// <summary>
        /// Holds one {0} slot that string.Format fills with extra attributes, or with "" for none.
        /// Any literal brace added to this markup would have to be doubled. TextField and
        /// ValueField map to Fruit's Name and Code columns.
        /// </summary>
        private const string DropDown =
            "<ig:WebDropDown ID=\"dd\" runat=\"server\" Width=\"200px\" TextField=\"Name\" ValueField=\"Code\" {0} OnSelectionChanged=\"Sel\" OnValueChanged=\"Val\" " +
            "OnItemAdded=\"Add\" OnItemInserted=\"Ins\" OnItemRemoved=\"Rem\" />";

        /// <summary>
        /// Binds only on the first GET, so a postback or callback does not rebind and overwrite the
        /// items the control brings back with the request.
        /// </summary>
        private const string Bind = "void Page_Load(object s, EventArgs e) { if (!IsPostBack) { dd.DataSource = Fruit(); dd.DataBind(); } }\n";

        private const string ViewerHandlers =
            "void Sel(object s, ImageItemEventArgs e) { Note(\"sel:\" + e.Item.ImageUrl); }\n" +
            "void Bound(object s, ImageItemEventArgs e) { Note(\"bound:\" + e.Item.ImageUrl); }\n" +
            "void Add(object s, ImageItemEventArgs e) { Note(\"added:\" + e.Item.ImageUrl + \"@\" + iv.Items.IndexOf(e.Item)); }\n" +
            "void Ins(object s, ImageItemEventArgs e) { Note(\"inserted:\" + e.Item.ImageUrl + \"@\" + iv.Items.IndexOf(e.Item)); }\n" +
            "void Rem(object s, ImageItemEventArgs e) { Note(\"removed:\" + e.Item.ImageUrl); }\n";

        /// <summary>
        /// Declares three images, a, b and c, a visible header and a hidden footer; one test swaps
        /// Visible="false" for "true" to show the footer.
        /// </summary>
        private const string Viewer =
            "<ig:WebImageViewer ID=\"iv\" runat=\"server\" Width=\"500px\" Height=\"150px\" OnSelectedIndexChanged=\"Sel\" OnItemBound=\"Bound\" OnItemAdded=\"Add\" OnItemInserted=\"Ins\" OnItemRemoved=\"Rem\">\n" +
            "<Header Text=\"My header\" Visible=\"true\" />\n<Footer Text=\"My footer\" Visible=\"false\" />\n" +
            "<Items>\n<ig:ImageItem ImageUrl=\"img/a.png\" AltText=\"A\" />\n<ig:ImageItem ImageUrl=\"img/b.png\" AltText=\"B\" />\n<ig:ImageItem ImageUrl=\"img/c.png\" AltText=\"C\" />\n</Items>\n" +
            "</ig:WebImageViewer>";

        /// <summary>
        /// Puts the shared Script before the page's own script, and wraps the body with the Log
        /// label and the Go button that PostBack and LogLabelText depend on.
        /// </summary>
        private static string Page(string script, string body)
        {
            return PageSite.Page(Script + script, PageSite.WithLogLabelAndGoButton(body), Imports);
        }

        private static PageResponse First(string name)
        {
            // The posts are built from this response, so each post carries the form fields of a
            // fresh first rendering.
            PageResponse first = PageSite.Get(name);
            Assert.Equal(200, first.Status);
            return first;
        }

        /// <summary>Posts the page back with the given fields (and the Go button).</summary>
        private static string PostBack(string name, Dictionary<string, string> fields)
        {
            // Writes into the caller's dictionary, so the fields passed in also carry the Go entry
            // after the call.
            fields["Go"] = "Go";
            PageResponse r = PageSite.Post(name, First(name), fields);
            Assert.Equal(200, r.Status);
            return r.Text;
        }

        /// <summary>
        /// Sends a callback of the given context to the control, as its client script does, and
        /// gives the answer's return list (the style block, the control's client state, its inner
        /// HTML, ...) with the events that the handlers noted.
        /// </summary>
        private static object[] Callback(string name, string control, string context, out string events, Dictionary<string, string> fields = null)
        {
            // With no fields given, the callback is posted with only its own field.
            Dictionary<string, string> post = fields ?? new Dictionary<string, string>();
            // The context is spliced in unquoted, so it must already be valid JSON: for dd and
            // {"type":"remove","index":1}, the field holds
            // {"id":"dd","context":{"type":"remove","index":1}}. The entry is set by key, so a
            // dictionary reused for a second callback to the same control is overwritten, not
            // duplicated.
            post["__IGCallback_" + control] = "{\"id\":\"" + control + "\",\"context\":" + context + "}";
            PageResponse r = PageSite.Post(name, First(name), post);
            Assert.Equal(200, r.Status);
            // Joins every X-Log header in arrival order with a ";" after each, matching the Log
            // label's format, e.g. "val:Apple->Ch;requested:Ch;"; no header gives "".
            events = string.Join("", r.Headers.Where(h => h.Key == "X-Log").Select(h => h.Value + ";"));
            // The serializer turns a JSON array into object[], so the cast holds; the tests read
            // the returned HTML at index 2.
            Dictionary<string, object> answer = (Dictionary<string, object>)new JavaScriptSerializer().DeserializeObject(r.Text);
            return (object[])answer["returnList"];
        }

        /// <summary>The texts of the drop-down's list items, in order.</summary>
        private static string ItemTexts(string html)
        {
            // Captures the plain text of each list item's anchor. An item with no text still
            // matches, with an empty capture, which is why a null name shows as "Apple," in the
            // null-record test.
            return string.Join(",", Regex.Matches(html, "<li [^>]*><a href=\"javascript:void\\(0\\)\">([^<]*)</a></li>").Cast<Match>().Select(m => m.Groups[1].Value));
        }

        /// <summary>The sources of the viewer's images, in order.</summary>
        private static string Images(string html)
        {
            // Takes the src of every image wrapped in a data-ig anchor, in document order.
            return string.Join(",", Regex.Matches(html, "<a data-ig=\"[^\"]*\"><img src=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value));
        }

        #region WebDropDown

        [Fact]
        public void DropDownShowsDeclaredAndBoundItemsWithItsCurrentValue()
        {
            // dd lists the four bound fruits and dd2 the two declared items, so together ItemTexts
            // gives the four fruits followed by One and Two.
            PageSite.Write("list_dd.aspx", Page(DropDownHandlers + Bind, string.Format(DropDown, "") +
                "<ig:WebDropDown ID=\"dd2\" runat=\"server\" Width=\"200px\" CurrentValue=\"Two\">\n" +
                "<Items><ig:DropDownItem Text=\"One\" Value=\"1\" /><ig:DropDownItem Text=\"Two\" Value=\"2\" Selected=\"true\" /></Items>\n" +
                "</ig:WebDropDown>"));
            string html = First("list_dd.aspx").Text;

            Assert.Contains("Apple,Banana,Cherry,Cranberry,One,Two", ItemTexts(html));
            // With nothing posted yet, the bound drop-down's input shows its first item's text,
            // Apple.
            Assert.Contains("data-ig=\"x:dd.2:mkr:Input\" autocomplete=\"off\" type=\"text\" class=\"igdd_ValueDisplay \" accesskey=\"\" tabindex=\"0\" value=\"Apple\"", html);
            // dd2 shows the text that CurrentValue names, not its selected item's value "2".
            Assert.Matches("data-ig=\"x:dd2.2:mkr:Input\"[^>]* value=\"Two\"", html);
            Assert.Contains("$create(Infragistics.Web.UI.WebDropDown", html);
        }

        [Fact]
        public void DropDownPostedSelectionFiresSelectionChangedAndValueChanged()
        {
            PageSite.Write("list_ddsel.aspx", Page(DropDownHandlers + Bind, string.Format(DropDown, "")));
            // Only the expected outcome is checked: this client state makes Cherry the new value
            // and index 2 the new selection.
            string html = PostBack("list_ddsel.aspx", new Dictionary<string, string>
            {
                { "dd_clientState", "[[null,null,null],[{\"0\":[7,2],\"1\":[23,\"Cherry\"]},[{}]]]" },
            });

            // ValueChanged is logged before SelectionChanged; the old selection prints as -1
            // because Show falls back to ToString for anything that is not an item array.
            Assert.Equal("val:Apple->Cherry;sel:-1->2;", PageSite.LogLabelText(html));
            Assert.Matches("data-ig=\"x:dd.2:mkr:Input\"[^>]* value=\"Cherry\"", html);
            // Cherry's list item carries the selected class after the postback.
            Assert.Matches("<li class=\"[^\"]*igdd_ListItemSelected[^\"]*\" data-ig=\"x:dd.10:adr:2\"", html);
        }

        [Fact]
        public void DropDownRaisesValueChangedOnlyWhenTheValueChanges()
        {
            PageSite.Write("list_ddsame.aspx", Page(DropDownHandlers + Bind, string.Format(DropDown, "")));
            // The posted value is Apple, which is already the displayed value.
            string html = PostBack("list_ddsame.aspx", new Dictionary<string, string>
            {
                { "dd_clientState", "[[null,null,null],[{\"0\":[7,0],\"1\":[23,\"Apple\"]},[{}]]]" },
            });

            // The value did not change, so only SelectionChanged is logged.
            Assert.Equal("sel:-1->0;", PageSite.LogLabelText(html));
        }

        [Fact]
        public void DropDownWithMultipleSelectionRaisesOneSelectionChangedForTheWholeChange()
        {
            PageSite.Write("list_ddmulti.aspx", Page(DropDownHandlers + Bind, string.Format(DropDown, "EnableMultipleSelection=\"true\"")));
            // With multiple selection on, this client state selects two items at once.
            string html = PostBack("list_ddmulti.aspx", new Dictionary<string, string>
            {
                { "dd_clientState", "[[null,null,[{}]],[{\"0\":[38,true]},[{\"0\":[\"1\",7,true],\"1\":[\"3\",7,true]}]]]" },
            });

            // A single SelectionChanged covers both items: the old selection is empty and prints
            // as nothing, the new one as Banana,Cranberry.
            Assert.Equal("sel:->Banana,Cranberry;", PageSite.LogLabelText(html));
        }

        [Fact]
        public void DropDownLoadOnDemandFiresItemsRequestedAndReturnsTheMatchingItems()
        {
            PageSite.Write("list_ddload.aspx", Page(DropDownHandlers + Bind, string.Format(DropDown, "EnableLoadOnDemand=\"true\" OnItemsRequested=\"Req\"")));
            string events;
            // The props are a JSON string inside the JSON context, hence the doubled escaping;
            // they carry the text "Cr".
            object[] answer = Callback("list_ddload.aspx", "dd", "{\"type\":\"itemsRequested\",\"props\":\"{\\\"a\\\":[28,\\\"Cr\\\"]}\"}", out events);

            // No client state is posted, so no ValueChanged comes first; Req keeps only the names
            // starting with "Cr".
            Assert.Equal("requested:Cr;", events);
            Assert.Equal("Cranberry", ItemTexts((string)answer[2]));
        }

        [Fact]
        public void DropDownItemsRequestedWithoutTextFiltersOnTheCurrentValue()
        {
            PageSite.Write("list_ddloadval.aspx", Page(DropDownHandlers + Bind, string.Format(DropDown, "EnableLoadOnDemand=\"true\" OnItemsRequested=\"Req\"")));
            string events;
            // The props carry no text, so the filter must come from the value "Ch" in the posted
            // client state.
            object[] answer = Callback("list_ddloadval.aspx", "dd", "{\"type\":\"itemsRequested\",\"props\":\"{}\"}", out events,
                new Dictionary<string, string> { { "dd_clientState", "[[null,null,null],[{\"0\":[23,\"Ch\"]},[{}]]]" } });

            // The posted value first raises ValueChanged from Apple to Ch, and Req then receives
            // that same Ch.
            Assert.Equal("val:Apple->Ch;requested:Ch;", events);
            Assert.Equal("Cherry", ItemTexts((string)answer[2]));
        }

        [Fact]
        public void DropDownAutoFilteringKeepsTheItemsThatStartWithOrContainTheText()
        {
            const string filter = "{\"type\":\"itemsRequested\",\"props\":\"{\\\"a\\\":[28,\\\"an\\\"]}\"}";
            string events;
            // Unlike Bind, this Page_Load sets DataSource on every request, callbacks included,
            // and binds only on the first GET.
            PageSite.Write("list_ddstarts.aspx", Page(DropDownHandlers + "void Page_Load(object s, EventArgs e) { dd.DataSource = Fruit(); if (!IsPostBack) dd.DataBind(); }",
                string.Format(DropDown, "EnableAutoFiltering=\"Server\" AutoFilterQueryType=\"StartsWith\"")));
            PageSite.Write("list_ddcontains.aspx", Page(DropDownHandlers + "void Page_Load(object s, EventArgs e) { dd.DataSource = Fruit(); if (!IsPostBack) dd.DataBind(); }",
                string.Format(DropDown, "EnableAutoFiltering=\"Server\" AutoFilterQueryType=\"Contains\"")));
            // Shared by both callbacks; Callback adds its field under the same key each time, so
            // the second call replaces the first call's entry.
            Dictionary<string, string> typed = new Dictionary<string, string> { { "dd_clientState", "[[null,null,null],[{\"0\":[23,\"an\"]},[{}]]]" } };

            // For "an", StartsWith matches no fruit, while Contains keeps Banana and Cranberry;
            // Apple and Cherry hold no "an".
            Assert.Equal("", ItemTexts((string)Callback("list_ddstarts.aspx", "dd", filter, out events, typed)[2]));
            Assert.Equal("Banana,Cranberry", ItemTexts((string)Callback("list_ddcontains.aspx", "dd", filter, out events, typed)[2]));
        }

        [Fact]
        public void DropDownAutoFilteringReturnsAtMostTheResultSize()
        {
            // The result size of 1 caps how many matches come back.
            PageSite.Write("list_ddsize.aspx", Page(DropDownHandlers + "void Page_Load(object s, EventArgs e) { dd.DataSource = Fruit(); if (!IsPostBack) dd.DataBind(); }",
                string.Format(DropDown, "EnableAutoFiltering=\"Server\" AutoFilterResultSize=\"1\"")));
            string events;
            object[] answer = Callback("list_ddsize.aspx", "dd", "{\"type\":\"itemsRequested\",\"props\":\"{\\\"a\\\":[28,\\\"C\\\"]}\"}", out events,
                new Dictionary<string, string> { { "dd_clientState", "[[null,null,null],[{\"0\":[23,\"C\"]},[{}]]]" } });

            // "C" matches Cherry and Cranberry, and with the cap of 1 only Cherry, the first in
            // table order, is returned.
            Assert.Equal("Cherry", ItemTexts((string)answer[2]));
        }

        [Fact]
        public void DropDownItemsAddedInsertedAndRemovedFireTheirEvents()
        {
            PageSite.Write("list_dditems.aspx", Page(DropDownHandlers + Bind, string.Format(DropDown, "")));
            string events;

            // The two props set a text and a value for the new item, and its text is appended
            // after the four bound fruits.
            object[] added = Callback("list_dditems.aspx", "dd", "{\"type\":\"add\",\"props\":\"{\\\"a\\\":[5,\\\"Date\\\"],\\\"b\\\":[6,\\\"D\\\"]}\"}", out events);
            Assert.Equal("added:Date;", events);
            Assert.Equal("Apple,Banana,Cherry,Cranberry,Date", ItemTexts((string)added[2]));

            // A fresh GET comes first, so Date is inserted into the original four at index 1, not
            // into the list the previous call produced.
            object[] inserted = Callback("list_dditems.aspx", "dd", "{\"type\":\"insert\",\"index\":1,\"props\":\"{\\\"a\\\":[5,\\\"Date\\\"]}\"}", out events);
            Assert.Equal("inserted:Date@1;", events);
            Assert.Equal("Apple,Date,Banana,Cherry,Cranberry", ItemTexts((string)inserted[2]));

            // Removal at index 1 of the original list takes Banana.
            object[] removed = Callback("list_dditems.aspx", "dd", "{\"type\":\"remove\",\"index\":1}", out events);
            Assert.Equal("removed:Banana;", events);
            Assert.Equal("Apple,Cherry,Cranberry", ItemTexts((string)removed[2]));
        }

        [Fact]
        public void DropDownAutoPostBackPostsValueChangedWhateverItsFlag()
        {
            // dd has AutoPostBack set, and dd2 has separate flags, one set On and one Async.
            PageSite.Write("list_ddflags.aspx", Page(DropDownHandlers + Bind, string.Format(DropDown, "AutoPostBack=\"true\"") +
                "<ig:WebDropDown ID=\"dd2\" runat=\"server\"><AutoPostBackFlags SelectionChanged=\"On\" ValueChanged=\"Async\" /></ig:WebDropDown>"));
            string html = First("list_ddflags.aspx").Text;

            // dd's creation call ends with a ValueChanged flag entry; the two other entries come
            // from dd2's On and Async flags, which render differently.
            Assert.Contains("[\"ValueChanged::1\"]]}, null, null, $get(\"dd\")", html);
            Assert.Contains("\"SelectionChanged::1\"", html);
            Assert.Contains("\"ValueChanged::2\"", html);
        }

        [Fact]
        public void DropDownBindsRecordsWhoseTextOrValueIsNull()
        {
            // Anonymous records: the first has a null Code, the second a null Name.
            PageSite.Write("list_ddnull.aspx", Page(DropDownHandlers +
                "void Page_Load(object s, EventArgs e) { if (!IsPostBack) { dd.DataSource = new[] { new { Name = \"Apple\", Code = (string)null }, new { Name = (string)null, Code = \"B\" } }; dd.DataBind(); } }\n",
                string.Format(DropDown, "")));
            string html = First("list_ddnull.aspx").Text;

            // Both records become items; the one with a null name renders with empty text, which
            // gives the trailing comma.
            Assert.Equal("Apple,", ItemTexts(html));
        }

        #endregion

        #region WebImageViewer

        [Fact]
        public void ImageViewerShowsItsImagesWithHeaderAndWithoutTheHiddenFooter()
        {
            // Uses only the declared images, with no data binding.
            PageSite.Write("list_iv.aspx", Page(ViewerHandlers, Viewer));
            string html = First("list_iv.aspx").Text;

            // The three declared images render in their declared order.
            Assert.Equal("img/a.png,img/b.png,img/c.png", Images(html));
            Assert.Contains("<img src=\"img/a.png\" alt=\"A\" />", html);
            Assert.Contains(">My header</td>", html);
            // The footer's Visible="false" keeps its text out of the HTML.
            Assert.DoesNotContain(">My footer<", html);
            // The header's table shows no background image rather than asking for a file "none".
            Assert.Contains("style=\"background-image:none;\"", html);
            // Checks the same background as the assertion above from the other side.
            Assert.DoesNotContain("url(none)", html);
            // With a SelectedIndexChanged handler, selecting an image posts back.
            Assert.Contains("[\"ImageSelected::1\"]]}, null, null, $get(\"iv\")", html);
        }

        [Fact]
        public void ImageViewerBoundToADataSourceShowsTheBoundImagesAndFiresItemBound()
        {
            // Page_Load binds two rows on every request, replacing the declared images, and maps
            // the Url and Alt columns; the Replace makes the footer visible.
            PageSite.Write("list_ivbind.aspx", Page(ViewerHandlers +
                "void Page_Load(object s, EventArgs e) { DataTable t = new DataTable(); t.Columns.Add(\"Url\"); t.Columns.Add(\"Alt\");\n" +
                "  t.Rows.Add(\"img/x.png\", \"X\"); t.Rows.Add(\"img/y.png\", \"Y\");\n" +
                "  iv.DataSource = t; iv.ImageItemBinding.ImageUrlField = \"Url\"; iv.ImageItemBinding.AltTextField = \"Alt\"; iv.DataBind(); }",
                Viewer.Replace("Visible=\"false\"", "Visible=\"true\"")));
            string html = First("list_ivbind.aspx").Text;

            Assert.Equal("img/x.png,img/y.png", Images(html));
            Assert.Contains("<img src=\"img/y.png\" alt=\"Y\" />", html);
            // ItemBound fires once per bound row, in row order.
            Assert.Equal("bound:img/x.png;bound:img/y.png;", PageSite.LogLabelText(html));
            Assert.Contains(">My footer<", html);
        }

        [Fact]
        public void ImageViewerPostedSelectionFiresSelectedIndexChanged()
        {
            PageSite.Write("list_ivsel.aspx", Page(ViewerHandlers, Viewer));
            // Only the outcome is checked: this client state selects the second image, b.
            string html = PostBack("list_ivsel.aspx", new Dictionary<string, string>
            {
                { "iv_clientState", "[[null,null,null],[{},[{\"0\":[\"1\",0,64],\"1\":[\"2\",0,0]}]]]" },
            });

            Assert.Equal("sel:img/b.png;", PageSite.LogLabelText(html));
        }

        [Fact]
        public void ImageViewerItemsAddedInsertedAndRemovedFireTheirEvents()
        {
            PageSite.Write("list_ivitems.aspx", Page(ViewerHandlers, Viewer));
            string events;

            // The new image is appended after the three declared ones, so it sits at index 3.
            object[] added = Callback("list_ivitems.aspx", "iv", "{\"type\":\"add\",\"props\":\"{\\\"a\\\":[5,\\\"img/d.png\\\"]}\"}", out events);
            Assert.Equal("added:img/d.png@3;", events);
            Assert.Equal("img/a.png,img/b.png,img/c.png,img/d.png", Images((string)added[2]));

            // A fresh GET comes first, so d goes into the original three at index 1.
            object[] inserted = Callback("list_ivitems.aspx", "iv", "{\"type\":\"insert\",\"index\":1,\"props\":\"{\\\"a\\\":[5,\\\"img/d.png\\\"]}\"}", out events);
            Assert.Equal("inserted:img/d.png@1;", events);
            Assert.Equal("img/a.png,img/d.png,img/b.png,img/c.png", Images((string)inserted[2]));

            // Index 1 of the original list is b.
            object[] removed = Callback("list_ivitems.aspx", "iv", "{\"type\":\"remove\",\"index\":1}", out events);
            Assert.Equal("removed:img/b.png;", events);
            Assert.Equal("img/a.png,img/c.png", Images((string)removed[2]));
        }

        [Fact]
        public void ImageViewerRemoveRangeTakesTheIndexesBeforeAnyRemoval()
        {
            PageSite.Write("list_ivrange.aspx", Page(ViewerHandlers, Viewer));
            string events;
            // The indexes refer to the list as it was before any removal: removing 0 and then a
            // literal 2 from the shortened b,c would miss, but the expected log shows a and c
            // removed, leaving b.
            object[] answer = Callback("list_ivrange.aspx", "iv", "{\"type\":\"removeRange\",\"props\":\"[0,2]\"}", out events);

            Assert.Equal("removed:img/a.png;removed:img/c.png;", events);
            Assert.Equal("img/b.png", Images((string)answer[2]));
        }

        #endregion
    }
}
