using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;

namespace Infragistics.Web.UI.Framework
{
    /// <summary>
    /// Base of the client objects that are not controls: adds the owning control, attributes, a
    /// template container and the client UI flags, kept as one integer in positional slot 0.
    /// </summary>
    public class UIObject : ObjectBase, IUIObject
    {
        #region Member Variables

        /// <summary>
        /// Positional slot that holds the client UI flags.
        /// </summary>
        protected const int FlagsIndex = ( int ) ControlObjectProps.Flags;

        private WebControl _controlMain;
        private StateBag _attributeBag;
        private System.Web.UI.AttributeCollection _attributes;
        private TemplateContainer _templateContainer;
        private ITemplate _template;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UIObject"/> class.
        /// </summary>
        protected UIObject()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UIObject"/> class.
        /// </summary>
        /// <param name="trackViewState">Whether view state is tracked from the start.</param>
        protected UIObject( bool trackViewState )
            : base( trackViewState )
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UIObject"/> class.
        /// </summary>
        /// <param name="propCount">The number of positional client properties.</param>
        /// <param name="trackViewState">Whether view state is tracked from the start.</param>
        protected UIObject( int propCount, bool trackViewState )
            : base( propCount, trackViewState )
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the control that this object belongs to.
        /// </summary>
        [Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        protected internal virtual WebControl ControlMain
        {
            get
            {
                return _controlMain;
            }
            set
            {
                _controlMain = value;
            }
        }

        /// <summary>
        /// Gets the attributes rendered with this object.
        /// </summary>
        [Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public System.Web.UI.AttributeCollection Attributes
        {
            get
            {
                if ( _attributes == null )
                {
                    _attributeBag = new StateBag( true );
                    if ( IsTrackingViewState )
                    {
                        ( ( IStateManager ) _attributeBag ).TrackViewState();
                    }
                    _attributes = new System.Web.UI.AttributeCollection( _attributeBag );
                }
                return _attributes;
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
                return _attributes != null && _attributes.Count > 0;
            }
        }

        /// <summary>
        /// Gets or sets the template that this object is rendered with.
        /// </summary>
        [Browsable( false ), DefaultValue( null ), PersistenceMode( PersistenceMode.InnerProperty ), TemplateContainer( typeof( TemplateContainer ) )]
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
        /// Gets the container that a template of this object is instantiated in.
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
        /// Gets a value indicating whether a template container has been made for this object.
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
        /// One positional slot, for the client UI flags.
        /// </summary>
        protected override int PropCount
        {
            get
            {
                return ( int ) ControlObjectProps.Count;
            }
        }

        #endregion

        #region Templates

        /// <summary>
        /// Removes the instantiated template of this object from the page.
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
        /// Instantiates the template of this object, when it has one.
        /// </summary>
        public virtual void EnsureTemplate()
        {
        }

        #endregion

        #region Client UI Flags

        /// <summary>
        /// Gets the client UI flags as they are stored.
        /// </summary>
        protected int Flags
        {
            get
            {
                object o = GetValue( FlagsIndex, ( object ) null );
                return o is int ? ( int ) o : 0;
            }
            set
            {
                SetValue( FlagsIndex, value );
            }
        }

        /// <summary>
        /// Called before the client properties are written, so that each flag holds its default.
        /// </summary>
        protected virtual void EnsureFlags()
        {
        }

        /// <summary>
        /// Sets a tri-state flag to the given value when it is not set yet.
        /// </summary>
        protected void EnsureFlag( ClientUIFlags flag, DefaultableBoolean value )
        {
            int flags = Flags;
            if ( StateBot.CheckFlag( flags, flag ) == DefaultableBoolean.NotSet )
            {
                Flags = flags + StateBot.CalculateFlag( flag, value );
            }
        }

        /// <summary>
        /// Sets or clears a plain boolean flag.
        /// </summary>
        protected void EnsureFlag( ClientUIFlags flag, bool value )
        {
            SetValue( flag, value );
        }

        /// <summary>
        /// Reads a flag; a tri-state flag that is not set gives the default.
        /// </summary>
        protected internal bool GetValue( ClientUIFlags flag, bool def, ClientUIFlagType type )
        {
            int flags = Flags;
            if ( type == ClientUIFlagType.Boolean )
            {
                return StateBot.CheckBoolFlag( flags, flag );
            }

            DefaultableBoolean val = StateBot.CheckDBFlag( flags, flag );
            if ( val == DefaultableBoolean.NotSet )
            {
                return def;
            }
            return val == DefaultableBoolean.True;
        }

        /// <summary>
        /// Reads a flag as the given type, which is bool.
        /// </summary>
        protected internal T GetValue<T>( ClientUIFlags flag, T def, ClientUIFlagType type )
        {
            return ( T ) ( object ) GetValue( flag, Convert.ToBoolean( def ), type );
        }

        /// <summary>
        /// Sets or clears a plain boolean flag.
        /// </summary>
        protected internal void SetValue( ClientUIFlags flag, bool value )
        {
            int flags = Flags & ~( int ) flag;
            Flags = flags + StateBot.CalculateFlag( flag, value );
        }

        /// <summary>
        /// Sets a tri-state flag.
        /// </summary>
        protected internal void SetValue( ClientUIFlags flag, DefaultableBoolean value )
        {
            int flags = Flags - StateBot.CheckFlagValueDB( Flags, flag );
            Flags = flags + StateBot.CalculateFlag( flag, value );
        }

        /// <summary>
        /// Brings the flags to their defaults before the properties are written.
        /// </summary>
        protected override void SaveClientProperties()
        {
            EnsureFlags();
            base.SaveClientProperties();
        }

        #endregion

        #region View State

        /// <summary>
        /// Saves the object's state and its attributes.
        /// </summary>
        protected override object SaveViewState()
        {
            object baseState = base.SaveViewState();
            object attrState = _attributeBag != null ? ( ( IStateManager ) _attributeBag ).SaveViewState() : null;
            if ( attrState == null )
            {
                return baseState;
            }
            return new Pair( baseState, attrState );
        }

        /// <summary>
        /// Loads the object's state and its attributes.
        /// </summary>
        protected override void LoadViewState( object state )
        {
            Pair pair = state as Pair;
            if ( pair == null )
            {
                base.LoadViewState( state );
                return;
            }
            base.LoadViewState( pair.First );
            if ( pair.Second != null )
            {
                System.Web.UI.AttributeCollection attributes = Attributes;
                ( ( IStateManager ) _attributeBag ).LoadViewState( pair.Second );
            }
        }

        /// <summary>
        /// Starts tracking the object's state and its attributes.
        /// </summary>
        protected override void TrackViewState()
        {
            base.TrackViewState();
            if ( _attributeBag != null )
            {
                ( ( IStateManager ) _attributeBag ).TrackViewState();
            }
        }

        #endregion
    }
}
