using System;
using System.Linq;
using System.ComponentModel;
using Infragistics.Web.UI.Framework;
using System.ComponentModel.Design;

namespace Infragistics.Web.UI.ListControls
{
    /// <summary>
    /// A collection of <see cref="ImageItem"/> objects.
    /// </summary>
	[TypeConverter(typeof(CollectionTypeConverter<ImageItem>))]
	[Editor(typeof(CollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
	public class ImageItemCollection : ListItemCollection
    {
        /// <summary>
        /// Adds an ImageItem to the collection.
        /// </summary>
        /// <param name="image">The ImageItem to add</param>
		public void Add(ImageItem image)
		{
            InternalAdd(image);
            // Marking the collection dirty while tracking view state makes the whole collection
            // persist once items are added after initialization.
            if (((System.Web.UI.IStateManager)this).IsTrackingViewState)
                SetDirty();
        }

        /// <summary>
        /// Returns the zero based index of the specified item.
        /// </summary>
		public int IndexOf(ImageItem item)
		{
			return base.IndexOf(item);
		}

        /// <summary>
        /// Inserts an ImageItem at the specified index.
        /// </summary>
        /// <param name="index">Index to insert at</param>
        /// <param name="item">Item to insert</param>
        public void Insert(int index, ImageItem item)
		{
			// Insert and Remove mark the collection dirty, like Add.
			this.InternalInsert(index, item);
            if (((System.Web.UI.IStateManager)this).IsTrackingViewState)
                SetDirty();
		}

        /// <summary>
        /// Returns True if the ImageItemCollection contains the specified ImageItem
        /// </summary>
		public bool Contains(ImageItem item)
		{
			return base.Contains(item);
		}

        /// <summary>
        /// Removes the specified ImageItem from the collection.
        /// </summary>
		public void Remove(ImageItem item)
		{
			this.InternalRemove(item);
            if (((System.Web.UI.IStateManager)this).IsTrackingViewState)
                SetDirty();
		}

        /// <summary>
        /// The ImageItem at the specified index in the collect.
        /// </summary>
		public new ImageItem this[int index]
		{
			get { return (ImageItem)base[index]; }
			// The setter takes any ListItem through the base indexer, while the getter casts to
			// ImageItem.
			set { base[index] = value; }
        }
    }
}
