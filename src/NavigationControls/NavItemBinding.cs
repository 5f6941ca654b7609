using System;
using System.ComponentModel;
using System.Globalization;
using System.Web.UI;

using Infragistics.Web.UI;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.Data;

namespace Infragistics.Web.UI.NavigationControls
{
	/// <summary>
	/// Binds the fields of a data record to the text, value, key, url, target and tool tip of a
	/// navigation item.
	/// </summary>
	public class NavItemBinding : Infragistics.Web.UI.Framework.Data.DataBinding
	{
		#region Members

		/// <summary>
		/// Keys under which the field names and formats are stored in the binding's state.
		/// </summary>
		private const string TextFieldID = "nib1";
		private const string ValueFieldID = "nib2";
		private const string NavigateUrlFieldsID = "nib3";
		private const string TargetFieldID = "nib4";
		private const string ToolTipFieldID = "nib5";
		private const string TextFormatStringID = "nib6";
		private const string NavigateUrlFormatStringID = "nib7";
		private const string DefaultTextID = "nib8";

		/// <summary>
		/// The text field that names the node itself rather than one of its fields; a binding
		/// without a text field does the same.
		/// </summary>
		private const string NameField = "#Name";

		private HierarchicalDataBoundControlMain _control;

		private PropertyDescriptor _textDescriptor;
		private PropertyDescriptor _valueDescriptor;
		private PropertyDescriptor _keyDescriptor;
		private PropertyDescriptor _targetDescriptor;
		private PropertyDescriptor _toolTipDescriptor;
		private PropertyDescriptor[] _navigateUrlDescriptors;

		#endregion //Members

		#region Constructor

		/// <summary>
		/// Initializes a new instance of NavItemBinding.
		/// </summary>
		public NavItemBinding()
		{
		}

		/// <summary>
		/// Initializes a new instance of NavItemBinding for the given control.
		/// </summary>
		public NavItemBinding(HierarchicalDataBoundControlMain control)
		{
			_control = control;
		}

		#endregion //Constructor

		#region Properties

		/// <summary>
		/// Gets/sets the field that provides the text of the item.
		/// </summary>
		[DefaultValue("")]
		[LocalizedDescription("LD_NIB_P_TextField")]
		[TypeConverter("System.Web.UI.Design.DataSourceViewSchemaConverter, System.Design, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		public string TextField
		{
			get { return this.GetValue(TextFieldID, String.Empty); }
			set { this.SetValue(TextFieldID, value); }
		}

		/// <summary>
		/// Gets/sets the field that provides the value of the item.
		/// </summary>
		[DefaultValue("")]
		[LocalizedDescription("LD_NIB_P_ValueField")]
		[TypeConverter("System.Web.UI.Design.DataSourceViewSchemaConverter, System.Design, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		public string ValueField
		{
			get { return this.GetValue(ValueFieldID, String.Empty); }
			set { this.SetValue(ValueFieldID, value); }
		}

		/// <summary>
		/// Gets/sets the fields, separated by commas, whose values make the navigate url of the item.
		/// </summary>
		[DefaultValue("")]
		[LocalizedDescription("LD_NIB_P_NavigateUrlFields")]
		public string NavigateUrlFields
		{
			get { return this.GetValue(NavigateUrlFieldsID, String.Empty); }
			set { this.SetValue(NavigateUrlFieldsID, value); }
		}

		/// <summary>
		/// Gets/sets the field that provides the target of the item.
		/// </summary>
		[DefaultValue("")]
		[LocalizedDescription("LD_NIB_P_TargetField")]
		[TypeConverter("System.Web.UI.Design.DataSourceViewSchemaConverter, System.Design, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		public string TargetField
		{
			get { return this.GetValue(TargetFieldID, String.Empty); }
			set { this.SetValue(TargetFieldID, value); }
		}

		/// <summary>
		/// Gets/sets the field that provides the tool tip of the item.
		/// </summary>
		[DefaultValue("")]
		[LocalizedDescription("LD_NIB_P_ToolTipField")]
		[TypeConverter("System.Web.UI.Design.DataSourceViewSchemaConverter, System.Design, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		public string ToolTipField
		{
			get { return this.GetValue(ToolTipFieldID, String.Empty); }
			set { this.SetValue(ToolTipFieldID, value); }
		}

		/// <summary>
		/// Gets/sets the format applied to the value of the text field.
		/// </summary>
		[DefaultValue("")]
		[LocalizedDescription("LD_NIB_P_TextFormatString")]
		public string TextFormatString
		{
			get { return this.GetValue(TextFormatStringID, String.Empty); }
			set { this.SetValue(TextFormatStringID, value); }
		}

		/// <summary>
		/// Gets/sets the format the values of the navigate url fields are placed in.
		/// </summary>
		[DefaultValue("")]
		[LocalizedDescription("LD_NIB_P_NavigateUrlFormatString")]
		public string NavigateUrlFormatString
		{
			get { return this.GetValue(NavigateUrlFormatStringID, String.Empty); }
			set { this.SetValue(NavigateUrlFormatStringID, value); }
		}

		/// <summary>
		/// Gets/sets the text given to an item whose text field holds no value.
		/// </summary>
		[DefaultValue("")]
		[LocalizedDescription("LD_NIB_P_DefaultText")]
		public string DefaultText
		{
			get { return this.GetValue(DefaultTextID, String.Empty); }
			set { this.SetValue(DefaultTextID, value); }
		}

		/// <summary>
		/// Gets the control the binding was created for.
		/// </summary>
		protected HierarchicalDataBoundControlMain Control
		{
			get { return _control; }
		}

		#endregion //Properties

		#region Binding

		/// <summary>
		/// Looks up the descriptors of the bound fields of the records about to be bound.
		/// </summary>
		protected override void PreBind(PropertyDescriptorCollection descriptors)
		{
			base.PreBind(descriptors);

			_textDescriptor = Find(descriptors, this.TextField);
			_valueDescriptor = Find(descriptors, this.ValueField);
			_keyDescriptor = Find(descriptors, this.KeyField);
			_targetDescriptor = Find(descriptors, this.TargetField);
			_toolTipDescriptor = Find(descriptors, this.ToolTipField);

			string[] fields = this.NavigateUrlFields.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			_navigateUrlDescriptors = new PropertyDescriptor[fields.Length];
			for (int i = 0; i < fields.Length; i++)
				_navigateUrlDescriptors[i] = Find(descriptors, fields[i].Trim());
		}

		/// <summary>
		/// Sets the properties of the item from the fields of the record.
		/// </summary>
		protected override void BindValue(IDataObject webObject, object value)
		{
			NavItem item = (NavItem)webObject;

			object text = null;
			if (_textDescriptor != null)
				text = _textDescriptor.GetValue(value);
			else if ((this.TextField.Length == 0 || this.TextField == NameField) && value is INavigateUIData)
				text = ((INavigateUIData)value).Name;

			if (text == null || text is DBNull)
				item.Text = this.DefaultText;
			else if (this.TextFormatString.Length > 0)
				item.Text = String.Format(CultureInfo.CurrentCulture, this.TextFormatString, text);
			else
				item.Text = text.ToString();

			if (_valueDescriptor != null)
				item.Value = ToText(_valueDescriptor.GetValue(value));
			if (_keyDescriptor != null)
				item.Key = ToText(_keyDescriptor.GetValue(value));
			if (_targetDescriptor != null)
				item.Target = ToText(_targetDescriptor.GetValue(value));
			if (_toolTipDescriptor != null)
				item.ToolTip = ToText(_toolTipDescriptor.GetValue(value));

			if (_navigateUrlDescriptors.Length > 0)
			{
				object[] values = new object[_navigateUrlDescriptors.Length];
				for (int i = 0; i < values.Length; i++)
					values[i] = _navigateUrlDescriptors[i] == null ? null : _navigateUrlDescriptors[i].GetValue(value);

				if (this.NavigateUrlFormatString.Length > 0)
					item.NavigateUrl = String.Format(CultureInfo.InvariantCulture, this.NavigateUrlFormatString, values);
				else
					item.NavigateUrl = ToText(values[0]);
			}
		}

		private static PropertyDescriptor Find(PropertyDescriptorCollection descriptors, string field)
		{
			if (String.IsNullOrEmpty(field))
				return null;
			return descriptors.Find(field, true);
		}

		private static string ToText(object value)
		{
			return (value == null || value is DBNull) ? String.Empty : value.ToString();
		}

		#endregion //Binding
	}
}
