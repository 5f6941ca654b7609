using System.ComponentModel.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Used during a custom call back to indicate what kind of response we're returning to the client-side script.
    /// </summary>
    public class GridResponseObject : Infragistics.Web.UI.Framework.CustomAJAXResponse
    {
        /// <summary>
        /// Creates a new instance of a GridResponseObject.
        /// </summary>
        public GridResponseObject()
        {
        }
    }

}
