namespace Infragistics.Web.UI
{
    /// <summary>
    /// Marks a control whose generated styles need their style element on the page even before
    /// any style is registered, so that styles added later on the client have a place to go.
    /// </summary>
    public interface IIgStyling
    {
    }
}
