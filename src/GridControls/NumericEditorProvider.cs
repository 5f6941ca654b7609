using System;



using Infragistics.Web.UI.EditorControls;

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Provider that can be used to edit numeric values.
	/// </summary>
	public class NumericEditorProvider : EditorProvider<WebNumericEditor>
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		public NumericEditorProvider()
			: base()
		{ }

		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		/// <param name="id">The id of the provider</param>
		public NumericEditorProvider(string id)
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
				// Substring match: nullable numeric types also pass, and so does Byte[].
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
			get { return "Infragistics.Web.UI.TextEditorProvider"; }
		}
		#endregion // CanEdit/RenderValue
	}
}
