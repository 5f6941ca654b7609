using System;
using System.Collections;
using System.Text;
using System.Web.UI;
using System.ComponentModel;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.Data;

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Represets a data record in a grid.
	/// </summary>
    public class ControlDataRecord : Framework.CollectionUIObject, IXPathDataNavigableParent, IXPathDataNavigableObject, IXPathDataNavigableChild
    {
        internal const string ColonSubs = "~$~";
        #region Member variables

        private ControlDataItemCollection _items;
        private IDPair _idPair;
        private int _index = -1;
        private DataRecord _dataRecord;
        private Hashtable _xmlAttributes;
        private IXPathDataNavigable _xml;
        private IXPathDataNavigableParent _xmlParent;

        /// <summary>
        /// A single one-element array that is reused for every read of DataKey when the data source
        /// gives no key. Callers must copy the result before keeping it, because the next read
        /// overwrites it.
        /// </summary>
        private object[] _emptyDataKey = new object[] { null };

        private int _renderIndex = -1;

        #endregion Member variables

        #region Base class overrides


        #region Items

		/// <summary>
		/// Gets the collection of <see cref="ControlDataItem"/> objects which represent the values of a record.
		/// </summary>
		/// <remarks>
		/// <para>
		/// The <strong>Items</strong> collection of a <see cref="ControlDataRecord"/>, contains both the unbound fields in the data source
		/// and the bound fields in the column collection.
		/// </para>
		/// <para>
		/// Bound data columns and unbound fields share the same indices. Please see <see cref="ControlDataField.Index"/> 
		/// and <see cref="GridField.Index"/> for more details.
		/// </para>
		/// </remarks>
        public virtual ControlDataItemCollection Items
        {
            get 
            { 
                if (this._items == null)
                {
                    this._items = this.CreateControlDataItemCollection();
                }
                    
                return this._items;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="Items"/> collection has been initialized already.
        /// </summary>
        protected bool HasItems
        {
            get { return this._items != null; }
        }

        /// <summary>
        /// Creates a new instance of the <see cref="ControlDataItemCollection"/> class.
        /// </summary>
        /// <returns>A new instance of the <see cref="ControlDataItemCollection"/> class.</returns>
        protected virtual ControlDataItemCollection CreateControlDataItemCollection()
        {
            return new ControlDataItemCollection(this);
        }

        #endregion //Items


        #region Index

        /// <summary>
        /// Gets the index of the record within the collection in which this record resides.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public override int Index
		{
			get
			{
				// The index is looked up only once and then cached. -1 means not resolved yet, so
				// a record with no owner stays at -1 and is looked up again on each read.
				if (this._index == -1)
				{
					ControlDataRecordCollection owner = this.Owner;
					if (owner != null)
						this._index = owner.IndexOf(this);
				}

				return this._index;
			}
		} 

        /// <summary>
        /// Sets the <see cref="Index"/> member variable.
        /// </summary>
        /// <param name="index"></param>
        protected internal void SetIndex(int index)
        {
            this._index = index;
        }
        #endregion //Index
 

        #region FullAddress

		/// <summary>
		/// Gets a string that can be used to identify the object.
		/// </summary>
        protected internal override string FullAddress
        {
            get
            {
                return this.Index.ToString();
            }
        }
		#endregion //FullAddress

        #region Owner

        /// <summary>
        /// Gets the <see cref="ControlDataRecordCollection"/> containing this record.
        /// </summary>
        public ControlDataRecordCollection Owner
        {
            get
            {
                return base.Owner as ControlDataRecordCollection;
            }
        }
        #endregion //Owner
        #endregion Base class overrides 



        #region Methods & Properties

			#region Public Methods

        /// <summary>
        /// Causes the data source to populate its data to this record object.
        /// </summary>
        public void DataBind()
        {
            if (this.Owner != null && this.Owner.ControlMain != null)
                this.Owner.ControlMain.InitRecord(this, -1);
        }

        /// <summary>
        /// Causes the data source to populate its data to this record object.
        /// </summary>
        /// <param name="index">Index of the record of interest, this may or may not be the index of this record in the DataSource</param>
        public void DataBind(int index)
        {
            if (this.Owner != null && this.Owner.ControlMain != null)
                this.Owner.ControlMain.InitRecord(this, index);
        }

        /// <summary>
        /// An object array of data value objects which identify the record.
        /// </summary>
        public virtual object[] DataKey
        {
            get
            {
                if (this.DataSourceRecord == null)
                    return null;

                if (this.DataSourceRecord.DataKey != null)
                    return this.DataSourceRecord.DataKey;

                // With no key from the data source, the record's position in the data source is
                // used as the key, for example { 12 } for the record at data source index 12.
                this._emptyDataKey[0] = this.DataSourceRecord.DataSourceIndex;
                return this._emptyDataKey;
            }
        }

        protected internal IDPair IDPair
        {
            get
            {
                if (this._idPair == null)
                    this._idPair = new IDPair(this.DataKey, this.Index);
                return this._idPair;
            }
        }

        protected internal string IDPairString
        {
            get
            {
                string returnValue = "";
                object[] key = this.DataKey;

                if (key != null)
                    for (int i = 0; i < key.Length; i++)
                        returnValue += ColonSubs + key[i];

                return returnValue;
            }
        }


        protected internal DataRecord DataSourceRecord
        {
            get { return this._dataRecord; }
            set
            {
                this._dataRecord = value;
                // A record change is reported only when the grid keeps data in view state, because
                // that is the only case where the collection must keep this record for saving.
                if (this._dataRecord != null && this.ControlMain != null && ((BaseGrid)this.ControlMain).EnableDataViewStateInternal)
                    this.NotifyPropertyChange();
            }
        }

        /// <summary>
        /// The object that corresponds to this record in the data source.
        /// </summary>
        [Framework.Persistence.PersistenceIgnore()]
        public override object DataItem
        {
            get 
            { 
                if ( this.DataSourceRecord != null )
                {
                    // When the source record has no data item of its own, the source record itself
                    // is returned, so a bound record never gives null here.
                    if (this.DataSourceRecord.DataItem != null)
                        return this.DataSourceRecord.DataItem;
                    else
                        return this.DataSourceRecord;
                }

                return null;
            }
            set 
            {
                throw new NotSupportedException();
            }
        }

        #endregion // Public Methods 

            #region Internal Methods

        public object GetValue(ControlDataField field)
        {
            BoundDataField boundField = field as BoundDataField;

            if (boundField != null)
            {
                // A field that names a source field object is read through that object, and
                // otherwise its value is read by name.
                if (this.DataSourceRecord != null)
                {
                    if (boundField.DataSourceField == null)
                        return this.DataSourceRecord.GetValue(boundField.DataFieldName);
                    else
                        return this.DataSourceRecord.GetValue(boundField.DataSourceField);
                }
                else if (this.ControlMain != null && ((BaseGrid)this.ControlMain).RunBot.DesignMode)
                {
                    JsTypeResolver resolver = new JsTypeResolver();
                    string t = resolver.ResolveTypeId(boundField.Type);

                    switch (t)
                    {
                        case "number":
                            return this.Index;
                        case "boolean":
                            return this.Index % 2 == 0 ? true : false;
                        case "date":
                            return DateTime.Today;
                    }
                    return "abc";
                }
            }
            else if (field is UnboundField)
            {
                if (this.DataSourceRecord != null)
                    return this.DataSourceRecord.GetValue(field.Key);
                else if (this.ControlMain != null && ((BaseGrid)this.ControlMain).RunBot.DesignMode)
                    return SR.GetString("WDG_LS_Unbound");
            }

            return null;
        }

        internal protected virtual void NotifyPropertyChange()
        {
            if ( this.Owner != null )
            {
				this.Owner.MarkRecordChange(this.Index);
            }
        }

        public virtual void ResetProperties()
        {
            // Used when the temporary record is reused for a different index. The index, source
            // record, view state and item values are all cleared so that nothing from the last
            // index carries over.
            this._index = -1;
            this._idPair = null;
            
            this._dataRecord = null;
            this.ViewState.Clear();
            
            if (this.HasItems)
                this.Items.Reset();
        }

        #endregion // Internal Methods


        #region RenderIndex

        /// <summary>
        /// Gets the index which should be used for rendering.
        /// </summary>
        protected internal int RenderIndex
        {
            get
            {
                // The render index is fixed the first time it is read, so rendering keeps a stable
                // position until the navigable Reset clears it.
                if (this._renderIndex == -1)
                    this._renderIndex = this.Index;

                return this._renderIndex;
            }
        }

        #endregion //RenderIndex 
        
        #region XmlAttributes


        protected internal Hashtable XmlAttributes
        {
            get
            {
                if (this._xmlAttributes == null)
                {
                    this._xmlAttributes = new Hashtable(10);
                }
                return this._xmlAttributes;
            }
        }

        #endregion // XmlAttributes

        #region GenerateAttributes

        /// <summary>
        /// Populate the attributes collection
        /// </summary>
        /// <param name="attributes"></param>
        protected virtual void GenerateAttributes(Hashtable attributes)
        {
            object[] dataKey = this.DataKey;

            // DateTime key parts are changed to their client string form in place. When the key is
            // the shared array, this changes that array too.
            if ( dataKey != null && this.Owner.ControlMain.HasDateDataKey )
            {
                for ( int i = 0; i < dataKey.Length; i++ )
                {
                    object value = dataKey[ i ];

                    if ( value is DateTime )
                        dataKey[ i ] = this.Owner.ControlMain.ConvertServerDateToClientString( (DateTime)value );
                }
            }

            if ( dataKey != null && dataKey.Length > 0 )
                attributes[ "dataKey" ] = BaseGrid.JavaScriptSerializer.Serialize( dataKey ).Replace( ":", ColonSubs );

            if (this._xmlAttributes != null)
            {
                foreach (object key in this.XmlAttributes.Keys)
                {
                    attributes[key] = this.XmlAttributes[key];
                }
            }
        }
        #endregion //GenerateAttributes 
        

        #region IXPathDataNavigableObject Init

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        IXPathDataNavigable IXPathDataNavigableObject.Xml
        {
            get
            {
                if (this._xml == null)
                {
                    IXPathDataNavigableParent parent = ((IXPathDataNavigableChild)this).Parent;
                    IXPathDataNavigableObject attrib = (IXPathDataNavigableObject)this.Items;
                    IXPathDataNavigableObject firstChild = parent.GetFirstChild() as IXPathDataNavigableObject;
                    IXPathDataNavigableObject nextSibling = parent.GetNextSibling(this) as IXPathDataNavigableObject;
                    IXPathDataNavigableObject prevSibling = parent.GetPrevSibling(this) as IXPathDataNavigableObject;
                    // The navigation node is built once and cached. Its siblings are taken from
                    // the parent at that moment, so Reset must clear it after the records change.
                    this._xml = new XPathDataNavigable((IXPathDataNavigableObject)this, ControlDataRecord.RowTag, (IXPathDataNavigableObject)parent, attrib, firstChild, nextSibling, prevSibling, new XpathGenerateAttributes(this.GenerateAttributes));
                }
                return this._xml;
            }
        }


        void IXPathDataNavigableObject.Reset()
        {
            this._xml = null;

            this._renderIndex = -1;

            if (this._xmlAttributes != null)
            {
                this.XmlAttributes.Clear();
            }
        }
        #endregion //IXPathDataNavigableObject Init

        #region IXPathDataNavigableParent implementation

        IXPathDataNavigableChild IXPathDataNavigableParent.GetFirstChild()
        {
            return this.Items;
        }

        IXPathDataNavigableChild IXPathDataNavigableParent.GetNextSibling(IXPathDataNavigableChild item)
        {
            return null;
        }

        IXPathDataNavigableChild IXPathDataNavigableParent.GetPrevSibling(IXPathDataNavigableChild item)
        {
            return null;
        }

        IXPathDataNavigableParent IXPathDataNavigableChild.Parent
        {
            get 
            {
                // An explicitly assigned parent takes priority, and otherwise the owning
                // collection is the navigation parent.
                if (this._xmlParent == null)
                    return this.Owner;
                else
                    return this._xmlParent;
            }
            set { this._xmlParent = value; }

        }

        int IXPathDataNavigableChild.ChildIndex
        {
            get
            {
                return this.RenderIndex;
            }
        }

        #endregion IXPathDataNavigableParent implementation

        #endregion // Methods

        #region ViewState

        /// <summary>
        /// Loads the state of an object that was previously stored by using the  <see cref="SaveViewState" /> method.
        /// </summary>
        /// <param name="savedState"></param>
        protected override void LoadViewState(object savedState)
        {
            ArrayList state = savedState as ArrayList;
            // The saved state is a two-item list: the record's own state, then the items' state,
            // or null if the items were never created. This matches the order in SaveViewState.
            base.LoadViewState(state[0]);

            // Items that were never created saved null, so loading skips them and the collection
            // is not created.
            if (state[1] != null)
            {
                ((IStateManager)this.Items).LoadViewState(state[1]);
            }
        }

        /// <summary>
        /// Saves any view-state changes to <see cref="ControlDataRecord" /> that have occurred since the time the page was posted back to the server.
        /// </summary>
        /// <returns></returns>
        protected override object SaveViewState()
        {
            ArrayList state = new ArrayList();
            state.Add(base.SaveViewState());

            // Checking HasItems, not reading Items, avoids creating an empty item collection just
            // to save its state.
            if (this.HasItems)
                state.Add(((IStateManager)this.Items).SaveViewState());
            else
                state.Add(null);

            return state;
        }
        #endregion ViewState

        #region ControlDataRecord Class Fields

        internal const string RowTag = "Record";

        #endregion ControlDataRecord Class Fields
    }
}
