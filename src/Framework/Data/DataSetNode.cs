/*
 * Wraps one DataRowView of a DataSet table as a node in a hierarchy for web controls. Children
 * come from the row's child relations, each through a child DataView that takes the filter and
 * sort stored in the DataSet's DefaultViewManager, and every child keeps this node as its parent.
 * Path encodes a node as its table name plus its primary key values joined by slashes, and the
 * DataSet-and-path constructor reverses that to find the row again. The ICustomTypeDescriptor
 * members forward to the wrapped row view, but properties are rewrapped as
 * DataSetNodePropertyDescriptor so they can be read from a node and show column captions.
 */
using System;
using System.Data;
using System.Reflection;
using System.ComponentModel;
using System.Web.UI;

namespace Infragistics.Web.UI.Framework.Data
{
	public class DataSetNode : IHierarchyData, ICustomTypeDescriptor
	{
		#region Private Consts

		private const char PATH_SEPARATOR = '/';
		private const string SLASH_PLACE_HOLDER = "~!~";

		#endregion //Private Consts	
    
		#region Private Members

		private DataRowView _item;
		private DataSetNode _parent;
		private string _tableName;

		#endregion //Private Members

		#region Constructor

		public DataSetNode(DataRowView item, string tableName)
        {
			this._item = item;
			this._tableName = tableName;
        }

		public DataSetNode(DataRowView item, string tableName, DataSetNode parent)
			: this(item, tableName)
		{
			this._parent = parent;
		}

		/// <summary>
		/// Inverse of Path. For "Orders/12/3", the table is "Orders" and the two key strings go
		/// through DataBot.ChangeType with the types of its two key columns before Rows.Find. It
		/// throws when the path has no key part, the table is missing, the key column count differs
		/// from the number of key parts, or no row matches.
		/// </summary>
		public DataSetNode(DataSet dataSet, string dataPath)
		{
			string[] parts = dataPath.Split(PATH_SEPARATOR);
			if (parts.Length < 2)
			{
				throw new Exception(string.Format("Error resolving path: {0}", dataPath));
			}
			this._tableName = parts[0];
			if (!dataSet.Tables.Contains(this._tableName))
			{
				throw new Exception(string.Format("Invalid table name: {0}", _tableName));
			}
			DataTable table = dataSet.Tables[this._tableName];
			// The counts must match exactly, so the path "T/1" against a two-column key throws
			// here.
			if (table.PrimaryKey == null || table.PrimaryKey.Length != parts.Length - 1)
			{
				throw new Exception(string.Format("Table {0} doesn't have a valid PrimaryKey", this._tableName));
			}

			object[] values = new object[parts.Length - 1];
			for (int i = 1; i < parts.Length; i++)
			{
				// Restores slashes that Path replaced with the placeholder, so the key "a/b"
				// travels as "a~!~b" and survives the split above.
				string s = parts[i].Replace(SLASH_PLACE_HOLDER, "/");
				values[i - 1] = DataBot.ChangeType(s, table.PrimaryKey[i - 1].DataType);
			}
			DataRow row = table.Rows.Find(values);
			if (row == null)
			{
				throw new RowNotInTableException(string.Format("Table {0} doesn't contain a row with the specified PrimaryKey value", this._tableName));
			}
			// The row's view entry is looked up in a new unsorted, unfiltered DataView; the node
			// built this way has no parent.
			foreach (DataRowView rowView in new DataView(table))
			{
				if (rowView.Row == row)
				{
					this._item = rowView;
					break;
				}
			}
		}

		#endregion // Constructor

		#region IHierarchyData members

		/// <summary>
		/// Gets a value indicating if the node has any children
		/// </summary>
		public bool HasChildren
		{
			get
			{
				// Self relations count too, so a row referenced by other rows of its own table has
				// children. The loop stops at the first relation with any child row.
				DataRelationCollection rels = this._item.Row.Table.ChildRelations;
				if (rels == null || rels.Count == 0)
				{
					return false;
				}
				foreach (DataRelation rel in rels)
				{
					if (this._item.Row.GetChildRows(rel).Length > 0)
					{
						return true;
					}
				}
				return false;
			}
		}
			
		/// <summary>
		/// Returns a set of child nodes
		/// </summary>
		public IHierarchicalEnumerable GetChildren()
		{
			DataSetHierarchicalEnumerable result = new DataSetHierarchicalEnumerable();
			DataRelationCollection rels = this._item.Row.Table.ChildRelations;
			if (rels == null || rels.Count == 0)
			{
				return result;
			}
			foreach (DataRelation rel in rels)
			{
				// Children from every relation are appended, in relation order, into one list
				// whose parent is this node.
				DataView view = this._item.CreateChildView(rel);
				// Looks up the settings stored for the child table in the DataSet's
				// DefaultViewManager, so children are filtered and sorted as configured there.
				DataViewSetting settings = this._item.Row.Table.DataSet.DefaultViewManager.DataViewSettings[view.Table];
				ApplyDataViewSettings(view, settings);

				foreach (DataRowView childItem in view)
				{
					result.Add(new DataSetNode(childItem, rel.ChildTable.TableName, this));
				}
			}
			return result;
		} // GetChildren()

		/// <summary>
		/// Applies a view's filtering and sorting based on a DataViewSetting
		/// </summary>
		protected virtual void ApplyDataViewSettings(DataView view, DataViewSetting settings)
		{
			// Null settings leave the view untouched. An empty filter or sort keeps the view's
			// current value rather than clearing it.
			if (settings == null) return;
			if (!string.IsNullOrEmpty(settings.RowFilter))
			{
				view.RowFilter = settings.RowFilter;
			}
			if (!string.IsNullOrEmpty(settings.Sort))
			{
				view.Sort = settings.Sort;
			}
		}

		/// <summary>
		/// Gets the parent node
		/// </summary>
		public IHierarchyData GetParent()
		{
			return this._parent;
		}

		/// <summary>
		/// Gets the item
		/// </summary>
		public object Item
		{
			get
			{
				return this._item;
			}
		}

		/// <summary>
		/// Gets a path that describes the node path starting from the root
		/// </summary>
		/// <remarks>
		/// The format is [tablename]/[prim_key1]/[prim_key2]/.../[prim_keyn]
		/// </remarks>
		public string Path
		{
			get
			{
				DataColumn[] pk = this._item.Row.Table.PrimaryKey;
				// With no primary key there is no path, since the constructor could not find the
				// row again.
				if (pk == null || pk.Length == 0)
				{
					return null;
				}
				string[] parts = new string[pk.Length];
				for (int i = 0; i < parts.Length; i++)
				{
					// Example: table "Orders" with key values 12 and "a/b" gives
					// "Orders/12/a~!~b".
					parts[i] = this._item.Row[pk[i]].ToString().Replace("/", SLASH_PLACE_HOLDER);
				}
				return string.Format("{0}{1}{2}", this._tableName, PATH_SEPARATOR, string.Join(PATH_SEPARATOR.ToString(), parts));
			}
		}

		/// <summary>
		/// Gets the item type
		/// </summary>
		public string Type
		{
			get
			{
				return this._tableName;
			}
		}

		#endregion // IHierarchyData members

		#region ICustomTypeDescriptor members

		public System.ComponentModel.AttributeCollection GetAttributes()
		{
			return ((ICustomTypeDescriptor)this._item).GetAttributes();
		}

		public string GetClassName()
		{
			return ((ICustomTypeDescriptor)this._item).GetClassName();
		}

		public string GetComponentName()
		{
			return ((ICustomTypeDescriptor)this._item).GetClassName();
		}

		public TypeConverter GetConverter()
		{
			return ((ICustomTypeDescriptor)this._item).GetConverter();
		}

		public EventDescriptor GetDefaultEvent()
		{
			return ((ICustomTypeDescriptor)this._item).GetDefaultEvent();
		}

		public PropertyDescriptor GetDefaultProperty()
		{
			// The default property is wrapped as well, so it can be read through a node like the
			// rest.
			return new DataSetNodePropertyDescriptor(TypeDescriptor.GetDefaultProperty(this._item));
		}

		public object GetEditor(System.Type editorBaseType)
		{
			return ((ICustomTypeDescriptor)this._item).GetEditor(editorBaseType);
		}

		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return ((ICustomTypeDescriptor)this._item).GetEvents(attributes);
		}

		public EventDescriptorCollection GetEvents()
		{
			return ((ICustomTypeDescriptor)this._item).GetEvents();
		}

		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			// Builds a parallel array with the same count and order as the row view's descriptors.
			// Each one is wrapped so that it can be read from the node.
			PropertyDescriptorCollection original = ((ICustomTypeDescriptor)this._item).GetProperties(attributes);
			PropertyDescriptor[] collection = new PropertyDescriptor[original.Count];
			
			int n = 0;
			DataColumnCollection cols = this._item.Row.Table.Columns;
			DataColumn col;
			foreach (PropertyDescriptor pd in original)
			{
				// A descriptor named like a column gets that column's Caption as its display name.
				// Any other keeps its own.
				col = cols[pd.Name];
				if (col != null)
				{
					collection[n] = new DataSetNodePropertyDescriptor(pd, col.Caption);
				}
				else
				{
					collection[n] = new DataSetNodePropertyDescriptor(pd);
				}
				n++;
			}
			return new PropertyDescriptorCollection(collection);
		}

		public PropertyDescriptorCollection GetProperties()
		{
			// The interface cast reaches the attribute overload above, passing null attributes.
			return ((ICustomTypeDescriptor)this).GetProperties(null);
		}

		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			return ((ICustomTypeDescriptor)this._item).GetPropertyOwner(pd);
		}

		#endregion //ICustomTypeDescriptor members
	}
}
