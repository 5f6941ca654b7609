using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.Web.UI.Framework.AppStyling;
using Infragistics.Web.UI.Framework.Persistence;
using System.Collections.Generic;
using System.Reflection;
using System.Collections;
using Infragistics.Web.UI;
using System.ComponentModel.Design;
using System.Web.UI.Design;
using System.Collections.Specialized;
using System.Web;
namespace Infragistics.Web.UI.Framework.Data
{
    /// <summary>
    /// The base class of the flat data bound controls.
    /// </summary>
    public abstract class FlatDataBoundControl : DataBoundControl, IControlMain, IDataBoundControl, INamingContainer, IPostBackDataHandler, IScriptControl, IControlCallback, IUltraLicensedComponent
    {
        private bool _enableDataSummarization;
        private bool _requireSortableCol, _requireFilterableCol, _customBinding;
        private System.Collections.Hashtable _unboundValues;
        private DataFieldCollection _unboundFields;
        private object _dataSource;
        private DataSourceObject _dataSourceObject;
        private bool _dataSourceObjectValid;
        private System.Web.UI.Control _templateControl;
        private RendererBase _renderer;
        private RunBot _runBot;
        private UltraLicense license;

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public FlatDataBoundControl() : base()
        {
            // State changes stay off until OnInit (first request) or LoadViewState (postback)
            // allows them again. This keeps property sets made during construction and markup
            // parsing from counting as state changes.
            AppSettings.AllowStateChanges = false;
            try
            {
                license = UltraLicenseProvider.GetLicense(this);
            }
            catch (NullReferenceException)
            {
            }
        }

        /// <summary>
        /// Gets or sets a string that is the name of the skin to apply to the control.
        /// </summary>
        [DefaultValue("")]
        [LocalizedCategory("LC_AppStyling")]
        [LocalizedDescription("LD_StyleSetName")]
        [Editor("Infragistics.Web.UI.DesignerFx.StyleSetNameEditor", typeof(UITypeEditor))]
        public virtual string StyleSetName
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

        /// <summary>
        /// Gets or sets a string that is the location of the client style sheet and script to reference when constructing the markup/script of the control.
        /// </summary>
        [LocalizedCategory("LC_AppStyling")]
        [LocalizedDescription("LD_StyleSetPath")]
        [DefaultValue("")]
        [PersistenceIgnore]
        public virtual string StyleSetPath
        {
            get { return this.RunBot.StyleSetPath; }
            set { this.RunBot.StyleSetPath = value; }
        }

        // flag to indicate if the control should rebind during prerender
        protected virtual bool RequiresDataBinding
        {
            get { return base.RequiresDataBinding; }
            set { base.RequiresDataBinding = value; }
        }

        /// <summary>
        /// Gets a value indicating whether data summarization is enabled.
        /// </summary>
        protected internal virtual bool EnableDataSummarization
        {
            get { return _enableDataSummarization; }
            set
            {
                _enableDataSummarization = value;
                // The value is pushed to an existing view right away. If no data source object
                // exists yet, it is applied later, when GetDataSourceObject builds one.
                if (HasDataSourceObject && GetDataView() != null) GetDataView().EnableDataSummarization = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether a collection must be sortable.
        /// </summary>
        protected internal virtual bool RequireSortableCollection
        {
            get { return _requireSortableCol; }
            set
            {
                _requireSortableCol = value;
                if (HasDataSourceObject && GetDataView() != null) GetDataView().RequireSortableCollection = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether a collection must be filterable.
        /// </summary>
        protected internal virtual bool RequireFilterableCollection
        {
            get { return _requireFilterableCol; }
            set
            {
                _requireFilterableCol = value;
                if (HasDataSourceObject && GetDataView() != null) GetDataView().RequireFilterableCollection = value;
            }
        }

        /// <summary>
        /// Gets a value indiciating if custom binding should be used.
        /// </summary>
        protected internal virtual bool CustomBinding
        {
            get { return _customBinding; }
            set
            {
                _customBinding = value;
                if (HasDataSourceObject && GetDataView() != null) GetDataView().CustomBinding = value;
            }
        }

        internal bool HasUnboundValues
        {
            get { return _unboundValues != null && _unboundValues.Count > 0; }
        }

        /// <summary>
        /// Gets a dictionary of values that are unbound. The value of this property may be altered from the runtime of the program.
        /// </summary>
        protected internal System.Collections.Hashtable UnboundValues
        {
            get
            {
                if (_unboundValues == null) _unboundValues = new System.Collections.Hashtable();
                return _unboundValues;
            }
        }

        internal bool HasUnboundFields
        {
            get { return _unboundFields != null && _unboundFields.Count > 0; }
        }

        /// <summary>
        /// Returns a collection of fields that are unbound.  The value of this property may be altered during the run time of the program.
        /// </summary>
        protected internal DataFieldCollection UnboundFields
        {
            get
            {
                if (_unboundFields == null)
                {
                    _unboundFields = new DataFieldCollection();
                    // A collection created after tracking has started must start tracking too.
                    // Otherwise changes made to it before SaveViewState would not be saved.
                    if (IsTrackingViewState) ((IStateManager)_unboundFields).TrackViewState();
                }
                return _unboundFields;
            }
        }

        /// <summary>
        /// Resets the values of the UnboundValues and UnboundFields.
        /// </summary>
        protected void ResetUnboundVars()
        {
            // Both collections are dropped. The next read of UnboundFields or UnboundValues
            // creates empty ones.
            _unboundFields = null;
            _unboundValues = null;
        }

        /// <summary>
        /// Gets or sets the object from which the data-bound control retrieves its list of data items.
        /// </summary>
        [Bindable(true)]
        [DefaultValue((string)null)]
        [Themeable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override object DataSource
        {
            get
            { return base.DataSource; }
            set
            {
                // Setting DataSource, even to the same value, invalidates the cached data source
                // object so it is rebuilt from the new value on next use.
                _dataSourceObjectValid = false;
                _dataSource = value;
                base.DataSource = value;
                OnDataPropertyChanged();
            }
        }

        /// <summary>
        /// Attempts to re-set the DataSource on the grid to refresh the data binding.
        /// </summary>
        protected internal void InvalidateDataSource()
        {
            // we don't normally want to call set_DataSource if we have a server-side DataSource.  (Doing so will cause the control to lose its DataSourceID, 
            // see FlatDataBoundControl.DataSource setter).  This should cause us to lose datasource bindings.
            if (DataSource != null)
            {
                // Assigning the property to itself runs the setter. That invalidates the data
                // source object and raises OnDataPropertyChanged, so the data is rebound.
                DataSource = DataSource;
                return;
            }

            if (!string.IsNullOrEmpty(DataSourceID))
            {
                // uninitialize the databinding on the grid if we're using a datasource control,
                // so that during prerender we'll force a rebind to the datasource control.
                DataSourceID = DataSourceID;
            }
        }

        /// <summary>
        /// Gets or sets the runtime-defined ID of the data source control from which the data-bound control retrieves its list of data items.
        /// </summary>
        public override string DataSourceID
        {
            get { return base.DataSourceID; }
            set
            {
                // The data source object is invalidated here for the same reason as in the
                // DataSource setter.
                _dataSourceObjectValid = false;
                base.DataSourceID = value;
                OnDataPropertyChanged();
            }
        }

        void IDataBoundControl.ClearDataItems()
        {
            ClearDataItems();
        }

        /// <summary>
        /// Emptys the control out if it is a data bound control.
        /// </summary>
        protected virtual void ClearDataItems()
        {
            return;
        }

        DataSourceSelectArguments IDataBoundControl.CreateDataSourceSelectArguments()
        {
            return CreateDataSourceSelectArguments();
        }

        /// <summary>
        /// Creates a new instance of DataSourceSelectArguments.
        /// </summary>
        protected override DataSourceSelectArguments CreateDataSourceSelectArguments()
        {
            return new DataSourceSelectArguments();
        }

        /// <summary>
        /// Returns an Item collection specific to the derived control.
        /// </summary>
        protected internal virtual ObjectCollection CreateItemsCollection(CollectionUIObject item)
        {
            return null;
        }

        /// <summary>
        /// Creates a new instance of DataBindingManager for the given control.
        /// </summary>
        protected virtual DataBindingManager CreateDataBindingManager(WebControl control)
        {
            return null;
        }

        /// <summary>
        /// Creates a new instance of ItemBase base that is specific to the derived control.
        /// </summary>
        protected internal virtual CollectionUIObject CreateItem()
        {
            return null;
        }

        /// <summary>
        /// Gets or sets a string that represents one or more comma separated field names that determine unique rows.
        /// </summary>
        [PersistenceIgnore]
        [LocalizedDescription("LD_WDG_P_DataKeyFields")]
        [Editor("Infragistics.Web.UI.Design.SchemaDropDownUITypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [LocalizedCategory("LC_Data")]
        [DefaultValue("")]
        public virtual string DataKeyFields
        {
            get { return _dataKeyFields; }
            set { _dataKeyFields = value; }
        }


        private string _dataKeyFields = string.Empty;

        [NotifyParentProperty(true)]
        private DataSourceObject DataSourceObjectInternal
        {
            get
            {
                // The object is created with no source. GetDataSourceObject assigns the source
                // later. This lets callers reach the object before any data source exists.
                if (_dataSourceObject == null)
                {
                    // we may need to pass through before we have a DataSource object
                    _dataSourceObject = CreateDataSourceObject(null);
                }
                return _dataSourceObject;
            }
            set { _dataSourceObject = value; }
        }

        private bool HasDataSource
        {
            get { return DataSource != null || !string.IsNullOrEmpty(DataSourceID); }
        }

        private bool HasDataSourceObject
        {
            get { return _dataSourceObject != null; }
        }
        /// <summary>
        /// Returns the data source.  This works if the <see cref="DataBoundControl.DataSourceID"/> is specified.  When the <see cref="DataSource"/> property is set, this method will return null.
        /// </summary>
        protected override IDataSource GetDataSource()
        {
            // When DataSource is set, null is returned so that the base class does not treat it as
            // a data source control.
            if (DataSource != null)
                return null;

            // This call is made only for its side effect: it builds or refreshes the data source
            // object and its column listing even when the base lookup below returns null.
            GetDataSourceObject();  // this call updates the DataSourceObject column listing as a side-effect

            return base.GetDataSource();    // this may be null so we need to create the column listing separately above.
        }

        internal IDataSource GetDataSourceControl()
        {
            if (!string.IsNullOrEmpty(DataSourceID))
                return base.GetDataSource();
            else
                return null;
        }

        /// <summary>
        /// Returns the data view that is retrieved from calling <see cref="FlatDataBoundControl.GetDataView"/>.
        /// </summary>
        protected override DataSourceView GetData()
        {
            return GetDataView();
        }

        /// <summary>
        /// Gets the <see cref="DataSourceObject"/> wrapped by this datasource.  <see cref="FlatDataBoundControl.DataSource"/> must be set.
        /// </summary>
        /// <returns>A data source object.</returns>
        protected virtual IDataSource GetDataSourceObject()
        {
            return GetDataSourceObject(true);
        }

        /// <summary>
        /// Gets the DataSourceObject built around this DataSource/DataSourceID.
        /// </summary>
        protected virtual IDataSource GetDataSourceObject(bool designModeCheck)
        {
            // In the designer the base data source control is returned directly, without building
            // a data source object. An HttpException, for example from a DataSourceID that cannot
            // be resolved at design time, gives null instead of an error.
            if (designModeCheck && DesignMode)
            {
                try
                {
                    return base.GetDataSource();
                }
                catch (HttpException)
                {
                    return null;
                }
            }

            // The data source object is rebuilt only when it has been invalidated. The DataSource
            // and DataSourceID setters invalidate it, and LoadViewState marks it valid. When it is
            // still valid, the cached object and its views are reused.
            if (DataSourceObjectInternal == null || !_dataSourceObjectValid)
            {
                IDataSource ds = null;
                // A DataSource object takes precedence. The data source control named by
                // DataSourceID is looked up only when DataSource is null. If neither gives a
                // source, null is returned and the object stays invalid.
                if (DataSource == null)
                {
                    ds = base.GetDataSource();
                    if (ds == null && DataSource == null)
                    {
                        return null;
                    }
                }

                // The flags and unbound collections are copied onto the object before its
                // DataSource is assigned, so the new source is wrapped with the current settings.
                // Reading UnboundValues and UnboundFields here creates them if they are missing,
                // so the object never receives null for them.
                DataSourceObjectInternal.EnableDataSummarization = EnableDataSummarization;
                DataSourceObjectInternal.RequireSortableCollection = RequireSortableCollection;
                DataSourceObjectInternal.RequireFilterableCollection = RequireFilterableCollection;
                DataSourceObjectInternal.UnboundValues = UnboundValues;
                DataSourceObjectInternal.UnboundFields = UnboundFields;
                DataSourceObjectInternal.DataSource = ds == null ? DataSource : ds;
                _dataSourceObjectValid = true;
            }
            if (_dataSourceObjectValid)
                return DataSourceObjectInternal;
            else
                return null;
        }

        /// <summary>
        /// This returns a new instance of DataSourceObject.  You can override this to specify a DataSourceObject that does not derive from DataSourceObjectBase.
        /// </summary>
        protected virtual DataSourceObject CreateDataSourceObject(object dataSource)
        {
            DataSourceObject dso = new DataSourceObject(this, dataSource);
            // The new object joins view state tracking if the control already tracks it, for the
            // same reason as the unbound fields.
            if (IsTrackingViewState) ((IStateManager)dso).TrackViewState();
            return dso;
        }

        /// <summary>
        /// Retrieves the data from the current data source or returns the data stored from bound values.
        /// </summary>
        public virtual DataSourceObjectView GetDataView()
        {
            DataSourceObject dso;
            // In the designer, DataSource is used only if it is already a DataSourceObject. No
            // object is built around other sources there.
            if (this.DesignMode == true)
            {
                dso = this.DataSource as DataSourceObject;
            }
            else
            {
                dso = GetDataSourceObject() as DataSourceObject;
            }
            
            if (dso != null)
            {
                // The view is chosen by DataMember. The result is null if the view returned is not
                // a DataSourceObjectView.
                return dso.GetView(DataMember) as DataSourceObjectView;
            }

            return null;
        }

        /// <summary>
        /// Overrides OnDataSourceViewChanged.
        /// </summary>
        protected override void OnDataSourceViewChanged(object sender, EventArgs e)
        {
            // do nothing for now
            base.OnDataSourceViewChanged(sender, e);
        }

        /// <summary>
        /// Ensurees that the data is bound.
        /// </summary>
        protected override void EnsureDataBound()
        {
            // When a DataSource object is set and a rebind is pending, the control rebinds
            // directly. Otherwise the base logic decides, which covers binding to a data source
            // control.
            if (RequiresDataBinding && DataSource != null)
            {
                // call datacontrol base DataBind which will re-evaluate the PreRender bind status.
                DataBind();
            }
            else base.EnsureDataBound();
        }

        /// <summary>
        /// Renders inner contents to the provided <see cref="HtmlTextWriter"/> object.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            this.RunBot.HandleRenderContents(writer, Renderer);
        }

        /// <summary>
        /// Creates the child controls and ensures that the templates are created.
        /// </summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            EnsureTemplates();
        }

        /// <summary>
        /// Renders the control to the provided <see cref="HtmlTextWriter"/> object.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            // Only the contents are written here, followed by the client descriptors. No outer tag
            // is written by this override, so the RunBot and the renderer produce all of the
            // markup.
            RenderContents(writer);
            // Descriptors are registered after the markup has been written.
            this.RunBot.RegisterScriptDescriptors();
        }

        /// <summary>
        /// Ensures that the templates are recreated.
        /// </summary>
        public virtual void EnsureTemplates()
        {

        }

        /// <summary>
        /// Clears the templates and disposes them of contents.
        /// </summary>
        public virtual void ClearTemplates()
        {

        }

        /// <summary>
        /// A control that only contains Templates as its child controls.  This control is created on-demand.
        /// </summary>
        protected internal virtual System.Web.UI.Control TemplateContainerControl
        {
            get
            {
                // The container is created on first use, added to Controls, and given the fixed ID
                // "Templates". Template children are therefore named under this control.
                if (_templateControl == null)
                {
                    _templateControl = new System.Web.UI.Control();
                    _templateControl.ID = "Templates";
                    Controls.Add(_templateControl);
                }

                return _templateControl;
            }
        }

        protected internal void ResetTemplateContainer()
        {
            // The container is emptied, detached and forgotten, so the next read of
            // TemplateContainerControl creates a fresh one.
            if (_templateControl != null)
            {
                _templateControl.Controls.Clear();
                this.Controls.Remove(_templateControl);
                _templateControl = null;
            }
        }

        /// <summary>
        /// Enables the DataViewState as part of the ControlState.
        /// </summary>
        protected internal virtual bool EnableDataViewStateInternal
        {
            get
            {
                // The flag is not set by default, so it reads as false and the data source
                // object's state is not saved.
                object dataViewState = ViewState["EnableDataViewState"];
                if (dataViewState == null) return false;
                return (bool)dataViewState;
            }
            set { ViewState["EnableDataViewState"] = value; }
        }

        /// <summary>
        /// Saves the current view state of the page.
        /// </summary>
        /// <returns>An ArrayList object containing the state information.</returns>
        protected override object SaveViewState()
        {
            // DataKeyFields is copied into ViewState before base.SaveViewState runs, so it travels
            // inside slot 0. LoadViewState reads it back from there right after restoring the base
            // state.
            ViewState["_dataKeyFields"] = DataKeyFields;
            this.RunBot.HandleSaveViewState();
            // The order of this list is the contract with LoadViewState, which reads it by
            // position: 0 base state, 1 client events, 2 RunBot, 3 control style, 4 data source
            // object, 5 unbound values, 6 unbound fields. Adding, removing or reordering an entry
            // means changing both methods together. Empty slots are stored as null so that
            // positions never shift.
            return new ArrayList(5) {
				base.SaveViewState(),
				(!this.RunBot.HasClientEvents) ? null : ((IStateManager)this.RunBot.ClientEvents).SaveViewState(),
				((IStateManager)this.RunBot).SaveViewState(),
				((IStateManager)this.ControlStyle).SaveViewState(),
				((HasDataSource || (Page != null && Page.IsPostBack && HasDataSourceObject)) && EnableDataViewStateInternal) ? ((IStateManager)DataSourceObjectInternal).SaveViewState() : null,
				(GetDataView() != null && GetDataView().UnboundValues != null ? GetDataView().UnboundValues : null),
				(_unboundFields != null) ? ((IStateManager)_unboundFields).SaveViewState() : null
			};
        }

        /// <summary>
        /// Loads an object and uses it to initialize the ViewState.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            // On a postback, state changes are allowed again only once view state is being loaded.
            // The constructor turns them off. On a first request OnInit turns them back on
            // instead.
            if (Page != null && Page.IsPostBack)
                AppSettings.AllowStateChanges = true;

            ArrayList savedStateArray = savedState as ArrayList;
            // Anything other than the positional list written by SaveViewState is ignored. A list
            // of one entry would hold only base state, so nothing is restored from it.
            if (savedStateArray != null && savedStateArray.Count > 1)
            {
                base.LoadViewState(savedStateArray[0]);
                // This assumes SaveViewState stored the key fields. The key is always written
                // there, so on a postback from this control it is present. The default value is an
                // empty string, which still converts.
                DataKeyFields = this.ViewState["_dataKeyFields"].ToString();

                if (savedStateArray[1] != null)
                {
                    ClientEventsBase ctEvents = this.GetClientEventsObject();
                    if (ctEvents != null)
                    {
                        ((IStateManager)ctEvents).LoadViewState(savedStateArray[1]);
                    }
                }
                if (savedStateArray[2] != null)
                {
                    ((IStateManager)this.RunBot).LoadViewState(savedStateArray[2]);
                }
                if (savedStateArray[3] != null)
                {
                    ((IStateManager)this.ControlStyle).LoadViewState(savedStateArray[3]);
                }
                // The data source object's state is present only when EnableDataViewStateInternal
                // was true and a data source existed when the state was saved.
                if (savedStateArray[4] != null)
                {
                    ((IStateManager)DataSourceObjectInternal).LoadViewState(savedStateArray[4]);
                    // Marking the object valid here stops GetDataSourceObject from rebuilding it
                    // from DataSource or DataSourceID. The restored view is used as it is until
                    // one of those properties is set again.
                    _dataSourceObjectValid = true;  // we're not going to reevalute dataSource from below.
                }

                // This is assigned without a null check. A null slot clears the unbound values,
                // and the next read of UnboundValues creates an empty table.
                _unboundValues = (System.Collections.Hashtable)savedStateArray[5];

                // The field collection is created through the UnboundFields getter, so it starts
                // tracking view state if tracking is already on.
                if (savedStateArray[6] != null)
                    ((IStateManager)UnboundFields).LoadViewState(savedStateArray[6]);
            }
        }

        /// <summary>
        /// Enables viewstate tracking at the Data level.
        /// </summary>
        protected override void TrackViewState()
        {
            base.TrackViewState();
            // Client events are created here if the control supports them, so they track from the
            // start. Otherwise the RunBot's client events are left alone.
            ClientEventsBase ctEvents = this.GetClientEventsObject();
            if (ctEvents != null)
            {
                ((IStateManager)this.RunBot.ClientEvents).TrackViewState();
            }
            ((IStateManager)this.RunBot).TrackViewState();
            ((IStateManager)this.ControlStyle).TrackViewState();
            // Only objects that already exist start tracking here. Objects created later start
            // tracking in their own creation paths.
            if (HasDataSourceObject)
            {
                ((IStateManager)DataSourceObjectInternal).TrackViewState();
            }
            if (_unboundFields != null)
            {
                ((IStateManager)UnboundFields).TrackViewState();
            }
        }

        /// <summary>
        /// Called when the Control.Init event occurs.
        /// </summary>
        /// <param name="e">An Event object that contains the event data.</param>
        protected override void OnInit(EventArgs e)
        {
            // On a first request state changes are allowed from Init onward. On a postback this
            // waits until LoadViewState.
            if (this.Page != null && !this.Page.IsPostBack)
                AppSettings.AllowStateChanges = true;

            base.OnInit(e);
            AppSettings.Initialize();
            StyleBot.HandleOnInit(this);
            this.RunBot.HandleOnInit(Context);

            EnsureTemplates();
        }
       
        /// <summary>
        /// Overrides the OnPreRender function.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            // Registering on every request makes sure LoadPostData is called on the next postback,
            // even when no form field carries this control's ID.
            if (Page != null)
                Page.RegisterRequiresPostBack(this);

            base.OnPreRender(e);

            // Register Script Controls to provide embedded JS during page combine
            if (AppSettings.IsPageScriptCombiningEnabled(this.Page))
            {
                IEnumerable<ScriptReference> scriptReferences = RunBot.GetScriptReferences();
                IEnumerable compositeScripts = null;
                PropertyInfo pi = ScriptManager.GetCurrent(this.Page).GetType().GetProperty("CompositeScript");
                if (pi != null) // only if it has the the new Composite Script property exposed.
                {
                    object compositeScript = pi.GetGetMethod().Invoke(ScriptManager.GetCurrent(this.Page), null);
                    compositeScripts = (IEnumerable)compositeScript.GetType().GetProperty("Scripts").GetGetMethod().Invoke(compositeScript, null);

                    List<string> scriptRefNames = new List<string>();
                    foreach (ScriptReference sr in compositeScripts)
                    {
                        scriptRefNames.Add(sr.Name);
                    }

                    // The composite script is set to send the loaded notification itself. Each
                    // reference added below has its own notification turned off.
                    compositeScript.GetType().GetProperty("NotifyScriptLoaded").GetSetMethod().Invoke(compositeScript, new object[] { true });

                    // Add our own
                    foreach (ScriptReference sr in scriptReferences)
                    {
                        // References are matched by name, so a script that is already in the
                        // composite is never added twice.
                        if (!scriptRefNames.Contains(sr.Name))
                        {
                            scriptRefNames.Add(sr.Name);

                            sr.NotifyScriptLoaded = false;
                            ((ScriptReferenceCollection)compositeScripts).Add(sr);
                        }
                    }

                    if (!DesignMode)
                    {
                        try
                        {
                            // GetCurrent returns null when the page has no ScriptManager. The
                            // resulting NullReferenceException is turned into a clearer
                            // InvalidOperationException. The same applies to the two branches
                            // below.
                            ScriptManager.GetCurrent(this.Page).RegisterScriptControl(this);
                            // Descriptors are registered here during prerender only in the
                            // combining branch. Render registers them again through RunBot.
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
                            ScriptManager.GetCurrent(this.Page).RegisterScriptControl(this);
                        }
                        catch (NullReferenceException)
                        {
							throw new InvalidOperationException(SR.GetString("EX_NoScriptManager"));
                        }
                    }
                }
            }
            else if (!DesignMode)
            {
                try
                {
                    ScriptManager.GetCurrent(this.Page).RegisterScriptControl(this);
                }
                catch (NullReferenceException)
                {
					throw new InvalidOperationException(SR.GetString("EX_NoScriptManager"));
                }
            }

            // Templates are ensured again after OnInit and CreateChildControls, so templates set
            // during load are created before rendering.
            EnsureTemplates();

            this.RunBot.HandlePreRender();
            StyleBot.HandlePreRender();
        }

        /// <summary>
        /// Gets the <see cref="StyleBot"/> that is being used by the control.
        /// </summary>
        protected StyleBot StyleBot
        {
            get { return this.RunBot.StyleBot; }
        }

        /// <summary>
        /// Called to create a new instance of ClientEventsBase.
        /// </summary>
        protected virtual ClientEventsBase CreateClientEvents()
        {
            return null;
        }

        /// <summary>
        /// Returns the client events object that is currently being used.
        /// </summary>
        protected ClientEventsBase GetClientEventsObject()
        {
            // The client events object is created on first request. If CreateClientEvents is not
            // overridden, this stays null.
            if (RunBot.ClientEvents == null)
            {
                RunBot.ClientEvents = CreateClientEvents();
            }
            return RunBot.ClientEvents;
        }


        #region SerializationBuddies

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeClientEvents()
        {
            // A client events object that is missing or empty is not serialized.
            return this.RunBot.HasClientEvents && !this.RunBot.ClientEvents.IsEmpty;
        }

        // serialization buddy for the designers.
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetClientEvents()
        {
            if (ShouldSerializeClientEvents())
            {
                this.RunBot.ClientEvents.Reset();
            }
        }
        #endregion
        #region Initializing support

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public RendererBase Renderer
        {
            get
            {
                if (_renderer == null)
                {
                    // The renderer is linked to this control, its RunBot and its StyleBot when it
                    // is created. A renderer assigned through the setter is used as it is, without
                    // this linking.
                    _renderer = CreateRenderer();
                    _renderer._control = this;
                    _renderer._runBot = RunBot;
                    _renderer._styleBot = StyleBot;
                }
                return _renderer;
            }
            set
            {
                _renderer = value;
            }
        }

        Control IControlMain.TemplateContainerControl { get { return TemplateContainerControl; } }

        bool IControlMain.IsTemplateContainerControlCreated { get { return _templateControl != null; } }



        #endregion Initializing support


        #region Supporting Objects

        /// <summary>
        /// Gets the RunBot used by the control.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual RunBot RunBot
        {
            // The RunBot is created lazily, and many properties forward to it. Reading any of
            // them, including during construction, creates it.
            get { if (_runBot == null) { _runBot = CreateRunBot(); } return _runBot; }
        }



        protected virtual RunBot CreateRunBot()
        {
            return new RunBot(this);
        }

        protected abstract RendererBase CreateRenderer();

        #endregion


        #region IPostBackDataHandler

        public bool LoadPostData(string postDataKey, System.Collections.Specialized.NameValueCollection postCollection)
        {
            return _runBot.HandleLoadPostData(postDataKey, postCollection);
        }

        public void RaisePostDataChangedEvent()
        {
            _runBot.HandleRaisePostDataChangedEvent();
        }


        #endregion IPostBackDataHandler


        #region IScriptControl

        /// <summary>
        /// Returns a collection of ScriptDescriptor.  This interface method is implemented by the RunBot which emits all the descriptor for all the underlying
        /// components of this control.
        /// </summary>
        /// <returns>A collection of ScriptDescriptor objects.</returns>
        public System.Collections.Generic.IEnumerable<ScriptDescriptor> GetScriptDescriptors()
        {
            // A single behavior descriptor is produced, keyed by ClientID. The RunBot fills in all
            // of its properties.
            ScriptBehaviorDescriptor descriptor = new ScriptBehaviorDescriptor("ExtenderBase", ClientID);
            descriptor.ID = ClientID;

            this.RunBot.PopulateScriptDescriptor(descriptor);
            yield return descriptor;
        }

        /// <summary>
        /// Gets a collection of references to the required client-side scripts.
        /// </summary>
        /// <returns>An enumerable set of ScriptReference objects.</returns>
        public System.Collections.Generic.IEnumerable<ScriptReference> GetScriptReferences()
        {
            return this.RunBot.GetScriptReferences();
        }

        #endregion IScriptControl

        #region IControlCallback

        /// <summary>
        /// Gets or sets a value that determines whether the AJAX view state is enabled.
        /// </summary>
        [PersistenceIgnore]
        [LocalizedDescription("LD_IControlCallback_P_EnableAjaxViewState")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(true)]
        public bool EnableAjaxViewState
        {
            // If the value has never been set, the RunBot returns true, which matches
            // DefaultValue.
            get { return (bool)this.RunBot.GetValue("AjaxViewStateID", true); }
            set { this.RunBot.SetValue("AjaxViewStateID", value); }
        }

        /// <summary>
        /// Returns a <see cref="CustomAJAXResponse"/> object that allows you to specify extra information to be sent to the client during the current page request.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public CustomAJAXResponse CustomAJAXResponse
        {
            get { return this.RunBot.CustomAJAXResponse; }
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
            this.RunBot.HandleRaiseCallbackEvent(argument);
        }

        /// <summary>
        /// Finalize instantiation of the callback processor object.
        /// </summary>
        protected virtual void CallbackCreated(CallbackObject callbackObject)
        {
        }

        /// <summary>
        /// Render the HTML that will be returned to the Callback initiator.
        /// </summary>
        protected virtual void CallbackRender(CallbackObject callbackObject)
        {
        }

        #endregion

        #region IUltraLicensedComponent Members

        /// <summary>
        /// Disposes any data/unamanged resources related to the license.
        /// </summary>
        public override void Dispose()
        {
            // The license is released once and then set to null, so calling Dispose again skips
            // it.
            if (this.license != null)
            {
                license.Dispose();
                license = null;
            }
            base.Dispose();
        }

        UltraLicense IUltraLicensedComponent.License
        {
            get { return license; }
        }

        #endregion

        #region Internal members

        /// <summary>
        /// Gets the width of the control.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public Unit WidthOfControl
        {
            get { return this.RunBot.WidthOfControl; }
        }

        /// <summary>
        /// Gets the height of the control.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public Unit HeightOfControl
        {
            get { return this.RunBot.HeightOfControl; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        internal bool IsDesignMode
        {
            get { return DesignMode; }
        }
        #endregion
        #region OptimizeCS

        /// <summary>
        /// Gets or sets a value indicating whether when Cross Page Postback is used and serializing of the control's viewstate 
        /// the control should decide the optimal way of restoring the collections after the post back.
        /// When true, the control will serialize only the minimum amount of data needed to restore new collections instances after the postback is fired.
        /// If the collections need to have their contents changed then the page developer should handle the postback and restore them manually. 
        /// </summary>
        [Browsable(false)]
        [PersistenceIgnore()]
        [DefaultValue(true)]
        public virtual bool OptimizeCollectionsState
        {
            // If the value has never been set, the RunBot returns true, which matches
            // DefaultValue.
            get { return (bool)this.RunBot.GetValue("scstovs", true); }
            set { this.RunBot.SetValue("scstovs", value); }
        }

        /// <summary>
        /// Returns a value that determines if this control supports the OptimizeCollectionsState mode
        /// </summary>
        protected internal virtual bool IsOptimizeCollectionsStateSupported
        {
            get
            {
                return false;
            }
        }
        #endregion //OptimizeCS
        #region IContolMain

        /// <summary>
        /// Gets or sets a value that determines if the control should render embedded JavaScript.
        /// </summary>
        [PersistenceIgnore]
        [DefaultValue(true)]
        [LocalizedDescription("CM_P_EnableEmbeddedJavaScript")]
        public virtual bool EnableEmbeddedJavaScript
        {
            get { return RunBot.EnableEmbeddedJavaScript; }
            set { RunBot.EnableEmbeddedJavaScript = value; }
        }

        public override bool Enabled
        {
            get
            {
                // The control reports itself enabled only when its own flag is set and the RunBot
                // reports that its parent is enabled. The setter changes only the control's own
                // flag.
                return base.Enabled && RunBot.ParentEnabled;
            }
            set
            {
                base.Enabled = value;
            }
        }

        #endregion
        #region Cross Site Scripting Support
        /// <summary>
        /// A semi-colon separated list of well known field names for which to disable XSS checking
        /// </summary>
        [LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_ControlMain_P_InsecureSubmitTokens")]
        [DefaultValue("")]
        [Editor("Infragistics.Web.UI.Design.StringListWithPipesUITypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        public string InsecureSubmitTokensAsString
        {
            get { return this.RunBot.InsecureSubmitTokensAsString; }
            set { this.RunBot.InsecureSubmitTokensAsString = value; }
        }

        /// <summary>
        /// A string list of well known field names for which to disable XSS checking
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string[] InsecureSubmitTokens
        {
            get { return this.RunBot.InsecureSubmitTokens; }
            set { this.RunBot.InsecureSubmitTokens = value; }
        }
        #endregion
    }
}
