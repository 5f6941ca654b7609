using System.Text;
using System.Xml;
using System.Xml.XPath;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// An XPathNavigator over the grid's navigable XML (<see cref="IXPathDataNavigable"/> nodes),
    /// which the renderer reads and transforms into the grid's markup.
    /// </summary>
    public class XPathDataNavigator : XPathNavigator
    {
        private static readonly XmlNameTable _nameTable = new NameTable();

        private IXPathDataNavigable _node;
        private int _attributeIndex = -1;

        /// <summary>
        /// Creates a navigator positioned on a node.
        /// </summary>
        /// <param name="node">The node to start on.</param>
        public XPathDataNavigator(IXPathDataNavigable node)
        {
            _node = node;
        }

        private XPathDataNavigator(XPathDataNavigator other)
        {
            _node = other._node;
            _attributeIndex = other._attributeIndex;
        }

        private bool IsOnAttribute
        {
            get { return _attributeIndex >= 0; }
        }

        /// <summary>
        /// Creates a navigator positioned on the same node.
        /// </summary>
        public override XPathNavigator Clone()
        {
            return new XPathDataNavigator(this);
        }

        /// <summary>
        /// Returns whether another navigator is on the same node.
        /// </summary>
        public override bool IsSamePosition(XPathNavigator other)
        {
            XPathDataNavigator nav = other as XPathDataNavigator;
            return nav != null && (object)nav._node == (object)_node && nav._attributeIndex == _attributeIndex;
        }

        /// <summary>
        /// Moves to the node of another navigator.
        /// </summary>
        public override bool MoveTo(XPathNavigator other)
        {
            XPathDataNavigator nav = other as XPathDataNavigator;
            if (nav == null)
                return false;
            _node = nav._node;
            _attributeIndex = nav._attributeIndex;
            return true;
        }

        /// <summary>
        /// The nodes have no IDs.
        /// </summary>
        public override bool MoveToId(string id)
        {
            return false;
        }

        /// <summary>
        /// Moves to the first attribute of the element.
        /// </summary>
        public override bool MoveToFirstAttribute()
        {
            if (IsOnAttribute || _node.GetNodeType() != XPathNodeType.Element || !_node.HasAttributes)
                return false;
            for (int i = 0; _node.GetAttributeName(i) != null; i++)
            {
                if (_node.GetAttribute(i) != null)
                {
                    _attributeIndex = i;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Moves to the next attribute of the element.
        /// </summary>
        public override bool MoveToNextAttribute()
        {
            if (!IsOnAttribute)
                return false;
            for (int i = _attributeIndex + 1; _node.GetAttributeName(i) != null; i++)
            {
                if (_node.GetAttribute(i) != null)
                {
                    _attributeIndex = i;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The nodes have no namespaces.
        /// </summary>
        public override bool MoveToFirstNamespace(XPathNamespaceScope namespaceScope)
        {
            return false;
        }

        /// <summary>
        /// The nodes have no namespaces.
        /// </summary>
        public override bool MoveToNextNamespace(XPathNamespaceScope namespaceScope)
        {
            return false;
        }

        /// <summary>
        /// Moves to the next sibling node.
        /// </summary>
        public override bool MoveToNext()
        {
            if (IsOnAttribute)
                return false;
            IXPathDataNavigable next = _node.GetNextSibling();
            if (next == null)
                return false;
            _node = next;
            return true;
        }

        /// <summary>
        /// Moves to the previous sibling node.
        /// </summary>
        public override bool MoveToPrevious()
        {
            if (IsOnAttribute)
                return false;
            IXPathDataNavigable prev = _node.GetPreviousSibling();
            if (prev == null)
                return false;
            _node = prev;
            return true;
        }

        /// <summary>
        /// Moves to the first child node.
        /// </summary>
        public override bool MoveToFirstChild()
        {
            if (IsOnAttribute || !_node.HasChildren)
                return false;
            IXPathDataNavigable child = _node.GetFirstChild();
            if (child == null)
                return false;
            _node = child;
            return true;
        }

        /// <summary>
        /// Moves to the parent node, or from an attribute to its element.
        /// </summary>
        public override bool MoveToParent()
        {
            if (IsOnAttribute)
            {
                _attributeIndex = -1;
                return true;
            }
            IXPathDataNavigable parent = _node.GetParent();
            if (parent == null)
                return false;
            _node = parent;
            return true;
        }

        /// <summary>
        /// The type of the current node.
        /// </summary>
        public override XPathNodeType NodeType
        {
            get { return IsOnAttribute ? XPathNodeType.Attribute : _node.GetNodeType(); }
        }

        /// <summary>
        /// The name of the current node.
        /// </summary>
        public override string LocalName
        {
            get
            {
                string name = IsOnAttribute ? _node.GetAttributeName(_attributeIndex) : _node.LocalName;
                return name == null ? string.Empty : _nameTable.Add(name);
            }
        }

        /// <summary>
        /// The name of the current node.
        /// </summary>
        public override string Name
        {
            get { return this.LocalName; }
        }

        /// <summary>
        /// The nodes have no namespaces.
        /// </summary>
        public override string NamespaceURI
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// The nodes have no prefixes.
        /// </summary>
        public override string Prefix
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// The nodes have no base URI.
        /// </summary>
        public override string BaseURI
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Whether the current element has no children.
        /// </summary>
        public override bool IsEmptyElement
        {
            get { return !IsOnAttribute && _node.GetNodeType() == XPathNodeType.Element && !_node.HasChildren; }
        }

        /// <summary>
        /// The name table of the navigator.
        /// </summary>
        public override XmlNameTable NameTable
        {
            get { return _nameTable; }
        }

        /// <summary>
        /// The value of the current node: an attribute's value, a text's text, or the text of all
        /// the text nodes below an element.
        /// </summary>
        public override string Value
        {
            get
            {
                if (IsOnAttribute)
                    return _node.GetAttribute(_attributeIndex) ?? string.Empty;
                if (_node.GetNodeType() == XPathNodeType.Text)
                    return _node.Value ?? string.Empty;
                StringBuilder text = new StringBuilder();
                AppendText(_node, text);
                return text.ToString();
            }
        }

        private static void AppendText(IXPathDataNavigable node, StringBuilder text)
        {
            if (!node.HasChildren)
                return;
            for (IXPathDataNavigable child = node.GetFirstChild(); child != null; child = child.GetNextSibling())
            {
                if (child.GetNodeType() == XPathNodeType.Text)
                    text.Append(child.Value);
                else
                    AppendText(child, text);
            }
        }
    }
}
