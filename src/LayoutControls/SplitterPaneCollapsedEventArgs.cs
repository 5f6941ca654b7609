using System;

namespace Infragistics.Web.UI.LayoutControls
{
    /// <summary>
    /// Event arguments of the <see cref="WebSplitter.PaneCollapsed"/> event. 
    /// </summary>
	public class SplitterPaneCollapsedEventArgs : EventArgs
	{
		
		private SplitterPane _pane;

		/// <summary>
		/// The pane is captured as given and is not checked for null.
		/// </summary>
		internal SplitterPaneCollapsedEventArgs(SplitterPane pane)
		{
			_pane = pane;
		}

        /// <summary>
        /// Returns the <see cref="SplitterPane"/> being collapsed.
        /// </summary>
		public SplitterPane Pane
		{
			get { return _pane; }
		}
	}
}
