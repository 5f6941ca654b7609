/*
 * Builds the root node, named WebDataGrid, of a navigable XML-style view over a grid. Each
 * constructor stores optional extra attributes and calls Initialize, which links the grid's header
 * and footer nodes to their neighbours in the order header, fields, footer, records, skipping
 * absent parts. Root attributes are built lazily from the grid's client ID, CSS class, any extra
 * attributes and the cell spacing.
 */
using System.Collections;
using System.Xml.XPath;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Provides a hierarchy of grid entities used to retrieve xml data.
    /// </summary>
    public class XPathGridData : XPathDataNavigable
    {
        private BaseGrid _grid = null;
        private Hashtable _xmlAttributes;

        #region Contructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="parent"></param>
        public XPathGridData(BaseGrid grid, XPathDataNavigable parent) : base(parent)
        {
            Initialize(grid);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="parent"></param>
        /// <param name="xmlAttributes"></param>
        public XPathGridData(BaseGrid grid, XPathDataNavigable parent, Hashtable xmlAttributes)
            : base(parent)
        {
            // The extra attributes are only read later, when the attribute table is first built.
            _xmlAttributes = xmlAttributes;
            Initialize(grid);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="parent"></param>
        public XPathGridData(BaseGrid grid, IXPathDataNavigable parent) : base(parent)
        {
            Initialize(grid);
        }

        /// <summary>
        /// CTor
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="parent"></param>
        /// <param name="xmlAttributes"></param>
        public XPathGridData(BaseGrid grid, IXPathDataNavigable parent, Hashtable xmlAttributes)
            : base(parent)
        {
            _xmlAttributes = xmlAttributes;
            Initialize(grid);
        }


        #endregion //Constructors


        private void Initialize(BaseGrid grid)
        {
            _grid = grid;

            if (_grid.HasHeaderXml)
            {
                // This runs in each branch that exists, so it is called twice when the grid has
                // both a header and a footer.
                _grid.EnsureXPathChildren();

                IXPathDataNavigableObject leftSibling = null;

                IXPathDataNavigableObject rightSibling = null;
                
                // The right neighbour is the next part that exists: with a footer but no fields,
                // the header's right sibling is the footer; with neither, it is the records.
                if (_grid.HasFields && _grid.Fields.Count > 0)
                {
                    rightSibling = _grid.Fields;
                }
                else if (_grid.HasFooterXml)
                {
                    rightSibling = _grid.FooterXml;
                }
                else
                {
                    rightSibling = _grid.Records;
                }

                IXPathDataNavigableObject lastSibling = null;

                _grid.HeaderXml.Initialize(this._grid, leftSibling, rightSibling, lastSibling);
            }

            if (_grid.HasFooterXml)
            {
                _grid.EnsureXPathChildren();

                IXPathDataNavigableObject leftSibling = null;
                
                if (_grid.HasHeaderXml)
                {
                    leftSibling = _grid.HeaderXml;
                }
                else if (_grid.HasFields && _grid.Fields.Count > 0)
                {
                    leftSibling = _grid.Fields;
                }

                // Records always follow the footer.
                IXPathDataNavigableObject rightSibling = _grid.Records;

                IXPathDataNavigableObject lastSibling = null;

                // With both header and fields present, the footer gets the header as its left
                // sibling and the fields as its last sibling.
                if (_grid.HasFields && _grid.Fields.Count > 0)
                {
                    lastSibling = _grid.Fields;
                }
                else if (_grid.HasHeaderXml)
                {
                    lastSibling = _grid.HeaderXml;
                }

                _grid.FooterXml.Initialize(this._grid, leftSibling, rightSibling, lastSibling);
            }
        }

        /// <summary>
        /// Gets attributes for root node
        /// </summary>
        protected override void GenerateAttributes()
        {
            // The base getter creates the table before calling this, so indexing XPathAttributes
            // here does not recurse; this override also bypasses the base attribute delegate.
            XPathAttributes["ID"] = _grid.ClientID;
            XPathAttributes["class"] = _grid.RunBot.StyleBot.GetStyleClassString((int)WebDataGridRoles.Control, _grid.ControlStyle.CssClass);

            if (_xmlAttributes != null)
            {
                foreach (object obj in _xmlAttributes.Keys)
                {
                    // Extra keys overwrite ID or class when they share a name.
                    XPathAttributes[obj] = _xmlAttributes[obj];
                }
            }

            // Written last, so a cellSpacing entry among the extra attributes is always replaced
            // by the grid's value.
            XPathAttributes["cellSpacing"] = _grid.CellSpacing.ToString();

        }

        /// <summary>
        /// Local Name for root node
        /// </summary>
        public override string LocalName
        {
            get { return "WebDataGrid"; }
        }

        /// <summary>
        /// Override to ensure our childen are enumerated.
        /// </summary>
        public override bool HasChildren
        {
            // Reported as true even when the grid has no records.
            get { return true; }
        }

        /// <summary>
        /// Get the first child
        /// </summary>
        /// <returns></returns>
        public override IXPathDataNavigable GetFirstChild()
        {   
            // The root starts directly at the records node, regardless of any header, fields or
            // footer.
            return ((IXPathDataNavigableObject)_grid.Records).Xml;
        }
    }
}
