/*
 * Builds pages around one or two WebDataGrid controls, writes them into the site and fetches them,
 * then reads one client-side property out of a grid's `$create` call and compares it with an exact
 * array literal. `Get` does the writing and fetching. `Prop` finds the property in the response
 * text. The tests check a grid's "pi" and "_pi" values across a first load, a postback, a second
 * grid on the same page, and text that holds escaped quotes.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Fensarix.Web.ExampleHost;
using Xunit;

namespace Fensarix.Web.Tests
{
    /// <summary>
    /// The AJAX indicator that a control shows while its callbacks run: what the page sets on the control's own
    /// indicator, and on the page-wide shared one, reaches the client state that the control renders ("pi" and
    /// "_pi": image, text, location, class, relative, enabled, offsets, block area, block class, fades, alt text).
    /// </summary>
    public class AjaxIndicatorTests
    {
        private static PageResponse Get(string name, string script, string body)
        {
            // The page must be on disk before `GetOk` requests it under the same name.
            PageSite.Write(name, PageSite.Page(script, body));
            return PageSite.GetOk(name);
        }

        /// <summary>The client-only property of the control's descriptor, with its quotes unescaped.</summary>
        private static string Prop(PageResponse r, string control, string name)
        {
            // The lazy `.*?` stops at the first `$get` of this same id, so the match covers only
            // this control's descriptor; with two grids, a property of "g2" can't be read as one
            // of "g1".
            Match create = Regex.Match(r.Text, "\\$create\\([^{]*\\{\"id\":\"" + control + "\".*?\\$get\\(\"" + control + "\"\\)");
            // The group accepts any backslash-escaped character, so an escaped quote inside the
            // value does not end the match.
            Match prop = Regex.Match(create.Value, "\"" + name + "\":\"((?:[^\"\\\\]|\\\\.)*)\"");
            // Returns null when the descriptor has no such property, which the shared-indicator
            // test relies on for the second grid.
            return prop.Success ? prop.Groups[1].Value.Replace("\\\"", "\"") : null;
        }

        [Fact]
        public void IndicatorSetOnThePageReachesTheControlsClientState()
        {
            PageResponse r = Get("data_ai.aspx",
                "protected void Page_Load(object s, EventArgs e) { Infragistics.Web.UI.AjaxIndicator.SharedAjaxIndicator.Text = \"Wait\"; }",
                "<ig:WebDataGrid ID=\"g\" runat=\"server\">\n" +
                "<AjaxIndicator Text=\"Loading\" Enabled=\"False\" BlockArea=\"Page\" Location=\"MiddleCenter\" CssClass=\"busy\" AltText=\"Please wait\" />\n" +
                "</ig:WebDataGrid>");

            Assert.Equal("[,\"Loading\",9,\"busy\",,2,,,3,,,3,,3,\"Please wait\"]", Prop(r, "g", "pi"));
            Assert.Equal("[,\"Wait\",,\"ig_AjaxIndicator\",,1,,,,\"ig_AjaxIndicatorBlock\",,3,,3,\"Async post\"]", Prop(r, "g", "_pi"));
        }

        // Rules

        [Fact]
        public void ControlsIndicatorKeepsWhatTheFirstRequestSetOnPostBack()
        {
            PageResponse first = Get("data_ai_state.aspx",
                "protected void Page_Load(object s, EventArgs e) { if (!IsPostBack) { g.AjaxIndicator.Text = \"Loading\"; g.AjaxIndicator.OffsetLeft = 5; } }",
                "<ig:WebDataGrid ID=\"g\" runat=\"server\" /><asp:Button ID=\"b\" runat=\"server\" Text=\"b\" />");
            Assert.Equal("[,\"Loading\",,,,,5,,,,,3,,3,\"Async post\"]", Prop(first, "g", "pi"));

            // `Page_Load` sets the values only when `!IsPostBack`, so an unchanged array after
            // this post shows that the grid carried them over from the first response.
            PageResponse r = PageSite.PostOk("data_ai_state.aspx", first, new Dictionary<string, string> { { "b", "b" } });
            Assert.Equal("[,\"Loading\",,,,,5,,,,,3,,3,\"Async post\"]", Prop(r, "g", "pi"));
        }

        [Fact]
        public void SharedIndicatorIsWrittenOnceAndTakesTheDefaultImageOnlyWhereItsTextHasAPlaceForIt()
        {
            PageResponse r = Get("data_ai_shared.aspx",
                "protected void Page_Load(object s, EventArgs e) { Infragistics.Web.UI.AjaxIndicator.SharedAjaxIndicator.Text = \"{0} Wait\"; }",
                "<ig:WebDataGrid ID=\"g1\" runat=\"server\" /><ig:WebDataGrid ID=\"g2\" runat=\"server\" />");

            Assert.StartsWith("[\"ig_res/Default/images/ig_ajaxIndicator.gif\",\"{0} Wait\",", Prop(r, "g1", "_pi"));
            // Only the first grid on the page carries the shared indicator.
            Assert.Null(Prop(r, "g2", "_pi"));
            // A grid whose own indicator was never set writes an empty array.
            Assert.Equal("[]", Prop(r, "g2", "pi"));
        }

        [Fact]
        public void TextWithQuotedHtmlAttributesStaysOneStringOfTheClientArray()
        {
            PageResponse r = Get("data_ai_html.aspx",
                "protected void Page_Load(object s, EventArgs e) { g.AjaxIndicator.Text = \"<span class=\\\"busy\\\">Loading</span>\"; }",
                "<ig:WebDataGrid ID=\"g\" runat=\"server\" />");

            // This page has one control, so the first "pi" in the whole text is the grid's.
            Match pi = Regex.Match(r.Text, "\"pi\":\"((?:[^\"\\\\]|\\\\.)*)\"");
            // Decoding the captured value as a JSON string removes the descriptor's level of
            // escaping and leaves the array's own `\"` escapes, so the class attribute stays
            // inside the one text element.
            string array = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<string>("\"" + pi.Groups[1].Value + "\"");
            Assert.Equal("[,\"<span class=\\\"busy\\\">Loading</span>\",,,,,,,,,,3,,3,\"Async post\"]", array);
        }
    }
}
