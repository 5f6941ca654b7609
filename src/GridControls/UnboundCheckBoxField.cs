/*
 * Implements an unbound checkbox grid column whose header checkbox is derived from row counts
 * (CheckedCount, PartialCount, TotalRows). It also defines record items that keep unbound cell
 * values per row in the data view's UnboundValues table, plus several event-argument classes.
 * Nearly every field setter stores its own value and then copies it to a twin field with the same
 * Key. The twin is the grid's internal column or the entry in Grid.Fields, and some setters also
 * update an UnboundCheckboxDataField in Grid.UnboundFields. A row value change goes through
 * UnboundCheckBoxGridRecordItem.Value, which calls AdjustCheckedCountsFromRow before storing, so
 * the counts and the header state follow the rows. The _beingCopied and _loadingViewState flags
 * hold back most header recalculation while CopyPropertiesTo or LoadViewState restore counts one
 * at a time.
 */
using System;
using System.Web.UI;
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Collections;
using Infragistics.Web.UI.Framework.Data;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.Persistence;
using System.Collections.Generic;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// A field that maps to an unbound data column.
    /// </summary>
    public class UnboundCheckBoxField : UnboundField, ICheckBoxField
    {
        /// <summary>
        /// String keys for values kept through GetValue/SetValue. Other stored values use numeric
        /// ids instead: 6 is HeaderCheckBoxState, 7 is HeaderCheckedInternal, 8 is CheckedCount and
        /// 9 is PartialCount.
        /// </summary>
        const string CHECKED_CELLTOOLTIP_PROP = "UC0";
        const string UNCHECKED_CELLTOOLTIP_PROP = "UC1";
        const string PARTCHECKED_CELLTOOLTIP_PROP = "UC2";
        const string TEXT_PROP = "UC3";
        const string CHECK_BOX_MODE_PROP = "UC4";
        /// <summary>
        /// OnPropertyChange below skips notifications for this key, so row-count changes never
        /// reach the base change handling.
        /// </summary>
        const string TOTAL_ROWS_PROP = "UC5";
        const string WAS_TRUE_PROP = "UC6";

        #region Members
        /// <summary>
        /// Created lazily by InitializeCheckbox. CopyPropertiesTo hands the same instance to the
        /// target field, so source and copy share one GridCheckBox.
        /// </summary>
        private GridCheckBox _checkbox = null;
        /// <summary>
        /// Cache for the DataType getter; it is assigned only there, so the first computed result
        /// is kept for the life of the field.
        /// </summary>
        private string _datatype = null;
        /// <summary>
        /// While true, the CheckedCount and PartialCount setters skip header recalculation, except
        /// for the all-checked case. CopyPropertiesTo sets it on the target, and the count setters
        /// pass it to a twin for the duration of the mirrored call.
        /// </summary>
        internal bool _beingCopied = false;
        /// <summary>
        /// Set by LoadViewState around the restore of the counts so that restoring them one after
        /// the other does not recompute the header from half-restored values. It is passed to twins
        /// the same way as _beingCopied.
        /// </summary>
        internal bool _loadingViewState = false;
        #endregion // Members

        #region Constructors

        /// <summary>
        /// Constructs a new UnboundCheckBoxField
        /// </summary>
        public UnboundCheckBoxField()
            : base()
        {
        }

        /// <summary>
        /// Constructs a new UnboundCheckBoxField
        /// </summary>
        public UnboundCheckBoxField(bool trackViewState)
            : base(trackViewState)
        {
        }
        #endregion // Constructors

        #region Public properties
        /// <summary>
        /// Gets and sets a GridCheckbox for more control over the field's visual appearance.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [NotifyParentProperty(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_CBF_CheckBox")]
        public GridCheckBox CheckBox
        {
            // Lazily builds the checkbox on first access. Callers such as CalculateImageUrl and
            // SaveViewState therefore always get a non-null instance.
            get
            {
                if (_checkbox == null)
                {
                    InitializeCheckbox();
                }
                return _checkbox;
            }
        }

        /// <summary>
        /// Builds a fresh GridCheckBox on every call, bound to the grid's RunBot when a grid
        /// exists. Only the three image URLs of any previous instance are carried over, so a
        /// checkbox made before the grid was attached keeps its images when rebuilt.
        /// </summary>
        void InitializeCheckbox()
        {
            if (Grid == null)
            {
                // Grid is null in this branch, so the new RunBot is constructed with a null grid.
                var cb = new GridCheckBox(new RunBot(Grid));

                if (this._checkbox != null)
                {
                    cb.CheckedImageUrl = _checkbox.CheckedImageUrl;
                    cb.UncheckedImageUrl = _checkbox.UncheckedImageUrl;
                    cb.PartialImageUrl = _checkbox.PartialImageUrl;
                }
                this._checkbox = cb;
            }
            else
            {
                var cb = new GridCheckBox(Grid.RunBot);

                if (this._checkbox != null)
                {
                    cb.CheckedImageUrl = _checkbox.CheckedImageUrl;
                    cb.UncheckedImageUrl = _checkbox.UncheckedImageUrl;
                    cb.PartialImageUrl = _checkbox.PartialImageUrl;
                }

                this._checkbox = cb;
            }
        }

        /// <summary>
        /// Gets and sets the checkbox mode
        /// </summary>
        [DefaultValue(CheckBoxMode.BiState)]
        [LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_WDG_CBF_HeaderCheckBoxMode")]
        public CheckBoxMode HeaderCheckBoxMode
        {
            // Defaults to BiState when never set. Besides choosing rendering, the mode decides
            // whether count changes produce a Partial header state (TriState only) and whether the
            // header value overrides row values (any mode but Off).
            get
            {
                return (CheckBoxMode)
                    GetValue(CHECK_BOX_MODE_PROP, CheckBoxMode.BiState);
            }
            // Stores the mode, copies it to the twin field, then to the data-binding field with
            // the same key, if one exists in Grid.UnboundFields.
            set
            {
                this.SetValue(CHECK_BOX_MODE_PROP, value);

                if (this.Grid != null)
                {
                    UnboundCheckBoxField cf = null;
                    // Twin lookup used by most setters in this class. If the grid has internal
                    // columns and this field is one of them, the twin is the internal column with
                    // the same Key. Otherwise, if this field is in Columns and Grid.Fields is not
                    // empty, the twin is the Fields entry with that Key. A twin of another type
                    // yields null and nothing is copied.
                    if (this.Grid.HasColumnsInternal && this.Grid.ColumnsContains(this))
                    {
                        cf = this.Grid.FindInternalColumn(this.Key) as UnboundCheckBoxField;
                    }
                    else if (this.Grid.Columns.Contains(this) && this.Grid.Fields.Count > 0)
                    {
                        cf = this.Grid.Fields.FromKey(this.Key) as UnboundCheckBoxField;
                    }
                    if (cf != null)
                    {
                        cf.HeaderCheckBoxMode = value;
                    }
                }

                UnboundCheckboxDataField ucf = Grid == null ? null :
                    Grid.UnboundFields.Find(Key, false) as UnboundCheckboxDataField;

                if (ucf != null)
                {
                    ucf.HeaderCheckBoxMode = value;
                }
            }
        }

        /// <summary>
        /// Gets and sets the tooltip to show when this cell is checked
        /// </summary>
        [LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_WDG_CBF_ToolTipChecked")]
        [LocalizedDefaultValue("LDV_WDG_CBF_ToolTipChecked")]
        public string ToolTipChecked
        {
            get
            {
                // Falls back to a localized resource string when no tooltip was stored.
                // CalculateImageAlt returns it for the Checked state.
                return GetValue(CHECKED_CELLTOOLTIP_PROP, SR.GetString("LDV_WDG_CBF_ToolTipChecked"));
            }
            set
            {
                // The new value is also written to the twin field through the same lookup as
                // HeaderCheckBoxMode.
                SetValue(CHECKED_CELLTOOLTIP_PROP, value);

                if (this.Grid != null)
                {
                    UnboundCheckBoxField cf = null;
                    if (this.Grid.HasColumnsInternal && this.Grid.ColumnsContains(this))
                    {
                        cf = this.Grid.FindInternalColumn(this.Key) as UnboundCheckBoxField;
                    }
                    else if (this.Grid.Columns.Contains(this) && this.Grid.Fields.Count > 0)
                    {
                        cf = this.Grid.Fields.FromKey(this.Key) as UnboundCheckBoxField;
                    }
                    if (cf != null)
                    {
                        cf.ToolTipChecked = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets and sets the tooltip to show when this cell is partially checked
        /// </summary>
        [LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_WDG_CBF_ToolTipPartial")]
        [LocalizedDefaultValue("LDV_WDG_CBF_ToolTipPartial")]
        public string ToolTipPartial
        {
            get
            {
                // Default comes from the localized resources. CalculateImageAlt returns this
                // tooltip for the Partial state.
                return GetValue(PARTCHECKED_CELLTOOLTIP_PROP, SR.GetString("LDV_WDG_CBF_ToolTipPartial"));
            }
            set
            {
                // Stored locally first, then copied to the twin field.
                SetValue(PARTCHECKED_CELLTOOLTIP_PROP, value);
                if (this.Grid != null)
                {
                    UnboundCheckBoxField cf = null;
                    if (this.Grid.HasColumnsInternal && this.Grid.ColumnsContains(this))
                    {
                        cf = this.Grid.FindInternalColumn(this.Key) as UnboundCheckBoxField;
                    }
                    else if (this.Grid.Columns.Contains(this) && this.Grid.Fields.Count > 0)
                    {
                        cf = this.Grid.Fields.FromKey(this.Key) as UnboundCheckBoxField;
                    }
                    if (cf != null)
                    {
                        cf.ToolTipPartial = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets and sets the tooltip to show when this cell is unchecked
        /// </summary>
        [LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_WDG_CBF_ToolTipUnchecked")]
        [LocalizedDefaultValue("LDV_WDG_CBF_ToolTipUnchecked")]
        public string ToolTipUnchecked
        {
            get
            {
                // Default comes from the localized resources. CalculateImageAlt returns this
                // tooltip for the Unchecked state.
                return GetValue(UNCHECKED_CELLTOOLTIP_PROP, SR.GetString("LDV_WDG_CBF_ToolTipUnchecked"));
            }
            set
            {
                // Stored locally first, then copied to the twin field.
                SetValue(UNCHECKED_CELLTOOLTIP_PROP, value);
                if (this.Grid != null)
                {
                    UnboundCheckBoxField cf = null;
                    if (this.Grid.HasColumnsInternal && this.Grid.ColumnsContains(this))
                    {
                        cf = this.Grid.FindInternalColumn(this.Key) as UnboundCheckBoxField;
                    }
                    else if (this.Grid.Columns.Contains(this) && this.Grid.Fields.Count > 0)
                    {
                        cf = this.Grid.Fields.FromKey(this.Key) as UnboundCheckBoxField;
                    }
                    if (cf != null)
                    {
                        cf.ToolTipUnchecked = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets and sets the text that will be shown in the cell
        /// </summary>
        [DefaultValue("")]
        [LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_WDG_CBF_Text")]
        public string CellText
        {
            get
            {
                // Empty when never set. SaveClientProperties sends this text to the client under
                // "cct".
                return GetValue(TEXT_PROP, string.Empty);
            }
            set
            {
                // The third argument is string.Empty, which matches the getter's default; the
                // value is then copied to the twin field.
                this.SetValue(TEXT_PROP, value, string.Empty);

                if (Grid != null)
                {
                    UnboundCheckBoxField cf = null;
                    if (this.Grid.HasColumnsInternal && this.Grid.ColumnsContains(this))
                    {
                        cf = this.Grid.FindInternalColumn(this.Key) as UnboundCheckBoxField;
                    }
                    else if (this.Grid.Columns.Contains(this) && this.Grid.Fields.Count > 0)
                    {
                        cf = this.Grid.Fields.FromKey(this.Key) as UnboundCheckBoxField;
                    }
                    if (cf != null)
                    {
                        cf.CellText = value;
                    }
                }
            }
        }

        /// <summary>
        /// Stored under numeric id 6 and defaults to Unchecked. The CheckedCount, PartialCount and
        /// HeaderChecked setters maintain it, and CopyPropertiesTo writes it explicitly after the
        /// counts, so the copied state wins over whatever the count setters computed.
        /// </summary>
        [Browsable(false)]
        public CheckBoxState HeaderCheckBoxState
        {
            get
            {
                return (CheckBoxState)GetValue(6, CheckBoxState.Unchecked);
            }
            internal set
            {
                // Unlike most setters, when this field is an internal column it updates both the
                // internal twin and the Fields entry, then sets Grid.RequireFieldsClear to False.
                SetValue(6, value);
                if (this.Grid != null)
                {
                    UnboundCheckBoxField cf = null;
                    if (this.Grid.HasColumnsInternal && this.Grid.ColumnsContains(this))
                    {
                        // set the internal column as well
                        cf = this.Grid.FindInternalColumn(this.Key) as UnboundCheckBoxField;
                        if (cf != null)
                        {
                            cf.HeaderCheckBoxState = value;
                        }
                        if (this.Grid.Fields.Count > 0)
                        {
                            cf = this.Grid.Fields.FromKey(this.Key) as UnboundCheckBoxField;
                            if (cf != null)
                            {
                                cf.HeaderCheckBoxState = value;
                            }
                        }

                        this.Grid.RequireFieldsClear = DefaultableBoolean.False;
                    }
                    else if (this.Grid.Columns.Contains(this) && this.Grid.Fields.Count > 0)
                    {
                        cf = this.Grid.Fields.FromKey(this.Key) as UnboundCheckBoxField;
                        if (cf != null)
                        {
                            cf.HeaderCheckBoxState = value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Getter is true only when HeaderCheckedInternal is True, so the mixed NotSet state reads
        /// as false. The setter sets every piece at once: with TotalRows 5, true gives CheckedCount
        /// 5, PartialCount 0 and WasSetTrue true. If TotalRows is still its default of -1, true
        /// stores -1 as CheckedCount and no header recalculation runs.
        /// </summary>
        [PersistenceIgnore]
        public bool HeaderChecked
        {
            get
            {
                return HeaderCheckedInternal == DefaultableBoolean.True;
            }
            set
            {
                this.HeaderCheckedInternal = value ? DefaultableBoolean.True : DefaultableBoolean.False;
                this.HeaderCheckBoxState = value ? CheckBoxState.Checked : CheckBoxState.Unchecked;
                // Assigning CheckedCount runs its recalculation. With false and an old
                // PartialCount of 2, the header briefly becomes NotSet (Partial in TriState); the
                // next line's PartialCount of 0 then resets it to False/Unchecked when TotalRows
                // is above 0.
                this.CheckedCount = value ? TotalRows : 0;
                this.PartialCount = 0;
                this.WasSetTrue = value;
            }
        }

        /// <summary>
        /// Three-valued header flag: True when all rows are checked, False when none are, NotSet
        /// when mixed or unknown. The checkbox record item reads every row as the header value
        /// whenever this is not NotSet and the mode is not Off. Stored under id 7.
        /// </summary>
        internal DefaultableBoolean HeaderCheckedInternal
        {
            get
            {
                return GetValue(7, DefaultableBoolean.NotSet);
            }
            set
            {
                SetValue(7, value);

                // set it in the column and in the grid fields collection
                if (this.Grid != null)
                {
                    UnboundCheckBoxField cf = null;
                    if (this.Grid.HasColumnsInternal && this.Grid.ColumnsContains(this))
                    {
                        // set the internal column as well
                        cf = this.Grid.FindInternalColumn(this.Key) as UnboundCheckBoxField;
                        if (cf != null)
                        {
                            // As in HeaderCheckBoxState, an internal column updates both the
                            // internal twin and the Fields entry, then sets RequireFieldsClear to
                            // False.
                            cf.HeaderCheckedInternal = value;
                        }
                        if (this.Grid.Fields.Count > 0)
                        {
                            cf = this.Grid.Fields.FromKey(this.Key) as UnboundCheckBoxField;
                            if (cf != null)
                            {
                                cf.HeaderCheckedInternal = value;
                            }
                        }

                        this.Grid.RequireFieldsClear = DefaultableBoolean.False;
                    }
                    else if (this.Grid.Columns.Contains(this) && this.Grid.Fields.Count > 0)
                    {
                        cf = this.Grid.Fields.FromKey(this.Key) as UnboundCheckBoxField;
                        if (cf != null)
                        {
                            cf.HeaderCheckedInternal = value;
                        }
                    }
                }

                UnboundCheckboxDataField uf = this.Grid == null ? null :
                    this.Grid.UnboundFields.Find(Key, false) as UnboundCheckboxDataField;

                // The data-binding field is left alone while the grid loads fields from the
                // client, so client-supplied values are not overwritten there.
                if (uf != null && Grid != null && !Grid.IsLoadingFieldsFromClient)
                {
                    uf.HeaderChecked = value;
                }
            }
        }

        /// <summary>
        /// Number of rows currently checked, stored under id 8. The setter recomputes the header
        /// from CheckedCount, PartialCount and TotalRows, then copies the count to the twin field.
        /// </summary>
        internal int CheckedCount
        {
            get
            {
                return GetValue(8, 0);
            }
            set
            {
                SetValue(8, value);

                // TotalRows of -1 (the default) or 0 means the row count is unknown or empty, so
                // the header is left as it is.
                if (this.TotalRows > 0)
                {
                    // first we'll muck with HeaderChecked/HeaderCheckedState because that gets applied to the other column
                    if (CheckedCount == TotalRows)
                    {
                        // This all-checked branch runs even while copying or loading view state.
                        this.HeaderCheckedInternal = DefaultableBoolean.True;
                        HeaderCheckBoxState = CheckBoxState.Checked;
                    }

                    else if (CheckedCount <= TotalRows && !_beingCopied && !this._loadingViewState)
                    {
                        if (CheckedCount + PartialCount == 0)
                        {
                            this.HeaderCheckedInternal = DefaultableBoolean.False;
                            HeaderCheckBoxState = CheckBoxState.Unchecked;
                        }
                        else
                        {
                            this.HeaderCheckedInternal = DefaultableBoolean.NotSet;
                            if (this.HeaderCheckBoxMode == CheckBoxMode.TriState)
                            {
                                HeaderCheckBoxState = CheckBoxState.Partial;
                            }
                            else
                            {
                                HeaderCheckBoxState = CheckBoxState.Unchecked;
                            }
                        }
                    }
                }

                // set it in the column and in the grid fields collection (it uses getheaderchecked in layout columns)
                if (this.Grid != null)
                {
                    UnboundCheckBoxField cf = null;
                    if (this.Grid.HasColumnsInternal && this.Grid.ColumnsContains(this))
                    {
                        cf = this.Grid.FindInternalColumn(this.Key) as UnboundCheckBoxField;
                    }
                    else if (this.Grid.Columns.Contains(this) && this.Grid.Fields.Count > 0)
                    {
                        cf = this.Grid.Fields.FromKey(this.Key) as UnboundCheckBoxField;
                    }
                    if (cf != null)
                    {
                        // The twin receives this field's copying and loading flags only for the
                        // nested call, so it also skips recalculation. A flag is cleared
                        // afterwards only if it was raised here, which leaves a twin already in
                        // that mode untouched.
                        bool toggledLoading = false;
                        if (this._loadingViewState && !cf._loadingViewState)
                        {
                            cf._loadingViewState = true;
                            toggledLoading = true;
                        }
                        bool togglecopying = false;
                        if (_beingCopied && !cf._beingCopied)
                        {
                            cf._beingCopied = true;
                            togglecopying = true;
                        }

                        cf.CheckedCount = value;


                        if (toggledLoading)
                        {
                            cf._loadingViewState = false;
                        }
                        if (togglecopying)
                        {
                            cf._beingCopied = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Number of rows with a null (partial) value, stored under id 9.
        /// AdjustCheckedCountsFromRow changes it as rows move to or from null, and the setter then
        /// copies it to the twin.
        /// </summary>
        internal int PartialCount
        {
            get
            {
                return GetValue(9, 0);
            }
            set
            {
                SetValue(9, value);

                if (!_beingCopied && !this._loadingViewState)
                {
                    // Any partial row makes the header NotSet; only TriState also shows Partial,
                    // and BiState keeps its current visual state.
                    if (PartialCount != 0)
                    {
                        if (this.HeaderCheckBoxMode == CheckBoxMode.TriState)
                        {
                            this.HeaderCheckBoxState = CheckBoxState.Partial;
                        }

                        this.HeaderCheckedInternal = DefaultableBoolean.NotSet;
                    }

                    // A PartialCount of 0 with CheckedCount above 0 leaves the header unchanged
                    // here; the CheckedCount setter handles that case.
                    if (PartialCount == 0 && CheckedCount == 0 && this.TotalRows > 0)
                    {
                        this.HeaderCheckBoxState = CheckBoxState.Unchecked;
                        this.HeaderCheckedInternal = DefaultableBoolean.False;
                    }
                }

                // set it in the column and in the grid fields collection (it uses getheaderchecked in layout columns)
                if (this.Grid != null)
                {
                    UnboundCheckBoxField cf = null;
                    if (this.Grid.HasColumnsInternal && this.Grid.ColumnsContains(this))
                    {
                        cf = this.Grid.FindInternalColumn(this.Key) as UnboundCheckBoxField;
                    }
                    else if (this.Grid.Columns.Contains(this) && this.Grid.Fields.Count > 0)
                    {
                        cf = this.Grid.Fields.FromKey(this.Key) as UnboundCheckBoxField;
                    }
                    if (cf != null)
                    {
                        // Same temporary passing of the flags to the twin as in CheckedCount.
                        bool toggledLoading = false;
                        if (this._loadingViewState && !cf._loadingViewState)
                        {
                            cf._loadingViewState = true;
                            toggledLoading = true;
                        }
                        bool togglecopying = false;
                        if (_beingCopied && !cf._beingCopied)
                        {
                            cf._beingCopied = true;
                            togglecopying = true;
                        }

                        cf.PartialCount = value;

                        if (toggledLoading)
                        {
                            cf._loadingViewState = false;
                        }
                        if (togglecopying)
                        {
                            cf._beingCopied = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Row count for this column; -1 means not yet known.
        /// </summary>
        internal int TotalRows
        {
            get
            {
                return GetValue(TOTAL_ROWS_PROP, -1);
            }
            set
            {
                // SetValue is called directly here, so OnPropertyChange drops the change for this
                // key.
                SetValue(TOTAL_ROWS_PROP, value);

                // While the header is checked, the new total becomes the checked count and the
                // partial count is cleared. Raw SetValue on ids 8 and 9 bypasses the count
                // setters, so no header recalculation or twin copying happens for these two
                // values.
                if (this.HeaderChecked && HeaderCheckBoxMode != CheckBoxMode.Off)
                {
                    this.SetValue(8, value);
                    this.SetValue(9, 0);
                }
                if (this.Grid != null)
                {
                    UnboundCheckBoxField cf = null;
                    if (this.Grid.HasColumnsInternal && this.Grid.ColumnsContains(this))
                    {
                        // set the internal field
                        cf = this.Grid.FindInternalColumn(this.Key) as UnboundCheckBoxField;
                        // When this field is an internal column, both the internal twin and the
                        // Fields entry receive the total.
                        if (cf != null)
                        {
                            cf.TotalRows = value;
                        }
                        if (this.Grid.Fields.Count > 0)
                        {
                            cf = this.Grid.Fields.FromKey(this.Key) as UnboundCheckBoxField;
                            if (cf != null)
                            {
                                cf.TotalRows = value;

                                return;
                            }
                        }
                    }
                    else if (this.Grid.Columns.Contains(this) && this.Grid.Fields.Count > 0)
                    {
                        cf = this.Grid.Fields.FromKey(this.Key) as UnboundCheckBoxField;

                        if (cf != null)
                        {
                            cf.TotalRows = value;
                        }
                    }
                    return;

                }
            }
        }

        /// <summary>
        /// Changes the stored total by one and passes the change to the Fields twin when this field
        /// is in Columns. The TotalRows setter is bypassed, so CheckedCount is not synced and no
        /// header state is recomputed until the next count assignment.
        /// </summary>
        internal void DecrementTotalRows()
        {
            SetValue(TOTAL_ROWS_PROP, TotalRows - 1);
            if (this.Grid != null && this.Grid.Columns.Contains(this) && this.Grid.Fields.Count > 0)
            {
                UnboundCheckBoxField cf = this.Grid.Fields.FromKey(this.Key) as UnboundCheckBoxField;
                if (cf != null)
                {
                    cf.DecrementTotalRows();
                }
            }
        }

        /// <summary>
        /// Mirror of DecrementTotalRows: it adds one, with the same bypass of the TotalRows setter
        /// and the same Fields-only twin update.
        /// </summary>
        internal void IncrementTotalRows()
        {
            SetValue(TOTAL_ROWS_PROP, TotalRows + 1);
            if (this.Grid != null && this.Grid.Columns.Contains(this) && this.Grid.Fields.Count > 0)
            {
                UnboundCheckBoxField cf = this.Grid.Fields.FromKey(this.Key) as UnboundCheckBoxField;
                if (cf != null)
                {
                    cf.IncrementTotalRows();
                }
            }
        }

        /// <summary>
        /// Keeps the counts in step with one row's change, where null stands for a partial row. The
        /// transitions are: null to true makes Partial-1 and Checked+1; false to true makes
        /// Checked+1; true to false makes Checked-1; true to null makes Checked-1 and Partial+1;
        /// false to null makes Partial+1; null to false makes Partial-1. An unchanged value changes
        /// nothing.
        /// </summary>
        internal void AdjustCheckedCountsFromRow(bool? oldValue, bool? newValue)
        {
            if (newValue != null && (bool)newValue)
            {
                if (oldValue == null || !(bool)oldValue)
                {
                    if (oldValue == null)
                    {
                        // PartialCount is decremented before CheckedCount is incremented. With
                        // TotalRows 3, Checked 2 and Partial 1, a null-to-true row gives Partial 0
                        // with no header change, then Checked 3, which equals the total and sets
                        // the header to Checked.
                        PartialCount--;
                    }

                    CheckedCount++;
                }
            }
            else if (oldValue != null && (bool)oldValue)
            {
                if (newValue == null || !(bool)newValue)
                {
                    CheckedCount--;
                    if (newValue == null)
                    {
                        PartialCount++;
                    }
                }
            }
            else if (oldValue != null && !(bool)oldValue && newValue == null)
            {
                if (newValue == null)
                {
                    PartialCount++;
                }
            }
            else if (oldValue == null && newValue != null)
            {
                PartialCount--;
            }
        }

        /// <summary>
        /// Records the last value given to HeaderChecked. A checkbox row with no stored value and
        /// no data-view value reads this as its value in BiState and TriState.
        /// </summary>
        internal bool WasSetTrue
        {
            get { return GetValue(WAS_TRUE_PROP, false); }
            set
            {
                SetValue(WAS_TRUE_PROP, value);

                // set it in the column and in the grid fields collection
                if (this.Grid != null)
                {
                    UnboundCheckBoxField cf = null;
                    if (this.Grid.HasColumnsInternal && this.Grid.ColumnsContains(this))
                    {
                        cf = this.Grid.FindInternalColumn(this.Key) as UnboundCheckBoxField;
                    }
                    else if (this.Grid.Columns.Contains(this) && this.Grid.Fields.Count > 0)
                    {
                        cf = this.Grid.Fields.FromKey(this.Key) as UnboundCheckBoxField;
                    }
                    if (cf != null)
                    {
                        cf.WasSetTrue = value;
                    }
                }

                // also, if this is a layout field, set it in the databinder
                UnboundCheckboxDataField uf = this.Grid == null ? null :
                    this.Grid.UnboundFields.Find(Key, false) as UnboundCheckboxDataField;

                if (uf != null)
                {
                    uf.WasSetTrue = value;
                }
            }
        }

        #endregion Public properties

        #region Overridden public properties

        /// <summary>
        /// Not use for this field type.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string DataFormatString
        {
            get
            {
                // Always empty; formatting does not apply to checkbox values.
                return "";
            }
        }

        /// <summary>
        /// Gets and sets the data type of the field.
        /// </summary>
        [PersistenceIgnore]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string DataType
        {
            // Computed once and cached. In design mode it is an empty string, which makes the Type
            // property fall back to bool?. Otherwise it is the full name of bool?. When the owner
            // is a band collection, the design-mode check uses the owning hierarchical grid rather
            // than Grid.
            get
            {
                if (_datatype == null)
                {
                    if (Grid != null && Grid.IsDesignMode)
                    {
                        _datatype = string.Empty;
                    }
                    else if (this.OwnerCollection is GridFieldCollection 
                        && (this.OwnerCollection as GridFieldCollection).Band != null)
                    {
                        // The band is either the hierarchical grid itself or a Band whose Owner is
                        // that grid.
                        WebHierarchicalDataGrid grid =
                            (this.OwnerCollection as GridFieldCollection).Band is WebHierarchicalDataGrid ?
                            (this.OwnerCollection as GridFieldCollection).Band as WebHierarchicalDataGrid :
                            ((this.OwnerCollection as GridFieldCollection).Band as Band).Owner as WebHierarchicalDataGrid;

                        _datatype = grid.IsDesignMode ? string.Empty : typeof(bool?).FullName;
                    }
                    else
                    {
                        _datatype = typeof(bool?).FullName;
                    }
                }

                return _datatype;
            }
        }

        /// <summary>
        /// Not used for this field type.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool EnableMultiline
        {
            get
            {
                // Passes straight through to the base; the override exists only to hide the
                // property from designers and IntelliSense.
                return base.EnableMultiline;
            }
            set
            {
                base.EnableMultiline = value;
            }
        }

        /// <summary>
        /// Not used for this field type
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool HtmlEncode
        {
            get
            {
                // Always true; there is no setter override.
                return true;
            }
        }

        #endregion Ovverriden public properties

        /// <summary>
        /// Gets the number of properties that are can be saved in the columns viewstate
        /// </summary>
        protected override int PropCount
        {
            get
            {
                // The numeric property ids used in this class, 6 to 9, all lie below this count.
                return 10;
            }
        }

        /// <summary>
        /// Converts an object value to a checkbox state to use when rendering
        /// </summary>
        /// <param name="value">The value to evaluate</param>
        /// <remarks>value must be bool? or bool</remarks>
        public CheckBoxState CalculateState(object value)
        {
            // Maps a cell value to a render state: null gives Partial, false gives Unchecked, true
            // gives Checked. A boxed bool? reports its type as bool, so the bool comparison is the
            // one that accepts nullable values. Any other type throws ArgumentException naming
            // that type.
            if (value == null)
            {
                return CheckBoxState.Partial;
            }

            if (value.GetType() != typeof(bool?) && value.GetType() != typeof(bool))
            {
                throw new ArgumentException(string.Format(SR.GetString("WDG_UnboundCheckboxBoolException"), value.GetType()));
            }

            if ((bool)value == false)
            {
                return CheckBoxState.Unchecked;
            }
            return CheckBoxState.Checked;
        }

        /// <summary>
        /// Returns the path to the image corresponding to the checkbox state
        /// </summary>
        /// <param name="state">State of the checkbox</param>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string CalculateImageUrl(CheckBoxState state)
        {
            // Reading CheckBox creates the checkbox if it does not yet exist.
            return CheckBox.GetRenderImageUrl(state);
        }

        /// <summary>
        /// Returns the tooltip corresponding to the checkbox state
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string CalculateImageAlt(CheckBoxState state)
        {
            // Picks the tooltip for the state. A state outside the three known ones gets an empty
            // string.
            switch (state)
            {
                case CheckBoxState.Checked:
                    return this.ToolTipChecked;
                case CheckBoxState.Unchecked:
                    return this.ToolTipUnchecked;
                case CheckBoxState.Partial:
                    return this.ToolTipPartial;
                default:
                    return "";
            }
        }

        #region Overridden methods

        public override void CopyPropertiesTo(ControlDataField field)
        {
            // The public overload always copies with tracking on.
            CopyPropertiesTo(field, true);
        }

        /// <summary>
        /// Copies this field's settings into another UnboundCheckBoxField; a target of any other
        /// type gets only the base copy.
        /// </summary>
        internal override void CopyPropertiesTo(ControlDataField field, bool track)
        {
            base.CopyPropertiesTo(field, track);

            UnboundCheckBoxField ucf = field as UnboundCheckBoxField;

            if (ucf != null)
            {
                // Marking the target as being copied stops its count setters from recomputing the
                // header mid-copy. This is skipped while the grid loads fields from the client.
                if (Grid == null || !Grid.IsLoadingFieldsFromClient)
                {
                    ucf._beingCopied = true;
                }

                ucf.ToolTipChecked = ToolTipChecked;
                ucf.ToolTipUnchecked = ToolTipUnchecked;
                ucf.ToolTipPartial = ToolTipPartial;

                ucf.CellText = CellText;

                // The checkbox is rebuilt on this field first, and the target then shares that
                // same instance.
                InitializeCheckbox();
                ucf._checkbox = _checkbox;

                // The source counts and WasSetTrue are read into locals before any target setter
                // runs. The target's setters copy values to twins, so the source keeps its own
                // values even if one of those twins is this field.
                int savedCheckedCount = CheckedCount;
                int savedPartialCount = PartialCount;
                bool savedWasSetTrue = WasSetTrue;

                ucf.HeaderCheckedInternal = HeaderCheckedInternal;
                // At this point ucf.TotalRows is still the target's previous total, because
                // TotalRows is copied only a few lines later.
                ucf.CheckedCount = savedCheckedCount;
                ucf.PartialCount = savedPartialCount;
                ucf.HeaderCheckBoxMode = HeaderCheckBoxMode;
                // Setting the header state explicitly after the counts replaces any state the
                // count setters derived.
                ucf.HeaderCheckBoxState = HeaderCheckBoxState;
                // Assigning TotalRows after the counts means that, when the target's header is
                // checked and its mode is not Off, the target's CheckedCount is reset to this
                // total and PartialCount to 0.
                ucf.TotalRows = TotalRows;
                ucf.WasSetTrue = savedWasSetTrue;

                // Cleared unconditionally, including on the path where it was never set.
                ucf._beingCopied = false;
            }
        }

        /// <summary>
        /// Saves client properties to a dictionary
        /// </summary>
        protected override void SaveClientProperties()
        {
            // Sends the client a checkbox marker, per-state image URLs and tooltips (only when a
            // grid is attached), the serialized forms of true and false, the total row count,
            // whether the header is TriState, and the cell text.
            base.SaveClientProperties();
            WriteClientOnlyProperty("chk", "1");

            if (Grid != null)
            {
                WriteClientOnlyProperty("chkcu", CalculateImageUrl(CheckBoxState.Checked));
                WriteClientOnlyProperty("chkuu", CalculateImageUrl(CheckBoxState.Unchecked));
                WriteClientOnlyProperty("chkpu", CalculateImageUrl(CheckBoxState.Partial));
                WriteClientOnlyProperty("chkca", CalculateImageAlt(CheckBoxState.Checked));
                WriteClientOnlyProperty("chkua", CalculateImageAlt(CheckBoxState.Unchecked));
                WriteClientOnlyProperty("chkpa", CalculateImageAlt(CheckBoxState.Partial));
            }

            WriteClientOnlyProperty("chkdt", BaseGrid.JavaScriptSerializer.Serialize(true));
            WriteClientOnlyProperty("chkdf", BaseGrid.JavaScriptSerializer.Serialize(false));
            WriteClientOnlyProperty("tr", this.TotalRows);
            WriteClientOnlyProperty("tri", this.HeaderCheckBoxMode == CheckBoxMode.TriState);
            WriteClientOnlyProperty("cct", CellText);
        }

        /// <summary>
        /// Saves the current field viewstate
        /// </summary>
        /// <returns></returns>
        protected override object SaveViewState()
        {
            // Saves four entries in a fixed order (base state, checkbox state, CheckedCount,
            // PartialCount), and LoadViewState reads them back by the same indexes. Reading
            // CheckBox here creates the checkbox if needed.
            ArrayList savedState = new ArrayList();
            savedState.Add(base.SaveViewState());
            savedState.Add(((IStateManager)CheckBox).SaveViewState());
            savedState.Add(CheckedCount);
            savedState.Add(PartialCount);

            return savedState;
        }

        /// <summary>
        /// Loads fields' viewstate from the specified object. 
        /// </summary>
        /// <param name="savedState">An object containing the viewstate</param>
        protected override void LoadViewState(object savedState)
        {
            // The flag limits the count setters to the all-checked branch while CheckedCount and
            // PartialCount are restored one after the other.
            _loadingViewState = true;
            ArrayList state = ((ArrayList)savedState);
            base.LoadViewState(state[0]);
            // A null entry leaves the corresponding value as it is.
            if (state[1] != null)
            {
                ((IStateManager)CheckBox).LoadViewState(state[1]);
            }

            if (state[2] != null)
            {
                // CheckedCount is restored before PartialCount, matching the order in which they
                // were saved.
                CheckedCount = (int)state[2];
            }

            if (state[3] != null)
            {
                PartialCount = (int)state[3];
            }

            _loadingViewState = false;
        }

        /// <summary>
        /// Only a checkbox that already exists starts tracking here; the CheckBox getter is
        /// deliberately not used, so tracking does not create one.
        /// </summary>
        protected override void TrackViewState()
        {
            base.TrackViewState();

            if (_checkbox != null)
            {
                ((IStateManager)_checkbox).TrackViewState();
            }
        }

        /// <summary>
        /// Changes to the row total are filtered out; every other property change goes to the base
        /// handling.
        /// </summary>
        protected override void OnPropertyChange(string id, object value)
        {
            if (id != TOTAL_ROWS_PROP)
            {
                base.OnPropertyChange(id, value);
            }
        }

        #endregion Overridden Methods

        #region Type Overridden

        /// <summary>
        /// Returns the .NET Framework type of the data bound to the column.
        /// </summary>
        public override Type Type
        {
            // An empty DataType, as produced in design mode, reports bool?, so checkbox cells
            // still have a nullable boolean type.
            get
            {
                // if the field type was never set, then treat it as nullable
                if (string.IsNullOrEmpty(DataType))
                {
                    return typeof(bool?);
                }

                return base.Type;
            }
        }

        #endregion
    }

    /// <summary>
    /// Holds one unbound cell. Its value is cached in _localValue and backed by the data view's
    /// UnboundValues, a Hashtable keyed by the row's IDPairString whose entries are dictionaries
    /// keyed by field Key.
    /// </summary>
    public class UnboundGridRecordItem : GridRecordItem
    {
        #region consts
        const string VALUE_PROP = "ur0";
        #endregion // consts

        #region members
        /// <summary>
        /// _searched records that a lookup already ran, so a null result is not searched for again
        /// until ClearLocalValue.
        /// </summary>
        object _localValue = null;
        bool _searched = false;
        #endregion //members

        #region Constructor
        public UnboundGridRecordItem(GridRecordItemCollection ownerCollection)
            : base(ownerCollection)
        {

        }
        #endregion Constructor

        #region Public properties
        /// <summary>
        /// The field at this item's Index in Grid.Fields; it is null if that field is not an
        /// UnboundField.
        /// </summary>
        public UnboundField Column
        {
            get
            {
                return Grid.Fields[Index] as UnboundField;
            }
        }

        public override object Value
        {
            // Converts the value to the column's type before storing it. A failed cast becomes an
            // ArgumentException naming the target type, the value and the value's type.
            set
            {
                object storeValue = null;
                try
                {
                    // convert the value that was given to the type specified by the field
                    storeValue = DataBot.ChangeType(value, Column.Type);
                }
                catch (InvalidCastException)
                {
                    throw new ArgumentException(string.Format(SR.GetString("WDG_UnboundValueTypeMismatch", Column.Type.FullName, value, value.GetType().FullName)));
                }

                // store the type-safe value
                _localValue = storeValue;

                // make a copy to the dataview, that's where it is normally accessed
                string rowId = Row.IDPairString;
                // The row's dictionary is created on first write, and the entry for this field is
                // then added or replaced.
                string field = Column.Key;
                Hashtable h = Grid.GetDataView() != null ? Grid.GetDataView().UnboundValues : null;

                if (h != null)
                {
                    if (!h.ContainsKey(rowId))
                    {
                        h.Add(Row.IDPairString, new Dictionary<string, object>());
                    }

#pragma warning disable 618
                    if (((Dictionary<string, object>)h[rowId]).ContainsKey(field))
                    {
                        ((Dictionary<string, object>)h[rowId])[field] = storeValue;
                    }
                    else
                    {
                        ((Dictionary<string, object>)h[rowId]).Add(field, storeValue);
                    }
#pragma warning restore 618
                }

                // With data view state enabled, the value is also written to the data source
                // record under the field key.
                if (Grid.EnableDataViewState)
                {
                    Record.DataSourceRecord.SetValue(field, value);
                }
            }
            // Reads the cached value, else the data view entry, else a fallback. The design-time
            // value and base.Value are returned without caching, so those paths query again on
            // every read. Only a real miss is cached as null, through _searched.
            get
            {
                if (_localValue == null && !_searched)
                {
                    string rowId = Row.IDPairString;
                    string field = Column.Key;
                    // A Hashtable indexer returns null for a missing key, so a row that has never
                    // stored anything gives null here rather than throwing.
                    Dictionary<string, object> localVals = (Grid.GetDataView() != null) ?
                                  (Dictionary<string, object>)Grid.GetDataView().UnboundValues[rowId] :
                                  null;

                    if (localVals != null && localVals.ContainsKey(field))
                    {
                        _localValue = localVals[field];
                    }
                    else
                    {
                        if (Grid != null && Grid.RunBot != null && Grid.RunBot.DesignMode)
                        {
                            return this.DesignTimeValue;
                        }
                        else if (Grid != null && Grid.EnableDataViewState)
                        {
                            return base.Value;
                        }
                    }

                    _searched = true;
                }

                return _localValue;
            }
        }
        #endregion Public properties

        #region Methods
        /// <summary>
        /// Forces the next Value read to look the value up in the data view again.
        /// </summary>
        internal void ClearLocalValue()
        {
            _localValue = null;
            _searched = false;
        }
        #endregion // Methods

        #region Internal/Protected properties
        protected virtual object DesignTimeValue
        {
            get
            {
                // Placeholder shown at design time instead of a real value; the checkbox subclass
                // returns false instead.
                return SR.GetString("WDG_LS_Unbound");
            }
        }

        #endregion Internal/Protected properties
    }
    /// <summary>
    /// A checkbox cell whose value is derived from the header state first, then from stored values,
    /// then from defaults. Unlike the base class it caches nothing, so each read is recomputed.
    /// </summary>
    public class UnboundCheckBoxGridRecordItem : UnboundGridRecordItem
    {
        #region consts
        const string VALUE_PROP = "ur0";
        #endregion // consts

        #region Constructor
        public UnboundCheckBoxGridRecordItem(GridRecordItemCollection ownerCollection)
            : base(ownerCollection)
        {
        }
        #endregion Constructor

        #region Public properties

        /// <summary>
        /// Hides the base Column with the same Index lookup, cast to the checkbox field type.
        /// </summary>
        public new UnboundCheckBoxField Column
        {
            get
            {
                return Grid.Fields[Index] as UnboundCheckBoxField;
            }
        }

        public override object Value
        {
            get
            {
                object val = null;

                // Don't evaluate this value when this is the fake child of a parent row that can't have children
                if (Row.Index == -1)
                {
                    return null;
                }

                string rowId = Row.IDPairString;
                string field = Column.Key;

                bool headerChecked = Column.HeaderChecked;
                var headerCheckedInternal = Column.HeaderCheckedInternal;
                // When the header is definitely True or False and the mode is not Off, every row
                // reads the header value and stored values are ignored. Example: after
                // HeaderChecked is set true, all rows read true until a row change makes
                // HeaderCheckedInternal NotSet.
                if (headerCheckedInternal != DefaultableBoolean.NotSet && Column.HeaderCheckBoxMode != CheckBoxMode.Off)
                {
                    val = headerChecked;
                }
                else
                {
                    Dictionary<string, object> localVals = (Grid.GetDataView() != null) ?
                                   (Dictionary<string, object>)Grid.GetDataView().UnboundValues[rowId] :
                                   null;

                    // In the mixed state, a value stored in the data view comes first, then the
                    // data source through base.Value when data view state is enabled.
                    if (localVals != null && localVals.ContainsKey(field))
                    {
                        val = localVals[field];
                    }
                    else if (Grid != null && Grid.EnableDataViewState)
                    {
                        val = base.Value;
                    }
                    else if (!(localVals != null && localVals.ContainsKey(field)))
                    {
                        // no stored value, so use the default value
                        switch (Column.HeaderCheckBoxMode)
                        {
                            case CheckBoxMode.Off:
                                val = false;
                                break;
                            case CheckBoxMode.BiState:
                            case CheckBoxMode.TriState:
                                {
                                    val = Column.WasSetTrue;
                                    break;
                                }
                        }
                    }

                }
                return val;
            }
            set
            {
                // The old value is read through the getter, so it reflects any header or default
                // override, and the counts are adjusted by the row's real visible change. A value
                // that is not bool or null fails this cast.
                bool? oldValue = (bool?)Value;
                bool? newValue = (bool?)value;
                Column.AdjustCheckedCountsFromRow(oldValue, newValue);

                // Counts are adjusted before the base setter converts and stores the value.
                base.Value = value;
            }
        }

        #endregion Public properties

        #region Internal/Protected properties
        protected override object DesignTimeValue
        {
            get
            {
                // Design-time cells show as unchecked.
                return false;
            }
        }
        #endregion Internal/Protected properties
    }
    /// <summary>
    /// Event is used when overriding CustomCommands in Grid
    /// </summary>
    public class HandleCommandEventArgs : CommandEventArgs
    {
        /// <summary>
        /// The overloaded constructor for  HandleCommandEventArgs
        /// </summary>
        /// <param name="e"></param>
        public HandleCommandEventArgs(CommandEventArgs e)
            : base(e)
        { }

        /// <summary>
        /// Starts false; a handler sets Handled to true to suppress the grid's default handling of
        /// the command.
        /// </summary>
        private bool _handled;

        /// <summary>
        /// Whether or not the command has been handled.  Set to true to prevent default event handling
        /// </summary>
        public bool Handled
        {
            get
            {
                return _handled;
            }
            set
            {
                _handled = value;
            }
        }
    }

    /// <summary>
    /// Carries the GridRecord an event concerns. Row also has a public setter, so the record can be
    /// replaced after construction.
    /// </summary>
    public class RowEventArgs : EventArgs
    {
        private GridRecord _row;

        public RowEventArgs(GridRecord row)
        {
            _row = row;
        }

        public GridRecord Row
        {
            get { return _row; }
            set { _row = value; }
        }
    }

    /// <summary>
    /// Cancel and DataSource are writable by handlers. SelectArguments and FilterExpression are set
    /// only by the two-argument constructor, and the parameterless constructor leaves them null.
    /// </summary>
    public class DataBindingEventArgs : EventArgs
    {
        private bool _cancel;
        private object _dataSource;

        private DataSourceSelectArguments _select;
        private string _filterExpression;

        public DataBindingEventArgs()
        {
        }

        public DataBindingEventArgs(DataSourceSelectArguments selectArgs, string filterExpression)
        {
            _select = selectArgs;
            _filterExpression = filterExpression;
        }

        public bool Cancel
        {
            get { return _cancel; }
            set { _cancel = value; }
        }

        public object DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; }
        }

        public DataSourceSelectArguments SelectArguments
        {
            get { return _select; }
        }

        /// <summary>
        /// The filter string passed into the databinding from Filter()
        /// </summary>
        public string FilterExpression
        {
            get { return _filterExpression; }
        }
    }

    /// <summary>
    /// Carries the checkbox field and a CheckBoxState supplied at construction, exposed as
    /// PreviousState; both are read-only after construction.
    /// </summary>
    public class HeaderCheckBoxEventArgs : EventArgs
    {
        private UnboundCheckBoxField _field;
        private CheckBoxState _previousState;

        public HeaderCheckBoxEventArgs(UnboundCheckBoxField field, CheckBoxState previousState)
        {
            _field = field;
            _previousState = previousState;
        }

        public UnboundCheckBoxField Field
        {
            get { return _field; }
        }

        public CheckBoxState PreviousState
        {
            get { return _previousState; }
        }
    }
}
