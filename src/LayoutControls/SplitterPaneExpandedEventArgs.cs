using System;

namespace Infragistics.Web.UI.LayoutControls
{
    /// <summary>
    /// Event arguments of the <see cref="WebSplitter.PaneExpanded"/> event. 
    /// </summary>
	public class SplitterPaneExpandedEventArgs : EventArgs
	{
		private SplitterPane _pane;

		/// <summary>
		/// The pane is stored as passed, and no null check is made.
		/// </summary>
		internal SplitterPaneExpandedEventArgs(SplitterPane pane)
		{
			_pane = pane;
		}

        /// <summary>
        /// Returns the <see cref="SplitterPane"/> being expanded.
        /// </summary>
		public SplitterPane Pane
		{
			get { return _pane; }
		}
	}
}
