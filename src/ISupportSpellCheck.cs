namespace Infragistics.Web.UI
{
    /// <summary>
    /// Defines properties for controls that support spell checking.
    /// </summary>
    public interface ISupportSpellCheck
    {
        /// <summary>
        /// Gets a value indicating whether spell checking is enabled.
        /// </summary>
        bool EnableSpellChecking { get; }

        /// <summary>
        /// Gets the client-side delegate that returns the object.
        /// </summary>
        string ClientSideObjectDelegate { get; }

        /// <summary>
        /// Gets the client-side delegate that returns the text.
        /// </summary>
        string ClientSideGetTextDelegate { get; }

        /// <summary>
        /// Gets the client-side delegate that sets the text.
        /// </summary>
        string ClientSideSetTextDelegate { get; }
    }
}
