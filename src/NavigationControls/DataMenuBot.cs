/*
 * Connects the server-side WebDataMenu control to its client-side script object. On render it
 * registers the menu's script files and names the client type. It then writes the style class
 * names and behaviour settings, the shared item settings, and two lists: the flattened items and
 * the group settings of the menu and of each item. On postback, LoadClientCollections hands each
 * posted item state back to its item. FormatCollectionEvent queues click and selection events into
 * the inherited EventList, and RaisePostDataChangedEvent later reads that list and applies the
 * selections. Almost every member reaches the control through the typed reference cached by the
 * constructor.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Web.UI;
using System.Collections;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.NavigationControls
{
    /// <summary>
    /// The javascript portion of the WebDataMenu Control 
    /// </summary>
    public class DataMenuBot : NavBot
    {
        /// <summary>
        /// Typed reference to the owning control, set once in the constructor; the DataMenu
        /// property returns this same field, so the two are used interchangeably throughout.
        /// </summary>
        private WebDataMenu _dataMenu; //The upcast of the control

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="iControlMain">The Control</param>
        public DataMenuBot(IControlMain iControlMain) : base(iControlMain)
        {
            // The as cast gives null rather than throwing when the control is not a WebDataMenu;
            // members such as SaveClientCollections and SaveClientObjects then dereference it and
            // would fail with a NullReferenceException.
            _dataMenu = iControlMain as WebDataMenu;
        }

        /// <summary>
        /// The Control in it's proper WebDataMenu type
        /// </summary>
        private WebDataMenu DataMenu
        {
            get
            {
                // No lazy lookup: this returns whatever the constructor stored, including null.
                return _dataMenu;
            }
        }

        /// <summary>
        /// Declares to the framework whether or not the control support the Ajax Indicator
        /// </summary>
        protected override bool SupportsAjaxIndicator
        {
            // Returning true opts this control into the framework's Ajax indicator handling;
            // nothing else in this class reads the value.
            get { return true; }
        }

        /// <summary>
        /// Responsible for adding our client widget self-registration.
        /// </summary>
        /// <param name="descriptor"></param>
        protected internal override void PopulateScriptDescriptor(ScriptBehaviorDescriptor descriptor)
        {
            // The base populates the descriptor first; the name and type are assigned afterwards,
            // so these are the values left on the descriptor.
            base.PopulateScriptDescriptor(descriptor);

            // Uses the server-side ID, not ClientID, so in a naming container the descriptor name
            // can differ from the rendered element id.
            descriptor.Name = Control.ID;
            // ScriptBehaviorDescriptor.Type is the client-side type name the AJAX framework
            // instantiates, so it has to match a type defined by the scripts registered below.
            descriptor.Type = "Infragistics.Web.UI.WebDataMenu";
        }

        /// <summary>
        /// Virtual method that allows subclasses to add whatever dependent scripts that they require.
        /// </summary>
        /// <param name="scriptReferences"></param>
        protected override void RegisterScripts(List<ScriptReference> scriptReferences)
        {
            // Core dependencies are added before the menu's own scripts, so they come first in the
            // reference list.
            base.RegisterScripts(scriptReferences); // add core dependencies

            // add any subclass (perhaps lesser core) dependencies
            // Dependencies are returned not populated. RenderingBot will do that during render pass.
            scriptReferences.Add(ResolveScriptReference("Infragistics.Web.UI.SharedScripts", "Infragistics.Web.UI.SharedScripts_obf", "igAnimation.js"));
            // Each reference takes an assembly resource name, a second resource name and the file
            // name; the menu script is added after the animation script and before the item
            // script.
            scriptReferences.Add(ResolveScriptReference("Infragistics.Web.UI.NavigationControls.WebDataMenu.js", "Infragistics.Web.UI.NavigationControls.WebDataMenu.js_obf", "igWebDataMenu.js"));
            // Added last, after the menu script in the same resource group.
            scriptReferences.Add(ResolveScriptReference("Infragistics.Web.UI.NavigationControls.WebDataMenu.js", "Infragistics.Web.UI.NavigationControls.WebDataMenu.js_obf", "igDataMenuItem.js"));
        }

        /// <summary>
        /// Responsible for writing all Client State (usually javascript configuration settings).
        /// </summary>
        /// <param name="builder"></param>
        protected internal void WriteClientProperties(StringBuilder builder)
        {
            // Passes the builder straight to the base writer and adds nothing of its own.
            base.WriteClientProperties(builder);
        }

        /// <summary>
        /// Virtual protected method that allows subclasses to save their client side collections
        /// </summary>
        /// <param name="collectionList"></param>
        protected override void SaveClientCollections(ArrayList collectionList)
        {
            // The base collections go in first; this menu then appends exactly two lists: the
            // items, then the group settings.
            base.SaveClientCollections(collectionList);

            // Every element is cast to DataMenuItem in the loop below, so an element of any other
            // type would throw InvalidCastException there.
            ArrayList arr = _dataMenu.Allitems;
            collectionList.Add(arr);

            // Capacity is one entry for the menu's own group settings plus one per item; with 4
            // items the list ends up holding 5 entries.
            ArrayList arrGroup = new ArrayList(arr.Count + 1);
            // The menu-level settings are stamped with "-1" as their owner address; the same
            // marker string is what RaisePostDataChangedEvent checks before it sets SelectedItem.
            _dataMenu.GroupSettings.OwnerItemFullAddress = "-1";
            arrGroup.Add(_dataMenu.GroupSettings);

            // Items are visited in the order of the item list, so group-settings entry n+1 belongs
            // to item n.
            foreach (DataMenuItem i in arr)
            {
                // Overwrites the owner address on every save, so the settings always carry the
                // item's current FullAddress even if the item moved since the last render.
                i.GroupSettings.OwnerItemFullAddress = i.FullAddress;
                arrGroup.Add(i.GroupSettings);
            }
            // The group-settings list is appended after the item list, which fixes the two lists'
            // relative order.
            collectionList.Add(arrGroup);
        }

        /// <summary>
        /// Virtual protected method that allows subclasses to load any client IDataSource collections saved by any client postback
        /// </summary>
        /// <param name="data"></param>
        protected override void LoadClientCollections(Object[] data)
        {
            //IMPORTANT:On roundtrip to server, data doesn't include top level since it has no object to store state in, and no flags are stored
            Dictionary<string, object> collectionStates = data[0] as Dictionary<string, object>;

            // If data[0] is not a string-keyed dictionary the as cast yields null and this foreach
            // throws; an empty dictionary simply does nothing.
            foreach (KeyValuePair<string, object> pair in collectionStates)
            {
                // Each key is handed to ResolveItem; the direct cast throws InvalidCastException
                // if the result is a non-null object that is not a DataMenuItem.
                DataMenuItem itemLoaded = (DataMenuItem)ResolveItem(pair.Key);
                // Keys that resolve to no item are skipped silently, so stale state for removed
                // items is dropped.
                if (itemLoaded != null)
                {
                    // If the posted value is not an object array, the as cast passes null to the
                    // item.
                    itemLoaded.CallLoadClientProperties(pair.Value as object[]);
                }
            }
        }

        /// <summary>
        /// Virtal protected method that allows subclasses to save other belonging objects like the sahred settings.
        /// </summary>
        /// <param name="propertyObjectList"></param>
        protected override void SaveClientObjects(ArrayList propertyObjectList)
        {
            // The shared item settings are added before the base's objects, so they take the first
            // position in the list.
            propertyObjectList.Add(_dataMenu.ItemSettings);

            // The base appends its own objects after the menu's item settings.
            base.SaveClientObjects(propertyObjectList);
        }

        /// <summary>
        /// The list of serializable client properties
        /// </summary>
        protected override void SaveClientProperties()
        {
            // Vertical-orientation style classes, each fetched by casting its role to int and
            // passing it to StyleBot; the client receives them under these short keys.
            WriteClientOnlyProperty("mvDisabled", StyleBot.GetStyleClassString((int)DataMenuRoles.ControlVerticalDisabled));
            WriteClientOnlyProperty("mvActive", StyleBot.GetStyleClassString((int)DataMenuRoles.ControlVerticalActive));
            WriteClientOnlyProperty("mgvRoot", StyleBot.GetStyleClassString((int)DataMenuRoles.MenuGroupVerticalRoot));
            WriteClientOnlyProperty("mivRoot", StyleBot.GetStyleClassString((int)DataMenuRoles.MenuItemVerticalRoot));
            WriteClientOnlyProperty("mivIcon", StyleBot.GetStyleClassString((int)DataMenuRoles.MenuItemVerticalIcon));
            WriteClientOnlyProperty("mivRootLink", StyleBot.GetStyleClassString((int)DataMenuRoles.MenuItemVerticalRootLink));
            WriteClientOnlyProperty("mivRootHover", StyleBot.GetStyleClassString((int)DataMenuRoles.MenuItemVerticalRootHover));
            WriteClientOnlyProperty("mivRootActive", StyleBot.GetStyleClassString((int)DataMenuRoles.MenuItemVerticalRootActive));
            WriteClientOnlyProperty("mivRootSelected", StyleBot.GetStyleClassString((int)DataMenuRoles.MenuItemVerticalRootSelected));
            WriteClientOnlyProperty("mivRootDisabled", StyleBot.GetStyleClassString((int)DataMenuRoles.MenuItemVerticalRootDisabled));
            WriteClientOnlyProperty("mgv", StyleBot.GetStyleClassString((int)DataMenuRoles.MenuGroupVertical));
            WriteClientOnlyProperty("miv", StyleBot.GetStyleClassString((int)DataMenuRoles.MenuItemVertical));
            WriteClientOnlyProperty("mivLink", StyleBot.GetStyleClassString((int)DataMenuRoles.MenuItemVerticalLink));
            WriteClientOnlyProperty("mivParent", StyleBot.GetStyleClassString((int)DataMenuRoles.MenuItemVerticalParent));
            WriteClientOnlyProperty("mivParentLink", StyleBot.GetStyleClassString((int)DataMenuRoles.MenuItemVerticalParentLink));
            WriteClientOnlyProperty("mivActive", StyleBot.GetStyleClassString((int)DataMenuRoles.MenuItemVerticalActive));
            WriteClientOnlyProperty("mivHover", StyleBot.GetStyleClassString((int)DataMenuRoles.MenuItemVerticalHover));
            WriteClientOnlyProperty("mivDisabled", StyleBot.GetStyleClassString((int)DataMenuRoles.MenuItemVerticalDisabled));
            WriteClientOnlyProperty("mivSelected", StyleBot.GetStyleClassString((int)DataMenuRoles.MenuItemVerticalSelected));
            // Horizontal counterparts of the vertical keys above, written in the same sequence
            // with the letter v replaced by h in each key.
            WriteClientOnlyProperty("mhDisabled", StyleBot.GetStyleClassString((int)DataMenuRoles.ControlHorizontalDisabled));
            WriteClientOnlyProperty("mhActive", StyleBot.GetStyleClassString((int)DataMenuRoles.ControlHorizontalActive));
            WriteClientOnlyProperty("mghRoot", StyleBot.GetStyleClassString((int)DataMenuRoles.MenuGroupHorizontalRoot));
            WriteClientOnlyProperty("mihRoot", StyleBot.GetStyleClassString((int)DataMenuRoles.MenuItemHorizontalRoot));
            WriteClientOnlyProperty("mihIcon", StyleBot.GetStyleClassString((int)DataMenuRoles.MenuItemHorizontalIcon));
            WriteClientOnlyProperty("mihRootLink", StyleBot.GetStyleClassString((int)DataMenuRoles.MenuItemHorizontalRootLink));
            WriteClientOnlyProperty("mihRootHover", StyleBot.GetStyleClassString((int)DataMenuRoles.MenuItemHorizontalRootHover));
            WriteClientOnlyProperty("mihRootActive", StyleBot.GetStyleClassString((int)DataMenuRoles.MenuItemHorizontalRootActive));
            WriteClientOnlyProperty("mihRootSelected", StyleBot.GetStyleClassString((int)DataMenuRoles.MenuItemHorizontalRootSelected));
            WriteClientOnlyProperty("mihRootDisabled", StyleBot.GetStyleClassString((int)DataMenuRoles.MenuItemHorizontalRootDisabled));
            WriteClientOnlyProperty("mgh", StyleBot.GetStyleClassString((int)DataMenuRoles.MenuGroupHorizontal));
            WriteClientOnlyProperty("mih", StyleBot.GetStyleClassString((int)DataMenuRoles.MenuItemHorizontal));
            WriteClientOnlyProperty("mihLink", StyleBot.GetStyleClassString((int)DataMenuRoles.MenuItemHorizontalLink));
            WriteClientOnlyProperty("mihParent", StyleBot.GetStyleClassString((int)DataMenuRoles.MenuItemHorizontalParent));
            WriteClientOnlyProperty("mihParentLink", StyleBot.GetStyleClassString((int)DataMenuRoles.MenuItemHorizontalParentLink));
            WriteClientOnlyProperty("mihActive", StyleBot.GetStyleClassString((int)DataMenuRoles.MenuItemHorizontalActive));
            WriteClientOnlyProperty("mihHover", StyleBot.GetStyleClassString((int)DataMenuRoles.MenuItemHorizontalHover));
            WriteClientOnlyProperty("mihDisabled", StyleBot.GetStyleClassString((int)DataMenuRoles.MenuItemHorizontalDisabled));
            WriteClientOnlyProperty("mihSelected", StyleBot.GetStyleClassString((int)DataMenuRoles.MenuItemHorizontalSelected));
            
            // Behaviour settings follow the style classes; apart from TabIndex they are passed in
            // their own types.
            WriteClientOnlyProperty("enableScrolling", DataMenu.EnableScrolling);
            // TabIndex is converted to a string before writing, unlike the neighbouring values.
            WriteClientOnlyProperty("tabIndex", DataMenu.TabIndex.ToString());
            WriteClientOnlyProperty("subMenuClosingDelay", DataMenu.SubMenuClosingDelay);
            WriteClientOnlyProperty("subMenuOpeningDelay", DataMenu.SubMenuOpeningDelay);
            // The short keys aoh and cmonc carry ActivateOnHover and CloseMenuOnClick
            // respectively.
            WriteClientOnlyProperty("aoh", DataMenu.ActivateOnHover);
            WriteClientOnlyProperty("cmonc", DataMenu.CloseMenuOnClick);
            WriteClientOnlyProperty("enabled", DataMenu.Enabled);
            
            // With no selection the selectedItemAdr key is not written at all, rather than being
            // written as empty.
            if (DataMenu.SelectedItem != null)
            {
	            // The item is identified to the client by its FullAddress, the same address form
	            // used for owner addresses in SaveClientCollections.
	            WriteClientOnlyProperty("selectedItemAdr", DataMenu.SelectedItem.FullAddress);
            }
            
            // Base properties are written after the menu's own properties.
            base.SaveClientProperties();
        }

        /// <summary>
        /// Called during the PreRender phase to format the items for client collections
        /// </summary>
        /// <param name="item"></param>
        /// <param name="propIndex"></param>
        /// <param name="value"></param>
        /// <param name="isAutoPostBack"></param>
        /// <returns></returns>
        protected override bool FormatCollectionEvent(NavItem item, int propIndex, object value, bool isAutoPostBack)
        {
            // A click queues an event and may request a server postback event; the method returns
            // true without calling the base.
            if (propIndex == (int)DataMenuItemProps.Clicked)
            {
                // item is cast with as, so a NavItem that is not a DataMenuItem yields args whose
                // item is null.
                DataMenuItemEventArgs args = new DataMenuItemEventArgs(item as DataMenuItem);
                // The key is the boxed enum value, not an int; RaisePostDataChangedEvent's switch
                // has no Clicked case, so these entries are skipped there.
                EventList.Add(new System.Web.UI.Pair(DataMenuItemProps.Clicked, args));
                // __EVENTTARGET is the standard ASP.NET form field naming the postback source; it
                // is null when the request lacks it, and then no raise event is registered.
                string target = Control.Page.Request["__EVENTTARGET"];
                // raise postback if necessary	
                if (((WebDataMenu)Control).HasItemClick && target != null)
                {
                    // The server click is raised if this control caused the postback, or if the
                    // ItemClick auto-postback flag is anything other than Off.
                    if (target == Control.ClientID || _dataMenu.AutoPostBackFlags.ItemClick != AutoPostBackFlag.Off)
                    {
                        // RegisterRequiresRaiseEvent makes the page call this control's
                        // IPostBackEventHandler.RaisePostBackEvent later in the request.
                        Control.Page.RegisterRequiresRaiseEvent(Control as IPostBackEventHandler);
                    }
                }

                // Reached whether or not a raise event was registered, so clicks never reach the
                // base handling.
                return true;
            }
            else if (propIndex == (int)DataMenuItemProps.ciState0)
            {
                // Only a change into the selected state counts: if the item was already selected,
                // or the Selected bit is clear, nothing is queued and control falls to the base
                // call. For example, an item already selected on the server that posts the
                // Selected flag again produces no event.
                if (((DataMenuItem)item).Selected != true && Infragistics.Web.UI.Framework.StateBot.CheckBoolFlag((int)value, ClientUIFlags.Selected) == true)
                {
                    DataMenuItemEventArgs args = new DataMenuItemEventArgs(item as DataMenuItem);
                    // Keyed by the int propIndex, which matches the ciState0 case in
                    // RaisePostDataChangedEvent.
                    EventList.Add(new System.Web.UI.Pair(propIndex, args));
                    return true;
                }
            }
            
            // Handles every other property, and ciState0 updates that are not new selections;
            // isAutoPostBack is not passed on.
            return base.FormatCollectionEvent(item, propIndex, value);
        }

        /// <summary>
        /// Exposes the inherited EventList to other code in this assembly; it returns the same list
        /// instance, so changes through it affect what RaisePostDataChangedEvent processes.
        /// </summary>
        internal List<System.Web.UI.Pair> EventListInternal
        {
            get
            {
                return EventList;
            }
        }

        /// <summary>
        /// Returns the inherited TransactionLists array itself for use elsewhere in the assembly.
        /// </summary>
        internal Object[] TransactionListsInternal
        {
            get
            {
                return TransactionLists;
            }
        }

        /// <summary>
        /// Raises all client events that occurred during postback.
        /// </summary>
        protected override void RaisePostDataChangedEvent()
        {
            // Events are handled in the order FormatCollectionEvent queued them, so with several
            // selections the last one processed is left as SelectedItem.
            foreach (System.Web.UI.Pair pair in EventList)
            {
                // Unboxing to int works for both the int keys and the boxed enum keys queued in
                // FormatCollectionEvent.
                int eventIndex = (int)pair.First;
                switch (eventIndex)
                {
                    case (int)DataMenuItemProps.ciState0:
                        DataMenuItemEventArgs args = pair.Second as DataMenuItemEventArgs;
                        // An address containing "-1" (the marker SaveClientCollections gives the
                        // menu-level group settings) does not change SelectedItem, but
                        // OnItemSelected below is still raised for it.
                        if (args.Item != null && !args.Item.FullAddress.Contains("-1"))
                        {
                            _dataMenu.SelectedItem = args.Item;
                        }
                        // Raised for every queued selection, including those whose item was null
                        // or whose address was excluded above.
                        _dataMenu.OnItemSelected(args);
                        break;
                }
            }
        }

        /// <summary>
        /// Determines whether or not the postdata processing should wait for the "loadpostdata" phase
        /// </summary>
        protected override bool DeferLoadPostDataProcessing
        {
            get
            {
                // Defers only when both hold: view state has not been loaded and the top-level
                // Items collection is empty; if either is false, processing goes ahead
                // immediately.
                if (this.LoadViewStateCalled == false && (_dataMenu.Items.Count == 0))
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Overrides the framework's preprocessing event and creates new ItemData Rows.
        /// </summary>
        protected internal override void HandleRaisePostDataChangedEvent()
        {
            // Adds nothing to the base handling.
            base.HandleRaisePostDataChangedEvent();
        }

        /// <summary>
        /// The number of the client property count
        /// </summary>
        protected override int PropCount
        {
            // The base uses this to size the client property array. It must stay in step with the
            // WebDataMenuProps enum.
            get { return (int)WebDataMenuProps.Count; }
        }

        /// <summary>
        /// Helper function for ensutign required flags
        /// </summary>
        protected override void EnsureFlags()
        {
            // Base flags are ensured first; dragging and dropping are then forced to False for the
            // menu.
            base.EnsureFlags();

            EnsureFlag(ClientUIFlags.Draggable, DefaultableBoolean.False);
            EnsureFlag(ClientUIFlags.Droppable, DefaultableBoolean.False);

        }
        /// <summary>
        /// Supplies the styling description: a table of named style roles plus the set name,
        /// stylesheet file and prefix passed with it.
        /// </summary>
        protected override Infragistics.Web.UI.Framework.AppStyling.AppStyleInfo AppStyleInfo()
        {

			// ControlVertical and ControlHorizontal are given 0 as the second argument; every
			// other role is given -1.
			Infragistics.Web.UI.Framework.AppStyling.RoleInfo[] infos = {
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("ControlVertical", 0, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("ControlVerticalActive", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("ControlVerticalDisabled", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuGroupVerticalRoot", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuItemVerticalRoot", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuItemVerticalIcon", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuItemVerticalRootLink", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuItemVerticalRootSelected", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuItemVerticalRootActive", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuItemVerticalRootHover", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuItemVerticalRootDisabled", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuGroupVertical", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuItemVertical", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuItemVerticalLink", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuItemVerticalParent", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuItemVerticalParentLink", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuItemVerticalSelected", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuItemVerticalActive", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuItemVerticalHover", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuItemVerticalDisabled", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuItemVerticalSeparator", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuScrollContainerVertical", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuScrollerRootTop", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuScrollerRootBottom", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuScrollerTop", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuScrollerBottom", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("ControlHorizontal", 0, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("ControlHorizontalActive", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("ControlHorizontalDisabled", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuGroupHorizontalRoot", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuItemHorizontalRoot", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuItemHorizontalIcon", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuItemHorizontalRootLink", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuItemHorizontalRootSelected", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuItemHorizontalRootActive", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuItemHorizontalRootHover", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuItemHorizontalRootDisabled", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuGroupHorizontal", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuItemHorizontal", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuItemHorizontalLink", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuItemHorizontalParent", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuItemHorizontalParentLink", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuItemHorizontalSelected", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuItemHorizontalActive", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuItemHorizontalHover", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuItemHorizontalDisabled", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuItemHorizontalSeparator", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuScrollContainerHorizontal", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuScrollerRootLeft", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuScrollerRootRight", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuScrollerLeft", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuScrollerRight", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuScrollButton", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuScrollIcon", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuScrollIconTop", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuScrollIconBottom", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuScrollIconLeft", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuScrollIconRight", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuScrollContainer", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuScrollContainerRootVertical", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuScrollContainerRootHorizontal", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuGroupScrollingVertical", -1, null, 0),
																			new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("MenuGroupScrollingHorizontal", -1, null, 0),
																		};
			// Bundles the set name "WebDataMenu", the stylesheet file name and the "igdm_" prefix
			// string with the role table above.
			return new Infragistics.Web.UI.Framework.AppStyling.AppStyleInfo("WebDataMenu", "ig_datamenu.css", "igdm_", infos);
        }
    }
}
