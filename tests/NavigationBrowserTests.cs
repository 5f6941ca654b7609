using System;
using Xunit;

namespace Fensarix.Web.Tests
{
    /// <summary>The tree, the menu and the explorer bar in the browser: the example page and small pages of the tests' own.</summary>
    [Collection("Browser")]
    public class NavigationBrowserTests
    {
        private static readonly string[] Imports = { "System.Collections.Generic", "Infragistics.Web.UI.NavigationControls" };

        // The page's handlers write into the Log literal; Shape lists the nodes: + expanded (a parent), * selected, v checked.
        private const string Script =
            "void Note(object s) { Log.Text += s + \";\"; }\n" +
            "string A(object n) { return ((Infragistics.Web.UI.IObjectBase)n).FullAddress; }\n" +
            "string Shape(DataTreeNodeCollection nodes) {\n" +
            "  List<string> l = new List<string>();\n" +
            "  foreach (DataTreeNode n in nodes) l.Add(n.Text + (n.Expanded && n.Nodes.Count > 0 ? \"+\" : \"\") + (n.Selected ? \"*\" : \"\") + (n.CheckState == CheckBoxState.Checked ? \"v\" : \"\")\n" +
            "    + (n.Nodes.Count > 0 ? \"[\" + Shape(n.Nodes) + \"]\" : \"\"));\n" +
            "  return string.Join(\",\", l.ToArray());\n}\n";

        private const string TreeHandlers =
            "void Click(object s, DataTreeNodeClickEventArgs e) { Note(\"click \" + A(e.Node)); }\n" +
            "void Drop(object s, DataTreeNodeDroppedEventArgs e) { Note(\"dropped \" + e.SourceNodes[0].Text + \" \" + e.DragDropEffect + \" \" + e.DragDropPoint + \" \" + e.DestNode.Text); }\n" +
            "void Populate(object s, DataTreeNodeEventArgs e) { if (e.Node.Nodes.Count == 0) { e.Node.Nodes.Add(\"P1\"); e.Node.Nodes.Add(\"P2\"); } }\n" +
            "void Page_PreRender(object s, EventArgs e) { Note(\"tree \" + Shape(tree.Nodes)); }\n";

        // {0}: the tree's attributes, {1}: its settings before the nodes.
        private const string Tree =
            "<ig:WebDataTree ID=\"tree\" runat=\"server\" {0} OnNodeClick=\"Click\" OnNodeDropped=\"Drop\" OnNodePopulate=\"Populate\">{1}\n" +
            "<Nodes><ig:DataTreeNode Text=\"A\"><Nodes><ig:DataTreeNode Text=\"A1\" /><ig:DataTreeNode Text=\"A2\" /></Nodes></ig:DataTreeNode>\n" +
            "<ig:DataTreeNode Text=\"B\"><Nodes><ig:DataTreeNode Text=\"B1\" /></Nodes></ig:DataTreeNode>\n" +
            "<ig:DataTreeNode Text=\"C\" IsEmptyParent=\"true\" /></Nodes></ig:WebDataTree>";

        private readonly Browser _browser;

        public NavigationBrowserTests(Browser browser)
        {
            _browser = browser;
        }

        private BrowserPage Open(string name, string script, string body)
        {
            _browser.Write(name, PageSite.Page(Script + script, PageSite.LogLiteral + body, Imports));
            return _browser.Open(name);
        }

        private static string Log(BrowserPage p)
        {
            return p.Eval<string>("(/LOG\\[([\\s\\S]*?)\\]END/.exec(document.body.innerHTML) || [])[1]");
        }

        /// <summary>Drags one element onto the centre of another with Ctrl held.</summary>
        private static void CtrlDrag(BrowserPage p, string from, string to)
        {
            double[] c = p.Eval<double[]>("[" + from + ", " + to + "].map(function (e) { var r = e.getBoundingClientRect(); return [r.left + r.width / 2, r.top + r.height / 2]; })" +
                ".reduce(function (a, b) { return a.concat(b); })");
            p.DragFrom(c[0], c[1], c[2] - c[0], c[3] - c[1], Modifiers.Ctrl);
        }

        private static string Box(BrowserPage p, string node)
        {
            return p.Find("#tree li[data-ig$=':adr:" + node + "'] > img[data-ig$=':mkr:check']") + ".getAttribute('src')";
        }

        #region Menu

        [Fact]
        public void MenuParentOpensItsGroupOnHoverAndAClickElsewhereClosesIt()
        {
            BrowserPage p = _browser.Open("Navigation.aspx");
            Assert.False(p.Shown("#Menu span", "Forum"));
            p.Hover("#Menu span", "Support");
            p.WaitFor(p.Find("#Menu span", "Forum") + ".getClientRects().length > 0");
            Assert.True(p.Shown("#Menu span", "Contact"), "Support's group shows Contact");
            Assert.False(p.Shown("#Menu span", "Tree"), "Products' group stays closed");
            p.ClickAt(900, 650);
            Assert.False(p.Shown("#Menu span", "Forum") || p.Shown("#Menu span", "Contact"), "a click elsewhere closed the group");
            p.AssertNoErrors();
        }

        [Fact]
        public void MenuOpenedOnClickRaisesItemClickByPostBackWhereItsFlagIsSet()
        {
            BrowserPage p = Open("nav_b_menu.aspx",
                "void Click(object s, DataMenuItemEventArgs e) { Note(\"click \" + A(e.Item) + \" \" + e.Item.Text); }\n",
                "<ig:WebDataMenu ID=\"menu\" runat=\"server\" EnableExpandOnClick=\"true\" OnItemClick=\"Click\"><AutoPostBackFlags ItemClick=\"On\" />\n" +
                "<Items><ig:DataMenuItem Text=\"File\"><Items><ig:DataMenuItem Text=\"Open\" /><ig:DataMenuItem Text=\"Save\" /></Items></ig:DataMenuItem></Items></ig:WebDataMenu>");
            p.Hover("#menu span", "File");
            Assert.False(p.Shown("#menu span", "Save"), "with expand on click, hovering opens nothing");
            p.Click("#menu span", "File");
            Assert.True(p.Shown("#menu span", "Save"), "the click opened File's group");
            p.Click("#menu span", "Save");
            p.WaitForNavigation();
            Assert.Equal("click 0.1 Save;", Log(p));
            p.AssertNoErrors();
        }

        #endregion

        #region Explorer bar

        private BrowserPage OpenBar(string name, string attributes, string settings)
        {
            return Open(name,
                "void Click(object s, ExplorerBarItemClickEventArgs e) { Note(\"click \" + e.Item.Text); }\n" +
                "void Page_PreRenderComplete(object s, EventArgs e) { List<string> l = new List<string>();\n" +
                "  foreach (ExplorerBarGroup g in bar.Groups) l.Add(g.Text + (g.Expanded ? \"+\" : \"\"));\n" +
                "  Note(\"bar \" + string.Join(\",\", l.ToArray()) + (bar.SelectedItem == null ? \"\" : \" selected \" + bar.SelectedItem.Text)); }\n",
                "<ig:WebExplorerBar ID=\"bar\" runat=\"server\" " + attributes + " OnItemClick=\"Click\">" + settings + "\n" +
                "<Groups><ig:ExplorerBarGroup Text=\"Mail\" Expanded=\"true\"><Items><ig:ExplorerBarItem Text=\"Inbox\" /><ig:ExplorerBarItem Text=\"Sent\" /></Items></ig:ExplorerBarGroup>\n" +
                "<ig:ExplorerBarGroup Text=\"Notes\"><Items><ig:ExplorerBarItem Text=\"Today\" /></Items></ig:ExplorerBarGroup></Groups></ig:WebExplorerBar>");
        }

        [Fact]
        public void ExplorerBarGroupHeaderCollapsesAndExpandsItsGroup()
        {
            BrowserPage p = _browser.Open("Navigation.aspx");
            Assert.True(p.Shown("#Bar span", "Forum"));
            p.Click("#Bar .igeb_GroupLabel", "Support");
            p.AssertNoErrors();
            Assert.False(p.Shown("#Bar span", "Forum") || p.Shown("#Bar span", "Contact"), "Support's group collapsed");
            Assert.True(p.Shown("#Bar span", "Tree"), "Products' group stays open");
            p.Click("#Bar .igeb_GroupLabel", "Support");
            Assert.True(p.Shown("#Bar span", "Forum"), "a second click expanded it again");
            p.AssertNoErrors();
        }

        [Fact]
        public void ExplorerBarOpensOneGroupAtATimeAndItemClickSelects()
        {
            BrowserPage p = OpenBar("nav_b_bar_single.aspx", "GroupExpandBehavior=\"SingleExpanded\"", "");
            Assert.True(p.Shown("#bar span", "Inbox"));
            p.Eval("window.samePage = true");
            p.Click("#bar .igeb_GroupLabel", "Notes");
            Assert.True(p.Shown("#bar span", "Today"), "Notes opened");
            Assert.False(p.Shown("#bar span", "Inbox"), "Mail closed as Notes opened");
            p.Click("#bar span", "Today");
            Assert.True(p.Eval<bool>("window.samePage === true"), "no postback without the flags");
            p.PostBack();
            Assert.Equal("bar Mail,Notes+ selected Today;", Log(p));
            p.AssertNoErrors();
        }

        [Fact]
        public void ExplorerBarItemClickPostsBackWhereItsFlagIsSet()
        {
            BrowserPage p = OpenBar("nav_b_bar_click.aspx", "", "<AutoPostBackFlags ItemClick=\"On\" />");
            p.Click("#bar span", "Sent");
            p.WaitForNavigation();
            Assert.Equal("click Sent;bar Mail+,Notes selected Sent;", Log(p));
            p.AssertNoErrors();
        }

        #endregion

        #region Tree

        [Fact]
        public void TreeNodeLoadedOnDemandGetsItsChildrenWithoutAPostBack()
        {
            BrowserPage p = Open("nav_b_populate.aspx", TreeHandlers, string.Format(Tree, "", ""));
            Assert.False(p.Shown("#tree a", "P1"));
            p.Eval("window.samePage = true");
            p.Click("#tree li[data-ig$=':adr:2'] > img");
            p.WaitFor(p.Find("#tree a", "P2") + " != null");
            Assert.True(p.Shown("#tree a", "P1") && p.Shown("#tree a", "P2"), "C shows the children that the callback brought");
            Assert.True(p.Eval<bool>("window.samePage === true"), "no postback");
            p.PostBack();
            Assert.Contains("C+[P1,P2]", Log(p));
            p.AssertNoErrors();
        }

        [Fact]
        public void TreeClickSelectsCtrlClickAddsAndNodeClickPostsBack()
        {
            BrowserPage p = Open("nav_b_click.aspx", TreeHandlers, string.Format(Tree, "InitialExpandDepth=\"1\" SelectionType=\"Multiple\"", "<AutoPostBackFlags NodeClick=\"On\" />"));
            p.Click("#tree a", "A1");
            p.WaitForNavigation();
            Assert.Equal("click 0.0;tree A+[A1*,A2],B+[B1],C;", Log(p));
            p.Click("#tree a", "B", Modifiers.Ctrl);
            p.WaitForNavigation();
            Assert.Equal("click 1;tree A+[A1*,A2],B+*[B1],C;", Log(p));
            p.Click("#tree a", "A2");
            p.WaitForNavigation();
            Assert.Equal("click 0.1;tree A+[A1,A2*],B+[B1],C;", Log(p));
            p.AssertNoErrors();
        }

        [Fact]
        public void TreeCheckBoxParentsFollowTheirChildrenInTriState()
        {
            BrowserPage p = Open("nav_b_check.aspx", TreeHandlers, string.Format(Tree, "InitialExpandDepth=\"1\" CheckBoxMode=\"TriState\"", ""));
            p.Click("#tree li[data-ig$=':adr:0.0'] > img[data-ig$=':mkr:check']");
            Assert.Contains("ig_checkbox_on", p.Eval<string>(Box(p, "0.0")));
            Assert.Contains("ig_checkbox_partial", p.Eval<string>(Box(p, "0")));
            p.Click("#tree li[data-ig$=':adr:0.1'] > img[data-ig$=':mkr:check']");
            Assert.Contains("ig_checkbox_on", p.Eval<string>(Box(p, "0")));
            p.Click("#tree li[data-ig$=':adr:1'] > img[data-ig$=':mkr:check']");
            Assert.Contains("ig_checkbox_on", p.Eval<string>(Box(p, "1.0")));
            p.PostBack();
            Assert.Equal("tree A+v[A1v,A2v],B+v[B1v],C;", Log(p));
            Assert.Contains("ig_checkbox_on", p.Eval<string>(Box(p, "0")));
            p.AssertNoErrors();
        }

        [Fact]
        public void TreeNodeRenamedWithF2ReachesTheServer()
        {
            BrowserPage p = Open("nav_b_edit.aspx", TreeHandlers, string.Format(Tree, "InitialExpandDepth=\"1\"", "<NodeEditing Enabled=\"true\" EnableOnF2=\"true\" />"));
            p.Click("#tree a", "B");
            p.Press("F2");
            Assert.True(p.Shown("#tree input.igdt_InternalNodeEditor"), "F2 opened the editor");
            p.Type("Renamed");
            p.Press("Enter");
            Assert.False(p.Shown("#tree input.igdt_InternalNodeEditor"), "Enter closed the editor");
            Assert.True(p.Shown("#tree a", "Renamed"));
            p.PostBack();
            Assert.Equal("tree A+[A1,A2],Renamed+[B1],C;", Log(p));
            p.AssertNoErrors();
        }

        [Fact]
        public void TreeNodeDraggedOntoAnotherMovesThereOrIsCopiedWithCtrl()
        {
            BrowserPage p = Open("nav_b_drag.aspx", TreeHandlers, string.Format(Tree, "InitialExpandDepth=\"1\"", "<DragDropSettings EnableDragDrop=\"true\" />"));
            double dy = p.Eval<double>("(function (a, b) { return b.getBoundingClientRect().top - a.getBoundingClientRect().top; })(" +
                p.Find("#tree a", "A2") + ", " + p.Find("#tree a", "B") + ")");
            p.Drag("#tree a", 0, dy, "A2");
            p.WaitForNavigation();
            Assert.Equal("dropped A2 Move On B;tree A+[A1],B+[B1,A2],C;", Log(p));
            Assert.True(p.Shown("#tree li[data-ig$=':adr:1.1'] > a", "A2"), "A2 is shown under B");

            CtrlDrag(p, p.Find("#tree a", "B1"), p.Find("#tree a", "A"));
            p.WaitForNavigation();
            Assert.Equal("dropped B1 Copy On A;tree A+[A1,B1],B+[B1,A2],C;", Log(p));
            p.AssertNoErrors();
        }

        #endregion
    }
}
