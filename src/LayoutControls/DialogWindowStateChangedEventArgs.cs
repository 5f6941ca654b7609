using System;

namespace Infragistics.Web.UI.LayoutControls
{
    /// <summary>
    /// Event arguments for the <see cref="WebDialogWindow.StateChanged"/> event.
    /// </summary>
    public class DialogWindowStateChangedEventArgs : EventArgs
    {
        private DialogWindowState _oldState;
        private DialogWindowState _newState;

        /// <summary>
        /// Both states are fixed when the args are built, so a handler that changes WindowState
        /// does not alter what later handlers read here.
        /// </summary>
        internal DialogWindowStateChangedEventArgs(DialogWindowState oldState, DialogWindowState newState)
        {
            _oldState = oldState;
            _newState = newState;
        }

        /// <summary>
        /// Returns the previous <see cref="WebDialogWindow"/> state.
        /// </summary>
        public DialogWindowState OldState
        {
            get { return _oldState; }
        }

        /// <summary>
        /// Returns the new <see cref="WebDialogWindow"/> state.
        /// </summary>
        public DialogWindowState NewState
        {
            get { return _newState; }
        }
    }
}
