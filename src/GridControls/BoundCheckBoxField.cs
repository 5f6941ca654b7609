using System;
using System.Collections;
using System.ComponentModel;

using System.Security.Permissions;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.Persistence;
using System.Xml.Xsl;
using System.Web.Script.Serialization;
using System.Linq;

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Represents a field that displays an <see cref="System.Web.UI.WebControls.CheckBox"/> value
	/// </summary>
    public class BoundCheckBoxField : BoundDataField, ICheckBoxField
    {
        #region Ctors
        public BoundCheckBoxField() { }

        public BoundCheckBoxField(bool trackViewState) : base(trackViewState) { }
        #endregion

        #region Properties

        #region CheckBox
        private GridCheckBox _checkbox = null;

        /// <summary>
        /// Returns an instance of GridCheckBox that wraps CheckBox control to allow customization of the Web Checkbox images.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_CBF_CheckBox")]
        [NotifyParentProperty(true)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GridCheckBox CheckBox
        {
            get
            {
                // The box is built on first read, so this getter never returns null.
                if (_checkbox == null)
                    this.InitializeCheckbox();
                return _checkbox;
            }
        }

        /// <summary>
        /// initializes the current check box object
        /// </summary>
        private void InitializeCheckbox()
        {
            // When setting the data view the Grid is null, but eventually it is assigned on the underlying 
            // Columns collection. Therefore we should initialize the Grid.RunBot object whenever possible.
            if (this.Grid == null)
            {
                // there is no parent grid available - initialize default check box
                GridCheckBox instCheck = new GridCheckBox(new RunBot(this.Grid));
                // Carries image URLs over from a box created before the grid was known, so a later
                // rebuild with grid information does not lose them.
                if (this._checkbox != null)
                {
                    instCheck.CheckedImageUrl = _checkbox.CheckedImageUrl;
                    instCheck.UncheckedImageUrl = _checkbox.UncheckedImageUrl;
                    instCheck.PartialImageUrl = _checkbox.PartialImageUrl;
                }
                this._checkbox = instCheck;
                return;
            }

            // initialize check box with grid information
            GridCheckBox instance;
            // Always true here, since the null-grid case returned above.
            if (this.Grid !=  null)
            {
                instance = new GridCheckBox(this.Grid.RunBot);
            }
            else
            {
                instance = new GridCheckBox(null);
            }

            if (this._checkbox != null)
            {
                instance.CheckedImageUrl = _checkbox.CheckedImageUrl;
                instance.UncheckedImageUrl = _checkbox.UncheckedImageUrl;
                instance.PartialImageUrl = _checkbox.PartialImageUrl;
            }

            this._checkbox = instance;
        }
        #endregion

        #region ToolTipChecked
        /// <summary>
        /// Gets/Sets the tool tip used when the Checkbox is checked
        /// </summary>
        [LocalizedDefaultValue("LDV_WDG_CBF_ToolTipChecked")]
        [LocalizedDescription("LD_WDG_CBF_ToolTipChecked")]
        [LocalizedCategory("LC_Appearance")]
        public string ToolTipChecked
        {
            get { return this.GetValue<string>(CHECKED_CELLTOOLTIP_PROP, SR.GetString("LDV_WDG_CBF_ToolTipChecked")); }
            set
            {
                this.SetValue(CHECKED_CELLTOOLTIP_PROP, value);

                // Mirrors the new tooltip onto the matching field in whichever collection the grid
                // currently uses, found by Key. The copy's setter runs this block again for its
                // own grid.
                if (Grid != null)
                {
                    BoundCheckBoxField field = null;
                    if (Grid.HasColumnsInternal &&
                        Grid.ColumnsContains(this))
                    {
                        // this instance is part of the new internal columns collection
                        field = Grid.FindInternalColumn(this.Key) as BoundCheckBoxField;
                    }
                    else if (Grid.Columns.Contains(this) &&
                        Grid.Fields.Count > 0)
                    {
                        // this instance is part of the old Columns collection
                        // the updated fields collection exists
                        field = Grid.Fields.FromKey(this.Key) as BoundCheckBoxField;
                    }

                    // No copy is found when the field is not yet in a grid collection, or the key
                    // does not match a bound checkbox field.
                    if (field != null)
                        field.ToolTipChecked = value;
                }
            }
        }
        #endregion //ToolTipChecked	

        #region ToolTipPartial
        /// <summary>
        /// Gets/Sets the tool tip used when the Checkbox is set to the "Partial" state
        /// </summary>
        [LocalizedDefaultValue("LDV_WDG_CBF_ToolTipPartial")]
        [LocalizedDescription("LD_WDG_CBF_ToolTipPartial")]
        [LocalizedCategory("LC_Appearance")]
        public string ToolTipPartial
        {
            get { return this.GetValue<string>(PARTCHECKED_CELLTOOLTIP_PROP, SR.GetString("LDV_WDG_CBF_ToolTipPartial")); }
            set
            {
                this.SetValue(PARTCHECKED_CELLTOOLTIP_PROP, value);

                // Same mirroring as ToolTipChecked: the partial tooltip is pushed to the field
                // with the same Key.
                if (Grid != null)
                {
                    BoundCheckBoxField field = null;
                    if (Grid.HasColumnsInternal &&
                        Grid.ColumnsContains(this))
                    {
                        // this instance is part of the new internal columns collection
                        field = Grid.FindInternalColumn(this.Key) as BoundCheckBoxField;
                    }
                    else if (Grid.Columns.Contains(this) &&
                        Grid.Fields.Count > 0)
                    {
                        // this instance is part of the old Columns collection
                        // the updated fields collection exists
                        field = Grid.Fields.FromKey(this.Key) as BoundCheckBoxField;
                    }

                    if (field != null)
                        field.ToolTipPartial = value;
                }
            }
        }
        #endregion //ToolTipPartial	

        #region ToolTipUnchecked
        /// <summary>
        /// Gets/Sets the tool tip used when the Checkbox is unchecked. This is read only when a Value Converter is specified.
        /// </summary>
        [LocalizedDescription("LD_WDG_CBF_ToolTipUnchecked")]
        [LocalizedDefaultValue("LDV_WDG_CBF_ToolTipUnchecked")]
        [LocalizedCategory("LC_Appearance")]
        public string ToolTipUnchecked
        {
            get { return this.GetValue<string>(UNCHECKED_CELLTOOLTIP_PROP, SR.GetString("LDV_WDG_CBF_ToolTipUnchecked")); }
            set
            {
                this.SetValue(UNCHECKED_CELLTOOLTIP_PROP, value);

                // Same mirroring as ToolTipChecked: the unchecked tooltip is pushed to the field
                // with the same Key.
                if (Grid != null)
                {
                    BoundCheckBoxField field = null;
                    if (Grid.HasColumnsInternal &&
                         Grid.ColumnsContains(this))
                    {
                        // this instance is part of the new internal columns collection
                        field = Grid.FindInternalColumn(this.Key) as BoundCheckBoxField;
                    }
                    else if (Grid.Columns.Contains(this) &&
                        Grid.Fields.Count > 0)
                    {
                        // this instance is part of the old Columns collection
                        // the updated fields collection exists
                        field = Grid.Fields.FromKey(this.Key) as BoundCheckBoxField;
                    }


                    if (field != null)
                        field.ToolTipUnchecked = value;
                    
                }
            }
        }
        #endregion //ToolTipUnchecked	

        #region CellText
        /// <summary>
        /// Gets/Sets the text that is displayed to the right of the the check box
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue("")]
        [LocalizedDescription("LD_WDG_CBF_Text")]
        public string CellText
        {
            get { return this.GetValue<string>(TEXT_PROP, string.Empty); }
            set
            {
                // Passing string.Empty as the default lets an empty text count as the default
                // value.
                this.SetValue(TEXT_PROP, value, string.Empty);

                // Same mirroring as the tooltips: the cell text is pushed to the field with the
                // same Key.
                if (Grid != null)
                {
                    BoundCheckBoxField field = null;
                    if (Grid.HasColumnsInternal &&
                         Grid.ColumnsContains(this))
                    {
                        // this instance is part of the new internal columns collection
                        field = Grid.FindInternalColumn(this.Key) as BoundCheckBoxField;
                    }
                    else if (Grid.Columns.Contains(this) &&
                        Grid.Fields.Count > 0)
                    {
                        // this instance is part of the old Columns collection
                        // the updated fields collection exists
                        field = Grid.Fields.FromKey(this.Key) as BoundCheckBoxField;
                    }

                    if (field != null)
                        field.CellText = value;
                    
                }
            }
        }
        #endregion

        #region ValueConverter
        IBooleanConverter _converter = null;

        /// <summary>
        /// Gets/Sets a converter that is used to convert the true/false value to a value that is stored in the database and/or loaded from the database.
        /// </summary>
        /// <remarks>
        /// <see cref="Infragistics.Web.UI.GridControls.IBooleanConverter"/>
        /// </remarks>
        [LocalizedCategory("LC_Appearance")]
        [DefaultValue(null)]
        [LocalizedDescription("LD_WDG_CBF_Converter")]
        // IBooleanConverter can't be serialized
        [Browsable(false)]
        [PersistenceIgnore]
        public IBooleanConverter ValueConverter
        {
            get { return _converter; }
            set
            {
                // Kept only in a field, not in the state bag, so view state carries it separately
                // by type in SaveViewState.
                this._converter = value;

                // The copy's private field is set directly, so the mirroring does not run a second
                // time on it.
                if (Grid != null)
                {
                    BoundCheckBoxField field = null;
                    if (Grid.HasColumnsInternal &&
                         Grid.ColumnsContains(this))
                    {
                        // this instance is part of the new internal columns collection
                        field = Grid.FindInternalColumn(this.Key) as BoundCheckBoxField;
                    }
                    else if (Grid.Columns.Contains(this) &&
                        Grid.Fields.Count > 0)
                    {
                        // this instance is part of the old Columns collection
                        // the updated fields collection exists
                        field = Grid.Fields.FromKey(this.Key) as BoundCheckBoxField;
                    }

                    if (field != null)
                        field._converter = value;
                    
                }
            }
        }
        #endregion //ValueConverter
        #endregion //Properties	
        
        #region Base class overrides

		#region DataFormatString
        /// <summary>Not used for bound checkbox columns.</summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
		public override string DataFormatString
		{
            get
            {
                // Always return an empty string. We don't support this property.
                return "";
            }
		}
		#endregion //DataFormatString

        #region HtmlEncode
        /// <summary>Always returns true. Not meant to be modified.</summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool HtmlEncode
        {
            get
            {
                // Always returns true. We shouldn't modify this; it's not used for bound checkbox columns.
                return true;
            }
        }
        #endregion //HtmlEncode
		
		#region EnableMultiline
        /// <summary>Not meant to be modified.</summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool EnableMultiline
        {
            get { return base.EnableMultiline; }
            set { base.EnableMultiline = value; }
        }
		#endregion //EnableMultiline
        #endregion //Base class overrides	

        #region Methods

        #region Public
        /// <summary>
        /// Returns the check box state based on the cell value
        /// </summary>
        /// <param name="value">The cell value.</param>
        /// <returns>The check box state for the value.</returns>
        public CheckBoxState CalculateState(object value)
        {
            // Partial is the fallback for values the converter calls neither true nor false, e.g.
            // null or "abc" with the default converter.
            CheckBoxState state = CheckBoxState.Partial;
            // Falls back to the shared static default converter when none is set.
            IBooleanConverter converter = _converter != null ? _converter : _boolConverter;
            // True is tested first, so a converter that reports both true and false yields
            // Checked.
            if (converter.IsTrue(value))
                state = CheckBoxState.Checked;
            else if (converter.IsFalse(value))
                state = CheckBoxState.Unchecked;

            return state;
        } 

        [EditorBrowsable(EditorBrowsableState.Never)]
        public string CalculateImageUrl(CheckBoxState state)
        {
            return this.CheckBox.GetRenderImageUrl(state);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public string CalculateImageAlt(CheckBoxState state)
        {
            // Any state other than the three listed gets an empty alt text.
            switch (state)
            {
                case CheckBoxState.Checked: return this.ToolTipChecked;
                case CheckBoxState.Unchecked: return this.ToolTipUnchecked;
                case CheckBoxState.Partial: return this.ToolTipPartial;
            }
            return "";
        }        
        #endregion //Public	
    
        #region Overrides
        /// <summary>
		/// Creates a copy of the current field.
		/// </summary>
		/// <param name="field">The field to which the properties will be copied.</param>
        // Derived classes should override this method and copy their 
        // special properties and then call base.CopyPropertiesTo.
        public override void CopyPropertiesTo(ControlDataField field)
        {
            // Public copies always track view state.
            this.CopyPropertiesTo(field, true);
        }

        /// <summary>
        /// Creates a copy of the current field.
        /// </summary>
        /// <param name="field">The field to which the properties will be copied.</param>
        /// <param name="track">Indicates whether the object is a part of the viewstate</param>
        internal override void CopyPropertiesTo(ControlDataField field, bool track)
        {
            base.CopyPropertiesTo(field, track);

            BoundCheckBoxField newField = field as BoundCheckBoxField;

            if (newField != null)
            {
                newField.ToolTipChecked = this.ToolTipChecked;
                newField.ToolTipUnchecked = this.ToolTipUnchecked;
                newField.ToolTipPartial = this.ToolTipPartial;
                newField.CellText = this.CellText;

                // Makes sure the box exists before it is handed over; the new field then shares
                // this same GridCheckBox instance.
                this.InitializeCheckbox();
                newField._checkbox = this._checkbox;

                // Goes through the setter, so the copy's grid counterpart is also updated.
                newField.ValueConverter = this._converter;
            }
        }

        protected override void SaveClientProperties()
        {
            base.SaveClientProperties();

            // Marks the column as a checkbox column on the client.
            this.WriteClientOnlyProperty("chk", "1");

            
            // Image URLs and alt texts are written only once the field belongs to a grid.
            if (this.Grid != null)
            {
                this.WriteClientOnlyProperty("chkcu", this.CalculateImageUrl(CheckBoxState.Checked));
                this.WriteClientOnlyProperty("chkuu", this.CalculateImageUrl(CheckBoxState.Unchecked));
                this.WriteClientOnlyProperty("chkpu", this.CalculateImageUrl(CheckBoxState.Partial));
                this.WriteClientOnlyProperty("chkca", this.CalculateImageAlt(CheckBoxState.Checked));
                this.WriteClientOnlyProperty("chkua", this.CalculateImageAlt(CheckBoxState.Unchecked));
                this.WriteClientOnlyProperty("chkpa", this.CalculateImageAlt(CheckBoxState.Partial));   
            }

            // The client receives the converter's default true and false values as JSON, e.g. true
            // and false for the default converter.
            var c = this._converter != null ? this._converter : _boolConverter;
            this.WriteClientOnlyProperty("chkdt", BaseGrid.JavaScriptSerializer.Serialize(c.DefaultTrueValue));
            this.WriteClientOnlyProperty("chkdf", BaseGrid.JavaScriptSerializer.Serialize(c.DefaultFalseValue));
            this.WriteClientOnlyProperty("cct", CellText);
        }

        /// <summary>
        /// Used to save values modified by the application.
        /// </summary>
        /// <returns>The saved view state.</returns>
        protected override object SaveViewState()
        {
            // Layout: [0] base state, [1] checkbox state, [2] converter type if one is set, [3]
            // converter state if it also implements IStateManager. LoadViewState reads these same
            // positions.
            ArrayList list = new ArrayList();
            list.Add(base.SaveViewState());
            // Reading CheckBox creates the box if needed, so slot 1 always exists.
            list.Add(((IStateManager)this.CheckBox).SaveViewState());
            if (_converter != null)
            {
                list.Add(_converter.GetType());
                if (_converter is IStateManager)
                    list.Add(((IStateManager)_converter).SaveViewState());
            }
            return list;
        }

        /// <summary>
        /// Used to load values previously saved to view state.
        /// </summary>
        /// <param name="savedState">The previously saved view state.</param>
        protected override void LoadViewState(object savedState)
        {
            ArrayList list = (ArrayList)savedState;

            base.LoadViewState(list[0]);
            if (list[1] != null)
                ((IStateManager)this.CheckBox).LoadViewState(list[1]);

            // A count above 2 means a converter type was saved.
            if (list.Count > 2)
            {
                Type converterType = list[2] as Type;

                // The converter type needs a public parameterless constructor.
                this.ValueConverter = Activator.CreateInstance(converterType) as IBooleanConverter;

                // A fourth entry exists only when the saved converter implemented IStateManager.
                if (list.Count > 3)
                {
                    (this.ValueConverter as IStateManager).LoadViewState(list[3]);
                }
            }
        }

        protected override void TrackViewState()
        {
            base.TrackViewState();
            // Only a box that already exists is tracked; one created later is not tracked here.
            if (this._checkbox != null)
                ((IStateManager)this._checkbox).TrackViewState();
            if (_converter != null && _converter is IStateManager)
                ((IStateManager)_converter).TrackViewState();
        }
        #endregion Overrides

        #endregion //Methods	

        #region Constants
        /// <summary>
        /// Keys into this field's state bag; changing them breaks state that was already saved.
        /// </summary>
        private const string CHECKED_CELLTOOLTIP_PROP = "BCBF0";
        private const string UNCHECKED_CELLTOOLTIP_PROP = "BCBF1";
        private const string PARTCHECKED_CELLTOOLTIP_PROP = "BCBF2";
        private const string TEXT_PROP = "BCBF3";

        /// <summary>
        /// Shared by all fields and stateless, so it is never written to view state.
        /// </summary>
        private static DefaultBooleanConverter _boolConverter = new DefaultBooleanConverter();
        #endregion //Constants	
    }
}
