using System.Collections;
using System.Xml.XPath;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Entity mapping to the WebDataGrid used to retrieve xml data.
    /// </summary>
    public class XPathGrid : XPathGridData
    {
        /// <summary>
        /// Kept as WebDataGrid so the Rows property is available, while the base class only holds a
        /// BaseGrid.
        /// </summary>
        private WebDataGrid grid;

        #region Contructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="parent"></param>
        public XPathGrid(WebDataGrid grid, XPathDataNavigable parent)
            : base(grid, parent)
        {
            this.grid = grid;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="parent"></param>
        /// <param name="xmlAttributes"></param>
        public XPathGrid(WebDataGrid grid, XPathDataNavigable parent, Hashtable xmlAttributes)
            : base(grid, parent, xmlAttributes)
        {
            this.grid = grid;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="parent"></param>
        public XPathGrid(WebDataGrid grid, IXPathDataNavigable parent)
            : base(grid, parent)
        {
            this.grid = grid;
        }

        /// <summary>
        /// CTor
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="parent"></param>
        /// <param name="xmlAttributes"></param>
        public XPathGrid(WebDataGrid grid, IXPathDataNavigable parent, Hashtable xmlAttributes)
            : base(grid, parent, xmlAttributes)
        {
            this.grid = grid;
        }

        #endregion //Constructors

        /// <summary>
        /// Provides and iteration for our children
        /// </summary>
        /// <returns></returns>
        public override IXPathDataNavigable GetFirstChild()
        {
            // The first child follows the same order as the sibling chain: header, then non-empty
            // fields, then footer, then rows.
            if (grid.HasHeaderXml)
                return grid.HeaderXml.Xml;

            if (grid.HasFields && grid.Fields.Count > 0)
                return ((IXPathDataNavigableObject)grid.Fields).Xml;

            if (grid.HasFooterXml)
                return grid.FooterXml.Xml;

            return ((IXPathDataNavigableObject)grid.Rows).Xml;    
        }
    }
}
