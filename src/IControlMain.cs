using System.Web.UI;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI
{
    /// <summary>
    /// Defines the renderer and template container of a main control.
    /// </summary>
    public interface IControlMain
    {
        /// <summary>
        /// Gets or sets the renderer of the control.
        /// </summary>
        RendererBase Renderer { get; set; }

        /// <summary>
        /// Gets the control that contains the templates.
        /// </summary>
        Control TemplateContainerControl { get; }

        /// <summary>
        /// Gets the RunBot of the control.
        /// </summary>
        RunBot RunBot { get; }

        /// <summary>
        /// Gets a value indicating whether the template container control has been created.
        /// </summary>
        bool IsTemplateContainerControlCreated { get; }
    }
}
