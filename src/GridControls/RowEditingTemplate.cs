using System;
using Infragistics.Web.UI.Framework;
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Collections;
using System.Web.UI;

using System.Collections.Generic;

namespace Infragistics.Web.UI.GridControls
{
	#region RowEditingTemplate
	/// <summary>
	/// Gets or sets the RowEditingTemplate for the associated behavior. 
	/// </summary>
	[LocalizedDisplayName("BHVR_RowEditingTemplate")]
	[LocalizedDescription("BHVRD_RowEditingTemplate")]
	[GridBehaviorDesigner("Infragistics.Web.UI.Design.RowEditingTemplateDesigner,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
    [ParentObjectType(typeof(EditingCore))]
	public class RowEditingTemplate : GridBehavior, ITemplateBehavior, IClearBehaviorColumnInfo, IInheritableBehavior, IHierarchicalBehavior
	{
        /// <summary>
        /// Keys under which these settings are stored through GetValue and SetValue; each key must
        /// stay distinct, or two properties would read and write the same slot.
        /// </summary>
        private const String OKButtonID = "ERP0";
        private const String CancelButtonID = "ERP1";
        private const string ENABLE_INHERITANCE = "ERP2";
		/// <summary>
		/// Behavior name. 
		/// </summary>
		internal const String BehaviorName = "RowEditingTemplate";

		/// <summary>
		/// Row editing template Constructor 
		/// </summary>
		public RowEditingTemplate() : base() {}

        /// <summary>
        /// Created lazily by EditModeActions, so a null here means the actions were never read or
        /// set. CopyTo and Clone rely on that to skip copying.
        /// </summary>
        private RowEditModeActions _editModeActions;
        
        #region Public Properties

        /// <summary>
        /// Gets/Sets the collection of mouse click and keyboard behaviors for the associated behavior. 
        /// </summary>
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_P_EditModeActions")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
        public virtual RowEditModeActions EditModeActions
        {
            get 
            {
                // Lazy creation means the getter never returns null. Reading it has the side
                // effect of allocating the object.
                if (_editModeActions == null)
                {
                    _editModeActions = new RowEditModeActions();
                }
                return _editModeActions;
            }
        }

        private RowEditingClientBindingCollection _clientBindings;
        
        /// <summary>
        /// Client binding collection. These define how cell values are edited and set on the client when the behavior template is used.
        /// </summary>
        [Editor("Infragistics.Web.UI.Design.ClientBindingsUITypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [DefaultValue(null)]
        [MergableProperty(false)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_P_ERT_CLIENTBINDINGS")]
        public virtual RowEditingClientBindingCollection ClientBindings
        {
            get
            {
                if (this._clientBindings == null)
                {
                    // Goes through the virtual CreateClientBindings, so a derived behavior can
                    // supply its own collection type.
                    this._clientBindings = this.CreateClientBindings();
                }
                return this._clientBindings;
            }
        }

        /// <summary>
        /// Gets or sets the ID of the button control that will OK row editing. Its click event will be wired by the client implementation. To disable, set equal to string.empty.
        /// </summary>
        [Editor("Infragistics.Web.UI.Design.TemplateButtonIDsUITypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_P_ERT_OKButton")]
        public virtual String OKButton
        {
            // With nothing stored, the getter returns an empty string, never null. Empty means no
            // OK button is wired, because SaveClientProperties skips blank IDs.
            get { return (String)this.GetValue(RowEditingTemplate.OKButtonID, string.Empty); }
            set { this.SetValue(RowEditingTemplate.OKButtonID, value); }
        }

        /// <summary>
        /// Gets or sets the ID of the button control that will cancel row editing. Its click event will be wired by the client implementation. To disable, set equal to string.empty.
        /// </summary>
        [Editor("Infragistics.Web.UI.Design.TemplateButtonIDsUITypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_P_ERT_CancelButton")]
        public virtual String CancelButton
        {
            get { return (String)this.GetValue(RowEditingTemplate.CancelButtonID, string.Empty); }
            set { this.SetValue(RowEditingTemplate.CancelButtonID, value); }
        }

        /// <summary>
        /// This value is a plain field rather than being stored through SetValue, so view state
        /// does not carry it. It must be set again on each request.
        /// </summary>
        private int dropDownZIndex = 10000;

        /// <summary>
        /// Specifies the z-index at which the dropdown list is rendered above other content.
        /// </summary>
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_P_ERT_DropDownZIndex")]
        [DefaultValue(10000)]
        public virtual int DropDownZIndex
        {
            get { return this.dropDownZIndex; }
            set { this.dropDownZIndex = value; }
        }

        #endregion //Public Properties

        #region ClientEvents
        /// <summary>
        /// Gets the set of client-side events for this behavior. 
        /// </summary>
        [NotifyParentProperty(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_P_ClientEvents")]
		public RowEditingClientEvents RowEditingClientEvents
        {
            get 
            {
                // This is null if the ClientEvents from the base are not a RowEditingClientEvents.
                // CreateClientEvents below ensures that they are for this class.
                return this.ClientEvents as RowEditingClientEvents;
            }
        }

		/// <summary>
		/// Creates new instance of the RowEditingTemplateClientEvents class used to hold client-side event wirings. 
		/// </summary>
		protected override ClientEventsBase CreateClientEvents()
        {
            return new RowEditingClientEvents(this.Grid, this, this.IsTrackingViewState);
        }

        #endregion //ClientEvents
        
        #region Private Methods

		/// <summary>
		/// Creates a RowEditingClientBindingCollection instance. 
		/// </summary>
		protected virtual RowEditingClientBindingCollection CreateClientBindings()
        {
            return new RowEditingClientBindingCollection(this);
        }

        #endregion //Private Methods

        #region GridBehavior Overrides
        
        //Properties
        /// <summary>
        /// Overridden. Returns the count of the properties for the behavior. 
        /// </summary>
        protected override int PropCount
        {
            get
            {
                // Must match the number of properties this class saves through SetValue. Changing
                // it without adding or removing a key would shift the serialized state.
                return 1;
            }
        }
        
        /// <summary>
        /// Overridden. Returns the name of the behavior. 
        /// </summary>
        public override String Name
        {
            get
            {
                return RowEditingTemplate.BehaviorName;
            }
        }

        #region Event Handling Methods and Variables
        
        /// <summary>
        /// Overridden. Called when behavior is loaded. 
        /// </summary>
        protected override void OnLoad()
        {
            // Unhooks any earlier handler before hooking a new one, so a second load does not
            // render the template twice.
            if (this._afterGridRender != null)
            {
                this.Grid.BehaviorEvents.AfterGridRender -= _afterGridRender; 
            }

            this._afterGridRender = new GridBehaviorEvents.AfterGridRenderHandler(this.BehaviorEvents_AfterGridRender);
            this.Grid.BehaviorEvents.AfterGridRender += _afterGridRender;
        }

        /// <summary>
        /// Overridden. Called when behavior is unloaded. 
        /// </summary>
        protected override void OnUnload()
        {
            if (this._afterGridRender != null)
            {
                this.Grid.BehaviorEvents.AfterGridRender -= _afterGridRender;
                this._afterGridRender = null;
            }

            // Unloading also tears down the template container. The next InstantiateTemplates then
            // rebuilds it from Template.
            this.OnPartialClear();
        }

        /// <summary>
        /// Overridden. Clears templates. 
        /// </summary>
        protected override void OnPartialClear()
        {
            base.OnPartialClear();
            // HasRowEditingTemplate is true only once the container exists. Checking it first
            // avoids creating a container through the lazy TemplateContainer getter just to remove
            // it.
            if (this.HasRowEditingTemplate)
            {
                this.TemplateContainer.Controls.Clear();
                this.Grid.TemplateContainerControl.Controls.Remove(this.TemplateContainer);
                // Clearing the field makes HasRowEditingTemplate false again. That is the state
                // InstantiateTemplates checks before it instantiates the template anew.
                this._editRowTemplateContainer = null;

            }
        }

        /// <summary>
        /// Overridden. Registers scripts. 
        /// </summary>
        /// <param name="scriptReferences"></param>
		protected override void RegisterScripts(List<ScriptReference> scriptReferences)
        {
            base.RegisterScripts(scriptReferences);
            scriptReferences.Add(this.ControlRunBot.ResolveScriptReference("Infragistics.Web.UI.SharedScripts", "Infragistics.Web.UI.SharedScripts_obf", "igAnimation.js"));
            scriptReferences.Add(this.ControlRunBot.ResolveScriptReference("Infragistics.Web.UI.SharedScripts", "Infragistics.Web.UI.SharedScripts_obf", "igDropDown.js"));
            scriptReferences.Add(this.ControlRunBot.ResolveScriptReference("Infragistics.Web.UI.GridControls.WebDataGrid.js", "Infragistics.Web.UI.GridControls.WebDataGrid.js_obf", "igWebDataGridRowEditingTemplate.js"));
        }

        #endregion //Event Handling Methods and Variables
        
        #region Save Client Object State

        /// <summary>
        /// Overridden. Saves client objects. 
        /// </summary>
        /// <param name="propertyObjectList"></param>
        protected override void SaveClientObjects(ArrayList propertyObjectList)
        {
            // EditModeActions must be added ahead of the base objects. LoadClientObjects reads it
            // back from objects[0], and the two orders must match.
            propertyObjectList.Add(this.EditModeActions);
            base.SaveClientObjects(propertyObjectList);
        }

        /// <summary>
        /// Overridden. Saves client collections.
        /// </summary>
        /// <param name="collectionList"></param>
        protected override void SaveClientCollections(ArrayList collectionList)
        {
            base.SaveClientCollections(collectionList);

            ArrayList clientBindings = new ArrayList();
            
            foreach(RowEditingClientBinding binding in this.ClientBindings)
                clientBindings.Add(binding);
            
            // The bindings go in as one list, which LoadClientCollections expects to find at
            // collections[0].
            collectionList.Add(clientBindings);
        }

        #endregion //Save Client Object State
        
        #region Load Client Object State

        /// <summary>
        /// Overridden. Loads client collections.
        /// </summary>
        /// <param name="collections"></param>
        protected override void LoadClientCollections(object[] collections)
        {
            // State comes back keyed by column key. A key with no matching binding is ignored
            // rather than creating a new binding.
            Dictionary<string, object> clientBindingStates = collections[0] as Dictionary<string, object>;
            foreach (KeyValuePair<string, object> state in clientBindingStates)
            {
                RowEditingClientBinding binding = this.ClientBindings[state.Key];
                if (binding != null)
                    (binding as IClientState).LoadClientProperties(state.Value as object[]);
            }
        }

        /// <summary>
        /// Overridden. Loads client objects. 
        /// </summary>
        /// <param name="objects"></param>
        /// <returns></returns>
        protected override int LoadClientObjects(object[] objects)
        {
            (this.EditModeActions as IClientState).LoadClientState(objects[0] as object[]);

            return base.LoadClientObjects(objects);
        }

        /// <summary>
        /// Overridden. Loads client object transaction list. 
        /// </summary>
        protected override void LoadClientObjectsTransactionList()
        {
            (this.EditModeActions as IClientState).LoadTransationList(false);
        }
        #endregion //Load Client Object State

        #region Save Local and Client Properties
        
        /// <summary>
        /// Overridden. Saves client properties. 
        /// </summary>
        protected override void SaveClientProperties()
        {
			// Client-only properties are written only when the container exists, so the client
			// gets no template ID when nothing was instantiated.
			if (this.HasRowEditingTemplate)
			{
				this.WriteClientOnlyProperty("tid", this.TemplateContainer.ClientID);
				this.WriteClientOnlyProperty("ddzi", this.DropDownZIndex);

				if (!String.IsNullOrEmpty(this.OKButton))
				{
					// A button ID that no control in the template matches, or that resolves to
					// something other than a WebControl, is skipped silently, and no client ID is
					// sent for it.
					WebControl ctrlOKButton = this.FindControlInTemplate(this.OKButton) as WebControl;
					if (ctrlOKButton != null)
						this.WriteClientOnlyProperty("okbtn", ctrlOKButton.ClientID);
				}

				if (!String.IsNullOrEmpty(this.CancelButton))
				{
					WebControl ctrlCancelButton = this.FindControlInTemplate(this.CancelButton) as WebControl;
					if (ctrlCancelButton != null)
						this.WriteClientOnlyProperty("cbtn", ctrlCancelButton.ClientID);
				}

				// for when checkbox templates are used
				this.WriteClientOnlyProperty("off", new GridCheckBox(this.Grid.RunBot).GetRenderImageUrl(CheckBoxState.Unchecked));
			}
            base.SaveClientProperties();
        }

        #endregion //Save Local and Client Properties
        #endregion //GridBehavior Overrides

		#region UIElement Methods

		#region CopyTo
		/// <summary>
		/// Overridden. Copies settings from this instance to another instance. 
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="deep"></param>
		public override void CopyTo(ObjectBase obj, bool deep)
		{
			base.CopyTo( obj, deep );


            RowEditingTemplate behavior = (RowEditingTemplate)obj;
            

			// The private field is tested so that copying does not create an empty EditModeActions
			// on this instance.
			if (this._editModeActions != null)
			{
                this.EditModeActions.CopyTo(behavior.EditModeActions);
			}

            if (deep)
            {
                // The ITemplate reference is shared, not copied. The client bindings are cloned
                // one by one, so the copy can change them independently.
                behavior.Template = this.Template;
                
                foreach(RowEditingClientBinding clientBinding in ClientBindings)
                {
                    RowEditingClientBinding copiedClientBinding = clientBinding.Clone() as RowEditingClientBinding;
                    behavior.ClientBindings.Add(copiedClientBinding);
                }
            }
		}
		#endregion //CopyTo
		#endregion //UIElement Methods
		#region Template Behavior
        
        #region Private Variables and Methods
        private GridBehaviorEvents.AfterGridRenderHandler _afterGridRender;

		private void BehaviorEvents_AfterGridRender(object sender, RenderEventArgs e)
		{
			if (this.HasRowEditingTemplate)
			{
				// Renders the template hidden and absolutely positioned right after the grid, so
				// client script can find it by this ID and show it as a pop-up.
				e.Writer.AddAttribute(HtmlTextWriterAttribute.Id, this.TemplateContainer.ClientID);
				e.Writer.AddStyleAttribute(HtmlTextWriterStyle.Position, "absolute");
				e.Writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
				e.Writer.RenderBeginTag(HtmlTextWriterTag.Div);
				this.TemplateContainer.RenderControl(e.Writer);
				e.Writer.RenderEndTag();
			}
		}

        private ITemplate _editRowTemplate;
        private TemplateContainer _editRowTemplateContainer;

        /// <summary>
        /// The EditRow template used to render templated EditRows.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Browsable(false)]
        public ITemplate Template
        {
            get { return this._editRowTemplate; }
            set { this._editRowTemplate = value; }
        }

        /// <summary>
        /// A collection of Template containers used to manage the logical controls of the EditRow Template
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public TemplateContainer TemplateContainer
        {
            get
            {
                if (_editRowTemplateContainer == null)
                {
                    _editRowTemplateContainer = new TemplateContainer(this);
                    // A fixed short ID for the container; its ClientID is what is sent to the
                    // client as "tid".
                    _editRowTemplateContainer.ID = "ret";//RowEditingTemplate
                }
                return _editRowTemplateContainer;
            }
        }

        /// <summary>
        /// A helper property to determine if there are RowEditTemplate logical controls to be rendered.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasRowEditingTemplate
        {
            get
            {
                // Always false in design mode, so no template markup or client properties are
                // produced for the designer.
                if (Grid != null && Grid.RunBot.DesignMode)
                    return false;

                return this._editRowTemplateContainer != null;
            }
        }

        private string[] _templateNames = new String[]
        {
            "Template",
            SR.GetString("LD_RowEditingTemplate_TN_RowEditTemplate")//RowEditTemplate  
        };

        #endregion //Private Variables and Methods

        #region ITemplateBehavior Members

		/// <summary>
		/// Returns an array of template names for the behavior. 
		/// </summary>
		public string[] GetTemplateNames()
        {
            return this._templateNames;
        }

		/// <summary>
		/// Instantiates templates. 
		/// </summary>
		public void InstantiateTemplates()
        {
			// Duplicate checks run only in debug builds. A column key or control ID used twice
			// throws, and the column key is reported first when both repeat.
			if (!this.Grid.RunBot.DesignMode && this.HasRowEditingTemplate && FrameworkAssemblyRef.IsDebug)
			{
				Hashtable columnKeys = new Hashtable();
				Hashtable uniqueChildControlIDs = new Hashtable();

                foreach (RowEditingClientBinding clientBinding in this._clientBindings)
				{
					if (columnKeys.ContainsKey(clientBinding.ColumnKey) || uniqueChildControlIDs.ContainsKey(clientBinding.ControlID))
					{
						if (columnKeys.ContainsKey(clientBinding.ColumnKey))
                            throw new InvalidOperationException(string.Format(SR.GetString("LE_EditRowClientBinding_DuplicateKey"), clientBinding.ColumnKey));

						throw new InvalidOperationException(string.Format(SR.GetString("LE_EditRowClientBinding_DuplicateControlID"), clientBinding.ControlID));
					}

					columnKeys.Add(clientBinding.ColumnKey, null);
					uniqueChildControlIDs.Add(clientBinding.ControlID, null);
				}
			}
            // A disabled behavior still gets the debug validation above but never builds its
            // template.
            if (!this.Enabled)
                return;

            // Instantiates only when there is no container yet. After a partial clear this
            // rebuilds the controls, and on later calls it reuses the existing ones.
            if (!this.HasRowEditingTemplate && this.Template != null)
            {
                this.TemplateContainer.Controls.Clear();
                this.Template.InstantiateIn(this.TemplateContainer);
                this.Grid.TemplateContainerControl.Controls.Add(this.TemplateContainer);

                this.TemplateContainer.DataBind();
            }
            else if (this.HasRowEditingTemplate && this.Template == null)
            {
                this.TemplateContainer.Controls.Clear();
            }

            if (this.HasRowEditingTemplate)
            {
				// Runs on every call while a container exists, so the bindings follow the controls
				// that are currently in the template.
				this.ClientBindings.SyncWithControls(this.TemplateContainer.Controls);
            }
        }  
        #endregion //ITemplateBehavior Members
        #endregion //Template Behavior

		#region IClearBehaviorColumnInfo Members
        /// <summary>
        /// Clears the client bindings of the behavior.
        /// </summary>
		public void ClearBehaviorColumnInfo()
		{
			this.ClientBindings.Clear();
		}

		#endregion
        
		#region Behavior Inheritance
		
		/// <summary>
		/// Determines whether this behavior takes part in inheritance. 
		/// </summary>
		[LocalizedDescription("LD_WHDG_HB_P_EnableInheritance")]
		[NotifyParentProperty(true)]
		[DefaultValue(false)]
		public bool EnableInheritance
		{
			get { return (bool)GetValue(RowEditingTemplate.ENABLE_INHERITANCE, false); }
			set { SetValue(RowEditingTemplate.ENABLE_INHERITANCE, value); }
		}

		void IInheritableBehavior.CopyBandEvents(IBand band)
		{
			// do nothing because this behavior does not contain any references to events
		}

		#endregion // Behavior Inheritance

		#region ICloneable Members

		/// <summary>
		/// Creates a clone of the current behavior by copying all of its properties.
		/// </summary>
		/// <returns>Creates a new deep copy which can be be modified without modifying the original instance.</returns>
		public override object Clone()
		{
			RowEditingTemplate clonedBehavior = base.Clone() as RowEditingTemplate;

			// Each binding is cloned so the cloned behavior's collection does not share binding
			// objects with this one.
			if (this._clientBindings != null && this.ClientBindings.Count > 0)
			{
				for (int i = 0, count = this._clientBindings.Count; i < count; i++)
				{
					clonedBehavior.ClientBindings.Add((RowEditingClientBinding)this._clientBindings[i].Clone());
				}
			}

			if (this._editModeActions != null)
			{
                this.EditModeActions.CopyTo(clonedBehavior.EditModeActions);
			}

			return clonedBehavior;
		}

		#endregion //ICloneable Members
		#region IStateManager Members

		/// <summary>
		/// IStateManager.LoadViewState() method.
		/// </summary>
		protected override void LoadViewState(object savedState)
		{
			base.LoadViewState(savedState);

			// A child grid takes client bindings and Template from the band's row editing
			// template. Bindings are copied only if this behavior has none, and Template only if
			// it is null, so local settings win.
			if (this.Grid != null && this.Grid is ContainerGrid)
			{
				ContainerGrid grid = (ContainerGrid)this.Grid;
				IBand band = grid.Band;
				if (band != null && band.BandHasBehaviors && band.Behaviors.EditingCore != null && band.Behaviors.EditingCore.Behaviors.RowEditTemplate != null)
				{
					RowEditingClientBindingCollection clientBindingCollection = band.Behaviors.EditingCore.Behaviors.RowEditTemplate.ClientBindings;
					if (this._clientBindings == null && clientBindingCollection != null && clientBindingCollection.Count > 0)
					{
						for (int i = 0; i < clientBindingCollection.Count; i++)
						{
							this.ClientBindings.Add((RowEditingClientBinding)clientBindingCollection[i].Clone());
						}
					}

					if (this.Template == null && band.Behaviors.EditingCore.Behaviors.RowEditTemplate.Template != null)
					{
						this.Template = band.Behaviors.EditingCore.Behaviors.RowEditTemplate.Template;
					}
				}
			}
		}

		#endregion //IStateManager Members
		#region FindControlInTemplate

		internal Control FindControlInTemplate(string id)
		{
			// FindControl searches only this container's naming scope. The loop below falls back
			// to checking each top-level child's ID, and then that child's own scope.
			Control ctrl = this.TemplateContainer.FindControl(id);

			if (ctrl == null)
			{
				// Look for top before children.
				foreach (Control child in this.TemplateContainer.Controls)
				{
					if (child.ID == id)
						ctrl = child;
					else
						ctrl = child.FindControl(id);

					if (ctrl != null)
						break;
				}
			}

			return ctrl;
		}

		#endregion // FindControlInTemplate
	}
	#endregion // RowEditingTemplate

	#region RowEditModeActions
	/// <summary>
	/// Contains the mouse click and key press actions to enable editing.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[PersistenceMode(PersistenceMode.InnerProperty)]
	public class EditModeActions : ObjectBase
	{

		#region MouseClick

		/// <summary>
		/// Gets/Sets the action of mouse. Options are Double or None. Default is Double
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_P_MouseClickAction")]
		[DefaultValue(EditMouseClickAction.Double)]
		public virtual EditMouseClickAction MouseClick
		{
			get
			{
				return (EditMouseClickAction)this.GetValue((int)EditModeActionsProps.MouseClick, EditMouseClickAction.Double);
			}
			set
			{
				this.SetValue((int)EditModeActionsProps.MouseClick, value);
			}
		}

		#endregion //MouseClick

		#region EnableF2

		/// <summary>
		/// Gets/Sets the ability to press F2. Default is true.
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_P_EnableF2")]
		[DefaultValue(true)]
		public virtual bool EnableF2
		{
			get
			{
				return (bool)this.GetValue((int)EditModeActionsProps.EnableF2, true);
			}
			set
			{
				this.SetValue((int)EditModeActionsProps.EnableF2, value);
			}
		}
		#endregion //EnableF2
		
		#region EnableOnActive
		/// <summary>
		/// Gets/Sets the ability to go to Edit Mode when selecting a an already active cell. Default is false.
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_P_EnableOnActive")]
		[DefaultValue(false)]
		public virtual bool EnableOnActive
		{
			get
			{
				return (bool)this.GetValue((int)EditModeActionsProps.EnableOnActive, false);
			}
			set
			{
				this.SetValue((int)EditModeActionsProps.EnableOnActive, value);
			}
		}
		#endregion //EnableOnActive
		
		#region EnableOnKeyPress
		/// <summary>
		/// Gets/Sets the ability to go to Edit Mode when typing directly on an active cell. Default is false.
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_P_EnableOnKeyPress")]
		[DefaultValue(false)]
		public virtual bool EnableOnKeyPress
		{
			get
			{
				return (bool)this.GetValue((int)EditModeActionsProps.EnableOnKeyPress, false);
			}
			set
			{
				this.SetValue((int)EditModeActionsProps.EnableOnKeyPress, value);
			}
		}
		#endregion //EnableOnKeyPress

		#region ToString
		/// <summary>
		/// Prints the string representation of the EditModeActions object. 
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return "";
		}

		#endregion //ToString

		#region Base Class Overrides

		#region PropCount

        /// <summary>
		/// Returns the number of properties being serialized. 
        /// </summary>
        protected override int PropCount
        {
            get
            {
                // Four stored properties: MouseClick, EnableF2, EnableOnActive, EnableOnKeyPress.
                return 4;
            }
        }
        
        #endregion //PropCount

		#endregion //Base Class Overrides

	}

	/// <summary>
	/// Contains the mouse click and key press actions to enable row editing. 
	/// </summary>
	public class RowEditModeActions : EditModeActions
	{
		#region PropCount

		/// <summary>
		/// Returns the number of properties being serialized. 
		/// </summary>
		protected override int PropCount
		{
			get
			{
				// One more than the base, for RowSelectorMouseClick. MouseClick and EnableF2 here
				// use the same keys with different defaults: None and false.
				return 5;
			}
		}
		
		#endregion //PropCount

		#region MouseClick

		/// <summary>
		/// Gets/Sets the action of mouse. Options are Double or None. Default is None
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue(EditMouseClickAction.None)]
		[LocalizedDescription("LD_P_MouseClickAction")]
		public override EditMouseClickAction MouseClick
		{
			get
			{
				return (EditMouseClickAction)this.GetValue((int)EditModeActionsProps.MouseClick, EditMouseClickAction.None);
			}
			set
			{
				this.SetValue((int)EditModeActionsProps.MouseClick, value);
			}
		}

		#endregion //MouseClick

		#region EnableF2

		/// <summary>
		/// Gets/Sets the ability to press F2. Default is false.
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_P_EnableF2")]
		[DefaultValue(false)]
		public override bool EnableF2
		{
			get
			{
				return (bool)this.GetValue((int)EditModeActionsProps.EnableF2, false);
			}
			set
			{
				this.SetValue((int)EditModeActionsProps.EnableF2, value);
			}
		}
		#endregion //EnableF2

		#region RowSelectorMouseClick

		/// <summary>
		/// Gets/sets the mouse action for the row selector. None, Single or Double click are the options.
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_P_RowSelectorMouseClickAction")]
		[DefaultValue(EditMouseClickAction.Double)]
		public EditMouseClickAction RowSelectorMouseClick
		{
			get
			{
				return (EditMouseClickAction)this.GetValue((int)RowEditModeActionsProps.RowSelectorMouseClick, EditMouseClickAction.Double);
			}
			set
			{
				this.SetValue((int)RowEditModeActionsProps.RowSelectorMouseClick, value);
			}
		}
		#endregion //RowSelectorMouseClick
	}

	#endregion //RowEditModeActions

} //Infragistics.Web.UI.GridControls
