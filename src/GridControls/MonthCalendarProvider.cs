using System;



using Infragistics.Web.UI.EditorControls;

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Provider that can be used to edit <see cref="DateTime"/> values.
	/// </summary>
	public class MonthCalendarProvider : EditorProvider<WebMonthCalendar>
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		public MonthCalendarProvider()
			: base()
		{ }

		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		/// <param name="id">The id of the provider</param>
		public MonthCalendarProvider(string id)
			: base()
		{
			if (id != null && id.Length > 0) this.ID = id;
		}
		#endregion // Constructor

		#region CanEdittype

		/// <summary>
		/// Determines whether the provider can edit objects of the specified type.
		/// </summary>
		/// <param name="t">The type of the new value.</param>
		/// <returns>True if the provider can edit values of specified type.</returns>
		protected override bool CanEditType(Type t)
		{
			string fName = t.FullName;
			// Contains also matches nullable DateTime.
			if (fName.Contains("System.DateTime"))
				return true;

			return false;
		}
		#endregion // CanEdittype

		#region ClientObjectClassName

		/// <summary>
		/// For internal use only by the provider's on the client so that they know what JS object to create from.
		/// </summary>
		protected override string ClientObjectClassName
		{
			// Uses its own client class, unlike the text-based date providers.
			get { return "Infragistics.Web.UI.MonthCalendarProvider"; }
		}
		#endregion // ClientObjectClassName
	}
}
