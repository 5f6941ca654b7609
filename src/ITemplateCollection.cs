/*
 * Exposes a collection of template controls to types inside this assembly.
 */
using System.Web.UI;

namespace Infragistics.Web.UI
{
    internal interface ITemplateCollection
    {
        ControlCollection Templates { get; }
    }
}
