namespace Infragistics.Web.UI.NavigationControls
{
    /// <summary>
    /// Represents the delegate that will be used for the command events of the DataTree.
    /// </summary>
	public delegate void DataTreeCommandEventHandler(object sender, DataTreeCommandEventArgs e);
}
