using System.Security.Permissions;

using System.Drawing.Design;



namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Defines the properties available for a row editing template.
	/// </summary>
	public enum RowEditingTemplateProps
	{
		/// <summary>
		/// Number of the enum Properties values
		/// </summary>
		Count = 1
	}

}
