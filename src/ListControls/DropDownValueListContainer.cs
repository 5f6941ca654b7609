using System;
using System.ComponentModel;
using System.Web.UI;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.ListControls
{
	/// <summary>
	/// Defines a collection of <seealso cref="DropDownItem"/> objects belonging to a <seealso cref="Infragistics.Web.UI.ListControls.WebDropDown"/>.
	/// </summary>	
	public class DropDownValueListContainer : ObjectCollection
	{
        #region Fields        
        /// <summary>
        /// These flags are plain fields and are not kept with the collection's stored state.
        /// </summary>
        private bool _readOnly;
		private bool _disabled;		
        #endregion

        #region Properties
        /// <summary>
		/// Gets the readonly state of the drop down.
		/// </summary>
		public bool ReadOnly { get { return _readOnly; } set { _readOnly = value; } }
		/// <summary>
		/// Gets the disabled state of the drop down.
		/// </summary>
		public bool Disabled { get { return _disabled; } set { _disabled = value; } }		
        #endregion

        #region Methods
		/// <summary>
		/// Adds a new item to the end of the collection.
		/// </summary>
        /// <param name="item"></param>
        public void Add(DropDownItem item)		
		{			
            InternalAdd(item);
			// Marked dirty only while view state is being tracked, as in DropDownItemCollection.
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
        #endregion

		protected internal override ICollectionObject CreateCollectionObject(string objectType)
		{
			// Returns no object, so stored entries of this collection are not rebuilt from state.
			return null;
		}
    }
}
