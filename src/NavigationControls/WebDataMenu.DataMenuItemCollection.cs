using System;
using System.Web.UI;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.Data;

namespace Infragistics.Web.UI.NavigationControls
{
    #region DataMenuItemCollection class

    /// <summary>
    /// DataMenuItemCollection is a collection of <see cref="DataMenuItem"/> objects.
    /// </summary>
    public class DataMenuItemCollection : NavItemCollection
    {
        internal WebDataMenu DataMenu
        {
            get
            {
                return NavControl as WebDataMenu;
            }
        }





        #region Generic Add methods

        /// <summary>
        /// Creates a new MenuItem and adds it to the collection.
        /// </summary>
        /// <param name="text">The text of the item.</param>
        /// <returns>The newly created <see cref="DataMenuItem"/>.</returns>
        public DataMenuItem Add(string text)
        {
          DataMenuItem item = (DataMenuItem)CreateItem();
          // The item is added before its text is set, then attached to this collection's menu.
          Add(item);
          item.Text = text;
          item.NavControl = DataMenu;
          return item;
        }


        /// <summary>
        /// Creates a new MenuItem and adds it to the collection.
        /// </summary>
        /// <param name="text">The text of the item.</param>
        /// <param name="key">The key of the item.</param>
        /// <returns>The newly created <see cref="DataMenuItem"/>.</returns>
        public DataMenuItem Add(string text, string key)
        {
          DataMenuItem item = (DataMenuItem)CreateItem();
            Add(item);
            item.Text = text;
            item.Key = key;
            return item;
        }

        #endregion Generic Add methods

        #region Specialized Add methods

        /// <summary>
        /// Adds the specified menuItem object to the collection. If the item is a separator item<br />
        /// it MUST bt added using this method, otherwise it is not recognized as seprator item.
        /// </summary>
        public void Add(DataMenuItem item)
        {
            if (item == null)
                return;

            // Attached to the menu first so the Selected setter that follows can update the menu's
            // selected item.
            item.NavControl = DataMenu;
            // Reassigning Selected to itself re-runs the setter, so an item that arrives selected
            // becomes the menu's selected item.
            item.Selected = item.Selected;

            InternalAdd(item);

            // Once view state tracking has begun, the item and its whole subtree need owner and
            // control links set at once, since nothing later sets them.
            if (((IStateManager)this).IsTrackingViewState)
              this.InitializeReferences(item);
        }

        protected internal override HierarchicalUIObject CreateItem()
        {
            // Without an owning control the base factory cannot be used, so a plain item is
            // created instead.
            if (this.ControlMain == null)
                return new DataMenuItem();
            return base.CreateItem();
        }

        internal void InitializeReferences(DataMenuItem item)
        {
          item.ControlMain = this.ControlMain;
          item.Owner = this;

          if (item.HasChildren)
            item.Items.ControlMain = this.ControlMain;

          // Walks the whole subtree so every descendant gets the same control and its own owning
          // collection.
          foreach(DataMenuItem subitem in item.Items)
          {
            item.Items.InitializeReferences(subitem);
          }
        }

        /// <summary>
        /// Adds the specified array of MenuItems to the collection.
        /// </summary>
        /// <param name="items">The array of MenuItems to add.</param>
        public void AddRange(DataMenuItem[] items)
        {
            if (items != null)
            {
                foreach (DataMenuItem item in items)
                    Add(item);
            }
        }

        /// <summary>
        /// Inserts a new item into the collection at the given index.
        /// </summary>        
        public void Insert(int index, DataMenuItem item)
        {
            // Like Add, this sets the menu and references on the item, and a selected item
            // becomes the menu's selected item.
            item.NavControl = DataMenu;
            if (item.Selected)
              item.Selected = true;

            base.InternalInsert(index, item);

            if (((IStateManager)this).IsTrackingViewState)
              this.InitializeReferences(item);
        }

        #endregion Specialized Add methods

        #region Specialized Insert/Remove/Move/IndexOf methods

        /// <summary>
        /// Moves the specified item to a new index in the collection.
        /// </summary>
        /// <param name="item">ITem to be moved</param>
        /// <param name="index">New index of the item</param>
        public void Move(DataMenuItem item, int index)
        {
          InternalMove(item, index);
        }

        /// <summary>
        /// Returns the index of the specified item in the collection.
        /// </summary>
        public int IndexOf(DataMenuItem item)
        {
            return base.IndexOf(item);
        }

        /// <summary>
        /// Determines whether the collection contains the specified item.
        /// </summary>
        public bool Contains(DataMenuItem item)
        {
            return base.Contains(item);
        }

        /// <summary>
        /// Removes the specified item from the collection, clearing the menu selection if the item was selected.
        /// </summary>
        public void Remove(DataMenuItem item)
        {
            // Clears the menu's selection first so it never points to an item no longer in the
            // collection.
            if (DataMenu != null && DataMenu.SelectedItem == item)
                DataMenu.SelectedItem = null;

            base.InternalRemove(item);
        }
        #endregion Specialized Insert/Remove/Move/IndexOf methods

        #region Specialized Indexer/Find item from text/value methods

        /// <summary>
        /// Gets or sets the Item object at a given index in the collection. This is the default member of the collection.
        /// </summary>
        public new DataMenuItem this[int index]
        {
          get { return (DataMenuItem)base[index]; }
            set { base[index] = value; }
        }

        /// <summary>
        /// Find an item from its Text.
        /// </summary>
        public DataMenuItem FindDataMenuItemByText(string text)
        {
          return (DataMenuItem)this.FindNavItemByText(text);
        }

        /// <summary>
        /// Used to find an item from its value.
        /// </summary>
        public DataMenuItem FindDataMenuItemByValue(string value)
        {
          return (DataMenuItem)this.FindNavItemByValue(value);
        }

        public DataMenuItem FindDataMenuItemByKey(string key)
        {
          return (DataMenuItem)this.FindNavItemByKey(key);
        }
        #endregion #region Specialized Indexer/Find item from text/value methods
    }
    #endregion
}
