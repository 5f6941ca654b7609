/*
 * Exposes one column of a data-reader record as a read-only property for data binding. Both its
 * value and its type are looked up by the column's name in a schema table whose rows are in the
 * same order as the record's value array.
 */
using System;
using System.Data;
using System.ComponentModel;

namespace Infragistics.Web.UI.DataSourceControls
{
	public class DataReaderItemPropertyDescriptor : PropertyDescriptor
	{
        #region Base class overrides
		public override bool CanResetValue(object o)
		{
			return false;
		}

		public override Type ComponentType
		{
            get { return typeof(DataReaderWebHierarchyData); }
		}

		public override object GetValue(object o)
		{
            DataReaderWebHierarchyData hierarchyData = o as DataReaderWebHierarchyData;
			if (o == null ||
				hierarchyData == null)
			{
				return null;
			}

			Int32 Index = 0;
			// The position of the first schema row whose ColumnName equals the field name is the
			// index into the item's object array. For rows Id and Name with field Name, the loop
			// stops at index 1 and returns element 1. When no row matches, the result is null.
			foreach (DataRow Row in _schemaTable.Rows)
			{
				if (_fieldName == (string)Row["ColumnName"])
				{
					return ((object[])hierarchyData.Item)[Index];
				}
				Index++;
			}
			return null;
		}

		public override bool IsReadOnly
		{
			get { return true; }
		}

		public override Type PropertyType
		{
			get
			{
				foreach (DataRow Row in _schemaTable.Rows)
				{
					if (_fieldName == (string)Row["ColumnName"])
					{
						return (System.Type)Row["DataType"];
					}
				}
				return null;
			}
		}

		public override void ResetValue(object o)
		{
			// Records read through a data reader cannot be changed, so both reset and set throw.
			throw new NotSupportedException(SR.GetString("DA_EX_DataReaderUpdatingRecordNotSupport"));
		}

		public override void SetValue(object o, object value)
		{
			throw new NotSupportedException(SR.GetString("DA_EX_DataReaderUpdatingRecordNotSupport"));
		}

		public override bool ShouldSerializeValue(object o)
		{
			return false;
		}
        #endregion Base class overrides

        #region Properties and Ctor

		string _fieldName;
		DataTable _schemaTable;

		public DataReaderItemPropertyDescriptor(string fieldName, DataTable schemaTable)
			: base(fieldName, null)
		{
			_fieldName = fieldName;
			_schemaTable = schemaTable;
		}
        #endregion Properties and Ctor
    }
}
