using System.Collections.Generic;

using Infragistics.Web.UI.Framework.Data;

namespace Infragistics.Web.UI.NavigationControls
{
	/// <summary>
	/// Represents a strongly typed collection of <see cref="ExplorerBarItemBinding"/>
	/// </summary>
	public class ExplorerBarDataBindingCollection : DataBindingCollection
	{
		/// <summary>
		/// Owning control whose internal tree receives a copy of every binding added or removed
		/// here.
		/// </summary>
		private WebExplorerBar _weBar;

		/// <summary>
		/// Initializes a new instance of <see cref="ExplorerBarDataBindingCollection"/> class.
		/// </summary>
		public ExplorerBarDataBindingCollection(WebExplorerBar weBar)
		{
			_weBar = weBar;
		}

		/// <summary>
		/// Adds a <see cref="Infragistics.Web.UI.NavigationControls.ExplorerBarItemBinding"/> object to the collection.
		/// </summary>
		/// <param name="binding"></param>
		public override void Add(DataBinding binding)
		{
			// The local list is updated before the tree. A binding that is not an
			// ExplorerBarItemBinding throws on the cast after it has already been stored here,
			// which leaves the two lists out of step.
			base.Add(binding);
			_weBar.InternalTree.DataBindings.Add((DataTreeNodeBinding)(ExplorerBarItemBinding)binding);
		}

		/// <summary>
		/// Removes a specific <see cref="Infragistics.Web.UI.NavigationControls.ExplorerBarItemBinding"/>
		/// object from the collection.
		/// </summary>
		public override void Remove(DataBinding binding)
		{
			base.Remove(binding);
			// Removed from both lists, in the same order as Add.
			_weBar.InternalTree.DataBindings.Remove((DataTreeNodeBinding)(ExplorerBarItemBinding)binding);
		}
	}
}
