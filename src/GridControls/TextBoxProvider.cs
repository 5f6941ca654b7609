using System;

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Provider that can be used to edit string values using a TextBox.
	/// </summary>
	public class TextBoxProvider : EditorProvider<TextBoxEditor>
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		public TextBoxProvider()
			: base()
        { 
        }

		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		/// <param name="id">The id of the provider</param>
		public TextBoxProvider(string id)
			: base()
		{
			// A null or empty id leaves ID at its default.
			if (id != null && id.Length > 0) this.ID = id;
		}
		#endregion // Constructor

		#region CanEditType

		/// <summary>
		/// Determines whether the provider can edit objects of the specified type.
		/// </summary>
		/// <param name="t">The type of the new value.</param>
		/// <returns>True if the provider can edit values of specified type.</returns>
		protected override bool CanEditType(Type t)
		{
				// TextBoxEditor should be able to edit everything
				//
					return true;
		}
		#endregion // CanEditType
	}
}
