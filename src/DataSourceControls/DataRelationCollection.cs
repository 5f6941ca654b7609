using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI;

namespace Infragistics.Web.UI.DataSourceControls
{
    /// <summary>
    /// A strongly-typed collection of objects that implement the <b>DataRelation</b> interface. 
    /// </summary>
    public class DataRelationCollection : Framework.ObjectCollection
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataRelationCollection"/> class.
        /// </summary>
        public DataRelationCollection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataRelationCollection"/> class.
        /// </summary>
        /// <param name="ownerDataSource">The owner data source.</param>
        public DataRelationCollection(WebHierarchicalDataSource ownerDataSource)
        {
            this.Owner = ownerDataSource;
        }

        #region Factory/overrides/indexers/type-safe members

        /// <summary>
        /// Creates a new instance of a <see cref="DataRelation"/> object.
        /// </summary>
        public virtual DataRelation CreateCollectionObject()
        {
            return this.CreateCollectionObject("DataRelation") as DataRelation;
        }

        /// <summary>
        /// Creates a collection object based on a string type discriminator.
        /// </summary>
        /// <param name="objectType">the type name discriminating what object to create.</param>
        /// <returns>An ObjectCollection create method.</returns>
        protected internal override ICollectionObject CreateCollectionObject(string objectType)
        {
            if (objectType == "DataRelation")
            {
                return new DataRelation();
            }

            return null;
        }

        /// <summary>
        /// Gets a <see cref="DataRelation"/> instance from the collection.
        /// </summary>
        [ Browsable(false) ]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual DataRelation this[int index]
        {
            get
            {
                if (index >= this.Count || index < 0)
                {
                    return null;
                }

                return this.InnerList[index] as DataRelation;
            }
        }

        /// <summary>
        /// Adds a <see cref="DataRelation"/> object to the end of the collection.
        /// </summary>
        public virtual int Add(DataRelation item)
        {
            int index = this.DataRelationAdd(item);

            return index;
        }
        #endregion

        #region Mutators

        /// <summary>
        /// Adds a <see cref="DataRelation"/> to the collection and sets its parent reference to this collection object.
        /// </summary>
        /// <param name="webObject">The reference object we are adding.</param>
        protected int DataRelationAdd(ICollectionObject webObject)
        {
            return this.DataRelationInsert(-1, webObject);
        }

        /// <summary>
        /// Inserts a <see cref="DataRelation"/> into the collection at a specified zero-based index position and sets its parent reference to this collection object.
        /// </summary>
        /// <param name="index">The zero-based index position to do the insertion at.</param>
        /// <param name="collectionObject">The collectionObject to insert.</param>
        protected internal int DataRelationInsert(int index, ICollectionObject collectionObject)
        {
            if (collectionObject == null)
            {
                throw new ArgumentNullException("ArgumentNullException");
            }

            // OnInsert runs before view state tracking begins and before the item is added;
            // OnInsertComplete runs after the owner has been set.
            this.OnInsert(index, collectionObject);

            if (((IStateManager)this).IsTrackingViewState)
            {
                ((IStateManager)collectionObject).TrackViewState();
            }

            // An index of -1 appends the item and is replaced by the real position; other indexes
            // go to Insert, which throws when out of range.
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

            // Additions are journaled only while tracking, so items added before tracking starts
            // must come from markup or code again on postback.
            if (((IStateManager)this).IsTrackingViewState)
                ViewStateJournal.AddRecord(index, "t", collectionObject);

            return index;
        }
        #endregion

        #region Finders

        /// <summary>
        /// Gets the first available IDataRelation based on the specified parent and child data view IDs.
        /// </summary>
        /// <param name="parentDataViewID">The ID of the parent data view.</param>
        /// <param name="childDataViewID">The ID of the child data view.</param>
        public DataRelation Find(string parentDataViewID, string childDataViewID)
        {
            foreach (DataRelation relation in this)
            {
                if (relation.ParentDataViewID == parentDataViewID &&
                    relation.ChildDataViewID == childDataViewID)
                {
                    return relation;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets a list of the IDataRelation objects for the specified parent data view ID.
        /// </summary>
        /// <param name="id">The ID of the parent data view.</param>
        public List<DataRelation> FindByParentDataViewID(string id)
        {
            List<DataRelation> relations = new List<DataRelation>(this.Count);

            foreach (DataRelation relation in this)
            {
                if (relation.ParentDataViewID == id)
                {
                    relations.Add(relation);
                }
            }

            return relations;
        }

        /// <summary>
        /// Gets the first available IDataRelation for the specified child data view ID.
        /// </summary>
        /// <param name="id">The ID of the child data view.</param>
        public DataRelation FindByChildDataViewID(string id)
        {
            foreach (DataRelation relation in this)
            {
                if (relation.ChildDataViewID == id)
                {
                    return relation;
                }
            }

            return null;
        }
        #endregion

        #region Internal methods

        /// <summary>
        /// Each matching relation adds the result of FindByID on the owner's views, which can be
        /// null when no view has that ID. A collection built without an owner throws here.
        /// </summary>
        internal List<DataView> GetChildDataViewsByParentID(string parentDataViewID)
        {
            List<DataView> childDataViews = new List<DataView>(this.Count);

            foreach (DataRelation relation in this)
            {
                if (relation.ParentDataViewID == parentDataViewID)
                {
                    childDataViews.Add(((WebHierarchicalDataSource)this.Owner).DataViews.FindByID(relation.ChildDataViewID));
                }
            }

            return childDataViews;
        }
        #endregion
    }
}
