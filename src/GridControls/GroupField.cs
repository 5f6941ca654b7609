/*
 * Models a header column that groups child grid fields under one spanning caption, nesting to any
 * depth through its Columns collection. When the field is added to a collection,
 * OnAddedToCollection and SetLevel take the grid and band from the owning collection or parent
 * group, compute the header Level, raise the grid's HeaderLevels and register unbound children
 * with the grid. GetColumnSpan walks the visible descendants to size the caption's colSpan and
 * sets HiddenByChildren; both results are cached until the grid's PreRender clears them. Hidden
 * and HiddenByParent push changes down to the children, and view state and client state handle the
 * child collection after the field's own state.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.Data;

namespace Infragistics.Web.UI.GridControls
{
    public class GroupField : GridField
    {
        /// <summary>
        /// View-state key under which RowSpan is stored through GetValue and SetValue.
        /// </summary>
        private const string ROWSPAN = "GPF0";

        //not serialized keys
        private const string HIDDENBYCHILDREN = "GPF1";

        /// <summary>
        /// Created lazily by Columns or replaced by SetColumns; it stays null until then, which
        /// lets HasColumns answer without allocating.
        /// </summary>
        private GridFieldCollection _columnsCollection;

        #region Constructors
        public GroupField()
        {
        }

        /// <summary>
        /// Starts view-state tracking at once when the owner's RunBot is already tracking, so later
        /// changes are recorded; owner must not be null, since RunBot is read unconditionally.
        /// </summary>
        public GroupField(BaseGrid owner)
        {
            if (this.OwnerCollection != null)
            {
                this.OwnerCollection.ControlMain = owner;
            }
            if (((IStateManager)owner.RunBot).IsTrackingViewState)
            {
                ((IStateManager)this).TrackViewState();
            }
        }
        #endregion Constructors

        /// <summary>
        /// Always true, so designer serialization writes Columns whatever it holds.
        /// </summary>
        protected bool ShouldSerializeColumns()
        {
            return true;
        }

        #region Properties and Helpers


        #region RowSpan
        [LocalizedDescription("LD_WDG_GF_RowSpan")]
        [System.ComponentModel.DefaultValue(0)]
        [LocalizedCategory("LC_Layout")]
        public int RowSpan
        {
            get
            {
                // Reads 0 when nothing has been stored.
                return GetValue(ROWSPAN, 0);
            }
            set
            {
                // The old value is compared first so the grid's fields are cleared only on a real
                // change, and only when the grid uses a header layout.
                bool changed = this.RowSpan != value;

                SetValue(ROWSPAN, value, 0);
                if (changed && Grid != null && Grid.HasHeaderLayout)
                    this.Grid.ClearFields();
            }
        }

        internal override int RowSpanInternal
        {
            get
            {
                // Both 0 and 1 mean no explicit span and fall back to the base value; for example,
                // RowSpan 3 returns 3, while RowSpan 1 returns base.RowSpanInternal.
                if (RowSpan == 0 || RowSpan == 1)
                    return base.RowSpanInternal;
                else
                    return RowSpan;
            }
            set
            {
                // Writes reach only the base value and leave RowSpan alone, so a RowSpan above 1
                // keeps overriding whatever is set here.
                base.RowSpanInternal = value;
            }
        }
        #endregion RowSpan


        [PersistenceMode(PersistenceMode.InnerProperty)]
        [MergableProperty(false)]
        [Editor("Infragistics.Web.UI.Design.ControlDataFieldTypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [LocalizedDescription("LD_WDG_GF_Columns")]
        [LocalizedCategory("LC_Layout")]
        public GridFieldCollection Columns
        {
            get
            {
                // The grid is passed when it is known, so the child collection is bound to it from
                // the start.
                if (_columnsCollection == null)
                {
                    if (this.Grid != null)
                        _columnsCollection = new GridFieldCollection(this, (BaseGrid)this.Grid);
                    else
                        _columnsCollection = new GridFieldCollection(this);

                    // The new collection starts tracking when this field already tracks, so
                    // children added later are journaled in view state.
                    if (((IStateManager)this).IsTrackingViewState)
                    {
                        ((IStateManager)_columnsCollection).TrackViewState();
                    }
                }
                return _columnsCollection; 
            }
        }

        //SetColumns should be used only by Data Source as an optimization only so we can set collection under our own
        internal void SetColumns(GridFieldCollection columns)
        {
            // Replaces the collection as it is, without the tracking step that Columns performs on
            // creation.
            _columnsCollection = columns;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasColumns
        {
            // Reads the field rather than Columns, so this check never creates an empty
            // collection.
            get { return this._columnsCollection != null && this._columnsCollection.Count > 0; }
        }

        /// <summary>
        /// Counts visible leaf descendants recursively: hidden fields and fully hidden groups add
        /// 0, nested groups add their own span, and other fields add 1. For example, children A,
        /// hidden B and a group holding C and D give 1 + 0 + 2 = 3. As a side effect it sets
        /// HiddenByChildren to true when every direct child was skipped, which includes an empty
        /// Columns, since 0 equals 0.
        /// </summary>
        internal int GetColumnSpan()
        {
            int colSpan = 0;
            int hiddenCols = 0;
            GroupField child;
            foreach (ControlDataField field in this.Columns)
            {
                // Reading child.HiddenByChildren may itself run that child's GetColumnSpan when
                // its cached value was cleared.
                child = field is GroupField ? (GroupField)field : null;
                if (field.Hidden ||
                       (child != null && child.HiddenByChildren))
                {
                    hiddenCols++;
                }
                else if (field is GroupField)
                {
                    colSpan += ((GroupField)field).GetColumnSpan();
                }
                else
                {
                    colSpan++;
                }
            }
            if (hiddenCols == this.Columns.Count)
            {
                this.HiddenByChildren = true;
            }
            else
            {
                this.HiddenByChildren = false;
            }

            return colSpan;
        }

        [NotifyParentProperty(true)]
        [LocalizedDescription("WDG_CDF_GF_Hidden")]
        [DefaultValue(false)]
        public override bool Hidden
        {
            get
            {
                return base.Hidden;
            }
            set
            {
                // The previous value is captured so children are visited only on an actual change.
                bool hidden = Hidden;
                base.Hidden = value;

                if (value != hidden)
                {
                    foreach (ControlDataField child in Columns)
                    {
                        if (child.HiddenByParent != value)
                        {
                            // Hiding always propagates, but children are unhidden only when this
                            // group is not itself hidden by its parent; for example, setting
                            // Hidden to false under a hidden parent leaves the children's
                            // HiddenByParent true.
                            if (!HiddenByParent || value)
                            {
                                child.HiddenByParent = value;
                            }
                        }
                    }
                }
            }
        }
       
        internal override bool HiddenByParent
        {
            get { return base.HiddenByParent; }
            set
            {
                bool hidden = HiddenByParent;
                base.HiddenByParent = value;

                // Only a real change is pushed down, and each group child's own setter carries it
                // further into the subtree.
                if (value != hidden)
                {
                    foreach (ControlDataField child in this.Columns)
                    {
                        if (child != null && child.HiddenByParent != value)
                        {
                            // Mirror of the Hidden setter: unhiding from above reaches children
                            // only when this group's own Hidden is false, so a group hidden on its
                            // own keeps its children hidden.
                            if (!Hidden || value)
                            {
                                child.HiddenByParent = value;
                            }
                        }
                    }
                }
            }
        }

        internal bool HiddenByChildren
        {
            get
            {
                // A null entry means the value is not computed or was cleared at PreRender, so
                // GetColumnSpan runs to fill it before the read.
                if (ViewState[HIDDENBYCHILDREN] == null)
                {
                    GetColumnSpan();
                }
                return GetValue(HIDDENBYCHILDREN, false);
            }
            set
            {
                // The value is also mirrored onto the group column with the same Key in the
                // WebDataGrid's internal columns; the inequality check ends the chain once both
                // copies agree.
                this.SetValue(HIDDENBYCHILDREN, value);

                if (this.OwnerCollection != null && this.OwnerCollection.Grid != null && this.OwnerCollection.Grid is WebDataGrid)
                {
                    WebDataGrid masterGrid = this.OwnerCollection.Grid as WebDataGrid;
                    if (masterGrid != null && masterGrid.HasColumnsInternal)
                    {
                        GroupField masterCol = (GroupField)(masterGrid.FindInternalColumn(this.Key));
                        if (masterCol != null && masterCol.HiddenByChildren != value)
                        {
                            masterCol.HiddenByChildren = value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This and the following overrides only delegate to the base; their attributes hide the
        /// members from the property grid, IntelliSense and designer serialization for a group
        /// header.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false), EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public override string CssClass
        {
            get
            {
                return base.CssClass;
            }
            set
            {
                base.CssClass = value;
            }
        }

        [Framework.Persistence.PersistenceIgnore]
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public override GridFieldFooterCaption Footer
        {
            get
            {
                return base.Footer;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public override bool HasFooter
        {
            get
            {
                return base.HasFooter;
            }
        }

        [Browsable(false), EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string FormatValue(object value)
        {
            return base.FormatValue(value);
        }

        [Browsable(false), EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override FormatRecordItemValue FormatFieldMethod
        {
            get
            {
                return base.FormatFieldMethod;
            }
            set
            {
                base.FormatFieldMethod = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false), EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public override bool IsEmpty
        {
            get
            {
                return base.IsEmpty;
            }
        }

        [Browsable(false), EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool IsNullable
        {
            get
            {
                return base.IsNullable;
            }
        }

        [Browsable(false), EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Unit Width
        {
            get
            {
                return base.Width;
            }
            set
            {
                base.Width = value;
            }
        }

        /// <summary>
        /// Set through SetGrid or AssignGrid, and neither path replaces it once it is non-null.
        /// </summary>
        WebDataGrid _grid;
        internal WebDataGrid Grid
        {
            get { return _grid; }
        }

        IBand _band;
        internal IBand Band
        {
            get { return _band; }
            set { _band = value; }
        }

        /// <summary>
        /// Grid and band are taken only while unset, so the first caller wins, and the PreRender
        /// handler is attached exactly once, together with the first grid.
        /// </summary>
        void SetGrid(WebDataGrid grid, IBand band)
        {
            if (_grid == null && grid != null)
            {
                _grid = grid;
                _grid.PreRender += new EventHandler(_grid_PreRender);
            }
            if (_band == null && band != null)
            {
                _band = band;
            }
        }

        /// <summary>
        /// Clears both cached layout values on each render, so hidden state that changed during the
        /// request is recomputed on the next read.
        /// </summary>
        void _grid_PreRender(object sender, EventArgs e)
        {
            this.ViewState[HIDDENBYCHILDREN] = null;
            _colSpan = -1;
        }
        #endregion


        #region OnAdded/Assign/SetLevel
        /// <summary>
        /// Inherits the band from the owning field collection if this field has none, then computes
        /// Level and, when the grid's RunBot is tracking, starts tracking this field too.
        /// </summary>
        protected override void OnAddedToCollection(ObjectCollection owner)
        {
            base.OnAddedToCollection(owner);
            if (owner is GridFieldCollection)
            {
                if (((GridFieldCollection)owner).Band != null && this.Band == null)
                {
                    _band = ((GridFieldCollection)owner).Band;
                }
            }

            SetLevel();

            if (this.Grid != null && ((IStateManager)this.Grid.RunBot).IsTrackingViewState)
            {
                ((IStateManager)this).TrackViewState();
            }
        }

        /// <summary>
        /// Pulls the grid and band from the owning collection when they are missing, binds the
        /// child collection to the grid, and recurses into nested groups so the whole subtree
        /// shares one grid; OwnerCollection must be set, since it is read unconditionally.
        /// </summary>
        internal void AssignGrid()
        {
            if (this.Grid == null && this.OwnerCollection.Grid != null)
            {
                _grid = (WebDataGrid)this.OwnerCollection.Grid;
                
            }
			if (this.Band == null && this.OwnerCollection.Band != null)
            {
                _band = this.OwnerCollection.Band;
            }

            this.Columns.ControlMain = this.Grid;
            ((FieldCollection)this.Columns).Grid = this.Grid;
            if (this.HasColumns)
            {
                foreach (ControlDataField field in this.Columns)
                {
                    if (field is GroupField)
                    {
                        ((GroupField)field).AssignGrid();
                    }
                }
            }
        }

        internal void SetLevel()
        {
            // A Level other than -1 means it is already assigned; the method also returns when the
            // collection has no owner and either no parent group or a parent whose Level is still
            // -1, because there is nothing yet to count from.
            if (this.Level != -1 || (OwnerCollection.Owner == null && (OwnerCollection.GroupField == null ||
                OwnerCollection.GroupField != null && OwnerCollection.GroupField.Level == -1)))
            {
                return;
            }
            if (this.Grid == null || this.Band == null)
            {
                // Nested case: the grid and band come from the parent group, and the child
                // collection is bound to them.
                if (OwnerCollection.GroupField != null)
                {
                    this.SetGrid(OwnerCollection.GroupField.Grid, OwnerCollection.GroupField.Band);
                    this.Columns.ControlMain = this.Grid;
                    ((FieldCollection)this.Columns).Grid = this.Grid;
                    this.Columns.Band = this.Band;
                }
            }
            // Top-level case: the owning grid supplies the grid, and Level, known to be -1 here,
            // becomes 0; otherwise the level is the parent's plus 1, so a group inside a top-level
            // group gets 1.
            if (OwnerCollection.Owner is WebDataGrid || OwnerCollection.Owner is ContainerGrid)
            {
                this.SetGrid((WebDataGrid)OwnerCollection.Owner, OwnerCollection.Band);
                this.Columns.ControlMain = this.Grid;
                ((FieldCollection)this.Columns).Grid = this.Grid;
                this.Columns.Band = this.Band;
                this.Level += 1;
            }
            else
            {
                this.Level = OwnerCollection.GroupField.Level + 1;
            }

            // HeaderLevels keeps the deepest level seen, so a level-1 group raises it from 0 to 1;
            // Grid must be set by this point, since it is read unconditionally.
            if (this.Level > this.Grid.HeaderLevels)
                this.Grid.HeaderLevels = this.Level;
            if (this.HasColumns)
            {
                foreach (ControlDataField field in this.Columns)
                {
                    // Children of a hidden group are marked HiddenByParent as they are walked;
                    // this loop only ever sets the flag and never clears it.
                    if (this.Hidden || this.HiddenByParent)
                    {
                        field.HiddenByParent = true;
                    }

                    // Unbound children are registered in the grid's UnboundFields once per Key, so
                    // a later pass or LoadViewState adds no duplicate; the checkbox kind is tested
                    // first so it gets the checkbox data field carrying its header checkbox state.
                    if (field is UnboundCheckBoxField && this.Grid != null)
                    {
                        if (this.Grid.UnboundFields.Find(field.Key, false) == null)
                        {
                            UnboundCheckboxDataField u = new UnboundCheckboxDataField(field.Key, field.Type, null, true);
                            u.HeaderChecked = ((UnboundCheckBoxField)field).HeaderCheckedInternal;
                            u.HeaderCheckBoxMode = ((UnboundCheckBoxField)field).HeaderCheckBoxMode;
                            u.WasSetTrue = ((UnboundCheckBoxField)field).WasSetTrue;
                            // no need to dirty up unbounds fields as we are just adding them while loading.
                            this.Grid.UnboundFields.Add(u);
                        }
                    }
                    else if (field is UnboundField && this.Grid != null)
                    {
                        if (this.Grid.UnboundFields.Find(field.Key, false) == null)
                        {
                            DataField unbField = new DataField(field.Key, field.Type, null, true);
                            // no need to dirty up unbounds fields as we are just adding them while loading.
                            this.Grid.UnboundFields.Add(unbField);
                        }
                    }
                    else if (field is GroupField)
                    {
                        ((GroupField)field).SetLevel();
                    }
                }
            }
        }
        #endregion

        #region ColSapn and ExtraAttribue related methods
        /// <summary>
        /// -1 means not computed; the cached value is reset on every PreRender, as HiddenByChildren
        /// is.
        /// </summary>
        int _colSpan = -1;
        /// <summary>
        /// Reading this also refreshes HiddenByChildren, because GetColumnSpan sets it.
        /// </summary>
        internal int ColSapn
        {
            get
            {
                if (_colSpan == -1)
                    _colSpan = this.GetColumnSpan();
                return _colSpan;
            }
        }

        internal void GenerateExtraCaptionAttributes()
        {
            //Creating the colspan attribute for the header caption here.

            int ColSpan = this.ColSapn;
            // colSpan is written only when at least one descendant is visible, so a span of 0
            // leaves any earlier colSpan attribute in place, while the grpFld marker is written
            // every time.
            if (ColSpan > 0)
            {
                base.HeaderCaption.XmlAttributes["colSpan"] = ColSpan.ToString();
            }
            base.HeaderCaption.XmlAttributes["grpFld"] = "1";

        }
        #endregion

        #region ViewState
        protected override void TrackViewState()
        {
            base.TrackViewState();
            // Only an existing, non-empty collection is touched; if the children were not tracking
            // yet, the collection is marked dirty and its journal written, so children added
            // before tracking began still reach view state.
            if (HasColumns)
            {
                bool track = ((IStateManager)Columns).IsTrackingViewState;
                ((IStateManager)Columns).TrackViewState();
                if (!track)
                {
                    Columns.SetDirty();
                    if (Columns.Count > 0)
                        Columns.WriteTrackingJournal();
                }
            }
        }

        protected override object SaveViewState()
        {
            // Saved as a two-item list: index 0 holds the base state, and index 1 holds the child
            // collection state, or null when there are no children; LoadViewState reads the same
            // positions.
            return new ArrayList
            { 
                base.SaveViewState(), 
                !this.HasColumns
                    ? (object)null
                    : (this.Columns as IStateManager).SaveViewState()
            };
        }

        protected override void LoadViewState(object state)
        {
            var tmp = (ArrayList)state;
            base.LoadViewState(tmp[0]);
            // While the grid is not yet known, the templates of template children are set aside by
            // Key so they survive the collection load, then matched back by Key; two template
            // children with the same Key would make Add throw.
            var templatesList = new Dictionary<string, ITemplate>();
            if (this.HasColumns && this.Grid == null)
            {
                // We keep the templates of the template fields so that those are not lost.
                foreach (ControlDataField field in Columns)
                {
                    if (field is TemplateDataField)
                    {
                        templatesList.Add(field.Key, ((TemplateDataField)field).ItemTemplate);
                    }
                }
            }

            // Null at index 1 means no children were saved, and Columns is then left untouched.
            if (tmp[1] != null)
                (Columns as IStateManager).LoadViewState(tmp[1]);

            if (this.HasColumns && this.Grid == null)
            {
                // Restore the templates of the template field objects.
                foreach (ControlDataField field in Columns)
                {
                    // Only non-null saved templates are put back, and only onto fields that are
                    // still template fields.
                    if (templatesList.ContainsKey(field.Key) && templatesList[field.Key] != null && field is TemplateDataField)
                    {
                        ((TemplateDataField)field).ItemTemplate = templatesList[field.Key];
                    }
                }
            }

            // With a known grid, any unbound child whose Key is missing from UnboundFields is
            // registered, mirroring SetLevel.
            if (this.HasColumns && this.Grid != null)
            {
                UnboundCheckBoxField unb;
                UnboundCheckboxDataField u;
                foreach (ControlDataField field in Columns)
                {
                    if (field is UnboundCheckBoxField)
                    {
                        unb = (UnboundCheckBoxField)field;
                        if (Grid.UnboundFields.Find(field.Key, false) == null)
                        {
                            u = new UnboundCheckboxDataField(unb.Key, field.Type, null, true);
                            u.HeaderChecked = unb.HeaderCheckedInternal;
                            u.HeaderCheckBoxMode = unb.HeaderCheckBoxMode;
                            u.WasSetTrue = unb.WasSetTrue;
                            this.Grid.UnboundFields.Add(u);
                        }
                    }
                    else if (field is UnboundField)
                    {
                        if (Grid.UnboundFields.Find(field.Key, false) == null)
                        {
                            DataField f = new DataField(field.Key, field.Type, null, true);
                            // no need to dirty up unbounds fields as we are just adding them while loading.
                            this.Grid.UnboundFields.Add(f);
                        }
                    }
                }
            }
        }
        #endregion

        #region CopyPropertiesTo
        /// <summary>
        /// Copies only the base field properties, without the children; the client-state loaders
        /// use it to update the grid column matched by Key.
        /// </summary>
        public void ShallowCopyPropertiesTo(ControlDataField field)
        {
            base.CopyPropertiesTo(field, true);
        }
        public override void CopyPropertiesTo(ControlDataField field)
        {
            this.CopyPropertiesTo(field, true);
        }
        /// <summary>
        /// Copies base properties without tracking, then deep-clones each child into the target
        /// group. Each clone's VisibleIndex is set to -1 while it is added, and the indices are
        /// restored only after all clones are in; for example, children at 2 and 0 are added as -1
        /// and -1, then set to 2 and 0. Positions are matched by i, so the target is expected to
        /// start with no children.
        /// </summary>
        internal override void CopyPropertiesTo(ControlDataField field, bool track)
        {
            base.CopyPropertiesTo(field, false);
            GroupField gfield = field as GroupField;
            if (gfield != null && HasColumns)
            {
                for (var i = 0; i < Columns.Count; i++)
                {
                    ControlDataField cp_field = Columns[i].Clone(track);
                    cp_field.VisibleIndex = -1;
                    gfield.Columns.Add(cp_field as GridField, true, track);
                }
                for (var i = 0; i < Columns.Count; i++)
                {
                    gfield.Columns[i].VisibleIndex = Columns[i].VisibleIndex;
                }
            }
        }
        #endregion

        #region Client Object State
        protected override void SaveClientObjects(ArrayList propertyObjectList)
        {
            base.SaveClientObjects(propertyObjectList);
            // Child fields are appended after the base objects in Columns order, and
            // LoadClientObjects reads them back from the same positions.
            foreach (GridField field in Columns)
            {
                propertyObjectList.Add(field);
            }
        }

        protected override void SaveClientProperties()
        {
            // hdChld sends HiddenByChildren to the client, computing it first if the cached value
            // was cleared.
            WriteClientOnlyProperty("hdChld", this.HiddenByChildren);            
            base.SaveClientProperties();
        }

        /// <summary>
        /// The base objects come first, and i is the number they consumed, so child j reads
        /// objects[i + j] and i + Columns.Count is returned; for example, with 3 base slots and 2
        /// children, the children read slots 3 and 4 and 5 is returned. Nested group children then
        /// copy their base properties onto the grid column with the same Key.
        /// </summary>
        protected override int LoadClientObjects(Object[] objects)
        {
            int i = base.LoadClientObjects(objects);
            for (int j = 0; j < Columns.Count; j++)
            {
                ((IClientState)Columns[j]).LoadClientState(objects[i + j] as object[]);
                if (Columns[j] is GroupField)
                {
                    GridField gField = (GridField)Grid.FindColumn(Columns[j].Key);
                    if (gField != null)
                    {
                        ((GroupField)Columns[j]).ShallowCopyPropertiesTo(gField);
                    }
                }
            }
            return i + Columns.Count;
        }

        /// <summary>
        /// The same per-child walk as LoadClientObjects: it applies each child's transaction list
        /// with false and copies group properties again onto the grid's matching column.
        /// </summary>
        protected override void LoadClientObjectsTransactionList()
        {
            for (int j = 0; j < Columns.Count; j++)
            {
                ((IClientState)Columns[j]).LoadTransationList(false);
                if (Columns[j] is GroupField)
                {
                    GridField gField = (GridField)Grid.FindColumn(Columns[j].Key);
                    if (gField != null)
                    {
                        ((GroupField)Columns[j]).ShallowCopyPropertiesTo(gField);
                    }
                }
            }
        }
        #endregion
    }
}
