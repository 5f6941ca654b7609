using System;

namespace Infragistics.Web.UI.LayoutControls
{
    /// <summary>
    /// Event arguments of the <see cref="WebSplitter.PaneSizeChanged"/> event. 
    /// </summary>
	public class SplitterPaneSizeChangedEventArgs : EventArgs
	{
		private SplitterPane _pane;

		/// <summary>
		/// This holds a reference to the pane, so Size reads the pane's current value rather than a
		/// copy taken when the event was raised.
		/// </summary>
		internal SplitterPaneSizeChangedEventArgs(SplitterPane pane)
		{
			_pane = pane;
		}

        /// <summary>
        /// Returns the <see cref="SplitterPane"/> whose <see cref="SplitterPane.Size"/>
        /// has changed.
        /// </summary>
		public SplitterPane Pane
		{
			get { return _pane; }
		}
	}
}
