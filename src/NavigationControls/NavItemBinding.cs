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
		/// Sets the properties of the item from the fields of the record.
		/// </summary>
		protected override void BindValue(IDataObject webObject, object value)
		{
			NavItem item = (NavItem)webObject;

			// The fields are looked up on each record, since records of one level may describe
			// their fields themselves (as the nodes of an XmlDataSource do).
			PropertyDescriptorCollection descriptors = TypeDescriptor.GetProperties(value);
			PropertyDescriptor textDescriptor = Find(descriptors, this.TextField);

			object text = null;
			if (textDescriptor != null)
				text = textDescriptor.GetValue(value);
			// Mono's XmlHierarchyData is no INavigateUIData; its ToString gives the node name, as Name does.
			else if ((this.TextField.Length == 0 || this.TextField == NameField) && (value is INavigateUIData || value is IHierarchyData))
				text = value is INavigateUIData ? ((INavigateUIData)value).Name : value.ToString();

			if (text == null || text is DBNull)
				item.Text = this.DefaultText;
			else if (this.TextFormatString.Length > 0)
				item.Text = String.Format(CultureInfo.CurrentCulture, this.TextFormatString, text);
			else
				item.Text = text.ToString();

			PropertyDescriptor descriptor = Find(descriptors, this.ValueField);
			if (descriptor != null)
				item.Value = ToText(descriptor.GetValue(value));
			descriptor = Find(descriptors, this.KeyField);
			if (descriptor != null)
				item.Key = ToText(descriptor.GetValue(value));
			descriptor = Find(descriptors, this.TargetField);
			if (descriptor != null)
				item.Target = ToText(descriptor.GetValue(value));
			descriptor = Find(descriptors, this.ToolTipField);
			if (descriptor != null)
				item.ToolTip = ToText(descriptor.GetValue(value));

			string[] fields = this.NavigateUrlFields.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			if (fields.Length > 0)
			{
				object[] values = new object[fields.Length];
				for (int i = 0; i < fields.Length; i++)
				{
					descriptor = Find(descriptors, fields[i].Trim());
					values[i] = descriptor == null ? null : descriptor.GetValue(value);
				}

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
