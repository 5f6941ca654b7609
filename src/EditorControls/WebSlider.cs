/*
 * Implements a server-side slider web control with a primary value, an optional secondary value, a
 * range, steps and tickmark bounds, and converts each between typed objects, invariant-culture
 * strings and doubles. The two values live in double fields. The other numeric settings are
 * strings held through RunBot under short keys, and most object- and double-typed setters go
 * through SetStringProp so the string property's setter does the parsing. DateTime and TimeSpan
 * values travel as milliseconds (ticks divided by 10000). CalculateRenderValues clamps values into
 * the range and computes percentages and format strings, which the Get_ accessors then expose;
 * SaveControlState calls it before saving the two clamped values in control state. Sub-objects
 * such as buttons, thumbs, track, tickmarks, value label and postback flags are created lazily,
 * and their view state is saved in eight fixed slots.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Web.UI;
using System.Web;
using System.Web.UI.WebControls;
using System.Text;
using System.Security.Permissions;
using System.Globalization;
using System.Threading;
using System.Web.Script.Serialization;
using Infragistics.Web.UI.Framework;


namespace Infragistics.Web.UI.EditorControls
{
	#region WebSlider



	/// <summary>
	/// Infragistics ASP.NET WebSlider control.
	/// </summary>
	[ToolboxData("<{0}:WebSlider runat=\"server\" ></{0}:WebSlider>")]
    [ToolboxBitmap(typeof(Infragistics.Web.UI.EditorControls.WebSlider), "WebSlider.png")]
	[UltraLicense("WebSlider")]
	[LicenseProvider(typeof(UltraLicenseProvider))]
	[Designer ("Infragistics.Web.UI.Design.SliderDesigner," + AssemblyRef.InfragisticsWebUIDesign)]	
    public class WebSlider : Infragistics.Web.UI.Framework.ControlMain
    {
		#region PROPERTIES
		/// <summary>
		/// Value of the control
		/// </summary>
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
		public object Value
		{
			// Turns the effective double back into the CLR type that ValueType selects, by calling
			// DoubleToObject with convert true. An Int slider returns a boxed int and a DateTime
			// slider returns a DateTime. At run time an unset value comes back as the effective
			// minimum, because ValueAsDouble supplies it.
			get { return DoubleToObject(ValueAsDouble,true); }
            // Formats the object as an invariant string, then assigns it through ValueAsString's
            // property descriptor, so that setter parses it into _value1. Example: Value = 7 on an
            // Int slider becomes "7", which is stored as 7.0.
            set { this.SetStringProp("ValueAsString", value, true); }
		}
		#region Base Class Overrides

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeValue()
		{
			// NaN in _value1 means the value was never set, so the value is persisted only after
			// something has been assigned.
			return !double.IsNaN(this._value1);
		}
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetValue()
		{
			// An empty string parses to NaN in StringToDouble, which puts _value1 back into the
			// unset state.
			this.SetStringProp("ValueAsString", string.Empty, true);
		}
		#endregion //Base Class Overrides
		/// <summary>
		/// Value of the control as double, to be serialized
		/// </summary>
		[DefaultValue(double.NaN)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
		public double ValueAsDouble
		{
			get
			{
				// At run time an unset value falls back to GetMinVal for the current type, for
				// example 0 on a numeric slider with no MinValue. In design mode NaN is returned
				// so the designer can still see that nothing was set.
				double val=this._value1;
				if(!double.IsNaN(val))return val;
				if(!this.DesignMode)return this.GetMinVal(this.ValueType);
				return val;
			}
			set
			{
				// Stores the raw number without clamping; CalculateRenderValues does the range
				// checks later.
				this._value1 = value;
			}
		}
		/// <summary>
		/// Value of the control as string, should be in invariant culture
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_WebSlider_P_Value")]
		[DisplayName("Value")]
		[NotifyParentProperty(true)]
		[TypeConverter(typeof(ValueStringConverter))]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string ValueAsString
		{
			// Formats the effective double with keepType true. A DateTime slider yields text like
			// "yyyy-M-d H:m:s.fff", and numeric types yield invariant text such as "2.5".
			get { return this.ObjectToString(this.ValueAsDouble,true); }
			// Parses using the current ValueType. Empty or whitespace text becomes NaN (unset).
			// Non-empty text that can't be parsed throws FormatException from the conversion
			// helpers.
			set { this._value1 = this.StringToDouble(value,true); }
		}

		#region Base Class Overrides

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeValueAsString()
		{
			// Uses the same rule as ShouldSerializeValue, so the string form is persisted only
			// when _value1 holds a number.
			return this.ShouldSerializeValue();
		}
		#endregion //Base Class Overrides
		/// <summary>
		/// Secondary Value of the control
		/// </summary>
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
		public object SecondaryValue
		{
			// Works like Value, but its fallback at run time is the effective maximum instead of
			// the minimum.
			get { return DoubleToObject(this.SecondaryValueAsDouble,true); }
			set { this.SetStringProp("SecondaryValueAsString", value,true); }
		}
		#region Base Class Overrides

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeSecondaryValue()
		{
			return !double.IsNaN(this._value2);
		}
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetSecondaryValue()
		{
			this.SetStringProp("SecondaryValueAsString", string.Empty, true);
		}
		#endregion //Base Class Overrides
		/// <summary>
		/// Secondary Value of the control as double to serialize
		/// </summary>
		[DefaultValue(double.NaN)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
		public double SecondaryValueAsDouble
		{
			get
			{
				// An unset secondary value falls back to GetMaxVal, so when neither value is set
				// the two sit at opposite ends of the range (0 and 100 on a numeric slider). In
				// design mode NaN is kept.
				double val=this._value2;
				if(!double.IsNaN(val))return val;
				if(!this.DesignMode)return this.GetMaxVal(this.ValueType);
				return val;
			}
			set
			{
				this._value2 = value;
			}
		}
		/// <summary>
		/// SecondaryValue of the control as string, should be in invariant culture
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[DisplayName("SecondaryValue")]
		[TypeConverter(typeof(ValueStringConverter))]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_WebSlider_P_SecondaryValue")]
		public string SecondaryValueAsString
		{
			get { return this.ObjectToString(this.SecondaryValueAsDouble,true); }
			set { this._value2 = this.StringToDouble(value,true); }
		}

		#region Base Class Overrides

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeSecondaryValueAsString()
		{
			return this.ShouldSerializeSecondaryValue();
		}
		#endregion //Base Class Overrides
		/// <summary>
		/// LargeChange of the control
		/// </summary>
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
		public object LargeChange
		{
			// keepType false means that on a DateTime slider the stored text is read and written
			// as a TimeSpan, not as a date.
			get { return this.StringToObject(this.LargeChangeAsString,false); }
			set { this.SetStringProp("LargeChangeAsString",value,false); }
		}
		#region Base Class Overrides

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeLargeChange()
		{
			// Here "unset" means an empty stored string, not NaN as with the two values.
			return this.LargeChangeAsString.Length>0;
		}
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetLargeChange()
		{
			this.SetStringProp("LargeChangeAsString", string.Empty, false);
		}
		#endregion //Base Class Overrides
		/// <summary>
		/// Large Change of the control
		/// </summary>
		[DefaultValue(double.NaN)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
		public double LargeChangeAsDouble
		{
			// Returns NaN when the string is empty; Get_LargeChange then substitutes a tenth of
			// the range. On DateTime and TimeSpan sliders the number is in milliseconds.
			get { return this.StringToDouble(this.LargeChangeAsString,false); }
			set { this.SetStringProp("LargeChangeAsString", value,false); }
		}
		/// <summary>
		/// LargeChange of the control as string, should be in invariant culture
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[DisplayName("LargeChange")]
		[TypeConverter(typeof(ValueStringConverter))]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_WebSlider_P_LargeChange")]
		[DefaultValue("")]
		public string LargeChangeAsString
		{
			// Kept as an invariant string in RunBot under LargeChangeID, with an empty default.
			// MinValue, MaxValue, SmallChange and the tickmark bounds are kept the same way.
			get { return RunBot.GetValue(WebSlider.LargeChangeID, string.Empty); }
			set { RunBot.SetValue(WebSlider.LargeChangeID, value); }
		}
		/// <summary>
		/// SmallChange of the control
		/// </summary>
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
		public object SmallChange
		{
			// Same conversion as LargeChange: keepType false, so a DateTime slider treats the step
			// as a TimeSpan.
			get { return this.StringToObject(this.SmallChangeAsString,false); }
			set { this.SetStringProp("SmallChangeAsString",value,false); }
		}
		#region Base Class Overrides

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeSmallChange()
		{
			return this.SmallChangeAsString.Length>0;
		}
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetSmallChange()
		{
			this.SetStringProp("SmallChangeAsString", string.Empty, false);
		}
		#endregion //Base Class Overrides
		/// <summary>
		/// Small Change of the control
		/// </summary>
		[DefaultValue(double.NaN)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
		public double SmallChangeAsDouble
		{
			// NaN when the string is empty; Get_SmallChange then substitutes a fiftieth of the
			// range.
			get { return this.StringToDouble(this.SmallChangeAsString,false); }
			set { this.SetStringProp("SmallChangeAsString", value,false); }
		}
		/// <summary>
		/// SmallChange of the control as string, should be in invariant culture
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[DisplayName("SmallChange")]
		[TypeConverter(typeof(ValueStringConverter))]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_WebSlider_P_SmallChange")]
		[DefaultValue("")]
		public string SmallChangeAsString
		{
			get { return RunBot.GetValue(WebSlider.SmallChangeID, string.Empty); }
			set { RunBot.SetValue(WebSlider.SmallChangeID, value); }
		}
		/// <summary>
		/// The minimum value.
		/// </summary>
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
		public object MinValue
		{
			// keepType true, so a DateTime slider returns a DateTime, and an empty string returns
			// DateTime.MinValue. Empty text on numeric types gives NaN for Double, float.NaN for
			// Float and 0 for the integral and decimal types.
			get { return this.StringToObject(this.MinValueAsString,true); }
			set { this.SetStringProp("MinValueAsString",value,true); }
		}
		#region Base Class Overrides

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeMinValue()
		{
			return this.MinValueAsString.Length>0;
		}
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetMinValue()
		{
			this.SetStringProp("MinValueAsString", string.Empty, true);
		}
		#endregion //Base Class Overrides
		/// <summary>
		/// The minimum value to serialize
		/// </summary>
		[DefaultValue(double.NaN)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
		public double MinValueAsDouble
		{
			// Returns the parsed number as is, with no clamping to the value type's range;
			// GetMinVal does that clamping.
			get { return this.StringToDouble(this.MinValueAsString,true); }
			set { this.SetStringProp("MinValueAsString", value,true); }
		}
		/// <summary>
		/// The MinValue of the control as string, should be in invariant culture
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[DisplayName("MinValue")]
		[TypeConverter(typeof(ValueStringConverter))]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_WebSlider_P_MinValue")]
		[DefaultValue("")]
		public string MinValueAsString
		{
			get { return RunBot.GetValue(WebSlider.MinValueID, string.Empty); }
			set { RunBot.SetValue(WebSlider.MinValueID, value); }
		}
		/// <summary>
		/// The maximum value.
		/// </summary>
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
		public object MaxValue
		{
			// Mirrors MinValue; an empty string gives the same per-type results.
			get { return this.StringToObject(this.MaxValueAsString,true); }
			set { this.SetStringProp("MaxValueAsString",value,true); }
		}
		#region Base Class Overrides

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeMaxValue()
		{
			return this.MaxValueAsString.Length>0;
		}
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetMaxValue()
		{
			this.SetStringProp("MaxValueAsString", string.Empty,true);
		}
		#endregion //Base Class Overrides
		/// <summary>
		/// The maximum value to serialize
		/// </summary>
		[DefaultValue(double.NaN)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
		public double MaxValueAsDouble
		{
			// Raw parsed maximum; GetMaxVal clamps it to the type's range and applies the default
			// when it is NaN.
			get { return this.StringToDouble(this.MaxValueAsString,true); }
			set { this.SetStringProp("MaxValueAsString", value,true); }
		}
		/// <summary>
		/// The MaxValue of the control as string, should be in invariant culture
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[DisplayName("MaxValue")]
		[TypeConverter(typeof(ValueStringConverter))]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_WebSlider_P_MaxValue")]
		[DefaultValue("")]
		public string MaxValueAsString
		{
			get { return RunBot.GetValue(WebSlider.MaxValueID, string.Empty); }
			set { RunBot.SetValue(WebSlider.MaxValueID, value); }
		}
		/// <summary>
		/// The first tickmark value to serialize
		/// </summary>
		[DefaultValue(double.NaN)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
		public double FirstTickmarkValueAsDouble
		{
			// NaN when empty; CalculateRenderValues then uses the effective minimum as the first
			// tickmark.
			get { return this.StringToDouble(this.FirstTickmarkValueAsString,true); }
			set { this.SetStringProp("FirstTickmarkValueAsString", value,true); }
		}
		/// <summary>
		/// FirstTickmarkValue of the control as string, should be in invariant culture
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DefaultValue("")]
		[Browsable(false)]
		public string FirstTickmarkValueAsString
		{
			get { return RunBot.GetValue(WebSlider.FirstTickmarkValueID, string.Empty); }
			set { RunBot.SetValue(WebSlider.FirstTickmarkValueID, value); }
		}
		/// <summary>
		/// The last tickmark value to serialize
		/// </summary>
		[DefaultValue(double.NaN)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
		public double LastTickmarkValueAsDouble
		{
			// NaN when empty; CalculateRenderValues then uses the effective maximum as the last
			// tickmark.
			get { return this.StringToDouble(this.LastTickmarkValueAsString,true); }
			set { this.SetStringProp("LastTickmarkValueAsString", value,true); }
		}
		/// <summary>
		/// LastTickmarkValue of the control as string, should be in invariant culture
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DefaultValue("")]
		[Browsable(false)]
		public string LastTickmarkValueAsString
		{
			get { return RunBot.GetValue(WebSlider.LastTickmarkValueID, string.Empty); }
			set { RunBot.SetValue(WebSlider.LastTickmarkValueID, value); }
		}
		/// <summary>
		/// type of the values of the Slider control
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_WebSlider_P_ValueType")]
		[DefaultValue(SliderValueType.Double)]
		public SliderValueType ValueType
		{
			// Stored as an int in RunBot; Double is the default when nothing is stored.
			get { return (SliderValueType) RunBot.GetValue(WebSlider.ValueTypeID, (int) SliderValueType.Double); }
			set 
			{
				// Changing the type changes how every stored string is parsed. So the setting
				// values are first read as doubles under the old type, and only then is the new
				// type stored. The snapshot has to come before RunBot.SetValue, because every
				// getter parses with whatever ValueType is current at that moment.
				SliderValueType oldType = this.ValueType;
				double oldValue1=double.NaN,oldValue2=double.NaN,oldMin=double.NaN,oldMax=double.NaN,oldFirst=double.NaN,oldLast=double.NaN,oldSmall=double.NaN,oldLarge=double.NaN;
				// Conversion runs only after OnInit and only for a real change where the old or
				// the new type's ordinal is 7 or more. Any other change just stores the new type.
				if(this._afterInit && oldType!=value && ((int) oldType >= 7 || (int) value >= 7))
				{
					// The two values are carried over only in design mode. At run time _value1 and
					// _value2 are left as they are.
					if(this.DesignMode)
					{
						oldValue1 = this._value1;
						oldValue2 = this._value2;
					}
					oldMin = this.MinValueAsDouble;
					oldMax = this.MaxValueAsDouble;
					oldFirst = this.FirstTickmarkValueAsDouble;
					oldLast = this.LastTickmarkValueAsDouble;
					// The steps are snapshotted only when at least one of the two types has an
					// ordinal below 7. If both are 7 or above, the steps keep their stored text.
					if((int) oldType < 7 || (int) value < 7)
					{
						oldSmall = this.SmallChangeAsDouble;
						oldLarge = this.LargeChangeAsDouble;
					}
				}
				RunBot.SetValue(WebSlider.ValueTypeID, (int) value); 
				// A NaN snapshot means either no conversion was needed or the setting was empty,
				// so it is skipped and empty settings stay empty. Each write reformats the string
				// for the new type.
				if (!double.IsNaN(oldValue1)) this.SetStringProp("ValueAsString", oldValue1, true);
				if (!double.IsNaN(oldValue2)) this.SetStringProp("SecondaryValueAsString", oldValue2, true);
				if (!double.IsNaN(oldMin)) this.MinValueAsDouble = oldMin;
				if (!double.IsNaN(oldMax)) this.MaxValueAsDouble = oldMax;
				if (!double.IsNaN(oldFirst)) this.FirstTickmarkValueAsDouble = oldFirst;
				if (!double.IsNaN(oldLast)) this.LastTickmarkValueAsDouble = oldLast;
				if (!double.IsNaN(oldSmall)) this.SmallChangeAsDouble = oldSmall;
				if (!double.IsNaN(oldLarge)) this.LargeChangeAsDouble = oldLarge;
			}
		}
		/// <summary>
		/// Orientation of the control
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_WebSlider_P_Orientation")]
		[DefaultValue(Orientation.Horizontal)]
		public Orientation Orientation
		{
			get { return (Orientation) RunBot.GetValue(WebSlider.OrientationID, (int) Orientation.Horizontal); }
			set { RunBot.SetValue(WebSlider.OrientationID, (int) value); }
		}
		/// <summary>
		/// Whether the slider has the secondary value.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_WebSlider_P_EnableSecondaryValue")]
		[NotifyParentProperty(true)]
		[DefaultValue(false)]
		public bool EnableSecondaryValue
		{
			// When false, CalculateRenderValues ignores _value2 and copies the first percentage
			// into the second.
			get { return RunBot.GetValue(WebSlider.EnableSecondaryValueID, false); }
			set { RunBot.SetValue(WebSlider.EnableSecondaryValueID, value); }
		}
		/// <summary>
		/// Whether the plus and minus buttons are shown
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_WebSlider_P_ShowPlusMinusButtons")]
		[NotifyParentProperty(true)]
		[DefaultValue(true)]
		public bool ShowPlusMinusButtons
		{
			get { return RunBot.GetValue(WebSlider.ShowPlusMinusButtonsID, true); }
			set { RunBot.SetValue(WebSlider.ShowPlusMinusButtonsID, value); }
		}
		/// <summary>
		/// Whether thumbs should interact each other
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_WebSlider_P_ThumbsInteractionMode")]
		[NotifyParentProperty(true)]
		[DefaultValue(SliderThumbsInteractionMode.Free)]
		public SliderThumbsInteractionMode ThumbsInteractionMode
		{
			// Any mode other than Free makes CalculateRenderValues throw if the secondary value
			// ends up below the primary value.
			get { return (SliderThumbsInteractionMode) RunBot.GetValue(WebSlider.ThumbsInteractionModeID, (int) WebSlider.DefaultThumbsInteractionMode); }
			set { RunBot.SetValue(WebSlider.ThumbsInteractionModeID, (int) value); }
		}
		/// <summary>
		/// How Thumbs react on clicks inside the track(not on thumbs)
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_WebSlider_P_MarginClickAction")]
		[NotifyParentProperty(true)]
		[DefaultValue(SliderMarginClickAction.LargeChange)]
		public SliderMarginClickAction MarginClickAction
		{
			get { return (SliderMarginClickAction) RunBot.GetValue(WebSlider.MarginClickActionID, (int) WebSlider.DefaultMarginClickAction); }
			set { RunBot.SetValue(WebSlider.MarginClickActionID, (int) value); }
		}
		/// <summary>
		/// How Thumbs react on double clicks inside the track(not on thumbs)
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_WebSlider_P_MarginDoubleClickAction")]
		[NotifyParentProperty(true)]
		[DefaultValue(SliderMarginClickAction.MoveToEnd)]
		public SliderMarginClickAction MarginDoubleClickAction
		{
			get { return (SliderMarginClickAction) RunBot.GetValue(WebSlider.MarginDoubleClickActionID, (int)WebSlider.DefaultMarginDoubleClickAction); }
			set { RunBot.SetValue(WebSlider.MarginDoubleClickActionID, (int) value); }
		}
		/// <summary>
		/// Whether the Value is only changed in the multiple of SmallChange
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_WebSlider_P_SnapToSmallChange")]
		[NotifyParentProperty(true)]
		[DefaultValue(false)]
		public bool SnapToSmallChange
		{
			get { return RunBot.GetValue(WebSlider.SnapToSmallChangeID, false); }
			set { RunBot.SetValue(WebSlider.SnapToSmallChangeID, value); }
		}
		/// <summary>
		/// Whether the control can have focus
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_WebSlider_P_Focusable")]
		[NotifyParentProperty(true)]
		[DefaultValue(true)]
		public bool Focusable
		{
			get { return RunBot.GetValue(WebSlider.FocusableID, true); }
			set { RunBot.SetValue(WebSlider.FocusableID, value); }
		}
		/// <summary>
		/// Whether the relative position of the container is ensured in Internet Explorer
		/// </summary>
		[DefaultValue(false)]
		[Browsable(false)]
		public bool EnsureRelativePositionOfContainerInIE
		{
			get { return RunBot.GetValue(WebSlider.EnsureRelativePositionOfContainerInIEID, false); }
			set { RunBot.SetValue(WebSlider.EnsureRelativePositionOfContainerInIEID, value); }
		}
		/// <summary>
		/// Any CSS class that is applied only the slider thubms container
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_WebSlider_P_ThumbsHolderCssClass")]
		[NotifyParentProperty(true)]
		[DefaultValue("")]
		public string ThumbsHolderCssClass
		{
			get { return RunBot.GetValue(WebSlider.ThumbsHolderCssClassID, string.Empty); }
			set { RunBot.SetValue(WebSlider.ThumbsHolderCssClassID, value); }
		}
		/// <summary>
		/// ContentAlignment of the content items
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_WebSlider_P_ContentAlignment")]
		[NotifyParentProperty(true)]
		[DefaultValue(SliderContentAlignment.TrackCenter)]
		public SliderContentAlignment ContentAlignment
		{
			get { return (SliderContentAlignment) RunBot.GetValue(WebSlider.ContentAlignmentID, (int) WebSlider.DefaultContentAlignment); }
			set { RunBot.SetValue(WebSlider.ContentAlignmentID, (int) value); }
		}
		
		/// <summary>
		/// These hold "0%" until CalculateRenderValues fills them; the renderer-facing Get_
		/// accessors read them.
		/// </summary>
		private string _val1PercentString="0%";
		private string _val2PercentString="0%";

		/// <summary>
		/// On a horizontal slider these equal the value percentages. On a vertical one they become
		/// 100 minus those percentages.
		/// </summary>
		private string _thumb1PercentString="0%";
		private string _thumb2PercentString="0%";

		#region Base Class Overrides

		/// <exclude/>
		[NotifyParentProperty(true)]
		[DefaultValue("")]
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_WebSlider_P_CssClass")]
		public override string CssClass
		{
			get { return base.CssClass; }
			set { base.CssClass = value; }
		}
		/// <summary>
		/// Css class that is applied when the mouse is over the control
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_WebSlider_P_HoverCssClass")]
		[NotifyParentProperty(true)]
		[DefaultValue("")]
		public string HoverCssClass
		{
			get { return RunBot.GetValue(WebSlider.HoverCssClassID, string.Empty); }
			set { RunBot.SetValue(WebSlider.HoverCssClassID, value); }
		}
		/// <summary>
		/// Css class that is applied when the control has the focus
        /// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_WebSlider_P_FocusCssClass")]
		[NotifyParentProperty(true)]
		[DefaultValue("")]
		public string FocusCssClass
		{
			get { return RunBot.GetValue(WebSlider.FocusCssClassID, string.Empty); }
			set { RunBot.SetValue(WebSlider.FocusCssClassID, value); }
		}
		/// <summary>
		/// Css class that is applied when the control is disabled
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_WebSlider_P_DisabledCssClass")]
		[NotifyParentProperty(true)]
		[DefaultValue("")]
		public string DisabledCssClass
		{
			get { return RunBot.GetValue(WebSlider.DisabledCssClassID, string.Empty); }
			set { RunBot.SetValue(WebSlider.DisabledCssClassID, value); }
		}
		#region Inherited Public Properties

		/// <summary>
		/// Color that is applied as the background color of the entire control.
		/// </summary>
		[NotifyParentProperty(true)]
		[Editor("Infragistics.Web.UI.Design.ColorUITypeEditor," + AssemblyRef.InfragisticsWebUIDesign, typeof(UITypeEditor))]	
		public override System.Drawing.Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
			}
		}
		
        /// <summary>
		/// Color that is applied to foreground elements of the control.
		/// </summary>
		[NotifyParentProperty(true)]
		[Editor("Infragistics.Web.UI.Design.ColorUITypeEditor," + AssemblyRef.InfragisticsWebUIDesign, typeof(UITypeEditor))]	
		public override System.Drawing.Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			set
			{
				base.ForeColor = value;
			}
		}

		/// <summary>
		/// Current border color of the control.
		/// </summary>
		[NotifyParentProperty(true)]
		[Editor("Infragistics.Web.UI.Design.ColorUITypeEditor," + AssemblyRef.InfragisticsWebUIDesign, typeof(UITypeEditor))]	
		public override System.Drawing.Color BorderColor
		{
			get
			{
				return base.BorderColor;
			}
			set
			{
				base.BorderColor = value;
			}
		}

		/// <summary>
		/// Current border width of the control.
		/// </summary>
		[NotifyParentProperty(true)]
		public override System.Web.UI.WebControls.Unit BorderWidth
		{
			get
			{
				return base.BorderWidth;
			}
			set
			{
				base.BorderWidth=value;
			}
		}

		/// <summary>
		/// Current border style of the control.
		/// </summary>
		[NotifyParentProperty(true)]
		public override System.Web.UI.WebControls.BorderStyle BorderStyle
		{
			get
			{
				return base.BorderStyle;
			}
			set
			{
				base.BorderStyle=value;
			}
		}

		/// <summary>
		/// Width of the control client area.
		/// </summary>
		[NotifyParentProperty(true)]
		public override System.Web.UI.WebControls.Unit Width
		{
			get
			{
				return base.Width;
			}
			set
			{
				base.Width=value;
			}
		}

		/// <summary>
		/// Height of the control client area.
		/// </summary>
		[NotifyParentProperty(true)]
		public override System.Web.UI.WebControls.Unit Height
		{
			get
			{
				return base.Height;
			}
			set
			{
				base.Height=value;
			}
		}

		#endregion //Inherited Public Properties
		#endregion //Base Class Overrides
		/// <summary>
		/// Tickmarks of the control
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_WebSlider_P_Tickmarks")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[NotifyParentProperty(true)]
		public SliderTickmarks Tickmarks
		{
			get
			{
				// Created on first access, with this control and its current view-state tracking
				// flag passed in. The other sub-object getters pass only the tracking flag.
				if(this._tickmarks==null) this._tickmarks = new SliderTickmarks( this, this.IsTrackingViewState);
				return this._tickmarks;
			}
		}
		#region Base Class Overrides

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeTickmarks()
		{
			// Checks the field instead of the getter, so asking whether to serialize never creates
			// the tickmarks object.
			return this._tickmarks != null && !this._tickmarks.IsEmpty;
		}
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetTickmarks()
		{
			// Resets only when the object already exists and isn't empty, which also avoids
			// creating it here.
			if(this.ShouldSerializeTickmarks()) this.Tickmarks.Reset();
		}
		#endregion //Base Class Overrides
		/// <summary>
		/// Thumb object of WebSlider control
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_WebSlider_P_Thumb")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[NotifyParentProperty(true)]
		public SliderThumb Thumb
		{
			get
			{
				if (this._thumb1 == null)
					this._thumb1 = new SliderThumb(this.IsTrackingViewState);
				return this._thumb1;
			}
		}
		#region Base Class Overrides

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeThumb()
		{
			// Checks the field directly, so a thumb that was never touched is neither created nor
			// persisted.
			return this._thumb1 != null && !this._thumb1.IsEmpty;
		}
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetThumb()
		{
			if( this.ShouldSerializeThumb() ) this.Thumb.Reset();
		}
		#endregion //Base Class Overrides
		/// <summary>
		/// Secondary thumb object of Slider control
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_WebSlider_P_SecondaryThumb")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[NotifyParentProperty(true)]
		public SliderThumb SecondaryThumb
		{
			get
			{
				if (this._thumb2 == null)
					this._thumb2 = new SliderThumb(this.IsTrackingViewState);
				return this._thumb2;
			}
		}
		#region Base Class Overrides

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeSecondaryThumb()
		{
			return this._thumb2 != null && !this._thumb2.IsEmpty;
		}
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetSecondaryThumb()
		{
			if( this.ShouldSerializeSecondaryThumb() ) this.SecondaryThumb.Reset();
		}
		#endregion //Base Class Overrides
		/// <summary>
		/// Track object of Slider control
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_WebSlider_P_Track")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[NotifyParentProperty(true)]
		public SliderTrack Track
		{
			get
			{
				if (this._track == null)
					this._track = new SliderTrack(this.IsTrackingViewState);
				return this._track;
			}
		}
		#region Base Class Overrides

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeTrack()
		{
			return this._track != null && !this._track.IsEmpty;
		}
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetTrack()
		{
			if( this.ShouldSerializeTrack() ) this.Track.Reset();
		}

		#endregion //Base Class Overrides
		/// <summary>
		/// Plus button object of Slider control to increase the value by SmallChange
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_WebSlider_P_PlusButton")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[NotifyParentProperty(true)]
		public SliderButton PlusButton
		{
			get
			{
				if (this._plusButton == null)
					this._plusButton = new SliderButton(this.IsTrackingViewState);
				return this._plusButton;
			}
		}
		#region Base Class Overrides

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializePlusButton()
		{
			return this._plusButton != null && !this._plusButton.IsEmpty;
		}
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetPlusButton()
		{
			if( this.ShouldSerializePlusButton() ) this.PlusButton.Reset();
		}
		#endregion //Base Class Overrides
		/// <summary>
		/// Minus button object of Slider control to decrease the value by SmallChange
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_WebSlider_P_MinusButton")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[NotifyParentProperty(true)]
		public SliderButton MinusButton
		{
			get
			{
				if (this._minusButton == null)
					this._minusButton = new SliderButton(this.IsTrackingViewState);
				return this._minusButton;
			}
		}
		#region Base Class Overrides

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeMinusButton()
		{
			return this._minusButton != null && !this._minusButton.IsEmpty;
		}
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetMinusButton()
		{
			if( this.ShouldSerializeMinusButton() ) this.MinusButton.Reset();
		}
		#endregion //Base Class Overrides
		/// <summary>
		/// Value label object of Slider control
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_WebSlider_P_ValueLabel")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[NotifyParentProperty(true)]
		public SliderValueLabel ValueLabel
		{
			get
			{
				if (this._valueLabel == null)
					this._valueLabel = new SliderValueLabel(this.IsTrackingViewState);
				return this._valueLabel;
			}
		}
		#region Base Class Overrides

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeValueLabel()
		{
			return this._valueLabel != null && !this._valueLabel.IsEmpty;
		}
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetValueLabel()
		{
			if( this.ShouldSerializeValueLabel() ) this.ValueLabel.Reset();
		}
		#endregion //Base Class Overrides
		/// <summary>
		/// ClientEvents for the WebSlider
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_P_ClientEvents")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[NotifyParentProperty(true)]
		public virtual SliderClientEvents ClientEvents
		{
			get
			{
                // The cast succeeds because CreateClientEvents below builds the object as a
                // SliderClientEvents.
                return (SliderClientEvents)this.GetClientEventsObject();
			}
		}


		#region Seioral Notification
		
		/// <summary>
		/// Creates client event object.
		/// </summary>
		/// <returns>Client events object.</returns>
		protected override ClientEventsBase CreateClientEvents()
		{
			// The control and its tracking flag are passed in, matching how the Tickmarks
			// sub-object is built.
			return new SliderClientEvents( this, this.IsTrackingViewState );
		}
		#endregion Seioral Notification
		
		/// <summary>
		/// AutoPostBackFlags for the WebSlider
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_WebSlider_P_AutoPostBackFlags")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[NotifyParentProperty(true)]
		public SliderAutoPostBackFlags AutoPostBackFlags
		{
			get
			{
				if (this._autoPostBackFlags == null)
					this._autoPostBackFlags = new SliderAutoPostBackFlags(this.IsTrackingViewState);
				return this._autoPostBackFlags;
			}
		}
		#region Base Class Overrides

		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeAutoPostBackFlags()
		{
			// Checks the field directly, like the other sub-object checks, so the flags are not
			// created just to be inspected.
			return this._autoPostBackFlags != null && !this._autoPostBackFlags.IsEmpty;
		}
		/// <exclude/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetAutoPostBackFlags()
		{
			if( this.ShouldSerializeAutoPostBackFlags() ) this.AutoPostBackFlags.Reset();
		}
		#endregion //Base Class Overrides

		#endregion //PROPERTIES

		#region OVERRIDES


		#region Base Class Overrides

		/// <exclude/>
		public override void Focus()
		{
			// Only sets setFocus and doesn't call the base Focus.
			this.setFocus = true;
		}
        
        #endregion

        #region RunBot Overrides

        /// <summary>
        /// These supply SliderRunBot and SliderRenderer as this control's RunBot and renderer.
        /// </summary>
        protected override RunBot CreateRunBot() { return new SliderRunBot(this); }
        protected override RendererBase CreateRenderer() { return new SliderRenderer(); }

        #endregion


        #endregion //OVERRIDES

        #region CONVERSIONS
        /// <summary>
		/// Gets the minimum val to be actually shown
		/// </summary>
		/// <param name="type">The type of the WebSlider</param>
		/// <returns></returns>
		private double GetMinVal(SliderValueType type) 
		{
			// DoubleToObject with convert false clamps MinValue into the value type's range but
			// keeps it a double. Example: a Byte slider with MinValue "-5" gives -5, which becomes
			// -5.49999 after rounding; that is below 0, so the result is 0.0. NaN stays NaN and
			// the type default applies: January 1 of the current year in milliseconds for
			// DateTime, one hour (3,600,000 ms) for TimeSpan, otherwise 0.
			double min= (double)this.DoubleToObject(this.MinValueAsDouble,false);
			if(!double.IsNaN(min)) return min;
			if(type == SliderValueType.DateTime)
			{
				DateTime curr= DateTime.Today;
				return new DateTime(curr.Year,1,1).Ticks/10000;
			}
			if(type == SliderValueType.TimeSpan)
				return TimeSpan.FromHours(1).Ticks/10000;
			return 0;
		}
		/// <summary>
		/// Gets the maximum val to be shown in the WebSlider
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		private double GetMaxVal(SliderValueType type) 
		{
			// Works like GetMinVal. Its defaults are December 31 of the current year at midnight,
			// two hours (7,200,000 ms), or 100.
			double max= (double)this.DoubleToObject(this.MaxValueAsDouble,false);
			if(!double.IsNaN(max)) return max;
			if(type == SliderValueType.DateTime)
			{
				DateTime curr= DateTime.Today;
				return new DateTime(curr.Year,12,31).Ticks/10000;
			}
			if(type == SliderValueType.TimeSpan)
				return TimeSpan.FromHours(2).Ticks/10000;
			return 100;
		}
		#endregion //CONVERSIONS

		#region CalculateRenderValues

		/// <summary>
		/// At run time this computes only once per instance, because of _calculated. In design mode
		/// it recomputes on every call, so designer edits show up. Every result lands in a field
		/// that a Get_ accessor exposes.
		/// </summary>
		internal void CalculateRenderValues()
		{
			if(this._calculated) return;
			if(!this.DesignMode)this._calculated=true;
			SliderValueType type= this.ValueType;
			this._min = this.GetMinVal(type);
			this._max = this.GetMaxVal(type);
			double temp;
			// An inverted range is swapped instead of rejected: MinValue 100 with MaxValue 0
			// becomes the range 0 to 100.
			if(this._max<this._min) 
			{
				temp=this._min;
				this._min = this._max;
				this._max = temp;
			}
			// Equal bounds would give a zero range and so a division by zero in the percentages.
			// At run time that throws ArgumentException; in design mode the maximum is raised by
			// 1.
			if(this._min==this._max) 
			{
				if(!this.DesignMode) 
				{
                    string msg=SR.GetString("LS_Slider_MaxMinValuesException");
					// If the looked-up message is null or lacks {1}, the built-in text is used so
					// that both bounds appear in the message.
					if(msg==null || msg.IndexOf("{1}")<0)
                        msg = "The MaxValue={0} and MinValue={1} of WebSlider should not have same values";
					msg=string.Format(CultureInfo.InvariantCulture, msg, this._max, this._min);
					throw new ArgumentException(msg);
				}
				this._max++;
			}
			this._range = this._max -this._min ;
			// check the first and secondary values
			this._val1 = this._value1;
			// The value is clamped before its percentage is taken. With min 0 and max 200, a value
			// of 50 gives 25%, and 250 is clamped to 200, giving 100%.
			if(double.IsNaN(this._val1)) this._val1=this._min;
			if(this._val1 < this._min) this._val1=this._min;
			if(this._val1 > this._max) this._val1=this._max;
			this._val1Percent = (this._val1 - this._min )/this._range  * 100;
			// These bounds keep the percentage within 0 to 100 even if the arithmetic drifts
			// slightly.
			if(this._val1Percent>100) this._val1Percent =100;
			if(this._val1Percent<0) this._val1Percent =0;

			// Without a secondary value, the second percentage simply copies the first.
			this._val2Percent=this._val1Percent;

			bool hasSecondary = this.EnableSecondaryValue;
			if (hasSecondary) 
			{
				this._val2=this._value2;
				// An unset secondary value starts at the maximum and is clamped like the first
				// value.
				if(double.IsNaN(this._val2)) this._val2=this._max;
				if(this._val2 < this._min) this._val2=this._min;
				if(this._val2 > this._max) this._val2=this._max;
				// In any mode other than Free, the thumbs may not cross. Value 60 with
				// SecondaryValue 40 throws here, while Free lets them cross.
				if(this._val2 < this._val1 && this.ThumbsInteractionMode != SliderThumbsInteractionMode.Free) 
				{
                    string msg=SR.GetString("LS_Slider_NotFreeValuesException");
                    if(msg==null || msg.IndexOf("{1}")<0)
                        msg = "If ThumbsInteractionMode property of WebSlider is not Free, then SecondaryValue [{0}] should be larger than Value [{1}]";
					msg=string.Format(CultureInfo.InvariantCulture, msg, this._val2, this._val1);
					throw new ArgumentException(msg);
				}
				this._val2Percent = (this._val2 - this._min )/this._range  * 100;
				if(this._val2Percent>100) this._val2Percent =100;
				if(this._val2Percent<0) this._val2Percent =0;
			}
			

			// check first & last tickmarks
			this._firstTick = this.FirstTickmarkValueAsDouble;
			this._lastTick = this.LastTickmarkValueAsDouble;
			// Missing tickmark bounds default to the effective range, and an inverted pair is
			// swapped just like the min and max.
			if(double.IsNaN(this._firstTick)) this._firstTick = this._min;
			if(double.IsNaN(this._lastTick)) this._lastTick = this._max;
			if(this._lastTick<this._firstTick) 
			{
				double swap=this._firstTick;
				this._firstTick = this._lastTick;
				this._lastTick = swap;
			}
			
			this._val1PercentString = this.PercentToString( this._val1Percent );
			this._val2PercentString = this.PercentToString( this._val2Percent );

			this._thumb1PercentString = this._val1PercentString;
			this._thumb2PercentString = this._val2PercentString;
			// A vertical slider inverts the thumb positions: a 25% value places its thumb at
			// "75%".
			if(this.Orientation == Orientation.Vertical )
			{
				this._thumb1PercentString = this.PercentToString( 100-this._val1Percent );
				this._thumb2PercentString = this.PercentToString( 100-this._val2Percent  );
			}
			// assume so
			this._twoValueLabels=false;
			// The '|' characters are removed first. If no {0} remains, a default is chosen: "{0}"
			// when there is a secondary value, the label Location ordinal is above 2 and the track
			// FillValueMode isn't Range; otherwise "{0}:{1}" with a secondary value and "{0}"
			// without one.
			this._valueLabelFormatString = this.ValueLabel.Format.Replace("|", "");
			if(this._valueLabelFormatString.IndexOf("{0}")<0)
			{
				if(hasSecondary && (int) this.ValueLabel.Location>2 && this.Track.FillValueMode!=SliderTrackFillValueMode.Range)
				{
					this._valueLabelFormatString="{0}";
				}
				else 
				{
					this._valueLabelFormatString = hasSecondary ? "{0}:{1}" : "{0}";
				}
			}
			// A secondary slider whose format has no {1} and whose label Location ordinal is above
			// 2 gets two separate value labels.
			if(hasSecondary && this._valueLabelFormatString.IndexOf("{1}")<0 && (int) this.ValueLabel.Location>2)
			{
				this._twoValueLabels=true;
			}
			// This covers both single-value sliders and the two-label case, so only a secondary
			// slider with one combined label keeps {1}.
			if(!hasSecondary || this._twoValueLabels)
			{
				// A single value label drops any {1} placeholder.
				this._valueLabelFormatString = this._valueLabelFormatString.Replace("{1}", "");
			}
			// This must run last, because it reads Get_Range, which was set above.
			this.CalculateValueFormatString();			
		}
		/// <summary>
		/// Picks a value format code from the ValueType ordinal. Ordinals up to 2 get "12" followed
		/// by the first character of the current culture's decimal separator, or "12." when that
		/// separator is empty or starts with ':'. A culture using a comma gives "12,". Ordinals 3
		/// to 6 get "2", and higher ordinals get a code scaled to the range.
		/// </summary>
		private void CalculateValueFormatString()
		{
			SliderValueType type= this.ValueType;
			CultureInfo ci= Thread.CurrentThread==null ? null : Thread.CurrentThread.CurrentCulture;
			string s = null;
			if((int) type <=2)
			{
				if(ci!=null) 
				{
					s=ci.NumberFormat.NumberDecimalSeparator;
					if(s==null || s.Length== 0 || s[0]==':') s=null;
					else s = "12" + s.Substring(0,1);
				}
				if(s==null) s="12.";
				this._valueFormatString = s;
				return;
			}
			if((int) type <=6)
			{
				this._valueFormatString = "2";
				return;
			}
			// r is the range in seconds, since the range is in milliseconds. The first threshold
			// that r does not exceed picks the code, and DateTime has its own table. For example,
			// a range of 3,600,000 ms gives r = 3600, which selects the third entry in either
			// table.
			double r=this.Get_Range/1000;
			if(type == SliderValueType.DateTime)
			{
				if(r<=1) s="3f";
				else if(r<=60) s="3s.f";
				else if(r<=3600) s="3m:s";
				else if(r<=86400) s="3h:m:s";
				else if(r<=2.784E5d) s="3d h:m";
				else if(r<=2.6784E6d) s="3M/d h";
				else if(r<=3.1536E7d) s="3M/d/y";
				else s = "3yy";
				this._valueFormatString = s;
				return;
			}
			if(r<=1) s="41:";
			else if(r<=60) s="42:";
			else if(r<=3600) s="43:";
			else if(r<=2.784E5d) s="44:";
			else s="45:";
			this._valueFormatString = s;
		}
		#endregion //CalculateRenderValues

		#region Property Reflecting


		/// <summary>
		/// Looks up the property by name through TypeDescriptor and assigns the normalized string,
		/// so that property's own setter does the parsing. The name must match a public property of
		/// this control.
		/// </summary>
		internal void SetStringProp(string prop, object val, bool keepType) 
		{	
			TypeDescriptor.GetProperties(this)[prop].SetValue(this,this.ObjectToString(val,keepType));
		}

		internal string PercentToString(double val)
		{
			// Formats with the invariant culture, so the decimal point is always '.', and cuts the
			// text to 12 characters. Example: 100/3 gives 33.333333333333336, which becomes
			// "33.333333333%".
			string s = val.ToString(CultureInfo.InvariantCulture);
			return ( s.Length > 12 ? s.Substring(0,12) : s ) + "%";
		}

		#endregion //Property Reflecting

		#region Conversion

		internal double ObjectToDouble(object val) 
		{
			// Uses the control's current ValueType and init flag.
			return ObjectToDouble(val, this.ValueType, this._afterInit);
		}

		internal static double ObjectToDouble(object val, SliderValueType type, bool afterInit)
		{
			// null gives NaN, and strings are first parsed into the type's object form.
			// DateTime.MinValue and TimeSpan.MinValue count as unset and return NaN. Other dates
			// and durations become milliseconds, so a TimeSpan of 1.5 seconds gives 1500.
			if(val == null) return double.NaN;
			if(val is string)
				val = WebSlider.StringToObject(val as string, type, true, afterInit);
			if(val is DateTime)
			{
				DateTime dt = (DateTime) val;
				if(dt.Equals(DateTime.MinValue)) return double.NaN;
				return dt.Ticks/10000;
			}
			if(val is TimeSpan)
			{
				TimeSpan ts = (TimeSpan) val;
				if(ts.Equals(TimeSpan.MinValue)) return double.NaN;
				return ts.Ticks/10000;
			}
			// Any other boxed value goes through NumberToDouble, which gives NaN for types it
			// doesn't recognise.
			return WebSlider.NumberToDouble(val);
		}


		/// <summary>
		/// With convert true, returns a boxed value of the CLR type for ValueType. With convert
		/// false, returns a double clamped to that type's range, which is what GetMinVal and
		/// GetMaxVal need. A Double slider gets the value back unchanged.
		/// </summary>
		internal object DoubleToObject(double val, bool convert) 
		{
			SliderValueType type = this.ValueType;
			if(type==SliderValueType.Double) return val;
			if(double.IsNaN(val))
			{
				// A NaN with convert false comes back as NaN, so callers can tell that the value
				// is unset.
				if(!convert) return double.NaN;
			}
			double v = val;
			if(!double.IsNaN(val))
			{
				// Integer casts truncate, so adding 0.49999 turns truncation into rounding: 2.6
				// becomes 3.09999, then 3; 2.4 becomes 2.89999, then 2. Values within plus or
				// minus 0.49999 are left alone. The rounded v is also what the range checks below
				// compare.
				if(val>0.49999) v+=0.49999;
				if(val<-0.49999) v-=0.49999;
			}
			switch(type)
			{
				case SliderValueType.Float:
				{
					// NaN reaches this point only when convert is true: Float returns float.NaN
					// and the integral and decimal types return 0.
					if(double.IsNaN(val)) return float.NaN;
					if(val>float.MaxValue)
						return convert ? (object)float.MaxValue : (double)float.MaxValue;
					if(val<float.MinValue)
						return convert ? (object)float.MinValue : (double)float.MinValue;

					// With convert false, an in-range value comes back as the original val, not
					// the rounded v, so fractional bounds survive in GetMinVal.
					return convert ? (object)(float)val : val;
				}
				case SliderValueType.Long:
				{
					if(double.IsNaN(val)) return 0;
					if(v>long.MaxValue) 
						return convert ? (object)long.MaxValue : (double)long.MaxValue;
					if(v<long.MinValue)
						return convert ? (object)long.MinValue : (double)long.MinValue;

					return convert ? (object)(long)v : val;
				}
				case SliderValueType.Int:
				{
					if(double.IsNaN(val)) return 0;
					if(v>int.MaxValue) 
						return convert ? (object)int.MaxValue : (double)int.MaxValue;
					if(v<int.MinValue)
						return convert ? (object)int.MinValue : (double)int.MinValue;

					return convert ? (object)(int)v : val;
				}
				case SliderValueType.Decimal:
				{
					if(double.IsNaN(val)) return 0;

					return convert ? (object)(decimal) v : val;
				}
				case SliderValueType.Short:
				{
					if(double.IsNaN(val)) return 0;
					if(v>short.MaxValue)
						return convert ? (object)short.MaxValue : (double)short.MaxValue;
					if(v<short.MinValue)
						return convert ? (object)short.MinValue : (double)short.MinValue;

					return convert ? (object)(short) v : val;	
				}
				case SliderValueType.Byte:
				{
					if(double.IsNaN(val)) return 0;
					if(v>byte.MaxValue)
						return convert ? (object)byte.MaxValue : (double)byte.MaxValue;
					if(v<byte.MinValue)
						return convert ? (object)byte.MinValue : (double)byte.MinValue;

					return convert ? (object)(byte) v : val;
				}
				case SliderValueType.DateTime:
				{
					if(double.IsNaN(val))
						return DateTime.MinValue;
					// Clamps to the milliseconds DateTime can represent, then builds the date from
					// milliseconds times 10000. NaN maps to DateTime.MinValue, which the other
					// conversions treat as unset.
					if(v<DateTime.MinValue.Ticks/10000)
					{
						val=v=DateTime.MinValue.Ticks/10000;
					}
					else if(v>DateTime.MaxValue.Ticks/10000)
					{
						val=v=DateTime.MaxValue.Ticks/10000;
					}
					if(!convert) return val;
					return new DateTime((long) v * 10000);
				}
				case SliderValueType.TimeSpan:
				{
					// Same clamping for TimeSpan. NaN maps to TimeSpan.MinValue, the unset marker.
					if(double.IsNaN(val))
						return TimeSpan.MinValue;
					if(v<TimeSpan.MinValue.Ticks/10000)
					{
						val=v=TimeSpan.MinValue.Ticks/10000;
					}
					else if(v>TimeSpan.MaxValue.Ticks/10000)
					{
						val=v=TimeSpan.MaxValue.Ticks/10000;
					}
					if(!convert) return val;
					return new TimeSpan((long) v * 10000);
				}
			}
			return val;
		}
		private string ObjectToString(object val, bool keepType) 
		{
			// Uses the control's current ValueType.
			return ObjectToString(val,this.ValueType,keepType);
		}
		private static string ObjectToString(object val, SliderValueType type, bool keepType) 
		{
			if(val == null) return string.Empty;
			// Without keepType, a DateTime slider formats the value as a TimeSpan; that is the
			// path LargeChange and SmallChange take.
			if(type == SliderValueType.DateTime ) 
			{
				if(keepType)
					return ObjectToDateString(val);
				type = SliderValueType.TimeSpan ;
			}
			if(type == SliderValueType.TimeSpan) 
			{
				return ObjectToTimeSpanString(val);
			}
			// Numbers format directly. Strings are parsed with the invariant culture first and
			// then with the current culture, so "2.5" always gives "2.5".
			double v = WebSlider.NumberToDouble(val);
			if(double.IsNaN(v)) 
			{
				// A value that is neither a number nor a string, or a string neither parse
				// accepts, becomes an empty string (unset).
				if(!(val is string)) return string.Empty;
				try 
				{
					v = double.Parse((string) val,CultureInfo.InvariantCulture);
				}
				catch(FormatException) { }
				catch(ArgumentException) { }
				catch(OverflowException) { }
				if(double.IsNaN(v))
				{
					try 
					{
						v = double.Parse((string) val);
					}
					catch(FormatException) { }
					catch(ArgumentException) { }
					catch(OverflowException) { }
				}
				if(double.IsNaN(v)) return string.Empty;
			}
			return v.ToString(CultureInfo.InvariantCulture);
		}
		private static string ObjectToTimeSpanString(object val)
		{
			// A number is read as milliseconds, and values below 1 count as unset. The output
			// pattern is days.hours:minutes:seconds.milliseconds, so 1 day 2 h 3 min 4 s 5 ms
			// gives "1.2:3:4.005".
			TimeSpan ts=TimeSpan.MinValue;
			if(val is TimeSpan)
				ts = (TimeSpan) val;
			else if(val is string)
				ts = WebSlider.StringToTimeSpan((string) val);
			else 
			{
				double v = WebSlider.NumberToDouble(val);
				if(!double.IsNaN(v) && v>=1)
					ts= new TimeSpan((long) v * 10000);
			}
			if(ts.Equals(TimeSpan.MinValue)) return string.Empty;
			return string.Format(CultureInfo.InvariantCulture, "{0}.{1}:{2}:{3}.{4}",
				ts.Days, ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds.ToString("D3", CultureInfo.InvariantCulture));
		}
		private static string ObjectToDateString(object val)
		{
			// A number is read as milliseconds only above 100000; smaller numbers, and
			// DateTime.MinValue, give an empty string. In the output, month, day, hour, minute and
			// second are not padded, and milliseconds always have three digits.
			DateTime dt=DateTime.MinValue;
			if(val is DateTime)
				dt = (DateTime) val;
			else if(val is string)
				dt = WebSlider.StringToDate((string) val);
			else 
			{
				double v = WebSlider.NumberToDouble(val);
				if(!double.IsNaN(v) && v>100000) 
					dt= new DateTime((long) v * 10000);
			}
			if(dt.Equals(DateTime.MinValue)) return string.Empty;
			return dt.ToString("yyyy-M-d H:m:s.fff",CultureInfo.InvariantCulture);
		}

		internal object StringToObject(string val, bool keepType)
		{
			// Uses the control's current ValueType and init flag.
			return StringToObject(val, this.ValueType, keepType, this._afterInit);
		}

		private static object StringToObject(string val, SliderValueType type, bool keepType, bool afterInit )
		{
			// As in ObjectToString, keepType false makes a DateTime slider treat the text as a
			// TimeSpan.
			if(type == SliderValueType.DateTime ) 
			{
				if(keepType)
					return StringToDate(val);
				type = SliderValueType.TimeSpan ;
			}
			if(type == SliderValueType.TimeSpan) 
			{
				return StringToTimeSpan(val);
			}
			// Empty text stays NaN. Non-empty text is parsed with the invariant culture, then with
			// the current culture, and if neither works a FormatException is thrown.
			double v = double.NaN;
			if(val != null && val.Length >0) 
			{
				try 
				{
					v = double.Parse(val,CultureInfo.InvariantCulture);
				}
				catch(FormatException) { }
				catch(ArgumentException) { }
				catch(OverflowException) { }
				if(double.IsNaN(v))
				{
					try 
					{
						v = double.Parse(val);
					}
					catch(FormatException) { }
					catch(ArgumentException) { }
					catch(OverflowException) { }
				}
				if(double.IsNaN(v))
					throw new FormatException("Failure to convert string value \"" + val + "\" to numeric object.");
			}
			if(type == SliderValueType.Double) return v;

			bool nan = double.IsNaN(v);
			// Float is clamped but not rounded.
			if(type == SliderValueType.Float)
			{
				if(nan) return float.NaN;
				if(v>float.MaxValue) return float.MaxValue;
				if(v<float.MinValue) return float.MinValue;
				return (float) v;
			}
			double dval = v;
			// Uses the same half-adjust as DoubleToObject, so the integral casts below round
			// instead of truncating.
			if(v>0.49999) dval+=0.49999;
			if(v<-0.49999) dval-=0.49999;
			switch(type)
			{
				case SliderValueType.Long:
				{
					if(nan) return 0;
					if(dval>long.MaxValue) return long.MaxValue;
					if(dval<long.MinValue) return long.MinValue;	
					return (long) dval;
				}
				case SliderValueType.Int:
				{
					if(nan) return 0;
					if(dval>int.MaxValue) return int.MaxValue;
					if(dval<int.MinValue) return int.MinValue;	
					return (int) dval;
				}
				case SliderValueType.Decimal:
				{
					if(nan) return 0;
					return (decimal) dval;
				}
				case SliderValueType.Short:
				{
					if(nan) return 0;
					if(dval>short.MaxValue) return short.MaxValue;
					if(dval<short.MinValue) return short.MinValue;	
					return (short) dval;
				}
				case SliderValueType.Byte:
				{
					if(nan) return 0;
					if(dval>byte.MaxValue) return byte.MaxValue;
					if(dval<byte.MinValue) return byte.MinValue;	
					return (byte) dval;
				}
			}
			return v;
		}
		private static DateTime StringToDate(string val)
		{
			// Empty text gives DateTime.MinValue, the unset marker.
			if(val == null || val.Length == 0) return DateTime.MinValue;
			// Manual parsing runs when the first '-' comes after the first ':', or when there is a
			// '-' and no ':'. The text is split on the separators, empty or non-digit pieces are
			// skipped, and missing fields keep today's year, month and day and a zero time.
			if(val.IndexOf('-')>val.IndexOf(':'))
			{
				// try manually!
				try
				{
					string[] ss= val.Split(new char[] {'-',' ', ':', '.','/'});
					DateTime dt= DateTime.Now;
					int[] vals=new int[] {dt.Year, dt.Month, dt.Day, 0, 0, 0, 0};
					int subtract=0;
					for(int i=0;i<ss.Length;i++)
					{
						if(ss[i].Length==0 || !char.IsDigit(ss[i][0]))
							subtract++;
						else vals[i-subtract] = int.Parse(ss[i],CultureInfo.InvariantCulture);
					}
					// A first field shorter than three characters and below 37 gets 2000 added, so
					// 20 becomes 2020.
					if(vals[0]<37 && ss[0].Length<3)
					{
						vals[0]+=2000;
					}
					// If the second field can't be a month but the third can, the two are swapped:
					// fields 13 and 5 become month 5 and day 13.
					if(vals[1]>12 && vals[2]<13)
					{
						subtract=vals[1];
						vals[1]=vals[2];
						vals[2]=subtract;
					}
					return new DateTime(vals[0], vals[1], vals[2], vals[3], vals[4], vals[5], vals[6]);
				}
				catch(FormatException) {}
				catch(ArgumentException) {}
				catch(OverflowException) {}
			}
			// Next it tries the invariant culture, then the current culture, and finally reads the
			// text as a number of milliseconds.
			try
			{
				return DateTime.Parse(val,CultureInfo.InvariantCulture);
			}
			catch(FormatException) { }
			try
			{
				return DateTime.Parse(val);
			}
			catch(FormatException) { }
			double v = (double) StringToObject(val, SliderValueType.Double, false, true);
			if(double.IsNaN(v))
			{
                string msg = SR.GetString("LS_Slider_NotDateTimeException");
				if(msg==null || msg.IndexOf("{0}")<0)
                    msg = "Failure to convert string value \"{0}\" to DateTime";
				msg=string.Format(CultureInfo.InvariantCulture, msg, val);
				throw new FormatException(msg);
			}
			return new DateTime( (long) v * 10000);
		}
		private static TimeSpan StringToTimeSpan(string val)
		{
			// Empty text gives TimeSpan.MinValue, the unset marker. Otherwise TimeSpan.Parse is
			// tried first.
			if(val == null || val.Length == 0) return TimeSpan.MinValue;
			try
			{
				return TimeSpan.Parse(val);
			}
			catch(FormatException) { }

			// If TimeSpan.Parse fails, the text is read as milliseconds and rounded the same way
			// as the integral types.
			double v = (double) StringToObject(val, SliderValueType.Double, false, true);
			if(double.IsNaN(v))
			{
                string msg = SR.GetString("LS_Slider_NotTimeSpanException");
                if(msg==null || msg.IndexOf("{0}")<0)
                    msg = "Failure to convert string value \"{0}\" to TimeSpan.";
				msg=string.Format(CultureInfo.InvariantCulture, msg, val);
				throw new FormatException(msg);
			}
			if(v>0.49999) v+=0.49999;
			if(v<-0.49999) v-=0.49999;
			return new TimeSpan( (long) v * 10000);
		}


		internal double StringToDouble(string val, bool keepType) 
		{
			// Uses the control's current ValueType and init flag.
			return StringToDouble(val,this.ValueType, keepType, this._afterInit);
		}

		internal static double StringToDouble(string val, SliderValueType type, bool keepType, bool afterInit ) 
		{
			// The text is trimmed first, so "  2.5 " gives 2.5 and whitespace-only text gives NaN.
			// A DateTime slider with keepType gives milliseconds of the date, and DateTime without
			// keepType, or TimeSpan, gives milliseconds of the duration.
			if(val != null) val = val.Trim();
			int len=val == null ? 0 : val.Length;
			if(len==0) return double.NaN;
			if(type == SliderValueType.DateTime ) 
			{
				if(keepType)
				{
					DateTime dt=StringToDate(val);
					if(dt.Equals(DateTime.MinValue)) return double.NaN;
					return dt.Ticks/10000;
				}
				type = SliderValueType.TimeSpan ;
			}
			if(type == SliderValueType.TimeSpan) 
			{
				TimeSpan ts=StringToTimeSpan(val);
				if(ts.Equals(TimeSpan.MinValue)) return double.NaN;
				return ts.Ticks/10000;
			}
			return (double) StringToObject(val, SliderValueType.Double, false, afterInit);
		}

		private static double NumberToDouble(object val)
		{
			// Only the boxed numeric types listed here are recognised. Strings, dates and anything
			// else give NaN, which callers handle themselves.
			if(val is double) return (double) val;
			if(val is float) return (float) val;
			if(val is long) return (long) val;
			if(val is int) return (int) val;
			if(val is short) return (short) val;
			if(val is byte) return (byte) val;
			if(val is decimal) return decimal.ToDouble((decimal) val);
			return double.NaN;
		}
		#endregion //Conversion
		#region GetVals

		/// <summary>
		/// These return values cached by CalculateRenderValues. Before it runs, they hold field
		/// defaults: 0, null or "0%".
		/// </summary>
		internal double Get_Min {get {return this._min;}}
		internal double Get_Max {get {return this._max;}}
		internal double Get_Range {get {return this._range;}}

		internal double Get_Value1 {get {return this._val1;}}
		internal double Get_Value2 {get {return this._val2;}}

		internal double Get_Value1Percent {get {return this._val1Percent;}}
		internal double Get_Value2Percent {get {return this._val2Percent;}}

		internal string Get_Value1PercentString {get {return this._val1PercentString;}}
		internal string Get_Value2PercentString {get {return this._val2PercentString;}}

		internal string Get_Thumb1PercentString {get {return this._thumb1PercentString;}}
		internal string Get_Thumb2PercentString {get {return this._thumb2PercentString;}}
		internal double Get_FirstTick {get {return this._firstTick;}}
		internal double Get_LastTick {get {return this._lastTick;}}

		/// <summary>
		/// With no LargeChange set, the step is a tenth of the range, so a range of 0 to 100 gives
		/// 10. It depends on _min and _max, so it gives 0 before CalculateRenderValues has run.
		/// </summary>
		internal double Get_LargeChange { get { double d=this.LargeChangeAsDouble; return double.IsNaN(d) ? (this._max-this._min)/10 : d; } }

		/// <summary>
		/// With no SmallChange set, the step is a fiftieth of the range, so a range of 0 to 100
		/// gives 2.
		/// </summary>
		internal double Get_SmallChange { get { double d=this.SmallChangeAsDouble; return double.IsNaN(d) ? (this._max-this._min)/50 : d; } }
		
		internal string Get_ValueLabelFormatString {get {return this._valueLabelFormatString;}}
		internal string Get_ValueFormatString {get {return this._valueFormatString;}}

		internal bool Get_TwoValueLabels {get {return this._twoValueLabels;}}

		#endregion //GetVals

		/// <summary>
		/// Reuses one event-args object across calls. It is refilled with Initialize,
		/// FormatTickmarkLabel is raised, and the Label left on the object after any handlers have
		/// run is returned.
		/// </summary>
		internal string GetTickmarkLabel(object value, string label, double percent, int id, bool leftTop) 
		{
			if (this._labelFormatter == null)
				this._labelFormatter = new SliderFormatTickmarkLabelEventArgs();

			this._labelFormatter.Initialize(value, label, percent, id, leftTop);
			this.OnFormatTickmarkLabel(this._labelFormatter);
			return this._labelFormatter.Label;
		}

		#region ViewState
		/// <summary>
		/// Track the ViewState on sub Objects
		/// </summary>
		protected override object SaveAdditionalViewState()
		{
			// The slot order (plus, minus, thumb, secondary thumb, track, tickmarks, value label,
			// postback flags) must match LoadAdditionalViewState. Only sub-objects that already
			// exist are asked for state, and null is returned when none of them has any.
			bool dirty = false;
			object[] vss = new object[8];	

			// Check each sub property and call IStateManager.SaveViewState
			// only if the sub property already exist
			if (this._plusButton != null)
				if ( (vss[0] = ((IStateManager)this._plusButton).SaveViewState()) != null)
					dirty = true;
			if (this._minusButton != null)
				if ( (vss[1] = ((IStateManager)this._minusButton).SaveViewState()) != null)
					dirty = true;
			if (this._thumb1 != null)
				if ( (vss[2] = ((IStateManager)this._thumb1).SaveViewState()) != null)
					dirty = true;
			if (this._thumb2 != null)
				if ( (vss[3] = ((IStateManager)this._thumb2).SaveViewState()) != null)
					dirty = true;
			if (this._track != null)
				if ( (vss[4] = ((IStateManager)this._track).SaveViewState()) != null)
					dirty = true;
			if (this._tickmarks != null)
				if ( (vss[5] = ((IStateManager)this._tickmarks).SaveViewState()) != null)
					dirty = true;
			if (this._valueLabel != null)
				if ( (vss[6] = ((IStateManager)this._valueLabel).SaveViewState()) != null)
					dirty = true;
			if (this._autoPostBackFlags != null)
				if ( (vss[7] = ((IStateManager)this._autoPostBackFlags).SaveViewState()) != null)
					dirty = true;
			if (!dirty)
				return null;	//If the ViewState has not been modified,
			// , returns null regardless the other state

			// Save the ViewState
			return vss;
		}

		/// <summary>
		/// Load the ViewState on sub properties
		/// </summary>
		protected override void LoadAdditionalViewState(object savedState)
		{
			object[] vss = savedState as object[];
			// Anything other than an array of at least 8 slots is ignored. A non-null slot goes
			// through the getter, which creates the sub-object when needed.
			if (vss == null || vss.Length < 8)
				return;

			// Check each sub property and call IStateManager.LoadViewState
			// only if there is the property data
			if (vss[0] != null)
				((IStateManager)this.PlusButton).LoadViewState(vss[0]);
			if (vss[1] != null)
				((IStateManager)this.MinusButton).LoadViewState(vss[1]);
			if (vss[2] != null)
				((IStateManager)this.Thumb).LoadViewState(vss[2]);
			if (vss[3] != null)
				((IStateManager)this.SecondaryThumb).LoadViewState(vss[3]);
			if (vss[4] != null)
				((IStateManager)this.Track).LoadViewState(vss[4]);
			if (vss[5] != null)
				((IStateManager)this.Tickmarks).LoadViewState(vss[5]);
			if (vss[6] != null)
				((IStateManager)this.ValueLabel).LoadViewState(vss[6]);
			if (vss[7] != null)
				((IStateManager)this.AutoPostBackFlags).LoadViewState(vss[7]);
		}

		/// <summary>
		/// This needs to be overridden in case of complex properties
		/// so that the sub properties get tracked by the viewstate manager
		/// </summary>
		protected override void TrackViewState()
		{
			// Going through the getters creates all eight sub-objects, so each one is tracking
			// view state from this point on.
			base.TrackViewState();
			// Calls IStateManager.TrackViewState for each sub properties
			((IStateManager)this.PlusButton).TrackViewState();
			((IStateManager)this.MinusButton).TrackViewState();
			((IStateManager)this.Thumb).TrackViewState();
			((IStateManager)this.SecondaryThumb).TrackViewState();
			((IStateManager)this.Track).TrackViewState();
			((IStateManager)this.Tickmarks).TrackViewState();
			((IStateManager)this.ValueLabel).TrackViewState();
			((IStateManager)this.AutoPostBackFlags).TrackViewState();
		}

		#endregion //ViewState

		#region Events

		#region ValueChanged

		/// <summary>
		/// Occurs when a value of the slider is changed.
		/// </summary>
		[LocalizedDescription("LD_WebSlider_E_ValueChanged")]
		public event SliderValueChangedEventHandler ValueChanged
		{
			// Handlers are kept in the base Events list under a string key, which the raise method
			// below reads back.
			add { this.Events.AddHandler(WebSlider.ServerEvent_ValueChanged, value); }
			remove { this.Events.RemoveHandler(WebSlider.ServerEvent_ValueChanged, value); }
		}
		
		internal const string ServerEvent_ValueChanged		= "ValueChanged";

		/// <summary>
		/// Fires the OnValueChanged server side event.
		/// </summary>
		/// <param name="e">The <see cref="SliderValueChangedEventArgs"/> instance containing the event data.</param>
		protected internal virtual void OnValueChanged(SliderValueChangedEventArgs e)
		{
			// Looks up the delegate under the same key that add and remove use; if there is no
			// handler, nothing happens.
			SliderValueChangedEventHandler handler = this.Events[WebSlider.ServerEvent_ValueChanged] as SliderValueChangedEventHandler;

			if (handler != null) handler(this, e);
		}

		#endregion //ValueChanged

		#region FormatTickmarkLabel

		/// <summary>
		/// Occurs when a tickmark label text is about to be rendered.
		/// </summary>
		[LocalizedDescription("LD_WebSlider_E_FormatTickmarkLabel")]
		public event SliderFormatTickmarkLabelEventHandler FormatTickmarkLabel
		{
			add { this.Events.AddHandler(WebSlider.ServerEvent_FormatTickmarkLabel, value); }
			remove { this.Events.RemoveHandler(WebSlider.ServerEvent_FormatTickmarkLabel, value); }
		}
		
		internal const string ServerEvent_FormatTickmarkLabel		= "FormatTickmarkLabel";

		/// <summary>
		/// Fires the OnFormatTickmarkLabel server side event.
		/// </summary>
		/// <param name="e">The <see cref="SliderFormatTickmarkLabelEventArgs"/> instance containing the event data.</param>
		protected internal virtual void OnFormatTickmarkLabel(SliderFormatTickmarkLabelEventArgs e)
		{
			// Handlers may change the label on e; GetTickmarkLabel reads it back after this call.
			SliderFormatTickmarkLabelEventHandler handler = this.Events[WebSlider.ServerEvent_FormatTickmarkLabel] as SliderFormatTickmarkLabelEventHandler;

			if (handler != null) handler(this, e);
		}

		#endregion //FormatTickmarkLabel

		#endregion //Events

        #region BaseClass Properties

        #region Overidden

        /// <summary>
        /// Overridden.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            // _afterInit is set after base.OnInit. It gates the ValueType re-conversion, so type
            // changes made earlier leave stored strings untouched.
            base.OnInit(e);
            this._afterInit = true;
            if (this.Page != null && !this.DesignMode)
            {
                // Control state is requested only at run time, so the two values round-trip
                // through SaveControlState and LoadControlState.
                this.Page.RegisterRequiresControlState(this);
            }
        }

        /// <summary>
		/// Overridden
		/// </summary>
		/// <param name="savedState"></param>
        protected override void LoadControlState(object savedState)
		{
			// Expects the pair [value, secondary value] and skips any entry that isn't a double.
			// The restored numbers replace whatever was in the raw fields.
			object[] o = savedState as object[];
			if(o==null || o.Length<2) return;
			if(o[0] is double)
				this._value1 = (double) o[0];
			if(o[1] is double)
				this._value2 = (double) o[1];
		}

		/// <summary>
		/// Overridden
		/// </summary>
		/// <returns></returns>
        protected override object SaveControlState()
		{
			// Runs CalculateRenderValues first, so the saved numbers are the clamped values. _val2
			// is assigned only when the secondary value is enabled, so otherwise its last value, 0
			// on a new instance, is saved.
			this.CalculateRenderValues();
			return new object[] {this._val1, this._val2};
		}
        #endregion // Overidden

        #endregion
        #region Constants

        /// <summary>
        /// These defaults are shared by the property getters and their DefaultValue attributes.
        /// </summary>
        private const SliderThumbsInteractionMode DefaultThumbsInteractionMode = SliderThumbsInteractionMode.Free;
		private const SliderMarginClickAction DefaultMarginClickAction = SliderMarginClickAction.LargeChange;
		private const SliderMarginClickAction DefaultMarginDoubleClickAction = SliderMarginClickAction.MoveToEnd;
		private const SliderValueType DefaultValueType = SliderValueType.Double;
		private const SliderContentAlignment DefaultContentAlignment = SliderContentAlignment.TrackCenter;

		/// <summary>
		/// These are the keys under which the settings are kept in RunBot. Each must be distinct,
		/// and renaming one changes where that setting is stored.
		/// </summary>
		private const string LargeChangeID="S1";
		private const string SmallChangeID="S2";

		private const string MinValueID="S3";
		private const string MaxValueID="S4";

		private const string OrientationID="S5";
		private const string ValueTypeID="S6";

		private const string FirstTickmarkValueID="S7";
		private const string LastTickmarkValueID="S8";
		private const string ContentAlignmentID="S9";

		private const string EnableSecondaryValueID="SA";

		private const string SnapToSmallChangeID="SB";
		private const string ThumbsHolderCssClassID="SD";
		private const string ThumbsInteractionModeID="SE";
		private const string MarginClickActionID="SH";
		private const string MarginDoubleClickActionID="SK";
		private const string FocusableID="SL";

		private const string HoverCssClassID="SM";
		private const string FocusCssClassID="SN";
		private const string DisabledCssClassID="SO";

		private const string ShowPlusMinusButtonsID="SP";

		private const string EnsureRelativePositionOfContainerInIEID="SR";
		#endregion //Constants

		#region Variables
		/// <summary>
		/// Sub-objects are created by their getters. null means never touched, and the view-state
		/// and serialization checks rely on that.
		/// </summary>
		private SliderButton _plusButton;
		private SliderButton _minusButton;
		private SliderThumb _thumb1;
		private SliderThumb _thumb2;
		private SliderTrack _track;
		private SliderTickmarks _tickmarks;
		private SliderValueLabel _valueLabel;
		private SliderAutoPostBackFlags _autoPostBackFlags;

		private SliderFormatTickmarkLabelEventArgs _labelFormatter;

		/// <summary>
		/// Outputs of CalculateRenderValues: the effective bounds, the range, the clamped values,
		/// their percentages and the tickmark bounds.
		/// </summary>
		private double _min;
		private double _max;
		private double _range;
		private double _val1;
		private double _val2;
		private double _val1Percent;
		private double _val2Percent;
		private double _firstTick;
		private double _lastTick;
		/// <summary>
		/// Stops CalculateRenderValues from running more than once at run time.
		/// </summary>
		private bool _calculated=false;
		private string _valueLabelFormatString;
		private string _valueFormatString;
		private bool _twoValueLabels;
		/// <summary>
		/// Set in OnInit. It enables the ValueType re-conversion and is passed on to the conversion
		/// helpers.
		/// </summary>
		private bool _afterInit;
		/// <summary>
		/// Set by Focus.
		/// </summary>
		internal bool setFocus=false;
		/// <summary>
		/// Raw values, with NaN meaning unset. Setters and LoadControlState write them;
		/// CalculateRenderValues reads them.
		/// </summary>
		private double _value1=double.NaN;
		private double _value2=double.NaN;
		#endregion //Variables

	}

	#endregion //WebSlider
}
