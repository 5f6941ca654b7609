using System;
using System.Text;
using System.Data;
using System.Web.UI;
using System.Reflection;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using Infragistics;
using System.Web.UI.WebControls;

using System.Linq;

namespace Infragistics.Web.UI.Framework.Data
{
    /// <summary>
    /// Represents an adapter for client binding to a <see cref="IEnumerable"/> collection.
    /// </summary>
    public class EnumerableDataSourceAdapter : DataSourceAdapter
    {
        /// <summary>
        /// Initializes a new instance of <see cref="EnumerableDataSourceAdapter"/> class using default constructor.
        /// </summary>
        public EnumerableDataSourceAdapter()
        { 
        }
        /// <summary>
        /// Initializes a new instance of <see cref="EnumerableDataSourceAdapter"/> class.
        /// </summary>
        /// <param name="owner">An object that exposes the current <see cref="EnumerableDataSourceAdapter"/> instance.</param>
        /// <param name="source">The wrapped collection.</param>
        /// <param name="enableDataSum">A value that indicates whether data summarization is enabled.</param>
        public EnumerableDataSourceAdapter(DataSourceObjectView owner, object source, bool enableDataSum)
            : base(owner, source, enableDataSum)
        {
            // The enumerator is fetched only to peek at the first item; it is not kept, so
            // InitRecords later asks the source for a fresh one.
            IEnumerable oSource = this.Source;
            IEnumerator oE = oSource.GetEnumerator();
            try
            {
                // Some enumerators reject Reset, including those the C# compiler generates for
                // iterators, which throw NotSupportedException. Either refusal is ignored, because
                // a freshly obtained enumerator already sits before the first item.
                oE.Reset();
            }
            catch (NotSupportedException)
            {
            }
            catch (NotImplementedException)
            {
            }

            // A collection that is not itself an ITypedList but whose first item is one, for
            // example a list of DataViews, is read through property descriptors rather than
            // reflection. An empty source leaves the flag false.
            if (!(oSource is ITypedList) && oE.MoveNext() && oE.Current is ITypedList)
            {
                IsEnumerableITypeList = true;
            }
        }

        #region Properties
        /// <summary>
        /// Gets or sets the wrapped collection.
        /// </summary>
        public virtual IEnumerable Source
        {
            get { return base.Source as IEnumerable; }
            set { base.Source = value; }
        }
        #endregion

        #region Methods
        #region Data Source Events
        /// <summary>
        /// Gets the specified item from the underlying collection.
        /// </summary>
        /// <param name="keys">A dictionary containing the names and values for primary key fields of specified item.</param>
        /// <returns>he specified item from the underlying collection.</returns>
        protected object GetSourceItemByKeys(System.Collections.IDictionary keys)
        {
            // For typed lists, keys are matched through the schema's property descriptors;
            // otherwise they are matched through reflection on each item's runtime type.
            bool typedList = Source != null && (Source is ITypedList || IsEnumerableITypeList);

            bool found;
            Type itemType;

            foreach (object item in Source)
            {
                found = true;

                itemType = item.GetType();

                // Every key must match for an item to be returned. The first item that satisfies
                // all keys wins, so duplicate keys resolve to the earliest item in enumeration
                // order.
                foreach (string key in keys.Keys)
                {
                    if (typedList)
                    {
                        // The schema is built lazily here because a delete can arrive before any
                        // select has initialised it.
                        if (this.Schema == null || (this.Schema != null && this.Schema.OriginalSchema == null))
                        {
                            this.InitSchemaFromEnumerable(this.Source);
                        }
                        PropertyDescriptor oP = ((PropertyDescriptorCollection)this.Schema.OriginalSchema)[key];
                        object value = oP != null ? oP.GetValue(item) : null;

                        // Only a property present in the schema whose value equals the key value
                        // counts as a match.
                        if (oP != null && object.Equals(value, keys[key]))
                            continue;

                        found = false;
                        break;
                    }
                    else
                    {
                        // In reflection mode, a key naming no property, or a property whose value
                        // is null, throws a NullReferenceException instead of reporting "not
                        // found".
                        if (!itemType.GetProperty(key).GetValue(item, null).Equals(keys[key]))
                        {
                            found = false;
                            break;
                        }
                    }
                }

                if (found)
                    return item;
            }

            // This is reached on an empty source or when no item matches. Callers turn the
            // exception into a failed callback.
            throw new Exception(SR.GetString("DA_EX_ItemNotFound"));
        }

        /// <summary>
        /// Populates a <see cref="IEnumerable"/> object with the specified data.
        /// </summary>
        /// <param name="dataRowView">The object that should be populated.</param>
        /// <param name="values">A dictionary containing property names and the new value for each property.</param>
        /// <param name="oldValues">A dictionary containing property names and the original values of the specified object.</param>
        protected void PopulateObject(DataSourceControls.WebHierarchyData dataRowView, System.Collections.IDictionary values, System.Collections.IDictionary oldValues)
        {
            // This overload assumes the hierarchy item wraps a DataRowView; any other item type
            // fails the cast here.
            DataRow row = (dataRowView.Item as DataRowView).Row;
            if (row != null)
            {
                // BeginEdit and EndEdit bracket the changes so the row raises its change and
                // validation once, after all columns are set.
                row.BeginEdit();
                try
                {
                    foreach (DictionaryEntry entry in values)
                    {
                        // The comparison uses != on object, which is reference inequality. Boxed
                        // values that are equal still count as changed and are written again.
                        if (oldValues.Contains(entry.Key) && oldValues[entry.Key] != entry.Value)
                        {
                            if (entry.Value == null)
                            {
                                // DataRow columns do not accept null, so a cleared value is stored
                                // as DBNull.
                                row[entry.Key.ToString()] = DBNull.Value;
                            }
                            else
                            {
                                row[entry.Key.ToString()] = entry.Value;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    throw e;
                }
                finally
                {
                    row.EndEdit();
                }
            }
        }

        /// <summary>
        /// Populates a <see cref="IEnumerable"/> based collection with the specified data. 
        /// </summary>
        /// <param name="obj">The object that should be populated. Can be instance of WebHierarchyData, WHDGListNodeITyped or ListNode.</param>
        /// <param name="values">A dictionary containing property names and the new value for each property.</param>
        /// <param name="oldValues">A dictionary containing property names and the original values of the specified object.</param>
        protected void PopulateObject(object obj, System.Collections.IDictionary values, System.Collections.IDictionary oldValues)
        {
            if (obj is DataSourceControls.WebHierarchyData)
            {
                PopulateObject((DataSourceControls.WebHierarchyData)obj, values, oldValues);
                return;
            }

            if (obj is GridControls.WHDGListNodeITyped)
            {
                // For WHDG typed nodes, the node's own property descriptors describe the wrapped
                // item, so the schema lookup is bypassed.
                PopulateObject(((GridControls.WHDGListNodeITyped)obj).Item, values, oldValues, ((ITypedList)obj).GetItemProperties(null));
                return;
            }

            if (obj is ListNode)
            {
                PopulateObject(((ListNode)obj).Item, values, oldValues, null);
                return;
            }

            PopulateObject(obj, values, oldValues, null);
        }

        /// <summary>
        /// Populates a <see cref="IEnumerable"/> based collection with the specified data.
        /// </summary>
        /// <param name="obj">The object that should be populated.</param>
        /// <param name="values">A dictionary containing property names and the new value for each property.</param>
        /// <param name="oldValues">A dictionary containing property names and the original values of the specified object.</param>
        /// <param name="props">A <see cref="PropertyDescriptorCollection"/> collection containing all valid properties in the specified object.</param>
        protected void PopulateObject(object obj, System.Collections.IDictionary values, System.Collections.IDictionary oldValues, PropertyDescriptorCollection props)
        {
            // The method makes two passes. The first validates every changed key and its
            // conversion before anything is assigned, so a bad value does not leave the object
            // partly updated.
            Type objType = obj.GetType();
            bool typedList = Source != null && (Source is ITypedList || IsEnumerableITypeList);

            //First validate if all fields are existing properties 
            foreach (string key in values.Keys)
            {
                // A key is processed when there are no old values, as on insert, or when old and
                // new differ. The case where both are null is skipped.
                if (oldValues == null || ((values[key] != null || oldValues[key] != null) && (values[key] == null || !values[key].Equals(oldValues[key]))))
                {
                    Type t = null;

                    if (typedList || props != null)
                    {
                        if (props == null)
                        {
                            if (this.Schema == null || (this.Schema != null && this.Schema.OriginalSchema == null))
                            {
                                this.InitSchemaFromEnumerable(this.Source);
                            }
                            props = (PropertyDescriptorCollection)this.Schema.OriginalSchema;
                        }

                        PropertyDescriptor oP = props[key];
                        PropertyInfo oPropI = objType.GetProperty(key);
                        // If a property is missing from the descriptor collection but exists on
                        // the CLR type, its type is used for validation. The write pass then sets
                        // it through reflection.
                        if (oP == null && oPropI != (PropertyInfo)null)
                        {
                            t = oPropI.PropertyType;
                        }
                        else if (oP == null)
                        {
                            throw new Exception(string.Format("Property {0} not found.", key));
                        }
                        else if (oP.IsReadOnly)
                        {
                            throw new Exception(string.Format("Property {0} can not be written.", key));
                        }
                        else
                        {
                            t = oP.PropertyType;
                        }
                    }
                    else
                    {
                        PropertyInfo pi = objType.GetProperty(key);
                        if (pi == (PropertyInfo)null)
                        {
                            throw new Exception(string.Format("Property {0} not found.", key));
                        }
                        if (!pi.CanWrite)
                        {
                            throw new Exception(string.Format("Property {0} can not be written.", key));
                        }
                        t = pi.PropertyType;
                    }

                    //attempt to cast the value into the property type
                    try
                    {
                        // The conversion result is discarded; this call only proves the value is
                        // convertible before the second pass performs the real conversion.
                        DataBot.ChangeType(values[key], t);
                    }
                    catch (Exception ex)
                    {
                        string message = string.Format("Property {0} value can not be converted to {1}", key, t.Name);  
                        throw new Exception(message, ex);
                    }
                }
            }

            //Apply the value to the property 
            foreach (string key in values.Keys)
            {
                // This must use the same change test as the validation pass, so that only
                // validated keys are written.
                if (oldValues == null || ((values[key] != null || oldValues[key] != null) && (values[key] == null || !values[key].Equals(oldValues[key]))))
                {
                    //first try with properties
                    if (typedList || props != null)
                    {
                        // Descriptors are tried first because typed lists can expose columns that
                        // are not CLR properties. Otherwise the code falls back to reflection
                        // below.
                        if (props[key] != null)
                        {
                            PropertyDescriptor oProp = (PropertyDescriptor)props[key];
                            object pVal = DataBot.ChangeType(values[key], oProp.PropertyType);
                            oProp.SetValue(obj, pVal);
                            continue;
                        }
                    }

                    PropertyInfo proper = objType.GetProperty(key);
                    object pValue = DataBot.ChangeType(values[key], proper.PropertyType);
                    proper.SetValue(obj, pValue, null);
                }
            }
        }
        #endregion

        #region Data Source View Operations
        /// <summary>
        /// Updates an object in the underlying collection.
        /// </summary>
        /// <param name="dataItem">Item that should be updated.</param>
        /// <param name="keys">A dictionary containing the names and values for primary key fields of the given object.</param>
        /// <param name="values">A dictionary containing property names and the new value for each property.</param>
        /// <param name="oldValues">A dictionary containing property names and the original values of the specified object.</param>
        /// <param name="callback">Method that should be called after the operation is completed.</param>
        public override void Update(object dataItem, System.Collections.IDictionary keys, System.Collections.IDictionary values, System.Collections.IDictionary oldValues, System.Web.UI.DataSourceViewOperationCallback callback)
        {
			// The base call runs first. A null Source then ends the operation without invoking the
			// callback.
			base.Update(dataItem, keys, values, oldValues, callback);
            if (Source == null)
            {
                return;
            }

            try
            {
                this.PopulateObject(dataItem, values, oldValues);
            }
            catch (Exception ex)
            {
                // The callback returns true when it has handled the exception; otherwise the
                // exception is rethrown to the caller.
                if (!callback(0, ex))
                {
                    throw ex;
                }
                return;
            }

            // One affected record is always reported on success.
            callback(1, null);
        }

        /// <summary>
        /// Initializes the <see cref="SortableRecordsCollection"/>.
        /// </summary>
        /// <param name="arguments">A <see cref="DataSourceSelectArguments"/> object that will be used for sorting.</param>
        protected override void CreateRecords(DataSourceSelectArguments arguments)
        {
            //initialize records
            //always replaces an existing collection to absorb notifications on data changes
            
            if (this.CustomBinding) { _recordCount = -1; SetRecords(new DataRecordCollection(this)); return; }

            // -1 marks the count as stale, so GetRecordCount recounts against the new records
            // collection.
            _recordCount = -1;
            SetRecords(new SortableRecordsCollection(this, arguments.SortExpression));
        }
        #endregion

        internal protected override void InitSchema(DataSourceSelectArguments dsArguments)
        {
            if (Source == null)
            {
                return;
            }

            this.InitSchemaFromEnumerable(this.Source);
        }

        /// <summary>
        /// Initializes records.
        /// </summary>
        /// <param name="arguments"></param>
        protected override void InitRecords(DataSourceSelectArguments arguments)
        {
            if (Source == null)
                return;
            
            CreateRecords(arguments);
            Records.SelectArguments = arguments;
            Records.SetOriginalEnumerator(Source.GetEnumerator());
        }

        /// <summary>
        /// Gets the count of data records.
        /// </summary>
        /// <returns>Number of rows.</returns>
        public override int GetRecordCount()
        {
            // The count is cached until it is reset to -1. Non-filtered counting enumerates the
            // whole source once, which costs O(n).
            if (_recordCount == -1)
            {
                // When a filter is active, the count must come from the filtered records and not
                // from the raw source.
                if (this.FilterRecord != null)
                {
                    _recordCount = this.Records.Count;
                    return _recordCount;
                }
                //Enumerator for counting records need not be the exact same as the one used for enumerating records
                //this is cheaper to get
                IEnumerator oE = Source.GetEnumerator();
                try
                {
                    oE.Reset();
                }
                catch (NotSupportedException)
                {
                }
                catch (NotImplementedException)
                {
                }
                _recordCount = 0;
                while (oE.MoveNext())
                    _recordCount++;
            }
            return _recordCount;
        }

        /// <summary>
        /// Inserts an item to the underlying <see cref="IEnumerable"/> collection.
        /// </summary>
        /// <param name="values">A dictionary containing property names and values that should be insetted.</param>
        /// <param name="callback">Method that should be called after the operation is completed.</param>
        public override void Insert(System.Collections.IDictionary values, System.Web.UI.DataSourceViewOperationCallback callback)
        {
			base.Insert(values, callback);
			
			// After an insert, the records are re-pointed at a fresh source enumerator so the new
			// item becomes visible. In that case the cached count is marked stale.
			if (Source != null && Records != null)
            {
                Records.SetOriginalEnumerator(Source.GetEnumerator());
                _recordCount = -1;
                return;
            }
            if (Records != null)
            {
                _recordCount = this.Records.Count;
            }
        }
        
        #endregion
    }
}
