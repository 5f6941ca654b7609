/*
 * Drives a real browser through the shared Browser fixture of the "Browser" collection, on the
 * example page Navigation.aspx or on small pages that Open writes and opens. Server handlers write
 * into the page's Log literal, which Log reads back after a load or a postback. Client handlers
 * from Handlers push into the array L, which Events reads back with adjacent repeats merged. Tests
 * hover, click, press keys or drag, and then check what is shown, the client event list and the
 * server's view after a postback. A Shape or menu line logged at prerender shows the server's
 * state at the end of each request.
 */
using System;
using System.Linq;
using Xunit;

namespace Fensarix.Web.Tests
{
    /// <summary>The tree, the menu and the explorer bar in the browser: the example page and small pages of the tests' own.</summary>
    [Collection("Browser")]
    public class NavigationBrowserTests
    {
        /// <summary>
        /// Brings List&lt;string&gt; and the tree, menu and explorer-bar types into scope for the
        /// page scripts.
        /// </summary>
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

        /// <summary>
        /// Populate adds P1 and P2 only while a node has no children, so populating a node a second
        /// time adds no duplicates. Page_PreRender logs the tree after the request's events have
        /// run, in Shape's form: "A+[A1,A2*v]" means A is expanded with children, and A2 is
        /// selected and checked. A node marked expanded but without children shows no "+", which is
        /// why C is logged without one.
        /// </summary>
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

        /// <summary>
        /// Comes from the collection fixture and is shared with every other test class in that
        /// collection.
        /// </summary>
        private readonly Browser _browser;

        public NavigationBrowserTests(Browser browser)
        {
            _browser = browser;
        }

        private BrowserPage Open(string name, string script, string body, string head = "")
        {
            // Script comes before the page's script, and the log literal before the body; head
            // goes into the page head, where Handlers' script is placed.
            _browser.Write(name, PageSite.Page(Script + script, PageSite.LogLiteral + body, Imports, head));
            return _browser.Open(name);
        }

        private static string Log(BrowserPage p)
        {
            // Finds the log between the "LOG[" and "]END" markers in the body's HTML, using a lazy
            // match that also spans line breaks; with no match, the [] fallback makes the result
            // undefined instead of throwing.
            return p.Eval<string>("(/LOG\\[([\\s\\S]*?)\\]END/.exec(document.body.innerHTML) || [])[1]");
        }

        /// <summary>
        /// The page's client handlers (for its head): on&lt;Event&gt; adds "&lt;Event&gt; &lt;text of the node or item that the event names&gt;"
        /// to the list L; <see cref="Events"/> reads it, each run of one entry once.
        /// </summary>
        private static string Handlers(params string[] names)
        {
            // For each name, defines a global on<Name> that pushes the name plus the text of the
            // first object it finds through get_node, get_item, get_newActiveNode or get_destNode.
            // With none of these, only the name is pushed, as with "DataBinding" or a DragMove
            // outside the tree. The names are spliced between single quotes, so a name must not
            // contain a quote.
            return "<script>var L = [];\n['" + string.Join("','", names) + "'].forEach(function (n) { window['on' + n] = function (s, e) {\n" +
                "  var x = e.get_node ? e.get_node() : e.get_item ? e.get_item() : e.get_newActiveNode ? e.get_newActiveNode() : e.get_destNode ? e.get_destNode() : null;\n" +
                "  L.push(n + (x ? ' ' + x.get_text() : '')); }; });</script>";
        }

        /// <summary>The ClientEvents element that names the on&lt;Event&gt; handler of each event.</summary>
        private static string ClientEvents(params string[] names)
        {
            // For example, ClientEvents("KeyUp") gives <ClientEvents KeyUp="onKeyUp" />, which
            // matches the handler Handlers defines for that name.
            return "<ClientEvents " + string.Join(" ", names.Select(n => n + "=\"on" + n + "\"")) + " />";
        }

        private static string Events(BrowserPage p)
        {
            // Drops an entry only when it equals the one just before it (for the first entry,
            // L[-1] is undefined), so "KeyUp A2;KeyUp A2" becomes one entry while a repeat
            // separated by another entry stays.
            return p.Eval<string>("L.filter(function (x, i) { return x != L[i - 1]; }).join(';')");
        }

        /// <summary>Drags one element onto the centre of another with Ctrl held.</summary>
        private static void CtrlDrag(BrowserPage p, string from, string to)
        {
            // Both arguments are script expressions; their centres come back flattened as [fromX,
            // fromY, toX, toY].
            double[] c = p.Eval<double[]>("[" + from + ", " + to + "].map(function (e) { var r = e.getBoundingClientRect(); return [r.left + r.width / 2, r.top + r.height / 2]; })" +
                ".reduce(function (a, b) { return a.concat(b); })");
            // The drag starts at the first centre and moves by the difference between the centres,
            // so it ends on the second one.
            p.DragFrom(c[0], c[1], c[2] - c[0], c[3] - c[1], Modifiers.Ctrl);
        }

        private static string Box(BrowserPage p, string node)
        {
            // Builds a script expression for the src of the checkbox image of the node whose
            // data-ig ends in ":adr:" plus the address; "0.1" is A2, the second child of the first
            // root.
            return p.Find("#tree li[data-ig$=':adr:" + node + "'] > img[data-ig$=':mkr:check']") + ".getAttribute('src')";
        }

        #region Menu

        [Fact]
        public void MenuParentOpensItsGroupOnHoverAndAClickElsewhereClosesIt()
        {
            // The example page's menu starts with its groups closed.
            BrowserPage p = _browser.Open("Navigation.aspx");
            Assert.False(p.Shown("#Menu span", "Forum"));
            p.Hover("#Menu span", "Support");
            // Waits until Forum has a layout box, i.e. Support's group has opened.
            p.WaitFor(p.Find("#Menu span", "Forum") + ".getClientRects().length > 0");
            Assert.True(p.Shown("#Menu span", "Contact"), "Support's group shows Contact");
            Assert.False(p.Shown("#Menu span", "Tree"), "Products' group stays closed");
            // Clicks a point away from the menu.
            p.ClickAt(900, 650);
            Assert.False(p.Shown("#Menu span", "Forum") || p.Shown("#Menu span", "Contact"), "a click elsewhere closed the group");
            p.AssertNoErrors();
        }

        [Fact]
        public void MenuOpenedOnClickRaisesItemClickByPostBackWhereItsFlagIsSet()
        {
            // With expand on click, groups open only on a click; the ItemClick flag makes an item
            // click post back.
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
            // Save is the second child of the first root item, so its address is 0.1.
            Assert.Equal("click 0.1 Save;", Log(p));
            p.AssertNoErrors();
        }

        [Fact]
        public void MenuItemsAddedAndRemovedThroughItsClientObjectStayAfterAPostBack()
        {
            BrowserPage p = Open("nav_b_menu_add.aspx",
                "void Click(object s, DataMenuItemEventArgs e) { Note(\"click \" + A(e.Item) + \" \" + e.Item.Text); }\n" +
                "string Items(DataMenuItemCollection items) { List<string> l = new List<string>();\n" +
                "  foreach (DataMenuItem i in items) l.Add(i.Text + (i.Items.Count > 0 ? \"[\" + Items(i.Items) + \"]\" : \"\")); return string.Join(\",\", l.ToArray()); }\n" +
                "void Page_PreRenderComplete(object s, EventArgs e) { Note(\"menu \" + Items(menu.Items)); }\n",
                "<ig:WebDataMenu ID=\"menu\" runat=\"server\" OnItemClick=\"Click\"><AutoPostBackFlags ItemClick=\"On\" /><GroupSettings Orientation=\"Horizontal\" />\n" +
                "<Items><ig:DataMenuItem Text=\"File\"><Items><ig:DataMenuItem Text=\"Open\" /></Items></ig:DataMenuItem><ig:DataMenuItem Text=\"Edit\" /><ig:DataMenuItem Text=\"View\" /></Items></ig:WebDataMenu>");
            // Adds New under File (item '0') through the client object; the WaitFor calls hold
            // each step until the DOM shows the change.
            p.Eval("$find('menu').addItem('New', $find('menu').getItem('0'))");
            p.WaitFor(p.Find("#menu span", "New") + " != null");
            // Item '1' at the root level is Edit.
            p.Eval("$find('menu').removeItem($find('menu').getItem('1'))");
            p.WaitFor(p.Find("#menu span", "Edit") + " == null");
            p.Hover("#menu span", "File");
            p.Click("#menu span", "New");
            p.WaitForNavigation();
            // The server sees New at 0.1, and its prerender list keeps New and drops Edit, so both
            // client changes survived the postback.
            Assert.Equal("click 0.1 New;menu File[Open,New],View;", Log(p));
            p.AssertNoErrors();
        }

        [Fact]
        public void MenuGroupLongerThanTheWindowScrollsWhileTheMouseIsOnItsButton()
        {
            // The 60 items are added only on the first load, under the single root item.
            BrowserPage p = Open("nav_b_menu_scroll.aspx",
                "void Page_Load(object s, EventArgs e) { if (!IsPostBack) for (int i = 0; i < 60; i++) menu.Items[0].Items.Add(\"Item \" + i); }\n",
                "<ig:WebDataMenu ID=\"menu\" runat=\"server\"><GroupSettings Orientation=\"Horizontal\" /><Items><ig:DataMenuItem Text=\"Long\" /></Items></ig:WebDataMenu>");
            p.Hover("#menu span", "Long");
            string last = p.Find("#menu span", "Item 59");
            // The last item counts as in view once its bottom is within its nearest enclosing
            // div's bottom.
            string inView = "(function (e) { return e.getBoundingClientRect().bottom <= e.closest('div').getBoundingClientRect().bottom; })(" + last + ")";
            Assert.True(p.Shown("#menu a.igdm_MenuScrollerBottom") && !p.Shown("#menu a.igdm_MenuScrollerTop"), "the group shows its button to scroll on");
            Assert.False(p.Eval<bool>(inView), "the group is cut where the window ends");
            p.Hover("#menu a.igdm_MenuScrollerBottom");
            // Hovering the bottom button scrolls the group; the wait ends when that button is
            // hidden, at the end of the list.
            p.WaitFor(p.Find("#menu a.igdm_MenuScrollerBottom") + ".style.display == 'none'");
            Assert.True(p.Eval<bool>(inView), "the last item shows at the end");
            Assert.True(p.Shown("#menu a.igdm_MenuScrollerTop"), "at the end, the button to scroll back shows");
            p.AssertNoErrors();
        }

        [Fact]
        public void MenuGroupOpensOverASecondMenuBelowAndItsItemTakesTheClick()
        {
            // {0} is the menu ID and {1} its items; the second menu sits 40px below the first.
            const string Menu = "<ig:WebDataMenu ID=\"{0}\" runat=\"server\" OnItemClick=\"Click\"><AutoPostBackFlags ItemClick=\"On\" /><GroupSettings Orientation=\"Horizontal\" />\n<Items>{1}</Items></ig:WebDataMenu>\n";
            // The handler logs the sender's ID, so the log tells which of the two menus raised the
            // click.
            BrowserPage p = Open("nav_b_menu_over.aspx",
                "void Click(object s, DataMenuItemEventArgs e) { Note(((Control)s).ID + \" click \" + e.Item.Text); }\n",
                string.Format(Menu, "menu", "<ig:DataMenuItem Text=\"File\"><Items><ig:DataMenuItem Text=\"Open\" /><ig:DataMenuItem Text=\"Save\" /><ig:DataMenuItem Text=\"Close\" /></Items></ig:DataMenuItem>") +
                "<div style=\"height:40px\"></div>\n" + string.Format(Menu, "second", "<ig:DataMenuItem Text=\"Other\" /><ig:DataMenuItem Text=\"More\" />"));
            // File's group opens downward over the second menu.
            p.Hover("#menu span", "File");
            p.Click("#menu span", "Close");
            p.WaitForNavigation();
            // The click on Close reached the first menu and not the second menu beneath it.
            Assert.Equal("menu click Close;", Log(p));
            p.AssertNoErrors();
        }

        #endregion

        #region Hover

        // A menu, a tree and an explorer bar whose nodes and items log their hover events; the bar's
        // group More loads its items on demand.
        private BrowserPage OpenHover(string name)
        {
            // The menu gets the two ItemHovered/ItemUnhovered events, the tree the two node
            // events, and the bar the four item events, including the populate ones.
            string[] events = { "NodeHovered", "NodeUnhovered", "ItemHovered", "ItemUnhovered", "ItemPopulating", "ItemPopulated" };
            // Marking the second group, More, as an empty parent on the first load makes it fetch
            // its items when opened.
            return Open(name,
                "void Page_Load(object s, EventArgs e) { if (!IsPostBack) ((DataTreeNode)bar.Groups[1]).IsEmptyParent = true; }\n",
                "<ig:WebDataMenu ID=\"menu\" runat=\"server\">" + ClientEvents(events.Skip(2).Take(2).ToArray()) + "<GroupSettings Orientation=\"Horizontal\" />\n" +
                "<Items><ig:DataMenuItem Text=\"File\" /><ig:DataMenuItem Text=\"Edit\" /></Items></ig:WebDataMenu>\n" +
                "<ig:WebDataTree ID=\"tree\" runat=\"server\" EnableHotTracking=\"true\">" + ClientEvents(events.Take(2).ToArray()) + "\n" +
                "<Nodes><ig:DataTreeNode Text=\"A1\" /><ig:DataTreeNode Text=\"A2\" /></Nodes></ig:WebDataTree>\n" +
                "<ig:WebExplorerBar ID=\"bar\" runat=\"server\" Width=\"200px\">" + ClientEvents(events.Skip(2).ToArray()) + "\n" +
                "<Groups><ig:ExplorerBarGroup Text=\"Mail\" Expanded=\"true\"><Items><ig:ExplorerBarItem Text=\"Inbox\" /></Items></ig:ExplorerBarGroup>\n" +
                "<ig:ExplorerBarGroup Text=\"More\" /></Groups></ig:WebExplorerBar>",
                Handlers(events));
        }

        [Fact]
        public void HoveredNodesAndItemsShowTheirHoverClassAndRaiseTheirHoverEvents()
        {
            // Opens the page that OpenHover builds with the menu, tree and bar.
            BrowserPage p = OpenHover("nav_b_hover.aspx");
            // EnableHotTracking is set on the tree, so hovering A1 gives it the hover class.
            p.Hover("#tree a", "A1");
            Assert.True(p.Shown("#tree a.igdt_NodeHover", "A1"), "the tree's hot tracking");
            p.Hover("#tree a", "A2");
            Assert.False(p.Shown("#tree a.igdt_NodeHover", "A1"), "A1 left");
            p.Hover("#menu span", "File");
            Assert.True(p.Shown("#menu li.igdm_MenuItemHorizontalRootHover", "File"), "the menu's hover class");
            p.Hover("#bar span", "Inbox");
            // The bar puts its hover class on the div around the item's text.
            Assert.Contains("igeb_ItemHover", p.Eval<string>(p.Find("#bar span", "Inbox") + ".closest('div').className"));
            // Each move logs the leave of the previous node or item before the next enter, e.g.
            // NodeUnhovered A2 before ItemHovered File; Inbox is the last hovered and has no leave
            // yet.
            Assert.Equal("NodeHovered A1;NodeUnhovered A1;NodeHovered A2;NodeUnhovered A2;ItemHovered File;ItemUnhovered File;ItemHovered Inbox", Events(p));
            p.AssertNoErrors();
        }

        #endregion

        #region Explorer bar

        private BrowserPage OpenBar(string name, string attributes, string settings)
        {
            // Page_PreRenderComplete logs each group with "+" when expanded and the selected item,
            // if any; this runs after the item click handler, so "click" comes first in the log.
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
            // The example page's explorer bar, with Support and Products groups.
            BrowserPage p = _browser.Open("Navigation.aspx");
            Assert.True(p.Shown("#Bar span", "Forum"));
            p.Click("#Bar .igeb_GroupLabel", "Support");
            p.AssertNoErrors();
            Assert.False(p.Shown("#Bar span", "Forum") || p.Shown("#Bar span", "Contact"), "Support's group collapsed");
            Assert.True(p.Shown("#Bar span", "Tree"), "Products' group stays open");
            // A second click on the same header reopens the group without any error.
            p.Click("#Bar .igeb_GroupLabel", "Support");
            Assert.True(p.Shown("#Bar span", "Forum"), "a second click expanded it again");
            p.AssertNoErrors();
        }

        [Fact]
        public void ExplorerBarOpensOneGroupAtATimeAndItemClickSelects()
        {
            // With single expansion, only one group may be open at a time.
            BrowserPage p = OpenBar("nav_b_bar_single.aspx", "GroupExpandBehavior=\"SingleExpanded\"", "");
            Assert.True(p.Shown("#bar span", "Inbox"));
            p.Eval("window.samePage = true");
            p.Click("#bar .igeb_GroupLabel", "Notes");
            Assert.True(p.Shown("#bar span", "Today"), "Notes opened");
            Assert.False(p.Shown("#bar span", "Inbox"), "Mail closed as Notes opened");
            p.Click("#bar span", "Today");
            Assert.True(p.Eval<bool>("window.samePage === true"), "no postback without the flags");
            // Posts back explicitly; the server then reports Notes expanded, Mail closed and Today
            // selected, all set on the client.
            p.PostBack();
            Assert.Equal("bar Mail,Notes+ selected Today;", Log(p));
            p.AssertNoErrors();
        }

        [Fact]
        public void ExplorerBarGroupLoadedOnDemandRaisesItemPopulatingAndItemPopulated()
        {
            // Uses the OpenHover page, whose More group is an empty parent.
            BrowserPage p = OpenHover("nav_b_bar_populate.aspx");
            p.Click("#bar .igeb_GroupLabel", "More");
            p.WaitFor("L.indexOf('ItemPopulated More') >= 0");
            // Filters to the populate entries, leaving out the hover events the click also raised.
            Assert.Equal("ItemPopulating More;ItemPopulated More", p.Eval<string>("L.filter(function (x) { return /Populat/.test(x); }).join(';')"));
            p.AssertNoErrors();
        }

        [Fact]
        public void ExplorerBarItemClickPostsBackWhereItsFlagIsSet()
        {
            // The ItemClick flag set On makes an item click post back at once.
            BrowserPage p = OpenBar("nav_b_bar_click.aspx", "", "<AutoPostBackFlags ItemClick=\"On\" />");
            p.Click("#bar span", "Sent");
            p.WaitForNavigation();
            Assert.Equal("click Sent;bar Mail+,Notes selected Sent;", Log(p));
            p.AssertNoErrors();
        }

        #endregion

        #region Tree

        [Fact]
        public void TreeWithDragAndDropLooksLikeThePlainTree()
        {
            // Renders two trees with the same nodes, the second renamed dd and given drag and
            // drop, both expanded one level deep.
            BrowserPage p = Open("nav_b_ddstyle.aspx", TreeHandlers, string.Format(Tree, "InitialExpandDepth=\"1\"", "") +
                string.Format(Tree.Replace("ID=\"tree\"", "ID=\"dd\""), "InitialExpandDepth=\"1\"", "<DragDropSettings EnableDragDrop=\"true\" />"));
            // For each li, records its list style and its anchor's offset from the tree's top-left
            // corner; equal strings mean both trees lay out alike.
            string layout = "(function (id) { var t = document.getElementById(id).getBoundingClientRect();\n" +
                "return Array.prototype.map.call(document.querySelectorAll('#' + id + ' li'), function (li) { var a = li.querySelector('a').getBoundingClientRect();\n" +
                "  return getComputedStyle(li).listStyleType + ' ' + (a.left - t.left) + ',' + (a.top - t.top); }).join(';'); })";
            Assert.Contains("igdt_NodeGroupDragDrop", p.Eval<string>("document.getElementById('dd').innerHTML"));
            Assert.Equal(p.Eval<string>(layout + "('tree')"), p.Eval<string>(layout + "('dd')"));
            p.AssertNoErrors();
        }

        [Fact]
        public void TreeKeysMoveTheActiveNodeCollapseCheckAndSelectAndTheServerGetsTheActiveNode()
        {
            // Page_PreRenderComplete logs the active node the server received.
            BrowserPage p = Open("nav_b_keys.aspx", TreeHandlers + "void Page_PreRenderComplete(object s, EventArgs e) { Note(\"active \" + (tree.ActiveNode == null ? \"\" : tree.ActiveNode.Text)); }\n",
                string.Format(Tree, "InitialExpandDepth=\"1\" SelectionType=\"Single\" CheckBoxMode=\"BiState\"", ClientEvents("ActivationChanged", "KeyUp")),
                Handlers("ActivationChanged", "KeyUp"));
            // Clicking A activates it; each key then acts on the active node.
            p.Click("#tree a", "A");
            foreach (string key in new[] { "ArrowDown", "ArrowDown", "ArrowDown", "ArrowLeft", "ArrowUp", "Space", "Enter" })
                p.Press(key);
            // Down, Down, Down moves through A1, A2 and B; Left collapses B and only logs KeyUp B,
            // merged with the one before; Up goes back to A2; the KeyUp A2 entries from Space and
            // Enter are merged in the same way.
            Assert.Equal("ActivationChanged A;ActivationChanged A1;KeyUp A1;ActivationChanged A2;KeyUp A2;ActivationChanged B;KeyUp B;ActivationChanged A2;KeyUp A2", Events(p));
            Assert.False(p.Shown("#tree a", "B1"), "Left collapsed B");
            p.PostBack();
            // After Space and Enter, A2 is both selected and checked, and the server sees A2 as
            // the active node.
            Assert.Equal("tree A+[A1,A2*v],B[B1],C;active A2;", Log(p));
            Assert.True(p.Shown("#tree a.igdt_NodeActive", "A2"), "the active node after the postback");
            p.AssertNoErrors();
        }

        [Fact]
        public void ClientRenderedTreeShowsItsNodesAndThoseThatItPopulates()
        {
            // Lists the client-rendering events and the populate event, each passed both to
            // ClientEvents and to Handlers.
            string[] events = { "DataBinding", "DataBound", "NodeRendering", "NodeRendered", "NodeCollectionRendering", "NodeCollectionRendered", "NodePopulating" };
            BrowserPage p = Open("nav_b_client.aspx", TreeHandlers, string.Format(Tree, "InitialExpandDepth=\"0\" EnableClientRendering=\"true\"", ClientEvents(events)), Handlers(events));
            Assert.True(p.Shown("#tree a", "A1") && p.Shown("#tree a", "B1") && p.Shown("#tree a", "C"));
            // The rendering events nest: a collection starts, each node renders, and a child
            // collection renders inside A before A1.
            Assert.StartsWith("DataBinding;NodeCollectionRendering;NodeRendering A;NodeCollectionRendering;NodeRendering A1;NodeRendered A1;", Events(p));
            Assert.EndsWith(";NodeRendered C;NodeCollectionRendered;DataBound", Events(p));
            // Clears L so only the populate round is compared.
            p.Eval("L = []");
            // Address 2 is C, the third root; the image directly under its li is clicked.
            p.Click("#tree li[data-ig$=':adr:2'] > img");
            p.WaitFor(p.Find("#tree a", "P2") + " != null");
            Assert.Equal("NodePopulating C;DataBinding;NodeCollectionRendering;NodeRendering P1;NodeRendered P1;NodeRendering P2;NodeRendered P2;NodeCollectionRendered;DataBound", Events(p));
            p.PostBack();
            // The nodes populated on the client are part of the tree the server rebuilds on
            // postback.
            Assert.Contains("C+[P1,P2]", Log(p));
            Assert.True(p.Shown("#tree a", "P1"), "the populated nodes after the postback");
            p.AssertNoErrors();
        }

        [Fact]
        public void ClientRenderedTreeShowsACheckBoxANodeWhoseClickReachesTheServer()
        {
            // Depth 1 with bi-state checkboxes.
            BrowserPage p = Open("nav_b_client_check.aspx", TreeHandlers, string.Format(Tree, "InitialExpandDepth=\"1\" EnableClientRendering=\"true\" CheckBoxMode=\"BiState\"", ""));
            // Six nodes are in play, A, A1, A2, B, B1 and C, and each gets a checkbox.
            Assert.Equal(6, p.Eval<int>("document.querySelectorAll('#tree li > img[data-ig$=\\':mkr:check\\']').length"));
            // Checks A2 (address 0.1).
            p.Click("#tree li[data-ig$=':adr:0.1'] > img[data-ig$=':mkr:check']");
            Assert.Contains("ig_checkbox_on", p.Eval<string>(Box(p, "0.1")));
            p.PostBack();
            Assert.Contains("A+[A1,A2v]", Log(p));
            // The check is still drawn after the postback.
            Assert.Contains("ig_checkbox_on", p.Eval<string>(Box(p, "0.1")));
            p.AssertNoErrors();
        }

        [Fact]
        public void TreeNodeWhosePopulateFailedLeavesTheOthersToPopulate()
        {
            // The Replace adds a throw for C ahead of Populate's usual check; it only takes effect
            // while that fragment of TreeHandlers stays exactly as written. The Page_Load adds a
            // fourth root, D, on the first load.
            BrowserPage p = Open("nav_b_populate_failed.aspx",
                TreeHandlers.Replace("{ if (e.Node.Nodes.Count == 0)", "{ if (e.Node.Text == \"C\") throw new Exception(\"C fails\"); if (e.Node.Nodes.Count == 0)") +
                "void Page_Load(object s, EventArgs e) { if (!IsPostBack) tree.Nodes.Add(new DataTreeNode { Text = \"D\", IsEmptyParent = true }); }\n",
                string.Format(Tree, "DataLoadingMessage=\"Loading\"", ""));
            // Expands C, whose populate throws, and waits until the loading message is gone.
            p.Click("#tree li[data-ig$=':adr:2'] > img");
            p.WaitFor(p.Find("#tree span", "Loading") + ".getClientRects().length == 0");
            // Address 3 is the added D, which still populates normally.
            p.Click("#tree li[data-ig$=':adr:3'] > img");
            p.WaitFor(p.Find("#tree a", "P2") + " != null");
            p.PostBack();
            // C stays without children and D has P1 and P2.
            Assert.Contains("C,D+[P1,P2]", Log(p));
            // The failed callback for C is the page's only error, and it carries a 500 status.
            Assert.Contains("500", Assert.Single(p.Errors));
        }

        [Fact]
        public void TreeNodeLoadedOnDemandGetsItsChildrenWithoutAPostBack()
        {
            BrowserPage p = Open("nav_b_populate.aspx", TreeHandlers, string.Format(Tree, "", ""));
            // No expand depth is set, so no populated child is shown yet.
            Assert.False(p.Shown("#tree a", "P1"));
            p.Eval("window.samePage = true");
            // Address 2 is C, an empty parent with no declared children.
            p.Click("#tree li[data-ig$=':adr:2'] > img");
            p.WaitFor(p.Find("#tree a", "P2") + " != null");
            Assert.True(p.Shown("#tree a", "P1") && p.Shown("#tree a", "P2"), "C shows the children that the callback brought");
            Assert.True(p.Eval<bool>("window.samePage === true"), "no postback");
            p.PostBack();
            // The children brought by the callback are part of the tree the server sees.
            Assert.Contains("C+[P1,P2]", Log(p));
            p.AssertNoErrors();
        }

        [Fact]
        public void TreeClickSelectsCtrlClickAddsAndNodeClickPostsBack()
        {
            // Multiple selection, and a node click posts back.
            BrowserPage p = Open("nav_b_click.aspx", TreeHandlers, string.Format(Tree, "InitialExpandDepth=\"1\" SelectionType=\"Multiple\"", "<AutoPostBackFlags NodeClick=\"On\" />"));
            p.Click("#tree a", "A1");
            p.WaitForNavigation();
            // A1 (address 0.0) is the only selected node.
            Assert.Equal("click 0.0;tree A+[A1*,A2],B+[B1],C;", Log(p));
            // Holding Ctrl adds B (address 1) to the selection, so A1 stays selected.
            p.Click("#tree a", "B", Modifiers.Ctrl);
            p.WaitForNavigation();
            // "B+*" prints the expanded mark before the selected mark.
            Assert.Equal("click 1;tree A+[A1*,A2],B+*[B1],C;", Log(p));
            p.Click("#tree a", "A2");
            p.WaitForNavigation();
            // A plain click replaces the selection, leaving only A2.
            Assert.Equal("click 0.1;tree A+[A1,A2*],B+[B1],C;", Log(p));
            p.AssertNoErrors();
        }

        [Fact]
        public void TreeCheckBoxParentsFollowTheirChildrenInTriState()
        {
            // With tri-state boxes, parents follow their children.
            BrowserPage p = Open("nav_b_check.aspx", TreeHandlers, string.Format(Tree, "InitialExpandDepth=\"1\" CheckBoxMode=\"TriState\"", ""));
            p.Click("#tree li[data-ig$=':adr:0.0'] > img[data-ig$=':mkr:check']");
            Assert.Contains("ig_checkbox_on", p.Eval<string>(Box(p, "0.0")));
            // With one of A's two children checked, A shows the partial state.
            Assert.Contains("ig_checkbox_partial", p.Eval<string>(Box(p, "0")));
            p.Click("#tree li[data-ig$=':adr:0.1'] > img[data-ig$=':mkr:check']");
            // With both children checked, A shows checked.
            Assert.Contains("ig_checkbox_on", p.Eval<string>(Box(p, "0")));
            p.Click("#tree li[data-ig$=':adr:1'] > img[data-ig$=':mkr:check']");
            // Checking B checks its only child, B1.
            Assert.Contains("ig_checkbox_on", p.Eval<string>(Box(p, "1.0")));
            p.PostBack();
            // The server gets the checks of parents and children alike.
            Assert.Equal("tree A+v[A1v,A2v],B+v[B1v],C;", Log(p));
            Assert.Contains("ig_checkbox_on", p.Eval<string>(Box(p, "0")));
            p.AssertNoErrors();
        }

        [Fact]
        public void TreeNodeRenamedWithF2ReachesTheServer()
        {
            // Editing opens with F2, and the two exit events are logged on the client.
            BrowserPage p = Open("nav_b_edit.aspx", TreeHandlers, string.Format(Tree, "InitialExpandDepth=\"1\"",
                "<NodeEditing Enabled=\"true\" EnableOnF2=\"true\" />" + ClientEvents("NodeEditingExiting", "NodeEditingExited")), Handlers("NodeEditingExiting", "NodeEditingExited"));
            p.Click("#tree a", "B");
            p.Press("F2");
            Assert.True(p.Shown("#tree input.igdt_InternalNodeEditor"), "F2 opened the editor");
            p.Type("Renamed");
            p.Press("Enter");
            Assert.False(p.Shown("#tree input.igdt_InternalNodeEditor"), "Enter closed the editor");
            // Enter raised both exit events for B, the node being edited.
            Assert.Equal("NodeEditingExiting B;NodeEditingExited B", Events(p));
            Assert.True(p.Shown("#tree a", "Renamed"));
            p.PostBack();
            // The new text reaches the server.
            Assert.Equal("tree A+[A1,A2],Renamed+[B1],C;", Log(p));
            p.AssertNoErrors();
        }

        [Fact]
        public void TreeNodeDraggedOntoAnotherMovesThereOrIsCopiedWithCtrl()
        {
            BrowserPage p = Open("nav_b_drag.aspx", TreeHandlers, string.Format(Tree, "InitialExpandDepth=\"1\"", "<DragDropSettings EnableDragDrop=\"true\" />"));
            // The vertical distance from A2's anchor to B's anchor.
            double dy = p.Eval<double>("(function (a, b) { return b.getBoundingClientRect().top - a.getBoundingClientRect().top; })(" +
                p.Find("#tree a", "A2") + ", " + p.Find("#tree a", "B") + ")");
            // Dragging A2 straight down by that distance drops it on B.
            p.Drag("#tree a", 0, dy, "A2");
            p.WaitForNavigation();
            // The plain drag moves A2 and logs effect Move and point On; A2 becomes B's second
            // child.
            Assert.Equal("dropped A2 Move On B;tree A+[A1],B+[B1,A2],C;", Log(p));
            // A2's new address is 1.1, the second child of B.
            Assert.True(p.Shown("#tree li[data-ig$=':adr:1.1'] > a", "A2"), "A2 is shown under B");

            // Ctrl-dragging B1 onto A copies it.
            CtrlDrag(p, p.Find("#tree a", "B1"), p.Find("#tree a", "A"));
            p.WaitForNavigation();
            // A gets a copy of B1, and B keeps its own.
            Assert.Equal("dropped B1 Copy On A;tree A+[A1,B1],B+[B1,A2],C;", Log(p));
            p.AssertNoErrors();
        }

        [Fact]
        public void TreeDragRaisesEnterMoveAndLeaveOverTheNodesAndEndAndCancelWhenDroppedOutside()
        {
            string[] events = { "DragEnter", "DragMove", "DragLeave", "DragEnd", "DragCancel" };
            BrowserPage p = Open("nav_b_drag_events.aspx", TreeHandlers, string.Format(Tree, "InitialExpandDepth=\"1\"", "<DragDropSettings EnableDragDrop=\"true\" />" + ClientEvents(events)), Handlers(events));
            // The distance from A2's top to a point 10px below the tree's bottom, so the drop
            // lands outside the tree.
            double dy = p.Eval<double>("(function (a, t) { return t.getBoundingClientRect().bottom + 10 - a.getBoundingClientRect().top; })(" +
                p.Find("#tree a", "A2") + ", document.getElementById('tree'))");
            // Stays true only while no drop reloads the page.
            p.Eval("window.samePage = true");
            p.Drag("#tree a", 0, dy, "A2");
            // The events in order, with adjacent repeats merged.
            string log = Events(p);
            // Passing over B logs enter, move and leave for it.
            Assert.Contains("DragEnter B;DragMove B;DragLeave B;", log);
            // Once outside the tree, the moves carry no node, and the drag ends and is cancelled.
            Assert.EndsWith("DragLeave C;DragMove;DragEnd;DragCancel", log);
            Assert.True(p.Eval<bool>("window.samePage === true"), "no drop, no postback");
            p.AssertNoErrors();
        }

        #endregion
    }
}
