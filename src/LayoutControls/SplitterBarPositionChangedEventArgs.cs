using System;

namespace Infragistics.Web.UI.LayoutControls
{
    /// <summary>
    /// Event arguments of the <see cref="WebSplitter.SplitterBarPositionChanged"/> 
    /// event. 
    /// </summary>
	public class SplitterBarPositionChangedEventArgs : EventArgs
	{
		private SplitterPane _previousPane;
		private SplitterPane _nextPane;

		/// <summary>
		/// The two panes are the ones on either side of the moved bar, held as references into the
		/// splitter's pane collection. Neither is checked for null.
		/// </summary>
		internal SplitterBarPositionChangedEventArgs(SplitterPane previousPane, SplitterPane nextPane)
		{
			_previousPane = previousPane;
			_nextPane = nextPane;
		}

        /// <summary>
        /// Returns the previous <see cref="SplitterPane"/>, as a 
        /// reference to the <see cref="WebSplitter"/>'s <see cref="SplitterPaneCollection"/>. 
        /// </summary>
		public SplitterPane PreviousPane
		{
			get { return _previousPane; }
		}

        /// <summary>
        /// Returns the next <see cref="SplitterPane"/>, as a
        /// reference to the <see cref="WebSplitter"/>'s <see cref="SplitterPaneCollection"/>.
        /// </summary>
		public SplitterPane NextPane
		{
			get { return _nextPane; }
		}
	}
}
