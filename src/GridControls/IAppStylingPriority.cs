namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Marks a control whose styles take priority over the styles of the control that holds it.
	/// </summary>
	public interface IAppStylingPriority
	{
	}
}
