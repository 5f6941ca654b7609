using System.Collections.Generic;

namespace Infragistics.Web.UI.Framework.AppStyling
{
    /// <summary>
    /// The rules of a control's style sheet, keyed by selector, as a styling tool parsed them.
    /// </summary>
    public class ParsedStyleCollection : Dictionary<string, string>
    {
    }
}
