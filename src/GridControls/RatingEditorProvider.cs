using System;

using Infragistics.Web.UI.EditorControls;

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// A provider that can be used to provide a rating editor.
	/// </summary>
	public class RatingEditorProvider : EditorProvider<WebRating>
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		public RatingEditorProvider()
			: base()
		{ }

		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		/// <param name="id">The id of the provider</param>
		public RatingEditorProvider(string id)
			: base()
		{
			if (id != null && id.Length > 0) this.ID = id;
		}

		#endregion // Constructor

		#region CanEdit/RenderValue

		/// <summary>
		/// Determines whether the provider can edit objects of the specified type.
		/// </summary>
		/// <param name="t">The type of the new value.</param>
		/// <returns>True if the provider can edit values of specified type.</returns>
		protected override bool CanEditType(Type t)
		{
			string fName = t.FullName;

			// Exact names only: SByte and nullable numerics are not accepted.
			if (fName == "System.Int16"
				|| fName == "System.Int32"
				|| fName == "System.Int64"
				|| fName == "System.UInt16"
				|| fName == "System.UInt32"
				|| fName == "System.UInt64"
				|| fName == "System.Decimal"
				|| fName == "System.Double"
				|| fName == "System.Single"
				|| fName == "System.Byte")
				return true;

			return false;
		}

		/// <summary>
		/// For internal use only by the provider's on the client so that they know what JS object to create from.
		/// </summary>
		protected override string ClientObjectClassName
		{
			get { return "Infragistics.Web.UI.RatingProvider"; }
		}

		#endregion // CanEdit/RenderValue
	}
}
