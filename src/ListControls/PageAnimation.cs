using System.ComponentModel;
using System.Web.UI;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.ListControls
{
	/// <summary>
	/// Encapsulates the properties applicable to page scrolling.
	/// </summary>
	[TypeConverter( typeof (System.ComponentModel.ExpandableObjectConverter))]
	[PersistenceMode(PersistenceMode.InnerProperty)]
	public class PageAnimation : AnimationObject
	{
		#region Constants

		/// <summary>
		/// The new constant hides the base Linear default; page scrolling defaults to EaseInOut.
		/// </summary>
		internal new const AnimationEquationType DefaultEquationType = AnimationEquationType.EaseInOut;

		#endregion // Constants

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
		[System.ComponentModel.DefaultValue(PageAnimation.DefaultEquationType)]
		public override AnimationEquationType EquationType
		{
			get
			{
				return (AnimationEquationType)this.GetValue(1, (object)PageAnimation.DefaultEquationType);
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
			// Only the two base slots apply; PageAnimation adds no properties of its own.
			get
			{ return 2; }
		}

		/// <summary>
		/// Indicates if a property setter was called during the lifetime of the object.
		/// </summary>
		public override bool IsDirty()
		{
			// The object is clean when Duration and EquationType both equal their defaults.
			if (this.EquationType == AnimationEquationType.EaseInOut
				&& this.Duration == AnimationObject.DefaultDuration)
				return false;

			return true;
		}
		#endregion //DirtyCheck
		#endregion //Method Overrides


	}
}
