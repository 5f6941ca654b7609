namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Represents the method that calculates a custom summary.
	/// </summary>
	public delegate object CalculateCustomSummaryHandler( object sender, CustomSummaryEventArgs e );

}
