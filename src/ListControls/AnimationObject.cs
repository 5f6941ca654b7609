using System;
using System.Text;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.ListControls
{
	/// <summary>
	/// Encapsulates properties that determine how bindable animation occurs.
	/// </summary>
	public class AnimationObject : ObjectBase
	{
		/// <summary>
		/// Duration is in milliseconds; each subclass uses 400 as its default as well.
		/// </summary>
		internal const int			DefaultDuration			= 400;
		internal const AnimationEquationType DefaultEquationType	= AnimationEquationType.Linear;

		#region Method Overrides

		#region DirtyCheck

		/// <summary>
		/// Property implementations should return an override of this property
		/// indicating the numer of local properties the object or collection exposes.
		/// </summary>
		protected override int PropCount
		{
			// The base exposes Duration at slot 0 and EquationType at slot 1; subclasses add slots
			// after these.
			get
			{ return 2; }
		}

		#endregion //DirtyCheck
		#region ToString

		/// <summary>
		/// Override of the ToString() method.
		/// </summary>
		/// <returns>String that represents the current AnimationObject object.</returns>
		public override string ToString()
		{
			return this.IsDirty()? SR.GetString("LD_HasData"): "";
		}
		#endregion ToString
        
		#endregion //Method Overrides
		#region Properties

		#region Public Properties

		#region Duration

		/// <summary>
		/// Gets/sets a value indicating how long the animation should last in milliseconds.
		/// </summary>
		[ System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_AO_Duration")]
		[System.ComponentModel.DefaultValue(AnimationObject.DefaultDuration)]
		public int Duration
		{
			get
			{
				// Slot 0 has to match the Duration slot assumed by subclasses' IsDirty.
				return this.GetValue(0, AnimationObject.DefaultDuration);
			}
			set
			{
				this.SetValue(0, value);
			}
		}

		/// <summary>
		/// Gets/sets a value indicating the type of easing to use for the animation.
		/// </summary>
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_AO_EquationType")]
		[System.ComponentModel.DefaultValue(AnimationObject.DefaultEquationType)]
		public virtual AnimationEquationType EquationType
		{
			get
			{
				// Subclasses override this getter with their own default, but use the same slot 1.
				return (AnimationEquationType)this.GetValue(1, (object)AnimationObject.DefaultEquationType);
			}
			set
			{
				this.SetValue(1, value);
			}
		}

		#endregion //Duration
		#endregion // Public Properties

		#endregion //Properties
	}
}
