using System;
using System.ComponentModel;
using System.Web.UI;

namespace Infragistics.Web.UI.DataSourceControls
{
    /// <summary>
    /// A strongly-typed collection of <b>DataView</b> objects. 
    /// </summary>
    public class DataViewCollection : Framework.ObjectCollection
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataViewCollection"/> class.
        /// </summary>
        public DataViewCollection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataViewCollection"/> class.
        /// </summary>
        /// <param name="ownerDataSource">The owner data source.</param>
        public DataViewCollection(WebHierarchicalDataSource ownerDataSource) : this()
        {
            this.Owner = ownerDataSource;
        }

        #region Factory/overrides/indexers/type-safe members

        /// <summary>
        /// Creates a new instance of a <see cref="DataView"/> object.
        /// </summary>
        public virtual DataView CreateCollectionObject()
        {
            return this.CreateCollectionObject("DataView") as DataView;
        }

        /// <summary>
        /// Creates a collection object based on a string type discriminator.
        /// </summary>
        /// <param name="objectType">the type name discriminating what object to create.</param>
        /// <returns>An ObjectCollection create method.</returns>
        protected internal override ICollectionObject CreateCollectionObject(string objectType)
        {
            if (objectType == "DataView")
            {
                return new DataView();
            }

            return null;
        }

        /// <summary>
        /// Gets a <see cref="DataView"/> instance from the collection.
        /// </summary>
        [ Browsable(false) ]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual DataView this[int index]
        {
            // An out-of-range index returns null instead of throwing.
            get
            {
                if (index >= this.Count || index < 0)
                {
                    return null;
                }

                return this.InnerList[index] as DataView;
            }
        }

        /// <summary>
        /// Adds a <see cref="DataView"/> object to the end of the collection.
        /// </summary>
        public virtual int Add(DataView item)
        {
            int index = this.DataViewAdd(item);

            return index;
        }
        #endregion

        #region Mutators

        /// <summary>
        /// Adds a <see cref="DataView"/> to the collection and sets its parent reference to this collection object.
        /// </summary>
        /// <param name="webObject">The reference object we are adding.</param>
        protected int DataViewAdd(ICollectionObject webObject)
        {
            return this.DataViewInsert(-1, webObject);
        }

        /// <summary>
        /// Inserts a <see cref="DataView"/> into the collection at a specified zero-based index position and sets its parent reference to this collection object.
        /// </summary>
        /// <param name="index">The zero-based index position to do the insertion at.</param>
        /// <param name="collectionObject">The collectionObject to insert.</param>
        protected internal int DataViewInsert(int index, ICollectionObject collectionObject)
        {
            if (collectionObject == null)
            {
                throw new ArgumentNullException("ArgumentNullException");
            }

            // OnInsert runs first, then tracking, then the add, so an object inserted while
            // tracking records its own later changes.
            this.OnInsert(index, collectionObject);

            if (((IStateManager)this).IsTrackingViewState)
            {
                ((IStateManager)collectionObject).TrackViewState();
            }

            if (index == -1)
            {
                this.InnerList.Add(collectionObject);
                index = this.InnerList.Count - 1;
            }
            else
            {
                this.InnerList.Insert(index, collectionObject);
            }

            collectionObject.OnAddedToCollection(this);

            Control c = collectionObject as Control;

            this.OnInsertComplete(index, collectionObject);

            if (((IStateManager)this).IsTrackingViewState)
                ViewStateJournal.AddRecord(index, "t", collectionObject);

            return index;
        }
        #endregion

        #region Finders

        /// <summary>
        /// Gets the first available IDataView based on its ID.
        /// </summary>
        /// <param name="id">The ID of the data view.</param>
        public DataView FindByID(string id)
        {
            foreach (DataView view in this)
            {
                if (view.ID == id)
                {
                    return view;
                }
            }

            return null;
        }

        /// <summary>
        /// Method for determining if a data view already exists.
        /// </summary>
        /// <param name="dataSourceID"></param>
        /// <param name="dataMember"></param>
        /// <returns></returns>
        public bool Exists(string dataSourceID, string dataMember)
        {
            foreach (DataView view in this)
            {
                if (view.DataSourceID == dataSourceID &&
                    view.DataMember == dataMember)
                {
                    return true;
                }
            }

            return false;
        }
        #endregion
    }
}
