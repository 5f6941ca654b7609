using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Security.Principal;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Web.UI.HtmlControls;

using Infragistics.Web.UI;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.Data;

namespace Infragistics.Web.UI.NavigationControls
{
	/// <summary>
	/// Represents a single node of the WebDataTree.
	/// </summary>
	public class DataTreeNode : NavItem, INamingContainer
	{
		#region Member Variables

		Infragistics.Web.UI.Framework.ImageCheckBox _checkBox;
		bool _isUserDefinedTemplate;

		// Since data tree gets its width calculated from this value being empty, it needs to remain uninitialized.
		Unit _nodeContentsHeight = Unit.Empty;

		#endregion //Member Variables

		#region Client Property Indexes

		/// <summary>
		/// Slot numbers index the client property array, which holds PropCount (20) entries; each
		/// must stay below that and must not collide with slots used by the base class.
		/// </summary>
		private const int ExpandedIndex = 9;
		private const int EditableIndex = 12;
		private const int CssClassIndex = 13;
		private const int SelectedCssClassIndex = 14;
		private const int ActiveCssClassIndex = 15;
		private const int HoverCssClassIndex = 16;
		private const int DisabledCssClassIndex = 17;
		private const int CheckStateIndex = 18;

		#endregion //Client Property Indexes

		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		public DataTreeNode()
			: base()
		{
		}
		#endregion //Constructors

		#region Properties

		#region Public

			#region Client

		/// <summary>
		/// Gets/sets the CSS class for the node.
		/// </summary>
		[DefaultValue("")]
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_DTN_P_CssClass")]
		public String CssClass
		{
			get
			{
				return this.GetValue(CssClassIndex, String.Empty);
			}
			set
			{
				this.SetValue(CssClassIndex, value);
			}
		}

		/// <summary>
		/// Gets/sets the CSS class for the node when selected.
		/// </summary>
		[DefaultValue("")]
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_DTN_P_SelectedCssClass")]
		public String SelectedCssClass
		{
			get
			{
				return this.GetValue(SelectedCssClassIndex, String.Empty);
			}
			set
			{
				this.SetValue(SelectedCssClassIndex, value);
			}
		}

		/// <summary>
		/// Gets/sets the CSS class for the node when selected but does not have focus.
		/// </summary>
		[DefaultValue("")]
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_DTN_P_ActiveCssClass")]
		public String ActiveCssClass
		{
			get
			{
				return this.GetValue(ActiveCssClassIndex, String.Empty);
			}
			set
			{
				this.SetValue(ActiveCssClassIndex, value);
			}
		}

		/// <summary>
		/// Gets/sets the CSS class for the node when under the mouse movement.
		/// </summary>
		[DefaultValue("")]
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_DTN_P_HoverCssClass")]
		public String HoverCssClass
		{
			get
			{
				return this.GetValue(HoverCssClassIndex, String.Empty);
			}
			set
			{
				this.SetValue(HoverCssClassIndex, value);
			}
		}

		/// <summary>
		/// Gets/sets the CSS class for the node when disabled.
		/// </summary>
		[DefaultValue("")]
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_DTN_P_DisabledCssClass")]
		public String DisabledCssClass
		{
			get
			{
				return this.GetValue(DisabledCssClassIndex, String.Empty);
			}
			set
			{
				this.SetValue(DisabledCssClassIndex, value);
			}
		}
		
		/// <summary>
		/// Gets/sets whether the node is expanded on the client.
		/// </summary>
		[DefaultValue(false)]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_DTN_P_Expanded")]
		public bool Expanded
		{
			get
			{
				return this.GetValue(ExpandedIndex, false);
			}
			set
			{
				this.SetValue(ExpandedIndex, value);

				// A node not yet attached to a WebDataTree only stores the flag; single-branch
				// rules and active-node checks need the tree.
				if (this.DataTree == null) return;

				if (this.DataTree.EnableSingleBranchExpand)
				{
					if (value)
					{
						// A level of -1 applies single-branch expansion at every depth; otherwise
						// only nodes at or above that level collapse their siblings.
						if (this.DataTree.SingleBranchExpandLevel == -1 ||
							this.Level <= this.DataTree.SingleBranchExpandLevel)
						{
							// Root nodes have no parent, so their siblings are the tree's
							// top-level collection.
							DataTreeNodeCollection nodes = this.ParentNode == null ? this.DataTree.Nodes : this.ParentNode.Nodes;
							foreach (DataTreeNode node in nodes)
							{
								// Setting a sibling to false re-enters this setter with value
								// false, which takes the collapse path and never recurses into
								// further sibling loops.
								if (node != this) node.Expanded = false;
							}
						}
					}
				}
				// when collapsing, ensure the active node is visible
				if (!value)
					this.DataTree.EnsureActiveVisible( this );
            }
		}

		/// <summary>
		/// Gets/sets whether the node is selected.
		/// </summary>
		[DefaultValue(false)]
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("LD_DTN_P_Selected")]
		public bool Selected
		{
			get
			{
				return this.GetValue(ClientUIFlags.Selected, false, ClientUIFlagType.Boolean);
			}
			set
			{
				// Writing only on change keeps an unchanged selection out of the stored client
				// state.
				if (this.Selected == value) return;

				this.SetValue(ClientUIFlags.Selected, value);
			}
		}

		/// <summary>
		/// Gets the check state of the node.
		/// </summary>
		[DefaultValue(CheckBoxState.Unchecked)]
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("LD_DTN_P_CheckState")]
		public CheckBoxState CheckState
		{
			get
			{
				return (CheckBoxState)GetValue(CheckStateIndex, CheckBoxState.Unchecked);
			}
			set
			{
				this.SetValue(CheckStateIndex, value);
				// The image check box is created lazily, so it is synced only if it already
				// exists; otherwise it picks up CheckState when first created.
				if (_checkBox != null)
					_checkBox.State = value;
			}
		}

		/// <summary>
		/// Gets/sets how the node can be edited on the client.
		/// </summary>
		[DefaultValue(DataTreeNodeEditableProps.Auto)]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_DTN_P_Editable")]
		public DataTreeNodeEditableProps Editable
		{
			get
			{
				return (DataTreeNodeEditableProps)this.GetValue(EditableIndex, DataTreeNodeEditableProps.Auto);
			}
			set
			{
				this.SetValue(EditableIndex, value);
			}
		}

		/// <summary>
		/// Gets/sets whether the node can be dragged by the user.
		/// </summary>
		[DefaultValue(true)]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_DTN_P_Draggable")]
		public bool Draggable
		{
			get
			{
				return this.GetValue(ClientUIFlags.Draggable, true, ClientUIFlagType.DefaultableBoolean);
			}
			set
			{
				// Stored as a DefaultableBoolean rather than bool, so the client can tell an
				// explicit value from the default of true.
				if (this.Draggable == value) return;

				this.SetValue(ClientUIFlags.Draggable, value ? DefaultableBoolean.True : DefaultableBoolean.False);
			}
		}

		/// <summary>
		/// Gets/sets whether the node can receive a drop.
		/// </summary>
		[DefaultValue(true)]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_DTN_P_Droppable")]
		public bool Droppable
		{
			get
			{
				return this.GetValue(ClientUIFlags.Droppable, true, ClientUIFlagType.DefaultableBoolean);
			}
			set
			{
				if (this.Droppable == value) return;

				this.SetValue(ClientUIFlags.Droppable, value ? DefaultableBoolean.True : DefaultableBoolean.False);
			}
		}


			#endregion //Client
			#region Other
				
		/// <summary>
		/// Returns the object that is displaying the check box image.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected internal Infragistics.Web.UI.Framework.ImageCheckBox CheckBox
		{
			get
			{
				if (_checkBox == null)
				{
					// Requires the node to be attached to a tree, since DataTree is dereferenced
					// here; a detached node throws on first access.
					_checkBox = new Infragistics.Web.UI.Framework.ImageCheckBox(this, this.DataTree.RunBot,
						"check", "");
					_checkBox.State = this.CheckState;
				}
				return _checkBox;
			}
		}

		/// <summary>
		/// Returns the data tree.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public WebDataTree DataTree
		{
			get
			{
				return NavControl as WebDataTree;
			}
		}

		/// <summary>
		/// Returns the node prior to this node.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DataTreeNode PreviousNode
		{
			get
			{
				int index = this.Index;
				DataTreeNodeCollection collection;
				// Top-level nodes have no parent, so siblings come from the control's Items; if
				// that is not a DataTreeNodeCollection, collection is null.
				if (this.ParentNode != null)
					collection = this.ParentNode.Nodes;
				else
					collection = this.NavControl.Items as DataTreeNodeCollection;

				// Index 0 is the first sibling and has no predecessor.
				if (index > 0)
					return collection[index - 1];
				return null;
			}
		}

		/// <summary>
		/// Returns the previous node that is visible.
		/// </summary>
		internal DataTreeNode PreviousVisibleNode
		{
			get
			{
				DataTreeNode node = this.PreviousNode;
				// Walks back past hidden siblings only; it never climbs to the parent, so null
				// means no visible earlier sibling at this level.
				while (node != null && node.Visible == false)
					node = node.PreviousNode;

				return node;
			}
		}

		/// <summary>
		/// Returns the node following this node.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DataTreeNode NextNode
		{
			get
			{
				int index = this.Index;
				DataTreeNodeCollection collection;
				if (this.ParentNode != null)
					collection = this.ParentNode.Nodes;
				else
					collection = this.NavControl.Items as DataTreeNodeCollection;

				// Example: with 3 siblings, index 2 is the last and returns null.
				if (index < collection.Count - 1)
					return collection[index + 1];
				return null;
			}
		}

		/// <summary>
		/// Returns the next node this is visible.
		/// </summary>
		internal DataTreeNode NextVisibleNode
		{
			get
			{
				DataTreeNode node = this.NextNode;
				// Like PreviousVisibleNode, stays within one sibling level and returns null when
				// every later sibling is hidden.
				while (node != null && node.Visible == false)
					node = node.NextNode;

				return node;
			}
		}

		/// <summary>
		/// Returns the parent node to this node.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DataTreeNode ParentNode
		{
			get
			{
				return this.ParentItem as DataTreeNode;
			}
		}

		/// <summary>
		/// Returns the child node collection for the current node.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[Browsable(false)]
		public DataTreeNodeCollection Nodes
		{
			get
			{
				// A node not yet attached to a control gets its own child collection so children
				// can be added before it joins a tree; once attached, the inner items come from
				// the framework.
				if (this.NavControl == null && !this.InnerItemsInitialized)
				{
					DataTreeNodeCollection children = new DataTreeNodeCollection();
					this.InitializeReferences(children, this.NavControl, this);
					this.InnerItems = children;
				}

				return (DataTreeNodeCollection)this.InnerItems;
			}
		}

		[DefaultValue(typeof(Unit), "0")]
		[LocalizedCategory("LC_Appearance")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal Unit NodeContentsHeight
		{
			get
			{
				return _nodeContentsHeight;
			}
			set
			{
				_nodeContentsHeight = value;
			}
		}

		#endregion //Other

		#endregion //Public

		#region Protected

		/// <summary>
		/// Returns the address of the node, taking partial callbacks into account.
		/// </summary>
		protected internal override string FullAddress
		{
			get
			{
				// Outside a request, such as at design time, there is no callback state to
				// consult.
				if ( null == System.Web.HttpContext.Current )
					return base.FullAddress;

				if ( !((WebDataTree)this.Owner.ControlMain).IsInsideCallback )
					return base.FullAddress;

				// With view state on, the full tree is rebuilt on the server, so ordinary
				// addresses match the client.
				if ( ((WebDataTree)this.Owner.ControlMain).EnableViewStateInternal )
					return base.FullAddress;

				// In a partial callback the callback node's children are bound as level 0, so
				// their index alone is the address relative to it.
				if ( 0 == this.Level )
					return this.Index.ToString( );

				// If a partial callback is being made due to a node's expansion state change,
				// then the address is built from the callback node's address
				// because that's how it's done on the client side.
				return ((WebDataTree)this.Owner.ControlMain).CallbackNodeAddress + "." + this.Index;
			}
		}

		#endregion //Protected

		#endregion //Properties

		#region Methods

		#region Public

		/// <summary>
		/// Expands all children of this node.
		/// </summary>
		public void ExpandChildren()
		{
			this.Expanded = true;
			foreach (DataTreeNode node in this.Nodes)
			{
				// Recursion descends the entire subtree; with single-branch expand on, expanding
				// each node may collapse its siblings again.
				node.ExpandChildren();
			}
		}

		/// <summary>
		/// Expands all the parent nodes of this node.
		/// </summary>
		public void ExpandAnscestors()
		{
			if (this.ParentNode != null)
			{
				this.ParentNode.Expanded = true;
				// Walks to the root, expanding each ancestor in turn.
				this.ParentNode.ExpandAnscestors();
			}
		}

		/// <summary>
		/// Collapses all the children of this node.
		/// </summary>
		public void CollapseChildren()
		{
			this.Expanded = false;
			foreach (DataTreeNode node in this.Nodes)
			{
				node.CollapseChildren();
			}
		}

		/// <summary>
		/// Collapoes all the ancestors of this node.
		/// </summary>
		public void CollapseAncestors()
		{
			if (this.ParentNode != null)
			{
				this.ParentNode.Expanded = false;
				this.ParentNode.CollapseAncestors();
			}
		}

		/// <summary>
		/// Deletes this node from the tree.
		/// </summary>
		public void Remove()
		{
			// Top-level nodes have no parent and are removed from the tree's own collection
			// instead.
			if (this.ParentNode != null)
			{
				// Held before removal because ParentNode is no longer reachable through this node
				// once it leaves the collection.
				DataTreeNode parent = this.ParentNode;

				// Since we are removing/deleting a child node, we may have to update
				// the parent's check state as well.
				// 
				bool allChecked = true;

				this.ParentNode.Nodes.Remove(this);

				for ( int i = 0; i < parent.Nodes.Count; i++ )
				{
					// Any child still unchecked keeps the parent from being marked checked;
					// partial counts as checked here.
					if ( CheckBoxState.Unchecked == parent.Nodes[i].CheckState )
					{
						allChecked = false;
						break;
					}
				}

				// An emptied parent keeps its current state rather than becoming checked.
				if ( allChecked && parent.Nodes.Count > 0 )
					parent.CheckState = CheckBoxState.Checked;
			}
			else
			{
				((WebDataTree)this.ControlMain).Nodes.Remove(this);
			}
		}

		/// <summary>
		/// Runs the LoadClientProperties.
		/// </summary>
		/// <param name="values">An array of values that represent the node information.</param>
		internal void CallLoadClientProperties(object[] values)
		{
			this.LoadClientProperties(values);
		}

		/// <summary>
		/// Runs the LoadClientBindingProperties.
		/// </summary>
		/// <param name="item"></param>
		internal void CallLoadClientBindingProperties(object[] item)
		{
			// The allocated array is immediately replaced; item is then wrapped so
			// LoadClientProperties receives a single-element array.
			object[] values = new object[20];
			values = item;

			this.CallLoadClientProperties(new object[] { values });
		}

		/// <summary>
		/// Creates a copy of the node.
		/// </summary>
		public override object Clone()
		{
			// The copy is created by the same control so it has the same item type; Nodes is not
			// copied here.
			DataTreeNode result = this.NavControl.CreateItem() as DataTreeNode;
			result.Value = this.Value;
			result.Text = this.Text;
			result.ToolTip = this.ToolTip;
			result.Enabled = this.Enabled;
			result.NavigateUrl = this.NavigateUrl;
			result.Target = this.Target;
			result.CssClass = this.CssClass;
			result.DataItem = this.DataItem;
			result.DataPath = this.DataPath;
			result.Expanded = this.Expanded;
			result.HoverCssClass = this.HoverCssClass;
			result.SelectedCssClass = this.SelectedCssClass;
			result.DisabledCssClass = this.DisabledCssClass;
			result.ActiveCssClass = this.ActiveCssClass;
			result.ImageUrl = this.ImageUrl;
			result.ImageToolTip = this.ImageToolTip;
			result.Key = this.Key;
			result.NavigateUrl = this.NavigateUrl;
			result.Selected = this.Selected;
			result.CheckState = this.CheckState;
			result.Editable = this.Editable;
			result.Visible = this.Visible;
			result.TemplateId = this.TemplateId;
			((IStateManager)result).TrackViewState();
			result.NavControl = this.NavControl;
			result.Draggable = this.Draggable;
			result.Droppable = this.Droppable;
			result.ImageAltText = this.ImageAltText;

			return result;
		}

		/// <summary>
		/// Creates a copy of the node.  Will also create a copy of all child nodes.
		/// </summary>
		public virtual DataTreeNode Clone( bool deepClone )
		{
			DataTreeNode clone = (DataTreeNode)this.Clone( );
			// Each child is added to the clone's collection, then its owner and the collection's
			// control are pointed at the clone so they resolve through it.
			if ( deepClone && this.HasChildren )
			{
				foreach ( DataTreeNode node in this.Nodes ) 
				{
					DataTreeNode child = (DataTreeNode)node.Clone( deepClone );
					clone.Nodes.Add( child );
					child.Owner = clone.Nodes;
					clone.Nodes.ControlMain = clone.ControlMain;
				}
			}

			return clone;
		}

		#endregion //Public

		#region Protected
		/// <summary>
		/// Called to setup the client state flags.
		///		Overriden to set/remove specific flags for certain properties.
		/// </summary>
		protected override void EnsureFlags()
		{
			base.EnsureFlags();

			// Both branches set the flag explicitly so a false value clears a flag that
			// base.EnsureFlags may have set.
			if (this.Selected)
				this.EnsureFlag(ClientUIFlags.Selected, true);
			else
				this.EnsureFlag(ClientUIFlags.Selected, false);

			if (this.Draggable)
				this.EnsureFlag(ClientUIFlags.Draggable, DefaultableBoolean.True);
			else
				this.EnsureFlag(ClientUIFlags.Draggable, DefaultableBoolean.False);

			if (this.Droppable)
				this.EnsureFlag(ClientUIFlags.Droppable, DefaultableBoolean.True);
			else
				this.EnsureFlag(ClientUIFlags.Droppable, DefaultableBoolean.False);
		}
		/// <summary>
		/// Returns the number of client side properties.
		/// </summary>
		protected override int PropCount
		{
			// Must exceed the largest client index above (CheckStateIndex, 18).
			get { return 20; }
		}

		#endregion //Protected

		#endregion Methods

		#region IFragment members

		#region IsUserDefinedTemplate
		/// <summary>
		/// Returns/Sets a boolen Identifying whether to call the LoadClientProperties or Not.
		/// Added for the performance improvement where the LoadClientProperties function is called for the usertemplate, Though the html returns the client
		/// side properties.
		/// </summary>
		internal protected bool IsUserDefinedTemplate
		{
			get
			{
				return _isUserDefinedTemplate;
			}
			set
			{
				_isUserDefinedTemplate = value;
			}
		}
		#endregion //IsUserDefinedTemplate

		#endregion //IFragment members

	}
}
