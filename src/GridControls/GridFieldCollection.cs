using System;
using System.Collections.Generic;
using System.ComponentModel;
using Infragistics.Web.UI.Framework.Persistence;
using Infragistics.Web.UI.Framework.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Strings = System.String;
namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Collection of GridField objects.
    /// </summary>
    public class GridFieldCollection : Infragistics.Web.UI.GridControls.FieldCollection, ISupportPersistence
    {
        /// <summary>
        /// Set from outside the collection; the collection itself never reads it, it only exposes
        /// it through the Band property.
        /// </summary>
        internal IBand _band;
        /// <summary>
        /// Per-instance handler store so that GridFieldChanged subscribers are kept apart from
        /// those of other collections.
        /// </summary>
        private EventHandlerList gridFieldCollectionEvents = new EventHandlerList();
        /// <summary>
        /// Creates an instance of the GridFieldCollection class.
        /// </summary>
        public GridFieldCollection()
        {
        }
        /// <summary>
        /// Creates an instance of the GridFieldCollection class. 
        /// </summary>
        /// <param name="ownerGrid">The grid to which the collection belongs.</param>
        public GridFieldCollection(BaseGrid ownerGrid)
            : base(ownerGrid)
        {
            // ControlMain and Owner are both set here, while the group-field constructor with a
            // grid sets only ControlMain, so a nested collection keeps its group field as owner.
            this.ControlMain = ownerGrid;
            this.Owner = ownerGrid;
        }
        /// <summary>
        /// Creates an instance of the GridFieldCollection class. 
        /// </summary>
        /// <param name="grpField">The group field to which the collection belongs.</param>
        public GridFieldCollection(GroupField grpField)
            : base(grpField)
        {
        }
        /// <summary>
        /// Creates an instance of the GridFieldCollection class. 
        /// </summary>
        /// <param name="grpField">The group field to which the collection belongs.</param>
        /// <param name="ownerGrid">The grid to which the collection belongs.</param>
        public GridFieldCollection(GroupField grpField, BaseGrid ownerGrid)
            : base(grpField, ownerGrid)
        {
            this.ControlMain = ownerGrid;
        }
        /// <summary>
        /// Null when the collection has no grid or the owner is some other BaseGrid, so every grid
        /// side effect below is skipped in that case.
        /// </summary>
        private Infragistics.Web.UI.GridControls.WebDataGrid Grid
        {
            get
            {
                return base.Grid as Infragistics.Web.UI.GridControls.WebDataGrid;
            }
        }
        internal IBand Band
        {
            get
            {
                return this._band;
            }
            set
            {
                this._band = value;
            }
        }
        /// <summary>
        /// Adds a BoundDataField to the end of the GridFieldCollection.
        /// </summary>
        /// <param name="item">The BoundDataField to be added to the end of the GridFieldCollection.</param>
        /// <returns>The index at which the BoundDataField has been added.</returns>
        public int Add(BoundDataField item)
        {
            // The base add runs first so the returned index is known before the change handler is
            // attached and the grid's field cache is cleared.
            int index = base.Add(item);

            item.GridFieldChanged += new EventHandler(item_GridFieldChanged);

            if (this.Grid != null)
            {
                // The grid's derived field list is dropped on every add so that it is rebuilt to
                // include the new column.
                Grid.ClearFields();
            }

            return index;
        }
        /// <summary>
        /// Adds a TemplateDataField to the end of the GridFieldCollection.
        /// </summary>
        /// <param name="item">The TemplateDataField to be added to the end of the GridFieldCollection.</param>
        /// <returns>The index at which the TemplateDataField has been added.</returns>
        public int Add(TemplateDataField item)
        {
            int index = base.Add(item);

            item.GridFieldChanged += new EventHandler(item_GridFieldChanged);

            if (this.Grid != null)
            {
                Grid.ClearFields();
            }

            return index;
        }
        /// <summary>
        /// Adds an UnboundField to the end of the GridFieldCollection.
        /// </summary>
        /// <param name="item">The UnboundField to be added to the end of the GridFieldCollection.</param>
        /// <returns>The index at which the UnboundField has been added.</returns>
        public int Add(UnboundField item)
        {
            int index = base.Add(item);

            item.GridFieldChanged += new EventHandler(item_GridFieldChanged);

            if (this.Grid != null)
            {
                Grid.ClearFields();

                // Unbound columns need a matching entry in the grid's UnboundFields; the Find
                // check keeps a second column with the same key from adding a duplicate entry.
                if (Grid.UnboundFields.Find(item.Key, false) == null)
                {
                    Grid.UnboundFields.Add(new Infragistics.Web.UI.Framework.Data.DataField(item.Key, item.Type, null, true));
                }
            }

            return index;
        }
        /// <summary>
        /// Adds a UnboundCheckBoxField to the end of the GridFieldCollection.
        /// </summary>
        /// <param name="item">The UnboundCheckBoxField to be added to the end of the GridFieldCollection.</param>
        /// <returns>The index at which the UnboundCheckBoxField has been added.</returns>
        public int Add(UnboundCheckBoxField item)
        {
            int index = base.Add(item);

            item.GridFieldChanged += new EventHandler(item_GridFieldChanged);

            if (this.Grid != null)
            {
                Grid.ClearFields();

                // The check-box variant copies the header check state and mode into the data
                // field, so a header value set before the add carries over. A data field that
                // already exists with this key keeps its old values.
                if (Grid.UnboundFields.Find(item.Key, false) == null)
                {
                    UnboundCheckboxDataField dataField = new UnboundCheckboxDataField(item.Key, item.Type, null, true);
                    dataField.HeaderChecked = item.HeaderCheckedInternal;
                    dataField.HeaderCheckBoxMode = item.HeaderCheckBoxMode;
                    dataField.WasSetTrue = item.WasSetTrue;
                    Grid.UnboundFields.Add(dataField);
                }
            }

            return index;
        }
        /// <summary>
        /// Adds a ControlDataField to the end of the GridFieldCollection.
        /// </summary>
        /// <param name="item">The ControlDataField to be added to the end of the GridFieldCollection.</param>
        /// <returns>The index at which the ControlDataField has been added.</returns>
        public override int Add(ControlDataField item)
        {
            // Only bound, template, unbound and group fields are accepted; any other
            // ControlDataField throws NotSupportedException before the collection changes.
            if (!(item is BoundDataField) &&
                !(item is TemplateDataField) &&
                !(item is UnboundField) &&
                !(item is GroupField))
            {
                throw new NotSupportedException(
                    string.Format(SR.GetString("WDG_ColAddBadType"), item.GetType().FullName));
            }

            return this.Add((GridField)item);
        }
        /// <summary>
        /// Adds a GridField to the end of the GridFieldCollection.
        /// </summary>
        /// <param name="item">The GridField to be added to the end of the GridFieldCollection.</param>
        /// <returns>The index at which the GridField has been added.</returns>
        public int Add(GridField item)
        {
            return Add(item, true);
        }
        /// <summary>
        /// Determines whether or not to clear the fields after adding the given GridField.
        /// </summary>
        /// <param name="item">Object to add.</param>
        /// <param name="clearFields">True to clear fields, false to leave fields as they are.</param>
        /// <returns>The index at which the GridField has been added.</returns>
        public int Add(GridField item, bool clearFields)
        {
            // This check is repeated here because callers can reach this overload directly with a
            // GridField.
            if (!(item is BoundDataField) &&
                !(item is TemplateDataField) &&
                !(item is UnboundField) &&
                !(item is GroupField))
            {
                throw new NotSupportedException(
                    string.Format(SR.GetString("WDG_ColAddBadType"), item.GetType().FullName));
            }

            int index = base.Add(item);

            item.GridFieldChanged += new EventHandler(item_GridFieldChanged);

            if (this.Grid != null)
            {
                if (clearFields)
                {
                    Grid.ClearFields();
                }
            }

            // UnboundCheckBoxField is tested before UnboundField because the other branch would
            // also match it and would create a plain DataField that lacks the header check state.
            if (item is UnboundCheckBoxField)
            {

                if (this.Grid != null && Grid.UnboundFields.Find(item.Key, false) == null)
                {
                    UnboundCheckboxDataField dataField = new UnboundCheckboxDataField(item.Key, item.Type, null, true);
                    dataField.HeaderChecked = ((UnboundCheckBoxField)item).HeaderCheckedInternal;
                    dataField.HeaderCheckBoxMode = ((UnboundCheckBoxField)item).HeaderCheckBoxMode;
                    dataField.WasSetTrue = ((UnboundCheckBoxField)item).WasSetTrue;
                    Grid.UnboundFields.Add(dataField);
                }
            }
            else
                if (item is UnboundField && this.Grid != null && Grid.UnboundFields.Find(item.Key, false) == null)
                {
                    Grid.UnboundFields.Add(new Infragistics.Web.UI.Framework.Data.DataField(item.Key, item.Type, null, true));
                }

            return index;
        }
        /// <summary>
        /// Determines whether or not to clear the fields after adding the given GridField.
        /// Also determines whether or not to mark the journal as dirty to track changes in the Columns collection.
        /// </summary>
        /// <param name="item">Object to add.</param>
        /// <param name="clearFields">True to clear fields, false to leave fields as they are.</param>
        /// <param name="track">True to track changes in the Columns collection, false otherwise.</param>
        /// <returns>The index at which the GridField has been added.</returns>
        internal int Add(GridField item, bool clearFields, bool track)
        {
            // The journal flag is swapped only for this one add and then restored. If Add throws,
            // the restore is skipped and the flag keeps the value of track.
            bool prvTracking = this._trackingJournal;

            this._trackingJournal = track;

            // Perform the regular operation
            int result = this.Add(item, clearFields);

            this._trackingJournal = prvTracking;

            return result;
        }
        /// <summary>
        /// Gets a value indicating whether one ore
        /// more items in the collection has an 
        /// item template.
        /// </summary>
        public override bool HasItemTemplates
        {
            get
            {
                // return true if we find at least one item with a template
                foreach (GridField item in this)
                {
                    TemplateDataField tdf = item as TemplateDataField;
                    if (tdf != null && tdf.ItemTemplate != null)
                        return true;
                    // handle for grouping scenarios
                    GroupField gf = item as GroupField;
                    if (gf != null && gf.HasColumns &&
                        gf.Columns.HasItemTemplates)
                        return true;
                }
                // no item template found
                return false;
            }
        }
        /// <summary>
        /// Gets the GridField at the specified index in the collection.
        /// </summary>
        /// <param name="index">The index of the GridField to get.</param>
        /// <returns>The GridField at the specified index.</returns>
        public GridField this[int index]
        {
            get
            {
                return base[index] as GridField;
            }
        }
        /// <summary>
        /// Gets the GridField with the specified key.
        /// </summary>
        /// <param name="key">The GridField key to search for.</param>
        /// <returns>The GridField with the specified key.</returns>
        public GridField this[string key]
        {
            get
            {
                return FromKey(key) as GridField;
            }
        }
        /// <summary>
        /// Clears all GridField objects from the GridFieldCollection.
        /// </summary>
        public override void Clear()
        {
            // Only a nested group collection removes its unbound keys one at a time, because it
            // must not wipe the unbound fields of sibling groups. The root collection clears them
            // all at the end.
            if (GroupField != null && Grid != null)
            {
                for (int i = 0; i < this.Count; i++)
                {
                    GridField gridField = this[i];
                    if (gridField is UnboundField)
                        Grid.UnboundFields.Remove(Grid.UnboundFields[gridField.Key]);
                }
            }

            object prevOwner = Owner;
            // Owner is detached during base.Clear and restored afterward; base.Clear may use
            // Owner.
            Owner = null;

            base.Clear();

            Owner = prevOwner;

            if (Grid != null)
            {
                // force rebind of provider for each cell
                Grid._connectdEditorProviders = false;
            }

            // The fields cache is cleared only after view state has loaded, so clearing columns
            // during view state restore keeps the cached fields.
            if (Grid != null && Grid.IsViewStateLoaded)
            {
                Grid.ClearFields();
            }
            if (Grid != null && GroupField == null)
                Grid.UnboundFields.Clear();


        }
        /// <summary>
        /// Inserts a ControlDataField into the field collection at the specified index location.
        /// </summary>
        /// <param name="index">The zero-based index location where the ControlDataField is to be inserted.</param>
        /// <param name="item">The the ControlDataField to insert.</param>
        /// <returns>The index at which the ControlDataField was inserted.</returns>
        public override int Insert(int index, ControlDataField item)
        {
            if (!(item is BoundDataField) &&
                !(item is TemplateDataField) &&
                !(item is UnboundField) &&
                !(item is GroupField))
            {
                throw new NotSupportedException(
                    string.Format(SR.GetString("WDG_ColAddBadType"), item.GetType().FullName));
            }

            if (item is UnboundCheckBoxField)
            {

                if (this.Grid != null && Grid.UnboundFields.Find(item.Key, false) == null)
                {
                    UnboundCheckboxDataField dataField = new UnboundCheckboxDataField(item.Key, item.Type, null, true);
                    dataField.HeaderChecked = ((UnboundCheckBoxField)item).HeaderCheckedInternal;
                    dataField.HeaderCheckBoxMode = ((UnboundCheckBoxField)item).HeaderCheckBoxMode;
                    dataField.WasSetTrue = ((UnboundCheckBoxField)item).WasSetTrue;
                    Grid.UnboundFields.Add(dataField);
                }
            }
            else
                if (item is UnboundField && this.Grid != null && Grid.UnboundFields.Find(item.Key, false) == null)
                {
                    Grid.UnboundFields.Add(new Infragistics.Web.UI.Framework.Data.DataField(item.Key, item.Type, null, true));
                }


            // Every field's visible index is saved and reset to -1 before the insert. The saved
            // list is then spliced at the same position, so after the enumerator is rebuilt each
            // field, including the new one, gets back its old order and the new item's own visible
            // index. Example: saved [0,1] plus an item with index 2 inserted at 1 gives [0,2,1].
            List<int> oldVisibleIndexes = new List<int>();
            bool hasChanges = false;
            foreach (ControlDataField field in this)
            {
                if (field.VisibleIndex != -1)
                {
                    hasChanges = true;
                }
                oldVisibleIndexes.Add(field.VisibleIndex);
                ((IVisibleItem)field).VisibleIndex = -1;
            }

            oldVisibleIndexes.Insert(index, item.VisibleIndex);

            int result = base.Insert(index, item);
            // When every index was -1 (natural order), nothing is restored and the insert simply
            // shifts fields by position.
            if (hasChanges)
            {
                ((IVisibleItemsEnumerable)this).GetEnumerator().Invalidate();
                for (int i = 0; i < this.Count; i++)
                {
                    if (oldVisibleIndexes[i] != -1)
                    {
                        this[i].VisibleIndex = oldVisibleIndexes[i];
                    }
                }
            }

            ((GridField)item).GridFieldChanged += new EventHandler(item_GridFieldChanged);

            if (this.Grid != null)
            {
                Grid.ClearFields();
            }

            return result;
        }
        /// <summary>
        /// Removes the specified ControlDataField from the GridFieldCollection.
        /// </summary>
        /// <param name="collectionObject">The field to remove.</param>
        public override void Remove(ICollectionObject collectionObject)
        {
            GridField field = collectionObject as GridField;

            // A null or unsupported item here reaches GetType() in the message and throws
            // NullReferenceException before anything is removed.
            if (!(field is BoundDataField) &&
                !(field is TemplateDataField) &&
                !(field is UnboundField) &&
                !(field is GroupField))
            {
                throw new NotSupportedException(
                    string.Format(SR.GetString("WDG_ColRemoveBadType"), field.GetType().FullName));
            }

            // The unbound entry and the multi-column footer entry are both keyed by field key and
            // must go with the column, or they would outlive it.
            if (field is UnboundField)
            {
                if (this.Grid != null)
                {
                    this.Grid.UnboundFields.Remove(this.Grid.UnboundFields[field.Key]);
                }
            }

            base.Remove(collectionObject);

            field.GridFieldChanged -= new EventHandler(item_GridFieldChanged);

            if (this.Grid != null)
            {
                this.Grid.ClearFields();

                if (this.Grid.MultiColFootersHash.ContainsKey(field.Key))
                    Grid.MultiColFootersHash.Remove(field.Key);
            }
        }
        /// <summary>
        /// Removes the ControlDataField at the specified index from the GridFieldCollection.
        /// </summary>
        /// <param name="index">The index of the ControlDataField to remove.</param>
        public override void RemoveAt(int index)
        {
            // The item is read by index before base.RemoveAt, because after the removal the same
            // index points at the next field.
            if (this[index] is UnboundField)
            {
                if (this.Grid != null)
                {
                    this.Grid.UnboundFields.Remove(this.Grid.UnboundFields[this[index].Key]);
                }
            }

            if (this.Grid != null && this.Grid.MultiColFootersHash.ContainsKey(this[index].Key))
                Grid.MultiColFootersHash.Remove(this[index].Key);

            // Visible indexes above the removed one shift down by one to close the gap. Example:
            // with indexes 0,1,2 and index 1 removed, the remaining 0 and 2 become 0 and 1.
            int removedField = this[index].VisibleIndex;

            base.RemoveAt(index);

            List<int> oldLocations = new List<int>();
            for (int i = 0; i < this.Count; i++)
            {
                GridField field = this[i];
                int vi = field.VisibleIndex;
                if (vi > removedField)
                {
                    vi--;
                }
                oldLocations.Add(vi);
                ((IVisibleItem)field).VisibleIndex = -1;
            }
            ((IVisibleItemsEnumerable)this).GetEnumerator().Invalidate();
            for (int i = 0; i < this.Count; i++)
            {
                this[i].VisibleIndex = oldLocations[i];
            }

            if (this.Grid != null)
            {
                if (Grid.HasColumnsInternal)
                {
                    // The grid's internal column copy and its XML are reset in addition to the
                    // fields cache, since the shift in visible indexes leaves them stale.
                    Grid.ClearColumnsInternal();
                }

                Grid.ClearFields();

                Grid.ResetXmlDueToColumnChanges();
            }
        }
        /// <summary>
        /// Fires when the GridFieldCollection has changed.
        /// </summary>
        protected internal void OnFieldChanged()
        {
            EventHandler onFieldChanged = ((EventHandler)this.gridFieldCollectionEvents["GridFieldChanged"]);

            if (onFieldChanged != null)
                onFieldChanged(this, EventArgs.Empty);


        }
        /// <summary>
        /// Fires when the GridFieldCollection has changed.
        /// </summary>
        protected internal event EventHandler GridFieldChanged
        {
            add { gridFieldCollectionEvents.AddHandler("GridFieldChanged", value); }
            remove { gridFieldCollectionEvents.RemoveHandler("GridFieldChanged", value); }
        }
        /// <summary>
        /// Behaviors the item_ grid field changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void item_GridFieldChanged(object sender, EventArgs e)
        {
            this.OnFieldChanged();
        }
        #region PersistenceImpl

        /// <summary>
        /// Saves the settings of the collection.
        /// </summary>
        public ControlData SaveSettings()
        {
            return PersistenceManager.GetInstance().SaveCollectionProperty(this, "Columns");
        }

        /// <summary>
        /// Loads the settings of the collection.
        /// </summary>
        public void LoadSettings(ControlData data)
        {
            // When the saved data has no more children than there are columns, every entry is
            // applied to an existing column matched by key; entries whose key is not found are
            // ignored.
            if (data.ChildControls.Count <= this.Count)
            {
                foreach (ControlData childData in data.ChildControls)
                {
                    LoadExistingGridFieldItemFromControlData(childData);
                }

                this.SetDirty();
            }
            else
            {
                // Otherwise the entries that match existing columns are removed from the list, and
                // every remaining one becomes a new column created from its stored type name.
                List<ControlData> childControlDataList = new List<ControlData>(data.ChildControls);

                foreach (ControlData childData in data.ChildControls)
                {
                    GridField field = LoadExistingGridFieldItemFromControlData(childData);

                    if (field != null)
                        childControlDataList.Remove(childData);
                }

                foreach (ControlData childData in childControlDataList)
                {
                    string type = childData.ControlTypeName;

                    object field = null;

                    try
                    {
                        // An unknown or uncreatable type name is swallowed, so that entry is
                        // skipped instead of failing the whole load.
                        field = Activator.CreateInstance(Type.GetType(type));
                    }
                    catch
                    {
                        field = null;
                    }


                    if (field != null)
                    {
                        PersistenceManager.GetInstance().LoadControl(field, childData);
                        // The cast throws if the created type is not a GridField; Add(GridField)
                        // also rejects types that are not supported.
                        this.Add((GridField)field);
                    }
                }

                if (childControlDataList.Count > 0)
                {
                    this.SetDirty();
                }
            }
        }

        private PropertyData GetKeyPropertyData(ControlData data)
        {
            foreach (PropertyData prop in data.Properties)
            {
                if (prop.Name.Equals("Key"))
                    return prop;
            }

            return null;
        }

        /// <summary>
        /// Returns null when the data has no "Key" property or no column has that key, and the
        /// caller treats that entry as a new column.
        /// </summary>
        private GridField LoadExistingGridFieldItemFromControlData(ControlData cd)
        {
            PropertyData key = GetKeyPropertyData(cd);

            if (key == null)
                return null;

            object fi = this.FromKey((string)key.Value);

            if (fi == null)
            {
                return null;
            }

            PersistenceManager.GetInstance().LoadControl(fi, cd);

            return (GridField)fi;
        }
        #endregion //PersistenceImpl
    }



}
