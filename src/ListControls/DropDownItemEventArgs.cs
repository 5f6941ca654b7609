using System;

namespace Infragistics.Web.UI.ListControls
{
    /// <summary>
    /// Provides information about a DropDownItem that a DropDownItemEventHandler is being invoked for.
    /// </summary>
    public class DropDownItemEventArgs : EventArgs
    {
        private DropDownItem _item;

        /// <summary>
        /// Initializes a new instance of the DropDownItemEventArgs class.
        /// </summary>
        public DropDownItemEventArgs(DropDownItem item)
        {
            // The item is held by reference, so handlers see and can change the live item.
            _item = item;
        }
        /// <summary>
        /// Returns the DropDownItem.
        /// </summary>
        public DropDownItem Item { get { return _item; } }
    }
}
