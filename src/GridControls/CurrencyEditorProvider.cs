using System;



using Infragistics.Web.UI.EditorControls;

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Provider that can be used to edit Numeric values that will be rendered as a currency values.
	/// </summary>
	public class CurrencyEditorProvider : EditorProvider<WebCurrencyEditor>
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		public CurrencyEditorProvider()
			: base()
		{ }

		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		/// <param name="id">The id of the provider</param>
		public CurrencyEditorProvider(string id)
			: base()
		{
			// A null or empty id leaves ID at its default of an empty string.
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
			// This should only return true for numeric values.
			//
			string fName = t.FullName;
			// Contains matches the name anywhere in the type name, so generic names that include
			// the type, such as nullable Int32, also match. "System.Byte" also matches Byte[].
			if (fName.Contains("System.Double")
				|| fName.Contains("System.Single")
				|| fName.Contains("System.Decimal")
				|| fName.Contains("System.Int32")
				|| fName.Contains("System.Int16")
				|| fName.Contains("System.Int64")
				|| fName.Contains("System.UInt16")
				|| fName.Contains("System.UInt32")
				|| fName.Contains("System.UInt64")
				|| fName.Contains("System.Byte")
				|| fName.Contains("System.SByte"))
				return true;

			return false;
		}

		/// <summary>
		/// For internal use only by the provider's on the client so that they know what JS object to create from.
		/// </summary>
		protected override string ClientObjectClassName
		{
			get
			{
				// Uses the client text editor provider class.
				return "Infragistics.Web.UI.TextEditorProvider";
			}
		}
		#endregion // CanEdit/RenderValue
	}
}
