/*
 * Lets an implementer hand its view-state journal object to callers.
 */
using Infragistics.Web.UI.Framework.Data;

namespace Infragistics.Web.UI
{
    public interface IViewStateJournal
    {
        Framework.ViewStateJournal ViewStateJournal { get; }
    }
}
