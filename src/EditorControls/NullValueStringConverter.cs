/*
 * Converts values to text for display, turning markers that mean "no value" into an empty string:
 * null, DBNull, DateTime.MinValue, a NaN double or float, and the exact string "NaN". Any other
 * value, and any conversion to a type other than string, goes to the StringConverter base.
 */
namespace Infragistics.Web.UI.EditorControls
{
    using System;
    using System.Globalization;
    using System.ComponentModel;

    internal class NullValueStringConverter : StringConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // The empty-value mapping applies only when the target is string; other destination
            // types go straight to the base call.
            if (destinationType == typeof(string))
            {
                do
                {
                    if (null == value)
                    {
                        return string.Empty;
                    }
                    // Each type check returns early only on its own empty marker, so a real date,
                    // a finite number or any other string leaves the block and reaches the base
                    // conversion.
                    if (value is DateTime)
                    {
                        if (DateTime.MinValue.Equals((DateTime)value))
                        {
                            return string.Empty;
                        }
                    }
                    else if (value is double)
                    {
                        if (double.IsNaN((double)value))
                        {
                            return string.Empty;
                        }
                    }
                    else if (value is float)
                    {
                        if (float.IsNaN((float)value))
                        {
                            return string.Empty;
                        }
                    }
                    else if (value is string)
                    {
                        if (((string)value).Equals("NaN"))
                        {
                            return string.Empty;
                        }
                        if (DateTime.MinValue.Equals((string)value))
                        {
                            return string.Empty;
                        }
                    }
                    else if (value is System.DBNull)
                    {
                        return string.Empty;
                    }
                } while (false);
            }
            return base.ConvertTo(context,culture,value,destinationType);
        }
    }
}
