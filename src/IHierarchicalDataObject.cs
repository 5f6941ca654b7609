using Infragistics.Web.UI.Framework.Data;

namespace Infragistics.Web.UI
{
    /// <summary>
    /// Interface for data objects to render data.
    /// </summary>
    public interface IHierarchicalDataObject : IDataObject
    {
        /// <summary>
        /// Gets and sets the current data path.
        /// </summary>
        string DataPath { get; set; }

        /// <summary>
        /// Gets the level in the hierarchy.
        /// </summary>
        int Level{get;}

        /// <summary>
        /// Gets and sets a value indicating whether the data is populated.
        /// </summary>
        bool Populated { get; set; }

        /// <summary>
        /// Gets and sets a value indicating whether the data is empty.
        /// </summary>
        bool IsEmptyParent { get; set; }
    }
}
