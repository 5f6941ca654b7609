using System;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Web.UI.HtmlControls;

using Infragistics.Web.UI;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.NavigationControls
{
	/// <summary>
	/// Represents a collection of DataTreeNode objects.
	/// </summary>
	public class DataTreeNodeCollection : NavItemCollection
	{
		/// <summary>
		/// Returns the related DataTree control.
		/// </summary>
		internal WebDataTree DataTree
		{
			get
			{
				return this.NavControl as WebDataTree;
			}
		}

		/// <summary>
		/// Adds the specified node to the collection.
		/// </summary>
		/// <param name="text">The text of the node to add.</param>
		public DataTreeNode Add(string text)
		{
			DataTreeNode node = (DataTreeNode)this.CreateItem();
			// The node is added before Text is set, so the text is recorded after the node joins
			// the collection's state.
			this.Add(node);
			node.Text = text;
			return node;
		}

		/// <summary>
		/// Adds the specified node to the collection with the specified key.
		/// </summary>
		/// <param name="text">The text of the node to add.</param>
		/// <param name="key">The key value of the node to add.</param>
		public DataTreeNode Add(string text, string key)
		{
			DataTreeNode node = (DataTreeNode)this.CreateItem();
			this.Add(node);
			node.Text = text;
			node.Key = key;
			return node;
		}

		/// <summary>
		/// Adds the specified node to the collection.
		/// </summary>
		/// <param name="item">The DataTreeNode to add.</param>
		public void Add(DataTreeNode item)
		{
			this.InternalAdd(item);
			// Before tracking starts, references are set up later during initialization; once
			// tracking, they must be set now so the new subtree reports to this control.
			if ( ((IStateManager)this).IsTrackingViewState )
				this.InitializeReferences( item );
		}

		/// <summary>
		/// Creates a new instances of a data tree node.
		/// </summary>
		protected internal override HierarchicalUIObject CreateItem()
		{
			// A detached collection cannot ask a control for its item type, so a plain node is
			// made.
			if (this.ControlMain == null)
				return new DataTreeNode();
			return base.CreateItem();
		}

		/// <summary>
		/// Sets the ControlMain and Owner properties of the DataTreeNode as well as it's children.
		/// </summary>
		/// <param name="node"></param>
		internal void InitializeReferences(DataTreeNode node)
		{
			node.ControlMain = this.ControlMain;
			node.Owner = this;
			if (node.HasChildren)
			{
				node.Nodes.ControlMain = this.ControlMain;
				if (node.Nodes._trackingJournal)
				{
					// Journal record that clears the child list, followed by one record per child,
					// so the client rebuilds the subtree in order.
					node.Nodes.ViewStateJournal.AddRecord(-1, "c", null);
				}
				foreach (DataTreeNode child in node.Nodes)
				{
					// Recursion gives every descendant the same ControlMain.
					node.Nodes.InitializeReferences(child);
					if (node.Nodes._trackingJournal)
					{
						node.Nodes.ViewStateJournal.AddRecord(child.Index, "t", child);
					}
				}
			}
		}


		/// <summary>
		/// Adds an array of DataTreeNode objects to the collection.
		/// </summary>
		/// <param name="items">An array of DataTreeNodes to add.</param>
		public void AddRange(DataTreeNode[] items)
		{
			if (items != null)
			{
				foreach (DataTreeNode node in items)
				{
					this.Add(node);
				}
			}
		}

		/// <summary>
		/// Retrieves the DataTreeNode at the specified index.
		/// </summary>
		/// <param name="index">Integer value that corresponds to the index of the DataTreeNode that should be returned.</param>
		public DataTreeNode this[int index]
		{
			get
			{
				return (DataTreeNode)base[index];
			}
			set
			{
				base[index] = value;
			}

		}

		/// <summary>
		/// Inserts the specified DataTreeNode at the specified index within ListItems.
		/// </summary>
		/// <param name="index">The index where the node will be inserted.</param>
		/// <param name="item">The DataTreeNode to insert.</param>
		public void Insert(int index, DataTreeNode item)
		{
			this.InternalInsert(index, item);
			if ( ((IStateManager)this).IsTrackingViewState )
				this.InitializeReferences( item );
		}

		/// <summary>
		/// Move
		/// </summary>
		/// <param name="item"></param>
		/// <param name="index"></param>
		public void Move(DataTreeNode item, int index)
		{
			this.InternalMove(item, index);
		}

		/// <summary>
		/// Returns the index of the specified node within ListItems.
		/// </summary>
		/// <param name="item">The item to find within ListItems.</param>
		public int IndexOf(DataTreeNode item)
		{
			return base.IndexOf(item);
		}

		/// <summary>
		/// Determines whether the specified node appears within ListItems.
		/// </summary>
		/// <param name="item">A DataTreeNode to locate in ListItems.</param>
		public bool Contains(DataTreeNode item)
		{
			// Null is reported as not contained instead of being passed to the base lookup.
			return item != null && base.Contains(item);
		}

		/// <summary>
		/// Removes a specified DataTreeNode from the collection.
		/// </summary>
		/// <param name="item">The DataTreeNode to remove.</param>
		public void Remove(DataTreeNode item)
		{
			// Null is ignored rather than passed to the base removal.
			if (item != null)
			{
				this.InternalRemove(item);
			}
		}

		/// <summary>
		/// Finds the node with the text that matches the specified text.
		/// </summary>
		public DataTreeNode FindNodeByText(string text)
		{
			return (DataTreeNode)this.FindNavItemByText(text);
		}
		
		/// <summary>
		/// Finds the node with the text that matches the specified value.
		/// </summary>
		public DataTreeNode FindNodeByValue(string value)
		{
			return (DataTreeNode)this.FindNavItemByValue(value);
		}

		/// <summary>
		/// Finds the node with with its Key matching the specified key.
		/// </summary>
		public DataTreeNode FindNodeByKey(string key)
		{
			return (DataTreeNode)this.FindNavItemByKey(key);
		}
	}
}
