/*
 * Turns a slider value into text, reading it with the value type of the WebSlider that owns it
 * when one is given. If that reading gives NaN, the text is empty. Anything else goes to the
 * ordinary string conversion.
 */
using System;
using System.Web.UI;
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Globalization;
using System.Web;
using Infragistics.Web.UI;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.LayoutControls;

namespace Infragistics.Web.UI.EditorControls
{
    internal class ValueStringConverter : StringConverter
    {
            public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                if (destinationType == typeof(string))
                {
                    // Double is used when there is no context, or when its instance is not a
                    // WebSlider.
                    SliderValueType sliderValueType = SliderValueType.Double;
                    if (context != null)
                    {
                        WebSlider webSlider = context.Instance as WebSlider;
                        if (webSlider != null)
                        {
                            sliderValueType = webSlider.ValueType;
                        }
                    }
                    // A NaN result turns into empty text rather than being formatted.
                    if (double.IsNaN(WebSlider.ObjectToDouble(value, sliderValueType, false)))
                    {
                        return String.Empty;
                    }
                }
                // Other destination types, and values that are not NaN, use the base
                // StringConverter conversion.
                return base.ConvertTo(context, culture, value, destinationType);
            }
    }
}
