using System;
using System.Web.UI.WebControls;

namespace Infragistics.Web.UI.LayoutControls
{
    /// <summary>
    /// Event arguments for the <see cref="WebDialogWindow.Resized"/> event.
    /// </summary>
    public class DialogWindowResizedEventArgs : EventArgs
    {
        /// <summary>
        /// Values are kept as Unit, so a size may carry any unit type the page used and not only
        /// pixels.
        /// </summary>
        private Unit _oldWidth;
        private Unit _oldHeight;
        private Unit _newWidth;
        private Unit _newHeight;

        /// <summary>
        /// The four sizes are captured once when the event is raised and never change afterwards,
        /// so a handler sees both the old and the new size, even if it resizes the window again.
        /// </summary>
        internal DialogWindowResizedEventArgs(Unit oldWidth, Unit oldHeight, Unit newWidth, Unit newHeight)
        {
            _oldWidth = oldWidth;
            _oldHeight = oldHeight;
            _newWidth = newWidth;
            _newHeight = newHeight;

        }

        /// <summary>
        /// Returns the previous width of the <see cref="WebDialogWindow"/>.
        /// </summary>
        public Unit OldWidth
        {
            get { return _oldWidth; }
        }

        /// <summary>
        /// Returns the previous height of the <see cref="WebDialogWindow"/>.
        /// </summary>
        public Unit OldHeight
        {
            get { return _oldHeight; }
        }

        /// <summary>
        /// Returns the current width of the <see cref="WebDialogWindow"/>.
        /// </summary>
        public Unit NewWidth
        {
            get { return _newWidth; }
        }

        /// <summary>
        /// Returns the current height of the <see cref="WebDialogWindow"/>.
        /// </summary>
        public Unit NewHeight
        {
            get { return _newHeight; }
        }
    }
}
