/*
 * Server side of the grid's column-moving behavior: it sends drag indicator CSS classes, the drag
 * style and per-column move settings to the client, and handles the client's "HeaderDropped"
 * action by setting the moved column's VisibleIndex and raising ColumnMoved through the grid's
 * event list. The per-column ColumnMoveSettings are created on first use and travel through view
 * state, client state, cloning and copying alongside the base behavior state. Persistence saves
 * each field's key and VisibleIndex as a child ControlData. LoadSettings only holds that block;
 * the GridFieldsFilled handler wired in OnLoad applies it once and then drops it. OnUnload unhooks
 * that handler again.
 */
namespace Infragistics.Web.UI.GridControls
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Web.Script.Serialization;
    using System.Web.UI;
    using System.Web.UI.Design;
    using Infragistics.Web.UI;
    using Infragistics.Web.UI.Framework;
    using Infragistics.Web.UI.Framework.AppStyling;
    using Infragistics.Web.UI.Framework.Persistence;

    /// <summary>
    /// Behavior that moves grid columns by dragging their headers; it also exposes its per-column
    /// settings through IColumnSettings, copies band handlers through IInheritableBehavior and
    /// saves column order through ISupportPersistence.
    /// </summary>
    [LocalizedDescription("BHVRD_ColumnMoving")]
    [LocalizedDisplayName("BHVR_ColumnMoving")]
    public class ColumnMoving : GridBehavior, 
    IColumnSettings,
    IColumnMoving,
    IInheritableBehavior, 
    ISupportPersistence
    {
        /// <summary>
        /// Returned by Name, which SaveSettings passes to the persistence manager as this
        /// behavior's name.
        /// </summary>
        internal const string BehaviorName = "ColumnMoving";

        /// <summary>
        /// Storage keys for the three indicator CSS classes kept through GetValue/SetValue;
        /// SaveClientProperties resolves them with role indexes 0, 1 and 2.
        /// </summary>
        private const string TOPDRAGINDICATORCSSCLASS = "P0";
        private const string MIDDLEDRAGINDICATORCSSCLASS = "P1";
        private const string BOTTOMDRAGINDICATORCSSCLASS = "P2";

        /// <summary>
        /// Storage key for the EnableInheritance flag, kept the same way as the CSS classes.
        /// </summary>
        private const string ENABLE_INHERITANCE = "P4";

        /// <summary>
        /// Positional key for DragStyle, used with the numeric GetValue/SetValue overloads.
        /// </summary>
        private const int PropColumnMovingStyle = 1;

        /// <summary>
        /// Created on first read of ColumnSettings; view state, Clone and CopyTo test this field
        /// for null so they do not create an empty collection.
        /// </summary>
        private ColumnMoveSettings _ColumnMoveSettings;
        /// <summary>
        /// Kept in a plain field rather than through GetValue/SetValue like the other CSS classes;
        /// the getter turns null into an empty string.
        /// </summary>
        private string _dragMarkupCssClass;
        /// <summary>
        /// Order matters: indexes 0 to 2 are the top, middle and bottom indicators passed to
        /// ResolveCssClass, and 3 is the drag markup; GetRoleCount returns 4 to match this array.
        /// </summary>
        RoleInfo[] _roleInfos = 
        {
            new RoleInfo("TopDragIndicator"),
            new RoleInfo("MiddleDragIndicator"),
            new RoleInfo("BottomDragIndicator"),
            new RoleInfo("DragMarkup")
        };

        
        /// <summary>
        /// Kept so OnLoad subscribes at most once and OnUnload can detach the same delegate.
        /// </summary>
        private GridBehaviorEvents.GridFieldsFilledHandler _gridFieldsFilledHandler;
        /// <summary>
        /// Visible-index block taken from the last LoadSettings and waiting for GridFieldsFilled;
        /// null when nothing is pending.
        /// </summary>
        private ControlData _visIndexData;

        
        
        
        public ColumnMoving() {
            
        }
        
        /// <summary>
        /// Tells the designer serializer to always write ColumnSettings, even when the collection
        /// is empty.
        /// </summary>
        protected bool ShouldSerializeColumnSettings()
        {
            return true;
    }

        [Editor("Infragistics.Web.UI.Design.ColumnSettingCollectionTypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof (UITypeEditor))]
        [LocalizedDescription("LD_P_ColumnMoveSettings")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [NotifyParentProperty(true)]
        public ColumnMoveSettings ColumnSettings
        {
            // Creates the collection on first read, bound to the grid; if the behavior already
            // tracks view state, the new collection starts tracking too, so changes made to it
            // after that point are saved.
            get
            {
                if (this._ColumnMoveSettings == null)
                {
                    this._ColumnMoveSettings = new ColumnMoveSettings(this.Grid);
                    if (((IStateManager)this).IsTrackingViewState)
                    {
                        ((IStateManager)this._ColumnMoveSettings).TrackViewState();
                    }
                }
                return this._ColumnMoveSettings;
            }
        }

        
        
        
        /// <summary>
        /// The name of the behavior.
        /// </summary>
        public override string Name
        {
            get { return BehaviorName; }
        }
        
        
        /// <summary>
        /// Gets or sets the CSS class that is assigned to the top drag indicator.
        /// </summary>
        [LocalizedDescription("LD_P_TopDragIndicatorCssClass")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        public string TopDragIndicatorCssClass
        {
            get
            {
                // Reads as an empty string when nothing has been stored; the middle and bottom
                // classes behave the same.
                return this.GetValue<string>(TOPDRAGINDICATORCSSCLASS, "");
            }
            set
            {
                this.SetValue(TOPDRAGINDICATORCSSCLASS, value);
            }
        }
        
        
        /// <summary>
        /// Gets or sets the CSS class that is assigned to the middle drag indicator.
        /// </summary>
        [LocalizedDescription("LD_P_MiddleDragIndicatorCssClass")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        public string MiddleDragIndicatorCssClass
        {
            get
            {
                return this.GetValue<string>(MIDDLEDRAGINDICATORCSSCLASS, "");
            }
            set
            {
                this.SetValue(MIDDLEDRAGINDICATORCSSCLASS, value);
            }
        }
        
        
        /// <summary>
        /// Gets or sets the CSS class that is assigned to the bottom drag indicator.
        /// </summary>
        [LocalizedDescription("LD_P_BottomDragIndicatorCssClass")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        public string BottomDragIndicatorCssClass
        {
            get
            {
                return this.GetValue<string>(BOTTOMDRAGINDICATORCSSCLASS, "");
            }
            set
            {
                this.SetValue(BOTTOMDRAGINDICATORCSSCLASS, value);
            }
        }
        
        
        

        /// <summary>
        /// Gets or sets the CSS class that is assigned to the header while it is being dragged.
        /// </summary>
        [LocalizedDescription("LD_P_DragMarkupCssClass")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        public string DragMarkupCssClass
        {
            get
            {
                // Normalizing null here means the "dmc" value written in SaveClientProperties is
                // never null.
                if (this._dragMarkupCssClass == null)
                {
                    this._dragMarkupCssClass = "";
                }
                return this._dragMarkupCssClass;
            }
            set
            {
                this._dragMarkupCssClass = value;
            }
        }

        
        
        /// <summary>
        /// Gets or sets the style of the header that is currently being dragged.
        /// </summary>
        [LocalizedDescription("LD_P_HeaderDragStyle")]
        [DefaultValue(HeaderDragStyle.Slide)]
        [NotifyParentProperty(true)]
        public HeaderDragStyle DragStyle
        {
            get
            {
                // Falls back to Slide when no value has been stored under the positional key.
                return (HeaderDragStyle)this.GetValue(PropColumnMovingStyle, HeaderDragStyle.Slide);
            }
            set
            {
                SetValue(PropColumnMovingStyle, value);
            }
        }

        /// <summary>
        /// Registers scripts. Overriden from base class. 
        /// </summary>
        /// <param name="scriptReferences">Scripts to register.</param>
        protected override void RegisterScripts(List<ScriptReference> scriptReferences)
        {
            // The shared drag-and-drop script is added before the grid's column-moving script,
            // after any scripts the base registers.
            base.RegisterScripts(scriptReferences);
            scriptReferences.Add(ControlRunBot.ResolveScriptReference("Infragistics.Web.UI.SharedScripts", "Infragistics.Web.UI.SharedScripts_obf", "igDragDrop.js"));
            scriptReferences.Add(ControlRunBot.ResolveScriptReference("Infragistics.Web.UI.GridControls.WebDataGrid.js", "Infragistics.Web.UI.GridControls.WebDataGrid.js_obf", "igWebDataGridColumnMoving.js"));
        }

        
        
        /// <summary>
        /// Gets the client events.
        /// </summary>
        /// <value>The client events.</value>
        [LocalizedCategory("LC_Behavior")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_P_ClientEvents")]
        public ColumnMovingClientEvents ColumnMovingClientEvents
        {
            get
            {
                // Yields null if ClientEvents is not a ColumnMovingClientEvents;
                // CreateClientEvents below is what makes it one.
                return this.ClientEvents as ColumnMovingClientEvents;
            }
        }

        
        
        /// <summary>
        /// Create the specific ClientEvents Object.
        /// </summary>
        /// <returns>Client Events Object.</returns>
        protected override ClientEventsBase CreateClientEvents()
        {
            // Passes true for trackViewState, so the client event settings track view state from
            // creation.
            return new ColumnMovingClientEvents(this.Grid, true);
        }

        
        
        /// <summary>
        /// This event is thrown when a column is moved
        /// </summary>
        [LocalizedDescription("LD_WDG_ColumnMoving_E_ColumnMoved")]
        [Browsable(false)]
        public event ColumnMovedEventHandler ColumnMoved
        {
            // Handlers are added to and removed from the grid's ColumnMoved event; this behavior
            // keeps no handler list of its own.
            add
            {
                this.Grid.ColumnMoved += value;
            }
            remove
            {
                this.Grid.ColumnMoved -= value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasColumnMovedHandled
        {
            get
            {
                // True when the grid's event list holds any delegate under the column-moved key.
                return Grid.GridEvents[WebDataGrid.EventColumnMovedID] != null;
            }
        }

        /// <summary>
        /// Raises the <see cref="E:ColumnMoved"/> event.
        /// </summary>
        /// <param name="e">The <see cref="Infragistics.Web.UI.GridControls.ColumnMovingEventArgs"/> instance containing the event data.</param>
        protected internal void OnColumnMoved(ColumnMovingEventArgs e)
        {
            // Does nothing when no handler is stored; when one is, the sender passed is this
            // behavior, not the grid.
            if (this.HasColumnMovedHandled)
            {
                var handler = Grid.GridEvents[WebDataGrid.EventColumnMovedID] as ColumnMovedEventHandler;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
        }


        /// <summary>
        /// Handles only the "HeaderDropped" action. Its value is a JSON object with SourceColumn
        /// (the column key), TargetIndex and OriginalIndex. The column is found among internal
        /// columns when the grid has them, otherwise by key in Fields.
        /// </summary>
        protected override void OnAction(string actionType, object id, object value, object tag)
        {
            base.OnAction(actionType, id, value, tag);
            if (actionType == "HeaderDropped")
            {
                JavaScriptSerializer jser = new JavaScriptSerializer();
                Dictionary<string, object> dict = jser.DeserializeObject((string)value) as Dictionary<string, object>;
                string uniqieName = (string)dict["SourceColumn"];

                ControlDataField field = null;
                if (Grid.HasColumnsInternal)
                {
                    field = Grid.FindInternalColumn(uniqieName);

                }
                else
                {
                    field = Grid.Fields.FromKey(uniqieName);
                }

                int target = (int)dict["TargetIndex"];
                int oldPos = (int)dict["OriginalIndex"];

                // Built before VisibleIndex changes; PreviousVisibleIndex is the client's
                // OriginalIndex, not a value read back from the column.
                ColumnMovingEventArgs e = new ColumnMovingEventArgs(field, oldPos);

                // Moving right lowers the target by one: original 1 with target 4 sets
                // VisibleIndex 3. Moving left keeps it: original 4 with target 1 sets 1.
                if (target > oldPos)
                {
                    target--;
                }

                field.VisibleIndex = target;

                // Raised after the new index is set, so handlers already see the column in its new
                // position.
                OnColumnMoved(e);
            }
        }
        /// <summary>
        /// After the base setup, every callback created for this behavior requests a full
        /// asynchronous render of the grid.
        /// </summary>
        protected override void OnCallbackCreated(CallbackObject callbackObject)
        {
            base.OnCallbackCreated(callbackObject);

            Grid.RequestFullAsyncRender();
        }

        /// <summary>
        /// The null check keeps a repeated OnLoad from adding the handler twice before OnUnload
        /// clears it.
        /// </summary>
        protected override void OnLoad()
        {
            base.OnLoad();

            if (this._gridFieldsFilledHandler == null)
            {
                this._gridFieldsFilledHandler = new GridBehaviorEvents.GridFieldsFilledHandler(this.BehaviorEvents_GridFieldsFilled);
                this.Grid.BehaviorEvents.GridFieldsFilled += this._gridFieldsFilledHandler;
            }
        }

        /// <summary>
        /// Applies the visible indexes held from LoadSettings at the point the grid reports its
        /// fields filled.
        /// </summary>
        private void BehaviorEvents_GridFieldsFilled(object sender)
        {
            this.LoadVisibleIndexFromPersistance();
        }

        /// <summary>
        /// Detaches the handler and clears the field, so the next OnLoad subscribes afresh.
        /// </summary>
        protected override void OnUnload()
        {
            base.OnUnload();

            if (this._gridFieldsFilledHandler != null)
            {
                this.Grid.BehaviorEvents.GridFieldsFilled -= this._gridFieldsFilledHandler;
                this._gridFieldsFilledHandler = null;
            }
        }

        
        protected override int PropCount
        {
            get { return 2; }
        }

        /// <summary>
        /// Writes client-only values under short keys. tdic, mdic and bdic are the indicator
        /// classes resolved with role indexes 0, 1 and 2; dmc is the drag markup class as set; hds
        /// is the drag style.
        /// </summary>
        protected override void SaveClientProperties()
        {
            this.WriteClientOnlyProperty("tdic", this.ResolveCssClass(this.TopDragIndicatorCssClass, 0));
            this.WriteClientOnlyProperty("mdic", this.ResolveCssClass(this.MiddleDragIndicatorCssClass, 1));
            this.WriteClientOnlyProperty("bdic", this.ResolveCssClass(this.BottomDragIndicatorCssClass, 2));
            this.WriteClientOnlyProperty("dmc", this.DragMarkupCssClass);
            this.WriteClientOnlyProperty("hds", this.DragStyle);

            if (this.Grid is ContainerGrid)
            {
                this.WriteClientOnlyProperty("agc", this.Grid.AutoGenerateColumns || ((ContainerGrid)Grid).Band == null || this.Grid.Columns.Count != ((ContainerGrid)Grid).Band.Columns.Count);
            }

            base.SaveClientProperties();
        }

        /// <summary>
        /// Reading ColumnSettings here creates the collection if needed, and it is added after
        /// whatever the base added.
        /// </summary>
        protected override void SaveClientCollections(ArrayList collectionList)
        {
            base.SaveClientCollections(collectionList);

            collectionList.Add(this.ColumnSettings);
        }

        /// <summary>
        /// Reads the first collection as a dictionary keyed by column key. Each entry updates the
        /// setting with that key, or a new setting is added for the key first. _ColumnMoveSettings
        /// is set by then, because the indexer read went through the ColumnSettings getter.
        /// </summary>
        protected override void LoadClientCollections(object[] collections)
        {
            var dic = collections[0] as Dictionary<string, object>;
            foreach (var pair in dic)
            {
                ColumnMoveSetting cms = this.ColumnSettings[pair.Key];
                if (cms == null)
                {
                    cms = new ColumnMoveSetting();
                    cms.ColumnKey = pair.Key;
                    this._ColumnMoveSettings.Add(cms);
                }
                if (cms != null)
                {
                    ((IClientState)cms).LoadClientProperties(pair.Value as object[]);        
                }
            }
        }

        /// <summary>
        /// Applies client transaction entries. Each value is an array of column key, property
        /// number and value, and only that one property is loaded into the matching setting, which
        /// is created if absent. Null or empty input, or a first item that is not a non-empty
        /// dictionary, changes nothing.
        /// </summary>
        protected override void LoadClientCollectionsTransactionList(object[] collections)
        {
            base.LoadClientCollectionsTransactionList(collections);

            if (collections == null || collections.Length == 0)
            {
                return;
            }

            Dictionary<string, object> dic = collections[0] as Dictionary<string, object>;

            if (dic != null && dic.Count > 0)
            {
                foreach (var pair in dic)
                {
                    // ColumnKey, PropNumber, Value
                    object[] vals = (object[])pair.Value;

                    // try to find column
                    ColumnMoveSetting cms = this.ColumnSettings[(string)vals[0]];
                    if (cms == null)
                    {
                        cms = new ColumnMoveSetting();
                        cms.ColumnKey = (string)vals[0];
                        this._ColumnMoveSettings.Add(cms);
                    }

                    if (cms != null)
                    {
                        ((IClientState)cms).LoadPositionalProperty((int)vals[1], vals[2]);
                    }
                }
            }
        }

        /// <summary>
        /// Indexes outside 0 to 3 return null instead of throwing.
        /// </summary>
        protected override RoleInfo GetRoleInfo(int index)
        {
            if (index < 0 || index >= this.GetRoleCount()) { return null; }

            return this._roleInfos[index];
        }

        protected override int GetRoleCount()
        {
            return 4;
        }
        
        
        #region IColumnSettings Members

        /// <summary>
        /// Same collection as the public property, so reading it through the interface also creates
        /// it on first use.
        /// </summary>
        ColumnSettingCollection IColumnSettings.ColumnSettings
        {
            get { return this.ColumnSettings; }
        }

        string IColumnSettings.ItemName
        {
            // The display name comes from the localized string resources.
            get { return SR.GetString("ColumnMovingSettingName"); }
        }

        #endregion
        
        
        
        /// <summary>
        /// Only settings that already exist start tracking here; a collection created later starts
        /// tracking in the ColumnSettings getter.
        /// </summary>
        protected override void TrackViewState()
        {
            base.TrackViewState();
            if (((IStateManager)this).IsTrackingViewState && this._ColumnMoveSettings != null)
            {
                ((IStateManager)this._ColumnMoveSettings).TrackViewState();
            }
        }

        /// <summary>
        /// Saves a two-item list: base state first, then settings state, or null when the settings
        /// were never created, so saving never creates them.
        /// </summary>
        protected override object SaveViewState()
        {
            return new ArrayList
            {
                base.SaveViewState(),
                this._ColumnMoveSettings == null ? null : ((IStateManager)this.ColumnSettings).SaveViewState()
            };
        }

        /// <summary>
        /// Expects the two-item list from SaveViewState; the settings are created and loaded only
        /// when the second slot holds state.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            ArrayList list = (ArrayList)savedState;
            base.LoadViewState(list[0]);
            if (list[1] != null)
            {
                ((IStateManager)this.ColumnSettings).LoadViewState(list[1]);
            }
        }

        [NotifyParentProperty(true)]
        [DefaultValue(false)]
        [LocalizedDescription("LD_WHDG_HB_P_EnableInheritance")]
        public bool EnableInheritance
        {
            // False unless set.
            get { return GetValue(ENABLE_INHERITANCE, false); }
            set { SetValue(ENABLE_INHERITANCE, value); }
        }

        /// <summary>
        /// Copies a ColumnMoved handler onto this behavior's grid. A Band supplies it from its
        /// behavior events, otherwise a WebHierarchicalDataGrid supplies it from its GridView's
        /// events. Nothing is added without a grid or when the source holds no handler.
        /// </summary>
        void IInheritableBehavior.CopyBandEvents(IBand band)
        {
            if (Grid != null)
            {
                if (band is Band && ((Band)band).BehaviorEvents[Band.EventColumnMovedID] != null)
                {
                    Grid.GridEvents.AddHandler(WebDataGrid.EventColumnMovedID, ((Band)band).BehaviorEvents[Band.EventColumnMovedID]);
                }
                else
                {
                    if (band is WebHierarchicalDataGrid && ((WebHierarchicalDataGrid)band).GridView.GridEvents[WebDataGrid.EventColumnMovedID] != null)
                    {
                        Grid.GridEvents.AddHandler(WebDataGrid.EventColumnMovedID, ((WebHierarchicalDataGrid)band).GridView.GridEvents[WebDataGrid.EventColumnMovedID]);
                    }
                }
                
            }
        }

        /// <summary>
        /// The base clone handles the rest. Each setting is added to the copy's own collection,
        /// which its getter creates, as that setting's Clone() result.
        /// </summary>
        public override object Clone()
        {
            ColumnMoving cm = (ColumnMoving)base.Clone();
            if (this._ColumnMoveSettings != null && this._ColumnMoveSettings.Count > 0)
            {
                for (int i = this._ColumnMoveSettings.Count, j = 0; j < i; j++)
                {
                    // we can cast without checking
                    // we are overriding the Clone method to enrich that one from the base object
                    ((ColumnSettingCollection)cm.ColumnSettings).Add((ColumnSetting)this._ColumnMoveSettings[j].Clone());
                }
            }
            return cm;
        }

        /// <summary>
        /// With deep set, cloned settings are appended to the target's collection after any it
        /// already holds. The ColumnMoved handler is copied whenever both grids exist and this grid
        /// has one, deep or not.
        /// </summary>
        public override void CopyTo(ObjectBase obj, bool deep)
        {
            base.CopyTo(obj, deep);
            ColumnMoving cm = (ColumnMoving)obj;
            if (deep && this._ColumnMoveSettings != null &&
                this.ColumnSettings.Count > 0)
            {
                for (int i = this.ColumnSettings.Count, j = 0; j < i; j++)
                {
                    ((ColumnSettingCollection)cm.ColumnSettings).Add((ColumnSetting)this.ColumnSettings[j].Clone());
                }
            }

            if (cm.Grid != null && Grid != null && HasColumnMovedHandled) 
            {
                cm.Grid.GridEvents.AddHandler(WebDataGrid.EventColumnMovedID, Grid.GridEvents[WebDataGrid.EventColumnMovedID]);
            }
        }

        /// <summary>
        /// Saves the default properties, then, if the grid has fields, adds a last child
        /// "VisibleIndexData" with one entry per field: Key first, VisibleIndex second.
        /// LoadVisibleIndexFromPersistance reads these entries by position.
        /// </summary>
        ControlData ISupportPersistence.SaveSettings()
        {
            PersistenceManager manager = PersistenceManager.GetInstance();
            ControlData data = manager.SaveControlByDefault(this, this.Name);

            if (Grid != null && Grid.Fields != null && Grid.Fields.Count > 0)
            {
                ControlData visInd = new ControlData();
                visInd.ControlId = "VisibleIndexData";

                foreach (ControlDataField field in Grid.Fields)
                {
                    ControlData childData = new ControlData();
                    childData.Properties.Add(new PropertyData { Name = "Key", Value = field.Key });
                    childData.Properties.Add(new PropertyData { Name = "VisibleIndex", Value = field.VisibleIndex });
                    visInd.ChildControls.Add(childData);
                }

                data.ChildControls.Add(visInd);
            }
            
            return data;
        }

        /// <summary>
        /// Loads properties at once but only keeps the last child, the position where SaveSettings
        /// places VisibleIndexData; it is applied later, when GridFieldsFilled fires.
        /// </summary>
        void ISupportPersistence.LoadSettings(ControlData data)
        {
            PersistenceManager manager = PersistenceManager.GetInstance();
            manager.LoadControl(this, data);

            _visIndexData = data.HasChildControls ? data.ChildControls[data.ChildControls.Count - 1] : null;
        }

        /// <summary>
        /// Takes each entry's property 0 as the key and property 1 as the visible index, finds the
        /// column the same way OnAction does, and skips keys with no matching column. Clearing the
        /// block afterwards makes it apply once.
        /// </summary>
        private void LoadVisibleIndexFromPersistance()
        {
            if (_visIndexData != null)
            {
                foreach (ControlData childCtrl in _visIndexData.ChildControls)
                {
                    var uniqieName = childCtrl.Properties[0].Value as string;
                    int visibleInd = (int)childCtrl.Properties[1].Value;

                    ControlDataField field = null;
                    if (Grid.HasColumnsInternal)
                    {
                        field = Grid.FindInternalColumn(uniqieName);

                    }
                    else
                    {
                        field = Grid.Fields.FromKey(uniqieName);
                    }

                    if (field != null)
                    {
                        field.VisibleIndex = visibleInd;
                    }
                }

                this._visIndexData = null;
            }
        }
    }
}
