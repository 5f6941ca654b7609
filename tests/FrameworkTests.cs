/*
 * Each test writes an .aspx page holding a WebProgressBar, requests it through PageSite and checks
 * the text that comes back. The postback and callback tests pass the first response to
 * PageSite.Post so that the second request continues the same page. Together they cover rendering,
 * posted client state, callbacks, style sets, persistence and snap sizing.
 */
using System.Collections.Generic;
using Xunit;

namespace Fensarix.Web.Tests
{
    /// <summary>
    /// The framework core, through a WebProgressBar on a page with the WebScriptManager.
    /// </summary>
    public class FrameworkTests
    {
        [Fact]
        public void ProgressBarRendersItsMarkupScriptsAndClientState()
        {
            // The first argument to PageSite.Page is the page's script, here none. The second is
            // the body markup.
            PageSite.Write("fx_render.aspx", PageSite.Page(
                null, "<ig:WebProgressBar ID=\"pb1\" runat=\"server\" Value=\"30\" Width=\"100px\" Height=\"30px\" />"));
            string html = PageSite.Get("fx_render.aspx").Text;

            Assert.Contains("<div id=\"pb1\" class=\"igpb_Control\" title=\"30%\"", html);
            Assert.Contains("ScriptResource.axd", html);
            // The asserted prefix of the client construction script checks that the id and name
            // are pb1 and that the props end with the markup's Value of 30.
            Assert.Contains("$create(Infragistics.Web.UI.WebProgressBar, {\"id\":\"pb1\",\"name\":\"pb1\",\"props\":[[[5,0,,,,,30", html);
        }

        [Fact]
        public void PostedClientStateReachesThePropertiesOnPostBack()
        {
            PageSite.Write("fx_post.aspx", PageSite.Page(
                "protected void Add_Click(object s, EventArgs e) { pb1.Value = pb1.Value + 10; }",
                "<ig:WebProgressBar ID=\"pb1\" runat=\"server\" Value=\"30\" /><asp:Button ID=\"Add\" runat=\"server\" Text=\"Add\" OnClick=\"Add_Click\" />"));
            var first = PageSite.Get("fx_post.aspx");
            // The posted client state carries 55 where the first page sent 30. The Add field makes
            // the button's click handler run on this postback.
            string html = PageSite.Post("fx_post.aspx", first, new Dictionary<string, string>
            {
                { "Add", "Add" },
                { "pb1_clientState", "[[[[5,0,null,null,null,null,30]],null,null],[{\"6\":[6,55]},null]]" },
            }).Text;

            // 65% is the posted 55 plus the 10 that Add_Click adds, not 30 plus 10. The posted
            // client state must therefore reach Value before the click handler runs.
            Assert.Contains("title=\"65%\"", html);
        }

        [Fact]
        public void CallbackReachesTheControlAndIsAnsweredWithItsResponse()
        {
            PageSite.Write("fx_callback.aspx", PageSite.Page(null, "<ig:WebProgressBar ID=\"pb1\" runat=\"server\" Value=\"30\" />"));
            var first = PageSite.Get("fx_callback.aspx");
            // Posting the __IGCallback_pb1 field turns the request into a callback addressed to
            // pb1 instead of an ordinary postback.
            string answer = PageSite.Post("fx_callback.aspx", first, new Dictionary<string, string>
            {
                { "__IGCallback_pb1", "{\"id\":\"pb1\",\"context\":{\"type\":\"x\"}}" },
            }).Text;

            Assert.StartsWith("{", answer.TrimStart());
            Assert.Contains("\"id\":\"pb1\"", answer);
            Assert.Contains("\"returnList\"", answer);
            // The answer is the control's JSON with its returnList and carries none of the page's
            // markup.
            Assert.DoesNotContain("<html", answer);
        }

        [Fact]
        public void StyleSetGivesTheStyleSheetLinksAndClassNames()
        {
            // StyleSetPath ~/styles and StyleSetName Blue together give the folder styles/Blue
            // that the links point into.
            PageSite.Write("fx_style.aspx", PageSite.Page(null, "<ig:WebProgressBar ID=\"pb1\" runat=\"server\" StyleSetName=\"Blue\" StyleSetPath=\"~/styles\" />"));
            string html = PageSite.Get("fx_style.aspx").Text;

            Assert.Contains("styles/Blue/ig_shared.css", html);
            Assert.Contains("styles/Blue/ig_progressbar.css", html);
            // The style set's name also goes into the control's class name, giving
            // igpb_BlueControl instead of igpb_Control.
            Assert.Contains("class=\"igpb_BlueControl\"", html);
        }

        [Fact]
        public void PersistenceManagerSavesThePageStateAndLoadsItBack()
        {
            // The persistence namespace is imported ahead of the page. In PreRender the page is
            // saved first, then Value and Maximum are overwritten with 0 and 100, then the saved
            // XML is loaded back, so the order of these three steps is what the test checks.
            PageSite.Write("fx_persist.aspx", "<%@ Import Namespace=\"Infragistics.Web.UI.Framework.Persistence\" %>\n" + PageSite.Page(
                "protected void Page_PreRender(object s, EventArgs e) {\n" +
                "  string xml = PersistenceManager.GetInstance().SavePage(this).ToXml();\n" +
                "  pb1.Value = 0; pb1.Maximum = 100;\n" +
                "  PersistenceManager.GetInstance().LoadPage(this, PersistenceData.FromXml(xml));\n" +
                "  lit.Text = \"VALUE=\" + pb1.Value + \"|MAX=\" + pb1.Maximum; }",
                "<ig:WebProgressBar ID=\"pb1\" runat=\"server\" Value=\"42\" Maximum=\"200\" /><asp:Literal ID=\"lit\" runat=\"server\" />"));
            string html = PageSite.Get("fx_persist.aspx").Text;

            // 42 and 200 are the markup values. They show that the load replaced the 0 and 100 set
            // after the save.
            Assert.Contains("VALUE=42|MAX=200", html);
        }

        [Fact]
        public void PixelSnapIntervalOfAHorizontalBarIsMeasuredAlongItsWidth()
        {
            // The Height of 20px matters here: measured along the height, 10px would be a 50%
            // step, and the -55% offset below rules that out.
            PageSite.Write("fx_snap.aspx", PageSite.Page(
                null, "<ig:WebProgressBar ID=\"pb1\" runat=\"server\" Value=\"47\" Width=\"200px\" Height=\"20px\" SnapInterval=\"10px\" />"));
            string html = PageSite.Get("fx_snap.aspx").Text;

            // 10px of 200px is a 5% step, so 47% snaps to 45% and the fill is offset by the rest.
            Assert.Contains("left:-55%", html);
        }
    }
}
