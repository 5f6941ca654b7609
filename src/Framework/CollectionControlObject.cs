using System;
using System.ComponentModel;
using System.Web.UI;

namespace Infragistics.Web.UI.Framework
{
    /// <summary>
    /// A <see cref="ControlObject"/> that is a member of an <see cref="ObjectCollection"/>; its
    /// ID is its position in the collection.
    /// </summary>
    [ToolboxItem( false )]
    public class CollectionControlObject : ControlObject, ICollectionObject
    {
        #region Member Variables

        private ObjectCollection _owner;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the collection that this object belongs to.
        /// </summary>
        [Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        protected internal ObjectCollection Owner
        {
            get { return _owner; }
        }

        /// <summary>
        /// Gets the position of this object in its collection, or -1.
        /// </summary>
        [Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public virtual int Index
        {
            get
            {
                return _owner == null ? -1 : _owner.IndexOf( this );
            }
        }

        /// <summary>
        /// Gets the position of this object as its address.
        /// </summary>
        protected internal override string FullAddress
        {
            get
            {
                return this.Index.ToString( System.Globalization.CultureInfo.InvariantCulture );
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the ID of this control, which its collection keeps equal to its position.
        /// </summary>
        internal void SetID( string id )
        {
            this.ID = id;
        }

        string ICollectionObject.GetObjectType()
        {
            return "$";
        }

        void ICollectionObject.OnAddedToCollection( ObjectCollection owner )
        {
            if ( _owner == null )
            {
                _owner = owner;
            }
            this.ControlMain = owner.ControlMain;
        }

        void ICollectionObject.OnRemovedFromCollection( ObjectCollection owner )
        {
            if ( _owner == owner )
            {
                _owner = null;
            }
        }

        void ICollectionObject.SetDirty()
        {
            this.SetDirty();
        }

        /// <summary>
        /// Marks the whole view state as changed, so all of it is saved.
        /// </summary>
        protected virtual void SetDirty()
        {
            this.ViewState.SetDirty( true );
        }

        #endregion
    }
}
