using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI;

using Infragistics.Web.UI.Framework.Data;

namespace Infragistics.Web.UI.DataSourceControls
{
	/// <summary>
	/// Defines the data structure returned from a call to <see cref="IHierarchicalDataSourceView.Select"/>
	/// and is used by the <see cref="WebHierarchicalDataSource"/> object.
	/// </summary>
	public class WebHierarchyData : IHierarchyData, ICustomTypeDescriptor
	{
		#region Base Class Overrides

		#region HasChildren

		/// <summary>
		/// Indicates whether this instance has child data.
		/// </summary>
		public virtual bool HasChildren
		{
            // True as soon as any related child record matches this record's parent-column values.
            // Relations whose child view has nothing cached are skipped, so an uncached child view
            // counts as having no children.
            get
            {
                foreach (DataRelation relation in _relations)
                {
                    DataRecordCollection records = _ownerDataSource.GetCached(relation.ChildDataViewID);

                    if (records != null)
                    {
                        this.CheckColumns(records, relation.ChildColumns);
                        this.CheckColumns(_dataRecord.OwnerCollection, relation.ParentColumns);
                        string[] ChildColumns = relation.ChildColumns;
                        object[] ParentValues = _dataRecord.GetValues(relation.ParentColumns);

                        foreach (DataRecord childRecord in records)
                        {
                            object[] ChildValues = childRecord.GetValues(ChildColumns);

                            if (this.AreEqual(ParentValues, ChildValues))
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
		}

		#endregion //HasChildren

		#region AreEqual

		/// <summary>
		/// Arrays of different length never match. Any exception from the comparison is treated as
		/// a mismatch instead of being passed on.
		/// </summary>
		private bool AreEqual(object[] arr1, object[] arr2)
        {
            if (arr1.Length != arr2.Length)
            {
                return false;
            }
            for (int i = 0; i < arr1.Length; i++)
            {
                try
                {
                    if (DataBot.Compare(arr2[i], arr1[i]) != 0)
                    {
                        return false;
                    }
                }
                catch
                {
                    return false;
                }
            }
            return true;
        }
		#endregion //AreEqual

		#region CheckColumns

		/// <summary>
		/// A record reads a name that its data lacks as an empty unbound value, so a relation column
		/// missing from the data would match nothing without a word. When the records have a schema,
		/// every relation column must be in it.
		/// </summary>
		private void CheckColumns(DataRecordCollection records, string[] columns)
		{
			DataSourceAdapter adapter = records == null ? null : records.OwnerAdapter;
			if (adapter == null || adapter.Schema == null || adapter.Schema.Count == 0)
				return;

			foreach (string column in columns)
			{
				if (adapter.DataFieldFromName(column) == null)
					throw new Exception(string.Format(SR.GetString("EX_InvalidDataRelation"), _ownerDataSource.ID, column));
			}
		}
		#endregion //CheckColumns

		#region Path (Property)

		/// <summary>
		/// Gets the path of this instance.
		/// </summary>
		public string Path
		{
            // A path given to the constructor is returned unchanged. Otherwise it is rebuilt from
            // this record: the view id, then '/', then for each relation the parent-column values
            // joined by '/', with relations joined by "~/~". Null values become empty strings, and
            // a '/' inside a value becomes "~!~". For example, view "Orders" with one relation on
            // columns A and B holding 5 and "x/y" gives "Orders/5/x~!~y".
            get
            {
                if (_path != null)
                    return _path;
                // With no relations there is no path, and null is returned rather than just the
                // view id.
                if (_relations.Count == 0)
                    return null;
                string path = "";
                foreach (DataRelation rel in _relations)
                {
                    string[] parentColVals = new string[rel.ParentColumns.Length]; 
                    for (int i = 0; i < parentColVals.Length; i++)
                    {
                        Object value = _dataRecord.GetValue(rel.ParentColumns[i]);
                        parentColVals[i] = value == null ? String.Empty : value.ToString().Replace(PATH_SEPARATOR.ToString(), SLASH_PLACE_HOLDER);
                    }
                    if (path.Length > 0)
                    {
                        path += RELATION_PATH_SEPARATOR;
                    }
                    path += string.Join(PATH_SEPARATOR.ToString(), parentColVals);
                }
                return String.Format("{0}{1}{2}", this._viewId, PATH_SEPARATOR, path);
            }
		}

		#endregion //Path

		#region Item (Property)

		/// <summary>
		/// Gets the data item that this instance represents.
		/// </summary>
		public object Item
		{
            get { return _dataItem; }
		}
		#endregion //Item

		#region Type (Property)

		/// <summary>
		/// Gets a string that describes the type of this data item. 
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This may return null if the type cannot be determined.
		/// </para>
		/// </remarks>
		public string Type
		{
            get { return _viewId; }
		}
		#endregion //Type

		#region GetChildren

		/// <summary>
		/// Retrieves the collection of child data at the next depth level.
		/// </summary>
		/// <returns></returns>
		public virtual IHierarchicalEnumerable GetChildren()
        {
            // The parent key values come from one of two places: the record given to one
            // constructor, or the path given to the other.
            WebHierarchicalEnumerable enumerable = new WebHierarchicalEnumerable();

            object[] SelectedValues = null;
            string path = _path;
            List<string> pathEntries = new List<string>();
            int lastIndex = 0;
            // Parsing the path replaces _viewId and _relations on this instance with values taken
            // from the path's first entry. For example, "Orders/5~/~7" splits into "Orders/5" and
            // "7", so "Orders" becomes the view id and "5" the first key.
            if (!string.IsNullOrEmpty(_path))
            {
                //if it's a multiple relation, then we need to split it
                while ((lastIndex = path.IndexOf(RELATION_PATH_SEPARATOR)) > -1)
                {
                    pathEntries.Add(path.Substring(0, lastIndex));
                    path = path.Substring(lastIndex + RELATION_PATH_SEPARATOR.Length);
                }
                pathEntries.Add(path);
                string[] parts = pathEntries[0].Split(PATH_SEPARATOR); 
                // An entry that lacks a view id and at least one value cannot be resolved.
                if (parts.Length < 2)
                {
                    throw new Exception(string.Format("Error resolving path: {0}", _path));
                }
                _viewId = parts[0];
                SelectedValues = new object[parts.Length - 1];
                for (int j = 1; j < parts.Length; j++)
                {
                    SelectedValues[j-1] = parts[j].Replace(SLASH_PLACE_HOLDER, PATH_SEPARATOR.ToString());
                }
                _relations = _ownerDataSource.DataRelations.FindByParentDataViewID(_viewId);
            }
            // From here lastIndex counts relations, pairing each relation, in order, with the path
            // entry at the same position, whether or not its child view has cached records. The
            // first relation uses the values parsed above.
            lastIndex = 0;
            foreach (DataRelation rel in _relations)
			{
                DataRecordCollection records = _ownerDataSource.GetCached(rel.ChildDataViewID);
					
                if (records != null)
				{
					this.CheckColumns(records, rel.ChildColumns);
					string[] ChildColumns = rel.ChildColumns;
					if (_dataRecord != null)
					{
                        this.CheckColumns(_dataRecord.OwnerCollection, rel.ParentColumns);
                        SelectedValues = _dataRecord.GetValues(rel.ParentColumns);
					}
                    else if (lastIndex > 0 && pathEntries[lastIndex] != null)
                    {
                        string[] subParts = pathEntries[lastIndex].Split(PATH_SEPARATOR);
                        SelectedValues = new object[subParts.Length];
                        for (int j = 0; j < subParts.Length; j++)
                        {
                            SelectedValues[j] = subParts[j].Replace(SLASH_PLACE_HOLDER, PATH_SEPARATOR.ToString());
                        }
                    }
                    // Children from a data reader adapter get the reader-aware wrapper with the
                    // adapter's schema, so their fields can be described by column. All other
                    // children get the plain wrapper.
                    if (records.OwnerAdapter is DataReaderDataSourceAdapter)
                    {
                        foreach (DataRecord childRecord in records)
                        {
                            object[] ChildValues = childRecord.GetValues(ChildColumns);

                            if (this.AreEqual(SelectedValues, ChildValues))
                            {
                                enumerable.Add(new DataReaderWebHierarchyData(childRecord, rel.ChildDataViewID, _ownerDataSource, records.OwnerAdapter.Schema));
                            }
                        }
                    }
                    else
                    {
                        foreach (DataRecord childRecord in records)
                        {
                            object[] ChildValues = childRecord.GetValues(ChildColumns);

                            if (this.AreEqual(SelectedValues, ChildValues))
                            {
                                enumerable.Add(new WebHierarchyData(childRecord, rel.ChildDataViewID, _ownerDataSource));
                            }
                        }
                    }
				}
                lastIndex++;
			}
            return enumerable;
		}
		#endregion //GetChildren

		#region GetParent

		/// <summary>
		/// Retrieves the parent multilevel data that represents the immediate container.
		/// </summary>
		/// <returns></returns>
		public IHierarchyData GetParent()
		{
			IHierarchicalEnumerable records = new WebHierarchicalEnumerable();

			// Always returns null.
			IHierarchyData record = null;
			return record;
		}
		#endregion //GetParent

		#endregion //Base Class Overrides
		#region ICustomTypeDescriptor Members

		#region ICustomTypeDescriptor.GetAttributes

		/// <summary>
		/// Gets the attributes.
		/// </summary>
		/// <returns></returns>
		System.ComponentModel.AttributeCollection ICustomTypeDescriptor.GetAttributes()
		{
            return System.ComponentModel.AttributeCollection.Empty;
		}
		#endregion //ICustomTypeDescriptor.GetAttributes

		#region ICustomTypeDescriptor.GetClassName

		/// <summary>
		/// Gets the name of the class.
		/// </summary>
		/// <returns></returns>
		string ICustomTypeDescriptor.GetClassName()
		{
			return GetType().Name;
		}
		#endregion //ICustomTypeDescriptor.GetClassName

		#region ICustomTypeDescriptor.GetComponentName

		/// <summary>
		/// Gets the name of the component.
		/// </summary>
		/// <returns></returns>
		string ICustomTypeDescriptor.GetComponentName()
		{
			return null;
		}
		#endregion //ICustomTypeDescriptor.GetComponentName

		#region ICustomTypeDescriptor.GetConverter

		/// <summary>
		/// Gets the converter.
		/// </summary>
		/// <returns></returns>
		TypeConverter ICustomTypeDescriptor.GetConverter()
        {
            return null;
        }
		#endregion //ICustomTypeDescriptor.GetConverter

		#region ICustomTypeDescriptor.GetDefaultEvent

		/// <summary>
		/// Gets the default event.
		/// </summary>
		/// <returns></returns>
		EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
		{
			return null;
		}
		#endregion //ICustomTypeDescriptor.GetDefaultEvent

		#region ICustomTypeDescriptor.GetDefaultProperty

		/// <summary>
		/// Gets the default property.
		/// </summary>
		/// <returns></returns>
		PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
		{
            return new WebHierarchyDataPropertyDescriptor(TypeDescriptor.GetDefaultProperty(_dataItem));
		}
		#endregion //ICustomTypeDescriptor.GetDefaultProperty

		#region ICustomTypeDescriptor.GetEditor

		/// <summary>
		/// Gets the editor.
		/// </summary>
		/// <param name="editorBaseType"></param>
		/// <returns></returns>
		object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
		{
			return null;
		}
		#endregion //ICustomTypeDescriptor.GetEditor

		#region ICustomTypeDescriptor.GetEvents(Attribute[] attributes)

		/// <summary>
		/// Gets the events.
		/// </summary>
		/// <param name="attributes"></param>
		/// <returns></returns>
		EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
		{
			return null;
		}
		#endregion //ICustomTypeDescriptor.GetEvents(Attribute[] attributes)

		#region ICustomTypeDescriptor.GetEvents

		/// <summary>
		/// Gets the events.
		/// </summary>
		/// <returns></returns>
		EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
		{
			return null;
		}
		#endregion //ICustomTypeDescriptor.GetEvents

		#region ICustomTypeDescriptor.GetProperties(Attribute[] attributes)

		/// <summary>
		/// Gets the properties.
		/// </summary>
		/// <param name="attributes"></param>
		/// <returns></returns>
		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(
			Attribute[] attributes)
		{

            // The attributes filter is ignored, and every property of the underlying item is
            // wrapped.
            List<PropertyDescriptor> propDescriptors = new List<PropertyDescriptor>();

            PropertyDescriptorCollection itemCol =
                 TypeDescriptor.GetProperties(_dataItem);
            foreach (PropertyDescriptor descriptor in itemCol)
            {
                propDescriptors.Add(
                    new WebHierarchyDataPropertyDescriptor(descriptor));

            }

            return new PropertyDescriptorCollection(propDescriptors.ToArray());
		}
		#endregion //ICustomTypeDescriptor.GetProperties(Attribute[] attributes)

		#region ICustomTypeDescriptor.GetProperties

		/// <summary>
		/// Gets the properties.
		/// </summary>
		/// <returns></returns>
		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
		{
			return ((ICustomTypeDescriptor)this).GetProperties(null);
		}
		#endregion //ICustomTypeDescriptor.GetProperties

		#region ICustomTypeDescriptor.GetPropertyOwner

		/// <summary>
		/// Gets the property owner.
		/// </summary>
		/// <param name="pd"></param>
		/// <returns></returns>
		object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
        {
            // Wrapped descriptors are bound to this wrapper. Any other descriptor has no owner
            // here.
            if (pd is WebHierarchyDataPropertyDescriptor)
                return this;
            return null;
		}
		#endregion //ICustomTypeDescriptor.GetPropertyOwner

		#endregion //ICustomTypeDescriptor Members
        #region Base class overrides

		/// <summary>
		/// Provides a human readable string that represents this instance.
		/// </summary>
		public override string ToString()
		{
            return this.Item.ToString();
		}
        #endregion //Base class overrides

        #region Properties and Ctor
        DataRecord _dataRecord;
        object _dataItem;
        string _path;
        string _viewId;
        List<DataRelation> _relations;
        WebHierarchicalDataSource _ownerDataSource;

        protected List<DataRelation> Relations { get { return _relations; } }
        protected WebHierarchicalDataSource OwnerDataSource { get { return _ownerDataSource; } }

        /// <summary>
        /// Path syntax: '/' separates the view id and key values, "~/~" separates relations, and
        /// "~!~" stands in for a '/' inside a value.
        /// </summary>
        const char PATH_SEPARATOR = '/';
        const string SLASH_PLACE_HOLDER = "~!~";
        const string RELATION_PATH_SEPARATOR = "~/~";

        /// <summary>
        /// Relations for the view are looked up once here, so dataRecord and ownerDataSource must
        /// not be null.
        /// </summary>
        public WebHierarchyData(DataRecord dataRecord, string viewId, WebHierarchicalDataSource ownerDataSource)
        {
            _dataRecord = dataRecord;
            _dataItem = dataRecord.DataItem;
            _viewId = viewId;
            _ownerDataSource = ownerDataSource;
            _relations = ownerDataSource.DataRelations.FindByParentDataViewID(viewId);
        }
        /// <summary>
        /// The view id and relations stay unset until GetChildren parses the path.
        /// </summary>
        public WebHierarchyData(string viewPath, WebHierarchicalDataSource ownerDataSource)
        {
            _path = viewPath;
            _ownerDataSource = ownerDataSource;
        }
        #endregion Properties and Ctor
    }
}
