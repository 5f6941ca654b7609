using System.Web.UI;

namespace Infragistics.Web.UI
{
    /// <summary>
    /// Defines properties to enable a Web control to implement client-side template rendering
    /// </summary>
    public interface ISupportClientRendering
    {
        /// <summary>
        /// Renders a Web control as a template (instead of a Web control)
        /// </summary>
        bool EnableClientRendering { get; set; }

        /// <summary>
        /// Gets or sets the instance of an <see cref="ITemplate"/> which represents this object in client template rendering (in a Web control). 
        /// </summary>
        ITemplate ClientRenderingTemplate { get; set; }
    }
}
