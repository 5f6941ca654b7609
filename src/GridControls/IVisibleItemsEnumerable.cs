/*
 * Hides the IEnumerable GetEnumerator with one that returns a VisibleItemsEnumerator.
 */
using System.Collections;

namespace Infragistics.Web.UI.GridControls
{
    public interface IVisibleItemsEnumerable : IEnumerable
    {
        new VisibleItemsEnumerator GetEnumerator();

    }
}
