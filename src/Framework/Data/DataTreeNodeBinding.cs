using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Configuration;

namespace Infragistics.Web.UI.Framework.Data
{
	/// <summary>
	/// Holds the field names and format strings for node binding in view state, so they persist
	/// across postbacks like other control state.
	/// </summary>
	public class DataTreeNodeBinding : DataBinding {
		#region Private Members
		private const string	NODE_NAV_URL_VIEWSTATE_KEY			= "node_navigate";
		private const string	NODE_TARGET_VIEWSTATE_KEY			= "node_target";
		private const string	NODE_TOOLTIP_VIEWSTATE_KEY			= "node_tooltip";
		private const string	NODE_TEXT_VIEWSTATE_KEY				= "node_text";
		private const string	NODE_IMAGE_VIEWSTATE_KEY			= "node_image";
		private const string	NODE_VALUE_VIEWSTATE_KEY			= "node_value";
        private const string    NODE_TEXT_FORMAT_STRING_KEY         = "node_textformat";
        private const string    NODE_NAVIGATEURL_FORMAT_STRING_KEY  = "node_navigateformat";
		private StateBag		_lookups							= null;
		#endregion //Private Members
		#region Public Properties

		/// <summary>
		/// Gets or sets the <see cref="Infragistics.Web.UI.Framework.Data.DataBinding.KeyField"/> that will be used determine the first field when
		/// simple binding.  This is not used for hierarchical binding.  Defaults to the "ID" field.
		/// </summary>
		[
		LocalizedDescription("WebBinding_KeyField"),
		DefaultValue(""),
		LocalizedCategory("LC_Data"),
		TypeConverter(typeof(System.Web.UI.Design.DataSourceViewSchemaConverter))
		]
        public override string KeyField
		{
			get
			{
                // The getter reads the raw view-state entry and can return null when the key has
                // never been set, even though the setter never stores null.
                return (string)this.ViewState[DATABINDING_KEYFIELD_KEY];
            }
			set
			{
				// validation
				if (value == null)
                    value = string.Empty;

				// A null value is turned into an empty string before it is stored, so callers can
				// clear the field by setting null.
				base.KeyField = value;
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="DataBinding.DataMember"/> 
		/// when binding to multi-member tablular structures.  This
		/// property can be used to specify the binding for children
		/// taken from the specific from <see cref="DataBinding.DataSource"/> or
		/// <see cref="DataBinding.DataSourceID"/> marked by the previous <see cref="ColumnInfo"/> entry.
		/// </summary>
		[ 
		LocalizedDescription("WebBinding_DataMember"),
		DefaultValue(""),
		LocalizedCategory("LC_Data")
		]
        public override string DataMember
		{
			get
			{
                return (string)this.ViewState[DATABINDING_DATAMEMBER_KEY];
            }
			set
			{
				// validation
				if (value == null)
                    value = string.Empty;

				base.DataMember = value;
			}
		}

		/// <summary>
		///     Gets or sets the name of the field (if any) 
		///     in the DataSource that provides the navigate URL value 
		///     for the binding.
		/// </summary>
		[
		LocalizedDescription("LD_NIB_P_NavigateUrlFields"),
		DefaultValue(""),
		LocalizedCategory("LC_Data"),
		TypeConverter(typeof(System.Web.UI.Design.DataSourceViewSchemaConverter))
		]
		public string NavigateUrlFields
		{
			get
			{
                // Unlike KeyField and DataMember, this and the other field setters store null as
                // is, so their getters return null both when the value was never set and when null
                // was assigned.
                return (string)this.ViewState[NODE_NAV_URL_VIEWSTATE_KEY];
            }
			set
			{
				this.ViewState[NODE_NAV_URL_VIEWSTATE_KEY] = value;
			}
		}

		/// <summary>
		///	Gets or sets the name of the field (if any) 
		///	in the DataSource that provides the target value 
		///	for the binding.
		/// </summary>
		[
		LocalizedDescription("LD_NIB_P_TargetField"),
		DefaultValue(""),
		LocalizedCategory("LC_Data"),
		TypeConverter(typeof(System.Web.UI.Design.DataSourceViewSchemaConverter))
		]
		public string TargetField 
		{
			get 
			{
                return (string)this.ViewState[NODE_TARGET_VIEWSTATE_KEY];
            }
			set 
			{
				this.ViewState[NODE_TARGET_VIEWSTATE_KEY] = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of the field
		///	in the DataSource that provides the tooltipValues (if any)
		///	for the binding.  
		/// </summary>
		[
		LocalizedDescription("LD_NIB_P_ToolTipField"),
		DefaultValue(""),
		LocalizedCategory("LC_Data"),
		TypeConverter(typeof(System.Web.UI.Design.DataSourceViewSchemaConverter))
		]
        public string ToolTipField
		{
			get
			{
                return (string)this.ViewState[NODE_TOOLTIP_VIEWSTATE_KEY];
            }
			set
			{
				this.ViewState[NODE_TOOLTIP_VIEWSTATE_KEY] = value;
			}
		}
		
		/// <summary>
		///	Gets or sets the name of the field (if any) 
		///	in the DataSource that provides the text value 
		///	for the binding.
		/// </summary>
		[ 
		LocalizedDescription("LD_NIB_P_TextField"),
		DefaultValue(""),
		LocalizedCategory("LC_Data"),
		TypeConverter(typeof(System.Web.UI.Design.DataSourceViewSchemaConverter))
		]
		public string TextField 
		{
			get 
			{
                return (string)this.ViewState[NODE_TEXT_VIEWSTATE_KEY];
            }
			set 
			{
				this.ViewState[NODE_TEXT_VIEWSTATE_KEY] = value;
			}
		}

		/// <summary>
		///	Provides the format to use when the text value from the
		///	DataSource is set.
		///	<P>
		///	This parameter is provided to easily set display formats using
		///	the standard format strings
		///	</P>
		/// </summary>
		[
		LocalizedDescription("LD_NIB_P_TextFormatString"),
		DefaultValue(""),
		LocalizedCategory("LC_Data")
		]
		public string TextFormatString 
		{
			get 
			{
                return (string)this.ViewState[NODE_TEXT_FORMAT_STRING_KEY];
            }
			set 
			{
				this.ViewState[NODE_TEXT_FORMAT_STRING_KEY] = value;
			}
		}

		/// <summary>
		///     Gets or sets the name of the field (if any) 
		///     in the DataSource that provides the image URL value
		///     for the binding.
		/// </summary>
		[
		LocalizedDescription("LD_WEB_NIB_ImageUrlField"),
		DefaultValue(""),
		LocalizedCategory("LC_Data"),
		TypeConverter(typeof(System.Web.UI.Design.DataSourceViewSchemaConverter))
		]
		public string ImageUrlField
		{
			get
			{
                return (string)this.ViewState[NODE_IMAGE_VIEWSTATE_KEY];
            }
			set
			{
				this.ViewState[NODE_IMAGE_VIEWSTATE_KEY] = value;
			}
		}

		/// <summary>
		///     Gets or sets the optional format specifier when setting the 
		///    <see cref="NavigateUrl"/> of the navigational connection during binding.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		///     This allows an <see cref="NavigateUrl"/> to be pre-formatted with respective 
		///     specifiers supported by the <see cref="string.Format(System.IFormatProvider,string,object[])">
		///     Format</see> function. The string that results will be assigned to the 
		///     <see cref="NavigateUrl"/>.
		/// </para>
		/// </remarks>
		[
		LocalizedCategory("LC_Data"),
		DefaultValue(""),
		LocalizedDescription("LD_NIB_P_NavigateUrlFormatString")
		]
		public string	NavigateUrlFormatString {
			get {
                return (string)this.ViewState[NODE_NAVIGATEURL_FORMAT_STRING_KEY];
            }
			set {
				this.ViewState[NODE_NAVIGATEURL_FORMAT_STRING_KEY] = value;
			}
		}

		/// <summary>
		///     Gets or sets the name of the field (if any) 
		///     in the DataSource that provides the value property value
		///     for the binding.
		/// </summary>
		[
		LocalizedDescription("LD_NIB_P_ValueField"),
		DefaultValue(""),
		LocalizedCategory("LC_Data"),
		TypeConverter(typeof(System.Web.UI.Design.DataSourceViewSchemaConverter))
		]
		public string ValueField
		{
			get 
			{
				return (string)ViewState[NODE_VALUE_VIEWSTATE_KEY];
			}
			set 
			{
				ViewState[NODE_VALUE_VIEWSTATE_KEY] = value;
			}
		}

		/// <summary>
		/// Gets or sets the default subhead text
		/// when the underlying text value is <see cref="System.DBNull"/> or the <see cref="DataBinding.DataSource"/> is empty.
		/// </summary>
		[
		LocalizedDescription("LD_NIB_P_DefaultText"),
		DefaultValue(""),
		LocalizedCategory("LC_Data")
		]
		public string	DefaultText {
			get {
                // Uses a literal key rather than one of the constants above; renaming it would
                // drop values already saved in view state.
                return (string)this.ViewState["DefaultText"];
            }
			set {
				this.ViewState["DefaultText"] = value;
			}
		}

		#endregion //Public Properties 

		#region Internal Properties
		
        /// <summary>
        /// Created on first use; the StateBag is constructed with ignoreCase set, so its keys match
        /// regardless of letter case.
        /// </summary>
        internal StateBag LookupTable {
			get {
				if (_lookups == null) {
					_lookups = new StateBag(true);
				}
				return _lookups;
			}
		}		
		#endregion

		public DataTreeNodeBinding() : base() {	
		}
	}
}
