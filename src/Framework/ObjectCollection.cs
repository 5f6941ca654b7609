using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.Web.UI.Framework
{
    /// <summary>
    /// Infragistics collections base
    /// </summary>
    /// <remarks>
    /// </remarks>
    public abstract class ObjectCollection : System.Collections.CollectionBase, IStateManager
    {
        #region Members

        /// <summary>
        /// _tracking answers IsTrackingViewState. _trackingJournal makes inserts add journal
        /// records. Both are only ever set together in TrackViewState.
        /// </summary>
        private bool _tracking;

        /// <summary>
        /// Used when the collection has its own ViewState
        /// </summary>
        protected bool _trackingJournal;
        /// <summary>
        /// For WebRatingImageCollection the owner is the WebRating. InternalInsert casts the owner
        /// to Control when adding control items, and Clear empties the owner's Controls.
        /// </summary>
        private object _owner;

        private System.Web.UI.WebControls.WebControl _controlMain;
        private ViewStateJournal _viewStateJournal;


        #endregion //Members

        /// <summary>
        /// Creates the collection object of the given type (used to recreate collection items at load)
        /// </summary>
        /// <param name="objectType"></param>
        /// <returns></returns>
        protected internal abstract ICollectionObject CreateCollectionObject(string objectType);

        /// <summary>
        /// Creates a new instance of the collection.
        /// </summary>
        protected ObjectCollection()
        {
        }

        /// <summary>
        /// Initializes the references after it is built (typically during the Init phase)
        /// </summary>
        /// <param name="controlMain"></param>
        /// <param name="owner"></param>
        protected internal virtual void InitializeReferences(WebControl controlMain, object owner)
        {
            this._controlMain = controlMain;
            this._owner = owner;
        }

        #region Owner

        /// <summary>
        /// Collection owner
        /// </summary>
        protected internal object Owner
        {
            get { return this._owner; }
            set { this._owner = value; }
        }

        #endregion Owner
        #region ControlMain

        /// <summary>
        /// Returns the owning instance of the WebControl (enables you to cast from an object to a specific control like a WebCombo)
        /// </summary>
        protected internal virtual WebControl ControlMain
        {
            get
            {
                return this._controlMain;
            }
            set
            {
                this._controlMain = value;
            }
        }
        #endregion//ControlMain

        #region ViewStateJournal

        /// <summary>
        /// Returns the ViewStateJournal for the collection (used to recreate collection items at load)
        /// </summary>
        protected ViewStateJournal ViewStateJournal
        {
            get
            {
                // Created on first use. HasViewStateJournal lets callers check for a journal
                // without creating one.
                if (this._viewStateJournal == null)
                    this._viewStateJournal = this.CreateViewStateJournal();
                return this._viewStateJournal;
            }
        }

        /// <summary>
        /// Creates the journal used for view state saving and loading
        /// </summary>
        /// <returns>The ViewStateJournal for this collection object</returns>
        protected virtual ViewStateJournal CreateViewStateJournal()
        {
            return new ViewStateJournal();
        }

        /// <summary>
        /// Returns true if a view state journal was created (used during loading of viewstate).
        /// </summary>
        protected bool HasViewStateJournal
        {
            get { return !(this._viewStateJournal == null); }
        }
        #endregion //ViewStateJournal

        /// <summary>
        /// Records a clear followed by every current item with its index, so the journal holds the
        /// whole list from this point, not only later changes. It does nothing unless tracking has
        /// started.
        /// </summary>
        internal void WriteTrackingJournal()
        {
            if (this._trackingJournal)
            {
                // -1 is the index used for records not tied to one item.
                this.ViewStateJournal.AddRecord(-1, "c", null);
                foreach (ICollectionObject obj in this.List)
                {
                    this.ViewStateJournal.AddRecord(this.IndexOf(obj), "t", obj);
                }
            }
        }

        #region SetDirty

        /// <summary>
        /// Marks the collection and its items as dirty.
        /// </summary>
        /// <remarks>
        /// Use SetDirty when a member of your class changes and you want to ensure that 
        /// the client buffer updates on the next update request.
        /// </remarks>
        public virtual void SetDirty()
        {
            foreach (ICollectionObject obj in this.List)
            {
                obj.SetDirty();
            }
        }
        #endregion //SetDirty

        #region IsReadOnly

        /// <summary>
        /// Indicates whether this collection is readonly
        /// </summary>
        public virtual bool IsReadOnly
        {
            get { return false; }
        }
        #endregion//IsReadOnly

        /// <summary>
        /// Returns a web object at a specified index.
        /// </summary>
        /// <param name="index">Index of the object to return</param>
        /// <returns></returns>
        protected internal virtual ICollectionObject GetItem(int index)
        {
            return (ICollectionObject)this.InnerList[index];
        }

        #region IndexOf

        /// <summary>
        /// Gets index of a webitem in this Collection. Returns -1 if it does not exist
        /// </summary>
        /// <param name="webObject">The web obect to find</param>
        /// <returns></returns>
        public virtual int IndexOf(ICollectionObject webObject)
        {
            return this.InnerList.IndexOf(webObject);
        }

        #endregion IndexOf

        /// <summary>
        /// Checks if the item has been added to this collection
        /// </summary>
        /// <param name="value">The item to find</param>
        /// <returns>True if the collection exists</returns>
        public bool Contains(ICollectionObject value)
        {
            return this.InnerList.Contains(value);
        }

        #region InternalAdd

        /// <summary>
        /// Used to add a CollectionBase object
        /// </summary>
        /// <param name="webObject"></param>
        protected int InternalAdd(ICollectionObject webObject)
        {
            return this.InternalInsert(-1, webObject);
        }
        #endregion InternalAdd

        #region InternalInsert

        /// <summary>
        /// Used to add and insert a CollectionBase object
        /// </summary>
        /// <param name="index"></param>
        /// <param name="collectionObject"></param>
        protected internal virtual int InternalInsert(int index, ICollectionObject collectionObject)
        {
            bool insertInMiddle = false;
            if (collectionObject == null)
            {
                throw new System.ArgumentNullException(string.Format(
                    SR.GetString("LE_ArgumentNullException"), "collectionObject"));
            }

            // Items go in through InnerList, which skips CollectionBase's OnValidate, OnInsert and
            // OnInsertComplete. For that reason the null check above and the two hooks are called
            // here by hand.
            this.OnInsert(index, collectionObject);
            // An item added after tracking began did not exist on the previous request. It is
            // marked dirty so its full state goes into the next save.
            if (((IStateManager)this).IsTrackingViewState)
            {
                ((IStateManager)collectionObject).TrackViewState();
                collectionObject.SetDirty();
            }

            // A negative or past-the-end index appends. Example: index -1 on a list of 3 stores
            // the item at 3, and 3 is returned and used for the ID and journal.
            if ((index < 0) || (index >= this.InnerList.Count))
            {
                this.InnerList.Add(collectionObject);
                index = this.InnerList.Count - 1;
            }
            else
            {
                insertInMiddle = true;

                this.InnerList.Insert(index, collectionObject);
            }

            collectionObject.OnAddedToCollection(this);

            System.Web.UI.Control control = collectionObject as System.Web.UI.Control;
            if (control != null)
            {
                // IDs are position strings. Inserting at 1 into items 0,1,2 shifts the old 1 and 2
                // to 2 and 3, so every ID is renumbered. An appended item only needs its own.
                if (insertInMiddle)
                {
                    this.ReCreateIds();
                }
                else
                {
                    ((CollectionControlObject)collectionObject).SetID(index.ToString());
                }

                ((System.Web.UI.Control)this._owner).Controls.AddAt(index, control);
            }
            else
            {
                UIObject uiobject = collectionObject as UIObject;
                if (uiobject != null)
                {
                    if (insertInMiddle)
                    {
                        this.ReCreateIds();
                    }
                    else if (uiobject.HasTemplate)
                    {
                        uiobject.TemplateContainer.ID = uiobject.FullAddress;
                    }
                }
            }

            this.OnInsertComplete(index, collectionObject);

            // Records the final index, not the requested one, so a -1 request is journaled as its
            // real position.
            if (this._trackingJournal)
            {
                this.ViewStateJournal.AddRecord(index, "t", collectionObject);
            }

            return index;
        }
        #endregion//InternalInsert

        /// <summary>
        /// recreates the ids of children
        /// </summary>
        private void ReCreateIds()
        {
            // Each item's ID becomes its current position. CollectionControlObject templates get
            // "tmpl" plus the full address, while UIObject templates get the full address alone.
            for (int i = 0; i < this.Count; i++)
            {
                CollectionControlObject cco = this.GetItem(i) as CollectionControlObject;

                if ( null != cco )
                {
                    if (cco.HasTemplate)
                        cco.TemplateContainer.ID = "tmpl" + cco.FullAddress;

                    cco.SetID(i.ToString());
                }
                else
                {
                    UIObject uiObject = this.GetItem(i) as UIObject;

                    if (uiObject != null && uiObject.HasTemplate)
                        uiObject.TemplateContainer.ID = uiObject.FullAddress;
                }
            }
        }

        #region Clear

        /// <summary>
        /// Clears this collection
        /// </summary>
        public virtual void Clear()
        {
            this.InternalClear();
            // This empties every child control of the owner, including controls not added through
            // this collection.
            System.Web.UI.Control c = this.Owner as System.Web.UI.Control;
            if (c != null)
                c.Controls.Clear();
        }

        internal void ClearViewStateJournal()
        {
            this.ViewStateJournal.Reset();
        }

        internal void ClearList()
        {
            // base.List.Clear goes through OnClear, so item templates are cleared first. The
            // journal gets "pc" here, while InternalClear writes "c".
            base.List.Clear();

            // Clears are journaled only when AppSettings.AllowStateChanges is set.
            if (AppSettings.AllowStateChanges)
            {
                this.ViewStateJournal.AddRecord(-1, "pc", null);
            }
        }

        /// <summary>
        /// only use this method it on top-down sequental processing!
        /// assert (not used for viewstate restoration)
        /// by default raises the ClearComplete event
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected void InternalClear()
        {
            //actual remove
            this.List.Clear();

            //remember modification
            if (AppSettings.AllowStateChanges)
            {
                this.ViewStateJournal.AddRecord(-1, "c", null);
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected override void OnClear()
        {
            // CollectionBase calls OnClear before emptying the list, so every current item is
            // still visited. An object that is both UIObject and ControlObject only gets the
            // UIObject call.
            foreach (object o in this)
            {
                if (o is UIObject)
                {
                    ((UIObject)o).ClearTemplate();
                }
                else if (o is ControlObject)
                {
                    ((ControlObject)o).ClearTemplate();
                }
            }
            base.OnClear();
        }


        #endregion //Clear

        #region OnRemove

        /// <summary>
        /// Default behavior upon removal before the list has been modified
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected override void OnRemove(int index, object value)
        {
            base.OnRemove(index, value);
        }

        /// <summary>
        /// Removes the given object from the collection
        /// </summary>
        /// <param name="collectionObject">the object being removed</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected virtual void InternalRemove(ICollectionObject collectionObject)
        {
            // The item is notified before removal. Its index is taken first so the "r" record
            // holds the position the item had.
            collectionObject.OnRemovedFromCollection(this);
            int ind = List.IndexOf(collectionObject);
            if (List.Contains(collectionObject))
                List.Remove(collectionObject);

            //- actual building is done with recording the index and which type of process was done
            this.ViewStateJournal.AddRecord(ind, "r", null);

            ControlObject ctrl_object = collectionObject as ControlObject;

            if (ctrl_object != null)
            {
                if (ctrl_object.HasTemplate)
                {
                    ctrl_object.ClearTemplate();
                }

                // Expects a ControlObject to still have a Parent to be removed from.
                ctrl_object.Parent.Controls.Remove(ctrl_object);
            }
            else if (collectionObject is UIObject)
            {
                UIObject uiObject = (UIObject)collectionObject;

                if (uiObject != null && uiObject.HasTemplate)
                {
                    uiObject.ClearTemplate();
                }
            }
            else if (collectionObject is System.Web.UI.Control && ((System.Web.UI.Control)collectionObject).Parent != null)
            {
                ((System.Web.UI.Control)collectionObject).Parent.Controls.Remove(((System.Web.UI.Control)collectionObject));
            }

            // - re-create ids of others not yet removed
            this.ReCreateIds();
        }


        /// <summary>
        /// Moves a CollectionBase object.
        /// </summary>
        /// <param name="collectionObject"></param>
        /// <param name="newIndex"></param>
        protected void InternalMove(ICollectionObject collectionObject, int newIndex)
        {
            // newIndex applies to the list after removal. Example: moving A from 0 to 2 in A,B,C
            // gives B,C after removal, then B,C,A.
            int ind = List.IndexOf(collectionObject);

            List.Remove(collectionObject);
            List.Insert(newIndex, collectionObject);
            //- actual building is done with recording the index and which type of process was done
            this.ViewStateJournal.AddMoveRecord(ind, newIndex);
            // - re-create ids of others
            this.ReCreateIds();
        }

        protected void InternalRemove(int index)
        {
            // An index outside the list throws ArgumentOutOfRangeException from the List indexer.
            ICollectionObject collectionObject = (ICollectionObject)this.List[index];

            this.InternalRemove(collectionObject);
        }


        /// <summary>
        /// Removes the item at the given index
        /// </summary>
        /// <param name="index">The index of the item to remove</param>
        public virtual void RemoveAt(int index)
        {
            this.InternalRemove(index);
        }
        /// <summary>
        /// Removes a web object from the collection
        /// </summary>
        /// <param name="collectionObject">The object to remove</param>
        public virtual void Remove(ICollectionObject collectionObject)
        {
            int index = this.IndexOf(collectionObject);
            // An object not in the collection is ignored.
            if (index >= 0)
                this.RemoveAt(index);
        }
        #endregion //OnRemove

        /// <summary>
        /// Validates the object before making a change (default value doesn't allow Nulls)
        /// </summary>
        /// <param name="value"></param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected override void OnValidate(object value)
        {
            // CollectionBase calls this for operations through List. Operations through InnerList
            // bypass it.
            if (value == null)
            {
                throw new System.ArgumentNullException(string.Format(SR.GetString("LE_ArgumentNullException"), "value"));
            }
        }

        #region ViewState

        #region LoadViewState

        /// <summary>
        /// Loads the state that was saved by SaveViewState
        /// </summary>
        /// <param name="savedState"></param>
        protected virtual void LoadViewState(object savedState)
        {
            // Anything that is not a Pair, including null from a save that had nothing to store,
            // is ignored.
            Pair pair = savedState as Pair;
            if (pair == null)
                return;

            //new stuff
            object journalState = pair.First;
            ArrayList itemList = (ArrayList)pair.Second;

            // The journal is replayed first, so the item indexes in the list below refer to
            // positions in the rebuilt collection.
            if (journalState != null)
            {
                this.ViewStateJournal.LoadJournalState(this, journalState as string);
            }

            //old stuff
            this.LoadViewStateItems(itemList);
        }

        /// <summary>
        /// Handles the item list of ViewState
        /// </summary>
        /// <param name="itemList"></param>
        protected virtual void LoadViewStateItems(ArrayList itemList)
        {
            // Nothing happens when there are no saved items or the collection is empty.
            int itemCount = itemList.Count;
            if (itemCount == 0)
            {
                return;
            }

            if (this.Count == 0)
                return;

            for (int i = 0; i < itemCount; i++)
            {
                Pair iPair = itemList[i] as Pair;

                // Entries with a non-int index or null state are skipped.
                if ((iPair != null) && (iPair.Second != null) && (iPair.First is int))
                {
                    int index = (int)iPair.First;

                    if (index >= 0 && index < this.Count)
                    {
                        ((IStateManager)this.List[index]).LoadViewState(iPair.Second);
                    }
                    else
                    {
                        // A saved index outside the current collection means the saved state does
                        // not match the rebuilt items.
                        throw new System.InvalidOperationException(
                            string.Format(SR.GetString("LoadViewState_Exception"), this.GetType().FullName));
                    }
                }
            }
        }

        void IStateManager.LoadViewState(object savedState)
        {
            this.LoadViewState(savedState);

        }
        #endregion //LoadViewState

        #region SaveViewState
        /// <summary>
        /// Saves changes to the ViewState that have occurred since the last postback.
        /// </summary>
        /// <returns>The CollectionBase view state</returns>
        protected virtual object SaveViewState()
        {
            //new stuff
            object obj = this.ViewStateJournal.SaveJournalState();

            //old stuff
            System.Collections.ArrayList itemList = this.SaveViewStateItems();

            // Returns null when neither the journal nor any item has state, which WebRating stores
            // as a null slot.
            if (obj != null || (itemList != null && itemList.Count > 0))
            {
                return new Pair(obj, itemList);
            }

            return null;
        }

        /// <summary>
        /// CollectionBase's saved view state item list.
        /// </summary>
        /// <returns>An Arraylist of item states.</returns>
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "i")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected virtual ArrayList SaveViewStateItems()
        {
            int items = this.List.Count;
            ArrayList itemList = new ArrayList(items);

            for (int i = 0; i < items; i++)
            {
                ICollectionObject obj = (ICollectionObject)this.InnerList[i];
                // Every item is saved, so every item is marked as dirty first.
                obj.SetDirty();
                object ob = ((IStateManager)obj).SaveViewState();
                // Items that return null are left out, so the list can be shorter than Count. That
                // is why each entry keeps its position.
                if (ob != null)
                {
                    itemList.Add(new Pair(i, ob));
                }
            }

            return itemList;
        }

        object IStateManager.SaveViewState()
        {
            return this.SaveViewState();
        }
        #endregion SaveViewState

        #region TrackViewState

        /// <summary>
        /// Sets a boolean flag to indicate that the collection is tracking viewstate.
        /// </summary>
        void IStateManager.TrackViewState()
        {
            this._tracking = true;
            this._trackingJournal = true;

            // Only current items start tracking here. Items added later start in InternalInsert.
            foreach (IStateManager obj in this.List)
            {
                obj.TrackViewState();
            }
        }

        bool IStateManager.IsTrackingViewState
        {
            get
            {
                return this._tracking;
            }
        }
        #endregion  // TrackViewState

        #endregion //ViewState
    }
}
