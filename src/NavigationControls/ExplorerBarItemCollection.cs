using System.ComponentModel;
using Infragistics.Web.UI;

namespace Infragistics.Web.UI.NavigationControls
{
	/// <summary>
	///  A collection of ExplorerBarItems.
	/// </summary>
	public class ExplorerBarItemCollection : ExplorerBarItemBaseCollection {
		/// <summary>
		/// The owner is the item whose tree node mirrors this collection; Add and Remove depend on
		/// it and fail if it is null.
		/// </summary>
		public ExplorerBarItemCollection(ExplorerBarItemBase owner) {
				_owner = owner;
		}
		[Browsable(false)]
		public ExplorerBarItemBase Owner {
			get {
				return (_owner as ExplorerBarItemBase);
			}
		}

		#region Public Members

		/// <summary>
		///		Gets/sets an item at specific position in the collection.
		/// </summary>
		public	ExplorerBarItem		this[int index] {
			get {
				return base[index] as ExplorerBarItem;
			}
			set {
				base[index] = value;
			}
		}

		/// <summary>
		/// Adds ExplorerBarItem to the end of the collection.
		/// </summary>
		public void Add(ExplorerBarItem item) {
			// The inner tree node is attached before the item enters the collection so that the
			// rendered tree and the item list stay in the same order.
			Owner.TreeNode.Nodes.Add(item.TreeNode);

			base.Add(item);			
		}

		/// <summary>
		/// Creates a ExplorerBarItem before adding it to the end of the collection.
		/// </summary>
		public ExplorerBarItem Add(string text) {
			ExplorerBarItem item = new ExplorerBarItem(text);
			this.Add(item);
			return item;
		}

		/// <summary>
		/// Creates a ExplorerBarItem before adding it to the end of the collection.
		/// </summary>
		public ExplorerBarItem Add(string text, string value) {
			ExplorerBarItem item = new ExplorerBarItem(text, value);
			this.Add(item);
			return item;
		}

		/// <summary>
		/// Creates a ExplorerBarItem before adding it to the end of the collection.
		/// </summary>
		public ExplorerBarItem Add(string text, string value, string navigateUrl, string imageUrl) {
				ExplorerBarItem item = new ExplorerBarItem(text, value, navigateUrl, imageUrl);
				this.Add(item);
				return item;
		}				

		/// <summary>
		/// Removes the item at the specified index from the collection
		/// </summary>
		/// <param name="item"> The item to be removed to the collection.</param>
		public override bool Remove(ExplorerBarItemBase item) {
			// The tree node is removed even when the item turns out not to be in this collection,
			// so the tree can lose a node while this method returns false.
			Owner.TreeNode.Nodes.Remove(item.TreeNode);

			return base.Remove(item);			
		}

		#endregion

		#region Internal Members

		/// <summary>
		/// Used while nodes are bound from data: the tree node already exists in the tree, so only
		/// the item list is updated to avoid adding the node twice.
		/// </summary>
		internal void AddOnNodeBound(ExplorerBarItem item) {
			base.Add(item);
		}
		#endregion
	}
}
