using System.Web.UI;

namespace Infragistics.Web.UI.NavigationControls
{
	/// <summary>
	/// Represents the event arguments for the <see cref="Infragistics.Web.UI.NavigationControls.WebExplorerBar.ItemClick"/> event.
	/// </summary>
	public class ExplorerBarItemClickEventArgs : ExplorerBarItemBaseEventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ExplorerBarItemClickEventArgs"/> class
		/// from an existing <see cref="ExplorerBarItemBase"/> instance.
		/// </summary>
		/// <param name="item"></param>
		/// <param name="itemType"></param>
		public ExplorerBarItemClickEventArgs(ExplorerBarItemBase item, ExplorerBarItemType itemType) 
			: base(item, itemType)
		{
            
		}

		/// <summary>
		/// Returns the ExplorerBarItemBase object that was clicked.
		/// </summary>
		public ExplorerBarItemBase Item
		{
			// May be a group or an item; check ItemType or the Is methods before casting.
			get { return base.ExplorerBarItemBase; }
		}
	}
}
