using System.Collections;
using System.Xml.XPath;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Represents a complete set of nodes
    /// </summary>
    public class XPathDataNavigable : IXPathDataNavigable
    {
        private string _localName;
        private Hashtable _xpathAttributes;
        private IXPathDataNavigable _parent;
        private IXPathDataNavigableObject _firstChild;
        private IXPathDataNavigableObject _firstSibling;
        private IXPathDataNavigableObject _nextSibling;
        private IXPathDataNavigableObject _prevSibling;
        private XpathGenerateAttributes _generateAttributes;
        private IXPathDataNavigableObject _owner;

        #region CTor
        /// <summary>
        /// Default Constructor
        /// </summary>
        public XPathDataNavigable(IXPathDataNavigable parent)
        {
            _parent = parent;
        }

        /// <summary>
        /// CTor
        /// </summary>
        public XPathDataNavigable(IXPathDataNavigableObject owner, string localName, IXPathDataNavigableObject parent, IXPathDataNavigableObject firstChild, IXPathDataNavigableObject firstSibling, IXPathDataNavigableObject nextSibling, IXPathDataNavigableObject prevSibling, XpathGenerateAttributes generateAttributes)
        {
            // The parent is stored as its XML view, so GetParent returns that navigable rather
            // than the owning object.
            _parent = parent.Xml;
            Initialize(owner,localName, firstChild, firstSibling, nextSibling, prevSibling, generateAttributes);
        } 
        #endregion //CTor

        /// <summary>
        /// Initialization method used when IXPathDataNavigalbeObject is not available at CTor time.
        /// </summary>
        public void Initialize(IXPathDataNavigableObject owner, string localName, IXPathDataNavigableObject firstChild, IXPathDataNavigableObject firstSibling, IXPathDataNavigableObject nextSibling, IXPathDataNavigableObject prevSibling, XpathGenerateAttributes generateAttributes)
        {
            _owner = owner;
            _localName = localName;
            _firstChild = firstChild;
            _firstSibling = firstSibling;
            _nextSibling = nextSibling;
            _prevSibling = prevSibling;
            _generateAttributes = generateAttributes;
        }

        /// <summary>
        /// Returns the owner of this object
        /// </summary>
        public IXPathDataNavigableObject Owner
        {
            get { return _owner; }
        }

        /// <summary>
        /// Returns the list of Attributes defined for nodes of this type
        /// </summary>
        protected Hashtable XPathAttributes
        {
            get
            {
                // Attributes are built lazily on first access, once per instance; later changes to
                // the source are not reflected.
                if (_xpathAttributes == null)
                {
                    // The table is assigned before GenerateAttributes runs because generators read
                    // XPathAttributes again, and a null field at that point would recurse.
                    _xpathAttributes = new Hashtable();
                    GenerateAttributes();
                }
                return _xpathAttributes;
            }
        }

        /// <summary>
        /// Generate Attributes for this node
        /// </summary>
        protected virtual void GenerateAttributes()
        {
            if(_generateAttributes != null)
                _generateAttributes(XPathAttributes);
        }

        /// <summary>
        /// Returns an attribute value given the attribute name
        /// If an attribute value does not exist, null is returned
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public virtual string GetAttribute(string name)
        {
            // Reading HasAttributes forces generation, so an unread node still reports its
            // attributes here.
            if (!HasAttributes) return null;
        
            return (string)XPathAttributes[name];
        }

        /// <summary>
        /// Gets the attribute value at the zero-based index.  
        /// If an attribute does not exist, null is returned
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public virtual string GetAttribute(int index)
        {
            if (!HasAttributes)
                return null;

            // Positions follow Hashtable key order, which is unspecified but stable while the
            // table is unchanged, so GetAttribute(int), GetAttributeName and GetAttributeIndex
            // agree with one another.
            int i = 0;

            // Linear scan, so walking every index costs O(n squared) over the attribute count.
            foreach(string key in XPathAttributes.Keys)
            {
                if(i==index)
                    return (string)XPathAttributes[key];

                i++;
            }

            return null;

        }

        /// <summary>
        /// Returns the index of the attribute. 
        /// If an attribute does not exist, -1 is returned.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public virtual int GetAttributeIndex(string name)
        {
            if (!HasAttributes)
                return -1;

            int i = 0;

            foreach (string key in XPathAttributes.Keys)
            {
                // Names are compared ordinally and case-sensitively.
                if (key == name) return i;

                i++;
            }

            return -1;
        }

        /// <summary>
        /// Returns the attribute name at the zero-based index
        /// If an attribute does not exist, null is returned
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public virtual string  GetAttributeName(int index)
        {
            if (!HasAttributes)
                return null;

            int i = 0;

            foreach (string key in XPathAttributes.Keys)
            {
                if (i == index) return key;

                i++;
            }

            return null;
        }

        /// <summary>
        /// Returns true if the node has attributes
        /// </summary>
        public virtual bool HasAttributes
        {
            get { return XPathAttributes.Count > 0; }
        }

        /// <summary>
        /// Gets the local name of this node.
        /// A local name is the name of the node without any namespace qualification.
        /// </summary>
        public virtual string LocalName
        {
            get { return _localName; }
        }

        /// <summary>
        /// Gets the string value of this node.
        /// If the current node does not have a text value, null is returned.
        /// </summary>
        public virtual string Value
        {
            get 
            {
                // Only a first child of Text type supplies a value, so elements whose first child
                // is an element return null.
                IXPathDataNavigable child = GetFirstChild();
                if (child != null && child.GetNodeType() == XPathNodeType.Text)
                    return (child.Value);

                return null;
            }
        }


        /// <summary>
        /// Returns true if the node has child nodes
        /// </summary>
        public virtual bool HasChildren
        {
            get 
            {
                return (_firstChild != null);
            }
        }
        #region Navigation

        /// <summary>
        /// Retrieves the first sibling child node
        /// </summary>
        /// <returns></returns>
        public virtual IXPathDataNavigable GetFirstSibling()
        {
            // Without a recorded first sibling this node is treated as the first of its own
            // sibling list.
            if (_firstSibling != null)
                return _firstSibling.Xml;

            return this;
        }

        /// <summary>
        /// Retrieves the next sibling child node
        /// </summary>
        /// <returns></returns>
        public virtual IXPathDataNavigable GetNextSibling()
        {
            if (_nextSibling != null)
                return _nextSibling.Xml;

            return null;
        }

        /// <summary>
        /// Retrieves the previous sibling child node
        /// </summary>
        /// <returns></returns>
        public virtual IXPathDataNavigable GetPreviousSibling()
        {
            if (_prevSibling != null)
                return _prevSibling.Xml;

            return null;
        }

        /// <summary>
        /// Gets the Parent node
        /// </summary>
        public virtual IXPathDataNavigable GetParent()
        {
            return _parent;
        }

        /// <summary>
        /// Retrieves the first child node
        /// </summary>
        /// <returns></returns>
        public virtual IXPathDataNavigable GetFirstChild()
        {
            if (_firstChild != null)
                return _firstChild.Xml;

            return null;
        }

        #endregion
        /// <summary>
        /// Gets the current node type
        /// </summary>
        /// <returns></returns>
        public virtual XPathNodeType GetNodeType()
        {
            // Always reports Element; text nodes must override this for Value to return anything.
            return XPathNodeType.Element;
        }

        /// <summary>
        /// Creates a new XPathNavigator positioned at the current node
        /// </summary>
        /// <returns></returns>
        public virtual System.Xml.XPath.XPathNavigator CreateNavigator()
        {
            return new XPathDataNavigator(this);
        }
    }
}
