using System;

namespace Infragistics.Web.UI.Framework
{
	/// <summary>
	/// Represents a set of names, which corresponds to properties of the event argument objects received by subscribed clients, or subscribed ASP.NET <c>ICallback</c>s or scripts.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public class ClientSideEventArgumentsAttribute : Attribute
	{
		private string[] arguments;

		/// <summary>
		/// Initializes a new instance of the <see cref="ClientSideEventArgumentsAttribute"/> class.
		/// </summary>
		/// <param name="args">The names corresponding to event argument's properties.</param>
		public ClientSideEventArgumentsAttribute(params string[] args)
		{
			// The array is kept as passed, not copied, and Arguments returns that same array.
			this.arguments = args;
		}

		/// <summary>
		/// Gets a collection of strings, which represents the event arguments.
		/// </summary>
		public string[] Arguments
		{
			get
			{
				return this.arguments;
			}
		}
	}
}
