using System;
using System.Web.UI;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.ListControls
{
	/// <summary>
	/// Defines a collection of DropDownItem objects.
	/// </summary>					
	public class DropDownItemCollection : ListItemCollection
	{
        #region Methods
		/// <summary>
		/// Adds a new item to the end of the collection.
		/// </summary>
		/// <param name="item"></param>
        public void Add(DropDownItem item)
		{			
			InternalAdd(item);
			// The collection is marked dirty only while view state is tracked, so items added
			// during initialization are not saved as changes.
			if ( ((IStateManager)this).IsTrackingViewState ) SetDirty();
		}
		/// <summary>
		/// Returns the index of the given item in the collection.
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
        public int IndexOf(DropDownItem item)
		{
			return base.IndexOf(item);
		}
		/// <summary>
		/// Inserts an item in the collection at the specified index.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="item"></param>
        public void Insert(int index, DropDownItem item)
		{
			// Unlike Add, Insert and Remove do not mark the collection dirty.
			this.InternalInsert(index, item);			
		}
		/// <summary>
		/// Returns whether or not the collection contains the given item.
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
        public bool Contains(DropDownItem item)
		{
			return base.Contains(item);
		}
		/// <summary>
		/// Removes the specified item from the collection.
		/// </summary>
		/// <param name="item"></param>
        public void Remove(DropDownItem item)
		{						
			InternalRemove(item);
		} 
        /// <summary>
        /// Returns first item with specified Value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public DropDownItem FindItemByValue(string value)
        {
            for(int i = 0; i < this.Count; i++)
            {                
                // Values are compared ignoring case under the invariant culture, and the first
                // match wins when several items share a value.
                if(this[i].Value.Equals( value, StringComparison.InvariantCultureIgnoreCase ))
                    return this[i];
            }    
            return null;
        }  


        /// <summary>
        /// Gets or sets a DropDownItem at the specified index.
        /// </summary>
        public new DropDownItem this[int index]
        {
            // The cast throws if the slot holds a ListItem that is not a DropDownItem; past the
            // end it returns null.
            get { return (DropDownItem)base[index]; }
            set { base[index] = value; }
        }

        #endregion
    }
}
