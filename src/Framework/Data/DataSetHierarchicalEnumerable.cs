using System;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Collections.Generic;
using Infragistics.Web.UI.Framework.Data;



namespace Infragistics.Web.UI.Framework.Data
{
	/// <summary>
	/// Top level of a DataSet hierarchy: holds one DataSetNode per root record of the root tables,
	/// in table order.
	/// </summary>
	public class DataSetHierarchicalEnumerable : List<DataSetNode>, IHierarchicalEnumerable
	{
		private DataSet _dataSet;
		private string _rootTableName;

		public DataSetHierarchicalEnumerable()
		{
		}

		public DataSetHierarchicalEnumerable(DataSet dataSet, string rootTableName)
		{
			this._dataSet = dataSet;
			this._rootTableName = rootTableName;
			this.InitData();
		}

		/// <summary>
		/// Gets the tables that should be used as root
		/// </summary>
		internal List<DataTable> GetRootTables()
		{
			List<DataTable> result = new List<DataTable>();

			// An explicit root table name overrides discovery; an unknown name throws instead of
			// giving an empty tree.
			if (!string.IsNullOrEmpty(this._rootTableName))
			{
				DataTable table = this._dataSet.Tables[this._rootTableName];
				if (table == null)
				{
					throw new Exception(string.Format("Invalid root table name: {0}", this._rootTableName));
				}
				result.Add(table);
				return result;
			}
			
			// determine root tables as those which are not child ref tables or not self ref tables
			System.Collections.Generic.Dictionary<string, object> childRefTables = new System.Collections.Generic.Dictionary<string, object>();
			foreach (DataRelation relation in this._dataSet.Relations)
			{
				// Self-referencing relations are skipped here, so a table whose only parent is
				// itself still counts as a root.
				if (!relation.ChildTable.Equals(relation.ParentTable))
				{
					childRefTables[relation.ChildTable.TableName] = null;
				}
			}

			// Tables are taken in DataSet order; a table with no relations at all is also a root.
			foreach (DataTable table in this._dataSet.Tables)
			{
				if (!childRefTables.ContainsKey(table.TableName))
				{
					result.Add(table);
				}
			}

			return result;
		}

		private DataRelation GetSelfRefRelation(DataTable table)
		{
			foreach (DataRelation relation in this._dataSet.Relations)
			{
				if (relation.ParentTable.Equals(relation.ChildTable) && relation.ParentTable.Equals(table))
				{
					return relation;
				}
			}
			return null;
		}

		private void InitData()
		{
			foreach (DataTable table in this.GetRootTables())
			{
				DataRelation selfRefRelation = this.GetSelfRefRelation(table);
				// Only the first self-referencing relation on the table is used to pick root
				// records.
				if (selfRefRelation == null)
				{
					// there is no self referencing relation so all records are root
					foreach (DataRowView item in table.DefaultView)
					{
						this.Add(new DataSetNode(item, table.TableName));
					}
				}
				else
				{
					// there is self referencing relation so we need to find just the root records
					// i.e. those that have NULL values on the 'child' fields
					string[] filter = new string[selfRefRelation.ChildColumns.Length];
					for (int i = 0; i < filter.Length; i++)
					{
						// With child columns ParentId and GroupId the filter becomes "ParentId IS
						// NULL AND GroupId IS NULL", so only rows with every link empty are roots.
						filter[i] = string.Format("{0} IS NULL", selfRefRelation.ChildColumns[i]);
					}

					DataView view = new DataView(table);
					view.RowFilter = string.Join(" AND ", filter);

					foreach (DataRowView item in view)
					{
						this.Add(new DataSetNode(item, table.TableName));
					}
				}
			}
		}

		#region IHierarchicalEnumerable Members

		public IHierarchyData GetHierarchyData(object enumeratedItem)
		{
			return enumeratedItem as IHierarchyData;
		}

		#endregion
	}
}
