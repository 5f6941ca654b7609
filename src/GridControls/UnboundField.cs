using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.Web.UI.GridControls;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// UnboundField lets declaratively create non-database-bound column. This typically has properties that are similar to BoundField, 
    /// which lets you specify the formatting, header caption, and so on.
    /// <para></para>
    /// DataType property specifies the expected type of the field. The form of the property must be 
    /// System.Type.GetType().AssemblyQualifiedName or Type.FullName, such as "System.Int32".
    /// <example>A markup example of the UnboundField. Contains a format string which is applied to the value when rendered.
    /// <code lang="ASPX/ASCX">
    ///     &lt;ig:UnboundField DataFormatString="Go {0}!" Key="unbound" Header-Text="First Letter"&gt;
    ///     &lt;/ig:UnboundField&gt;             
    /// </code>
    /// </example>
    /// </summary>
    public class UnboundField : FormattedGridField
    {
        #region ViewStateKeys
        /// <summary>
        /// View state key for DataType.
        /// </summary>
        private const string DATA_TYPE_ID = "UF0";

        #endregion ViewStateKeys
           
        #region Properties and Helpers

        #region DataType
        /// <summary>
        /// Specifies the data type of the data in the column associated with this data field. 
        /// </summary>
        [Editor("Infragistics.Web.UI.Design.DataTypeEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [DefaultValue("")]
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_BDF_P_DataType")]
        public virtual string DataType
        {
            get
            {
                return this.GetValue<string>(DATA_TYPE_ID, string.Empty);
            }
            set
            {
                // After the value is stored, it is sent to the grid's internal or built copy of
                // this column and to the matching unbound data field, so that they all agree.
                this.SetValue(DATA_TYPE_ID, value);

                if (this.Grid != null)
                {
                    UnboundField fld = null;

                    if (this.Grid.HasColumnsInternal && this.Grid.ColumnsContains(this))
                        fld = this.Grid.FindInternalColumn(this.Key) as UnboundField;
                    else if (this.Grid.Columns.Contains(this) && this.Grid.Fields.Count > 0)
                        fld = this.Grid.Fields.FromKey(this.Key) as UnboundField;

                    // The copy's DataType setter also sends the value on; the Grid being non-null
                    // keeps that path guarded.
                    if (fld != null)
                        fld.DataType = value;

                    if (this.Grid.UnboundFields[this.Key] != null)
                    {
                        this.Grid.UnboundFields[this.Key].Type = this.Type;
                    }
                }
            }
        }

        /// <summary>
        /// Gets/Sets the Type of the column as a System.Type.         
        /// </summary>
        public override Type Type
        {
            get
            {
                Type retVal = null;
                // A DataType name that cannot be resolved, such as an unloaded assembly, falls
                // back to the base Type instead of failing.
                if(!String.IsNullOrEmpty(this.DataType))
					if((retVal = Type.GetType(this.DataType)) != null)
						return retVal;

                return base.Type;
            }
            set
            {
                // Stores the FullName, which Type.GetType resolves only for types in mscorlib or
                // the calling assembly; the base Type is set as a fallback. A null value throws
                // here.
                this.DataType = value.FullName;
                base.Type = value;
            }
        }
        #endregion DataType

        #endregion Properties and Helpers

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the UnboundField class.
        /// </summary>
        public UnboundField()
            : base()
        {
        }
        #endregion // Constructor

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the UnboundField class.
        /// </summary>
        /// <param name="trackViewState">A bool indicating whether viewstate is to be tracked.</param>
        public UnboundField(bool trackViewState)
            : base(trackViewState)
        {
        } 
        #endregion // Constructors

        #region Methods

        #region CopyPropertiesTo

        /// <summary>
        /// Copies the properties of the instance to the specified field.
        /// </summary>
        /// <param name="field">ControlDataField</param>
        public override void CopyPropertiesTo(ControlDataField field)
        {
            this.CopyPropertiesTo(field, true);
        }

        internal override void CopyPropertiesTo(ControlDataField field, bool track)
        {
            base.CopyPropertiesTo(field, track);
            UnboundField fld = field as UnboundField;
            if (fld != null)
            {
                fld.DataType = this.DataType;
            }
            
        }
        #endregion CopyPropertiesTo

        protected override void SaveClientProperties()
        {
            base.SaveClientProperties();
            // Nothing special here - type is saved by the super class.
        }

        #region FormatValue
        /// <summary>
        /// Gets the formatted value based on the settings of the <see cref="GridField"/>.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public override string FormatValue(object value)
        {
            // The own formatting runs only when the base class gives null.
            string val = base.FormatValue(value);
            if (val == null)
            {

                if (value != null)
                {
                    if (this.DataFormatString.Length > 0)
                    {
                        // For example, with the format "Go {0}!" and the value "x" the result is
                        // "Go x!". A malformed format string throws FormatException.
                        val = string.Format(this.DataFormatString, value);
                    }
                    else
                    {
                        // Dates without a format string use the short date pattern of the current
                        // culture.
                        if (value is DateTime)
                            val = ((DateTime)value).ToString("d");
                        else
                            val = value.ToString();
                    }
                }
                if (this.HtmlEncode && val != null)
                    val = HttpUtility.HtmlEncode(val);
                if (this.EnableMultiline && val != null)
                    val = val.Replace("\n", "<br />");
                // see PRJ 24601. 
                if (val != null && value != null && this.Type != typeof(DateTime)
						&& this.Type != typeof(DateTime?) && val.Equals( value.ToString()  ) )
                {
                    val = null;
                }
            }
            return val;
        }

        /// <summary>
        /// Like the public overload, but encoding applies only when the caller and HtmlEncode both
        /// allow it.
        /// </summary>
        internal override string FormatValue(object value, bool htmlEncode)
        {
            string val = base.FormatValue(value, htmlEncode);
            if (val == null)
            {
                if (value != null)
                {
                    if (this.DataFormatString.Length > 0)
                    {
                        val = string.Format(this.DataFormatString, value);
                    }
                    else
                    {
                        if (value is DateTime)
                            val = ((DateTime)value).ToString("d");
                        else
                            val = value.ToString();
                    }
                }
                
                if (htmlEncode && this.HtmlEncode && val != null)
                    val = HttpUtility.HtmlEncode(val);
                if (this.EnableMultiline && val != null)
                    val = val.Replace("\n", "<br />");
                // see PRJ 24601.
                if (val != null && value != null && this.Type != typeof(DateTime)
						&& this.Type != typeof(DateTime?) && val.Equals(value.ToString()))
                {
                    val = null;
                }
            }
            return val;
        }
        #endregion FormatValue

        #endregion // Methods
    }
}
