namespace Infragistics.Web.UI.Framework
{
    /// <summary>
    /// DataObjectProps - Enumerates the various properties of the data and additional information associated with a primitive item in a collection.
    /// </summary>
    public enum DataObjectProps
    {
        /// <summary>
        /// DataPath is 1, so Count is 4 after the three properties.
        /// </summary>
        DataPath = 1,
        Populated,
        IsEmptyParent,
        Count
    }
}
