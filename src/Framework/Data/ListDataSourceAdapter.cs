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
    /// Represent an adapter for client binding to the <see cref="IList"/> object.
    /// </summary>
    public class ListDataSourceAdapter : CollectionDataSourceAdapter
    {
        /// <summary>
        /// Initializes a new instance of <see cref="ListDataSourceAdapter"/> class using default constructor.
        /// </summary>
        public ListDataSourceAdapter()
        { 
        }

        /// <summary>
        /// Initializes a new instance of <see cref="ListDataSourceAdapter"/> class.
        /// </summary>
        /// <param name="owner">An object that exposes the current <see cref="ListDataSourceAdapter"/> instance.</param>
        /// <param name="source">The wrapped collection.</param>
        /// <param name="enableDataSum">A value that indicates whether data summarization is enabled.</param>
        public ListDataSourceAdapter(DataSourceObjectView owner, object source, bool enableDataSum)
            : base(owner, source, enableDataSum)
        {
        }

        #region Properties

        /// <summary>
        /// Gets or sets the wrapped collection.
        /// </summary>
        public virtual IList Source
        {
            get { return base.Source as IList; }
            set { base.Source = value; }
        }
        #endregion

        #region Methods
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

            // The item type is inferred from the first element, so an empty list cannot create new
            // items and reports a failure instead.
            if (Source.Count < 1)
            {
                Exception ex = new Exception(SR.GetString("DA_EX_DataSourceEmpty"));
                if (!callback(0, ex))
                {
                    throw ex;
                }
                return;
            }

            // Only the first element's runtime type is constructed. In a list of mixed subtypes,
            // new items take that first type.
            Type oItemType = Source[0].GetType();
            ConstructorInfo oCI = oItemType.GetConstructor(System.Type.EmptyTypes);
            if (oCI == (ConstructorInfo)null)
            {
                Exception ex = new Exception(string.Format("Can not create data item. Type {0} does not contain parameterless constructor.", oItemType.Name));
                if (!callback(0, ex))
                {
                    throw ex;
                }
                return;
            }

            try
            {
                // The item is populated before it is added, so a failed conversion leaves the list
                // unchanged.
                object oNewItem = oCI.Invoke(null);
                this.PopulateObject(oNewItem, values, null);
                Source.Add(oNewItem);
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
                object item = this.GetSourceItemByKeys(keys);
                // IList.Remove takes out the first element equal to the located item.
                Source.Remove(item);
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
        #endregion
        #endregion
    }
}
