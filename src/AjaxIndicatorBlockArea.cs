using System.Web.UI;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI
{
    #region AjaxIndicatorBlockArea
    /// <summary>
    /// Specifies where the blocking element will be rendered.
    /// </summary>
    public enum AjaxIndicatorBlockArea
    {
        /// <summary>
        /// IndicatorBlockArea is not set.
        /// </summary>
        NotSet,
        /// <summary>
        /// Block area is disabled.
        /// </summary>
        Disabled,
        /// <summary>
        /// Block element is rendered as a child of control to which AjaxIndicator feature is added.
        /// </summary>
        Control,
        /// <summary>
        /// Block element is rendered in the top body area. This is used when need to block entire ASP.NET page.
        /// </summary>
        Page
    }
    #endregion
}
