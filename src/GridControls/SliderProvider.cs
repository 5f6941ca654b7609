using System;

using Infragistics.Web.UI.Framework;
using System.Web.UI;
using Infragistics.Web.UI.EditorControls;

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// A provider that can be used to provide a slider.
	/// </summary>
	public class SliderProvider : EditorProvider<WebSlider>
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		public SliderProvider()
			: base()
		{ }

		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		/// <param name="id">The id of the provider</param>
		public SliderProvider(string id)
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

			// Exact names only; this provider also accepts DateTime values.
			if (fName == "System.Int16"
				|| fName == "System.Int32"
				|| fName == "System.Int64"
				|| fName == "System.UInt16"
				|| fName == "System.UInt32"
				|| fName == "System.UInt64"
				|| fName == "System.Decimal"
				|| fName == "System.Double"
				|| fName == "System.Single"
				|| fName == "System.Byte"
                || fName == "System.DateTime")
				return true;

			return false;
		}

		/// <summary>
		/// For internal use only by the provider's on the client so that they know what JS object to create from.
		/// </summary>
		protected override string ClientObjectClassName
		{
			get { return "Infragistics.Web.UI.SliderProvider"; }
		}


		#endregion // CanEdit/RenderValue
	}
}
