using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;

namespace Infragistics.Web.UI.Framework
{
	/// <summary>
	/// Localizes the display name associated with the class or object: the name given is a
	/// resource name, replaced by its localized text on first read.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Event | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
	public sealed class LocalizedDisplayNameAttribute : DisplayNameAttribute
	{
		private bool loaded;

		/// <summary>
		/// Initializes a new instance of the <see cref="LocalizedDisplayNameAttribute"/> class.
		/// </summary>
		/// <param name="displayName">The resource name of the display name.</param>
		public LocalizedDisplayNameAttribute(string displayName) : base(displayName)
		{
		}

		/// <summary>
		/// Gets the localized display name.
		/// </summary>
		public override string DisplayName
		{
			get
			{
				if (!loaded)
				{
					loaded = true;
					DisplayNameValue = SR.GetString(base.DisplayName);
				}
				return base.DisplayName;
			}
		}
	}

	/// <summary>
	/// Gives the type of the items of an <see cref="ObjectCollection"/>, from which the collection
	/// creates the items that it loads from view state.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public sealed class ObjectCollectionItemTypeAttribute : Attribute
	{
		private Type type;

		/// <summary>
		/// Initializes a new instance of the <see cref="ObjectCollectionItemTypeAttribute"/> class.
		/// </summary>
		/// <param name="type">The type of the collection's items.</param>
		public ObjectCollectionItemTypeAttribute(Type type)
		{
			this.type = type;
		}

		/// <summary>
		/// Gets the type of the collection's items.
		/// </summary>
		public Type Type
		{
			get
			{
				return this.type;
			}
		}
	}

	/// <summary>
	/// Names the properties of an object that are shown for it by default, as a comma-separated list.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public sealed class ObjectDefaultPropertiesAttribute : Attribute
	{
		private string propertyNames = string.Empty;

		/// <summary>
		/// Gets or sets the comma-separated names of the default properties.
		/// </summary>
		public string PropertyNames
		{
			get
			{
				return this.propertyNames;
			}
			set
			{
				this.propertyNames = value;
			}
		}
	}

	/// <summary>
	/// Tells which properties of an object are exposed for it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public sealed class ObjectPropertiesAttribute : Attribute
	{
		private bool includeAll;

		/// <summary>
		/// Gets or sets whether all the public properties of the object are exposed.
		/// </summary>
		public bool IncludeAll
		{
			get
			{
				return this.includeAll;
			}
			set
			{
				this.includeAll = value;
			}
		}
	}

	/// <summary>
	/// When the type converter of an object includes the ID of the framework control that owns it.
	/// </summary>
	public enum TypeConverterIncludeFlag
	{
		/// <summary>
		/// The ID is not included.
		/// </summary>
		Never = 0,
		/// <summary>
		/// The ID is included when the parent control's ID is set.
		/// </summary>
		WhenParentIdIsSet
	}

	/// <summary>
	/// Tells the type converter of an object whether to include the ID of the framework control
	/// that owns it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public sealed class IncludeFrameworkIDinTypeConverterAttribute : Attribute
	{
		private TypeConverterIncludeFlag flag;

		/// <summary>
		/// Initializes a new instance of the <see cref="IncludeFrameworkIDinTypeConverterAttribute"/> class.
		/// </summary>
		/// <param name="flag">When the ID is included.</param>
		public IncludeFrameworkIDinTypeConverterAttribute(TypeConverterIncludeFlag flag)
		{
			this.flag = flag;
		}

		/// <summary>
		/// Gets when the ID is included.
		/// </summary>
		public TypeConverterIncludeFlag Flag
		{
			get
			{
				return this.flag;
			}
		}
	}

	/// <summary>
	/// A type converter for objects that support no conversion: the object is neither written as
	/// nor read from a value, nor expanded into properties.
	/// </summary>
	public class NotSupportedConverter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return false;
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return false;
		}

		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return false;
		}
	}

	/// <summary>
	/// A collection converter that does not expand the collection into its items.
	/// </summary>
	public class NoteExpandableCollectionConverter : CollectionConverter
	{
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return false;
		}
	}

	/// <summary>
	/// A collection converter that expands the collection into its items of type
	/// <typeparamref name="T"/>, one property for each, named by its index.
	/// </summary>
	/// <typeparam name="T">The type of the collection's items.</typeparam>
	public class CollectionTypeConverter<T> : CollectionConverter
	{
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			PropertyDescriptorCollection properties = new PropertyDescriptorCollection(null);
			IList list = value as IList;
			if (list == null)
				return properties;

			for (int i = 0; i < list.Count; i++)
			{
				if (list[i] is T)
					properties.Add(new ItemPropertyDescriptor(list, i));
			}
			return properties;
		}

		/// <summary>
		/// Reads the item at one index of the collection.
		/// </summary>
		private sealed class ItemPropertyDescriptor : PropertyDescriptor
		{
			private IList list;
			private int index;

			public ItemPropertyDescriptor(IList list, int index)
				: base("[" + index.ToString(CultureInfo.InvariantCulture) + "]", null)
			{
				this.list = list;
				this.index = index;
			}

			public override Type ComponentType
			{
				get { return this.list.GetType(); }
			}

			public override bool IsReadOnly
			{
				get { return true; }
			}

			public override Type PropertyType
			{
				get { return typeof(T); }
			}

			public override bool CanResetValue(object component)
			{
				return false;
			}

			public override object GetValue(object component)
			{
				return this.list[this.index];
			}

			public override void ResetValue(object component)
			{
			}

			public override void SetValue(object component, object value)
			{
				throw new NotSupportedException();
			}

			public override bool ShouldSerializeValue(object component)
			{
				return false;
			}
		}
	}
}

namespace Infragistics.Web.UI
{
	/// <summary>
	/// Names, for the assembly, the base name of the resources that hold its localizable strings.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed class InfragisticsResourceBindingAttribute : Attribute
	{
		private string resourceName;

		/// <summary>
		/// Initializes a new instance of the <see cref="InfragisticsResourceBindingAttribute"/> class.
		/// </summary>
		/// <param name="resourceName">The base name of the string resources.</param>
		public InfragisticsResourceBindingAttribute(string resourceName)
		{
			this.resourceName = resourceName;
		}

		/// <summary>
		/// Gets the base name of the string resources.
		/// </summary>
		public string ResourceName
		{
			get
			{
				return this.resourceName;
			}
		}
	}

	/// <summary>
	/// Ties a type whose strings are localized to the control that it belongs to.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed class InfragisticsTypeLocalizationAttribute : Attribute
	{
		private string controlTypeName;
		private string typeName;

		/// <summary>
		/// Initializes a new instance of the <see cref="InfragisticsTypeLocalizationAttribute"/> class.
		/// </summary>
		/// <param name="controlTypeName">The full name of the control.</param>
		/// <param name="typeName">The full name of the type localized with the control.</param>
		public InfragisticsTypeLocalizationAttribute(string controlTypeName, string typeName)
		{
			this.controlTypeName = controlTypeName;
			this.typeName = typeName;
		}

		/// <summary>
		/// Gets the full name of the control.
		/// </summary>
		public string ControlTypeName
		{
			get
			{
				return this.controlTypeName;
			}
		}

		/// <summary>
		/// Gets the full name of the type localized with the control.
		/// </summary>
		public string TypeName
		{
			get
			{
				return this.typeName;
			}
		}
	}
}

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Names the editor with which the grid edits the object collection at design time.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public sealed class GridControlObjectEditorAttribute : Attribute
	{
		private Type editorType;

		/// <summary>
		/// Initializes a new instance of the <see cref="GridControlObjectEditorAttribute"/> class.
		/// </summary>
		/// <param name="editorType">The type of the editor.</param>
		public GridControlObjectEditorAttribute(Type editorType)
		{
			this.editorType = editorType;
		}

		/// <summary>
		/// Gets the type of the editor.
		/// </summary>
		public Type EditorType
		{
			get
			{
				return this.editorType;
			}
		}
	}
}
