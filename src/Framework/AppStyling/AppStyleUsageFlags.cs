using System;

namespace Infragistics.Web.UI.Framework.AppStyling
{
    /// <summary>
    /// What a styling role is used for, for tools that edit style sets.
    /// </summary>
    [Flags]
    public enum AppStyleUsageFlags
    {
        None = 0,
        Accessibility = 1
    }
}
