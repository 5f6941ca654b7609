using Infragistics.Web.UI.Framework.AppStyling;
using Infragistics.Web.UI.LayoutControls;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Reflection;
using System.Linq;
using Color = System.Drawing.Color;

namespace Infragistics.Web.UI.Framework
{
    public class RunBot : UIObject, IProvideAppStyling, IClientState
    {
        #region fields

        private bool _xhtmlRendering;
        private Control _control;
        private IControlMain _controlMain;
        private UserAgent _userAgent;
        private StyleBot _styleBot;
        private List<Pair> _eventList;
        private bool _loadViewStateCalled;
        internal bool _deferLoadPostDataProcessing;
        private CallbackObject _callbackObject;
        private string _xAttributeHash;
        private int _xAttributeCounter;
        private string _xAttributeOldID;
        private bool _isControlVisible;
        private bool _widthHeightOnceCalculated;
        private AjaxIndicator _ajaxIndicator;
        private CustomAJAXResponse _customAJAXResponse;
        private static JavaScriptSerializer _jsSerializer;
        private StringBuilder _builder;
        private bool _scriptDescriptorsRegistered;
        internal ClientEventsBase _clientEvents;
        internal bool _loadClientDataCalled;
        private bool _isCallback;
        private bool _viewStateEnabled;
        private Unit _widthOfControl = Unit.Empty;
        private Unit _heightOfControl = Unit.Empty;
        private bool _enableAjaxCallbacks = true;
        private StringBuilder _attrBuilder = new StringBuilder(128);

        #endregion fields

        #region constructors

        private RunBot()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="controlMain"></param>
        public RunBot(IControlMain controlMain)
        {
            this._control = controlMain as Control;
            this._controlMain = controlMain;
        }

        #endregion constructors

        #region internal static

        internal static JavaScriptSerializer JavaScriptSerializer
        {
            get
            {
                // The shared serializer is created lazily without locking, so concurrent first
                // calls may each create one instance.
                if (_jsSerializer == null)
                {
                    _jsSerializer = new JavaScriptSerializer();
                }
                return _jsSerializer;
            }
        }

        #endregion internal static

        #region protected internal

        /// <summary>
        /// 
        /// </summary>
        protected internal StyleBot StyleBot
        {
            get
            {
                if (_styleBot == null)
                {
                    _styleBot = CreateStyleBot();
                }
                return _styleBot;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        protected virtual StyleBot CreateStyleBot()
        {
            return new StyleBot(Control, this);
        }

        /// <summary>
        /// 
        /// </summary>
        protected Control Control
        {
            get
            {
                return this._control;
            }
        }

        internal IControlMain ControlMain
        {
            get
            {
                return this._controlMain;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public UserAgent UserAgent
        {
            get
            {
                if (this._userAgent == null)
                {
                    this._userAgent = new UserAgent();
                }
                return this._userAgent;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool DesignMode
        {
            get
            {
                // Design mode is inferred from the absence of an HTTP context.
                return HttpContext.Current == null;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual void HandleOnInit(HttpContext context)
        {
            if (context != null && context.Request != null && _control.Page != null)
            {
                // Client state is posted back in a hidden form field named after the control's
                // ClientID with the "_clientState" suffix, so the key has to match what the client
                // script writes.
                string state = context.Request.Form[_control.ClientID + "_clientState"];
                string insecureSubmitTokens = InsecureSubmitTokensAsString;
                if (insecureSubmitTokens.Length > 0 && !string.IsNullOrEmpty(state))
                {
                    string[] tokens = insecureSubmitTokens.ToLowerInvariant().Split('|');
                    string stateLower = state.ToLowerInvariant();
                    // The tokens are checked from last to first. The loop stops as soon as one
                    // token matches, because state is then null and no further check is needed.
                    int i = tokens.Length;
                    while (--i >= 0 && null != state)
                    {
                        // A token cannot hold a literal pipe, because the stored list is split on
                        // '|'. A pipe inside a token is written as "&pipe;" and restored here
                        // before matching. For example, the stored list "a&pipe;b|c" yields the
                        // tokens "a|b" and "c".
                        string token = tokens[i].Replace("&pipe;", "|");
                        // Matching is a case-insensitive substring test: both the tokens and the
                        // state were lowered with the invariant culture. An empty token, such as
                        // one made by "a||b", is skipped, since it would otherwise match every
                        // state.
                        if (token.Length > 0 && stateLower.IndexOf(token) >= 0)
                        {
                            // When blocked content is found, the whole posted state is dropped
                            // rather than cleaned, so no part of it reaches LoadClientState.
                            state = null;
                        }
                    }
                }

                if (state != null)
                {
                    state = state.Trim();
                    int l = state.Length;
                    // State that does not begin with '[' is accepted only in the form
                    // "prefix||[...]". Everything up to and including the first "||" is removed,
                    // and the rest must be a JSON array.
                    if (l > 0 && state[0] != '[')
                    {
                        int idx = state.IndexOf("||");
                        if (idx < 0)
                        {
                            // looks like non-serialized string.. drop it
                            state = null;
                        }
                        else
                        {
                            state = state.Substring(idx + 2);
                            l = state.Length;
                            // The remainder must start with '[' and have at least two characters,
                            // so "[]" is the shortest value that is kept.
                            if (state.IndexOf('[') != 0 || l < 2)
                            {
                                // not an array
                                state = null;
                            }
                        }
                    }
                    // The trailing-comma trim only runs on strings longer than five characters.
                    // Trim(',') also strips any leading commas, but the value starts with '['
                    // here, so only trailing commas are affected.
                    if (null != state && l > 5 && state[l - 1] == ',')
                    {
                        // unserializer bug in asp.net fails on dangling comma
                        state = state.Trim(',');
                    }

                    JavaScriptSerializer jss = new JavaScriptSerializer();

                    // DeserializeObject returns object[] for a JSON array. Any other result, such
                    // as a dictionary or a scalar, is ignored, and LoadClientState is not called.
                    object n = null == state ? null : jss.DeserializeObject(state);
                    if (null != n && n is object[])
                    {
                        object[] st = n as object[];
                        this.LoadClientState(st);
                    }
                }

                // The partial-page callback argument comes from a form field named "__IGCallback_"
                // plus the ClientID. It is only forwarded when the control implements
                // IControlCallback, and it is forwarded during OnInit, before post data is loaded.
                string callback = context.Request.Form["__IGCallback_" + _control.ClientID];
                if (callback != null && _control is IControlCallback)
                {
                    ((IControlCallback)_control).RaiseCallbackEvent(callback);
                }
            }
            // Visibility is reset on every init and set again only by HandlePreRender.
            // HandleSaveViewState relies on this: a control that never reached PreRender still
            // gets its client state saved to view state.
            _isControlVisible = false;
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual void HandlePreRender()
        {
            _isControlVisible = true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="renderer"></param>
        public void HandleRenderContents(HtmlTextWriter writer, RendererBase renderer)
        {
            CalculateWidthHeight();

            // X-attribute hashes are not set up in design mode, so markers fall back to plain
            // attributes in the designer.
            if (!DesignMode)
                InitializeXAttributes();

            if (renderer == null)
                return;

            // HandleInitRender may return a different writer, and that writer must be used for the
            // rest of the render.
            writer = StyleBot.HandleInitRender( writer );
            StyleBot.HandleRender(writer);

            renderer.RenderContents(writer);

            StyleBot.HandlePostRender2();

        }

        #endregion protected internal

        #region public

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public Control CreateTemplateContainerControl()
        {
            Control control = new Control();
            // The ID "Templates" has to stay as it is.
            control.ID = "Templates"; //this ID here is important for EnhancedControlCollection. Since this is a hierarchical data bound control, we dont want to remove all the dataItem rows from this control, specially if it goes to design mode, since we would end up with nothing on the control in the designer
            this._control.Controls.Add(control);
            return control;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="descriptor"></param>
        protected internal virtual void PopulateScriptDescriptor(ScriptBehaviorDescriptor descriptor)
        {
            // populate the clientobject descriptor
            if (this._builder == null)
            {
                // The cached builder means the client state is serialised only once, even if
                // descriptors are populated more than once.
                this._builder = new StringBuilder();
                WriteClientState(this._builder);
            }
            // The client-rendering script type reads "clientbindingprops" and the normal one reads
            // "props". The property payload is built once and reused for both cases.
            if (this.ControlMain is ISupportClientRendering && ((ISupportClientRendering)this.ControlMain).EnableClientRendering)
            {
                descriptor.AddScriptProperty("clientbindingprops", this._builder.ToString()); // client rendering specific scriptcontrol type uses this
            }
            else
            {
                descriptor.AddScriptProperty("props", this._builder.ToString()); // IGShared.IGClientPropertyHolder uses this
            }
        }

        /// <summary>
        /// Returns an enumeration of ScriptReference objects that are to be included when rendering client-side script.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<ScriptReference> GetScriptReferences()
        {
            List<ScriptReference> scriptReferences = new List<ScriptReference>();

            // make sure the control allows it..
            if (this.EnableEmbeddedJavaScript == false)
            {
                return scriptReferences;
            }

            bool useDebugScripts = FrameworkAssemblyRef.IsDebug;

            // The separate debug scripts are used only when CDN is off, because CDN combining
            // cannot embed scripts selectively.
            if (useDebugScripts && AppSettings.IsCdnEnabled(this.Control.Page) == false)
            {
                // The cdn script combining code doesn't support selectively embedding script,
                // so this will only work if cdn isn't enabled       
                scriptReferences.Add(this.ResolveScriptReference("Infragistics.Web.UI.Scripts", string.Empty, "0_igControlMain.js"));
                scriptReferences.Add(this.ResolveScriptReference("Infragistics.Web.UI.Scripts", string.Empty, "2_igCollections.js"));
                scriptReferences.Add(this.ResolveScriptReference("Infragistics.Web.UI.Scripts", string.Empty, "3_igUIBehaviors.js"));
                scriptReferences.Add(this.ResolveScriptReference("Infragistics.Web.UI.Scripts", string.Empty, "4_igEnums.js"));
                scriptReferences.Add(this.ResolveScriptReference("Infragistics.Web.UI.Scripts", string.Empty, "5_igObjects.js"));
                scriptReferences.Add(this.ResolveScriptReference("Infragistics.Web.UI.Scripts", string.Empty, "7_igClientStateManager.js"));
                scriptReferences.Add(this.ResolveScriptReference("Infragistics.Web.UI.Scripts", string.Empty, "8_igCallback.js"));
                scriptReferences.Add(this.ResolveScriptReference("Infragistics.Web.UI.Scripts", string.Empty, "9_igPropertyManagers.js"));

                scriptReferences.Add(this.ResolveScriptReference("Infragistics.Web.UI.Scripts", string.Empty, "1_igControlMainClientBinding.js"));

                scriptReferences.Add(this.ResolveScriptReference("Infragistics.Web.UI.Scripts", string.Empty, "6_igObjectsClientBinding.js"));
            }
            else
            {
                // The core scripts are still resolved from the Scripts_obf resource path.
                scriptReferences.Add(this.ResolveScriptReference(string.Empty, "Infragistics.Web.UI.Scripts_obf", "igCore.js"));
            }

            // Derived controls add their own scripts after the core ones, so the core scripts load
            // first.
            RegisterScripts(scriptReferences);

            return scriptReferences;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="assemblyName"></param>
        /// <param name="refName"></param>
        /// <returns></returns>
        protected ScriptReference GetScriptReference(string assemblyName, string refName)
        {
            return new ScriptReference { Assembly = assemblyName, Name = refName };
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="scriptReferences"></param>
        protected virtual void RegisterScripts(List<ScriptReference> scriptReferences)
        {
        }

        /// <summary>
        /// Returns a ScriptReference depending on whether the AJAX library is referenced locally or not.
        /// Locally resources are prefixed with their full namespace; if the path is referenced via a
        /// path, then all resources are combined together in one file by default that is added only once.
        /// </summary>
        /// <param name="instance">
        /// Can either be an ObjectBase or Control instance; i.e. wherever AjaxScriptingUtility is accessed from
        /// Note: For a control, that could be a UserControl in another assembly that doesn't have direct
        /// access to the AjaxScriptingUtility or JSRegistry.
        ///</param>
        /// <param name="debugResourceFolder">The resource folder when running in debug mode, i.e. Infragistics.Web.UI.Scripts</param>
        /// <param name="releaseResourceFolder">The resource folder when not running in debug mode, i.e. Infragistics.Web.UI.Scripts_obf</param>
        /// <param name="name">The resource name, i.e. igLayout.js</param>
        /// <returns></returns>
        protected internal ScriptReference ResolveScriptReference(
            object instance,
            string debugResourceFolder,
            string releaseResourceFolder,
            string name)
        {
            ScriptReference scriptReference;

            // Check for a local (file) JavaScript path
            string javaScriptPath = AppSettings.ResolveJavaScriptPath(
                this.Control.Page );

            // A configured local script path takes precedence over embedded resources. With CDN
            // combining enabled, every reference points to the same combined file.
            if (!string.IsNullOrEmpty(javaScriptPath))
            {
                scriptReference = new ScriptReference();

                // Make sure path terminates with /
                if (!javaScriptPath.EndsWith("/") && !javaScriptPath.EndsWith("\\"))
                    javaScriptPath += "/";

                // resource is local: combine collected scripts from this vendor,
                // just name single file in path
                if ( AppSettings.IsCdnScriptCombiningEnabled( this.Control.Page ) )
                    scriptReference.Path = javaScriptPath + AppSettings.CombinedCDNScriptName;
                else
                    scriptReference.Path = javaScriptPath + name;

                return scriptReference;
            }

            return this.GetScriptReference(
                typeof(RunBot).Assembly.FullName,
                ( FrameworkAssemblyRef.IsDebug ? debugResourceFolder + "." + name : releaseResourceFolder + "." + name ) );

        }

        /// <summary>
        /// Convenience method that simply calls ResolveScriptReference passing this as the instance parameter.
        /// </summary>
        /// <param name="debugResourceFolder"></param>
        /// <param name="releaseResourceFolder"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        protected internal ScriptReference ResolveScriptReference(
            string debugResourceFolder,
            string releaseResourceFolder,
            string name)
        {
            return this.ResolveScriptReference(this,
                debugResourceFolder,
                releaseResourceFolder,
                name);
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual void RegisterScriptDescriptors()
        {
            Page page = null;
            // Descriptors are registered at most once per instance, and never at design time when
            // there is no HttpContext.
            if (!this._scriptDescriptorsRegistered && HttpContext.Current != null)
            {
                page = this.Control.Page;
            }
            // With page script combining enabled, nothing is registered here and the registered
            // flag stays false.
            if (page != null && !AppSettings.IsPageScriptCombiningEnabled(page))
            {
                // A ScriptManager must be on the page, and the control must implement
                // IScriptControl.
                System.Web.UI.ScriptManager.GetCurrent(page).RegisterScriptDescriptors((System.Web.UI.IScriptControl)this.Control);
                _scriptDescriptorsRegistered = true;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="item"></param>
        /// <param name="template"></param>
        public virtual void InstantiateTemplate(ControlObject item, ITemplate template)
        {
            // Renders the template one time to produce viewable markup in the designer, the remove any controls from prior instantiations.
            if (item != null && template != null)
            {
                item.TemplateContainer.Controls.Clear();

                // The container ID is derived from the item's address, with dots replaced by
                // underscores. For example, "0.2" becomes "tmpl0_2".
                item.TemplateContainer.ID = "tmpl"+item.FullAddress.Replace('.','_');

                template.InstantiateIn(item.TemplateContainer);
                item.Controls.Add(item.TemplateContainer);
            }
            else
            {
                if (item.HasTemplate)
                {
                    item.TemplateContainer.Controls.Clear();
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="item"></param>
        /// <param name="template"></param>
        public virtual void InstantiateTemplate(IUIObject item, ITemplate template)
        {
            this.InstantiateTemplate(
                (ITemplatedObject)item,
                template,
                item.FullAddress.Replace(
                    '.',
                    '_'));
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="item"></param>
        /// <param name="template"></param>
        /// <param name="templateContainerID"></param>
        public virtual void InstantiateTemplate(ITemplatedObject item, ITemplate template, string templateContainerID)
        {
            // Renders the template one time to produce viewable markup in the designer, the remove any controls from prior instantiations.
            if (item != null && template != null)
            {
                // clean up any previous container and knock it out first
                ControlCollection cc = _controlMain.IsTemplateContainerControlCreated ? _controlMain.TemplateContainerControl.Controls : null;
                int i = cc == null ? 0 : cc.Count;
                ControlCollection cci = null;
                while (i-- > 0)
                {
                    if (cc[i].ID == templateContainerID)
                    {
                        if (cc[i].HasControls())
                        {
                            cci = cc[i].Controls;
                        }
                        cc.Remove(cc[i]);
                        break;
                    }
                }
                TemplateContainer tc = item.TemplateContainer;
                tc.Controls.Clear();
                tc.ID = templateContainerID;
                template.InstantiateIn(tc);
                TemplateInstantiated(tc);
                // TemplateInstantiated runs before the container is added to the tree, so a hook
                // can adjust control IDs first.
                _controlMain.TemplateContainerControl.Controls.Add(tc);
                if (cci != null)
                {
                    cc = tc.Controls;
                    int ci = cc.Count;
                    int ccc = cci.Count;
                    // Values are copied only when the new container has the same number of
                    // children with matching IDs in the same order. Any mismatch returns without
                    // copying anything.
                    if (ci == ccc)
                    {
                        while (ci-- > 0)
                        {
                            if (cc[ci].ID != cci[ci].ID) return;
                        }
                        // After the ID check, ci is -1, so this loop walks the children from 0
                        // upward. Only the checked state of CheckBoxes, the text of TextBoxes and
                        // the selected index of DropDownLists are carried over.
                        while ((ci+=1) < ccc)
                        {
                            if (cc[ci] is CheckBox && cci[ci] is CheckBox)
                            {
                                ((CheckBox)cc[ci]).Checked = ((CheckBox)cci[ci]).Checked;
                            }
                            else if (cc[ci] is TextBox && cci[ci] is TextBox)
                            {
                                ((TextBox)cc[ci]).Text = ((TextBox)cci[ci]).Text;
                            }
                            else if (cc[ci] is DropDownList && cci[ci] is DropDownList)
                            {
                                ((DropDownList)cc[ci]).SelectedIndex = ((DropDownList)cci[ci]).SelectedIndex;
                            }
                        }
                    }
                }
            }
            else
            {
                if (item.HasTemplate)
                {
                    item.TemplateContainer.Controls.Clear();
                }
            }
        }

        /// <summary>
        /// An interim hook for the control to handle control IDs, etc. Eventual plans are to use CompositeControls this way automagically
        /// </summary>
        protected virtual void TemplateInstantiated(TemplateContainer tc)
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="item"></param>
        /// <param name="control"></param>
        public void InstantiateTemplate(ITemplatedObject item, Control control)
        {
            // A control is not added twice. The container is attached to the template host only
            // the first time, while it still has no parent.
            if (item.TemplateContainer.Controls.IndexOf(control) == -1)
            {
                item.TemplateContainer.Controls.Add(control);
            }
            if (item.TemplateContainer.Parent == null)
            {
                _controlMain.TemplateContainerControl.Controls.Add(item.TemplateContainer);
            }
        }

        #endregion public

        #region protected

        /// <summary>
        /// 
        /// </summary>
        /// <param name="builder"></param>
        protected override void WriteAdditionalClientProperties(StringBuilder builder)
        {
            base.WriteAdditionalClientProperties(builder);

            // The client events are written as a separate array that follows the base properties.
            builder.Append(",[");

            // Moved this code to a helper method so derived classes can override it.
            this.WriteClientEvents(builder);

            builder.Append("]");
        }

        protected internal bool HasClientEvents
        {
            get { return null != this._clientEvents; }
        }

        protected internal ClientEventsBase ClientEvents {
            get { return _clientEvents; }
            set { _clientEvents = value; }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="builder"></param>
        protected virtual void WriteClientEvents(StringBuilder builder)
        {
            if (this.HasClientEvents)
            {
                this.ClientEvents.Render(builder);
            }
        }


        /// <summary>
        /// 
        /// </summary>
        protected virtual void ApplyControlState()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="postDataKey"></param>
        /// <param name="postCollection"></param>
        /// <returns></returns>
        protected internal virtual bool HandleLoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            this.LoadClientData();

            // _callbackObject is only set by HandleRaiseCallbackEvent, which runs during OnInit.
            // Only a callback request therefore replaces the page's render method with
            // RenderPageCallBack.
            if (this._callbackObject != null)
            {
                // callback!
                this.CallbackCreatedRecursive(this._callbackObject);

                // The page render delegate is swapped, so the normal page output is never sent for
                // a callback. RenderPageCallBack writes its own response and ends it.
                RenderMethod rm = new RenderMethod(RenderPageCallBack);
                this._control.Page.SetRenderMethodDelegate(rm);
            }
            return true;
        }


        /// <summary>
        /// 
        /// </summary>
        public virtual void LoadClientData()
        {
            // The guard makes LoadClientData run its work once per request, whether it is reached
            // from HandleLoadPostData or called directly. The flag is set after the block, so a
            // second call does nothing.
            if (!this._loadClientDataCalled)
            {
                if (this.CollectionData != null || HasOtherCollectionData())
                {
                    this.LoadClientCollections(this.CollectionData);
                }

                // The transaction lists are loaded even when there is no collection data,
                // since they may still include a collection.
                this._deferLoadPostDataProcessing = this.DeferLoadPostDataProcessing;
                // The defer flag is captured here so that HandleRaisePostDataChangedEvent later
                // applies the same transactions that were skipped now.
                this.LoadTransactionList(this._deferLoadPostDataProcessing);

                if (this.AdditionalClientState != null)
                {
                    this.PreLoadAdditionalClientState(this.AdditionalClientState);
                }
                // PreLoadAdditionalClientState always runs. LoadAdditionalClientState runs here
                // only when processing is not deferred; otherwise it runs later, in
                // HandleRaisePostDataChangedEvent.
                if (!this._deferLoadPostDataProcessing && this.AdditionalClientState != null)
                {
                    this.LoadAdditionalClientState(this.AdditionalClientState);
                }
            }
            this._loadClientDataCalled = true;
        }

        /// <summary>
        /// The control can override this to make the LoadClientCollection to get invoked because
        /// it has something to work on regardless of the CollectionData object. Specifically this
        /// was needed for the listview because it overrides the LoadClientCollections method
        /// and wants to work with a list of transactions even though it doesnt have any collection
        /// data.
        /// </summary>
        protected virtual bool HasOtherCollectionData()
        {
            return false;
        }

        /// <summary>
        /// Called prior to loading the postback transaction list and it is not being defered. The state
        /// provided is passed to the LoadAdditionalState implementation after the transactions are applied, or as a parameter
        /// to that function if the transactions are defered.
        /// </summary>
        /// <param name="state"></param>
        protected virtual void PreLoadAdditionalClientState( object state )
        {
            
        }

        public bool LoadViewStateCalled
        {
            get { return this._loadViewStateCalled; }
        }

        /// <summary>
        /// 
        /// </summary>
        protected internal List<Pair> EventList
        {
            get
            {
                if (this._eventList == null)
                {
                    this._eventList = new List<Pair>();
                }
                return this._eventList;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        protected internal virtual void HandleRaisePostDataChangedEvent()
        {
            // Deferred processing applies control state first and then the object and collection
            // transaction lists, in that order. Index 1 of TransactionLists holds the collection
            // transactions, so at least two entries are required.
            if (this._deferLoadPostDataProcessing)
            {
                this.ApplyControlState();
                if (this.TransactionLists != null && this.TransactionLists.Length >= 2)
                {
                    this.LoadClientObjectsTransactionList();
                    this.LoadClientCollectionsTransactionList(this.TransactionLists[1] as object[]);
                }

                if (this.AdditionalClientState != null)
                {
                    this.LoadAdditionalClientState(this.AdditionalClientState);
                }
            }
            // The change event is raised in every case, after any deferred state has been applied,
            // so handlers see the final values.
            this.RaisePostDataChangedEvent();
        }

        /// <summary>
        /// 
        /// </summary>
        protected virtual void RaisePostDataChangedEvent()
        {
        }

        /// <summary>
        /// 
        /// </summary>
        protected virtual bool DeferLoadPostDataProcessing
        {
            get
            {
                return false;
            }
        }

        #endregion protected

        /// <summary>
        /// 
        /// </summary>
        public bool IsCallback
        {
            get
            {
                return this._isCallback;
            }
            private set
            {
                // Setting IsCallback also sets the shared AppSettings.IsAjaxPostBack flag. Both
                // values always change together.
                AppSettings.IsAjaxPostBack = this._isCallback = value;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="argument"></param>
        protected internal void HandleRaiseCallbackEvent(string argument)
        {
            this.IsCallback = true;

            JavaScriptSerializer jss = new JavaScriptSerializer();
            // The callback argument must be a JSON object. If it is an array or a scalar, the cast
            // to Dictionary throws.
            Dictionary<string, object> callbackInfo =
                (Dictionary<string, object>)jss.DeserializeObject(argument);

            this._callbackObject = new CallbackObject(callbackInfo, this._control.Page);

        }

        private void RenderPageCallBack(HtmlTextWriter writer, Control control)
        {
            string viewStateString = "";
            string eventValidationString = "";

            Page page = this._control.Page;

            string result;
            HtmlForm form = this._control.Page.Form;
            // Every child control and value is registered for event validation before the form
            // renders, so the validation data written into the callback output covers the controls
            // present at that time.
            this.RecursiveRegisterEventValidation(form.Controls);
            StringWriter frozenWriter = new StringWriter();
            HtmlTextWriter frozenHtmlWriter = new HtmlTextWriter(frozenWriter);
            // The form renders into a string buffer using RenderFormCallBack, which emits only the
            // callback content. The hidden view-state and event-validation fields are then
            // extracted from that buffer.
            form.SetRenderMethodDelegate(this.RenderFormCallBack);
            form.RenderControl(frozenHtmlWriter);
            result = frozenWriter.ToString();

            ArrayList scripts = new ArrayList();

            this.CheckForIScriptControlRecursive( this._control, scripts );

            // View state and event validation are returned only when the control opts in through
            // IControlCallback.EnableAjaxViewState. Otherwise both are sent as empty strings.
            if (this.EnableAjaxViewState)
            {
                // get page's view state
                viewStateString = FindString("<input type=\"hidden\" name=\"__VIEWSTATE\" id=\"__VIEWSTATE\" value=\"",
                                                "\" />",
                                                result);
                // If the standard "__VIEWSTATE" field is absent, the "__COMPRESSEDVIEWSTATE" field
                // name is tried instead.
                if (String.IsNullOrEmpty(viewStateString))
                {
                    // try the compressed viewstate name, if that viewstate string is in there
                    viewStateString = FindString("<input type=\"hidden\" name=\"__COMPRESSEDVIEWSTATE\" id=\"__COMPRESSEDVIEWSTATE\" value=\"",
                                                  "\" />",
                                                  result);
                }
                if (page.EnableEventValidation)
                {
                    eventValidationString = FindString("<input type=\"hidden\" name=\"__EVENTVALIDATION\" id=\"__EVENTVALIDATION\" value=\"",
                                                "\" />",
                                                result);
                }
            }

            // The response is cleared so that none of the rendered form markup is sent. Only the
            // callback payload is written, and Response.End stops the rest of the page lifecycle.
            page.Response.Clear();
            page.Response.Write(this._callbackObject.GetResponse(viewStateString, eventValidationString, scripts.ToArray()));
            page.Response.End();
        }

        private void RenderFormCallBack(HtmlTextWriter writer, Control control)
        {
            // The global style block is the first entry added to the root callback's ReturnList,
            // ahead of any control output.
            string globalStyleContent = Infragistics.Web.UI.Framework.AppStyling.AppStylingManager.Settings.CssRegistry.GetStyleBlock(((System.Web.UI.WebControls.WebControl)this.Control).Page, false);
            this._callbackObject.ReturnList.Add(globalStyleContent);

            // X-attributes are reinitialised here because a callback render bypasses
            // HandleRenderContents, where this normally happens.
            this.InitializeXAttributes();
            this.CallbackRenderRecursive(this._callbackObject);
        }

        private void CheckForIScriptControlRecursive( Control control, ArrayList scripts )
        {
            foreach( Control childControl in control.Controls )
            {
                this.RegisterIScriptControlScript( childControl, scripts );
                this.CheckForIScriptControlRecursive( childControl, scripts );
            }
        }

        /// <summary>
        /// don't know what controls need this so have made it virtual and can be overriden in derived classes where needed
        /// </summary>
        /// <param name="c"></param>
        /// <param name="scripts"></param>
        protected virtual void RegisterIScriptControlScript( Control c, ArrayList scripts )
        {
            // only act on visible controls
            if (c.Visible)
            {
                if (c is IScriptControl || c is IExtenderControl)
                {
                    IEnumerable<ScriptDescriptor> scriptDescriptors = null;

                    if (c is IScriptControl)
                        scriptDescriptors = ((IScriptControl)c).GetScriptDescriptors();
                    else
                    {
                        // some other weirdo like AutoCompleteExtender
                        Type controlType = c.GetType();
                        // An extender needs its target control to produce descriptors. The target
                        // is looked up by the public TargetControlID property, and the extender is
                        // skipped when that property, its value or the target is missing.
                        const BindingFlags bindingAttr = BindingFlags.Public | BindingFlags.Instance;
                        PropertyInfo prop = controlType.GetProperty("TargetControlID", bindingAttr);
                        if (prop != null)
                        {
                            string targetControlID = (string)prop.GetValue(c, null);
                            if (targetControlID != null)
                            {
                                Control targetControl = _control.FindControl(targetControlID);
                                if (targetControl != null)
                                {
                                    scriptDescriptors = ((IExtenderControl)c).GetScriptDescriptors(targetControl);
                                }
                            }
                        }
                    }
                    if (scriptDescriptors != null)
                    {
                        foreach (ScriptDescriptor descriptor in scriptDescriptors)
                        {
                            const BindingFlags bindings = BindingFlags.Instance | BindingFlags.NonPublic;
                            // ScriptDescriptor.GetScript is not public, so it is called through
                            // reflection. The result is paired with the owning control's ClientID
                            // so the client can run each script for the right control.
                            string script = (string)typeof(ScriptDescriptor).GetMethod("GetScript", bindings)
                                .Invoke(descriptor, null);

                            ArrayList innerScript = new ArrayList();
                            innerScript.Add(c.ClientID);
                            innerScript.Add(script);
                            scripts.Add(innerScript);
                        }
                    }
                }
            }
        }

        private void CallbackCreatedRecursive(CallbackObject callbackObject)
        {
            callbackObject.Control.CallbackCreated(callbackObject);
            foreach (CallbackObject childCallbackObject in callbackObject.ChildCallbackObjects)
            {
                this.CallbackCreatedRecursive(childCallbackObject);
            }

        }

        private void CallbackRenderRecursive(CallbackObject callbackObject)
        {
            callbackObject.Control.CallbackRender(callbackObject);
            // The custom response is appended once for every callback object in the tree, after
            // that object's own render output. An empty CustomAJAXResponse adds nothing.
            if (!this.CustomAJAXResponse.IsEmpty())
            {
                StringBuilder customStringBuilder = new StringBuilder();
                customStringBuilder.Append("{customResponse:");
                customStringBuilder.Append(new JavaScriptSerializer().Serialize(this.CustomAJAXResponse));
                customStringBuilder.Append("}");

                callbackObject.ReturnList.Add(customStringBuilder.ToString());

            }
            foreach (CallbackObject childCallbackObject in callbackObject.ChildCallbackObjects)
            {
                this.CallbackRenderRecursive(childCallbackObject);
            }
        }

        private void RecursiveRegisterEventValidation(ControlCollection controls)
        {
            foreach (Control childControl in controls)
            {
                if (childControl is ListControl)
                {
                    ListControl listControl = childControl as ListControl;
                    int numItems = listControl.Items.Count;
                    for (int j = 0; j < numItems; j++)
                    {
                        this._control.Page.ClientScript.RegisterForEventValidation(childControl.UniqueID, listControl.Items[j].Value);
                    }
                }
                else if (childControl is RadioButton)
                {
                    RadioButton rb = (RadioButton)childControl;
                    BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
                    // A RadioButton posts its group name with its value attribute, so validation
                    // is registered for that pair. The pair is read from non-public properties
                    // through reflection.
                    string uniqueGroupName = (string)rb.GetType().GetProperty("UniqueGroupName", flags).GetValue(rb, null);
                    string valueAttribute = (string)rb.GetType().GetProperty("ValueAttribute", flags).GetValue(rb, null);
                    this._control.Page.ClientScript.RegisterForEventValidation(uniqueGroupName, valueAttribute);
                }
                else
                {
                    this._control.Page.ClientScript.RegisterForEventValidation(childControl.UniqueID);
                }


                bool supportsControls = true;

                // Some controls throw when their Controls collection is accessed. Such controls
                // are treated as having no children, so the recursion stops there instead of
                // failing.
                try
                {
                    int i = childControl.Controls.Count;
                }
                catch (Exception)
                {
                    supportsControls = false;

                }


                if (supportsControls && childControl.Controls.Count > 0)
                {
                    this.RecursiveRegisterEventValidation(childControl.Controls);
                }
            }
        }
        private string FindString(string startString, string endString, string stringToParse)
        {
            string returnString = "";
            int startIndex = stringToParse.IndexOf(startString);

            if (startIndex != -1)
            {
                // The end marker searched for is always "\" />", starting from the start of the
                // match. An empty string is returned when either marker is missing.
                int endIndex = stringToParse.IndexOf("\" />", startIndex);
                if (-1 < endIndex)
                {
                    startIndex += startString.Length;
                    returnString = stringToParse.Substring(startIndex, endIndex - startIndex);
                }
            }
            return returnString;
        }

        public virtual bool EnableAjaxCallbacks
        {
            get { return _enableAjaxCallbacks; }
            set { _enableAjaxCallbacks = value; }
        }


        [LocalizedCategory("LC_AppStyling"), LocalizedDescription("LD_StyleSetName")]
        [DefaultValue("")]
        public virtual string StyleSetName
        {
            get
            {
                // A missing entry, or one that is not a string, reads as an empty string.
                object o = ViewState["StyleName"];
                if (!(o is string))
                {
                    return string.Empty;
                }
                return (string)o;
            }
            set
            {
                // A value equal to the current one returns early, so the parsed styles are not
                // thrown away needlessly. Any real change clears the cached parsed styles and, in
                // design mode, refreshes the designer.
                if (StyleSetName == value)
                {
                    return;
                }

                parsedStyles = null;
                ViewState["StyleName"] = value;
                if (this.StyleBot.IsDesignMode)
                {
                    StyleBot.HandleDesignRefresh(this.StyleBot.AppStylingManager.EnableAppStyling, this.StyleBot.AppStylingManager.StyleSetName, this.StyleBot.AppStylingManager.StyleSetPath);
                }
            }
        }

        #region IProvideAppStyling Members
        string IProvideAppStyling.StyleSheetFileName
        {
            get
            {
                return StyleBot.StyleInfo.CssFileName;
            }
            set
            {
                // ignore
            }
        }

        ParsedStyleCollection parsedStyles;

        ParsedStyleCollection IProvideAppStyling.ParsedStyles
        {
            get
            {
                return parsedStyles;
            }
            set
            {
                parsedStyles = value;
            }

        }


        #endregion

        [DefaultValue(DefaultableBoolean.NotSet)]
        [LocalizedDescription("LD_EnableAppStyling")]
        [LocalizedCategory("LC_AppStyling")]
        public DefaultableBoolean EnableAppStyling
        {
            get
            {
                // A missing entry reads as NotSet.
                object o = ViewState["EnableAppStyling"];
                if (o != null)
                {
                    return (DefaultableBoolean)o;
                }
                return DefaultableBoolean.NotSet;
            }
            set
            {
                ViewState["EnableAppStyling"] = value;
            }
        }

        protected internal string XAttributeHash
        {
            get
            {
                return _xAttributeHash;
            }
        }

        [LocalizedDescription("LD_StyleSetPath")]
        [LocalizedCategory("LC_AppStyling")]
        [DefaultValue("")]
        public virtual string StyleSetPath
        {
            get
            {
                object o = ViewState["StyleSetPath"];
                if (!(o is string))
                {
                    return string.Empty;
                }
                return (string)o;
            }
            set
            {
                if (StyleSetPath == value)
                {
                    return;
                }

                // Changing the path invalidates the cached parsed styles, in the same way as
                // changing StyleSetName.
                parsedStyles = null;
                ViewState["StyleSetPath"] = value;
            }
        }

        #region IProvideAppStyling Members

        string IProvideAppStyling.StylePrefix
        {
            get
            {
                return StyleBot.StyleInfo.CssPrefix;
            }
            set
            {
                // we'll just ignore the set.
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="enableAppStyling"></param>
        /// <param name="styleSetName"></param>
        /// <param name="styleSetPath"></param>
        void IProvideAppStyling.DesignRefresh(bool enableAppStyling, string styleSetName, string styleSetPath)
        {
            this.StyleBot.HandleDesignRefresh(enableAppStyling, styleSetName, styleSetPath);
        }

        #endregion

        /// <summary>
        /// Optionally specifies the image directory used when running with application styling for images that have a placeholder of imageDir.
        /// Typically this is not used because images are located relative to the style directory but under a separate directory (images) inside
        /// the style directory.
        /// </summary>
        [DefaultValue("")]
        public string ImageDirectory
        {
            get
            {
                return this.GetValue("ImageDir", string.Empty);
            }
            set
            {
                this.SetValue("ImageDir", value);
            }
        }

        string IProvideAppStyling.ResolveImageUrl(string url)
        {
            return this.StyleBot.ResolveImageUrl(url);
        }


        public virtual void InitializeStyles()
        {
            this.StyleBot.HandleInitializeStyles();
        }

        string IProvideAppStyling.StyleSetPathResolved
        {
            get
            {
                return this.StyleBot.StyleSetPathResolved;
            }
        }

        AppStyleInfo IProvideAppStyling.AppStyleInfo
        {
            get
            {
                return this.AppStyleInfo();
            }
        }
        protected virtual Infragistics.Web.UI.Framework.AppStyling.AppStyleInfo AppStyleInfo()
        {
            return null;
        }

        #region GetValue/SetValue

        public object GetValue(string id, object def)
        {
            return base.GetValue(id, def);
        }

        public string GetValue(string id, string def)
        {
            return base.GetValue(id, def);
        }

        public int GetValue(string id, int def)
        {
            return base.GetValue(id, def);
        }

        public double GetValue(string id, double def)
        {
            return base.GetValue(id, def);
        }

        public bool GetValue(string id, bool def)
        {
            return base.GetValue(id, def);
        }

        public DefaultableBoolean GetValue(string id, DefaultableBoolean def)
        {
            return base.GetValue(id, def);
        }

        public DateTime GetValue(string id, DateTime def)
        {
            return base.GetValue(id, def);
        }

        protected TimeSpan GetValue(string id, TimeSpan def)
        {
            return base.GetValue(id, def);
        }

        public Color GetValue(string id, Color def)
        {
            return base.GetValue(id, def);
        }

        public Guid GetValue(string id, Guid def)
        {
            return base.GetValue(id, def);
        }

        public Unit GetValue(string id, Unit def)
        {
            return base.GetValue(id, def);
        }

        public void SetValue(string id, object value)
        {
            base.SetValue(id, value);
        }

        public object GetValue(int index, object def)
        {
            return base.GetValue(index, def);
        }

        public Unit GetValue(int index, Unit def, bool allowNegative)
        {
            return base.GetValue(index, def, allowNegative);
        }

        public string GetValue(int index, string def)
        {
            return base.GetValue(index, def);
        }

        public int GetValue(int index, int def)
        {
            return base.GetValue(index, def);
        }

        public double GetValue(int index, double def)
        {
            return base.GetValue(index, def);
        }

        public bool GetValue(int index, bool def)
        {
            return base.GetValue(index, def);
        }

        public DefaultableBoolean GetValue(int index, DefaultableBoolean def)
        {
            return base.GetValue(index, def);
        }

        public void SetValue(int index, object value)
        {
            base.SetValue(index, value);
        }

        #endregion // GetValue/SetValue


        protected override int PropCount
        {
            get
            {
                return 1;
            }
        }

        protected override void EnsureFlags()
        {
            base.EnsureFlags();
            EnsureFlag(ClientUIFlags.Visible, DefaultableBoolean.True);
            EnsureFlag(ClientUIFlags.Enabled, DefaultableBoolean.True);
        }

        public void InitializeCollectionReferences(ObjectCollection collection, WebControl control, object owner)
        {
            collection.InitializeReferences(control, owner);
        }

        internal const string XAttributeDelimiter = ":";

        const string XAttributeIdFormat = "x:{0}.{1}:{2}";
        const string XAttributeClassFormat = "{0} :={1}";
        const string X1AttributeIdFormat = "x:{0}.{1}:{2}:{3}";
        const string X1AttributeClassFormat = "{0} :={1}:{2}";

        /// <summary>
        /// 
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="className"></param>
        /// <param name="attributes"></param>
        public void AddXAttributeToClassName(HtmlTextWriter writer, string className, params string[] attributes)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Class,
              string.Format(CultureInfo.InvariantCulture, XAttributeClassFormat,
                  className, this.GetXAttributeValue(attributes)));
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual string XAttribute
        {
            get { return XAttr; }
        }

        internal const string XAttr = "data-ig";

        /// <summary>
        /// 
        /// </summary>
        /// <param name="attributes"></param>
        /// <returns></returns>
        public virtual string GetXAttributeValue(params string[] attributes)
        {
            // Attributes come in name/value pairs, so an empty or odd-length list throws.
            if (attributes.Length == 0 || attributes.Length % 2 != 0)
                throw new ArgumentException(SR.GetString("LE_XAttEvenParamCount"));

            // Compact x-attributes are produced only when a hash has been set by
            // InitializeXAttributes and XHTML rendering is off. Otherwise an empty string is
            // returned, and callers fall back to writing plain attributes.
            if (!_xhtmlRendering && _xAttributeHash != null && _xAttributeHash.Length > 0)
            {
                // _attrBuilder is shared with GetXAttributeString, so it is cleared before each
                // use. This means the class cannot be used to build two attribute values at the
                // same time.
                _attrBuilder.Remove(0, _attrBuilder.Length);

                _attrBuilder.Append(attributes[0]);

                for (int i = 1; i < attributes.Length; i++)
                {
                    _attrBuilder.Append(XAttributeDelimiter);

                    _attrBuilder.Append(attributes[i]);
                }

                // here when the client encounters an attribute in this form it is looking it up in a lookup that was generated by XAttributeLookup
                // there is a way to refactor the lookup which would eliminate the client-side lookup, ie, the actual attribute names could be output instead
                // but this would save bytes and have some effect on parsing time client-side and appropriate tradeoffs could be considered.
                return string.Format(CultureInfo.InvariantCulture, XAttributeIdFormat,
                                                                    _xAttributeHash,
                                                                    _xAttributeCounter++,
                                                                    _attrBuilder.ToString());
            }
            return string.Empty;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="attributes"></param>
        public virtual void AddXAttribute(HtmlTextWriter writer, params string[] attributes)
        {
            string xatt = this.GetXAttributeValue(attributes);
            if (xatt.Length > 0)
                writer.AddAttribute(this.XAttribute, xatt);
            else
            {
                // we got an empty string.. add the attributes as they are passed in
                for (int i = 0; i < attributes.Length; i += 2)
                    writer.AddAttribute(attributes[i], attributes[i + 1]);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="attributes"></param>
        /// <returns></returns>
        public virtual string GetXAttributeString(params string[] attributes)
        {
            string xatt = this.GetXAttributeValue(attributes);
            if (xatt.Length > 0)
                return string.Format(CultureInfo.InvariantCulture, "{0}=\"{1}\"", this.XAttribute.ToString().ToLower(CultureInfo.InvariantCulture), xatt);
            // or return the parameters as they were passed in
            _attrBuilder.Remove(0, _attrBuilder.Length);

            for (int i = 0; i < attributes.Length; i += 2)
            {
                // Pairs with an empty value are left out. The separating space is added only when
                // another pair follows, so a trailing space can still appear if the last pair is
                // empty.
                if (attributes[i + 1].Length > 0)
                {
                    _attrBuilder.Append( string.Format(CultureInfo.InvariantCulture, "{0}=\"{1}\"", attributes[i], attributes[i + 1]) );

                    if (i < attributes.Length - 2)
                        _attrBuilder.Append(" ");
                }
            }

            return _attrBuilder.ToString();
        }

        public void InitializeXAttributes()
        {
            if ( this._control == null )
            {
                return;
            }

            string currentIDofServerControl = _control.UniqueID;
            // The counter is reset on every call, even when the ID has not changed, so the markers
            // of each render start at 0.
            _xAttributeCounter = 0;
            if (string.IsNullOrEmpty(currentIDofServerControl))
                return;
            // The hash is recomputed only when UniqueID changes, because computing it is the
            // costly part.
            if (currentIDofServerControl.Equals(_xAttributeOldID))
                return;

            _xAttributeOldID = currentIDofServerControl;

            // IDs longer than nine characters are replaced by the absolute value of their string
            // hash code, to shorten the markers. The value is held in a long so that negating
            // int.MinValue does not overflow. Shorter IDs are kept, with ':' replaced by '-'
            // because ':' is the marker delimiter.
            if (currentIDofServerControl.Length > 9)
            {
                // String.GetHashCode is not guaranteed to be stable across processes or runtimes,
                // so the hash is only meaningful within a single rendered response.
                long hash = currentIDofServerControl.GetHashCode();
                if (hash < 0)
                {
                    hash = -hash;
                }
                _xAttributeHash = hash.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                _xAttributeHash = currentIDofServerControl.Replace(':', '-');
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="className"></param>
        /// <param name="attribute"></param>
        /// <param name="val"></param>
        public void AddXAttributeToClassName(HtmlTextWriter writer, string className, string attribute, string val)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Class,
             string.Format(CultureInfo.InvariantCulture, X1AttributeClassFormat, className,
                 attribute, val));
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="attribute"></param>
        /// <param name="val"></param>
        public void AddXAttribute(HtmlTextWriter writer, string attribute, string val)
        {
            // This overload writes nothing at all when there is no hash, unlike the params
            // overload, which falls back to plain attributes.
            if (_xAttributeHash != null && _xAttributeHash.Length > 0)
            {
                writer.AddAttribute(XAttribute,
                    string.Format(CultureInfo.InvariantCulture, X1AttributeIdFormat,
                                                        _xAttributeHash,
                                                        _xAttributeCounter++,
                                                        attribute,
                                                        val));
            }
        }

        internal void AddMainCssClassAttribute(HtmlTextWriter writer, string cssClass, int appStylingIndex, string attribute, string val)
        {
            cssClass = this.StyleBot.GetCssClassAttribute(cssClass, appStylingIndex);

            // A non-empty attribute name causes the class to be written with an embedded
            // x-attribute. Otherwise the class is written alone, and nothing is written when the
            // class is empty.
            if (null != attribute && attribute.Length > 0)
            {
                AddXAttributeToClassName(writer, cssClass, attribute, val);
            }
            else if (cssClass.Length > 0)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, cssClass);
            }
        }



        private const string InsecureSubmitTokensID = "IST_ID";

        #region AjaxIndicator

        /// <summary>
        /// 
        /// </summary>
        protected virtual bool SupportsAjaxIndicator
        {
            get
            {
                return false;
            }
        }

        internal AjaxIndicator AjaxIndicator
        {
            get
            {
                // An indicator is created only for controls that support one. Otherwise this
                // property returns null.
                if (this._ajaxIndicator == null && this.SupportsAjaxIndicator)
                {
                    this._ajaxIndicator = new AjaxIndicator(this);
                }
                return this._ajaxIndicator;
            }
        }

        #endregion //AjaxIndicator

        private void RenderAjaxIndicator()
        {
            WebControl self = this._controlMain as WebControl;
            if (self == null)
            {
                self = this._control as WebControl;
            }

            AjaxIndicator indicator = this.AjaxIndicator;
            // The control's own indicator is rendered without an owner, and its output is sent as
            // the "pi" client property.
            string cssOverrides = indicator.Render(null); // Note: This shouldn't change value based on the owner.

            this.WriteClientOnlyProperty("pi", cssOverrides);

            indicator = AjaxIndicator.SharedAjaxIndicator;

            if (indicator == null)
                return;

            // The following will resolve the default indicatory style based on 
            // appstyling being enabled and if so, the style name that contols this.
            cssOverrides = indicator.Render(self);

            // The shared indicator's CSS is sent only when it is longer than three characters, so
            // trivial or empty output is omitted.
            if (cssOverrides != null && cssOverrides.Length > 3)
            {
                this.WriteClientOnlyProperty("_pi", cssOverrides);
            }
        }

        private bool EnableAjaxViewState
        {
            get
            {
                // The ViewState returned by a callback depends on the control implementing
                // IControlCallback and enabling it.
                return this._control is IControlCallback && ((IControlCallback)this._control).EnableAjaxViewState;
            }
        }

        #region CustomAJAXResponse

        /// <summary>
        /// Gets an object that enables a control to make commands be sent to the client-side at the time of rendering in response to a client-side callback.
        /// </summary>
        /// <remarks>
        /// <p class="body">This object is intended to be used by control developers who are creating their own controls that
        /// derive from <see cref="ObjectModel.ControlMain"/> to retrieve an object that enables the control to send commands to client-side script upon 
        /// rendering in response to a client-side callback.</p>
        /// <p class="body">The way this works, the custom control developer accesses the CustomAJAXResponse property from within the <see cref="CallbackRender"/> method
        /// that has been overridden, and then uses the returned object (of type <see cref="CustomAJAXResponse"/> ) to call the
        /// <see cref="Framework.CustomAJAXResponse.AddCustomResponseCommand"/> method passing in the command information that is needed.</p>
        /// <p class="body">The commands that are sent are used to call our own custom client-side Notification library which in turn have the ability to make a large number of commands 
        /// executed in a very flexible manner.</p>
        /// </remarks>
        public CustomAJAXResponse CustomAJAXResponse
        {
            get
            {
                if (this._customAJAXResponse == null) 
                {
                    this._customAJAXResponse = new CustomAJAXResponse();
                }
                return this._customAJAXResponse;
            }
            set
            {
                this._customAJAXResponse = value;
            }
        }
        #endregion //CustomAJAXResponse

        #region SaveClientProperties

        protected override void SaveClientProperties()
        {
            this.WriteClientOnlyProperty("uid", this._control.UniqueID);

            if (this.OptimizeCollectionsState)
            {
                this.WriteClientOnlyProperty("ocs", 1);
            }

            if (!this._viewStateEnabled)
            {
                // "vse" = 0 is written only when HandleSaveViewState did not run before the client
                // properties were saved, which tells the client that view state does not hold this
                // control's state.
                this.WriteClientOnlyProperty("vse", 0); // if view state then we arent savig out the client state since it is restored in the viewstate so optomize
            }

            // "vscb" = 1 tells the server side not to keep this state in view state during
            // callbacks.
            if ( !this.EnableAjaxViewState )
            {
                // tell the csharp side to NOT save the state in the viewstate.
                this.WriteClientOnlyProperty("vscb", 1);
            }

            if (this.SupportsAjaxIndicator)
            {
                this.RenderAjaxIndicator();
            }

            base.SaveClientProperties();
        }

        #endregion //SaveClientProperties

        #region OptimizeCollectionsState

        protected bool OptimizeCollectionsState 
        {
            get
            {
                bool optimizeState = false;
                // Only these three base types support collection-state optimisation. Any other
                // control always reads false, and the setter ignores it.
                if (this._control is ControlMain)
                {
                    optimizeState = (_control as ControlMain).IsOptimizeCollectionsStateSupported && (_control as ControlMain).OptimizeCollectionsState;
                }
                else if (this._control is Data.HierarchicalDataBoundControlMain)
                {
                    optimizeState = (_control as Data.HierarchicalDataBoundControlMain).IsOptimizeCollectionsStateSupported && (_control as Data.HierarchicalDataBoundControlMain).OptimizeCollectionsState;
                }
                else if (this._control is Data.FlatDataBoundControl)
                {
                    optimizeState = (_control as Data.FlatDataBoundControl).IsOptimizeCollectionsStateSupported && (_control as Data.FlatDataBoundControl).OptimizeCollectionsState;
                }
                // Collection-state optimisation needs delayed collection loading. Because
                // DelayLoadingClientCollections always returns true here, this check only has an
                // effect when a derived class overrides it.
                if (!this.DelayLoadingClientCollections)
                {
                    optimizeState = false;
                }

                return optimizeState;
                
            }
            private set
            {
                if (this._control is ControlMain)
                {
                    (_control as ControlMain).OptimizeCollectionsState = value;
                }
                else if (this._control is Data.HierarchicalDataBoundControlMain)
                {
                    (_control as Data.HierarchicalDataBoundControlMain).OptimizeCollectionsState = value;
                }
                else if (this._control is Data.FlatDataBoundControl)
                {
                    (_control as Data.FlatDataBoundControl).OptimizeCollectionsState = value;
                }
            }
        }

        #endregion //OptimizeCollectionsState

        #region HandleSaveViewState

        public void HandleSaveViewState()
        {
            this._viewStateEnabled = true;

            // Client state is copied to view state only when PreRender did not run, for example
            // when the control is hidden. A visible control sends its state through the rendered
            // client state instead.
            if (!this._isControlVisible)
            {
                this.SaveClientStateToViewState();
            }

            // We cannot use the client collection state if the collections (or any other serialized part)
            // of the client state contained an unsupported type like a control. Instead we need to fallback
            // to save the entire client state as we did before.
            if (this.OptimizeCollectionsState && !this.SaveCollectionsStateToViewState())
            {
                this.OptimizeCollectionsState = false;
            }
        }

        #endregion //HandleSaveViewState

        #region HandleLoadViewState

        public void HandleLoadViewState()
        {
            this._loadViewStateCalled = true;

            // Added hook to be able to restore controlstate before viewstate. This
            // seems to be necessary for the apply method to work correctly.
            this.ApplyControlState();

            this.LoadClientStateFromViewState();

            this.LoadCollectionsStateFromViewState();
        }

        #endregion //HandleLoadViewState

        #region DelayLoadingClientState

        protected override bool DelayLoadingClientCollections
        {
            get
            {
                return true;
            }
        }

        #endregion //DelayLoadingClientState
        #region WidthOfControl

        /// <summary>
        /// Returns the width as it's declared in the style, when the width is set on the control itself, remains empty. 
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public Unit WidthOfControl
        {
            get
            {
                // The size is calculated lazily on first access. HandleRenderContents recalculates
                // it on every render.
                if (!this._widthHeightOnceCalculated)
                {
                    this.CalculateWidthHeight();
                }
                return _widthOfControl;
            }
        }

        #endregion //WidthOfControl

        #region HeightOfControl

        /// <summary>
        /// Returns the height as it's declared in the style, when the width is set on the control itself, remains empty.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public Unit HeightOfControl
        {
            get
            {
                if (!this._widthHeightOnceCalculated)
                {
                    this.CalculateWidthHeight();
                }
                return _heightOfControl;
            }
        }

        public virtual void CalculateWidthHeight()
        {
            WebControl self = this._controlMain as WebControl;
            if (self == null)
            {
                self = this._control as WebControl;
            }
            if (self == null)
            {
                return;
            }
            //only caluclate them once
            this._widthHeightOnceCalculated = true;
            // we need to check if height or width has been set either on the control, or the style,
            // CSSStyleCollection in case there are values for width and height (even if they are not set the attribute can return empty string so check for emptyness after)
            this._widthOfControl = this._heightOfControl = Unit.Empty;
            string attribute = self.Attributes.CssStyle["width"];
            if (attribute == null || attribute.Length == 0)
            {
                // The style collection is checked for both the lower-case and the upper-case key,
                // since either may be set.
                attribute = self.Attributes.CssStyle["WIDTH"];
            }
            if (attribute != null && attribute.Length > 0)
            {
                // A value that cannot be parsed, such as "auto", is silently ignored.
                try
                {
                    this._widthOfControl = Unit.Parse(attribute, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                }
            }
            if (_widthOfControl.IsEmpty)
            {
                _widthOfControl = self.Width;
            }
            attribute = self.Attributes.CssStyle["height"];
            if (attribute == null || attribute.Length == 0)
            {
                attribute = self.Attributes.CssStyle["HEIGHT"];
            }
            if (attribute != null && attribute.Length > 0)
            {
                try
                {
                    this._heightOfControl = Unit.Parse(attribute, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                }
            }
            if (_heightOfControl.IsEmpty)
            {
                this._heightOfControl = self.Height;
            }
        }
        #endregion //HeightOfControl

        #region UpdateDesigner
        internal void UpdateDesigner(string propName)
        {
            if ( !this.DesignMode || this._control == null )
            {
                return;
            }
            ISite controlSite = this._control.Site;
            if (controlSite == null)
            {
                return;
            }

            object componentChangeService = null;
            object service = controlSite.GetService(typeof(IDesignerHost));
            // The change is reported only when a designer host provides IComponentChangeService. A
            // null propName reports the whole component as changed.
            if (service is IDesignerHost)
            {
                componentChangeService = ((IDesignerHost)service).GetService(typeof(IComponentChangeService));
                if (componentChangeService is IComponentChangeService)
                {
                    // A name that is not a property of the control gives a null member, which also
                    // reports the whole control as changed.
                    MemberDescriptor member = propName == null ? null : TypeDescriptor.GetProperties(this._control)[propName];

                    ((IComponentChangeService)componentChangeService).OnComponentChanged(this._control, member, null, null);
                }
            }
        }

        #endregion //UpdateDesigner

        #region EnableEmbeddedJavaScript
        /// <summary>
        /// Specifes if we embed the javascript or provide a pointer to it. 
        /// </summary>
        [DefaultValue(true)]
        public virtual bool EnableEmbeddedJavaScript
        {
            get
            {
                // An explicit view-state value takes precedence over the application-wide setting.
                object o = ViewState["EnableEmbeddedJavaScript"];
                if (o != null)
                {
                    return (bool)o;
                }
                return AppSettings.IsEmbeddedJavaScriptEnabled;
            }
            set
            {
                ViewState["EnableEmbeddedJavaScript"] = value;
            }
        }
        #endregion //EnableEmbeddedJavaScript

        #region ParentEnabled

        internal bool ParentEnabled
        {
            get
            {
                // The state is 0 while the walk goes on, 1 when the top of the tree is reached
                // with no disabled WebControl found, and -1 when a disabled ancestor is found.
                // Only WebControl ancestors are checked.
                int state = 0;
                Control parent = this._control != null ? this._control.Parent : null;

                while (state == 0)
                {
                    if (parent == null)
                        state = 1;
                    else
                    {
                        WebControl wc = parent as WebControl;

                        if (wc != null && !wc.Enabled)
                            state = -1;
                        else
                            parent = parent.Parent;
                    }
                }

                return state >= 0;
            }
        }

        #endregion //ParentEnabled

        #region InsecureSubmitTokens

        internal string InsecureSubmitTokensAsString
        {
            get
            {
                return this.GetValue(InsecureSubmitTokensID, String.Empty);
            }
            set
            {
                this.SetValue(InsecureSubmitTokensID, value);
            }
        }

        internal string[] InsecureSubmitTokens
        {
            get
            {
                string t = this.InsecureSubmitTokensAsString;
                // An empty stored list yields null rather than an empty array.
                if (t.Length == 0)
                    return null;

                return t.Split('|');
            }
            set
            {
                string t = String.Empty;

                int i = -1;
                int l = null == value ? 0 : value.Length;
                // Empty and null entries are left out of the joined list. For example, {"a", "",
                // "b"} becomes "a|b".
                while (++i < l)
                {
                    if (!string.IsNullOrEmpty(value[i]))
                    {
                        if (i > 0)
                        {
                            t += "|";
                        }
                        t += value[i];
                    }
                }

                this.InsecureSubmitTokensAsString = t;
            }
        }

        #endregion //InsecureSubmitTokens
    }
}
