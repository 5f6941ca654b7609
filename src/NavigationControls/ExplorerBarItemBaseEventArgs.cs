using System;
using System.Web.UI;

namespace Infragistics.Web.UI.NavigationControls
{
	/// <summary>
	/// The event arguments for most Explorer Bar events.
	/// </summary>
	public class ExplorerBarItemBaseEventArgs : EventArgs
	{
        #region Members

        private ExplorerBarItemBase _itemBase;
	    /// <summary>
	    /// Protected so that subclasses can read the type; it defaults to Unknown until the
	    /// constructor sets it.
	    /// </summary>
	    protected ExplorerBarItemType _itemType = ExplorerBarItemType.Unknown;

	    #endregion

		#region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ExplorerBarItemBaseEventArgs"/> class.
        /// </summary>
        public ExplorerBarItemBaseEventArgs(ExplorerBarItemBase item, ExplorerBarItemType itemType)
        {
			_itemType = itemType;
        	_itemBase = item;
        }

		#endregion // Constructor
		#region Properties

		/// <summary>
		/// Holds a group, an item or the old selection, depending on the subclass; subclasses
		/// expose it under a typed name.
		/// </summary>
		protected ExplorerBarItemBase ExplorerBarItemBase
		{
			get { return _itemBase; }
		}

		/// <summary>
        /// Gets the type of the item the event was fired for.
		/// </summary>
		public ExplorerBarItemType ItemType
		{
			get { return _itemType; }
		} 

        #endregion

		#region Methods
		/// <summary>
		/// Returns true or false indicating if the ItemType is an ExplorerBarGroup.
		/// </summary>
		/// <returns></returns>
		public bool IsExplorerBarGroup()
		{
			return _itemType == ExplorerBarItemType.ExplorerBarGroup;
		}

		/// <summary>
		/// Returns true or false indicating if the ItemType is an ExplorerBarItem.
		/// </summary>
		/// <returns></returns>
		public bool IsExplorerBarItem()
		{
			return _itemType == ExplorerBarItemType.ExplorerBarItem;
		}
		#endregion Methods
	}
}
