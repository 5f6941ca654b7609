using System;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// DescriptorObjectProps - Enumerates the default properties of Grid-Behavior collection.
    /// </summary>
    internal enum DescriptorObjectProps
    {
        /// <summary>
        /// Descriptor fields run from 0 to 4, so Count is 5.
        /// </summary>
        HashKey = 0,
        Type,
        Name,
        Id,
        Props,
        Count
    }
}
