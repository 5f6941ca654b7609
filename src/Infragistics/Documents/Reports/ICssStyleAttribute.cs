#region Using Directives

using Infragistics.Web.UI.Framework;

#endregion

namespace Infragistics.Documents.Reports
{
	/// <summary>
	/// Internal, so SetProperty can only be implemented and called inside this assembly.
	/// </summary>
	internal interface ICssStyleAttribute
	{
		/// <summary>
		/// Sets the property.
		/// </summary>
		/// <param name="attribute">The attribute.</param>
		/// <param name="prop2">The prop2.</param>
		/// <param name="prop3">The prop3.</param>
		void SetProperty(CssAttribute attribute, string prop2, string prop3);

	}
}
