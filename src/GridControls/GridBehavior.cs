using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Collections;
using System.Web.UI;
using System.ComponentModel;
using System.Web.UI.WebControls;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.AppStyling;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Event arguments for the ActiveCellChanged event on the GridView control
    /// </summary>
    public class ActiveCellEventArgs : EventArgs
    {
        private GridRecordItem previousActiveCell;
        private GridRecordItem currentActiveCell;

        /// <summary>
        /// Constructor for ActiveCellEventArgs
        /// </summary>
        /// <param name="previousActiveCell">A GridRecordItem object representing the previous active cell</param>
        /// <param name="currentActiveCell">A GridRecordItem object representing the current active cell</param>
        public ActiveCellEventArgs(GridRecordItem previousActiveCell, GridRecordItem currentActiveCell)
        {
            this.previousActiveCell = previousActiveCell;
            this.currentActiveCell = currentActiveCell;
        }

        /// <summary>
        /// The GridRecordItem object representing the previous active cell
        /// </summary>
        public GridRecordItem PreviousActiveCell
        {
            get { return this.previousActiveCell; }
        }

        /// <summary>
        /// The GridRecordItem object representing the current active cell
        /// </summary>
        public GridRecordItem CurrentActiveCell
        {
            get { return this.currentActiveCell; }
        }
    }

    /// <summary>
    /// Event arguments for a change of the active grouped row
    /// </summary>
    public class ActiveGroupedRowEventArgs : EventArgs
    {
        private GroupedRecord previousActiveGroupedRow;
        private GroupedRecord currentActiveGroupedRow;

        /// <summary>
        /// Constructor for ActiveGroupedRowEventArgs
        /// </summary>
        /// <param name="previousActiveGroupedRow">A GroupedRecord object representing the previous active grouped row</param>
        /// <param name="currentActiveGroupedRow">A GroupedRecord object representing the current active grouped row</param>
        public ActiveGroupedRowEventArgs(GroupedRecord previousActiveGroupedRow, GroupedRecord currentActiveGroupedRow)
        {
            this.previousActiveGroupedRow = previousActiveGroupedRow;
            this.currentActiveGroupedRow = currentActiveGroupedRow;
        }

        /// <summary>
        /// The GroupedRecord object representing the previous active grouped row
        /// </summary>
        public GroupedRecord PreviousActiveGroupedRow
        {
            get { return this.previousActiveGroupedRow; }
        }

        /// <summary>
        /// The GroupedRecord object representing the current active grouped row
        /// </summary>
        public GroupedRecord CurrentActiveGroupedRow
        {
            get { return this.currentActiveGroupedRow; }
        }
    }

    /// <summary>
    /// Represents a specific grid feature which can be added to the grid.
    /// </summary>
    [MergableProperty(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [PersistenceMode(PersistenceMode.InnerProperty)]
    [ParseChildren(true)]
    public abstract class GridBehavior : ObjectBase, ICollectionObject, IGridBehavior
    {
        internal const string ENABLED = "GB0";
        internal const string BehaviorName = "Selection";

        GridBehaviorCollection _ownerCollection;
        internal bool CheckEnableInheritance;
        List<Pair> _eventList;
        ClientEventsBase _clientEvents;


        /// <summary>
        /// Class constructor for creating a behavior.
        /// </summary>        
        public GridBehavior()
        {
            // Slot 0 is the single property counted by PropCount. It holds the behavior Name, and
            // Name is virtual, so the derived class's override supplies the value stored here.
            SetValue(0, this.Name);
        }

        /// <summary>
        /// Gets the collection which contains this behavior object.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GridBehaviorCollection OwnerCollection
        {
            get { return this._ownerCollection; }
        }

        /// <summary>
        /// Gets the grid that owns this behavior.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public WebDataGrid Grid
        {
            get
            {
                GridBehaviorCollection col = this.OwnerCollection;
                // This is null when the behavior is not in a collection, or when the collection's
                // main control is not a WebDataGrid.
                if (col != null) return col.ControlMain as WebDataGrid;
                return null;
            }
        }

        /// <summary>
        /// Called when this object is added to the grid.
        /// </summary>
        protected virtual void OnLoad() { }

        /// <summary>
        /// Called when this object is removed from the grid.
        /// </summary>
        protected virtual void OnUnload() { }

        ///<summary>
        ///Called when the grid is about to perform an appsearch.
        ///</summary>
        protected virtual void OnPartialClear() { }

        /// <summary>
        /// Called when the grid fires an action event. This is used for entity behavior logic proxing.
        /// </summary>
        protected virtual void OnAction(string actionType, object id, object value, object tag) { }

        /// <summary>
        /// When the CommandRaised event is fired this method will be called
        /// </summary>
        /// <param name="source">Current item details</param>
        /// <param name="args">Event data for handling the commands</param>
        /// <returns>True - if command was managed</returns>
        protected virtual bool OnItemCommand(object source, HandleCommandEventArgs args) { return false; }

        /// <summary>
        /// This method is called to register script references with the Grid.  This is specifically
        /// called once per load cycle after the associated grid is in the init phase but before
        /// the prelrendring has been completed.  However, keep in mind that this method will NOT be
        /// called on a callback load cycle because it is not necessary to dynamically register
        /// scripts on a callback.
        /// </summary>
        /// <param name="scriptReferences"></param>
        protected virtual void RegisterScripts(List<ScriptReference> scriptReferences) { }

        /// <summary>
        /// This method is called when a callback is about to be split from the main
        /// response to the client.  This allows the initiated behavior to perform
        /// post lifetime cleanup; it also gives the behavior a chance to do any
        /// special callback processing before the callback response string is
        /// written to the client
        /// </summary>
        /// <param name="callbackObject"></param>
        protected virtual void OnCallbackCreated(CallbackObject callbackObject) { }

        /// <summary>
        /// This method is called during the OnRender phase right before the callback owner is
        /// converted to a JS string and inserted into the global client callback response.
        /// This gives the behavior an opportuntiy to set any specific callback data
        /// before the response is converted, which prevents additional overhead of calling
        /// methods to set specific pieces of information.  In addition, this method is called on
        /// every behavior irregardless of whether it was executed or not.  This enabled behaviors
        /// the opportuntiy to set any specific data that the client needs to update or set
        /// its state (since its state was not execute).
        /// </summary>
        /// <param name="callbackObject"></param>
        protected virtual void OnCallbackRender(CallbackObject callbackObject, StringBuilder responseJSONString) { }

        /// <summary>
        /// Gets the number of properties that the object exposes. Used internally by the
        /// framework.
        /// </summary>
        protected override int PropCount
        {
            // This must equal the number of indexed slots written with SetValue; the constructor
            // uses slot 0.
            get { return 1; }
        }

        #region New Properties

        /// <summary>
        /// Gets the name of the associated behavior
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string Name
        {
            get { return BehaviorName; }
        }

        /// <summary>
        /// Gets or sets the flag indicating whether the behavior is active and used by the grid.
        /// </summary>
        [NotifyParentProperty(true), DefaultValue(true)]
        [LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_WDG_B_P_Enabled")]
        public virtual bool Enabled
        {
            get { return GetValue(ENABLED, true); }
            set
            {
                // The old value is read before writing so OnLoad or OnUnload fires only on a real
                // change. Setting the same value twice does not load or unload twice.
                bool oldVal = Enabled;
                this.SetValue(ENABLED, value);

                // Call OnLoad or OnUnload only if the value changed and the grid is initialized.
                if (oldVal != value && this.Grid != null && this.Grid.IsInitialized)
                {
                    if (value)
                        this.OnLoad();
                    else
                        this.OnUnload();
                }
            }
        }

        /// <summary>
        /// Derived classes override this method to specify whether this behavior allows
        /// multiple instances for a grid object.
        /// </summary>
        /// <returns>
        /// If true, then grid can have this behavior added to its behavior collection
        /// multiple times.
        /// If false, then grid allows the behavior to be added to its behavior collection
        /// only once.
        /// </returns>
        protected virtual bool MultiInstancesAllowed()
        {
            return false;
        }

        /// <summary>
        /// Gets a value indicating whether this behavior requires the grid to perform a data
        /// binding when the behavior gets loaded
        /// </summary>
        protected virtual bool RequiresDataBinding
        {
            get { return false; }
        }

        #endregion New Properties

        /// <summary>
        /// Returns the string version of this object.
        /// </summary>
        /// <returns>The string version of this object.</returns>
        public override string ToString()
        {
            return string.Empty;
        }

        /// <summary>
        /// Resolves the given property CSS class into the complete/correct CSS class that needs to be set to the TD element.
        /// Called by Thematized objects in their Render method to get CSSClass
        /// </summary>
        /// <param name="propertyClass">The property Column/Row CSS class</param>
        /// <param name="role">The index of the role</param>
        /// <returns></returns>
        protected internal string ResolveCssClass(string propertyClass, int role)
        {
            // This requires the behavior to be attached to a grid, and GetRoleInfo(role) must
            // return a non-null value for the given role. In this base class GetRoleInfo returns
            // null, so derived classes that use this must override it.
            StyleBot bot = Grid.RunBot.StyleBot;
            string cssClass = bot.GetStyleClassString(GetRoleInfo(role).Index);

            // A null or empty property class adds nothing, so the result never ends with a
            // trailing space. For example, a role class "a" with property class "b" gives "a b".
            if (propertyClass != null && propertyClass.Length > 0)
                cssClass += " " + propertyClass;

            return cssClass;
        }

        /// <summary>
        /// Gets the number of roles that are exposed by the object
        /// </summary>
        /// <returns></returns>
        protected virtual int GetRoleCount()
        {
            // As you add more roles, update the returned value.
            return 0;
        }

        /// <summary>
        /// Gets the RoleInfo at the given index.
        /// </summary>
        /// <param name="index">The index of the RoleInfo instance</param>
        /// <returns></returns>
        protected virtual RoleInfo GetRoleInfo(int index)
        {
            return null;
        }

      

        #region ICollectionObject Members

        string ICollectionObject.GetObjectType()
        {
            // Dots are replaced with '~', so a type named A.B.C is reported as "A~B~C".
            return this.GetType().FullName.Replace('.', '~');
        }
        #endregion //ICollectionObject Members


        /// <summary>
        /// Called by the behavior collection when the behavior is removed from it.
        /// </summary>
        /// <param name="owner">The object that contains this behavior</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void OnRemovedFromCollection(ObjectCollection owner)
        {
            // A behavior that is not attached to a grid is left as it is, including its owner
            // collection.
            if (this.Grid == null)
            {
                // When copying a behavior, the behavior may not be attached to a grid, so nothing to unload.
                return;
            }
            // OnUnload runs even if the behavior is already disabled; only grid initialization is
            // checked.
            if (this.Grid.IsInitialized) this.OnUnload();

            // The owner is cleared last so that Grid still resolves while OnUnload runs.
            _ownerCollection = null;
        }

        /// <summary>
        /// Called by the behavior collection when the behavior is added to it.
        /// </summary>
        /// <param name="owner">The object that contains this behavior</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void OnAddedToCollection(ObjectCollection owner)
        {
            // The owner is set first because Grid depends on it for the check that follows. If
            // owner is not a GridBehaviorCollection, Grid is null and OnLoad is skipped.
            _ownerCollection = owner as GridBehaviorCollection;

            // Disabled behaviors are added without loading. They load later when Enabled becomes
            // true.
            if (this.Grid != null && this.Grid.IsInitialized && this.Enabled)
                this.OnLoad();
        }

        /// <summary>
        /// Gets the index of the behavior in the collection.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual int Index
        {
            get
            {
                // -1 means the behavior is not in any collection.
                if (this.OwnerCollection != null)
                    return this.OwnerCollection.IndexOf(this);
                return -1;
            }

        }

        /// <summary>
        /// List of events contained in this control. Used to preserve order.
        /// Item1(string): id of the sender of the event.
        /// Item2(string): Argument string of the event.
        /// </summary>
        protected internal List<Pair> EventList
        {
            get
            {
                // The list is created on first use, so callers never receive null.
                if (this._eventList == null)
                    this._eventList = new List<Pair>();
                return this._eventList;
            }
        }

        /// <summary>
        /// Fires the events raised on the client. Does nothing by default.
        /// </summary>
        protected internal virtual void RaiseServerEvents()
        {
        }

        /// <summary>
        /// Gets the settings object used to construct the client events object definition.
        /// </summary>
        /// <value>The settings object used to construct the client events object definition.</value>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [LocalizedDescription("LD_P_ClientEvents")]
        [LocalizedCategory("LC_Behavior")]
        public virtual ClientEventsBase ClientEvents
        {
            get
            {
                // Client events are created on first access and then reused. Derived classes must
                // override CreateClientEvents, or the first access throws.
                if (_clientEvents == null)
                    _clientEvents = CreateClientEvents();

                return _clientEvents;
            }
        }

        /// <summary>
        /// Allows creating ClientEvents objects.
        /// </summary>
        /// <returns></returns>
        protected virtual ClientEventsBase CreateClientEvents()
        {
            throw new NotImplementedException("CreateClientEvents method must be immplemented by the derived class.");
        }

        /// <summary>
        /// Contributes additional client properties. These properties are not contributed by default.
        /// Derived classes use this method to override the default behavior and perform version-specific tasks.
        /// </summary>
        /// <param name="builder">The StringBuilder object that makes up the client properties section of the client initialize script.</param>
        protected override void WriteAdditionalClientProperties(StringBuilder builder)
        {
            base.WriteAdditionalClientProperties(builder);
            // The client events are wrapped in their own JSON-style array after the base
            // properties. When ClientEvents is null, an empty "[]" is still written, so the
            // position of this array stays fixed.
            builder.Append(",[");

            if (ClientEvents != null)
                ClientEvents.Render(builder);

            builder.Append("]");
        }

        /// <summary>
        /// Loads and restores the object's view state.
        /// </summary>
        /// <param name="savedState">The saved state of the object.</param>
        protected override void LoadViewState(Object savedState)
        {
            ArrayList states = savedState as ArrayList;

            // Only a two-item list from SaveViewState is accepted: base state first, then client
            // events state. Any other shape, including null, is ignored and the behavior keeps its
            // current state.
            if (states != null && states.Count == 2)
            {
                base.LoadViewState(states[0]);

                object clientState = states[1];

                // A null slot means no client events existed when the state was saved. Skipping it
                // avoids creating the events object just to load nothing.
                if (clientState != null)
                    ((IStateManager)ClientEvents).LoadViewState(clientState);

                // Loading view state can set Enabled to false without passing through the Enabled
                // setter. OnUnload is called here so the behavior still detaches, even when the
                // grid is not initialized.
                if (this.Enabled == false)
                    OnUnload();
            }

        }

        /// <summary>
        /// Stores the object's view state.
        /// </summary>
        /// <returns>The object's saved state.</returns>
        protected override object SaveViewState()
        {
            // The order here must match LoadViewState: base state at index 0, client events at
            // index 1.
            ArrayList states = new ArrayList();

            states.Add(base.SaveViewState());
            // The backing field is checked rather than the property, so saving state never forces
            // CreateClientEvents. In this base class, CreateClientEvents throws.
            states.Add(this._clientEvents == null ? null : ((IStateManager)ClientEvents).SaveViewState());

            return states;
        }

        /// <summary>
        /// Tracks the object's view state.
        /// </summary>
        protected override void TrackViewState()
        {
            base.TrackViewState();
            // Tracking is started only for client events that already exist, so the throwing
            // CreateClientEvents is not reached here either.
            if (this._clientEvents != null) ((IStateManager)ClientEvents).TrackViewState();
        }


        #region IGridBehavior Members

        void IGridBehavior.OnPartialClear()
        {
            OnPartialClear();
        }

        void IGridBehavior.OnLoad()
        {
            OnLoad();
        }

        void IGridBehavior.OnUnload()
        {
            OnUnload();
        }

        void IGridBehavior.OnAction(string actionType, object id, object value, object tag)
        {
            OnAction(actionType, id, value, tag);
        }

        void IGridBehavior.RegisterScripts(List<System.Web.UI.ScriptReference> scriptReferences)
        {
            RegisterScripts(scriptReferences);
        }

        bool IGridBehavior.MultiInstancesAllowed()
        {
            return MultiInstancesAllowed();
        }


        int IGridBehavior.GetRoleCount()
        {
            return GetRoleCount();
        }
        RoleInfo IGridBehavior.GetRoleInfo(int index)
        {
            return GetRoleInfo(index);
        }

        void IGridBehavior.OnCallbackCreated(CallbackObject callbackObject)
        {
            OnCallbackCreated(callbackObject);
        }

        void IGridBehavior.OnCallbackRender(CallbackObject callbackObject, StringBuilder responseJSONString)
        {
            OnCallbackRender(callbackObject, responseJSONString);
        }

        bool IGridBehavior.OnItemCommand(object source, HandleCommandEventArgs args)
        {
            return OnItemCommand(source, args);
        }

        bool IGridBehavior.RequiresDataBinding
        {
            get { return RequiresDataBinding; }
        }
        #endregion

        #region ICollectionObject Members


        void ICollectionObject.SetDirty()
        {
        }

        #endregion
        /// <summary>
        /// Returns the defined ParentObjectType type; it checks the ParentObjectTypeAttribute attributes on the type.
        /// </summary>
        /// <returns>The parent object type that is supported by this object instance.</returns>
        protected internal Type GetObjectParentType()
        {
            // The attribute is looked up through TypeDescriptor, so attributes added at runtime
            // are found as well as those declared on the type. The method returns null when the
            // attribute is absent.
            ParentObjectTypeAttribute attr = TypeDescriptor.GetAttributes(this)[typeof(ParentObjectTypeAttribute)] as ParentObjectTypeAttribute;

            if (attr != null)
                return attr.Type;
            else
                return null;
        }

        #region ObjectBase members implementation

        /// <summary>
        /// Copies the property values from this instance to a specified instance of a version-specific ObjectBase-derived type.
        /// </summary>
        /// <param name="obj">The object to copy the current instance's property values to.</param>
        /// <param name="deep">Specifies whether a shallow or a deep clone operation should be performed.</param>
        public virtual void CopyTo(ObjectBase obj, bool deep)
        {
            GridBehavior behavior = obj as GridBehavior;

            // track viewstate - this is vital for behavior to be able to alert to state changes
            bool tracking = ((IStateManager)behavior).IsTrackingViewState;

            CopyTo(obj);

            if (tracking) ((IStateManager)behavior).TrackViewState();

            // Copy the client events of the behavior.
            if (_clientEvents != null && !_clientEvents.IsEmpty)
            {
                behavior._clientEvents = behavior.CreateClientEvents ();
                _clientEvents.CopyTo(behavior._clientEvents);
            }
            // A disabled copy is unloaded right away, whether or not it is attached to an
            // initialized grid. This matches what LoadViewState does for a disabled behavior.
            if (behavior.Enabled == false)
                behavior.OnUnload();
        }

        #endregion //ObjectBase members implementation


        /// <summary>
        /// Gets the RunBot of the control that owns this behavior.
        /// </summary>
        protected virtual RunBot ControlRunBot
        {

            get
            {
                RunBot Bot = null;
                // When Grid is null, the owner is tried as a Band, then a hierarchical grid, then
                // a behavior container. The result is null if none of these match. A behavior with
                // no owner collection throws at the first check after Grid.
                if (this.Grid != null)
                {
                    Bot = this.Grid.RunBot;
                }
                else if (this.OwnerCollection.Owner is Band)
                {
                    Band band = this.OwnerCollection.Owner as Band;
                    // The RunBot is taken from the band's owner, not from the band itself.
                    Bot = band.Owner.RunBot;
                }
                else if (this.OwnerCollection.Owner is WebHierarchicalDataGrid)
                {
                    Bot = (this.OwnerCollection.Owner as WebHierarchicalDataGrid).RunBot;
                }
                else if (this.OwnerCollection.Owner is GridBehaviorContainer)
                {
                    Bot = (this.OwnerCollection.Owner as GridBehaviorContainer).ControlRunBot;
                }
                return Bot;
            }

        }
    }
}
