using System.ComponentModel;
using System.Web.UI;
using Infragistics.Web.UI.Framework.Data;

namespace Infragistics.Web.UI
{
    /// <summary>
    /// Used to cleany hook binding logic to databound properties
    /// </summary>
    public interface IDataBinding
    {
        /// <summary>
        /// Pre-binding method which prepares the PropertyDescriptors for binding
        /// </summary>
        void PreBind(PropertyDescriptorCollection allDescriptors);

        /// <summary>
        /// Binds a value to the WebObject
        /// </summary>
        void BindValue(IDataObject webObject, object value);

        /// <summary>
        /// Determines whether this IHierarchicalBindingDescriptor will be used on a deeper binding to the specified child data when the IDataObject is bound hierarchically.
        /// </summary>
        bool ShouldBindToNextLevel(IHierarchicalDataObject webObject, IHierarchyData hierarchyData);
    }
}
