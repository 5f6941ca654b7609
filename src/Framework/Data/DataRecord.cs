/*
 * Wraps one row of a data source so callers can read and write its fields whether the row is live
 * or was rebuilt from view state. A record holds either a data item, whose fields are read through
 * the owning collection's adapter, or only a StateBag whose keys are field names. GetValue,
 * SetValue and GetFieldNames choose a path by checking which of the two is present. SaveViewState
 * copies the item's serializable non-list properties, the adapter's unbound fields and any
 * hierarchy values into the bag. LoadViewState restores them, so a record saved with an item comes
 * back without one. DataRecordPropertDescriptor exposes restored keys as properties that read back
 * through GetValue.
 */
using System;
using System.Web.UI;
using System.ComponentModel;
using System.Collections.Generic;

namespace Infragistics.Web.UI.Framework.Data
{
    public class DataRecord : IComparable,
        IStateManager, ICustomTypeDescriptor, IHierarchyData
    {
        /// <summary>
        /// The collection this record belongs to; DataKey, field reads on live items and
        /// SaveViewState all reach the adapter through it.
        /// </summary>
        private DataRecordCollection owner;
        public DataRecord(DataRecordCollection owner)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Passing another DataRecord shares that record's StateBag instance rather than its data
        /// item, so both records then read and write the same restored values. Passing null leaves
        /// both the item and the bag empty.
        /// </summary>
        public DataRecord(DataRecordCollection owner, object dataItem)
        {
            this.owner = owner;
            if (dataItem != null)
            {
                if (!(dataItem is DataRecord))
                {
                    _dataItem = dataItem;
                }
                else
                {
                    // Reading ViewState on the source record creates an empty bag there if it had
                    // none, so both records then count as having view state.
                    _viewState = ((DataRecord)dataItem).ViewState; 
                }
            }
        }

        public DataRecordCollection OwnerCollection
        {
            get
            {
                return owner;
            }
        }
        public virtual object DataItem
        {
            get
            {
                 return _dataItem;
             }
            // A new item drops the bag, so reads go back to the adapter instead of returning
            // values restored for the old item; HasViewState stays false until something touches
            // ViewState again.
            set {
                 _dataItem = value;
                 _viewState = null;
             }
         }
         private object _dataItem;
         /// <summary>
         /// Rebuilt from the adapter's primary key fields on every read, so it follows the record's
         /// current field values; if the adapter has no primary key, the last assigned array is
         /// returned unchanged. Example: a two-field key on a record with Id 5 and Code "A" yields
         /// {5, "A"}.
         /// </summary>
         public virtual object[] DataKey
         {
             get
             {
                 DataField[] pk = OwnerCollection.OwnerAdapter.PrimaryKey;
                 if (pk != null)
                 {
                     // A new array is made only when the key's field count changed; otherwise the
                     // cached array is refilled in place, so an array handed out earlier also sees
                     // the new values.
                     if (_dataKey == null || _dataKey.Length != pk.Length)
                     {
                         _dataKey = new object[pk.Length];
                         for (int i = 0; i < pk.Length; i++)
                         {
                             _dataKey[i] = GetValue(pk[i]); 
                         }
                     }
                     else
                     {
                         for (int i = 0; i < pk.Length; i++)
                         {
                             _dataKey[i] = GetValue(pk[i]); 
                         }
                     }
                 }
                 return _dataKey;
             }
             set {
                 _dataKey = value; 
             }
         }
         private object[] _dataKey;
         /// <summary>
         /// -1 means not yet assigned; DataRecordsEnumerator.MoveNext numbers a record itself when
         /// the collection leaves this at -1.
         /// </summary>
         public virtual int DataSourceIndex
         {
             get
             {
                return _dataSourceIndex; 
             }
             set {
                 _dataSourceIndex = value; 
             }
         }
         private int _dataSourceIndex = -1;
         public virtual object GetValue(DataField field)
         {
             return GetValue(field.Name);
         }
         /// <summary>
         /// Restored values are used only when there is no data item; a record with neither an item
         /// nor a bag still goes to the adapter.
         /// </summary>
         public virtual object GetValue(string fieldName)
         {
             if (DataItem == null && HasViewState)
                 return ViewState[fieldName];
             return OwnerCollection.OwnerAdapter.GetValue(this, fieldName);
         }
         /// <summary>
         /// A record with neither a data item nor a bag ignores the write; on a restored record the
         /// change stays in the bag and is included the next time its view state is saved.
         /// </summary>
         internal void SetValue(string fieldName, object value)
         {
             if (DataItem == null && HasViewState)
             {
                 ViewState[fieldName] = value;
             }
             else if (DataItem != null)
             {
                 OwnerCollection.OwnerAdapter.SetValue(this, fieldName, value);
             }
         }
         public virtual object[] GetValues(string[] fieldNames)
         {
             object[] retVal = new object[fieldNames.Length];
             for (int i = 0; i < fieldNames.Length; i++)
             {
                 retVal[i] = GetValue(fieldNames[i]);
             }
             return retVal;
         }
         /// <summary>
         /// Returns null when the record has neither an item nor a bag. For a live item the result
         /// is its property names followed by the adapter's unbound field names, so an item with 3
         /// properties and 2 unbound fields gives 5 names.
         /// </summary>
         public string[] GetFieldNames()
         {
             string[] retVal = null;
             if (DataItem == null && HasViewState)
             {
                 retVal = new string[ViewState.Keys.Count];
                 int i = 0;
                 foreach (string key in ViewState.Keys)
                 {
                     retVal[i++] = key;
                 }
             }
             else if (DataItem != null)
             {
                 PropertyDescriptorCollection col = System.ComponentModel.TypeDescriptor.GetProperties(DataItem);
                 retVal = new string[col.Count + OwnerCollection.OwnerAdapter.UnboundFields.Count];
                 int i = 0;
                 foreach (PropertyDescriptor prop in col)
                 {
                     retVal[i++] = prop.Name;
                 }
                 foreach (DataField field in OwnerCollection.OwnerAdapter.UnboundFields)
                 {
                     retVal[i++] = field.Name;
                 }
             }
             return retVal;
         }

         #region IComparable Members

        /// <summary>
        /// When both data items implement IComparable, their own comparison decides. Otherwise
        /// fields are compared in the owning SortableRecordsCollection's sort order, the first
        /// nonzero result wins, and a descending field flips its sign. Example: sorted by Name then
        /// Age descending, with equal names, if DataBot.Compare gives -1 for ages 30 and 40, the
        /// result becomes 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            DataRecord sr = obj as DataRecord;
            if (DataItem is IComparable && sr.DataItem is IComparable)
            {
                return ((IComparable)DataItem).CompareTo(sr.DataItem);
            }
            SortableRecordsCollection sortable = OwnerCollection as SortableRecordsCollection;
            // Without a sort definition every pair compares as equal.
            if (sortable == null || sortable.SortedRecords == null) return 0;

            int result = 0;
            int i = 0;
            while (result == 0 && i < sortable.SortedRecords.Length)
            {
                SortedRecord col = sortable.SortedRecords[i++];
                object item1 = GetValue(col.FieldName);
                object item2 = sr.GetValue(col.FieldName);

                result = DataBot.Compare(item1, item2);
                if (col.SortDirection == SortDirection.Descending)
                {
                    result = -result;
                }
            }
            return result;
        }

         #endregion

         #region view state handling

         /// <summary>
         /// Created on first read, so merely reading this property makes HasViewState true; code
         /// that only needs to test for restored data must use HasViewState instead.
         /// </summary>
         protected StateBag ViewState
         {
             get
             {
                 if (_viewState == null)
                     _viewState = new StateBag();
                 return _viewState;
             }
         }
         private StateBag _viewState;
         #endregion

         #region IStateManager Members

         protected bool HasViewState
         {
             get
             {
                 return _viewState != null;
             }
         }

         /// <summary>
         /// After the bag is restored, the type, path and has-children values are copied back into
         /// their fields, so IHierarchyData answers without a data item; children, parent and item
         /// are not read from the bag.
         /// </summary>
         protected virtual void LoadViewState(object state)
         {
             ((IStateManager)ViewState).LoadViewState(state); 
             if (ViewState["ihdType"] != null)
                 _ihdType = (string)ViewState["ihdType"];
             if (ViewState["ihdPath"] != null)
                 _ihdPath = (string)ViewState["ihdPath"];
             if (ViewState["ihdHasChildren"] != null)
                 _ihdHasChildren = (bool)ViewState["ihdHasChildren"];
         }

         /// <summary>
         /// Only a record with a data item rebuilds its bag. It clears the bag, then stores the
         /// item's serializable properties, the unbound fields, extra adapter data and the
         /// hierarchy values. A restored record without an item saves its bag as it stands,
         /// including any SetValue changes.
         /// </summary>
         protected virtual object SaveViewState()
         {
             if (DataItem != null)
             {
                 ViewState.Clear();
                 PropertyDescriptorCollection col = System.ComponentModel.TypeDescriptor.GetProperties(DataItem);
                 foreach (PropertyDescriptor prop in col)
                 {
                     // List-typed properties are skipped, except byte arrays, which implement
                     // IList but are kept as one value.
                     if (!typeof(System.Collections.IList).IsAssignableFrom(prop.PropertyType) || prop.PropertyType == typeof(byte[]))
                     {
                         if (prop.PropertyType.IsSerializable)
                             ViewState[prop.Name] = prop.GetValue(DataItem);
                     }
                 }
                 // save unbound data too 
                 foreach (DataField field in OwnerCollection.OwnerAdapter.UnboundFields)
                 {
                     // GetValue still reaches the adapter here because DataItem is set.
                     ViewState[field.Name] = GetValue(field);
                 }
                 // and any extra data
                 OwnerCollection.OwnerAdapter.SaveExtraViewStateForRecord(this, ViewState);

                 // if data item implements IHierarchyData interface we keep its properties
                 // because we actually rely on them; the simple ones are saved in viewstate
                 if (typeof(IHierarchyData).IsAssignableFrom(DataItem.GetType()))
                 {
                     IHierarchyData hier = (IHierarchyData)DataItem;
                     _ihdChildren = hier.GetChildren();
                     _ihdParent = hier.GetParent();
                     _ihdItem = hier.Item;
                     _ihdType = hier.Type;
                     _ihdPath = hier.Path;
                     _ihdHasChildren = hier.HasChildren;
                 }
                 // These three keys are written even for non-hierarchical items, where they hold
                 // empty strings and false, so a restored record always has them to read back.
                 ViewState["ihdType"] = _ihdType;
                 ViewState["ihdPath"] = _ihdPath;
                 ViewState["ihdHasChildren"] = _ihdHasChildren;
             }
             // The StateBag's own save result is what the collection stores for this record.
             return ((IStateManager)ViewState).SaveViewState();
         }

         /// <summary>
         /// Starting tracking also creates the bag, so a tracked record reports HasViewState and,
         /// with no data item, reads and writes its fields there.
         /// </summary>
         protected virtual void TrackViewState()
         {
             ((IStateManager)ViewState).TrackViewState();
         }

         bool IStateManager.IsTrackingViewState
         {
             get { return ((IStateManager)ViewState).IsTrackingViewState; }
         }

         void IStateManager.LoadViewState(object state)
         {
             LoadViewState(state);
         }

         object IStateManager.SaveViewState()
         {
             return SaveViewState();
         }

         void IStateManager.TrackViewState()
         {
             TrackViewState();
         }
        #endregion

        #region ICustomTypeDescriptor Members

        System.ComponentModel.AttributeCollection ICustomTypeDescriptor.GetAttributes()
        {
            throw new NotImplementedException();
        }

        string ICustomTypeDescriptor.GetClassName()
        {
            throw new NotImplementedException();
        }

        string ICustomTypeDescriptor.GetComponentName()
        {
            throw new NotImplementedException();
        }

        TypeConverter ICustomTypeDescriptor.GetConverter()
        {
            throw new NotImplementedException();
        }

        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
        {
            throw new NotImplementedException();
        }

        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
        {
            throw new NotImplementedException();
        }

        object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
        {
            throw new NotImplementedException();
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
        {
            throw new NotImplementedException();
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Descriptors are built once from the bag's keys and cached, so keys added afterwards do
        /// not appear; a record that has neither a cached set nor a bag gets null.
        /// </summary>
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            if (_props == null && HasViewState)
            {
                PropertyDescriptor[] col = new PropertyDescriptor[ViewState.Keys.Count];
                int i = 0;
                foreach (string key in ViewState.Keys)
                {
                    // Each descriptor reads its value back through DataRecord.GetValue using the
                    // key as the field name.
                    col[i++] = new DataRecordPropertDescriptor(key, null);
                }
                _props = new PropertyDescriptorCollection(col);
            }
            return _props;
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            return ((ICustomTypeDescriptor)this).GetProperties(null);
        }

        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
        {
            throw new NotImplementedException();
        }

         private PropertyDescriptorCollection _props;

         #endregion

         #region IHierarchyData members
         /// <summary>
         /// These members return what SaveViewState captured from a hierarchical data item, or what
         /// LoadViewState restored; they do not consult the current item on each call.
         /// </summary>
         IHierarchicalEnumerable IHierarchyData.GetChildren()
         {
             return _ihdChildren;
         }

         IHierarchyData IHierarchyData.GetParent()
         {
             return _ihdParent;
         }

         bool IHierarchyData.HasChildren
         {
             get { return _ihdHasChildren; }
         }

         object IHierarchyData.Item
         {
             get { return _ihdItem; }
         }

         string IHierarchyData.Path
         {
             get { return _ihdPath; }
         }

         string IHierarchyData.Type
         {
             get { return _ihdType; }
         }

         #endregion
         private IHierarchicalEnumerable _ihdChildren;
         private IHierarchyData _ihdParent;
         private bool _ihdHasChildren;
         private object _ihdItem;
         /// <summary>
         /// Empty strings rather than null, so SaveViewState has values to store even when the item
         /// is not hierarchical.
         /// </summary>
         private string _ihdPath = string.Empty;
         private string _ihdType = string.Empty;
    }
    /// <summary>
    /// Describes one field of a DataRecord by name; its value is read through the record's own
    /// GetValue.
    /// </summary>
    internal class DataRecordPropertDescriptor : PropertyDescriptor
    {
         public DataRecordPropertDescriptor(string name, Attribute[] attributes)
            : base(name, attributes)
        {

        }

        public override bool CanResetValue(object component)
        {
            throw new NotImplementedException();
        }

        public override Type ComponentType
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Returns null for any component that is not a DataRecord.
        /// </summary>
        public override object GetValue(object component)
        {
            DataRecord rec = component as DataRecord;
            if (rec != null)
            {
                return rec.GetValue(Name); 
            }
            return null;
        }

        public override bool IsReadOnly
        {
            get { throw new NotImplementedException(); }
        }

        public override Type PropertyType
        {
            get { throw new NotImplementedException(); }
        }

        public override void ResetValue(object component)
        {
            throw new NotImplementedException();
        }

        public override void SetValue(object component, object value)
        {
            throw new NotImplementedException();
        }

        public override bool ShouldSerializeValue(object component)
        {
            throw new NotImplementedException();
        }
    }
}
