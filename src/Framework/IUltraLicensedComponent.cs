/*
 * Exposes a component's UltraLicense; EditorBrowsable Never hides it from IntelliSense lists.
 */
using System.ComponentModel;

namespace Infragistics.Web.UI.Framework
{
    [EditorBrowsable( EditorBrowsableState.Never )]
    public interface IUltraLicensedComponent
    {
        UltraLicense License { get; }
    }
}
