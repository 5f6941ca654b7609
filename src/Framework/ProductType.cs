/*
 * Component kinds, WinForms 0 and WebForms 1, hidden from IntelliSense lists.
 */
using System.ComponentModel;

namespace Infragistics.Web.UI.Framework
{
    [EditorBrowsable( EditorBrowsableState.Never )]
    public enum ProductType
    {
        WinFormsComponent = 0,
        WebFormsComponent
    }
}
