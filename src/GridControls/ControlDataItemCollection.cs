using System;
using System.Collections;
using System.ComponentModel;
using System.Web.UI;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// A <see cref="ControlDataItemCollection"/> is an intermediate collection between <see cref="ControlDataRecord"/>
    /// and <see cref="ControlDataItem"/>. The collection is resettable, meaning each time the <see cref="Reset"/> method 
    /// is called all items are dissconnected form their values.
    /// </summary>
    public class ControlDataItemCollection : IEnumerable, IXPathDataNavigableParent, IXPathDataNavigableObject, IXPathDataNavigableChild, IStateManager
    {
        private ControlDataRecord _record;
        private ArrayList _items;
        private IXPathDataNavigable _xml;
		private bool _isTrackingViewState;
		private VisibleItemsEnumerator _visibleEnumerator;
		/// <summary>
        /// Instantiates item collection.
        /// </summary>
        /// <param name="record">Record which the items belongs to.</param>
        public ControlDataItemCollection(ControlDataRecord record)
        {
            this._record = record;
        }

        /// <summary>
        /// Gets the record which contains this collection.
        /// </summary>
        public ControlDataRecord Record
        {
            get
            {
                return this._record;
            }
        }

		/// <summary>
		/// Fails with a null reference if the record or its owner is missing.
		/// </summary>
		public BaseGrid Grid { get { return Record.Owner.ControlMain; } }

        /// <summary>
        /// Gets the item count in this collection.
        /// </summary>
        public int Count
        {
            get
            {
				// Count follows the grid's field count, not the number of items created so far;
				// items are created lazily.
				return Grid.Fields.Count;
            }
        }

        /// <summary>
        /// Gets the value of the field at the specified position from the underlying
        /// <see cref="ControlDataRecord"/>.
        /// </summary>
        /// <param name="index">Position of the item.</param>
        /// <remarks>
        /// An exception is thrown when the position is beyond the grid's fields.
        /// </remarks>
        public object GetValue(int index)
        {
            // Only the upper bound is checked; a negative index, such as -1 from an item that is
            // not in the list, is passed on to the field collection.
            if (index >= Grid.Fields.Count)
                throw new InvalidOperationException(SR.GetString("WDG_IC_OutOfBounds"));

            return Record.GetValue(Grid.Fields[index]);
        }

        /// <summary>
        /// Searches for a match and returns value connected to a determined item.
        /// This is method is preferable instead methods using collection indexes.
        /// Typically, value will be fetched from underlying sources.
        /// </summary>
        /// <param name="item">An item the value should be returned of.</param>
        public object GetValue(ControlDataItem item)
        {
            // Uses the item's position in the backing list, which matches the field index because
            // the indexer places each item at its field's position.
            return GetValue(Items.IndexOf(item));
        }

        private ArrayList Items
        {
            get
            {
                if (this._items == null)
                    this._items = new ArrayList(10);
                return this._items;
            }
        }

        /// <summary>
        /// Gets item at the index. Returns <c>null</c> if index is out of range.
        /// </summary>
        /// <param name="index">Position of the item.</param>
        public ControlDataItem this[int index]
        {
            get
            {
                // An out-of-range index returns null instead of throwing; the enumerator relies on
                // this null to stop.
                if (index >= 0 && index < Grid.Fields.Count)
                {
                    // Pads the list with nulls so the item can be stored at its field's position,
                    // e.g. requesting index 3 on an empty list adds four slots.
                    while (Items.Count <= index)
                    {
                        Items.Add(null);
                    }
                    if (Items[index] == null)
                    {
                        Items[index] = CreateControlDataItem(index);
                    }
                    return Items[index] as ControlDataItem;
                }
                return null;
            }
        }

        /// <summary>
        /// Method creates an appropriate <see cref="ControlDataItem"/> object.
        /// </summary>
        protected virtual ControlDataItem CreateControlDataItem()
        {
            return new ControlDataItem(this);
        }

        /// <summary>
        /// Method creates an appropriate <see cref="ControlDataItem"/> object.
        /// </summary>
        /// <param name="index">position where the <see cref="ControlDataItem"/> is located.</param>
        protected virtual ControlDataItem CreateControlDataItem(int index)
        {
            return new ControlDataItem(this);
        }

        /// <summary>
        /// Gest index of the item in the collection
        /// </summary>
        /// <param name="item">an item to find</param>
        /// <returns>Index - zero-based position.</returns>
        public int IndexOf(ControlDataItem item)
        {
            return Items.IndexOf(item);
        }

        /// <summary>
        /// Notofies <see cref="ControlDataRecord.NotifyPropertyChange"/>.
        /// </summary>
        /// <remarks>
        /// The method is protected internal because the it can be used internaly by all kind of child
        /// objects (item, item collection, item template or item templates collection). At the same time
        /// we must prevent the infrastructure to be used by public coders that is why we make it internal.
        /// </remarks>
        protected internal void NotifyPropertyChange()
        {
            Record.NotifyPropertyChange();
        }

        /// <summary>
        /// Method restores intial state of the <see cref="ControlDataItemCollection"/>. It also resets
        /// all the particular <see cref="ControlDataItem"/>s.
        /// </summary>
        public virtual void Reset()
        {
            // Items always returns a list, so this check always passes; cleared items are created
            // again on their next access.
            if (Items != null)
                Items.Clear();
        }

        /// <summary>
        /// This method is called on every item when the upcoming xml needs to generate attributes.
        /// </summary>
        /// <param name="attributes">Collection of attributes that need to be added.</param>
        private void GenerateAttributes(Hashtable attributes)
        {
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        IXPathDataNavigable IXPathDataNavigableObject.Xml
        {
            get
            {
                if (this._xml == null)
                {
                    IXPathDataNavigableParent parentObj = ((IXPathDataNavigableChild)this).Parent;
                    // Collecting the first child here creates the first visible item and resets
                    // the shared visible enumerator.
                    IXPathDataNavigableObject child = ((IXPathDataNavigableParent)this).GetFirstChild() as IXPathDataNavigableObject;
                    IXPathDataNavigableObject firstSibling = parentObj.GetFirstChild() as IXPathDataNavigableObject;
                    IXPathDataNavigableObject nextSibling = parentObj.GetNextSibling(this) as IXPathDataNavigableObject;
                    IXPathDataNavigableObject prevSibling = parentObj.GetPrevSibling(this) as IXPathDataNavigableObject;
                    this._xml = new XPathDataNavigable(this, "Items",
                                                                       this.Record, child, firstSibling,
                                                                       nextSibling, prevSibling, new XpathGenerateAttributes(this.GenerateAttributes));
                }
                return this._xml;
            }
        }

        /// <summary>
        /// Reset this collection - any cached data would be flashed and reload again once they are accessed.
        /// </summary>
        void IXPathDataNavigableObject.Reset()
        {
            this._xml = null;
			// The cached visible enumerator is dropped as well, so the next walk reads the current
			// field visibility and order.
			this._visibleEnumerator = null;
            // restore (reset) all items in the collection
            if (this._items != null)
                this._items.Clear();
        }
		
		#region ViewState

		/// <summary>
		/// Load state to items. Should be called prior to <see cref="Reset"/>.
		/// </summary>
		/// <param name="state"></param>
		protected virtual void LoadViewState(object state)
		{
			// The saved list is positional: slot i matches field i, and null slots stay null so
			// later items keep their index.
			ArrayList items = state as ArrayList;
			if (items != null && items.Count > 0)
			{
				for (int i = 0; i < items.Count; i++)
				{
					if (items[i] == null)
					{
						// Items are appended, so this assumes the list is empty; loading into a
						// filled list shifts every position.
						Items.Add(null);
					}
					else
					{
						ControlDataItem item = CreateControlDataItem(i	);
						Items.Add(item);
						((IStateManager)item).LoadViewState(items[i]);
					}
				}
			}
		}

		/// <summary>
		/// Save items to state.
		/// </summary>
		protected virtual object SaveViewState()
		{
			// since this class is also acting as a State manager we
			// must be very carefull. If it is used as a part of EASIER_UPDATE_MODE
			// then we would need to save all (true) parameter into the viewstate
			// otherwise it is not neccessary to save not-dirty parameters.
			// Nevertheless, to keep it simplicity and consistency we should consider
			// to always save all past items into the viewstate. This will enforce
			// to use as low number of defined collection objects as possible.
			if (this._isTrackingViewState)
			{
				// Only called while tracking; if it is not tracking, nothing is saved.
				if (this.Items != null && Items.Count > 0)
				{
					ArrayList items = new ArrayList();
					bool nonSetItem = false;
					object it = null;
					foreach (ControlDataItem item in Items)
					{
						it = null;
						if (item != null)
							it = ((IStateManager)item).SaveViewState();

						// A null is kept for every unsaved slot so that the positions line up with
						// LoadViewState.
						items.Add(it);
						if (it != null)
							nonSetItem = true;
					}
					// return if at least one item has been set
					// otherwise it is cheaper to reload those item again
					if (nonSetItem)
						return items;
				}
			}
			// else
			return null;
		}

		#endregion //ViewState

		#region IStateManager

		bool IStateManager.IsTrackingViewState
		{
			get
			{
				return _isTrackingViewState;
			}
		}

		void IStateManager.LoadViewState(object state)
		{
			LoadViewState(state);
		}

		object IStateManager.SaveViewState()
		{
			return SaveViewState();
		}

		void IStateManager.TrackViewState()
		{
			_isTrackingViewState = true;
		}

		#endregion //IStateManager

		IEnumerator IEnumerable.GetEnumerator()
		{
			// This class is enumerable only if some items has been loaded
			if (Items != null)
			{
				return new ControlDataItemEnumerator(this);
			}
			// If this returned null, enumeration would fail; Items always returns a list, so an
			// enumerator is always returned.
			return null;
		}
		#region IXPathDataNavigableParent implementation
		/// <summary>
		/// Returns an <see cref="IXPathNavigable"/> object constructing the first child in a child collection
		/// of the current parent object. It allows for enumeration through its children.
		/// </summary>
		/// <remarks>
		/// Logically,the constructed object should behave the same way no matter who returned and as long as the parent
		/// remains the same
		/// </remarks>
		IXPathDataNavigableChild IXPathDataNavigableParent.GetFirstChild()
		{
			IXPathDataNavigableChild dataObj = null;
			if (this.Count > 0)
			{
				if (this._visibleEnumerator == null)
				{
					// One enumerator is shared by the first, next and previous sibling lookups, so
					// each call moves the others' position.
					_visibleEnumerator = ((IVisibleItemsEnumerable)this.Grid.Fields).GetEnumerator();
				}
				else
				{
					_visibleEnumerator.Reset();
				}

				// first move to the first visible item
				// Added a check for MoveNext since the enumerator may be empty of there are
				// no columns in the grid. If this is the case Current will be null so no
				// need to convert this to an IXPathDataNavigableChild.
				if (_visibleEnumerator.MoveNext())
					dataObj = _visibleEnumerator.Current as IXPathDataNavigableChild;

				// new if the first visible item has been found 
				// retrieve a physical item appropriate
				if (dataObj != null)
				{
					// The enumerator yields fields; this maps the field to the cell at the same
					// render index in this row.
					dataObj = this[((ControlDataField)dataObj).RenderIndex];
				}
			}
			return dataObj;
		}

		IXPathDataNavigableChild IXPathDataNavigableParent.GetNextSibling(IXPathDataNavigableChild item)
		{
			IXPathDataNavigableChild dataObj = null;

			if (this._visibleEnumerator == null)
			{
				_visibleEnumerator = ((IVisibleItemsEnumerable)this.Grid.Fields).GetEnumerator();
			}
			
			// perf consideration - since the method is typically called from the left to the right
			// reset the enumerator only if this is going back (+1)
			if (_visibleEnumerator.Current == this.Grid.Fields[((ControlDataItem)item).RenderIndex])
				_visibleEnumerator.MoveNext();
			else
			{
				_visibleEnumerator.Reset();
				while (_visibleEnumerator.MoveNext())
				{
					if (_visibleEnumerator.Current == this.Grid.Fields[((ControlDataItem)item).RenderIndex])
						break;
				}

				// If the field was not found, Current is null and no step is taken, so null is
				// returned.
				if (_visibleEnumerator.Current != null)
				{
					_visibleEnumerator.MoveNext();
				}
			}

			// A null Current after the last visible field means there is no next sibling.
			if (_visibleEnumerator.Current != null)
			{
				dataObj = this[((ControlDataField)_visibleEnumerator.Current).RenderIndex];
			}
			return dataObj;
		}

		IXPathDataNavigableChild IXPathDataNavigableParent.GetPrevSibling(IXPathDataNavigableChild item)
		{
			if (this._visibleEnumerator == null)
			{
				_visibleEnumerator = ((IVisibleItemsEnumerable)this.Grid.Fields).GetEnumerator();
			}

			// Reset the enumerator since we could have had MoveNext called just before now and are
			// looking at an index BEFORE the one at which we last looked. After we get here, Current 
			// will be null if the last item was the last in the enumeration.
			_visibleEnumerator.Reset();

			// find the item in arguments - do not use IndexOf to get better performance
			IXPathDataNavigableChild dataObj = null;
			while (_visibleEnumerator.MoveNext())
			{
				if (_visibleEnumerator.Current == this.Grid.Fields[((ControlDataItem)item).RenderIndex])
					break;
				// Remembers the last visible field before the match; it stays null when the item
				// is the first visible one.
				dataObj = _visibleEnumerator.Current as IXPathDataNavigableChild;
			}

			// mind 0 in the next Sibling
			if (_visibleEnumerator.Current == null)
				return null;

			if (dataObj != null)
			{
				dataObj = this[((ControlDataField)dataObj).RenderIndex];
			}
			return dataObj;
		}

		#endregion //IXPathDataNavigableParent implementation
		#region IXPathDataNavigableChild implementation
		IXPathDataNavigableParent IXPathDataNavigableChild.Parent
		{
			get
			{
				return Record;
			}
			set
			{
				throw new NotSupportedException();
			}
		}

		int IXPathDataNavigableChild.ChildIndex
		{
			get
			{
				// The collection is the only child of its record, so its position is always 0.
				return 0;
			}
		}
		#endregion
    }
}
