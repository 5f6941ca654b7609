using System.ComponentModel;
using System.Web.UI;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.ListControls
{
/// <summary>
	/// Encapsulates the properties applicable to next item scrolling.
	/// </summary>
	[TypeConverter( typeof (System.ComponentModel.ExpandableObjectConverter))]
	[PersistenceMode(PersistenceMode.InnerProperty)]
	public class NextItemAnimation : AnimationObject
	{

		#region Constants

		internal const NextItemAlignment DefaultAlignment		= NextItemAlignment.Near;
		/// <summary>
		/// The new constant hides the base Linear default; next-item scrolling defaults to
		/// EaseInOut.
		/// </summary>
		internal new const AnimationEquationType DefaultEquationType = AnimationEquationType.EaseInOut;


		#endregion //Constants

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
		[System.ComponentModel.DefaultValue(NextItemAnimation.DefaultEquationType)]
		public override AnimationEquationType EquationType
		{
			get
			{
				return (AnimationEquationType)this.GetValue(1, (object)NextItemAnimation.DefaultEquationType);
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


		#region Alignment

		/// <summary>
		/// Gets/sets the alignment of new items that need to be scrolled into view. Default is Near.
		/// </summary>
		[System.ComponentModel.DefaultValue(NextItemAnimation.DefaultAlignment)]
		[LocalizedDescription("LD_NIA_Alignment")]
		[NotifyParentProperty(true)]
		public NextItemAlignment Alignment
		{
			get
			{
				// Alignment uses slot 2, after the base slots 0 and 1.
				return (NextItemAlignment)this.GetValue(2, (object)NextItemAnimation.DefaultAlignment);
			}
			set
			{
				this.SetValue(2, value);
			}
		}

		#endregion // Alignment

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
			get
			{ return 3; }
		}

		/// <summary>
		/// Indicates if a property setter was called during the lifetime of the object.
		/// </summary>
		public override bool IsDirty()
		{
			// The object counts as clean only when all three values equal their defaults, whether
			// or not they were ever set.
			if (this.EquationType == AnimationEquationType.EaseInOut
				&& this.Duration == AnimationObject.DefaultDuration
				&& this.Alignment == NextItemAnimation.DefaultAlignment)
				return false;

			return true;
		}
		#endregion //DirtyCheck
		#endregion //Method Overrides



	}
}
