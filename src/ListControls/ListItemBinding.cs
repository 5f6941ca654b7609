using System;
using System.ComponentModel;
using System.Globalization;
using System.Collections;
using System.Web.UI;
using System.ComponentModel.Design;

using Infragistics.Web.UI.Framework.Data;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.ListControls 
{
	/// <summary>
	/// Used in order to bind/not bind a given member to the node members
	/// </summary>
	public class ListItemBinding : Infragistics.Web.UI.Framework.Data.DataBinding
	{
        #region Staticts

        /// <summary>
        /// Lowercase "n" keys and uppercase "N" keys are different slots, because the keys are case
        /// sensitive.
        /// </summary>
        private const string NAVIGATEURLFORMATSTRING        = "n1";
		private const string NAVIGATEURL                    = "n2";
		private const string TARGET                         = "n3";
        private const string KEYTAG                         = "n4";
        private const string FORMATSTRING                   = "n5"; 
        private const string TOOLTIP                        = "N12";
        private const string ENABLED                        = "N13";
        private const string VISIBLE                        = "N14";
        private const string ACCESSKEY                      = "N15";
        #endregion
 
        private PropertyDescriptor _targetDescriptor;
  		private PropertyDescriptor _toolTipDescriptor;
        private PropertyDescriptor _keyDescriptor;
        private ArrayList _navigateUrlDescriptors;

        /// <summary>
        /// This property is not used by ListItemBinding, returns iqual empty string, does nothing
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Never )]
        [Browsable( false )] 
        public new string DataMember
        {
            // Hides the base DataMember: reads always give empty and writes are dropped, so
            // nothing is stored for it.
            get { return string.Empty; }
            set {}
        }

        /// <summary>
        /// This property is not used by ListItemBinding, returns iqual -1, does nothing
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Never )]
        [Browsable( false )]
        public new int Depth
        {
            get { return -1; }
            set { }
        }

        /// <summary>
        /// Returns or sets the format string used to display the <seealso cref="NavigateUrlFields"/> 
        /// </summary>
        /// <remarks>
        ///		<para>
        ///		The string format of the NavigateUrl is a string that specifies how to display text. 
        ///		It can contain two placeholders, the first of which (which is {0}) displays the text created by the 
        ///		<seealso cref="NavigateUrlFields"/> operation.
        ///		</para>
        ///		<para class="body">
        ///		The {0} placeholder, which specifies the position in the string where the first value of the retrieved
        ///		<seealso cref="NavigateUrlFields"/> collection should appear.
        ///		</para>
        /// </remarks>
        [LocalizedDescription("LD_P_NavigateUrlFormatString")]
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        public string NavigateUrlFormatString { get { return GetValue(NAVIGATEURLFORMATSTRING, string.Empty); } set { SetValue(NAVIGATEURLFORMATSTRING, value); } }


        /// <summary>
        /// Returns or sets the property to bind to NavigateUrl.
        /// </summary>
        /// <remarks>
        ///		<para>
        ///		NaviateUrl specifies a comma-separated list of fields from a data source to use to bind
        ///     to the <seealso cref="Infragistics.Web.UI.ListControls.ListItem.NavigateUrl"/> property in a <seealso cref="Infragistics.Web.UI.ListControls.ListItemBinding"/> control.
        ///		</para>
        ///		<para class="body">
        ///		Specify as many fields as you want to display in the output text by separating each field name with 
        ///		a comma. For example, if you want to display a file name and a path from a database on an element, 
        ///		you could specify two fields.
        ///		</para>	
        ///		<para class="body">
        ///		The<seealso cref="NavigateUrlFormatString"/> property allows you to specify a custom display format string.
        /// 	</para>
        /// </remarks>
        [LocalizedDescription("LD_P_NavigateUrlField")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [TypeConverter("System.Web.UI.Design.DataSourceViewSchemaConverter, System.Design, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public string NavigateUrlFields { get { return GetValue(NAVIGATEURL, string.Empty); } set { SetValue(NAVIGATEURL, value); } }

  
        /// <summary>
        /// Returns or sets the property to bind to <seealso cref="Infragistics.Web.UI.ListControls.ListItem.Target"/>.
        /// </summary>
		[NotifyParentProperty(true)]
		[TypeConverter("System.Web.UI.Design.DataSourceViewSchemaConverter, System.Design, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [LocalizedDescription("LD_P_TargetField")]
        [DefaultValue("")]
        public string TargetField{ get { return GetValue(TARGET, string.Empty); } set { SetValue(TARGET, value); } }


        /// <summary>
        /// Returns or sets the property to bind to <seealso cref="Infragistics.Web.UI.ListControls.ListItem.ToolTip" />.
        /// </summary>
        [TypeConverter("System.Web.UI.Design.DataSourceViewSchemaConverter, System.Design, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [LocalizedDescription("LD_P_ToolTipField")]
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        public string ToolTipField { get { return GetValue(TOOLTIP, string.Empty); } set { SetValue(TOOLTIP, value); } }
        /// <summary>
        /// Returns or sets the property to bind to <seealso cref="Infragistics.Web.UI.ListControls.ListItem.Key" />.
        /// </summary>
        [DefaultValue("")]
        [LocalizedDescription("LD_P_KeyField")]
        [NotifyParentProperty(true)]
        [TypeConverter("System.Web.UI.Design.DataSourceViewSchemaConverter, System.Design, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public string KeyField { get { return GetValue(KEYTAG, string.Empty); } set { SetValue(KEYTAG, value); } }
        protected override void PreBind( PropertyDescriptorCollection descriptors )
		{
			// Lookups ignore case. An unknown field name gives null, and that property is then
			// skipped when binding.
			if ( !string.IsNullOrEmpty(TargetField) ) _targetDescriptor = descriptors.Find( TargetField, true );
			if ( !string.IsNullOrEmpty(ToolTipField) ) _toolTipDescriptor = descriptors.Find(ToolTipField, true);
            if ( !string.IsNullOrEmpty(KeyField) ) _keyDescriptor = descriptors.Find(KeyField, true);

            // An empty NavigateUrlFields still splits into one empty entry, so the list is always
            // created; the entry finds no descriptor and is dropped.
            string[] urls = NavigateUrlFields.Split(',');

			if ( urls.Length > 0 ) 
			{
				// Names are not trimmed, so "Path, File" looks up " File" with its leading space
				// and may not match.
				_navigateUrlDescriptors = new ArrayList( 2 );

				foreach( string navUrl in urls )
				{
					PropertyDescriptor descriptor = descriptors.Find( navUrl, true );
					if ( descriptor != null ) _navigateUrlDescriptors.Add( descriptor );
				}
			}

        }


		protected override void BindValue( IDataObject webObject, object value )
		{
			ListItem item = (ListItem)webObject;

			// Target, tooltip and key are cast straight to string, so a non-string field value
			// throws InvalidCastException.
			if ( _targetDescriptor != null ) item.Target = (string)_targetDescriptor.GetValue( value );
            if (_toolTipDescriptor != null) item.ToolTip = (string)_toolTipDescriptor.GetValue(value);
            if (_keyDescriptor != null) item.Key = (string)_keyDescriptor.GetValue(value);

            if (_navigateUrlDescriptors != null)
			{
				ArrayList navUrlValues = new ArrayList( 2 );
				foreach( PropertyDescriptor descriptor in _navigateUrlDescriptors ) navUrlValues.Add( descriptor.GetValue( value ) );

				// With a format string every collected value is passed positionally, for example
				// format "{0}/{1}" with values "docs" and "a.htm" gives "docs/a.htm".
				if ( !string.IsNullOrEmpty(NavigateUrlFormatString) )
					item.NavigateUrl = string.Format(CultureInfo.CurrentCulture, NavigateUrlFormatString, navUrlValues.ToArray() );
				else 
				{
					// With no format string the URL is set only from a single string value;
					// several fields or a non-string value leave NavigateUrl unchanged.
					if ( navUrlValues.Count == 1 && navUrlValues[0] is string ) item.NavigateUrl = (string)navUrlValues[0];
				}
			}
		}


		public override string ToString()
		{
			return string.Empty;
		}
	}
}
