using System;
using System.ComponentModel;
using System.Globalization;

namespace Infragistics.Web.UI.DataSourceControls
{
    /// <summary>
    /// Converter for the ColumnNames property of the DataRelation class.
    /// </summary>
    public class ColumnNamesConverter : TypeConverter
    {
        /// <summary>
        /// Converts from a string value.
        /// </summary>
        /// <param name="context">The context for the property being converted.</param>
        /// <param name="sourceType">The type to be converted from.</param>
        /// <returns>True if the value can be converted; otherwise, false.</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Converts from a string value.
        /// </summary>
        /// <param name="context">The context for the property being converted.</param>
        /// <param name="culture">The culture being used.</param>
        /// <param name="value">The value being converted.</param>
        /// <returns>The converted value.</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // An empty string gives an empty array. Otherwise the string is split on the first
            // character of the culture's list separator and each name is trimmed; for en-US, "a,
            // b" gives ["a","b"].
            string stringValue = value as string;

            if (stringValue != null)
            {
                if (stringValue.Length == 0)
                {
                    return new string[0];
                }

                string[] columnNames = stringValue.Split(culture.TextInfo.ListSeparator[0]);

                for (int columnNameIndex = 0; columnNameIndex < columnNames.Length; columnNameIndex++)
                {
                    columnNames[columnNameIndex] = columnNames[columnNameIndex].Trim();
                }

                return columnNames;
            }
            else
            {
                // Any non-string value, null included, fails to convert and throws.
                throw base.GetConvertFromException(value);
            }
        }

        /// <summary>
        /// Converts to a string value.
        /// </summary>
        /// <param name="context">The context for the property being converted.</param>
        /// <param name="culture">The culture being used.</param>
        /// <param name="value">The value being converted.</param>
        /// <param name="destinationType">The type being converted to.</param>
        /// <returns>The converted value.</returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // A null or non-array value becomes an empty string. Names are joined with the full
            // culture list separator, so a name that contains that separator will not round-trip.
            if (destinationType == typeof(string))
            {
                string[] columnNamesValue = value as string[];

                if (columnNamesValue == null)
                {
                    return string.Empty;
                }

                return string.Join(culture.TextInfo.ListSeparator, columnNamesValue);
            }
            else
            {
                throw base.GetConvertToException(value, destinationType);
            }
        }
    }
}
