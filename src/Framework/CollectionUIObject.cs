 using System;
using System.Collections.Generic;

namespace Infragistics.Web.UI.Framework
{
	#region CollectionUIObject Class
	/// <summary>
	/// Represents an Ultra-specific UIObject that is a member of a collection.
	/// </summary>
    public class CollectionUIObject : UIObject, ICollectionObject, IDataObject
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of <see cref="CollectionUIObject"/>
        /// </summary>
        protected CollectionUIObject()
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="CollectionUIObject"/>
        /// </summary>
        /// <param name="owner">The object which contains this object.</param>
        protected CollectionUIObject(object owner)
            : this(owner, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="CollectionUIObject"/>
        /// </summary>
        /// <param name="owner">The object which contains this object.</param>
        /// <param name="trackViewState">Whether the state of this object is tracked across round trips.</param>
        protected CollectionUIObject(object owner, bool trackViewState)
            : base(trackViewState)
        {
            this._owner = owner;
        }

        #endregion //Constructor

		#region Member Variables

		private object _dataItem;
        private object _owner;

		#endregion //Member Variables

		#region Properties

		#region Owner
		/// <summary>
		/// Gets or sets the object which this object belongs to.
		/// </summary>
        protected internal object Owner
        {
            get { return this._owner; }
            set { this._owner = value; }
        }
		#endregion //Owner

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

		#region DataItem
		/// <summary>
		/// Gets or sets the object that corresponds to this record in the data source.
		/// </summary>
		[System.ComponentModel.Browsable( false )]
        public virtual object DataItem
        {
            get { return this._dataItem; }
            set { this._dataItem = value; }
        }
		#endregion //DataItem

		#endregion //Properties

		#region Methods

		#region ICollectionObject Members

		void ICollectionObject.SetDirty()
        {
            // Every key already in the view state is marked dirty, so the whole state is saved on
            // the next round trip and not only the values changed after tracking began.
            System.Collections.ICollection keys = this.ViewState.Keys;
            foreach (string key in keys)
            {
                this.ViewState.SetItemDirty(key, true);
            }
        }

        /// <summary>
        /// Occurs when this object has been removed from a collection.
        /// </summary>
        protected internal virtual void OnRemovedFromCollection(ObjectCollection owner)
        {
            // Only the collection that owns this object may clear the owner; a removal from some
            // other collection leaves the owner unchanged.
            if (this.Owner == owner)
            {
                this.Owner = null;
            }
        }

        /// <summary>
        /// Occurs when this object has been added to a collection.
        /// </summary>
        protected internal virtual void OnAddedToCollection(ObjectCollection owner)
        {
            // An owner that is already set is kept, so adding the object to a second collection
            // does not take it away from its first owner.
            if (this.Owner == null)
            {
                this.Owner = owner;
            }

            this.ControlMain = owner.ControlMain;

            // An object that joins a collection which is already tracking view state would
            // otherwise lose the values it was given before it was added. Tracking starts here and
            // every key is marked dirty so those values are still saved.
            if (((System.Web.UI.IStateManager)owner).IsTrackingViewState)
            {
                this.TrackViewState();
                ((ICollectionObject)this).SetDirty();
            }
        }

        /// <summary>
        /// Occurs when this object has been added to a collection.
        /// </summary>
        /// <param name="owner">The object which contains the collection to which this object was added.</param>
        void ICollectionObject.OnAddedToCollection(ObjectCollection owner)
        {
            this.OnAddedToCollection(owner);
        }

        /// <summary>
        /// Occurs when this object has been removed from a collection.
        /// </summary>
        /// <param name="owner">The object which contains the collection from which this object was removed.</param>
        void ICollectionObject.OnRemovedFromCollection( ObjectCollection owner )
        {
            this.OnRemovedFromCollection(owner);
        }

        /// <summary>
        /// Returns a value indicating the type of the object.
        /// </summary>
        /// <returns>A string that can be used to indentify the type of the object.</returns>
        string ICollectionObject.GetObjectType()
        {
            // Every collection object reports the same type id here, whatever its actual class.
            return "$";
        }

		/// <summary>
		/// Gets the index of this object in its containing collection.
		/// </summary>
		public virtual int Index
		{
			// The base object does not know its position, so it always reports -1; subclasses that
			// know their index override this.
			get { return -1; }
		}

		#endregion //ICollectionObject Members
		#endregion Methods
	}
	#endregion //CollectionUIObject Class
}
