using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Web.UI;
using System.Drawing;
using System.Web.UI.WebControls;
using System.Web.Script.Serialization;
using System.ComponentModel;

namespace Infragistics.Web.UI.Framework
{
    /// <summary>
    /// Base object for non component processed objects that supports client state persistence.
    /// </summary>
    public class ObjectBase: IObjectBase, IStateManager, IClientState, ICloneable
    {
        #region Member Variables

        private StateBag _viewState;
        private object[] _clientStateProperties;
        private object[] _collectionData;
        private object _additionalClientState;        
        private bool _renderPropsNulls;
        private object[] _transactionList;
        private Hashtable _occasionalProperties;
        private Hashtable _clientOnlyProps;
        private StringBuilder _positionalProperties = new StringBuilder( "[", 25 );
        #endregion
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectBase"/> class.
        /// </summary>
        protected ObjectBase()
        {
            // The slot count comes from the virtual PropCount. It is read while the base
            // constructor runs, so an override must not depend on subclass fields set in the
            // subclass constructor.
            _clientStateProperties = new object[PropCount];
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectBase"/> class.
        /// </summary>
        /// <param name="trackViewState">if set to <c>true</c> [track view state]. Using the TrackViewState overload is the correct ASP.NET pattern but this overload is here for convenience to simply objects that want viewstate support</param>
        protected ObjectBase( bool trackViewState )
        {
            if ( trackViewState )
            {
                TrackViewState();
            }
            _clientStateProperties = new object[PropCount];
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectBase"/> class.
        /// </summary>
        /// <param name="propCount">The prop count.</param>
        /// <param name="trackViewState">if set to <c>true</c> [track view state]. Using the TrackViewState overload is the correct ASP.NET pattern but this overload is here for convenience to simply objects that want viewstate support</param>
        protected ObjectBase( int propCount, bool trackViewState )
        {
            if ( trackViewState )
            {
                TrackViewState();
            }
            // The slot count given here, not PropCount, sets the array size. SaveClientProperties
            // still loops to PropCount, so the two must agree.
            _clientStateProperties = new object[propCount];
        }
        #endregion

        #region Base Class Overrides
        #region IObjectBase Members

        string IObjectBase.FullAddress
        {
            get
            {
                return FullAddress;
            }
        }

        #endregion
        #endregion // Base Class Overrides

        #region Properties
        /// <summary>
        /// Gets the full address of this object in the form Root:SubObj1.SubObj2.etc
        /// </summary>
        /// <value>The full address of this object</value>
        protected internal virtual string FullAddress
        {
            get
            {
                return "";
            }
        }

        #endregion

        #region Member Access



        /// <summary>
        /// Determines whether the specified id is in our local view state.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>
        /// 	<c>true</c> if the specified id has a value; otherwise, <c>false</c>.
        /// </returns>
        protected internal virtual bool HasValue( string id )
        {
            return ViewState[id] != null;
        }


        /// <summary>
        /// Gets the specified property.
        /// </summary>
        /// <param name="id">The ID.</param>
        /// <param name="def">The def.</param>
        /// <returns></returns>
        protected internal virtual object GetValue( string id, object def )
        {
            object oVal = ViewState[ id ];

            if ( oVal == null )
            {
                return def;
            }

            return oVal;
        }
    
        /// <summary>
        /// Gets the specified property.
        /// </summary>
        /// <param name="id">The ID.</param>
        /// <param name="def">The def.</param>
        /// <returns></returns>
        protected internal virtual string GetValue( string id, string def )
        {
            object oVal = ViewState[ id ];

            // A value of the wrong type gives the default rather than throwing.
            if ( oVal as string == null )
            {
                return def;
            }

            return ( string ) oVal;
        }

        /// <summary>
        /// Gets the specified property.
        /// </summary>
        /// <param name="id">The ID.</param>
        /// <param name="def">The def.</param>
        /// <returns></returns>
        protected internal virtual int GetValue( string id, int def )
        {
            // A stored value that is not a boxed int, such as a long or a string, makes the cast
            // throw. The exception is swallowed and the default is returned.
            object oVal = def; 

            try
            {
                object o = ViewState[ id ];

                if ( o != null )
                {
                    oVal = ( int ) o;
                }
            }
            catch ( InvalidCastException )
            {
            }

            return ( int ) oVal;
        }

        /// <summary>
        /// Gets the specified property.
        /// </summary>
        /// <param name="id">The ID.</param>
        /// <param name="def">The def.</param>
        /// <returns></returns>
        protected internal virtual double GetValue( string id, double def )
        {
            object oVal = ViewState[ id ];

            if ( oVal as double? == null )
            {
                return def;
            }

            return ( double ) oVal;
        }

        /// <summary>
        /// Gets the specified property.
        /// </summary>
        /// <param name="id">The ID.</param>
        /// <param name="def">The def.</param>
        /// <returns></returns>
        protected internal virtual bool GetValue( string id, bool def )
        {
            object oVal = ViewState[ id ];

            if ( oVal as bool? == null )
            {
                return def;
            }

            return ( bool ) oVal;
        }


        /// <summary>
        /// Gets the specified property.
        /// </summary>
        /// <param name="id">The ID.</param>
        /// <param name="def">The def.</param>
        /// <returns></returns>
        protected internal virtual DefaultableBoolean GetValue( string id, DefaultableBoolean def )
        {
            object oVal = ViewState[ id ];

            if ( oVal as DefaultableBoolean? == null )
            {
                return def;
            }

            return ( DefaultableBoolean ) oVal;
        }

        /// <summary>
        /// Gets the specified property.
        /// </summary>
        /// <param name="id">The ID.</param>
        /// <param name="def">The def.</param>
        /// <returns></returns>
        protected internal virtual DateTime GetValue( string id, DateTime def )
        {
            object oVal = ViewState[ id ];

            if ( oVal as DateTime? == null )
            {
                return def;
            }

            return ( DateTime ) oVal;
        }

        /// <summary>
        /// Gets the specified property.
        /// </summary>
        /// <param name="id">The ID.</param>
        /// <param name="def">The def.</param>
        /// <returns></returns>
        protected internal virtual TimeSpan GetValue( string id, TimeSpan def )
        {
            object oVal = ViewState[ id ];

            if ( oVal as TimeSpan? == null )
            {
                return def;
            }

            return ( TimeSpan ) oVal;
        }

        /// <summary>
        /// Gets the specified property.
        /// </summary>
        /// <param name="id">The ID.</param>
        /// <param name="def">The def.</param>
        /// <returns></returns>
        protected internal virtual Color GetValue( string id, Color def )
        {
            object oVal = ViewState[ id ];

            if ( oVal as Color? == null)
            {
                return def;
            }

            return ( Color ) oVal;
        }

        /// <summary>
        /// Gets the specified property.
        /// </summary>
        /// <param name="id">The ID.</param>
        /// <param name="def">The def.</param>
        /// <returns></returns>
        protected internal virtual Guid GetValue( string id, Guid def )
        {
            object oVal = ViewState[ id ];

            if ( oVal as Guid? == null )
            {
                return def;
            }

            return ( Guid ) oVal;
        }


        /// <summary>
        /// Gets the specified property.
        /// </summary>
        /// <param name="id">The ID.</param>
        /// <param name="def">The def.</param>
        /// <returns></returns>
        protected internal virtual Unit GetValue( string id, Unit def )
        {
            object oVal = ViewState[ id ];

            if ( oVal as Unit? == null )
            {
                return def;
            }

            return ( Unit ) oVal;
        }


        /// <summary>
        /// Sets the specified property value.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="value">The value.</param>
        protected virtual void SetValue( string id, object value )
        {
            ViewState[ id ] = value;

            OnPropertyChange( id, value );
        }


        /// <summary>
        /// Sets the specified property value.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="value">The value.</param>
        /// <param name="defaultValue"></param>
        protected virtual void SetValue( string id, object value, object defaultValue )
        {
            object oVal = ViewState[ id ];

            ViewState[ id ] = value;

            // A change is raised when the stored value differs from the new one. When nothing was
            // stored yet, the new value is compared with the default instead. For example, with
            // nothing stored, a default of 5 and a new value of 5 raises no event, while a new
            // value of 6 does. The bag is written either way.
            if ( ( oVal != null && !oVal.Equals( value ) ) ||
                ( oVal == null && ( ( defaultValue == null && value != null ) || ( defaultValue != null && !defaultValue.Equals( value ) ) )) )
            {
                OnPropertyChange( id, value );
            }
        }


        /// <summary>
        /// Called when [property change].
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="value">The value.</param>
        protected virtual void OnPropertyChange( string id, object value )
        {
        }
        /// <summary>
        /// Called when [property change].
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="value">The value.</param>
        protected virtual void OnPropertyChange( int index, object value )
        {
        }
        #endregion Member Access


        #region Dirty State

        /// <summary>
        /// Determines whether the specified view state item is dirty.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>
        /// 	<c>true</c> if the specified item is dirty; otherwise, <c>false</c>.
        /// </returns>
        protected bool IsDirty( string id )
        {
            // An item counts as dirty only when the bag is tracking and that key has changed.
            return ( IsDirty() && ViewState.IsItemDirty( id ) );
        }

        /// <summary>
        /// Check to see if anything is dirty and we need to save view state
        /// </summary>
        /// <returns></returns>
        public virtual bool IsDirty()
        {
            // With no bag created yet, there is nothing to save, so this returns false without
            // creating one.
            if ( _viewState == null )
                return false;

            foreach ( string strKey in _viewState.Keys )
            {
                if ( _viewState.IsItemDirty( strKey ) )
                {
                    return true;
                }
            }

            return false;
        }
        #endregion Dirty State

        #region View State
        /// <summary>
        /// Gets the collections that contains view-state values.
        /// </summary>
        /// <value></value>
        /// <returns>An <see cref="T:System.Web.UI.StateBag"/>.
        /// </returns>
        protected StateBag ViewState
        {
            get
            {
                if ( _viewState == null )
                {
                    _viewState = new StateBag();
                }

                return _viewState;
            }
        }

        #region IStateManager Members
        void IStateManager.LoadViewState( object state )
        {
            LoadViewState( state );
        }

        object IStateManager.SaveViewState()
        {
            return SaveViewState();
        }

        void IStateManager.TrackViewState()
        {
            TrackViewState();
        }

        bool IStateManager.IsTrackingViewState
        {
            get { return IsTrackingViewState; }
        }
        #endregion


        /// <summary>
        /// Loads any saved state from previous roundtrip.
        /// </summary>
        /// <param name="state">The state.</param>
        protected virtual void LoadViewState( object state )
        {
            StateBot.LoadViewState( ViewState, state );
        }

        /// <summary>
        /// Gets any state that needs to be persisted through the viewstate
        /// </summary>
        /// <returns></returns>
        protected virtual object SaveViewState()
        {
            // The field is used rather than the property, so saving does not create a bag.
            // StateBot receives null when nothing was ever set.
            return StateBot.SaveViewState( _viewState );
        }

        /// <summary>
        /// Gets a value indicating whether this instance is tracking view state.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is tracking view state; otherwise, <c>false</c>.
        /// </value>
        protected virtual bool IsTrackingViewState
        {
            get
            {
                return ( ( IStateManager ) ViewState ).IsTrackingViewState;
            }
        }

        /// <summary>
        /// Tracks the view state.
        /// </summary>
        protected virtual void TrackViewState()
        {
            ( ( IStateManager ) ViewState ).TrackViewState();
        }

        /// <summary>
        /// Returns true if we may have data to persist based on whether or not we have something in our
        /// viewstate bag
        /// </summary>
        internal bool IsDataPossible
        {
            get
            {
                return _viewState != null && _viewState.Count > 0;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is empty, meaning we have nothing to signficant that needs persisting to the client
        /// </summary>
        /// <value><c>true</c> if this instance is empty; otherwise, <c>false</c>.</value>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ), Browsable( false )]
        public virtual bool IsEmpty
        {
            get
            {
                return !IsDataPossible;
            }
        }
        
        /// <summary>
        /// Removes all state (local and client) data set into this instance
        /// </summary>
        internal virtual void Reset()
        {
            if (this.IsDataPossible)
            {
                _viewState.Clear();
                // The null id tells listeners that all values were cleared. Nothing is raised when
                // the bag was already empty.
                OnPropertyChange(null, null);
            }
        }

        #endregion View State

        #region Client State
        #region Base Class Overrides
        #endregion

        /// <summary>
        /// Gets the additional client state.
        /// </summary>
        /// <value>The additional client state.</value>
        protected object AdditionalClientState
        {
            get
            {
                return _additionalClientState;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [render props nulls].
        /// </summary>
        /// <value><c>true</c> if [render props nulls]; otherwise, <c>false</c>.</value>
        [DefaultValue( false )]
        internal bool RenderPropsNulls
        {
            get
            {
                return _renderPropsNulls;
            }
            set
            {
                _renderPropsNulls = value;
            }
        }

        /// <summary>
        /// Gets the collection data.
        /// </summary>
        /// <value>The collection data.</value>
        protected object[] CollectionData
        {
            get
            {
                return _collectionData;
            }
        }
        /// <summary>
        /// Saves view state to our view state bag so we can load client state on post backs
        /// </summary>
        /// <param name="oData">The o data.</param>
        protected virtual void LoadClientState( object[] oData )
        {
            //oData[0] tree object
            //      [0] - clientProps - long serialized array the actual values are stored by position, for this to work the JS and CS have to load/save precisely the same order.
            //      [1] - clientObjectProps - array of object data
            //      [2] - clientCollectionProps - array of collections
            //oData[1] - TransactionList
            //oData[2] - AdditionalClientState (optional)
            if ( oData != null && oData.Length >= 2 )
            {
                // This cast throws if the first slot is not an object array. Each of the three
                // branches below also expects the inner array to have at least three slots.
                object[] clientState = ( object[] ) oData[ 0 ];
                
                // load client properties normally
                if (clientState[0] != null)
                {
                    LoadClientProperties(clientState[0] as object[]);
                }
                
                // we basically do the same thing with the client objects as we do client props in terms of allowing them to deserialize what they can
                if ( clientState[ 1 ] != null )
                {
                    LoadClientObjects( clientState[ 1 ] as object[] );
                }

                // we basically do the same thing with the client objects as we do client props in terms of allowing them to deserialize what they can
                if ( clientState[ 2 ] != null )
                {
                    // if DelayLoadingClientCollections is TRUE then we will load the collections later in the flow as they require creation of additional objects that dont
                    // show up in the initializeChildren process so if we load it here it wont get loaded because it doesnt hook up any events / properties on the server
                    // one ex of this is the cell.items collection because item objects arent part of the control graph. Tabs / Headers and Options are.
                    if ( DelayLoadingClientCollections )
                    {
                        _collectionData = clientState[ 2 ] as object[];
                    }
                    else
                    {
                        LoadClientCollections( clientState[ 2 ] as object[] );
                    }
                }
                
                // save off transaction list to process after child items have been created
                _transactionList = oData[ 1 ] as object[];

                // this is allowed to be null, it is a way to allow for states other than command and postdata collection state changes to be processed in the end
                // partial postbacks for partial control rendering changes for example
                if ( oData.Length > 2 )
                {
                    // This is stored only. LoadAdditionalClientState is not called from here.
                    _additionalClientState = oData[ 2 ];
                }
            }
        }
        /// <summary>
        /// Loads the collections.
        /// </summary>
        /// <param name="collections">The collections.</param>
        protected virtual void LoadClientCollections( object[] collections )
        {
            // there are no collections for ObjectBase, but we need to allow for base classes to process them
        }
        /// <summary>
        /// Loads the objects.
        /// </summary>
        /// <param name="objects">The objects.</param>
        /// <returns></returns>
        protected virtual int LoadClientObjects( object[] objects )
        {
            return 0;
        }

        /// <summary>
        /// Loads the client properties.
        /// </summary>
        /// <param name="props">Client properties array. The array should contain 2 items, the first with the positional values
        /// and the second with occasional properties stored in a dictionary.</param>
        protected void LoadClientProperties( object[] props )
        {
            if ( props != null )
            {
                if ( props.Length > 0 )
                {
                    LoadPositionalProperties( props[ 0 ] as object[] );
                }
                if ( props.Length > 1 )
                {
                    LoadOccasionalProperties( props[ 1 ] as Dictionary<string, object> );
                }
            }
        }

        /// <summary>
        /// Loads the positional properties.
        /// </summary>
        /// <param name="values">The values.</param>
        protected virtual void LoadPositionalProperties( object[] values )
        {
            // An array longer than the slots this object declared is dropped whole, not cut short.
            // A shorter array fills the leading slots and leaves the rest as they were. For
            // example, with 10 slots, 4 incoming values overwrite slots 0 to 3 and a 12-value
            // array is ignored.
            if ( values != null && _clientStateProperties != null && values.Length <= _clientStateProperties.Length )
            {
                // can't call Array.Copy because of template wrappers that need to override this method
                values.CopyTo( _clientStateProperties, 0 );
            }
        }

        /// <summary>
        /// Loads a specific positional property
        /// </summary>
        /// <param name="index">Position of the property</param>
        /// <param name="value">Value of the property</param>
        protected virtual void LoadPositionalProperty( int index, object value )
        {
            // An index past the end is ignored quietly. A negative index passes this check and
            // throws on the assignment.
            if ( _clientStateProperties != null && _clientStateProperties.Length > index )
            {
                _clientStateProperties[ index ] = value;
            }
        }

        /// <summary>
        /// Loads the additional client state.
        /// </summary>
        /// <param name="state">The state.</param>
        protected virtual void LoadAdditionalClientState( object state )
        {
        }

        #region IClientState Members

        void IClientState.SaveClientProperties()
        {
            SaveClientProperties();
        }

        void IClientState.LoadClientState( object[] oData )
        {
            LoadClientState( oData );
        }

        void IClientState.LoadTransationList( bool deferLoadPostDataProcessing )
        {
            LoadTransactionList( deferLoadPostDataProcessing );
        }
        
        void IClientState.WriteClientState( StringBuilder builder )
        {
            WriteClientState( builder );
        }

        void IClientState.LoadPositionalProperty( int index, object value )
        {
            LoadPositionalProperty( index, value );
        }
        void IClientState.LoadOccasionalProperty( string propName, object value )
        {
            LoadOccasionalProperty( propName, value );
        }

        void IClientState.LoadPositionalProperties( object[] values )
        {
            LoadPositionalProperties( values );
        }

        void IClientState.LoadClientProperties( object[] values )
        {
            LoadClientProperties( values );
        }

        void IClientState.LoadOccasionalProperties( Dictionary<string, object> values )
        {
            LoadOccasionalProperties( values );
        }

        string IClientState.GetClientPropertiesArray()
        {
            return GetClientPropertiesArray();
        }

        int IClientState.LoadClientObjects( object[] objects )
        {
            return LoadClientObjects( objects );
        }

        void IClientState.LoadClientCollections( object[] collections )
        {
            LoadClientCollections( collections );
        }

        void IClientState.SaveClientCollections( ArrayList collectionList )
        {
            SaveClientCollections( collectionList );
        }

        void IClientState.SaveClientObjects( ArrayList propertyObjectList )
        {
            SaveClientObjects( propertyObjectList );
        }

        void IClientState.WriteClientOnlyProperty( string name, object prop )
        {
            WriteClientOnlyProperty( name, prop );
        }
        #endregion

        /// <summary>
        /// Saves the client properties.
        /// </summary>
        protected virtual void SaveClientProperties()
        {
            // Slots are written in index order 0 to PropCount-1, and the client reads them by
            // position. If PropCount is larger than the array given to the constructor, this
            // throws.
            for ( int i = 0; i < PropCount; i++ )
            {
                WritePositionalProperty( _clientStateProperties[ i ] );
            }
        }
        /// <summary>
        /// Saves the client properties.
        /// </summary>
        protected virtual void SaveClientProperties( StringBuilder builder )
        {
            SaveClientProperties();

            builder.Append( Flush() );
        }


        /// <summary>
        /// Saves the client capable objects.
        /// </summary>
        protected virtual void SaveClientObjects( ArrayList propertyObjectList )
        {
        }

        /// <summary>
        /// Saves the client collections.
        /// </summary>
        protected virtual void SaveClientCollections( ArrayList collectionList )
        {
        }

        /// <summary>
        /// Saves the object client properties.
        /// </summary>
        /// <param name="webObject">The web object.</param>
        private void SaveObjectClientProperties( IClientState webObject, StringBuilder builder )
        {
            webObject.SaveClientProperties();
            builder.Append( webObject.GetClientPropertiesArray() );
        }



        /// <summary>
        /// The default implementation will compose a big array if you will of all you client child object into one stringified array. This
        /// should be fast and also allow for JS to write almost no extra code to work with child objects because the child objects will end
        /// up serializing into an object instance that can just be added to the parent control JSON object
        /// </summary>
        /// <returns></returns>
        protected virtual void WriteClientState( StringBuilder builder )
        {
            // The output is a three-part array: own properties, then child objects, then
            // collections, with optional extras after. This order must match what the client reads
            // and what LoadClientState reads back.
            ArrayList objectList = new ArrayList( 40 );

            builder.Append( "[" );
            //----------- client properties --------
            WriteClientProperties( builder );

            // The separators are always written. When there are no children or collections, the
            // slot is empty, for example "[[...],,]".
            builder.Append( "," );

            //----------- client objects --------
            objectList.Clear(); // ArrayList reuse optimization :)
            SaveClientObjects( objectList );
            
            WriteClientObjects( builder, objectList );

            builder.Append( "," );

            //------------ client collections ------------
            objectList.Clear();
            SaveClientCollections( objectList );
            
            WriteClientCollections( builder, objectList );

            //------------- additional ----------------
            WriteAdditionalClientProperties( builder );
            builder.Append( "]" );
        }

        /// <summary>
        /// Writes the client properties.
        /// </summary>
        /// <returns></returns>
        protected void WriteClientProperties( StringBuilder builder )
        {
            // we always need to process itself even if it has no dirty props because
            // the array data needs to be there in light of other dirty property, especially
            // because we are embedding all props into a long array
            SaveObjectClientProperties( this, builder );
        }

        /// <summary>
        /// Writes the client objects.
        /// </summary>
        /// <param name="builder">The builder.</param>
        /// <param name="objects">The objects.</param>
        protected void WriteClientObjects( StringBuilder builder, ArrayList objects )
        {
            int count = objects.Count;

            if ( count > 0 )
            {
                builder.Append( "[" );

                // we don't want to eliminate dirty objects because
                // they may rely on property values that are positional
                // so we want to make the array always complete
                for ( int i = 0; i < count; i++ )
                {
                    IClientState co = objects[ i ] as IClientState;

                    if ( co != null )
                    {
                        co.WriteClientState( builder );
                    }

                    // Only add a comma if not at the end of the array
                    if ( i < count - 1 )
                    {
                        builder.Append( "," );
                    }
                }

                builder.Append( "]" );
            }
        }

        /// <summary>
        /// Writes the client collections.
        /// </summary>
        /// <param name="builder">The builder.</param>
        /// <param name="collections">The collections.</param>
        protected virtual void WriteClientCollections( StringBuilder builder, ArrayList collections )
        {
            // Every collection becomes an object keyed by full address, or by position when there
            // is none. Each collection is followed by "},", and the last comma is removed after
            // the loop.
            if ( collections.Count > 0 )
            {
                builder.Append( "[" );

                foreach ( IList propertyList in collections )
                {
                    builder.Append( "{" );
                    int count = propertyList.Count;
                    for ( int i = 0; i < count; i++ )
                    {
                        // IObjectBase interface is a minimal interface to help us get this
                        // info quickly without having to have a interface for this purpose
                        // for certain objects
                        IObjectBase ob = propertyList[ i ] as IObjectBase;

                        if ( ob != null )
                        {
                            string fullAddress = ob.FullAddress;

                            if ( fullAddress != null && fullAddress.Length > 0 )
                            {
                                builder.Append( "'" + fullAddress + "':" );
                            }
                            else
                            {
                                builder.Append( "'" + i + "':" );
                            }
                        }
                        else
                        {
                            builder.Append( "'" + i + "':" );
                        }

                        // An item that does not hold client state still gets a key but no value.
                        // The client must handle this.
                        if ( propertyList[ i ] is IClientState )
                        {
                            SaveObjectClientProperties( ( IClientState ) propertyList[ i ], builder );
                        }
                        if ( i < count - 1 )
                        {
                            builder.Append( "," );
                        }
                    }
                    builder.Append( "}," );
                }
                builder.Remove( builder.Length - 1, 1 ); // remove the trailing comma after the last collection
                builder.Append( "]" );
            }
        }

        /// <summary>
        /// Writes the additional client properties.
        /// </summary>
        protected virtual void WriteAdditionalClientProperties( StringBuilder builder )
        {
        }

        /// <summary>
        /// Gets the prop count.
        /// </summary>
        /// <value>The prop count.</value>
        protected virtual int PropCount
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Gets the specified property.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="defaultVal">The def.</param>
        /// <returns></returns>
        protected internal virtual object GetValue( int index, object defaultVal )
        {
            object oVal = _clientStateProperties[ index ];

            // call me lazy...
            if ( defaultVal is bool && oVal is int )
            {
                // An int flag from the client is read as a boolean only when the default is a
                // bool. Exactly 1 gives true, and any other int gives false.
                oVal = ( int ) oVal == 1;
            }

            if ( oVal != null )
            {
                return oVal;
            }

            return defaultVal;
        }

        /// <summary>
        /// Gets the specified property.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="def">The def.</param>
        /// <returns></returns>
        protected internal virtual string GetValue( int index, string def )
        {
            object oVal = _clientStateProperties[ index ];

            if ( oVal as string == null )
            {
                return def;
            }

            return ( string ) oVal;
        }

        /// <summary>
        /// Gets the specified property.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="def">The def.</param>
        /// <returns></returns>
        protected internal virtual int GetValue( int index, int def )
        {
            object oVal = def; 

            try
            {
                object o = _clientStateProperties[ index ];

                if ( o != null )
                {
                    oVal = ( int ) o;
                }
            }
            catch ( InvalidCastException )
            {
            }

            return ( int ) oVal;
        }

        /// <summary>
        /// Gets the specified property.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="def">The def.</param>
        /// <returns></returns>
        protected internal virtual double GetValue( int index, double def )
        {
            object oVal = _clientStateProperties[ index ];

            // This accepts numeric types that can arrive from the client or the serializer.
            // Anything not matched, including null, gives the default. For example, a boxed long
            // of 3 gives 3.0.
            if (oVal is double)
            {
                return (double) oVal;
            }

            if ( oVal is int )
            {
                return (int)oVal;
            }

	        if (oVal is short)
	        {
	            return (short) oVal;
	        }

	        if ( oVal is int )
	        {
	            return (int) oVal;
	        }

	        if ( oVal is long )
	        {
	            return (long) oVal;
	        }

	        if ( oVal is decimal )
	        {
	            return (double) (decimal) oVal;
	        }

	        if ( oVal is float )
	        {
	            return (float) oVal;
	        }

	        if ( oVal is uint )
	        {
	            return (uint) oVal;
	        }

	        if ( oVal is short )
	        {
	            return (short) oVal;
	        }

	        return def;
        }

        /// <summary>
        /// Gets the specified property.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="def">The def.</param>
        /// <returns></returns>
        protected internal virtual bool GetValue( int index, bool def )
        {
            object oVal = _clientStateProperties[ index ];

            // The client may send flags as 0 or 1. Only 1 counts as true.
            if ( oVal is int )
            {
                oVal = ( int ) oVal == 1;
            }

            if ( !( oVal is bool ) )
            {
                return def;
            }

            return ( bool ) oVal;
        }

        /// <summary>
        /// Gets the specified property.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="def">The def.</param>
        /// <returns></returns>
        protected internal virtual DefaultableBoolean GetValue( int index, DefaultableBoolean def )
        {
            object oVal = _clientStateProperties[ index ];

            if ( !( oVal is DefaultableBoolean ) )
            {
                return def;
            }

            return ( DefaultableBoolean ) oVal;
        }

        /// <summary>
        /// Gets the specified property.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="def">The def.</param>
        /// <param name="allowNegative"></param>
        /// <returns></returns>
        protected internal Unit GetValue( int index, Unit def, bool allowNegative )
        {
            return ControlObject.ConvertToUnit( _clientStateProperties[ index ], def, allowNegative );
        }


        /// <summary>
        /// Gets the specified property.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="def">The def.</param>
        /// <returns></returns>
        protected internal Unit GetValue( int index, Unit def )
        {
            return ControlObject.ConvertToUnit( _clientStateProperties[ index ], def, true );
        }


        /// <summary>
        /// Gets the specified view state property as the given type; a stored value of another
        /// type is converted, and one that does not convert gives the default.
        /// </summary>
        /// <param name="id">The ID.</param>
        /// <param name="def">The def.</param>
        /// <returns></returns>
        protected internal T GetValue<T>( string id, T def )
        {
            return ConvertValue( ViewState[ id ], def );
        }

        /// <summary>
        /// Gets the specified positional client property as the given type; a stored value of
        /// another type (the client sends numbers as int or decimal) is converted, and one that
        /// does not convert gives the default.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="def">The def.</param>
        /// <returns></returns>
        protected internal T GetValue<T>( int index, T def )
        {
            return ConvertValue( GetValue( index, ( object ) def ), def );
        }

        private static T ConvertValue<T>( object value, T def )
        {
            if ( value is T )
            {
                return ( T ) value;
            }
            if ( value == null )
            {
                return def;
            }
            try
            {
                if ( typeof( T ).IsEnum )
                {
                    return ( T ) Enum.ToObject( typeof( T ), value );
                }
                return ( T ) Convert.ChangeType( value, typeof( T ), System.Globalization.CultureInfo.InvariantCulture );
            }
            catch ( InvalidCastException )
            {
                return def;
            }
            catch ( FormatException )
            {
                return def;
            }
            catch ( OverflowException )
            {
                return def;
            }
            catch ( ArgumentException )
            {
                return def;
            }
        }

        /// <summary>
        /// Sets the value of a positional client side property.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="value">The value.</param>
        protected internal virtual void SetValue( int index, object value )
        {
            _clientStateProperties[ index ] = value;
        }
        /// <summary>
        /// Sets the value of a positional client side property.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="value">The value.</param>
        /// <param name="defaultValue"></param>
        protected internal virtual void SetValue( int index, object value, object defaultValue )
        {
            object oVal = _clientStateProperties[ index ];

            _clientStateProperties[ index ] = value;

            // This uses the same rule as the string-keyed overload. With an empty slot, the new
            // value is compared with the default, so storing the default into an empty slot raises
            // no change.
            if ( ( oVal != null && !oVal.Equals( value ) ) ||
                ( oVal == null && ( ( defaultValue == null && value != null ) || ( defaultValue != null && !defaultValue.Equals( value ) ) )) )
            {
                OnPropertyChange( index, value );
            }
        }

        /// <summary>
        /// Sets an occasional (rely on serializer) property value on the client
        /// </summary>
        /// <param name="propName">Name of the prop.</param>
        /// <param name="value">The value.</param>
        /// <param name="def">The def.</param>
        protected internal virtual void SetOccasionalProperty( string propName, object value, object def )
        {
            if ( _occasionalProperties == null )
            {
                _occasionalProperties = new Hashtable();
            }
            // A value equal to a non-null default is removed rather than stored, so defaults never
            // go to the client. With a null default, every value is stored, including null.
            if ( def != null && def.Equals( value ) )
            {
	            // since the value is now the same as the default value we want to remove it from our client state
	            if ( _occasionalProperties.Contains( propName ) )
	            {
		            _occasionalProperties.Remove( propName );
	            }
            }
            else
            {
                _occasionalProperties[ propName ] = value;
            }
        }
        /// <summary>
        /// Gets an occasional (rely on serializer) property value on the client
        /// </summary>
        /// <param name="propName">Name of the prop.</param>
        /// <param name="def">The def.</param>
        /// <returns></returns>
        protected internal virtual object GetOccasionalProperty( string propName, object def )
        {
            if ( _occasionalProperties == null )
            {
                return def;
            }

            object oVal = _occasionalProperties[ propName ];

            // call me lazy...
            if ( def is bool && oVal is int )
            {
                oVal = ( int ) oVal == 1;
            }

            if ( oVal != null )
            {
                return oVal;
            }

            return def;
        }
        /// <summary>
        /// Gets the specified property.
        /// </summary>
        /// <param name="propName">Name of the prop.</param>
        /// <param name="def">The def.</param>
        /// <returns></returns>
        protected internal virtual string GetOccasionalProperty( string propName, string def )
        {
            if ( _occasionalProperties == null )
            {
                return def;
            }

            object oVal = _occasionalProperties[ propName ];

            if ( oVal as string == null )
            {
                return def;
            }

            return ( string ) oVal;
        }
        /// <summary>
        /// Gets the specified property.
        /// </summary>
        /// <param name="propName">Name of the prop.</param>
        /// <param name="def">The def.</param>
        /// <returns></returns>
        protected internal virtual int GetOccasionalProperty( string propName, int def )
        {
            if ( _occasionalProperties == null )
            {
                return def;
            }
            object oVal = def;

            try
            {
                object o = _occasionalProperties[ propName ];

                if ( o != null )
                {
                    oVal = ( int ) o;
                }
            }
            catch ( InvalidCastException )
            {
            }

            return ( int ) oVal;
        }
        /// <summary>
        /// Gets the specified property.
        /// </summary>
        /// <param name="propName">Name of the prop.</param>
        /// <param name="def">The def.</param>
        /// <returns></returns>
        protected internal virtual double GetOccasionalProperty( string propName, double def )
        {
            if ( _occasionalProperties == null )
            {
                return def;
            }

            object oVal = _occasionalProperties[ propName ];

            if ( oVal as double? == null )
            {
                return def;
            }

            return ( double ) oVal;
        }
        /// <summary>
        /// Gets the specified property.
        /// </summary>
        /// <param name="propName">Name of the prop.</param>
        /// <param name="def">The def.</param>
        /// <returns></returns>
        protected internal virtual bool GetOccasionalProperty( string propName, bool def )
        {
            if ( _occasionalProperties == null )
            {
                return def;
            }

            object oVal = _occasionalProperties[ propName ];

            if ( oVal is int )
            {
                oVal = ( int ) oVal == 1;
            }

            if ( oVal as bool? == null )
            {
                return def;
            }

            return ( bool ) oVal;
        }
        /// <summary>
        /// Gets the specified property.
        /// </summary>
        /// <param name="propName">Name of the prop.</param>
        /// <param name="def">The def.</param>
        /// <returns></returns>
        protected internal virtual DefaultableBoolean GetOccasionalProperty( string propName, DefaultableBoolean def )
        {
            if ( _occasionalProperties == null )
            {
                return def;
            }

            object oVal = _occasionalProperties[ propName ];

            if ( oVal as DefaultableBoolean? == null )
            {
                return def;
            }

            return ( DefaultableBoolean ) oVal;
        }

        /// <summary>
        /// Gets the specified property.
        /// </summary>
        /// <param name="propName">Name of the prop.</param>
        /// <param name="def">The def.</param>
        /// <returns></returns>
        /// <param name="allowNegative"></param>
        protected internal Unit GetOccasionalProperty( string propName, Unit def, bool allowNegative )
        {
            if ( _occasionalProperties == null )
            {
                return def;
            }

            return ControlObject.ConvertToUnit( _occasionalProperties[ propName ], def, allowNegative );
        }

        /// <summary>
        /// Loads the occasional properties.
        /// </summary>
        /// <param name="propName">Name of the prop.</param>
        /// <param name="value">The value.</param>
        protected virtual void LoadOccasionalProperty( string propName, object value )
        {
            if ( _occasionalProperties == null )
            {
                _occasionalProperties = new Hashtable();
            }
            _occasionalProperties[ propName ] = value; 
        }

        /// <summary>
        /// Loads the occasional properties.
        /// </summary>
        /// <param name="props">The props.</param>
        protected virtual void LoadOccasionalProperties( Dictionary<string,object> props )
        {
            // This throws if props is null. LoadClientProperties passes the result of an "as"
            // cast, so a second item that is not a dictionary reaches here as null.
            if ( props.Count > 0 )
            {
                if ( _occasionalProperties == null )
                {
                    _occasionalProperties = new Hashtable();
                }
                
                foreach ( KeyValuePair<string,object> kvp in props )
                {
                    _occasionalProperties[ kvp.Key ] = kvp.Value;
                }
            }
        }
        /// <summary>
        /// Gets the transaction list sent up by the client.
        /// </summary>
        protected object[] TransactionLists
        {
            get
            {
                return this._transactionList;
            }
        }
        /// <summary>
        /// Loads the collections sent up by the client.
        /// </summary>
        /// <param name="deferLoadPostDataProcessing">Whether processing of objects and collections is deferred.</param>
        protected virtual void LoadTransactionList( bool deferLoadPostDataProcessing )
        {
            // A list of any length other than two is treated as no data, so nothing from the
            // client is applied.
            if ( _transactionList != null && _transactionList.Length == 2 ) // we only need to do this if we got some data
            {
                // Property changes are applied even when processing is deferred. Only the object
                // and collection steps below are skipped.
                LoadClientPropsTransactionList( _transactionList[ 0 ] as Dictionary<string,object> );

                // DeferLoadPostDataProcessing is TRUE when if feels like a post back happened but no data exists for this control
                // this would be a good way to improve our performance if we know that the targeted control change doesnt have to react
                // to specific property or transactional changes
                if ( !deferLoadPostDataProcessing )
                {
                    // objects can in turn have their own props as well as transactions
                    LoadClientObjectsTransactionList();

                    // lastly we can have collection items added or removed
                    if ( _transactionList[ 1 ] != null )
                    {
                        LoadClientCollectionsTransactionList( _transactionList[ 1 ] as object[] );
                    }
                }
            }
        }

        /// <summary>
        /// Loads the client transactions.
        /// </summary>
        /// <param name="list">The changed properties.</param>
        /// <returns></returns>
        protected virtual void LoadClientPropsTransactionList( Dictionary<string,object> list )
        {
            // if not null we have specific properties that changed values on the client so we are only going to load these
            if ( list != null && list.Count > 0 )
            {
                foreach ( KeyValuePair<string,object> kvp in list )
                {
                    // Each entry must be an object array of at least two items, key first and
                    // value second, or this throws. An int key selects a positional slot, a string
                    // key selects an occasional property, and any other key is skipped.
                    object[] propData = ( object[] ) kvp.Value;

                    object val = propData[ 1 ];

                    if ( propData[ 0 ] is int )
                    {
                        int index = ( int ) propData[ 0 ];
                        LoadPositionalProperty( index, val );
                    }
                    else if ( propData[ 0 ] is string )
                    {
                        string propName = ( string ) propData[ 0 ];
                        LoadOccasionalProperty(propName, val);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the client child objects transaction list.
        /// </summary>
        protected virtual void LoadClientObjectsTransactionList()
        {
        }

        /// <summary>
        /// Loads the client collections transaction list.
        /// </summary>
        /// <param name="collections">The collections.</param>
        protected virtual void LoadClientCollectionsTransactionList( object[] collections )
        {
        }

        /// <summary>
        /// Writes any property which is considered positional rather than identity based
        /// </summary>
        /// <param name="prop">The value to write.</param>
        protected void WritePositionalProperty( object prop )
        {
            // Values are added to the pending positional text, and Flush closes it. The order of
            // calls must match the slot order the client expects.
            StateBot.RenderProperty( prop, _positionalProperties, RenderPropsNulls );
        }

        /// <summary>
        /// Writes client-only prop.
        /// </summary>
        /// <param name="name">The name of the prop</param>
        /// <param name="prop">The prop value.</param>
        protected virtual void WriteClientOnlyProperty( string name, object prop )
        {
            if ( _clientOnlyProps == null ) 
            {
                _clientOnlyProps = new Hashtable();
            }

            _clientOnlyProps[ name ] = prop;
        }

        /// <summary>
        /// Resets client state
        /// </summary>
        protected void ResetClientState()
        {
            // Every write must start from a builder holding only "[". Flush depends on this when
            // it removes the trailing comma and appends the closing bracket.
            _positionalProperties.Length = 0;

            // reallocate a new string builder to help the gc with contiguous memory allocation performance
            _positionalProperties = new StringBuilder( "[", 25 );

            if ( _occasionalProperties != null )
            {
                _occasionalProperties.Clear();
            }
            if ( _clientOnlyProps != null )
            {
                _clientOnlyProps.Clear();
            }
        }
        /// <summary>
        /// Flushes current writes, for this instance, to the client
        /// </summary>
        /// <returns></returns>
        protected string Flush()
        {
            // The result has the form [[positional values]] or [[positional
            // values],{"c":...,"o":...}]. For example, stored positional text "[1,'a'," becomes
            // "[1,'a']". The trailing comma is removed only when something follows the opening
            // bracket.
            string clientState = "[";

            // Remove last comma
            if ( _positionalProperties.Length > 1 )
            {
                _positionalProperties.Remove( _positionalProperties.Length - 1, 1 );
            }
            
            _positionalProperties.Append( "]" );

            // first put our initialization arrays into the client state
            clientState += _positionalProperties.ToString();

            // Client-only properties are left out while RenderPropsNulls is set. Occasional
            // properties go out whenever the table exists, even if it is empty.
            if ( ( _clientOnlyProps != null && !RenderPropsNulls ) || _occasionalProperties != null )
            {
                clientState += ",";
                JavaScriptSerializer s = new JavaScriptSerializer();
                // Without this limit, large state would exceed the serializer's default length and
                // make Serialize throw.
                s.MaxJsonLength = int.MaxValue;

                Hashtable otherProps = new Hashtable();

                if ( _clientOnlyProps != null && !RenderPropsNulls )
                {
                    otherProps[ "c" ] = _clientOnlyProps;
                }
                if ( _occasionalProperties != null )
                {
                    otherProps[ "o" ] = _occasionalProperties;
                }

                clientState += s.Serialize( otherProps );
            }

            clientState += "]";

            // Flushing consumes the pending writes. A second Flush without new writes returns only
            // an empty positional array and the occasional table, if it exists.
            ResetClientState();

            return clientState;
        }

        /// <summary>
        /// Used to get an array of values string to pass to the client side object
        /// </summary>
        /// <returns></returns>
        protected string GetClientPropertiesArray()
        {
            return Flush();
        }
        #endregion Client State

        #region IObjectBase Members

        void IObjectBase.SetValue( int id, object value )
        {
            this.SetValue( id, value );
        }

        void IObjectBase.SetValue( string id, object value )
        {
            this.SetValue( id, value );
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Serializes this instance to state properties.
        /// </summary>
        protected void SaveClientStateToViewState()
        {
            // first save our own client state
            ViewState[ "clientState" ] = _clientStateProperties;

            ArrayList propertyChildrenList = new ArrayList( 40 );

            //----------- client collections ------------
            SaveClientCollections( propertyChildrenList );
            // process them recursively
            foreach ( IList propertyList in propertyChildrenList )
            {
                for ( int i = 0; i < propertyList.Count; i++ )
                {
                    if ( propertyList[ i ] is ObjectBase )
                    {
                        ( ( ObjectBase ) propertyList[ i ] ).SaveClientStateToViewState();
                    }
                }
            }

            propertyChildrenList.Clear();
            //--------- client objects -------------
            SaveClientObjects( propertyChildrenList );
            // process them recursively
            for ( int i = 0; i < propertyChildrenList.Count; i++ )
            {
                if ( propertyChildrenList[ i ] is ObjectBase )
                {
                    ( ( ObjectBase ) propertyChildrenList[ i ] ).SaveClientStateToViewState();
                }
            }
        }
        /// <summary>
        /// Loads the serialized state.
        /// </summary>
        protected void LoadClientStateFromViewState()
        {
            // serialize this instance from the state bag first
            object data = ViewState[ "clientState" ];
            if ( data != null )
            {
                // A stored value that is not an object array sets the slots to null. Later
                // positional reads on those slots then throw.
                this._clientStateProperties = data as object[];

                ArrayList propertyChildrenList = new ArrayList( 40 );

                //----------- client collections ------------
                SaveClientCollections( propertyChildrenList );
                // process them recursively
                foreach ( IList propertyList in propertyChildrenList )
                {
                    for ( int i = 0; i < propertyList.Count; i++ )
                    {
                        if ( propertyList[ i ] is ObjectBase )
                        {
                            ( ( ObjectBase ) propertyList[ i ] ).LoadClientStateFromViewState();
                        }
                    }
                }

                propertyChildrenList.Clear();
                //--------- client objects -------------
                SaveClientObjects( propertyChildrenList );
                // process them recursively
                for ( int i = 0; i < propertyChildrenList.Count; i++ )
                {
                    if ( propertyChildrenList[ i ] is ObjectBase )
                    {
                        ( ( ObjectBase ) propertyChildrenList[ i ] ).LoadClientStateFromViewState();
                    }
                }
            }
        }

        /// <summary>
        /// Serializes any collections in order to persist them into view state. This should be needed for 
        /// collections relating to items that the appserver manages dynamically after the initial page load
        /// </summary>
        protected virtual bool SaveCollectionsStateToViewState()
        {
            ArrayList collectionsList = new ArrayList( 500 );
            //----------- client collections ------------
            SaveClientCollections( collectionsList );

            // we may need to add a check to not call further if there are no collections but
            // its probably just premature optimization
            StringBuilder builder = new StringBuilder( 5000 );

            try
            {
                // Nulls are rendered while this runs, so positional slots are kept in the saved
                // text. The finally block resets the flag even if writing throws.
                SetRenderPropsNulls( collectionsList, true );
                WriteClientCollections( builder, collectionsList );
            }
            finally
            {
                // The flag is reset to false, not to each child's earlier value.
                SetRenderPropsNulls( collectionsList, false );
            }

            // persist it now
            ViewState[ "collectionsState" ] = builder.ToString();
            return true;
        }

        /// <summary>
        /// Recursed for all objects in the propertyList collection
        /// </summary>
        /// <param name="propertyList"></param>
        /// <param name="value"></param>
        private void SetRenderPropsNulls(ArrayList propertyList, bool value)
        {
            foreach (IList list in propertyList)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i] is ObjectBase)
                    {
                        (list[i] as ObjectBase).RenderPropsNulls = value;
                    }
                    else if (list[i] is ControlObject)
                    {
                        (list[i] as ControlObject).RenderPropsNulls = value;
                    }
                }
            }
        }

        /// <summary>
        /// Loads the serialized state.
        /// </summary>
        protected virtual void LoadCollectionsStateFromViewState()
        {
            string initailizationData = ViewState[ "collectionsState" ] as string;

            // An empty or missing entry leaves the collection data unchanged.
            if ( !string.IsNullOrEmpty( initailizationData ) )
            {
                System.Web.Script.Serialization.JavaScriptSerializer s = new System.Web.Script.Serialization.JavaScriptSerializer();
                object obj;
                try
                {
                    obj = s.DeserializeObject(initailizationData); 
                }
                catch (ArgumentException)
                {
                    // increase our max json length, we may have some serious recursion issue here
                    s.MaxJsonLength = int.MaxValue;
                    obj = s.DeserializeObject( initailizationData ); 
                }

                if ( obj != null && obj is object[] )
                {
                    this._collectionData = obj as object[];
                }
            }
        }


        /// <summary>
        /// Gets a boolean indicating whether client state is sent up prior to OnInit. If we need to use the server side after onInit then we need to delay loading.
        /// </summary>
        /// <value></value>
        protected virtual bool DelayLoadingClientCollections
        {
            get
            {
                return false;
            }
        }
        #endregion // Serialization

        #region ICloneable Members

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public virtual object Clone()
        {
            ObjectBase ct = CreateNewInstance();

            CopyTo( ct );

            return ct;
        }

        /// <summary>
        /// Copies to.
        /// </summary>
        /// <param name="obj">The obj.</param>
        [EditorBrowsable( EditorBrowsableState.Never )]
        public virtual void CopyTo( ObjectBase obj )
        {
            // copy client only props
            if ( this._clientOnlyProps != null )
            {
                // The table copies are shallow. Values in the table and array entries are shared
                // with the source.
                obj._clientOnlyProps = ( Hashtable ) this._clientOnlyProps.Clone();
            }

            // copy client props
            if ( this._clientStateProperties != null )
            {
                obj._clientStateProperties = ( object[] ) this._clientStateProperties.Clone();
            }

            // collection Data
            if ( this._collectionData != null )
            {
                obj._collectionData = ( object[] ) this._collectionData.Clone();
            }

            // copy occasional props
            if ( this._occasionalProperties != null )
            {
                obj._occasionalProperties = new Hashtable( this._occasionalProperties );
            }

            // copy viewState
            if ( this._viewState != null )
            {
                obj._viewState = new StateBag();
                foreach ( string key in this._viewState.Keys )
                {
                    obj._viewState.Add( key, this._viewState[ key ] );
                    // Each copied entry is marked dirty, so the clone saves all of its values on
                    // the next save rather than only the ones changed later.
                    obj._viewState.SetItemDirty( key, true ); // the clone is considered dirty
                }
            }
        }

        /// <summary>
        /// Creates the new instance.
        /// </summary>
        /// <returns></returns>
        protected virtual ObjectBase CreateNewInstance()
        {
            Type oT = GetType();
            // This needs a public parameterless constructor. Without one, GetConstructor returns
            // null and the Invoke call throws, so such subclasses must override this method.
            return ( ObjectBase ) oT.GetConstructor( Type.EmptyTypes ).Invoke( null );
        }
        #endregion

        /// <summary>
        /// This reads a positional value straight from the stored transaction list, before
        /// LoadTransactionList applies it. It returns null when there is no entry for that index,
        /// and the first matching entry wins.
        /// </summary>
        protected object PreFetchPositionalClientProperty(int propId)
        {
            object o = null;

            if (_transactionList != null && _transactionList.Length > 0)
            {
                Dictionary<string, object> transactionPropList = _transactionList[0] as Dictionary<string, object>;

                if (transactionPropList != null)
                {
                    foreach (KeyValuePair<string, object> kvp in transactionPropList)
                    {
                        // Each entry value must be an object array, or this cast throws.
                        object[] entry = (object[])kvp.Value;

                        if (entry[0] is int && (int)entry[0] == propId)
                        {
                            o = entry[1];
                            break;
                        }
                    }
                }
            }
            return o;
        }
    }
}
