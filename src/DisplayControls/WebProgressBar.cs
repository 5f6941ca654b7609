using System;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Specialized;
using Infragistics.Web.UI.Framework;
using System.ComponentModel;
using System.Web.UI;
using System.Drawing;
using System.Web.UI.WebControls;
using System.Globalization;
using Infragistics.Web.UI.EditorControls;

namespace Infragistics.Web.UI.DisplayControls
{
    /// <summary>
    /// A class to represent the full ASP.NET Web Progress Bar.
    /// </summary>

    [Designer( "Infragistics.Web.UI.Design.WebProgressBarDesigner,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb" )]
    [UltraLicense( "WebProgressBar" )]
    [LicenseProvider( typeof( UltraLicenseProvider ) )]
	[ToolboxBitmap( typeof(WebProgressBar), "WebProgressBar.png" )]
	[ParseChildren(true), PersistChildren(false)]
    public class WebProgressBar : ControlMain
    {

        #region Member Variables and Constants
       
        /// <summary>
        /// Tokens are words representing values that will be populated into a formatted string.
        /// </summary>
        private ListDictionary _tokens = new ListDictionary();




        /// <summary>
        /// Constructs an instance of the WebProgressBar class.
        /// </summary>
        public WebProgressBar()
        {

            // Each localized token name in braces is mapped to a string.Format index. Format
            // passes its values in the same order: value, percent, remaining, percent remaining,
            // min, max.
            this._tokens.Add( "{" + SR.GetString( "LD_ProgressValue" ) + "}", "{0}" );
            this._tokens.Add( "{" + SR.GetString( "LD_PercentProgress" ) + "}", "{1}" );
            this._tokens.Add( "{" + SR.GetString( "LD_RemainingProgress" ) + "}", "{2}" );
            this._tokens.Add( "{" + SR.GetString( "LD_PercentageRemaining" ) + "}", "{3}" );
            this._tokens.Add( "{" + SR.GetString( "LD_Min" ) + "}", "{4}" );
            this._tokens.Add( "{" + SR.GetString( "LD_Max" ) + "}", "{5}" );

            // Set in the constructor so the values match the DefaultValue attributes on Height and
            // Width.
            this.Height = Unit.Pixel( 30 );
            this.Width = Unit.Pixel( 100 );
            this.Orientation = Orientation.Horizontal;
        }

        #endregion //Constructors




        #region Public Properties returning Sizes, Units, or Colors

               
        /// <summary>
        /// Gets/sets the Orientation in which the bar will display.
        /// </summary>
        [LocalizedCategory("LC_Layout")]
		[LocalizedDescription("LD_P_Orientation")]
        [DefaultValue(Orientation.Horizontal)]
		public Orientation Orientation
        {
            get
            {
				// For some reason the RunBot.GetValue doesn't know how to convert the value
				// to an enum value when calling with the default overload
				// so we'll handle casting ourselves.
				//
                return ( Orientation )this.RunBot.GetValue( 1, ( object )Orientation.Horizontal );
            }
            set
            {
                this.RunBot.SetValue( 1, value );
            }
        }


        /// <summary>
        /// Gets/sets the FillDirection in which the ProgressBar will display.
        /// </summary>
        [LocalizedDescription("LD_P_FillDirection")]
        [LocalizedCategory("LC_Layout")]
        [DefaultValue(ProgressBarFillDirection.FromLeftOrTop)]
		public ProgressBarFillDirection FillDirection
        {
            get
            {
				// For some reason the RunBot.GetValue doesn't know how to convert the value
				// to an enum value when calling with the default overload
				// so we'll handle casting ourselves.
				//
				return ( ProgressBarFillDirection )this.RunBot.GetValue( 2, ( object )ProgressBarFillDirection.FromLeftOrTop );
            }
            set
            {
                this.RunBot.SetValue( 2, value );
            }
        }


        /// <summary>
        /// Gets/sets the string which will be translated into the text and formatted to use the tokens listed in the class.
        /// </summary>
        [LocalizedDescription("LD_P_LabelFormatString")]
        [LocalizedCategory("LC_Label")]
        [DefaultValue("{1}%")]
        public string LabelFormatString
        {
            get
            {
                return this.RunBot.GetValue(3, "{1}%" );
            }
            set
            {
                this.RunBot.SetValue(3, value);
                // The tokenized copy is stored next to the raw string. The getters, however,
                // re-tokenize slot 3 on every read.
                this.RunBot.SetValue(4, TokenizeFormatString(value));
            }
        }

        [Browsable(false)]
        public string FormattedLabel
        {
            get
            {
                string label = Format( this.TokenizedLabelFormatString );
                return label;
            }
        }

        /// <summary>
        /// Gets the string which LabelFormatString translates into with tokens switched from "{LDProgressValue}" to "{0}".
        /// </summary>
        [DefaultValue("{1}%")]
        [Browsable(false)]
        private string TokenizedLabelFormatString
        {
            get
            {
                return TokenizeFormatString(this.RunBot.GetValue(3, "{1}%")); 
            }
        }

        /// <summary>
        /// Takes in a tokenized format string and returns it with formatted values.
        /// </summary>
        /// <param name="tokenizedFormatString">The string to use to populate with formatted values.</param>
        /// <returns>A returned string with the formatted values populated.</returns>
        protected string Format(string tokenizedFormatString)
        {
            string formattedLabel = tokenizedFormatString;

            double max = (double)this.Maximum;
            double min = (double)this.Minimum;

            double actualValue = this.FixedValue;

            // The value is clamped first, then scaled to a percentage and truncated. For example,
            // min 0, max 200 and value 50 give 25; with max equal to min the double division gives
            // NaN or infinity before the int cast.
            int percentComplete = ( int )(100 * (actualValue - min) / (max - min));

            double remaining = max - actualValue;

            // Derived from the truncated percentage, so the two always add up to 100. For example,
            // 33 complete gives 67 remaining.
            int percentRemaining = 100 - percentComplete;

            formattedLabel = string.Format( CultureInfo.CurrentCulture, 
                                            formattedLabel,
                                            actualValue,
                                            percentComplete,
                                            remaining,
                                            percentRemaining,
                                            min,
                                            max );
            return formattedLabel;
        }

        /// <summary>
        /// Replaces the named tokens with their positional placeholders, e.g. with "{0}".
        /// </summary>
        /// <param name="originalFormatString">The original string to tokenize.</param>
        /// <returns>A formatted string with tokens inserted.</returns>
        private string TokenizeFormatString(string originalFormatString)
        {
            string returnString = originalFormatString;

            foreach ( DictionaryEntry entry in this._tokens )
            {
                // Each key is used as a regex pattern, and the braces and localized text are not
                // escaped. Matching ignores case.
                Regex replacer = new Regex( entry.Key.ToString( ), RegexOptions.IgnoreCase );
                returnString = replacer.Replace( returnString, entry.Value.ToString() );

            }
            return returnString;
        }

        /// <summary>
        /// Gets/sets the ToolTip to show up when moused over a ProgressBar control.
        /// </summary>
        [LocalizedCategory("LC_Label")]
        [LocalizedDescription("LC_ToolTip")]
        [DefaultValue("{1}%")]
        public override string ToolTip
        {
            get
            {
                return this.RunBot.GetValue(14, "{1}%" );
            }
            set
            {
                this.RunBot.SetValue( 14, value );
                this.RunBot.SetValue( 15, TokenizeFormatString( value ) );
            }
        }

        [Browsable(false)]
        private string TokenizedTooltipFormatString
        {
            get
            {
                // The raw tooltip is read with an empty default here, while the ToolTip getter
                // defaults to "{1}%".
                return this.TokenizeFormatString( this.RunBot.GetValue( 14, "" ) );
            }
        }

        [Browsable(false)]
        public string FormattedTooltip
        {
            get
            {
                return this.Format( this.TokenizedTooltipFormatString );
            }
        }

        /// <summary>
        /// Gets/sets the anchor for where to position the label inside of the progress bar.
        /// </summary>
        [LocalizedCategory("LC_Label")]
        [LocalizedDescription("LD_P_InnerLabelAlignment")]
        [DefaultValue(ProgressBarLabelAlignment.LeftOrTop)]
		public ProgressBarLabelAlignment LabelAlignment
        {
            get
            {
                return ( ProgressBarLabelAlignment )this.RunBot.GetValue( 5, ( object )ProgressBarLabelAlignment.LeftOrTop );
            }
            set
            {
                this.RunBot.SetValue( 5, value );
            }
        }
        


        /// <summary>
        /// Gets/sets the current value that the object is currently keeping track of.
        /// </summary>
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_P_Value")]
        [DefaultValue(0.0)]
        public double Value
        {
            get
            {
                return ( double )this.RunBot.GetValue( 6, 0.0 );
            }
            set
            {
                this.RunBot.SetValue( 6, value );
            }
        }

        internal double FixedValue
        {
            get
            {
                double val = this.Value;
                // Keeps the value within [Minimum, Maximum]. For example, with range 0–100, -5
                // becomes 0 and 130 becomes 100.
                return Math.Max( this.Minimum, Math.Min( this.Maximum, val) );
            }
        }


        /// <summary>
        /// Gets/sets the minimum value that the object can track up to.
        /// </summary>
        [LocalizedDescription("LD_P_Minimum")]
        [LocalizedCategory("LC_Data")]
        [DefaultValue(0.0)]
        public double Minimum
        {
            get
            {
                return ( double )this.RunBot.GetValue(7, 0.0 );
            }
            set
            {
                this.RunBot.SetValue( 7, value );
            }
        }


        /// <summary>
        /// Gets/sets the maximum value that the object can track up to.
        /// </summary>
        [LocalizedDescription("LD_P_Maximum")]
        [LocalizedCategory("LC_Data")]
        [DefaultValue(100.0)]
        public double Maximum
        {
            get
            {
                return ( double )this.RunBot.GetValue( 8, 100.0 );
            }
            set
            {
                this.RunBot.SetValue( 8, value );
            }
        }


        /// <summary>
        /// Gets/sets the height of the control that will be displayed.
        /// </summary>
        [LocalizedCategory("LC_Layout")]
        [LocalizedDescription("LD_P_Height")]
        [DefaultValue(typeof(Unit), "30")]
        public override Unit Height
        {
            get
            {
                return base.Height;
            }
            set
            {
                base.Height = value;
            }
        }


        /// <summary>
        /// Gets/sets the width of the control that will be displayed.
        /// </summary>
        [LocalizedCategory("LC_Layout")]
        [LocalizedDescription("LD_P_Width")]
        [DefaultValue(typeof(Unit), "100")]
        public override Unit Width
        {
            get
            {
                return base.Width;
            }
            set
            {
                base.Width = value;
            }
        }


        /// <summary>
        /// Gets/sets the Snapping Interval, uses Unit rather than a double because you can only Snap in
        /// as large of units as there are pixels, and you cannot snap to partial pixels even if Value tracks them.
        /// </summary>
        [LocalizedDescription("LD_P_SnapInterval")]
        [LocalizedCategory("LC_Data")]
        [DefaultValue(typeof(System.Web.UI.WebControls.Unit), "0")]
        public Unit SnapInterval
        {
            get
            {
                return ( Unit )this.RunBot.GetValue( 9, ( object )Unit.Parse( "0px", CultureInfo.CurrentCulture ) );
            }
            set
            {
                this.RunBot.SetValue( 9, value );
            }
        }




        /// <summary>
        /// Gets/sets how the fill will be shown in the progress bar.
        /// </summary>
        [LocalizedCategory("LC_Layout")]
		[DefaultValue( ProgressBarFillMode.Expose )]
        [LocalizedDescription("LD_P_FillMode")]
		public ProgressBarFillMode FillMode
        {
            get
            {
				return ( ProgressBarFillMode )this.RunBot.GetValue( 10, ( object )ProgressBarFillMode.Expose );
            }
            set
            {
                this.RunBot.SetValue( 10, value );
            }
        }


        /// <summary>
        /// Gets/sets the number of pixels needed to change since last request in order to fire an Ajax request when the animation is over. Default is 5.
        /// </summary>
        [LocalizedCategory("LC_Animation")]
        [LocalizedDescription("LD_P_AnimationThreshold")]
        [DefaultValue(5.0)]
        public double AnimationThreshold
        {
            get
            {
                // The stored value is truncated to an int, so 5.7 reads back as 5.
                return ( int )this.RunBot.GetValue( 11, 5.0 );
            }
            set
            {
                this.RunBot.SetValue( 11, value );
            }
        }

        [LocalizedDescription("LD_P_AnimationType")]
        [LocalizedCategory("LC_Animation")]
		[DefaultValue( AnimationEquationType.EaseIn )]
        public AnimationEquationType AnimationType
        {
            get
            {
                return ( AnimationEquationType )this.RunBot.GetValue( 12, ( object )AnimationEquationType.EaseIn );
            }
            set
            {
                this.RunBot.SetValue( 12, value );
            }
        }

        /// <summary>
        /// Gets/sets the animation duration.
        /// </summary>
        [LocalizedDescription("LD_P_AnimationDuration")]
        [LocalizedCategory("LC_Animation")]
        [DefaultValue(200)]
        public int AnimationDuration
        {
            get
            {
                return (int)this.RunBot.GetValue( 13, 200 );
            }
            set
            {
                this.RunBot.SetValue( 13, value );
            }
        }
        #endregion

        /// <summary>
        /// Client-side events.
        /// </summary>
        [LocalizedCategory( "LC_Behavior" ), LocalizedDescription( "LD_ClientEvents" )]
        [TypeConverter( typeof( ExpandableObjectConverter ) )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ProgressBarClientEvents ClientEvents
        {
            get
            {
                return ( ProgressBarClientEvents )this.GetClientEventsObject();
            }
        }

        protected override ClientEventsBase CreateClientEvents()
        {
            return new ProgressBarClientEvents( this, this.IsTrackingViewState );
        }




        /// <summary>
        /// Overridden. Instantiates the appropriate Run Bot for this control type.
        /// </summary>
        /// <returns>A ProgressBarBot object.</returns>
        protected override RunBot CreateRunBot( )
        {
            return new ProgressBarBot( this );
        }

        protected override Infragistics.Web.UI.Framework.RendererBase CreateRenderer()
        {
            return new ProgressBarRenderer();
        }

    }

}
