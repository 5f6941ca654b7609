/*
 * Extends IXPathNavigable with attribute access and with sibling, parent and child navigation,
 * where each step returns another IXPathDataNavigable along with its node type, name and value.
 */
using System.Xml.XPath;

namespace Infragistics.Web.UI.GridControls
{
    public interface IXPathDataNavigable : IXPathNavigable
    {
        /// <summary>
        /// Attributes can be read by name or by position, and GetAttributeIndex and
        /// GetAttributeName convert between the two.
        /// </summary>
        string GetAttribute(string name);
        string GetAttribute(int index);
        int GetAttributeIndex(string name);
        string GetAttributeName(int index);
        bool HasAttributes { get;  }
        string LocalName {get;}
        string Value { get;}

        bool HasChildren{ get; }
        IXPathDataNavigable GetFirstSibling();
        IXPathDataNavigable GetNextSibling();
        IXPathDataNavigable GetPreviousSibling();
        IXPathDataNavigable GetParent();
        IXPathDataNavigable GetFirstChild();
        XPathNodeType GetNodeType();


    }
}
