using System.Xml.XPath;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// A text node of the grid's navigable XML: the rendered text of a cell, caption or literal.
    /// </summary>
    public class XPathNavigableText : XPathDataNavigable, IXPathDataNavigableObject, IXPathDataNavigableChild
    {
        private string _text;

        /// <summary>
        /// Creates a text node under a parent node.
        /// </summary>
        /// <param name="parent">The node that holds the text.</param>
        /// <param name="text">The text.</param>
        public XPathNavigableText(IXPathDataNavigable parent, string text)
            : base(parent)
        {
            _text = text;
        }

        /// <summary>
        /// Text nodes have no name.
        /// </summary>
        public override string LocalName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// The text of the node.
        /// </summary>
        public override string Value
        {
            get { return _text; }
        }

        /// <summary>
        /// Text nodes have no children.
        /// </summary>
        public override bool HasChildren
        {
            get { return false; }
        }

        /// <summary>
        /// Text nodes have no attributes.
        /// </summary>
        public override bool HasAttributes
        {
            get { return false; }
        }

        /// <summary>
        /// Text nodes have no children.
        /// </summary>
        public override IXPathDataNavigable GetFirstChild()
        {
            return null;
        }

        /// <summary>
        /// Returns <see cref="XPathNodeType.Text"/>.
        /// </summary>
        public override XPathNodeType GetNodeType()
        {
            return XPathNodeType.Text;
        }

        IXPathDataNavigable IXPathDataNavigableObject.Xml
        {
            get { return this; }
        }

        void IXPathDataNavigableObject.Reset()
        {
        }

        IXPathDataNavigableParent IXPathDataNavigableChild.Parent
        {
            get { return this.Owner as IXPathDataNavigableParent; }
            set { }
        }

        int IXPathDataNavigableChild.ChildIndex
        {
            get { return 0; }
        }
    }
}
