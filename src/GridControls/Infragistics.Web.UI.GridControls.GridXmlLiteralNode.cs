/*
 * Puts raw text into the grid's XPath navigation tree as an element named "LiteralNode" whose only
 * child is a text node holding that text. The navigator is built on first access of Xml. It links
 * the node to its child, to the grid's first child, and to the siblings the grid reports for this
 * node. GenerateAttributes supplies its attributes from XmlAttributes. Reset clears only the
 * navigator, so the next access rebuilds it, while the cached child text node is kept.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI;


namespace Infragistics.Web.UI.GridControls
{
    #region GridXmlLiteralNode class
    /// <summary>
    /// A class used to support VB projects which can serialize element content in a strictly xml fashion. Since it is 
    /// hard to differentiate individual tags in the xml which could support multiple elements of the same type in the 
    /// serialized content, the VB compiler serializes all element content to one element and provides the raw xml 
    /// content as the inner content, this class will parse the portion of the inner text which represents its content.
    /// </summary>
    public class GridXmlLiteralNode : IXPathDataNavigableParent, IXPathDataNavigableObject, IXPathDataNavigableChild
    {
        #region Member Variables

        /// <summary>
        /// Grid that this node reports as its parent and that gives its XML context and siblings.
        /// </summary>
        private WebDataGrid _grid;
        /// <summary>
        /// Raw content that becomes the single text child.
        /// </summary>
        private string _text;

        private System.Collections.Hashtable _xmlAttributes;
        private IXPathDataNavigable _xml;
        private XPathNavigableText _childTextNode;

        #endregion //Member Variables

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="GridXmlLiteralNode"/> class.
        /// </summary>
        public GridXmlLiteralNode(WebDataGrid grid, string text)
        {
            _grid = grid;
            _text = text;
        }

        #endregion Constructor 

        #region Properties

        #region Internal/Private 

        private WebDataGrid Grid
        {
            get { return _grid; }
        }

        private string Text
        {
            get { return _text; }
        }

        #region XmlAttributes
        /// <summary>
        /// Created empty on first read; whatever is stored here is copied out when the navigator
        /// asks for attributes.
        /// </summary>
        public System.Collections.Hashtable XmlAttributes
        {
            get
            {
                if (this._xmlAttributes == null)
                {
                    this._xmlAttributes = new Hashtable();
                }

                return this._xmlAttributes;
            }
        }
        /// <summary>
        /// Passed to the navigator as its attribute callback; entries from XmlAttributes replace
        /// same-named entries in the target table.
        /// </summary>
        protected virtual void GenerateAttributes(Hashtable attributes)
        {
            if (this._xmlAttributes != null)
            {
                foreach (string attrib in this.XmlAttributes.Keys)
                    attributes[attrib] = this.XmlAttributes[attrib];
            }
        }

        #endregion // XmlAttributes

        #endregion
        #endregion //Properties

        #region IXPathDataNavigableObject Members
        IXPathDataNavigable IXPathDataNavigableObject.Xml
		{
			get
			{

                if (_xml == null)
                {
                    // _xml is assigned before GetFirstChild runs, because building the child text
                    // node reads Xml again. That read then gets this instance instead of starting
                    // another build.
                    _xml = new XPathDataNavigable(((IXPathDataNavigableObject)Grid).Xml);
                    IXPathDataNavigableObject child = ((IXPathDataNavigableParent)this).GetFirstChild() as IXPathDataNavigableObject;
                    IXPathDataNavigableObject firstChild = ((IXPathDataNavigableParent)Grid).GetFirstChild() as IXPathDataNavigableObject;
                    IXPathDataNavigableObject nextSibling = ((IXPathDataNavigableParent)Grid).GetNextSibling(this) as IXPathDataNavigableObject;
                    IXPathDataNavigableObject prevSibling = ((IXPathDataNavigableParent)Grid).GetPrevSibling(this) as IXPathDataNavigableObject;
                    ((XPathDataNavigable)_xml).Initialize(this, "LiteralNode", child, firstChild, nextSibling, prevSibling, GenerateAttributes);
                }
                return _xml;
            }
        }
        /// <summary>
        /// Dropping the navigator makes the next Xml read query the grid again for current
        /// siblings.
        /// </summary>
        void IXPathDataNavigableObject.Reset()
        {
            this._xml = null;
        }
        #endregion

        #region IXPathDataNavigableChild Message Handlers
        IXPathDataNavigableParent IXPathDataNavigableChild.Parent
        {
            get
            {
                // The parent is always the grid passed to the constructor.
                return Grid;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        int IXPathDataNavigableChild.ChildIndex
        {
            get { throw new NotImplementedException(); }
        }
        #endregion

        #region IXPathDataNavigableParent Members

        IXPathDataNavigableChild IXPathDataNavigableParent.GetFirstChild()
        {
            // The text child is built once and tied to this node's navigator; later calls return
            // the same instance.
            if (null == this._childTextNode)
            {
                this._childTextNode = new XPathNavigableText(((IXPathDataNavigableObject)this).Xml, this.Text);
                this._childTextNode.Initialize(this._childTextNode, string.Empty, null, _childTextNode, null, null, null);
            }

            return this._childTextNode;
        }

        IXPathDataNavigableChild IXPathDataNavigableParent.GetNextSibling(IXPathDataNavigableChild item)
        {
            throw new NotImplementedException();
        }

        IXPathDataNavigableChild IXPathDataNavigableParent.GetPrevSibling(IXPathDataNavigableChild item)
        {
            throw new NotImplementedException();
        }

        #endregion

    }

    #endregion // GridXmlLiteralNode class
}
