/*
 * Builds a schema tree of a DataSet for hierarchical binding. GetHierarchicalSchema starts from
 * the root tables, and AddHierarchicalSchemaView recurses along each table's child relations,
 * adding one view per table with its columns as fields and its primary key mapped onto those
 * fields. A root table is one that is never the child of a relation between two different tables,
 * so a table related only to itself is still a root. GetViewSchema returns the flat field list of
 * one named table.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace Infragistics.Web.UI.Framework.Data
{
	public class DataSetHierarchicalSchemaProvider : IHierarchicalSchemaProvider
	{
		private DataSet _dataSet;

		public DataSetHierarchicalSchemaProvider(DataSet dataSet)
		{
			this._dataSet = dataSet;
		}

		#region IHierarchicalSchemaProvider Members

		/// <summary>
		/// If dataMember names no table, the table lookup yields null and reading Columns on it
		/// throws.
		/// </summary>
		public DataFieldCollection GetViewSchema(string dataMember)
		{
			DataFieldCollection fields = new DataFieldCollection();
			foreach (DataColumn col in this._dataSet.Tables[dataMember].Columns)
			{
				DataField field = new DataField(col.ColumnName, col.DataType, null, false);
				fields.Add(field);
			}
			return fields;
		}

		public List<IHierarchicalSchemaView> GetHierarchicalSchema(int maxDepth)
		{
			List<IHierarchicalSchemaView> result = new List<IHierarchicalSchemaView>(this._dataSet.Tables.Count);
			foreach (DataTable table in this.GetRootTables())
			{
				this.AddHierarchicalSchemaView(result, table, 0, maxDepth);
			}
			return result;
		}

		protected void AddHierarchicalSchemaView(List<IHierarchicalSchemaView> views, DataTable table, int depth, int maxDepth)
		{
			// A negative maxDepth means no limit. For example, maxDepth 1 keeps the root views
			// (depth 0) and their direct children (depth 1), and returns before building
			// grandchildren (depth 2).
			if (maxDepth > -1 && depth > maxDepth)
			{
				return;
			}
			HierarchicalSchemaView view = new HierarchicalSchemaView();
			view.DataMember = table.TableName;
			foreach (DataColumn col in table.Columns)
			{
				DataField field = new DataField(col.ColumnName, col.DataType, null, false);
				view.Fields.Add(field);
			}
			if (table.PrimaryKey != null)
			{
				DataField[] pk = new DataField[table.PrimaryKey.Length];
				for (int i = 0; i < pk.Length; i++)
				{
					// Maps each key column to the field of the same name that the column loop
					// above just added.
					pk[i] = view.Fields[table.PrimaryKey[i].ColumnName];
				}
				view.PrimaryKey = pk;
			}
			views.Add(view);
			DataRelationCollection childRelations = table.ChildRelations;
			foreach (DataRelation childRelation in childRelations)
			{
				// A self relation only sets a flag, because recursing into it would reach this
				// same table again without end.
				if (table.Equals(childRelation.ChildTable))
				{
					// self ref
					view.IsSelfReference = true;
				}
				else
				{
					this.AddHierarchicalSchemaView(view.ChildViews, childRelation.ChildTable, depth + 1, maxDepth);
				}
			}
		}

		protected List<DataTable> GetRootTables()
		{
			List<DataTable> result = new List<DataTable>();

			// determine root tables as those which are not child ref tables or not self ref tables
			System.Collections.Generic.Dictionary<string, object> childRefTables = new System.Collections.Generic.Dictionary<string, object>();
			foreach (DataRelation relation in this._dataSet.Relations)
			{
				if (!relation.ChildTable.Equals(relation.ParentTable))
				{
					childRefTables[relation.ChildTable.TableName] = null;
				}
			}

			foreach (DataTable table in this._dataSet.Tables)
			{
				if (!childRefTables.ContainsKey(table.TableName))
				{
					result.Add(table);
				}
			}

			return result;
		}

		#endregion
	}
}
