namespace Infragistics.Web.UI.NavigationControls
{
	/// <summary>
	/// Represents the event data for the <see cref="Infragistics.Web.UI.NavigationControls.WebExplorerBar.ItemSelected"/> event.
	/// </summary>
	public class ExplorerBarItemSelectedEventArgs : ExplorerBarItemBaseEventArgs
	{
	    #region Members

		/// <summary>
		/// The new selection is held here, while the old one is held in the base.
		/// </summary>
		ExplorerBarItemBase _newValue;

	    #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ExplorerBarItemSelectedEventArgs"/> class from 
		/// two existing <see cref="ExplorerBarItemBase"/> instances.
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        /// <param name="itemType"></param>
        public ExplorerBarItemSelectedEventArgs(ExplorerBarItemBase oldValue, ExplorerBarItemBase newValue, ExplorerBarItemType itemType)
            : base(oldValue, itemType)
        {
            _newValue = newValue;
        }

        #endregion // Constructor

        #region Methods
		/// <summary>
		/// Returns the old selected ExplorerBarItemBase object.
		/// </summary>
		public ExplorerBarItemBase OldSelectedItem
		{
			// The base field stores the old value, because the constructor passes oldValue to the
			// base.
			get { return base.ExplorerBarItemBase; }
		}

		/// <summary>
		/// Returns the new selected ExplorerBarItemBase object.
		/// </summary>
		public ExplorerBarItemBase NewSelectedItem
		{
			get { return _newValue; }
		} 
        #endregion Methods
    }
}
