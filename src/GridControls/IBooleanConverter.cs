/*
 * Tests values with separate IsTrue and IsFalse checks and supplies default true and false values.
 */
namespace Infragistics.Web.UI.GridControls
{
    public interface IBooleanConverter
    {
        bool IsTrue(object value);
        bool IsFalse(object value);
        object DefaultTrueValue { get; }
        object DefaultFalseValue { get; }
    }
}
