namespace Infragistics.Web.UI.Framework
{
    /// <summary>
    /// ClientBindingProps - Enumerates the properties of a client binding.
    /// </summary>
    internal enum ClientBindingProps
    {
        /// <summary>
        /// Client binding properties start at 5, leaving 0 to 4 below them, so Count is 9.
        /// </summary>
        FieldName = 5,
        BindingType,
        ConverterFunction,
        ExpressionString,
        Count
    }
}
