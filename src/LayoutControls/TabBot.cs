/*
 * Carries state between the WebTab server control and its client script. On postback,
 * HandleLoadPostData and the LoadClient* methods apply client changes to the tabs and queue named
 * events in the shared EventList. RaisePostDataChangedEvent later replays that list as calls on
 * the WebTab, in the order the events were queued. On render, SaveClientProperties packs CSS
 * classes, pane limits, scroll, postback and tab image settings into '|'-separated strings under
 * short keys, and the descriptor and script reference methods name the client type and its files.
 * Many style calls pass numbers that match positions in the role list built by AppStyleInfo. That
 * method prefixes every role name with a letter pair taken from the tab location and orientation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.AppStyling;

namespace Infragistics.Web.UI.LayoutControls
{
    /// <summary>
    /// Run bot for WebTab. It adds tab-specific handling of client collections, transaction lists
    /// and render-time property strings on top of RunBot.
    /// </summary>
    internal class TabBot : RunBot
    {
        /// <summary>
        /// Divisor that turns durations and scroll speeds into tick counts. For example, an
        /// AnimationDuration of 300 is sent as 10, and a StartSpeed of 20 is sent as 0 and then
        /// raised to 1.
        /// </summary>
        private const int TickLength = 30;

        /// <summary>
        /// Owning tab control. Nearly every method here reads it, so the bot must be built on a
        /// WebTab.
        /// </summary>
        private WebTab _tab;
        /// <summary>
        /// Colon-separated parts of the last __EVENTARGUMENT posted to this control.
        /// </summary>
        private string[] _postArgs;
        /// <summary>
        /// Scroll images written into "sb" in the order start, start, start, end, end, end. When it
        /// is set it needs at least six entries, and when it is null both "sb" and the auto-hide
        /// flag are left out.
        /// </summary>
        internal string[] _scrollImages;
        /// <summary>
        /// When true, a non-zero orientation is sent to the client as 2 in the "p" string.
        /// </summary>
        internal bool _useTextLineBreaks;
        /// <summary>
        /// Written as its own field of "p". The empty default keeps that field present but blank.
        /// </summary>
        internal string _closeImageHover = string.Empty;
        internal string _addImageHover = string.Empty;

        /// <summary>
        /// Constructor.
        /// </summary>
        public TabBot(IControlMain iControlMain) : base(iControlMain)
        {
            // The 'as' cast leaves _tab null if the main control is not a WebTab.
            _tab = iControlMain as WebTab;
        }

        /// <summary>
        /// AppStyleInfo builds its role names from the current location and orientation, so this
        /// reset is how a change to either reaches the style system.
        /// </summary>
        internal void ResetLocationAndOrientation()
        {
            this.StyleBot.ResetAppStyleInfo();
        }

        /// <summary>
        /// The base collections are added first, and the tab item collection is appended after
        /// them.
        /// </summary>
        protected override void SaveClientCollections(ArrayList collectionList)
        {
            base.SaveClientCollections(collectionList);

            // Pass the tab items so they can be saved
            collectionList.Add(_tab.Tabs);
        }

        // handle postback event information
        protected internal override bool HandleLoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            // The argument is taken only when this control's ClientID is the posted event target.
            // The base handler still runs either way.
            if (postCollection != null && _tab.ClientID.Equals(postCollection["__EVENTTARGET"]))
            {
                string eventArg = postCollection["__EVENTARGUMENT"];
                // Arguments of length two or less are ignored. For example, "a:b" gives three
                // parts, while "ab" is skipped.
                if (eventArg != null && eventArg.Length > 2)
                {
                    _postArgs = eventArg.Split(':');
                }
            }
            return base.HandleLoadPostData(postDataKey, postCollection);
        }

        /// <summary>
        /// Applies client-side item state from a dictionary keyed by item index. An empty or
        /// missing dictionary does nothing.
        /// </summary>
        protected override void LoadClientCollections(object[] collections)
        {
            if (collections == null || collections.Length < 1)
            {
                return;
            }

            // Only the first element is read, and it must be a string-keyed dictionary.
            Dictionary<string, object> collection = collections[0] as Dictionary<string, object>;
            if (collection == null || collection.Count < 1)
            {
                return;
            }

            TabItemCollection tabs = this._tab.Tabs;
            int itemCount = tabs != null ? tabs.Count : 0;

            foreach (KeyValuePair<string, object> entry in collection)
            {
                string key = entry.Key;
                // Keys that are empty or do not start with a digit are skipped, so non-index
                // entries can share the dictionary.
                if (key.Length == 0 || !Char.IsDigit(key[0]))
                {
                    continue;
                }

                int itemIndex = int.Parse(key, CultureInfo.InvariantCulture);
                // Indexes within the current count update that item in place. Any other key
                // appends one new item, so with three tabs the keys "3" and "7" append two items,
                // at positions 3 and 4.
                if (itemIndex < itemCount)
                {
                    ((IClientState)tabs[itemIndex]).LoadClientProperties(entry.Value as object[]);
                }
                else
                {
                    // handle creating new tab item
                    ContentTabItem item = new ContentTabItem();
                    // The add event is queued before the item joins the collection and is raised
                    // later by RaisePostDataChangedEvent.
                    this.EventList.Add(new Pair("TabItemAdded", new TabItemEventArgs(item)));
                    tabs.Add(item);
                }
            }
        }

        /// <summary>
        /// Replays client property transactions. Each entry is a three-element array of index
        /// string, property position and value, applied in dictionary order.
        /// </summary>
        protected override void LoadClientCollectionsTransactionList(object[] collections)
        {
            if (collections == null || collections.Length < 1)
            {
                return;
            }

            Dictionary<string, object> list = collections[0] as Dictionary<string, object>;

            TabItemCollection tabs = this._tab.Tabs;
            int itemCount = tabs != null ? tabs.Count : 0;
            // With no existing tabs, the method returns before the list is even checked.
            if (itemCount < 1)
            {
                return;
            }

            if (list == null || list.Count < 1)
            {
                return;
            }

            // Becomes true once a move entry actually changes a VisibleIndex. After that, later
            // move entries are still loaded but no longer compared, so at most one TabItemsMoved
            // event is queued.
            bool moving = false;

            // set the properties of the existing items
            foreach (KeyValuePair<string, object> entry in list)
            {
                object[] args = entry.Value as object[];
                // Entries that are not exactly three elements long are skipped rather than
                // rejected.
                if (args == null || args.Length != 3)
                {
                    continue;
                }

                string key = args[0] as string;
                if (key == null || key.Length == 0 || !Char.IsDigit(key[0]))
                {
                    continue;
                }

                int itemIndex = int.Parse(key, CultureInfo.InvariantCulture);
                // Indexes past the end are ignored here. New items come only through
                // LoadClientCollections.
                if (itemIndex >= itemCount)
                {
                    continue;
                }

                ContentTabItem item = tabs[itemIndex];
                if (item == null)
                {
                    continue;
                }

                // The second element must be a boxed int, because the unboxing cast does not
                // convert other numeric types.
                int propIndex = (int)args[1];
                // Position 9 is treated as a close: TabItemClosed is queued only when loading it
                // turns a visible item hidden. An item that was already hidden raises nothing.
                bool remove = propIndex == 9;
                bool moveToIndex = !moving && propIndex == 10;

                // store off some values before loading to evaluate if the property was changed
                bool wasHidden = remove ? item.Hidden : false;
                // Captures VisibleIndex before loading so a position 10 entry counts as a move
                // only if the index really changes, for example from 2 to 0.
                int oldIndex = moveToIndex ? item.VisibleIndex : 0;

                ((IClientState)item).LoadPositionalProperty(propIndex, args[2]);
                if (remove && !wasHidden && item.Hidden)
                {
                    this.EventList.Add(new Pair("TabItemClosed", new TabItemEventArgs(item)));
                }

                if (moveToIndex && oldIndex != item.VisibleIndex)
                {
                    moving = true;
                }
            }

            // if the tabs are moving, add an entry to the event list for the event to be raised
            if (moving)
            {
                // Queued once after all entries, with no arguments, because the event describes
                // the reordering as a whole.
                this.EventList.Add(new Pair("TabItemsMoved", null));
            }
        }

        /// <summary>
        /// Wraps the base load so a change of SelectedIndex caused by any property in the list
        /// becomes one event.
        /// </summary>
        protected override void LoadClientPropsTransactionList( Dictionary<string, object> list )
        {
            if ( list == null || list.Count == 0 )
                return;

            // Get the index of the selected item now so it doesn't change along the way
            int selectedIndex = this._tab.SelectedIndex;

            // The base applies every property first. The comparison below therefore sees only the
            // net effect, so a selection that moves away and back raises nothing.
            base.LoadClientPropsTransactionList( list );

            // Get the SelectedIndex now and compare it to the value we got at the start of this method.
            int currentSelectedIndex = this._tab.SelectedIndex;

            // The event args carry the old and new index, for example 0 and 2 when the client
            // selected the third tab.
            if ( selectedIndex != currentSelectedIndex )
            {
                this.EventList.Add(
                    new Pair( "SelectedIndexChanged",
                        new TabSelectedIndexChangedEventArgs( selectedIndex, currentSelectedIndex ) ) );
            }
        }

        /// <summary>
        /// Loads properties of a given name reporting property value changes.
        /// </summary>
        /// <param name="propName">Property name.</param>
        /// <param name="value">Value of the property.</param>
        protected override void LoadOccasionalProperty(string propName, object value)
        {
            // "size" arrives as "width,height", for example "300px,200px", which sets Width to
            // 300px and Height to 200px. It never reaches the base method.
            if (propName.Equals("size"))
            {
                string simple = value as string;
                // A size without a comma is dropped, and any parts after the second are ignored.
                if (simple != null && simple.IndexOf(',') >= 0)
                {
                    string[] sizes = simple.Split(',');
                    _tab.Width = Unit.Parse(sizes[0]);
                    _tab.Height = Unit.Parse(sizes[1]);
                }
            }
            else
            {
                base.LoadOccasionalProperty(propName, value);
            }
        }

        protected internal override void PopulateScriptDescriptor(ScriptBehaviorDescriptor descriptor)
        {
            base.PopulateScriptDescriptor(descriptor);
            // Set after the base call so the control's ClientID and the WebTab client type
            // override whatever the base placed there.
            descriptor.Name = Control.ClientID;
            descriptor.Type = "Infragistics.Web.UI.WebTab";
        }

        /// <summary>
        /// Implement to populate the list of all scripts to render to client.
        /// </summary>
        /// <param name="scriptReferences"></param>
        protected override void RegisterScripts(List<ScriptReference> scriptReferences)
        {
            // The shared layout-pane script is added ahead of the tab script. Each call passes the
            // resource name, an alternate resource name and a file name.
            scriptReferences.Add(ResolveScriptReference("Infragistics.Web.UI.SharedScripts", "Infragistics.Web.UI.SharedScripts_obf", "igLayoutPane.js"));
            scriptReferences.Add(ResolveScriptReference("Infragistics.Web.UI.LayoutControls.WebTab.js", "Infragistics.Web.UI.LayoutControls.WebTab.js_obf", "igTab.js"));
        }

		protected override int PropCount
		{
			get { return 9; }
		}

        /// <summary>
        /// Writes client-only properties under the keys "to", "tc", "cp", "sb", "p", "tic" and
        /// "tm". Inside each value, fields are read by position, so every optional field still
        /// writes its '|' separator. Base properties are written last.
        /// </summary>
        protected override void SaveClientProperties()
        {
            WebTab control = this._tab;

            StringBuilder save;
            string temp;

            // The overlap class is sent only when overlapping tabs are on, using role position 9,
            // the Overlap role.
            if (control.EnableOverlappingTabs)
            {
                temp = control.CssClasses.OverlappingTabsCssClass;
                temp = StyleBot.GetCssClassAttribute(temp, 9);
                WriteClientOnlyProperty("to", temp);
            }

            // Enum values are sent as ints. Location ordering is relied on below: values below
            // LeftTop are top or bottom, and the rest are left or right.
            int orientation = (int)control.TabOrientation;
            int locationVal = (int)control.TabLocation;
            int displayVal = (int)control.DisplayMode;

            // Multi-row modes need the tab text to run along the tab strip. If vertical text sits
            // on top or bottom tabs, or horizontal text sits on left or right tabs, the mode falls
            // back to SingleRow.
            if (displayVal >= (int)TabDisplayMode.MultiRow)
            {
                if (((orientation == (int)Orientation.Vertical) && (locationVal < (int)TabLocation.LeftTop)) ||
                    ((orientation == (int)Orientation.Horizontal) && (locationVal >= (int)TabLocation.LeftTop)))
                {
                    displayVal = (int)TabDisplayMode.SingleRow;
                }
            }

            // In any display mode whose value is not zero, only the LeftTop and BottomLeft bits of
            // the location are kept. The multiLine test below uses this masked value.
            if (displayVal != 0)
            {
                locationVal &= ((int)TabLocation.LeftTop | (int)TabLocation.BottomLeft);
            }

            // This is true when the text runs across the strip, which is the same pairing that
            // forces SingleRow above. Only then are the mirror classes filled in. Their '|' slots are
            // always written, so the field positions stay fixed.
            bool multiLine = ((locationVal < (int)TabLocation.LeftTop) && (orientation == (int)Orientation.Vertical)) ||
                ((locationVal >= (int)TabLocation.LeftTop) && (orientation == (int)Orientation.Horizontal));

            // One builder is reused for each property string. Its Length is reset to 0 between
            // strings.
            save = new StringBuilder();

            // "tc" holds 30 fields: six for normal, then six each for hover, selected, active and
            // disabled. Each group runs Tab, Tail, Center, Text, Mirror, MirrorCenter.
            TabItemCssClasses terms = control.TabItemCssClasses;

            // main roles for tab items
            temp = StyleBot.GetCssClassAttribute(terms.CssClass, 3);
            // The number passed with each class matches that role's position in the AppStyleInfo
            // role list, for example 3 for Tab and 19 for TabHov. Reordering that list would break
            // these pairs.
            save.Append(temp).Append('|');

            // The string order puts Tail before Center, while the role list puts Center before
            // Tail, so the numbers here run 3, 5, 4, 6.
            temp = StyleBot.GetCssClassAttribute(terms.TailCssClass, 5);
            save.Append(temp).Append('|');

            temp = StyleBot.GetCssClassAttribute(terms.CenterCssClass, 4);
            save.Append(temp).Append('|');

            temp = StyleBot.GetCssClassAttribute(terms.TextCssClass, 6);
            save.Append(temp).Append('|');

            if (multiLine)
            {
                temp = StyleBot.GetCssClassAttribute(terms.MirrorCssClass, 7);
                save.Append(temp);
            }
            save.Append('|');

            if (multiLine)
            {
                temp = StyleBot.GetCssClassAttribute(terms.MirrorCenterCssClass, 8);
                save.Append(temp);
            }
            save.Append('|');
            
            // hover variations
            bool enableHover = control.TabItemStates.EnableHover;
            temp = terms.HoverCssClass;
            // When a state is disabled, its raw class name is sent without going through
            // GetCssClassAttribute. The field is still filled, never left blank.
            if (enableHover)
            {
                temp = StyleBot.GetCssClassAttribute(temp, 19);
            }
            save.Append(temp).Append('|');
            
            temp = terms.TailHoverCssClass;
            if (enableHover)
            {
                temp = StyleBot.GetCssClassAttribute(temp, 21);
            }
            save.Append(temp).Append('|');
            
            temp = terms.CenterHoverCssClass;
            if (enableHover)
            {
                temp = StyleBot.GetCssClassAttribute(temp, 20);
            }
            save.Append(temp).Append('|');
            
            temp = terms.TextHoverCssClass;
            if (enableHover)
            {
                temp = StyleBot.GetCssClassAttribute(temp, 22);
            }
            save.Append(temp).Append('|');

            if (multiLine)
            {
                temp = terms.MirrorHoverCssClass;
                if (enableHover)
                {
                    temp = StyleBot.GetCssClassAttribute(temp, 23);
                }
                save.Append(temp);
            }
            save.Append('|');

            if (multiLine)
            {
                temp = terms.MirrorCenterHoverCssClass;
                if (enableHover)
                {
                    temp = StyleBot.GetCssClassAttribute(temp, 24);
                }
                save.Append(temp);
            }
            save.Append('|');

            // selected variations
            enableHover = control.TabItemStates.EnableSelected;
            // The same flag variable is reused for the selected, active and disabled switches.
            temp = terms.SelectedCssClass;
            if (enableHover)
            {
                temp = StyleBot.GetCssClassAttribute(temp, 25);
            }
            save.Append(temp).Append('|');
            
            temp = terms.TailSelectedCssClass;
            if (enableHover)
            {
                temp = StyleBot.GetCssClassAttribute(temp, 27);
            }
            save.Append(temp).Append('|');
            
            temp = terms.CenterSelectedCssClass;
            if (enableHover)
            {
                temp = StyleBot.GetCssClassAttribute(temp, 26);
            }
            save.Append(temp).Append('|');
            
            temp = terms.TextSelectedCssClass;
            if (enableHover)
            {
                temp = StyleBot.GetCssClassAttribute(temp, 28);
            }
            save.Append(temp).Append('|');

            if (multiLine)
            {
                temp = terms.MirrorSelectedCssClass;
                if (enableHover)
                {
                    temp = StyleBot.GetCssClassAttribute(temp, 29);
                }
                save.Append(temp);
            }
            save.Append('|');

            if (multiLine)
            {
                temp = terms.MirrorCenterSelectedCssClass;
                if (enableHover)
                {
                    temp = StyleBot.GetCssClassAttribute(temp, 30);
                }
                save.Append(temp);
            }
            save.Append('|');

            // Without activation the whole active group is sent as six empty fields, matching the
            // six separators the enabled branch writes.
            if (control.EnableActivation)
            {
                // active variations
                enableHover = control.TabItemStates.EnableActive;
                temp = terms.ActiveCssClass;
                if (enableHover)
                {
                    temp = StyleBot.GetCssClassAttribute(temp, 37);
                }
                save.Append(temp).Append('|');
                
                temp = terms.TailActiveCssClass;
                if (enableHover)
                {
                    temp = StyleBot.GetCssClassAttribute(temp, 39);
                }
                save.Append(temp).Append('|');
                
                temp = terms.CenterActiveCssClass;
                if (enableHover)
                {
                    temp = StyleBot.GetCssClassAttribute(temp, 38);
                }
                save.Append(temp).Append('|');
                
                temp = terms.TextActiveCssClass;
                if (enableHover)
                {
                    temp = StyleBot.GetCssClassAttribute(temp, 40);
                }
                save.Append(temp).Append('|');

                if (multiLine)
                {
                    temp = terms.MirrorActiveCssClass;
                    if (enableHover)
                    {
                        temp = StyleBot.GetCssClassAttribute(temp, 41);
                    }
                    save.Append(temp);
                }
                save.Append('|');

                if (multiLine)
                {
                    temp = terms.MirrorCenterActiveCssClass;
                    if (enableHover)
                    {
                        temp = StyleBot.GetCssClassAttribute(temp, 42);
                    }
                    save.Append(temp);
                }
                save.Append('|');
            }
            else
            {
                // Exactly six separators, the same count as the active branch above.
                save.Append("||||||");
            }

            // disabled variations
            enableHover = control.TabItemStates.EnableDisabled;
            temp = terms.DisabledCssClass;
            if (enableHover)
            {
                temp = StyleBot.GetCssClassAttribute(temp, 31);
            }
            save.Append(temp).Append('|');
            
            temp = terms.TailDisabledCssClass;
            if (enableHover)
            {
                temp = StyleBot.GetCssClassAttribute(temp, 33);
            }
            save.Append(temp).Append('|');
            
            temp = terms.CenterDisabledCssClass;
            if (enableHover)
            {
                temp = StyleBot.GetCssClassAttribute(temp, 32);
            }
            save.Append(temp).Append('|');
            
            temp = terms.TextDisabledCssClass;
            if (enableHover)
            {
                temp = StyleBot.GetCssClassAttribute(temp, 34);
            }
            save.Append(temp).Append('|');

            if (multiLine)
            {
                temp = terms.MirrorDisabledCssClass;
                if (enableHover)
                {
                    temp = StyleBot.GetCssClassAttribute(temp, 35);
                }
                save.Append(temp);
            }
            save.Append('|');

            if (multiLine)
            {
                temp = terms.MirrorCenterDisabledCssClass;
                if (enableHover)
                {
                    temp = StyleBot.GetCssClassAttribute(temp, 36);
                }
                save.Append(temp);
            }
            // The final disabled mirror-center field has no trailing '|', so "tc" ends with 29
            // separators.
            WriteClientOnlyProperty("tc", save.ToString());
            save.Length = 0;

            TabContentPane pane = control.ContentPane;
            // "cp" is "minWidth|maxWidth|minHeight|maxHeight|autoSize", with autoSize sent as 1 or
            // 0.
            save.Append(pane.MinWidth.ToString(CultureInfo.InvariantCulture)).Append('|').Append(pane.MaxWidth.ToString(CultureInfo.InvariantCulture)).Append('|');
            save.Append(pane.MinHeight.ToString(CultureInfo.InvariantCulture)).Append('|').Append(pane.MaxHeight.ToString(CultureInfo.InvariantCulture)).Append('|');
            save.Append(pane.AutoSize ? '1' : '0');
            
            TabRoundedBackground back = pane.RoundedBackground;
            if (back.Enabled)
            {
                // A rounded background adds the summed horizontal and vertical padding. For
                // example, left 4 and right 6 add the field 10, giving seven fields instead of
                // five.
                save.Append('|').Append((back.ContentPaddingLeft + back.ContentPaddingRight).ToString(CultureInfo.InvariantCulture));
                save.Append('|').Append((back.ContentPaddingTop + back.ContentPaddingBottom).ToString(CultureInfo.InvariantCulture));
            }

            WriteClientOnlyProperty("cp", save.ToString());

            // Scroll settings are sent only in Scrollable mode and only when the scroll images have
            // been set. In every other case "sb" is left out entirely.
            if (displayVal == (int)TabDisplayMode.Scrollable && this._scrollImages != null)
            {
                save.Length = 0;
                TabScrollButtons buttons = control.ScrollButtons;
                // Speeds are sent in ticks and clamped to at least 1, so a StartSpeed of 15 still
                // sends 1.
                int speed = buttons.StartSpeed / TabBot.TickLength;
                if (speed < 1)
                    speed = 1;
                save.Append(speed.ToString(CultureInfo.InvariantCulture)).Append('|');
                // "sb" is start speed, three start images, end speed, three end images, in that
                // order.
                save.Append(this._scrollImages[0]).Append('|');
                save.Append(this._scrollImages[1]).Append('|');
                save.Append(this._scrollImages[2]).Append('|');
                speed = buttons.EndSpeed / TabBot.TickLength;
                if (speed < 1)
                    speed = 1;
                save.Append(speed.ToString(CultureInfo.InvariantCulture)).Append('|');
                save.Append(this._scrollImages[3]).Append('|');
                save.Append(this._scrollImages[4]).Append('|');
                save.Append(this._scrollImages[5]);
                WriteClientOnlyProperty("sb", save.ToString());
            }

            // display mode and orientation
            save.Length = 0;
            save.Append(displayVal.ToString(CultureInfo.InvariantCulture)).Append('|');
            save.Append(locationVal.ToString(CultureInfo.InvariantCulture)).Append('|');
            // "p" begins with display mode, masked location and orientation. The orientation is
            // sent as 2 when text line breaks are on and it is not zero.
            if (orientation > 0 && this._useTextLineBreaks)
                orientation = 2;
            save.Append(orientation.ToString(CultureInfo.InvariantCulture)).Append('|');

            // enabled properties (includes activated state)
            if (!control.Enabled)
            {
                // The enabled field holds 2 for a disabled control, 1 for enabled with activation,
                // or stays empty.
                save.Append('2');
            }
            else if (control.EnableActivation)
            {
                save.Append('1');
            }
            save.Append('|');

            // postback options
            TabPostBackOptions options = control.PostBackOptions;
            if (options.EnableReloadingOnTabClick)
            {
                save.Append('1');
            }
            save.Append('|');
            if (options.EnableReloadingUnselectedTab)
            {
                save.Append('1');
            }
            save.Append('|');
            if (options.EnableLoadOnDemand)
            {
                // Load on demand is sent as 2 with Ajax and as 1 without it. It stays empty when
                // load on demand is off.
                save.Append(options.EnableAjax ? '2' : '1');
            }
            save.Append('|');
            if (options.EnableLoadOnDemandUrl)
            {
                save.Append('1');
            }
            save.Append('|');
            // Auto-hide uses the same Scrollable and scroll-image test as "sb", so it is never set
            // without scroll buttons.
            if (displayVal == (int)TabDisplayMode.Scrollable && this._scrollImages != null && control.ScrollButtons.AutoHide)
            {
                save.Append('1');
            }
            save.Append('|');

            // add new/close properties
            TabAddNewItem addnew = control.AddNewTabItem;
            // Add-new animation duration in ticks. Unlike the scroll speeds, it is not clamped, so
            // a duration below 30 sends 0.
            save.Append((addnew.AnimationDuration / TabBot.TickLength).ToString(CultureInfo.InvariantCulture)).Append('|');
            if (addnew.EnableTextEditingOnAdd)
            {
                save.Append('1');
            }
            save.Append('|');
            if (addnew.EnableTextEditingOnDoubleClick)
            {
                save.Append('1');
            }
            save.Append('|');
            if (addnew.EnableSelect)
            {
                save.Append('1');
            }
            save.Append('|');
            if (control.CloseButton.Enabled)
            {
                save.Append('1');
            }
            save.Append('|');
            save.Append((control.CloseButton.AnimationDuration / TabBot.TickLength).ToString(CultureInfo.InvariantCulture)).Append('|');
            temp = control.CloseButton.SizeCssClass;
            // The close-size class is paired with role position 12, the CloseSize role.
            temp = StyleBot.GetCssClassAttribute(temp, 12);
            save.Append(temp).Append('|');
            // The hover image fields come last, and "p" keeps a trailing '|' after them.
            save.Append(this._closeImageHover).Append('|');
            save.Append(this._addImageHover).Append('|');
            WriteClientOnlyProperty("p", save.ToString());

            // tab item classes and images
            save.Length = 0;
            // "tic" gathers per-item CSS and alternate images. Items append to the same builder in
            // index order.
            int selectedIndex = control.SelectedIndex;
            TabItemCollection tabs = control.Tabs;
            for (int i = 0; i < tabs.Count; i++)
            {
                ContentTabItem item = tabs[i];

                // The item's position i is passed along with its classes, and the add-new item
                // below uses -1 instead.
                item.TabCssClasses.AppendCssForClient(save, i);

                // Alternate images are considered only when the item has a normal image of at
                // least two characters. Each alternate must also be longer than one character.
                if (item.ImageUrl.Length >= 2)
                {
                    // if a different hover image is provided, save it
                    temp = item.HoverImageUrl;
                    if (temp.Length > 1)
                    {
                        AppendTabImage(temp, i, 1, save);
                    }

                    // if an image is provided for active, save it also
                    temp = item.ActiveImageUrl;
                    if (temp.Length > 1)
                    {
                        AppendTabImage(temp, i, 3, save);
                    }

                    // if an image is provided for disabled, save it also
                    temp = item.DisabledImageUrl;
                    if (temp.Length > 1)
                    {
                        // For a disabled item, its normal image is sent in the disabled image's
                        // place with state 0. An enabled item sends the disabled image itself with
                        // state 4.
                        if (item.Enabled)
                        {
                            AppendTabImage(temp, i, 4, save);
                        }
                        else
                        {
                            AppendTabImage(item.ImageUrl, i, 0, save);
                        }
                    }

                    // if the item is selected and it has a special selected image, save the normal image instead
                    temp = item.SelectedImageUrl;
                    if (temp.Length > 1)
                    {
                        // For the enabled selected item, its normal image is sent as state 0 in
                        // place of the selected image. Every other item sends the selected image
                        // as state 2.
                        if (item.Enabled && (item.Index == selectedIndex))
                        {
                            AppendTabImage(item.ImageUrl, i, 0, save);
                        }
                        else
                        {
                            AppendTabImage(temp, i, 2, save);
                        }
                    }
                }
            }

            if (addnew.Enabled)
            {
                addnew.CssClasses.AppendCssForClient(save, -1);
            }
            // "tic" is written only when more than two characters were collected, so an empty or
            // near-empty result omits the key.
            if (save.Length > 2)
            {
                WriteClientOnlyProperty("tic", save.ToString());
            }

            // tab moving classes
            if (control.TabMoving.Enabled)
            {
                // "tm" is "movingClass|markUpClass", using role positions 53 and 54.
                save.Length = 0;
                temp = control.TabMoving.CssClass;
                temp = StyleBot.GetCssClassAttribute(temp, 53);
                save.Append(temp);
                temp = control.TabMoving.MarkUpCssClass;
                temp = StyleBot.GetCssClassAttribute(temp, 54);
                save.Append('|').Append(temp);
                WriteClientOnlyProperty("tm", save.ToString());
            }

            // Base properties are written after all tab keys.
            base.SaveClientProperties();
        }

        /// <summary>
        /// Appends "index,code|url", preceded by '|' when the builder already has content. The code
        /// is 50 plus the state, so item 2 with state 3 adds "2,53|" followed by the resolved url.
        /// </summary>
        private void AppendTabImage(string url, int index, int state, StringBuilder str)
        {
            if (str.Length > 0)
            {
                str.Append('|');
            }
            str.Append(index.ToString(CultureInfo.InvariantCulture));
            str.Append(',');
            str.Append((50 + state).ToString(CultureInfo.InvariantCulture));
            str.Append('|');
            str.Append(StyleBot.ResolveImageUrl(url, true));
        }

        /// <summary>
        /// Called to create a standard structure holding information required to setup a styling system.
        /// </summary>
        protected override AppStyleInfo AppStyleInfo()
        {
            // create the required display and orientation letter strings
            char location = 'T';
            // Horizontal orientation maps to H and anything else to V.
            char orientation = (_tab.TabOrientation == Orientation.Horizontal) ? 'H' : 'V';
            TabLocation position = (TabLocation)_tab.TabLocation;
            // Checked from the highest threshold down. RightTop and above gives R, LeftTop and
            // above gives L, BottomLeft and above gives B, and everything lower stays T.
            if ((int)position >= (int)TabLocation.RightTop)
                location = 'R';
            else if ((int)position >= (int)TabLocation.LeftTop)
                location = 'L';
            else if ((int)position >= (int)TabLocation.BottomLeft)
                location = 'B';
            // Two-letter prefix for every role name. For example, left tabs with horizontal text
            // give "LH", so the tab role becomes "LHTab".
            string preamble = string.Format(CultureInfo.InvariantCulture, "{0}{1}", location, orientation);

            #region role list
            // Positions in this array are the numbers SaveClientProperties passes to
            // GetCssClassAttribute. Entries must keep their order.
            RoleInfo[] roles = {
                new RoleInfo(preamble + "Control", 0),
                new RoleInfo(preamble + "Content", -1),
                new RoleInfo(preamble + "ContentHolder", -1),
                new RoleInfo(preamble + "Tab", -1),
                new RoleInfo(preamble + "Center", -1),
                new RoleInfo(preamble + "Tail", -1),
                new RoleInfo(preamble + "Text", -1),
                new RoleInfo(preamble + "Mirror", -1),
                new RoleInfo(preamble + "MirrorCenter", -1),
                new RoleInfo(preamble + "Overlap", -1),
                new RoleInfo(preamble + "Image", -1),
                new RoleInfo(preamble + "Close", -1),
                new RoleInfo(preamble + "CloseSize", -1),
                new RoleInfo(preamble + "Holder", -1),
                new RoleInfo(preamble + "HolderNoScroll", -1),
                new RoleInfo(preamble + "HolderScroll", -1),
                new RoleInfo(preamble + "HolderScrollInner", -1),
                new RoleInfo(preamble + "ScrollButton", -1),
                new RoleInfo(preamble + "ScrollButtons", -1),
                new RoleInfo(preamble + "TabHov", -1, StateType.HoverState),
                new RoleInfo(preamble + "CenterHov", -1, StateType.HoverState),
                new RoleInfo(preamble + "TailHov", -1, StateType.HoverState),
                new RoleInfo(preamble + "TextHov", -1, StateType.HoverState),
                new RoleInfo(preamble + "MirrorHov", -1, StateType.HoverState),
                new RoleInfo(preamble + "MirrorCenterHov", -1, StateType.HoverState),
                new RoleInfo(preamble + "TabSel", -1, StateType.SelectedState),
                new RoleInfo(preamble + "CenterSel", -1, StateType.SelectedState),
                new RoleInfo(preamble + "TailSel", -1, StateType.SelectedState),
                new RoleInfo(preamble + "TextSel", -1, StateType.SelectedState),
                new RoleInfo(preamble + "MirrorSel", -1, StateType.SelectedState),
                new RoleInfo(preamble + "MirrorCenterSel", -1, StateType.SelectedState),
                new RoleInfo(preamble + "TabDis", -1, StateType.DisabledState),
                new RoleInfo(preamble + "CenterDis", -1, StateType.DisabledState),
                new RoleInfo(preamble + "TailDis", -1, StateType.DisabledState),
                new RoleInfo(preamble + "TextDis", -1, StateType.DisabledState),
                new RoleInfo(preamble + "MirrorDis", -1, StateType.DisabledState),
                new RoleInfo(preamble + "MirrorCenterDis", -1, StateType.DisabledState),
                new RoleInfo(preamble + "TabAct", -1, StateType.ActiveState),
                new RoleInfo(preamble + "CenterAct", -1, StateType.ActiveState),
                new RoleInfo(preamble + "TailAct", -1, StateType.ActiveState),
                new RoleInfo(preamble + "TextAct", -1, StateType.ActiveState),
                new RoleInfo(preamble + "MirrorAct", -1, StateType.ActiveState),
                new RoleInfo(preamble + "MirrorCenterAct", -1, StateType.ActiveState),
                new RoleInfo(preamble + "RoundedTopBottom", -1),
                new RoleInfo(preamble + "RoundedLeftRight", -1),
                new RoleInfo(preamble + "RoundedCorners", -1),
                new RoleInfo(preamble + "RoundedFill", -1),
                new RoleInfo(preamble + "RoundedForScroll", -1),
                new RoleInfo(preamble + "RoundedForHolder", -1),
                new RoleInfo(preamble + "RoundedForHolderScroll", -1),
                new RoleInfo(preamble + "RoundedForHolderInner", -1),
                new RoleInfo(preamble + "RoundedForHolderScrollInner", -1),
                new RoleInfo(preamble + "ContentHolderInner", -1),
                new RoleInfo(preamble + "TabMoving", -1, StateType.MovingState),
                new RoleInfo(preamble + "TabMovingMarkUp", -1, StateType.MovingState)
            };
            #endregion

            // Style system information: the control name, the stylesheet file, a class prefix and
            // the roles.
            return new AppStyleInfo("WebTab", "ig_webtab.css", "igtab_", roles);
        }

        /// <summary>
        /// Raises the queued events in the order they were added. Entries with names not listed
        /// below are passed over.
        /// </summary>
        protected override void RaisePostDataChangedEvent()
        {
            // EventList is filled during the load methods above, so this runs only what those
            // methods queued.
            foreach ( Pair pair in EventList )
            {
                switch ( pair.First as string )
                {
                    case "SelectedIndexChanged":
                        _tab.OnSelectedIndexChanged( pair.Second as TabSelectedIndexChangedEventArgs );
                        break;

                    case "TabItemAdded":
                        _tab.OnTabItemAdded( pair.Second as TabItemEventArgs );
                        break;

                    case "TabItemsMoved":
                        // The moved event is queued with no arguments, so EventArgs.Empty is
                        // passed instead of its null.
                        _tab.OnTabItemsMoved( EventArgs.Empty );
                        break;

                    case "TabItemClosed":
                        _tab.OnTabItemClosed( pair.Second as TabItemEventArgs );
                        break;
                }
            }
        }

        protected override bool DeferLoadPostDataProcessing
        {
            // Asks for deferral for as long as view state has not been loaded.
            get { return !LoadViewStateCalled; }
        }

        protected override bool SupportsAjaxIndicator
        {
            // Tells the base class that this control supports an Ajax indicator.
            get { return true; }
        }
    }
}
