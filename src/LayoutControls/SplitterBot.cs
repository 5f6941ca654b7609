/*
 * Connects a WebSplitter to its client script: it writes the splitter's client-only settings and
 * script references, reads the postback target and argument, and applies client state to the
 * panes. Changes seen while loading state are queued in EventList as name/argument pairs
 * ("Collapsed", "Expanded", "SizeChanged", "BarPosition"), and RaisePostDataChangedEvent later
 * turns them into splitter events. _postArgs is filled by HandleLoadPostData and read by
 * LoadClientCollectionsTransactionList, so an explicit collapse or expand event is queued only if
 * the first runs before the second. SaveExtraValues must be called before SaveClientProperties for
 * the collapse images to be written.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Security.Permissions;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.AppStyling;
using Infragistics.Shared;

namespace Infragistics.Web.UI.LayoutControls
{
    internal class SplitterBot : RunBot
    {
        /// <summary>
        /// Set with an as-cast, so it is null when the control is not a WebSplitter; every method
        /// below expects a WebSplitter.
        /// </summary>
        private WebSplitter _splitter;
        /// <summary>
        /// Written to the client as "imgs" only when longer than one character.
        /// </summary>
        private string _collapseImages = string.Empty;
        /// <summary>
        /// The colon-split postback argument, such as { "Collapse", "2" } for "Collapse:2"; it
        /// stays null unless this splitter was the event target.
        /// </summary>
        private string[] _postArgs;

        public SplitterBot(IControlMain iControlMain) 
            : base(iControlMain)
        {
            _splitter = iControlMain as WebSplitter;
        }

        protected override void SaveClientCollections(ArrayList collectionList)
        {
            base.SaveClientCollections(collectionList);

            // The pane collection can only be modified at runtime on the server side:
            collectionList.Add(_splitter.Panes);
        }

        protected internal override bool HandleLoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            if (postCollection != null && _splitter.ClientID.Equals(postCollection["__EVENTTARGET"]))
            {
                string args = postCollection["__EVENTARGUMENT"];
                // Arguments of two characters or fewer are ignored, because "a:b" is the shortest
                // form with both parts.
                if (args != null && args.Length > 2)
                {
                    _postArgs = args.Split(new char[] { ':' });
                }
            }

            return base.HandleLoadPostData(postDataKey, postCollection);
        }

        /// <summary>
        /// Called by the base to load client state given in a client state string.
        /// </summary>
        protected override void LoadClientCollections(object[] collections)
        {
            if (collections == null || collections.Length < 1) return;

            Dictionary<string, object> dc = collections[0] as Dictionary<string, object>;
            if (dc == null || dc.Count < 1) return;

            SplitterPaneCollection Panes = _splitter.Panes;
            int paneCount = (Panes == null ? 0 : Panes.Count);
            if (paneCount < 1) return;

            foreach (KeyValuePair<string, object> pair in dc)
            {
                string key = pair.Key;
                // Only keys starting with a digit are read as pane indexes; other keys are
                // skipped.
                if (key.Length >= 0 && char.IsDigit(key[0]))
                {
                    int step = int.Parse(key, CultureInfo.InvariantCulture);
                    // With three panes, key "1" loads pane 1, while key "5" is ignored rather than
                    // indexing past the end.
                    if (step < paneCount)
                    {
                        ((IClientState)Panes[step]).LoadClientProperties(pair.Value as object[]);
                    }
                }
            }
        }

        protected override void LoadClientCollectionsTransactionList(object[] collections)
        {
            if (collections == null || collections.Length < 1) return;

            Dictionary<string, object> clientCollections = collections[0] as Dictionary<string, object>;

            SplitterPaneCollection Panes = _splitter.Panes;
            int paneCount = (Panes == null ? 0 : Panes.Count);
            if (paneCount < 1) return;

            // -1 means the postback named no pane, so no change is treated as already reported.
            int indexWithExplicitCollapseTransaction = -1;

            if (_postArgs != null && _postArgs.Length == 2)
            {
                // Any first part containing "ollaps", such as "Collapse" or "collapsed", counts as
                // a collapse; anything else counts as an expand.
                bool isExpandAction = _postArgs[0].IndexOf("ollaps") < 0;
                indexWithExplicitCollapseTransaction = int.Parse(_postArgs[1], CultureInfo.InvariantCulture);
                // An index outside 0 to paneCount-1 queues nothing, but it is still compared
                // against pane indexes below.
                if (indexWithExplicitCollapseTransaction >= 0 && indexWithExplicitCollapseTransaction < paneCount)
                {
                    EventList.Add(isExpandAction 
                        ? new Pair("Expanded", new SplitterPaneExpandedEventArgs(Panes[indexWithExplicitCollapseTransaction]))
                        : new Pair("Collapsed", new SplitterPaneCollapsedEventArgs(Panes[indexWithExplicitCollapseTransaction])));
                }
            }

            // This return comes after the explicit event is queued, so a postback with no changed
            // collections still raises it.
            if (clientCollections == null || clientCollections.Count < 1) return;

            foreach (KeyValuePair<string, object> pair in clientCollections)
            {
                object[] value = pair.Value as object[];
                // Each entry is a triple: pane index as a string, property slot, and the new
                // value.
                if (value != null && value.Length == 3)
                {
                    string step = value[0] as string;
                    if (step != null && step.Length >= 0 && char.IsDigit(step[0]))
                    {
                        int idx = int.Parse(step, CultureInfo.InvariantCulture);
                        if (idx < paneCount)
                        {
                            SplitterPane pane = Panes[idx];
                            if (pane != null)
                            {
                                // Collapsed and Size are read before loading so the comparison
                                // below can detect a change.
                                bool wasCollapsed = pane.Collapsed;
                                Unit size = pane.Size;

                                ((IClientState)pane).LoadPositionalProperty((int)value[1], value[2]);

                                bool wasExplicitCollapseTransaction = idx == indexWithExplicitCollapseTransaction;
                                // The pane named by the postback already has its event queued, so
                                // a second Collapsed or Expanded event for it is not added.
                                if (!wasExplicitCollapseTransaction && wasCollapsed != pane.Collapsed)
                                {
                                    EventList.Add(wasCollapsed 
                                        ? new Pair("Expanded", new SplitterPaneExpandedEventArgs(pane))
                                        : new Pair("Collapsed", new SplitterPaneCollapsedEventArgs(pane)));
                                }
                                // Size changes are checked on their own, so one pane can queue
                                // both a collapse event and a SizeChanged event.
                                if (!size.Equals(pane.Size))
                                {
                                    EventList.Add(new Pair("SizeChanged", new SplitterPaneSizeChangedEventArgs(pane)));
                                }
                            }
                        }
                    }
                }
            }
        }

        protected override void LoadClientPropsTransactionList(Dictionary<string, object> list)
        {
            if (list == null || list.Count == 0) return;

            // The base loads the properties first, and slot 2 is then read as
            // "previousIndex:nextIndex".
            base.LoadClientPropsTransactionList(list);

            string value = GetValue(2, string.Empty);

            // Rejects a value with no colon or with a colon in the first position.
            if (value == null || value.IndexOf(':') < 1) return;

            // Remove it from the list to make sure event isn't raised more than once:
            LoadPositionalProperty(2, null);
            string[] both = value.Split(new char[] { ':' });
            SplitterPaneCollection panes = _splitter.Panes;
            int paneCount = panes.Count;
            int slot1 = int.Parse(both[0], CultureInfo.InvariantCulture);
            int slot2 = int.Parse(both[1], CultureInfo.InvariantCulture);
            // With three panes, "0:1" queues BarPosition for panes 0 and 1, while "1:3" queues
            // nothing.
            if (slot1 < paneCount && slot2 < paneCount)
            {
                EventList.Add(new Pair("BarPosition",
                    new SplitterBarPositionChangedEventArgs(panes[slot1], panes[slot2])));
            }
        }

        protected internal override void PopulateScriptDescriptor(ScriptBehaviorDescriptor descriptor)
        {
            base.PopulateScriptDescriptor(descriptor);

            // The client component is named after the control's ClientID, so client code finds it
            // under that id.
            descriptor.Name = this.Control.ClientID;
            descriptor.Type = "Infragistics.Web.UI.WebSplitter";
        }

        protected override void RegisterScripts(List<ScriptReference> scriptReferences)
        {
            // igLayoutPane.js is added before igSplitter.js.
            scriptReferences.Add(
                ResolveScriptReference(
                "Infragistics.Web.UI.SharedScripts", //is a member of Shared Utils JS
                "Infragistics.Web.UI.SharedScripts_obf", //is a member of Shared Utils JS
                "igLayoutPane.js"));
            scriptReferences.Add(
                ResolveScriptReference(
                "Infragistics.Web.UI.LayoutControls.WebSplitter.js",
                "Infragistics.Web.UI.LayoutControls.WebSplitter.js_obf",
                "igSplitter.js"));
        }

        protected override int PropCount
        {
            // Three property slots, numbered 0 to 2, which covers slot 2 used by
            // LoadClientPropsTransactionList.
            get { return 3; }
        }

        protected override void SaveClientProperties()
        {
            SplitterBar bar = _splitter.SplitterBar;
            bool isHorizontal = _splitter.Orientation == Orientation.Horizontal;

            StringBuilder oneWay = new StringBuilder();
            CssStyleCollection css = _splitter.Attributes.CssStyle;
            // 2 when app styling is on; otherwise 1, or 0 if an inline style hides the control.
            int visibility = _splitter._appStylist ? 2 : 1;
            if (!_splitter._appStylist)
            {
                foreach (string key in css.Keys)
                {
                    // Only the exact spellings "visibility"/"VISIBILITY" and "hidden"/"HIDDEN" are
                    // matched, not mixed case.
                    if (key == "visibility" || key == "VISIBILITY")
                    {
                        if (css[key] == "hidden" || css[key] == "HIDDEN")
                        {
                            visibility = 0;
                        }
                    }
                }
            }

            // these values aren't in the ClientState, but instead encoded into a single string
            oneWay.Append((int)_splitter.Orientation)
                .Append(_splitter.ResizeWithBrowser ? 1 : 0)
                .Append(_splitter.Enabled ? 1 : 0)
                .Append(_splitter.UpdateChildControlsByAsyncPostBack ? 1 : 0)
                .Append(visibility)
                .Append('|').Append(StyleBot.GetCssClassAttribute(bar.HoverCssClass, isHorizontal ? 6 : 3))
                .Append('|').Append(StyleBot.GetCssClassAttribute(bar.PressedCssClass, isHorizontal ? 7 : 4))
                .Append('|').Append(StyleBot.GetCssClassAttribute(bar.ShadowCssClass, isHorizontal ? 10 : 8))
                .Append('|').Append(StyleBot.GetCssClassAttribute(bar.ShadowLimitCssClass, isHorizontal ? 11 : 9));
            // Five single-digit values followed by four '|'-separated CSS class entries. With
            // orientation value 0, resizing on, enabled, no async update and visible, the string
            // starts "01101|". The second arguments match positions in the AppStyleInfo role
            // array: 6, 7, 10 and 11 are the HSplitBar roles, and 3, 4, 8 and 9 are the VSplitBar
            // roles.
            WriteClientOnlyProperty("ow", oneWay.ToString());

            if (_collapseImages.Length > 1)
            {
                WriteClientOnlyProperty("imgs", _collapseImages);
            }

            base.SaveClientProperties();
        }

        internal void SaveExtraValues(string images)
        {
            // Stored only; it is sent during the next SaveClientProperties.
            _collapseImages = images;
        }

        protected override AppStyleInfo AppStyleInfo()
        {
            return new AppStyleInfo("WebSplitter", "ig_splitter.css", "igspl_", new RoleInfo[] {
                new RoleInfo("Control", 0, null, 0),
                new RoleInfo("Pane", -1, null, 0),
                new RoleInfo("VSplitBar", -1, null, 0),
                new RoleInfo("VSplitBarHover", -1, null, 4),
                new RoleInfo("VSplitBarPressed", -1, null, 8),
                new RoleInfo("HSplitBar", -1, null, 0),
                new RoleInfo("HSplitBarHover", -1, null, 4),
                new RoleInfo("HSplitBarPressed", -1, null, 8),
                new RoleInfo("VSplitBarShadow", -1, null, 0),
                new RoleInfo("VSplitBarShadowLimit", -1, null, 4),
                new RoleInfo("HSplitBarShadow", -1, null, 0),
                new RoleInfo("HSplitBarShadowLimit", -1, null, 4),
                new RoleInfo("CollapseSplitBarButton", -1, null, 10),
                new RoleInfo("VSplitBarWidth", -1, null, 0),
                new RoleInfo("HSplitBarHeight", -1, null, 0)
            });
        }

        /// <summary>
        /// Events are raised in the order they were queued, and entries with unknown names are
        /// ignored.
        /// </summary>
        protected override void RaisePostDataChangedEvent()
        {
            foreach (Pair pair in EventList)
            {
                string first = pair.First as string;
                switch (first)
                {
                    case "Collapsed":
                        _splitter.OnCollapsed(pair.Second as SplitterPaneCollapsedEventArgs);
                        break;
                    case "Expanded":
                        _splitter.OnExpanded(pair.Second as SplitterPaneExpandedEventArgs);
                        break;

                    // neither of the following 2 are treated proper events by the base/template method, 
                    // but instead which actions to take during post data processing is determined by how
                    // the client state is observed to have changed
                    case "SizeChanged":
                        _splitter.OnSplitterPaneSizeChanged(pair.Second as SplitterPaneSizeChangedEventArgs);
                        break;
                    case "BarPosition":
                        _splitter.OnSplitterBarPositionChanged(pair.Second as SplitterBarPositionChangedEventArgs);
                        break;

                    default:
                        break;
                }
            }
        }

        protected override bool DeferLoadPostDataProcessing
        {
            // Returns true until view state has been loaded, so post data handling waits for it.
            get { return !LoadViewStateCalled; }
        }
    }
}
