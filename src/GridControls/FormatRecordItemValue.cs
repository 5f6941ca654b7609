/*
 * Delegate that turns a ControlDataField's value into a string.
 */
namespace Infragistics.Web.UI.GridControls
{
    public delegate string FormatRecordItemValue( ControlDataField field, object value );

}
