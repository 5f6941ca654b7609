using System.Web.UI;
using System.Collections;

namespace Infragistics.Web.UI.DataSourceControls
{
    /// <summary>
    /// Represents an enumerable object that contains a list of hierarchical data, represented by the child and parent <see cref="WebHierarchyData"/> items that comprise it.
    /// </summary>
    public class WebHierarchicalEnumerable : ArrayList, IHierarchicalEnumerable
    {
        /// <summary>
        /// Initializes a new instance of this type.
        /// </summary>
        public WebHierarchicalEnumerable()
        {

        }

        #region IHierarchicalEnumerable Members

        /// <summary>
        /// Gets the hierarchical data view for the specified enumerated item.
        /// </summary>
        /// <param name="enumeratedItem">The <see cref="WebHierarchyData"/> for which hierarchical data is returned.</param>
        /// <returns>The specified <see cref="WebHierarchyData"/>.</returns>
        public IHierarchyData GetHierarchyData(object enumeratedItem)
        {
            // Items that do not implement IHierarchyData yield null instead of throwing, so
            // callers walking the list must null-check each result before reading children.
            return enumeratedItem as IHierarchyData;
        }

        #endregion
    }
}
