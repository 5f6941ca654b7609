namespace Infragistics.Web.UI.GridControls
{

    /// <summary>
    /// NotSet is 0 and is the default value, so an unset option defers to the server side
    /// GroupableColumns setting and no client property is rendered.
    /// </summary>
    public enum EnableColumnGrouping
    {
        /// <summary>
        /// Specifies that the client property will not be rendered
        /// and the value will be derrived from the server-side "GroupableColumns" option.
        /// </summary>
        NotSet = 0,

        /// <summary>
        /// Specifies that the client property will be rendered as true.
        /// </summary>
        Enabled = 1,

        /// <summary>
        /// Specifies that the client property will be rendered as false.
        /// </summary>
        Disabled = 2

    }
}
