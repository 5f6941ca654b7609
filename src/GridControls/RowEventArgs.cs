using System.Security.Permissions;
using System.Web;


namespace Infragistics.Web.UI.GridControls
{
	#region Delegates


    /// <summary>
    /// Represents the delegate that will be used for the <b>InitializeRow</b> event.
    /// </summary>
	[AspNetHostingPermission(System.Security.Permissions.SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal)]
	public delegate void InitializeRowEventHandler(object sender, RowEventArgs e);
	#endregion //Delegates
}
