using System;

namespace Infragistics.Web.UI.Framework
{
	/// <summary>
	/// Represents an attribute that allows a prompt for switching to Design View of a WebForm time the designer is unable to represent a property value in markup.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
	public class SwitchToDesignViewAttribute : Attribute
	{
		/// <summary>
		/// The default is true, but the only constructor always overwrites it with its argument.
		/// </summary>
		private bool allow = true;

		/// <summary>
		/// Initializes a new instance of the <see cref="SwitchToDesignViewAttribute"/> attribute.
		/// </summary>
		/// <param name="automatically">Gets a value indicating whether the prompt will appear automatically when the designer tries to write a value.
		/// If true; won't show up.</param>
		public SwitchToDesignViewAttribute(bool automatically)
		{
			this.allow = automatically;
		}

		/// <summary>
		/// Gets a value indicating whether the prompt will appear automatically when the designer tries to write a value.
		/// </summary>
		public bool IsAllowed
		{
			get
			{
				return this.allow;
			}
			set
			{
				this.allow = value;
			}
		}
	}
}
