using System.Web.UI;

namespace Infragistics.Web.UI.NavigationControls
{
	/// <summary>
	/// Represents the event data for the <see cref="Infragistics.Web.UI.NavigationControls.WebExplorerBar.ItemExpanding"/> and 
	/// <see cref="Infragistics.Web.UI.NavigationControls.WebExplorerBar.ItemCollapsing"/> events.
	/// </summary>
	public class ExplorerBarItemEventArgs : ExplorerBarItemBaseEventArgs
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="ExplorerBarItemEventArgs"/> class 
		/// from an existing <see cref="ExplorerBarItem"/> instance.
		/// </summary>
		/// <param name="item"></param>
		public ExplorerBarItemEventArgs(ExplorerBarItem item)
			: base(item, ExplorerBarItemType.ExplorerBarItem)
		{
		}

		#endregion // Constructor

		#region Properties
		/// <summary>
		/// Gets the instance of the Explorer Bar Item the event was fired for.
		/// </summary>
		public ExplorerBarItem ExplorerBarItem
		{
			// The as-cast returns null when the stored object is not an ExplorerBarItem.
			get { return base.ExplorerBarItemBase as ExplorerBarItem; }
		}
		#endregion Properties
	}
}
