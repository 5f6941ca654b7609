using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;

using Infragistics.Shared;
using Infragistics.Web.UI.Framework.AppStyling;
using Infragistics.Web.UI.Framework;
using System.ComponentModel.Design;
using System.Collections;
using Infragistics.Web.UI.Framework.Persistence;
using System.Web.Script.Serialization;
using System.Web.UI.Design;

namespace Infragistics.Web.UI.GridControls {
    /// <summary>
    /// Represents manageable column resizing operations on a <see cref="Infragistics.Web.UI.GridControls.WebDataGrid"/> control and a single or multi-layouts <see cref="Infragistics.Web.UI.GridControls.WebHierarchicalDataGrid"/> control.
    /// </summary>
    [LocalizedDisplayName("BHVR_ColumnResizing")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    [LocalizedDescription("BHVRD_ColumnResizing")]
    public class ColumnResizing : GridBehavior, IColumnSettings, IColumnResizing, IBehaviorInterface, IInheritableBehavior, IHierarchicalBehavior {
        #region Members

        internal const string BehaviorName = "ColumnResizing";
        private const string RESIZEINDICATORCSSCLASS = "P0";
        private ColumnResizeSettings _columnResizeSettings;
        private const string ENABLE_INHERITANCE = "P1";
        private ColumnResizingAutoPostBackFlags _columnResizingAutoPostBackFlags;

        #endregion // Members

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnResizing"/> class.
        /// </summary>
        public ColumnResizing() {
           
        }
        #endregion // Constructor


        #region Public Methods

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ColumnResizing"/> is enabled.
        /// </summary>
        /// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
        [LocalizedDescription("LD_WDG_B_P_Enabled")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(true)]
        [NotifyParentProperty(true)]
        public override bool Enabled {
            get {
                return this.GetValue(ENABLED, true);
            }
            set {
                bool oldValue = this.Enabled;
                // The new value is stored before the load or unload hooks run, so those hooks see
                // the updated state. The hooks run only on a real change and only after the grid
                // is initialized.
                this.SetValue(ENABLED, value);
                if (oldValue != value) {
                    if (this.Grid != null && this.Grid.IsInitialized) {
                        if (value) {
                            OnLoad();
                        } else {
                            OnUnload();
                        }
                    }
                }
                
                
                // In a child grid, the flag must agree with the band's behavior, if the band has
                // one, or else with the owner control's behavior. A mismatch, or an owner with no
                // resizing behavior, throws. The value has already been stored by the time it
                // throws.
                if (this.Grid != null && this.Grid is ContainerGrid) {
                    if (((ContainerGrid)this.Grid).BandHasBehaviors && ((ContainerGrid)this.Grid).Band.Behaviors.ColumnResizing != null) {
                        if (((ContainerGrid)this.Grid).Band.Behaviors.ColumnResizing.Enabled != value) {
                            throw new InvalidOperationException(SR.GetString("WHDG_CR_ResizingEnabledException"));
                        }
                    } else if (((ContainerGrid)this.Grid).ParentRow.OwnerControl.Behaviors.ColumnResizing == null || ((ContainerGrid)this.Grid).ParentRow.OwnerControl.Behaviors.ColumnResizing.Enabled != value) {
                        throw new InvalidOperationException(SR.GetString("WHDG_CR_ResizingEnabledException"));
                    }
                }
            }
        }

        /// <summary>
        /// Account for the possibility of needing to serialize the ColumnsResizing behavior because other default behaviors are to be serialized
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeColumnSettings() {
            // This always returns true, so the settings collection is always serialized, even when
            // it is empty.
            return true;
        }

        /// <summary>
        /// Gets or sets the resizing behavior of columns based on data type.
        /// </summary>
        /// <value>The <see cref="Infragistics.Web.UI.GridControls.ColumnResizeSetting"/> to get or set the resizing behavior of columns based on data type.</value>
        [LocalizedDescription("LD_P_ColumnResizeSettings")]        
        [Editor("Infragistics.Web.UI.Design.ColumnSettingCollectionTypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [NotifyParentProperty(true)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]        
        public ColumnResizeSettings ColumnSettings {
            get {
                if (_columnResizeSettings == null) {
                    // The collection is created on first access. It must start tracking at once if
                    // this behavior is already tracking; otherwise later changes would be lost
                    // from view state.
                    _columnResizeSettings = new ColumnResizeSettings(this.Grid);
                    if (IsTrackingViewState) {
                        ((IStateManager)_columnResizeSettings).TrackViewState();
                    }
                }
                return _columnResizeSettings;
            }
        }
        #endregion//Public Methods

        #region Public Properties

        /// <summary>
        /// Gets the name
        /// </summary>
        /// <value></value>
        public override string Name {
            get {
                return ColumnResizing.BehaviorName;
            }
        }

        /// <summary>
        /// Gets or sets the custom CSS class that is applied to the resize indicator.
        /// </summary>
        /// <value>The resize indicator CSS class.</value>
        /// <remarks>The name of the CSS class that is applied to a resize indicator that displays the current size of a column during resize operations.</remarks>
        [LocalizedDescription("LD_P_ResizeIndicatorCssClass")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]        
        public string ResizeIndicatorCssClass {
            get {
                return this.GetValue(RESIZEINDICATORCSSCLASS, "");
            }
            set {
                this.SetValue(RESIZEINDICATORCSSCLASS, value);
            }
        }
        #endregion // Public Properties

        #region Script
        /// <summary>
        /// Called to add any scripts needed to the passed in list.
        /// </summary>
        /// <param name="scriptReferences"></param>
        protected override void RegisterScripts(List<ScriptReference> scriptReferences) {
            base.RegisterScripts(scriptReferences);
            // The drag-drop script is added before the resizing script, which keeps that order on
            // the page.
            scriptReferences.Add(ControlRunBot.ResolveScriptReference("Infragistics.Web.UI.SharedScripts", "Infragistics.Web.UI.SharedScripts_obf", "igDragDrop.js"));
            scriptReferences.Add(ControlRunBot.ResolveScriptReference("Infragistics.Web.UI.GridControls.WebDataGrid.js", "Infragistics.Web.UI.GridControls.WebDataGrid.js_obf", "igWebDataGridColumnResizing.js"));   
        }

        #endregion //Script

        #region AutoPostBackFlags
        /// <summary>
        /// Gets the flags that determine which column resizing actions cause an AutoPostBack.
        /// </summary>
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocalizedDescription("LD_P_ColumnResizingAutoPostBackFlags")]
        [NotifyParentProperty(true)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ColumnResizingAutoPostBackFlags AutoPostBackFlags {
            get {
                if (_columnResizingAutoPostBackFlags == null) {
                    // The flags object inherits the tracking state that is current when it is
                    // first created.
                    _columnResizingAutoPostBackFlags = new ColumnResizingAutoPostBackFlags(IsTrackingViewState);
                }
                return _columnResizingAutoPostBackFlags;
            }
        }

        /// <summary>
        /// Determines whether the AutoPostBackFlags need to be serialized.
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeAutoPostBackFlags() {
            // The flags are serialized only when they have been created and hold a non-default
            // value.
            return _columnResizingAutoPostBackFlags != null && !_columnResizingAutoPostBackFlags.IsEmpty;
        }
        #endregion //AutoPostBackFlags

        #region ClientSideEvents
        /// <summary>
        /// Gets the resized client events.
        /// </summary>
        /// <value>The header ClientEvents.</value>
        /// <remarks>ClientSideEvents contains a list of client side events that can be raised and the javascript that will be invoked when the event is raised.</remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [NotifyParentProperty(true)]
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_P_ClientEvents")]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public ColumnResizingClientEvents ColumnResizingClientEvents {
            get {
                // This relies on CreateClientEvents returning a ColumnResizingClientEvents;
                // otherwise the property yields null.
                return this.ClientEvents as ColumnResizingClientEvents;
            }
        }

        /// <summary>
        /// Create and return an interface to our ClientEvents.
        /// </summary>
        /// <returns></returns>
        protected override ClientEventsBase CreateClientEvents() {
            return new ColumnResizingClientEvents(this.Grid, true);
        }
        #endregion //ClientSideEvents

        #region Events
        #region ColumnResizedEvent
        [LocalizedDescription("LD_WDG_COLUMNRESIZING_E_ColumnResized")]
        [Browsable(false)]        
        public event ColumnResizedEventHandler ColumnResized {
            add {
                // Handlers are stored on the grid, not on this behavior. Adding a handler
                // therefore throws if Grid is null.
                this.Grid.ColumnResized += value;
            }
            remove {
                this.Grid.ColumnResized -= value;
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasColumnResizedHandled {
            get {
                return this.Grid.GridEvents[WebDataGrid.EventColumnResizedID] != null;
            }
        }

        /// <summary>
        /// This raises the event with this behavior as sender.
        /// </summary>
        protected internal void OnColumnResized(ColumnResizingEventArgs e) {
            if (this.Grid != null && HasColumnResizedHandled) {                
                ColumnResizedEventHandler handler = this.Grid.GridEvents[WebDataGrid.EventColumnResizedID] as ColumnResizedEventHandler;
                if (handler != null) {                    
                    handler(this, e);
                }
            }
        }

        #endregion
        #endregion

        #region Overrides
        /// <summary>
        /// Stuff to do OnAction to a serverSideEvents only defined here
        /// </summary>
        /// <param name="actionType"></param>
        /// <param name="id"></param>
        /// <param name="value"></param>
        /// <param name="tag"></param>
        protected override void OnAction(string actionType, object id, object value, object tag) {
            base.OnAction(actionType, id, value, tag);

            // The value is a JSON object with SourceColumn, ResizedColumns (an array of keys),
            // OriginalWidths (an array of unit strings) and an optional "hierarchical" marker. A
            // missing key or a wrong type throws here.
            if (actionType == "ColumnResized") {

                JavaScriptSerializer jss = new JavaScriptSerializer();
                Dictionary<string, object> actionsDict = jss.DeserializeObject((string)value) as Dictionary<string, object>;

                // FromKey with an unknown key leaves srcField null; the event is still raised with
                // a null Column.
                GridField srcField = (Grid.Fields.FromKey((string)actionsDict["SourceColumn"]) as GridField);

                object[] resizedColumns = (object[])actionsDict["ResizedColumns"];
                GridField[] resColumns = new GridField[resizedColumns.Length];


                for (int i = 0; i < resizedColumns.Length; i++) {
                    resColumns[i] = (Grid.Fields.FromKey((string)resizedColumns[i]) as GridField);
                    if (actionsDict.ContainsKey("hierarchical") && Grid is ContainerGrid) {
                        // For hierarchical grids, the new width is copied to the matching column
                        // of the main grid, so the main grid's layout follows the resize. If the
                        // key is unknown, resColumns[i] is null and reading its Width throws.
                        GridField mcol = (Grid.FindInternalColumn(((ContainerGrid)Grid).MainGrid.Columns, (string)resizedColumns[i]) as GridField);
                        if (mcol != null) {
                            mcol.Width = resColumns[i].Width;
                        }
                    }
                }

                // OriginalWidths is indexed in parallel with ResizedColumns; Unit.Parse turns
                // strings such as "120px" into units.
                object[] widths = (object[])actionsDict["OriginalWidths"];
                Unit[] origWidths = new Unit[widths.Length];
                for (int i = 0; i < widths.Length; i++) {
                    origWidths[i] = Unit.Parse((string)widths[i]);
                }

                ColumnResizingEventArgs e = new ColumnResizingEventArgs(srcField, resColumns, origWidths);

                // For hierarchical grids, the event is raised on the main grid with the main grid
                // as sender, not on this child behavior.
                if (actionsDict.ContainsKey("hierarchical") && Grid is ContainerGrid) {
                    ((ContainerGrid)Grid).MainGrid.OnColumnResized(((ContainerGrid)Grid).MainGrid, e);
                } else {
                    OnColumnResized(e);
                }
            }

        }

        /// <summary>
        /// Gets the prop count.
        /// </summary>
        /// <value>The prop count.</value>
        protected override int PropCount {
            // This is the positional property count for this behavior.
            get { return 3; }
        }

        /// <summary>
        /// Saves the custom client properties.
        /// </summary>
        protected override void SaveClientProperties() {
            // The short names "ric", "apcr", "agc" and "imld" are keys that the client script
            // reads, so they must not change.
            this.WriteClientOnlyProperty("ric", this.ResolveCssClass(this.ResizeIndicatorCssClass, (int)WebDataGridColumnResizingRoles.ResizeIndicator));
            this.WriteClientOnlyProperty("apcr", this.AutoPostBackFlags.ColumnResized);
            if (this.Grid is ContainerGrid) {
                this.WriteClientOnlyProperty("agc", (this.Grid.AutoGenerateColumns || ((ContainerGrid)this.Grid).Band == null || this.Grid.Columns.Count != ((ContainerGrid)this.Grid).Band.Columns.Count));
                this.WriteClientOnlyProperty("imld", ((ContainerGrid)this.Grid).IsManualLoadOnDemand);
            }
            base.SaveClientProperties();
        }
        /// <summary>
        /// Saves the client collections.
        /// </summary>
        /// <param name="collectionList">The collection list.</param>
        protected override void SaveClientCollections(ArrayList collectionList) {
            base.SaveClientCollections(collectionList);
            // The position in this list must match the collections[0] index read in
            // LoadClientCollections.
            collectionList.Add(this.ColumnSettings);
        }

        /// <summary>
        /// Loads the client collections.
        /// </summary>
        /// <param name="collections">The collections.</param>
        protected override void LoadClientCollections(object[] collections) {
            // collections[0] maps column keys to positional property arrays. If it is null, the
            // foreach throws.
            Dictionary<string, object> posColSettings = collections[0] as Dictionary<string, object>;
            foreach (KeyValuePair<string, object> setting in posColSettings) {
                ColumnResizeSetting colResizeSetting = this.ColumnSettings[setting.Key];
                if (colResizeSetting == null) {
                    colResizeSetting = new ColumnResizeSetting();
                    colResizeSetting.ColumnKey = setting.Key;
                    // A setting is created for a key that is not yet present, so client changes to
                    // columns without markup settings are kept. The ColumnSettings getter above
                    // guarantees _columnResizeSettings is not null here.
                    _columnResizeSettings.Add(colResizeSetting);
                }
                if (colResizeSetting != null) {
                    ((IClientState)colResizeSetting).LoadClientProperties(setting.Value as object[]);
                }
            }
        }

        protected override void LoadClientCollectionsTransactionList(object[] collections) {
            base.LoadClientCollectionsTransactionList(collections);
            Dictionary<string, object> posColSettings = collections[0] as Dictionary<string, object>;
            if (posColSettings != null && posColSettings.Count > 0) {                
                foreach (KeyValuePair<string, object> setting in posColSettings) {
                    // Each entry is a [columnKey, propertyIndex, value] triple that sets one
                    // positional property.
                    object[] transList = (object[])setting.Value;
                    ColumnResizeSetting colResizeSetting = this.ColumnSettings[(string)transList[0]];
                    if (colResizeSetting == null) {
                        colResizeSetting = new ColumnResizeSetting();
                        colResizeSetting.ColumnKey = (string)transList[0];
                        _columnResizeSettings.Add(colResizeSetting);
                    }
                    if (colResizeSetting != null) {
                        ((IClientState)colResizeSetting).LoadPositionalProperty((int)transList[1], transList[2]);
                    }
                }
            }
        }

        private RoleInfo[] _roleInfos = new RoleInfo[] {
            new RoleInfo("ResizeIndicator", -1, null, (int)WebDataGridColumnResizingRoles.ResizeIndicator)
        };
     
        /// <summary>
        /// Gets the role info.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        protected override RoleInfo GetRoleInfo(int index) {
            // This bound must match the length of _roleInfos, which holds one entry.
            if (index < 0 || index >= this.GetRoleCount()) {
                return null;
            }
            return _roleInfos[index];
        }
        /// <summary>
        /// Gets the role info count.
        /// </summary>
        /// <returns></returns>
        protected override int GetRoleCount() {
            return 1;
        }
        #endregion //Overrides

        #region IColumnSettings Members


        ColumnSettingCollection IColumnSettings.ColumnSettings {
            get { return this.ColumnSettings; }
        }

        string IColumnSettings.ItemName {
            get { return SR.GetString("ColumnResizingSettingName"); }
        }

        #endregion

        #region State Management

        /// <summary>
        /// Enables a server control to track changes to its view state so they can be stored in the object's <see cref="P:System.Web.UI.Control.ViewState"/> object.
        /// </summary>
        protected override void TrackViewState() {
            base.TrackViewState();
            if (IsTrackingViewState) {
                if (this._columnResizeSettings != null) {
                    ((IStateManager)this._columnResizeSettings).TrackViewState();
                }
            }
        }

        /// <summary>
        /// Called during the save view state phase to save changes that occurred to the ViewState.
        /// </summary>
        /// <returns></returns>
        protected override object SaveViewState() {
            // The save order is base state at index 0, then the settings at index 1. LoadViewState
            // reads the same positions.
            ArrayList list = new ArrayList {
                base.SaveViewState(),
                this._columnResizeSettings == null ?
                null : ((IStateManager)this.ColumnSettings).SaveViewState()};

            return list;
        }

        /// <summary>
        /// Called during the Load View State phase to populate a class from a previously-saved state.
        /// </summary>
        /// <param name="savedState"></param>
        protected override void LoadViewState(object savedState) {
            ArrayList list = (ArrayList)savedState;
            base.LoadViewState(list[0]);
            // The settings collection is created only when state was saved for it.
            if (list[1] != null) {
                ((IStateManager)this.ColumnSettings).LoadViewState(list[1]);
            }
        }
        #endregion

        
        /// <summary>
        /// Gets or sets a boolean value indicating if inheritance is enabled
        /// </summary>
        /// <value>A boolean value</value>
        [DefaultValue(false)]
        [LocalizedDescription("LD_WHDG_HB_P_EnableInheritance")]
        [NotifyParentProperty(true)]
        public bool EnableInheritance {
            get {
                return this.GetValue(ENABLE_INHERITANCE, false);
            }
            set {
                this.SetValue(ENABLE_INHERITANCE, value);
            }
        }

        /// <summary>
        /// Called to copy the events from the Band.
        /// </summary>
        /// <param name="band">The band object</param>
        void IInheritableBehavior.CopyBandEvents(IBand band) {
            if (this.Grid != null) {                
                if (band is Band && ((Band)band).BehaviorEvents[Band.EventColumnResizedID] != null) {
                    // The event handlers come from a Band or from the hierarchical grid's root
                    // view, and are merged into this grid's event list.
                    this.Grid.GridEvents.AddHandler(WebDataGrid.EventColumnResizedID, ((Band)band).BehaviorEvents[Band.EventColumnResizedID]);
                } else if (band is WebHierarchicalDataGrid && ((WebHierarchicalDataGrid)band).GridView.GridEvents[WebDataGrid.EventColumnResizedID] != null) {
                    this.Grid.GridEvents.AddHandler(WebDataGrid.EventColumnResizedID, ((WebHierarchicalDataGrid)band).GridView.GridEvents[WebDataGrid.EventColumnResizedID]);
                }
            }           
        }


        #region ICloneable Interface
        /// <summary>
        /// Creates a copy of this behavior.
        /// </summary>
        /// <returns></returns>
        public override object Clone() {
            ColumnResizing ret = (ColumnResizing)base.Clone();

            // The settings are deep-copied item by item so the clone does not share setting
            // objects.
            if (this._columnResizeSettings != null && this._columnResizeSettings.Count > 0) {
                int cnt = this._columnResizeSettings.Count;
                for (int i = 0; i < cnt; i++) {
                    ((ColumnSettingCollection)ret.ColumnSettings).Add((ColumnSetting)this._columnResizeSettings[i].Clone());
                }

            }

            if (this._columnResizingAutoPostBackFlags != null) {
                // The clone receives the same flags instance, not a copy, so changing the flags on
                // one affects the other.
                ret._columnResizingAutoPostBackFlags = this.AutoPostBackFlags;
            }
            

            return ret;
        }

        /// <summary>
        /// Copies to.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="deep">if set to <c>true</c> [deep].</param>
        public override void CopyTo(Infragistics.Web.UI.Framework.ObjectBase obj, bool deep) {
            base.CopyTo(obj, deep);
            ColumnResizing resizingBehavior = (ColumnResizing)(object)obj;
            
            if (deep) {
                if (this._columnResizeSettings != null && this.ColumnSettings.Count > 0) {
                    int cnt = this.ColumnSettings.Count;
                    for (int i = 0; i < cnt; i++) {
                         ((ColumnSettingCollection)resizingBehavior.ColumnSettings).Add((ColumnSetting)this.ColumnSettings[i].Clone());
                    }
                }
            }

            // The source grid's ColumnResized handler chain is added to the target grid.
            if (resizingBehavior.Grid != null && this.Grid != null && this.HasColumnResizedHandled) {
                resizingBehavior.Grid.GridEvents.AddHandler(WebDataGrid.EventColumnResizedID, this.Grid.GridEvents[WebDataGrid.EventColumnResizedID]);
            }

            if (this._columnResizingAutoPostBackFlags != null) {
                this._columnResizingAutoPostBackFlags.CopyTo(resizingBehavior.AutoPostBackFlags);
            }
        }
        #endregion
    }

    /// <summary>
    /// Indicates what conditions will result in an AutoPostBack.
    /// </summary>
    public class ColumnResizingAutoPostBackFlags : Infragistics.Web.UI.Framework.ObjectBase {

        #region Constructor

        /// <summary>
        /// Creates a new instance of ColumnResizingAutoPostBackFlags.
        /// </summary>
        /// <param name="trackViewState">Whether this instance should track viewstate</param>
        public ColumnResizingAutoPostBackFlags(bool trackViewState) : base(trackViewState) { }

        #endregion Constructor

        #region Properties

        #region Public

        /// <summary>
        /// Gets/Sets whether PostBacks will occur for ColumnResized events
        /// </summary>
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_ColumnResizingAutoPostBackFlags_P_ColumnResized")]
        [DefaultValue(false)]
        public bool ColumnResized {
            get {
                return this.GetValue(ColumnResizingAutoPostBackFlags.ColumnResizedID, false);
            }
            set {
                this.SetValue(ColumnResizingAutoPostBackFlags.ColumnResizedID, value);
            }
        }

        /// <summary>This should tell if all the properties are currently the default value so that it knows it has no actual data</summary>
        public override bool IsEmpty {
            get {
                // ColumnResized is the only flag, so the object is empty exactly when it is false.
                return !this.ColumnResized;
            }
        }
        #endregion

        #endregion Properties

        #region Methods
        #region Public


        #region ToString
        /// <summary>Converts the AutoPostback properties to a string</summary>
        /// <returns>A string</returns>
        public override string ToString() {
            if (this.IsEmpty) {
                return String.Empty;
            }

            string hasData = SR.GetString("LD_HasData");
            // If the localized text is missing or empty, the fixed English text is returned
            // instead.
            if (hasData == null || hasData.Length == 0) {
                return "(Has Data)";
            }

            return hasData;
        }
        #endregion
        #endregion Public
        #region Internal



        #endregion Internal
        #region Protected
        #endregion Protected
        #region Private

        #endregion Private
        #endregion Methods

        #region Static Variables

        #region Public

        /// <summary>Identifier for the ColumnResizing property flag for AutoPostBacks.</summary>
        private const string ColumnResizedID = "columnResized";
        #endregion Public
        #endregion Static Variables

        #region Instance Variables

        #endregion Instance Variables
    }

    /// <summary>
    /// Represents ClientSideEvents for the Column Resizing behavior.
    /// </summary>
    public class ColumnResizingClientEvents : BehaviorClientEventsBase {


        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnResizingClientEvents"/> class.
        /// </summary>
        /// <param name="owner">The grid.</param>
        /// <param name="trackViewState">if set to <c>true</c> [track view state].</param>
        public ColumnResizingClientEvents(WebDataGrid owner, bool trackViewState)
            : base(owner, trackViewState) {
            // The three local names map in order to IDs 3, 4 and 5, after the base class's IDs 0
            // to 2. NumberOfProperties is 6 (3 base + 3 local).
            this.AddNames(_namesLocal);
        }


        /// <summary>
        /// Event that is raised when a column resizing operation begins.
        /// </summary>
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        #region Class Editors
        [SwitchToDesignView(true)]
        [LocalizedDescription("LD_CV_ColumnResizing")]
        [ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.ColumnResizingEventArgs" })]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        #endregion
        public string ColumnResizing {
            get {
                return this.GetProperty(ColumnResizingID);
            }
            set {
                this.SetProperty(ColumnResizingID, value);
            }
        }
        /// <summary>
        /// Event that is raised during a column resizing operation as the user changes the size of the column.
        /// </summary>
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        #region Class Editors
        [SwitchToDesignView(true)]
        [LocalizedDescription("LD_CV_ColumnResizeDragging")]
        [ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.ColumnResizeDraggingEventArgs" })]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        #endregion
        public string ColumnResizeDragging {
            get {
                return this.GetProperty(ColumnResizeDraggingID);
            }
            set {
                this.SetProperty(ColumnResizeDraggingID, value);
            }

        }
        /// <summary>
        /// Event that is raised when a column resizing operation completes.
        /// </summary>
        [LocalizedDescription("LD_CV_ColumnResized")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        #region Class Editors
        [SwitchToDesignView(true)]
        [ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.ColumnResizedEventArgs" })]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        #endregion
        public string ColumnResized {
            get {
                return this.GetProperty(ColumnResizedID);
            }
            set {
                this.SetProperty(ColumnResizedID, value);
            }
        }      

        #region Constants
        /// <summary>
        /// These IDs must follow on from the base class's IDs and match the order of _namesLocal.
        /// </summary>
        private const int ColumnResizingID = 3;
        private const int ColumnResizeDraggingID = 4;
        private const int ColumnResizedID = 5;       
        
        private const int NumberOfPropertiesLocal = 3;        
        #endregion


        #region Members
        private static string[] _namesLocal = { "ColumnResizing", "ColumnResizeDragging", "ColumnResized" };
        protected const int NumberOfProperties = 6;
        #endregion
    }
    /// <summary>
    /// Represents a container for event data for an event that is raised after the user has resized a column.
    /// </summary>
    public class ColumnResizingEventArgs : EventArgs {
        private Unit[] _originalWidths;
        private GridField _column;
        private GridField[] _columnsResized;
        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnResizingEventArgs"/> class.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <param name="columnsResized">A list of columns that were resized.</param>
        /// <param name="originalWidths">The original width of the columns before they were resized.</param>
        public ColumnResizingEventArgs(GridField column, GridField[] columnsResized, Unit[] originalWidths) {
            // The arrays are stored as passed. OriginalWidths[i] belongs to ColumnsResized[i].
            this._originalWidths = originalWidths;
            this._column = column;
            this._columnsResized = columnsResized;
        }

        /// <summary>
        /// Gets the column.
        /// </summary>
        /// <value>The column.</value>
        public GridField Column {
            get {
                return this._column;
            }
        }

        /// <summary>
        /// Gets the columns which were resized as a result of dragging the Column.
        /// </summary>
        /// <value>The columns resized.</value>        
        public GridField[] ColumnsResized {
            get {
                return this._columnsResized;
            }
        }
        /// <summary>
        /// Gets the original widths of the columns resized.
        /// </summary>
        /// <value>The original widths.</value>     
        public Unit[] OriginalWidths {
            get {
                return this._originalWidths;
            }
        }

    }
}
