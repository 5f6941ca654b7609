namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// The root node of a grid's navigable XML: the "xml" element whose one child is the grid
    /// element, which the renderer's stylesheet selects as "xml/WebDataGrid".
    /// </summary>
    public class XPathGridRoot : XPathDataNavigable, IXPathDataNavigableParent
    {
        private BaseGrid _grid;

        /// <summary>
        /// Creates the root node of a grid.
        /// </summary>
        /// <param name="grid">The grid.</param>
        public XPathGridRoot(BaseGrid grid)
            : base((IXPathDataNavigable)null)
        {
            _grid = grid;
        }

        /// <summary>
        /// The name of the root element.
        /// </summary>
        public override string LocalName
        {
            get { return "xml"; }
        }

        /// <summary>
        /// The root always has the grid element.
        /// </summary>
        public override bool HasChildren
        {
            get { return true; }
        }

        /// <summary>
        /// The root has no attributes.
        /// </summary>
        public override bool HasAttributes
        {
            get { return false; }
        }

        /// <summary>
        /// Returns the grid element.
        /// </summary>
        public override IXPathDataNavigable GetFirstChild()
        {
            return ((IXPathDataNavigableObject)_grid).Xml;
        }

        IXPathDataNavigable IXPathDataNavigableObject.Xml
        {
            get { return this; }
        }

        void IXPathDataNavigableObject.Reset()
        {
        }

        IXPathDataNavigableChild IXPathDataNavigableParent.GetFirstChild()
        {
            return _grid as IXPathDataNavigableChild;
        }

        IXPathDataNavigableChild IXPathDataNavigableParent.GetNextSibling(IXPathDataNavigableChild item)
        {
            return null;
        }

        IXPathDataNavigableChild IXPathDataNavigableParent.GetPrevSibling(IXPathDataNavigableChild item)
        {
            return null;
        }
    }
}
