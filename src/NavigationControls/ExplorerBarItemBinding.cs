using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using Infragistics.Web.UI.Framework.Data;
using Infragistics.Web.UI.NavigationControls;
using System.Web.SessionState;
using System.Web.Configuration;

namespace Infragistics.Web.UI.NavigationControls {
    /// <summary>
    /// Thin wrapper over a DataTreeNodeBinding: every field property reads and writes the wrapped
    /// binding, so this class holds no binding state of its own.
    /// </summary>
    public class ExplorerBarItemBinding : Infragistics.Web.UI.Framework.Data.DataBinding {
        #region Private Members
        /// <summary>
        /// Set in the constructor and replaced by the explicit conversion from DataTreeNodeBinding,
        /// which can pass null; the private property below covers that case.
        /// </summary>
        private DataTreeNodeBinding _binding;

        public ExplorerBarItemBinding() {
            _binding = new DataTreeNodeBinding();
        }
        #endregion //Private Members

        #region Private Properties
        /// <summary>
        /// Never returns null: a null wrapped binding, for instance one set by the explicit
        /// conversion from null, is replaced by a fresh empty one on first access.
        /// </summary>
        private DataTreeNodeBinding DataTreeNodeBinding {
            get {
                if (_binding == null)
                    _binding = new DataTreeNodeBinding();
                return _binding;
            }
        }
        #endregion //Private Properties

        #region Public Properties

        /// <summary>
        ///     Gets or sets the name of the field (if any) 
        ///     in the DataSource that provides the navigate URL value 
        ///     for the binding.
        /// </summary>
        [LocalizedDescription("LD_NIB_P_NavigateUrlFields")]
        [DefaultValue("")]
        [LocalizedCategory("LC_Data")]
        [TypeConverter(typeof(System.Web.UI.Design.DataSourceViewSchemaConverter))]
        public string NavigateUrlField {
            // The singular property name maps onto the plural NavigateUrlFields of the wrapped
            // binding; both names refer to the same view-state entry.
            get { return DataTreeNodeBinding.NavigateUrlFields; }
            set { DataTreeNodeBinding.NavigateUrlFields = value; }
        }

        /// <summary>
        ///	Gets or sets the name of the field (if any) 
        ///	in the DataSource that provides the target value 
        ///	for the binding.
        /// </summary>
        [LocalizedDescription("LD_NIB_P_TargetField")]
        [DefaultValue("")]
        [LocalizedCategory("LC_Data")]
        [TypeConverter(typeof(System.Web.UI.Design.DataSourceViewSchemaConverter))]
        public string TargetField {
            get { return DataTreeNodeBinding.TargetField; }
            set { DataTreeNodeBinding.TargetField = value; }
        }
        /// <summary>
        ///	Gets or sets the name of the field (if any) 
        ///	in the DataSource that provides the text value 
        ///	for the binding.
        /// </summary>
        [LocalizedDescription("LD_NIB_P_TextField")]
        [DefaultValue("")]
        [LocalizedCategory("LC_Data")]
        [TypeConverter(typeof(System.Web.UI.Design.DataSourceViewSchemaConverter))]
        public string TextField {
            get { return DataTreeNodeBinding.TextField; }
            set { DataTreeNodeBinding.TextField = value; }
        }
        /// <summary>
        ///	Provides the format to use when the text value from the
        ///	DataSource is set.
        ///	<P>
        ///	This parameter is provided to easily set display formats using
        ///	the standard format strings
        ///	</P>
        /// </summary>
        [LocalizedDescription("LD_NIB_P_TextFormatString")]
        [DefaultValue("")]
        [LocalizedCategory("LC_Data")]
        public string TextFormatString {
            get { return DataTreeNodeBinding.TextFormatString; }
            set { DataTreeNodeBinding.TextFormatString = value; }
        }
        /// <summary>
        ///     Gets or sets the name of the field
        ///     in the DataSource that provides the tooltipValues (if any)
        ///     for the binding.  
        /// </summary>
        [LocalizedDescription("LD_NIB_P_ToolTipField")]
        [DefaultValue("")]
        [LocalizedCategory("LC_Data")]
        [TypeConverter(typeof(System.Web.UI.Design.DataSourceViewSchemaConverter))]
        public string ToolTipField {
            get { return DataTreeNodeBinding.ToolTipField; }
            set { DataTreeNodeBinding.ToolTipField = value; }
        }
        /// <summary>
        /// Gets or sets the <see cref="Infragistics.Web.UI.Framework.Data.DataBinding.KeyField"/> that will be used determine the first field when
        /// simple binding.  This is not used for hierarchical binding.  Defaults to the "ID" field.
        /// </summary>
        [LocalizedDescription("WebBinding_KeyField")]
        [DefaultValue("")]
        [LocalizedCategory("LC_Data")]
        [TypeConverter(typeof(System.Web.UI.Design.DataSourceViewSchemaConverter))]
        public override string KeyField {
            // Overrides the base key field so that the value lives in the wrapped binding rather
            // than in this object, keeping both views of the binding in step.
            get { return DataTreeNodeBinding.KeyField; }
            set { DataTreeNodeBinding.KeyField = value; }
        }
        /// <summary>
        ///     Gets or sets the name of the field (if any) 
        ///     in the DataSource that provides the image URL value
        ///     for the binding.
        /// </summary>
        [LocalizedDescription("LD_WEB_NIB_ImageUrlField")]
        [DefaultValue("")]
        [LocalizedCategory("LC_Data")]
        [TypeConverter(typeof(System.Web.UI.Design.DataSourceViewSchemaConverter))]
        public string ImageUrlField {
            get { return DataTreeNodeBinding.ImageUrlField; }
            set { DataTreeNodeBinding.ImageUrlField = value; }
        }
        /// <summary>
        /// Gets or sets the <see cref="DataBinding.DataMember"/> 
        /// when binding to multi-member tablular structures.  This
        /// property can be used to specify the binding for children
        /// taken from the specific from <see cref="DataBinding.DataSource"/> or
        /// <see cref="DataBinding.DataSourceID"/> marked by the previous <see cref="DataControlBase.ColumnInfo"/> entry.
        /// </summary>
        [LocalizedDescription("WebBinding_DataMember")]
        [DefaultValue("")]
        [LocalizedCategory("LC_Data")]
        public override string DataMember {
            // As with KeyField, the data member is kept in the wrapped binding; a null value is
            // stored there as an empty string.
            get { return DataTreeNodeBinding.DataMember; }
            set { DataTreeNodeBinding.DataMember = value; }
        }
        /// <summary>
        ///     Gets or sets the optional format specifier when setting the 
        ///    <see cref="DataTreeNodeBinding.NavigateUrl"/> of the navigational connection during binding.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        ///     This allows an <see cref="DataTreeNodeBinding.NavigateUrl"/> to be pre-formatted with respective 
        ///     specifiers supported by the <see cref="string.Format(System.IFormatProvider,string,object[])">
        ///     Format</see> function. The string that results will be assigned to the 
        ///     <see cref="DataTreeNodeBinding.NavigateUrl"/>.
        /// </para>
        /// </remarks>
        [LocalizedCategory("LC_Data")]
        [DefaultValue("")]
        [LocalizedDescription("LD_NIB_P_NavigateUrlFormatString")]
        public string NavigateUrlFormatString {
            get {
                return DataTreeNodeBinding.NavigateUrlFormatString;
            }
            set {
                DataTreeNodeBinding.NavigateUrlFormatString = value;
            }
        }
        /// <summary>
        ///     Gets or sets the name of the field (if any) 
        ///     in the DataSource that provides the value property value
        ///     for the binding.
        /// </summary>
        [LocalizedDescription("LD_NIB_P_ValueField")]
        [DefaultValue("")]
        [LocalizedCategory("LC_Data")]
        [TypeConverter(typeof(System.Web.UI.Design.DataSourceViewSchemaConverter))]
        public string ValueField {
            get { return DataTreeNodeBinding.ValueField; }
            set { DataTreeNodeBinding.ValueField = value; }
        }
        /// <summary>
        /// Gets or sets the default subhead text
        /// when the underlying text value is <see cref="System.DBNull"/> or the <see cref="DataBinding.DataSource"/> is empty.
        /// </summary>
        [LocalizedDescription("LD_NIB_P_DefaultText")]
        [DefaultValue("")]
        [LocalizedCategory("LC_Data")]
        public string DefaultText {
            get { return DataTreeNodeBinding.DefaultText; }
            set { DataTreeNodeBinding.DefaultText = value; }
        }
        #endregion //Public Properties

        #region Type Converters        

        /// <summary>
        /// Wraps the given binding without copying it, so later changes through either object are
        /// seen by the other.
        /// </summary>
        public static explicit operator ExplorerBarItemBinding(DataTreeNodeBinding nodeBinding) {
            // Object initializer runs after the constructor, so the binding created there is
            // discarded and replaced by the one passed in.
            return new ExplorerBarItemBinding() { _binding = nodeBinding };
        }

        /// <summary>
        /// Goes through the private property, so a wrapper around a null binding yields a new empty
        /// binding instead of null.
        /// </summary>
        public static explicit operator DataTreeNodeBinding(ExplorerBarItemBinding binding) {
            return binding.DataTreeNodeBinding;
        }

        #endregion Type Converters

    }
} 
