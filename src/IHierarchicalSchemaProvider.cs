using System;
using System.Collections.Generic;
using Infragistics.Web.UI.Framework.Data;

namespace Infragistics.Web.UI
{
    /// <summary>
    /// Summary description for IHierarchicalSchemaProvider
    /// </summary>
    public interface IHierarchicalSchemaProvider
    {
        /// <summary>
        /// Gets the hierarchical schema up to a specified levels. 
        /// </summary>
        /// <param name="maxDepth">Controls the levels of the heirarchy that will be returned.</param>
        List<IHierarchicalSchemaView> GetHierarchicalSchema(int maxDepth);

        /// <summary>
        /// Gets the execution-time view schema provided by the data source.
        /// </summary>
        DataFieldCollection GetViewSchema(String dataMember);
    }
} 
