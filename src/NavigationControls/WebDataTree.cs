using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

using System.Web;

using System.Web.UI;
using System.Web.UI.WebControls;

using Infragistics.Web.UI;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.Data;

using System.Drawing.Design;
using System.Web.UI.Design;
using System.IO;
using System.Web.Security;

using System.Web.UI.HtmlControls;

using Infragistics.Web.UI.Framework.AppStyling;


namespace Infragistics.Web.UI.NavigationControls
{
    /// <summary>
    /// Control that shows a hierarchical structure where nodes are constructed from arbitrary block of html/controls.
    /// </summary>
    [UltraLicense("WebDataTree")]
    [LicenseProvider(typeof(Infragistics.Web.UI.Framework.UltraLicenseProvider))]
    [Designer("Infragistics.Web.UI.Design.DataTreeDesigner,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
    [ToolboxData("<{0}:WebDataTree runat=server Width=\"200px\" Height=\"300px\" ></{0}:WebDataTree>")]
    [ToolboxBitmap(typeof(WebDataTree), "WebDataTree.png")]
    [DefaultEvent("NodeClick")]
    [System.Web.UI.PersistChildren(false)]
    [System.Web.UI.ParseChildren(true)]
    public partial class WebDataTree : NavControl, IPostBackEventHandler, INamingContainer, ISupportClientRendering
    {

        #region Private Properties \ Members

        private DataTreeNodeSettings _nodeSettings = null;
        private ClientBindingDataContext _clientBindingDataContext;
        private List<ClientBinding> _clientBindingSettings;

        private bool _isInsideCallback = false;

        private bool _initialized = false;
        
		private bool _isInternalDataBinding=false;
        private bool _isInternalControl = false;
 
        private const string MaxDataBindDepthID = "T9";
        private const string InitialExpandDepthID = "T10";
        private const string InitialDataBindDepthID = "T11";
        private const string NoDataMessageID = "T12";
            
        private const string CollapseImageToolTipID = "T15";
        private const string ExpandImageToolTipID = "T16";
        private const string NodeIndentID = "T17";
        
        private const string CheckBoxModeID = "T18";
        private DataTreeAutoPostBackFlags _autoPostBackFlags;
        private ITemplate _dataLoadingTemplate;
        private TemplateContainer _dataLoadingTemplateContainer;
                
        private ITemplate _noNodesTemplate;
        private TemplateContainer _noNodesTemplateContainer;

        private DragDropSettings _dragDropSetting;

        private bool? _oldEnabled = null;

        private Unit _nodeContentsHeight = Unit.Empty;
        internal string _explorerBarCss = null;

        #endregion // Private Properties \ Members

        #region Events list

		private const string SelectionChangedID="SelectionChanged";
		private const string CheckBoxSelectionChangedID="CheckBoxSelectionChanged";
		private const string NodeBoundID="NodeBound";
		private const string NodeClickID="NodeClick";
		private const string NodeCollapsedID="NodeCollapsed";
		private const string TextChangedID="TextChanged";
		private const string NodeExpandedID="NodeExpanded";
		private const string NodePopulateID="NodePopulateID";
		private const string ItemCommandID="ItemCommand";
		private const string NodeDroppedID="NodeDropped";
        private const string NodeAddedID = "NodeAdded";
        private const string NodeRemovedID = "NodeRemoved";

        #endregion //Events list

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="WebDataTree"/> class 
        /// </summary>
        public WebDataTree()
            : base()
        {

            // Touching Nodes creates the root collection up front, so it exists before any
            // property reads it.
            NavItemCollection ignored = this.Nodes;
            _dragDropSetting = new DragDropSettings(this);
            AllNodesSnapshot = new Dictionary<string, DataTreeNode>();
            this._initialized = true;
        }

        #endregion //Constructor

        #region Base Class Overrides

        /// <summary>
        /// Creates the actual items collection being used by the object.
        /// </summary>
        protected internal override HierarchicalObjectCollection CreateItemsCollection(HierarchicalUIObject item)
        {
            return new DataTreeNodeCollection();
        }

        /// <summary>
        /// Creates an object or an object that derives from HierarchicalCollectionItem based on the collection where it is to be added.
        /// </summary>
        /// <returns></returns>
        protected internal override HierarchicalUIObject CreateItem()
        {
            return new DataTreeNode();
        }

        internal HierarchicalUIObject CallCreateItem()
        {
            return CreateItem();
        }

        /// <summary>
        /// Registers the tree for the control state that keeps its expanded paths.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (this.Page != null && !this.DesignMode)
                this.Page.RegisterRequiresControlState(this);
        }

        /// <summary>
        /// Creates the child controls by ensuring the templates.
        /// </summary>
        protected override void CreateChildControls()
        {
            this.EnsureTemplates();
        }

        /// <summary>
        /// See the browsable: False tag and summary.
        /// </summary>
        protected override RendererBase CreateRenderer()
        {
            if (this.EnableClientRendering && this.DesignMode == false)
                return new DataTreeClientRenderer();

            return new DataTreeRenderer();
        }

        /// <summary>
        /// See the browsable: False tag and summary.
        /// </summary>
        protected override RunBot CreateRunBot()
        {
            return new DataTreeBot(this);
        }

        /// <summary>
        /// See the browsable: False tag and summary.
        /// </summary>
        protected override DataBindingManager CreateDataBindingManager(WebControl control)
        {
            return new DataTreeBindingManager(control);
        }

        internal DataBindingManager CreateDataBindingManagerInternal(WebControl control)
        {
            return this.CreateDataBindingManager(control);
        }


        /// <summary>
        ///  Gets the <see cref="DataTreeBindingManager" /> object used to manage the data binding of the items.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]        
        public DataTreeBindingManager DataBindingManager
        {
            get
            {
                return base.DataBindingManager as DataTreeBindingManager;
            }
        }

        /// <summary>
        /// Clears all the data items.
        /// </summary>
        protected override void ClearDataItems()
        {			
			// Clearing is skipped only when both conditions hold: inside a callback and binding
			// internally. In that case the items already loaded for the populate request must
			// survive the rebind, so the collection is kept; every other bind starts from an empty
			// collection.
			if (!(!_isInsideCallback || !IsInternalDataBinding))
                return;

            this.Items.Clear();
        }

        /// <summary>
        /// See the browsable: False tag and summary.
        /// </summary>
        /// <returns></returns>
        protected override System.Web.UI.DataSourceSelectArguments CreateDataSourceSelectArguments()
        {
            return new DataSourceSelectArguments("");
        }


        /// <summary>
        /// See the browsable: False tag and summary.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // Pushes the tree's disabled state to the top-level nodes, or re-enables them after a
            // postback that changed the tree from disabled (the _OE view state value) to enabled.
            if (!this.Enabled || (this._oldEnabled.HasValue && !this._oldEnabled.Value && this.Enabled))
            {

                foreach (DataTreeNode node in this.Nodes)
                {
                    node.Enabled = this.Enabled;
                }
            }
        }

        #endregion // Base Class Overrides

        #region Properties


        #region Public Properties

        #region Non-browsable

        /// <summary>
        /// Gets a value indicating whether the <see cref="WebDataTree" /> object has been fully initialized.
        /// </summary>
        /// <value><c>true</c> if the <see cref="WebDataTree" /> object has been fully initialized; otherwise, <c>false</c>.</value>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsInitialized
        {
            get
            {
                return this._initialized;
            }
        }

        #endregion // Non-browsable

        #region Data

        /// <summary>
        /// Gets or sets the max depth up to which to data bind rendered nodes.
        /// </summary>
        /// <value>-1 by default, meaning no nodes
        /// will be render-data-bound. A value of or less than 0 means no constraint.
        /// Use <see cref="InitialDataBindDepth"/> to data bind
        /// some of the initial nodes when no data source is set, and
        /// later on use this constraint to limit when dynamically
        /// expanding nodes., and use
        /// <see cref="WebDataTree.NodePopulate"/> event to fill nodes on
        /// expansion dynamically, if they have no children.
        /// </value>
        [LocalizedDescription("LD_DT_P_MaxDataBindDepth")]
        [LocalizedCategory("LC_Data")]
        [DefaultValue(-1)]
        public int MaxDataBindDepth
        {
            get
            {
                return this.RunBot.GetValue(MaxDataBindDepthID, -1);
            }
            set
            {
                this.RunBot.SetValue(MaxDataBindDepthID, value);
            }
        }

        /// <summary>
        /// Gets or sets the expanded depth of the initial tree nodes.
        /// </summary>
        /// <value>-1 by default, meaning no node
        /// will be expanded initially, and 0 means that only top level nodes
        /// will be expanded initially. Use <see cref="InitialDataBindDepth"/>
        /// to control data-binding children of expanded nodes.
        /// </value>
        [LocalizedDescription("LD_DT_P_InitialExpandDepth")]
        [LocalizedCategory("LC_Data")]
        [DefaultValue(-1)]
        public int InitialExpandDepth
        {
            get
            {
                return this.RunBot.GetValue(InitialExpandDepthID, -1);
            }
            set
            {
                this.RunBot.SetValue(InitialExpandDepthID, value);
            }
        }

        /// <summary>
        /// Gets or sets the initial depth for data binding nodes. 
        /// </summary>
        /// <value>-1 by default, meaning that no nodes will be
        /// data bound initially using the data source. Use this property
        /// together with the <see cref="WebDataTree.MaxDataBindDepth">MaxDataBindDepth</see> 
        /// to control the data rendered at certain depth.
        /// </value>
        [LocalizedDescription("LD_DT_P_InitialDataBindDepth")]
        [LocalizedCategory("LC_Data")]
        [DefaultValue(-1)]
        public int InitialDataBindDepth
        {
            get
            {
                return this.RunBot.GetValue(InitialDataBindDepthID, -1);
            }
            set
            {
                this.RunBot.SetValue(InitialDataBindDepthID, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether postback contributed from expanding/shrinking nodes will
        /// be done using ajax.
        /// </summary>
        [LocalizedDescription("LD_DT_P_EnableAjax")]
        [LocalizedCategory("LC_Data")]
        [DefaultValue(true)]
        public bool EnableAjax
        {
            get { return this.RunBot.GetValue((int)WebDataTreeProps.EnableAjax, true); }
            set { this.RunBot.SetValue((int)WebDataTreeProps.EnableAjax, value); }
        }




        #endregion // Data

        #region Behavior

        /// <summary>
        /// Gets or sets a value indicating whether the control is draw with connector lines.
        /// </summary>
        [LocalizedDescription("LD_DT_P_EnableConnectorLines")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(false)]
        public bool EnableConnectorLines
        {
            get { return this.RunBot.GetValue((int)WebDataTreeProps.EnableConnectorLines, false); }
            set { this.RunBot.SetValue((int)WebDataTreeProps.EnableConnectorLines, value); }
        }

        [DefaultValue(false)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [LocalizedDescription("LD_DT_P_EnableWordWrapping")]
        [LocalizedCategory("LC_Appearance")]
        public bool EnableWordWrapping
        {
            get { return this.RunBot.GetValue((int)WebDataTreeProps.EnableWordWrapping, false); }
            set { this.RunBot.SetValue((int)WebDataTreeProps.EnableWordWrapping, value); }
        }

        [DefaultValue(false)]
        [LocalizedDescription("LD_DT_P_EnableHotTracking")]
        [LocalizedCategory("LC_Behavior")]
        public bool EnableHotTracking
        {
            get { return RunBot.GetValue((int)WebDataTreeProps.EnableHotTracking, false); }
            set { RunBot.SetValue((int)WebDataTreeProps.EnableHotTracking, value); }
        }

        #endregion // Behavior

        #region Appearance

        /// <summary>
        /// Gets or sets the node indent in pixels.
        /// </summary>
        /// <value>20 pixels by default.</value>
        [LocalizedDescription("LD_DT_P_NodeIndent")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(20)]
        public int NodeIndent
        {
            get
            {
                return this.RunBot.GetValue(NodeIndentID, 20);
            }
            set
            {
                this.RunBot.SetValue(NodeIndentID, value);
            }
        }

        /// <summary>
        /// Gets or sets the title (tool-tip) of the collapse images, when displayed.
        /// </summary>
        [LocalizedDescription("LD_DT_P_CollapseImageToolTip")]
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDefaultValue("LDV_DT_P_CollapseImageToolTip")]
        public string CollapseImageToolTip
        {
            get
            {
                return this.RunBot.GetValue(CollapseImageToolTipID, SR.GetString("LDV_DT_P_CollapseImageToolTip"));
            }
            set
            {
                this.RunBot.SetValue(CollapseImageToolTipID, value);
            }
        }

        /// <summary>
        /// Gets or sets the title (tool-tip) of the expand images, when displayed.
        /// </summary>
        [LocalizedDescription("LD_DT_P_ExpandImageToolTip")]
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDefaultValue("LDV_DT_P_ExpandImageToolTip")]
        public string ExpandImageToolTip
        {
            get
            {
                return this.RunBot.GetValue(ExpandImageToolTipID, SR.GetString("LDV_DT_P_ExpandImageToolTip"));
            }
            set
            {
                this.RunBot.SetValue(ExpandImageToolTipID, value);
            }
        }

        /// <summary>
        /// Gets or sets a message for the data loading message that can be displayed when
        /// ajax requests informing the user that data is loading.
        /// </summary>
        [LocalizedDescription("LD_DT_P_DataLoadingMessage")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue("")]
        public string DataLoadingMessage
        {
            get
            {
                return this.RunBot.GetValue((int)WebDataTreeProps.DataLoadingMessage, "");
            }
            set
            {
                this.RunBot.SetValue((int)WebDataTreeProps.DataLoadingMessage, value);
            }
        }

        /// <summary>
        /// Gets or sets a template for the data loading message that can be displayed when
        /// ajax requests informing the user that data is loading.
        /// </summary>
        [TemplateContainer(typeof(TemplateContainer))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        [Bindable(false)]
        [LocalizedDescription("LD_DT_P_DataLoadingMessageTemplate")]
        public virtual ITemplate DataLoadingTemplate
        {
            get { return _dataLoadingTemplate; }
            set { _dataLoadingTemplate = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TemplateContainer DataLoadingTemplateContainer
        {
            get
            {
                if (_dataLoadingTemplateContainer == null)
                    _dataLoadingTemplateContainer = new TemplateContainer(this);

                return _dataLoadingTemplateContainer;
            }
        }

        /// <summary>
        /// Gets or sets CSS class for data loading message that can be displayed when
        /// ajax requests informing the user that data is loading.
        /// </summary>
        [LocalizedDescription("LD_DT_P_DataLoadingMessageCssClass")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue("")]
        public string DataLoadingMessageCssClass
        {
            get
            {
                return this.RunBot.GetValue((int)WebDataTreeProps.DataLoadingMessageCssClass, "");
            }
            set
            {
                this.RunBot.SetValue((int)WebDataTreeProps.DataLoadingMessageCssClass, value);
            }
        }


        /// <summary>
        /// Gets or sets the template to use when there are no nodes to display.
        /// </summary>
        [TemplateContainer(typeof(TemplateContainer))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        [Bindable(false)]
        [LocalizedDescription("LD_DT_P_NoNodesTemplate")]
        public virtual ITemplate NoNodesTemplate
        {
            get { return _noNodesTemplate; }
            set { _noNodesTemplate = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TemplateContainer NoNodesTemplateContainer
        {
            get
            {
                if (_noNodesTemplateContainer == null)
                    _noNodesTemplateContainer = new TemplateContainer(this);

                return _noNodesTemplateContainer;
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether expanded images are to be displayed
        /// for the nodes.
        /// </summary>
        [LocalizedDescription("LD_DT_P_EnableExpandImages")]
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(true)]
        public bool EnableExpandImages
        {
            get { return this.RunBot.GetValue((int)WebDataTreeProps.EnableExpandImages, true); }
            set { this.RunBot.SetValue((int)WebDataTreeProps.EnableExpandImages, value); }
        }


        #endregion // Appearance

        #region Selection

		[LocalizedDescription("LD_DT_P_EnableExpandOnClick")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue( false )]
		public bool EnableExpandOnClick
		{
			get{ return this.RunBot.GetValue( (int)WebDataTreeProps.EnableExpandOnClick, false ); }
			set{ this.RunBot.SetValue( (int)WebDataTreeProps.EnableExpandOnClick, value ); }
		}

        /// <summary>
        /// Gets or sets a value that configures whether expanding a node
        /// collapses its sibling nodes.
        /// </summary>
        [LocalizedDescription("LD_DT_P_EnableSingleBranchExpand")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(false)]
        public bool EnableSingleBranchExpand
        {
            get { return this.RunBot.GetValue((int)WebDataTreeProps.EnableSingleBranchExpand, false); }
            set { this.RunBot.SetValue((int)WebDataTreeProps.EnableSingleBranchExpand, value); }
        }


        [LocalizedDescription("LD_DT_P_SingleBranchExpandLevel")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(-1)]
        public int SingleBranchExpandLevel
        {
            get { return this.RunBot.GetValue((int)WebDataTreeProps.SingleBranchExpandLevel, -1); }
            set { this.RunBot.SetValue((int)WebDataTreeProps.SingleBranchExpandLevel, value); }
        }

        /// <summary>
        /// Object defining the behavior of Drag and Drop feature
        /// </summary>
        [LocalizedDescription("LD_DT_P_DragDropSettings")]
        [LocalizedCategory("LC_Behavior")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DragDropSettings DragDropSettings
        {
            get
            {
                return this._dragDropSetting;
            }
        }

        

        internal Dictionary<String, DataTreeNode> AllNodesSnapshot
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether nodes can be selected and how. 
        /// </summary>
		[LocalizedDescription("LD_DT_P_SelectionType")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(NodeSelectionTypes.None)]
		public NodeSelectionTypes SelectionType
		{
			get{ return (NodeSelectionTypes)this.RunBot.GetValue( (int)WebDataTreeProps.NodeSelectionType, (int)NodeSelectionTypes.None ); }
			set{ this.RunBot.SetValue( (int)WebDataTreeProps.NodeSelectionType, value ); }
		}


        #endregion // Selection

        #region Animation

        /// <summary>
        /// Gets or sets the equation type for animation.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(AnimationEquationTypes.None)]
        [LocalizedDescription("LD_DT_P_AnimationEquationType")]
        public AnimationEquationTypes AnimationEquationType
        {
            get { return (AnimationEquationTypes)this.RunBot.GetValue((int)WebDataTreeProps.AnimationEquationType, (int)AnimationEquationTypes.None); }
            set { this.RunBot.SetValue((int)WebDataTreeProps.AnimationEquationType, value); }
        }

        /// <summary>
        /// Milliseconds to take for animation when both expanding and shrinking nodes.
        /// </summary>
        [DefaultValue(1000)]
        [LocalizedDescription("LD_DT_P_AnimationDuration")]
        [LocalizedCategory("LC_Appearance")]
        public int AnimationDuration
        {
            get
            {
                return this.RunBot.GetValue((int)WebDataTreeProps.AnimationDuration, 1000);
            }
            set
            {
                this.RunBot.SetValue((int)WebDataTreeProps.AnimationDuration, value);
            }
        }


        #endregion // Animation


        #endregion // Public Properties

        #region Selected Nodes

       /// <summary>
       /// Depth-first with parents before children, so the result follows tree order.
       /// </summary>
       private void addSelectedNodes(List<DataTreeNode> list, DataTreeNode dtn)
        {
            if (dtn.Selected)
                list.Add(dtn);

            DataTreeNodeCollection dtnc=dtn.Nodes;
            for (int i = 0; i < dtnc.Count; i++)
			{
                addSelectedNodes(list,(DataTreeNode)dtnc.GetItem(i));
			}
        }


        /// <summary>
        /// Gets a List(DataTreeNode) containing the selected nodes.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<DataTreeNode> SelectedNodes
        {
            get
            {
                List<DataTreeNode> result = new List<DataTreeNode>();
                DataTreeNode node;

                for (int i = 0; i < Items.Count; i++)
                {
                    node = (DataTreeNode)Items.GetItem(i);
                    addSelectedNodes(result, node);
                }

                return result;
            }
        }

        /// <summary>
        /// Clears the selection.
        /// </summary>
        public void ClearSelection()
        {
            // The list is collected first and then deselected, so the nodes are not changed while
            // the tree is being walked.
            List<DataTreeNode> selectedNodes = this.SelectedNodes;
            foreach (DataTreeNode node in selectedNodes)
                node.Selected = false;
        }

        #endregion //Selected Nodes

        #region CheckBox and Selection

        /// <summary>
        /// Nodes in the tree that are in the checked state
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<DataTreeNode> CheckedNodes
        {
            get
            {
                List<DataTreeNode> result = new List<DataTreeNode>();
                foreach (DataTreeNode node in this.AllNodes)
                {
                    if (node.CheckBox.State == CheckBoxState.Checked)
                        result.Add(node);
                }

                return result;
            }
        }

        /// <summary>
        /// Defines whether check box should be displayed for a node.
        /// </summary>
        /// <value>Off by default. Possible values are On or Off.</value>
        [LocalizedDescription("LD_DT_P_CheckBoxMode")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(CheckBoxMode.Off)]
        public CheckBoxMode CheckBoxMode
        {
            get { return (CheckBoxMode)this.RunBot.GetValue(CheckBoxModeID, CheckBoxMode.Off); }
            set { this.RunBot.SetValue(CheckBoxModeID, value); }
        }

        /// <summary>
        /// Gets or sets a value that will configure whether the control itself
        /// will handle checking child nodes when a parent node check state
        /// changes, or leave that to the user.
        /// </summary>
        [LocalizedDescription("LD_DT_P_EnableAutoChecking")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(true)]
        public bool EnableAutoChecking
        {
            get
            {
                return this.RunBot.GetValue((int)WebDataTreeProps.EnableAutoChecking, true);
            }
            set
            {
                this.RunBot.SetValue((int)WebDataTreeProps.EnableAutoChecking, value);
            }
        }

        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(typeof(Unit), "0")]
        [Browsable(false)]
        internal Unit NodeContentsHeight
        {
            get { return this._nodeContentsHeight; }
            set
            {
                this._nodeContentsHeight = value;
            }
        }

        #endregion //CheckBox and Selection

        #region ActiveNode, Enabled

        /// <summary>
        /// Gets or sets the active node.
        /// </summary>
        /// <value></value>
        [Browsable(false)]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public DataTreeNode ActiveNode
        {
            get 
            { 
                string full = this.RunBot.GetValue((int)WebDataTreeProps.ActiveNodeAddress, (string)null);
                if (full != null)
                    return (DataTreeNode)ResolveItem( full.Split(',')[0] );

                return null;
            }
            set 
            {
                string full = null;
                
                // A node hidden under a collapsed ancestor is not made active. The setter returns
                // without storing anything, so the previous active node remains.
                if (value != null)
                {
                    full = value.FullAddress;
                    
                    // make sure it is visible...
                    DataTreeNode node = value.ParentNode;
                    while (node != null)
                    {
                        if (!node.Expanded)
                            return;

                        node = node.ParentNode;
                    }

                }

                this.RunBot.SetValue((int)WebDataTreeProps.ActiveNodeAddress, full);
            }
        }

        /// <summary>
        /// Gets or sets a <see cref="T:WebDataTree"/> control's enabled state.
        /// </summary>
        public override bool Enabled
        {
            get { return base.Enabled; }
            set 
            {
                base.Enabled = value;
                foreach (DataTreeNode node in this.Nodes)
                {
                    node.Enabled = value;
                }
            }
        }

        #endregion //ActiveNode, Enabled

        #region AJAX

		[LocalizedDescription("LD_DT_P_AjaxIndicator")]
		[LocalizedCategory("LC_Behavior")]
        [NotifyParentProperty( true )]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public AjaxIndicator AjaxIndicator
        {
            get
            {
                return this.RunBot.AjaxIndicator;
            }
        }

        protected bool ShouldSerializeAjaxIndicator()
        {
            return !this.AjaxIndicator.IsEmpty;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetAjaxIndicator()
        {
            this.AjaxIndicator.Reset();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeAutoPostBackFlags()
        {
            return this._autoPostBackFlags != null && !this._autoPostBackFlags.IsEmpty;
        }

        /// <summary>
        /// Returns object that contains information regarding settings for various events that when fired will cause auto postback.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedDescription("LD_DT_P_AutoPostBackFlags")]
        public DataTreeAutoPostBackFlags AutoPostBackFlags
        {
            get
            {
                if (this._autoPostBackFlags == null)
                    this._autoPostBackFlags = new DataTreeAutoPostBackFlags(this.IsTrackingViewState);

                return this._autoPostBackFlags;
            }
            set
            {
                this._autoPostBackFlags = value;
            }
        }

        /// <summary>
        /// See the browsable: False tag and summary.
        /// </summary>
        [LocalizedDescription("LD_DT_P_EnableClientRendering")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(false)]
        public bool EnableClientRendering
        {
            get
            {
                return this.RunBot.GetValue((int)WebDataTreeProps.EnableClientRendering, false);
            }
            set
            {
                this.RunBot.SetValue((int)WebDataTreeProps.EnableClientRendering, value);
            }
        }

        /// <summary>
        /// Gets or sets the ClientRendering template.
        ///<para>
        ///<b>WARNING: THIS TEMPLATE MUST BE INDEPENDENT OR USE ONLY JAVASCRIPT/JQUERY</b>
        ///</para>
        /// </summary>
        [Browsable(false)]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ITemplate ClientRenderingTemplate { set; get; }
        #endregion //AJAX


        /// <summary>
        /// Data binds the control internally.
        /// </summary>
        /// <remarks>Used by control internally</remarks>
        protected internal void DataBindInternal()
        {
            // The flag lets ClearDataItems tell internal rebinds apart from page binds. If
            // DataBind throws, the flag is not reset.
            this._isInternalDataBinding = true;
            this.DataBind();
            this._isInternalDataBinding = false;
        }

        /// <summary>
        /// Gets a value that indicates if the control is being databound internally
        /// </summary>
        protected internal bool IsInternalDataBinding
        {
            get
            {
                return this._isInternalDataBinding;
            }
        }

        /// <summary>
        /// Gets or sets a flag whether we should be rendering templates in tables. Passed to all rows rendered.
        /// </summary>
        /// <value><c>true</c> if [enable rendering templates in tables]; otherwise, <c>false</c>.</value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(true)]
        internal bool EnableRenderingTemplatesInTables
        {
            get { return this.RunBot.GetValue("dt_tabletemplates", true); }
            set { this.RunBot.SetValue("dt_tabletemplates", value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [client state dirty].
        /// </summary>
        /// <value><c>true</c> if [client state dirty]; otherwise, <c>false</c>.</value>
        [Browsable(false)]
        [DefaultValue(false)]
        internal bool IsClientStateDirty
        {
            get { return this.RunBot.GetValue((int)WebDataTreeProps.IsClientStateDirty, false); }
            set { this.RunBot.SetValue((int)WebDataTreeProps.IsClientStateDirty, value); }
        }

        /// <summary>
        /// Gets or sets a flag whether the control is one of the internal ones (i.e. Pager, Explorer Bar, Tab strip)
        /// </summary>
        /// <value><c>true</c> if this instance is an internal control; otherwise, <c>false</c>.</value>
        [Browsable(false)]
        internal bool IsInternalControl
        {
            get { return this._isInternalControl; }
            set { this._isInternalControl = value; }
        }
        #endregion // Properties

        #region Node Settings

        /// <summary>
        /// Used to configure the nodes style properties.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedDescription("LD_DT_P_NodeSettings")]
        [LocalizedCategory("LC_Behavior")]
        public DataTreeNodeSettings NodeSettings
        {
            get
            {
                if (this._nodeSettings == null)
                    this._nodeSettings = new DataTreeNodeSettings();

                return this._nodeSettings;
            }
        }

        #endregion // Node Settings

        #region Nodes collection

        /// <summary>
        /// Gets or sets the <see cref="DataTreeNode"/> node collection.
        /// </summary>
        /// <value>A new instance of <see cref="DataTreeNodeCollection"/> for the root node of this 
        /// tree, unless changed at design time.</value>
        [LocalizedDescription("LD_DT_P_Nodes")]
        [LocalizedCategory("LC_Behavior")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Editor("Infragistics.Web.UI.Design.HierarchicalCollectionTypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public DataTreeNodeCollection Nodes
        {
            get { return this.Items as DataTreeNodeCollection; }
        }



        /// <summary>
        /// Gets an array of all nodes (that have been instantiated in any way).
        /// </summary>
        /// <value></value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ArrayList AllNodes
        {
            get
            {
                return this.AllItems;
            }
        }


        #endregion // Nodes collection

        #region Post Data and Bubbled Events

        /// <summary>
        /// Data binds the control when required and raises the post data changed events.
        /// </summary>
        protected override void RaisePostDataChangedEvent()
        {
            // Rebinds when binding was requested, or when the tree is not yet bound and its nodes
            // cannot come from view state. That covers an AJAX callback, where nodes must exist
            // before the callback events resolve addresses, and view state being disabled on this
            // control or any ancestor.
            if (this.RequiresDataBinding || (!this.IsDataBound && ((this.EnableAjax && this.IsInsideCallback) || !this.EnableViewStateInternal)))
                this.DataBindInternal();

            // Runs after any rebind so that the posted client changes are applied to nodes that
            // already exist; the other order would resolve addresses against an empty tree.
            this.RunBot.HandleRaisePostDataChangedEvent();
        }

        /// <summary>
        /// Raises the <see cref="ItemCommand"/> event for commands bubbled from node templates.
        /// </summary>
        protected override bool OnBubbleEvent(object source, EventArgs e)
        {
            if (e is CommandEventArgs)
            {
                Control control = source as Control;
                // Starts from the parent, so the command source itself is never taken as the node
                // container.
                control = control.Parent;

                while (control != null)
                {
                    TemplateContainer container = control as TemplateContainer;
                    // Only containers bound to this tree type or unbound are matched, so commands
                    // from a nested control's templates are not treated as this tree's nodes.
                    if (container != null && (container.BindingContainer == null || container.BindingContainer.GetType() == this.GetType()))
                    {
                        DataTreeNode node = (DataTreeNode)ResolveItem(container.ID);
                        // An unresolved container ID stops the search, and the event keeps
                        // bubbling unhandled.
                        if (node == null)
                            break;

                        DataTreeCommandEventArgs args = new DataTreeCommandEventArgs(node, source, e as CommandEventArgs);
                        this.OnItemCommand(args);
                        return true;
                    }

                    control = control.Parent;
                }
            }

            return false;
        }

        #endregion // Post Data and Bubbled Events

        #region Events


        #region ItemCommand

        /// <summary>
        /// Fires when the <see cref="DataTreeNodeTemplateContainer"/>'s control fires it's command event delegate.
        /// </summary>
        [LocalizedDescription("LD_DT_E_ItemCommand")]
        [LocalizedCategory("Data")]
        public event DataTreeCommandEventHandler ItemCommand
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

        /// <summary>
        /// Raises the <see cref="ItemCommand"/> event.
        /// </summary>
        protected internal virtual void OnItemCommand(DataTreeCommandEventArgs e)
        {
            DataTreeCommandEventHandler handler = this.Events[ItemCommandID] as DataTreeCommandEventHandler;
            if (handler != null)
                handler(this, e);
        }

        #endregion // ItemCommand

        #region SelectionChanged

        /// <summary>
        /// Fires when active node and\or <see cref="DataTreeNode">nodes</see> Selected property are changed.
        /// </summary>
        [LocalizedDescription("LD_DT_E_SelectionChanged")]
        public event DataTreeSelectionEventHandler SelectionChanged
        {
            add
            {
                this.Events.AddHandler(SelectionChangedID, value);
            }
            remove
            {
                this.Events.RemoveHandler(SelectionChangedID, value);
            }
        }

        /// <summary>
        /// Raises the <see cref="SelectionChanged" /> event.
        /// </summary>
        protected internal virtual void OnSelectionChanged(DataTreeSelectionEventArgs e)
        {
            DataTreeSelectionEventHandler handler = this.Events[SelectionChangedID] as DataTreeSelectionEventHandler;
            if (handler != null)
                handler(this, e);
        }

        #endregion // SelectionChanged

        #region CheckBoxSelectionChanged

        /// <summary>
        /// Fires when <see cref="DataTreeCheckBox"/> mode is changed from On to Off or <see cref="DataTreeNode.Checked"/>property of the DataTreeNode is being changed.
        /// </summary>
        [LocalizedDescription("LD_DT_E_CheckBoxSelectionChanged")]
        public event DataTreeCheckBoxSelectionEventHandler CheckBoxSelectionChanged
        {
            add
            {
                this.Events.AddHandler(CheckBoxSelectionChangedID, value);
            }
            remove
            {
                this.Events.RemoveHandler(CheckBoxSelectionChangedID, value);
            }
        }

        /// <summary>
        /// Raises the <see cref="CheckBoxSelectionChanged" /> event.
        /// </summary>
        protected internal virtual void OnCheckBoxSelectionChanged(DataTreeCheckBoxSelectionEventArgs e)
        {
            DataTreeCheckBoxSelectionEventHandler handler = this.Events[CheckBoxSelectionChangedID] as DataTreeCheckBoxSelectionEventHandler;
            if (handler != null)
                handler(this, e);
        }

        #endregion // CheckBoxSelectionChanged

        #region NodeBound

        /// <summary>
        /// Fires when a node has been bound to data.
        /// </summary>
        [LocalizedDescription("LD_DT_E_NodeBound")]
        [LocalizedCategory("Data")]
        public event DataTreeNodeEventHandler NodeBound
        {
            add
            {
                this.Events.AddHandler(NodeBoundID, value);
            }
            remove
            {
                this.Events.RemoveHandler(NodeBoundID, value);
            }
        }

        /// <summary>
        /// Raises the <see cref="NodeBound" /> event.
        /// </summary>
        protected internal virtual void OnNodeBound(DataTreeNodeEventArgs e)
        {
            DataTreeNodeEventHandler handler = this.Events[NodeBoundID] as DataTreeNodeEventHandler;
            if (handler != null)
                handler(this, e);
        }

        #endregion // NodeBound

        #region NodeClick

        /// <summary>
        /// Fires when a node is clicked.
        /// </summary>
        [LocalizedDescription("LD_DT_E_NodeClick")]
        public event DataTreeNodeClickEventHandler NodeClick
        {
            add
            {
                this.Events.AddHandler(NodeClickID, value);
            }
            remove
            {
                this.Events.RemoveHandler(NodeClickID, value);
            }
        }

        /// <summary>
        /// Determines whether the <see cref="NodeClick"/> event has any hooked-up event handlers.
        /// </summary>
        protected internal bool HasNodeClick
        {
            get
            {
                return (this.Events[NodeClickID] != null); 
            }
        }
        /// <summary>
        /// Raises the <see cref="NodeClick" /> event.
        /// </summary>
         protected internal virtual void OnNodeClick(DataTreeNodeClickEventArgs e)
        {
            DataTreeNodeClickEventHandler handler = this.Events[NodeClickID] as DataTreeNodeClickEventHandler;
            if (handler != null)
                handler(this, e);
        }

        #endregion // NodeClick

        #region NodeCollapsed

        /// <summary>
        /// Fires when a node has been collapsed to be any less visible.
        /// </summary>
        [LocalizedDescription("LD_DT_E_NodeCollapsed")]
        public event DataTreeNodeEventHandler NodeCollapsed
        {
            add
            {
                this.Events.AddHandler(NodeCollapsedID, value);
            }
            remove
            {
                this.Events.RemoveHandler(NodeCollapsedID, value);
            }
        }

        /// <summary>
        /// Raises the <see cref="NodeCollapsed" /> event.
        /// </summary>
        protected internal virtual void OnNodeCollapsed(DataTreeNodeEventArgs e)
        {
            DataTreeNodeEventHandler handler = this.Events[NodeCollapsedID] as DataTreeNodeEventHandler;
            if (handler != null)
                handler(this, e);
        }

        #endregion // NodeCollapsed

        #region NodeDropped

        /// <summary>
        /// Fires when a node has been dragged and dropped on other node.
        /// </summary>
        [LocalizedDescription("LD_DT_E_NodeDropped")]
        public event DataTreeNodeDroppedEventHandler NodeDropped
        {
            add
            {
                this.Events.AddHandler(NodeDroppedID, value);
            }
            remove
            {
                this.Events.RemoveHandler(NodeDroppedID, value);
            }
        }

        /// <summary>
        /// Determines whether the <see cref="NodeDropped"/> event has any hooked-up event handlers.
        /// </summary>
        protected internal bool HasNodeDropped
        {
            get
            {
                return (this.Events[NodeDroppedID] != null);
            }
        }

        /// <summary>
        /// Raises the <see cref="NodeDropped" /> event.
        /// </summary>
        protected internal virtual void OnNodeDropped(DataTreeNodeDroppedEventArgs e)
        {
            DataTreeNodeDroppedEventHandler handler = this.Events[NodeDroppedID] as DataTreeNodeDroppedEventHandler;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Adding of one or more nodes to the collection
        /// </summary>
        [LocalizedDescription("LD_DT_E_NodeAdded")]
        public event DataTreeNodeAddedEventHandler NodeAdded
        {
            add
            {
                this.Events.AddHandler(NodeAddedID, value);
            }
            remove
            {
                this.Events.RemoveHandler(NodeAddedID, value);
            }
        }

        /// <summary>
        /// Determines whether the <see cref="NodeAdded"/> event has any hooked-up event handlers.
        /// </summary>
        /// <returns></returns>
        protected internal bool HasNodeAdded
        {
            get
            {
                return (this.Events[NodeAddedID] != null);
            }
        }

        /// <summary>
        /// Raises the <see cref="NodeAdded" /> event.
        /// </summary>
        protected internal virtual void OnNodeAdded(DataTreeNodeRangeEventArgs e)
        {
            DataTreeNodeAddedEventHandler handler = this.Events[NodeAddedID] as DataTreeNodeAddedEventHandler;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Removal of one or more nodes from the collection.
        /// </summary>
        [LocalizedDescription("LD_DT_E_NodeRemoved")]
        public event DataTreeNodeRemovedEventHandler NodeRemoved
        {
            add
            {
                this.Events.AddHandler(NodeRemovedID, value);
            }
            remove
            {
                this.Events.RemoveHandler(NodeRemovedID, value);
            }
        }

        /// <summary>
        /// Determines whether the <see cref="NodeRemoved"/> event has any hooked-up event handlers.
        /// </summary>
        protected internal bool HasNodeRemoved
        {
            get
            {
                return (this.Events[NodeRemovedID] != null);
            }
        }

        /// <summary>
        /// Raises the <see cref="NodeRemoved" /> event.
        /// </summary>
        protected internal virtual void OnNodeRemoved(DataTreeNodeRangeEventArgs e)
        {
            DataTreeNodeRemovedEventHandler handler = this.Events[NodeRemovedID] as DataTreeNodeRemovedEventHandler;
            if (handler != null)
                handler(this, e);
        }

        #endregion // NodeDropped

        #region TextChanged

        /// <summary>
        /// Fires when the <see cref="DataTreeNode.Text"/> property changes.
        /// </summary>
        [LocalizedDescription("LD_DT_E_TextChanged")]
        public event DataTreeNodeEventHandler TextChanged
        {
            add
            {
                this.Events.AddHandler(TextChangedID, value);
            }
            remove
            {
                this.Events.RemoveHandler(TextChangedID, value);
            }
        }

        /// <summary>
        /// Raises the <see cref="TextChanged" /> event.
        /// </summary>
        protected internal virtual void OnTextChanged(DataTreeNodeEventArgs e)
        {
            DataTreeNodeEventHandler handler = this.Events[TextChangedID] as DataTreeNodeEventHandler;
            if (handler != null)
                handler(this, e);
        }

        #endregion

        #region NodeExpanded

        /// <summary>
        /// Fires when the node has been expanded to make the content visible.
        /// </summary>
        [LocalizedDescription("LD_DT_E_NodeExpanded")]
        public event DataTreeNodeEventHandler NodeExpanded
        {
            add
            {
                this.Events.AddHandler(NodeExpandedID, value);
            }
            remove
            {
                this.Events.RemoveHandler(NodeExpandedID, value);
            }
        }

        /// <summary>
        /// Raises the <see cref="NodeExpanded" /> event.
        /// </summary>
        protected internal virtual void OnNodeExpanded(DataTreeNodeEventArgs e)
        {
            // With single-branch expand, expanding a node collapses its siblings, at every level
            // when SingleBranchExpandLevel is -1 or else up to that level. Example: with the level
            // set to 1, a node at level 2 leaves its siblings open.
            if ((EnableSingleBranchExpand && e.Node.Expanded) && (SingleBranchExpandLevel == -1 || e.Node.Level <= SingleBranchExpandLevel))
            {
                // Root nodes have no parent node, so their siblings are the tree's top-level
                // Nodes.
                DataTreeNodeCollection nodes = (e.Node.ParentNode == null) ? Nodes : e.Node.ParentNode.Nodes;                
                foreach (DataTreeNode itr in nodes)
                {
                    if (itr != e.Node)
                        itr.Expanded = false;
                }
            }

            DataTreeNodeEventHandler handler = this.Events[NodeExpandedID] as DataTreeNodeEventHandler;
            if (handler != null)
                handler(this, e);
        }

        #endregion // NodeExpanded

        #region NodePopulate

        /// <summary>
        /// Fires when the child nodes of a node are populated on demand.
        /// </summary>
        [LocalizedDescription("LD_DT_E_NodePopulate")]
        public event DataTreeNodeEventHandler NodePopulate
        {
            add
            {
                this.Events.AddHandler(NodePopulateID, value);
            }
            remove
            {
                this.Events.RemoveHandler(NodePopulateID, value);
            }
        }

        /// <summary>
        /// Raises the <see cref="NodePopulate" /> event.
        /// </summary>
        protected internal virtual void OnNodePopulate(DataTreeNodeEventArgs e)
        {
            DataTreeNodeEventHandler handler = this.Events[NodePopulateID] as DataTreeNodeEventHandler;
            if (handler != null)
                handler(this, e);
        }

        #endregion // NodePopulate
        #endregion // Events

        #region Client Side Events

        /// <summary>
        /// Gets or sets the javascript client events.
        /// </summary>
        [LocalizedDescription("LD_DT_P_ClientEvents")]
        [LocalizedCategory("LC_Behavior")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual DataTreeClientEvents ClientEvents
        {
            get { return (DataTreeClientEvents) GetClientEventsObject(); }
        }

        /// <summary>
        /// Overridden. Creates and returns an instance of <see cref="DataTreeClientEvents"/> class.
        /// </summary>
        /// <returns></returns>
        protected override ClientEventsBase CreateClientEvents()
        {
            return new DataTreeClientEvents(this, this.IsTrackingViewState);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeClientEvents()
        {
            return !this.ClientEvents.IsEmpty;
        }



        #endregion //Client Side Events

        #region State

        /// <summary>
        /// Gets a value indicating whether the value is inside callback.
        /// </summary>
        /// <value><c>true</c> if [is inside callback]; otherwise, <c>false</c>.</value>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsInsideCallback
        {
            get
            {
                return _isInsideCallback;
            }
        }
        /// <summary>
        /// Gets the callback node address.
        /// </summary>
        /// <value>The callback node address.</value>
        protected internal string CallbackNodeAddress
        {
            get
            {
                return _callbackNodeAddress;
            }
        }

        /// <summary>
        /// Gets the type of the callback.
        /// </summary>
        /// <value>The type of the callback.</value>
        protected internal string CallbackType
        {
            get
            {
                return _callbackType;
            }
        }


        private string _callbackNodeAddress = null;
        private string _callbackType = null;


        /// <summary>
        /// False when this control or any ancestor has view state disabled.
        /// </summary>
        internal bool EnableViewStateInternal
        {
            get
            {
                Control control = this;

                while (control != null)
                {
                    if (!control.EnableViewState)
                        return false;

                    control = control.Parent;
                }

                return true;
            }
        }
        /// <summary>
        /// See the browsable: False tag and summary.
        /// </summary>
        protected override void CallbackCreated(CallbackObject callbackObject)
        {
            this._isInsideCallback = true;
            // get type...
            if (callbackObject.Context.ContainsKey("type"))
            {
                _callbackType = (string)callbackObject.Context["type"];
                DataTreeNode parentNode = null, node = null;
                string dataPath;
                
                switch (_callbackType)
                {
                    case "populate":
                        _callbackNodeAddress = (string)callbackObject.Context["parent"];
                        dataPath = (string)callbackObject.Context["dataPath"];

                        parentNode = null;

                        // in the event that populate is called prior to the listing being data bound to the node, 
                        // we must instantiate what is needed from ViewState, or when we data bind it is reset to the last saved state.
                        if (this.IsTrackingViewState && this.EnableViewStateInternal)
                        {
                            // Assumes the address sent by the client resolves; a null result here
                            // throws on the next line.
                            parentNode = (DataTreeNode)ResolveItem(_callbackNodeAddress);
                            string fullAddress = parentNode.FullAddress;
                            parentNode.Nodes.Clear();
                        }
                        else
                            parentNode = new CallbackParentNode(this);

                        parentNode.NavControl = this;
                        parentNode.DataPath = dataPath;

                        // Pointing the binding manager at this node makes data binding during the
                        // callback fill only this node's children, not the whole tree.
                        this.DataBindingManager.RootWebObject = parentNode;

                        // Stored so that PopulateExpandedNode, which runs later during
                        // CallbackRender, renders the same node instance.
                        callbackObject.Context["parentNode"] = parentNode;

                        OnNodePopulate(new DataTreeNodeEventArgs(parentNode));
                        break;
                    case "nodeEdited":
                        string address = (string)callbackObject.Context["adr"];

                        node = (DataTreeNode)ResolveItem(address);
                        DataTreeNodeEventArgs e = new DataTreeNodeEventArgs(node);
                        RunBot.EventList.Add(new System.Web.UI.Pair(DataTreeNodeProps.NodeEdited, e));
                        // Returns early; the edit is only queued for RunBot to raise later in the
                        // request.
                        return;
                }
            }
            else if (callbackObject.Context.ContainsKey("eventName"))
            {
                string eventName = (string)callbackObject.Context["eventName"];
                _callbackType = eventName;
                switch (eventName)
                {
                    case NodeClickID:
                        //props1      = node address   
                        //props2      = button clicked   always 0  left button 
                        string nodeAddress = (string)callbackObject.Context["props1"];
                        DataTreeNode dn = (DataTreeNode)ResolveItem(nodeAddress);
                        int buttonClicked = -1;
                        if (callbackObject.Context.ContainsKey("props2"))
                        {
                            string buttonIndex = (string)callbackObject.Context["props2"];
                            // Int32.Parse throws on a non-numeric value; -1 is kept only when
                            // props2 is absent.
                            buttonClicked = System.Int32.Parse(buttonIndex);
                        }
						
						DataTreeNodeClickEventArgs ea = new DataTreeNodeClickEventArgs(dn, buttonClicked);
                        RunBot.EventList.Add(new System.Web.UI.Pair(DataTreeNodeProps.Clicked, ea));
                        break;
                    
                }
               
            }            
        }

        /// <summary>
        /// See the browsable: False tag and summary.
        /// </summary>		
        protected virtual void PopulateExpandedNode(CallbackObject callbackObject)
        {
            DataTreeNode parentNode = (DataTreeNode)callbackObject.Context["parentNode"];

            if (parentNode == null)			
                return;

            // populate child...
            StringWriter writer = new StringWriter();
            HtmlTextWriter htw = new HtmlTextWriter(writer);

            RunBot.InitializeXAttributes();

            DataTreeRenderer renderer = (DataTreeRenderer)this.Renderer;

            renderer.Initialize(htw);

            // DisplayChain comes from the client callback context and is passed to the renderer
            // unchanged.
            renderer.DisplayChain = (string)callbackObject.Context["displayChain"];

            this.InstantiateTemplates(parentNode.Nodes);

            // New children inherit the parent's check state, so expanding a checked parent shows
            // checked children when auto checking is on.
            if (this.CheckBoxMode != CheckBoxMode.Off && this.EnableAutoChecking)
            {
                foreach (DataTreeNode itr in parentNode.Nodes)
				{					
					itr.CheckState = parentNode.CheckState;
				}
            }

            // Client rendering returns the nodes as JSON; otherwise it returns HTML followed by
            // one entry per node of the form ['address',stateArray], so the client can attach
            // state to the rendered markup.
            if (this.EnableClientRendering)
            {
                StringBuilder sb = new StringBuilder();

                // write node(s)...
                ((DataTreeBot)this.RunBot).WriteDataTreeJSON(sb, parentNode.Nodes);

                callbackObject.ReturnList.Add(sb.ToString());
            }
            else
            {
                // write node(s)...
                renderer.RenderNodes(parentNode.Nodes, htw, true);

                callbackObject.ReturnList.Add(writer.ToString());

                // now, send state, if appropriate...
                foreach (DataTreeNode item in parentNode.Nodes)
                {
                    ((IClientState)item).SaveClientProperties();

                    string stateArray = ((IClientState)item).GetClientPropertiesArray();

                    callbackObject.ReturnList.Add("['" + item.FullAddress + "'," + stateArray + "]");
                }
            }
        }

        /// <summary>
        /// Renders the response of a callback.
        /// </summary>
        /// <param name="callbackObject">The callback object.</param>
        protected override void CallbackRender(CallbackObject callbackObject)
        {
            // A populate callback answers with child nodes only; every other callback answers with
            // control state and then the nodes that moved.
            if (this.CallbackType == "populate")
            {
                this.PopulateExpandedNode(callbackObject);
                return;
            }

            // the control state... (this is overridden, and save- adds the current node to it, if appropriate).
            StringBuilder sb = new StringBuilder();
            ((IClientState)this.RunBot).WriteClientState(sb);

            callbackObject.ReturnList.Add(sb.ToString());

            // now, the states of the nodes whose address has changed...
            WebDataTree.DragDropResultItem result;
            // A single instance is reused; each entry is serialized right after its fields are
            // set, so values never leak between entries.
            result = new WebDataTree.DragDropResultItem();

            var jsSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();

            // AllNodesSnapshot maps each node's address at snapshot time to the node. When the
            // node's FullAddress now differs, for example after a drag and drop, the old address,
            // the new address and the client state are sent, so the client can rekey its node.
            foreach (var entry in this.AllNodesSnapshot)
            {
                if (!entry.Key.Equals(entry.Value.FullAddress))
                {
                    ((IClientState)entry.Value).SaveClientProperties();

                    string jsonState = ((IClientState)entry.Value).GetClientPropertiesArray();
                    result.initialAddress = entry.Key;
                    result.newAddress = entry.Value.FullAddress;
                    result.state = jsonState;
                    callbackObject.ReturnList.Add(jsSerializer.Serialize(result));
                }
            }
        }
        [Serializable]
        private struct DragDropResultItem
        { //helper struct for Drag and Drop results
            public string initialAddress;
            public string newAddress;
            public object state;
        }

        #region SaveControlState

        /// <summary>
        /// Used internally to retrieve the control state.
        /// </summary>
        /// <remarks>This property should not used publicly. It is here so that the RunBot.CreateClientState method can use.</remarks>
        protected internal object ControlState
        {
            get
            {
                return this._controlState;
            }
        }

        /// <summary>
        /// Loads the control state and applies it to the nodes.
        /// </summary>
        protected override void LoadControlState(object savedState)
        {
            this._controlState = savedState;

            // When the client state is dirty, the state posted from the client wins and the stored
            // expanded paths are kept for SaveControlState but not applied over it.
            if (this.IsClientStateDirty)
                return;

            this.ApplyControlState();
        }

        private object _controlState;

        /// <summary>
        /// Applies the expanded states stored in the control state to the nodes.
        /// </summary>
        protected void ApplyControlState()
        {
            if (this.ControlState == null)
                return;

            // make certain all the hierarchy is set...
            Pair pair = (Pair)this.ControlState;

            if (pair != null)
            {


                // pair.First holds (address, expanded) pairs and pair.Second holds the active node
                // address, as written by SaveControlState. Addresses that no longer resolve are
                // skipped.
                List<Pair> paths = (List<Pair>)pair.First;
                foreach (Pair item in paths)
                {
					DataTreeNode theNode =  (DataTreeNode)ResolveItem((string)item.First);					
					if ( theNode != null)					
						theNode.Expanded = (bool)item.Second;					
                }

            }
        }

        /// <summary>
        /// See the browsable: False tag and summary.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            if (this.DesignMode)
            {
                ApplyInitialExpandDepth();
            }
            base.Render(writer);
        }

        private void ApplyInitialExpandDepth()
        {
            // We want to fully resolve expanded state of the nodes, specifically if the InitialExpandDepth is set at design time and the 
            // Items collection has not been instantiated until this point...
            if (!this.IsDataBound && this.InitialExpandDepth >= 0 && this.Page.IsPostBack == false)
            {
                foreach (DataTreeNode item in this.AllNodes)
                    if (item.Level <= this.InitialExpandDepth)
                        item.Expanded = true;
            }
        }

        /// <summary>
        /// Makes the given node active when the active node is hidden by a collapsed parent.
        /// </summary>
        /// <value></value>
        protected internal void EnsureActiveVisible(DataTreeNode node)
        {
            // When the active node is hidden by a collapsed ancestor, activation moves to the
            // given node. The ActiveNode setter still refuses that node if it is itself hidden.
            DataTreeNode activeNode = this.ActiveNode;
            if (activeNode != null)
            {
                DataTreeNode parent = activeNode.ParentNode;
                bool isVisible = true;
                while (parent != null)
                {
                    if (!parent.Expanded)
                    {
                        isVisible = false;
                        break;
                    }

                    parent = parent.ParentNode;
                }

                if (!isVisible)
                    this.ActiveNode = node;
                
            }
        }

        /// <summary>
        /// Saves the ControlState for the control and all its child controls.
        /// </summary>        
        protected override object SaveControlState()
        {
            // Applied before saving so design-time InitialExpandDepth expansions are captured in
            // the saved paths on the first request.
            this.ApplyInitialExpandDepth();
            this.IsClientStateDirty = false;

            List<Pair> paths;
            string activeNode = null;

            if (this._controlState != null)
            {
                // get list of paths from existing...

                Pair pair = (Pair)this._controlState;
                paths = (List<Pair>)pair.First;
                activeNode = (string)pair.Second;
            }
            else
            {
                paths = new List<Pair>();
                this._controlState = new Pair(paths, activeNode);
            }

            // A populate callback only adds the expanded node to the paths already saved. The full
            // tree may not exist in that request, so rebuilding the list from AllNodes would lose
            // the other expanded paths.
            if (this.IsInsideCallback && this.CallbackType == "populate")
            {
                paths.Add(new Pair(this.CallbackNodeAddress, true));
            }
            else
            {
                // A full save keeps only expanded nodes that have children. Collapsed nodes are
                // absent and therefore stay collapsed on load.
                paths.Clear();

                foreach (DataTreeNode node in this.AllNodes)
                {
                    if (node.HasChildren && node.Expanded)
                        paths.Add(new Pair(node.FullAddress, node.Expanded));
                }
            }

            return this._controlState;
        }
        #endregion // SaveControlState

        #region Resolve*


        /// <summary>
        /// Resolves the node.
        /// </summary>
        /// <param name="fullAddress">The full address.</param>
        /// <returns></returns>
        /// <remarks>This override of the <b>ResolveItem</b> method strips 
        /// anything after the first comma from the address.
        /// </remarks>
        protected internal override NavItem ResolveItem(string fullAddress)
        {
            // split out the node address from the event ID- if there is one...
            if (fullAddress.Contains(","))
                fullAddress = fullAddress.Split(',')[0];

            return base.ResolveItem(fullAddress);
        }

        #endregion // Resolve*
        #endregion // State

        #region Node Editing

        private DataTreeNodeEditing _nodeEditing;


        
        #endregion // Node Editing

        #region Postback Events

        void IPostBackEventHandler.RaisePostBackEvent(string postArgs)
        {
            DataTreeNodeClickEventArgs e = null;

            // A null argument means the click arrived through a callback, so it is taken from the
            // queued event list. Otherwise the argument has the form "NodeClick:address:button",
            // and Int32.Parse throws on a malformed button value.
            if (postArgs == null)
            {
                foreach (Pair pair in this.RunBot.EventList)
                {
                    if ((pair.First is DataTreeNodeProps) && ((DataTreeNodeProps)pair.First == DataTreeNodeProps.Clicked))
                    {
                        e = pair.Second as DataTreeNodeClickEventArgs;
                        break;
                    }
                }
            }
            else if (postArgs.StartsWith(NodeClickID))
            {
                char[] seperator = new char[] { ':' };
                string[] args = postArgs.Split(seperator);

                DataTreeNode cn = (DataTreeNode)ResolveItem(args[1]);
                int clicked = System.Int32.Parse(args[2]);


                e = new DataTreeNodeClickEventArgs(cn, clicked);

            }

            if (e != null)
                (this).OnNodeClick(e);

        }


        /// <summary>
        /// Contains information pertaining to node editing.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [LocalizedDescription("LD_DT_P_NodeEditing")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedCategory("LC_Behavior")]
        public DataTreeNodeEditing NodeEditing
        {
            get
            {
                if (this._nodeEditing == null)                
                    this._nodeEditing = new DataTreeNodeEditing(this);                
                return this._nodeEditing;
            }
        }

        /// <summary>
        /// See the base class overview.
        /// </summary>
        protected internal override bool IsOptimizeCollectionsStateSupported
        {
            get { return true; }
        }

        #endregion // Postback Events
        #region Saving / Restoring View State

        /// <summary>
        /// Saves the view state.
        /// </summary>
        protected override object SaveViewState()
        {
            // Records the enabled state so that the next request can detect a disabled-to-enabled
            // change in OnPreRender.
            this.ViewState["_OE"] = this.Enabled;

            return base.SaveViewState();
        }


        /// <summary>
        /// Loads the view state.
        /// </summary>
        /// <param name="savedState">State of the saved.</param>
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);

            if (this.ViewState["_OE"] != null)
                this._oldEnabled = (bool)this.ViewState["_OE"];
        }
        #endregion //Saving / Restoring View State
    }

}
