namespace Infragistics.Web.UI.NavigationControls
{
	/// <summary>
	/// Represents the event arguments for most Explorer Bar events.
	/// </summary>
	public class ExplorerBarGroupEventArgs : ExplorerBarItemBaseEventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ExplorerBarGroupEventArgs"/> class from an existing <see cref="ExplorerBarGroup"/> instance.
		/// </summary>
		/// <param name="group">The explorer bar group.</param>
		public ExplorerBarGroupEventArgs(ExplorerBarGroup group) : base(group, ExplorerBarItemType.ExplorerBarGroup)
		{
		}

		/// <summary>
		/// Gets the instance of the Explorer Bar Group that one or more items 
		/// were a part of when the event was fired.
		/// </summary>
		public ExplorerBarGroup ExplorerBarGroup
		{
			// Returns null if the stored object is not an ExplorerBarGroup.
			get { return base.ExplorerBarItemBase as ExplorerBarGroup; }
		} 
	}
}
