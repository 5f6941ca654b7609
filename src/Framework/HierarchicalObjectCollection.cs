using System;
using System.Collections.Generic;
using Infragistics.Web.UI.Framework;
using System.Web.UI;
using Infragistics.Web.UI.Framework.Data;

namespace Infragistics.Web.UI.Framework
{
    /// <summary>
    /// Abstract class used to specfici types of heirarchical collections.
    /// </summary>
    public abstract class HierarchicalObjectCollection : ObjectCollection
    {
        /// <summary>
        /// The IHierarchicalControlMain or HierarchicalDataBoundControlMain,
        /// which is the <see cref="ControlMain"/> in this ObjectCollection.
        /// </summary>
        protected internal virtual HierarchicalDataBoundControlMain HierarchicalDataBoundControlMain {
            // Null when the control main is not a HierarchicalDataBoundControlMain, so callers
            // such as CreateItem fail with a null reference on a plain ObjectCollection main.
            get {
                return this.ControlMain as HierarchicalDataBoundControlMain;
            }
        }

        /// <summary>
        /// The object type string is ignored; every item this collection recreates comes from
        /// CreateItem, so all children share the type the control main produces.
        /// </summary>
        protected internal override ICollectionObject CreateCollectionObject(string objectType)
        {
            return this.CreateItem();
        }

        /// <summary>
        /// The parent node of this collection
        /// </summary>
        public new HierarchicalUIObject Owner {
            // Null when the collection belongs to something other than a HierarchicalUIObject,
            // such as a root container of another type.
            get {
                return base.Owner as HierarchicalUIObject;
            }
        }

        /// <summary>
        /// Creates a child node of the current type.
        /// The node creator may be overridden in any implementation of IHierarchicalControlMain via the
        /// <see cref="Framework.Data.HierarchicalDataBoundControlMain.CreateItem"/> method.
        /// </summary>
        /// <returns></returns>
        protected internal virtual HierarchicalUIObject CreateItem() {
            // Call overridden CreateItem on Main so it is not necessary to override this method.
            HierarchicalUIObject item = this.HierarchicalDataBoundControlMain.CreateItem();

            return item;
        }

        /// <summary>
        /// Add a new HierarchicalUIObject to the collection
        /// </summary>
        protected internal HierarchicalUIObject Add()
        {
            // The item is created before it joins the collection; its Owner is set by
            // OnInsertComplete, not here.
            HierarchicalUIObject item = this.CreateItem();

            this.InternalAdd(item);

            return item;
        }

        /// <summary>
        /// Moves a HierarchicalUIObject to a new location in the collection
        /// </summary>
        protected internal HierarchicalUIObject Move(HierarchicalUIObject item, int index)
        {
            // The same instance is returned so calls can be chained; whether an item not in the
            // collection is accepted depends on InternalMove.
            this.InternalMove(item, index);
            return item;
        }

        /// <summary>
        /// Insert a new HierarchicalUIObject into the collection at a specific index
        /// </summary>
        protected internal HierarchicalUIObject Insert(int index)
        {
            HierarchicalUIObject item = this.CreateItem();

            // Item creation happens first, so an out-of-range index fails after the control main
            // has already built an item.
            this.InternalInsert(index, item);

            return item;
        }

        /// <summary>
        /// Removes a HierarchicalUIObject from the collection if it exists in the collection
        /// </summary>
        public void Remove(HierarchicalUIObject item)
        {
            // A missing or null item gives a negative index and the call does nothing, so removing
            // twice is harmless.
            int index = this.IndexOf(item);
            if (index >= 0)
            {
                base.RemoveAt(index);
            }
        }

        /// <summary>
        /// Sets the owner of the inserted item.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="insertedItem"></param>
        protected override void OnInsertComplete(int index, object insertedItem) {
            // The base runs first, then the owner link is set; items that are not
            // HierarchicalUIObject keep whatever owner they had.
            base.OnInsertComplete(index, insertedItem);

            HierarchicalUIObject uiObj = insertedItem as HierarchicalUIObject;
            if (uiObj != null) {
                // This link is what Index, ParentItem, Level and FullAddress walk, so an item
                // inserted without passing through here reports no parent.
                uiObj.Owner = this;
            }
        }

        /// <summary>
        /// Remove a HierarchicalUIObject from a specific index in a collection
        /// </summary>
        /// <param name="index"></param>
        public void RemoveAt(int index)
        {
            base.RemoveAt(index);
        }

        /// <summary>
        /// Gets or sets the item in the collection at a specific index.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public new HierarchicalUIObject this[int index]
        {
            // The cast throws InvalidCastException if a non-hierarchical object was stored through
            // the base list.
            get { return (HierarchicalUIObject)List[index]; }

            // Assignment goes through the list, so OnInsertComplete is not run here and the new
            // item's Owner is not set by this setter.
            set { List[index] = value; }
        }
    }
}
