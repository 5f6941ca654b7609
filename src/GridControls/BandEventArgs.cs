using System.Security.Permissions;
using System.Web;


namespace Infragistics.Web.UI.GridControls
{
	#region Delegates
	/// <summary>
	/// Represents the delegate that will be used for the <b>InitializeBandLayout</b> event.
	/// </summary>
	[AspNetHostingPermission(System.Security.Permissions.SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal)]
	public delegate void InitializeBandEventHandler(object sender, BandEventArgs e);

    /// <summary>
    /// Represents the delegate that will be used for the <b>RecreateBandTemplates</b> event.
    /// </summary>
    [AspNetHostingPermission(System.Security.Permissions.SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal)]
    public delegate void RecreateBandTemplatesEventHandler(object sender, BandEventArgs e);
	#endregion //Delegates
}
