using System;
using System.Text;
using System.Data;
using System.Web.UI;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using Infragistics;
using System.Web.UI.WebControls;

using System.Linq;

namespace Infragistics.Web.UI.Framework.Data
{
    /// <summary>
    /// Represents an adapter for client binding to a generic <see cref="ICollection&lt;T&gt;"/> object.
    /// </summary>
    public class GenericCollectionDataSourceAdapter : EnumerableDataSourceAdapter
    {
        /// <summary>
        /// Initializes a new instance of <see cref="GenericCollectionDataSourceAdapter"/> class using default constructor.
        /// </summary>
        public GenericCollectionDataSourceAdapter()
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="GenericCollectionDataSourceAdapter"/> class.
        /// </summary>
        /// <param name="owner">An object that exposes the current <see cref="GenericCollectionDataSourceAdapter"/> instance.</param>
        /// <param name="source">The wrapped collection.</param>
        /// <param name="enableDataSum">A value that indicates whether data summarization is enabled.</param>
        public GenericCollectionDataSourceAdapter(DataSourceObjectView owner, object source, bool enableDataSum)
            : base(owner, source, enableDataSum)
        {
        }

        #region Methods
        /// <summary>
        /// Gets the data record type of the wrapped collection.
        /// </summary>
        /// <returns>The data record type of the wrapped collection.</returns>
        protected Type GetCollectionItemType() { 
            // This returns the T of the first ICollection<T> the source implements, or null when
            // none is implemented. Interface order decides the result for types implementing
            // several.
            foreach (Type oI in Source.GetType().GetInterfaces())
            {
                if (oI.IsGenericType && oI.GetGenericTypeDefinition() == typeof(ICollection<>))
                {
                    return oI.GetGenericArguments()[0];
                }
            }

            return null;
        }
        #region Data Source View Operations
        /// <summary>
        /// Instanciates a new data item of the given type and inserts it into the underlying collection with the specified data.
        /// </summary>
        /// <param name="values">A dictionary containing property names and values that should be insetted.</param>
        /// <param name="callback">Method that should be called after the operation is completed.</param>
        public override void Insert(System.Collections.IDictionary values, System.Web.UI.DataSourceViewOperationCallback callback)
        {
            base.Insert(values, callback);
            if (Source == null)
            {
                return;
            }

            Type oItemType = this.GetCollectionItemType();

            if (oItemType == (Type)null)
            {
                Exception ex = new Exception(SR.GetString("DA_EX_ItemTypeNotSpecified"));
                if (!callback(0, ex))
                {
                    throw ex;
                }
                return;
            }

            ConstructorInfo oCI = oItemType.GetConstructor(System.Type.EmptyTypes);
            if (oCI == (ConstructorInfo)null)
            {
                Exception ex = new Exception(string.Format(SR.GetString("DA_EX_ItemNotCreated"), oItemType.Name));
                if (!callback(0, ex))
                {
                    throw ex;
                }
                return;
            }

            try
            {
                object oNewItem = oCI.Invoke(null);
                this.PopulateObject(oNewItem, values, null);

                // Add is resolved by reflection on the concrete collection type because T is known
                // only at run time. If no single matching overload is found, oMI is null and the
                // invoke fails into the callback.
                MethodInfo oMI = Source.GetType().GetMethod("Add", new Type[] { oNewItem.GetType() });

                oMI.Invoke(Source, new object[] { oNewItem });

                // The count is invalidated so the next GetRecordCount re-reads it after the add.
                this._recordCount = -1;
            }
            catch (Exception ex)
            {
                if (!callback(0, ex))
                {
                    throw ex;
                }
                return;
            }

            callback(1, null);
        }

        /// <summary>
        /// Deletes an item from the underlying collection.
        /// </summary>
        /// <param name="keys">A dictionary containing the names and values for primary key fields of the given object.</param>
        /// <param name="oldValues">A dictionary containing property names and the original values of the specified object.</param>
        /// <param name="callback">Method that should be called after the operation is completed.</param>
        public override void Delete(System.Collections.IDictionary keys, System.Collections.IDictionary oldValues, System.Web.UI.DataSourceViewOperationCallback callback)
        {
			base.Delete(keys, oldValues, callback);

			if (Source == null)
            {
                return;
            }

            try
            {
                object item = base.GetSourceItemByKeys(keys);

                // Remove is looked up for the item's runtime type. An item that is a subtype of T
                // may find no matching overload.
                MethodInfo oMI = Source.GetType().GetMethod("Remove", new Type[] { item.GetType() });

                oMI.Invoke(Source, new object[] { item });

                // The count is reset so the removal is reflected on the next read.
                this._recordCount = -1;
            }
            catch (Exception ex)
            {
                if (!callback(0, ex))
                {
                    throw ex;
                }
                return;
            }

            callback(1, null);
        }

        /// <summary>
        /// Gets number of rows in the underlying collection.
        /// </summary>
        /// <returns></returns>
        public override int GetRecordCount()
        {
            if (_recordCount == -1)
            {
                if (this.FilterRecord != null)
                {
                    _recordCount = this.Records.Count;
                    return _recordCount;
                }

                // Count is read through reflection. Length is the fallback for array-like sources.
                // A source exposing neither throws here.
                PropertyInfo oPI = Source.GetType().GetProperty("Count");
                if (oPI == (PropertyInfo)null)
                {
                    oPI = Source.GetType().GetProperty("Length");
                }
                _recordCount = (int)oPI.GetValue(Source, null);
            }
            return _recordCount;
        }
        #endregion
        #endregion
    }
}
