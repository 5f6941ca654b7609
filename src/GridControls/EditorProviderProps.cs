namespace Infragistics.Web.UI.GridControls
{
    using Infragistics.Web.UI.Framework;

    /// <summary>
    /// EditorProviderProps - Enumerates the various properties of EditorProvider.
    /// </summary>
    public enum EditorProviderProps
    {
        /// <summary>
        /// ID is 0, so Count is 1.
        /// </summary>
        ID = 0,
        Count
    }
}
