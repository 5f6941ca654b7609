/*
 * Formats a numeric value as currency text for a server-side editor control built on a numeric
 * editor. The constructor sets the edit type to currency, and MinDecimalPlaces reads its value
 * back from view state. GetTxt gathers separators, group sizes and sign patterns from
 * NumberFormat, gets digit text from NumberToString, and reads endOfInteger to find the end of the
 * integer part. It then inserts group separators and places the digits and symbol into a pattern
 * chosen by the sign.
 */
using System; 
using System.Web;
using System.Web.UI;
using System.Globalization;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Text;
using System.ComponentModel;
using System.Text;
using System.Web.Script.Serialization;
using Infragistics.Web.UI;
using Infragistics.Web.UI.Framework;


namespace Infragistics.Web.UI.EditorControls
{
    /// <summary>
    /// A serverside class that represents a currency editor.
    /// </summary>
    [ToolboxData("<{0}:WebCurrencyEditor runat=\"server\"></{0}:WebCurrencyEditor>")]
	[ToolboxBitmap(typeof(WebCurrencyEditor), "WebCurrencyEditor.png")]
    [LicenseProvider(typeof(UltraLicenseProvider)), UltraLicense("WebCurrencyEditor")]
    public class WebCurrencyEditor : WebNumericEditor
    {
		/// <summary>
		/// The default constructor
		/// </summary>
		public WebCurrencyEditor()
			: base()
		{
			_editType = WebTextEditor.Currency;
		}
		
		/// <summary>
		/// Gets or sets the minimum decimal places of the control.
		/// </summary>
		[DefaultValue((string)null)]
		[LocalizedDescription("LD_CurrencyEditor_MinDecimalPlaces")]
		public override int? MinDecimalPlaces
		{
			get
			{
				// A missing or non-int view state entry yields null, so no minimum is reported.
				object i = ViewState[MinimumDecimalsID];

				if (i is int)
					return (int)i;

				return null;
			}
			set
			{
				base.MinDecimalPlaces = value;
			}
		}

		#region UI


		/// <summary>
		/// Returns a Text representation of the given value
		/// </summary>
		/// <param name="val">The value to be rendered as text</param>
		/// <returns>The Text to be displayed in the control</returns>
		protected override string GetTxt(object val)
		{
			NumberFormatInfo nfi = NumberFormat;
			int numDecimals = nfi.CurrencyDecimalDigits;
			string symbol = nfi.CurrencySymbol;

			// Without a symbol, both the symbol and the decimal count fall back, so the culture's
			// digit count is ignored.
			if(symbol == null)
			{
				symbol = "$";
				numDecimals = 2;
			}

			string decSep = nfi.CurrencyDecimalSeparator;

			if(decSep == null)
				decSep = ".";
			
			string groupSep = nfi.CurrencyGroupSeparator;
			string minus = nfi.NegativeSign;

			if(groupSep == null)
				groupSep = ",";

			int[] sizes = nfi.CurrencyGroupSizes;

			if(sizes == null || sizes.Length == 0)
				sizes = new int[] { 3 };

			// A null maximum becomes -1, which keeps the culture's decimal digits; 0 or more
			// overrides them.
			int mdp = MaxDecimalPlaces ?? -1;

			if(mdp >= 0)
				numDecimals = mdp;

			StringBuilder sb = NumberToString(val, numDecimals, decSep);

			if(sb == null)
				return String.Empty;


			/* add the group seperators into the number */

			int len = endOfInteger;

			// The sign is removed first so that grouping counts only digits, and len shifts to
			// match.
			bool isNeg = sb.Length > 0 && sb[0] == GetMinus();

			if(isNeg)
			{
				sb.Remove(0,1);
				len--;
			}

			int gsi = sizes[0];
			int sidx = 0;
			int sc =gsi;

			if(gsi > 0)
			{
				// Walks left from the end of the integer part and stops before index 0, so no
				// separator lands in front. For sizes {3}, "1234567" gets separators at 4 and then
				// at 1, giving "1,234,567".
				while(--len > 0)
				{
					if(--sc == 0)
					{
						sb.Insert(len, groupSep);

						// A zero or negative later size stops reading further sizes and repeats
						// the current one.
						if(++sidx < sizes.Length)
						{
							if(sizes[sidx] > 0)
								gsi = sizes[sidx];
							else
								sidx = 1000;
						}

						sc = gsi;
						
						if(sc < 1)
							break;
					}
				}
			}

			/* place the number and currency symbol into the proper format */

			string str = String.Empty;            

			if(isNeg)
			{
				int fmt = nfi.CurrencyNegativePattern;

				// In these patterns, $ marks the symbol and n marks the number; values outside 1
				// to 15 use parentheses.
				switch(fmt)
				{
					default:
						str = "($n)";
						break;
					case 1:
						str = "-$n";
						break;
					case 2:
						str = "$-n";
						break;
					case 3:
						str = "$n-";
						break;
					case 4:
						str = "(n$)";
						break;
					case 5:
						str = "-n$";
						break;
					case 6:
						str = "n-$";
						break;
					case 7:
						str = "n$-";
						break;
					case 8:
						str = "-n $";
						break;
					case 9:
						str = "-$ n";
						break;
					case 10:
						str = "n $-";
						break;
					case 11:
						str = "$ n-";
						break;
					case 12:
						str = "$ -n";
						break;
					case 13:
						str = "n- $";
						break;
					case 14:
						str = "($ n)";
						break;
					case 15:
						str = "(n $)";
						break;
				}

				if(minus != null && minus.Length > 0)
				{
					str = str.Replace("-", minus);
				}
			}
			else
			{
				switch(nfi.CurrencyPositivePattern)
				{
					default:
						str = "$n";
						break;
					case 1:
						str = "n$";
						break;
					case 2:
						str = "$ n";
						break;
					case 3:
						str = "n $";
						break;
				}
			}   
            
			// n is replaced before $, so the digits are placed first and the symbol second.
			return str.Replace("n", sb.ToString()).Replace("$", symbol);
		}

		#endregion //UI

    }

}
