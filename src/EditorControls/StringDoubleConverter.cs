/*
 * Parses text to double through DoubleConverter, but a string with no digit anywhere, such as ""
 * or "%", is first replaced by "NaN"; other values go straight to the base.
 */
namespace Infragistics.Web.UI.EditorControls
{
    using System;
    using System.ComponentModel;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Infragistics.Web.UI.Framework;
    using System.Globalization;

    internal class StringDoubleConverter : DoubleConverter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                // Check if string contains any digits.
                int i;
                // Scans backwards for a digit; i ends at -1 only if none exists, e.g. "12%" stops
                // at 1.
                for (i = ((string)value).Length; i-- > 0; )
                {
                    if (Char.IsDigit((string)value, i))
                    {
                        break;
                    }
                }
                // If no, just map it to NaN for compatibility with ES1
                if (i < 0)
                {
                    value = "NaN";
                }
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
