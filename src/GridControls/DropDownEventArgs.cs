namespace Infragistics.Web.UI.GridControls
{
	#region DropDown Event Args
    /// <summary>
    /// Represents the delegate that will be used for the <b>SelectedCell</b> event.
    /// </summary>
	public delegate void SelectedCellEventHandler(object sender, SelectedCellEventArgs e);
	#endregion
}
