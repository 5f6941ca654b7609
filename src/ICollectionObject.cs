using System;
using System.Web.UI;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI
{
    /// <summary>
    ///  Defines methods to be implemented by collection objects.
    /// </summary>
    public interface ICollectionObject
    {
        /// <summary>
        /// Returns the object type.
        /// </summary>
        /// <returns>The object type</returns>
        string GetObjectType();

        /// <summary>
        /// Gets the index of the object in the collection.
        /// </summary>
        int Index { get; }

        /// <summary>
        /// Called when the element has been removed from the collection. It is implemented to handle saving client state data.
        /// </summary>
        void OnRemovedFromCollection(Framework.ObjectCollection owner);

        /// <summary>
        /// Called when added the element to the collection. It is implemented to handle saving client state data.
        /// </summary>
        void OnAddedToCollection(Framework.ObjectCollection owner);

        /// <summary>
        /// Unlike the add and remove callbacks, this takes no owner collection and returns nothing.
        /// </summary>
        void SetDirty();
    }
}
