using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.LayoutControls
{
	/// <summary>
	/// An object representing a pane in a WebSplitter control.
	/// </summary>
	[ 
		DefaultProperty("Content")
	]
	public class SplitterPane : ContentPane
	{
		#region Props

		/// <summary>
		/// Slots 5 to 10 follow those used by ContentPane; PropCount must stay at one more than the
		/// highest slot.
		/// </summary>
		private static class Props
		{
			public const int Collapsed = 5;
			public const int CollapsedDirection = 6;
			public const int Locked = 7;
			public const int MaxSize = 8;
			public const int MinSize = 9;
			public const int Size = 10;
			/// <summary>
			/// These two keys are written straight to the client state and bypass the numbered
			/// property slots.
			/// </summary>
			public const string ClientSize = "size";
			public const string ClientMargin = "margin";
		}

		#endregion //Props

		/// <summary>
		/// Sent to the client only when greater than zero; zero or a negative value leaves the
		/// margin out.
		/// </summary>
		internal int MarginFlag;

		/// <summary>
		/// Gets / sets a boolean value indicating if the control is visible.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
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
		/// Gets / sets the CSS class applied to this control. This property is marked
		/// DesignTimePersisted since it is rendered only if EnableClientStyling is true.
		/// This way the server side default CSS classes (without a skin applied)
		/// will not show up in the VS designer.
		/// </summary>
		[
			DefaultValue(""),
			NotifyParentProperty(true),
			LocalizedDescription("LD_SplitterPane_P_CssClass")
		]
		public string CssClass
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
		/// Gets / sets a boolean value indicating whether this pane is collapsed or not.
		/// </summary>
		[
			DefaultValue(false),
			NotifyParentProperty(true),
			LocalizedDescription("LD_SplitterPane_P_Collapsed")
		]
		public bool Collapsed
		{
			get
			{
				// An unset slot reads as false, matching the DefaultValue attribute.
				return ((bool)this.GetValue(Props.Collapsed, false));
			}
			set
			{
				this.SetValue(Props.Collapsed, value);
			}
		}

		/// <summary>
		/// Gets / sets a value indicating whether this pane can be collapsed and in
		/// which direction.
		/// </summary>
		[
			DefaultValue(CollapseDirection.None),
			NotifyParentProperty(true),
			LocalizedDescription("LD_SplitterPane_P_CollapsedDirection")
		]
		public CollapseDirection CollapsedDirection
		{
			get
			{
				// An unset slot means the pane cannot be collapsed in any direction.
				return ((CollapseDirection)this.GetValue(Props.CollapsedDirection, CollapseDirection.None));
			}
			set
			{
				this.SetValue(Props.CollapsedDirection, value);
			}
		}

		/// <summary>
		/// Gets / sets a boolean value indicating whether the size of this pane can 
		/// be changed or not. A locked pane is simply a read only pane.
		/// </summary>
		[
			DefaultValue(false),
			NotifyParentProperty(true),
			LocalizedDescription("LD_SplitterPane_P_Locked")
		]
		public bool Locked
		{
			get
			{				 
				return ((bool)this.GetValue(Props.Locked, false));
			}
			set
			{
				this.SetValue(Props.Locked, value);
			}
		}

		/// <summary>
		/// Gets / sets the maximum allowable size of the pane.
		/// </summary>
		[
			DefaultValue(typeof(Unit), ""),
			NotifyParentProperty(true),
			LocalizedDescription("LD_SplitterPane_P_MaxSize")
		]
		public Unit MaxSize
		{
			get
			{				 
				// Stored as an invariant-culture string and parsed back into a Unit; an empty
				// string reads back as Unit.Empty, meaning no upper limit is set.
				return ((Unit)this.GetValue(Props.MaxSize, System.Web.UI.WebControls.Unit.Empty, false));
			}
			set
			{
				// Empty skips validation entirely, so clearing the limit is always allowed.
				if(value.IsEmpty == false)
				{
					String message;

					// Zero is accepted; only strictly negative values are rejected.
					if(value.Value < 0.0)
					{
						message = SR.GetString("LS_SplitterPane_MaxSizeNegativeException");
						// Falls back to the literal text when the resource lookup yields nothing,
						// so the exception never carries an empty message.
						if(null == message || 0 == message.Length)
							// "SplitterPane.MaxSize property can not be set to negative value";
							message = "SplitterPane.MaxSize property can not be set to negative value";
						throw new ArgumentException(message);
					}

					// Only pixel and percentage sizes pass; em, point and other units throw even
					// when positive.
					if(value.Type.Equals(UnitType.Pixel) == false && 
						value.Type.Equals(UnitType.Percentage) == false)
					{
						message = SR.GetString("LS_SplitterPane_MaxSizeUnitException");
						if(null == message || 0 == message.Length)
							// "SplitterPane.MaxSize property can be set only to UnitType Pixel or Percentage";
							message = "SplitterPane.MaxSize property can be set only to UnitType Pixel or Percentage";
						throw new ArgumentException(message);
					}
				}
				// Invariant culture keeps a value such as 12.5% written with a dot, so it parses
				// the same on servers with other regional settings.
				this.SetValue(Props.MaxSize, value.IsEmpty == true ? string.Empty : 
					value.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
		}

		/// <summary>
		/// Gets / sets the minimum allowable size of the pane.
		/// </summary>
		[
			DefaultValue(typeof(Unit), "10px"),
			NotifyParentProperty(true),
			LocalizedDescription("LD_SplitterPane_P_MinSize")
		]
		public Unit MinSize
		{
			get
			{				 
				// When unset, the minimum is 10 pixels rather than empty, matching the "10px"
				// DefaultValue.
				return ((Unit)this.GetValue(Props.MinSize, System.Web.UI.WebControls.Unit.Pixel(10), false));
			}
			set
			{
				if(value.IsEmpty == false)
				{
					String message;

					if(value.Value < 0.0)
					{
						message = SR.GetString("LS_SplitterPane_MinSizeNegativeException");
						if(null == message || 0 == message.Length)
							// "SplitterPane.MinSize property can not be set to negative value";
							message = "SplitterPane.MinSize property can not be set to negative value";
						throw new ArgumentException(message);
					}

					if(value.Type.Equals(UnitType.Pixel) == false && 
						value.Type.Equals(UnitType.Percentage) == false)
					{
						message = SR.GetString("LS_SplitterPane_MinSizeUnitException");
						if(null == message || 0 == message.Length)
							// "SplitterPane.MinSize property can be set only to UnitType Pixel or Percentage";
							message = "SplitterPane.MinSize property can be set only to UnitType Pixel or Percentage";
						throw new ArgumentException(message);
					}
				}
				// Setting Unit.Empty stores an empty string, which reads back as Unit.Empty rather
				// than the 10px default.
				this.SetValue(Props.MinSize, value.IsEmpty == true ? string.Empty : 
					value.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
		}

		/// <summary>
		/// Gets / sets the current size of the pane.
		/// </summary>
		[
			DefaultValue(typeof(Unit), ""),
			NotifyParentProperty(true),
			LocalizedDescription("LD_SplitterPane_P_Size")
		]
		public Unit Size
		{
			get
			{				 
				// Empty means no explicit size was given for this pane.
				return ((Unit)this.GetValue(Props.Size, System.Web.UI.WebControls.Unit.Empty, false));
			}
			set
			{
				if(value.IsEmpty == false)
				{
					String message;

					if(value.Value < 0.0)
					{
						message = SR.GetString("LS_SplitterPane_SizeNegativeException");
						if(null == message || 0 == message.Length)
							// "SplitterPane.Size property can not be set to negative value";
							message = "SplitterPane.Size property can not be set to negative value";
						throw new ArgumentException(message);
					}

					if(value.Type.Equals(UnitType.Pixel) == false && 
						value.Type.Equals(UnitType.Percentage) == false)
					{
						message = SR.GetString("LS_SplitterPane_SizeUnitException");
						if(null == message || 0 == message.Length)
							// "SplitterPane.Size property can be set only to UnitType Pixel or Percentage";
							message = "SplitterPane.Size property can be set only to UnitType Pixel or Percentage";
						throw new ArgumentException(message);
					}
				}
				// Same storage rule as MaxSize: empty string for Unit.Empty, otherwise an
				// invariant-culture string such as "200px".
				this.SetValue(Props.Size, value.IsEmpty == true ? string.Empty : 
					value.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
		}

		/// <summary>
		/// Gets the number of properties to hold.
		/// </summary>
		protected override int PropCount
		{
			get
			{
				// Slots 0 to 10 are used, with Size at 10 the highest; adding a property slot
				// means raising this count.
				return 11;
			}
		}

		/// <summary>
		/// Internally used method.
		/// </summary>
		protected override void SaveClientProperties()
		{
			// Save initial size info for the client
			if(this.InitialSize.Length > 0)
				this.WriteClientOnlyProperty(Props.ClientSize, this.InitialSize);
			
			// Margin is written only when set, so the client sees no margin key for the default of
			// zero.
			if(this.MarginFlag > 0)
				this.WriteClientOnlyProperty(Props.ClientMargin, this.MarginFlag);

			// Runs after the client-only values so the base class state is written last.
			base.SaveClientProperties();
		}

		#region Member Variables

		/// <summary>
		/// Starts empty, so the client size key is omitted until something assigns a size string.
		/// </summary>
		internal string InitialSize = string.Empty;

		#endregion //Member Variables
	}
}
