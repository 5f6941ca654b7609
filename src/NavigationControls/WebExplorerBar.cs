/*
 * Presents a tree of nodes as a bar of collapsible groups: top-level nodes act as groups and
 * deeper nodes as items. The constructor creates an internal tree control, adds it as a child and
 * subscribes to its bind, click, expand, collapse, selection and data-binding events. Each handler
 * maps the tree node back to its group or item by FullAddress and raises the matching explorer-bar
 * event. Most appearance and data properties forward to the tree, while behaviour settings live in
 * RunBot. Data binding clears Groups and rebuilds them from NodeBound, OnPreRender refreshes
 * styles, built-in templates and group expansion before output, and view state and control state
 * carry group state and contents heights across postbacks.
 */
#pragma warning disable 1591

namespace Infragistics.Web.UI.NavigationControls
{
	#region Using Directives
	
	using System;
	
	using System.Collections.Generic;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Web.UI;
	using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.ComponentModel;
    using Infragistics.Web.UI;
    using Infragistics.Web.UI.Framework.Data;
    using Infragistics.Web.UI.Framework;

	#endregion //Using Directives

	[Designer("Infragistics.Web.UI.Design.ExplorerBarDesigner," + AssemblyRef.DesignAssemblyRef)]
	[ToolboxData("<{0}:WebExplorerBar runat=\"server\" Width=\"250px\"></{0}:WebExplorerBar>")]
	[ToolboxBitmap(typeof(WebExplorerBar), "WebExplorerBar.png")]
	[LicenseProviderAttribute(typeof(UltraLicenseProvider))]
	[DefaultProperty("GroupExpandBehavior")]
	[ParseChildren(true)]
	[PersistChildren(false)]
	[DefaultEvent("ItemClick")]
	[UltraLicense("WebExplorerBar")]
	public class WebExplorerBar : HierarchicalDataBoundControlMain
    {
        #region internals and defaults

        /// <summary>
        /// Defaults for MaxGroupHeight and ItemIndent, returned by their getters when RunBot holds
        /// no stored value.
        /// </summary>
        internal const int MaxGroupHeightDefault = 0;
		internal const int ItemIndentDefault = 10;

		/// <summary>
		/// Default expander image file names. GetResolvedNormalImageUrl and
		/// GetResolvedHoverImageUrl fall back to these when a button has no image of its own, and
		/// the lazily built ExpandButton and CollapseButton start with them.
		/// </summary>
		internal const string _expandImageNormalDefault = "igeb_ExpanderNormal.png";
		internal const string _expandImageHoverDefault = "igeb_ExpanderNormalHover.png";
		internal const string _collapseImageNormalDefault = "igeb_ExpanderExpanded.png";
		internal const string _collapseImageHoverDefault = "igeb_ExpanderExpandedHover.png";

        #endregion 

        #region events
        #region event IDs
        /// <summary>
        /// Keys into the control's Events handler list. Each add/remove accessor and its matching
        /// On... method must use the same constant, or handlers are stored under one key and looked
        /// up under another.
        /// </summary>
        private const string ItemSelectedID = "ItemSelected";
		private const string ItemBoundID = "ItemBound";
		private const string GroupBoundID = "GroupBound";
		private const string ItemClickID = "ItemClick";
		private const string GroupClickID = "GroupClick";
		private const string ItemCollapsedID = "ItemCollapsed";
		private const string ItemExpandedID = "ItemExpanded";
		private const string ItemPopulateID = "ItemPopulateID";
		private const string GroupCollapsedID = "GroupCollapsed";
		private const string GroupExpandedID = "GroupExpanded";
        #endregion // event IDs

        #region ItemClick
        /// <summary>
        /// Handlers are kept in the shared Events list rather than in a delegate field. OnItemClick
        /// reads them back under ItemClickID, and HasItemClick tests the same key.
        /// </summary>
        [ LocalizedDescription("LD_WEB_E_ItemClick") ]
		[ LocalizedCategory("LC_Data") ]
		public event ExplorerBarItemClickEventHandler ItemClick
		{
			add
			{
				Events.AddHandler( ItemClickID, value );
			}
			remove
			{
				Events.RemoveHandler( ItemClickID, value );
			}
		}

        ///<summary>
        ///Raises the ItemClick event.
        ///</summary>
        protected internal virtual void OnItemClick(ExplorerBarItemClickEventArgs e)
        {
            // The lookup returns null when nothing has subscribed, so raising the event without
            // handlers does nothing.
            ExplorerBarItemClickEventHandler handler = (ExplorerBarItemClickEventHandler)Events[ItemClickID];
            if (handler != null)
                handler(this, e);
        }
        #endregion // ItemClick

        #region ItemSelected
        /// <summary>
        /// Raised from InternalTree_SelectionChanged, which converts the tree's selection change
        /// into old and new explorer-bar items.
        /// </summary>
        [ LocalizedDescription("LD_WEB_E_ItemSelected") ]
		[ LocalizedCategory("LC_Data") ]
		public event ExplorerBarItemSelectedEventHandler ItemSelected
		{
			add
			{
				Events.AddHandler( ItemSelectedID, value );
			}
			remove
			{
				Events.RemoveHandler( ItemSelectedID, value );
			}
		}

        ///<summary>
        ///Raises the ItemSelected event.
        ///</summary>
        protected internal virtual void OnItemSelected(ExplorerBarItemSelectedEventArgs e)
        {
            ExplorerBarItemSelectedEventHandler handler = (ExplorerBarItemSelectedEventHandler)Events[ItemSelectedID];
            if (handler != null)
                handler(this, e);
        }
        #endregion // ItemSelected

        #region GroupBound
        /// <summary>
        /// Raised from InternalTree_NodeBound for every level-0 node during data binding. It fires
        /// before the built-in header template is chosen, so a handler that sets a template on the
        /// group keeps its own.
        /// </summary>
        [ LocalizedDescription("LD_WEB_E_GroupBound") ]
		[ LocalizedCategory("LC_Data") ]
		public event ExplorerBarGroupEventHandler GroupBound
		{
			add
			{
				Events.AddHandler( GroupBoundID, value );
			}
			remove
			{
				Events.RemoveHandler( GroupBoundID, value );
			}
		}

        ///<summary>
        ///Raises the GroupBound event.
        ///</summary>
        protected internal virtual void OnGroupBound(ExplorerBarGroupEventArgs e)
        {
            ExplorerBarGroupEventHandler handler = (ExplorerBarGroupEventHandler)Events[GroupBoundID];
            if (handler != null)
                handler(this, e);
        }
        #endregion // GroupBound

        #region ItemBound

        /// <summary>
        /// Raised from InternalTree_NodeBound for every node below level 0, after the item has been
        /// attached to its parent's Items collection.
        /// </summary>
        [ LocalizedDescription("LD_WEB_E_ItemBound") ]
		[ LocalizedCategory("LC_Data") ]
		public event ExplorerBarItemEventHandler ItemBound
		{
			add
			{
				Events.AddHandler( ItemBoundID, value );
			}
			remove
			{
				Events.RemoveHandler( ItemBoundID, value );
			}
		}

        ///<summary>
        ///Raises the ItemBound event.
        ///</summary>
        protected internal virtual void OnItemBound(ExplorerBarItemEventArgs e)
        {
            ExplorerBarItemEventHandler handler = (ExplorerBarItemEventHandler)Events[ItemBoundID];
            if (handler != null)
                handler(this, e);
        }
        #endregion // ItemBound

        #region GroupExpanded, GroupCollapsed, ItemExpanded, ItemCollapsed

        /// <summary>
        /// The four expand and collapse events are fed by a single tree handler,
        /// InternalTree_NodeExpandedChanged, which routes to the group pair or the item pair based
        /// on the kind of object found.
        /// </summary>
        [ LocalizedDescription("LD_WEB_E_GroupExpanded") ]
		public event ExplorerBarGroupEventHandler GroupExpanded
		{
			add { Events.AddHandler( GroupExpandedID, value ); }
			remove { Events.RemoveHandler( GroupExpandedID, value ); }
		}

        [ LocalizedDescription("LD_WEB_E_GroupCollapsed") ]
		public event ExplorerBarGroupEventHandler GroupCollapsed
		{
			add { Events.AddHandler( GroupCollapsedID, value ); }
			remove { Events.RemoveHandler( GroupCollapsedID, value ); }
		}

        [ LocalizedDescription("LD_WEB_E_ItemExpanded") ]
		public event ExplorerBarItemEventHandler ItemExpanded
		{
			add { Events.AddHandler( ItemExpandedID, value ); }
			remove { Events.RemoveHandler( ItemExpandedID, value ); }
		}

        [ LocalizedDescription("LD_WEB_E_ItemCollapsed") ]
		public event ExplorerBarItemEventHandler ItemCollapsed
		{
			add { Events.AddHandler( ItemCollapsedID, value ); }
			remove { Events.RemoveHandler( ItemCollapsedID, value ); }
		}

        ///<summary>
        ///Raises the GroupExpanded or GroupCollapsed event.
        ///</summary>
        protected internal virtual void OnGroupExpandedChanged(ExplorerBarGroupEventArgs e, bool expanded)
        {
            // The expanded flag picks the key. For example, expanded=false looks up
            // GroupCollapsedID, so GroupCollapsed handlers run and GroupExpanded handlers do not.
            ExplorerBarGroupEventHandler handler = (ExplorerBarGroupEventHandler)Events[expanded ? GroupExpandedID : GroupCollapsedID];
            if (handler != null)
                handler(this, e);
        }

        ///<summary>
        ///Raises the ItemExpanded or ItemCollapsed event.
        ///</summary>
        protected internal virtual void OnItemExpandedChanged(ExplorerBarItemEventArgs e, bool expanded)
        {
            // Same routing as the group version, using the item event keys.
            ExplorerBarItemEventHandler handler = (ExplorerBarItemEventHandler)Events[expanded ? ItemExpandedID : ItemCollapsedID];
            if (handler != null)
                handler(this, e);
        }
        #endregion // GroupExpanded, GroupCollapsed, ItemExpanded, ItemCollapsed

        #region ShouldSerializeAutoPostBackFlags

        ///<summary>
        ///Indicates if autoPostBackFlags should be serialized.
        ///</summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeAutoPostBackFlags()
        {
            // Designer serialization hook for AutoPostBackFlags. It returns false when the flags
            // object was never created or when it reports itself empty, so untouched defaults are
            // not written to markup.
            return _autoPostBackFlags != null && !_autoPostBackFlags.IsEmpty;
        }
        #endregion //ShouldSerializeAutoPostBackFlags
        #endregion // events

        #region members

        /// <summary>
        /// Created lazily by InternalTree. The constructor touches InternalTree first, so by the
        /// time any other member runs this field is already set. Members that read it directly,
        /// such as GroupContentsHeight, Templates and ItemTemplate, rely on that.
        /// </summary>
        private WebDataTree _tree = null;
        private ExplorerBarGroupCollection _groups = null;
        /// <summary>
        /// Stays null until the AutoPostBackFlags property is read or assigned. TrackViewState and
        /// ShouldSerializeAutoPostBackFlags both check for null before using it.
        /// </summary>
        private ExplorerBarAutoPostBackFlags _autoPostBackFlags = null;
        private ExplorerBarDataBindingCollection _bindings;

        /// <summary>
        /// Expander button settings, built on first access by ExpandButton and CollapseButton. Both
        /// share the control's RunBot.
        /// </summary>
        private ExplorerBarExpandButton _expandButton = null;
        private ExplorerBarCollapseButton _collapseButton = null;

        private ITemplate _itemTemplate = null;

        #endregion // members

        #region CTOR

        ///<summary>
        ///Creates a new instance of the WebExplorerBar control.
        ///</summary>
        public WebExplorerBar() : base()
        {
            // The tree must be a child control so it takes part in the page lifecycle, including
            // its own binding, state and rendering.
            this.Controls.Add(InternalTree);
            // Tree events are the only source of the explorer-bar events. Each subscription below
            // forwards one tree event, with expanded and collapsed sharing one handler.
            InternalTree.NodeBound += new DataTreeNodeEventHandler(this.InternalTree_NodeBound);
			InternalTree.NodeClick += new DataTreeNodeClickEventHandler(this.InternalTree_NodeClick);
			InternalTree.NodeExpanded += new DataTreeNodeEventHandler(this.InternalTree_NodeExpandedChanged);
			InternalTree.NodeCollapsed += new DataTreeNodeEventHandler(this.InternalTree_NodeExpandedChanged);
			InternalTree.SelectionChanged += new DataTreeSelectionEventHandler(this.InternalTree_SelectionChanged);
			InternalTree.DataBinding += new EventHandler(this.InternalTree_DataBinding);
			InternalTree.DataBound += new EventHandler(this.InternalTree_DataBound);
        }
        #endregion // CTOR

        #region methods

        #region Group Item initialization

        /// <summary>
        /// Assigns built-in templates to declared groups and, through InitializeNodeTemplate, to
        /// all of their nested items. It is called from OnLoad only on the first request.
        /// </summary>
        internal void InitializeGroups(ExplorerBarGroupCollection listGroups)
        {
            foreach (ExplorerBarGroup groupItem in listGroups)
            {
                InitializeNodeTemplate(groupItem);
            }
        }

        private void InitializeItems(ExplorerBarItemCollection listItems, DataTreeNode parentNode)
        {
            foreach (ExplorerBarItemBase item in listItems)
            {
                InitializeNodeTemplate(item);
            }
        }

        /// <summary>
        /// Gives one group or item the default header or inner template when no template id,
        /// control-wide ItemTemplate or per-item template is set, then recurses into its children.
        /// Level 0 gets the header layout and any deeper level gets the item layout.
        /// </summary>
        internal void InitializeNodeTemplate(ExplorerBarItemBase item)
        {
            // The cast treats the explorer-bar item as the tree node it wraps, so the template
            // assignment affects the node the tree renders.
            DataTreeNode node = (DataTreeNode)item;
            // We should not apply the built in template if they set one in a user template.
            if (node.TemplateId == string.Empty && this.ItemTemplate == null && item.Template == null)
            {
                if (item.Level == 0)
                    node.Template = new CompiledTemplateBuilder(new BuildTemplateMethod(BuildHeaderTemplate));
                else
                    node.Template = new CompiledTemplateBuilder(new BuildTemplateMethod(BuildInnerItemTemplate));
            }
            // Recursion goes through InitializeItems, which calls back into this method for each
            // child, so the whole subtree below a group is covered.
            if (item.Items.Count > 0)
            {
                InitializeItems(item.Items, node);
            }
        }

        /// <summary>
        /// Walks the tree's own node collections instead of the Groups wrapper. OnPreRender uses it
        /// so that nodes created by data binding or restored from state also receive built-in
        /// templates.
        /// </summary>
        internal void InitializeNodeTemplates(DataTreeNodeCollection dataTreeNodeCollection, bool isRoot)
        {
            foreach (DataTreeNode dataNode in dataTreeNodeCollection)
            {
                // We should not apply the built in template if they set one in a user template.
                if (dataNode.TemplateId == string.Empty && this.ItemTemplate == null && dataNode.Template == null)
                {
                    // isRoot is true only for the top collection passed in by OnPreRender. The
                    // recursive call passes false, so only first-level nodes get the header layout
                    // and every deeper node gets the inner item layout.
                    if (isRoot)
                        dataNode.Template = new CompiledTemplateBuilder(new BuildTemplateMethod(BuildHeaderTemplate));
                    else
                        dataNode.Template = new CompiledTemplateBuilder(new BuildTemplateMethod(BuildInnerItemTemplate));
                }
                if (dataNode.Nodes.Count > 0)
                {
                    InitializeNodeTemplates(dataNode.Nodes, false);
                }
            }
        }

		#endregion //Group Item initialization

        #region LifeCycle event handlers

        /// <summary>
        /// Styles are pushed into the tree's node settings before templates are assigned. Declared
        /// groups receive templates only on the first request, and on postbacks OnPreRender assigns
        /// them instead.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            SetupItemStyles();
            // Groups.Count is tested first, so Page is only consulted when there are declared
            // groups.
            if (this.Groups.Count > 0 && !this.Page.IsPostBack)
                InitializeGroups(Groups);
            base.OnLoad(e);
        }

        /// <summary>
        /// Registering for control state makes the page call LoadControlState and SaveControlState,
        /// which carry group contents heights even when view state is disabled. This is skipped at
        /// design time.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (this.Page != null && !this.DesignMode)
                this.Page.RegisterRequiresControlState(this);
        }

        /// <summary>
        /// Groups and, if created, the auto-postback flags start tracking together with the
        /// control. Changes made after this point are then included in SaveViewState.
        /// </summary>
        protected override void TrackViewState()
        {
            base.TrackViewState();
            ((IStateManager)this.Groups).TrackViewState();
            if (this._autoPostBackFlags != null)
                ((IStateManager)this._autoPostBackFlags).TrackViewState();
        }

        /// <summary>
        /// Expects the two-element array built by SaveViewState: element 0 holds the base state and
        /// element 1 holds the Groups state. When savedState is null, the local array stays all
        /// null, so the base receives null and Groups is not touched.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            object baseState = null;
            object[] states = new object[2];

            if (savedState != null)
            {
                // Load state from the array of objects that was saved 
                //  at the end of SaveViewState.
                states = (object[])savedState;
                if (states.Length == 2)
                {
                    baseState = states[0];
                }
            }

            // The base state is restored before Groups, matching the order SaveViewState used when
            // it built the array.
            base.LoadViewState(baseState);

            if (states != null && states[1] != null)
                ((IStateManager)this.Groups).LoadViewState(states[1]);
        }

        /// <summary>
        /// Returns [baseState, groupState], or null when both parts are null, so an untouched
        /// control adds nothing to view state.
        /// </summary>
        protected override object SaveViewState()
        {
            object baseState = base.SaveViewState();

            object groupState = null;
            // Groups state is saved only when there is at least one group. For example, an empty
            // bar with a base state of S produces [S, null].
            if (this.Groups.Count > 0)
            {
                groupState = ((IStateManager)this.Groups).SaveViewState();
            }

            // Create an array of objects to store the base and group states.
            // This array will eventually be the return value of the SaveViewState
            //  overridden method.
            if (baseState != null || groupState != null)
                return new object[] { baseState, groupState };
            else
                return null;
        }

        /// <summary>
        /// Runs after postback events have been handled, so the styles, templates and expansion set
        /// here reflect the final state before rendering.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            //We have set the setting style of tree root node when item tree is initialized.
            //And we can not set the setting style of tree root node at LoadState Event.
            //Hence we have to do it again in PreRender Event.
            //Because here we use some of the settings of the tree root node.
            this.SetupItemStyles();

            // Templates are assigned again here because nodes can appear after OnLoad, for example
            // from DataBind or from restored state.
            this.InitializeNodeTemplates(this.InternalTree.Nodes, true);      

            // Built-in templates style their header through InitCssStyles while they are built.
            // Nodes using any custom template never go through that path, so they get the group
            // classes here instead.
            foreach (DataTreeNode node in this.InternalTree.AllNodes)
            {
                // Since we couldn't apply a css class for a custom content area, we'll still claim
                // that for a custom template we'll set the styles on the nodes..
                if (this.ItemTemplate != null || !string.IsNullOrEmpty(node.TemplateId) || node.IsUserDefinedTemplate)
                {
                    this.InitCssStyles(node);
                }
            }

            // Expansion rules are enforced last. AllExpanded opens every group, and SingleExpanded
            // lets Groups keep only one open. AnyExpandable leaves the expansion state as it is.
            if (this.GroupExpandBehavior == GroupExpandBehavior.AllExpanded)
                this.Groups.ExpandAll();
            else if (this.GroupExpandBehavior == GroupExpandBehavior.SingleExpanded)
                this.Groups.EnsureSingleExpanded();
        }

        #endregion // LifeCycle event handlers

        #region Serialization Code
        /// <summary>
        /// True when at least one ItemClick handler is attached, based on the same Events key that
        /// OnItemClick reads.
        /// </summary>
        protected internal bool HasItemClick
        {
            get
            {
                return (Events[ItemClickID] != null);
            }
        }				

		#endregion //Serialization Code

        #endregion //methods

        #region Public properties

        #region Behavior Properties

        ///<summary>
        ///Indicates how many explorer bar groups may be expanded at once. Default is AnyExpandable.
        ///</summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_WEB_P_BehaveMode")]
		[DefaultValue(GroupExpandBehavior.AnyExpandable)]
		[Browsable(true)]
        public GroupExpandBehavior GroupExpandBehavior
        {
            // The stored value comes back as an int and is cast to the enum, with AnyExpandable as
            // the fallback when nothing is stored.
            get { return (GroupExpandBehavior)RunBot.GetValue(2, (int)GroupExpandBehavior.AnyExpandable); }
            set
            {
                // Every change is mirrored into the tree at once, so the tree's single-branch
                // expansion always matches the chosen behaviour.
                RunBot.SetValue(2, value);
                SetupSingleBranchExpand();
            }
        }

        [Browsable(false)]
		[DefaultValue(0)]
        internal int SingleExpandExpanded
        {
            get { return RunBot.GetValue(6, 0); }
            set { RunBot.SetValue(6, value); }
        }

        ///<summary>
        ///Indicates the action that causes an explorer bar group to expand. Default is HeaderClick.
        ///</summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_WEB_P_ExpandMode")]
		[DefaultValue(GroupExpandAction.HeaderClick)]
		[Browsable(true)]
        public GroupExpandAction GroupExpandAction
        {
            get
            {
                return (GroupExpandAction)RunBot.GetValue(3, (int)GroupExpandAction.HeaderClick);
            }

            set { RunBot.SetValue(3, value); }
        }

        ///<summary>
        ///Indicates whether selection is enabled. Default is true.
        ///</summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_WEB_P_EnableSelection")]
		[DefaultValue(true)]
		[Browsable(true)]
        public bool EnableSelection
        {
            // No state of its own: the value is read straight from the tree, so any selection type
            // other than Single reads as false.
            get { return InternalTree.SelectionType == NodeSelectionTypes.Single; }
            set { InternalTree.SelectionType = value ? NodeSelectionTypes.Single : NodeSelectionTypes.None; }
        }

        ///<summary>
        ///Gets the selected item in the WebExplorerBar control. A null value is
		///returned if there are no selected items.
        ///</summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_WEB_P_SelectedItem")]
		[Browsable(false)]
        public ExplorerBarItemBase SelectedItem
        {
            // Maps the tree's selection to the explorer-bar object model. Only the first selected
            // node is used, and null comes back when nothing is selected.
            get
            {
                if (InternalTree.SelectedNodes.Count == 0)
                    return null;

                // The FullAddress of the node is the key shared by tree nodes and group/item
                // objects, and every node-to-item lookup in this class uses it.
                return Groups.FindItemByAddress(InternalTree.SelectedNodes[0].FullAddress);
            }
        }

        ///<summary>
        ///Indicates whether the item should change color when hovered. Default is true.
        ///</summary>
		[LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_WEB_P_EnableHotTracking")]
		[DefaultValue(true)]
        public bool EnableHotTracking
        {
            get { return InternalTree.EnableHotTracking; }
            set { InternalTree.EnableHotTracking = value; }
        }
        #endregion // Behavior properties

        #region Appearance properties

        ///<summary>
        ///Indentation for child exlorer bar group items in pixels. Default is 10px.
        ///</summary>
		[LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_WEB_P_ItemIndent")]
		[DefaultValue(typeof(Unit), "10")]
		public Unit ItemIndent
        {
            get
            {
                // Stored under a named key in RunBot, with ItemIndentDefault (10) as the fallback.
                // BuildInnerItemTemplate reads it to pad nested items.
                return (Unit)RunBot.GetValue("ebIndent", ItemIndentDefault);
            }
            set
            {
                // Only the numeric part is stored, truncated to an integer, so a value of 12.7px
                // is stored as 12 and the unit type is not kept.
                RunBot.SetValue("ebIndent", (int)value.Value);
            }
        }

        ///<summary>
        ///Maximum height after which a scrollbar will appear (if indicated).
        ///</summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_WEB_P_MaxGroupHeight")]
		[DefaultValue(typeof(Unit), "0")]
        public Unit MaxGroupHeight
        {
            // Same storage pattern as ItemIndent: the setter keeps only the truncated integer of
            // the Unit's value, and the getter falls back to 0.
            get { return (Unit)RunBot.GetValue(5, MaxGroupHeightDefault); }
            set { RunBot.SetValue(5, (int)value.Value); }
        }

        ///<summary>
        ///Height of the content area of all the explorer bar groups.
        ///</summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_WEB_P_GroupContentsHeight")]
        [DefaultValue(typeof(Unit), "0")]
        [PersistenceMode(PersistenceMode.Attribute)]
        public Unit GroupContentsHeight
        {
            // Passes through to the tree's node contents height. SaveControlState writes this
            // value and LoadControlState restores it when it is not empty.
            get { return _tree.NodeContentsHeight; }
            set { _tree.NodeContentsHeight = value; }
        }

        #endregion // Appearance properties

        #region Client Events
        ///<summary>
        ///Gets a collection of property/events that defined client-side properties and event handling.
        ///</summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_WEB_P_ClientEvents")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual ExplorerBarClientEvents ClientEvents
        {
            get
            {
                // The base class supplies the shared client-events object, and the cast matches
                // the type CreateClientEvents returns.
                return (ExplorerBarClientEvents)this.GetClientEventsObject();
            }
        }

        /// <summary>
        /// Creates the client events object.
        /// </summary>
        protected override Framework.ClientEventsBase CreateClientEvents()
        {
            // Factory for the client-events object. It passes the current tracking state so the
            // new object starts tracking when the control already is.
            return new ExplorerBarClientEvents(this, this.IsTrackingViewState);
        }

        #region ShouldSerializeClientEvents

        /// <summary>
        /// Indicates if the 'Client Events' property has content that should be persisted during design-time.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeClientEvents()
        {
            // Lets the designer skip writing the ClientEvents element when no client handlers are
            // set.
            return !this.ClientEvents.IsEmpty;
        }
        #endregion //ShouldSerializeClientEvents
        #endregion // Client Events

        #region Expand button properties

        ///<summary>
        ///Indicates whether expand buttons (if available) are enabled. Default is true.
        ///</summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_WEB_P_EnableExpandImages")]
		[DefaultValue(true)]
		[Browsable(true)]
        public bool EnableExpandButtons
        {
            get
            {
                return RunBot.GetValue(4, true);
            }
            set
            {
                RunBot.SetValue(4, value);
            }
        }

        ///<summary>
        ///Gets an object that define the appearance setting of the explorer bar expand buttons.
        ///Use this API to customize expand buttons like changing images, AltText, ToolTip, etc.
        ///</summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_WEB_P_ExpandButton")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ExplorerBarExpandButton ExpandButton
        {
            get
            {
                // Built on first access and then reused. The button keeps its settings through the
                // control's RunBot, and its default images are set only at creation.
                if (_expandButton == null)
                {
                    // The alt text comes from a localized resource string.
                    _expandButton = new ExplorerBarExpandButton(RunBot, "", SR.GetString("LS_WEB_EXPB_DefaultImageAlt"));
                    _expandButton.SetupDefaultImages(_expandImageNormalDefault, _expandImageHoverDefault, string.Empty);
                }

                return _expandButton;
            }
        }

        ///<summary>
        ///Gets an object that define the appearance setting of the explorer bar collapse buttons.
        ///Use this API to customize collapse buttons like changing images, AltText, ToolTip, etc.
        ///</summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_WEB_P_CollapseButton")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ExplorerBarCollapseButton CollapseButton
        {
            get
            {
                // Mirror of ExpandButton, using the collapse defaults and its own localized alt
                // text.
                if (_collapseButton == null)
                {
                    _collapseButton = new ExplorerBarCollapseButton(RunBot, "", SR.GetString("LS_WEB_CLPSB_DefaultImageAlt"));
                    _collapseButton.SetupDefaultImages(_collapseImageNormalDefault, _collapseImageHoverDefault, string.Empty);
                }

                return _collapseButton;
            }
        }
        #endregion // Expand button properties

        #endregion // Public properties

        #region Internal

        /// <summary>
        /// Translates GroupExpandBehavior into the tree's single-branch settings. SingleExpanded
        /// enables it at level 0, so opening one top-level node closes its open siblings. Any other
        /// behaviour disables it and sets the level to -1.
        /// </summary>
        internal void SetupSingleBranchExpand()
        {
            InternalTree.EnableSingleBranchExpand = this.GroupExpandBehavior == GroupExpandBehavior.SingleExpanded;
            InternalTree.SingleBranchExpandLevel = this.GroupExpandBehavior == GroupExpandBehavior.SingleExpanded ? 0 : -1;
        }
        #endregion internal

        #region Event Handling

        /// <summary>
        /// Marks the explorer bar as bound and raises its own DataBound, so page code listening on
        /// the bar sees the tree's binding finish.
        /// </summary>
        private void InternalTree_DataBound(object sender, EventArgs e)
        {
            this.MarkAsDataBound();
            this.OnDataBound(e);
        }

		/// <summary>
		/// Forwards the tree's DataBinding to the explorer bar's DataBinding handlers.
		/// </summary>
		private void InternalTree_DataBinding(object sender, EventArgs e)
		{
			this.OnDataBinding(e);

		}

        /// <summary>
        /// Builds the Groups object model while the tree binds. Every bound node becomes either a
        /// group or an item attached beneath its parent's item.
        /// </summary>
        private void InternalTree_NodeBound(object sender, DataTreeNodeEventArgs e)
        {
            // Level 0 nodes are groups, and every deeper level is an item. GetItemType uses the
            // same split.
            if (e.Node.Level < 1)
            {
                // The group wraps the bound node and is added to Groups before GroupBound fires,
                // so handlers can already find it by address.
                ExplorerBarGroup group = new ExplorerBarGroup(e.Node);
                this.Groups.AddOnNodeBound(group);
                this.OnGroupBound(new ExplorerBarGroupEventArgs(group));
                // A built-in header template is applied only when no template id, global
                // ItemTemplate or group template exists after GroupBound has run.
                if (string.IsNullOrEmpty(e.Node.TemplateId) && this.ItemTemplate == null && group.Template == null)
                {
                    e.Node.Template = new CompiledTemplateBuilder(new BuildTemplateMethod(BuildHeaderTemplate));
                }
            }
            else
            {

                // Parent nodes must already be present in Groups when their children bind, because
                // the parent lookup by address is used directly to add the child.
                ExplorerBarItem item = new ExplorerBarItem(e.Node);
                // For example, a node whose parent has address A is added to the Items of the
                // group or item found at A.
                ExplorerBarItemBase parentItem = this.Groups.FindItemByAddress(e.Node.ParentNode.FullAddress);
                parentItem.Items.AddOnNodeBound(item);
                this.OnItemBound(new ExplorerBarItemEventArgs(item));
                if (string.IsNullOrEmpty(e.Node.TemplateId) && this.ItemTemplate == null && item.Template == null)
                {
                    e.Node.Template = new CompiledTemplateBuilder(new BuildTemplateMethod(BuildInnerItemTemplate));
                }
            }
        }

        /// <summary>
        /// Converts the tree's old and new selections into explorer-bar items. Each side is null
        /// when its node list is null or empty.
        /// </summary>
        private void InternalTree_SelectionChanged(object sender, DataTreeSelectionEventArgs e)
        {
            ExplorerBarItemBase deselectedGroupItem = (e.OldSelectedNodes != null && e.OldSelectedNodes.Count > 0) ?
                this.Groups.FindItemByAddress(e.OldSelectedNodes[0].FullAddress) :
                null;
            ExplorerBarItemBase selectionChangedItem = (e.NewSelectedNodes != null && e.NewSelectedNodes.Count > 0) ?
                this.Groups.FindItemByAddress(e.NewSelectedNodes[0].FullAddress) :
                null;

            // The item type comes from the newly selected node, falling back to the deselected
            // node, and then to -1 when both lists are empty. For example, clearing a selection of
            // a level-2 node gives level 2, which maps to ExplorerBarItem.
            int level = (e.NewSelectedNodes != null && e.NewSelectedNodes.Count > 0) ? e.NewSelectedNodes[0].Level : ((e.OldSelectedNodes != null && e.OldSelectedNodes.Count > 0) ? e.OldSelectedNodes[0].Level : -1);

            // Level -1 maps to Unknown, so a selection change with no nodes on either side still
            // raises ItemSelected, with an Unknown type and null items.
            ExplorerBarItemType type = this.GetItemType(level);
            this.OnItemSelected(new ExplorerBarItemSelectedEventArgs(deselectedGroupItem, selectionChangedItem, type));
        }

        /// <summary>
        /// Raises ItemClick with the item found at the clicked node's address, and with its type
        /// derived from the node level.
        /// </summary>
        private void InternalTree_NodeClick(object sender, DataTreeNodeClickEventArgs e)
        {
            ExplorerBarItemBase selectionChangedItem = this.Groups.FindItemByAddress(e.Node.FullAddress);

            ExplorerBarItemType type = this.GetItemType(e.Node.Level);
            this.OnItemClick(new ExplorerBarItemClickEventArgs(selectionChangedItem, type));
        }

        /// <summary>
        /// Shared by NodeExpanded and NodeCollapsed. The node's current Expanded value tells which
        /// event to raise.
        /// </summary>
        private void InternalTree_NodeExpandedChanged(object sender, DataTreeNodeEventArgs e)
        {
            ExplorerBarItemBase item = this.Groups.FindItemByAddress(e.Node.FullAddress);

            // If no group or item is found at the node's address, neither branch matches and no
            // event is raised.
            if (item is ExplorerBarGroup)
                this.OnGroupExpandedChanged(new ExplorerBarGroupEventArgs((ExplorerBarGroup)item), e.Node.Expanded);
            else if (item is ExplorerBarItem)
                this.OnItemExpandedChanged(new ExplorerBarItemEventArgs((ExplorerBarItem)item), e.Node.Expanded);
        }
        #endregion // Event Handling

        #region UI

        /// <summary>
        /// Maps a node level to an item type: a negative level gives Unknown, 0 gives
        /// ExplorerBarGroup, and 1 or more gives ExplorerBarItem. For example, level 3 gives
        /// ExplorerBarItem.
        /// </summary>
        internal ExplorerBarItemType GetItemType(int level)
        {
            if (level < 0)
                return ExplorerBarItemType.Unknown;

            if (level >= 1)
                return ExplorerBarItemType.ExplorerBarItem;
            return ExplorerBarItemType.ExplorerBarGroup;

        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        internal WebDataTree InternalTree
        {
            // Lazily creates the wrapped tree. Many pass-through properties go through this
            // getter, so they can be used before any other setup.
            get
            {
                if (_tree == null)
                {
                    this.CreateTree();
                }
                return _tree;
            }
        }

        /// <summary>
        /// Sets the tree to the defaults the explorer bar depends on. The tree's own expand images
        /// and node indent are turned off because BuildHeaderTemplate draws the expander and
        /// BuildInnerItemTemplate applies indentation as padding.
        /// </summary>
        private void CreateTree()
        {
            if (_tree == null)
            {
                _tree = new WebDataTree();
                // The child ID is built from the outer ID at creation time. When this runs from
                // the constructor, the outer ID has not been assigned yet.
                _tree.ID = this.ID + "tree";
                _tree.Width = Width;
                _tree.Height = Height;
                _tree.EnableConnectorLines = false;
                // Expanding is driven by clicking the node itself, which matches the default
                // HeaderClick expand action.
                _tree.EnableExpandImages = false;
                _tree.EnableExpandOnClick = true;
                _tree.SelectionType = NodeSelectionTypes.Single;
                _tree.AnimationDuration = 500;
                _tree.EnableHotTracking = true;
                _tree.AnimationEquationType = AnimationEquationTypes.EaseInOut;
                _tree.NodeIndent = 0;
                // EnableSelection reads back through InternalTree, which returns this tree because
                // _tree is already assigned. It therefore yields the Single value set a few lines
                // above.
                _tree.SelectionType = EnableSelection ? NodeSelectionTypes.Single : NodeSelectionTypes.None;

                // Hides horizontal overflow so that indented or wide content does not add a
                // horizontal scrollbar to the bar.
                _tree.Style.Add(HtmlTextWriterStyle.OverflowX, "hidden");
                _tree.IsInternalControl = true;
                _tree.EnableRenderingTemplatesInTables = false;
            }
        }

		/// <summary>
		/// Copies the explorer-bar style role class names from StyleBot into the tree's node
		/// settings, so tree-rendered nodes use explorer-bar classes. It is called from both OnLoad
		/// and OnPreRender.
		/// </summary>
		internal void SetupItemStyles()
		{
            // update node settings nodes
            InternalTree.NodeSettings.ActiveCssClass = this.StyleBot.GetStyleClassString((int)ExplorerBarRoles.ItemActive);
            InternalTree.NodeSettings.SelectedCssClass = this.StyleBot.GetStyleClassString((int)ExplorerBarRoles.ItemSelected);
            InternalTree.NodeSettings.DisabledCssClass = this.StyleBot.GetStyleClassString((int)ExplorerBarRoles.ItemDisabled);
            InternalTree.NodeSettings.HoverCssClass = this.StyleBot.GetStyleClassString((int)ExplorerBarRoles.ItemHover);
            InternalTree.NodeSettings.CssClass = this.StyleBot.GetStyleClassString((int)ExplorerBarRoles.Item);
            InternalTree.NodeSettings.GroupCssClass = this.StyleBot.GetStyleClassString((int)ExplorerBarRoles.GroupContents);
            InternalTree.NodeSettings.HolderCssClass = this.StyleBot.GetStyleClassString((int)ExplorerBarRoles.Holder);
            InternalTree.NodeSettings.NodeParentCssClass = this.StyleBot.GetStyleClassString((int)ExplorerBarRoles.ItemParent);
            // Also hands the tree the resolved class attribute for the bar's own CssClass.
            InternalTree._explorerBarCss = this.StyleBot.GetCssClassAttribute(this.CssClass, 0);
		}

        #endregion // UI

        /// <summary>
        /// The explorer bar supplies its own renderer instead of the base one.
        /// </summary>
        protected override Infragistics.Web.UI.Framework.RendererBase CreateRenderer()
        {
            return new ExplorerBarRenderer();
        }
        #region worker methods (part of the renderer?)

        /// <summary>
        /// Appends addClass using the given format unless the string already contains it. For
        /// example, "a b" with "c" and " {0}" becomes "a b c". Contains is a substring test, so a
        /// class that appears inside a longer name counts as already present.
        /// </summary>
        private void AddCssClass(ref string cssClass, string addClass, string format)
        {
            if (!cssClass.Contains(addClass))
            {
                // The format decides the separator. Every call in this class uses " {0}", which
                // prefixes a space.
                cssClass = cssClass + string.Format(format, addClass);
            }
        }

        /// <summary>
        /// Removes the formatted form of the class. For example, "a b c" with "b" and " {0}"
        /// replaces " b" and gives "a c".
        /// </summary>
        private void RemoveCssClass(ref string cssClass, string removeClass, string format)
        {
            if (cssClass.Contains(removeClass))
            {
                cssClass = cssClass.Replace(string.Format(format, removeClass), string.Empty);
            }
        }

        /// <summary>
        /// Adds one class and removes its opposite in a single step. It does nothing if either name
        /// is null or empty.
        /// </summary>
        private void ApplyCssClass(ref string cssClass, string appliedCssClass, string oppositeCssClass, string format)
        {
            if (string.IsNullOrEmpty(appliedCssClass) || string.IsNullOrEmpty(oppositeCssClass))
                return;

            AddCssClass(ref cssClass, appliedCssClass, format);
            RemoveCssClass(ref cssClass, oppositeCssClass, format);
        }

        /// <summary>
        /// Builds the class attribute for a built-in template's header div from the node's own
        /// classes, falling back to the tree's defaults, and then adds or removes the disabled,
        /// selected and parent classes to match the node's current state.
        /// </summary>
        private string ResolveCssClass(DataTreeNode node)
        {
            // Returns an empty string when the node is not attached to a tree, because every
            // fallback below reads the tree's settings.
            string cssClass = node.CssClass;
            if (node.DataTree == null)
                return string.Empty;

            if (string.IsNullOrEmpty(cssClass))
            {
                cssClass = node.DataTree.NodeSettings.CssClass;
                AddCssClass(ref cssClass, cssClass, " {0}");
            }

            // The node's own disabled class wins, and otherwise the tree's default disabled class
            // is resolved through TreeStyleBot.
            string disabledClass = node.DisabledCssClass;
            if (string.IsNullOrEmpty(disabledClass))
            {
                disabledClass = node.DataTree.TreeStyleBot.GetCssClassAttribute(node.DataTree.NodeSettings.DisabledCssClass, 14);
            }

            // Enabled nodes lose the disabled class and disabled nodes gain it, so a node
            // re-enabled on a later request renders without it.
            if (node.Enabled)
            {
                RemoveCssClass(ref cssClass, disabledClass, " {0}");
            }
            else
            {
                AddCssClass(ref cssClass, disabledClass, " {0}");
            }

            string selectedClass = node.SelectedCssClass;
            if (string.IsNullOrEmpty(selectedClass))
            {
                selectedClass = node.DataTree.TreeStyleBot.GetCssClassAttribute(node.DataTree.NodeSettings.SelectedCssClass, 11);
            }
            if (node.Selected)
            {
                AddCssClass(ref cssClass, selectedClass, " {0}");
            }
            else
            {
                RemoveCssClass(ref cssClass, selectedClass, " {0}");
            }

            // Items below level 0 that have children, or are marked as empty parents, get the
            // parent class. Groups never receive it here.
            if (node.HasChildren || node.IsEmptyParent)
            {
                if (node.Level > 0)
                {
                    AddCssClass(ref cssClass, node.DataTree.NodeSettings.NodeParentCssClass, " {0}");
                }
            }

            return cssClass;
        }

        /// <summary>
        /// Gives level-0 nodes the group role classes for selected, active, hover, normal and
        /// disabled states. Each check follows the same pattern, and nodes below level 0 pass
        /// through unchanged.
        /// </summary>
        private void InitCssStyles(DataTreeNode node)
        {
            // We need to compare against not equals since we'll prepend the control ID for the css class
            // on the server. If a user would have used a custom template, the css class would remain as they set it.
            if (string.IsNullOrEmpty(node.SelectedCssClass) || node.SelectedCssClass.Contains(ExplorerBarRoles.GroupSelected.ToString()))
            {
                // A value is replaced only when it is empty or already carries the group role
                // name. A custom class that lacks the role name is left as set.
                if (node.Level < 1)
                    node.SelectedCssClass = this.StyleBot.GetStyleClassString((int)ExplorerBarRoles.GroupSelected);
            }

            if (string.IsNullOrEmpty(node.ActiveCssClass) || node.ActiveCssClass.Contains(ExplorerBarRoles.GroupActive.ToString()))
            {
                if (node.Level < 1)
                    node.ActiveCssClass = this.StyleBot.GetStyleClassString((int)ExplorerBarRoles.GroupActive);
            }

            if (string.IsNullOrEmpty(node.HoverCssClass) || node.HoverCssClass.Contains(ExplorerBarRoles.GroupHover.ToString()))
            {
                if (node.Level < 1)
                    node.HoverCssClass = this.StyleBot.GetStyleClassString((int)ExplorerBarRoles.GroupHover);
            }

            if (string.IsNullOrEmpty(node.CssClass) || node.CssClass.Contains(ExplorerBarRoles.Group.ToString()))
            {
                if (node.Level < 1)
                    node.CssClass = this.StyleBot.GetStyleClassString((int)ExplorerBarRoles.Group);
            }

            if (string.IsNullOrEmpty(node.DisabledCssClass) || node.DisabledCssClass.Contains(ExplorerBarRoles.GroupDisabled.ToString()))
            {
                if (node.Level < 1)
                    node.DisabledCssClass = this.StyleBot.GetStyleClassString((int)ExplorerBarRoles.GroupDisabled);
            }
        }

        /// <summary>
        /// Builds the header layout for a group: a div with id "hdr" holding an optional expander
        /// image and a link, with the link holding an optional icon and the label. If the container
        /// is not a TemplateContainer, nothing is built.
        /// </summary>
        private void BuildHeaderTemplate(Control container)
        {
            TemplateContainer explorerGroupContainer = container as TemplateContainer;
            DataTreeNode node;
            // The node comes from the template container's Item, and every closure below reads
            // from it.
            if (explorerGroupContainer != null)
                node = (DataTreeNode)explorerGroupContainer.Item;
            else
                return;

            this.InitCssStyles(node);

            HyperLink hLink = null;

            // The header classes are worked out after InitCssStyles has set the group role
            // classes, so ResolveCssClass sees them.
            IGDiv hdr = new IGDiv();
            hdr.ID = "hdr";
            hdr.Attributes["class"] = this.ResolveCssClass(node);

            Label innerText = new Label();
            innerText.ControlStyle.CssClass = this.StyleBot.GetStyleClassString((int)ExplorerBarRoles.GroupLabel);

            #region simple template binding
            // Text and tooltip are set in DataBinding handlers, so they appear only when the
            // container is data bound. Until then the label is empty.
            innerText.DataBinding += delegate
            {
                innerText.Text = node.Text;
                innerText.ToolTip = node.ToolTip;
            };
            #endregion simple template binding

            IGImage icon = null;
             // An icon is created only when the node has an image URL. Its URL is resolved through
             // StyleBot at bind time.
             if (!string.IsNullOrEmpty(node.ImageUrl))
            {
                icon = new IGImage();
                icon.Style.Add("float", "left");
                icon.Style.Add("border-width", "0px");
                icon.DataBinding += delegate
                {
                    icon.ImageUrl = this.StyleBot.ResolveImageUrl(node.ImageUrl);
                    icon.ToolTip = node.ImageToolTip;
                    icon.AlternateText = node.ImageAltText;
                };

            }
            IGImage expandImage = null;
            // The expander is shown only when expand buttons are enabled. Even then, it is added
            // later only for nodes with children or marked as empty parents.
            if (this.EnableExpandButtons)
            {
                // Collapsed initially.
                // Only if the expand behavior is not AllExpanded
                
                expandImage = new IGImage(!node.Expanded && this.GroupExpandBehavior != Infragistics.Web.UI.NavigationControls.GroupExpandBehavior.AllExpanded);
                // The collapse button's image, alt text and tooltip are used when the group is
                // open or every group is forced open. Otherwise the expand button's are used.
                if (node.Expanded || this.GroupExpandBehavior == Infragistics.Web.UI.NavigationControls.GroupExpandBehavior.AllExpanded)
                {
                    expandImage.AlternateText = this.CollapseButton.RenderAltText;
                    expandImage.ToolTip = this.CollapseButton.ToolTip;
                    expandImage.ImageUrl = GetResolvedNormalImageUrl(this.CollapseButton);
                }
                else
                {
                    expandImage.AlternateText = this.ExpandButton.RenderAltText;
                    expandImage.ToolTip = this.ExpandButton.ToolTip;
                    expandImage.ImageUrl = GetResolvedNormalImageUrl(this.ExpandButton);
                }

                expandImage.CssClass = this.StyleBot.GetStyleClassString((int)ExplorerBarRoles.GroupExpanderImage);
            }

            // tabindex -1 keeps the link out of the keyboard tab order.
            hLink = new HyperLink();
            hLink.Attributes.Add("tabindex", "-1");
            hLink.CssClass = this.StyleBot.GetStyleClassString((int)ExplorerBarRoles.GroupLink);
            #region simple template binding
            // Link target values are also applied at bind time. A node without a NavigateUrl gets
            // "#", so the link still has an href but no destination page.
            hLink.DataBinding += delegate
            {
                if (!string.IsNullOrEmpty(node.NavigateUrl))
                {
                    hLink.NavigateUrl = node.NavigateUrl;
                    hLink.Target = node.Target;
                }
                else
                {
                    hLink.NavigateUrl = "#";
                }
            };
            #endregion simple template binding

            if (icon != null)
            {
				icon.CssClass = this.StyleBot.GetStyleClassString((int)ExplorerBarRoles.ItemImage);
                hLink.Controls.Add(icon);
            }


            hLink.Controls.Add(innerText);

            // The expander goes directly inside the header div, before the link, so it sits
            // outside the clickable link area.
            if (expandImage != null)
            {
                if (node.Nodes.Count > 0 || node.IsEmptyParent)
                    hdr.Controls.Add(expandImage);
            }

            hdr.Controls.Add(hLink);


            container.Controls.Add(hdr);

        }

        /// <summary>
        /// Builds the layout for items below the group level: a div with id "hdr" holding an
        /// optional icon and a link with the label. Unlike the group header, it has no expander and
        /// the icon sits outside the link.
        /// </summary>
        private void BuildInnerItemTemplate(Control container)
        {
            TemplateContainer explorerGroupContainer = container as TemplateContainer;
            DataTreeNode node;
            if (explorerGroupContainer != null)
                node = (DataTreeNode)explorerGroupContainer.Item;
            else
                return;

            IGDiv hdr = new IGDiv();
            hdr.ID = "hdr";
            hdr.Attributes["class"] = this.ResolveCssClass(node);

            Unit indent = this.ItemIndent;
            // Padding is added only when the indent value is positive. For example, with an indent
            // of 15, a level-1 item gets 15+15*1=30px and a level-2 item gets 15+15*2=45px. An
            // indent of 0 adds no padding.
            if (indent.Value > 0)
            {
                // Since this method creates the template for the nested levels,
                // the amount of indentation grows with each level: 20px, 30px, 40px etc.
                int indentValue = (((int)indent.Value) + ((int)this.ItemIndent.Value) * node.Level);
                hdr.Style.Add(HtmlTextWriterStyle.PaddingLeft, String.Format("{0}px", indentValue));
            }

            Label innerText = new Label();
            innerText.CssClass = this.StyleBot.GetStyleClassString((int)ExplorerBarRoles.ItemLabel);
            #region simple template binding
            innerText.DataBinding += delegate
            {
                innerText.Text = node.Text;
                innerText.ToolTip = node.ToolTip;
            };
            #endregion simple template binding

            IGImage icon = null;
            if (!string.IsNullOrEmpty(node.ImageUrl))
            {
                icon = new IGImage();
                icon.Style.Add("float", "left");
                icon.Style.Add("border-width", "0px");
                icon.DataBinding += delegate
                {
                    icon.ImageUrl = this.StyleBot.ResolveImageUrl(node.ImageUrl);
                    icon.ToolTip = node.ImageToolTip;
                    icon.AlternateText = node.ImageAltText;
                };
            }


            HyperLink hLink = new HyperLink();
            hLink.CssClass = this.StyleBot.GetStyleClassString((int)ExplorerBarRoles.ItemLink);
            hLink.Attributes.Add("tabindex", "-1");
            #region simple template binding
            hLink.DataBinding += delegate
            {
                if (!string.IsNullOrEmpty(node.NavigateUrl))
                {
                    hLink.NavigateUrl = node.NavigateUrl;
                    hLink.Target = node.Target;
                }
                else
                {
                    hLink.NavigateUrl = "#";
                }
            };
            #endregion simple template binding

            // The icon is placed directly in the div ahead of the link, so only the label text is
            // inside the link.
            if (icon != null)
            {
				icon.CssClass = this.StyleBot.GetStyleClassString((int)ExplorerBarRoles.ItemImage);
                hdr.Controls.Add(icon);
            }
            hLink.Controls.Add(innerText);
            hdr.Controls.Add(hLink);

            
            container.Controls.Add(hdr);

        }
        #endregion // worker methods (part of the renderer?)

        #region ItemTemplates Collection

        ///<summary>
        ///Gets a collection of ItemTemplate objects that can be used to build bound templates.
        ///</summary>
        [LocalizedDescription("LD_P_Templates")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[Browsable(false)]
        public ItemTemplateCollection Templates
        {
            // Reads the tree's template collection directly. FindTemplateById searches this same
            // collection.
            get { return _tree.Templates; }
        }

        ///<summary>
        ///Returns an ItemTemplate object given its TemplateID
        ///</summary>
        public ItemTemplate FindTemplateById(string templateId)
        {
            // A linear search returning the first template whose TemplateID matches exactly, or
            // null when none matches.
            foreach (ItemTemplate template in this.Templates)
            {
                if (template.TemplateID == templateId)
                    return template;
            }

            return null;
        }

        ///<summary>
        ///Get or Sets the default template that the nodes use.
        ///Note: The data nodes of the tree are defined outside the Templates collection.
        ///So building a template for the tree may affect the nodes if there is none that
        ///has its TemplateID set in the datasource.
        ///</summary>		
        ///<remarks>
        /// <p class="body">The <b>ItemTemplate</b> defines the default template
		/// used by all the nodes that do not have their own template associated.</p>
		/// <p class="body">Note that Templates defined using the ItemTemplate property
		/// (or defined in the DataSource) override any styles applied to the nodes. A node 
		/// using a template will not have any of its style properties applied, which means
		/// that much of the appearance-oriented user interface of the tree cannot be utilized 
		/// with templated nodes.</p>
        ///<seealso cref="ItemTemplate"/>
        ///<seealso cref="ItemTemplateCollection"/>
        /// </remarks>		
		[PersistenceMode(PersistenceMode.InnerProperty)]
        [Browsable(false)]
		[TemplateContainer(typeof(TemplateContainer))]
		[Bindable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual ITemplate ItemTemplate
        {
            // The template lives on the tree. Every template-assignment check in this class treats
            // a non-null value as a custom template that suppresses the built-in ones.
            get
            {
                return _tree.ItemTemplate;
            }
            set
            {
                _tree.ItemTemplate = value;
            } 
        }

        #endregion // ItemTemplates Collection

        #region Control State Management

        /// <summary>
        /// Holds the raw value from the last LoadControlState, exposed read-only through
        /// ControlState.
        /// </summary>
        private object _controlState;
        internal protected object ControlState
        {
            get { return this._controlState; }
        }
        /// <summary>
        /// Expects the Pair built by SaveControlState: the first part is the bar-wide contents
        /// height and the second part is a list of (group address, height) pairs.
        /// </summary>
        protected override void LoadControlState(object savedState)
        {
            this._controlState = savedState;

            Pair controlState = (Pair)this._controlState;
            if (controlState != null)
            {
                // An empty stored height is not applied, so the current GroupContentsHeight stays
                // in place.
                if (!((Unit)controlState.First).IsEmpty)
                    this.GroupContentsHeight = (Unit)controlState.First;

                List<Pair> groupHeights = (List<Pair>)controlState.Second;

                // Each height is applied to the group found at its saved address. Addresses that
                // no longer match a group are skipped.
                foreach (Pair pair in groupHeights)
                {
                    ExplorerBarGroup group = (ExplorerBarGroup)this.Groups.FindItemByAddress((string)pair.First);
                    if (group != null)
                        group.GroupContentsHeight = (Unit)pair.Second;
                }
            }
        }

        /// <summary>
        /// Always returns a Pair, even when nothing is set. Only groups with a non-empty contents
        /// height are listed. For example, two groups with heights 200px and empty give a list
        /// holding one pair: the first group's address and 200px.
        /// </summary>
        protected override object SaveControlState()
        {
            Pair controlState = new Pair(this.GroupContentsHeight, new List<Pair>());

            foreach (ExplorerBarGroup group in this.Groups)
            {
                if (!group.GroupContentsHeight.IsEmpty)
                    ((List<Pair>)controlState.Second).Add(new Pair(group.FullAddress, group.GroupContentsHeight));
            }

            return controlState;
        }
        #endregion //Control State Management

        #region Expandimage/ dot/plus Images

        /// <summary>
        /// Picks the normal-state image for an expander in this order: the button's own ImageUrl
        /// resolved through StyleBot, then the expand or collapse default file name. The default is
        /// returned raw when StyleBot is null and resolved through StyleBot otherwise.
        /// </summary>
        internal string GetResolvedNormalImageUrl(Infragistics.Web.UI.Framework.ImageButton button)
        {
            if (!string.IsNullOrEmpty(button.ImageUrl))
                return this.StyleBot.ResolveImageUrl(button.ImageUrl);

            // Without StyleBot the default file name is returned as is, without URL resolution.
            if (this.StyleBot == null)
            {
                if (button is ExplorerBarExpandButton)
                {
                    return _expandImageNormalDefault;
                }
                else if (button is ExplorerBarCollapseButton)
                {
                    return _collapseImageNormalDefault;
                }
                else
                {
                    System.Diagnostics.Trace.Assert(false, "Unknown image button.");
                }

                return string.Empty;
            }

            // The button type decides which default applies. Any other ImageButton type triggers a
            // trace assertion and gets an empty string.
            if (button is ExplorerBarExpandButton)
            {
                return this.StyleBot.ResolveImageUrl(_expandImageNormalDefault);
            }
            else if (button is ExplorerBarCollapseButton)
            {
                return this.StyleBot.ResolveImageUrl(_collapseImageNormalDefault);
            }
            else
            {
                System.Diagnostics.Trace.Assert(false, "Unknown image button.");
            }

            return string.Empty;
        }

        /// <summary>
        /// Hover counterpart of GetResolvedNormalImageUrl, following the same order: the button's
        /// HoverImageUrl first, then the hover defaults.
        /// </summary>
        internal string GetResolvedHoverImageUrl(Infragistics.Web.UI.Framework.ImageButton button)
        {
            if (!string.IsNullOrEmpty(button.HoverImageUrl))
                return this.StyleBot.ResolveImageUrl(button.HoverImageUrl);

            if (this.StyleBot == null)
            {
                if (button is ExplorerBarExpandButton)
                {
                    return _expandImageHoverDefault;
                }
                else if (button is ExplorerBarCollapseButton)
                {
                    return _collapseImageHoverDefault;
                }
                else
                {
                    System.Diagnostics.Trace.Assert(false, "Unknown image button.");
                }

                return string.Empty;
            }

            if (button is ExplorerBarExpandButton)
            {
                return this.StyleBot.ResolveImageUrl(_expandImageHoverDefault);
            }
            else if (button is ExplorerBarCollapseButton)
            {
                return this.StyleBot.ResolveImageUrl(_collapseImageHoverDefault);
            }
            else
            {
                System.Diagnostics.Trace.Assert(false, "Unknown image button.");
            }

            return string.Empty;
        }
        #endregion // Expandimage/ dot/plus Images

        #region Databinding Object Model
        #region Groups

        ///<summary>
        ///Gets the collection of groups in the WebExplorerBar control.
        ///</summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_WEB_P_Groups")]
		[Editor("Infragistics.Web.UI.Design.HierarchicalCollectionTypeEditor," + AssemblyRef.DesignAssemblyRef, typeof(UITypeEditor))]
        [TypeConverter(typeof(ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ExplorerBarGroupCollection Groups
        {
            get
            {
                // Created on first access and bound to this control. DataBind clears it before the
                // tree rebinds, and InternalTree_NodeBound refills it.
                if (_groups == null)
                {
                    _groups = new ExplorerBarGroupCollection(this);
                }
                return _groups;
            }
        }

        #endregion //Groups

        #region Data properties

        ///<summary>
        ///Gets/Sets the data source for the control to bind to.
        ///</summary>		
        ///<remarks>Contains the data object being used to populate the WebExplorerBar. The default behavior of the WebExplorerBar control is to bind to the first data table even if several are contained in a DataSet. Alternatively, you can indicate which DataTable to use by setting the DataMember property.</remarks>
        public override object DataSource
        {
            // Data source settings belong to the tree, which performs the actual binding and
            // raises NodeBound for every node.
            get { return InternalTree.DataSource; }
            set { InternalTree.DataSource = value; }
        }

        ///<summary>
        ///Gets/Sets the ID of control containing the data source for the control to bind to.
        ///</summary>
        ///<remarks>Used to indicate source control for databinding. The DataSourceID property supersedes DataSource property. This can be used where client provides a bound control outside of the containing page.</remarks>
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_WEB_P_DataSourceID")]
		[DefaultValue("")]
		[Browsable(true)]
        public override string DataSourceID
        {
            get { return InternalTree.DataSourceID; }
            set { InternalTree.DataSourceID = value; }
        }

        ///<summary>
        ///Gets/Sets the mapping between data source values and WebExplorerBar properties. Populated with DataMember elements. Used in conjunction with DataSource based bindings.</summary>
        ///<remarks>Contains the name of the specific list of data within the DataSource to bind to the WebExplorerBar control.</remarks>
        [LocalizedCategory("LC_Data")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedDescription("LD_WEB_P_DataBindings")]
		[Browsable(false)]
        public override Infragistics.Web.UI.Framework.Data.DataBindingCollection DataBindings
        {
            get
            {
                if ( _bindings == null )
                    _bindings = new ExplorerBarDataBindingCollection(  this );

                return _bindings;
            }
        }

        ///<summary>
        ///Gets/Sets the number of levels of nodes to initially bind when binding to a data source.
        ///-1 all levels, 0 binds only the root and its immediate children
        ///</summary>
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_WEB_P_InitialDataBindDepth")]
        [DefaultValue(-1)]
        public int InitialDataBindDepth
        {
            get
            {
                return InternalTree.InitialDataBindDepth;
            }
            set
            {
                InternalTree.InitialDataBindDepth = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal protected DataTreeBindingManager DataBindingManager
        {
            get { return InternalTree.DataBindingManager; }
        }

        ///<summary>
        ///Binds the control and its groups to the data source.
        ///</summary>
        public override void DataBind()
        {
            // With no data source, binding is marked as no longer required and nothing changes:
            // declared groups stay in place.
            object dataSource = this.GetDataSource();
            if (dataSource == null)
            {
                this.RequiresDataBinding = false;
                return;
            }

            if (this.DataBindings == null)
                return;

            // Groups are cleared before the tree binds because InternalTree_NodeBound adds a fresh
            // group or item for every bound node. Without the clear, a rebind would add
            // duplicates.
            this.Groups.Clear();
            this.InternalTree.DataBind();
        }

        #endregion // Data properties

        #region Passthrough Properties

        ///<summary>
        ///Determines width of WebExplorerBar control
        ///</summary>
        public override Unit Width
        {
            // Size, colours, border, tab index, tooltip, access key and font forward to the tree
            // and keep no value of their own.
            get
            {
                return InternalTree.Width;
            }
            set
            {
                InternalTree.Width = value;
            }
        }

        ///<summary>
        ///Determines height of WebExplorerBar control
        ///</summary>
        public override Unit Height
        {
            get
            {
                return InternalTree.Height;
            }
            set
            {
                InternalTree.Height = value;
            }
        }

        ///<summary>
        ///Gets/Sets the duration of the expanding/collapsing of group items, in milliseconds
        ///</summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_WEB_P_AnimationDuration")]
		[DefaultValue(500)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int AnimationDuration
        {
            get
            {
                return InternalTree.AnimationDuration;
            }
            set
            {
                InternalTree.AnimationDuration = value;
            }
        }

        ///<summary>
        ///Determines the easing equation used in expanding/collapsing, if animation enabled
        ///</summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_WEB_P_AnimationEquationType")]
		[DefaultValue(AnimationEquationTypes.EaseInOut)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public AnimationEquationTypes AnimationEquationType
        {
            get
            {
                return InternalTree.AnimationEquationType;
            }
            set
            {
                InternalTree.AnimationEquationType = value;
            }
        }

        ///<summary>
        ///Determines whether the control is enabled.
        ///</summary>
        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                // Enabled, EnableViewState, EnableTheming, SkinID and EnableEmbeddedJavaScript are
                // set on both the bar and the tree, so both stay in step.
                base.Enabled = value;
                InternalTree.Enabled = value;
            }
        }

        ///<summary>
        ///Gets/Sets access key used to focus this control
        ///</summary>
        public override string AccessKey
        {
            get
            {
                return InternalTree.AccessKey;
            }
            set
            {
                InternalTree.AccessKey = value;
            }
        }

        ///<summary>
        ///Gets/Sets foreground color of control
        ///</summary>
        public override Color ForeColor
        {
            get
            {
                return InternalTree.ForeColor;
            }
            set
            {
                InternalTree.ForeColor = value;
            }
        }

        ///<summary>
        ///Gets/Sets background color of control
        ///</summary>
        public override Color BackColor
        {
            get
            {
                return InternalTree.BackColor;
            }
            set
            {
                InternalTree.BackColor = value;
            }
        }

        ///<summary>
        ///Gets/Sets color of border
        ///</summary>
        public override Color BorderColor
        {
            get
            {
                return InternalTree.BorderColor;
            }
            set
            {
                InternalTree.BorderColor = value;
            }
        }

        ///<summary>
        ///Determines style of control border
        ///</summary>
        public override BorderStyle BorderStyle
        {
            get
            {
                return InternalTree.BorderStyle;
            }
            set
            {
                InternalTree.BorderStyle = value;
            }
        }

        ///<summary>
        ///Determines width of control border
        ///</summary>
        public override Unit BorderWidth
        {
            get
            {
                return InternalTree.BorderWidth;
            }
            set
            {
                InternalTree.BorderWidth = value;
            }
        }

        ///<summary>
        ///Determines whether viewstate is maintained
        ///</summary>
        public override bool EnableViewState
        {
            get
            {
                return base.EnableViewState;
            }
            set
            {
                base.EnableViewState = value;
                InternalTree.EnableViewState = value;
            }
        }

        ///<summary>
        ///Gets/Sets whether control is themeable
        ///</summary>
        public override bool EnableTheming
        {
            get
            {
                return base.EnableTheming;
            }
            set
            {
                base.EnableTheming = value;
                InternalTree.EnableTheming = value;
            }
        }

        ///<summary>
        ///Gets/Sets order of tabbing of control
        ///</summary>
        public override short TabIndex
        {
            get
            {
                return InternalTree.TabIndex;
            }
            set
            {
                InternalTree.TabIndex = value;
            }
        }

        ///<summary>
        ///Gets/Sets name of control skin
        ///</summary>
        public override string SkinID
        {
            get
            {
                return base.SkinID;
            }
            set
            {
                base.SkinID = value;
                InternalTree.SkinID = value;
            }
        }

        ///<summary>
        ///Gets/Sets tooltip for control
        ///</summary>
        public override string ToolTip
        {
            get
            {
                return InternalTree.ToolTip;
            }
            set
            {
                InternalTree.ToolTip = value;
            }
        }

        ///<summary>
        ///Determines whether client side scipting is rendered
        ///</summary>
        public override bool EnableEmbeddedJavaScript
        {
            get
            {
                return base.EnableEmbeddedJavaScript;
            }
            set
            {
                base.EnableEmbeddedJavaScript = value;
                InternalTree.EnableEmbeddedJavaScript = value;
            }
        }

        ///<summary>
        ///Gets/Sets control level font settings
        ///</summary>
        public override FontInfo Font
        {
            get
            {
                return InternalTree.Font;
            }
        }

        /// <summary>
        /// Supplies the explorer-bar specific RunBot that backs GroupExpandBehavior,
        /// GroupExpandAction, ItemIndent, MaxGroupHeight, EnableExpandButtons and the button
        /// settings.
        /// </summary>
        protected override RunBot CreateRunBot()
        {
            return new ExplorerBarBot(this);
        }

		#endregion // Passthrough Properties

		#endregion // Databinding Object Model

        #region AutoPostBackFlags

        ///<summary>
        ///Gets a value representing autopostback flags
        ///</summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_EB_P_AutoPostBackFlags")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ExplorerBarAutoPostBackFlags AutoPostBackFlags
        {
            get
            {
                // On first access the flags are created with the current tracking state and linked
                // to this control.
                if (_autoPostBackFlags == null)
                {
                    _autoPostBackFlags = new ExplorerBarAutoPostBackFlags(this.IsTrackingViewState);
                    _autoPostBackFlags.Owner = this;
                    // The tree's click and selection postback flags are copied from the explorer
                    // bar's ItemClick and ItemSelected flags when the object is created.
                    this.InternalTree.AutoPostBackFlags.NodeClick = _autoPostBackFlags.ItemClick;
                    this.InternalTree.AutoPostBackFlags.SelectionChanged = _autoPostBackFlags.ItemSelected;
                }
                return _autoPostBackFlags;
            }
            set
            {
                // An assigned flags object is linked to this control and copied into the tree the
                // same way as a lazily created one.
                _autoPostBackFlags = value;
                _autoPostBackFlags.Owner = this;
                this.InternalTree.AutoPostBackFlags.NodeClick = _autoPostBackFlags.ItemClick;
                this.InternalTree.AutoPostBackFlags.SelectionChanged = _autoPostBackFlags.ItemSelected;
            }
        }
        #endregion // AutoPostBackFlags

        /// <summary>
        /// Specialized property that indicates if the WebExplorerBar object supports the optimized storage mechanism 
        /// that involves storing data in Collection classes. Certain scenarios (such as 'caching') require that 
        /// the object not store data in this optimized fashion.
        /// </summary>		
        /// <remarks>
        /// <p class="note">Make sure that if this property is used to return false under certain scenarios, that the 
        /// opposite scenarios returns true. This will remove the possibility of data loss.</p>
        /// </remarks>
        protected internal override bool IsOptimizeCollectionsStateSupported
        {
            get
            {
                // Fixed at true for this control.
                return true;                
            }
        }
    }
}

#pragma warning restore 1591
