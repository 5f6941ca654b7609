using System;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Provides the BoundCheckBoxField default Boolean converter used to convert true/false to "true" or false
    /// </summary>
    public class DefaultBooleanConverter : IBooleanConverter
    {
        /// <summary>
        /// Returns true if the value is true.  Value can be either a bool, true/false strings, or any other object.
        /// </summary>
        /// <param name="value">The bool to test for True.</param>
        /// <returns>True if the value is true.</returns>
        public bool IsTrue(object value)
        {
            // Works on the value's text, so true, "True" and " true " all count. Null, "1" and
            // "yes" do not count as true.
            if (value != null)
            {
                bool boolValue = false;
                if (bool.TryParse(value.ToString(), out boolValue))
                    return boolValue;
            }

            return false;
        }

        /// <summary>
        /// Returns true if the value is false.  Value can be either a bool, true/false strings, or any other object.
        /// </summary>
        /// <param name="value">The bool to test for False.</param>
        /// <returns>True if the value is false.</returns>
        public bool IsFalse(object value)
        {
            // Null or unparsable text is neither true nor false, which CalculateState turns into
            // Partial.
            bool boolValue = false;
            return value != null && bool.TryParse(value.ToString(), out boolValue) && !boolValue;
        }

        /// <summary>
        /// Returns the value when converting true to a value
        /// </summary>
        public object DefaultTrueValue
        {
            get { return true; }
        }

        /// <summary>
        /// Returns the value when converting false to a value
        /// </summary>
        public object DefaultFalseValue
        {
            get { return false; }
        }
    }
}
