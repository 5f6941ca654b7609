/*
 * Holds a grid's fields and feeds data source records into grid rows. FieldCollection stores
 * ControlDataField items, requiring unique, non-empty keys on Add, and offers lookups by key,
 * IDPair and visible index. It exposes its visible fields as XPath-navigable children through one
 * cached VisibleItemsEnumerator, which its GetEnumerator rewinds and hands to every caller,
 * including the caption collections. Inserts, removals, clears and Reset drop the cached
 * enumerators so they are rebuilt over the current contents. GridDataBot walks the records of the
 * grid's data view and remembers the index of the last bound record, so sequential binds step
 * forward while out-of-order binds restart from the first record.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.XPath;
using System.Security.Permissions;
using WebControls = System.Web.UI.WebControls;

using System.Data;
using System.Diagnostics.CodeAnalysis;
using Infragistics.Web.UI.Framework;
using System.Web.UI;
using System.Linq;

namespace Infragistics.Web.UI.GridControls
{
    #region FieldCollection
    public class FieldCollection : ObjectCollection, IXPathDataNavigableParent, IXPathDataNavigableObject, IXPathDataNavigableChild, IVisibleItemsEnumerable
    {
        #region Constructor
        public FieldCollection()
        {
        }

        /// <summary>
        /// If the grid's RunBot is already tracking view state, the new collection starts tracking
        /// at once. The GroupField-only constructor sets no grid and leaves tracking off.
        /// </summary>
        public FieldCollection(BaseGrid ownerGrid)
        {
            _grid = ownerGrid;
            if (((IStateManager)ownerGrid.RunBot).IsTrackingViewState)
            {
                ((IStateManager)this).TrackViewState();
            }
        }

        public FieldCollection(GroupField grpField)
        {
            _ownerGroupField = grpField;
        }

        public FieldCollection(GroupField grpField, BaseGrid ownerGrid)
        {
            _ownerGroupField = grpField;
            _grid = ownerGrid;
            if (((IStateManager)ownerGrid.RunBot).IsTrackingViewState)
            {
                ((IStateManager)this).TrackViewState();
            }
        }
        #endregion Constructor

        #region Properties
        internal GroupField GroupField { get { return this._ownerGroupField; } }
        internal protected BaseGrid Grid { get { return this._grid; } set { this._grid = value; } }

        internal protected IBand Band { get { return this._band; } set { this._band = value; } }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual ControlDataField this[int index]
        {
            get
            {
                // Out-of-range indexes give null instead of throwing, and so does an item that is
                // not a ControlDataField.
                if ((index >= this.Count) || (index < 0))
                {
                    return null;
                }
                return (this.InnerList[index] as ControlDataField);
            }
        }
        public virtual bool HasItemTemplates { get { return false; } }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool HasUnboundField
        {
            get
            {
                // The foreach casts every item to GridField, so an item of another type throws
                // InvalidCastException.
                foreach (GridField field in this)
                {
                    if (field is UnboundField)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        protected internal override ICollectionObject CreateCollectionObject(string objectType)
        {
            // Type names arrive with '~' in place of '.', so "A~B~C" is looked up as "A.B.C".
            // Type.GetType without an assembly name searches only the calling assembly and
            // mscorlib, and an unknown name throws NotSupportedException. A created object that is
            // not an ICollectionObject comes back as null.
            objectType = objectType.Replace('~', '.');
            System.Type t = System.Type.GetType(objectType);

            if (t == null)
            {
                throw new System.NotSupportedException();
            }
            return (System.Activator.CreateInstance(t) as ICollectionObject);
        }
     
        #endregion Properties

        #region Add, Insert method

        public virtual int Add(ControlDataField item)
        {
            // Add requires a non-empty key; a null item throws NullReferenceException here.
            if (String.IsNullOrEmpty(item.Key))
            {
                throw new System.NotSupportedException(SR.GetString("WDG_FC_NoKey"));
            }

            // Check uniqueness...
            for (int i = 0; i < this.Count; i++)
            {
                // String == is ordinal and case-sensitive, so "Name" and "name" can both be added.
                // The check is a linear scan of all items.
                if (item.Key == this[i].Key)
                {
                    throw new System.NotSupportedException(
                        String.Format(
                            SR.GetString("WDG_FC_UniqueKey"),
                            item.Key));
                }
            }

            // OnAddedToCollection runs only after the item has been stored.
            int insertedAt = this.InternalAdd(item);

            ((ICollectionObject)item).OnAddedToCollection(this);
            return insertedAt;
        }

        public virtual int Insert(int index, ControlDataField item)
        {
            // Insert makes neither the key-presence check nor the uniqueness check that Add makes.
            int insertedAt = this.InternalInsert(index, item);
            ((ICollectionObject)item).OnAddedToCollection(this);
            return insertedAt;
        }


        #endregion

        #region FromKey
        public virtual ControlDataField FromKey(string key)
        {
            // Returns the first field whose key matches exactly, or null if none does.
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].Key == key)
                {
                    return this[i];
                }
            }

            return null;
        }

        #endregion FromKey
        #region FromIDPair
        public virtual ControlDataField FromIDPair(IDPair idPair)
        {
            object[] k = idPair.Key;
            // A key with more than one part is rejected outright.
            if (k != null && k.Length > 1)
                throw new ArgumentException(SR.GetString("WDG_FC_ColCompoundKey"));
            if (k != null)
            {
                string keyStr = k[0] as string;
                // A non-empty string first part is looked up by key alone. If no field has that
                // key the result is null, with no fallback to Index.
                if (!String.IsNullOrEmpty(keyStr))
                    return this.FromKey(keyStr);
            }

            // Otherwise Index is used unless it is -1; an out-of-range index gives null through
            // the indexer.
            if (idPair.Index != -1)
                return this[idPair.Index];

            return null;
        }

        #endregion FromIDPair
        #region FromVisibleIndex
        public virtual ControlDataField FromVisibleIndex(int visibleIndex)
        {
            for (int i = 0; i < this.Count; i++)
            {
                // Returns the first field whose resolved visible index matches, or null if none
                // does.
                if (this[i].VisibleIndexResolved == visibleIndex)
                {
                    return this[i];
                }
            }

            return null;
        }

        #endregion FromVisibleIndex

        #region Utility

        protected internal string ResolveUniqueKey(string key)
        {
            // Keeps prefixing an underscore while the key is taken. With fields "ID" and "_ID",
            // the key "ID" becomes "_ID" and then "__ID", which is returned. A free key comes back
            // unchanged.
            for (ControlDataField field = this.FromKey(key); field != null; field = FromKey(key))
            {
                key = "_" + field.Key;
            }

            return key;
        }
        #region InternalInsert
        /// <summary>
        /// Internal use only.
        /// </summary>
        protected internal override int InternalInsert(int index, ICollectionObject collectionObject)
        {
            // Both cached enumerators are dropped so the next navigation builds one over the new
            // contents; the same holds for removal and clearing below.
            this._visibleEnumerator = null;
            this.__visItemsEnumtr = null;
            return base.InternalInsert(index, collectionObject);
        }
        #endregion InternalInsert

        #region InternalRemove
        /// <summary>
        /// Internal use only.
        /// </summary>
        protected override void InternalRemove(ICollectionObject collectionObject)
        {
            this._visibleEnumerator = null;
            this.__visItemsEnumtr = null;
            base.InternalRemove(collectionObject);
        }
        #endregion InternalRemove

        #region HeaderRegion
        internal int HeaderRegion
        {
            // -1 until a value is assigned.
            get { return this._headerRegion; }
            set { this._headerRegion = value; }
        }
        #endregion HeaderRegion

        #region GetFirstVisbleColumn
        [Obsolete("GetFirstVisbleColumn is obsolete. Left for backward compatibility. It simply refers to GetFirstVisibleColumn. Please change your logic to refer to GetFirstVisibleColumn.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public ControlDataField GetFirstVisbleColumn()
        {
            return this.GetFirstVisibleColumn();
        }

        public ControlDataField GetFirstVisibleColumn()
        {
            for (int i = 0; i < this.Count; i++)
            {
                // Gives the same result as FromVisibleIndex(0).
                if (this[i].VisibleIndexResolved == 0)
                {
                    return this[i];
                }
            }

            return null;
        }
        #endregion GetFirstVisibleColumn

        #region OnClear
        protected override void OnClear()
        {
            this._visibleEnumerator = null;
            this.__visItemsEnumtr = null;
            base.OnClear();
        }
        #endregion OnClear

        #endregion Utility

        #region Xml Related

        protected internal Hashtable XmlAttributes
        {
            get
            {
                if (this._xmlAttributes == null)
                {
                    this._xmlAttributes = new Hashtable();
                }
                return this._xmlAttributes;
            }
        }

        private void GenerateAttributes(Hashtable attributes)
        {
            if (this._xmlAttributes != null)
            {
                foreach (object key in this.XmlAttributes.Keys)
                {
                    attributes[key] = this.XmlAttributes[key];
                }
            }
        }
        #endregion Xml Related

        #region IXPathDataNavigableObject methods
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        IXPathDataNavigable IXPathDataNavigableObject.Xml
        {
            get
            {
                // Built once and cached until Reset. Computing firstChild calls GetFirstChild,
                // which rewinds the shared enumerator.
                if (this._xml == null)
                {
                    IXPathDataNavigableObject firstChild = ((IXPathDataNavigableParent)this).GetFirstChild()
                        as IXPathDataNavigableObject;
                    IXPathDataNavigableParent xmlParent = ((IXPathDataNavigableChild)this).Parent;
                    IXPathDataNavigableObject firstParentChild = xmlParent.GetFirstChild()
                         as IXPathDataNavigableObject;
                    IXPathDataNavigableObject nextSibling = xmlParent.GetNextSibling(this)
                        as IXPathDataNavigableObject;
                    IXPathDataNavigableObject prevSibling = xmlParent.GetPrevSibling(this)
                        as IXPathDataNavigableObject;

                    this._xml = new XPathDataNavigable(this, "Fields", (IXPathDataNavigableObject)xmlParent,
                        firstChild, firstParentChild, nextSibling, prevSibling,
                        new XpathGenerateAttributes(this.GenerateAttributes)
                        );
                }
                return this._xml;
            }
        }

        void IXPathDataNavigableObject.Reset()
        {
            // Clears the cached node and both enumerator fields so all of them are rebuilt on next
            // use.
            this._xml = null;
            this.__visItemsEnumtr = null;
            this._visibleEnumerator = null;
        }
        #endregion IXPathDataNavigableObject

        #region IVisibleItemsEnumerator
        private VisibleItemsEnumerator VisItemsEnumtr
        {
            get
            {
                if (this.__visItemsEnumtr == null)
                {
                    // The second argument is true when there is no grid or when the grid's RunBot
                    // is not in design mode.
                    this.__visItemsEnumtr = new VisibleItemsEnumerator(this,
                        this.Grid == null || !this.Grid.RunBot.DesignMode);
                }
                return this.__visItemsEnumtr;
            }
        }
        VisibleItemsEnumerator IVisibleItemsEnumerable.GetEnumerator()
        {
            // Rewinds the cached instance and returns it on every call. Every holder, including
            // the caption collections, therefore shares one position, and any call here rewinds it
            // for all of them.
            this.VisItemsEnumtr.Reset();
            return this.VisItemsEnumtr;
        }
        #endregion IVisibleItemsEnumerable

        #region IXPathDataNavigableChild methods
        IXPathDataNavigableParent IXPathDataNavigableChild.Parent
        {
            get
            {
                if (this._xmlParent == null)
                {
                    // Falls back to the owning grid when no parent was set explicitly.
                    return this._grid;
                }
                return this._xmlParent;
            }
            set
            {
                this._xmlParent = value;
            }
        }

        int IXPathDataNavigableChild.ChildIndex
        {
            get
            {
                // Fields are not located by a child index, so this always throws.
                throw new System.NotSupportedException();
            }
        }
        #endregion IXPathDataNavigableChild methods

        #region IXPathDataNavigableParent methods
        private VisibleItemsEnumerator VisibleEnumerator
        {
            get
            {
                if (this._visibleEnumerator == null)
                {
                    // Caches the same object that VisItemsEnumtr holds.
                    this._visibleEnumerator = ((IVisibleItemsEnumerable)this).GetEnumerator();
                }
                return this._visibleEnumerator;
            }
        }

        IXPathDataNavigableChild IXPathDataNavigableParent.GetFirstChild()
        {
            IXPathDataNavigableChild firstChild = null;

            // Rewinds the shared enumerator first, so the first visible field is returned
            // whatever position earlier navigation left it at.
            this.VisibleEnumerator.Reset();
            if (this.Count > 0 && this.VisibleEnumerator.MoveNext())
            {
                firstChild = this.VisibleEnumerator.Current as IXPathDataNavigableChild;
            }
            return firstChild;
        }

        IXPathDataNavigableChild IXPathDataNavigableParent.GetNextSibling(IXPathDataNavigableChild item)
        {
            // Fast path when the enumerator already sits on the item, as after GetFirstChild or
            // the previous GetNextSibling. Otherwise the walk restarts from the beginning, finds
            // the item and steps one past it. If the item is not a visible field, or is the last
            // visible field, Current ends null and null is returned.
            if (this.VisibleEnumerator.Current == item)
            {
                this.VisibleEnumerator.MoveNext();
            }
            else
            {
                this.VisibleEnumerator.Reset();
                while (this.VisibleEnumerator.MoveNext())
                {
                    if (this.VisibleEnumerator.Current == item)
                    {
                        break;
                    }
                }
                if (this.VisibleEnumerator.Current != null)
                {
                    this.VisibleEnumerator.MoveNext();
                }
            }
            return this.VisibleEnumerator.Current as IXPathDataNavigableChild;
        }

        IXPathDataNavigableChild IXPathDataNavigableParent.GetPrevSibling(IXPathDataNavigableChild item)
        {
            // Rewinds and remembers the field seen before the item. Returns null for the first
            // visible field and when the item is not found. It leaves the enumerator on the item,
            // so a following GetNextSibling for that item takes the fast path.
            this.VisibleEnumerator.Reset();
            IXPathDataNavigableChild prevSibling = null;
            while (this.VisibleEnumerator.MoveNext())
            {
                if (this.VisibleEnumerator.Current == item)
                {
                    break;
                }
                prevSibling = this.VisibleEnumerator.Current as IXPathDataNavigableChild;
            }
            if (this.VisibleEnumerator.Current == null)
            {
                return null;
            }
            return prevSibling;
        }
        #endregion IXPathDataNavigableParent methods

        #region privates

        private GroupField _ownerGroupField;
        private int _headerRegion = -1;
        private BaseGrid _grid;
        private IBand _band;
        private Hashtable _xmlAttributes;
        private IXPathDataNavigable _xml;
        private VisibleItemsEnumerator __visItemsEnumtr;
        private IXPathDataNavigableParent _xmlParent;
        private VisibleItemsEnumerator _visibleEnumerator;

        #endregion privates
    }
    #endregion //FieldCollection

    #region GridDataBot
    /// <summary>
    /// Binds records from the grid's data view into ControlDataRecord rows one at a time, keeping
    /// the enumerator and the index of the last bound record between calls.
    /// </summary>
    public class GridDataBot
    {
        public GridDataBot(BaseGrid grid)
        {
            this.grid = grid;
        }
        public virtual BaseGrid Grid { get { return this.grid; } }
        public virtual bool BindRow(ControlDataRecord row, int index)
        {
            // A negative index, or the index right after the last bound one, binds the next record
            // directly. Any other index restarts: _currentIndex is set to -1 so BindRow takes a
            // new enumerator, and records are bound one by one until the wanted index is reached
            // or the records run out. After binding index 4, asking for 5 takes one step; asking
            // for 2 binds records 0, 1 and 2 into the same row and returns true.
            if (index < 0 || index == this._currentIndex + 1)
            {
                return this.BindRow(row);
            }
            else
            {
                this._currentIndex = -1;
                do
                {
                } while (this._currentIndex != index && this.BindRow(row));

                // True only if the wanted record was reached. Otherwise the last, failing BindRow
                // has set the row's record to null.
                return _currentIndex == index;
            }
        }

        public virtual bool BindRow(ControlDataRecord row)
        {
            Infragistics.Web.UI.Framework.Data.DataSourceObjectView gridView = this.Grid.GetDataView();
            // -1 means nothing has been bound yet, so a fresh enumerator is taken. With no Records
            // the method returns false and leaves row.DataSourceRecord unchanged.
            if (this._currentIndex == -1)
            {
                if (gridView.DataAdapter.Records == null)
                {
                    return false;
                }

                this._recordsEnumerator = gridView.DataAdapter.Records.GetEnumerator();
                this._recordsEnumerator.Reset();
            }
            else
            {
                if (this._recordsEnumerator != null)
                {
                    // Realigns when the enumerator has no current record or, for an enumerator of
                    // exactly the DataRecordsEnumerator type, when it reports that it needs a
                    // reset. Rewinding and stepping _currentIndex + 1 times puts it back on the
                    // last bound record. With _currentIndex 2 the loop calls MoveNext three times
                    // and lands on record 2, so the MoveNext below yields record 3.
                    if (this._recordsEnumerator.Current == null ||
                        (this._recordsEnumerator.GetType() == typeof(Web.UI.Framework.Data.DataRecordsEnumerator) &&
                            ((Web.UI.Framework.Data.DataRecordsEnumerator)this._recordsEnumerator).EnumeratorNeedsReset))
                    {
                        int rowCntr = -1;
                        this._recordsEnumerator.Reset();
                        for (; rowCntr < this._currentIndex && this._recordsEnumerator.MoveNext(); rowCntr++) ;
                    }
                }
            }
            if (this._recordsEnumerator != null && _recordsEnumerator.MoveNext())
            {
                // _currentIndex counts the records bound since the enumerator was taken, starting
                // at 0 for the first.
                this._currentIndex++;
                row.DataSourceRecord = this._recordsEnumerator.Current;
                return true;
            }
            else
            {
                // At the end of the records the row's record is cleared, and _currentIndex keeps
                // its last value.
                row.DataSourceRecord = null;
                return false;
            }
        }
        /// <summary>
        /// Rewinds the enumerator but leaves _currentIndex unchanged.
        /// </summary>
        internal void ResetEnumerator()
        {
            if (this._recordsEnumerator != null)
            {
                this._recordsEnumerator.Reset();
            }
        }

        #region privates

        private BaseGrid grid;
        private IEnumerator<Web.UI.Framework.Data.DataRecord> _recordsEnumerator;
        /// <summary>
        /// -1 means no record has been bound from the current enumerator yet.
        /// </summary>
        private int _currentIndex = -1;

        #endregion privates
    }
    #endregion GridDataBot


}
