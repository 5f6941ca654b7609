using System;

namespace Infragistics.Web.UI.NavigationControls
{
    #region EventArgs classes

    /// <summary>
    /// Provides the DataMenuItem instance on an event that is fired.
    /// </summary>
    public class DataMenuItemEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataMenuItemEventArgs"/> class with the default item.
        /// </summary>
        /// <param name="item">DataMenuItem representing the clicked item.</param>
        public DataMenuItemEventArgs( DataMenuItem item )
        {
            // Stored as given. Item returns null if the item passed in was null.
            this._item = item;
        }

        /// <summary>
        /// Gets the DataMenuItem instance representing the clicked item.
        /// </summary>
        public DataMenuItem Item
        {
            get
            {
                return this._item;
            }
        }

        private DataMenuItem _item = null;
    }
    #endregion

	#region WebDataMenuCommandEventArgs

	/// <summary>
	/// Provides and extends the basic <see cref="System.Web.UI.WebControls.CommandEventArgs"/> class by adding <see cref="CommandSource"/> and <see cref="Item"/> properties that provide better forms of getting at information related to the click.
	/// </summary>
    public class WebDataMenuCommandEventArgs : System.Web.UI.WebControls.CommandEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WebDataMenuCommandEventArgs"/> class.
        /// </summary>
        /// <param name="item">The <see cref="DataMenuItem"/> that was clicked.</param>
        /// <param name="commandSource">The actual object that caused the postback. This may or may not be the same object as <see cref="DataMenuItem"/> that was clicked.</param>
        /// <param name="originalArgs">The original <see cref="System.Web.UI.WebControls.CommandEventArgs"/> that were delivered. This is used to initialize the base class</param>
        public WebDataMenuCommandEventArgs( DataMenuItem item, object commandSource, System.Web.UI.WebControls.CommandEventArgs originalArgs ) : base( originalArgs )
        {
            this.item = item;
            this.commandSource = commandSource;
        }

        private object commandSource;
        private DataMenuItem item;

        /// <summary>
        /// Gets the actual object that the event originally came from. This may or may not be the same object as <see cref="Item"/>'s <see cref="DataMenuItem.ParentItem"/> property if the original event bubbled.
        /// </summary>
        public object CommandSource
        {
            get
            {
                return this.commandSource;
            }
        }

        /// <summary>
        /// Gets the <see cref="DataMenuItem"/> that was clicked that caused the <see cref="System.Web.UI.WebControls.CommandEventArgs"/> object to be delivered.
        /// </summary>
        public DataMenuItem Item
        {
            get
            {
                return this.item;
            }
        }
    }

	#endregion // WebDataMenuCommandEventArgs
}
