/*
 * Wraps a record read through a data reader as a hierarchy node and describes its columns to data
 * binding through ITypedList. Each schema field becomes a descriptor that reads its value by
 * position from the record's item, and every descriptor uses the one schema table kept here.
 */
using System.ComponentModel;

using Infragistics.Web.UI.Framework.Data;

namespace Infragistics.Web.UI.DataSourceControls
{
    /// <summary>
	/// Defines the data structure returned from a <see cref="IHierarchicalDataSourceView.Select"/> call
	/// for records that were read through a data reader.
	/// </summary>
	public class DataReaderWebHierarchyData : WebHierarchyData, ITypedList
	{

		#region Base class overrides

		#region ITypedList Implementation
		PropertyDescriptorCollection ITypedList.GetItemProperties(PropertyDescriptor[] listAccessors)
		{
            PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(null);
            // One descriptor per field, in schema order; the list accessors are ignored.
            foreach (DataField column in _schema)
            {
                pdc.Add(new DataReaderItemPropertyDescriptor(column.Name, _schemaTable));
            }
            return pdc;
		}

		string ITypedList.GetListName(PropertyDescriptor[] listAccessors)
		{
			return null;
		}
		#endregion ITypedList Implementation

        #endregion Base class overrides

        #region Properties and Ctor
        Infragistics.Web.UI.Framework.Data.DataFieldCollection _schema;
        System.Data.DataTable _schemaTable; 

        public DataReaderWebHierarchyData(DataRecord dataRecord, string viewId, WebHierarchicalDataSource ownerDataSource, DataFieldCollection schema)
            : base(dataRecord, viewId, ownerDataSource)
        {
            _schema = schema;
            // The as-cast leaves the table null when the original schema is not a DataTable.
            _schemaTable = schema.OriginalSchema as System.Data.DataTable;
        }

        #endregion Properties and Ctor
    }
}
