using System.Web.UI;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI
{
    /// <summary>
    /// Represents an object composed by source code template markup represented by objects of <see cref="UITypeEditor"/> type objects like <b>ItemTemplate</b>, <b>HeaderTemplate</b>, <b>FooterTemplate</b>, or <b>EditorTemplate</b>.
    /// </summary>
    /// <remarks>
    /// Each object can contain an individual <see cref="ITemplate"/> object.
    /// Templates contain HTML, server controls, and binding and inline code statements. The HTML typically formats controls and other elements, and can participate in data operations, depending on the object.
    /// </remarks>
    public interface ITemplatedObject
    {
         /// <summary>
         /// Gets a container of templates.
         /// </summary>
        TemplateContainer TemplateContainer { get; }

        /// <summary>
        /// Gets a value indicating if the template is defined.
        /// </summary>
        bool HasTemplate { get;}
    }
}
