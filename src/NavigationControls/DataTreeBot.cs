using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Web.UI;

using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.NavigationControls
{
	/// <summary>
	/// The run bot of the WebDataTree: its scripts, client state and the events that posted client
	/// changes raise.
	/// </summary>
	public class DataTreeBot : NavBot
	{
		#region Member Variables

		/// <summary>
		/// Keys of the queued events that are raised once for all the nodes they concern.
		/// </summary>
		private const string SelectionChangedKey = "SelectionChanged";
		private const string CheckBoxSelectionChangedKey = "CheckBoxSelectionChanged";
		private const string NodeDroppedKey = "NodeDropped";

		private WebDataTree _dataTree;

		/// <summary>
		/// The selected and the checked nodes as they were before the first posted change of each;
		/// null while no such change arrived.
		/// </summary>
		private List<DataTreeNode> _oldSelectedNodes;
		private List<DataTreeNode> _oldCheckedNodes;

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Constructor that takes the IControlMain object.
		/// </summary>
		/// <param name="controlMain">The WebDataTree.</param>
		public DataTreeBot(IControlMain controlMain)
			: base(controlMain)
		{
			_dataTree = controlMain as WebDataTree;
		}

		#endregion //Constructor

		#region Properties

		/// <summary>
		/// The tree has an ajax indicator.
		/// </summary>
		protected override bool SupportsAjaxIndicator
		{
			get { return true; }
		}

		/// <summary>
		/// Set by the client when its node addresses may differ from the server's; the posted
		/// changes are then resolved through the snapshot of the nodes.
		/// </summary>
		protected override bool IsClientStateDirty
		{
			get { return _dataTree.IsClientStateDirty; }
		}

		/// <summary>
		/// Posted changes wait for the data binding when neither view state nor markup gave nodes.
		/// </summary>
		protected override bool DeferLoadPostDataProcessing
		{
			get { return !this.LoadViewStateCalled && _dataTree.Nodes.Count == 0; }
		}

		/// <summary>
		/// The number of positional client properties of the tree.
		/// </summary>
		protected override int PropCount
		{
			get { return (int)WebDataTreeProps.Count; }
		}

		internal List<Pair> EventListInternal
		{
			get { return this.EventList; }
		}

		internal object[] TransactionListsInternal
		{
			get { return this.TransactionLists; }
		}

		#endregion //Properties

		#region Scripts

		/// <summary>
		/// Names the client type of the tree.
		/// </summary>
		protected internal override void PopulateScriptDescriptor(ScriptBehaviorDescriptor descriptor)
		{
			base.PopulateScriptDescriptor(descriptor);

			descriptor.Name = Control.ID;
			descriptor.Type = "Infragistics.Web.UI.WebDataTree";
		}

		/// <summary>
		/// Adds the scripts of the tree and of its nodes after the core scripts.
		/// </summary>
		protected override void RegisterScripts(List<ScriptReference> scriptReferences)
		{
			base.RegisterScripts(scriptReferences);

			scriptReferences.Add(this.ResolveScriptReference(WebDataTreeAssemblyRef.WebDataTreeFolder, WebDataTreeAssemblyRef.WebDataTreeFolder_release, WebDataTreeAssemblyRef.WebDataTree));
			scriptReferences.Add(this.ResolveScriptReference(WebDataTreeAssemblyRef.WebDataTreeFolder, WebDataTreeAssemblyRef.WebDataTreeFolder_release, WebDataTreeAssemblyRef.WebDataTreeNode));
		}

		#endregion //Scripts

		#region Client State

		/// <summary>
		/// The check box mode and the drag and drop switches, which the tree keeps in view state
		/// only, go to the client too: its check boxes and drags follow them.
		/// </summary>
		protected override void SaveClientProperties()
		{
			if (_dataTree.CheckBoxMode != CheckBoxMode.Off)
				this.WriteClientOnlyProperty("chkMode", (int)_dataTree.CheckBoxMode);
			if (_dataTree.DragDropSettings.EnableDragDrop)
				this.WriteClientOnlyProperty("dd", true);
			if (_dataTree.DragDropSettings.AllowDrop)
				this.WriteClientOnlyProperty("drop", true);

			base.SaveClientProperties();
		}

		/// <summary>
		/// The node settings and the node editing settings go to the client as objects.
		/// </summary>
		protected override void SaveClientObjects(ArrayList propertyObjectList)
		{
			propertyObjectList.Add(_dataTree.NodeSettings);
			propertyObjectList.Add(_dataTree.NodeEditing);

			base.SaveClientObjects(propertyObjectList);
		}

		/// <summary>
		/// The nodes go to the client as one collection keyed by their addresses.
		/// </summary>
		protected override void SaveClientCollections(ArrayList collectionList)
		{
			base.SaveClientCollections(collectionList);

			collectionList.Add(_dataTree.AllNodes);
		}

		/// <summary>
		/// Loads the client properties of the nodes from the collection keyed by their addresses.
		/// </summary>
		protected override void LoadClientCollections(object[] data)
		{
			Dictionary<string, object> nodeStates = data == null || data.Length == 0 ? null : data[0] as Dictionary<string, object>;
			if (nodeStates == null)
				return;

			foreach (KeyValuePair<string, object> pair in nodeStates)
			{
				DataTreeNode node = (DataTreeNode)ResolveItem(pair.Key);
				if (node != null)
					node.CallLoadClientProperties(pair.Value as object[]);
			}
		}

		/// <summary>
		/// Takes the snapshot of the nodes by address before the posted node changes are applied.
		/// </summary>
		protected override void LoadClientCollectionsTransactionList(object[] collections)
		{
			this.TakeNodesSnapshot();
			base.LoadClientCollectionsTransactionList(collections);
		}

		/// <summary>
		/// Applies a posted drag and drop: [source addresses, destination address, effect, point],
		/// where the effect is 1 to move and 2 to copy and the point is 0 on, 1 before and 2 after
		/// the destination node.
		/// </summary>
		protected override void LoadAdditionalClientState(object state)
		{
			object[] drop = state as object[];
			if (drop == null || drop.Length < 4 || !(drop[0] is object[]))
				return;

			DataTreeNode dest = (DataTreeNode)ResolveItem(drop[1] as string);
			if (dest == null)
				return;

			this.TakeNodesSnapshot();

			List<DataTreeNode> sourceNodes = new List<DataTreeNode>();
			foreach (object address in (object[])drop[0])
			{
				DataTreeNode node = (DataTreeNode)ResolveItem(address as string);
				if (node != null)
					sourceNodes.Add(node);
			}

			DragDropEffect effect = (DragDropEffect)Convert.ToInt32(drop[2]);
			DragDropPoint point = (DragDropPoint)Convert.ToInt32(drop[3]);

			foreach (DataTreeNode node in sourceNodes)
			{
				DataTreeNode dropped = node;
				if (effect == DragDropEffect.Copy)
					dropped = node.Clone(true);
				else
				{
					// A node cannot be moved into its own subtree.
					if (dest.IsDescendantOf(node))
						continue;
					node.Remove();
				}

				if (point == DragDropPoint.On)
				{
					dest.Nodes.Add(dropped);
					continue;
				}

				// The destination's index is read after the removal, which may have shifted it.
				DataTreeNodeCollection siblings = dest.ParentNode == null ? _dataTree.Nodes : dest.ParentNode.Nodes;
				int index = dest.Index + (point == DragDropPoint.After ? 1 : 0);
				siblings.Add(dropped);
				siblings.Move(dropped, Math.Min(index, siblings.Count - 1));
			}

			this.EventList.Add(new Pair(NodeDroppedKey,
				new DataTreeNodeDroppedEventArgs(_dataTree, sourceNodes, dest, effect, point)));
		}

		/// <summary>
		/// Queues the events of the posted node changes before they are applied.
		/// </summary>
		protected override bool FormatCollectionEvent(NavItem item, int propIndex, object value, bool isAutoPostBack)
		{
			DataTreeNode node = (DataTreeNode)item;

			switch (propIndex)
			{
				case 0:
					// Slot 0 holds the flags; a change of the selected flag changes the selection.
					if (value is int && node.Selected != StateBot.CheckBoolFlag((int)value, ClientUIFlags.Selected) && _oldSelectedNodes == null)
					{
						_oldSelectedNodes = _dataTree.SelectedNodes;
						this.EventList.Add(new Pair(SelectionChangedKey, null));
					}
					break;

				case (int)NavItemProps.Text:
					if (node.Text != (value as string ?? String.Empty))
						this.EventList.Add(new Pair(DataTreeNodeProps.NodeEdited, new DataTreeNodeEventArgs(node)));
					break;

				case (int)DataTreeNodeProps.Expanded:
					bool expanded = value is bool ? (bool)value : (value is int && (int)value == 1);
					if (node.Expanded != expanded)
						this.EventList.Add(new Pair(DataTreeNodeProps.Expanded, new DataTreeNodeEventArgs(node)));
					break;

				case (int)DataTreeNodeProps.CheckState:
					if (value is int && (int)node.CheckState != (int)value && _oldCheckedNodes == null)
					{
						_oldCheckedNodes = this.GetCheckedNodes();
						this.EventList.Add(new Pair(CheckBoxSelectionChangedKey, null));
					}
					break;

				case (int)DataTreeNodeProps.Clicked:
					this.EventList.Add(new Pair(DataTreeNodeProps.Clicked,
						new DataTreeNodeClickEventArgs(node, value is int ? (int)value : 0)));
					break;
			}

			return true;
		}

		/// <summary>
		/// Raises the events queued while the posted changes were loaded.
		/// </summary>
		protected override void RaisePostDataChangedEvent()
		{
			// An edit sent by a nodeEdited callback comes in the posted state too: one TextChanged a node.
			List<DataTreeNode> edited = new List<DataTreeNode>();
			foreach (Pair pair in this.EventList.ToArray())
			{
				if (pair.First is DataTreeNodeProps)
				{
					DataTreeNodeEventArgs args = pair.Second as DataTreeNodeEventArgs;
					switch ((DataTreeNodeProps)pair.First)
					{
						case DataTreeNodeProps.Expanded:
							if (args.Node.Expanded)
								_dataTree.OnNodeExpanded(args);
							else
								_dataTree.OnNodeCollapsed(args);
							break;
						case DataTreeNodeProps.NodeEdited:
							if (!edited.Contains(args.Node))
							{
								edited.Add(args.Node);
								_dataTree.OnTextChanged(args);
							}
							break;
						case DataTreeNodeProps.Clicked:
							// A click, posted or sent by a callback, is raised by the tree's
							// RaisePostBackEvent from the queued event.
							if (_dataTree.HasNodeClick)
								Control.Page.RegisterRequiresRaiseEvent(_dataTree);
							break;
					}
				}
				else if (SelectionChangedKey.Equals(pair.First))
				{
					DataTreeSelectionEventArgs args = new DataTreeSelectionEventArgs();
					args._oldSelectedNodes = _oldSelectedNodes;
					args._newSelectedNodes = _dataTree.SelectedNodes;
					_dataTree.OnSelectionChanged(args);
				}
				else if (CheckBoxSelectionChangedKey.Equals(pair.First))
				{
					DataTreeCheckBoxSelectionEventArgs args = new DataTreeCheckBoxSelectionEventArgs();
					args._oldCheckedNodes = _oldCheckedNodes;
					args._newCheckedNodes = this.GetCheckedNodes();
					_dataTree.OnCheckBoxSelectionChanged(args);
				}
				else if (NodeDroppedKey.Equals(pair.First))
				{
					_dataTree.OnNodeDropped((DataTreeNodeDroppedEventArgs)pair.Second);
				}
			}
		}

		/// <summary>
		/// Keeps every node under the address it has now, so posted changes and the callback
		/// response can refer to the addresses the client knows.
		/// </summary>
		private void TakeNodesSnapshot()
		{
			Dictionary<string, DataTreeNode> snapshot = new Dictionary<string, DataTreeNode>();
			foreach (DataTreeNode node in _dataTree.AllNodes)
				snapshot[node.FullAddress] = node;
			_dataTree.AllNodesSnapshot = snapshot;
		}

		/// <summary>
		/// Reads the check state itself, since the image check boxes are synchronized only at render.
		/// </summary>
		private List<DataTreeNode> GetCheckedNodes()
		{
			List<DataTreeNode> result = new List<DataTreeNode>();
			foreach (DataTreeNode node in _dataTree.AllNodes)
			{
				if (node.CheckState == CheckBoxState.Checked)
					result.Add(node);
			}
			return result;
		}

		#endregion //Client State

		#region Client Rendering

		/// <summary>
		/// Writes the nodes, with their children, as a JSON array for the client to render.
		/// </summary>
		internal void WriteDataTreeJSON(StringBuilder sb, DataTreeNodeCollection nodes)
		{
			sb.Append(RunBot.JavaScriptSerializer.Serialize(this.GetNodesData(nodes)));
		}

		private List<Dictionary<string, object>> GetNodesData(DataTreeNodeCollection nodes)
		{
			List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
			foreach (DataTreeNode node in nodes)
			{
				Dictionary<string, object> data = new Dictionary<string, object>();
				data["adr"] = node.FullAddress;
				data["text"] = node.Text;
				data["value"] = node.Value;
				data["key"] = node.Key;
				data["navigateUrl"] = node.ResolvedNavigateUrl;
				data["target"] = node.Target;
				data["toolTip"] = node.ToolTip;
				data["imageUrl"] = node.ImageUrl;
				data["expanded"] = node.Expanded;
				data["selected"] = node.Selected;
				data["enabled"] = node.Enabled;
				data["checkState"] = (int)node.CheckState;
				data["populate"] = node.IsEmptyParent;
				data["nodes"] = node.HasChildren ? this.GetNodesData(node.Nodes) : new List<Dictionary<string, object>>();
				list.Add(data);
			}
			return list;
		}

		#endregion //Client Rendering

		#region AppStyling

		/// <summary>
		/// Lists the style roles of the tree in the order of WebDataTreeRoles.
		/// </summary>
		protected override Infragistics.Web.UI.Framework.AppStyling.AppStyleInfo AppStyleInfo()
		{
			List<Infragistics.Web.UI.Framework.AppStyling.RoleInfo> infos = new List<Infragistics.Web.UI.Framework.AppStyling.RoleInfo>();
			for (int i = 0; i < (int)WebDataTreeRoles.Count; i++)
			{
				string name = Enum.GetName(typeof(WebDataTreeRoles), i);
				infos.Add(new Infragistics.Web.UI.Framework.AppStyling.RoleInfo(name, i == (int)WebDataTreeRoles.Control ? 0 : -1, null, 0));
			}

			return new Infragistics.Web.UI.Framework.AppStyling.AppStyleInfo("WebDataTree", "ig_datatree.css", "igdt_", infos.ToArray());
		}

		#endregion //AppStyling
	}
}
