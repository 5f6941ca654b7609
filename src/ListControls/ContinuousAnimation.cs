using System.ComponentModel;
using System.Web.UI;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.ListControls
{
	/// <summary>
	/// Encapsulates the properties applicable to continuous scrolling.
	/// </summary>
	[TypeConverter( typeof (System.ComponentModel.ExpandableObjectConverter))]
	[PersistenceMode(PersistenceMode.InnerProperty)]
	
	public class ContinuousAnimation : AnimationObject
	{
		#region Constants

		internal const int			DefaultMaxSpeed = 30;
		/// <summary>
		/// The new constant hides the base Linear default; continuous scrolling defaults to
		/// EaseOut.
		/// </summary>
		internal new const AnimationEquationType DefaultEquationType = AnimationEquationType.EaseOut;
		#endregion// Constants

		#region Properties

        		#region Public Properties
                
				#region Base Class Overrides

		#region Duration

				#region Individual properties
		
		#region EquationType

		/// <summary>
		/// Gets/sets a value indicating the type of easing to use for the animation.
		/// </summary>
		[NotifyParentProperty(true)]
		[System.ComponentModel.DefaultValue(ContinuousAnimation.DefaultEquationType)]
		public override AnimationEquationType EquationType
		{
			get
			{
				// Reading slot 1 here with the EaseOut fallback, rather than calling base, is what
				// gives this class its own default.
				return (AnimationEquationType)this.GetValue(1, (object)ContinuousAnimation.DefaultEquationType);
			}
			set
			{
				base.EquationType = value;
			}
		}
		#endregion EquationType
		#endregion // Individual properties
		#endregion //Duration
		#endregion Base Class Overrides


		#region Other Properties
		#region MaxSpeed

		/// <summary>
		/// Gets/sets a value between 0 and 100, indicating a percentage of the maximum animation speed for a continuous scroll. The default is 30.
		/// </summary>
		[LocalizedDescription("LD_CA_MaxSpeed")]
		[System.ComponentModel.DefaultValue(ContinuousAnimation.DefaultMaxSpeed)]
		
		[NotifyParentProperty(true)]
		public int MaxSpeed
		{
			get
			{
				// Slot 2 comes after the base's Duration and EquationType. Values are not clamped
				// to the documented 0 to 100 range.
				return this.GetValue(2, ContinuousAnimation.DefaultMaxSpeed);
			}
			set
			{
				this.SetValue(2, value);
			}
		}

		#endregion // MaxSpeed

		#endregion // Other Properties
		#endregion // Public properties
		#endregion //Properties

		#region Method Overrides

		#region DirtyCheck

		/// <summary>
		/// Property implementations should return an override of this property
		/// indicating the numer of local properties the object or collection exposes.
		/// </summary>
		protected override int PropCount
		{
			// Three slots: Duration, EquationType and MaxSpeed.
			get
			{ return 3; }
		}

		/// <summary>
		/// Indicates if a property setter was called during the lifetime of the object.
		/// </summary>
		public override bool IsDirty()
		{
			// Dirty means differing from the defaults, not that a setter was called: setting a
			// property back to its default value makes the object clean again.
			if (this.EquationType == AnimationEquationType.EaseOut
				&& this.Duration == AnimationObject.DefaultDuration
				&& this.MaxSpeed == ContinuousAnimation.DefaultMaxSpeed)
				return false;

			return true;
		}
		#endregion //DirtyCheck
		#endregion //Method Overrides
	}
}
