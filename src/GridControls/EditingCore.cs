/*
 * Handles row edits posted from the grid's client side: update, delete and add actions. It turns
 * posted cell values into tables of new and old values, raises a cancellable "-ing" event, and,
 * when AutoCRUD or data view state allows, hands the change to the grid's data source view with a
 * callback that raises the matching "-ed" event. Fields remember the ID of the row being updated,
 * deleted or added, so the callbacks, OnCallbackRender and SaveClientProperties can report it
 * back. In batch mode an undo button is rendered after the grid. Event subscriptions go straight
 * to the grid's event list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Web.UI;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.AppStyling;
using Infragistics.Web.UI.Framework.Data;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Editing behavior that holds child editing behaviors and runs the add, update and delete
    /// pipeline. Its private fields carry the state of the action being handled until
    /// SaveClientProperties or OnCallbackRender writes it out.
    /// </summary>
    [LocalizedDescription("BHVRD_EditingCore")]
    [Infragistics.Web.UI.Framework.LocalizedDisplayName("BHVR_EditingCore")]
    public class EditingCore : GridBehaviorContainer, IEditingBehavior, IBehaviorInterface, IInheritableBehavior, IHierarchicalBehavior, IEmptyRowIslands
    {
        /// <summary>
        /// Returned by Name, so this is the identifier under which the behavior is known to the
        /// grid.
        /// </summary>
        internal const string BehaviorName = "EditingCore";
        /// <summary>
        /// Keys for the GetValue/SetValue property store behind EnableInheritance, AutoCRUD,
        /// BatchUpdating and EnableChildlessRowsPopulation. Each key must stay distinct, or two
        /// properties would share one stored value.
        /// </summary>
        private const string EnableInheritanceID = "EC0";
        private const string AUTO_CRUD = "EC1";
        private const string BATCH_UPDATING = "EC2";
        private const string CHILDLESS_ROWS = "EC3";

        /// <summary>
        /// Set by UpdateRow once the RowUpdating event has run. SaveClientProperties writes the
        /// "foc" property only while it is true.
        /// </summary>
        private bool _focus;
        /// <summary>
        /// Holds the exact delegate that was subscribed, so OnLoad and OnUnload can detach that
        /// same instance. Without it a second OnLoad would leave two subscriptions and render the
        /// undo button twice.
        /// </summary>
        private GridBehaviorEvents.AfterGridRenderHandler _afterGridRender;
        /// <summary>
        /// Backing list for ExemptedRows. It is created on first access, so a null value means the
        /// list has never been read.
        /// </summary>
        private List<string> _exemptedRowIDPairs;
        /// <summary>
        /// IDs, in client form, of rows a delete was posted for but not carried out, because it was
        /// cancelled or the view cannot delete. SaveClientProperties serializes the list as "der"
        /// only if it was ever created.
        /// </summary>
        private List<IDPair> _deletionExemptRowIDs;
        /// <summary>
        /// IDs of rows updated during a full postback outside batch mode. They are serialized as
        /// "urp". A cancelled update removes its entry again.
        /// </summary>
        private List<IDPair> _updatedRowIDs;
        /// <summary>
        /// ID of the row in the current update; in client form when the grid has date keys.
        /// UpdatingComplete passes it to RowUpdated. OnCallbackRender uses it to send the row's new
        /// values. A cancelled update sets it back to null.
        /// </summary>
        private IDPair _updatedRowID;
        /// <summary>
        /// ID given to a newly inserted row: its data key plus Rows.Count as it stood before the
        /// insert. AddingComplete passes it to RowAdded, and it is serialized as "rai".
        /// </summary>
        private IDPair _addedRowID;
        /// <summary>
        /// Overwritten for each row in DeleteRows before that row's delete, so DeletingComplete
        /// reports the row that is actually being deleted.
        /// </summary>
        private IDPair _deletedRowID;
        /// <summary>
        /// Both flags are set to the opposite of BatchUpdating when a delete or insert goes
        /// through. The "fcde" and "wri" properties are written only while they are true.
        /// </summary>
        private bool _shouldFireClientSideDeletedEvent;
        private bool _shouldFireClientSideAddedEvent;
        /// <summary>
        /// Set by OnCallbackCreated. It stops UpdateRow from adding rows to UpdatedRowIDs during an
        /// AJAX callback.
        /// </summary>
        private bool _isAjaxPostback;

        /// <summary>
        /// GetRoleInfo returns these entries by position, so their order matters.
        /// SaveClientProperties and the undo-button renderer pass the indexes 0 to 6 to
        /// ResolveCssClass. The four row roles get a TD selector from RowSelector. The undo button
        /// roles have no selector.
        /// </summary>
        private RoleInfo[] _roleInfos = new RoleInfo[]
        {
            new RoleInfo("UpdatedRow", -1, RowSelector("UpdatedRow"), 400),
            new RoleInfo("DeletedRow", -1, RowSelector("DeletedRow"), 500),
            new RoleInfo("AddingRow", -1, RowSelector("AddingRow"), 400),
            new RoleInfo("AddedRow", -1, RowSelector("AddedRow"), 500),
            new RoleInfo("UndoButton", -1, null, 400),
            new RoleInfo("UndoButtonHover", -1, null, 400),
            new RoleInfo("UndoButtonPressed", -1, null, 400)
        };

        public EditingCore()
        {
        }

        /// <summary>
        /// Builds a style selector for the cells of a row carrying the role's class. The role name
        /// is joined into the format string and {0} becomes "igg_" plus the style-set placeholder.
        /// "AddedRow" therefore becomes "TBODY&gt;TR.igg_&lt;placeholder&gt;AddedRow&gt;TD". Role
        /// names must not contain braces, because they end up inside a format string.
        /// </summary>
        private static string RowSelector(string roleName)
        {
            return string.Format("TBODY>TR.{0}" + roleName + ">TD", string.Concat("igg_", StyleInfoCatalog.SelectorStyleSetNamePlaceHolder));
        }

        /// <summary>
        /// Unsubscribes any earlier handler before subscribing a fresh one, so repeated loads still
        /// leave exactly one AfterGridRender subscription. It also points the client-events object
        /// at the current grid.
        /// </summary>
        protected override void OnLoad()
        {
            base.OnLoad();
            if (_afterGridRender != null)
            {
                Grid.BehaviorEvents.AfterGridRender -= _afterGridRender;
            }
            _afterGridRender = new GridBehaviorEvents.AfterGridRenderHandler(BehaviorEvents_AfterGridRender);
            Grid.BehaviorEvents.AfterGridRender += _afterGridRender;
            EditingClientEvents.Grid = Grid;
        }

        /// <summary>
        /// Detaches the render handler and clears the field, so a later OnLoad starts without a
        /// subscription.
        /// </summary>
        protected override void OnUnload()
        {
            if (_afterGridRender != null)
            {
                Grid.BehaviorEvents.AfterGridRender -= _afterGridRender;
                _afterGridRender = null;
            }
        }

        /// <summary>
        /// Creates the child behavior collection owned by this behavior, passing the owner
        /// collection's ControlMain, or null outside a collection. If this behavior is already
        /// tracking view state, the collection starts tracking too, so changes made to children
        /// after creation are saved.
        /// </summary>
        protected override GridBehaviorCollection CreateBehaviors()
        {
            EditingBehaviorCollection behaviors = new EditingBehaviorCollection(this, OwnerCollection == null ? null : OwnerCollection.ControlMain);
            behaviors.Owner = this;
            if (IsTrackingViewState)
            {
                ((System.Web.UI.IStateManager)behaviors).TrackViewState();
            }
            return behaviors;
        }

        public override string Name
        {
            get { return BehaviorName; }
        }

        protected override int GetRoleCount()
        {
            // Must equal the number of entries in _roleInfos. GetRoleInfo uses it as its upper
            // bound.
            return 7;
        }

        /// <summary>
        /// Returns null for an index outside 0 to 6 instead of throwing.
        /// </summary>
        protected override RoleInfo GetRoleInfo(int index)
        {
            if (index < 0 || index >= GetRoleCount())
            {
                return null;
            }
            return _roleInfos[index];
        }

        /// <summary>
        /// Defaults to true. When true, UpdateRow and DeleteRows throw unless DataKeyFields is set,
        /// and changes are sent to the data source. The value-filling helpers then also restrict
        /// fields to the view's parameters.
        /// </summary>
        [NotifyParentProperty(true)]
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_WDG_P_AutoCrud")]
        [DefaultValue(true)]
        public bool AutoCRUD
        {
            get { return GetValue(AUTO_CRUD, true); }
            set { SetValue(AUTO_CRUD, value); }
        }

        /// <summary>
        /// Defaults to false. When true, DelaySourceFiltering defers filtering of the source, the
        /// client-side added and deleted flags stay off, and SaveClientProperties and the undo
        /// button emit extra client data.
        /// </summary>
        [DefaultValue(false)]
        [LocalizedDescription("LD_WDG_P_BatchUpdating")]
        [LocalizedCategory("LC_Behavior")]
        [NotifyParentProperty(true)]
        public bool BatchUpdating
        {
            get { return GetValue(BATCH_UPDATING, false); }
            set { SetValue(BATCH_UPDATING, value); }
        }

        /// <summary>
        /// A list created on first read and exposed to subclasses. Nothing in this class adds to
        /// it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        protected List<string> ExemptedRows
        {
            get
            {
                if (_exemptedRowIDPairs == null)
                {
                    _exemptedRowIDPairs = new List<string>();
                }
                return _exemptedRowIDPairs;
            }
        }

        /// <summary>
        /// Adds the editing script after the base scripts, then lets each child behavior register
        /// its own. This puts the children's references after the core editing script.
        /// </summary>
        protected override void RegisterScripts(List<System.Web.UI.ScriptReference> scriptReferences)
        {
            base.RegisterScripts(scriptReferences);
            scriptReferences.Add(ControlRunBot.ResolveScriptReference("Infragistics.Web.UI.GridControls.WebDataGrid.js", "Infragistics.Web.UI.GridControls.WebDataGrid.js_obf", "igWebDataGridEditing.js"));
            foreach (IGridBehavior behavior in Behaviors)
            {
                behavior.RegisterScripts(scriptReferences);
            }
        }

        /// <summary>
        /// Created on demand by DeleteRows. SaveClientProperties serializes it only if it exists,
        /// so an untouched list is never sent.
        /// </summary>
        private List<IDPair> DeletionExemptRowIDs
        {
            get
            {
                if (_deletionExemptRowIDs == null)
                {
                    _deletionExemptRowIDs = new List<IDPair>();
                }
                return _deletionExemptRowIDs;
            }
        }

        /// <summary>
        /// Created on demand by UpdateRow. The "urp" property is written only after at least one
        /// access.
        /// </summary>
        private List<IDPair> UpdatedRowIDs
        {
            get
            {
                if (_updatedRowIDs == null)
                {
                    _updatedRowIDs = new List<IDPair>();
                }
                return _updatedRowIDs;
            }
        }

        private bool ShouldFireClientSideDeletedEvent
        {
            get { return _shouldFireClientSideDeletedEvent; }
        }

        private bool ShouldFireClientSideAddedEvent
        {
            get { return _shouldFireClientSideAddedEvent; }
        }

        /// <summary>
        /// Only adjusts values bound for an AccessDataSource: a Guid is passed as its string form
        /// when a parameter exists for the field. Every other case returns the value unchanged. If
        /// the parameter lookup throws MissingMemberException, the value is stringified, and null
        /// stays null.
        /// </summary>
        protected virtual object PrepareDataForDataSource(DataSourceObjectView dataSourceView, System.Web.UI.WebControls.ParameterCollection parameters, string dataFieldName, object data)
        {
            if (dataSourceView != null && dataSourceView.DataAdapter != null && parameters != null && !string.IsNullOrEmpty(dataFieldName) && dataSourceView.DataAdapter.Source is System.Web.UI.WebControls.AccessDataSource)
            {
                System.Web.UI.WebControls.Parameter parameter = parameters[dataFieldName];
                try
                {
                    if (parameter != null && data is Guid)
                    {
                        return data.ToString();
                    }
                }
                catch (MissingMemberException)
                {
                    if (data == null)
                    {
                        return data;
                    }
                    return data.ToString();
                }
            }
            return data;
        }

        /// <summary>
        /// Runs at the start of every action. It first clears the grid flag so an earlier batch
        /// request cannot leave it set. In batch mode it then tells the adapter to delay filtering
        /// and marks the grid for rebinding.
        /// </summary>
        protected virtual void DelaySourceFiltering(DataSourceObjectView dataSourceView)
        {
            Grid.DelaySourceFiltering = false;
            if (dataSourceView != null && dataSourceView.DataAdapter != null && BatchUpdating)
            {
                dataSourceView.DataAdapter.DelayFiltering = true;
                Grid.DelaySourceFiltering = true;
                Grid.NeedsBinding = true;
            }
        }

        /// <summary>
        /// True for DateTime and nullable DateTime; a null type gives false.
        /// </summary>
        private static bool IsDateType(Type type)
        {
            return typeof(DateTime).IsAssignableFrom(type) || typeof(DateTime?).IsAssignableFrom(type);
        }

        /// <summary>
        /// Converts with DataBot.ChangeType. Only InvalidCastException is caught, and then the
        /// value is returned as is; any other exception from the conversion reaches the caller.
        /// </summary>
        private static object ChangeTypeOrKeep(object value, Type type)
        {
            try
            {
                return Infragistics.Web.UI.Framework.Data.DataBot.ChangeType(value, type);
            }
            catch (InvalidCastException)
            {
                return value;
            }
        }

        /// <summary>
        /// For date fields the result comes from the cell's "valueDateString", not from the value.
        /// That string is converted through the grid's client-date parser. A null value, a value
        /// whose text contains "null", or an empty date string gives null. Date cells must carry a
        /// string "valueDateString" entry, or the lookup throws.
        /// </summary>
        private object ConvertUpdatedDate(Type type, object value, Dictionary<string, object> cell)
        {
            if (!IsDateType(type))
            {
                return value;
            }
            if (value == null || value.ToString().Contains("null") || (string)cell["valueDateString"] == "")
            {
                return null;
            }
            return Grid.ConvertClientStringToServerDate((string)cell["valueDateString"]);
        }

        /// <summary>
        /// Dispatches on the action name. An unknown name changes nothing here, but the filter
        /// refresh and expanding-row lookup below still run for every action.
        /// </summary>
        protected override void OnAction(string actionType, object id, object value, object tag)
        {
            bool autoCrud = AutoCRUD;

            if (actionType == "UpdateRow")
            {
                UpdateRow(autoCrud, id, value);
            }
            if (actionType == "DeleteRow")
            {
                DeleteRows(autoCrud, value);
            }
            if (actionType == "AddRow")
            {
                AddRow(autoCrud, value, tag);
            }

            // An edit can change the distinct values an Excel-style filter offers. The unique
            // values are rebuilt, the grid is marked for rebinding and, under AJAX, for a full
            // render.
            if (Grid.Behaviors.Filtering != null && Grid.Behaviors.Filtering.Enabled && Grid.Behaviors.Filtering.FilterType == FilteringType.ExcelStyleFilter)
            {
                DataSourceObjectView dataView = Grid.GetDataView();
                if (dataView != null && dataView.DataAdapter != null && dataView.DataAdapter.Records is FilterableRecordsCollection)
                {
                    ((FilterableRecordsCollection)dataView.DataAdapter.Records).EnsureUniqueDataValues(true);
                }
                Grid.NeedsBinding = true;
                if (Grid.EnableAjax)
                {
                    Grid.RequestFullAsyncRender();
                }
            }

            // When a container grid is about to re-render fully, the expanding row is looked up
            // again from its saved ID pair, so it refers to a record in the current Rows.
            ContainerGrid containerGrid = Grid as ContainerGrid;
            if (containerGrid != null && Grid.NeedsFullAsyncRender() && containerGrid._expandingRowID != null)
            {
                containerGrid._expandingRow = containerGrid.Rows.FromIDPair(containerGrid._expandingRowID);
            }
        }

        /// <summary>
        /// Finds the posted row, collects its current values as the old state, applies the posted
        /// cells and raises RowUpdating. Unless that is cancelled, it updates the data source and
        /// any unbound values. Finally, sorting, filtering or summaries may force a rebind so the
        /// edited row is shown in its new place.
        /// </summary>
        private void UpdateRow(bool autoCrud, object id, object value)
        {
            // With AutoCRUD the keys passed to Update are built from DataKeyFields, so a grid
            // without data keys cannot update.
            if (autoCrud && string.IsNullOrEmpty(Grid.DataKeyFields))
            {
                throw new NotSupportedException(SR.GetString("WDG_UpdatesNotSupported"));
            }
            DataSourceObjectView dataView = Grid.GetCrudDataView(false);
            DelaySourceFiltering(dataView);
            // The client posts the row ID as a dictionary. With date data keys it is converted
            // back to server form before lookup.
            IDPair rowId = new IDPair((Dictionary<string, object>)id);
            if (Grid.HasDateDataKey)
            {
                rowId = Grid.FixIdPairFromClient(rowId) as IDPair;
            }
            // With data view state the rows must be bound before FromIDPair can find the record.
            if (Grid.EnableDataViewState)
            {
                Grid.RequireDataBinding(true);
            }
            // A missing row is reported through RowUpdated with a MissingRecordException. If a
            // handler marks the exception handled, the action ends quietly; otherwise it is
            // thrown.
            GridRecord row = Grid.Rows.FromIDPair(rowId);
            if (row == null)
            {
                _updatedRowID = rowId;
                MissingRecordException missing = new MissingRecordException(SR.GetString("WDG_EC_E_MissingRecord"), rowId.Key);
                if (!UpdatingComplete(0, missing))
                {
                    throw missing;
                }
                return;
            }

            // Kept in client form for the callbacks and the response, while rowId stays in server
            // form for the UpdatedRowIDs list.
            _updatedRowID = rowId;
            if (Grid.HasDateDataKey)
            {
                _updatedRowID = Grid.FixIdPairForClient(_updatedRowID) as IDPair;
            }
            // Key under which unbound values for this row are stored. It is read before any change
            // is applied.
            string rowKey = row.IDPairString;
            if (!_isAjaxPostback && !BatchUpdating)
            {
                UpdatedRowIDs.Add(rowId);
            }
            // The posted value must be an array of cell dictionaries. Any other value leaves the
            // row recorded as updated but changes nothing.
            object[] changes = value as object[];
            if (changes == null)
            {
                return;
            }

            // Current values are taken from the columns. If no bound column passed the parameter
            // filter, they are read from the data item's fields instead.
            Hashtable values = new Hashtable(Grid.Fields.Count);
            Dictionary<string, object> unboundValues = new Dictionary<string, object>();
            List<string> changedUnboundKeys = new List<string>();
            System.Web.UI.WebControls.ParameterCollection parameters = dataView.UpdateParameters;
            bool hasChanges = false;
            FillValuesOffColumns(dataView, parameters, row, ref values, ref unboundValues);
            if (values.Count == 0)
            {
                FillValuesOffDataItem(dataView, parameters, row, ref values);
            }
            // Snapshots taken before the posted cells are applied; they become the old values for
            // RowUpdating and Update. Hashtable.Clone is shallow, so only the table is copied.
            Hashtable oldValues = values.Clone() as Hashtable;
            Dictionary<string, object> oldUnboundValues = new Dictionary<string, object>(unboundValues);

            foreach (object change in changes)
            {
                // Entries that are not dictionaries are skipped. Each kept entry must have
                // "colIdPair" and "value" entries.
                Dictionary<string, object> cell = change as Dictionary<string, object>;
                if (cell == null)
                {
                    continue;
                }
                IDPair columnId = new IDPair((Dictionary<string, object>)cell["colIdPair"]);
                ControlDataField field = Grid.Fields.FromIDPair(columnId);
                if (field is BoundDataField)
                {
                    BoundDataField boundField = (BoundDataField)field;
                    // A bound cell is applied only if the view's parameters accept its field,
                    // directly or through the old-values format. Any applied cell sets hasChanges,
                    // even if its value is the same as before.
                    if (IsInParameters(boundField.DataFieldName, parameters, dataView.DataAdapter.OldValuesParameterFormatString))
                    {
                        // An empty string posted for a non-string column becomes null before
                        // conversion. An integer cell cleared on the client is stored as null
                        // rather than failing to convert "".
                        if (field.Type != typeof(string) && cell["value"] is string && cell["value"].ToString() == string.Empty)
                        {
                            cell["value"] = null;
                        }
                        object newValue = ConvertUpdatedDate(field.Type, cell["value"], cell);
                        values[boundField.DataFieldName] = ChangeTypeOrKeep(newValue, field.Type);
                        hasChanges = true;
                    }
                }
                else if (field is UnboundField)
                {
                    // Unbound cells are always applied. Their keys are remembered so only the
                    // changed ones are written to storage later.
                    changedUnboundKeys.Add(field.Key);
                    object newValue = ConvertUpdatedDate(field.Type, cell["value"], cell);
                    unboundValues[field.Key] = ChangeTypeOrKeep(newValue, field.Type);
                }
            }

            // Handlers get the same tables that are later passed to Update, so edits made in
            // RowUpdating reach the data source. A true Cancel stops the update.
            bool cancel = OnRowUpdating(row, values, oldValues, unboundValues, oldUnboundValues);
            _focus = true;
            // If no bound cell was applied, the tables are still compared key by key. An update
            // then also goes ahead when a RowUpdating handler altered a value.
            IEnumerator keyEnumerator = values.Keys.GetEnumerator();
            while (!hasChanges && keyEnumerator.MoveNext())
            {
                string key = keyEnumerator.Current as string;
                if (values[key] != oldValues[key])
                {
                    hasChanges = true;
                    break;
                }
            }

            if (!cancel)
            {
                // The update goes to the data source only under AutoCRUD or data view state, when
                // the view can update and something changed. Key names are taken from
                // DataKeyFields in order: "OrderID, Line" with DataKey {10, 2} gives {OrderID: 10,
                // Line: 2}.
                if ((autoCrud || Grid.EnableDataViewState) && dataView.CanUpdate && hasChanges)
                {
                    string[] keyFields = Grid.DataKeyFields.Split(',');
                    OrderedDictionary keys = new OrderedDictionary(row.DataKey.Length);
                    for (int i = 0; i < row.DataKey.Length; i++)
                    {
                        keys[keyFields[i].Trim()] = row.DataKey[i];
                    }
                    dataView.Update(row.DataItem, keys, values, oldValues, new DataSourceViewOperationCallback(UpdatingComplete));
                }
                // Unbound values live in a per-row dictionary in the data view, found by rowKey.
                // It may be null if this row has never had unbound values stored.
                if (changedUnboundKeys.Count > 0)
                {
                    Dictionary<string, object> storedUnboundValues = (Dictionary<string, object>)Grid.GetDataView().UnboundValues[rowKey];
                    foreach (string key in changedUnboundKeys)
                    {
                        UnboundCheckBoxField checkBoxField = Grid.FindColumn(key) as UnboundCheckBoxField;
                        // Header checkbox counts are adjusted only after a header check has been
                        // handled and the header is bi- or tri-state. The old state comes from the
                        // header if it is set, else from the stored row value, else from
                        // WasSetTrue.
                        if (Grid._hasHandledHeaderChecked && checkBoxField != null
                            && (checkBoxField.HeaderCheckBoxMode == CheckBoxMode.BiState || checkBoxField.HeaderCheckBoxMode == CheckBoxMode.TriState))
                        {
                            object oldState;
                            if (checkBoxField.HeaderCheckedInternal != DefaultableBoolean.NotSet)
                            {
                                oldState = checkBoxField.HeaderChecked;
                            }
                            else if (storedUnboundValues != null && storedUnboundValues.ContainsKey(key))
                            {
                                oldState = storedUnboundValues[key];
                            }
                            else
                            {
                                oldState = checkBoxField.WasSetTrue;
                            }
                            checkBoxField.AdjustCheckedCountsFromRow((bool?)oldState, (bool?)unboundValues[key]);
                        }
                        // Writes the new value into stored unbound values and, with data view
                        // state, into the record. It then clears the cell's local value so the
                        // stored value is shown.
                        if (storedUnboundValues != null)
                        {
                            storedUnboundValues[key] = unboundValues[key];
                        }
                        if (Grid.EnableDataViewState)
                        {
                            row.DataSourceRecord.SetValue(key, unboundValues[key]);
                        }
                        GridRecordItem item = row.Items.FindItemByKey(key);
                        if (item != null)
                        {
                            ((UnboundGridRecordItem)item).ClearLocalValue();
                        }
                    }
                    // This is the row's first stored unbound data, so the new dictionary is put in
                    // both the data view and the grid under the same key.
                    if (storedUnboundValues == null)
                    {
                        Grid.GetDataView().UnboundValues[rowKey] = unboundValues;
                        Grid.UnboundValues[rowKey] = unboundValues;
                    }
                    // Without bound changes no data source update runs and no callback fires, so
                    // RowUpdated is raised here directly with no exception.
                    if (!hasChanges)
                    {
                        OnRowUpdated(_updatedRowID, null);
                    }
                }
            }
            else if (!autoCrud)
            {
                Grid.NeedsRecordsClear = true;
            }

            // Forgets the row so the client is not told of an update. OnCallbackRender then
            // returns early.
            if (cancel)
            {
                UpdatedRowIDs.Remove(_updatedRowID);
                _updatedRowID = null;
            }

            // Unless a behavior has handled the update, active sorting or filtering forces a
            // rebind and full render, because the edited row may move or drop out. Summaries force
            // the source to be invalidated.
            bool handled = Grid.BehaviorEvents.OnRowUpdated();
            if (!handled)
            {
                ISorting sorting = Grid.Behaviors.GetBehaviorByInterface<ISorting>();
                Filtering filtering = Grid.Behaviors.GetBehavior<Filtering>();
                SummaryRow summaryRow = Grid.Behaviors.GetBehavior<SummaryRow>();
                if (summaryRow != null && summaryRow.Enabled && summaryRow.ColumnSummaries.GetMaxSummaryCount() > 0)
                {
                    Grid.NeedsDataSourceInvalidated = true;
                }
                if ((sorting != null && sorting.SortedColumns.Count > 0) || (filtering != null && (filtering.ColumnFilters.Count > 0 || filtering.HasUniqueValuesColumnFilters)))
                {
                    Grid.NeedsRecordsClear = true;
                    Grid.NeedsBinding = true;
                    Grid.RequestFullAsyncRender();
                }
            }
        }

        /// <summary>
        /// Deletes each posted row in turn. For each row it collects the key and value tables,
        /// raises RowsDeleting, and, unless that is cancelled, deletes through the data source and
        /// cleans up selection, templates, checkbox counts and unbound values. Rows not deleted are
        /// sent back to the client as exempt.
        /// </summary>
        private void DeleteRows(bool autoCrud, object value)
        {
            if (autoCrud && string.IsNullOrEmpty(Grid.DataKeyFields))
            {
                throw new NotSupportedException(SR.GetString("WDG_UpdatesNotSupported"));
            }
            DataSourceObjectView dataView = Grid.GetCrudDataView(true);
            DelaySourceFiltering(dataView);
            // The value must be an array of client ID pairs. Each row is processed on its own, so
            // one missing row does not stop the others unless its exception is unhandled.
            // All posted rows are looked up before any is deleted: a delete shrinks Rows.
            object[] rowIds = (object[])value;
            GridRecord[] found = new GridRecord[rowIds.Length];
            for (int k = 0; k < rowIds.Length; k++)
            {
                IDPair id = new IDPair((Dictionary<string, object>)rowIds[k]);
                // The fixed ID is written back into the array, so the second loop uses the same
                // server-form ID the lookup used.
                rowIds[k] = Grid.HasDateDataKey ? Grid.FixIdPairFromClient(id) as IDPair : id;
                found[k] = Grid.Rows.FromIDPair((IDPair)rowIds[k]);
            }
            for (int k = 0; k < rowIds.Length; k++)
            {
                IDPair rowId = (IDPair)rowIds[k];
                GridRecord row = found[k];
                // A missing row goes through DeletingComplete with a MissingRecordException. Note
                // that _deletedRowID still holds the previous row's ID, or null for the first row.
                if (row == null)
                {
                    MissingRecordException missing = new MissingRecordException(SR.GetString("WDG_EC_E_MissingRecord"), rowId.Key);
                    if (!DeletingComplete(0, missing))
                    {
                        throw missing;
                    }
                    continue;
                }

                _deletedRowID = row.IDPair;
                string rowKey = row.IDPairString;
                Hashtable values = new Hashtable(Grid.Fields.Count);
                // Keys are paired with the row's data key by position, as in UpdateRow: trimmed
                // names from DataKeyFields.
                string[] keyFields = Grid.DataKeyFields.Split(',');
                OrderedDictionary keys = new OrderedDictionary(row.DataKey.Length);
                for (int i = 0; i < row.DataKey.Length; i++)
                {
                    keys[keyFields[i].Trim()] = row.DataKey[i];
                }
                System.Web.UI.WebControls.ParameterCollection parameters = dataView.DeleteParameters;
                Dictionary<string, object> unboundValues = new Dictionary<string, object>();
                // Values are filtered by the view's delete parameters, with the data item used as
                // a fallback when no bound column qualifies.
                FillValuesOffColumns(dataView, parameters, row, ref values, ref unboundValues);
                if (values.Count == 0)
                {
                    FillValuesOffDataItem(dataView, parameters, row, ref values);
                }
                bool deleted = false;
                // A cancelled delete skips all cleanup, and the row falls through to the exempt
                // list below.
                if (!OnRowDeleting(row))
                {
                    if ((autoCrud || Grid.EnableDataViewState) && dataView.CanDelete)
                    {
                        // Template controls and the selection entry are removed before the data
                        // source delete, so neither is left behind for a row that is gone.
                        RemoveTemplates(ref row);
                        if (Grid.Behaviors.Selection != null && Grid.Behaviors.Selection.Enabled)
                        {
                            Grid.Behaviors.Selection.SelectedRows.Remove(row);
                        }
                        dataView.Delete(keys, values, new DataSourceViewOperationCallback(DeletingComplete));
                        deleted = true;
                    }
                    // Checkbox counts and unbound values are cleared for every delete that was not
                    // cancelled, even when the view cannot delete.
                    AdjustCheckedState(Grid.Columns, row, autoCrud);
                    Grid.UnboundValues.Remove(rowKey);
                    if (Grid.GetDataView() != null)
                    {
                        Grid.GetDataView().UnboundValues.Remove(rowKey);
                    }
                    // With data view state the row is also removed from Rows. The index check
                    // guards against a row whose index is already past the end. Without a data
                    // source, Rows is cleared entirely.
                    if ((autoCrud || Grid.EnableDataViewState) && dataView.CanDelete && Grid.EnableDataViewState && row.Index < Grid.Rows.Count)
                    {
                        Grid.Rows.RemoveAt(row.Index);
                        if (!Grid.HasDataSource)
                        {
                            Grid.Rows.Clear();
                        }
                    }
                }
                // The ID is stored in client form so the client can match the row it asked to
                // delete.
                if (!deleted)
                {
                    DeletionExemptRowIDs.Add(Grid.HasDateDataKey ? Grid.FixIdPairForClient(_deletedRowID) as IDPair : _deletedRowID);
                }
                // Set on every row that reaches this point, cancelled or not; the value depends
                // only on BatchUpdating.
                _shouldFireClientSideDeletedEvent = !BatchUpdating;
            }

            // Runs once after all rows: it invalidates summaries, clears the records, rebinds and
            // requests a full async render.
            SummaryRow summaryRow = Grid.Behaviors.GetBehavior<SummaryRow>();
            if (summaryRow != null && summaryRow.Enabled)
            {
                Grid.NeedsDataSourceInvalidated = true;
            }
            Grid.RequireRecordsClear = true;
            Grid.DataBind();
            Grid.RequestFullAsyncRender();
            // The exempt list ends up in reverse of the order the rows were posted.
            if (DeletionExemptRowIDs.Count > 0)
            {
                DeletionExemptRowIDs.Reverse();
            }
        }

        /// <summary>
        /// Builds a new row's values from posted cells and raises RowAdding. Unless cancelled, it
        /// inserts through the data source, stores unbound values, updates checkbox counts and
        /// forces a full rebind. Cells come in two shapes: a dictionary naming its field by key, or
        /// a bare value matched to Grid.Fields by position.
        /// </summary>
        private void AddRow(bool autoCrud, object value, object tag)
        {
            DataSourceObjectView dataView = Grid.GetCrudDataView(true);
            DelaySourceFiltering(dataView);
            System.Web.UI.WebControls.ParameterCollection parameters = dataView.InsertParameters;
            GridRecord newRow = Grid.Records.CreateRecord() as GridRecord;
            object[] cells = (object[])value;
            Hashtable values = new Hashtable(cells.Length);
            Dictionary<string, object> unboundValues = new Dictionary<string, object>();
            string rowKey = "";
            // Optional date flags for positional cells, keyed by the cell's position as a string,
            // such as "3" for the fourth cell.
            Dictionary<string, object> dateFlags = tag as Dictionary<string, object>;
            // Without fields, binding is done first so the field lookups below have columns to
            // match.
            if (!Grid.HasFields || Grid.Fields.Count == 0)
            {
                if (Grid.HasDataSource)
                {
                    Grid.DataBind();
                }
            }

            for (int i = 0; i < cells.Length; i++)
            {
                Dictionary<string, object> cell = cells[i] as Dictionary<string, object>;
                if (cell != null)
                {
                    // A dictionary cell must have "Value" and "DataKeyField" entries, and the key
                    // must name a field of the grid.
                    object cellValue = cell["Value"];
                    string key = cell["DataKeyField"] as string;
                    ControlDataField field = Grid.Fields.FromKey(key);
                    if (field is BoundDataField)
                    {
                        BoundDataField boundField = (BoundDataField)field;
                        bool isDate = cell.ContainsKey("IsDate") ? (bool)cell["IsDate"] : false;
                        // A date cell, by column type or by the client's "IsDate" flag, is parsed
                        // from its client string; an empty string becomes null. Date cells must
                        // not be null, because ToString is called on them.
                        if (IsDateType(boundField.TypeResolved) || isDate)
                        {
                            if (cellValue.ToString() != "")
                            {
                                cellValue = Grid.ConvertClientStringToServerDate((string)cellValue);
                            }
                            else
                            {
                                cellValue = null;
                            }
                        }
                        // Falls back to the field key when the column has no DataFieldName.
                        string fieldName = boundField.DataFieldName;
                        if (string.IsNullOrEmpty(fieldName))
                        {
                            fieldName = key;
                        }
                        // Unlike IsInParameters, only an exact parameter name is accepted here;
                        // the old-values format is not tried.
                        if (parameters == null || parameters.Count == 0 || parameters[fieldName] != null)
                        {
                            values[fieldName] = cellValue;
                        }
                    }
                    else if (field is UnboundField)
                    {
                        if (IsDateType(((UnboundField)field).Type) && cellValue.ToString() != "")
                        {
                            cellValue = Grid.ConvertClientStringToServerDate((string)cellValue);
                        }
                        unboundValues[key] = cellValue;
                    }
                }
                else if (cells[i] != null)
                {
                    // A positional cell's index must be a valid position in Grid.Fields and in the
                    // new record's items. Its text is written to the new record before conversion.
                    ControlDataField field = Grid.Fields[i];
                    object cellValue = cells[i];
                    newRow.Items[i].Text = cellValue.ToString();
                    Type fieldType = field is BoundDataField ? ((BoundDataField)field).TypeResolved : field.Type;
                    bool isDate = dateFlags != null && dateFlags.ContainsKey(i.ToString()) ? (bool)dateFlags[i.ToString()] : false;
                    if (IsDateType(fieldType) || isDate)
                    {
                        if (cellValue.ToString() != "")
                        {
                            cellValue = Grid.ConvertClientStringToServerDate((string)cellValue);
                        }
                        else
                        {
                            cellValue = null;
                        }
                    }
                    if (field is BoundDataField)
                    {
                        string dataFieldName = ((BoundDataField)field).DataFieldName;
                        if (IsInParameters(dataFieldName, parameters, dataView.DataAdapter.OldValuesParameterFormatString))
                        {
                            values[dataFieldName] = ChangeTypeOrKeep(cellValue, field.Type);
                        }
                    }
                    else if (field is UnboundField)
                    {
                        unboundValues[field.Key] = ChangeTypeOrKeep(cellValue, field.Type);
                    }
                }
            }

            // Builds the data key from the values by key field and the unbound-values key by
            // joining "~$~" before each part. Key fields OrderID and Line with values 10 and 2
            // give the key ["10", "2"] and rowKey "~$~10~$~2". A key field missing from the values
            // contributes null.
            object[] dataKey = null;
            if (!string.IsNullOrEmpty(Grid.DataKeyFields))
            {
                string[] keyFields = Grid.DataKeyFields.Split(',');
                dataKey = new object[keyFields.Length];
                for (int i = 0; i < keyFields.Length; i++)
                {
                    object keyValue = values[keyFields[i].Trim()];
                    dataKey[i] = keyValue;
                    rowKey = string.Concat(rowKey, "~$~", keyValue);
                }
            }

            // A cancelled add inserts nothing and only requests a re-render under AJAX.
            bool cancel = OnRowAdding(values, unboundValues);
            if (!cancel)
            {
                if ((autoCrud || Grid.EnableDataViewState) && dataView.CanInsert)
                {
                    // The index part is the current row count, which is where the new row will be
                    // appended.
                    _addedRowID = new IDPair(dataKey, Grid.Rows.Count);
                    if (Grid.HasDateDataKey)
                    {
                        _addedRowID = Grid.FixIdPairForClient(_addedRowID) as IDPair;
                    }
                    dataView.Insert(values, new DataSourceViewOperationCallback(AddingComplete));
                    SummaryRow summaryRow = Grid.Behaviors.GetBehavior<SummaryRow>();
                    // Summaries, or sortable data with templated columns, need the source
                    // invalidated so they include the new row.
                    if ((summaryRow != null && summaryRow.Enabled) || (Grid.GetDataView() != null && Grid.GetDataView().RequireSortableCollection && Grid.HasTemplatedColumn))
                    {
                        Grid.NeedsDataSourceInvalidated = true;
                    }
                    _shouldFireClientSideAddedEvent = !BatchUpdating;
                }
                if (Grid.EnableDataViewState && !Grid.HasDataSource)
                {
                    Grid.Rows.Clear();
                }
                if (unboundValues.Count > 0)
                {
                    Grid.UnboundValues[rowKey] = unboundValues;
                    Grid.GetDataView().UnboundValues[rowKey] = unboundValues;
                    GridRecord addedRow = null;
                    // With data view state the new row is taken to be the last one in Rows; in
                    // batch mode the data enumerator is reset first.
                    if (Grid.EnableDataViewState && Grid.Rows.Count > 0)
                    {
                        if (BatchUpdating)
                        {
                            Grid.DataBot.ResetEnumerator();
                        }
                        addedRow = Grid.Rows[Grid.Rows.Count - 1];
                    }
                    foreach (string key in unboundValues.Keys)
                    {
                        // A new unbound checkbox value adjusts counts: null counts as partial,
                        // true as checked. The total row count rises only under AutoCRUD.
                        UnboundCheckBoxField checkBoxField = Grid.FindColumn(key) as UnboundCheckBoxField;
                        if (checkBoxField != null)
                        {
                            object isChecked = unboundValues[key];
                            if (autoCrud)
                            {
                                checkBoxField.IncrementTotalRows();
                            }
                            if (isChecked == null)
                            {
                                checkBoxField.PartialCount += 1;
                                checkBoxField.CheckedCount = checkBoxField.CheckedCount;
                            }
                            else if ((bool)isChecked)
                            {
                                checkBoxField.CheckedCount += 1;
                            }
                            else
                            {
                                checkBoxField.CheckedCount = checkBoxField.CheckedCount;
                            }
                        }
                        if (addedRow != null && addedRow.DataSourceRecord != null)
                        {
                            addedRow.DataSourceRecord.SetValue(key, unboundValues[key]);
                        }
                    }
                }
                // Every add that is not cancelled clears the records, rebinds and requests a full
                // render, so the new row appears in its sorted or filtered position.
                Grid.NeedsRecordsClear = true;
                Grid.NeedsBinding = true;
                Grid.RequestFullAsyncRender();
            }
            else if (Grid.EnableAjax)
            {
                Grid.RequestFullAsyncRender();
            }
        }

        /// <summary>
        /// Reverses the counts an add made: for each unbound checkbox column, the deleted row's
        /// value lowers the partial or checked count, and the total only under AutoCRUD. Group
        /// columns are walked recursively. Each value must be null or a bool.
        /// </summary>
        private void AdjustCheckedState(GridFieldCollection columns, GridRecord row, bool autoCRUD)
        {
            foreach (ControlDataField column in columns)
            {
                UnboundCheckBoxField checkBoxField = column as UnboundCheckBoxField;
                if (checkBoxField != null)
                {
                    // The item index comes from Grid.Fields by key, not from the collection being
                    // walked, which may be a group's sub-collection.
                    bool? isChecked = (bool?)row.Items[Grid.Fields.FromKey(column.Key).Index].Value;
                    if (autoCRUD)
                    {
                        checkBoxField.DecrementTotalRows();
                    }
                    if (!isChecked.HasValue)
                    {
                        checkBoxField.PartialCount -= 1;
                        checkBoxField.CheckedCount = checkBoxField.CheckedCount;
                    }
                    else if (isChecked.Value)
                    {
                        checkBoxField.CheckedCount -= 1;
                    }
                    else
                    {
                        checkBoxField.CheckedCount = checkBoxField.CheckedCount;
                    }
                }
                GroupField groupField = column as GroupField;
                if (groupField != null && groupField.HasColumns)
                {
                    AdjustCheckedState(groupField.Columns, row, autoCRUD);
                }
            }
        }

        /// <summary>
        /// True if there are no parameters, or a parameter named after the field or after the
        /// old-values format applied to it. With the format "original_{0}", the field "Name"
        /// matches "Name" or "original_Name". An empty format is replaced by "{0}".
        /// </summary>
        private bool IsInParameters(string fieldName, System.Web.UI.WebControls.ParameterCollection paramCollection, string oldValueFormat)
        {
            if (string.IsNullOrEmpty(oldValueFormat))
            {
                oldValueFormat = "{0}";
            }
            return paramCollection == null || paramCollection.Count == 0 || paramCollection[fieldName] != null || paramCollection[string.Format(oldValueFormat, fieldName)] != null;
        }

        /// <summary>
        /// Reads every field of the row's data record. With AutoCRUD on and parameters present,
        /// only fields that have a parameter are taken. DBNull becomes null, and other values go
        /// through PrepareDataForDataSource.
        /// </summary>
        private void FillValuesOffDataItem(DataSourceObjectView dataSourceView, System.Web.UI.WebControls.ParameterCollection paramCollection, GridRecord row, ref Hashtable values)
        {
            if (row.DataSourceRecord == null)
            {
                return;
            }
            foreach (string fieldName in row.DataSourceRecord.GetFieldNames())
            {
                if (!AutoCRUD || paramCollection == null || paramCollection.Count == 0 || paramCollection[fieldName] != null)
                {
                    object fieldValue = row.DataSourceRecord.GetValue(fieldName);
                    if (fieldValue is DBNull)
                    {
                        values[fieldName] = null;
                    }
                    else
                    {
                        values[fieldName] = PrepareDataForDataSource(dataSourceView, paramCollection, fieldName, fieldValue);
                    }
                }
            }
        }

        /// <summary>
        /// Fills bound values by DataFieldName, with the same parameter rule as the data-item
        /// variant. DBNull becomes null only for non-string columns. Unbound columns are always
        /// collected, keyed by field key and converted to the field type.
        /// </summary>
        private void FillValuesOffColumns(DataSourceObjectView dataSourceView, System.Web.UI.WebControls.ParameterCollection paramCollection, GridRecord row, ref Hashtable values, ref Dictionary<string, object> unboundValues)
        {
            for (int i = 0; i < Grid.Fields.Count; i++)
            {
                ControlDataField field = Grid.Fields[i];
                BoundDataField boundField = field as BoundDataField;
                if (boundField != null)
                {
                    if (!AutoCRUD || paramCollection == null || paramCollection.Count == 0 || paramCollection[boundField.DataFieldName] != null)
                    {
                        object fieldValue = row.GetValue(field);
                        if (field.Type != typeof(string) && fieldValue is DBNull)
                        {
                            values[boundField.DataFieldName] = null;
                        }
                        else
                        {
                            object prepared = PrepareDataForDataSource(dataSourceView, paramCollection, boundField.DataFieldName, fieldValue);
                            values[boundField.DataFieldName] = ChangeTypeOrKeep(prepared, field.Type);
                        }
                    }
                }
                if (field is UnboundField)
                {
                    object fieldValue = row.GetValue(field);
                    unboundValues[field.Key] = ChangeTypeOrKeep(fieldValue, field.Type);
                }
            }
        }

        /// <summary>
        /// Marks the request as an AJAX callback. UpdateRow reads this flag when deciding whether
        /// to record the row in UpdatedRowIDs.
        /// </summary>
        protected override void OnCallbackCreated(CallbackObject callbackObject)
        {
            base.OnCallbackCreated(callbackObject);
            _isAjaxPostback = true;
        }

        /// <summary>
        /// Adds the updated row's ID pair and its values to the callback JSON. Nothing is added
        /// when no update is pending or the row can no longer be found. Each value is sent as a
        /// pair: checkboxes as value and state, other cells as value and formatted string.
        /// </summary>
        protected override void OnCallbackRender(CallbackObject callbackObject, System.Text.StringBuilder responseJSONString)
        {
            base.OnCallbackRender(callbackObject, responseJSONString);
            if (_updatedRowID == null)
            {
                return;
            }
            GridRecord row = Grid.Rows.FromIDPair(_updatedRowID);
            if (row == null)
            {
                return;
            }
            responseJSONString.Append("\"updatedRowIdPair\":");
            responseJSONString.Append(BaseGrid.JavaScriptSerializer.Serialize(_updatedRowID));
            responseJSONString.Append(",\"updatedRowValues\":");
            Dictionary<string, object> rowValues = new Dictionary<string, object>();
            for (int i = 0; i < row.Items.Count; i++)
            {
                GridRecordItem item = row.Items[i];
                object cellValue = item.Value;
                if (cellValue != null && cellValue != DBNull.Value && IsDateType(item.Column.Type))
                {
                    // Dates are sent as year~month~day~hour~minute~second~millisecond with no
                    // padding, so the client can rebuild them without culture-specific parsing.
                    DateTime date = (DateTime)cellValue;
                    cellValue = string.Format("{0}~{1}~{2}~{3}~{4}~{5}~{6}", date.Year.ToString(), date.Month.ToString(), date.Day.ToString(), date.Hour.ToString(), date.Minute.ToString(), date.Second.ToString(), date.Millisecond.ToString());
                }
                ICheckBoxField checkBoxField = item.Column as ICheckBoxField;
                rowValues[row.Items[i].Column.Key] = checkBoxField != null
                    ? new object[] { item.Value, (int)checkBoxField.CalculateState(item.Value) }
                    : new object[] { cellValue, item.Column.FormattedString(item.Value) };
            }
            responseJSONString.Append(BaseGrid.JavaScriptSerializer.Serialize(rowValues));
        }

        /// <summary>
        /// Sends the editing state to the client as client-only properties. Each one is written
        /// only when its list, flag or ID exists. In batch mode the class names for the editing
        /// roles, the data key fields and a fixed empty-key marker are also sent.
        /// </summary>
        protected override void SaveClientProperties()
        {
            base.SaveClientProperties();
            if (_updatedRowIDs != null)
            {
                WriteClientOnlyProperty("urp", BaseGrid.JavaScriptSerializer.Serialize(UpdatedRowIDs));
            }
            if (_focus)
            {
                WriteClientOnlyProperty("foc", "1");
            }
            if (_deletionExemptRowIDs != null)
            {
                WriteClientOnlyProperty("der", BaseGrid.JavaScriptSerializer.Serialize(DeletionExemptRowIDs));
            }
            if (_shouldFireClientSideDeletedEvent)
            {
                WriteClientOnlyProperty("fcde", BaseGrid.JavaScriptSerializer.Serialize(ShouldFireClientSideDeletedEvent));
            }
            if (_shouldFireClientSideAddedEvent)
            {
                WriteClientOnlyProperty("wri", BaseGrid.JavaScriptSerializer.Serialize(ShouldFireClientSideAddedEvent));
                WriteClientOnlyProperty("rai", BaseGrid.JavaScriptSerializer.Serialize(_addedRowID));
            }
            WriteClientOnlyProperty("bu", (object)BatchUpdating);
            if (BatchUpdating)
            {
                WriteClientOnlyProperty("ric", Grid.RunBot.StyleBot.GetStyleClassString((int)WebDataGridRoles.Item, Grid.ItemCssClass));
                WriteClientOnlyProperty("rac", Grid.RunBot.StyleBot.GetStyleClassString((int)WebDataGridRoles.AltItem, Grid.AltItemCssClass));
                WriteClientOnlyProperty("urc", ResolveCssClass(string.Empty, 0));
                WriteClientOnlyProperty("drc", ResolveCssClass(string.Empty, 1));
                WriteClientOnlyProperty("aric", ResolveCssClass(string.Empty, 2));
                WriteClientOnlyProperty("arc", ResolveCssClass(string.Empty, 3));
                WriteClientOnlyProperty("ubh", ResolveCssClass(string.Empty, 5));
                WriteClientOnlyProperty("ubp", ResolveCssClass(string.Empty, 6));
                WriteClientOnlyProperty("dkf", Grid.DataKeyFields);
                WriteClientOnlyProperty("adk", "keyEmptyIG_");
                ContainerGrid containerGrid = Grid as ContainerGrid;
                if (containerGrid != null)
                {
                    WebHierarchicalDataGrid mainGrid = containerGrid.MainGrid;
                    // The "hasChildBands" attribute must parse as a boolean, or bool.Parse throws.
                    if (containerGrid.Fields != null && containerGrid.Fields.XmlAttributes.ContainsKey("hasChildBands") && bool.Parse(containerGrid.Fields.XmlAttributes["hasChildBands"].ToString()))
                    {
                        WriteClientOnlyProperty("ecc", mainGrid.RunBot.StyleBot.GetStyleClassString((int)WebHierarchicalDataGridRoles.ExpansionColumnCssClass, containerGrid.ExpansionColumnCss));
                    }
                    WriteClientOnlyProperty("gic", mainGrid.RunBot.StyleBot.GetStyleClassString((int)WebHierarchicalDataGridRoles.GroupIndentCellCssClass, string.Empty));
                }
            }
        }

        /// <summary>
        /// In batch mode, writes a hidden, absolutely positioned span after the grid whose ID is
        /// the grid's client ID plus "_undoBtnDiv". It holds a button input that carries the undo
        /// role's class, a marker attribute and localized text.
        /// </summary>
        private void BehaviorEvents_AfterGridRender(object sender, RenderEventArgs e)
        {
            if (!BatchUpdating)
            {
                return;
            }
            string attributeValue = Grid.ClientID + "_undoBtnDiv";
            e.Writer.AddAttribute(HtmlTextWriterAttribute.Id, attributeValue);
            e.Writer.AddStyleAttribute(HtmlTextWriterStyle.Position, "absolute");
            e.Writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            e.Writer.RenderBeginTag(HtmlTextWriterTag.Span);
            attributeValue = Grid.RunBot.GetXAttributeValue(new string[] { "mkr", "undoBtn" });
            e.Writer.AddAttribute(Grid.RunBot.XAttribute, attributeValue);
            e.Writer.AddAttribute(HtmlTextWriterAttribute.Type, "button");
            e.Writer.AddAttribute(HtmlTextWriterAttribute.Class, ResolveCssClass(string.Empty, 4));
            e.Writer.AddAttribute(HtmlTextWriterAttribute.Value, SR.GetString("WDG_LS_Undo"));
            e.Writer.AddAttribute(HtmlTextWriterAttribute.Title, SR.GetString("WDG_LS_Undo"));
            e.Writer.RenderBeginTag(HtmlTextWriterTag.Input);
            e.Writer.RenderEndTag();
            e.Writer.RenderEndTag();
        }

        /// <summary>
        /// Data source callbacks: the record count is ignored, and the result is the handler's
        /// ExceptionHandled, which tells the data source view whether the exception was dealt with.
        /// </summary>
        private bool UpdatingComplete(int recordsAffected, Exception exception)
        {
            return OnRowUpdated(_updatedRowID, exception);
        }

        private bool DeletingComplete(int affectedRecords, Exception exception)
        {
            return OnRowDeleted(_deletedRowID, exception);
        }

        private bool AddingComplete(int affectedRecords, Exception exception)
        {
            return OnRowAdded(_addedRowID, exception);
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [NotifyParentProperty(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_P_ClientEvents")]
        public EditingClientEvents EditingClientEvents
        {
            get { return base.ClientEvents as EditingClientEvents; }
        }

        /// <summary>
        /// Client events are created for the current grid and follow this behavior's view-state
        /// tracking.
        /// </summary>
        protected override ClientEventsBase CreateClientEvents()
        {
            return new EditingClientEvents(Grid, IsTrackingViewState);
        }

        /// <summary>
        /// Checks the grid's event list first. Without a grid, it checks the owner: a hierarchical
        /// grid's GridView under the grid key, or a band under the band key. Any other owner gives
        /// false.
        /// </summary>
        private bool IsEventHandled(object gridEventKey, object bandEventKey)
        {
            if (Grid != null)
            {
                return Grid.GridEvents[gridEventKey] != null;
            }
            if (OwnerCollection != null)
            {
                if (typeof(WebHierarchicalDataGrid).IsAssignableFrom(OwnerCollection.Owner.GetType()))
                {
                    return ((WebHierarchicalDataGrid)OwnerCollection.Owner).GridView.GridEvents[gridEventKey] != null;
                }
                if (OwnerCollection.Owner.GetType() == typeof(Band))
                {
                    return ((Band)OwnerCollection.Owner).BehaviorEvents[bandEventKey] != null;
                }
            }
            return false;
        }

        /// <summary>
        /// Subscriptions are forwarded to the grid's event, so Grid must be set when a handler is
        /// added or removed.
        /// </summary>
        [LocalizedDescription("LD_WDG_Updated_E_RowUpdating")]
        [Browsable(false)]
        public event RowUpdatingHandler RowUpdating
        {
            add { Grid.RowUpdating += value; }
            remove { Grid.RowUpdating -= value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasRowUpdatingHandled
        {
            get { return IsEventHandled(WebDataGrid.EventRowUpdatingID, Band.EventRowUpdatingID); }
        }

        public bool OnRowUpdating(GridRecord row, Hashtable values, Hashtable oldValues)
        {
            return OnRowUpdating(row, values, oldValues, new Dictionary<string, object>(), new Dictionary<string, object>());
        }

        /// <summary>
        /// Invokes the handler stored in the grid's event list and returns its Cancel. With no
        /// handler it returns false, so the update goes ahead.
        /// </summary>
        public bool OnRowUpdating(GridRecord row, Hashtable values, Hashtable oldValues, Dictionary<string, object> unboundValues, Dictionary<string, object> oldUnboundValues)
        {
            if (HasRowUpdatingHandled)
            {
                RowUpdatingEventArgs args = new RowUpdatingEventArgs(row, values, oldValues, unboundValues, oldUnboundValues);
                ((RowUpdatingHandler)Grid.GridEvents[WebDataGrid.EventRowUpdatingID]).Invoke(Grid, args);
                return args.Cancel;
            }
            return false;
        }

        [LocalizedDescription("LD_WDG_Updated_E_RowUpdated")]
        [Browsable(false)]
        public event RowUpdatedHandler RowUpdated
        {
            add { Grid.RowUpdated += value; }
            remove { Grid.RowUpdated -= value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasRowUpdatedHandled
        {
            get { return IsEventHandled(WebDataGrid.EventRowUpdatedID, Band.EventRowUpdatedID); }
        }

        /// <summary>
        /// Returns the handler's ExceptionHandled. With no handler an exception counts as
        /// unhandled, and UpdateRow then throws a missing-record exception.
        /// </summary>
        public bool OnRowUpdated(IDPair rowID, Exception exception)
        {
            if (HasRowUpdatedHandled)
            {
                RowUpdatedEventArgs args = new RowUpdatedEventArgs(rowID, exception);
                ((RowUpdatedHandler)Grid.GridEvents[WebDataGrid.EventRowUpdatedID]).Invoke(Grid, args);
                return args.ExceptionHandled;
            }
            return false;
        }

        [LocalizedDescription("LD_WDG_Deleting_E_RowDeleting")]
        [Browsable(false)]
        public event RowDeletingHandler RowsDeleting
        {
            add { Grid.RowsDeleting += value; }
            remove { Grid.RowsDeleting -= value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasRowsDeletingHandled
        {
            get { return IsEventHandled(WebDataGrid.EventRowDeletingID, Band.EventRowDeletingID); }
        }

        /// <summary>
        /// Returns Cancel from the RowsDeleting handler, or false when none is attached.
        /// </summary>
        public bool OnRowDeleting(GridRecord row)
        {
            if (HasRowsDeletingHandled)
            {
                RowDeletingEventArgs args = new RowDeletingEventArgs(row);
                ((RowDeletingHandler)Grid.GridEvents[WebDataGrid.EventRowDeletingID]).Invoke(Grid, args);
                return args.Cancel;
            }
            return false;
        }

        /// <summary>
        /// Removes the row's template container and each cell's template container from the grid's
        /// controls, so they do not render for a deleted row.
        /// </summary>
        private void RemoveTemplates(ref GridRecord r)
        {
            if (r.HasTemplate)
            {
                Grid.Controls.Remove((System.Web.UI.Control)r.TemplateContainer);
            }
            foreach (GridRecordItem item in r.Items)
            {
                if (item != null && item.HasTemplate)
                {
                    Grid.Controls.Remove((System.Web.UI.Control)item.TemplateContainer);
                }
            }
        }

        [LocalizedDescription("LD_WDG_Deleted_E_RowsDeleted")]
        [Browsable(false)]
        public event RowDeletedHandler RowDeleted
        {
            add { Grid.RowDeleted += value; }
            remove { Grid.RowDeleted -= value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasRowDeletedHandled
        {
            get { return IsEventHandled(WebDataGrid.EventRowDeletedID, Band.EventRowDeletedID); }
        }

        public bool OnRowDeleted(IDPair rowID, Exception exception)
        {
            if (HasRowDeletedHandled)
            {
                RowDeletedEventArgs args = new RowDeletedEventArgs(rowID, exception);
                ((RowDeletedHandler)Grid.GridEvents[WebDataGrid.EventRowDeletedID]).Invoke(Grid, args);
                return args.ExceptionHandled;
            }
            return false;
        }

        [LocalizedDescription("LD_WDG_Added_E_RowAdding")]
        [Browsable(false)]
        public event RowAddingHandler RowAdding
        {
            add { Grid.RowAdding += value; }
            remove { Grid.RowAdding -= value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasRowAddingHandled
        {
            get { return IsEventHandled(WebDataGrid.EventRowAddingID, Band.EventRowAddingID); }
        }

        /// <summary>
        /// The short overload passes an empty unbound-values dictionary.
        /// </summary>
        public bool OnRowAdding(Hashtable values)
        {
            return OnRowAdding(values, new Dictionary<string, object>());
        }

        public bool OnRowAdding(Hashtable values, Dictionary<string, object> unboundValues)
        {
            if (HasRowAddingHandled)
            {
                RowAddingEventArgs args = new RowAddingEventArgs(values, unboundValues);
                ((RowAddingHandler)Grid.GridEvents[WebDataGrid.EventRowAddingID]).Invoke(Grid, args);
                return args.Cancel;
            }
            return false;
        }

        [LocalizedDescription("LD_WDG_Added_E_RowAdded")]
        [Browsable(false)]
        public event RowAddedHandler RowAdded
        {
            add { Grid.RowAdded += value; }
            remove { Grid.RowAdded -= value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasRowAddedHandled
        {
            get { return IsEventHandled(WebDataGrid.EventRowAddedID, Band.EventRowAddedID); }
        }

        /// <summary>
        /// Returns ExceptionHandled from the RowAdded handler, or false when none is attached.
        /// </summary>
        public bool OnRowAdded(IDPair rowID, Exception exception)
        {
            if (HasRowAddedHandled)
            {
                RowAddedEventArgs args = new RowAddedEventArgs(rowID, exception);
                ((RowAddedHandler)Grid.GridEvents[WebDataGrid.EventRowAddedID]).Invoke(Grid, args);
                return args.ExceptionHandled;
            }
            return false;
        }

        [MergableProperty(false)]
        [DefaultValue((string)null)]
        [Editor(typeof(System.Drawing.Design.UITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_P_EditingCore_Behaviors")]
        [NotifyParentProperty(true)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter("Infragistics.Web.UI.Design.ExpandableCollectionConverter,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
        public EditingBehaviorCollection Behaviors
        {
            get { return GetBehaviors() as EditingBehaviorCollection; }
        }

        [LocalizedDescription("LD_WHDG_HB_P_EnableInheritance")]
        [DefaultValue(false)]
        [NotifyParentProperty(true)]
        public bool EnableInheritance
        {
            get { return GetValue(EnableInheritanceID, false); }
            set { SetValue(EnableInheritanceID, value); }
        }

        /// <summary>
        /// Copies a handler only if the source has one. AddHandler combines it with any handler the
        /// target already holds under that key.
        /// </summary>
        private static void CopyHandler(EventHandlerList source, object sourceKey, EventHandlerList target, object targetKey)
        {
            if (source[sourceKey] != null)
            {
                target.AddHandler(targetKey, source[sourceKey]);
            }
        }

        /// <summary>
        /// Moves editing handlers onto this grid's event list. Band handlers are stored under band
        /// keys and mapped to the matching grid keys. A hierarchical grid's handlers keep the same
        /// keys. Other band types and missing lists are ignored.
        /// </summary>
        void IInheritableBehavior.CopyBandEvents(IBand band)
        {
            if (band == null || Grid == null)
            {
                return;
            }
            if (band is Band)
            {
                EventHandlerList bandEvents = ((Band)band).BehaviorEvents;
                EventHandlerList gridEvents = Grid.GridEvents;
                if (bandEvents == null || gridEvents == null)
                {
                    return;
                }
                CopyHandler(bandEvents, Band.EventRowAddingID, gridEvents, WebDataGrid.EventRowAddingID);
                CopyHandler(bandEvents, Band.EventRowAddedID, gridEvents, WebDataGrid.EventRowAddedID);
                CopyHandler(bandEvents, Band.EventRowDeletingID, gridEvents, WebDataGrid.EventRowDeletingID);
                CopyHandler(bandEvents, Band.EventRowDeletedID, gridEvents, WebDataGrid.EventRowDeletedID);
                CopyHandler(bandEvents, Band.EventRowUpdatingID, gridEvents, WebDataGrid.EventRowUpdatingID);
                CopyHandler(bandEvents, Band.EventRowUpdatedID, gridEvents, WebDataGrid.EventRowUpdatedID);
            }
            else if (band is WebHierarchicalDataGrid)
            {
                EventHandlerList sourceEvents = ((WebHierarchicalDataGrid)band).GridView.GridEvents;
                EventHandlerList gridEvents = Grid.GridEvents;
                if (sourceEvents == null || gridEvents == null)
                {
                    return;
                }
                CopyHandler(sourceEvents, WebDataGrid.EventRowAddingID, gridEvents, WebDataGrid.EventRowAddingID);
                CopyHandler(sourceEvents, WebDataGrid.EventRowAddedID, gridEvents, WebDataGrid.EventRowAddedID);
                CopyHandler(sourceEvents, WebDataGrid.EventRowDeletingID, gridEvents, WebDataGrid.EventRowDeletingID);
                CopyHandler(sourceEvents, WebDataGrid.EventRowDeletedID, gridEvents, WebDataGrid.EventRowDeletedID);
                CopyHandler(sourceEvents, WebDataGrid.EventRowUpdatingID, gridEvents, WebDataGrid.EventRowUpdatingID);
                CopyHandler(sourceEvents, WebDataGrid.EventRowUpdatedID, gridEvents, WebDataGrid.EventRowUpdatedID);
            }
        }

        /// <summary>
        /// After the base copy, each editing handler this behavior reports as attached is added to
        /// the target grid's event list, so a copied behavior raises the same handlers.
        /// </summary>
        public override void CopyTo(ObjectBase obj, bool deep)
        {
            base.CopyTo(obj, deep);
            EditingCore target = obj as EditingCore;
            if (target == null || target.Grid == null || Grid == null)
            {
                return;
            }
            EventHandlerList targetEvents = target.Grid.GridEvents;
            EventHandlerList sourceEvents = Grid.GridEvents;
            if (targetEvents == null || sourceEvents == null)
            {
                return;
            }
            if (HasRowAddingHandled)
            {
                targetEvents.AddHandler(WebDataGrid.EventRowAddingID, sourceEvents[WebDataGrid.EventRowAddingID]);
            }
            if (HasRowAddedHandled)
            {
                targetEvents.AddHandler(WebDataGrid.EventRowAddedID, sourceEvents[WebDataGrid.EventRowAddedID]);
            }
            if (HasRowsDeletingHandled)
            {
                targetEvents.AddHandler(WebDataGrid.EventRowDeletingID, sourceEvents[WebDataGrid.EventRowDeletingID]);
            }
            if (HasRowDeletedHandled)
            {
                targetEvents.AddHandler(WebDataGrid.EventRowDeletedID, sourceEvents[WebDataGrid.EventRowDeletedID]);
            }
            if (HasRowUpdatingHandled)
            {
                targetEvents.AddHandler(WebDataGrid.EventRowUpdatingID, sourceEvents[WebDataGrid.EventRowUpdatingID]);
            }
            if (HasRowUpdatedHandled)
            {
                targetEvents.AddHandler(WebDataGrid.EventRowUpdatedID, sourceEvents[WebDataGrid.EventRowUpdatedID]);
            }
        }

        /// <summary>
        /// True only while enabled and when at least one child behavior enables empty row islands.
        /// </summary>
        bool IEmptyRowIslands.EnablesEmptyRowIslands
        {
            get
            {
                if (Enabled)
                {
                    foreach (GridBehavior behavior in Behaviors)
                    {
                        IEmptyRowIslands islands = behavior as IEmptyRowIslands;
                        if (islands != null && islands.EnablesEmptyRowIslands)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Defaults to false and is stored under its own property key.
        /// </summary>
        [NotifyParentProperty(true)]
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_WHDG_P_EnableChildlessRowsPopulation")]
        [DefaultValue(false)]
        public bool EnableChildlessRowsPopulation
        {
            get { return GetValue(CHILDLESS_ROWS, false); }
            set { SetValue(CHILDLESS_ROWS, value); }
        }
    }
}
