namespace Infragistics.Web.UI.LayoutControls
{
	/// <summary>
	/// EventArgs for the WebDialogWindow Drag event.
	/// </summary>
	public class DialogWindowMovedEventArgs : System.EventArgs
	{
		/// <summary>
		/// Positions are kept as Unit values, so they keep whatever unit type they were created
		/// with.
		/// </summary>
		System.Web.UI.WebControls.Unit _oldLeft;
		System.Web.UI.WebControls.Unit _oldTop;
        System.Web.UI.WebControls.Unit _newLeft;
        System.Web.UI.WebControls.Unit _newTop;

		internal DialogWindowMovedEventArgs( System.Web.UI.WebControls.Unit oldLeft, System.Web.UI.WebControls.Unit oldTop, System.Web.UI.WebControls.Unit newLeft, System.Web.UI.WebControls.Unit newTop  )
		{
			this._oldLeft = oldLeft;
			this._oldTop  = oldTop;
            this._newLeft = newLeft;
            this._newTop = newTop;
		}
		
        /// <summary>
		/// Gets the left position of the dialog before the drag.
		/// </summary>
		public System.Web.UI.WebControls.Unit OldLeft
		{
			get { return this._oldLeft; }
		}

		/// <summary>
		/// Gets the top position of the dialog before the drag.
		/// </summary>
		public System.Web.UI.WebControls.Unit OldTop
		{
			get { return this._oldTop; }
		}

        /// <summary>
        /// Gets the left position of the dialog after the drag.
        /// </summary>
        public System.Web.UI.WebControls.Unit NewLeft
        {
            get { return this._newLeft; }
        }

        /// <summary>
        /// Gets the top position of the dialog after the drag.
        /// </summary>
        public System.Web.UI.WebControls.Unit NewTop
        {
            get { return this._newTop; }
        }
	}

}
