using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using Infragistics.Web.UI.Framework.AppStyling;

namespace Infragistics.Web.UI.Framework
{
    [ToolboxItem(false)]
    public abstract class ControlMain : WebControl,
        IControlMain,
        INamingContainer,
        IPostBackDataHandler,
        IScriptControl,
        IControlCallback,
        IUltraLicensedComponent
    {
        #region Variables & constructor
        /// <summary>
        /// Reference to the control's helper object "Runbot"
        /// </summary>
        private RunBot _runBot = null;

        /// <summary>
        /// The renderer that holds the control's JS library.
        /// </summary>
        private RendererBase _renderer;

        /// <summary>
        /// The main container control
        /// </summary>
        private Control _templateControl;

        //Keep as a member variable for caching
        private UltraLicense license;

        /// <summary>
        /// Runs before OnInit, so state changes stay off until OnInit or LoadViewState turns them
        /// on for the current request.
        /// </summary>
        public ControlMain()
        {
            // Disable this on desiger load
            AppSettings.AllowStateChanges = false;

            // A NullReferenceException from the license lookup is swallowed, so license may stay
            // null; Dispose and IUltraLicensedComponent.License both allow for that.
            try
            {
                license = UltraLicenseProvider.GetLicense(this);
            }
            catch (NullReferenceException)
            {
            }
        }

        #endregion

        #region RunBetClass

        /// <summary>
        /// Gets the run bot.
        /// </summary>
        /// <value>The run bot.</value>
        protected RunBot RunBot
        {
            // Created lazily on first use through the virtual CreateRunBot, so a subclass bot is
            // in place before any property reads or writes state through it.
            get
            {
                if (_runBot == null)
                    _runBot = this.CreateRunBot();
                return _runBot;
            }
        }

        /// <summary>
        /// When implemented in the derived class, allows a concrete run bot subclass to be instantiated.
        /// </summary>
        /// <returns>A new instance of a <see cref="RunBot"/> subclass.</returns>
        protected virtual RunBot CreateRunBot()
        {
            RunBot x = new RunBot(this);
            return x;
        }

        #endregion

        #region AppStyling
        /// <summary>
        /// Gets the style bot associated with this instance.
        /// </summary>
        protected AppStyling.StyleBot StyleBot
        {
            get
            {
                return this.RunBot.StyleBot;
            }
        }

        #endregion

        #region ClientEvents
        /// <summary>
        /// Returns a new instance of <see cref="ClientEventsBase"/>, serving as the client events
        /// holder for this control.
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// The object returned by this method does not need to be new each time it's called.
        /// The object is cached by Runbot and this method will be called only once. Use this
        /// method to instantiate a <see cref="ClientEventsBase"/> object.
        /// </remarks>
        protected virtual ClientEventsBase CreateClientEvents()
        {
            return null;
        }

        /// <summary>
        /// Provides access to the cached instance of ClientEvents.
        /// </summary>
        /// <remarks>This member is protected because while the RunBot does the caching,
        /// this control maintains a similar client events member to provide a public
        /// facing instance of ClientEvents that provides XmlSerialization. When Inheriting
        /// from ControlMain, the inheriting class should use <see cref="CreateClientEvents"/>
        /// to provide an instance of the class specific client events to this class.</remarks>
        /// <returns>A <see cref="ClientEventsBase"/> instance.</returns>
        protected ClientEventsBase GetClientEventsObject()
        {
            // CreateClientEvents is called only while RunBot holds no instance; if it returns
            // null, as the base does, it is called again on every access.
            if (null == RunBot.ClientEvents)
            {
                RunBot.ClientEvents = CreateClientEvents();
            }

            return RunBot.ClientEvents;
        }

        /// <summary>
        /// SHOULD be the base implementation for serialization logic for the ClientEvents
        /// property.  If the return value is true and the value of the ClientEvents
        /// IsEmpty property is not also false, the property will be included.
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable( EditorBrowsableState.Never )]
        protected bool ShouldSerializeClientEvents()
        {
            // Checking HasClientEvents first keeps ClientEvents from being dereferenced when it
            // was never created.
            return RunBot.HasClientEvents && !RunBot.ClientEvents.IsEmpty;
        }

        /// <summary>
        /// Provides the designer with the ability to reset the ClientEvents
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Never )]
        public void ResetClientEvents()
        {
            if ( ShouldSerializeClientEvents() )
            {
                RunBot.ClientEvents.Reset();
            }
        }
        #endregion

        #region Renderer
        /// <summary>
        /// Provides the control's renderer which encapsulates its JavaScript library.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public RendererBase Renderer
        {
            // On first access the renderer is built and wired to this control, its run bot and its
            // style bot. A renderer assigned through the setter skips this wiring.
            get
            {
                if (_renderer == null)
                {
                    _renderer = CreateRenderer();
                    _renderer._control = this;
                    _renderer._runBot = this.RunBot;
                    _renderer._styleBot = this.StyleBot;
                }
                return _renderer;
            }
            set
            {
                _renderer = value;
            }
        }


        // What subclass renderer we need (optional)

        /// <summary>
        /// Should be implemented by the subclass controller to instantiate a subclass of RenderBase which is specifically tailored to its client library.
        /// This method is called by the Renderer property.
        /// </summary>
        /// <returns></returns>
        protected virtual RendererBase CreateRenderer()
        {
            return null;
        }
        #endregion

        #region IScriptControl Members

        /// <summary>
        /// Registers a behavior under the client type "ExtenderBase" keyed by ClientID; the run bot
        /// fills in its properties.
        /// </summary>
        IEnumerable<ScriptDescriptor> IScriptControl.GetScriptDescriptors()
        {
            System.Web.UI.ScriptBehaviorDescriptor behavior = new ScriptBehaviorDescriptor("ExtenderBase", this.ClientID);
            behavior.ID = this.ClientID;
            this.RunBot.PopulateScriptDescriptor(behavior);
            yield return behavior;
        }

        IEnumerable<ScriptReference> IScriptControl.GetScriptReferences()
        {
            return this.RunBot.GetScriptReferences();
        }

        #endregion

        #region IControlMain Members

        RunBot IControlMain.RunBot
        {
            get 
            {
                return this.RunBot;
            }
        }

        Control IControlMain.TemplateContainerControl
        {
            get 
            {
                return this.TemplateContainerControl;
            }
        }

        bool IControlMain.IsTemplateContainerControlCreated
        {
            get 
            {
                return ( this._templateControl != null );
            }
        }

        #endregion

        #region Web server handler overrides

        [SuppressMessage( "Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands" ),
        SuppressMessage( "Microsoft.Security", "CA2114:MethodSecurityShouldBeASupersetOfType" )]
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            EnsureTemplates();

            // code for creating child controls goes here
            // note these are called during POST if the control
            // is defined in the ASPX page; in this case these can
            // be used to manipulate their properties following a POST request.
        }

        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands"), 
        SuppressMessage("Microsoft.Security", "CA2114:MethodSecurityShouldBeASupersetOfType")]
        protected override void OnInit(EventArgs e)
        {
            // State changes are enabled here only on the first request; on postbacks LoadViewState
            // enables them instead.
            if ( this.Page != null && !this.Page.IsPostBack )
            {
                AppSettings.AllowStateChanges = true;
            }

            base.OnInit( e );//Must be FIRST

            // Allow the settings for Production/Debug to intitialize
            AppSettings.Initialize();

            this.StyleBot.HandleOnInit( this );
            // Must be second
            this.RunBot.HandleOnInit(this.Context);
            
            // ensure the templates are ready
            if ( !this.DesignMode )          
                EnsureTemplates();
        }

        protected override void OnPreRender(EventArgs e)
        {
            // Registering for postback makes the page call LoadPostData on every postback, even
            // when no field keyed by this control's ID was posted.
            if ( Page != null )
                Page.RegisterRequiresPostBack(this);

            base.OnPreRender(e);//Must be FIRST

            //l229 [Combining script support]: Register scripts 
            if ( AppSettings.IsPageScriptCombiningEnabled( this.Page ) )
            {
                IEnumerable newScripts = this.RunBot.GetScriptReferences();
                IEnumerable existingScripts = null;
                // CompositeScript is looked up by reflection, so this works with a ScriptManager
                // that has no such property; that case goes to the else branch.
                PropertyInfo prop = ScriptManager.GetCurrent( this.Page ).GetType( ).GetProperty( "CompositeScript" );
                if ( prop != null )
                {
                    object compositeScript = prop.GetGetMethod( ).Invoke( ScriptManager.GetCurrent( this.Page ), null );
                    existingScripts = ( IEnumerable )compositeScript.GetType( ).GetProperty( "Scripts" ).GetGetMethod( ).Invoke( compositeScript, null );
                    ArrayList existingScriptNames = new ArrayList( );
                    // Names already in the composite script are collected so the same script is
                    // not added twice.
                    foreach ( ScriptReference reference in existingScripts )
                    {
                        existingScriptNames.Add( reference.Name );
                    }

                    // Reset the notifyscriptload
                    compositeScript.GetType( ).GetProperty( "NotifyScriptLoaded" ).GetSetMethod().Invoke( compositeScript, new object[] { true } );

                    

                    foreach ( ScriptReference script in newScripts )
                    {
                        // Only scripts not yet present are appended. NotifyScriptLoaded is turned
                        // off on each one, while the composite as a whole is set to notify once.
                        if ( !existingScriptNames.Contains( script.Name ) )
                        {
                            existingScriptNames.Add( script.Name );
                            script.NotifyScriptLoaded = false;
                            ( ( ScriptReferenceCollection )existingScripts ).Add( script );
                        }
                    }
                    
                    if ( !this.DesignMode )
                    {
                        // GetCurrent returns null when the page has no ScriptManager. The
                        // resulting NullReferenceException is turned into a clearer
                        // InvalidOperationException.
                        try
                        {
                            ScriptManager.GetCurrent( this.Page ).RegisterScriptControl( this );
                            ScriptManager.GetCurrent( this.Page ).RegisterScriptDescriptors( this );
                        }
                        catch ( NullReferenceException ex )
                        {
                            throw new InvalidOperationException( SR.GetString( "EX_NoScriptManager" ) );
                        }
                    }
                }
                else
                {
                    // This assumes the Script Manage was not rendered to the page yet
                    if ( !this.DesignMode )
                    {
                        try
                        {
                            ScriptManager.GetCurrent( this.Page ).RegisterScriptControl( this );
                        }
                        catch ( NullReferenceException ex )
                        {
                            throw new InvalidOperationException( SR.GetString( "EX_NoScriptManager" ) );
                        }
                    }
                }
            }
            else
            {
                if ( !this.DesignMode )
                {
                    try
                    {
                        ScriptManager.GetCurrent( this.Page ).RegisterScriptControl( this );
                    }
                    catch ( NullReferenceException ex )
                    {
                        throw new InvalidOperationException( SR.GetString( "EX_NoScriptManager" ) );
                    }
                }
            }

            // must be second
            this.StyleBot.HandlePreRender();

            // ensure the templates are ready
            EnsureTemplates();
                       
            // must be last
            this.RunBot.HandlePreRender();
        }

        /// <summary>
        /// Only the contents are rendered, with no outer tag from WebControl.Render. Script
        /// descriptors are registered last, so anything rendered after them has no working
        /// client-side script.
        /// </summary>
        protected override void Render( HtmlTextWriter writer )
        {
            // By asp.net rules, this should be overridden and 
            // should call mybase.Render
            // which will in turn render the innerhtml and styleattributes

            RenderContents( writer );

            // any trailing content should be written after rendercontents

            // last operation is to register scriptdescriptors.
            this.RunBot.RegisterScriptDescriptors();

            // any other operations that occur after this will not have a functional client-side script block
        }


        protected override void RenderContents( HtmlTextWriter writer )
        {
            this.RunBot.HandleRenderContents( writer, this.Renderer );
        } 

        #endregion

        #region AppStyling/ThemeChanges
        [LocalizedCategory( "LC_AppStyling" ), NotifyParentProperty( true )]
        [LocalizedDescription( "LD_StyleSetName" )]
        [DefaultValue( "" )]
        [Editor( "Infragistics.Web.UI.DesignerFx.StyleSetNameEditor", typeof( UITypeEditor ) )]
        public string StyleSetName
        {
            get
            {
                return this.RunBot.StyleSetName;
            }
            set
            {
                this.RunBot.StyleSetName = value;
            }
        }


        [LocalizedCategory( "LC_AppStyling" )]
        [NotifyParentProperty( true )]
        [LocalizedDescription( "LD_StyleSetPath" )]
        [DefaultValue( "" )]
        public string StyleSetPath
        {
            get
            {
                return this.RunBot.StyleSetPath;
            }
            set
            {
                this.RunBot.StyleSetPath = value;
            }
        }
        #endregion

        #region Templates

        /// <summary>
        /// Allows controls to use the general approach of a TemplateContainerControl
        /// to enable its rendering of templates. Optional. Implement this in the inheriting
        /// class if any of the properties related to templates change.
        /// </summary>
        public virtual void EnsureTemplates()
        {
        }

        public virtual void ClearTemplates()
        {
        }

        /// <summary>
        /// Gets the TemplateContainerControl.
        /// </summary>
        /// <value>The template container control.</value>
        protected internal virtual Control TemplateContainerControl
        {
            get
            {
                if ( _templateControl == null )
                    _templateControl = this.RunBot.CreateTemplateContainerControl();
                return _templateControl;
            }
        }



        #endregion

        #region ViewState
        /// <summary>
        /// The run bot gets to prepare before state is gathered. Slot layout: 0 base, 1 client
        /// events, 2 run bot, 3 subclass extra, 4 ControlStyle. If every extra slot is null, the
        /// plain base state is returned so the common case stays small.
        /// </summary>
        protected override object SaveViewState()
        {
            this.RunBot.HandleSaveViewState();

            object viewState = base.SaveViewState();

            object[] savedState = new object[ 5 ];
            bool hasState = false;

            if ( this.RunBot.HasClientEvents )
            {
                savedState[ 1 ] = ( ( IStateManager )this.RunBot.ClientEvents ).SaveViewState();

                if ( savedState[ 1 ] != null )
                    hasState = true;
            }

            savedState[2] = ((IStateManager)this.RunBot).SaveViewState();
            if (savedState[2] != null)
                hasState = true;
            
            savedState[3] = this.SaveAdditionalViewState();
            if (savedState[3] != null)
                hasState = true;

            savedState[ 4 ] = ( ( IStateManager )this.ControlStyle ).SaveViewState();
            if ( savedState[ 4 ] != null )
                hasState = true;


            if ( !hasState )
                return viewState;

            savedState[0] = viewState;
            
            return savedState;
        }

        protected override void LoadViewState( object savedState )
        {
            // Support AppSettings
            if ( this.Page != null && this.Page.IsPostBack )
            {
                AppSettings.AllowStateChanges = true;
            }

            this.RunBot.HandleLoadViewState();

            // The run bot is told about the load even when there is no saved state.
            if ( savedState == null )
                return;

            object baseState = savedState;
            // Saved state is either an object[] from SaveViewState or the bare base state returned
            // when nothing extra was saved.
            object[] mainState = savedState as object[];

            if ( mainState != null )
                baseState = mainState[ 0 ];

            if ( baseState != null )
                base.LoadViewState( baseState );

            // Arrays shorter than four slots are treated as base state only. A four-slot array
            // would fail on index 4.
            if ( mainState == null || mainState.Length < 4 )
                return;

            if ( mainState[ 1 ] != null )
            {
                ClientEventsBase clienteventsObject = this.GetClientEventsObject();
                if ( clienteventsObject != null )
                    ( ( IStateManager )clienteventsObject ).LoadViewState( mainState[ 1 ] );
            }

            if ( mainState[ 2 ] != null )
                ( ( IStateManager )this.RunBot ).LoadViewState( mainState[ 2 ] );
            
            if (mainState[3] != null)
                this.LoadAdditionalViewState(mainState[3]);

            if ( mainState[ 4 ] != null )
                ( ( IStateManager )this.ControlStyle ).LoadViewState( mainState[ 4 ] );   

            // The handler is called a second time, after all slots are restored, so the run bot
            // sees the final values.
            this.RunBot.HandleLoadViewState();
        }

        protected override void TrackViewState()
        {
            base.TrackViewState();

            ClientEventsBase clienteventsObject = this.GetClientEventsObject();
            if ( clienteventsObject != null )
                ( ( IStateManager )clienteventsObject ).TrackViewState();
            ( ( IStateManager )this.RunBot ).TrackViewState();
        }

        /// <summary>
        /// Should be overridden by subclasses to add addition view state to include 
        /// and preserve in Saving/Loading scenarios.
        /// </summary>
        /// <returns></returns>
        protected virtual object SaveAdditionalViewState()
        {
            return null;
        }

        /// <summary>
        /// Should be overridden by subclasses to restore additional view state that was
        /// provided by SaveAdditionalViewState method.
        /// </summary>
        /// <param name="savedState">The view state returned by SaveAdditionalViewState method.</param>
        protected virtual void LoadAdditionalViewState(object savedState)
        {
        }

        #endregion

        #region LoadPostdata
        /// <summary>
        /// Handles callbacks and traditional postbacks.
        /// </summary>
        /// <param name="postDataKey"></param>
        /// <param name="postCollection"></param>
        /// <returns></returns>
        public bool LoadPostData(string postDataKey, System.Collections.Specialized.NameValueCollection postCollection)
        {
            // This uses the field, not the RunBot property, so it relies on the bot already having
            // been created during init.
            return this._runBot.HandleLoadPostData(postDataKey, postCollection);
        }

        public void RaisePostDataChangedEvent()
        {
            this._runBot.HandleRaisePostDataChangedEvent();
        }
        #endregion

        #region Callbacks

        [LocalizedDescription("LD_IControlCallback_P_EnableAjaxViewState")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(true)]
        public bool EnableAjaxViewState
        {
            get
            {
                return this.RunBot.GetValue("AjaxViewStateID", true);
            }
            set
            {
                this.RunBot.SetValue("AjaxViewStateID", value);
            }
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public CustomAJAXResponse CustomAJAXResponse
        {
            get
            {
                return this.RunBot.CustomAJAXResponse;
            }

        }

        void IControlCallback.CallbackCreated( Infragistics.Web.UI.Framework.CallbackObject callbackObject )
        {
            this.CallbackCreated( callbackObject );
        }

        void IControlCallback.CallbackRender( CallbackObject callbackObject )
        {
            this.CallbackRender( callbackObject );
        }

        void IControlCallback.RaiseCallbackEvent( string argument )
        {
            this.RunBot.HandleRaiseCallbackEvent( argument );
        }

        #region Protected

        protected virtual void CallbackCreated( CallbackObject callbackObject )
        {
        }


        protected virtual void CallbackRender( CallbackObject callbackObject )
        {
        }

        #endregion //Protected

        #endregion

        #region Dispose( bool )
        //Need to release the license when the control gets diposed.
        //This will allow the license object to be released without waiting for the GC 
        //The GC would eventually release the license object, however since its shared across
        //multiple controls, the container might have too many instances to release before
        //the GC can collect using the finalize constructor which is called after Dispose

        public override void Dispose()
        {
            if ( license != null )
            {
                license.Dispose();
                license = null;
            }

            //Clean up any other resources
            base.Dispose();
        }
        #endregion //Dispose

        #region IUltraLicensedComponent Members

        UltraLicense IUltraLicensedComponent.License
        {
            get
            {
                return this.license;
            }
        }

        #endregion

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public Unit WidthOfControl 
        {
            get
            {                
                return this.RunBot.WidthOfControl;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Unit HeightOfControl
        {
            get 
            {
                return this.RunBot.HeightOfControl;
            }
        }

        #region INT: Internal access to design mode for other Run Bots

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        internal bool IsDesignMode
        {
            get
            {
                return this.DesignMode;
            }
        }

        #endregion

        #region l229 : Data Optimize States

        [DefaultValue( true )]
        [Browsable( false )]
        public virtual bool OptimizeCollectionsState 
        {
            get
            {
                return this.RunBot.GetValue( "scstovs", true );
            }
            set
            {
                this.RunBot.SetValue( "scstovs", value );
            }
        }

        protected internal virtual bool IsOptimizeCollectionsStateSupported
        {
            get
            {
                return false;
            }
        }

        #endregion

        [LocalizedDescription("CM_P_EnableEmbeddedJavaScript")]
        [DefaultValue(true)]
        public virtual bool EnableEmbeddedJavaScript
        {
            get { return this.RunBot.EnableEmbeddedJavaScript; }
            set
            {
                this.RunBot.EnableEmbeddedJavaScript = value;
            }
        }

        #region ContainerMain
        public override bool Enabled
        {
            get
            {
                // The control reports disabled when any parent reported by the run bot is
                // disabled, even if this control's own Enabled was set to true.
                return base.Enabled && this.RunBot.ParentEnabled;
            }
            set
            {
                base.Enabled = value;
            }
        }

        #endregion //ContainerMain

        #region InsecureSubmitTokens

        [LocalizedCategory("LC_Behavior"),
        LocalizedDescription("LD_ControlMain_P_InsecureSubmitTokens"),
        DefaultValue(""),
        Editor("Infragistics.Web.UI.Design.StringListWithPipesUITypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        public string InsecureSubmitTokensAsString
        {
            get
            {
                return this.RunBot.InsecureSubmitTokensAsString;
            }
            set
            {
                this.RunBot.InsecureSubmitTokensAsString = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string[] InsecureSubmitTokens
        {
            get
            {
                return this.RunBot.InsecureSubmitTokens;
            }
            set
            {
                this.RunBot.InsecureSubmitTokens = value;
            }
        }
        #endregion //InsecureSubmitTokens
    }
}
