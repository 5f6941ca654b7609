using System;
using System.Collections;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.Web.UI.Framework.Data;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI;
using System.Web;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Binds a DataItem to the value of a specified data field.
    /// </summary>
    public class BoundDataField : FormattedGridField
    {
        private const string DataFieldNameProp = "BDF0";
        private const string DataTypeProp = "BDF3";
        private Infragistics.Web.UI.Framework.Data.DataField _dataField;

        /// <summary>
        /// Initializes a new instance of the <see cref="BoundDataField"/> class.
        /// </summary>
        public BoundDataField()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BoundDataField"/> class.
        /// </summary>
        /// <param name="trackViewState">if set to <c>true</c> tracks multiple states.</param>
        public BoundDataField(bool trackViewState)
            : base(trackViewState)
        {
        }

        #region Properties

        /// <summary>
        /// Gets or sets the data field name.
        /// </summary>
        /// <value>
        /// The data field name.
        /// </value>
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_WDG_BDF_DataFieldName")]
        [DefaultValue("")]
        public string DataFieldName
        {
            get
            {
                // An unset or empty name falls back to the column Key, so a field with no explicit
                // name binds to the data field matching its key.
                string fieldName = this.GetValue(DataFieldNameProp, String.Empty);
                if (fieldName.Length == 0)
                    fieldName = Key;
                return fieldName;
            }
            set
            {
                this.SetValue(DataFieldNameProp, value, string.Empty);
                // The grid can hold a field in both its public and internal column sets under one
                // Key; the twin copy is updated too so both bind to the same data field.
                if (Grid != null)
                {
                    BoundDataField twinField = null;
                    // Setting DataFieldName on the twin re-enters this setter, which sets the
                    // value again on the first field.
                    if ( Grid.HasColumnsInternal &&
                         Grid.ColumnsContains( this ) )
                        twinField = Grid.FindInternalColumn(Key) as BoundDataField;
                    else if (Grid.Columns.Contains(this) && Grid.Fields.Count > 0)
                        twinField = Grid.Fields.FromKey(Key) as BoundDataField;
                    if (twinField != null)
                        twinField.DataFieldName = value;
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the data source field.
        /// </summary>
        /// <value>
        /// The data source field.
        /// </value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public DataField DataSourceField
        {
            get
            {
                return _dataField;
            }
            set
            {
                _dataField = value;
                // Keeps DataFieldName in step with the source field: a null field clears the
                // stored name, so the getter falls back to Key.
                if (_dataField == null)
                    this.SetValue(DataFieldNameProp, String.Empty, string.Empty);
                else
                    this.SetValue(DataFieldNameProp, _dataField.Name, string.Empty);

                if (Grid != null)
                {
                    BoundDataField twinField = null;
                    if (Grid.HasColumnsInternal &&
                         Grid.ColumnsContains(this))
                        twinField = Grid.FindInternalColumn(Key) as BoundDataField;
                    else if (Grid.Columns.Contains(this) && Grid.Fields.Count > 0)
                        twinField = Grid.Fields.FromKey(Key) as BoundDataField;
                    else if (Grid.Fields.Contains(this) && Grid.Columns.Count > 0)
                        twinField = Grid.Columns.FromKey(Key) as BoundDataField;
                    // This check runs after the chain above and overrides its result, so a field
                    // found in the internal set always takes its twin from the public columns.
                    if (Grid.HasColumnsInternal &&
                         Grid.ColumnsInternalContains(this))
                        twinField = Grid.FindColumn(Key) as BoundDataField;
                    // The twin's backing field is set directly rather than through the property,
                    // so the assignment does not re-enter this setter.
                    if (twinField != null)
                        twinField._dataField = value;
                }            
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="System.Type"/> of the data to add to the underlying data source.
        /// </summary>
        [DefaultValue("")]
        [LocalizedDescription("LD_BDF_P_DataType")]
        [Editor("Infragistics.Web.UI.Design.DataTypeEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [LocalizedCategory("LC_Data")]
        public virtual string DataType
        {
            get
            {
                return this.GetValue(DataTypeProp, String.Empty);
            }
            set
            {
                this.SetValue(DataTypeProp, value);
            }
        }
        #endregion  // Properties
        #region Base class overrides

        #region Type
        /// <summary>
        /// Gets or sets the type of this field.
        /// </summary>
        /// <remarks>
        ///     <para class="body">
        ///         The column type is used to determine how to treat values that are assigned to 
        ///         cells in the column as well as how to render them in the UI.
        ///     </para>
        /// </remarks>
        public override Type Type
        {
            get
            {
                Type type = null;
                // Any type other than string is taken as explicitly set and wins; string counts as
                // "not set", so the source field type and then DataType are consulted.
                if (base.Type != typeof( string ))
                    return base.Type;
                if (DataSourceField != null)
                    return DataSourceField.Type;
                // A DataType name that Type.GetType cannot resolve is ignored and the base type is
                // returned.
                if (!string.IsNullOrEmpty(DataType))
                    if ((type = Type.GetType(DataType)) != null)
                        return type;
                return base.Type;
            }
            set
            {
                base.Type = value;
            }
        }

        #endregion // Type

        #region TypeResolved
        /// <summary>
        /// Resolves the type of the field, consulting the data source schema when needed.
        /// </summary>
        internal Type TypeResolved
        {
            get
            {
                if (base.Type != typeof( string ))
                    return base.Type;
                if (DataSourceField != null)
                    return DataSourceField.Type;

                // Unlike Type, this returns the raw Type.GetType result, which is null when the
                // name cannot be resolved.
                if (!string.IsNullOrEmpty(this.DataType))
                    return Type.GetType(DataType);

                if (this.Grid != null)
                {
                    Infragistics.Web.UI.Framework.Data.DataFieldCollection schema = this.Grid.GetDataView().DataAdapter.Schema;

                    // When no schema exists yet, InitSchema builds one and the reference is read
                    // again so the new schema is used.
                    if (schema == null)
                    {
                        this.Grid.GetDataView().DataAdapter.InitSchema(new DataSourceSelectArguments());
                        schema = this.Grid.GetDataView().DataAdapter.Schema;
                    }
                    
                    if (schema != null)
                    {
                        // The second argument to Find is passed as true; the lookup is by
                        // DataFieldName, so it falls back to Key.
                        Infragistics.Web.UI.Framework.Data.DataField dataField = schema.Find(this.DataFieldName, true);
                        if (dataField != null)
                            return dataField.Type;
                    }
                }
                return base.Type;
            }
        }
        #endregion // TypeResolved

        #region AllowDBNulls
        /// <summary>
        /// Gets a value indicating whether the data field allows DBNulls values.
        /// </summary>
        /// <value>
        /// A value indicating whether the data field allows DBNull values
        /// </value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool AllowDBNulls
        {
            get
            {
                return null != this.DataSourceField && this.DataSourceField.AllowDBNull;
            }
        }

        #endregion // AllowDBNulls

        #region IsNullable
        /// <summary>
        /// Gets a value that determines whether the field is nullable.
        /// </summary>
        ///<value>
        /// Whether the field is nullable.
        ///</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override bool IsNullable
        {
            get
            {
                return base.IsNullable || this.AllowDBNulls;
            }
        }
        #endregion  //IsNullable

        #region CopyPropertiesTo
        /// <summary>
        /// Copies this field's properties to the given field
        /// </summary>
        /// <param name="field">The object to copy to</param>
        public override void CopyPropertiesTo(ControlDataField field)
        {
            CopyPropertiesTo(field, true); 
        }

        internal override void CopyPropertiesTo(ControlDataField field, bool track)
        {
            base.CopyPropertiesTo(field, track);
            BoundDataField bdf = field as BoundDataField;
            if (bdf != null)
            {
                bdf.DataFormatString = this.DataFormatString;
                bdf.DataFieldName = this.DataFieldName;
                // DataType is only assigned when it differs, so an unchanged value is not written
                // into the target's state.
                if (bdf.DataType != this.DataType)
                    bdf.DataType = this.DataType;
            }
        }
        #endregion

        #region SaveClientProperties

        /// <summary>
        /// Saves public, client-side properties.
        /// </summary>
        protected override void SaveClientProperties()
        {
            base.SaveClientProperties();

            WriteClientOnlyProperty("dfn", this.DataFieldName);
        }

        #endregion //SaveClientProperties

        #region FormatValue

        /// <summary>
        /// Formats the value of the specified object.
        /// </summary>
        /// <param name="value">The value.</param>
        public override string FormatValue(object value)
        {
            return this.FormatValue(value, true);
        }

        internal override string FormatValue(object value, bool htmlEncode)
        {
            // A non-null result from the base formatter is returned unchanged, skipping the
            // encoding and multiline steps below.
            string text = base.FormatValue(value, htmlEncode);
            if (text == null)
            {
                if (value != null)
                {
                    if (this.DataFormatString.Length > 0)
                    {
                        text = String.Format(this.DataFormatString, value);
                    }
                    else if (value is DateTime)
                    {
                        // Without a format string, dates use the short date pattern "d" of the
                        // current culture.
                        text = ((DateTime)value).ToString("d");
                    }
                    else if (value is byte[])
                    {
                        byte[] bytes = (byte[])value;
                        // Byte arrays become one hex literal, e.g. {0x0A, 0xFF} gives "0x0AFF".
                        text = "0x" + BitConverter.ToString(bytes).Replace("-", String.Empty);
                    }
                    else
                    {
                        text = value.ToString();
                    }
                }

                if (htmlEncode && this.HtmlEncode && text != null)
                {
                    text = HttpUtility.HtmlEncode(text);
                }

                // Runs after HTML encoding, so the inserted "<br />" tags stay as markup while the
                // cell text itself is encoded.
                if (this.EnableMultiline && text != null)
                {
                    text = text.Replace("\n", "<br />");
                }

                // When the final text equals value.ToString() the result is null, so callers can
                // use the raw value; date columns keep their text because "d" differs from
                // DateTime.ToString().
                if (text != null &&
                    value != null &&
                    this.Type != typeof(DateTime) &&
                    this.Type != typeof(Nullable<DateTime>) &&
                    text.Equals(value.ToString()))
                {
                    text = null;
                }
            }

            return text;
        }
        #endregion

        #region SaveViewState

        /// <summary>
        /// Saves any state that has been modified after the <see cref="M:System.Web.UI.WebControls.TableCell.TrackViewState"/> method is invoked.
        /// </summary>
        /// <returns>An object that contains the current view state of the <see cref="T:System.Web.UI.WebControls.TableCell"/> control.</returns>
        protected override object SaveViewState()
        {
            ArrayList state = new ArrayList();
            // Slot 0 holds base state and slot 1 the data field state; LoadViewState reads both by
            // index, so the order and count of two must stay fixed.
            state.Add(base.SaveViewState());
            if (Grid != null && Grid.EnableDataViewState)
            {
                state.Add(_dataField == null ? null : ((IStateManager)_dataField).SaveViewState());
            }
            else
            {
                // A null placeholder keeps the list at two entries even when data view state is
                // disabled.
                state.Add(null);
            }

            return state;
        }

        #endregion //SaveViewState

        #region LoadViewState

        /// <summary>
        /// Loads the state of the <see cref="T:System.Web.UI.WebControls.TableCell"/> server control that was saved by the <see cref="M:System.Web.UI.WebControls.TableCell.SaveViewState"/> method.
        /// </summary>
        /// <param name="state">An object that contains saved view state values for the control.</param>
        protected override void LoadViewState(object state)
        {
            ArrayList n = (ArrayList)state;

            base.LoadViewState(n[0]);
            // The data field is only restored when data view state is enabled on this request as
            // well; otherwise _dataField keeps its current value.
            if (n[1] != null && Grid != null && Grid.EnableDataViewState)
            {
                DataField df = new DataField();
                ((IStateManager)df).LoadViewState(n[1]);
                // Assigned through the property so the stored name and the twin field are updated
                // as well.
                this.DataSourceField = df;
            }
        }

        #endregion //LoadViewState
        #endregion //Base class overrides
    }

    /// <summary>
    /// Auto generates a DataItem object that is bound to the value of a specified data field. 
    /// </summary>
    public class AutoGeneratedDataField : BoundDataField
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AutoGeneratedDataField"/> class.
        /// </summary>
        public AutoGeneratedDataField()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AutoGeneratedDataField"/> class.
        /// </summary>
        /// <param name="trackViewState">if set to <c>true</c> the control tracks view state changes.</param>
        public AutoGeneratedDataField(bool trackViewState)
            : base(trackViewState)
        {
        }
    }
}
