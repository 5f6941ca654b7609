/*
 * Adds a read-only internal TreeStyleBot property that returns the tree's existing StyleBot, so
 * code in the assembly can reach it.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Infragistics.Web.UI;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.Data;

using Infragistics.Web.UI.Framework.AppStyling;

namespace Infragistics.Web.UI.NavigationControls
{
	public partial class WebDataTree
    {
        /// <summary>
        /// Browsable(false) keeps it out of the designer's property grid; with no setter, callers
        /// can only read the style object.
        /// </summary>
        [Browsable(false)]
        internal Infragistics.Web.UI.Framework.AppStyling.StyleBot TreeStyleBot
        {
            get
            {
                return StyleBot;
            }
        }
    }
}
