using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Web.UI;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.Data;


namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Represents a collection of records in a data source.
	/// </summary>
    public class ControlDataRecordCollection : SparseObjectCollection, IEnumerable, IXPathDataNavigableParent, IXPathDataNavigableObject, IXPathDataNavigableChild
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of <see cref="ControlDataRecordCollection"/>
        /// </summary>
        public ControlDataRecordCollection()
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="ControlDataRecordCollection"/>
        /// </summary>
        /// <param name="controlMain"></param>
        public ControlDataRecordCollection(BaseGrid controlMain)
        {
            base.ControlMain = controlMain;
        } 

        #endregion // Constructor

        #region Member variables

        // this flag fascilitates bulk iteration through row collections.
        // When set, records are served through a single temporary record
        // instead of being created and stored for each index.
        private bool _stealthMode;
        /// <summary>
        /// The single record that is reused for every index not stored in the collection while
        /// stealth mode is on.
        /// </summary>
        private ControlDataRecord _tempRec;
        private IXPathDataNavigable _xml;

        #endregion Member variables

        #region ControlDataRecordCollection overrides

        #region Grid

        private BaseGrid Grid
        {
            get { return this.ControlMain; }
        }

        #endregion //Grid

        #region CreateCollectionObject

        /// <summary>
        /// Creates a new object of the specified type.
        /// </summary>
        /// <param name="objectType">The type of object to be created.</param>
        /// <returns></returns>
        protected internal override ICollectionObject CreateCollectionObject( string objectType )
        {
            return null;
        } 
        #endregion //CreateCollectionObject
        

        #region Count
    

        /// <summary>
        /// Gets the number of records contained in the collection.
        /// </summary>
        public int Count
        {
            get
            {
                // Without a grid or data view, the count is the stored list at design time and -1
                // otherwise. Callers treat -1 as having no records.
                if ( this.ControlMain == null || this.ControlMain.GetDataView() == null )
                    return this.ControlMain != null && this.ControlMain.RunBot.DesignMode ? this.InnerList.Count : -1;

                DataSourceObjectView view = this.ControlMain.GetDataView();
                if ( view != null && view.DataAdapter != null )
                {
                    // When sorting is delayed, the full record count is used, and otherwise the
                    // count of records in the current view.
                    if ( view.DataAdapter.DelaySort )
                        return view.DataAdapter.GetRecordCount();
                    else
                        return view.DataAdapter.GetRecordViewCount();
                }

                return -1;
            }
        } 
        #endregion // Count

        #region this[ int index ]
        /// <summary>
        /// Gets the <see cref="ControlDataRecord"/> at the specified index.
        /// </summary>
        public ControlDataRecord this[int index]
        {
            get { return this.GetItem(index) as ControlDataRecord; }
        }
        #endregion //this[ int index ]

        #region ControlMain
		/// <summary>
		/// Gets the grid the records are associated with.
		/// </summary>
        protected internal new BaseGrid ControlMain
        {
            get { return base.ControlMain as Infragistics.Web.UI.GridControls.BaseGrid; }
            set { base.ControlMain = value; }
        }
        #endregion //ControlMain

        #endregion ControlDataRecordCollection overrides

        #region Methods & Properties

        #region Public Methods

        #region Clear

        /// <summary>
        /// Used to clear all records in the collection.
        /// </summary>
        public override void Clear()
        {
			base.Clear();

            DataSourceObjectView dataView = this.ControlMain != null ? this.ControlMain.GetDataView() : null;
            // The filterable record collection caches its count, so that cache is reset here as
            // well or Count would still report the old records.
            if (dataView != null && dataView.DataAdapter != null && dataView.DataAdapter.Records != null && dataView.DataAdapter.Records is FilterableRecordsCollection)
            {
                ((FilterableRecordsCollection)dataView.DataAdapter.Records).ResetCount();
            }
        } 
        #endregion // Clear
        
        #endregion Public Methods

        #region Internal Methods

        #region CreateRecord
        /// <summary>
        /// Create a new instance of a <see cref="ControlDataRecord" />
        /// </summary>
        /// <returns></returns>
        public virtual ControlDataRecord CreateRecord()
        {
            return null;
        }
        #endregion //CreateRecord

        #region Add (ControlDataRecord)
        /// <summary>
        /// Adds a new record to the collection.
        /// </summary>
        /// <param name="row"></param>
        public void Add(ControlDataRecord row)
        {
            this.InternalAdd(row);
            ((CollectionUIObject)row).Owner = this;
            row.ControlMain = this.ControlMain;
            row.DataBind();
        }
        #endregion

        #region StealthMode

        // this property should not be used outside of the grid to control this feature
        // and should not leak out via the API.
        internal bool StealthMode
        {
            get { return this._stealthMode; }
            set { this._stealthMode = value; }
        }

        #endregion

        #region InnerList

        /// <summary>
        /// Returns the item at the specified index. If the item doesn't exist, it will be created.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        protected internal override ICollectionObject GetItem(int index)
        {
            // Indexes past Count give null, not an exception. The enumerator relies on this to
            // stop.
            if (index >= this.Count)
            {
                return null;
            }

            ICollectionObject returnValue = null;

            // The stored list is sparse; a slot may be missing or hold null, and both cases lead
            // to creating a record.
            if (index < this.InnerList.Count)
                returnValue = base.GetItem(index);

            if (returnValue == null)
            {
                // without a data source the records can only be restored from the view state of a postback
                if ( !this.Grid.HasDataSource )
                {
					// With no data source, records can only come from postback view state. On a
					// first request, or with data view state off, there is nowhere to read them
					// from, so an exception is thrown.
					if (!this.Grid.Page.IsPostBack || !this.Grid.EnableDataViewStateInternal)
						throw new NotSupportedException(SR.GetString("WDG_NoDataSourceException"));
				}

				// Stealth mode is not used when item templates are present, during rendering, or
				// at design time. Those cases need a separate record that lasts for each index.
				if (this.StealthMode && !this.Grid.Fields.HasItemTemplates && !this.Grid.IsRendering && !this.Grid.RunBot.DesignMode)
				{
					// the record has not been created yet. we pull the cached record off of 
					// the collection (or create it) and use it. after we're finished using it,
					// we just reset some of the properties so the next index to use it will
					// be retrieving brand new values
					if (this.TemporaryRecord == null || this.TemporaryRecord.Index != index)
						this.TemporaryRecord = this.CreateTemporaryRecord();

					// The reset has to happen before SetIndex and DataBind, because it clears the
					// index and the source record.
					this.TemporaryRecord.ResetProperties();

					// set the index that the record would use and populate it with the
					// information at the specified index
                    this.TemporaryRecord.SetIndex(index);

					this.TemporaryRecord.DataBind(index);

					// When no source record is found, null is returned, as for an index past the
					// end.
					if (this.TemporaryRecord.DataSourceRecord != null)
						returnValue = this.TemporaryRecord;
				}
				else
				{
					// create the new object and initialize it
					returnValue = this.ControlMain.CreateRecord();

					ControlDataRecord internalRec = returnValue as ControlDataRecord;
					((CollectionUIObject)internalRec).Owner = this;
					internalRec.ControlMain = this.ControlMain;
					internalRec.DataBind(index);

					// A record is stored only if binding found data. The list is filled with null
					// slots up to the index so it can be placed directly at that position.
					if (internalRec.DataSourceRecord != null)
					{
						// make sure that that the list contains the object at the necessary index.
						// put in null values so the collection will expand properly
						while (index >= this.InnerList.Count)
							this.InternalAdd(null);

						// put the new record in.
						this.InnerList[index] = returnValue;
					}
					else
						returnValue = null;
				}
            }
            else
            {
                ControlDataRecord internalRec = returnValue as ControlDataRecord;
                
                // A stored record is bound again if it lost its source record, for example after a
                // postback, or if it reports children that are not loaded. This only happens when
                // there is a source to bind from.
                if ( internalRec.DataSourceRecord == null ||
                    ( ((IHierarchyData)internalRec.DataSourceRecord).HasChildren &&
                      ((IHierarchyData)internalRec.DataSourceRecord).GetChildren() == null ) )
                {
                    if ( this.Grid.EnableDataViewStateInternal || this.Grid.HasDataSource )
                    {
                        internalRec.DataBind( index );
                    }
                }
            }

            return returnValue;
        }

        #endregion // InnerList

        #region MarkRecordChange

		protected internal void MarkRecordChange( int index )
		{
			// A record without an index cannot be placed in the list.
			if ( index == -1 )
				return;

			ICollectionObject returnValue = null;

			while ( index >= this.InnerList.Count )
				this.InternalAdd( null );

			returnValue = base.GetItem( index );
			// When the changed record is the temporary one, it is kept in its slot so its view
			// state is saved. A new temporary record is then made for the next index.
			if ( returnValue == null && this.TemporaryRecord.Index == index )
				InnerList[ index ] = this.TemporaryRecord;
		}

		#endregion  //MarkRecordChange

		#region InternalInsert

        protected internal override int InternalInsert( int index, ICollectionObject collectionObject )
        {
            // Null placeholders bypass the base insert, which expects a real object to hook up, so
            // that the sparse list can be filled with empty slots.
            if ( collectionObject == null )
            {
                if ( index == -1 )
                    return this.InnerList.Add( collectionObject );
                else
                {
                    this.InnerList.Insert( index, collectionObject );
                    return index;
                }
            }

            return base.InternalInsert( index, collectionObject );
        }

		#endregion // InternalInsert

        #region FromKey
        /// <summary>
        /// Returns a record with the identifying key.
        /// </summary>
        /// <param name="dataKey"></param>
        public ControlDataRecord FromKey(object[] dataKey)
        {
            if (dataKey == null)
                return null;

            // A linear search over every record; in stealth mode each step may bind a record
            // again.
            for (int i = 0; i < this.Count; i++)
            {
                object[] recordDataKey = this[i].DataKey;

                if (recordDataKey != null && recordDataKey.Length == dataKey.Length)
                {
                    int j = 0;
                    for (; j < recordDataKey.Length; j++)
                    {
						try
						{
							// We should use the databot and not compare the objects since the data key value might
							// be numeric while the value we're getting from the datarecord/startup script might not.
                            if (Framework.Data.DataBot.Compare(recordDataKey[j], dataKey[j]) != 0)
                                break;
                        }
						catch (System.InvalidCastException)
						{
							// When a value cannot be compared, the whole search ends with null;
							// later records are not checked.
							return null;
						} 
					}

                    if (j == recordDataKey.Length)
                        return this[i];
                }
            }
            return null;
        }
        #endregion
    
        #region FromIDPair
        /// <summary>
        /// Returns the <see cref="ControlDataRecord"/> with the specified <see cref="IDPair"/> instance.
        /// </summary>
        /// <param name="idPair"></param>
        /// <returns></returns>
        public ControlDataRecord FromIDPair(IDPair idPair)
        {
            // break out the two settings that we made when setting up the id pair
            object[] key = idPair.Key;
            int index = idPair.Index;
            
            // use the key when there is one, otherwise the index
            if (key != null && key.Length > 0)
                return this.FromKey(key);

            if (index != -1)
                return this[index];
            
            return null;
        }

        public ControlDataItem GetItemFromIDPair( ItemIDPair idPair )
        {
            if (idPair == null)
                return null;

            ControlDataRecord cdr = this.FromIDPair(idPair.RecordIDPair);
            ControlDataField field = this.Grid.Fields.FromIDPair(idPair.FieldIDPair);

			if (cdr != null && field != null)
			{
				// Item slots are addressed by the field's Index, which bound and unbound fields
				// share.
				return cdr.Items[field.Index];
			}

            return null;
        }
        #endregion // FromIDPair
        #endregion // Internal Methods

        #region Private Methods

        #region CreateTemporaryRecord

		/// <summary>
		/// Creates the record which is reused for the records that are not stored in the collection.
		/// </summary>
        protected virtual ControlDataRecord CreateTemporaryRecord()
        {
			ControlDataRecord row = this.ControlMain.CreateRecord();
			((CollectionUIObject)row).Owner = this;
			row.ControlMain = this.ControlMain;
			return row;
        } 
        #endregion // CreateTemporaryRecord

        #region TemporaryRecord
		/// <summary>
		/// Returns the temporary record.
		/// </summary>
		protected ControlDataRecord TemporaryRecord
		{
			get {return this._tempRec;}
			private set {this._tempRec = value;}
		}
        #endregion

		#endregion  // Private Methods 
        #endregion // Methods & Properties

        #region GetEnumerator

        /// <summary>
        /// Retrieves an <see cref="IEnumerator"/> object which is a holder for iterating through
        /// this ControlDataRecordCollection instance.
        /// </summary>
        /// <returns></returns>
        public IEnumerator GetEnumerator()
        {
            // Each call makes a new enumerator, so nested loops over the same collection do not
            // interfere with each other.
            return new GridRowsEnumerator(this);
        }

        #endregion

        #region GridRowsEnumerator Class
        private class GridRowsEnumerator : IEnumerator
        {
            private ControlDataRecordCollection rows;
            private int currentIndex = -1;

            public GridRowsEnumerator(ControlDataRecordCollection rows)
            {
                this.rows = rows;
            }

            public object Current
            {
                get
                {
                    return this.rows.GetItem(currentIndex);
                }
            }

            public bool MoveNext()
            {
                // Enumeration stops at the first index with no record. On false the index is moved
                // back so Current still returns the last record.
                if (this.rows.GetItem(++this.currentIndex) != null)
                    return true;
                else
                {
                    this.currentIndex--;
                    return false;
                }

            }

            public void Reset()
            {
                this.currentIndex = -1;
            }
        }

        #endregion

        #region Grid XmlPersistence/UIProviding methods

        /// <summary>
        /// Populate the attributes collection
        /// </summary>
        /// <param name="attributes"></param>
        protected virtual void GenerateAttributes(Hashtable attributes)
        {
        }

        #endregion //Grid Xml UIProviding methods

        #region IXPathDataNavigableObject Init

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        IXPathDataNavigable IXPathDataNavigableObject.Xml
        {
            get
            {
                if (this._xml == null)
                {
                    BaseGrid baseGrid = this.ControlMain;
                    IXPathDataNavigableObject attrib = null;

                    // The first record serves as the attribute node, and it is null when there are
                    // no records.
                    if (this.Count > 0)
                        attrib = (IXPathDataNavigableObject)(this[0]);

                    IXPathDataNavigableObject firstChild = ((IXPathDataNavigableParent)baseGrid).GetFirstChild() as IXPathDataNavigableObject;
                    IXPathDataNavigableObject nextSibling = ((IXPathDataNavigableParent)baseGrid).GetNextSibling(this) as IXPathDataNavigableObject;
                    IXPathDataNavigableObject prevSibling = ((IXPathDataNavigableParent)baseGrid).GetPrevSibling(this) as IXPathDataNavigableObject;

                    this._xml = new XPathDataNavigable((IXPathDataNavigableObject)this, "Records", (IXPathDataNavigableObject)baseGrid, attrib, firstChild, nextSibling, prevSibling, new XpathGenerateAttributes(this.GenerateAttributes));

                }
                return this._xml;
            }
        }


        void IXPathDataNavigableObject.Reset()
        {
            this._xml = null;
        }
        #endregion //IXPathDataNavigableObject Init


        #region IXPathDataNavigableParent implementation

        IXPathDataNavigableChild IXPathDataNavigableParent.GetFirstChild()
        {
            if (this.Count > 0)
                return this[0];

            return null;
        }

        IXPathDataNavigableChild IXPathDataNavigableParent.GetNextSibling(IXPathDataNavigableChild item)
        {
            ControlDataRecord rec = item as ControlDataRecord;
            if ( rec != null )
            {
                int childIndex = item.ChildIndex;
                // A negative child index means the render index was not set, so the position is
                // looked up in the list.
                if ( childIndex < 0 )
                    childIndex = this.IndexOf( rec );

                if ( childIndex < this.Count - 1 )
                {
                    ControlDataRecord cdr = this[childIndex + 1];

                    if ( this.Grid.HasUnboundValues && null == cdr )
                        cdr = this[ childIndex + 1 ];

                    return cdr;
                }
            }

            return null;
        }

        IXPathDataNavigableChild IXPathDataNavigableParent.GetPrevSibling(IXPathDataNavigableChild item)
        {
            ControlDataRecord rec = item as ControlDataRecord;
            if (rec != null)
            {
                int childIndex = item.ChildIndex;
                if ( childIndex < 0 )
                    childIndex = this.IndexOf( rec );

                if ( childIndex > 0 )
                    return this[childIndex - 1];
            }

            return null;
        }

        IXPathDataNavigableParent IXPathDataNavigableChild.Parent
        {
            get { return (IXPathDataNavigableParent)this.ControlMain; }
            set { throw new NotSupportedException(); }

        }

        int IXPathDataNavigableChild.ChildIndex
        {
            get { throw new NotSupportedException(); }
        }

        #endregion IXPathDataNavigableParent implementation
    }
}
