/*
 * Adapts a property descriptor of a row view so it can be used on a DataSetNode. CanResetValue,
 * ResetValue, SetValue and ShouldSerializeValue replace a DataSetNode argument with its Item, and
 * GetValue reads the node's Item, before calling the wrapped descriptor. A non-empty display name
 * given at construction overrides the wrapped one.
 */
using System;
using System.ComponentModel;



namespace Infragistics.Web.UI.Framework.Data
{
	/// <summary>
	/// A PropertyDescriptor for DataSetNodes
	/// </summary>
	public class DataSetNodePropertyDescriptor : PropertyDescriptor
	{
		private PropertyDescriptor _originalDescriptor;
		private string _displayName;

		public DataSetNodePropertyDescriptor(PropertyDescriptor originalDescriptor)
			: base(originalDescriptor)
		{
			this._originalDescriptor = originalDescriptor;
		}

		public DataSetNodePropertyDescriptor(PropertyDescriptor originalDescriptor, string displayName)
			: base(originalDescriptor)
		{
			this._originalDescriptor = originalDescriptor;
			this._displayName = displayName;
		}

		public override Type ComponentType
		{
			get
			{
				// Reports DataSetNode, since nodes are the components these descriptors are
				// handed.
				return typeof(DataSetNode);
			}
		}

		public override bool IsReadOnly
		{
			get
			{
				return this._originalDescriptor.IsReadOnly;
			}
		}

		public override Type PropertyType
		{
			get
			{
				return this._originalDescriptor.PropertyType;
			}
		}

		public override string DisplayName
		{
			get
			{
				if (!string.IsNullOrEmpty(this._displayName))
				{
					return this._displayName;
				}
				return this._originalDescriptor.DisplayName;
			}
		}

		private static object GetItem(object o)
		{
			DataSetNode node = o as DataSetNode;
			// Arguments that are not nodes pass through unchanged, so the row view itself also
			// works.
			return node != null ? node.Item : o;
		}

		public override bool CanResetValue(object o)
		{
			return this._originalDescriptor.CanResetValue(GetItem(o));
		}

		public override object GetValue(object o)
		{
			DataSetNode node = o as DataSetNode;
			return this._originalDescriptor.GetValue(node.Item);
		}

		public override void ResetValue(object o)
		{
			this._originalDescriptor.ResetValue(GetItem(o));
		}

		public override void SetValue(object o, object value)
		{
			this._originalDescriptor.SetValue(GetItem(o), value);
		}

		public override bool ShouldSerializeValue(object o)
		{
			return this._originalDescriptor.ShouldSerializeValue(GetItem(o));
		}
	}
}
