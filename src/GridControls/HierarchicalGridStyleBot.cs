using System.Web.UI;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.AppStyling;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// The StyleBot of the hierarchical grid: resolves the style classes of its roles.
    /// </summary>
    public class HierarchicalGridStyleBot : StyleBot
    {
        /// <summary>
        /// Creates a new instance of HierarchicalGridStyleBot.
        /// </summary>
        /// <param name="control">The hierarchical grid.</param>
        /// <param name="iProvideAppStyling">The component that defines the theme settings.</param>
        public HierarchicalGridStyleBot(Control control, IProvideAppStyling iProvideAppStyling)
            : base(control, iProvideAppStyling)
        {
        }
    }
}
