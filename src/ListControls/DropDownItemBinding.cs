using System;
using System.ComponentModel;
using System.Web.UI;
using Infragistics.Web.UI.Framework.Data;

namespace Infragistics.Web.UI.ListControls 
{
	/// <summary>
	/// Used in order to bind data to items in a <see cref="Infragistics.Web.UI.ListControls.WebDropDown"/>
	/// </summary>
	public class DropDownItemBinding : ListItemBinding
	{
		private const string TEXT	= "dd_b1";
		private const string VALUE	= "dd_b2";

		private WebDropDown _dropDown;

		private PropertyDescriptor _textDescriptor;
		private PropertyDescriptor _valueDescriptor;

		/// <summary>
		/// Initializes a new instance of the DropDownItemBinding class.
		/// </summary>
		public DropDownItemBinding(WebDropDown control)
		{
			_dropDown = control;
		}

		/// <summary>
		/// Property. Returns or sets the property to bind to <seealso cref="Infragistics.Web.UI.ListControls.DropDownItem.Text"/>.
		/// </summary>
		[DefaultValue("")]
		[TypeConverter("System.Web.UI.Design.DataSourceViewSchemaConverter, System.Design, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[LocalizedDescription("LD_P_TextField")]
        [NotifyParentProperty(true)]
		public string TextField { get { return GetValue(TEXT, string.Empty); } set { SetValue(TEXT, value); } }

		/// <summary>
		/// Property. Returns or sets the property to bind to <seealso cref="Infragistics.Web.UI.ListControls.DropDownItem.Value"/>.
		/// </summary>
		[TypeConverter("System.Web.UI.Design.DataSourceViewSchemaConverter, System.Design, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[LocalizedDescription("LD_P_ValueField")]
        [NotifyParentProperty(true)]
		[DefaultValue("")]
		public string ValueField { get { return GetValue(VALUE, string.Empty); } set { SetValue(VALUE, value); } }


		protected override void PreBind( PropertyDescriptorCollection descriptors )
		{
			base.PreBind( descriptors );

            // An empty field falls back to the drop-down's own TextField or ValueField. The
            // fallback is written into this binding, so later binds reuse it.
            if (TextField.Equals(string.Empty))
                TextField = this._dropDown.TextField;
            if (ValueField.Equals(string.Empty))
                ValueField = this._dropDown.ValueField;

      		// A field name that matches no property leaves the descriptor null, and BindValue then
      		// takes the fallback branches.
      		if ( !string.IsNullOrEmpty(TextField) ) _textDescriptor = descriptors.Find( TextField, true );
            if ( !string.IsNullOrEmpty(ValueField) ) _valueDescriptor = descriptors.Find(ValueField, true);
		}

		protected override void BindValue( IDataObject webObject, object value )
		{
			base.BindValue( webObject, value );
			DropDownItem item = ( DropDownItem ) webObject;

			// A null field value becomes an empty string.
			if ( _textDescriptor != null ) item.Text = Convert.ToString( _textDescriptor.GetValue( value ) );
            // When only the text field resolves, the value copies the text. When neither resolves,
            // the whole data item's ToString becomes the text and the value is left as it is.
            if ( _valueDescriptor != null ) 
                item.Value = Convert.ToString( _valueDescriptor.GetValue( value ) );
            else if ( _valueDescriptor == null && _textDescriptor != null )
                item.Value = item.Text;
			else if ( _textDescriptor == null )
                item.Text = value.ToString();
		}
	}
}
