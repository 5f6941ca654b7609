namespace Infragistics.Web.UI.Framework
{
    /// <summary>
    /// ClientBindingDataContextProps - Enumerates the properties of the client binding data context.
    /// </summary>
    internal enum ClientBindingDataContextProps
    {
        /// <summary>
        /// Client binding data context properties start at 1, so Count is 5 here.
        /// </summary>
        ServiceUri = 1,
        OperationName,
        AutoFetch,
        FetchParameters,
        Count
    }
}
