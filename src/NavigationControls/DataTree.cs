using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Security.Permissions;
using System.ComponentModel.Design;

using Infragistics.Web.UI;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.Data;

[assembly: WebResource(Infragistics.Web.UI.NavigationControls.WebDataTreeAssemblyRef.WebDataTreeFolder + "." + Infragistics.Web.UI.NavigationControls.WebDataTreeAssemblyRef.WebDataTree, "text/javascript")]
[assembly: WebResource(Infragistics.Web.UI.NavigationControls.WebDataTreeAssemblyRef.WebDataTreeFolder + "." + Infragistics.Web.UI.NavigationControls.WebDataTreeAssemblyRef.WebDataTreeNode, "text/javascript")]

namespace Infragistics.Web.UI.NavigationControls
{
    internal class WebDataTreeAssemblyRef
    {
        internal const string WebDataTree = "igWebDataTree.js";
        internal const string WebDataTreeNode = "igWebDataTreeNode.js";

        internal const string WebDataTreeFolder = "Infragistics.Web.UI.NavigationControls.WebDataTree.js";
        internal const string WebDataTreeFolder_release = "Infragistics.Web.UI.NavigationControls.WebDataTree.js_obf";

    }


	#region DataTreeAutoPostBackFlags class
	/// <summary>
	/// Used with the <b>AutoPostBackFlags</b> property.
	/// </summary>
	public class DataTreeAutoPostBackFlags : ObjectBase
	{
		/// <summary>
		/// Each flag is stored under a one letter key; the keys must stay distinct and unchanged,
		/// or saved state would be read into the wrong flag.
		/// </summary>
		private const string NodeClickID = "A";
		private const string NodeEditingTextChangedID = "B";
		private const string SelectionChangedID = "C";
		private const string NodeExpandedID = "D";
		private const string NodeCollapsedID = "E";
		private const string CheckBoxSelectionChangedID = "F";
		private const string NodeAddedID = "G";
		private const string NodeRemovedID = "H";
        private const string NodeDroppedID = "I";


		public DataTreeAutoPostBackFlags(bool trackViewState) : base(trackViewState)
		{
		}

		public DataTreeAutoPostBackFlags() : base()
		{
		}

		#region NodeClick
		/// <summary>
		/// Indicates if a postback should be automatically performed when a node is clicked.
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue(AutoPostBackFlag.Off)]
		[LocalizedDescription("LD_DT_APF_P_NodeClick")]
		public AutoPostBackFlag NodeClick
		{
			get { return (AutoPostBackFlag)base.GetValue(NodeClickID, (int)AutoPostBackFlag.Off); }
			set { base.SetValue(NodeClickID, (int)value); }
		}
		#endregion // NodeClick

		#region NodeEditingTextChanged
		/// <summary>
		/// Indicates if a postback should be automatically performed when the text of a Node changes
		/// on the client.
		/// </summary>
		[DefaultValue(AutoPostBackFlag.Off)]
		[LocalizedDescription("LD_DT_APF_P_NodeEditingTextChanged")]
		[NotifyParentProperty(true)]
		public AutoPostBackFlag NodeEditingTextChanged
		{
			get { return (AutoPostBackFlag)base.GetValue(NodeEditingTextChangedID, (int)AutoPostBackFlag.Off); }
			set { base.SetValue(NodeEditingTextChangedID, (int)value); }
		}
		#endregion // NodeEditingTextChanged

		#region SelectionChanged
		/// <summary>
		/// Indicates if a postback should be automatically performed when the selection of a Node changes
		/// on the client.
		/// </summary>
		[DefaultValue(AutoPostBackFlag.Off)]
		[LocalizedDescription("LD_DT_APF_P_SelectionChanged")]
		[NotifyParentProperty(true)]
		public AutoPostBackFlag SelectionChanged
		{
			get { return (AutoPostBackFlag)base.GetValue(SelectionChangedID, (int)AutoPostBackFlag.Off); }
			set { base.SetValue(SelectionChangedID, (int)value); }
		}
		#endregion // SelectionChanged

		#region CheckBoxSelectionChanged
		/// <summary>
		/// Indicates if a postback should be automatically performed when the selection via the check boxes changed.
		/// </summary>
		[DefaultValue(AutoPostBackFlag.Off)]
		[LocalizedDescription("LD_DT_APF_P_CheckBoxSelectionChanged")]
		[NotifyParentProperty(true)]
		public AutoPostBackFlag CheckBoxSelectionChanged
		{
			get { return (AutoPostBackFlag)base.GetValue(CheckBoxSelectionChangedID, (int)AutoPostBackFlag.Off); }
			set { base.SetValue(CheckBoxSelectionChangedID, (int)value); }
		}
		#endregion // CheckBoxSelectionChanged

		#region NodeExpanded
		/// <summary>
		/// Indicates if a postback should be automatically performed when a node is expanded
		/// on the client.
		/// </summary>
		[DefaultValue(AutoPostBackFlag.Off)]
		[LocalizedDescription("LD_DT_APF_P_NodeExpanded")]
		[NotifyParentProperty(true)]
		public AutoPostBackFlag NodeExpanded
		{
			get { return (AutoPostBackFlag)base.GetValue(NodeExpandedID, (int)AutoPostBackFlag.Off); }
			set { base.SetValue(NodeExpandedID, (int)value); }
		}
		#endregion // NodeExpanded

		#region NodeCollapsed
		/// <summary>
		/// Indicates if a postback should be automatically performed when a Node is collapsed
		/// on the client.
		/// </summary>
		[DefaultValue(AutoPostBackFlag.Off)]
		[LocalizedDescription("LD_DT_APF_P_NodeCollapsed")]
		[NotifyParentProperty(true)]
		public AutoPostBackFlag NodeCollapsed
		{
			get { return (AutoPostBackFlag)base.GetValue(NodeCollapsedID, (int)AutoPostBackFlag.Off); }
			set { base.SetValue(NodeCollapsedID, (int)value); }
		}
		#endregion // NodeCollapsed

		#region NodeAdded
		/// <summary>
		/// Indicates if a postback should be automatically performed when a node is added on the client
		/// using the user interface.
		/// </summary>
		[DefaultValue(AutoPostBackFlag.Off)]
		[LocalizedDescription("LD_DT_APF_P_NodeAdded")]
		[NotifyParentProperty(true)]
		public AutoPostBackFlag NodeAdded
		{
			get { return (AutoPostBackFlag)base.GetValue(NodeAddedID, (int)AutoPostBackFlag.Off); }
			set { base.SetValue(NodeAddedID, (int)value); }
		}
		#endregion // NodeAdded

		#region NodeRemoved
		/// <summary>
		/// Indicates if a postback should be automatically performed when a node is removed on the client
		/// using the user interface.
		/// </summary>
		[DefaultValue(AutoPostBackFlag.Off)]
		[LocalizedDescription("LD_DT_APF_P_NodeRemoved")]
		[NotifyParentProperty(true)]
		public AutoPostBackFlag NodeRemoved
		{
			get { return (AutoPostBackFlag)base.GetValue(NodeRemovedID, (int)AutoPostBackFlag.Off); }
			set { base.SetValue(NodeRemovedID, (int)value); }
		}
		#endregion // NodeRemoved

        #region NodeDropped
        /// <summary>
        /// Indicates if a postback should be automatically performed when a node is dragged in the DataTreeNodeCollection on the client.
        /// </summary>
        [DefaultValue(AutoPostBackFlag.Off)]
        [LocalizedDescription("LD_DT_APF_P_DragDrop")]
        [NotifyParentProperty(true)]
        public AutoPostBackFlag NodeDropped
        {
            get { return (AutoPostBackFlag)base.GetValue(NodeDroppedID, (int)AutoPostBackFlag.Off); }
            set { base.SetValue(NodeDroppedID, (int)value); }
        }
        #endregion // NodeDropped

		#region IsEmpty
		/// <summary>
		/// Indicates if the property bag doesn't have any property values set..
		/// </summary>
		public override bool IsEmpty
		{
			get
			{
				// The flags count as empty only when every postback flag is Off, and the same
				// check runs whenever a new flag is added.
				return NodeClick == AutoPostBackFlag.Off && 
					NodeEditingTextChanged == AutoPostBackFlag.Off && 
					SelectionChanged == AutoPostBackFlag.Off &&  
					NodeExpanded  == AutoPostBackFlag.Off && 
					NodeCollapsed == AutoPostBackFlag.Off && 
					CheckBoxSelectionChanged == AutoPostBackFlag.Off &&
					NodeAdded == AutoPostBackFlag.Off &&
					NodeRemoved == AutoPostBackFlag.Off && 
                    NodeDropped == AutoPostBackFlag.Off;
			}
		}
		#endregion // IsEmpty
	}
	#endregion // DataTreeAutoPostBackFlags class

	#region DataTreeBindingManager class
	/// <summary>
	/// Binding manager that creates and binds the nodes of the data tree.
	/// </summary>
	public class DataTreeBindingManager : HierarchicalBindingManager
	{
		WebDataTree _dataTree;

		public DataTreeBindingManager(WebControl control) : base(control)
		{
			_dataTree = control as WebDataTree;
		}

		protected override NavItemBinding CreateNavItemBinding()
		{
			return new DataTreeNodeBinding((HierarchicalDataBoundControlMain)_dataTree);
		}

		public override Infragistics.Web.UI.Framework.Data.DataBindingCollection DataBindings
		{
			get { return _dataTree.DataBindings; }
		}

		/// <summary>
		/// Re-retrieves and re-binds the data from the dataSource.
		/// </summary>
		/// <param name="dataSource">The datasource object that should be used for the binding.</param>
		public override void DataBind(object dataSource)
		{
			bool isPostBack = false;
			if (_dataTree.Page != null)
				isPostBack = _dataTree.Page.IsPostBack;

			// On an ordinary postback with Ajax and view state on, a tree that is already bound
			// keeps its restored nodes instead of binding again; callbacks and ForceDataBinding
			// still bind.
			if (_dataTree.IsDataBound && !_dataTree.ForceDataBinding && _dataTree.EnableAjax && _dataTree.EnableViewState)
			{
				if (isPostBack && !_dataTree.IsInsideCallback)
				{
					return;
				}
			}
			this.EnableAjax = _dataTree.EnableAjax;

			// The root object is set only once, so binding again keeps the first root.
			if (this.RootWebObject == null)
				this.RootWebObject = _dataTree.RootItem;

			base.DataBind(dataSource);
		}

		protected internal override System.Collections.IList CreateCollection(IDataObject parent)
		{
			// A null parent or the root item maps to the tree's top level nodes, and any other
			// parent to its child nodes.
			if (parent == null || parent is Infragistics.Web.UI.Framework.RootItem)
				return _dataTree.Nodes;

			DataTreeNode node = parent as DataTreeNode;
			return node.Nodes;
		}

		protected internal override IDataObject CreateWebObject(System.Collections.IList collection)
		{
			DataTreeNodeCollection nodes = collection as DataTreeNodeCollection;
			IDataObject data = _dataTree.CallCreateItem();

			// The node is added to its collection here, before binding fills it, so its address is
			// known when OnItemBound raises the tree's node bound event.
			nodes.Add(data as DataTreeNode);

			return data;
		}

		// Let the tree know when we create an object.
		//
		protected internal override void OnItemBound(IDataObject dataObject)
		{
			_dataTree.OnNodeBound(new DataTreeNodeEventArgs(dataObject as DataTreeNode));
		}
	}
	#endregion // DataTreeBindingManager class
}
