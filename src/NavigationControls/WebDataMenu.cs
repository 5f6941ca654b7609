/*
 * Runs a server-side hierarchical menu control built from DataMenuItem objects, plugging its own
 * item collection, item, renderer, RunBot and binding manager factories into the NavControl base.
 * Most settings live in the RunBot rather than in fields, so the getters and setters only forward
 * to it. The selected item is found lazily by searching the tree, and its address is saved in
 * control state and resolved again on the next request. Client callbacks run in two steps:
 * CallbackCreated changes the item tree for an "add" or "remove" request and leaves the results in
 * the callback context, then CallbackRender writes client state and re-rendered markup into the
 * return list. Postbacks raise ItemClick, and commands bubbling up from item templates raise
 * ItemCommand.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Security.Permissions;
using System.ComponentModel.Design;

using Infragistics.Web.UI;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.Data;


namespace Infragistics.Web.UI.NavigationControls 
{
	/// <summary>
	/// The WebDataMenu is a navigation control which provides horizontal and vertical navigation.
	/// </summary>
	[Designer("Infragistics.Web.UI.Design.DataMenuDesigner,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
	[DefaultEvent("ItemClick")]
	[ToolboxData("<{0}:WebDataMenu runat=\"server\" ></{0}:WebDataMenu>")]
	[System.Drawing.ToolboxBitmap(typeof(WebDataMenu), "WebDataMenu.png")]
	[LicenseProviderAttribute(typeof(UltraLicenseProvider))]
	[UltraLicense("WebDataMenu")]
	[ParseChildren(true)]
	[PersistChildren(false)]
	public class WebDataMenu : NavControl, IPostBackEventHandler, INamingContainer
	{
		#region Private Variables

		private DataMenuItemSettings _itemSettings;
		private DataMenuGroupSettings _groupSettings;
		/// <summary>
		/// Cache for SelectedItem; null means the next read searches the tree for an item whose
		/// Selected flag is set.
		/// </summary>
		private DataMenuItem _selectedItem;
		private DataMenuAutoPostBackFlags _autoPostBackFlags;
		/// <summary>
		/// Set to true at the start of CallbackCreated and read by ClearDataItems, so that items
		/// added during the callback are not cleared.
		/// </summary>
		private bool _isInsideCallback;
		/// <summary>
		/// Holds the callback's "type" or "eventName" context value, which chooses the branch in
		/// both CallbackCreated and CallbackRender.
		/// </summary>
		private string _callbackType;
        /// <summary>
        /// Holds the selected item's full address string, or an empty string, as saved or loaded
        /// through control state.
        /// </summary>
        private object _controlState;

		/// <summary>
		/// Keys into the Events handler list; ItemClickID also serves as the required prefix of a
		/// postback argument in RaisePostBackEvent.
		/// </summary>
		private const string itemSelectedID = "itemSelected";
		private const string itemBoundID = "itemBound";
		private const string ItemClickID = "ItemClick";
		private const string ItemCommandID = "ItemCommand";
		#endregion

		#region Constructor
		public WebDataMenu()
		{
			// create items child collection
			DataMenuItemCollection coll = this.Items;
			// Starting with no cached selection makes the first SelectedItem read search the
			// items.
			this._selectedItem = null;
		}
		#endregion
		#region Overrides

		protected internal override HierarchicalObjectCollection CreateItemsCollection( HierarchicalUIObject item)
		{
			return new DataMenuItemCollection();
		}

		protected internal override HierarchicalUIObject CreateItem()
		{
			return new DataMenuItem(this);
		}

		/// <summary>
		/// Internal wrapper so other types in this assembly can create a menu item through the same
		/// factory the base control uses.
		/// </summary>
		internal HierarchicalUIObject CallCreateItem()
		{
			return CreateItem();
		}

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected override RendererBase CreateRenderer()
		{
			return new DataMenuRenderer();
		}

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected override RunBot CreateRunBot()
		{
			return new DataMenuBot(this);
		}

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected override DataBindingManager CreateDataBindingManager(WebControl control)
		{
			return new DataMenuBindingManager(control);
		}

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected internal DataMenuBindingManager DataBindingManager
		{
			get { return base.DataBindingManager as DataMenuBindingManager; }
		}


		protected override void ClearDataItems()
		{
			// If we were clearing the items during the callback, we would be clearing
			// the items that we added.
			//
			if (!_isInsideCallback)
				this.Items.Clear();
		}

		protected override DataSourceSelectArguments CreateDataSourceSelectArguments()
		{
            // Dont specify a sortExpression/column name unless we support it.
            //
			return new DataSourceSelectArguments("");
		}
        #endregion // Overrides

		#region Properties

		#region Public

        #region AutoPostBackFlags
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeAutoPostBackFlags()
        {
            return _autoPostBackFlags != null && !_autoPostBackFlags.IsEmpty;
        }
        /// <summary>
        /// Use this collection property to specify what automatic postbacks should occur.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [LocalizedDescription("LD_DM_P_AutoPostBackFlags")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DataMenuAutoPostBackFlags AutoPostBackFlags
        {
            get
            {
                if (this._autoPostBackFlags == null)
                {
                    // Passes the control's current IsTrackingViewState, so the new bag starts in
                    // the same tracking mode as the control.
                    this._autoPostBackFlags = new DataMenuAutoPostBackFlags(IsTrackingViewState);
                }

                return _autoPostBackFlags;
            }
            set
            {
                this._autoPostBackFlags = value;
            }
        }
        #endregion AutoPostBackFlags

		#region EnableExpandOnClick
		/// <summary>
		///  Gets/sets whether submenus are expanded on click.
		/// </summary>
		[DefaultValue(false)]
		[LocalizedDescription("LD_DM_P_EnableExpandOnClick")]
		[LocalizedCategory("LC_Behavior")]
		public bool EnableExpandOnClick
		{
			get 
			{
				// Some settings are keyed by number (this one, IsContextMenu and ScrollingSpeed)
				// and others by name; the getter and setter of a property must use the same key,
				// and the second argument is returned when nothing was stored.
				return this.RunBot.GetValue(3, false);
			}
			set
			{
				this.RunBot.SetValue(3, value);
			}
		}
		#endregion EnableExpandOnClick

		#region SubMenuOpeningDelay
		/// <summary>
		///  Gets/sets the delay before a submenu opens.
		/// </summary>
		[DefaultValue(typeof(int), "0")]
		[LocalizedDescription("LD_DM_P_SubMenuOpeningDelay")]
		[LocalizedCategory("LC_Appearance")]
		public int SubMenuOpeningDelay
		{
			get
			{
				// Opening and closing delays default to 0 when the RunBot holds no value.
				return this.RunBot.GetValue("SubMenuOpeningDelay", 0);
			}
			set
			{
				this.RunBot.SetValue("SubMenuOpeningDelay", value);
			}
		}
		#endregion// SubMenuOpeningDelay
		
		#region SubMenuClosingDelay
		/// <summary>
		///  Gets/sets the delay before a submenu closes.
		/// </summary>
		[DefaultValue(typeof(int), "0")]
		[LocalizedDescription("LD_DM_P_SubMenuClosingDelay")]
		[LocalizedCategory("LC_Appearance")]
		public int SubMenuClosingDelay
		{
			get
			{
				return this.RunBot.GetValue("SubMenuClosingDelay", 0);
			}
			set
			{
				this.RunBot.SetValue("SubMenuClosingDelay", value);
			}
		}
		#endregion //SubMenuClosingDelay

		#region ScrollingSpeed
		/// <summary>
		///  Gets/sets the speed at which the menu scrolls.
		/// </summary>
		[DefaultValue(ScrollingSpeed.Normal)]
		[LocalizedDescription("LD_DM_P_ScrollingSpeed")]
		[LocalizedCategory("LC_Behavior")]
		public  ScrollingSpeed ScrollingSpeed
		{
			get
			{
				// The stored value is cast back to the enum; Normal is returned when nothing was
				// set.
				return (ScrollingSpeed)this.RunBot.GetValue(5, ScrollingSpeed.Normal);
			}
			set
			{
				this.RunBot.SetValue(5, value);
			}
		}
		#endregion //ScrollingSpeed

		#region EnableScrolling
        /// <summary>
		///  Gets/sets whether the menu can scroll.
		/// </summary>
        [Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(true)]
		[LocalizedDescription("LD_DM_P_EnableScrolling")]
		[LocalizedCategory("LC_Behavior")]
		public bool EnableScrolling
		{
			get
			{
				return this.RunBot.GetValue("EnableScrolling", true);
			}
			set
			{
				this.RunBot.SetValue("EnableScrolling", value);
			}
		}
		#endregion //EnbaleScrolling

		#region ActivateOnHover
        /// <summary>
        /// Specifies whether the menu will show its nested levels on mouse hover event or on click. True if the shower will open automatically on hover, without waiting for a mouse click. 
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(true)]
		[LocalizedDescription("LD_DM_P_ActivateOnHover")]
		[LocalizedCategory("LC_Behavior")]
		public bool ActivateOnHover
		{
			get
			{
				return this.RunBot.GetValue("ActivateOnHover", true);
			}
			set
			{
				this.RunBot.SetValue("ActivateOnHover", value);
			}
		}
		#endregion ActivateOnHover

		#region CloseMenuOnClick
		/// <summary>
		///  Gets/sets whether the menu closes when an item is clicked.
		/// </summary>
        [Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(true)]
		[LocalizedDescription("LD_DM_P_CloseMenuOnClick")]
		[LocalizedCategory("LC_Behavior")]
		public bool CloseMenuOnClick
		{
			get
			{
				return this.RunBot.GetValue("CloseMenuOnClick", true);
			}
			set
			{
				this.RunBot.SetValue("CloseMenuOnClick", value);
			}
		}
		#endregion //CloseMenuOnClick

		#region IsContextMenu
		/// <summary>
		///  Gets/sets whether the menu is used as a context menu.
		/// </summary>
        [Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(false)]
		[LocalizedDescription("LD_DM_P_IsContextMenu")]
		[LocalizedCategory("LC_Behavior")]
		public bool IsContextMenu
		{
			get 
			{
				return this.RunBot.GetValue(4, false);
			}
			set
			{
				this.RunBot.SetValue(4, value);
			}
		}
		#endregion IsContextMenu
		#region SelectedItem

		/// <summary>
		/// Returns the selected item.
		/// </summary>
        [Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DataMenuItem SelectedItem
		{
			get
			{
				// A null search result is not cached, so each read repeats the tree search while
				// nothing is selected.
				if (this._selectedItem == null)
					this._selectedItem = this.FindSelectedRecursively(this.Items);
				return _selectedItem;
			}
			set
			{
				// must throw exception if the selected item does not belong to this tree
				if (value != null)
				{
					// Rejects an item owned by another control, or whose address contains "-1", by
					// throwing before any selection state is touched.
					if ((WebDataMenu)value.NavControl != this || value.FullAddress.Contains("-1")) // it might belong to an unloaded node
					{
						throw new InvalidOperationException(SR.GetString("Ex_selectedItemNotInTree"));
					}
				}

				// Assigning the current item again returns early and leaves its Selected flag as
				// it is.
				if (this._selectedItem == value)
					return;

				// The old item is deselected first, so at most one item tracked here reports
				// Selected.
				if (this._selectedItem != null && this._selectedItem.Selected == true)
				{
					this._selectedItem.Selected = false;
				}

				this._selectedItem = value;

				// Assigning null leaves no item selected; otherwise the new item's flag is set
				// only if it is not set already.
				if (this._selectedItem != null && this._selectedItem.Selected == false)
					this._selectedItem.Selected = true;
			}
		}

		/// <summary>
		/// Recursively finds a seleceted item
		/// </summary>
		/// <param name="collection"></param>
		/// <returns></returns>
		private DataMenuItem FindSelectedRecursively(DataMenuItemCollection collection)
		{
			// Depth-first, parent before children, returning the first selected item. Example: for
			// Items [A, B[C]] with only C selected, A is not selected and has no children, B is
			// not selected, the search recurses into [C] and returns C, and the loop breaks.
			DataMenuItem item = null;

			foreach (DataMenuItem child in collection)
			{
				if (child.Selected)
				{
					item = child;
					break;
				}

				// A child subtree with no selection returns null, so the loop goes on to the next
				// sibling.
				if (child.Items != null && child.Items.Count > 0)
				{
					item = FindSelectedRecursively(child.Items);
				}

				if (item != null)
					break;
			}

			return item;
		}

		// If for any reason, the selected item is left  behind (between callbacks - e.g. a remove item callback)
		// clear it so its associated node doesn't think its selected
		internal void ClearSelectedItem()
		{
			if (this._selectedItem != null && this._selectedItem.Selected == true)
			{
				this._selectedItem.Selected = false;
			}

			// Unlike the setter, this skips the ownership check and simply drops the cached
			// reference.
			this._selectedItem = null;
		}
		#endregion SelectedItem

		#region ItemSettings
		/// <summary>
		/// Specifies default appearance and behavioral configuration for the menu items.
		/// </summary>
		[LocalizedDescription("LD_DM_P_itemSettings")]
		[LocalizedCategory("LC_Behavior")]
		[PersistenceMode(PersistenceMode.InnerProperty), TypeConverter(typeof(ExpandableObjectConverter)), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public DataMenuItemSettings ItemSettings
		{
			get 
			{
				// Created on first access; the menu and group settings are plain objects created
				// here, not stored in the RunBot.
				if (this._itemSettings == null)
					this._itemSettings = new DataMenuItemSettings();

				return this._itemSettings;
			}
		}

		#endregion ItemSettings

		#region GroupSettings
		/// <summary>
		/// Specifies default appearance and behavioral configuration for the menu groups of items.
		/// </summary>
		[LocalizedDescription("LD_DM_P_groupSettings")]
		[LocalizedCategory("LC_Behavior")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public DataMenuGroupSettings GroupSettings
		{
			get 
			{
				// The group settings are created with an empty string argument.
				if (this._groupSettings == null)
					this._groupSettings = new DataMenuGroupSettings( string.Empty);

				return this._groupSettings;
			}
		}

		#endregion GroupSettings

        #region Items

        /// <summary>
        /// A collection of items of the WebDataMenu.
        /// </summary>
        [Editor("Infragistics.Web.UI.Design.HierarchicalCollectionTypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[LocalizedDescription("LD_DM_P_Items")]
		[LocalizedCategory("LC_Behavior")]
		[PersistenceMode(PersistenceMode.InnerProperty),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public DataMenuItemCollection Items
		{
            get
            {
                // The cast succeeds because CreateItemsCollection returns a
                // DataMenuItemCollection.
                return base.Items as DataMenuItemCollection;
            }
        }

		#endregion Items

		#region Allitems
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ArrayList Allitems
		{
			get
			{
				// Exposes the base AllItems list under this property name.
				return AllItems;
			}
		}

		
		#endregion Allitems
		#endregion // Public
		#endregion // Properties

		#region Overrides
		/// <summary>
		/// Rebinds first when view state is off anywhere up the parent chain or binding is pending,
		/// so the items exist before the RunBot applies the posted changes.
		/// </summary>
		protected override void RaisePostDataChangedEvent() 
		{
            if (!this.EnableViewStateInternal || this.RequiresDataBinding)
                this.DataBind();

            this.RunBot.HandleRaisePostDataChangedEvent();
			return;
		}

		/// <summary>
		/// Walks up from the source's parent to the nearest TemplateContainer and raises
		/// ItemCommand for the item it belongs to; returning true stops the bubbling, and false
		/// lets it continue.
		/// </summary>
		protected override bool OnBubbleEvent(object source, EventArgs e)
		{
			if (e is CommandEventArgs)
			{
				DataMenuItem dmitem = null;
				Control ctl = source as Control;
				ctl = ctl.Parent;
				while (ctl != null)
				{
					if (ctl is TemplateContainer)
					{
						// The template container's ID is used as the item address passed to
						// ResolveItem.
						dmitem = (DataMenuItem)this.ResolveItem(ctl.ID);
						// Only the nearest container is tried; if its ID resolves to no item, the
						// method returns false without raising ItemCommand.
						if (dmitem == null)
							break;

						this.OnItemCommand(new WebDataMenuCommandEventArgs(dmitem, source, (CommandEventArgs)e));
						return true;
					}
					ctl = ctl.Parent;
				}
			}
			return false;
		}
		#endregion // Overrides

		#region Events

		#region Declarations
		#region ItemSelected
		[LocalizedDescription("LD_DM_E_itemSelected")]
		public event DataMenuItemEventHandler ItemSelected
		{
			add
			{
				// Handlers are stored in the control's Events list under the string keys declared
				// above.
				this.Events.AddHandler(itemSelectedID, value);
			}

			remove
			{
				this.Events.RemoveHandler(itemSelectedID, value);
			}
		}
		#endregion ItemSelected

		#region ItemBound
        [LocalizedCategory("Data")]
		[LocalizedDescription("LD_DM_E_itemBound")]
		public event DataMenuItemEventHandler ItemBound
		{
			add
			{
				this.Events.AddHandler(itemBoundID, value);
			}

			remove
			{
				this.Events.RemoveHandler(itemBoundID, value);
			}
		}
		#endregion ItemBound

		#region ItemClick

        /// <summary>
        /// This event is raised when a user clicks on the menu item.
        /// </summary>
        [LocalizedDescription("LD_DM_E_itemClick")]
		public event DataMenuItemEventHandler ItemClick
		{
			add
			{
				this.Events.AddHandler(ItemClickID, value);
			}
			remove
			{
				this.Events.RemoveHandler(ItemClickID, value);
			}
		}
		protected internal bool HasItemClick
		{
			// True when at least one ItemClick handler is attached.
			get { return this.Events[ItemClickID] != null; }
		}

		#endregion ItemClick

		#region ItemCommand

		/// <summary>
		/// This event is raised when a control in the template of an item raises a command.
		/// </summary>
		[LocalizedDescription("LD_DM_E_ItemCommand")]
		public event WebDataMenuCommandEventHandler ItemCommand
		{
			add
			{
				this.Events.AddHandler(ItemCommandID, value);
			}
			remove
			{
				this.Events.RemoveHandler(ItemCommandID, value);
			}
		}

		#endregion ItemCommand
		#endregion Declarations

		#region Methods

        /// <summary>
        /// The OnItemSelected method allows you to execute custom code when the item is selected.
        /// </summary>
        /// <param name="e">
        /// The DataMenuItemEventArgs object containing event data.
        /// </param>
		protected internal virtual void OnItemSelected(DataMenuItemEventArgs e)
		{
			// Each On-method looks up its delegate by key and does nothing when no handler is
			// attached.
			DataMenuItemEventHandler handler = this.Events[itemSelectedID] as DataMenuItemEventHandler;
			if ( handler != null )
				handler( this, e );
		}

        /// <summary>
        /// The OnItemBound method allows you to execute custom code when the items data is bound to a server control.
        /// </summary>
        /// <param name="e">
        /// The DataMenuItemEventArgs object containing event data.
        /// </param>
		protected internal virtual void OnItemBound(DataMenuItemEventArgs e)
		{
			DataMenuItemEventHandler handler = this.Events[itemBoundID] as DataMenuItemEventHandler;
			if(handler != null)
				handler(this, e);
		}

        /// <summary>
        /// The OnItemClick method allows you to execute custom code when the item is clicked.
        /// </summary>
        /// <param name="e">
        /// The DataMenuItemEventArgs object containing event data.
        /// </param>
		protected internal virtual void OnItemClick(DataMenuItemEventArgs e)
		{
			DataMenuItemEventHandler handler = this.Events[ItemClickID] as DataMenuItemEventHandler;
			if(handler != null)
				handler(this, e);
		}

        /// <summary>
        /// The OnItemCommand method allows you to execute custom code when a control in an item's template raises a command.
        /// </summary>
        /// <param name="e">
        /// The WebDataMenuCommandEventArgs object containing event data.
        /// </param>
		protected internal virtual void OnItemCommand(WebDataMenuCommandEventArgs e)
		{
			WebDataMenuCommandEventHandler handler = this.Events[ItemCommandID] as WebDataMenuCommandEventHandler;
			if(handler != null)
				handler(this, e);
		}

		#endregion Methods

		#endregion Events

		#region ClientEvents
        /// <summary>
        /// Gets ClientEvents property.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[LocalizedDescription("LD_DM_P_ClientEvents")]
		public virtual DataMenuClientEvents ClientEvents 
		{
			get
			{ 
				return (DataMenuClientEvents)GetClientEventsObject(); 
			}
		}

		protected override ClientEventsBase CreateClientEvents()
		{
			return new DataMenuClientEvents(this, this.IsTrackingViewState );
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeClientEvents()
		{
			// The client events are serialized only when at least one of them is set.
			return !this.ClientEvents.IsEmpty;
		}		
		#endregion ClientEvents

		#region Callbacks

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsInsideCallback
		{
			get { return this._isInsideCallback; }
		}

		protected internal string CallbackType
		{
			get { return this._callbackType; }
		}

		// If we see set "EnableViewState" as false on parent control we should take that into account
		internal bool EnableViewStateInternal
		{
			get
			{
				// Walks from this control up through every parent; a single EnableViewState of
				// false on the control, its container or the page gives false.
				Control ctrl = this;
				while (ctrl != null)
				{
					if (!ctrl.EnableViewState)
						return false;
					ctrl = ctrl.Parent;
				}
				return true;
			}
		}

		/// <summary>
		/// For handling callbacks.
		/// </summary>
		protected override void CallbackCreated(CallbackObject callbackObject)
		{
			// Set before any tree change, so a rebind during the callback does not clear the items
			// this callback adds.
			this._isInsideCallback = true;

			string callbackItemAddress = string.Empty;
			string callbackActiveItemAddress = string.Empty;
			string callbackSelectedItemAddress = string.Empty;

			// A "type" entry takes priority over "eventName"; when neither is present the type
			// stays as it was and no branch below matches.
			if (callbackObject.Context.ContainsKey("type"))
				this._callbackType = (string)callbackObject.Context["type"];
			else if (callbackObject.Context.ContainsKey( "eventName" ) )
				this._callbackType = (string)callbackObject.Context["eventName"];

			switch (this.CallbackType)
			{
				case "add":
					{
						// When the menu is bound through DataSourceID or DataSource, the tree is
						// not changed and no "serverAdd" entry is stored.
						if (this.IsBoundUsingDataSourceID || this.DataSource != null)
							break;
						string text = (string)callbackObject.Context["text"];
						DataMenuItem parent = null;
						if (callbackObject.Context.ContainsKey("address"))
						{
							string parentAddr = (string)callbackObject.Context["address"];
							if (!string.IsNullOrEmpty(parentAddr))
							{
								// A missing, empty or unresolved parent address leaves parent
								// null, so the new item is added at the root level.
								parent = (DataMenuItem)this.ResolveItem(parentAddr);
							}
						}

						DataMenuItem newItem;

						if (parent != null)
						{
							newItem = parent.Items.Add(text);
						}
						else
						{
							newItem = this.Items.Add(text);
						}

						// Both entries are read back by CallbackRender to choose what to
						// re-render.
						callbackObject.Context["serverAdd"] = newItem;
						callbackObject.Context["parentItem"] = parent;
						break;
					}
				case "remove":
					{
						callbackItemAddress = (string)callbackObject.Context["address"];

						// The removed item, the active item and the selected item are all resolved
						// while the client-sent addresses still describe the tree before removal.
						DataMenuItem removedMenuItem = (DataMenuItem)this.ResolveItem(callbackItemAddress);
						DataMenuItem activeItem = null;
						DataMenuItem selectedItem = null;
						
						if (callbackObject.Context.ContainsKey("activeItemAddress"))
						{
							callbackActiveItemAddress = (string)callbackObject.Context["activeItemAddress"];
							activeItem = (DataMenuItem)this.ResolveItem(callbackActiveItemAddress);						
						}

						if (callbackObject.Context.ContainsKey("selectedItemAddress"))
						{
							callbackSelectedItemAddress = (string)callbackObject.Context["selectedItemAddress"];
							selectedItem = (DataMenuItem)this.ResolveItem(callbackSelectedItemAddress);
							
						}
						

						// Read before Remove, so the item whose markup changes is still known
						// afterward.
						DataMenuItem parent = removedMenuItem.ParentItem;
						removedMenuItem.Remove();
						callbackObject.Context["serverRemove"] = removedMenuItem;

						if (activeItem != null)
						{
							//update the context node address
							callbackObject.Context["activeItemAddress"] = activeItem.FullAddress;
						}

						if (selectedItem != null)
						{
							//update the context node address
							callbackObject.Context["selectedItemAddress"] = selectedItem.FullAddress;
						}
						
						// CallbackRender re-renders "parentItem" when present, otherwise the whole
						// root container through "menu".
						if (parent != null)
							callbackObject.Context["parentItem"] = parent;
						else
							callbackObject.Context["menu"] = this;
						break;
					}

			}
		}

		protected override void CallbackRender(CallbackObject callbackObject)
		{
			DataMenuItem remove = null;

			// Markup is written into this string writer and later added to the return list as one
			// string.
			StringWriter sw = new StringWriter();
			HtmlTextWriter writer = new HtmlTextWriter(sw);

			// The RunBot attributes are initialized before the renderer and the client state
			// writer use them.
			this.RunBot.InitializeXAttributes();

			((DataMenuRenderer)this.Renderer).Initialize(writer);
            System.Text.StringBuilder stateSB = new System.Text.StringBuilder(5000);
            ((IClientState)this.RunBot).WriteClientState(stateSB);
            // Client state is always the first entry added to ReturnList, before any markup from
            // the switch below.
            callbackObject.ReturnList.Add(stateSB.ToString());

			switch (this.CallbackType)
			{
				case "add":
					{
						DataMenuItem newMenuItem = (DataMenuItem)callbackObject.Context["serverAdd"];
						remove = callbackObject.Context["parentItem"] as DataMenuItem;

						// Re-renders the new item's parent when it has one, otherwise the new item
						// alone.
						DataMenuItem removeNode = newMenuItem;
						if (remove != null)
							removeNode = remove;

						// When no new item is stored, no markup is added and ReturnList holds only
						// the client state.
						if (newMenuItem != null)
						{
							((DataMenuRenderer)this.Renderer).RenderItem(removeNode, null, writer, false);
							callbackObject.ReturnList.Add(sw.ToString());
						}
						break;
					}
				case "remove":
					{
						// A removed child item re-renders its former parent; a removed root item
						// re-renders the whole root item container.
						remove = callbackObject.Context.ContainsKey("parentItem") ? callbackObject.Context["parentItem"] as DataMenuItem : null;
						var webdatamenu = callbackObject.Context.ContainsKey("menu") ? callbackObject.Context["menu"] as WebDataMenu : null;

						if (remove != null)
						{
							((DataMenuRenderer)this.Renderer).RenderItem(remove, null, writer, false);
							
						}
						else if(webdatamenu != null)
						{
							((DataMenuRenderer)this.Renderer).RenderContainer(webdatamenu.Items, writer);
						}

						// The writer's contents are added even when neither branch rendered
						// anything, in which case the entry is empty.
						callbackObject.ReturnList.Add(sw.ToString());
						break;
					}
			}
		}

		#endregion // Callbacks
		#region ViewState / ControlState / PostBackApplication
		protected internal object ControlState
		{
			get
			{
				return this._controlState;
			}
		}

		protected override void LoadControlState(object savedState)
		{
			// The saved state is a single string: the selected item's full address, or empty.
			this._controlState = savedState;

			string selectedItemFullAddress = (string)this._controlState;

			if (!string.IsNullOrEmpty(selectedItemFullAddress))
			{
				// Goes through the SelectedItem setter, so the previous item is deselected and an
				// item outside this menu throws; a null resolve result clears the selection.
				this.SelectedItem = (DataMenuItem)this.ResolveItem(selectedItemFullAddress);
			}		


		}

		protected override object SaveControlState()
		{

			// Empty string is saved when nothing is selected or the selected address contains
			// "-1".
			_controlState = string.Empty;

			// save the selected node address
			if (this.SelectedItem != null && this.SelectedItem.FullAddress.Contains("-1") == false)
			{
				_controlState = this.SelectedItem.FullAddress; 
			}
			return _controlState;
		}
		#endregion // ViewState / ControlState / PostBackApplication

		#region IPostBackEventHandler Members

		void IPostBackEventHandler.RaisePostBackEvent(string s)
		{
			DataMenuItemEventArgs clickedItem = null;
			// A null argument means the click was posted through client state: the first Clicked
			// entry in the RunBot event list supplies the event data.
			if (s == null)
			{
				foreach (Pair pr in this.RunBot.EventList)
				{
					if (pr.First is DataMenuItemProps && ((DataMenuItemProps)pr.First == DataMenuItemProps.Clicked))
					{
						clickedItem = pr.Second as DataMenuItemEventArgs;
						break;
					}
				}
				if (clickedItem != null)
				{
					OnItemClick(clickedItem);
					return;
				}
			}
			else
			{
				string[] tempArray;
				DataMenuItem item;
				// Otherwise the argument is split on ':'; for "ItemClick:addr" the parts are
				// ["ItemClick", "addr"] and the second part is resolved as the item address.
				tempArray = s.Split(':');
				// An argument without a ':' separator is ignored.
				if (tempArray.Length < 2)
					return;
				
				item = (DataMenuItem)this.ResolveItem(tempArray[1]);
				// Only arguments starting with the ItemClick key raise an event; any other prefix
				// is resolved and then ignored.
				if (s.StartsWith(WebDataMenu.ItemClickID))
				{ 
					clickedItem = new DataMenuItemEventArgs(item);
					OnItemClick(clickedItem);
				}
			}
		}

		#endregion

		#region SupportsOptimizedClientState

		protected internal override bool IsOptimizeCollectionsStateSupported
		{
			// Tells the base control that this menu's item collections support the optimized
			// client state handling.
			get { return true; }
		}

		#endregion // SupportsOptimizedClientState
	}
}
