using System.Web.UI;
using Infragistics.Web.UI.Framework;
using System.ComponentModel;

namespace Infragistics.Web.UI
{
    /// <summary>
    /// Represents an object composed by source code template markup represented by objects of <see cref="UITypeEditor"/> type objects like <b>ItemTemplate</b>, <b>HeaderTemplate</b>, <b>FooterTemplate</b>, or <b>EditorTemplate</b>.
    /// </summary>
    /// <remarks>
    /// Templates contain HTML, server controls, and binding and inline code statements. The HTML typically formats controls and other elements, and can participate in data operations, depending on the object.
    /// </remarks>
    public interface IUIObject : IObjectBase, ITemplatedObject
    {
        /// <summary>
        /// Gets an <see cref="AttributeCollection"/> object containing a collection of attribute name and value pairs.
        /// </summary>
        System.Web.UI.AttributeCollection Attributes { get; }

        /// <summary>
        /// Gets a value indicating if the object has <see cref="AttributeCollection"/> defined as <b>Attributes</b> property.
        /// </summary>
        bool HasAttributes { get; }
    }
}
