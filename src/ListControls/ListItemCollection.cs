using System.Web.UI;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.ListControls 
{
	/// <summary>
	/// Defines a collection of ListItrem objects.
	/// </summary>
	public class ListItemCollection : ObjectCollection, IStateManager
	{
		#region Properties

		#region Protected/Internal
		/// <summary>
		/// Gets the owning list control.
		/// </summary>
		protected internal virtual ListControl ListControl { get { return ControlMain as ListControl; } }
		#endregion

		#endregion

		#region Methods

		#region Protected/Internal
		/// <summary>
		/// Creates a new ListItem.
		/// </summary>
		/// <param name="objectType"></param>
		/// <returns></returns>
		protected internal override ICollectionObject CreateCollectionObject(string objectType)
		{
			// The object type name is ignored; every deserialized entry is created by the owning
			// control.
			return CreateItem();
		}
		/// <summary>
		/// Creates a new ListItem.
		/// </summary>
		/// <returns></returns>
		protected internal ListItem CreateItem()
		{
			// Requires an owning ListControl, because the control decides the concrete item type.
			ListItem item = ListControl.CreateItem() as ListItem;						
			return item;
		}


		/// <summary>
		/// Creates a new ListItem and adds it to the list.
		/// </summary>
		/// <returns></returns>
		protected internal ListItem Add()
		{
			ListItem item = CreateItem();

			InternalAdd( item );
			return item;
		}

        /// <summary>
        /// Moves the item to a new index in the collection.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        protected internal ListItem Move(ListItem item, int index)
        {
            InternalMove(item, index);
            return item;
        }

		/// <summary>
		/// Creates a new ListItem and inserts it into the list.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		protected internal ListItem Insert( int index )
		{
			ListItem item = CreateItem();
			this.InternalInsert( index, item );
			return item;
		}
		/// <summary>
		/// Removes a ListItem from the collection.
		/// </summary>
		/// <param name="item"></param>
		public void Remove( ListItem item )
		{
			// Removing an item that is not in the collection passes -1 to RemoveAt.
			RemoveAt( IndexOf( item ) );
		}

		#endregion
		#endregion

		protected override void OnInsertComplete( int index, object insertedItem )
		{
			base.OnInsertComplete( index, insertedItem );

			ListItem item = insertedItem as ListItem;
			// Ownership is set after the base insert completes, so Index and FullAddress resolve
			// through this collection.
			if ( item != null ) item.Owner = this;
		}
		
		/// <summary>
		/// Removes a ListItem from the Items collection by its index.
		/// </summary>
		/// <param name="index"></param>
		public void RemoveAt( int index )
		{
			base.RemoveAt( index );
		}

        /// <summary>
        /// Gets or sets a ListItem at the specified index.
        /// </summary>
        public ListItem this[int index]
        {
            // An index past the end returns null instead of throwing; a negative index is not
            // guarded.
            get { return index < List.Count ? (ListItem)List[index] : null; }
            set { List[index] = value; }
        }
	}
}
