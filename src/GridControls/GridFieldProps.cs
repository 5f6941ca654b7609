namespace Infragistics.Web.UI.GridControls
{
    using Infragistics.Web.UI.Framework;

    /// <summary>
    /// GridFieldProps - Enumerates the default property of GridField .
    /// </summary>
    public enum GridFieldProps
    {
        /// <summary>
        /// Width takes ControlDataFieldProps.Count, which is 5, so Count is 6; changing that enum
        /// shifts both values.
        /// </summary>
        Width = ControlDataFieldProps.Count,
        Count
    }
}
