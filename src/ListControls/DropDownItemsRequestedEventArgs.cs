namespace Infragistics.Web.UI.ListControls
{
	#region DropDownItem Event Args
    /// <summary>
    /// Represents the delegate that will be used for the <see cref="DropDown.DropDownItemsRequested"/> event.
    /// </summary>
	public delegate void DropDownItemsRequestedEventHandler(object sender, DropDownItemsRequestedEventArgs e);
	#endregion
}
