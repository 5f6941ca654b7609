using System;
using System.Collections.Generic;

namespace Infragistics.Web.UI
{
    /// <summary>
    /// Enumerates <see cref="IDataObject"/> bindable data types.
    /// </summary>
    public enum DataSourceType
    {
        /// <summary>
        /// The type is invalid, not defined
        /// </summary>
        Invalid,
        /// <summary>
        /// Infragistics data source object (e.g., HierarchicalDataSourceModel and HierarchicalDataSourceDataView)
        /// </summary>
        DataSourceObject,
        /// <summary>
        /// Single value collections of strings and specific types (e.g., List&lt;string&gt; or List&lt;int&gt; )
        /// </summary>
        ScalerEnumerable,
        /// <summary>
        /// IEnumerable type objects (e.g., List&lt;DataRecord&gt;)
        /// </summary>
        IEnumerable,
        /// <summary>
        /// IListSource type objects
        /// </summary>
        IListSource,
        /// <summary>
        /// IDataSource (ADO.NET) type objects
        /// </summary>
        IDataSource,
        /// <summary>
        /// IHierarchyData (ASP.NET framework) type objects
        /// </summary>
        IHierarchicalEnumerable,
        /// <summary>
        /// IHierarchicalDataSource (ADO.NET) type objects
        /// </summary>
        IHierarchicalDataSource,
        /// <summary>
        /// INavigateUIData objects
        /// </summary>
        INavigateUIData, 
        /// <summary>
        /// Xml type objects
        /// </summary>
        Xml,
        /// <summary>
        /// DataSet type objects
        /// </summary>
        DataSet,
        /// <summary>
        /// DataTable type objects
        /// </summary>
        DataTable,
        /// <summary>
        /// DataView type objects
        /// </summary>
        DataView,
        /// <summary>
        /// DataReader type and IDataReader objects
        /// </summary>
        DataReader    
    }
}
