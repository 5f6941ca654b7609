using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.Web.UI.Framework
{
    /// <summary>
    /// Base of the client objects that are controls themselves. The client state is kept by a
    /// <see cref="StateBot"/>, which hands the child objects and collections back to this control.
    /// </summary>
    [ToolboxItem( false )]
    public class ControlObject : WebControl, IUIObject
    {
        #region Member Variables

        private StateBot _stateBot;
        private WebControl _controlMain;
        private TemplateContainer _templateContainer;
        private ITemplate _template;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ControlObject"/> class.
        /// </summary>
        public ControlObject()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the object that keeps the client state of this control.
        /// </summary>
        internal StateBot StateBot
        {
            get
            {
                if ( _stateBot == null )
                {
                    _stateBot = new StateBot( this, PropCount, IsTrackingViewState );
                }
                return _stateBot;
            }
        }

        /// <summary>
        /// Gets the number of positional client properties; slot 0 is kept for the client UI flags.
        /// </summary>
        protected virtual int PropCount
        {
            get
            {
                return ( int ) ControlObjectProps.Count;
            }
        }

        /// <summary>
        /// Gets or sets the main control that this object belongs to.
        /// </summary>
        [Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        protected internal virtual WebControl ControlMain
        {
            get
            {
                if ( _controlMain == null )
                {
                    // Without an explicit owner, the nearest main control above this one is used.
                    Control parent = this.Parent;
                    while ( parent != null && !( parent is IControlMain ) )
                    {
                        parent = parent.Parent;
                    }
                    return parent as WebControl;
                }
                return _controlMain;
            }
            set
            {
                _controlMain = value;
            }
        }

        /// <summary>
        /// Gets the full address of this object.
        /// </summary>
        protected internal virtual string FullAddress
        {
            get
            {
                return this.ID ?? string.Empty;
            }
        }

        internal bool RenderPropsNulls
        {
            get
            {
                return StateBot.RenderPropsNulls;
            }
            set
            {
                StateBot.RenderPropsNulls = value;
            }
        }

        /// <summary>
        /// Gets or sets the template of this object.
        /// </summary>
        [Browsable( false ), PersistenceMode( PersistenceMode.InnerProperty ), TemplateContainer( typeof( TemplateContainer ) )]
        public virtual ITemplate Template
        {
            get
            {
                return _template;
            }
            set
            {
                _template = value;
            }
        }

        /// <summary>
        /// Gets the container that the template is instantiated in.
        /// </summary>
        [Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public virtual TemplateContainer TemplateContainer
        {
            get
            {
                if ( _templateContainer == null )
                {
                    _templateContainer = new TemplateContainer( this );
                }
                return _templateContainer;
            }
        }

        /// <summary>
        /// Gets a value indicating whether a template container has been made.
        /// </summary>
        [Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public virtual bool HasTemplate
        {
            get
            {
                return _templateContainer != null;
            }
        }

        /// <summary>
        /// Gets a value indicating whether any attribute is set.
        /// </summary>
        [Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public bool HasAttributes
        {
            get
            {
                return this.Attributes.Count > 0;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Removes the instantiated template.
        /// </summary>
        protected internal virtual void ClearTemplate()
        {
            if ( _templateContainer != null )
            {
                _templateContainer.Controls.Clear();
                if ( _templateContainer.Parent != null )
                {
                    _templateContainer.Parent.Controls.Remove( _templateContainer );
                }
                _templateContainer = null;
            }
        }

        /// <summary>
        /// Converts a stored value to a <see cref="Unit"/>: a Unit as it is, a number as pixels, a
        /// string parsed with the invariant culture. Empty or unreadable values, and negative ones
        /// when they are not allowed, give the default.
        /// </summary>
        public static Unit ConvertToUnit( object value, Unit def, bool allowNegative )
        {
            Unit unit;
            if ( value == null )
            {
                return def;
            }
            if ( value is Unit )
            {
                unit = ( Unit ) value;
            }
            else if ( value is string )
            {
                string s = ( ( string ) value ).Trim();
                if ( s.Length == 0 )
                {
                    return def;
                }
                try
                {
                    unit = Unit.Parse( s, CultureInfo.InvariantCulture );
                }
                catch ( FormatException )
                {
                    return def;
                }
                catch ( ArgumentOutOfRangeException )
                {
                    return def;
                }
            }
            else if ( value is int || value is double || value is decimal || value is float || value is long )
            {
                try
                {
                    unit = Unit.Pixel( Convert.ToInt32( value, CultureInfo.InvariantCulture ) );
                }
                catch ( OverflowException )
                {
                    return def;
                }
                catch ( ArgumentOutOfRangeException )
                {
                    return def;
                }
            }
            else
            {
                return def;
            }

            if ( !allowNegative && unit.Value < 0 )
            {
                return def;
            }
            return unit;
        }

        #endregion

        #region Values

        /// <summary>
        /// Gets a value kept in the view state of the client state, as the type of the default.
        /// </summary>
        protected internal T GetValue<T>( string id, T def )
        {
            return StateBot.GetValue<T>( id, def );
        }

        /// <summary>
        /// Sets a value kept in the view state of the client state.
        /// </summary>
        protected internal void SetValue( string id, object value )
        {
            ( ( IObjectBase ) StateBot ).SetValue( id, value );
        }

        /// <summary>
        /// Gets a positional client property, as the type of the default.
        /// </summary>
        protected internal T GetValue<T>( int index, T def )
        {
            return StateBot.GetValue<T>( index, def );
        }

        /// <summary>
        /// Gets a positional client property as a <see cref="Unit"/>.
        /// </summary>
        protected internal Unit GetValue( int index, Unit def, bool allowNegative )
        {
            return StateBot.GetValue( index, def, allowNegative );
        }

        /// <summary>
        /// Sets a positional client property.
        /// </summary>
        protected internal void SetValue( int index, object value )
        {
            StateBot.SetValue( index, value );
        }

        /// <summary>
        /// Writes a property that only the client reads.
        /// </summary>
        protected void WriteClientOnlyProperty( string name, object prop )
        {
            ( ( IClientState ) StateBot ).WriteClientOnlyProperty( name, prop );
        }

        #endregion

        #region Client State

        /// <summary>
        /// Called before the client properties are written.
        /// </summary>
        protected virtual void SaveClientProperties()
        {
            ( ( IClientState ) StateBot ).SaveClientProperties();
        }

        /// <summary>
        /// Adds the child objects whose client state is written with this one.
        /// </summary>
        protected virtual void SaveClientObjects( ArrayList propertyObjectList )
        {
        }

        /// <summary>
        /// Adds the collections whose client state is written with this one.
        /// </summary>
        protected virtual void SaveClientCollections( ArrayList collectionList )
        {
        }

        /// <summary>
        /// Loads the client state of the child objects.
        /// </summary>
        protected virtual int LoadClientObjects( object[] objects )
        {
            return 0;
        }

        /// <summary>
        /// Loads the client state of the collections.
        /// </summary>
        protected virtual void LoadClientCollections( object[] collections )
        {
        }

        void IClientState.SaveClientProperties()
        {
            SaveClientProperties();
        }

        void IClientState.LoadClientState( object[] oData )
        {
            ( ( IClientState ) StateBot ).LoadClientState( oData );
        }

        void IClientState.LoadTransationList( bool deferLoadPostDataProcessing )
        {
            ( ( IClientState ) StateBot ).LoadTransationList( deferLoadPostDataProcessing );
        }

        void IClientState.WriteClientState( StringBuilder builder )
        {
            // The bot writes the properties through IClientState.SaveClientProperties of this
            // control, so overrides here add their client-only properties first.
            builder.Append( "[" );
            SaveClientProperties();
            builder.Append( ( ( IClientState ) StateBot ).GetClientPropertiesArray() );
            builder.Append( "," );
            ArrayList list = new ArrayList();
            SaveClientObjects( list );
            if ( list.Count > 0 )
            {
                builder.Append( "[" );
                for ( int i = 0; i < list.Count; i++ )
                {
                    IClientState co = list[ i ] as IClientState;
                    if ( co != null )
                    {
                        co.WriteClientState( builder );
                    }
                    if ( i < list.Count - 1 )
                    {
                        builder.Append( "," );
                    }
                }
                builder.Append( "]" );
            }
            builder.Append( "," );
            list.Clear();
            SaveClientCollections( list );
            if ( list.Count > 0 )
            {
                StringBuilder collections = new StringBuilder();
                ( ( IClientState ) new CollectionsWriter( list ) ).WriteClientState( collections );
                builder.Append( collections.ToString() );
            }
            builder.Append( "]" );
        }

        void IClientState.LoadClientProperties( object[] values )
        {
            ( ( IClientState ) StateBot ).LoadClientProperties( values );
        }

        void IClientState.LoadPositionalProperty( int index, object value )
        {
            ( ( IClientState ) StateBot ).LoadPositionalProperty( index, value );
        }

        void IClientState.LoadOccasionalProperty( string propName, object value )
        {
            ( ( IClientState ) StateBot ).LoadOccasionalProperty( propName, value );
        }

        void IClientState.LoadPositionalProperties( object[] values )
        {
        }

        void IClientState.LoadOccasionalProperties( Dictionary<string, object> values )
        {
        }

        string IClientState.GetClientPropertiesArray()
        {
            return ( ( IClientState ) StateBot ).GetClientPropertiesArray();
        }

        void IClientState.WriteClientOnlyProperty( string name, object prop )
        {
            WriteClientOnlyProperty( name, prop );
        }

        void IClientState.SaveClientObjects( ArrayList propertyObjectList )
        {
            SaveClientObjects( propertyObjectList );
        }

        int IClientState.LoadClientObjects( object[] objects )
        {
            return LoadClientObjects( objects );
        }

        void IClientState.SaveClientCollections( ArrayList collectionList )
        {
            SaveClientCollections( collectionList );
        }

        void IClientState.LoadClientCollections( object[] collections )
        {
            LoadClientCollections( collections );
        }

        void IObjectBase.SetValue( int id, object value )
        {
            SetValue( id, value );
        }

        void IObjectBase.SetValue( string id, object value )
        {
            SetValue( id, value );
        }

        string IObjectBase.FullAddress
        {
            get
            {
                return FullAddress;
            }
        }

        /// <summary>
        /// Writes the collections part of a client state the way <see cref="ObjectBase"/> does.
        /// </summary>
        private class CollectionsWriter : ObjectBase
        {
            private ArrayList _collections;

            internal CollectionsWriter( ArrayList collections )
            {
                _collections = collections;
            }

            protected override void WriteClientState( StringBuilder builder )
            {
                WriteClientCollections( builder, _collections );
            }
        }

        #endregion

        #region View State

        /// <summary>
        /// Saves the control's view state and that of its client state.
        /// </summary>
        protected override object SaveViewState()
        {
            object baseState = base.SaveViewState();
            object botState = _stateBot != null ? ( ( IStateManager ) _stateBot ).SaveViewState() : null;
            if ( botState == null )
            {
                return baseState;
            }
            return new Pair( baseState, botState );
        }

        /// <summary>
        /// Loads the control's view state and that of its client state.
        /// </summary>
        protected override void LoadViewState( object savedState )
        {
            Pair pair = savedState as Pair;
            if ( pair == null )
            {
                base.LoadViewState( savedState );
                return;
            }
            base.LoadViewState( pair.First );
            if ( pair.Second != null )
            {
                ( ( IStateManager ) StateBot ).LoadViewState( pair.Second );
            }
        }

        /// <summary>
        /// Starts tracking the view state of the control and its client state.
        /// </summary>
        protected override void TrackViewState()
        {
            base.TrackViewState();
            ( ( IStateManager ) StateBot ).TrackViewState();
        }

        bool IStateManager.IsTrackingViewState
        {
            get { return IsTrackingViewState; }
        }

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

        #endregion
    }
}
