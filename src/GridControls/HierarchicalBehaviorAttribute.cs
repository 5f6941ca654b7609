using System;

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Attributed used to specify whether or not the control is to behave in a hierarchical manner
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	internal class HierarchicalBehaviorAttribute : Attribute
	{
		#region Fields

		/// <summary>
		/// Defaults to true, which matches the Default instance.
		/// </summary>
		private bool isHierarchical = true;

		#endregion  // Fields

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="HierarchicalBehaviorAttribute"/> class.
		/// </summary>
		/// <param name="isHierarchical">A value indicating whether or not the control should behave
		/// hierarchically.</param>
		public HierarchicalBehaviorAttribute(bool isHierarchical)
		{
			this.isHierarchical = isHierarchical;
		}

		#endregion // Constructor

		#region Public Members

		#region Properties

		#region Default

		/// <summary>
		/// The default value for the parameter set.
		/// </summary>
		public static readonly HierarchicalBehaviorAttribute Default = new HierarchicalBehaviorAttribute(true);

		#endregion Default

		#region IsHierarchical

		/// <summary>
		/// Gets a value indicating whether or not the control will behave hierarchically (as a container)
		/// </summary>
		public bool IsHierarchical
		{
			get
			{
				return this.isHierarchical;
			}
		}

		#endregion // IsHierarchical

		#region No

		/// <summary>
		/// A HierarchicalBehaviorAttribute specifying that the control will NOT behave hierarchically
		/// </summary>
		public static readonly HierarchicalBehaviorAttribute No = new HierarchicalBehaviorAttribute(false);

		#endregion // No

		#region Yes

		/// <summary>
		/// A HierarchicalBehaviorAttribute specifying that the control WILL behave hierarchically
		/// </summary>
		public static readonly HierarchicalBehaviorAttribute Yes = new HierarchicalBehaviorAttribute(true);

		#endregion // Yes

		#endregion  // Properties

		#region Methods

		#region IsDefaultAttribute

		/// <summary>
		/// Returns whether the member is the default attribute.
		/// </summary>
		/// <returns><b>True</b>
		/// if this member is the same as the <b>Default</b> Attribute; otherwise, <b>false</b>.
		/// </returns>
		public override bool IsDefaultAttribute()
		{
			return this.Equals(Default);
		}

		#endregion // IsDefaultAttribute 

		#region Equals

		/// <summary>
		/// Determines whether this instance and a specified object, which must also be an 
		/// instance of <see cref="HierarchicalBehaviorAttribute"/>,
		/// have the same value.
		/// </summary>
		/// <param name="obj">The object to test for equality.</param>
		/// <returns><b>True</b> if obj is the same instance; otherwise, <b>false</b>.</returns>
		public override bool Equals(object obj)
		{
			// Attributes are equal when they have the same IsHierarchical value, so Yes equals
			// Default.
			if (obj == this)
			{
				return true;
			}

			HierarchicalBehaviorAttribute attr = obj as HierarchicalBehaviorAttribute;

			return (attr != null) &&
				(attr.IsHierarchical == this.isHierarchical);
		}

		#endregion // Equals 

		#endregion // Methods

		#endregion  // Public Members
	}

}
