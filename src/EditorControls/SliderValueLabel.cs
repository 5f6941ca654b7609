using System;
using System.ComponentModel;
using System.Text;
using Infragistics.Web.UI.Framework;
using System.Web.UI;
using System.ComponentModel.Design.Serialization;

namespace Infragistics.Web.UI.EditorControls
{
	#region SliderValueLabel Class
	/// <summary>
	/// Represents the settings of the value label of a slider, such as its css classes, format and location.
	/// </summary>
	public class SliderValueLabel : ObjectBase
	{
		internal SliderValueLabel( bool trackViewState ) : base( trackViewState ) { }

		/// <summary>
		/// These one-letter keys identify each setting in the saved state, so a key must stay
		/// unique within this class and keep its value, or state saved under the old key is no
		/// longer read back.
		/// </summary>
		private const string CssClassID = "A";
		private const string FormatID = "B";
		private const string LocationID = "C";
		private const string FloatHoverCssClassID = "D";
		private const string FloatCssClassID = "E";
		/// <summary>
		/// Hidden is both the getter's fallback and the value IsEmpty treats as unset, so changing
		/// this default without changing IsEmpty makes a fresh label report data.
		/// </summary>
		private const SliderValueLabelLocation DefaultLocation = SliderValueLabelLocation.Hidden;
		/// <summary>
		/// Specifies the css class that is applied to the value label.
		/// </summary>		
		[LocalizedDescription( "LD_SliderValueLabel_P_CssClass" )]
		[NotifyParentProperty( true )]
		[DefaultValue( "" )]
		public string CssClass
		{
			get { return GetValue( CssClassID, string.Empty); }
			set { SetValue( CssClassID, value ); }
		}

		/// <summary>
		/// Specifies the css class that is applied to the floating value label.
		/// </summary>
		[LocalizedDescription( "LD_SliderValueLabel_P_FloatCssClass" )]
		[NotifyParentProperty( true ) ]
		[DefaultValue( "" )]
		public string FloatCssClass
		{
			get { return GetValue( FloatCssClassID, string.Empty); }
			set { SetValue( FloatCssClassID, value ); }
		}
		
		/// <summary>
		/// Specifies the css class that is applied to the floating value label when it is hovered.
		/// </summary>
		[LocalizedDescription( "LD_SliderValueLabel_P_FloatHoverCssClass" )]
		[NotifyParentProperty(true)]
		[DefaultValue( "" )]
		public string FloatHoverCssClass
		{
			get { return GetValue( FloatHoverCssClassID, string.Empty); }
			set { SetValue( FloatHoverCssClassID, value ); }
		}

		/// <summary>
		/// Specifies a formatting string for the value label.
		/// </summary>
		[DefaultValue( "" )]
		[LocalizedDescription( "LD_SliderValueLabel_P_Format" )]
		[NotifyParentProperty(true)]
		[Localizable(true)]
		public string Format
		{
			get { return GetValue( FormatID , string.Empty ); }
			set { SetValue( FormatID , value ); }
		}

		/// <summary>
		/// Specifies where the value label is displayed.
		/// </summary>
		[DefaultValue( DefaultLocation )]
		[LocalizedDescription( "LD_SliderValueLabel_P_Location" )]
		[NotifyParentProperty( true )]
		public SliderValueLabelLocation Location
		{
			// The location is stored as an int and cast back on read, so renumbering
			// SliderValueLabelLocation members changes how saved values are read.
			get { return (SliderValueLabelLocation)GetValue( LocationID , (int)DefaultLocation ); }
			set { SetValue( LocationID , (int)value ); }
		}

		/// <summary>
		/// Returns a Boolean value that indicates whether the object is considered to have data.
		/// </summary>
		public override bool IsEmpty
		{
			get
			{
				if ( !this.IsDataPossible )
					return true;

				// Each setting is checked against its own getter's default. A setting added to
				// this class must also be added here, or a label that sets only that setting
				// reports itself empty.
				return CssClass.Length == 0 && 
					Format.Length == 0 &&
					FloatCssClass.Length == 0 &&
					FloatHoverCssClass.Length == 0 &&
					Location == SliderValueLabelLocation.Hidden;
			}
		}

		public override string ToString()
		{
			if (this.IsEmpty)
				return string.Empty;

			// If the resource lookup gives null or an empty string, the fixed English text below
			// is returned instead.
			string text = SR.GetString( "LD_HasData" );
			if ( text != null && text.Length != 0 )
				return text;

			return "(Has Data)";
		}
	}

	#endregion //SliderValueLabel Class
}
