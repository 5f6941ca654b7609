#region Using directives

using System;
using System.ComponentModel;


#endregion

namespace Infragistics.Web.UI 
{
	/// <summary>
	/// Localizes the category associated with the class or object.
	/// </summary>
	[AttributeUsage(
		 AttributeTargets.All, 
		 AllowMultiple = false,
		 Inherited = true
		 )]
	public sealed class LocalizedCategoryAttribute : CategoryAttribute 
	{
		/// <summary>
		/// Gets the localized string corresponding to the value passed.
		/// </summary>
		/// <param name="value">The value for which the localized string is to be retrieved.</param>
		protected override string GetLocalizedString(string value) 
		{
			// The category text is a resource name; a missing resource keeps the name.
			string text = SR.GetString(value);
			return text.Length > 0 ? text : null;
		}
	
		/// <summary>
		/// Called when LocalizedCategoryAttribute Attribute gets first executed.
		/// </summary>
		public LocalizedCategoryAttribute(string category) : base(category)
		{
		}
	}

	/// <summary>
	/// Localizes the description associated with the class or object.
	/// </summary>
	[AttributeUsage(
		 AttributeTargets.All, 
		 AllowMultiple = false,
		 Inherited = true
		 )]
	public sealed class LocalizedDescriptionAttribute : DescriptionAttribute 
	{
		private bool loaded;
	
		/// <summary>
		/// Gets the description stored in this attribute.
		/// </summary>
		/// <returns>
		/// The description stored in this attribute.
		/// </returns>
		public override string Description 
		{
			get 
			{
				// Looked up once per attribute instance; the flag is set first, so later reads
				// return the stored text even when the lookup gave an empty string.
				if (!loaded) 
				{
					loaded = true;
					// Replaces the resource name with the localized text, which base.Description
					// then returns.
					string text = SR.GetString(base.Description);
					if (text.Length > 0)
						DescriptionValue = text;
				}
				return base.Description;
			}
		}
	
		/// <summary>
		/// Called when LocalizedDescriptionAttribute Attribute gets first executed.
		/// </summary>
		public LocalizedDescriptionAttribute(string description) : base(description)
		{				
		}
	}
	
	/// <summary>
	/// Localized version of custom attribute which indicates the default value.
	/// </summary>
	[AttributeUsage(
		 AttributeTargets.Property, 
		 AllowMultiple = false,
		 Inherited = true
		 )]
	public sealed class LocalizedDefaultValueAttribute : DefaultValueAttribute 
	{
		private string _value;
	
		/// <summary>
		/// Gets the default value of the property this attribute is bound to.
		/// </summary>
		/// <returns>An <see cref='object'/> that represents the default value of 
		///    the property this attribute is bound to.</returns>
		public override object Value 
		{
			get 
			{
				// Cached after the first lookup; the base value must be a string resource name, or
				// the cast throws.
				if (_value == null) 
				{
					_value = SR.GetString((string)base.Value);
				}
				return _value;
			}
		}

		/// <summary>
		/// Called when LocalizedDefaultValueAttribute Attribute is instantiated.
		/// </summary>
		public LocalizedDefaultValueAttribute(string resourceId) : base(resourceId)
		{
		}
	}
}
