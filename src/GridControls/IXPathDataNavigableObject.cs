/*
 * Object that exposes its data as an IXPathDataNavigable Xml view and offers a Reset call.
 */
using System.Xml;
using System.Xml.XPath;

namespace Infragistics.Web.UI.GridControls
{
    public interface IXPathDataNavigableObject
    {
        IXPathDataNavigable Xml { get; }
        void Reset();
    }
}
