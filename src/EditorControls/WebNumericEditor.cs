/*
 * Converts numbers between three forms: text typed by the user, a culture-neutral clean text kept
 * in ValueText, and typed values or formatted display text derived from that clean text. SetTxt
 * strips symbols, group separators and stray characters from input and stores plain invariant
 * digits. GetFromCleanText parses those digits back, clamps them to MinValue and MaxValue, and
 * saturates them to the range of the chosen NumericDataMode. GetTxt and NumberToString rebuild
 * display text with the culture's point, grouping and negative pattern. DisplayFactor scales every
 * stored number by a power of ten, and the shared numericFactorState flag lets internal readers
 * skip that scaling. RenderProps writes the formatting rules and limits for the client, and
 * SetPostValue reads back the posted text and any report of invalid input.
 */
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.Persistence;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.Web.UI.EditorControls
{
	/// <summary>
	/// ValidationProperty points validators at ValidationValueText, so they see the unscaled double
	/// in the thread culture rather than the stored clean text.
	/// </summary>
	[UltraLicense("WebNumericEditor")]
	[LicenseProvider(typeof(UltraLicenseProvider))]
	[ToolboxBitmap(typeof(Infragistics.Web.UI.EditorControls.WebNumericEditor), "WebNumericEditor.png")]
	[ValidationProperty("ValidationValueText")]
	[ToolboxData("<{0}:WebNumericEditor runat=\"server\"></{0}:WebNumericEditor>")]
	public class WebNumericEditor : WebTextEditor
	{
		/// <summary>
		/// ViewState keys for the options below. The property accessors repeat these literals
		/// directly, and the remaining options use single-letter keys of their own.
		/// </summary>
		internal const string MinimumDecimalsID = "A1";

		private const string NegativeCssClassID = "B1";

		private const string CultureID = "D1";

		internal const string DisplayFactorID = "E1";

		private const string NullValueID = "F1";

		private const string MaximumDecimalsID = "G1";

		/// <summary>
		/// Cached result of parsing the stored culture name. Only the Culture setter replaces it.
		/// </summary>
		private CultureInfo culture;

		/// <summary>
		/// Cached NumberFormat of Culture or of the thread culture. The Culture setter clears it so
		/// the next read rebuilds it.
		/// </summary>
		private NumberFormatInfo numberFormat;

		/// <summary>
		/// Invariant decimal point and minus sign, computed once by GetDot and GetMinus. A zero
		/// char means not yet computed.
		/// </summary>
		private char dotChar;

		private char minusChar;

		/// <summary>
		/// Length of the integer part, sign included, of the last string built by
		/// NumberToStringNoLimit. GetTxt reads it right after that call to place group separators,
		/// so no other formatting call may run in between.
		/// </summary>
		internal int endOfInteger;

		/// <summary>
		/// True only while the parameterless GetTxt runs. It makes NumberToString ignore its
		/// argument and format the clamped ValueDouble instead.
		/// </summary>
		internal bool validateLimits;

		[LocalizedCategory("LC_Data"), LocalizedDescription("LD_NumericEditor_DataMode"), NotifyParentProperty(true), DefaultValue(NumericDataMode.Double)]
		public NumericDataMode DataMode
		{
			get
			{
				object obj = this.ViewState["F"];
				if (!(obj is NumericDataMode))
				{
					return NumericDataMode.Double;
				}
				return (NumericDataMode)obj;
			}
			set
			{
				this.ViewState["F"] = value;
				// Value is refreshed in the designer as well, because DataMode decides the boxed
				// type that Value returns.
				WebTextEditor.UpdateDesigner(this, "Value");
			}
		}

		[LocalizedCategory("LC_Data"), LocalizedDescription("LD_NumericEditor_NullValue"), NotifyParentProperty(true)]
		public double NullValue
		{
			get
			{
				// An unset NullValue reads as NaN. A nullable editor keeps NaN so an empty box
				// stays empty. Otherwise modes ordered after Decimal read 0, and the rest keep
				// NaN, which GetNullValue then maps to each type's own empty result.
				object obj = this.ViewState["F1"];
				double nullValue = (obj is double ? (double)obj : double.NaN);
				if (double.IsNaN(nullValue))
				{
					if (this.Nullable)
					{
						return nullValue;
					}
					if (this.DataMode > NumericDataMode.Decimal)
					{
						return 0;
					}
				}
				return nullValue;
			}
			set
			{
				this.ViewState["F1"] = value;
				this.UpdateDesigner0();
			}
		}

		public WebNumericEditor()
		{
			// SetTxt and RenderProps compare _editType with Currency and Percent to pick symbols,
			// separators and patterns. NumericEdit selects plain number formatting.
			base._editType = WebTextEditor.NumericEdit;
		}

		[LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_NumericEditor_NegativeCssClass"), NotifyParentProperty(true), DefaultValue("")]
		public string NegativeCssClass
		{
			get
			{
				object obj = this.ViewState["B1"];
				if (!(obj is string))
				{
					return "";
				}
				return (string)obj;
			}
			set
			{
				this.ViewState["B1"] = value;
			}
		}

		[LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_NumericEditor_MinDecimalPlaces"), NotifyParentProperty(true), DefaultValue(0)]
		public virtual int? MinDecimalPlaces
		{
			get
			{
				// Null is stored as the string "null" so it can be told apart from a missing
				// entry, which reads as the default 0. A null result makes NumberToStringNoLimit
				// pad fractions to the full decimal count chosen in GetTxt.
				object obj = this.ViewState["A1"];
				if (obj is int)
				{
					return new int?((int)obj);
				}
				if (obj is string && "null".Equals((string)obj))
				{
					return null;
				}
				return new int?(0);
			}
			set
			{
				if (!value.HasValue)
				{
					this.ViewState["A1"] = "null";
					return;
				}
				this.ViewState["A1"] = value.Value;
			}
		}

		[LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_NumericEditor_MaxDecimalPlaces"), NotifyParentProperty(true), DefaultValue(null)]
		public int? MaxDecimalPlaces
		{
			get
			{
				// Unlike MinDecimalPlaces, a missing entry already means null. When set, GetTxt
				// uses it in place of the culture's NumberDecimalDigits, and RenderProps raises it
				// to MinDecimalPlaces if it is smaller.
				object obj = this.ViewState["G1"];
				if (obj is int)
				{
					return new int?((int)obj);
				}
				return null;
			}
			set
			{
				if (value.HasValue)
				{
					this.ViewState["G1"] = value.Value;
					return;
				}
				this.ViewState["G1"] = null;
			}
		}

		[LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_NumericEditor_DisplayFactor"), NotifyParentProperty(true), DefaultValue(1)]
		public virtual int DisplayFactor
		{
			get
			{
				object obj = this.ViewState["E1"];
				if (!(obj is int))
				{
					return 1;
				}
				return (int)obj;
			}
			set
			{
				// Rounds any value down to a power of ten from 1 to 1,000,000: 5 becomes 1, 250
				// becomes 100, 50,000 becomes 10,000 and 2,000,000 becomes 1,000,000. Values below
				// 10, including zero and negatives, become 1. AdjustTextForFactor counts zeros by
				// dividing by ten, so it depends on this.
				if (value < 10)
				{
					value = 1;
				}
				else if (value < 100)
				{
					value = 10;
				}
				else if (value < 1000)
				{
					value = 100;
				}
				else if (value < 10000)
				{
					value = 1000;
				}
				else if (value < 100000)
				{
					value = 10000;
				}
				else if (value >= 1000000)
				{
					value = 1000000;
				}
				else
				{
					value = 100000;
				}
				this.ViewState["E1"] = value;
			}
		}

		[LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_NumericEditor_SpinDelta"), NotifyParentProperty(true), DefaultValue(1d)]
		public double SpinDelta
		{
			get
			{
				return this.GetSpinDelta();
			}
			set
			{
				// Stored through RunBot under SpinDeltaID rather than in ViewState, and read back
				// through GetSpinDelta.
				this.RunBot.SetValue(SpinDeltaID, (object)value);
			}
		}

		[LocalizedCategory("LC_Data"), LocalizedDescription("LD_NumericEditor_MaxValue"), NotifyParentProperty(true), DefaultValue(typeof(double), "NaN"), TypeConverter(typeof(StringDoubleConverter))]
		public double MaxValue
		{
			get
			{
				// NaN, the default, means no upper limit. The limit is in unscaled units;
				// ValidateRange and RenderProps multiply it by DisplayFactor before comparing or
				// sending it.
				object obj = this.ViewState["S"];
				if (!(obj is double))
				{
					return double.NaN;
				}
				return (double)obj;
			}
			set
			{
				this.ViewState["S"] = value;
				this.UpdateDesigner0();
			}
		}

		[LocalizedCategory("LC_Data"), LocalizedDescription("LD_NumericEditor_MinValue"), NotifyParentProperty(true), DefaultValue(typeof(double), "NaN"), TypeConverter(typeof(StringDoubleConverter))]
		public double MinValue
		{
			get
			{
				// NaN means no lower limit. Like MaxValue, it is multiplied by DisplayFactor
				// before use, so MinValue 2 with factor 100 bounds the stored number at 200.
				object obj = this.ViewState["R"];
				if (!(obj is double))
				{
					return double.NaN;
				}
				return (double)obj;
			}
			set
			{
				this.ViewState["R"] = value;
				this.UpdateDesigner0();
			}
		}

		[LocalizedDescription("LD_TextEditor_SelectionOnFocus"), DefaultValue(Infragistics.Web.UI.EditorControls.SelectionOnFocus.SelectAll)]
		public override SelectionOnFocus SelectionOnFocus
		{
			get
			{
				object obj = this.ViewState["B"];
				if (!(obj is SelectionOnFocus))
				{
					return SelectionOnFocus.SelectAll;
				}
				return (SelectionOnFocus)obj;
			}
			set
			{
				this.ViewState["B"] = value;
			}
		}

		[LocalizedDescription("LD_TextEditor_HorizontalAlign"), DefaultValue(HorizontalAlign.Right)]
		public override HorizontalAlign HorizontalAlign
		{
			get
			{
				// A missing entry reads as right alignment, the usual placement for numbers.
				object obj = this.ViewState["N"];
				if (!(obj is HorizontalAlign))
				{
					return HorizontalAlign.Right;
				}
				return (HorizontalAlign)obj;
			}
			set
			{
				this.ViewState["N"] = value;
			}
		}

		[Browsable(true), LocalizedDescription("LD_TextEditor_Nullable"), EditorBrowsable(EditorBrowsableState.Always)]
		public override bool Nullable
		{
			get
			{
				// Overridden only to change attributes, making the base property visible in the
				// property grid and in code completion.
				return base.Nullable;
			}
			set
			{
				base.Nullable = value;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
		public override bool EnableAltPlusDigits
		{
			// Always false, and the setter discards input, so this option has no effect on this
			// editor.
			get
			{
				return false;
			}
			set
			{
			}
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public override TextBoxMode TextMode
		{
			get
			{
				// Reads pass through to the base; assignments are ignored, so the text mode cannot
				// be changed.
				return base.TextMode;
			}
			set
			{
			}
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public override MultiLine MultiLine
		{
			get
			{
				return base.MultiLine;
			}
		}

		[Browsable(false), PersistenceIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double ValueDouble
		{
			get
			{
				int displayFactor;
				double num;
				// With allowNull false, empty or unparsable text yields AllowsNaN (NaN or the
				// value an empty box takes) rather than null, so the unboxing cast below has a
				// value to work on.
				object fromCleanText = this.GetFromCleanText(NumericDataMode.Double, false);
				if (fromCleanText is float)
				{
					fromCleanText = (double)((float)fromCleanText);
				}
				try
				{
					displayFactor = this.DisplayFactor;
					num = (double)fromCleanText;
					// The stored text holds the value times DisplayFactor, so with factor 100 the
					// text "1250" reads as 12.5. NumberToString sets numericFactorState to 1 to
					// read the stored number without this division.
					if (this.numericFactorState == 1 || displayFactor == 1 || double.IsNaN(num))
					{
						return num;
					}
					return num / (double)displayFactor;
				}
				catch (InvalidCastException invalidCastException)
				{
				}
				return double.NaN;
			}
			set
			{
				// NaN clears the text, which later reads back as empty or as the value an empty
				// box takes.
				if (double.IsNaN(value))
				{
					this.ValueText = string.Empty;
					return;
				}
				int displayFactor = this.DisplayFactor;
				// The scaling is applied in reverse on write: 12.5 with factor 100 stores "1250".
				// The invariant culture is used so GetFromCleanText can parse the text back.
				if (this.numericFactorState != 1 && displayFactor > 1)
				{
					value *= (double)displayFactor;
				}
				this.ValueText = value.ToString(CultureInfo.InvariantCulture);
			}
		}

		[Browsable(false), PersistenceIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public float ValueFloat
		{
			get
			{
				try
				{
					// Same scaling as ValueDouble, parsed in Float mode. A failed unboxing cast
					// yields NaN.
					float fromCleanText = (float)this.GetFromCleanText(NumericDataMode.Float, false);
					int displayFactor = this.DisplayFactor;
					if (this.numericFactorState == 1 || displayFactor == 1 || float.IsNaN(fromCleanText))
					{
						return fromCleanText;
					}
					return fromCleanText / (float)displayFactor;
				}
				catch (InvalidCastException invalidCastException)
				{
				}
				return float.NaN;
			}
			set
			{
				if (float.IsNaN(value))
				{
					this.ValueText = string.Empty;
					return;
				}
				int displayFactor = this.DisplayFactor;
				if (this.numericFactorState != 1 && displayFactor > 1)
				{
					value *= (float)displayFactor;
				}
				this.ValueText = value.ToString(CultureInfo.InvariantCulture);
			}
		}

		[Browsable(false), PersistenceIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public long ValueLong
		{
			get
			{
				long fromCleanText;
				int displayFactor;
				try
				{
					// Integer division truncates, so stored "1250" with factor 1000 reads as 1. A
					// failed unboxing cast yields 0.
					fromCleanText = (long)this.GetFromCleanText(NumericDataMode.Long, false);
					displayFactor = this.DisplayFactor;
					if (this.numericFactorState != 1 && displayFactor > 1)
					{
						fromCleanText = fromCleanText / (long)displayFactor;
					}
					return fromCleanText;
				}
				catch (InvalidCastException invalidCastException)
				{
				}
				return (long)0;
			}
			set
			{
				int displayFactor = this.DisplayFactor;
				// Multiplies only while numericFactorState is 0. In any other state the value is
				// stored as given.
				if (this.numericFactorState == 0 && displayFactor > 1)
				{
					value *= (long)displayFactor;
				}
				this.ValueText = value.ToString(CultureInfo.InvariantCulture);
			}
		}

		[Browsable(false), PersistenceIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int ValueInt
		{
			get
			{
				int fromCleanText;
				int displayFactor;
				try
				{
					// Same pattern as ValueLong in int arithmetic. Stored "1999" with factor 1000
					// reads as 1.
					fromCleanText = (int)this.GetFromCleanText(NumericDataMode.Int, false);
					displayFactor = this.DisplayFactor;
					if (this.numericFactorState == 0 && displayFactor > 1)
					{
						fromCleanText = fromCleanText / displayFactor;
					}
					return fromCleanText;
				}
				catch (InvalidCastException invalidCastException)
				{
				}
				return 0;
			}
			set
			{
				int displayFactor = this.DisplayFactor;
				if (this.numericFactorState == 0 && displayFactor > 1)
				{
					value *= displayFactor;
				}
				this.ValueText = value.ToString(CultureInfo.InvariantCulture);
			}
		}

		[Browsable(false), PersistenceIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public short ValueShort
		{
			get
			{
				short fromCleanText;
				int displayFactor;
				try
				{
					// Same pattern in short arithmetic, with the quotient cast back to short.
					fromCleanText = (short)this.GetFromCleanText(NumericDataMode.Short, false);
					displayFactor = this.DisplayFactor;
					if (this.numericFactorState == 0 && displayFactor > 1)
					{
						fromCleanText = (short)(fromCleanText / (short)displayFactor);
					}
					return fromCleanText;
				}
				catch (InvalidCastException invalidCastException)
				{
				}
				return 0;
			}
			set
			{
				int displayFactor = this.DisplayFactor;
				if (this.numericFactorState == 0 && displayFactor > 1)
				{
					value *= (short)displayFactor;
				}
				this.ValueText = value.ToString(CultureInfo.InvariantCulture);
			}
		}

		[Browsable(false), PersistenceIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public byte ValueByte
		{
			get
			{
				byte fromCleanText;
				int displayFactor;
				try
				{
					// Same pattern in byte arithmetic, with the quotient cast back to byte.
					fromCleanText = (byte)this.GetFromCleanText(NumericDataMode.Byte, false);
					displayFactor = this.DisplayFactor;
					if (this.numericFactorState == 0 && displayFactor > 1)
					{
						fromCleanText = (byte)(fromCleanText / (byte)displayFactor);
					}
					return fromCleanText;
				}
				catch (InvalidCastException invalidCastException)
				{
				}
				return 0;
			}
			set
			{
				int displayFactor = this.DisplayFactor;
				if (this.numericFactorState == 0 && displayFactor > 1)
				{
					value = (byte)(value * (byte)displayFactor);
				}
				this.ValueText = value.ToString(CultureInfo.InvariantCulture);
			}
		}

		[Browsable(false), PersistenceIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public decimal ValueDecimal
		{
			get
			{
				decimal fromCleanText;
				int displayFactor;
				try
				{
					// Decimal division keeps the fraction, so stored "1250" with factor 1000 reads
					// as 1.25.
					fromCleanText = (decimal)this.GetFromCleanText(NumericDataMode.Decimal, false);
					displayFactor = this.DisplayFactor;
					if (this.numericFactorState == 0 && displayFactor > 1)
					{
						fromCleanText = fromCleanText / new decimal(displayFactor);
					}
					return fromCleanText;
				}
				catch (InvalidCastException invalidCastException)
				{
				}
				return new decimal(0);
			}
			set
			{
				int displayFactor = this.DisplayFactor;
				if (this.numericFactorState == 0 && displayFactor > 1)
				{
					value *= new decimal(displayFactor);
				}
				this.ValueText = value.ToString(CultureInfo.InvariantCulture);
			}
		}

		[Browsable(false), DefaultValue(""), EditorBrowsable(EditorBrowsableState.Never)]
		public string ValueText
		{
			get
			{
				// ValueText is the clean text that every typed accessor parses. Assigning it
				// bypasses SetTxt, so callers must pass invariant digits already multiplied by
				// DisplayFactor.
				return this.PersistantText;
			}
			set
			{
				this.PersistantText = value;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
		public string ValidationValueText
		{
			get
			{
				// Validators see an empty string whenever ValueDouble is NaN, and otherwise the
				// unscaled value written in the thread culture. The setter ignores input.
				double valueDouble = this.ValueDouble;
				if (double.IsNaN(valueDouble))
				{
					return string.Empty;
				}
				CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
				if (currentCulture == null)
				{
					currentCulture = CultureInfo.InvariantCulture;
				}
				return valueDouble.ToString(currentCulture);
			}
			set
			{
			}
		}

		[LocalizedDescription("LD_TextEditor_Value"), TypeConverter(typeof(NullValueStringConverter))]
		public override object Value
		{
			get
			{
				// allowNull true keeps empty text as null. A non-nullable editor then answers with
				// GetNullValue in the DataMode's type, and a nullable one returns null.
				object obj = this.GetFromCleanText(this.DataMode, true);
				if (obj == null)
				{
					if (!this.Nullable)
					{
						return this.GetNullValue(this.DataMode, false);
					}
					return null;
				}
				int displayFactor = this.DisplayFactor;
				// The stored number is divided by DisplayFactor in the arithmetic of its boxed
				// type. Zero and NaN floating values are returned unchanged, and integer types
				// truncate: stored 1250 with factor 1000 in Int mode gives 1.
				if (this.numericFactorState == 1 || displayFactor == 1)
				{
					return obj;
				}
				if (obj is double)
				{
					double dbl = (double)obj;
					if (dbl == 0 || double.IsNaN(dbl))
					{
						return dbl;
					}
					return dbl / (double)displayFactor;
				}
				if (obj is float)
				{
					float flt = (float)obj;
					if (flt == 0f || float.IsNaN(flt))
					{
						return flt;
					}
					return flt / (float)displayFactor;
				}
				if (obj is decimal)
				{
					return (decimal)obj / new decimal(displayFactor);
				}
				if (obj is long)
				{
					return (long)obj / (long)displayFactor;
				}
				if (obj is int)
				{
					return (int)obj / displayFactor;
				}
				if (obj is short)
				{
					return (short)obj / (short)displayFactor;
				}
				if (!(obj is byte))
				{
					return obj;
				}
				return (byte)obj / (byte)displayFactor;
			}
			set
			{
				// Null becomes NaN, which ValueDouble turns into empty text. Each numeric type
				// goes to its own accessor, so DisplayFactor scaling happens in that type's
				// arithmetic.
				if (value == null)
				{
					value = double.NaN;
				}
				if (value is double || value is double?)
				{
					this.ValueDouble = (double)value;
					return;
				}
				if (value is float || value is float?)
				{
					this.ValueFloat = (float)value;
					return;
				}
				if (value is long || value is long?)
				{
					this.ValueLong = (long)value;
					return;
				}
				if (value is int || value is int?)
				{
					this.ValueInt = (int)value;
					return;
				}
				if (value is short || value is short?)
				{
					this.ValueShort = (short)value;
					return;
				}
				if (value is byte || value is byte?)
				{
					this.ValueByte = (byte)value;
					return;
				}
				if (value is decimal || value is decimal?)
				{
					this.ValueDecimal = (decimal)value;
					return;
				}
				if (value == null || value is DBNull)
				{
					value = string.Empty;
				}
				if (!(value is string))
				{
					try
					{
						this.ValueDecimal = (decimal)value;
						return;
					}
					catch (InvalidCastException invalidCastException)
					{
					}
				}
				try
				{
					// Any other value, such as a string, is turned into text and parsed by the
					// Text setter through SetTxt. A ToString failure gives empty text.
					value = value.ToString();
				}
				catch (SystemException systemException)
				{
					value = string.Empty;
				}
				// In design mode with a non-Double mode, bit 2 makes SetTxt multiply the typed
				// text by DisplayFactor through AdjustTextForFactor. The mask afterwards clears
				// that bit and keeps only bit 1.
				if (this.DesignMode && this.DataMode != NumericDataMode.Double)
				{
					this.numericFactorState = this.numericFactorState | 2;
				}
				this.Text = (string)value;
				this.numericFactorState = this.numericFactorState & 1;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetNullValue()
		{
			// Resetting stores NaN rather than removing the key, and ShouldSerializeNullValue
			// treats a stored NaN as unset.
			this.NullValue = double.NaN;
			this.UpdateDesigner0();
		}

		[LocalizedDescription("LD_TextEditor_Text"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Text
		{
			get
			{
				// Display text is the clamped value formatted with the culture's separators,
				// grouping and negative pattern.
				return this.GetTxt();
			}
			set
			{
				// Parsing goes the other way: SetTxt reduces display text to clean invariant
				// digits before they are stored.
				this.ValueText = this.SetTxt(value);
			}
		}

		internal NumberFormatInfo NumberFormat
		{
			get
			{
				// Falls back to the thread culture when no Culture is set. The result stays cached
				// until the Culture setter clears it, so a later change of thread culture does not
				// affect it.
				if (this.numberFormat != null)
				{
					return this.numberFormat;
				}
				CultureInfo culture = this.Culture;
				if (culture == null)
				{
					culture = (Thread.CurrentThread == null ? CultureInfo.CurrentCulture : Thread.CurrentThread.CurrentCulture);
				}
				this.numberFormat = culture.NumberFormat;
				return this.numberFormat;
			}
		}

		[Editor(typeof(UITypeEditor), typeof(CultureInfoConverter)), LocalizedDescription("LD_NumericEditor_Culture"), NotifyParentProperty(true), LocalizedCategory("LC_Appearance")]
		public CultureInfo Culture
		{
			get
			{
				// Built lazily from the stored name. A name of one character or less, including
				// the empty string stored for null, gives null. An unknown name throws
				// ArgumentException, which is swallowed, also giving null, and the parse is
				// retried on the next read.
				if (this.culture == null)
				{
					object obj = this.ViewState["D1"];
					if (obj is string && ((string)obj).Length > 1)
					{
						try
						{
							this.culture = new CultureInfo((string)obj);
						}
						catch (ArgumentException argumentException)
						{
						}
					}
				}
				return this.culture;
			}
			set
			{
				// Neutral cultures are rejected with an ArgumentException. In design mode, a
				// culture whose English name starts with "Invariant" counts as none, and a null
				// there removes the key instead of storing an empty name.
				if (value != null)
				{
					if (value.IsNeutralCulture)
					{
						throw new ArgumentException(SR.GetString("LS_WebTextEditor_NoNeutralCultureInfo"));
					}
					if (this.DesignMode && value.EnglishName.StartsWith("Invariant"))
					{
						value = null;
					}
				}
				this.culture = value;
				if (!this.DesignMode || value != null)
				{
					this.ViewState["D1"] = (value == null ? string.Empty : value.Name);
				}
				else
				{
					this.ViewState.Remove("D1");
				}
				// Clearing the cache makes NumberFormat take its separators from the new culture
				// on the next read.
				this.numberFormat = null;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetCulture()
		{
			this.Culture = null;
			this.UpdateDesigner0();
		}

		internal double ValidateRange(double d)
		{
			// Clamps a stored, scaled number. The limits are multiplied by DisplayFactor first, so
			// MinValue 2 with factor 100 turns 150 into 200. NaN limits are skipped, and a NaN
			// input passes through because both comparisons are false.
			double minValue = this.MinValue;
			if (!double.IsNaN(minValue))
			{
				minValue = minValue * (double)this.DisplayFactor;
				if (d < minValue)
				{
					return minValue;
				}
			}
			double maxValue = this.MaxValue;
			if (!double.IsNaN(maxValue))
			{
				maxValue = maxValue * (double)this.DisplayFactor;
				if (d > maxValue)
				{
					return maxValue;
				}
			}
			return d;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeCulture()
		{
			// Only a stored name longer than one character counts, matching the test in the
			// Culture getter.
			object obj = this.ViewState["D1"];
			return (obj is string ? ((string)obj).Length > 1 : false);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeNullValue()
		{
			// NullValue is persisted only when a real number is stored; a stored NaN counts as
			// unset.
			object obj = this.ViewState["F1"];
			if (!(obj is double))
			{
				return false;
			}
			return !double.IsNaN((double)obj);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override bool ShouldSerializeText()
		{
			// Text and Value are persisted together, and only when ValueText is non-empty.
			return this.ShouldSerializeValue();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override bool ShouldSerializeValue()
		{
			return this.ValueText.Length > 0;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void ResetValue()
		{
			this.ValueText = string.Empty;
			this.UpdateDesigner0();
		}

		public override string GetClientText()
		{
			// The client text is the same formatted text the Text getter returns.
			return this.GetTxt();
		}

		private object GetNullValue(NumericDataMode type, bool dbl)
		{
			// Converts NullValue into the boxed type of the given mode, after clamping it when it
			// is a number. With dbl true the result is always a double, which AllowsNaN relies on.
			// A NaN NullValue gives NaN for Double and Float, GetTxt of an empty string for Text,
			// and zero for other types. Unsigned types also turn negative values into 0.
			double nullValue = this.NullValue;
			bool flag = double.IsNaN(nullValue);
			if (!flag)
			{
				nullValue = this.ValidateRange(nullValue);
			}
			switch (type)
			{
				case NumericDataMode.Double:
				{
					return nullValue;
				}
				case NumericDataMode.Float:
				{
					if (dbl)
					{
						return nullValue;
					}
					if (flag)
					{
						return float.NaN;
					}
					return (float)nullValue;
				}
				case NumericDataMode.Decimal:
				{
					if (dbl)
					{
						if (flag)
						{
							return 0d;
						}
						return nullValue;
					}
					if (flag)
					{
						return new decimal(0);
					}
					return (decimal)nullValue;
				}
				case NumericDataMode.Text:
				{
					if (dbl)
					{
						return nullValue;
					}
					if (flag)
					{
						return this.GetTxt(string.Empty);
					}
					return this.GetTxt(nullValue);
				}
				case NumericDataMode.Long:
				{
					if (dbl)
					{
						if (flag)
						{
							return 0d;
						}
						return (double)(long)nullValue;
					}
					if (flag)
					{
						return (long)0;
					}
					return (long)nullValue;
				}
				case NumericDataMode.Ulong:
				{
					if (dbl)
					{
						if (flag)
						{
							return 0d;
						}
						return (double)(ulong)nullValue;
					}
					if (flag || nullValue < 0)
					{
						return (ulong)0;
					}
					return (ulong)nullValue;
				}
				case NumericDataMode.Int:
				{
					if (dbl)
					{
						if (flag)
						{
							return 0d;
						}
						return (double)(int)nullValue;
					}
					if (flag)
					{
						return 0;
					}
					return (int)nullValue;
				}
				case NumericDataMode.Uint:
				{
					if (dbl)
					{
						if (flag)
						{
							return 0d;
						}
						return (double)(uint)nullValue;
					}
					if (flag || nullValue < 0)
					{
						return (uint)0;
					}
					return (uint)nullValue;
				}
				case NumericDataMode.Short:
				{
					if (dbl)
					{
						if (flag)
						{
							return 0d;
						}
						return (double)(short)nullValue;
					}
					if (flag)
					{
						return (short)0;
					}
					return (short)nullValue;
				}
				case NumericDataMode.Ushort:
				{
					if (dbl)
					{
						if (flag)
						{
							return 0d;
						}
						return (double)(ushort)nullValue;
					}
					if (flag || nullValue < 0)
					{
						return (ushort)0;
					}
					return (ushort)nullValue;
				}
				case NumericDataMode.Sbyte:
				{
					if (dbl)
					{
						if (flag)
						{
							return 0d;
						}
						return (double)(sbyte)nullValue;
					}
					if (flag)
					{
						return (sbyte)0;
					}
					return (sbyte)nullValue;
				}
				case NumericDataMode.Byte:
				{
					if (dbl)
					{
						if (flag)
						{
							return 0d;
						}
						return (double)(byte)nullValue;
					}
					if (flag || nullValue < 0)
					{
						return (byte)0;
					}
					return (byte)nullValue;
				}
				default:
				{
					return 0d;
				}
			}
		}

		internal double AllowsNaN
		{
			get
			{
				// NaN means empty text may stay empty. Otherwise this is the double an empty box
				// takes. GetFromCleanText, NumberToString and RenderProps all use it to decide
				// what emptiness means.
				if (this.Nullable)
				{
					return double.NaN;
				}
				return (double)this.GetNullValue(this.DataMode, true);
			}
		}

		/// <summary>
		/// The overloads default the text to ValueText and allowNull to true.
		/// </summary>
		private object GetFromCleanText(NumericDataMode type)
		{
			return this.GetFromCleanText(this.ValueText, type, true);
		}

		private object GetFromCleanText(string text, NumericDataMode type)
		{
			return this.GetFromCleanText(text, type, true);
		}

		private object GetFromCleanText(NumericDataMode type, bool allowNull)
		{
			return this.GetFromCleanText(this.ValueText, type, allowNull);
		}

		private object GetFromCleanText(string text, NumericDataMode type, bool allowNull)
		{
			// Parses invariant clean text to a double, clamps it with ValidateRange, and converts
			// it to the mode's type. Empty or unparsable text gives null when allowNull is true.
			// Otherwise it becomes AllowsNaN, and a NaN there yields NaN for Double and Float and
			// a zero of the mode's type for the others.
			double num = double.NaN;
			if (text.Length > 0)
			{
				try
				{
					num = Convert.ToDouble(text, CultureInfo.InvariantCulture);
				}
				catch (ArgumentException argumentException)
				{
				}
				catch (FormatException formatException)
				{
				}
				catch (InvalidCastException invalidCastException)
				{
				}
				catch (OverflowException overflowException)
				{
					// An overflowing literal saturates. A minus as the first character gives
					// double.MinValue, no minus or one in the second position gives
					// double.MaxValue, and a later minus gives 0.
					num = (text.IndexOf('-') > 1 ? 0 : (text.IndexOf('-') == 0 ? double.MinValue : double.MaxValue));
				}
			}
			if (!allowNull && double.IsNaN(num))
			{
				num = this.AllowsNaN;
			}
			if (double.IsNaN(num))
			{
				if (allowNull)
				{
					return null;
				}
				switch (type)
				{
					case NumericDataMode.Double:
					{
						return double.NaN;
					}
					case NumericDataMode.Float:
					{
						return float.NaN;
					}
					case NumericDataMode.Decimal:
					{
						return new decimal(0);
					}
					case NumericDataMode.Text:
					{
						return this.GetTxt(string.Empty);
					}
					case NumericDataMode.Long:
					{
						return (long)0;
					}
					case NumericDataMode.Ulong:
					{
						return (ulong)0;
					}
					case NumericDataMode.Int:
					{
						return 0;
					}
					case NumericDataMode.Uint:
					{
						return (uint)0;
					}
					case NumericDataMode.Short:
					{
						return (short)0;
					}
					case NumericDataMode.Ushort:
					{
						return (ushort)0;
					}
					case NumericDataMode.Sbyte:
					{
						return (sbyte)0;
					}
					case NumericDataMode.Byte:
					{
						return (byte)0;
					}
				}
				return 0;
			}
			// Clamping happens before any type conversion, so MinValue and MaxValue, scaled by
			// DisplayFactor, bound every typed result.
			num = this.ValidateRange(num);
			decimal model = new decimal(0);
			// For magnitudes between 0.001 and decimal.MaxValue, the text is parsed again as a
			// decimal, so integer and decimal results come from the exact digits rather than the
			// nearest double: "0.1" becomes exactly 0.1m. Outside that band, or if that parse
			// fails, model stays 0 and the double path below is used.
			if (num < 7.922816251426434E+28 && num > 0.001 || num > -7.922816251426434E+28 && num < -0.001)
			{
				try
				{
					model = Convert.ToDecimal(text, CultureInfo.InvariantCulture);
				}
				catch (ArgumentException argumentException1)
				{
				}
				catch (FormatException formatException1)
				{
				}
				catch (InvalidCastException invalidCastException1)
				{
				}
			}
			if (model != new decimal(0))
			{
				// The decimal is clamped again because it can differ from num. When it falls
				// outside a limit, that limit replaces its digits.
				double d = this.ValidateRange((double)model);
				if (d != (double)model)
				{
					model = (decimal)d;
				}
				// Double keeps num. Integer types saturate at their limits, tested on num, and
				// otherwise truncate the decimal toward zero: "12.9" in Int mode gives 12. Decimal
				// and unlisted modes fall through to the decimal itself.
				switch (type)
				{
					case NumericDataMode.Double:
					{
						return num;
					}
					case NumericDataMode.Float:
					{
						return (float)model;
					}
					case NumericDataMode.Long:
					{
						if (num >= 9.223372036854776E+18)
						{
							return long.MaxValue;
						}
						if (num <= -9.223372036854776E+18)
						{
							return long.MinValue;
						}
						return (long)model;
					}
					case NumericDataMode.Ulong:
					{
						if (num >= 1.8446744073709552E+19)
						{
							return ulong.MaxValue;
						}
						if (num <= 0)
						{
							return (ulong)0;
						}
						return (ulong)model;
					}
					case NumericDataMode.Int:
					{
						if (num >= 2147483647.0)
						{
							return int.MaxValue;
						}
						if (num <= -2147483648.0)
						{
							return int.MinValue;
						}
						return (int)model;
					}
					case NumericDataMode.Uint:
					{
						if (num >= 4294967295.0)
						{
							return uint.MaxValue;
						}
						if (num <= 0)
						{
							return (uint)0;
						}
						return (uint)model;
					}
					case NumericDataMode.Short:
					{
						if (num >= 32767.0)
						{
							return (short)32767;
						}
						if (num <= -32768.0)
						{
							return (short)-32768;
						}
						return (short)model;
					}
					case NumericDataMode.Ushort:
					{
						if (num >= 65535.0)
						{
							return (ushort)65535;
						}
						if (num <= 0)
						{
							return (ushort)0;
						}
						return (ushort)model;
					}
					case NumericDataMode.Sbyte:
					{
						if (num >= 127.0)
						{
							return (sbyte)127;
						}
						if (num <= -128.0)
						{
							return (sbyte)-128;
						}
						return (sbyte)model;
					}
					case NumericDataMode.Byte:
					{
						if (num >= 255.0)
						{
							return (byte)255;
						}
						if (num <= 0)
						{
							return (byte)0;
						}
						return (byte)model;
					}
					case NumericDataMode.Text:
					{
						// Text mode returns the formatted display string of the decimal.
						return this.GetTxt(model);
					}
				}
				return model;
			}
			// Reached for zero, for magnitudes below 0.001, and for values beyond the decimal
			// range. Each type saturates at its own extremes, and Double falls through to return
			// num unchanged.
			switch (type)
			{
				case NumericDataMode.Decimal:
				{
					if (num >= 7.922816251426434E+28)
					{
						return new decimal(-1, -1, -1, false, 0);
					}
					if (num <= -7.922816251426434E+28)
					{
						return new decimal(-1, -1, -1, true, 0);
					}
					return (decimal)num;
				}
				case NumericDataMode.Float:
				{
					if (num >= 3.4028234663852886E+38)
					{
						return float.MaxValue;
					}
					if (num <= -3.4028234663852886E+38)
					{
						return float.MinValue;
					}
					return (float)num;
				}
				case NumericDataMode.Long:
				{
					if (num >= 9.223372036854776E+18)
					{
						return long.MaxValue;
					}
					if (num <= -9.223372036854776E+18)
					{
						return long.MinValue;
					}
					return (long)num;
				}
				case NumericDataMode.Ulong:
				{
					if (num >= 1.8446744073709552E+19)
					{
						return ulong.MaxValue;
					}
					if (num <= 0)
					{
						return (ulong)0;
					}
					return (ulong)num;
				}
				case NumericDataMode.Int:
				{
					if (num >= 2147483647.0)
					{
						return int.MaxValue;
					}
					if (num <= -2147483648.0)
					{
						return int.MinValue;
					}
					return (int)num;
				}
				case NumericDataMode.Uint:
				{
					if (num >= 4294967295.0)
					{
						return uint.MaxValue;
					}
					if (num <= 0)
					{
						return (uint)0;
					}
					return (uint)num;
				}
				case NumericDataMode.Short:
				{
					if (num >= 32767.0)
					{
						return (short)32767;
					}
					if (num <= -32768.0)
					{
						return (short)-32768;
					}
					return (short)num;
				}
				case NumericDataMode.Ushort:
				{
					if (num >= 65535.0)
					{
						return (ushort)65535;
					}
					if (num <= 0)
					{
						return (ushort)0;
					}
					return (ushort)num;
				}
				case NumericDataMode.Sbyte:
				{
					if (num >= 127.0)
					{
						return (sbyte)127;
					}
					if (num <= -128.0)
					{
						return (sbyte)-128;
					}
					return (sbyte)num;
				}
				case NumericDataMode.Byte:
				{
					if (num >= 255.0)
					{
						return (byte)255;
					}
					if (num <= 0)
					{
						return (byte)0;
					}
					return (byte)num;
				}
				case NumericDataMode.Text:
				{
					return this.GetTxt(num);
				}
			}
			return num;
		}

		protected virtual string SetTxt(string value)
		{
			int index;
			// Null, empty text or the NullText marker all clear the stored value.
			if (value == null || value.Length == 0 || value.Equals(this.NullText))
			{
				return string.Empty;
			}
			// Uppercasing lets a lowercase exponent marker match 'E' below.
			value = value.ToUpper(CultureInfo.InvariantCulture);
			// dot and minus are the invariant characters, not the culture's. altDot is the one
			// decimal point the digit filter keeps.
			char dot = this.GetDot();
			char minus = this.GetMinus();
			char altDot = dot;
			NumberFormatInfo numberFormat = this.NumberFormat;
			// Currency and Percent editors remove the first occurrence of their culture symbol
			// before filtering.
			if (base._editType == WebTextEditor.Currency)
			{
				string currencySymbol = numberFormat.CurrencySymbol;
				int length = (currencySymbol == null ? 0 : currencySymbol.Length);
				if (length > 0)
				{
					index = value.IndexOf(currencySymbol);
					if (index >= 0)
					{
						value = value.Remove(index, length);
					}
				}
			}
			if (base._editType == WebTextEditor.Percent)
			{
				string percentSymbol = numberFormat.PercentSymbol;
				int length = (percentSymbol == null ? 0 : percentSymbol.Length);
				if (length > 0)
				{
					index = value.IndexOf(percentSymbol);
					if (index >= 0)
					{
						value = value.Remove(index, length);
					}
				}
			}
			// In Double mode, a culture decimal separator longer than one character lets its first
			// character act as the point. A one-character separator leaves altDot as the invariant
			// dot.
			if (this.DataMode == NumericDataMode.Double)
			{
				string numberDecimalSeparator = numberFormat.NumberDecimalSeparator;
				if (base._editType > WebTextEditor.NumericEdit)
				{
					numberDecimalSeparator = (base._editType == WebTextEditor.Currency ? numberFormat.CurrencyDecimalSeparator : numberFormat.PercentDecimalSeparator);
				}
				if (numberDecimalSeparator != null && numberDecimalSeparator.Length > 1)
				{
					altDot = numberDecimalSeparator[0];
				}
			}
			// An exponent is kept only if 'E' is not first, has a digit or point before it, and is
			// followed by a digit, '+' or minus. The loop then cuts the text at the first
			// non-digit after that, so "1.5E+3X" becomes "1.5E+3".
			int exponentIndex = value.IndexOf('E');
			bool hasExponent = (exponentIndex <= 0 ? false : exponentIndex + 1 < value.Length);
			if (hasExponent)
			{
				index = exponentIndex;
				char c = value[index - 1];
				hasExponent = (c >= '0' && c <= '9' || c == dot ? true : c == altDot);
				if (hasExponent)
				{
					index++;
					c = value[index];
					hasExponent = (c >= '0' && c <= '9' || c == '+' ? true : c == minus);
					while (hasExponent && index + 1 < value.Length)
					{
						index++;
						c = value[index];
						if (c < '0' || c > '9')
						{
							value = value.Substring(0, index);
						}
					}
				}
			}
			// The value is negative when it holds both parentheses, or a minus that is not the
			// exponent's sign. "(12)" and "-1E-5" are negative; "1E-5" is not.
			bool negative = (value.IndexOf('(') < 0 ? false : value.IndexOf(')') >= 0);
			if (!negative)
			{
				index = value.IndexOf(minus);
				if (index >= 0 && (!hasExponent || index - 1 < 0 || value[index - 1] != 'E'))
				{
					negative = true;
				}
			}
			// Only the first point, the digits, and the exponent marker with its sign survive.
			// Group separators, spaces, letters and other signs are dropped, so "1,234.50" becomes
			// "1234.50".
			StringBuilder stringBuilder = new StringBuilder();
			bool dotSeen = false;
			index = 0;
			while (index < value.Length)
			{
				char ch = value[index];
				if (!dotSeen && ch == altDot)
				{
					stringBuilder.Append(ch);
					dotSeen = true;
				}
				else if (ch >= '0' && ch <= '9')
				{
					stringBuilder.Append(ch);
				}
				else if (hasExponent && (index == exponentIndex || index == exponentIndex + 1 && (ch == minus || ch == '+')))
				{
					stringBuilder.Append(ch);
				}
				index++;
			}
			// Bit 2, set by the Value setter in design mode, multiplies the text by DisplayFactor
			// before the sign is added.
			if (this.numericFactorState > 1)
			{
				this.AdjustTextForFactor(stringBuilder, dot, altDot, hasExponent);
			}
			if (negative)
			{
				// The sign goes on last, so negative values are stored with one leading invariant
				// minus whatever form they were typed in.
				stringBuilder.Insert(0, minus);
			}
			return stringBuilder.ToString();
		}

		private void AdjustTextForFactor(StringBuilder str, char dot1, char dot2, bool ePower)
		{
			// Multiplies clean text by DisplayFactor by moving digits, without converting it to a
			// number.
			int factor = this.DisplayFactor;
			int length = str.Length;
			if (factor < 10 || length < 1)
			{
				return;
			}
			int powerOfTen = 0;
			// DisplayFactor is a power of ten, so this counts its zeros: 100 gives 2.
			while (factor > 1)
			{
				factor = factor / 10;
				powerOfTen++;
			}
			// With no exponent, index starts at length so the search loop is skipped.
			int index = (ePower ? 0 : length);
			while (++index < length)
			{
				if (str[index] == 'E')
				{
					break;
				}
			}
			// With an exponent, the shift is added to it, so "1.5E3" with factor 100 becomes
			// "1.5E5".
			if (index < length)
			{
				int exponent = int.Parse(str.ToString(index + 1, length - index - 1), CultureInfo.InvariantCulture);
				str.Length = index + 1;
				str.Append((exponent + powerOfTen).ToString(CultureInfo.InvariantCulture));
				return;
			}
			// Otherwise the point is removed, powerOfTen zeros are appended, and the point goes
			// back powerOfTen places to the right if digits followed it. With factor 100, "12.5"
			// becomes "1250.0", and "12" becomes "1200".
			int zerosAdded = 0;
			index = -1;
			while (++index < length)
			{
				if (str[index] == dot1 || str[index] == dot2)
				{
					break;
				}
			}
			if (index < length)
			{
				dot1 = str[index];
				str.Remove(index, 1);
			}
			while (zerosAdded++ < powerOfTen)
			{
				str.Append('0');
			}
			if (index < length - 1)
			{
				str.Insert(index + powerOfTen, dot1);
			}
		}

		private string GetTxt()
		{
			// The flag makes NumberToString format the clamped ValueDouble instead of parsing the
			// string passed in.
			this.validateLimits = true;
			string txt = this.GetTxt(this.ValueText);
			this.validateLimits = false;
			return txt;
		}

		protected virtual string GetTxt(object val)
		{
			// Builds display text in the editor's culture from any value NumberToString accepts.
			// Null culture fields get fallbacks: a "-" minus with pattern 1 and two decimals, a
			// "." point, a "," separator and groups of three.
			NumberFormatInfo numberFormat = this.NumberFormat;
			int numberNegativePattern = numberFormat.NumberNegativePattern;
			int numberDecimalDigits = numberFormat.NumberDecimalDigits;
			string negativeSign = numberFormat.NegativeSign;
			if (negativeSign == null)
			{
				negativeSign = "-";
				numberNegativePattern = 1;
				numberDecimalDigits = 2;
			}
			string numberDecimalSeparator = numberFormat.NumberDecimalSeparator;
			if (numberDecimalSeparator == null)
			{
				numberDecimalSeparator = ".";
			}
			string numberGroupSeparator = numberFormat.NumberGroupSeparator;
			if (numberGroupSeparator == null)
			{
				numberGroupSeparator = ",";
			}
			int[] numberGroupSizes = numberFormat.NumberGroupSizes;
			if (numberGroupSizes == null || numberGroupSizes.Length == 0)
			{
				numberGroupSizes = new int[] { 3 };
			}
			int? maxDecimalPlaces = this.MaxDecimalPlaces;
			// A non-null MaxDecimalPlaces replaces the culture's digit count.
			// NumberToStringNoLimit still raises that count to MinDecimalPlaces.
			int decimalPlaces = (maxDecimalPlaces.HasValue ? maxDecimalPlaces.GetValueOrDefault() : -1);
			if (decimalPlaces >= 0)
			{
				numberDecimalDigits = decimalPlaces;
			}
			StringBuilder digits = this.NumberToString(val, numberDecimalDigits, numberDecimalSeparator);
			if (digits == null)
			{
				return string.Empty;
			}
			// endOfInteger from that call marks where the integer digits end. Removing a leading
			// minus shifts the position left by one.
			int position = this.endOfInteger;
			bool isNegative = (digits.Length <= 0 ? false : digits[0] == this.GetMinus() || digits[0] == '-');
			if (isNegative)
			{
				digits.Remove(0, 1);
				position--;
			}
			// Walks left from the end of the integer part and inserts a separator after every
			// groupSize digits. Inserting at the current position never moves digits still to be
			// visited. With groups of three, "1234567.00" becomes "1,234,567.00". Later sizes
			// apply to the following groups, and a size of zero or less stops reading sizes so the
			// current one repeats.
			int groupSize = numberGroupSizes[0];
			int groupIndex = 0;
			int digitsLeftInGroup = groupSize;
			if (groupSize > 0)
			{
				while (--position > 0)
				{
					if (--digitsLeftInGroup == 0)
					{
						digits.Insert(position, numberGroupSeparator);
						if (++groupIndex < numberGroupSizes.Length)
						{
							if (numberGroupSizes[groupIndex] <= 0)
							{
								groupIndex = 1000;
							}
							else
							{
								groupSize = numberGroupSizes[groupIndex];
							}
						}
						digitsLeftInGroup = groupSize;
						if (digitsLeftInGroup < 1)
						{
							break;
						}
					}
				}
			}
			// Places the culture's NegativeSign by NumberNegativePattern: 0 wraps the number in
			// parentheses, 2 prefixes the sign and a space, 3 suffixes the sign, 4 suffixes a
			// space and the sign, and any other value prefixes the sign.
			if (isNegative)
			{
				switch (numberNegativePattern)
				{
					case 0:
					{
						digits.Append(')').Insert(0, '(');
						break;
					}
					case 2:
					{
						digits.Insert(0, ' ').Insert(0, numberFormat.NegativeSign);
						break;
					}
					case 3:
					{
						digits.Append(numberFormat.NegativeSign);
						break;
					}
					case 4:
					{
						digits.Append(' ').Append(numberFormat.NegativeSign);
						break;
					}
					default:
					{
						digits.Insert(0, numberFormat.NegativeSign);
						break;
					}
				}
			}
			return digits.ToString();
		}

		internal StringBuilder NumberToString(object val, int decPlaces, string dot)
		{
			double num;
			// During GetTxt, val is replaced by the stored double, read with numericFactorState 1
			// so DisplayFactor is not divided out. NaN is then replaced by AllowsNaN, and any
			// other value is clamped.
			if (this.validateLimits)
			{
				this.numericFactorState = 1;
				num = this.ValueDouble;
				this.numericFactorState = 0;
				if (double.IsNaN(num))
				{
					num = this.AllowsNaN;
				}
				else
				{
					num = this.ValidateRange(num);
				}
				val = num;
			}
			StringBuilder stringBuilder = this.NumberToStringNoLimit(val, decPlaces, dot);
			if (stringBuilder != null)
			{
				return stringBuilder;
			}
			// When formatting gives nothing and AllowsNaN is NaN, the result stays null and GetTxt
			// shows empty text. Otherwise zero is formatted.
			if (double.IsNaN(this.AllowsNaN))
			{
				return null;
			}
			return this.NumberToStringNoLimit(0d, decPlaces, dot);
		}

		private StringBuilder NumberToStringNoLimit(object val, int decPlaces, string dot)
		{
			// Formats a value as plain digits without exponent notation, cuts or pads the
			// fraction, swaps the invariant point for the culture's string, and records
			// endOfInteger.
			NumericDataMode dataMode = this.DataMode;
			if (val == null)
			{
				return null;
			}
			// Strings are parsed back into the DataMode's type, and in Double mode they are
			// cleaned by SetTxt first. Empty or unparsable strings give null.
			if (val is string)
			{
				if (((string)val).Length == 0)
				{
					return null;
				}
				if (this.DataMode == NumericDataMode.Double)
				{
					val = this.SetTxt((string)val);
				}
				val = this.GetFromCleanText((string)val, (dataMode == NumericDataMode.Double ? NumericDataMode.Double : dataMode));
			}
			if (val is double && double.IsNaN((double)val) || val is float && float.IsNaN((float)val) || val == null)
			{
				return null;
			}
			int? minDecimalPlaces = this.MinDecimalPlaces;
			int minDecimals = (minDecimalPlaces.HasValue ? minDecimalPlaces.GetValueOrDefault() : -1);
			if (minDecimals > decPlaces)
			{
				decPlaces = minDecimals;
			}
			// Double mode is remapped to modes the switch does not list, so both doubles and other
			// values reach its default branch.
			if (dataMode == NumericDataMode.Double)
			{
				dataMode = (val is double ? NumericDataMode.Float : NumericDataMode.Text);
			}
			string str = string.Empty;
			// Boxed zeros of int, long, short or sbyte skip formatting and print as "0".
			if (0.Equals(val) || 0L.Equals(val) || ((short)0).Equals(val) || ((sbyte)0).Equals(val))
			{
				str = "0";
			}
			else
			{
				try
				{
					switch (dataMode)
					{
						case NumericDataMode.Long:
						{
							str = ((long)val).ToString(CultureInfo.InvariantCulture);
							break;
						}
						case NumericDataMode.Ulong:
						{
							str = ((ulong)val).ToString(CultureInfo.InvariantCulture);
							break;
						}
						case NumericDataMode.Int:
						{
							str = ((int)val).ToString(CultureInfo.InvariantCulture);
							break;
						}
						case NumericDataMode.Uint:
						{
							str = ((uint)val).ToString(CultureInfo.InvariantCulture);
							break;
						}
						case NumericDataMode.Short:
						{
							str = ((short)val).ToString(CultureInfo.InvariantCulture);
							break;
						}
						case NumericDataMode.Ushort:
						{
							str = ((ushort)val).ToString(CultureInfo.InvariantCulture);
							break;
						}
						case NumericDataMode.Sbyte:
						{
							str = ((sbyte)val).ToString(CultureInfo.InvariantCulture);
							break;
						}
						case NumericDataMode.Byte:
						{
							str = ((byte)val).ToString(CultureInfo.InvariantCulture);
							break;
						}
						default:
						{
							// Floating values are rounded to decPlaces with Math.Round's
							// round-half-to-even, so 2.125 to two places gives 2.12. Values
							// outside the decimal range or below 0.001 in magnitude use double
							// formatting, which may produce exponent notation; the rest pass
							// through decimal for plain digits. Other values are unboxed as
							// decimal and rounded, and a failed cast leaves str null for the
							// fallback.
							decimal d = new decimal(0);
							double dbl = double.NaN;
							bool isFloatingPoint = false;
							if (isFloatingPoint = val is float)
							{
								dbl = (float)val;
							}
							else if (isFloatingPoint = val is double)
							{
								dbl = (double)val;
							}
							else
							{
								try
								{
									d = Math.Round((decimal)val, decPlaces);
								}
								catch (InvalidCastException invalidCastException)
								{
									str = null;
									break;
								}
							}
							if (isFloatingPoint)
							{
								if (double.IsNaN(dbl))
								{
									break;
								}
								dbl = Math.Round(dbl, decPlaces);
								if (dbl >= 7.922816251426434E+28 || dbl <= -7.922816251426434E+28 || dbl > -0.001 && dbl < 0.001)
								{
									str = dbl.ToString(CultureInfo.InvariantCulture);
									break;
								}
								else
								{
									d = (decimal)dbl;
								}
							}
							str = d.ToString(CultureInfo.InvariantCulture);
							break;
						}
					}
				}
				catch (ArgumentException argumentException)
				{
					str = null;
				}
				catch (FormatException formatException)
				{
					str = null;
				}
				catch (InvalidCastException invalidCastException1)
				{
					str = null;
				}
			}
			// Fallback: the value's own ToString, with the culture point string turned back into
			// the invariant point so the code below can find it.
			if (str == null)
			{
				try
				{
					str = val.ToString();
				}
				catch (ArgumentException argumentException1)
				{
					return null;
				}
				catch (FormatException formatException1)
				{
					return null;
				}
				if (str == null || str.Length == 0)
				{
					return null;
				}
				str = str.Replace(dot, this.GetDot().ToString(CultureInfo.InvariantCulture));
			}
			// Uppercasing gives a single 'E' marker. The sign is stripped here only from exponent
			// strings and put back at the end; plain strings keep their sign in place.
			str = str.ToUpper(CultureInfo.InvariantCulture);
			int exponentIndex = str.IndexOf('E');
			bool negative = false;
			if (exponentIndex > 0)
			{
				negative = str[0] == '-';
				if (str[0] == '+' || negative)
				{
					str = str.Substring(1);
					exponentIndex--;
				}
			}
			int dotIndex = str.IndexOf(this.GetDot());
			StringBuilder text = new StringBuilder(str);
			int length = text.Length;
			// Expands exponent notation into plain digits. A large exponent removes the point and
			// pads zeros, so "1.5E+20" becomes 15 followed by nineteen zeros. A negative exponent
			// moves the point left one place per step, so "1.5E-05" becomes "0.000015".
			if (exponentIndex > 0)
			{
				int exponent = Convert.ToInt32(str.Substring(exponentIndex + 1), CultureInfo.InvariantCulture);
				if (exponent > 1)
				{
					if (dotIndex >= 0)
					{
						text.Remove(dotIndex, 1);
						exponentIndex--;
						length--;
					}
					else
					{
						dotIndex = exponentIndex;
					}
					text.Length = exponentIndex;
					if (dotIndex + exponent < exponentIndex)
					{
						text.Length = dotIndex + exponent;
					}
					else
					{
						while (dotIndex + exponent > exponentIndex++)
						{
							text.Append('0');
						}
					}
					dotIndex = -1;
				}
				else if (exponent < 0)
				{
					text.Length = exponentIndex;
					if (dotIndex == 0)
					{
						text.Insert(0, '0');
					}
					else if (dotIndex < 0)
					{
						dotIndex = text.Length;
						text.Append(this.GetDot());
					}
					while (exponent++ < 0)
					{
						dotIndex--;
						if (dotIndex > 0)
						{
							text.Remove(dotIndex + 1, 1).Insert(dotIndex, this.GetDot());
						}
						else if (dotIndex == 0 && text[0] != '0')
						{
							text.Remove(1, 1).Insert(0, this.GetDot()).Insert(0, '0');
						}
						else
						{
							text.Insert(2, '0');
						}
					}
					dotIndex = 1;
				}
			}
			length = text.Length;
			if (dotIndex >= 0)
			{
				// The integer data modes, ordered after Decimal, and decPlaces below 1, lose the
				// fraction and the point. Otherwise extra fraction digits are cut, not rounded again.
				if (dataMode > NumericDataMode.Decimal || decPlaces < 1)
				{
					text.Length = dotIndex;
				}
				else if (length > dotIndex + decPlaces)
				{
					text.Length = dotIndex + decPlaces + 1;
				}
				// The invariant point is swapped for the culture's decimal string, and length then
				// records where the integer part ends.
				if (dotIndex < text.Length)
				{
					text.Remove(dotIndex, 1).Insert(dotIndex, dot);
				}
				length = dotIndex;
			}
			// minDecimals holds MinDecimalPlaces, or -1 when it is null, which means pad to decPlaces.
			// With MinDecimalPlaces 2, "12.5" becomes "12.50" and "12" becomes "12.00". A value
			// whose point was removed above gets it back, followed by zeros.
			if (minDecimals != 0)
			{
				if (minDecimals < 0)
				{
					minDecimals = decPlaces;
				}
				if ((dotIndex >= 0 || minDecimals <= 0) && text.Length != dotIndex)
				{
					while (text.Length < dotIndex + minDecimals + 1)
					{
						text.Append('0');
					}
				}
				else
				{
					text.Append(dot);
					while (minDecimals-- > 0)
					{
						text.Append('0');
					}
				}
			}
			// The stripped exponent sign is restored and counted in endOfInteger, which GetTxt
			// reads next.
			if (negative)
			{
				text.Insert(0, '-');
				length++;
			}
			this.endOfInteger = length;
			return text;
		}

		internal char GetDot()
		{
			// Takes the invariant decimal point from formatting 2.5 and caches it, with '.' as the
			// fallback.
			if (this.dotChar != 0)
			{
				return this.dotChar;
			}
			string str = 2.5.ToString(CultureInfo.InvariantCulture);
			if (str.Length > 2)
			{
				char chr = str[1];
				if (chr < '0' || chr > '9')
				{
					return this.dotChar = chr;
				}
			}
			return this.dotChar = '.';
		}

		internal char GetMinus()
		{
			// Takes the invariant minus from formatting -2 and caches it, with '-' as the
			// fallback.
			if (this.minusChar != 0)
			{
				return this.minusChar;
			}
			string str = (-2).ToString(CultureInfo.InvariantCulture);
			if (str.Length > 1)
			{
				char chr = str[0];
				if (chr < '0' || chr > '9')
				{
					return this.minusChar = chr;
				}
			}
			return this.minusChar = '-';
		}

		/// <summary>
		/// RenderProps uses this to send the current display text as the first client field.
		/// </summary>
		private string GetString()
		{
			return this.GetClientText();
		}

		public override void RenderProps(StringBuilder str)
		{
			// Appends client settings as one comma-separated list, in the order the client reads
			// them: quoted text, point strings, group separator, minus, symbol, positive and
			// negative patterns, then data mode, maximum and minimum decimals, DisplayFactor, the
			// minimum, maximum and empty value (each as "1,value" or "0"), the quoted negative CSS
			// class, and the group sizes.
			string positivePattern = "n";
			string negativePattern = "-n";
			string numberDecimalSeparator = null;
			string threadDecimalSeparator = null;
			string groupSeparator = null;
			string symbol = string.Empty;
			int[] numberGroupSizes = null;
			int numberDecimalDigits = 2;
			NumberFormatInfo numberFormat = this.NumberFormat;
			NumberFormatInfo threadFormat = numberFormat;
			// threadFormat supplies a second decimal separator from the thread culture. It is
			// written right after the editor culture's separator inside the same quoted string.
			Thread currentThread = Thread.CurrentThread;
			if (currentThread != null && currentThread.CurrentCulture != null)
			{
				threadFormat = Thread.CurrentThread.CurrentCulture.NumberFormat;
			}
			if (threadFormat == null)
			{
				threadFormat = numberFormat;
			}
			string negativeSign = numberFormat.NegativeSign;
			// In the patterns, 'n' stands for the number and '$' for the symbol. Each is chosen
			// from the culture's pattern index for numbers, percent or currency. Plain numbers
			// have no symbol.
			if (this._editType != WebTextEditor.Currency)
			{
				if (this._editType != WebTextEditor.Percent)
				{
					numberDecimalSeparator = numberFormat.NumberDecimalSeparator;
					threadDecimalSeparator = threadFormat.NumberDecimalSeparator;
					if (numberDecimalSeparator != null)
					{
						// Only number patterns 0 to 4 are mapped; any other index keeps "-n".
						switch (numberFormat.NumberNegativePattern)
						{
							case 0:
							{
								negativePattern = "(n)";
								break;
							}
							case 1:
							{
								negativePattern = "-n";
								break;
							}
							case 2:
							{
								negativePattern = "- n";
								break;
							}
							case 3:
							{
								negativePattern = "n-";
								break;
							}
							case 4:
							{
								negativePattern = "n -";
								break;
							}
						}
					}
					numberDecimalDigits = numberFormat.NumberDecimalDigits;
					groupSeparator = numberFormat.NumberGroupSeparator;
					numberGroupSizes = numberFormat.NumberGroupSizes;
				}
				else
				{
					string percentSymbol = numberFormat.PercentSymbol;
					switch (numberFormat.PercentPositivePattern)
					{
						case 1:
						{
							positivePattern = "n$";
							break;
						}
						case 2:
						{
							positivePattern = "$n";
							break;
						}
						default:
						{
							positivePattern = "n $";
							break;
						}
					}
					switch (numberFormat.PercentNegativePattern)
					{
						case 0:
						{
							negativePattern = "-n $";
							break;
						}
						case 1:
						{
							negativePattern = "-n$";
							break;
						}
						case 2:
						{
							negativePattern = "-$n";
							break;
						}
						default:
						{
							negativePattern = "-n $";
							break;
						}
					}
					numberDecimalDigits = numberFormat.PercentDecimalDigits;
					numberDecimalSeparator = numberFormat.PercentDecimalSeparator;
					threadDecimalSeparator = threadFormat.PercentDecimalSeparator;
					groupSeparator = numberFormat.PercentGroupSeparator;
					numberGroupSizes = numberFormat.PercentGroupSizes;
					symbol = percentSymbol;
					if (percentSymbol == null)
					{
						symbol = "%";
					}
				}
			}
			else
			{
				string currencySymbol = numberFormat.CurrencySymbol;
				switch (numberFormat.CurrencyPositivePattern)
				{
					case 0:
					{
						positivePattern = "$n";
						break;
					}
					case 1:
					{
						positivePattern = "n$";
						break;
					}
					case 2:
					{
						positivePattern = "$ n";
						break;
					}
					case 3:
					{
						positivePattern = "n $";
						break;
					}
				}
				switch (numberFormat.CurrencyNegativePattern)
				{
					case 0:
					{
						negativePattern = "($n)";
						break;
					}
					case 1:
					{
						negativePattern = "-$n";
						break;
					}
					case 2:
					{
						negativePattern = "$-n";
						break;
					}
					case 3:
					{
						negativePattern = "$n-";
						break;
					}
					case 4:
					{
						negativePattern = "(n$)";
						break;
					}
					case 5:
					{
						negativePattern = "-n$";
						break;
					}
					case 6:
					{
						negativePattern = "n-$";
						break;
					}
					case 7:
					{
						negativePattern = "n$-";
						break;
					}
					case 8:
					{
						negativePattern = "-n $";
						break;
					}
					case 9:
					{
						negativePattern = "-$ n";
						break;
					}
					case 10:
					{
						negativePattern = "n $-";
						break;
					}
					case 11:
					{
						negativePattern = "$ n-";
						break;
					}
					case 12:
					{
						negativePattern = "$ -n";
						break;
					}
					case 13:
					{
						negativePattern = "n- $";
						break;
					}
					case 14:
					{
						negativePattern = "($ n)";
						break;
					}
					case 15:
					{
						negativePattern = "(n $)";
						break;
					}
				}
				numberDecimalDigits = numberFormat.CurrencyDecimalDigits;
				numberDecimalSeparator = numberFormat.CurrencyDecimalSeparator;
				threadDecimalSeparator = threadFormat.CurrencyDecimalSeparator;
				groupSeparator = numberFormat.CurrencyGroupSeparator;
				numberGroupSizes = numberFormat.CurrencyGroupSizes;
				symbol = currencySymbol;
				if (currencySymbol == null)
				{
					symbol = "$";
				}
			}
			if (numberDecimalSeparator == null || numberDecimalSeparator.Length == 0)
			{
				numberDecimalSeparator = ".";
				numberDecimalDigits = 2;
			}
			if (threadDecimalSeparator == null || threadDecimalSeparator.Length == 0)
			{
				threadDecimalSeparator = numberDecimalSeparator;
			}
			// With UseHiddenDivWrapper, the client gets a single group size of 0, a plain minus
			// and the "-n" pattern.
			if (this.UseHiddenDivWrapper)
			{
				numberGroupSizes = new int[1];
				negativeSign = "-";
				negativePattern = "-n";
			}
			// Each minus in the chosen pattern is replaced by the culture's negative sign, so the
			// client builds negatives with that sign.
			if (negativeSign == null)
			{
				negativeSign = "-";
			}
			else if (negativePattern.IndexOf('-') >= 0)
			{
				negativePattern = negativePattern.Replace("-", negativeSign);
			}
			if (groupSeparator == null)
			{
				groupSeparator = ",";
			}
			if (numberGroupSizes == null || numberGroupSizes.Length == 0)
			{
				numberGroupSizes = new int[] { 3 };
			}
			NumericDataMode dataMode = this.DataMode;
			// Data modes ordered after Text get zero decimal places for plain number editing.
			if (dataMode > NumericDataMode.Text && this._editType == WebTextEditor.NumericEdit)
			{
				numberDecimalDigits = 0;
			}
			str.Append('\"').Append(this.ToClientString(this.GetString())).Append("\",\"");
			str.Append(this.ToClientString(numberDecimalSeparator)).Append(this.ToClientString(threadDecimalSeparator)).Append("\",\"");
			str.Append(this.ToClientString(groupSeparator)).Append("\",\"");
			str.Append(this.ToClientString(negativeSign)).Append("\",\"");
			str.Append(this.ToClientString(symbol)).Append("\",\"");
			str.Append(positivePattern).Append("\",\"");
			str.Append(negativePattern).Append("\",");
			str.Append((int)dataMode).Append(',');
			int? minDecimalPlaces = this.MinDecimalPlaces;
			int minDecimals = (minDecimalPlaces.HasValue ? minDecimalPlaces.GetValueOrDefault() : -1);
			int? maxDecimalPlaces = this.MaxDecimalPlaces;
			int maxDecimals = (maxDecimalPlaces.HasValue ? maxDecimalPlaces.GetValueOrDefault() : -1);
			// A set maximum below the minimum is raised to it. Unset values fall back to the
			// culture digit count, which is itself raised to the minimum. With MinDecimalPlaces 3,
			// MaxDecimalPlaces null and two culture digits, both fields become 3.
			if (maxDecimals < minDecimals && maxDecimals >= 0)
			{
				maxDecimals = minDecimals;
			}
			if (minDecimals > numberDecimalDigits)
			{
				numberDecimalDigits = minDecimals;
			}
			str.Append((maxDecimals >= 0 ? maxDecimals : numberDecimalDigits)).Append(',');
			str.Append((minDecimals >= 0 ? minDecimals : numberDecimalDigits)).Append(',');
			str.Append(this.DisplayFactor.ToString(CultureInfo.InvariantCulture)).Append(',');
			// An unset MinValue falls back to the data mode's smallest value. Double and Text stay
			// NaN.
			double minValue = this.MinValue;
			if (double.IsNaN(minValue))
			{
				switch (dataMode)
				{
					case NumericDataMode.Float:
					{
						minValue = float.MinValue;
						break;
					}
					case NumericDataMode.Decimal:
					{
						minValue = -7.922816251426434E+28;
						break;
					}
					case NumericDataMode.Long:
					{
						minValue = long.MinValue;
						break;
					}
					case NumericDataMode.Int:
					{
						minValue = int.MinValue;
						break;
					}
					case NumericDataMode.Short:
					{
						minValue = -32768;
						break;
					}
					case NumericDataMode.Ulong:
					case NumericDataMode.Uint:
					case NumericDataMode.Ushort:
					case NumericDataMode.Byte:
					{
						minValue = 0;
						break;
					}
					case NumericDataMode.Sbyte:
					{
						minValue = -128;
						break;
					}
				}
			}
			// MaxLength, capped at 17, also bounds the limits by digit count. The minimum allows
			// one digit less, leaving room for the sign. With MaxLength 4 the limits become at
			// least -999 and at most 9999; with MaxLength 1 the minimum becomes 0.
			int maxLength = this.MaxLength;
			if (maxLength > 17)
			{
				maxLength = 17;
			}
			long allNines = 0;
			if (maxLength > 0)
			{
				if (maxLength > 1)
				{
					allNines = 9;
				}
				for (int i = 2; i < maxLength; i++)
				{
					allNines = allNines * 10 + 9;
				}
				if (double.IsNaN(minValue) || minValue < -allNines)
				{
					minValue = -allNines;
				}
			}
			if (!double.IsNaN(minValue))
			{
				// Limits are sent multiplied by DisplayFactor, matching the scale of the stored
				// text.
				str.Append("1,").Append((minValue * this.DisplayFactor).ToString(CultureInfo.InvariantCulture));
			}
			else
			{
				str.Append('0');
			}
			str.Append(',');
			double maxValue = this.MaxValue;
			// An unset MaxValue falls back to the data mode's largest value. Double and Text stay
			// NaN unless MaxLength bounds them below.
			if (double.IsNaN(maxValue))
			{
				switch (dataMode)
				{
					case NumericDataMode.Float:
					{
						maxValue = float.MaxValue;
						break;
					}
					case NumericDataMode.Decimal:
					{
						maxValue = 7.922816251426434E+28;
						break;
					}
					case NumericDataMode.Long:
					{
						maxValue = long.MaxValue;
						break;
					}
					case NumericDataMode.Ulong:
					{
						maxValue = ulong.MaxValue;
						break;
					}
					case NumericDataMode.Int:
					{
						maxValue = int.MaxValue;
						break;
					}
					case NumericDataMode.Uint:
					{
						maxValue = uint.MaxValue;
						break;
					}
					case NumericDataMode.Short:
					{
						maxValue = 32767;
						break;
					}
					case NumericDataMode.Ushort:
					{
						maxValue = 65535;
						break;
					}
					case NumericDataMode.Sbyte:
					{
						maxValue = 127;
						break;
					}
					case NumericDataMode.Byte:
					{
						maxValue = 255;
						break;
					}
				}
			}
			if (maxLength > 0)
			{
				if (maxLength == 1)
				{
					allNines = 9;
				}
				else
				{
					allNines = allNines * 10 + 9;
				}
				if (double.IsNaN(maxValue) || maxValue > allNines)
				{
					maxValue = allNines;
				}
			}
			if (!double.IsNaN(maxValue))
			{
				str.Append("1,").Append((maxValue * this.DisplayFactor).ToString(CultureInfo.InvariantCulture));
			}
			else
			{
				str.Append('0');
			}
			str.Append(',');
			// Tells the client what an empty box means: "0" when it may stay empty, otherwise "1,"
			// followed by the value it takes.
			double allowsNaN = this.AllowsNaN;
			if (double.IsNaN(allowsNaN))
			{
				str.Append('0');
			}
			else
			{
				str.Append("1,").Append(allowsNaN.ToString(CultureInfo.InvariantCulture));
			}
			str.Append(',');
			str.Append('\"').Append(this.NegativeCssClass).Append("\",");
			// Group sizes are listed until the first one below 1, which ends the output.
			str.Append(numberGroupSizes[0]);
			for (int j = 1; j < numberGroupSizes.Length; j++)
			{
				if (numberGroupSizes[j] < 1)
				{
					return;
				}
				str.Append(',').Append(numberGroupSizes[j]);
			}
		}

		protected override string[] GetExtraPropertiesToUpdate()
		{
			// Adds ValueText and NullValue to the list of properties the base editor updates.
			return new string[] { "ValueText", "NullValue" };
		}

		protected internal override void SetPostValue(string value)
		{
			string[] strArrays = null;
			// The posted string may carry fields split by U+001E: the new clean text first, then
			// the raw rejected input, then an InvalidValueType code.
			int num = value.IndexOf('\u001E');
			if (num >= 0)
			{
				strArrays = value.Split(new char[] { '\u001E' });
				num = 0;
				value = strArrays[num];
			}
			// The text is stored before the event arguments are built, so those arguments carry
			// the newly posted ValueDouble.
			this.ValueText = value;
			// Only a post with at least three fields records invalid input.
			if (strArrays == null || strArrays.Length <= 2)
			{
				return;
			}
			// A missing or unparsable code leaves the type as Invalid.
			InvalidValueType invalid = InvalidValueType.Invalid;
			try
			{
				value = strArrays[2];
				invalid = (InvalidValueType)Convert.ToInt32(value, CultureInfo.InvariantCulture);
			}
			catch (ArgumentException argumentException)
			{
			}
			catch (FormatException formatException)
			{
			}
			value = strArrays[1];
			this.invalidValue = new InvalidNumberEventArgs(value, invalid, this.ValueDouble);
		}

		[LocalizedDescription("LD_WebNumericEditor_E_InvalidValue"), LocalizedCategory("LC_Action")]
		public event InvalidValueHandler InvalidValue
		{
			add
			{
				// Handlers are kept in the control's Events list under the shared
				// ServerEvent_InvalidValue key.
				base.Events.AddHandler(WebTextEditor.ServerEvent_InvalidValue, value);
			}
			remove
			{
				base.Events.RemoveHandler(WebTextEditor.ServerEvent_InvalidValue, value);
			}
		}

		protected internal virtual void OnInvalidValue(InvalidNumberEventArgs e)
		{
			// Null arguments raise nothing. Otherwise the combined handler in the Events list is
			// invoked with this control as sender.
			if (e == null)
			{
				return;
			}
			InvalidValueHandler item = this.Events[WebTextEditor.ServerEvent_InvalidValue] as InvalidValueHandler;
			if (item != null)
			{
				item(this, e);
			}
		}
	}
}
