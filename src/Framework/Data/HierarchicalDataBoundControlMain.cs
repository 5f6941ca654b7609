using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Collections;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.Persistence;
using Infragistics.Web.UI.Framework.AppStyling;
using System.Security.Permissions;
using System.Collections.Generic;
using System.Web.Security;
using System.Reflection;
using System.Collections.Specialized;

namespace Infragistics.Web.UI.Framework.Data
{
	/// <summary>
	/// Abstract base class.
	/// </summary>	
	[AspNetHostingPermission(SecurityAction.LinkDemand, Level = AspNetHostingPermissionLevel.Minimal)]
    [AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal)]
	public abstract class HierarchicalDataBoundControlMain : HierarchicalDataBoundControl, IDataBoundControl,
		IControlMain, INamingContainer, IPostBackDataHandler, IScriptControl, IControlCallback, IUltraLicensedComponent
	{
		/// <summary>
		/// Status bag key for using DataSource
		/// </summary>
		private const string DataSourceIDID = "D2";
		#region Private members
		/// <summary>
		/// the 'inner' DataSource
		/// </summary>
		private object _dataSource = null;

		private object _currentDataSource = null;

		/// <summary>
		/// Key for using DataMember
		/// </summary>
		private const string DataMemberID = "D3";

		private DataBindingManager _dataBindingManager = null;
		private RootItem _rootItem;
		private DataBindingCollection _bindings;
		private bool _isDataBound = false;
		private RunBot _runBot = null;		
		private RendererBase _renderer = null;
		private Control _templateControl = null;
		#endregion

		#region Constructor

		/// <summary>
		/// Creates a new instance of HierarchicalDataBoundControlMain.
		/// </summary>
		public HierarchicalDataBoundControlMain()
		{
			// State changes start disabled; OnInit enables them on a first request and
			// LoadViewState enables them on a postback.
			AppSettings.AllowStateChanges = false;
			try
			{
				// A NullReferenceException while obtaining the license is swallowed, leaving
				// license null; Dispose and the License getter handle null.
				this.license = UltraLicenseProvider.GetLicense(this);
			}
			catch (NullReferenceException)
			{
			}
		} 
		#endregion

		#region Items/item

		protected internal virtual HierarchicalObjectCollection CreateItemsCollection(HierarchicalUIObject item)
		{
			return null;
		}

        protected internal virtual HierarchicalUIObject CreateItem()
        {
			return null;
		}

		#endregion

		#region DataSource

		/// <summary>
		/// Gets the <see cref="DataBindingManager"/> instance used for this <see cref="HierarchicalDataBoundControlMain"/>.
		/// </summary>
		protected internal DataBindingManager DataBindingManager
		{
			// CreateDataBindingManager returns null in the base, so until a derived control
			// overrides it this getter keeps retrying and returning null.
			get
			{
				if (_dataBindingManager == null)
				{
					_dataBindingManager = this.CreateDataBindingManager(this);
				}
				return _dataBindingManager;
			}
		} 

		#region Bindings 

		/// <summary>
		/// Gets the collection of DataBinding objects.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This is the collection of <see cref="DataBinding"/> objects which detail the binding to a data source in addition to any
		/// value substitutions which are required.
		/// </p>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(false)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public virtual DataBindingCollection DataBindings
		{
			get
			{
				if (_bindings == null)
				{
					_bindings = new DataBindingCollection();
				}
				return _bindings;
			}
		}

		#endregion Bindings 

		#region DataMember

		/// <summary>
		/// Gets/Sets the name of the list of data that the data source returns to bind to the control.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// If the data source returns more than one data source, the DataMember property may be used to specify the data source the list will be bound to.
		/// </p>
		/// </remarks>
		[LocalizedDescription("LD_HDBCM_P_DataMember")]
		[LocalizedCategory("LC_Data")]
		[DefaultValue("")]
		public virtual string DataMember
		{
			get
			{
				// Values live in RunBot's state under short keys, with empty string as the
				// default; each change flags the control for rebinding.
				return RunBot.GetValue(DataMemberID, string.Empty);
			}
			set
			{
				this.RunBot.SetValue(DataMemberID, value);
				OnDataPropertyChanged();
			}
		}

		#endregion DataMember
		#region RootDataMember


        /// <summary>
        /// Status bag key for using RootDataMember
        /// </summary>
        private const string RootDataMemberID = "D4";


		/// <summary>
		/// Gets/Sets the data field or source that is the top parent of the data-bound control's hierarchy.
		/// </summary>
		[LocalizedCategory("LC_Data")]
		[DefaultValue("")]
		[LocalizedDescription("LD_HDBCM_P_RootDataMember")]		
		public virtual string RootDataMember
		{
			get
			{
				return RunBot.GetValue(RootDataMemberID, string.Empty);
			}
			set
			{
				this.RunBot.SetValue(RootDataMemberID, value);
				this.OnDataPropertyChanged();
			}
		}


		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public RootItem RootItem
		{
			get
			{
				if (_rootItem == null)
				{
					_rootItem = new RootItem(this);
				}
				return _rootItem;
			}
		}
		

		#endregion RootDataMember

		#region DataSourceID

		/// <summary>
		/// Gets or sets the ID of the control from which the data-bound control retrieves its list of data.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// If both the data source and the data source ID are present, the data source takes precedence.
		/// </p>
		/// <p class="body">
		/// If the data source is a DataSet, DataView, DataTable, or DataReader, this value is not used.
		/// </p>
		/// </remarks>
		[LocalizedCategory("LC_Data")]
		[DefaultValue("")]
		public override string DataSourceID
		{
			get
			{
				return RunBot.GetValue(DataSourceIDID, string.Empty);
			}
			set
			{
				this.RunBot.SetValue(DataSourceIDID, value);
				OnDataPropertyChanged();
			}
		} 
		#endregion

		#region DataSource
		/// <summary>
		/// Gets/Sets the object from which the data-bound control retrieves its list of data items.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Typically, the value of this property is either a DataSet, DataView, DataTable, DataReader, or another enumerable object.
		/// </p>
		/// <p class="body">
		/// If a value is set in the DataSource property, the DataSourceID property should not also be set.
		/// </p>
		/// </remarks>		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override object DataSource
		{
			get
			{
				return _dataSource;
			}
			set
			{
				// The object is held only in a field and is not saved in view state, so it must be
				// set again on each request that binds.
				_dataSource = value;				
				OnDataPropertyChanged();						
			}
		} 
		#endregion DataSource

		/// <summary>
		/// Gets whether the data-bound control will bind to the data source on the next call to EnsureDataBound().
		/// </summary>
		internal bool ForceDataBinding
		{
			get
			{
				return RequiresDataBinding;
			}
		}

		/// <summary>
		/// Gets the CustomAJAXResponse of controlbase.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CustomAJAXResponse CustomAJAXResponse
		{
			get
			{
				return this.RunBot.CustomAJAXResponse;
			}
		} 

		#endregion DataSource Methods

		#region Overridden Control methods

		/// <summary>
		/// Overridden from <see cref="Control.OnInit"/>.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			//If we are not a postback, enable statechanges
			if (Page != null  && !Page.IsPostBack)
				AppSettings.AllowStateChanges = true;

			// AppSettings is initialized after base.OnInit, and the style and run helpers are set
			// up before templates are ensured, since templates may depend on them.
			base.OnInit(e);
			AppSettings.Initialize();

			StyleBot.HandleOnInit(this);
			RunBot.HandleOnInit(Context);
			EnsureTemplates();
		}

		/// <summary>
		/// Overridden <see cref="Control.OnLoad"/>
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			EnsureTemplates();
		}

		/// <summary>
		/// Overridden <see cref="Control.OnPreRender"/>
		/// </summary>
		protected override void OnPreRender(EventArgs e)
		{
			// Registering for postback guarantees LoadPostData is called on the next request even
			// when no form field carries this control's UniqueID.
			if (this.Page != null)
                this.Page.RegisterRequiresPostBack(this);

            base.OnPreRender(e);

            // When script combining is on, this control's script references are merged into the
            // ScriptManager's composite script through reflection, so the code still loads where
            // the CompositeScript property is absent.
            if (AppSettings.IsPageScriptCombiningEnabled(Page))
            {
                IEnumerable haveScript = this.RunBot.GetScriptReferences();
                IEnumerable needScript = null;
                // ScriptManager.GetCurrent returns null when the page has no ScriptManager; the
                // reflection here runs outside the try blocks, so that case surfaces as a
                // NullReferenceException, not the friendly message below.
                PropertyInfo cp = ScriptManager.GetCurrent(Page).GetType().GetProperty("CompositeScript");
                if (cp != null)
                {
                    object o = cp.GetGetMethod().Invoke(ScriptManager.GetCurrent(Page), null);
                    needScript = (IEnumerable)o.GetType().GetProperty("Scripts").GetGetMethod().Invoke(o, null);
                    ArrayList needList = new ArrayList();
                    foreach (ScriptReference sr in needScript)
                    {
                        needList.Add(sr.Name);
                    }

                    // The composite script itself notifies once loaded, so each merged reference
                    // has its own notification turned off.
                    o.GetType().GetProperty("NotifyScriptLoaded").GetSetMethod().Invoke(o, new object[] { true });


                    foreach (ScriptReference sr in haveScript)
                    {
                        // Names already in the composite are skipped so a script is never added
                        // twice.
                        if (!needList.Contains(sr.Name))
                        {
                            needList.Add(sr.Name);
                            sr.NotifyScriptLoaded = false;
                            ((ScriptReferenceCollection)needScript).Add(sr);
                        }
                    }

                    // Only the composite branch also registers descriptors here; the other
                    // branches leave that to Render.
                    if (!DesignMode)
                    {
                        try
                        {
                            ScriptManager.GetCurrent(this.Page).RegisterScriptControl<HierarchicalDataBoundControlMain>(this);
                            ScriptManager.GetCurrent(this.Page).RegisterScriptDescriptors(this);
                        }
                        catch (NullReferenceException)
                        {
                            throw new InvalidOperationException(SR.GetString("EX_NoScriptManager"));
                        }
                    }
                }
                else
                {
                    if (!DesignMode)
                    {
                        try
                        {
                            ScriptManager.GetCurrent(this.Page).RegisterScriptControl<HierarchicalDataBoundControlMain>(this);
                        }
                        catch (NullReferenceException)
                        {
                            throw new InvalidOperationException(SR.GetString("EX_NoScriptManager"));
                        }
                    }
                }
            }
            else
            {
                if (!DesignMode)
                {
                    try
                    {
                        ScriptManager.GetCurrent(this.Page).RegisterScriptControl<HierarchicalDataBoundControlMain>(this);
                    }
                    catch (NullReferenceException)
                    {
                        throw new InvalidOperationException(SR.GetString("EX_NoScriptManager"));
                    }
                }
            }

            EnsureTemplates();
			RunBot.HandlePreRender();
			StyleBot.HandlePreRender();
        }

		/// <summary>
		/// Binds a data source to the invoked server control and all its child controls.
		/// </summary>
		public override void DataBind()
		{
			// A repeat call on a first (non-postback) request is skipped once binding has
			// succeeded; on postbacks every call rebinds.
			if (_isDataBound &&
				(this.Page != null && !this.Page.IsPostBack))
			{
				// DefaultDataBoundControl.DataBind
				return;
			}

			this.OnDataBinding(EventArgs.Empty);

			// Setting both DataSource and DataSourceID is rejected before any binding work, so the
			// two never compete.
			if (this.DataSource != null && this.DataSourceID.Length > 0)
			{
				throw new InvalidOperationException(SR.GetString("DataBot_MultipleDataSources", this.ID));
			}

            this._currentDataSource = this.GetDataSource();

			// DataBindings is created lazily and is never null here, so this early return does not
			// fire through this base property; an override could return null.
			if (this.DataBindings == null)
				// (nothing to build)
				// Template-bound controls fall thru here, because they have
				// no mappings (all mappings are inside the templates).
			{
				return; 
			}

			// With no data source the pending bind is cleared anyway, so the framework does not
			// retry binding on every later EnsureDataBound.
			if (this._currentDataSource == null)
				// no data source
			{
				// this is to stop databind in OnPreRender
				this.RequiresDataBinding = false;

				return; 
			}

			// there are DataBindings
			// and an assigned data source
			// so do the work
			this.DataBindingManager.DataBind(this._currentDataSource);

			// this is to stop databind, in OnPreRender				
			this.RequiresDataBinding = false;

			// Marking as bound and setting the flag happen only after the manager succeeds; if
			// DataBind throws, RequiresDataBinding stays cleared but the control is not marked
			// bound.
			this.MarkAsDataBound();
			this._isDataBound = true;

			this.OnDataBound(EventArgs.Empty);
        }

		protected internal virtual object GetDataSource()
		{
			// DataSource wins only when DataSourceID is empty; DataBind already rejects having
			// both set.
			if (this.DataSourceID.Length == 0 && this.DataSource != null)
			{
				return this.DataSource;
			}
			string str = this.DataSourceID;
			if (str.Length > 0)
			{
				// Outside design mode a missing data source control is an error; in design mode
				// null is returned and DataBind then treats it as "no data source".
				Control optional = DataBot.FindDataSourceControl(this, str, IsDesignMode);
				if (!this.RunBot.DesignMode && (optional == null))
				{					
					throw new Exception(SR.GetString("DataBot_DataSourceDoesntExist", new object[] { this.ID, str }));
				}
				return optional;
			}
			return null;
		}


		protected virtual void OnDataSourceViewChanged(object sender, EventArgs e)
		{
			this.RequiresDataBinding = true;
		}

		protected internal bool IsDataBound
		{
			get
			{
				return _isDataBound;
			}
		}

		#endregion Methods

		#region HierarchicalDataBoundControlMain stuff
		
		/// <summary>
		/// Gets the RunBot object.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RunBot RunBot
		{
			get
			{
				if (_runBot == null)
				{
					_runBot = CreateRunBot();
				}
				return _runBot;
			}
		} 

		/// <summary>
		/// Creates the run bot.
		/// </summary>
		/// <returns></returns>
		protected virtual RunBot CreateRunBot()
		{
			return new RunBot(this);
		} 

		/// <summary>
		/// Gets the Control's StyleBot instance.
		/// </summary>		
		protected Infragistics.Web.UI.Framework.AppStyling.StyleBot StyleBot
		{
			get
			{
				return RunBot.StyleBot;
			}
		}

		/// <summary>
		/// Creates the backing client events instance for the control.
		/// </summary>		
		protected virtual ClientEventsBase CreateClientEvents()
		{
			return null;
		}

		/// <summary>
		/// Gets the ClientEvents object for the RunBot
		/// </summary>
		/// <returns></returns>
		protected ClientEventsBase GetClientEventsObject()
		{
			if (this.RunBot.ClientEvents == null)
			{
				this.RunBot.ClientEvents = CreateClientEvents();
			}
			return this.RunBot.ClientEvents;
		}


		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeClientEvents()
		{
			// Client events are serialized only when they exist and hold at least one handler.
			return RunBot.HasClientEvents && !RunBot.ClientEvents.IsEmpty;
		}

		/// <summary>
		/// Resets the client events object.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetClientEvents()
		{
			if (ShouldSerializeClientEvents())
			{
				RunBot.ClientEvents.Reset();
			}
		}		

		#region Renderer Stuff

		/// <summary>
		/// Gets/Sets the <see cref="Renderer"/>.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RendererBase Renderer
		{
			get
			{
				// The renderer is created once and wired to this control and its helpers; a
				// renderer set through the setter is not wired this way.
				if (this._renderer == null)
				{
					this._renderer = this.CreateRenderer();
					// CreateRenderer returns null in the base, so derived controls must override
					// it before Renderer is read.
					_renderer._control = this;
					_renderer._runBot = this.RunBot;
					_renderer._styleBot = StyleBot;
				}
				return this._renderer;
			}
			set
			{
				this._renderer = value;
			}
		}

		protected virtual RendererBase CreateRenderer()
		{
			return null;
		}		


		#endregion
		#region IScriptControl Members

		/// <summary>
		/// A single behavior descriptor keyed by ClientID is produced, and RunBot fills in the
		/// common options.
		/// </summary>
		IEnumerable<ScriptDescriptor> IScriptControl.GetScriptDescriptors()
		{
			ScriptBehaviorDescriptor bd = new ScriptBehaviorDescriptor(
				"ExtenderBase", (this.ClientID));
			bd.ID = this.ClientID;

			//setup standard options 
			this.RunBot.PopulateScriptDescriptor(bd);

			yield return bd;

		}

		IEnumerable<ScriptReference> IScriptControl.GetScriptReferences()
		{
			return this.RunBot.GetScriptReferences();
		}

		#endregion IScriptControl Members
		#endregion HierarchicalDataBoundControlMain stuff


		
		[Browsable(false)]
		RunBot IControlMain.RunBot
		{
			get
			{
				return this.RunBot;
			}
		}
		[Browsable(false)]
		Control IControlMain.TemplateContainerControl
		{
			get
			{				
				return this.TemplateContainerControl;
			}
		}



		[Browsable(false)]
		bool IControlMain.IsTemplateContainerControlCreated
		{
			get
			{
				// Reports creation without triggering it, unlike TemplateContainerControl, which
				// creates the container on first read.
				return _templateControl != null;
			}
		}		
		

		/// <summary>
		/// Overridden <see cref="RenderContents"/> (for a <see cref="HierarchicalDataBoundControlMain"/>).
		/// </summary>
		protected override void RenderContents(HtmlTextWriter writer)
        {
			RunBot.HandleRenderContents(writer, this.Renderer);
        }

		/// <summary>
		/// Overridden <see cref="CreateChildControls"/> (for a <see cref="HierarchicalDataBoundControlMain"/>).
		/// </summary>
		protected override void CreateChildControls()
        {
            base.CreateChildControls();
			RunBot.LoadClientData();
			EnsureTemplates();
        }

		protected override void Render(HtmlTextWriter writer)
		{
            // Script descriptors are registered after the markup is written, so they refer to
            // elements already produced.
            RenderContents(writer);
            RunBot.RegisterScriptDescriptors();
		}


		#region AppStyling

        [LocalizedCategory("LC_AppStyling")]
        [DefaultValue("")]
        [LocalizedDescription("LD_StyleSetName")]
		[Editor("Infragistics.Web.UI.DesignerFx.StyleSetNameEditor", typeof(System.Drawing.Design.UITypeEditor))]
		public virtual string StyleSetName
		{
			get
			{
				return RunBot.StyleSetName;
			}
			set
			{
				RunBot.StyleSetName = value;				
			}
		}

		[LocalizedCategory("LC_AppStyling")]
		[DefaultValue("")]
		[LocalizedDescription("LD_StyleSetPath")]
        [Persistence.PersistenceIgnore]
		public virtual string StyleSetPath
		{
			get
			{
				return RunBot.StyleSetPath;
			}
			set
			{
				RunBot.StyleSetPath = value;
			}
		}

		#endregion

		#region Template stuff

		public virtual void EnsureTemplates()
		{
			
		}


		public virtual void ClearTemplates()
		{
			
		}

		/// <summary>
		/// Gets/Sets the TemplateContainer level Control
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This is the Control that is rendered as the Template for the
		/// instance of the control.
		/// </p>
		/// </remarks>
		[Browsable(false)]
		protected internal virtual Control TemplateContainerControl
		{
			get
			{
				if (_templateControl == null)
				{
					_templateControl = RunBot.CreateTemplateContainerControl();
				}
				return _templateControl;
			}
		} 
		#endregion

		#region ViewState stuff

		protected override object SaveViewState()
		{
			// RunBot gets its save hook before its state is captured in slot 2.
			RunBot.HandleSaveViewState();
			// Slot order is fixed and must match LoadViewState: 0 base, 1 client events (null when
			// none were created), 2 RunBot, 3 ControlStyle.
			return new ArrayList(4) { base.SaveViewState(),
                !RunBot.HasClientEvents ? null : ((IStateManager)RunBot.ClientEvents).SaveViewState(),
					((IStateManager)RunBot).SaveViewState(),                         
					((IStateManager)this.ControlStyle).SaveViewState()
                    
                    };
		}

		protected override void LoadViewState(object savedState)
		{
			if (Page != null && Page.IsPostBack)
				AppSettings.AllowStateChanges = true;
			ArrayList list = savedState as ArrayList;
			// Anything that is not a list of at least two entries is ignored, yet
			// HandleLoadViewState still runs so RunBot always finishes its load step.
			if (list != null && list.Count > 1)
			{
				base.LoadViewState(list[0]);	
				if (list[1] != null)
				{
					//get the clientEvents instance
					ClientEventsBase ce = GetClientEventsObject();
					// CreateClientEvents may return null in a derived control, in which case the
					// saved client events state is dropped.
					if (ce != null)
					{
						((IStateManager)ce).LoadViewState(list[1]);
					}
				}
				if (list[2] != null)
				{
					((IStateManager)RunBot).LoadViewState(list[2]);
				}				
				if (list[3] != null)
				{
					((IStateManager)this.ControlStyle).LoadViewState(list[3]);
				}
			}
			RunBot.HandleLoadViewState();
		}

		protected override void TrackViewState()
		{
			base.TrackViewState();
			//get the clientEvents instance
			ClientEventsBase ce = GetClientEventsObject();
			if (ce != null)
			{
				((IStateManager)ce).TrackViewState();
			}            
			((IStateManager)RunBot).TrackViewState();		
        }
		#endregion ViewState stuff

		#region IPostBackDataHandler Members

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
		{
			// This uses the field, not the RunBot property; it relies on RunBot having been
			// created earlier in the lifecycle, e.g. by OnInit.
			return _runBot.HandleLoadPostData(postDataKey, postCollection);
		}

        void IPostBackDataHandler.RaisePostDataChangedEvent()
        {
            RaisePostDataChangedEvent();
        }
		protected virtual void RaisePostDataChangedEvent()
		{
			// Binding that is still pending is done before change events are raised, so handlers
			// see bound data.
			if (this.RequiresDataBinding)
				DataBind();
			_runBot.HandleRaisePostDataChangedEvent();
         }
		#endregion IPostBackDataHandler

		#region IControlCallback Members

        /// <summary>
        /// Set to false to disable graceful degradation
        /// </summary>
        [Persistence.PersistenceIgnore]
		[DefaultValue(true)]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_IControlCallback_P_EnableAjaxViewState")]
		public bool EnableAjaxViewState
		{
			get
			{
				// Defaults to true when no value has been stored.
				return RunBot.GetValue("AjaxViewStateID", true);
			}
			set
			{
				RunBot.SetValue("AjaxViewStateID", value);
			}
		}

		void IControlCallback.CallbackCreated(CallbackObject callbackObject)
		{
			this.CallbackCreated(callbackObject);
		}

		void IControlCallback.CallbackRender(CallbackObject callbackObject)
		{
			this.CallbackRender(callbackObject);
		}

		void IControlCallback.RaiseCallbackEvent(string argument)
		{
			RunBot.HandleRaiseCallbackEvent(argument);            
		}

		protected virtual void CallbackCreated(CallbackObject callbackObject)
		{

		}

		protected virtual void CallbackRender(CallbackObject callbackObject)
		{
			
		}
		#endregion IControlCallback Members

		#region IDataBoundControl Members

		#region IDataBoundControl Members

		DataSourceSelectArguments IDataBoundControl.CreateDataSourceSelectArguments()
		{
			return this.CreateDataSourceSelectArguments();
		}


		/// <summary>
		/// Gets DataKeyFields (not used in the base)
		/// </summary>
		string IDataBoundControl.DataKeyFields
		{
			get
			{
				return string.Empty;
			}
			set
			{
				
			}
		}
		#endregion IDataBoundControl Members
		#endregion IDataBoundControl Members

		#region IDataBoundControl Methods
		/// <summary>
		/// Called when the DataSourceControl needs a new set of DataSourceSelectArguments.
		/// </summary>
		/// <returns></returns>
		protected virtual DataSourceSelectArguments CreateDataSourceSelectArguments()
		{
			return new DataSourceSelectArguments();
		}

		void IDataBoundControl.ClearDataItems()
		{
			this.ClearDataItems();
		}

		
		/// <summary>
		/// Called when we need to clear data bindings.
		/// </summary>
		protected virtual void ClearDataItems()
		{
		}

		protected virtual DataBindingManager CreateDataBindingManager(WebControl control)
		{
			return null;
		}

		protected internal virtual void ApplyControlState()
		{

		}

        #endregion IDataBoundControl Methods

        private UltraLicense license;

        public override void Dispose()
        {
            // The license is released once and the field cleared, so repeat Dispose calls are
            // harmless.
            if (this.license != null)
            {
                this.license.Dispose();
                this.license = null;
            }

            base.Dispose();
        }

#region IUltraLicensedComponent 

        UltraLicense IUltraLicensedComponent.License
        {
            get
            {
                return this.license;
            }
        }
#endregion 

		/// <summary>
		/// Gets the width as unit.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public Unit WidthOfControl
		{
			get
			{
                return RunBot.WidthOfControl;
			}
		}

        /// <summary>
        /// Gets the Height of the control. This is already taking style of the control in account
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Unit HeightOfControl
        {
            get
            {
                return RunBot.HeightOfControl;
            }
        }

        /// <summary>
        /// Designer mode helper
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool IsDesignMode
        {
            get
            {
                return DesignMode;
            }
        }

        /// <summary>
        /// Gets/sets the value that determines if the Optimization of the collections state is disabled. 
        /// This should be set to false only if you extend UIElementsCollection
        /// </summary>
        /// <value>True if property optimization is to be enabled</value>
        [Browsable(false)]
        [DefaultValue(true)]
        [PersistenceIgnore]
        public virtual bool OptimizeCollectionsState
        {
            get
            {
                // Defaults to true; whether it takes effect also depends on
                // IsOptimizeCollectionsStateSupported, which is false in the base.
                return RunBot.GetValue("scstovs", true);
            }
            set
            {
                RunBot.SetValue("scstovs", value);
            }
        }

        /// <summary>
        /// Returns true if OptimizeCollectionsState can be supported.
        /// </summary>
        protected internal virtual bool IsOptimizeCollectionsStateSupported
		{
			get { return false; }
		}
		#region EnableEmbeddedJavaScript

        /// <summary>
		/// Specifies whether we push values to html5 attributes or to the underlying js client object(s)
        /// </summary>
        [Persistence.PersistenceIgnore]
		[DefaultValue(true)]
		[LocalizedDescription("CM_P_EnableEmbeddedJavaScript")]
		public virtual bool EnableEmbeddedJavaScript
		{
			get
			{
				return RunBot.EnableEmbeddedJavaScript;
			}
			set
			{
				RunBot.EnableEmbeddedJavaScript = value;
			}
		}

		/// <summary>
		/// Indicates whether the control is enabled.
		/// </summary>
		public override bool Enabled
		{
			// The control counts as enabled only if both its own setting and RunBot's parent check
			// allow it; setting true cannot override a disabled parent.
			get
			{
				//Enabled is controlbase:you will lose styling when setting to false. 
				return base.Enabled
					&& (RunBot.ParentEnabled);
			}
			set
			{
				base.Enabled = value;
			}
		}
        #endregion EnableEmbeddedJavaScript

        /// <summary>
        /// Gets/Sets a object that determines how sensitive submitted data is treated.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue("")]
        [LocalizedDescription("LD_ControlMain_P_InsecureSubmitTokens")]
        [Editor("Infragistics.Web.UI.Design.StringListWithPipesUITypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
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

        /// <summary>
        /// Gets/Sets a object that determines how sensitive submitted data is treated.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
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

	}	
}
