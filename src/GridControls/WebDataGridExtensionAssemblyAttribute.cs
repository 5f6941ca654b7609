using System;

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Attribute indicating which assembly the extended object resides in.
	/// </summary>
	public class WebDataGridExtensionAssemblyAttribute : Attribute
	{
		/// <summary>
		/// ctor.
		/// </summary>
		public WebDataGridExtensionAssemblyAttribute()
		{
		}
	}
}
