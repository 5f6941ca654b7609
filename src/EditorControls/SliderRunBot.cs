/*
 * Serializes a WebSlider's settings and images into pipe-delimited client-only properties, and
 * reads the slider's posted client state back onto the server control. During rendering,
 * SaveClientProperties builds three strings, "prop", "css" and "img", and WriteStateCsses supplies
 * the state class part of "css". On postback, HandleOnInit keeps the raw "_i" form field,
 * HandleLoadPostData passes it to LoadAdditionalClientState, and that method applies values,
 * enabled flags and focus. Value changes are queued in EventList and only raised later by
 * RaisePostDataChangedEvent. AppStyleInfo lists the styling roles whose array positions the CSS
 * calls refer to by number.
 */
using System;
using System.Web.UI;
using System.Web;
using System.ComponentModel.Design;
using System.Drawing;
using Infragistics.Shared;
using System.Globalization;
using System.Text;
using System.Collections.Specialized;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.AppStyling;

namespace Infragistics.Web.UI.EditorControls
{
	// <exclude/>
	internal class SliderRunBot : RunBot
	{
		#region Private Members

		/// <summary>
		/// Set once in the constructor from an as-cast, so it is null if the control is not a
		/// WebSlider; every method below dereferences it without a check.
		/// </summary>
		private WebSlider _slider = null;

		#endregion Private Members

		#region Constants for Default Images/Alt Text

		/// <summary>
		/// Fallback file names, used whenever a thumb or button state URL is an empty string. The V
		/// or H variant is picked by the slider's orientation, and the name is passed through
		/// StyleBot.ResolveImageUrl.
		/// </summary>
		internal const string DefaultThumbHorizImage = "igsli_ThumbH.gif";
		internal const string DefaultThumbHoverHorizImage = "igsli_ThumbHoverH.gif";
		internal const string DefaultThumbPressedHorizImage = "igsli_ThumbPressH.gif"; 
		internal const string DefaultThumbFocusHorizImage = "igsli_ThumbFocusH.gif";        
		internal const string DefaultThumbDisabledHorizImage = "igsli_ThumbDisableH.gif"; 

		internal const string DefaultThumbVertImage = "igsli_ThumbV.gif"; 
		internal const string DefaultThumbHoverVertImage = "igsli_ThumbHoverV.gif";
		internal const string DefaultThumbPressedVertImage = "igsli_ThumbPressV.gif";
		internal const string DefaultThumbFocusVertImage = "igsli_ThumbFocusV.gif";
		internal const string DefaultThumbDisabledVertImage = "igsli_ThumbDisableV.gif";

		internal const string DefaultMinusHorizImage = "igsli_MinusH.gif";
		internal const string DefaultMinusHoverHorizImage = "igsli_MinusHoverH.gif";        
		internal const string DefaultMinusFocusHorizImage = "igsli_MinusFocusH.gif";          
		internal const string DefaultMinusPressedHorizImage = "igsli_MinusPressH.gif";         
		internal const string DefaultMinusDisabledHorizImage = "igsli_MinusDisableH.gif";      

		internal const string DefaultPlusHorizImage = "igsli_PlusH.gif"; 
		internal const string DefaultPlusHoverHorizImage = "igsli_PlusHoverH.gif";        
		internal const string DefaultPlusFocusHorizImage = "igsli_PlusFocusH.gif";          
		internal const string DefaultPlusPressedHorizImage = "igsli_PlusPressH.gif";         
		internal const string DefaultPlusDisabledHorizImage = "igsli_PlusDisableH.gif";      

		internal const string DefaultMinusVertImage = "igsli_MinusV.gif";          
		internal const string DefaultMinusHoverVertImage = "igsli_MinusHoverV.gif";        
		internal const string DefaultMinusFocusVertImage = "igsli_MinusFocusV.gif";          
		internal const string DefaultMinusPressedVertImage = "igsli_MinusPressV.gif";         
		internal const string DefaultMinusDisabledVertImage = "igsli_MinusDisableV.gif";     

		internal const string DefaultPlusVertImage = "igsli_PlusV.gif";           
		internal const string DefaultPlusHoverVertImage = "igsli_PlusHoverV.gif";        
		internal const string DefaultPlusFocusVertImage = "igsli_PlusFocusV.gif";          
		internal const string DefaultPlusPressedVertImage = "igsli_PlusPressV.gif";         
		internal const string DefaultPlusDisabledVertImage = "igsli_PlusDisableV.gif"; 

		internal const string DefaultThumbAlt = "Value Indicator";
		internal const string DefaultSecondaryThumbAlt = "Secondary Value Indicator";
		internal const string DefaultMinusAlt = "Decrement Value";
		internal const string DefaultPlusAlt = "Increment Value";

		private const string DefaultRoundedCornersHorizontalImage = "igsli_CornersH.gif"; 
		private const string DefaultRoundedFillHorizontalImage = "igsli_FillH.gif"; 
		private const string DefaultRoundedCornersVerticalImage = "igsli_CornersV.gif";
		private const string DefaultRoundedFillVerticalImage = "igsli_FillV.gif";

		#endregion //Constants for Default Images/Alt Text

		public SliderRunBot( IControlMain iControlMain )
			: base( iControlMain ) 
		{
			this._slider = iControlMain as WebSlider;
			
		}

		protected internal override void PopulateScriptDescriptor(ScriptBehaviorDescriptor descriptor)
		{
			base.PopulateScriptDescriptor(descriptor);

			// The client object is registered under the control's ClientID, and its type string
			// must name the client-side slider class loaded by the script added in
			// RegisterScripts.
			descriptor.Name = this.Control.ClientID;
			descriptor.Type = "Infragistics.Web.UI.WebSlider";
		
		}

		protected override void RegisterScripts(System.Collections.Generic.List<System.Web.UI.ScriptReference> scriptReferences)
		{
			scriptReferences.Add(ResolveScriptReference("Infragistics.Web.UI.EditorControls.WebSlider.js", "Infragistics.Web.UI.EditorControls.WebSlider.js_obf", "igSlider.js"));
		}

		// serialize client only properties
		protected override void SaveClientProperties()
		{
			// Runs before any Get_ member below is read.
			this._slider.CalculateRenderValues();
			bool isVert = this._slider.Orientation == System.Web.UI.WebControls.Orientation.Vertical;
            SliderTickmarks ticks = this._slider.Tickmarks;

			string url;
			var sb = new StringBuilder();
			// The header digits are concatenated with no separator, so the client reads them by
			// position and each appended value must be a single digit. gi is 2 when there is no
			// secondary value; otherwise it is the cast ThumbsInteractionMode.
			int gi = 2;
			if (this._slider.EnableSecondaryValue)
				gi = (int)this._slider.ThumbsInteractionMode; 
			sb.Append(gi.ToString(CultureInfo.InvariantCulture));
			sb.Append(((int)this._slider.Track.ClickAction).ToString(CultureInfo.InvariantCulture));
			sb.Append(((int)ticks.TickmarkClickAction).ToString(CultureInfo.InvariantCulture));
			sb.Append(((int)ticks.LabelClickAction).ToString(CultureInfo.InvariantCulture));
			sb.Append(((int)this._slider.MarginClickAction).ToString(CultureInfo.InvariantCulture));
			sb.Append(((int)this._slider.Track.DoubleClickAction).ToString(CultureInfo.InvariantCulture));
			sb.Append(((int)ticks.TickmarkDoubleClickAction).ToString(CultureInfo.InvariantCulture));
			sb.Append(((int)ticks.LabelDoubleClickAction).ToString(CultureInfo.InvariantCulture));
			sb.Append(((int)this._slider.MarginDoubleClickAction).ToString(CultureInfo.InvariantCulture));
			// Integer division groups label locations in threes. Locations 0–2 give 0, and 3–5
			// give 1, which is the same >= 3 range that gets a floating hover class further down.
			sb.Append(((int)this._slider.ValueLabel.Location / 3).ToString(CultureInfo.InvariantCulture));
			sb.Append(((int)this._slider.Orientation).ToString(CultureInfo.InvariantCulture));
			// After the header, the fields are split by '|' in this order: primary percent,
			// secondary percent, min, max, small change, large change, focus, three enabled flags,
			// alignment, option flags, range fill, the two format strings, then the optional date.
			sb.Append('|').Append(this._slider.Get_Value1Percent.ToString(CultureInfo.InvariantCulture));

			sb.Append('|').Append(this._slider.Get_Value2Percent.ToString(CultureInfo.InvariantCulture));

			sb.Append('|');

			sb.Append(this._slider.Get_Min.ToString(CultureInfo.InvariantCulture)).Append('|');
			sb.Append(this._slider.Get_Max.ToString(CultureInfo.InvariantCulture)).Append('|');
			sb.Append(this._slider.Get_SmallChange.ToString(CultureInfo.InvariantCulture)).Append('|');
			sb.Append(this._slider.Get_LargeChange.ToString(CultureInfo.InvariantCulture)).Append('|');
			// Three states: 0 means not focusable, 1 means focusable, and 2 means focusable with
			// setFocus set, which LoadAdditionalClientState does when the posted focus field is
			// "1".
			sb.Append(this._slider.Focusable ? (this._slider.setFocus ? '2' : '1') : '0').Append('|');
			// Three characters with no separators: primary thumb enabled, secondary thumb enabled,
			// then slider enabled.
			sb.Append(this._slider.Thumb.Enabled ? '1' : '0').Append(this._slider.SecondaryThumb.Enabled ? '1' : '0');
			sb.Append(this._slider.Enabled ? '1' : '0').Append('|');
			sb.Append((int)this._slider.ContentAlignment).Append("|");
			// A small bit set: 1 is snap-to-small-change and 2 is the IE7 positioning flag, so
			// both together write 3.
			int i = this._slider.SnapToSmallChange ? 1 : 0;
			if (this._slider.EnsureRelativePositionOfContainerInIE && UserAgent.IsIE7 && !UserAgent.IsIE8)
				i = i + 2;
			sb.Append(i.ToString(CultureInfo.InvariantCulture)).Append('|');
            // Written as '1' only when both conditions hold; Range fill mode without a secondary
            // value writes '0'.
            sb.Append(this._slider.Track.FillValueMode == SliderTrackFillValueMode.Range && this._slider.EnableSecondaryValue ? '1' : '0').Append('|');
            sb.Append(this._slider.Get_ValueFormatString).Append('|');
            sb.Append(this._slider.Get_ValueLabelFormatString).Append('|');

			// Get_Min is taken as milliseconds and multiplied into ticks. Parts are dash-separated
			// and the month is reduced by one to match JavaScript's zero-based months, so March 5
			// is written with month 2.
			if (this._slider.ValueType == SliderValueType.DateTime)
			{
				// write the type out and min so that it would be possible to construct 
				// date on the client.
				// 
                DateTime dt = new DateTime((long)this._slider.Get_Min * TimeSpan.TicksPerMillisecond);                
				sb.Append(dt.Year).Append('-').Append(dt.Month - 1).Append('-').Append(dt.Day)
					.Append('-').Append(dt.Hour).Append('-').Append(dt.Minute).Append('-').Append(dt.Second)
					.Append('-').Append(dt.Millisecond);
			}
			
			this.WriteClientOnlyProperty("prop", sb.ToString() );


			// The builder is reused for the next property by resetting its length rather than
			// allocating a new one.
			sb.Length = 0;
			// write explit css classes for dynamic floating label
			//
			if ((int)this._slider.ValueLabel.Location >= 3)
			{
				// Only floating label locations (3 and above) add this class. It comes ahead of
				// the state classes written next.
				sb.Append(StyleBot.GetCssClassAttribute(this._slider.ValueLabel.FloatHoverCssClass, 35));
			}

			this.WriteStateCsses(sb, StyleBot);

			if (sb.Length > 0)
			{
				this.WriteClientOnlyProperty("css", sb.ToString());
			}

			sb.Length = 0;
			// The image string starts with an empty field. Each image field is a resolved URL, and
			// empty state URLs are replaced by the orientation's default.
			sb.Append('|');

			SliderButton b;
			if (!this._slider.ShowPlusMinusButtons)
			{
				// Nine separators stand in for the button section, which is the same count the
				// shown-buttons branch emits (four for minus, five for plus), so the thumb fields
				// that follow keep their positions.
				sb.Append("|||||||||");
			}
			else
			{
				b = this._slider.MinusButton;
				url = b.HoverImageUrl;
				if (url.Length == 0)
				{
					url = isVert ? SliderRunBot.DefaultMinusHoverVertImage : SliderRunBot.DefaultMinusHoverHorizImage;
				}
				sb.Append(StyleBot.ResolveImageUrl(url, true)); // ok
				sb.Append('|');
				url = b.FocusImageUrl;
				if (url.Length == 0)
				{
					url = isVert ? SliderRunBot.DefaultMinusFocusVertImage : SliderRunBot.DefaultMinusFocusHorizImage;
				}
				sb.Append(StyleBot.ResolveImageUrl(url, true)); // ok
				sb.Append('|');
				url = b.PressedImageUrl;
				if (url.Length == 0)
				{
					url = isVert ? SliderRunBot.DefaultMinusPressedVertImage : SliderRunBot.DefaultMinusPressedHorizImage;
				}
				sb.Append(StyleBot.ResolveImageUrl(url, true)); // ok
				sb.Append('|');

				url = b.DisabledImageUrl;
				if (url.Length == 0)
				{
					url = isVert ? SliderRunBot.DefaultMinusDisabledVertImage : SliderRunBot.DefaultMinusDisabledHorizImage;
				}
				sb.Append(StyleBot.ResolveImageUrl(url, true)); // ok
				sb.Append('|');

				b = this._slider.PlusButton;
				// This extra separator leaves one empty field between the minus group and the plus
				// group.
				sb.Append('|');
				url = b.HoverImageUrl;
				if (url.Length == 0)
				{
					url = isVert ? SliderRunBot.DefaultPlusHoverVertImage : SliderRunBot.DefaultPlusHoverHorizImage;
				}
				sb.Append(StyleBot.ResolveImageUrl(url, true)); // ok
				sb.Append('|');
				url = b.FocusImageUrl;
				if (url.Length == 0)
				{
					url = isVert ? SliderRunBot.DefaultPlusFocusVertImage : SliderRunBot.DefaultPlusFocusHorizImage;
				}
				sb.Append(StyleBot.ResolveImageUrl(url, true)); // ok
				sb.Append('|');

				url = b.PressedImageUrl;
				if (url.Length == 0)
				{
					url = isVert ? SliderRunBot.DefaultPlusPressedVertImage : SliderRunBot.DefaultPlusPressedHorizImage;
				}
				sb.Append(StyleBot.ResolveImageUrl(url, true)); // ok
				sb.Append('|');

				url = b.DisabledImageUrl;
				if (url.Length == 0)
				{
					url = isVert ? SliderRunBot.DefaultPlusDisabledVertImage : SliderRunBot.DefaultPlusDisabledHorizImage;
				}
				sb.Append(StyleBot.ResolveImageUrl(url, true)); // ok
				sb.Append('|');
			}

			SliderThumb thm = this._slider.Thumb;

			// Thumb images are written only for a visible primary thumb. If it is hidden, the
			// string ends after the button section and no secondary thumb images are sent either.
			if ( thm.Visible )
			{
				sb.Append('|');
				url = thm.HoverImageUrl;
				if (url.Length == 0)
				{
					url = isVert ? SliderRunBot.DefaultThumbHoverVertImage : SliderRunBot.DefaultThumbHoverHorizImage;
				}
				sb.Append(StyleBot.ResolveImageUrl(url, true)); // ok
				sb.Append('|');
				url = thm.FocusImageUrl;
				if (url.Length == 0)
				{
					url = isVert ? SliderRunBot.DefaultThumbFocusVertImage : SliderRunBot.DefaultThumbFocusHorizImage;
				}
				sb.Append(StyleBot.ResolveImageUrl(url, true)); // ok
				sb.Append('|');
				url = thm.PressedImageUrl;
				if (url.Length == 0)
				{
					url = isVert ? SliderRunBot.DefaultThumbPressedVertImage : SliderRunBot.DefaultThumbPressedHorizImage;
				}
				sb.Append(StyleBot.ResolveImageUrl(url, true)); // ok
				sb.Append('|');
				url = thm.DisabledImageUrl;
				if (url.Length == 0)
				{
					url = isVert ? SliderRunBot.DefaultThumbDisabledVertImage : SliderRunBot.DefaultThumbDisabledHorizImage;
				}
				sb.Append(StyleBot.ResolveImageUrl(url, true)); // ok
				sb.Append('|');

				if (this._slider.EnableSecondaryValue)
				{
					// The secondary thumb falls back to the same default images as the primary
					// thumb, and its last URL is not followed by a separator.
					thm = this._slider.SecondaryThumb;

					sb.Append('|');
					url = thm.HoverImageUrl;
					if (url.Length == 0)
					{
						url = isVert ? SliderRunBot.DefaultThumbHoverVertImage : SliderRunBot.DefaultThumbHoverHorizImage;
					}
					sb.Append(StyleBot.ResolveImageUrl(url, true)); // ok
					sb.Append('|');
					url = thm.FocusImageUrl;
					if (url.Length == 0)
					{
						url = isVert ? SliderRunBot.DefaultThumbFocusVertImage : SliderRunBot.DefaultThumbFocusHorizImage;
					}
					sb.Append(StyleBot.ResolveImageUrl(url, true)); // ok
					sb.Append('|');
					url = thm.PressedImageUrl;
					if (url.Length == 0)
					{
						url = isVert ? SliderRunBot.DefaultThumbPressedVertImage : SliderRunBot.DefaultThumbPressedHorizImage;
					}
					sb.Append(StyleBot.ResolveImageUrl(url, true)); // ok
					sb.Append('|');
					url = thm.DisabledImageUrl;
					if (url.Length == 0)
					{
						url = isVert ? SliderRunBot.DefaultThumbDisabledVertImage : SliderRunBot.DefaultThumbDisabledHorizImage;
					}
					sb.Append(StyleBot.ResolveImageUrl(url, true)); // ok

				}

			}

			this.WriteClientOnlyProperty( "img", sb.ToString() );

			// The base is called last, after the three slider properties have been written.
			base.SaveClientProperties();
		}

		/// <summary>
		/// Appends "|key|class" pairs: keys 1, 2 and 4 are the control's focus, hover and disabled
		/// classes, and 6, 7 and 9 are the same states for the track. The numbers passed to
		/// GetCssClassAttribute match positions in the AppStyleInfo role array.
		/// </summary>
		internal void WriteStateCsses(StringBuilder str, StyleBot resolver)
		{
			// write a list of classes that are applicable for the different
			// states that the slider can have
			//
			// write focus css class            
			str.Append("|1|").Append(resolver.GetCssClassAttribute(this._slider.FocusCssClass, 44));

			// write hover css class            
			str.Append("|2|").Append(resolver.GetCssClassAttribute(this._slider.HoverCssClass, 45));

			// write disabled css class
			str.Append("|4|").Append(resolver.GetCssClassAttribute(this._slider.DisabledCssClass, 46));

			// write track state css classes
			//
			SliderTrack trk = this._slider.Track;

			str.Append("|6|")
				.Append(resolver.GetCssClassAttribute(trk.CssClasses.FocusCssClass, 47));

			str.Append("|7|")
				.Append(resolver.GetCssClassAttribute(trk.CssClasses.HoverCssClass, 48));

			str.Append("|9|")
				.Append(resolver.GetCssClassAttribute(trk.CssClasses.DisabledCssClass, 49));

		}

		#region Data Loading
		

		public override void HandleOnInit(HttpContext context)
		{
			base.HandleOnInit( context );
			// The posted field is named after the ClientID plus "_i". It is only read when a
			// context, a request and a page are all present; otherwise _clientData stays null.
			if (context != null && context.Request != null &&  this.Control.Page != null)
				_clientData = context.Request.Form[ Control.ClientID + "_i"];
		}

		/// <summary>
		/// Raw posted client state: null means there is nothing to apply. It is cleared once
		/// LoadAdditionalClientState accepts it.
		/// </summary>
		string _clientData;

		//Overrided HandleLoadPostData, added method to be used to Load Client
		//Data before derived controls can run save and load methods
		protected internal override bool HandleLoadPostData(string postDataKey,
														   NameValueCollection postCollection)
		{
			// Reports a change whenever client data is present, even if every posted value matches
			// the server.
			bool changed = base.HandleLoadPostData(postDataKey, postCollection);
			if (_clientData != null)
			{
				this.LoadAdditionalClientState(_clientData);
				return true;
			}
			return changed;
		}
		protected override void LoadAdditionalClientState(object state)
		{
			string state1 = state is string ? (string)state : null;

			// Non-string state or strings shorter than three characters are ignored; in that case
			// _clientData is not cleared.
			if (state1 == null || state1.Length < 3)
				return;
			
			// Resetting it so we don't reset it again as a result of HandleLoadPostData being called twice.
			// 
			_clientData = null;

			// Posted fields in order: primary value, secondary value, slider enabled, primary
			// thumb enabled, secondary thumb enabled, focus. Every field after the first is
			// guarded by a length check.
			string[] strarray = state1.Split( new char[] { '|' } );
			// record the ValueChanged client-side event fired

			//Doubles truncated on the client by ToString() may not equal the server value.
			//The server value is treated as the source of truth unless the client value
			//differs from it by more than a small relative tolerance.
			double realServiceVal = _slider.ValueAsDouble;
			// A NaN result is treated as unparseable, and the server value is then left as it is.
			double clientDataAsDouble = WebSlider.ObjectToDouble(strarray[0], SliderValueType.Double, true);


			if (clientDataAsDouble != realServiceVal &&
				!double.IsNaN(clientDataAsDouble))
			{
				// The band is ±1e-14 of the server value, and the factors swap for negatives so
				// that lower stays below upper. For server 100, a client 100.5 is outside and is
				// applied, while 100.0000000000005 is inside and ignored. For server 0 both bounds
				// are 0, so any nonzero client value counts.
				double lowerBound = realServiceVal * ((realServiceVal < 0) ? 1.00000000000001 : 0.99999999999999);
				double upperBound = realServiceVal * ((realServiceVal < 0) ? 0.99999999999999 : 1.00000000000001);
				if (clientDataAsDouble > upperBound ||
					clientDataAsDouble < lowerBound)
				{
					// we have to use the same exact name as used in the page event for it to work.
					//
					this.EventList.Add(new Pair("ValueChanged", new SliderValueChangedEventArgs(clientDataAsDouble, realServiceVal, false)));
					// The value is updated now, so by the time RaisePostDataChangedEvent runs,
					// handlers see the control already holding the client value.
					_slider.ValueAsDouble = clientDataAsDouble;
				}
			}

			// deal with secondary value
			//
            if (strarray.Length > 1 && this._slider.EnableSecondaryValue)
			{
				realServiceVal = _slider.SecondaryValueAsDouble;
				clientDataAsDouble = WebSlider.ObjectToDouble(strarray[1], SliderValueType.Double, true);

                if (clientDataAsDouble != realServiceVal && !double.IsNaN(clientDataAsDouble))
                {
                    double lowerBound = realServiceVal * ((realServiceVal < 0) ? 1.00000000000001 : 0.99999999999999);
                    double upperBound = realServiceVal * ((realServiceVal < 0) ? 0.99999999999999 : 1.00000000000001);
                    if (clientDataAsDouble > upperBound || clientDataAsDouble < lowerBound)
				{
                        this.EventList.Add(new Pair("ValueChanged", new SliderValueChangedEventArgs(clientDataAsDouble, realServiceVal, true)));
						_slider.SecondaryValueAsDouble = clientDataAsDouble;
				}
			}
            }

			// deal with enabled
			//
			if (strarray.Length > 2 && strarray[2].Equals("1") != _slider.Enabled)
				_slider.Enabled = !_slider.Enabled;

			// deal with primary thumb enabled
			//
			if (strarray.Length > 3 && strarray[3].Equals("1") != _slider.Thumb.Enabled)
				_slider.Thumb.Enabled = !_slider.Thumb.Enabled;

			// Unlike the secondary value, this flag is applied whether or not EnableSecondaryValue
			// is set.
			if (strarray.Length > 4 && strarray[4].Equals("1") != _slider.SecondaryThumb.Enabled)
				_slider.SecondaryThumb.Enabled = !_slider.SecondaryThumb.Enabled;

			// save focus info
			//
			if (strarray.Length > 5 && strarray[5].Equals("1"))
				_slider.setFocus = true;


		}

		/// <summary>
		/// Raises OnValueChanged once per queued entry in queue order, so a primary change fires
		/// before a secondary one. Entries with any other name are skipped.
		/// </summary>
		protected override void RaisePostDataChangedEvent()
		{
			foreach(Pair pair in EventList)
			{
				string eventName = pair.First as string;
				if (eventName != null && eventName.Equals("ValueChanged"))
					this._slider.OnValueChanged(pair.Second as SliderValueChangedEventArgs);
			}
		}
		protected override bool DeferLoadPostDataProcessing
		{
			get { return false; }
		}
		#endregion Data Loading

		
		protected override AppStyleInfo AppStyleInfo()
		{
			// Array positions are significant: index 35 is ValueLabelFloatHover and indexes 44–49
			// are Focus through TrackDisabled, the same numbers used in SaveClientProperties and
			// WriteStateCsses. Inserting or reordering roles before them moves those positions.
			RoleInfo[] roles = new RoleInfo[] {
				new RoleInfo("Control", 0, null, 0),

				new RoleInfo("TrackH", -1, null, 0),
				new RoleInfo("TrackValueH", -1, null, 0),
				new RoleInfo("TrackValue2H", -1, null, 0),
				new RoleInfo("TrackV", -1, null, 0),
				new RoleInfo("TrackValueV", -1, null, 0),
				new RoleInfo("TrackValue2V", -1, null, 0),

				new RoleInfo("MarginH", -1, null, 0),
				new RoleInfo("LabelsHolderH", -1, null, 0),
				new RoleInfo("LabelT", -1, null, 0),
				new RoleInfo("LabelB", -1, null, 0),
				new RoleInfo("LabelEdgeH", -1, null, 0),
				new RoleInfo("TicksHolderT", -1, null, 0),
				new RoleInfo("TickMajorT", -1, null, 0),
				new RoleInfo("TickMinorT", -1, null, 0),
				new RoleInfo("TickLastT", -1, null, 0),
				new RoleInfo("TicksHolderB", -1, null, 0),
				new RoleInfo("TickMajorB", -1, null, 0),
				new RoleInfo("TickMinorB", -1, null, 0),
				new RoleInfo("TickLastB", -1, null, 0),

				new RoleInfo("MarginV", -1, null, 0),
				new RoleInfo("LabelsHolderV", -1, null, 0),
				new RoleInfo("LabelL", -1, null, 0),
				new RoleInfo("LabelR", -1, null, 0),
				new RoleInfo("LabelEdgeV", -1, null, 0),
				new RoleInfo("TicksHolderL", -1, null, 0),
				new RoleInfo("TickMajorL", -1, null, 0),
				new RoleInfo("TickMinorL", -1, null, 0),
				new RoleInfo("TickLastL", -1, null, 0),
				new RoleInfo("TicksHolderR", -1, null, 0),
				new RoleInfo("TickMajorR", -1, null, 0),
				new RoleInfo("TickMinorR", -1, null, 0),
				new RoleInfo("TickLastR", -1, null, 0),

				new RoleInfo("Button", -1, null, 0),

				new RoleInfo("ValueLabel", -1, null, 0),
				new RoleInfo("ValueLabelFloatHover", -1, null, 10),
				
				new RoleInfo("ThumbsHolderH", -1, null, 0),
				new RoleInfo("ThumbH", -1, null, 0),
				new RoleInfo("ValueLabelFloatT", -1, null, 1),
				new RoleInfo("ValueLabelFloatB", -1, null, 1),
				
				new RoleInfo("ThumbsHolderV", -1, null, 0),
				new RoleInfo("ThumbV", -1, null, 0),
				new RoleInfo("ValueLabelFloatL", -1, null, 1),
				new RoleInfo("ValueLabelFloatR", -1, null, 1),
				
				new RoleInfo("Focus", -1, null, 5),
				new RoleInfo("Hover", -1, null, 10),
				new RoleInfo("Disabled", -1, null, 1),
				new RoleInfo("TrackFocus", -1, null, 5),
				new RoleInfo("TrackHover", -1, null, 10),
				new RoleInfo("TrackDisabled", -1, null, 1),
				
				new RoleInfo("TrackEdgeL", -1, null, 0),
				new RoleInfo("TrackEdgeR", -1, null, 0),
				new RoleInfo("TrackEdgeT", -1, null, 0),
				new RoleInfo("TrackEdgeB", -1, null, 0),
				
				new RoleInfo("TrackValueEdgeL", -1, null, 1),
				new RoleInfo("TrackValueEdgeB", -1, null, 1),

				new RoleInfo("TrackValue2EdgeL", -1, null, 5),
				new RoleInfo("TrackValue2EdgeB", -1, null, 5),
			};

			// The "igsli_" prefix is the same one used by the default image file names above.
			AppStyleInfo info = new AppStyleInfo("WebSlider", "ig_slider.css", "igsli_", roles);
			return info;
		}
	}
	
}
