using System.Collections.Generic;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// An element of the grid's navigable XML that holds other parts of the grid in order, such
    /// as the header area with its captions, header layout, filter row and add-new row.
    /// </summary>
    public class XmlContainer : IXPathDataNavigableParent, IXPathDataNavigableObject, IXPathDataNavigableChild
    {
        private string _localName;
        private BaseGrid _grid;
        private XpathGenerateAttributes _generateAttributes;
        private List<IXPathDataNavigableChild> _items = new List<IXPathDataNavigableChild>();
        private XPathDataNavigable _xml;
        private IXPathDataNavigableObject _firstSibling;
        private IXPathDataNavigableObject _nextSibling;
        private IXPathDataNavigableObject _prevSibling;

        /// <summary>
        /// Creates a container element.
        /// </summary>
        /// <param name="localName">The name of the element.</param>
        /// <param name="grid">The grid that the element belongs to.</param>
        /// <param name="generateAttributes">Fills the attributes of the element.</param>
        public XmlContainer(string localName, BaseGrid grid, XpathGenerateAttributes generateAttributes)
        {
            _localName = localName;
            _grid = grid;
            _generateAttributes = generateAttributes;
        }

        /// <summary>
        /// The number of parts in the container.
        /// </summary>
        public int Count
        {
            get { return _items.Count; }
        }

        /// <summary>
        /// Returns whether a part is in the container.
        /// </summary>
        public bool Contains(object item)
        {
            return item != null && _items.Contains(item as IXPathDataNavigableChild);
        }

        /// <summary>
        /// Adds a part at the end of the container.
        /// </summary>
        public void Add(IXPathDataNavigableChild item)
        {
            this.Insert(_items.Count, item);
        }

        /// <summary>
        /// Inserts a part at a position of the container.
        /// </summary>
        public void Insert(int index, IXPathDataNavigableChild item)
        {
            if (index > _items.Count)
                index = _items.Count;
            item.Parent = this;
            _items.Insert(index, item);
            _xml = null;
        }

        /// <summary>
        /// Removes a part from the container.
        /// </summary>
        public void Remove(object item)
        {
            IXPathDataNavigableChild child = item as IXPathDataNavigableChild;
            if (child != null && _items.Remove(child))
                _xml = null;
        }

        /// <summary>
        /// Sets the siblings of the container among the grid's parts.
        /// </summary>
        /// <param name="grid">The grid that holds the container.</param>
        /// <param name="firstSibling">The first of the grid's parts, or null when the container is the first.</param>
        /// <param name="nextSibling">The part after the container.</param>
        /// <param name="prevSibling">The part before the container.</param>
        internal void Initialize(BaseGrid grid, IXPathDataNavigableObject firstSibling, IXPathDataNavigableObject nextSibling, IXPathDataNavigableObject prevSibling)
        {
            _grid = grid;
            _firstSibling = firstSibling;
            _nextSibling = nextSibling;
            _prevSibling = prevSibling;
            _xml = null;
        }

        /// <summary>
        /// The navigable XML of the container.
        /// </summary>
        public IXPathDataNavigable Xml
        {
            get
            {
                if (_xml == null)
                {
                    _xml = new XPathDataNavigable(this, _localName, _grid,
                        ((IXPathDataNavigableParent)this).GetFirstChild() as IXPathDataNavigableObject,
                        _firstSibling, _nextSibling, _prevSibling, _generateAttributes);
                }
                return _xml;
            }
        }

        void IXPathDataNavigableObject.Reset()
        {
            _xml = null;
        }

        IXPathDataNavigableChild IXPathDataNavigableParent.GetFirstChild()
        {
            return _items.Count > 0 ? _items[0] : null;
        }

        IXPathDataNavigableChild IXPathDataNavigableParent.GetNextSibling(IXPathDataNavigableChild item)
        {
            int index = _items.IndexOf(item);
            return index >= 0 && index < _items.Count - 1 ? _items[index + 1] : null;
        }

        IXPathDataNavigableChild IXPathDataNavigableParent.GetPrevSibling(IXPathDataNavigableChild item)
        {
            int index = _items.IndexOf(item);
            return index > 0 ? _items[index - 1] : null;
        }

        IXPathDataNavigableParent IXPathDataNavigableChild.Parent
        {
            get { return _grid; }
            set { }
        }

        int IXPathDataNavigableChild.ChildIndex
        {
            get { return -1; }
        }
    }
}
