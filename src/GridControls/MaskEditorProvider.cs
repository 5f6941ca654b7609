using System;



using Infragistics.Web.UI.EditorControls;

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// A provider that can be used to provide a WebMaskEditor for masked editing.
	/// </summary>
	public class MaskEditorProvider : EditorProvider<WebMaskEditor>
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		public MaskEditorProvider()
			: base()
		{ }

		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		/// <param name="id">The id of the provider</param>
		public MaskEditorProvider(string id)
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
				// Exact match, so nullable or other types are not accepted.
				if (fName == "System.String")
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
