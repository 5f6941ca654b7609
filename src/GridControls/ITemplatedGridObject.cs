using System.Web.UI;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Interface defining a templated grid object.
    /// The templated object is able to offer both string and ITemplate options for templating.
    /// </summary>
    public interface ITemplatedGridObject : ITemplatedObject
    {
        /// <summary>
        /// Names a template by its id, the string form of templating.
        /// </summary>
        string TemplateId { get; set; }
        /// <summary>
        /// The ITemplate form of templating.
        /// </summary>
        ITemplate Template { get; set; }
    }
}
