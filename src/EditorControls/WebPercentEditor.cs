/*
 * Formats numbers as percentages on top of WebNumericEditor: the constructor sets the percent edit
 * type, DisplayFactor reads 100 and MinDecimalPlaces null when view state holds nothing, and
 * GetTxt builds the display string. GetTxt takes the culture's percent digits, separators and
 * group sizes, lets MaxDecimalPlaces override the digit count, gets digit text from
 * NumberToString, strips the minus, groups the integer part, then wraps the number in the positive
 * or negative percent pattern.
 */
namespace Infragistics.Web.UI.EditorControls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Text;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Infragistics.Web.UI.Framework;

    [
    ToolboxData("<{0}:WebPercentEditor runat=\"server\"></{0}:WebPercentEditor>"), 
    UltraLicense("WebPercentEditor"),
    ToolboxBitmap(typeof(WebPercentEditor), "WebPercentEditor.png"),
    LicenseProvider(typeof(UltraLicenseProvider))
    ]
    public class WebPercentEditor : WebNumericEditor
    {
        public WebPercentEditor()
            :
            base()
        {
            this._editType = WebTextEditor.Percent;
        }

        #region MinDecimalPlaces

        /// <summary>
        /// Gets or sets the minimum number of decimal places.
        /// </summary>
        [
        DefaultValue((string)null),
        LocalizedDescription("LD_PercentEditor_MinDecimalPlaces")
        ]
        public override int? MinDecimalPlaces
        {
            get
            {
                object x = this.ViewState[MinimumDecimalsID];
                if (x is int)
                {
                    return (int)x;
                }
                return null;
            }
            set
            {
                base.MinDecimalPlaces = value;
            }
        }
        #endregion

        #region DisplayFactor
        [
        DefaultValue(100),
        LocalizedDescription("LD_PercentEditor_DisplayFactor")
        ]
        public override int DisplayFactor
        {
            get
            {
                object x = this.ViewState[DisplayFactorID];
                // Without a stored int the factor is 100; the setter leaves storage to the base.
                if (x is int)
                {
                    return (int)x;
                }
                return 100;
            }
            set
            {
                base.DisplayFactor = value;
            }
        }
        #endregion

        #region Overrides
        protected override string GetTxt(object val)
        {
            NumberFormatInfo info = this.NumberFormat;
            int digits = info.PercentDecimalDigits;
            string symbol = info.PercentSymbol;
            // A missing symbol also resets the digit count to 2, discarding the culture's
            // PercentDecimalDigits.
            if (symbol == null)
            {
                symbol = "%";
                digits = 2;
            }
            string decPoint = info.PercentDecimalSeparator;
            if (decPoint == null)
            {
                decPoint = ".";
            }
            string group = info.PercentGroupSeparator;
            String negSign = info.NegativeSign;
            if (group == null)
            {
                group = ",";
            }
            int[] grSizes = info.PercentGroupSizes;
            if (grSizes == null || grSizes.Length == 0)
            {
                grSizes = new int[] { 3 };
            }

            // A non-negative MaxDecimalPlaces replaces the culture digit count; null or negative
            // keeps it.
            if (this.MaxDecimalPlaces != null && ((int)this.MaxDecimalPlaces) >= 0)
            {
                digits = (((int)this.MaxDecimalPlaces)>=0)? (int)MaxDecimalPlaces : digits;
            }

            StringBuilder sb = this.NumberToString(val, digits, decPoint);
            if (sb == null)
            {
                return String.Empty;
            }
            // endOfInteger is used as the index just past the integer digits; removing the minus
            // shifts it left by one so it still points there.
            int end = this.endOfInteger;
            bool minus = sb.Length > 0 && sb[0] == this.GetMinus();
            if (minus)
            {
                sb.Remove(0, 1);
                end--;
            }
            // Walks the integer part right to left, inserting a separator each time pos counts
            // down to zero. With "1234567.5", end 7 and sizes {3}, separators go in at 4 then 1,
            // giving "1,234,567.5"; the loop stops at end 0, so none precedes the first digit.
            int size = grSizes[0];
            int gri = 0;
            int pos = size;
            if (0 < size)
            {
                while (0 < (--end))
                {
                    if (0 == --pos)
                    {
                        sb.Insert(end, group);
                        // Each insertion moves to the next group size; once the array is exhausted
                        // the current size repeats, and a zero entry pushes gri past the end with
                        // the same effect.
                        if (++gri < grSizes.Length)
                        {
                            if (0 < grSizes[gri])
                            {
                                size = grSizes[gri];
                            }
                            else
                            {
                                gri = 1000;
                            }
                        }
                        pos = size;
                        if (pos < 1)
                        {
                            break;
                        }
                    }
                }
            }

            String fmt = String.Empty;
            if (minus)
            {
                // In these patterns "n" marks the number and "$" the symbol: 1 puts the symbol
                // right after the number, 2 before it, and any other value after it with a space.
                switch (info.PercentNegativePattern)
                {
                    case 1:
                        {
                            fmt = "-n$";
                        } break;
                    case 2:
                        {
                            fmt = "-$n";
                        } break;
                    default:
                        {
                            fmt = "-n $";
                        } break;
                }
                // The culture's negative sign takes the place of "-" before the number is
                // substituted.
                if (negSign != null && negSign.Length > 0)
                {
                    fmt = fmt.Replace("-", negSign);
                }
            }
            else
            {
                switch (info.PercentPositivePattern)
                {
                    case 1:
                        {
                            fmt = "n$";
                        } break;
                    case 2:
                        {
                            fmt = "$n";
                        } break;
                    default:
                        {
                            fmt = "n $";
                        } break;
                }
            }

            // For example, grouped text "1,234.50", symbol "%" and positive pattern 1 give
            // "1,234.50%".
            return fmt.Replace("n", sb.ToString()).Replace("$", symbol);
        }
        #endregion //Overrides
    }
}
