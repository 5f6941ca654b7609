using System;

namespace Infragistics.Web.UI.ListControls
{
	/// <summary>
	/// Contains the event data for item related event.
	/// </summary>
	public class ListItemEventArgs : EventArgs
	{
		private ListItem _item;

		/// <summary>
		/// Initializes a new instance of the <see cref="ListItemEventArgs"/> class.
		/// </summary>
		/// <param name="item">The item that is associated with the event.</param>
		public ListItemEventArgs( ListItem item )
		{
			_item = item;
		}

		/// <summary>
		/// The item that is associated with the event.
		/// </summary>
		public ListItem Item
		{
			get
			{
				return _item;
			}
		}
	}
}
