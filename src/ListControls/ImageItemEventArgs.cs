using System;

namespace Infragistics.Web.UI.ListControls
{
	/// <summary>
	/// EventArgs that expose the ImageItem that is being operated on.
	/// </summary>
	public class ImageItemEventArgs : EventArgs
	{
		private ImageItem _item;

		/// <summary>
		/// Creates a new ImageItemEventArgs
		/// </summary>
		/// <param name="item">The ImageItem that is in the arg</param>
		public ImageItemEventArgs(ImageItem item)
		{
			// The item is stored as given, with no null check.
			_item = item;
		}

		/// <summary>
		/// The ImageItem that is in the args
		/// </summary>
		public ImageItem Item { get { return _item; } }
	}
}
