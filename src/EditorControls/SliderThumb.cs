using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI;

namespace Infragistics.Web.UI.EditorControls
{
	/// <summary>
	/// The WebSlider control's value-indicator.
	/// </summary>
	public class SliderThumb : SliderButton
	{
		/// <summary>
		/// The key under which Enabled is kept through GetValue and SetValue.
		/// </summary>
		private const string EnabledID = "A2";

		internal SliderThumb( bool trackViewState )
			: base( trackViewState )
		{
		}

		/// <summary>
		/// Specifies the css class to use.
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue("")]
		[LocalizedDescription("LD_SliderThumb_P_CssClass")]
		public override string CssClass
		{
			get
			{
				return base.CssClass;
			}
			set
			{
				base.CssClass = value;
			}
		}
		/// <summary>
		/// Specify the image to use for the thumb. If not specified default image will be used.
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue("")]
		[LocalizedDescription("LD_SliderThumb_P_ImageUrl")]
		public override string ImageUrl
		{
			get
			{
				return base.ImageUrl;
			}
			set
			{
				base.ImageUrl = value;
			}
		}
		/// <summary>
		/// Specify the image to use when the mouse hovers over the thumb. If not specified default image will be used.
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue("")]
		[LocalizedDescription("LD_SliderThumb_P_HoverImageUrl")]
		public override string HoverImageUrl
		{
			get
			{
				return base.HoverImageUrl;
			}
			set
			{
				base.HoverImageUrl = value;
			}
		}
		/// <summary>
		/// Specify the image to use for the pressed state of the thumb. If not specified default image will be used.
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue("")]
		[LocalizedDescription("LD_SliderThumb_P_PressedImageUrl")]
		public override string PressedImageUrl
		{
			get
			{
				return base.PressedImageUrl;
			}
			set
			{
				base.PressedImageUrl = value;
			}
		}
		/// <summary>
		/// Specify the image to use when the thumb is focused. If not specified default image will be used.
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue("")]
		[LocalizedDescription("LD_SliderThumb_P_FocusImageUrl")]
		public override string FocusImageUrl
		{
			get
			{
				return base.FocusImageUrl;
			}
			set
			{
				base.FocusImageUrl = value;
			}
		}
		/// <summary>
		/// Specify the image to use when the thumb is disabled. If not specified default image will be used.
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue("")]
		[LocalizedDescription("LD_SliderThumb_P_DisabledImageUrl")]
		public override string DisabledImageUrl
		{
			get
			{
				return base.DisabledImageUrl;
			}
			set
			{
				base.DisabledImageUrl = value;
			}
		}


		/// <summary>
		/// Specifies if the Thumb is visible. The default value is true.
		/// </summary>
		// We need always bubble up this property when it changes so we know to re-render the 
		// thumb element to reflect the visibility change.
		// 
		[NotifyParentProperty( true )]
		[Browsable( true )]
		[EditorBrowsable( EditorBrowsableState.Always )] 
		[DefaultValue( true )]
		[LocalizedDescription("LD_SliderThumb_P_Visible")]
		public override bool Visible
		{
			get
			{
				return base.Visible;
			}
			set
			{
				base.Visible = value;
			}
		}

		/// <summary>
		/// Specifies if the thumb is enabled. Use this property to enable or disable the ValueIndicator (a.k.a. thumb). Note: changes made to the value of the Enabled property in markup are ignored on PostBack and Callback.
		/// </summary>
		[NotifyParentProperty( true )]
		[DefaultValue( true )]
		[LocalizedDescription("LD_SliderThumb_P_Enabled")]
		public bool Enabled
		{
			get
			{
				// Enabled defaults to true when no value has been stored.
				return this.GetValue(SliderThumb.EnabledID, true);
			}
			set
			{
				this.SetValue(EnabledID, value);
			}
		}


		#region IsEmpty
		
		/// <summary>
		/// IAppearance implementation.
		/// </summary>
		public override bool IsEmpty
		{
			get
			{
				// When IsDataPossible is false the thumb always reports empty.
				if ( ! this.IsDataPossible )
					return true;

				// A disabled or hidden thumb is never empty, even with no other settings, because
				// those states differ from the defaults and must be kept.
				return base.IsEmpty && this.Enabled && this.Visible;
			}
		}

		#endregion // IsEmpty
	}
}
